/*
 * Radio-button element built on UIButton. Its checked state is the Pressed flag, and checking one
 * button unchecks buttons of the same Group under a UIPanel parent. It paints a state bitmap,
 * positioned by CheckAlign, and the text and image go in the space left over. The bitmaps come
 * from the current theme's RadioButtonBitmaps array, which is shared until a setter changes an
 * entry and the array is copied.
 */
using System;
using System.Drawing;
using Renvaren.Drawing;

using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	public class UIRadioButton : UIButton
	{
		/// <summary>
		/// Index 0 is checked, 1 unchecked and 2 disabled. The array may be the theme's own, so
		/// write entries only through SetBtnBitmap.
		/// </summary>
		internal Bitmap[] m_bitmap;
		private Alignment m_boxAlignment = Alignment.MiddleLeft;
		private string m_Group = "";
		public UIRadioButton()
		{
			SetFlags(ElementInternalFlags.Canvas | ElementInternalFlags.AutoCheck, true);
			m_layoutRules = LayoutBehaviorRules.Moveable;
			m_bitmap = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps;
		}

		#region properties

		public Bitmap CheckedButtonImage
		{
			get { return m_bitmap[0]; }
			set { SetBtnBitmap(CheckBoxType.Checked, value); }
		}
		protected virtual bool ShouldSerializeCheckedButtonImage()
		{
			// Compares by reference against the current theme, so only a bitmap that differs from
			// the theme's is serialized.
			return m_bitmap[0] != Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps[0];
		}
		public void ResetCheckedButtonImage()
		{
			CheckedButtonImage = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps[0];
		}

		public Bitmap UncheckedButtonImage
		{
			get { return m_bitmap[1]; }
			set { SetBtnBitmap(CheckBoxType.Unchecked, value); }
		}
		protected virtual bool ShouldSerializeUncheckedButtonImage()
		{
			return m_bitmap[1] != Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps[1];
		}
		public void ResetUncheckedButtonImage()
		{
			UncheckedButtonImage = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps[1];
		}

		public Bitmap DisabledButtonImage
		{
			get { return m_bitmap[2]; }
			set { SetBtnBitmap(CheckBoxType.Disabled, value); }
		}
		protected virtual bool ShouldSerializeDisabledButtonImage()
		{
			return m_bitmap[2] != Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps[2];
		}
		public void ResetDisabledButtonImage()
		{
			DisabledButtonImage = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps[2];
		}

		protected internal override Size DefaultSize
		{
			get { return new System.Drawing.Size(100,20); }
		}

		// a virtual sizing attribute: return as much space as you need
		public override Size DesiredSize
		{
			get
			{
				if (ElementContainer != null)
				{
                    Size sz = DesiredContent();

                    Bitmap currentImage = m_bitmap != null ? this.CheckedButtonImage : null;
                    Size bitmapSize = currentImage != null ? currentImage.Size : new Size(Constants.DPIScaleX(15), Constants.DPIScaleX(15));
					switch (m_boxAlignment)
					{
						case Renvaren.Drawing.Alignment.MiddleLeft:
						case Renvaren.Drawing.Alignment.MiddleRight:
						case Renvaren.Drawing.Alignment.TopLeft:
						case Renvaren.Drawing.Alignment.TopRight:
						case Renvaren.Drawing.Alignment.BottomLeft:
						case Renvaren.Drawing.Alignment.BottomRight:
							sz.Width += bitmapSize.Width + UILabel.hMargin;
							break;

						case Renvaren.Drawing.Alignment.TopCenter:
						case Renvaren.Drawing.Alignment.BottomCenter:
							sz.Height += bitmapSize.Height;
							break;
					}

					// The result is never smaller than the box, even with empty content.
					if (sz.Width < bitmapSize.Width)
						sz.Width = bitmapSize.Width;
					if (sz.Height < bitmapSize.Height)
						sz.Height = bitmapSize.Height;

					return AddPadding(sz);
				}
				return DefaultSize;
			}
		}

		/// <summary>
		/// Gets or sets the group to wich the UIRadioButton belongs
		///  </summary>
		// Indicates the group name that this control belongs
		public string Group
		{
			get { return m_Group; }
			// Changing the group only repaints; it does not uncheck anything already checked.
			set
			{
				m_Group = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The check mark alignment
		/// </summary>
		public Renvaren.Drawing.Alignment CheckAlign
		{
			get { return m_boxAlignment; }
			set
			{
				if (m_boxAlignment != value)
				{
					m_boxAlignment = value;
					Invalidate();
				}
			}
		}
		protected virtual bool ShouldSerializeCheckAlign()
		{
			return m_boxAlignment != Alignment.MiddleLeft;
		}

		public bool Checked
		{
			get { return HasFlags(ElementInternalFlags.Pressed); }
			// Setting true first unchecks same-group siblings. CheckedChanged fires only when
			// SetFlags reports a change, so repeating a value raises nothing.
			set
			{
				if(value)
					GroupCheck();
				if (SetFlags(ElementInternalFlags.Pressed, value))
				{
					Invalidate();
					OnCheckedChanged(EventArgs.Empty);
				}
			}
		}

		public event System.EventHandler CheckedChanged;

		protected virtual void OnCheckedChanged(System.EventArgs e)
		{
			if (CheckedChanged != null)
				CheckedChanged(this, e);
		}

		#endregion

		private Bitmap StateBitmap
		{
			get
			{
				// A disabled checked button shows DisabledButtonImage, and a disabled unchecked
				// button shows the unchecked image.
				if (this.Enabled)
					return (this.Checked ? this.CheckedButtonImage : this.UncheckedButtonImage);
				else
					return (this.Checked ? this.DisabledButtonImage : this.UncheckedButtonImage);
			}
		}

		/// <summary>
		/// A click can only check, never uncheck, as a radio button should.
		/// </summary>
		public override bool PerformClick()
		{
			if (!Checked)
				this.Checked = true;

			return IsPressed;
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Rectangle rectRemains = rect;

			Bitmap stateBitmap = this.m_bitmap != null ? this.StateBitmap : null;

			Size boxSize = Size.Empty;
			if (stateBitmap != null)
				boxSize = stateBitmap.Size;
			else
				boxSize.Width = boxSize.Height = Constants.DPIScaleX(15);

			// AlignmentToLocation places the box and shrinks rectRemains to the space left for the
			// text and image.
			Point downLeft = AlignmentToLocation(m_boxAlignment, rect, boxSize, ref rectRemains);
			if (stateBitmap != null)
				GraphicsEx.DrawImageEx(e.Graphics, stateBitmap, downLeft.X, downLeft.Y);
			else
				DrawRadioButton(e.Graphics, downLeft, boxSize, this.Checked, this.Enabled);
			OnDrawImageAndText(e, rectRemains, DisplayText, ImageToDraw);
		}

		public static void DrawRadioButton(Graphics g, Point pos, Size sz, bool bChecked, bool bEnabled)
		{
		}
		 
		/// <summary>
		/// Unchecked all other UIRadioButtons in the UIRadioButton group 
		/// </summary>
		private void GroupCheck()
		{
			if (Parent != null)
				if(Parent is UIPanel)
				{
					foreach (UIElement ctrl in ((UIPanel)Parent).Children)
					{
						if ( ctrl is UIRadioButton)
						{
							if (ctrl != this && m_Group == ((UIRadioButton)ctrl).Group)
							{
								((UIRadioButton)ctrl).Checked = false;
							}
						}
					}
				}
		}

		private void SetBtnBitmap(Renvaren.UIElements.Themes.CheckBoxType type, Bitmap bmp)
		{
			if (m_bitmap[(int)type] != bmp)
			{
				Bitmap[] old = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps;
				// Copy-on-write: while the array is the theme's, its four entries are copied first
				// so the change never alters the shared theme bitmaps.
				if (m_bitmap == old)
				{
					m_bitmap = new Bitmap[4];
					for (int i = 0; i < 4; ++i)
						m_bitmap[i] = old[i];
				}
				m_bitmap[(int)type] = bmp;
				Invalidate();
			}
		}

		/// <summary>
		/// Existing appearance entries are reused and missing ones created. Normal text uses
		/// ControlText and disabled text GrayText, and the focused state gets a 2-pixel Highlight
		/// border.
		/// </summary>
		internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
		{
			ElementState state = ElementState.Normal;

			this.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
			UIText text;

			if ((text = p.Text(state)) == null)
				p.SetText(state, text = new UIText());
			text.ForeColor = SystemColors.ControlText;

			state = ElementState.Disabled;
			if ((text = p.Text(state)) == null)
				p.SetText(state, text = new UIText());
			text.ForeColor = SystemColors.GrayText;

			state = ElementState.Focused;
			UIBrush brs;
			brs = p.GetBackground(state);
			if (brs == null)
				p.SetBackground(state, brs = new UIBrush(-1, -1));
			brs.BorderColor = SystemColors.Highlight;
			brs.BorderThickness = 2;

			this.Padding = new Thickness(2);

		}
	}
}
