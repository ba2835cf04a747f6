/*
 * Paints option rows and models option sections and radio items. UIOptionRow draws one
 * OptionLabel: an optional square icon cell sized to the row height, then title and subtitle laid
 * out by OptionLabelType, then an action image at the right edge. DrawRow lets a single row
 * control paint many labels in turn by swapping the current label, resetting layout and drawing at
 * a position. OptionSection owns a lazily created item collection, disposes its items, and raises
 * ItemClicked with its section collection's Owner as sender. OptionRadioBox keeps at most one
 * checked radio box in its parent collection and uses the theme's radio bitmaps, copying them
 * before customizing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	[DesignTimeVisible(false)]
	public class UIOptionRow : UIControl
	{
		// Fields
		private UIText m_descriptionText;
		/// <summary>
		/// Holds the ShowIcon bit, which the constructor sets so new rows reserve an icon cell.
		/// </summary>
		private InternalOptionItemFlags m_flags;
		/// <summary>
		/// Width of the left cell that holds the subtitle in LabelAndText rows.
		/// </summary>
		private int m_LabelWidth = Constants.DPIScaleX(60);
		/// <summary>
		/// Starts as OptionLabel.Empty rather than null, so Text, SubTitle and OnPaint have a label
		/// to read before one is assigned.
		/// </summary>
		private OptionLabel m_row = Renvaren.UIElements.OptionLabel.Empty;
		private static int m_LabelMargin = Constants.DPIScaleX(5);
		private static int m_hOffset = Constants.DPIScaleX(2);

		// Methods
		public UIOptionRow()
		{
			Size = DefaultSize;
			m_flags |= InternalOptionItemFlags.ShowIcon;
			SetFlags(ElementInternalFlags.ClipContent, true);
		}

		protected internal override Size DefaultSize
		{
			get
			{
						return new Size(220, 40);
			}
		}

		/// <summary>
		/// The getter returns the current label, not the base value. A non-OptionLabel throws
		/// ArgumentException. Null is passed to the base but keeps the previous label.
		/// </summary>
		public override object DataSource
		{
			get
			{
				return m_row;
			}
			set
			{

				if (value != null)
				{
					if (!(value is OptionLabel))
					{
						throw new System.ArgumentException("Data source must be OptionLabel type");
					}
					m_row = (OptionLabel)value;
				}
				base.DataSource = value;

			}
		}

		public OptionLabel OptionLabel
		{
			get
			{
				return m_row;
			}
			set
			{
				m_row = value;
				Invalidate();
			}
		}


		internal bool ShowIcon
		{
			get
			{
				return ((m_flags & InternalOptionItemFlags.ShowIcon) != 0);
			}
			set
			{
				if (value)
					m_flags |= InternalOptionItemFlags.ShowIcon;
				else
					m_flags &= ~InternalOptionItemFlags.ShowIcon;
			}
		}



		public UIText DescriptionText
		{
			get
			{
				// Creates the object through the setter on first read, which also repaints the
				// row.
				if (m_descriptionText == null)
				{
					DescriptionText = new UIText();
				}
				return m_descriptionText;
			}
			set
			{
				if (m_descriptionText != value)
				{
					m_descriptionText = value;
					Invalidate();
				}
			}
		}

		public override string Text
		{
			get
			{
				return m_row.Title;
			}
			set
			{
				m_row.Title = value;
			}
		}

		public string SubTitle
		{
			get
			{
				return m_row.SubTitle;
			}
			set
			{
				m_row.SubTitle = value;
			}
		}

		public int LabelCellWidth
		{
			get
			{
				return m_LabelWidth;
			}
			set
			{
				m_LabelWidth = value;
			}
		}



		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			OptionLabelType type = m_row.OptionLabelType;
			string title = m_row.Title;
			string subtitle = m_row.SubTitle;

			// The font and font height read below need the draw objects' font to be initialized
			// first.
			if ((ActualDrawObjects.m_flags & UIElement.DrawObjects.Flags.FontInitialized) == 0)
				InitActualDrawFont();


			if ((m_flags & InternalOptionItemFlags.ShowIcon) != 0)
			{
				Image img = m_row.Icon;


				// The icon cell is a square with the row's height. Larger images are
				// centre-cropped and smaller ones centred, never scaled. Example: a 48x32 image in
				// a 40-high row is cropped 4 pixels from each side horizontally and moved down 4.
				int width = rect.Height;
				if (img != null && img.Height > 0)
				{
					int rw = width, rh = width;
					int x = rect.Left, y = rect.Top, imageWidth = img.Width, imageHeight = img.Height, iX = 0, iY = 0;
					if (rh < imageHeight)
					{
						iY = (imageHeight - rh) / 2;
						imageHeight = rh;
					}
					else if (imageHeight < rh)
					{
						y += (rh - imageHeight) / 2;
					}
					if (rw < imageWidth)
					{
						iX = (imageWidth - rw) / 2;
						imageWidth = rw;
					}
					else if (imageWidth < rw)
					{
						x += (rw - imageWidth) / 2;
					}
					Renvaren.Drawing.GraphicsEx.DrawImageEx(
						e.Graphics,
						img,
						new Rectangle(x, y, imageWidth, imageHeight),
						iX,
						iY,
						imageWidth,
						imageHeight,
						(System.Drawing.Imaging.ImageAttributes)null);
				}
				// The text area shifts right by the cell plus DPIScaleX(2) whenever ShowIcon is
				// set, even when the label has no icon.
				width += Constants.DPIScaleX(2);
				rect.X += width;
				rect.Width -= width;
			}

			Font fontToDraw = ActualDrawObjects.m_font;
			Brush textFBrush = this.ActualDrawObjects.m_foreBrush;

			// LabelAndText: the subtitle is right-aligned in a left cell of LabelCellWidth minus
			// the margin, and the title starts two margins after it. Example: rect.X 0, label
			// width 60 and margin 5 give a subtitle cell from 0 to 55 and a title at X 65.
			if (type == OptionLabelType.LabelAndText)
			{
				Rectangle r, subR;


				subR = rect;
				subR.Width = this.m_LabelWidth - m_LabelMargin;
				r = rect;
				r.X = subR.Right + 2 * m_LabelMargin;

				if (!string.IsNullOrEmpty(subtitle))
				{
					// Reading DescriptionText first creates the description object if needed, so
					// the following field reads find it. Its font and brush fall back to the row's
					// own when unset.
					Renvaren.Drawing.GraphicsEx.DrawAlignedString(e.Graphics, subtitle, DescriptionText.m_font != null ? m_descriptionText.m_font : fontToDraw, m_descriptionText.ForeBrush != null ? m_descriptionText.m_foreBrush : textFBrush, subR, Renvaren.Drawing.Alignment.MiddleRight, Renvaren.Drawing.DrawStringOptions.None);
				}

				if (!string.IsNullOrEmpty(title))
				{
					Renvaren.Drawing.GraphicsEx.DrawAlignedString(e.Graphics, title, fontToDraw, this.ActualDrawObjects.m_foreBrush, r, Renvaren.Drawing.Alignment.MiddleLeft, Renvaren.Drawing.DrawStringOptions.None);
				}



			}
			else if (type == OptionLabelType.TitleAndSubtitle)
			{
				Rectangle r, subR;
				// TitleAndSubtitle splits the height 3:2. For a 40-high rect the title gets 24,
				// bottom-aligned. The subtitle gets 16 plus m_hOffset, top-aligned, and starts
				// m_hOffset above the split, so the two areas overlap slightly.
				int top = rect.Height * 3 / 5;
				int bottom = rect.Height - top;
				r = rect;
				r.Height = top;

				subR = rect;
				subR.Height = bottom + m_hOffset;
				subR.Y = r.Bottom - m_hOffset;

				if (!string.IsNullOrEmpty(title))
				{
					Renvaren.Drawing.GraphicsEx.DrawAlignedString(e.Graphics, title, fontToDraw, this.ActualDrawObjects.m_foreBrush, r, Renvaren.Drawing.Alignment.BottomCenter | Renvaren.Drawing.Alignment.MiddleLeft, Renvaren.Drawing.DrawStringOptions.None);
				}
				if (!string.IsNullOrEmpty(subtitle))
				{
					Renvaren.Drawing.GraphicsEx.DrawAlignedString(e.Graphics, subtitle, DescriptionText.m_font != null ? m_descriptionText.m_font : fontToDraw, m_descriptionText.ForeBrush != null ? m_descriptionText.m_foreBrush : textFBrush, subR, Renvaren.Drawing.Alignment.TopCenter | Renvaren.Drawing.Alignment.MiddleLeft, Renvaren.Drawing.DrawStringOptions.None);
				}

			}
			else if (!string.IsNullOrEmpty(title))
			{
				// Single-title rows centre a band one font height tall. Example: a 40-high rect
				// and a font height of 16 place the text 12 down, aligned by TextAlignment.
				int fh = this.ActualDrawObjects.m_fontHeight;
				Rectangle wholeRect = new Rectangle(rect.Left, rect.Top + (rect.Height - fh) / 2, rect.Width, fh);
				Renvaren.Drawing.GraphicsEx.DrawAlignedString(e.Graphics, title, fontToDraw, this.ActualDrawObjects.m_foreBrush, wholeRect, TextAlignment, Renvaren.Drawing.DrawStringOptions.None);
			}

			// Drawn for every label type at natural size, vertically centred, DPIScaleX(5) from
			// the right edge of the text area.
			Bitmap actionImage = m_row.ActionImage;
			if (actionImage != null)
			{
				int width = actionImage.Width;
				int imgHeight = actionImage.Height;
				int imageMargin = Constants.DPIScaleX(5);
				Rectangle imgRect = new Rectangle(rect.Right - width - imageMargin, rect.Top + (rect.Height - imgHeight) / 2, width, imgHeight);
				Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics, actionImage, imgRect, 0, 0, width, imgHeight, (System.Drawing.Imaging.ImageAttributes)null);

			}
		}

		/// <summary>
		/// The label must be set before DrawElement so OnPaint reads this item. Clearing m_layout
		/// lets SetPosition apply the item's own size.
		/// </summary>
		internal void DrawRow(UIPaintEventArgs e, OptionLabel item, Point pos)
		{
			m_row = item;
			m_layout = ElementLayout.Empty;

			SetPosition(pos, item.Bounds.Size);

			DrawElement(e, pos);
		}


		internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
		{
			// Without a style it writes appearance values directly after the base defaults. With a
			// style it only adds a DescriptionText element style with grey 9-point Tahoma text.
			if (style == null)
			{
				ElementState state = ElementState.Normal;

				base.SetDefaultAppearance(p, style);

				TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;

				m_layout.Size = DefaultSize;
				Padding = new Thickness(5, 0, 5, 0);

				UIBrush b;
				UIText t;

				if ((b = p.GetBackground(state)) == null)
				{
					p.SetBackground(state, b = new UIBrush());
				}
				b.BackColor = SystemColors.Control;
				b.BorderColor = SystemColors.WindowFrame;
				b.BorderThickness = 1;
				b.RoundedCornerRadius = 8;

				if ((t = p.Text(state)) == null)
				{
					p.SetText(state, t = new UIText());
				}
				t.Font = new Font("Tahoma", 12, FontStyle.Regular);
				t.ForeColor = SystemColors.ControlText;

			}
			else
			{
				UIStyle des = style.AddElementStyle("DescriptionText");
				UIBaseStyle textStyle = des.AddTextStyle("NormalText");
				textStyle.Add("ForeFont", new Font("Tahoma", 9, FontStyle.Regular));
				textStyle.Add("ForeColor", Color.FromArgb(120, 120, 120));
			}
		}


	}


	public class OptionSection : OptionItem
	{
		// Fields
		private OptionSectionCollection m_section;
		private OptionItemCollection m_items;
		private UIOptionActionEventArgsHandler m_itemClicked;

		// Methods
		public OptionSection() : base(null)
		{

		}

		#region IDisposable Members

		/// <summary>
		/// Items are disposed from last to first, then the collection is cleared. The references
		/// are dropped whether or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_items != null)
				{
					for (int i = m_items.Count - 1; i >= 0; i--)
					{
						m_items[i].Dispose();
					}

					m_items.Clear();
				}
			}
			m_items = null;
			m_section = null;

			base.Dispose(disposing);
		}

		#endregion


		public OptionSection(OptionSectionCollection owner)
			: base(null)
		{
			this.SetOwner(owner);
		}

		internal void SetOwner(OptionSectionCollection section)
		{
			this.m_section = section;
		}

		public OptionSectionCollection Owner
		{
			get
			{
				return this.m_section;
			}
		}
		public OptionItemCollection Items
		{
			get
			{
				if (this.m_items == null)
				{
					// Created on first access with this section as its owner.
					this.m_items = new OptionItemCollection(this);
				}
				return this.m_items;
			}
		}

		public event UIOptionActionEventArgsHandler ItemClicked
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_itemClicked += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_itemClicked -= value;
			}
		}

		internal void OnItemClick(OptionLabel item)
		{
			if (this.m_itemClicked != null)
			{
				// The sender is the owner of the section collection, not the section itself. This
				// requires an owner set through the constructor or SetOwner.
				this.m_itemClicked(this.m_section.Owner, new UIOptionActionEventArgs(item));
			}
		}
	}
	public class OptionRadioBox : OptionCheckBox
	{
		// Methods
		public OptionRadioBox()
			: base(null)
		{
			// Each constructor swaps in the theme's radio bitmaps after the base check box setup.
			this.m_bitmap = Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps;
		}

		public OptionRadioBox(string title)
			: base(title)
		{
			this.m_bitmap = Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps;
		}

		public OptionRadioBox(string title, string subtitle, OptionLabelType type)
			: base(title, subtitle, type)
		{
			this.m_bitmap = Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps;
		}

		public override bool Checked
		{
			get
			{
				return base.Checked;
			}
			set
			{
				if (this.Checked != value)
				{
					// Checking clears Pressed on the first other checked radio box in the same
					// collection and stops there, relying on at most one being checked. Writing
					// the flag directly skips that sibling's own Checked setter. Unchecking never
					// touches siblings.
					if (value && ParentCollection != null)
					{
						for (int i = 0; i < ParentCollection.Count; i++)
						{
							OptionLabel arrItem = ParentCollection[i];
							if (arrItem != this && arrItem is OptionRadioBox)
							{
								if (((OptionRadioBox)arrItem).Checked)
								{
									arrItem.m_flags &= ~InternalOptionItemFlags.Pressed;
									arrItem.Invalidate();
									break;
								}
							}
						}
						m_flags |= InternalOptionItemFlags.Pressed;
					}
					else
					{
						if (value)
							m_flags |= InternalOptionItemFlags.Pressed;
						else
							m_flags &= ~InternalOptionItemFlags.Pressed;
					}
					Invalidate();
				}

			}
		}

		/// <summary>
		/// Same copy-on-write as the check box, but against the theme's radio bitmaps, so the
		/// shared array is never modified.
		/// </summary>
		internal override void SetBtnBitmap(CheckBoxType type, Bitmap bmp)
		{
			if (this.m_bitmap[(int)type] != bmp)
			{
				System.Drawing.Bitmap[] pbt = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.RadioButtonBitmaps;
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
	}

}
