/*
 * Builds a check box on the button element and keeps its state in the Pressed and Indeterminate
 * internal flags. CheckState decodes and writes those flags. Checked, ThreeState and PerformClick
 * all go through CheckState, and every real change raises the change events and repaints. The box
 * images sit in a four-slot array that starts as the current theme's shared CheckBoxBitmaps and is
 * copied before the first custom image is stored. Painting places the box by CheckAlign, draws the
 * state image or, lacking one, a vector box through DrawCheckBox, then draws text and image in the
 * space left over.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace Renvaren.UIElements
{
	public class UICheckBox : UIButton
	{
		// Fields
		internal System.Drawing.Bitmap[] m_bitmap;
		private Renvaren.Drawing.Alignment m_boxAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
		private bool m_ThreeState;
		private System.EventHandler m_checkStateChanged;
		private System.EventHandler m_checkedChanged;
		/// <summary>
		/// Shared by every check box and by direct calls to the static DrawCheckBox. It is created
		/// on first draw, and its Width is reassigned during each call.
		/// </summary>
		internal static Pen m_BoxPen;

		// Methods
		public UICheckBox()
		{
			this.SetFlags(ElementInternalFlags.AutoCheck | ElementInternalFlags.AutoSizeMode, true);
			this.m_layoutRules = LayoutBehaviorRules.Moveable;
			// Refers to the theme array itself rather than a copy. SetBtnBitmap detects this by
			// reference equality and copies the array before writing.
			this.m_bitmap = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.CheckBoxBitmaps;
		}

		public System.Drawing.Bitmap CheckedBoxImage
		{
			get
			{
				return this.m_bitmap[0];
			}
			set
			{
				this.SetBtnBitmap(Renvaren.UIElements.Themes.CheckBoxType.Checked, value);
			}
		}

		/// <summary>
		/// Compares by reference with the current theme's checked image, so an image equal to the
		/// theme default is not serialized.
		/// </summary>
		protected virtual bool ShouldSerializeCheckedBoxImage()
		{
			return (this.CheckedBoxImage != Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.CheckBoxBitmaps[0]);
		}

		public virtual void ResetCheckedBoxImage()
		{
			// Goes through the setter, which leaves the array untouched when the theme image is
			// already in place.
			this.CheckedBoxImage = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.CheckBoxBitmaps[0];
		}

		public System.Drawing.Bitmap UncheckedBoxImage
		{
			get
			{
				return this.m_bitmap[1];
			}
			set
			{
				this.SetBtnBitmap(Renvaren.UIElements.Themes.CheckBoxType.Unchecked, value);
			}
		}

		protected virtual bool ShouldSerializeUncheckedBoxImage()
		{
			return (this.UncheckedBoxImage != Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.CheckBoxBitmaps[1]);
		}

		public virtual void ResetUncheckedBoxImage()
		{
			this.UncheckedBoxImage = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.CheckBoxBitmaps[1];
		}


		public System.Drawing.Bitmap DisabledCheckBoxImage
		{
			get
			{
				return this.m_bitmap[2];
			}
			set
			{
				this.SetBtnBitmap(Renvaren.UIElements.Themes.CheckBoxType.Disabled, value);
			}
		}

		protected virtual bool ShouldSerializeDisabledCheckBoxImage()
		{
			return (this.DisabledCheckBoxImage != Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.CheckBoxBitmaps[2]);
		}

		public virtual void ResetDisabledCheckBoxImage()
		{
			this.DisabledCheckBoxImage = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.CheckBoxBitmaps[2];
		}


		public System.Drawing.Bitmap IndeterminatedCheckBoxImage
		{
			get
			{
				return this.m_bitmap[3];
			}
			set
			{
				this.SetBtnBitmap(Renvaren.UIElements.Themes.CheckBoxType.Indeterminated, value);
			}
		}

		protected virtual bool ShouldSerializeIndeterminatedCheckBoxImage()
		{
			return (this.IndeterminatedCheckBoxImage != Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.CheckBoxBitmaps[3]);
		}

		public virtual void ResetIndeterminatedCheckBoxImage()
		{
			this.IndeterminatedCheckBoxImage = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.CheckBoxBitmaps[3];
		}

		protected internal override System.Drawing.Size DefaultSize
		{
			get
			{
						// Fallback size that DesiredSize returns while the element has no
						// ElementContainer.
						return new System.Drawing.Size(100, 20);
			}
		}

		public override System.Drawing.Size DesiredSize
		{
			get
			{

				if (ElementContainer != null)
				{
					Size desiredContentSize = DesiredContent();
					System.Drawing.Bitmap bitmap = this.m_bitmap != null ? CheckedBoxImage : null;
					// Measures the box from the checked image. With no array or an empty slot it
					// uses a DPIScaleX(15) square, the same fallback OnPaint draws.
					System.Drawing.Size boxSize = (bitmap != null) ? bitmap.Size : new Size(Constants.DPIScaleX(15), Constants.DPIScaleX(15));
					// Side alignments widen the content by the box plus UILabel.hMargin, and pure
					// top or bottom centre alignments add the box height. Other alignments add
					// nothing, but the floors below still apply. Example: content 60x13 with a
					// 15x15 box at MiddleLeft gives width 75 plus hMargin and height 15, before
					// padding.
					switch (m_boxAlignment)
					{
						case Renvaren.Drawing.Alignment.MiddleLeft:
						case Renvaren.Drawing.Alignment.MiddleRight:
						case Renvaren.Drawing.Alignment.TopCenter | Renvaren.Drawing.Alignment.MiddleLeft:
						case Renvaren.Drawing.Alignment.TopCenter | Renvaren.Drawing.Alignment.MiddleRight:
						case Renvaren.Drawing.Alignment.BottomCenter | Renvaren.Drawing.Alignment.MiddleLeft:
						case Renvaren.Drawing.Alignment.BottomCenter | Renvaren.Drawing.Alignment.MiddleRight:
							desiredContentSize.Width += boxSize.Width + UILabel.hMargin;
							break;
						case Renvaren.Drawing.Alignment.BottomCenter:
						case Renvaren.Drawing.Alignment.TopCenter:
							desiredContentSize.Height += boxSize.Height;
							break;
					}

					// The box must always fit, even when there is no text.
					if (desiredContentSize.Width < boxSize.Width)
						desiredContentSize.Width = boxSize.Width;
					if (desiredContentSize.Height < boxSize.Height)
						desiredContentSize.Height = boxSize.Height;

			return AddPadding(desiredContentSize);
				}
				return DefaultSize;
			}
		}

		public Renvaren.Drawing.Alignment CheckAlign
		{
			get
			{
				return this.m_boxAlignment;
			}
			set
			{
				if (m_boxAlignment != value)
				{
					m_boxAlignment = value;
					Invalidate();
				}
			}
		}



		protected virtual bool ShouldSerializeCheckBoxLocation()
		{
			return (this.m_boxAlignment != Renvaren.Drawing.Alignment.MiddleLeft);
		}


		public virtual bool Checked
		{
			get
			{
				// Reports true in both the checked and the indeterminate state.
				if (base.HasSomeFlag(ElementInternalFlags.Pressed | ElementInternalFlags.Indeterminate))
				{
					return true;
				}
				return false;
			}
			set
			{
				// Since Checked reads true while indeterminate, assigning true then keeps the
				// indeterminate state, and assigning false yields Unchecked.
				if (this.Checked != value)
				{
					this.CheckState = value ? CheckState.Checked : CheckState.Unchecked;
				}
			}
		}
		public CheckState CheckState
		{
			get
			{
				if (!base.HasFlags(ElementInternalFlags.Pressed))
				{
					if (!base.HasFlags(ElementInternalFlags.Indeterminate))
					{
						return CheckState.Unchecked;
					}
					return CheckState.Indeterminate;
				}
				return CheckState.Checked;
			}
			set
			{
				// Setting the current state again does nothing and raises no events.
				if (value != this.CheckState)
				{
					bool isPressedBefore = this.IsPressed;
					// Both flags are cleared before one is set, so at most one of them is ever on
					// and CheckState decodes without ambiguity. Unchecked leaves both clear.
					SetFlags(ElementInternalFlags.Pressed | ElementInternalFlags.Indeterminate, false);
					switch (value)
					{
						case CheckState.Checked:
							SetFlags(ElementInternalFlags.Pressed, true);
							break;

						case CheckState.Indeterminate:
							SetFlags(ElementInternalFlags.Indeterminate, true);
							break;
					}
					// CheckedChanged fires only when IsPressed differs from its value before the
					// change. CheckStateChanged follows every real change, and it is raised
					// second.
					if (isPressedBefore != this.IsPressed)
					{
						this.OnCheckedChanged(EventArgs.Empty);
					}
					this.OnCheckStateChanged(EventArgs.Empty);
					Invalidate();
				}
			}
		}
		public bool ThreeState
		{
			get
			{
				return this.m_ThreeState;
			}
			set
			{
				if (this.m_ThreeState != value)
				{
					this.m_ThreeState = value;
					// Turning three-state mode off while indeterminate moves the box to Checked,
					// which raises the change events.
					if (!value && this.CheckState == CheckState.Indeterminate)
					{
						this.CheckState = CheckState.Checked;
					}
				}
			}
		}
		
		


		public event EventHandler CheckStateChanged
		{
			// Synchronized on an instance accessor locks the check box while a handler is added or
			// removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_checkStateChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_checkStateChanged -= value;
			}
		}

		public event EventHandler CheckedChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_checkedChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_checkedChanged -= value;
			}
		}
		protected virtual void OnCheckStateChanged(EventArgs e)
		{
			if (this.m_checkStateChanged != null)
			{
				this.m_checkStateChanged(this, e);
			}
		}

		protected virtual void OnCheckedChanged(EventArgs e)
		{
			if (this.m_checkedChanged != null)
			{
				this.m_checkedChanged(this, e);
			}
		}

		/// <summary>
		/// An indeterminate box shows its image whether enabled or not. A disabled box uses the
		/// disabled image only when checked and the unchecked image otherwise.
		/// </summary>
		private System.Drawing.Bitmap StateBitmap
		{
			get
			{
				CheckState state = this.CheckState;
				if (state == CheckState.Indeterminate)
				{
					return this.IndeterminatedCheckBoxImage;
				}
				if (Enabled)
				{
					if (state != CheckState.Checked)
					{
						return this.UncheckedBoxImage;
					}
					return this.CheckedBoxImage;
				}
				if (state != CheckState.Checked)
				{
					return this.UncheckedBoxImage;
				}
				return this.DisabledCheckBoxImage;
			}
		}

		/// <summary>
		/// In two-state mode it toggles Checked, so an indeterminate box becomes Unchecked. In
		/// three-state mode it cycles Checked, Indeterminate, Unchecked, Checked. The return value
		/// is IsPressed after the change.
		/// </summary>
		public override bool PerformClick()
		{
			if (!m_ThreeState)
			{
				this.Checked = !this.Checked;
			}
			else
			{
				switch (this.CheckState)
				{
					case CheckState.Checked:
						this.CheckState = CheckState.Indeterminate;
						break;

					case CheckState.Indeterminate:
						this.CheckState = CheckState.Unchecked;
						break;

					case CheckState.Unchecked:
						this.CheckState = CheckState.Checked;
						break;
				}
			}
			return this.IsPressed;
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Rectangle restRect = rect;
			// With no array, or a state slot that is null, the box is drawn as vectors below.
			System.Drawing.Bitmap bitmap = this.m_bitmap != null ? StateBitmap : null;
			System.Drawing.Size sz = System.Drawing.Size.Empty;
			if (bitmap != null)
			{
				sz = bitmap.Size;
			}
			else
			{
				sz.Width = sz.Height = Constants.DPIScaleX(15);
			}

			// Returns the box position for the alignment and narrows restRect by reference to the
			// area left for text and image.
			Point pos = AlignmentToLocation(m_boxAlignment, rect, sz, ref restRect);
			if (bitmap != null)
			{
				Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics, bitmap, pos.X, pos.Y);
			}
			else
			{
				DrawCheckBox(e.Graphics, pos, sz, this.CheckState, this.Enabled);
			}

			OnDrawImageAndText(e, restRect, this.DisplayText, this.ImageToDraw);
		}

		/// <summary>
		/// Draws the mark for the state first, then the box border, all with the shared pen.
		/// Coordinates are fixed fractions of the box size, offset from pos.
		/// </summary>
		public static void DrawCheckBox(Graphics g, Point pos, Size sz, CheckState state, bool bEnabled)
		{
			if (m_BoxPen == null)
				m_BoxPen = new System.Drawing.Pen(System.Drawing.Color.Black);

			if (state == CheckState.Checked)
			{
				m_BoxPen.Width = 1;
				float scale = g.DpiY / 96;
				// Thickens the check mark by redrawing both strokes one pixel lower on each pass.
				// At 96 dpi the scale is 1 and gives 3 passes; at 144 dpi, 3.5*1.5=5.25 truncates
				// to 5 passes.
				for (int i = 0; i < (int)(3.5 * scale); i++)
				{
					g.DrawLine(m_BoxPen, pos.X + (int)(sz.Width / 5d),
						pos.Y + (int)(sz.Height / 2.7272) + i,
						pos.X + (int)((double)sz.Width / 2.5),
						pos.Y + (int)((double)sz.Height / 1.764) + i);
					g.DrawLine(m_BoxPen, pos.X + (int)(sz.Width / 2.307),
						pos.Y + (int)((double)sz.Height / 1.764) + i,
						pos.X + (int)((double)sz.Width / 1.3043),
						pos.Y + (int)(sz.Height / 4.285) + i);
				}
			}
			else if (state == CheckState.Indeterminate)
			{
				// Draws the mark hollow. It draws copies of both strokes at the top and bottom of
				// the thickness used for Checked, then closes each end with a vertical line.
				float scale = g.DpiY / 96;
				m_BoxPen.Width = scale;
				int i = 0;
				g.DrawLine(m_BoxPen, pos.X + (int)(sz.Width / 5d),
					pos.Y + (int)(sz.Height / 2.7272) + i,
					pos.X + (int)((double)sz.Width / 2.5),
					pos.Y + (int)((double)sz.Height / 1.764) + i);
				g.DrawLine(m_BoxPen, pos.X + (int)(sz.Width / 2.307),
					pos.Y + (int)((double)sz.Height / 1.764) + i,
					pos.X + (int)((double)sz.Width / 1.3043),
					pos.Y + (int)(sz.Height / 4.285) + i);
				i = (int)(3.5 * scale) - 1;
				g.DrawLine(m_BoxPen, pos.X + (int)(sz.Width / 5d),
					pos.Y + (int)(sz.Height / 2.7272) + i,
					pos.X + (int)((double)sz.Width / 2.5),
					pos.Y + (int)((double)sz.Height / 1.764) + i);
				g.DrawLine(m_BoxPen, pos.X + (int)(sz.Width / 2.307),
					pos.Y + (int)((double)sz.Height / 1.764) + i,
					pos.X + (int)((double)sz.Width / 1.3043),
					pos.Y + (int)(sz.Height / 4.285) + i);

				// The vertical end lines are shifted down by (int)scale-1, which is 0 at 96 dpi.
				int j = (int)(scale) - 1;
				g.DrawLine(m_BoxPen, pos.X + (int)(sz.Width / 5d),
					pos.Y + (int)(sz.Height / 2.7272) + j,
					pos.X + (int)(sz.Width / 5d),
					pos.Y + (int)(sz.Height / 2.7272) + i + j);
				g.DrawLine(m_BoxPen, pos.X + (int)(sz.Width / 1.3043),
					pos.Y + (int)(sz.Height / 5d) + j,
					pos.X + (int)(sz.Width / 1.3043),
					pos.Y + (int)(sz.Height / 5d) + j + i);
			}

			// The border pen width follows DpiX/96. At 96 dpi the width is 1 and scaledPen is 0,
			// so a 15x15 box gets a 14x14 rectangle at pos. At 192 dpi the width is 2 and
			// scaledPen is 1, so the rectangle starts one pixel lower and is 3 smaller.
			m_BoxPen.Width = g.DpiX / 96;
			int scaledPen = (int)(m_BoxPen.Width - 1);
			g.DrawRectangle(m_BoxPen, pos.X, pos.Y + scaledPen, sz.Width - scaledPen - (int)m_BoxPen.Width, sz.Height - scaledPen - (int)m_BoxPen.Width);
		}

		/// <summary>
		/// Copy-on-write: the theme's shared array is never modified. The check box gets its own
		/// four-slot copy before its first custom image is stored.
		/// </summary>
		private void SetBtnBitmap(Renvaren.UIElements.Themes.CheckBoxType type, System.Drawing.Bitmap bmp)
		{
			if (this.m_bitmap[(int)type] != bmp)
			{
				System.Drawing.Bitmap[] pbt = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.CheckBoxBitmaps;
				// Compares by reference with the theme that is current at the time of the call.
				if (this.m_bitmap == pbt)
				{
					this.m_bitmap = new System.Drawing.Bitmap[4];
					for (int i = 0; i < 4; i++)
					{
						this.m_bitmap[i] = pbt[i];
					}
				}
				this.m_bitmap[(int)type] = bmp;
				Invalidate();
			}
		}


		internal override void SetDefaultAppearance(UIBaseAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			// Sets ControlText for normal text and GrayText for disabled text. It adds a 2-wide
			// Highlight border for the focused state, creating missing text and brush entries
			// first.
			ElementState state = ElementState.Normal;

			TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;

			UIBrush b;
			UIText t;

			if ((t = p.Text(state)) == null)
			{
				p.SetText(state, t = new UIText());
			}
			t.ForeColor = SystemColors.ControlText;

			state = ElementState.Disabled;
			if ((t = p.Text(state)) == null)
			{
				p.SetText(state, t = new UIText());
			}
			t.ForeColor = SystemColors.GrayText;

			state = ElementState.Focused;

			if ((b = p.GetBackground(state)) == null)
			{
				p.SetBackground(state, b = new UIBrush(-1, -1));
			}
			
			b.BorderColor = System.Drawing.SystemColors.Highlight;
			b.BorderThickness = 2;
			this.Padding = new Thickness(2);
		}


	}

	/// <summary>
	/// Carries the text-box button involved in an event together with its index. Button exposes it
	/// as a UIButton.
	/// </summary>
	public class UITextBoxButtonEventArgs
	{
		// Fields
		private UITextBoxButton m_button;
		private int m_index;

		// Methods
		public UITextBoxButtonEventArgs(UITextBoxButton button, int index)
		{
			this.m_button = button;
			this.m_index = index;
		}

		// Properties
		public UIButton Button
		{
			get
			{
				return this.m_button;
			}
		}

		public int Index
		{
			get
			{
				return this.m_index;
			}
		}
	}

}
