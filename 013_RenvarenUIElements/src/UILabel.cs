/*
 * Draws formatted text together with an optional image and measures the box they need, then builds
 * a push button on top. UILabel takes the image from Image, or else from ImageList at ImageIndex.
 * DesiredContent and Measure combine the image size with the text size according to
 * TextImageRelation. OnDrawImageAndText aligns the combined box with AlignmentToLocation before
 * drawing image and text. UIButton keeps its pressed look in the Pressed flag, which mouse and
 * keyboard handlers set, clear or toggle depending on AutoCheck, and it shifts the painted content
 * while pressed. Both classes supply theme defaults through SetDefaultAppearance.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using Renvaren.Controls;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	///  Represents a simple label. Can be configured to handle long text or display images.
	/// </summary>
	public class UILabel : UIControl
	{
		/// <summary>
		/// DPI-scaled gap between image and text, also used when AlignmentToLocation trims the text
		/// area beside an image. It is static, so every label shares one value.
		/// </summary>
		internal static int hMargin = Constants.DPIScaleX(3);

		private Alignment				m_imageAlignment;
		private ImageListEx				m_imageList = null;
		private Bitmap					m_image;
		/// <summary>
		/// Used only when Image is null; an out-of-range value just means no image.
		/// </summary>
		private int						m_imageIndex;
		/// <summary>
		/// Composite format applied to Text by DisplayText.
		/// </summary>
		private string					m_formatString = "{0}";
		private TextImageRelation		m_textImageRelation = TextImageRelation.ImageBeforeText;
        
        /// <summary>
        /// Creates a new instance of UILabel.
        /// </summary>
		public UILabel()
		{
            SetFlags(ElementInternalFlags.EnabledState | ElementInternalFlags.DrawBackground, true);
			// Labels use Moveable layout rules, while UIButton switches to MoveableAndSizeable.
			m_layoutRules  = LayoutBehaviorRules.Moveable;
		}

        /// <summary>
        /// Gets the text which is displayed on screen.
        /// </summary>
		public virtual string DisplayText
		{
			get
			{
				// Example: Text "5" with TextFormat "{0} items" displays "5 items".
				return string.Format(m_formatString,Text);
			}
		}
        /// <summary>
        /// Gets or sets the composite format string used to format the value of the Text property.
        /// </summary>
		public string TextFormat
		{
			get
			{
				return m_formatString;
			}
			set
			{
				if (m_formatString != value)
				{
					m_formatString = value;
					// A new format only repaints.
					InvalidateContent();
				}
			}	
		}
        /// <summary>
        /// Gets or sets image which is displayed by the <see cref="UILabel"/>.
        /// </summary>
		public Bitmap Image
		{
			get
			{
				return m_image;
			}
			set
			{
				if( m_image != value)
				{
					m_image = value;
					// The image changes the needed size, so the cached auto size is reset before
					// repainting.
					ResetAutoSizeValue();
					Invalidate();
				}
			}
		}

        /// <summary>
        /// Returnes if image should be serialized.
        /// </summary>
		protected virtual bool ShouldSerializeImage()
		{
			return (m_image != null);
		}

        /// <summary>
        /// Resets Image depended objects.
        /// </summary>
		public virtual void ResetImage()
		{
			this.Image = null;
		}
        /// <summary>
        /// Gets or sets the alignment of the image on the <see cref="UILabel"/>.
        /// </summary>
		public Alignment ImageAlignment
		{
			get
			{
				return m_imageAlignment;
			}
			set
			{
				if (m_imageAlignment != value)
				{
					m_imageAlignment = value;
					ResetAutoSizeValue();
					Invalidate();
				}
			}
		}
		/// <summary>
        /// Gets or sets the image list of the <see cref="UILabel"/>.
        /// </summary>
		public ImageListEx ImageList
		{
			get
			{
				return m_imageList;
			}
			set
			{
				if (m_imageList != value)
				{
					m_imageList = value;
					ResetAutoSizeValue();
					Invalidate();
				}
			}
		}
        /// <summary>
        /// Returnes if ImageList should be serialized.
        /// </summary>
		protected virtual bool ShouldSerializeImageList()
		{
			// An empty image list is not serialized.
			return this.m_imageList != null && m_imageList.Images.Count > 0;
		}
        /// <summary>
        /// Resets ImageList depended objects.
        /// </summary>
		public virtual void ResetImageList()
		{
			this.ImageList = null;
		}

        /// <summary>
        /// Gets or sets the index of the image in the list that is displayed by the <see cref="UILabel"/>.
        /// </summary>
		public int ImageIndex
		{
			get
			{
				return m_imageIndex;
			}
			set
			{
				if (m_imageIndex != value)
				{
					// Changing the index only repaints.
					m_imageIndex = value;
					Invalidate();
				}
			}
		}
		/// <summary>
        /// Gets or sets the position of the image relative to the text in the <see cref="UILabel"/>.
        /// </summary>
		public TextImageRelation TextImageRelation
		{
			get
			{
				return m_textImageRelation;
			}
			set
			{
				if (m_textImageRelation != value)
				{
					m_textImageRelation = value;
					ResetAutoSizeValue();
					Invalidate();
				}
			}
		}

        /// <summary>
        /// Gets the size the <see cref="UILabel"/> needs to show its text and image.
        /// </summary>
        public override Size DesiredSize
        {
            get
            {
                // DesiredContent needs the container to create a Graphics, so without a container
                // the default size is returned.
                if (ElementContainer != null)
                {
                    Size sz = DesiredContent();
                    return AddPadding(sz);
                }
                return DefaultSize;
            }
        }
		/// <summary>
		/// Combines text size and image size by TextImageRelation. Overlay takes the larger of each
		/// dimension. Side-by-side relations add image width plus hMargin and keep the taller
		/// height. Stacked relations add image height plus hMargin and keep the wider width.
		/// Example with text 60x14, image 16x16 and hMargin 3: ImageBeforeText gives 79x16 and
		/// ImageAboveText gives 60x33.
		/// </summary>
		internal Size DesiredContent()
		{
			
			Image image = null;
			string txt = this.DisplayText;
			Size sz = Size.Empty;
			if (string.IsNullOrEmpty(txt) == false)
			{
                // The Graphics is disposed in finally even if measuring throws.
                Graphics gx = ElementContainer.CreateGraphics();
                try
                {
                    sz = MeasureString(gx, txt);
                }
                finally
                {
                    gx.Dispose();
                }
            }
			// Computed even for empty text, so an image-only label still gets the image size.
			image = this.ImageToDraw;
			if (image != null)
			{
				Size szImg = image.Size;
				if (m_textImageRelation == TextImageRelation.Overlay)
				{
					if (szImg.Width > sz.Width)
						sz.Width = szImg.Width;
					if (szImg.Height > sz.Height)
						sz.Height = szImg.Height;
				}
				else if (m_textImageRelation == TextImageRelation.ImageBeforeText
					|| m_textImageRelation == TextImageRelation.TextBeforeImage)
				{
					sz.Width += szImg.Width + hMargin;
					if (szImg.Height > sz.Height)
						sz.Height = szImg.Height;
				}
				else
				{
					sz.Height += szImg.Height + hMargin;
					if (szImg.Width > sz.Width)
						sz.Width = szImg.Width;
				}
			}

			return sz;
		}
        /// <summary>
        /// Uses the same combination as DesiredContent, but works without a container by falling
        /// back to MeasureString without a Graphics, and the result passes through CorrectMeasure.
        /// When MeasureNeeded is false the current layout size is returned unchanged.
        /// </summary>
        protected internal override Size Measure(Graphics gx, Size availableSize)
        {
            if (MeasureNeeded())
            {
                Size result = Size.Empty;
                string displayText = DisplayText;
                if (!string.IsNullOrEmpty(displayText))
                {
                    if (gx != null)
                    {
                        result = MeasureString(gx, displayText);
                    }
                    else
                    {
                        result = MeasureString(displayText);
                    }
                }
                Image image = ImageToDraw;
                if (image != null)
                {
                    Size szImg = image.Size;
                    if (m_textImageRelation == TextImageRelation.Overlay)
                    {
                        if (szImg.Width > result.Width)
                            result.Width = szImg.Width;
                        if (szImg.Height > result.Height)
                            result.Height = szImg.Height;
                    }
                    else if (m_textImageRelation == TextImageRelation.ImageBeforeText
                        || m_textImageRelation == TextImageRelation.TextBeforeImage)
                    {
                        result.Width += szImg.Width + hMargin;
                        if (szImg.Height > result.Height)
                            result.Height = szImg.Height;
                    }
                    else
                    {
                        result.Height += szImg.Height + hMargin;
                        if (szImg.Width > result.Width)
                            result.Width = szImg.Width;
                    }
                }
                return CorrectMeasure(result);
            }
            return Layout.Size;
        }

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			// Plain labels paint the current text and image; UIButton shifts rect first when
			// pressed.
			OnDrawImageAndText(e, rect, DisplayText, ImageToDraw);						  
		}
		/// <summary>
		/// Returns the top-left point for a box of size sz placed in rect by alignment a, and trims
		/// the text rectangle to leave room for the box. Example: rect 0,0,100x40 with sz 16x16 and
		/// MiddleRight gives (84, 12) and shortens text by 19. Left alignments move text right and
		/// Right ones narrow it. TopCenter and BottomCenter take the box height off the text.
		/// MiddleCenter leaves text untouched, and unlisted values also return rect's corner.
		/// </summary>
		internal Point AlignmentToLocation(Alignment a, Rectangle rect, Size sz, ref Rectangle text)
		{
			Point p = rect.Location;
			switch (a)
			{
				case Alignment.TopLeft:
					text.X += (sz.Width + hMargin);
					text.Width -= (sz.Width + hMargin);
					return p;
				case Alignment.MiddleCenter:
					p.X = rect.X + (rect.Width - sz.Width) / 2;
					p.Y = rect.Y + (rect.Height - sz.Height) / 2;
					return p;
			
				case Alignment.MiddleRight:
					p.X = rect.Right - sz.Width;
					p.Y = rect.Y + (rect.Height - sz.Height) / 2;
					text.Width -= (sz.Width + hMargin);
					return p;
				case Alignment.MiddleLeft:
					p.Y = rect.Y + (rect.Height - sz.Height) / 2;
					text.X += sz.Width + hMargin;
					text.Width -= (sz.Width + hMargin);
					return p;

				case Alignment.BottomCenter:
					p.X = rect.X + (rect.Width - sz.Width) / 2;
					p.Y = rect.Bottom - sz.Height;
					text.Height -= sz.Height;
					return p;
					
				case Alignment.BottomRight:
					p.X = rect.Right - sz.Width;
					p.Y = rect.Bottom - sz.Height;
					text.Width -= sz.Width + hMargin;
					return p;
				case Alignment.BottomLeft:
					p.Y = rect.Bottom - sz.Height;
					text.X += sz.Width + hMargin;
					text.Width -= sz.Width + hMargin;
					return p;

				case Alignment.TopCenter:
					p.X = rect.X + (rect.Width - sz.Width) / 2;
					text.Y += sz.Height;
					text.Height -= sz.Height;
					return p;

				case Alignment.TopRight:
					p.X = rect.Right - sz.Width;
					text.Width -= sz.Width + hMargin;;
					return p;
				default:
					return p;
			}
		}

        /// <summary>
        /// An explicit Image takes precedence over the list; an index outside the list or an image
        /// with no width gives null, which callers treat as no image.
        /// </summary>
        internal Image ImageToDraw
        {
            get
            {
                Image img = m_image;
                if (img == null && m_imageList != null && m_imageIndex >= 0 && m_imageIndex < m_imageList.Images.Count)
                {
                    img = m_imageList.Images[m_imageIndex];
                }
                if (img == null || img.Width <= 0)
                    return null;
                return img;
            }
        }

        /// <summary>
        /// Draws only the part of the image inside both area and the paint clip, and the shifted X
        /// and Y become the source offset. Example: an image placed at X = -5 with area starting at
        /// 0 is drawn from source column 5.
        /// </summary>
        private void DrawImage(UIPaintEventArgs e, Image image, Rectangle area, int X, int Y)
        {
            Rectangle imageRect = new Rectangle(X, Y, image.Width, image.Height);
            imageRect.Intersect(area);
            imageRect.Intersect(e.ClipRectangle);
            X = imageRect.X - X;
            Y = imageRect.Y - Y;
            GraphicsEx.DrawImageEx(e.Graphics, image, imageRect, new Rectangle(X, Y, imageRect.Width, imageRect.Height));
        }

		/// <summary>
		/// With Overlay or no text, the image is placed on its own by ImageAlignment and the text
		/// rectangle is trimmed around it. Otherwise text and image form one box aligned by the
		/// text alignment, and each is placed inside that box. Example, ImageBeforeText with text
		/// 60x14, image 16x20 and hMargin 3: the box is 79x20, pointIm.Y = 3, the image sits at loc
		/// and the text at (loc.X + 19, loc.Y + 3).
		/// </summary>
		protected void OnDrawImageAndText(UIPaintEventArgs e, Rectangle rect, string txt, Image image)
		{
			Rectangle textRect = rect;
			if (image != null)
			{
				if (m_textImageRelation == TextImageRelation.Overlay
					|| string.IsNullOrEmpty(txt))
				{
					Point loc = AlignmentToLocation(m_imageAlignment, rect, image.Size, ref textRect);
					DrawImage(e, image, rect, loc.X, loc.Y);
				}
				else
				{
					Point pointIm = Point.Empty;
					Size szText = MeasureString(e.Graphics, txt);
					Size sz = szText;
					Size szImg = image.Size;

					if (m_textImageRelation == TextImageRelation.ImageBeforeText
						|| m_textImageRelation == TextImageRelation.TextBeforeImage)
					{
						sz.Width += szImg.Width + hMargin;
						if (sz.Height < szImg.Height)
						{
							// Shifting right by one halves the difference, centring the shorter
							// text within the image height.
							pointIm.Y = ((szImg.Height - sz.Height) >> 1);
							sz.Height = szImg.Height;
						}
					}
					else
					{
						sz.Height += szImg.Height + hMargin;
						if (sz.Width < szImg.Width)
						{
							pointIm.X = ((szImg.Width - sz.Width) >> 1);
							sz.Width = szImg.Width;
						}
					}
					Point loc = AlignmentToLocation(m_textAlignment, rect, sz, ref textRect);
					if (m_textImageRelation == TextImageRelation.ImageBeforeText)
					{
						DrawImage(e, image, rect, loc.X, loc.Y + ((sz.Height - szImg.Height) >> 1));
						textRect = new Rectangle(loc.X + szImg.Width + hMargin, loc.Y + pointIm.Y, szText.Width, szText.Height);
					}
					else if (m_textImageRelation == TextImageRelation.TextBeforeImage)
					{
						textRect = new Rectangle(loc.X, loc.Y + pointIm.Y, szText.Width, szText.Height);
						DrawImage(e, image, rect, textRect.Right + hMargin, loc.Y + ((sz.Height - szImg.Height) >> 1));
					}
					else if (m_textImageRelation == TextImageRelation.ImageAboveText)
					{
						DrawImage(e, image, rect, loc.X + ((sz.Width - szImg.Width) >> 1), loc.Y);
						textRect = new Rectangle(loc.X + pointIm.X, loc.Y + szImg.Height + hMargin, szText.Width, szText.Height);
					}
					else if (m_textImageRelation == TextImageRelation.TextAboveImage)
					{
						textRect = new Rectangle(loc.X + pointIm.X, loc.Y, szText.Width, szText.Height);
						DrawImage(e, image, rect, loc.X + ((sz.Width - szImg.Width) >> 1), textRect.Bottom + hMargin);

					}
				}
			}
			if (string.IsNullOrEmpty(txt) == false)
			{
				// The text rectangle is cut back so it never reaches past the right or bottom edge
				// of rect.
				if (textRect.Right > rect.Right)
					textRect.Width -= (textRect.Right - rect.Right);
				if (textRect.Bottom > rect.Bottom)
					textRect.Height -= (textRect.Bottom - rect.Bottom);
                // When ClipContent is not set and the text starts left of or above rect, the
                // Graphics clip is narrowed to rect for this one call.
                if (!HasFlags(ElementInternalFlags.ClipContent))
                {
				    if (textRect.Left < rect.Left || textRect.Top < rect.Top)
				    {
                        Region save = e.Graphics.Clip;
                        using (Region r = new Region(rect))
                        {
                            e.Graphics.Clip = r;
                            DrawString(e.Graphics, txt, textRect);
                            e.Graphics.Clip = save;
                        }
                        // Graphics.Clip returns a copy of the clip region, so the saved copy is
                        // disposed after it has been restored.
                        save.Dispose();
				    }
				    else
				    {
					    DrawString(e.Graphics, txt, textRect);
				    }
                }
                else
                {
                    DrawString(e.Graphics, txt, textRect);
                }
			}
		}

		/// <summary>
		/// Labels set a default only for the disabled state, gray text, and create the UIText when
		/// the appearance has none.
		/// </summary>
		internal override void SetDefaultAppearance(UIBaseAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			ElementState state = ElementState.Disabled;
			UIText uiText = p.Text(state);
			if (uiText == null)
				p.SetText(state, uiText = new UIText());
			uiText.ForeColor = SystemColors.GrayText;
		}
	}

    /// <summary>
    /// Represents a push button control.
    /// </summary>
    public class UIButton : UILabel
    {
        /// <summary>
        /// Static, so every UIButton shares one value: OnMouseDown records the pressed state here,
        /// and OnMouseUp restores it when the press is canceled.
        /// </summary>
        private static bool bOldCheck = false;
        /// <summary>
        /// Creates a new <see cref="UIButton"/> element.
        /// </summary>
        public UIButton()
		{
			m_layoutRules  = LayoutBehaviorRules.MoveableAndSizeable;
			SetFlags(ElementInternalFlags.TransparentMouse | ElementInternalFlags.Pressed, false);
        }
        /// <summary>
        /// Also used by SetDefaultAppearance as the initial layout size.
        /// </summary>
        protected internal override Size DefaultSize { get { return new Size(80, 20); } }

        /// <summary>
        /// Gets the background straight for the pressed state.
        /// </summary>
        public UIBrush PressedBackground
        {
            get
            {
                // If the appearance has no pressed brush or belongs to another element,
                // SetBackground gives this button its own, so reading the property can create one.
                UIBrush pb = m_baseAppearance.GetBackground(ElementState.Pressed);
                if (pb == null || m_baseAppearance.Owner != this)
                    pb = SetBackground(ElementState.Pressed);
                return pb;
            }
        }
        /// <summary>
        /// Determines whether the pressed state should be serialized (default).
        /// </summary>
        /// <returns><b>true</b> if the pressed state should be serialized; <b>false</b> otherwise.</returns>
        protected virtual bool ShouldSerializePressedBackground()
        {
            return PressedBackground != null && !PressedBackground.IsEmpty;
        }
        /// <summary>
        /// Resets the pressed background to its default value.
        /// </summary>
        public void ResetPressedBackground()
        {
            if (PressedBackground != null)
                PressedBackground.MakeNULL();
        }

        /// <summary>
        /// Gets the text straight for the pressed state.
        /// </summary>
        public UIText PressedText
        {
            get
            {
                // Follows the same rule as PressedBackground: a missing pressed text or a foreign
                // appearance gets a new UIText.
                UIText pt = m_baseAppearance.Text(ElementState.Pressed);
                if (pt == null || m_baseAppearance.Owner != this)
                    pt = SetUIText(ElementState.Pressed, new UIText());
                return pt;
            }
            set
            {
                SetUIText(ElementState.Pressed, value);
                Invalidate();
            }
        }
        /// <summary>
        /// Determines whether the pressed text state should be serialized (default).
        /// </summary>
        /// <returns><b>true</b> if the pressed text state should be serialized; <b>false</b> otherwise.</returns>
        protected virtual bool ShouldSerializePressedText()
        {
            return PressedText != null && !PressedText.IsEmpty;
        }
        /// <summary>
        /// Resets the pressed text to its default value.
        /// </summary>
        public void ResetPressedText()
        {
            if (PressedText != null)
                PressedText.Reset();
        }

		[System.ComponentModel.Browsable(false)]
		public bool IsPressed
		{
			get
			{
				return HasFlags(ElementInternalFlags.Pressed);
			}
		}
				
		/// <summary>
		/// Check the control button.
		/// </summary>
		public bool Check
        {
            set
            {
                // Repaints only when SetFlags returns true for the Pressed flag.
                if (SetFlags(ElementInternalFlags.Pressed, value))
					Invalidate();
            }
        }
		/// <summary>
		/// Check control state manually or automatically.
		/// </summary>
		public bool AutoCheck
        {
            get
            {
				return HasFlags(ElementInternalFlags.AutoCheck);
			}
			set
			{
				if (SetFlags(ElementInternalFlags.AutoCheck, value))
					Invalidate();
			}
        }
		/// <summary>
		/// Check control.
		/// </summary>
		public virtual bool PerformClick()
		{
			// Toggles the pressed state and returns the new one.
			Check = !IsPressed;	
			return IsPressed;
		}
        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
			// Pressed content is shifted one DPI-scaled pixel right and down.
			if (IsPressed)
			{
				int pressOffset = Constants.DPIScaleX(1);
				rect.X += pressOffset;
				rect.Y += pressOffset;
			}
            OnDrawImageAndText(e, rect, DisplayText, ImageToDraw);						  
        }

        /// <summary>
        /// Without AutoCheck the button looks pressed while held, and Refresh paints that at once;
        /// with AutoCheck nothing changes until mouse up.
        /// </summary>
        protected internal override void OnMouseDown(UIMouseEventArgs e)
        {
            bOldCheck = this.IsPressed;
            if (!AutoCheck)
                Check = true;
			Refresh();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// A canceled event restores the state saved on mouse down. Otherwise a non-AutoCheck
        /// button is released and an AutoCheck button toggles through PerformClick.
        /// </summary>
        protected internal override void OnMouseUp(UIMouseEventArgs e)
        {
            if (e.EventCanceled)
            {
                Check = bOldCheck;
            }
            else if (!AutoCheck)
            {
                Check =  false;
            }
            else
            {
				PerformClick();
			}
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Return or Space presses a non-AutoCheck button and marks the key handled, unless the
		/// base class already handled it.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;
			switch (e.KeyCode)
			{
				case Keys.Return:
				case Keys.Space:
					if (!AutoCheck)
						Check = true;
					e.Handled = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// On release the key completes the click: the button is released or toggled as with the
		/// mouse, then OnClick is raised with a UIMouseEventArgs for this button.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (e.Handled)
				return;

			switch (e.KeyCode)
			{
				case Keys.Return:
				case Keys.Space:
					if (!AutoCheck)
					{
						Check = false;
					}
					else
					{
						PerformClick();
					}
					OnClick(new UIMouseEventArgs(this));
					e.Handled = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Runs the label defaults first, then sets the normal, disabled, focused and pressed
		/// brushes and texts, creating any the appearance lacks. Pressed and focused draw a 2-pixel
		/// highlight border, and normal draws a 1-pixel frame. It ends by resetting the layout size
		/// to DefaultSize, 80x20.
		/// </summary>
		internal override void SetDefaultAppearance(UIBaseAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			ElementState state = ElementState.Normal;
			base.SetDefaultAppearance (p, style);
			
			// Button text is centred by default.
			TextAlignment = Alignment.MiddleCenter;
			UIBrush brush = p.GetBackground(state);
			if (brush == null)
				p.SetBackground(state, brush = new UIBrush());

            brush.BackColor = SystemColors.Control;
			
			brush.BorderColor = SystemColors.WindowFrame;
			brush.BorderThickness = 1;

			UIText uiText = p.Text(state);
			if (uiText == null)
				p.SetText(state, uiText = new UIText());
			uiText.ForeColor = SystemColors.ControlText;

			state = ElementState.Disabled;
			brush = p.GetBackground(state);
			if (brush == null)
				p.SetBackground(state, brush = new UIBrush(-1, -1));

			brush.BorderColor = SystemColors.InactiveBorder;

			state = ElementState.Focused;
			brush = p.GetBackground(state);
			if (brush == null)
				p.SetBackground(state, brush = new UIBrush(-1, -1));

			brush.BorderColor = SystemColors.Highlight;
			brush.BorderThickness = 2;

			uiText = p.Text(state);
			if (uiText == null)
				p.SetText(state, uiText = new UIText());
			uiText.ForeColor = SystemColors.ControlText;

			state = ElementState.Pressed;
			brush = p.GetBackground(state);
			if (brush == null)
				p.SetBackground(state, brush = new UIBrush(-1, -1));

			brush.BackColor = SystemColors.Highlight;
			brush.BorderColor = SystemColors.Highlight;
			brush.BorderThickness = 2;
			m_layout.Size = DefaultSize;
		}
    }
}
