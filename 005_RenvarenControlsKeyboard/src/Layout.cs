/*
 * Holds a keyboard layout's keys and skin bitmaps, paints them onto a Graphics in one of four
 * styles, and maps mouse positions to keys. The layout never paints itself: setters raise
 * RefreshRequired or ResizeRequired, and key-level changes from the collection are relayed as
 * RefreshKeyRequired, so the owning control can call Draw with the keys that changed (an empty
 * list means repaint everything). Draw dispatches on UseSkin to a per-style routine that paints
 * each key and its text through DrawText, and adds outlines when the static DebugMode is on.
 * OnMouseDown and OnMouseUp set the Pressed state that every style reads when choosing colours or
 * skin slices. Dispose releases the bitmaps and the keys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Renvaren.Controls.Keyboard
{
	/// <summary>
	/// Keyboard layout definition. Contains all layout keys and layout skin.
	/// </summary>
	public class Layout : IDisposable
	{
		string m_Name = "Layout";
		/// <summary>
		/// Stored unscaled; the Width and Height getters multiply these by the shared KeyDescriptor
		/// scale factor.
		/// </summary>
		int m_Width = 240;
		int m_Height = 100;

		/// <summary>
		/// Created here so the constructor can subscribe to its RefreshKeyRequired event; the
		/// KeyDescriptors setter moves that subscription to any replacement collection.
		/// </summary>
		KeyDescriptorCollection m_KeyDescriptors = new KeyDescriptorCollection();

		/// <summary>
		/// EventHandler for RefreshKeyRequired event.
		/// </summary>
		internal event RefreshKeyRequiredEventHandler RefreshKeyRequired;
		/// <summary>
		/// Invokes RefreshKeyRequired event.
		/// </summary>
		protected virtual void OnRefreshKeyRequired(KeyDescriptorEventArgs anArgs)
		{
			// The null check skips raising the event when no handler is attached.
			if(RefreshKeyRequired != null)
				RefreshKeyRequired(this, anArgs);
		}
		/// <summary>
		/// Raised through Invalidate whenever a visual property changes; the layout relies on its
		/// listener to repaint.
		/// </summary>
		internal event EventHandler RefreshRequired;
		/// <summary>
		/// Invokes RefreshRequired event.
		/// </summary>
		protected virtual void OnRefreshRequired()
		{
			if (RefreshRequired != null)
				RefreshRequired(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raised only when the Width or Height setter receives a value that differs from the
		/// stored one.
		/// </summary>
		internal event EventHandler ResizeRequired;
		/// <summary>
		/// Invokes ResizeRequired event.
		/// </summary>
		protected virtual void OnResizeRequired()
		{
			if (ResizeRequired != null)
				ResizeRequired(this, EventArgs.Empty);
		}
		internal IParentControl Parent
		{
			get { return m_Parent; }
			set 
			{ 
				// The collection keeps its own copy of the parent, so it is updated here as well
				// as in the KeyDescriptors setter.
				m_Parent = value;
				m_KeyDescriptors.m_Parent = m_Parent;
			}
		}
		IParentControl m_Parent;

		/// <summary>
		/// Releases all resources used by the Layout.
		/// </summary>
		public void Dispose()
		{
			// Each bitmap is disposed and its field cleared, so a second Dispose call finds null
			// fields and does nothing more.
			if (m_Skin != null)
			{
				m_Skin.Dispose();
				m_Skin = null;
			}
			if (m_SkinSelected != null)
			{
				m_SkinSelected.Dispose();
				m_SkinSelected = null;
			}
			if (m_SkinDisabled != null)
			{
				m_SkinDisabled.Dispose();
				m_SkinDisabled = null;
			}
			if (m_SkinSelectedStretched != null)
			{
				m_SkinSelectedStretched.Dispose();
				m_SkinSelectedStretched = null;
			}
			if (m_KeyDescriptors != null)
			{
				for (int i = 0; i < m_KeyDescriptors.Count; i++)
				{
					KeyDescriptor key = m_KeyDescriptors[i];
					if (key != null)
					{
						key.Dispose();
						key = null;
					}
				}
				// Keys are disposed before the collection is emptied, so no key is left referenced
				// after disposal.
				m_KeyDescriptors.Clear();
			}
		}

		/// <summary>
		/// Static, so turning it on adds the debug outlines to every layout at once.
		/// </summary>
		internal static bool DebugMode = false;

		/// <summary>
		/// Returns or sets the Name of the layout.
		/// </summary>
		public string Name
		{
			get{return m_Name;}
			set
			{				
				m_Name = value;
			}
		}
		/// <summary>
		/// This method is called to determine if Name property should be serialized.
		/// </summary>
		/// <returns>True if its Name property should be serialized.</returns>
		protected virtual bool ShouldSerializeName()
		{
			// An empty or null name is not written by the designer, and ToString then falls back
			// to the type name.
			if (m_Name == null || m_Name.Length == 0)
				return false;	
			return true;
		}

		/// <summary>
		/// Returns or sets the KeyDescriptors of the layout.
		/// </summary>
		public KeyDescriptorCollection KeyDescriptors
		{
			get {return m_KeyDescriptors;}
			set
			{
				// The handler is detached from the old collection before replacement so that it no
				// longer forwards refresh requests.
				if (m_KeyDescriptors != null)
					m_KeyDescriptors.RefreshKeyRequired -= new RefreshKeyRequiredEventHandler(KeyDescriptors_RefreshKeyRequired);
				m_KeyDescriptors = value;
				if (m_KeyDescriptors != null)
				{
					m_KeyDescriptors.RefreshKeyRequired += new RefreshKeyRequiredEventHandler(KeyDescriptors_RefreshKeyRequired);
					// The new collection inherits the current parent, matching what the Parent
					// setter does.
					m_KeyDescriptors.m_Parent = m_Parent;
				}
			}
		}
		/// <summary>
		/// This method is called to determine if KeyDescriptors property should be serialized.
		/// </summary>
		/// <returns>True if its KeyDescriptors property should be serialized.</returns>
		protected virtual bool ShouldSerializeKeyList()
		{
			if (m_KeyDescriptors == null || m_KeyDescriptors.Count == 0)
				return false;	
			return true;
		}

		/// <summary>
		/// Returns or sets the Width of the layout.
		/// </summary>
		public int Width
		{
			get
			{
				// Example: with m_Width 240 and a width factor of 1.5 this returns 360, truncated
				// toward zero by the int cast.
				return (int)(m_Width * KeyDescriptor.m_ScaleFactor.Width);
			}
			set
			{
				// Assigning the same value again raises no resize request.
				if (m_Width != value)
				{
					m_Width = value;
					OnResizeRequired();
				}
			}
		}
		/// <summary>
		/// This method is called to determine if Width property should be serialized.
		/// </summary>
		/// <returns>True if its Width property should be serialized.</returns>
		protected virtual bool ShouldSerializeWidth()
		{
			// Always serialized, even when equal to the default.
			return true;
		}

		/// <summary>
		/// Returns or sets the Height of the layout.
		/// </summary>
		public int Height
		{
			get
			{
				return (int)(m_Height * KeyDescriptor.m_ScaleFactor.Height);
			}
			set
			{
				if (m_Height != value)
				{
					m_Height = value;
					OnResizeRequired();
				}
			}
		}
		/// <summary>
		/// This method is called to determine if Height property should be serialized.
		/// </summary>
		/// <returns>True if its Height property should be serialized.</returns>
		protected virtual bool ShouldSerializeHeight()
		{
			return true;
		}

		/// <summary>
		/// Returns or sets the EnableTextOnSkin of the layout.
		/// Will be displayed only when UseSkin property is set to SkinType.Skin.
		/// </summary>
		public bool EnableTextOnSkin
		{
			get
			{
				return m_EnableTextOnSkin;
			}
			set
			{
				if (m_EnableTextOnSkin != value)
				{
					m_EnableTextOnSkin = value;
					// Text on a skin is only painted in Skin mode, so other modes skip the repaint
					// request.
					if (m_UseSkin == SkinType.Skin)
						Invalidate();
				}
			}
		}
		/// <summary>
		/// This method is called to determine if EnableTextOnSkin property should be serialized.
		/// </summary>
		/// <returns>True if its EnableTextOnSkin property should be serialized.</returns>
		protected virtual bool ShouldSerializeEnableTextOnSkin()
		{
			// Returning the value itself means only true is written; false matches the field's
			// default.
			return m_EnableTextOnSkin;
		}

		bool m_EnableTextOnSkin = false;

		/// <summary>
		/// Returns or sets the Not-Pressed skin image.
		/// </summary>
		public Bitmap Skin
		{
			get
			{
				return m_Skin;
			}
			set
			{
				// No equality check, so every assignment requests a repaint.
				m_Skin = value;
				Invalidate();
			}
		}

		/// <summary>
		/// This method is called to determine if PressedTextOffset property should be serialized.
		/// </summary>
		/// <returns>True if its PressedTextOffset property should be serialized.</returns>
		protected virtual bool ShouldSerializePressedTextOffset()
		{
			// Always false, so PressedTextOffset is never written by the designer.
			return false;
		}
		/// <summary>
		/// Returns or sets the Pressed skin image.
		/// </summary>
		public System.Drawing.Bitmap SkinSelected
		{
			get
			{
				return m_SkinSelected;
			}
			set
			{
				// Unlike Skin and SkinDisabled, this setter requests no repaint; it only disposes
				// and clears m_SkinSelectedStretched.
				m_SkinSelected = value;
				if(m_SkinSelectedStretched != null)
				{
					m_SkinSelectedStretched.Dispose();
					m_SkinSelectedStretched = null;
				}
			}
		}

		/// <summary>
		/// Returns or sets the Skin image for disabled key.
		/// </summary>
		public System.Drawing.Bitmap SkinDisabled
		{
			get
			{
				return m_SkinDisabled;
			}
			set
			{
				m_SkinDisabled = value;
				Invalidate();
			}
		}
		/// <summary>
		/// The type of the skin drawing type.
		/// </summary>
		public SkinType UseSkin
		{
			get
			{
				return m_UseSkin;
			}
			set
			{
				// A repaint is requested only when the drawing style actually changes.
				if (m_UseSkin != value)
				{
					m_UseSkin = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Offset applied to the key text when the key is pressed.
		/// </summary>
		public System.Drawing.Point PressedTextOffset = new Point(0,0);

		Bitmap m_Skin = null;	
		Bitmap m_SkinSelected = null;
		Bitmap m_SkinSelectedStretched = null;
		Bitmap m_SkinDisabled = null;
		SkinType m_UseSkin = SkinType.Solid;
		/// <summary>
		/// Static and shared by all layouts; when true, the base skin is scaled into the drawing
		/// rectangle and key slices are taken in proportional skin coordinates.
		/// </summary>
		internal static bool m_StretchImage = false;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public Layout()
		{
            // Bubbles per-key refresh requests from the initial collection up as this layout's own
            // event.
            if (m_KeyDescriptors != null)
                m_KeyDescriptors.RefreshKeyRequired += new RefreshKeyRequiredEventHandler(KeyDescriptors_RefreshKeyRequired);
		}

		private void KeyDescriptors_RefreshKeyRequired(object sender, KeyDescriptorEventArgs e)
		{
			OnRefreshKeyRequired(e);//invoke the event
		}

		#region Drawing

		/// <summary>
		/// Draws the current layout on the Graphics device.
		/// Doesn't move offset.
		/// </summary>
		/// <param name="gr">Device to draw on.</param>
		/// <param name="aRect">Clipping rectangle.</param>		
		/// <param name="changedKeys">If not empty, only will redraw keys from the list. Otherwise redraws all.</param>
		internal void Draw(System.Drawing.Graphics gr, System.Drawing.Rectangle aRect, List<KeyDescriptor> changedKeys)
		{
			// changedKeys must not be null, since every branch reads its Count; any SkinType other
			// than the three listed falls back to plain solid drawing.
			switch (m_UseSkin)
			{
				case SkinType.Skin:
					DrawWithSkin(gr, aRect, changedKeys);
					break;
                case SkinType.VistaStyle:
					DrawVistaStyleSkin(gr, aRect, changedKeys);
					break;
				case SkinType.Gradient:
					DrawGradientSkin(gr, aRect, changedKeys);
					break;
				default:
					DrawWithoutSkin(gr, aRect, changedKeys);
					break;
			}
		}

        #region Gradient
		private void DrawGradientSkin(System.Drawing.Graphics gr, System.Drawing.Rectangle aRect, List<KeyDescriptor> changedKeys)
		{
			// Nothing is drawn for an empty layout, not even the debug overlay.
			if (m_KeyDescriptors == null || m_KeyDescriptors.Count == 0)
				return;

			//if no changed Keys, redraw all...
			if (changedKeys.Count == 0)
			{
				// Full repaint walks the collection and skips null entries; the partial branch
				// below draws the listed keys without that check.
				int count = m_KeyDescriptors.Count;
				for (int i = 0; i < count; i++)
				{
					KeyDescriptor key = m_KeyDescriptors[i];
					if (key != null)
						DrawGradientKey(gr, key);
				}
			}
			else //draw just modified keys..
			{
				int count = changedKeys.Count;
				for (int i = 0; i < count; i++)
					DrawGradientKey(gr, changedKeys[i]);
			}

			ShowKeysInDebugMode(gr);
		}

		private void DrawGradientKey(Graphics gr, KeyDescriptor key)
		{
			// Pressed keys use the selected text colour, and a disabled key's text is gray whether
			// or not it is pressed.
			Color textColor = key.Pressed ? key.SelectedForeColor : key.ForeColor;
                       
            if (!key.Enabled)
            {
                textColor = Color.Gray;
            }

            // Shrinking by one pixel per side leaves a frame for the border lines, e.g. bounds
            // (10,10,40,30) become (11,11,38,28).
            Rectangle rc = key.Bounds;
			rc.Inflate(-1, -1);

			// A fresh GradientColor is built so that swapping its colours for a pressed key leaves
			// the key's own gradient settings unchanged.
			GradientColor gradient_bg_color = key.Enabled ? 
				new GradientColor(key.GradientBackColor.StartColor, key.GradientBackColor.EndColor, key.GradientBackColor.FillDirection) :
                new GradientColor(key.DisabledGradientBackColor.StartColor, key.DisabledGradientBackColor.EndColor, key.DisabledGradientBackColor.FillDirection);

			if (gradient_bg_color == null)
			{
				using (SolidBrush backBrush = new SolidBrush(key.BackColor))
				{
					//Draw colors behind the keyboard
					gr.FillRectangle(backBrush, key.Bounds);
				}
			}
			else
			{
				// Swapping start and end reverses the gradient, giving a pressed key the inverted
				// shading.
				if (key.Pressed)
				{
					Color tmp = gradient_bg_color.StartColor;
					gradient_bg_color.StartColor = gradient_bg_color.EndColor;
					gradient_bg_color.EndColor = tmp;
				}
			
				gradient_bg_color.DrawGradient(gr, rc);
			}

			//Draw border
			using (Pen borderPen = new Pen(key.BorderColor))
			{
				// With rc (11,11,38,28) these lines lie at y=10, y=39, x=10 and x=49, the key's
				// outer edge, and stop short of the corners, which stay unpainted.
				gr.DrawLine(borderPen, rc.X, rc.Y - 1, rc.X + rc.Width - 1, rc.Y - 1);
				gr.DrawLine(borderPen, rc.X, rc.Y + rc.Height, rc.X + rc.Width - 1, rc.Y + rc.Height);
				gr.DrawLine(borderPen, rc.X - 1, rc.Y, rc.X - 1, rc.Y + rc.Height - 1);
				gr.DrawLine(borderPen, rc.X + rc.Width, rc.Y, rc.X + rc.Width, rc.Y + rc.Height - 1);
			}

			// Text is laid out in the full key bounds, not the shrunken rectangle.
			RectangleF txtrc = key.Bounds;
			DrawText(gr, key.Text, key.Font, textColor, txtrc, key.TextAlignment);

			// Only visible in DebugMode; otherwise DrawAreaRectangle draws nothing.
			DrawAreaRectangle(gr, key.ToughBounds);
		}
        
        #endregion

		private void DrawVistaStyleSkin(System.Drawing.Graphics gr, System.Drawing.Rectangle aRect, List<KeyDescriptor> changedKeys)
		{
			if (m_KeyDescriptors == null || m_KeyDescriptors.Count == 0)
				return;

			//if no changed Keys, redraw all...
			if (changedKeys.Count == 0)
			{
				int count = m_KeyDescriptors.Count;
				for (int i = 0; i < count; i++)
				{
					KeyDescriptor key = m_KeyDescriptors[i];
					if (key != null)
						DrawVistaStyleKey(gr, key);
				}
			}
			else //draw just modified keys..
			{
				int count = changedKeys.Count;
				for (int i = 0; i < count; i++)
					DrawVistaStyleKey(gr, changedKeys[i]);
			}

			ShowKeysInDebugMode(gr);
		}

		private void DrawVistaStyleKey(Graphics gr, KeyDescriptor key)
		{
			Color textColor = key.Pressed ? key.SelectedForeColor : key.ForeColor;
			// Unlike the gradient style, the background colour itself switches on Pressed rather
			// than reversing a gradient.
			Color backColor = key.Pressed ? key.SelectedBackColor : key.BackColor;
                       
            if (!key.Enabled)
            {
                textColor = Color.Gray;
            }

            Rectangle rc = key.Bounds;
			rc.Inflate(-1, -1);

			// The fill covers only the shrunken rectangle so that the border lines below land on
			// the key's outer pixels.
			GradientFill.DrawVistaGradient(gr, backColor, rc, FillDirection.Vertical);

			//Draw border
			using (Pen borderPen = new Pen(key.BorderColor))
			{
				gr.DrawLine(borderPen, rc.X, rc.Y - 1, rc.X + rc.Width - 1, rc.Y - 1);
				gr.DrawLine(borderPen, rc.X, rc.Y + rc.Height, rc.X + rc.Width - 1, rc.Y + rc.Height);
				gr.DrawLine(borderPen, rc.X - 1, rc.Y, rc.X - 1, rc.Y + rc.Height - 1);
				gr.DrawLine(borderPen, rc.X + rc.Width, rc.Y, rc.X + rc.Width, rc.Y + rc.Height - 1);
			}

			RectangleF txtrc = key.Bounds;
			DrawText(gr, key.Text, key.Font, textColor, txtrc, key.TextAlignment);

			DrawAreaRectangle(gr, key.ToughBounds);
		}
		
		private void DrawText(Graphics gr, string aText, Font aFont, Color aColor, RectangleF aRectF, Alignment anAlignment)
		{
			// Empty or null text draws nothing and allocates no GDI objects.
			if (aText == null || aText.Length == 0)
				return;

			// A new Font is built from the key's font so it can be disposed here without affecting
			// the key.
			Font font = new Font(aFont.Name, aFont.Size, aFont.Style);

			// Drawing is clipped to the text rectangle, truncated to whole pixels, so long text is
			// cut off at the key edge; the previous clip is put back at the end.
			Region oldRegion = gr.Clip;
			Region region = new Region(new Rectangle((int)aRectF.X, (int)aRectF.Y, (int)aRectF.Width, (int)aRectF.Height));
			gr.Clip = region;

			SolidBrush brush = new SolidBrush(aColor);

			string[] strArray;
			// The two-character sequence backslash-n in the text marks a line break; it is
			// collapsed to one backslash and split on it, so any other backslash in the text also
			// splits. Example: "Shift\nLock" gives "Shift" and "Lock".
			if (aText.IndexOf(@"\n") > -1)
			{
				aText = aText.Replace(@"\n", @"\");
				strArray = aText.Split(new char[]{'\\'});
			}
			else
			{
				strArray = new string[1] { aText };
			}

			// Every line is sized by its widest and tallest measurement so all lines share one box
			// height.
			SizeF sizeF = new SizeF(0, 0);
			float maxWidth = 0;
			float maxHeight = 0;
			for (int i = 0; i < strArray.Length; i++)
			{
				sizeF = gr.MeasureString(strArray[i], font);
				if (maxWidth < sizeF.Width)
					maxWidth = sizeF.Width;
				if (maxHeight < sizeF.Height)
					maxHeight = sizeF.Height;
			}

			// The block is as wide as the widest line and as tall as the tallest line times the
			// line count, e.g. two 20x14 lines give 20x28.
			SizeF allTextSize = new SizeF(maxWidth, maxHeight * strArray.Length);

			Size parentSize = new Size((int)aRectF.Width, (int)aRectF.Height);
			int textLeft, textTop;
			GetLocationByAlignment(anAlignment, allTextSize, parentSize, out textLeft, out textTop);

			// The rectangle holds one line; in a 40x30 key MiddleCenter places that 20x28 block at
			// offset (10,1), and the second line is drawn 14 pixels lower.
			Rectangle textLineRect = new Rectangle((int)aRectF.X + textLeft, (int)aRectF.Y + textTop, (int)allTextSize.Width + 1, (int)allTextSize.Height + 1);
			textLineRect.Height = (int)maxHeight;
			
			StringFormat sFormat = GetStringFormat(anAlignment);

			// Each line is aligned horizontally inside the block by the StringFormat, then the
			// rectangle steps down by one line height.
			for (int i = 0; i < strArray.Length; i++)
			{
				gr.DrawString(strArray[i], font, brush, textLineRect, sFormat);
				textLineRect.Y += (int)maxHeight;
			}
			sFormat.Dispose();

			// The previous clip is restored before it and the other GDI objects are disposed.
			gr.Clip = oldRegion;
			oldRegion.Dispose();
			region.Dispose();
			region = null;

			brush.Dispose();
			brush = null;

			font.Dispose();
			font = null;
		}

		private StringFormat GetStringFormat(Alignment anAlignment)
		{
			// The vertical part of the alignment maps to LineAlignment and the horizontal part to
			// Alignment; a value not in the switch keeps the StringFormat defaults. The caller
			// disposes the result.
			StringFormat result = new StringFormat();
			switch (anAlignment)
			{
				case (Alignment.TopLeft):
					{
						result.LineAlignment = StringAlignment.Near;
						result.Alignment = StringAlignment.Near;
						break;
					}
				case (Alignment.TopCenter):
					{
						result.LineAlignment = StringAlignment.Near;
						result.Alignment = StringAlignment.Center;
						break;
					}
				case (Alignment.TopRight):
					{
						result.LineAlignment = StringAlignment.Near;
						result.Alignment = StringAlignment.Far;
						break;
					}
				case (Alignment.MiddleLeft):
					{
						result.LineAlignment = StringAlignment.Center;
						result.Alignment = StringAlignment.Near;
						break;
					}
				case (Alignment.MiddleCenter):
					{
						result.LineAlignment = StringAlignment.Center;
						result.Alignment = StringAlignment.Center;
						break;
					}
				case (Alignment.MiddleRight):
					{
						result.LineAlignment = StringAlignment.Center;
						result.Alignment = StringAlignment.Far;
						break;
					}
				case (Alignment.BottomLeft):
					{
						result.LineAlignment = StringAlignment.Far;
						result.Alignment = StringAlignment.Near;
						break;
					}
				case (Alignment.BottomCenter):
					{
						result.LineAlignment = StringAlignment.Far;
						result.Alignment = StringAlignment.Center;
						break;
					}
				case (Alignment.BottomRight):
					{
						result.LineAlignment = StringAlignment.Far;
						result.Alignment = StringAlignment.Far;
						break;
					}
			}
			return result;
		}

		private void GetLocationByAlignment(Alignment anAlignment, SizeF aControlSize, Size aParentSize, out int aTextLeft, out int aTextTop)
		{
			// Right and bottom alignments keep a two-pixel inset, while top and left alignments
			// use one pixel.
			int offSetX = 2;
			int offSetY = 2;

			switch (anAlignment)
			{
				case (Alignment.TopLeft):
					{
						aTextTop = 1;
						aTextLeft = 1;
						break;
					}
				case (Alignment.TopCenter):
					{
						aTextTop = 1;
						// The float difference is truncated to int before the integer halving;
						// when the text is wider than the key the offset goes negative and the
						// clip cuts both sides.
						aTextLeft = (int)(aParentSize.Width - aControlSize.Width) / 2;
						break;
					}
				case (Alignment.TopRight):
					{
						aTextTop = 1;
						aTextLeft = (int)(aParentSize.Width - aControlSize.Width) - offSetX;
						break;
					}
				case (Alignment.MiddleLeft):
					{
						aTextTop = (int)(aParentSize.Height - aControlSize.Height) / 2;
						aTextLeft = 1;
						break;
					}
				case (Alignment.MiddleCenter):
					{
						aTextLeft = (int)(aParentSize.Width - aControlSize.Width) / 2;
						aTextTop = (int)(aParentSize.Height - aControlSize.Height) / 2;
						break;
					}
				case (Alignment.MiddleRight):
					{
						aTextTop = (int)(aParentSize.Height - aControlSize.Height) / 2;
						aTextLeft = (int)(aParentSize.Width - aControlSize.Width) - offSetX;
						break;
					}
				case (Alignment.BottomLeft):
					{
						aTextTop = (int)(aParentSize.Height - aControlSize.Height) - offSetY;
						aTextLeft = 1;
						break;
					}
				case (Alignment.BottomCenter):
					{
						aTextTop = (int)(aParentSize.Height - aControlSize.Height) - offSetY;
						aTextLeft = (int)(aParentSize.Width - aControlSize.Width) / 2;
						break;
					}
				case (Alignment.BottomRight):
					{
						aTextTop = (int)(aParentSize.Height - aControlSize.Height) - 2;
						aTextLeft = (int)(aParentSize.Width - aControlSize.Width) - offSetX;
						break;
					}
				// Any other alignment value centres the text both ways.
				default:
					{
						aTextLeft = (int)(aParentSize.Width - aControlSize.Width) / 2;
						aTextTop = (int)(aParentSize.Height - aControlSize.Height) / 2;
						break;
					}
			}
		}

		private void DrawWithSkin(Graphics gr, Rectangle aRect, List<KeyDescriptor> changedKeys)
		{
			// Without a base skin this style draws nothing at all, including key text.
			if (m_Skin == null)
				return;

			//if no changed Keys, redraw all...
			if (changedKeys.Count == 0)
			{
				//draw skin...
				if (!m_StretchImage)
				{
					// Unstretched, the skin is copied pixel for pixel from the origin, so its
					// coordinates must match key bounds directly.
					Rectangle rc = new Rectangle(0, 0, m_Skin.Width, m_Skin.Height);
					gr.DrawImage(m_Skin, rc, rc, GraphicsUnit.Pixel);
				}
				else
				{
					// Stretched, the whole skin is scaled into the drawing rectangle.
					gr.DrawImage(m_Skin, aRect, new Rectangle(0, 0, m_Skin.Width, m_Skin.Height), GraphicsUnit.Pixel);
				}
			
				// Only the first pressed key found gets the selected skin; the loop stops there.
				if (m_SkinSelected != null)
				{
					int count = m_KeyDescriptors.Count;
					for (int i = 0; i < count; i++)
					{
						KeyDescriptor key = m_KeyDescriptors[i];
						if (key.Pressed)
						{
							DrawWithSkinKey(gr, aRect, m_SkinSelected, key, m_StretchImage);
							break;
						}
					}
				}

				// Every disabled key is overlaid with its slice of the disabled skin, after the
				// pressed key, so it wins if both apply.
				if (m_SkinDisabled != null)
				{
					int count = m_KeyDescriptors.Count;
					for (int i = 0; i < count; i++)
					{
						KeyDescriptor key = m_KeyDescriptors[i];
						if (key.Enabled == false && m_SkinDisabled != null)
						{
							DrawWithSkinKey(gr, aRect, m_SkinDisabled, key, m_StretchImage);
						}
					}
				}
			}
			else //draw just modified keys..
			{
				// For a partial repaint each listed key is redrawn from the disabled, selected or
				// base skin; disabled takes priority, and the base skin is used when no selected
				// skin is set or the key is not pressed.
				int count = changedKeys.Count;
				for (int i = 0; i < count; i++)
				{
					KeyDescriptor key = changedKeys[i];
					if (key.Enabled == false && m_SkinDisabled != null)
					{
						DrawWithSkinKey(gr, aRect, m_SkinDisabled, key, m_StretchImage);
					}
					else
					{
						Bitmap skin = (m_SkinSelected == null || !key.Pressed) ? m_Skin : m_SkinSelected;
						DrawWithSkinKey(gr, aRect, skin, key, m_StretchImage);
					}
				}
			}

			DisplayTextOnSkin(gr);
			ShowKeysInDebugMode(gr);
		}

		private void DrawWithSkinKey(Graphics gr, Rectangle aRect, Bitmap skin, KeyDescriptor key, bool stretch)
		{
			// The source rectangle starts as the key bounds, i.e. the slice of the skin at the
			// same position.
			Rectangle rc = key.Bounds;
			if (stretch)
			{
				int skinWidth = skin.Width;
				int skinHeight = skin.Height;
				int layoutWidth = aRect.Width;
				int layoutHeight = aRect.Height;
				if (layoutWidth != skinWidth || layoutHeight != skinHeight)
				{
					// Key bounds are converted from layout to skin coordinates, multiplying before
					// dividing; with a 480x200 skin and a 240x100 rectangle, key (20,10,40,30)
					// maps to (40,20,80,60).
					rc.X = (rc.X * skinWidth / layoutWidth);
					rc.Y = (rc.Y * skinHeight / layoutHeight);
					rc.Width = rc.Width * skinWidth / layoutWidth;
					rc.Height = rc.Height * skinHeight / layoutHeight;
				}
			}
			// The slice is always drawn into the key's own bounds on screen.
			gr.DrawImage(skin, key.Bounds, rc, GraphicsUnit.Pixel);
		}

		private void DisplayTextOnSkin(Graphics gr)
		{
			// In DebugMode the debug overlay draws key text itself, so this pass stands down to
			// avoid drawing it twice.
			if (!m_EnableTextOnSkin || DebugMode || m_UseSkin != SkinType.Skin)
				return;

			int count = m_KeyDescriptors.Count;
			for (int i = 0; i < count; i++)
			{
				KeyDescriptor key = m_KeyDescriptors[i];
				RectangleF rc = key.Bounds;
				if (key.Pressed)
				{
					// A pressed key's text is moved by PressedTextOffset, which starts at (0,0).
					rc.X += this.PressedTextOffset.X;
					rc.Y += this.PressedTextOffset.Y;
				}
				// Text here always uses ForeColor for enabled keys, even when pressed; disabled
				// keys are gray.
				DrawText(gr, key.Text, key.Font, key.Enabled? key.ForeColor : Color.Gray, rc, key.TextAlignment);
			}
		}

		private void ShowKeysInDebugMode(Graphics gr)
		{
			// Outlines every key's bounds with its border colour and width, plus its dotted touch
			// area.
			if (!DebugMode)
				return;

			int count = m_KeyDescriptors.Count;
			for (int i = 0; i < count; i++)
			{
				KeyDescriptor key = m_KeyDescriptors[i];
				Pen pen = new Pen(key.BorderColor, key.BorderWidth);
				gr.DrawRectangle(pen, key.Bounds);
				RectangleF rc = key.Bounds;
				// Vista and gradient keys already drew their text, so only the other styles add it
				// here.
				if(UseSkin != SkinType.VistaStyle && UseSkin != SkinType.Gradient)
					DrawText(gr, key.Text, key.Font, key.ForeColor, rc, key.TextAlignment);

				DrawAreaRectangle(gr, key.ToughBounds);

				pen.Dispose();
			}
		}

		private void DrawWithoutSkin(Graphics gr, Rectangle aRect, List<KeyDescriptor> changedKeys)
		{
			//if no changed Keys, redraw all...
			if (changedKeys.Count == 0)
			{
				// No debug overlay is drawn after this style; the dotted touch areas still appear
				// through DrawKey.
				int count = m_KeyDescriptors.Count;
				for (int i = 0; i < count; i++)
				{
					KeyDescriptor key = m_KeyDescriptors[i];
					if (key != null)
						DrawKey(gr, key);
				}
			}
			else //draw just modified keys..
			{
				int count = changedKeys.Count;
				for (int i = 0; i < count; i++)
					DrawKey(gr, changedKeys[i]);
			}
		}

		private void DrawKey(Graphics gr, KeyDescriptor key)
		{
			Color textColor = key.Pressed ? key.SelectedForeColor : key.ForeColor;
			Color backColor = key.Pressed ? key.SelectedBackColor : key.BackColor;
                       
            if (!key.Enabled)
            {
                textColor = Color.Gray;
            }

			// The whole key rectangle is filled before the border and text, so a partial repaint
			// covers the key's previous state.
			using (SolidBrush backBrush = new SolidBrush(backColor))
			{
				//Draw colors behind the keyboard
				gr.FillRectangle(backBrush, key.Bounds);
			}
            
			// Any BorderStyle other than FixedSingle or Fixed3D draws no border.
			if (key.BorderStyle == BorderStyle.FixedSingle)
			{
				//Draw border
				Pen borderPen = new Pen(key.BorderColor, key.BorderWidth);
				gr.DrawRectangle(borderPen, key.Bounds);
				borderPen.Dispose();
			}
			else if (key.BorderStyle == BorderStyle.Fixed3D)
			{
				DrawFixed3DBorder(gr, key);
			}

			RectangleF txtrc = key.Bounds;
			DrawText(gr, key.Text, key.Font, textColor, txtrc, key.TextAlignment);

			DrawAreaRectangle(gr, key.ToughBounds);
		}

		private static void DrawFixed3DBorder(Graphics gr, KeyDescriptor key)
		{
			// Top and left edges use the two darker grays and bottom and right use white and the
			// light gray, so the key looks sunken.
			Color colorBd = Color.FromArgb(227, 227, 227);
			Color colorBl = Color.FromArgb(106, 106, 106);
			Color colorDk = Color.FromArgb(166, 166, 166);

			Pen ltpen = new Pen(Color.White, 1);
			Pen sdpen = new Pen(colorBd, 1);
			Pen dawn = new Pen(colorBl, 1);
			Pen down = new Pen(colorDk, 1);

			int x1 = key.Bounds.X;
			int y1 = key.Bounds.Y;
			int x2 = key.Bounds.X + key.Bounds.Width - 1;
			int y2 = key.Bounds.Y;

			//drawing top lines
			gr.DrawLine(down, x1, y1, x2, y2);
			gr.DrawLine(dawn, x1 + 1, y1 + 1, x2 - 1, y2 + 1);

			x1 = key.Bounds.X;
			y1 = key.Bounds.Y + key.Bounds.Height;
			x2 = key.Bounds.X + key.Bounds.Width;
			y2 = key.Bounds.Y + key.Bounds.Height;

			//drawing bottom lines
			gr.DrawLine(ltpen, x1, y1, x2, y2);
			gr.DrawLine(sdpen, x1 + 1, y1 - 1, x2 - 1, y2 - 1);

			x1 = key.Bounds.X;
			y1 = key.Bounds.Y;
			x2 = key.Bounds.X;
			y2 = key.Bounds.Y + key.Bounds.Height - 1;

			//drawing left lines
			gr.DrawLine(down, x1, y1, x2, y2);
			gr.DrawLine(dawn, x1 + 1, y1 + 1, x2 + 1, y2 - 1);

			x1 = key.Bounds.X + key.Bounds.Width;
			y1 = key.Bounds.Y;
			x2 = key.Bounds.X + key.Bounds.Width;
			y2 = key.Bounds.Y + key.Bounds.Height;

			//drawing right lines
			gr.DrawLine(ltpen, x1, y1, x2, y2);
			gr.DrawLine(sdpen, x1 - 1, y1 + 1, x2 - 1, y2 - 1);

			ltpen.Dispose();
			sdpen.Dispose();
			dawn.Dispose();
			down.Dispose();
		}

		private void DrawAreaRectangle(Graphics gr, Rectangle rc)
		{
			// Outside DebugMode this draws nothing.
			if (DebugMode)
			{
				using (Pen p = new Pen(Color.White))
				{
					gr.DrawRectangle(p, rc);
				}
				using (Pen p = new Pen(Color.Black))
				{
					int endX = rc.X + rc.Width;
					int y1 = rc.Y;
					int y2 = rc.Y + rc.Height;
					// A solid white outline is overdrawn with black two-pixel dashes every three
					// pixels, which shows on both light and dark backgrounds.
					for (int x = rc.X; x < endX; x += 3)
					{
						gr.DrawLine(p, x, y1, x + 1, y1);
						gr.DrawLine(p, x, y2, x + 1, y2);
					}

					int endY = rc.Y + rc.Height;
					int x1 = rc.X;
					int x2 = rc.X + rc.Width;
					for (int y = rc.Y; y <= endY; y += 3)
					{
						gr.DrawLine(p, x1, y, x1, y + 1);
						gr.DrawLine(p, x2, y, x2, y + 1);
					}
				}
			}
		}

		#endregion

		internal KeyDescriptor OnMouseDown(MouseEventArgs e)
		{
			// Keys are tested in collection order, so where bounds overlap the earliest key wins;
			// a click on no key returns null.
			Point p = new Point(e.X, e.Y);
			int count = m_KeyDescriptors.Count;
			for (int i = 0; i < count; i++)
			{
				KeyDescriptor key = m_KeyDescriptors[i];
				if (key != null)
				{
					// The hit key is marked pressed here, before the caller sees it.
					if (key.Bounds.Contains(p))
					{
						key.Pressed = true;
						return key;
					}
				}
			}
			return null;
		}

		internal KeyDescriptor OnMouseUp(MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			int count = m_KeyDescriptors.Count;
			for (int i = 0; i < count; i++)
			{
				KeyDescriptor key = m_KeyDescriptors[i];
				// Only the first pressed key is found, whether or not the release point is inside
				// it.
				if (key != null && key.Pressed)
				{
					// The key stays pressed only if released inside its bounds, so a release
					// outside returns the key with Pressed false.
					key.Pressed = key.Bounds.Contains(p);
					return key;
				}
			}
			return null;
		}
		/// <summary>
		/// Requests a redraw of the layout by raising the RefreshRequired event.
		/// </summary>
		public void Invalidate()
		{
			// Only raises RefreshRequired; the actual drawing is left to its listener.
			OnRefreshRequired();
		}

		/// <summary>
		/// Override for object ToString methods.
		/// </summary>
		/// <returns>The name of the layout, if set.</returns>
		public override string ToString()
		{
			// An empty name falls back to the default type name.
			if (m_Name != null && m_Name.Length > 0)
				return m_Name;
			return base.ToString();
		}
	}
}
