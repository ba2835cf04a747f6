/*
 * Paints a UIBrush into a rectangle: a solid, gradient or image fill inside the border, then the
 * border itself, with optional rounded corners. The constructors resolve corner style, border
 * thickness and color against an optional default brush, narrow the paint clip, and look up the
 * shared virtual back buffer, through which all alpha blending and corner templates are drawn.
 * FillRectangle paints the fill and calls DrawBorder unless the rounded fill already drew the
 * border. Clip swaps the Graphics clip for a brush region and CancelClip puts it back. Close calls
 * CancelClip and releases the cached outer brush.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;
using Graph = System.Drawing.Graphics;

namespace Renvaren.UIElements.Internals
{
	/// <summary>
	/// Utility for advanced painting of brushes.
	/// </summary>
	internal class UIBrushHelper
	{
		/// <summary>
		/// Builds a rectangle region with selected corners cut away, using four corner shapes from
		/// CircleDraw that are made once per instance and kept until Dispose.
		/// </summary>
		internal class RoundRegion : System.IDisposable
		{
			private Region[] m_regions;

			private int m_roundRadius;

			public RoundRegion(int roundRadius)
			{
				m_roundRadius = roundRadius;
			}

			public int RoundRadius
			{
				get { return m_roundRadius; }
			}

			public virtual void Dispose()
			{
				if (m_regions != null)
				{
					for (int i = 0; i < 4; i++)
					{
						if (m_regions[i] != null)
							m_regions[i].Dispose();
					}
					m_regions = null;
				}
			}

			/// <summary>
			/// Each call returns a new region owned by the caller; with RoundedCornerStyles.None it
			/// is just the rectangle. Right and bottom corners sit one radius in from the edge,
			/// e.g. r = (10, 20, 100, 50) with radius 8 puts the top-right shape at (102, 20).
			/// </summary>
			public Region Calculate(Rectangle r, RoundedCornerStyles corners)
			{
				Region finalRegion = new Region(r);
				if (corners != RoundedCornerStyles.None)
				{
					if (m_regions == null)
						m_regions = CircleDraw.CalculateClipRegions(m_roundRadius);
					if ((corners & RoundedCornerStyles.TopLeft) == RoundedCornerStyles.TopLeft)
						Calculate(finalRegion, r.Left, r.Top, RegionQuadrant.TopLeft);
					if ((corners & RoundedCornerStyles.TopRight) == RoundedCornerStyles.TopRight)
						Calculate(finalRegion, r.Right - m_roundRadius, r.Top, RegionQuadrant.TopRight);
					if ((corners & RoundedCornerStyles.BottomRight) == RoundedCornerStyles.BottomRight)
						Calculate(finalRegion, r.Right - m_roundRadius, r.Bottom - m_roundRadius, RegionQuadrant.BottomRight);
					if ((corners & RoundedCornerStyles.BottomLeft) == RoundedCornerStyles.BottomLeft)
						Calculate(finalRegion, r.Left, r.Bottom - m_roundRadius, RegionQuadrant.BottomLeft);
				}
				return finalRegion;
			}

			/// <summary>
			/// Moves the shared corner region into place, cuts it out and moves it back, so the
			/// cached regions stay at the origin for the next corner and the next call.
			/// </summary>
			private void Calculate(Region finalRegion, int posX, int posY, RegionQuadrant quadrant)
			{
				Region r = m_regions[(int)quadrant];
				r.Translate(posX, posY);
				finalRegion.Exclude(r);
				r.Translate(-posX, -posY);
			}
		}

		private Renvaren.Drawing.VirtualBitmap m_virtualBuffer;
		private Graph m_graphics;
		private Rectangle m_rect;
		private Rectangle m_clip;
		private Color m_outerFillColor = Color.Empty;
		private UIBrush m_brush;
		private UIBrush m_defaultBrush;
		private UIBrush m_fillBrush;
		private Color m_borderColor;
		private Brush m_borderBrush;
		/// <summary>
		/// Set once the border is painted, by DrawBorder or by a rounded fill that includes it, so
		/// the border is drawn at most once per helper, even if the first attempt drew nothing.
		/// </summary>
		private bool m_borderDone;
		private int m_borderThickness;

		private int m_cornerRadius;
		private RoundedCornerStyles m_cornerStyles;

		private Brush m_outerFillBrush;

		public UIBrushHelper(PaintEventArgs e, UIBrush brsh, UIBrush defaultBrsh, Rectangle rect)
		{
			// A negative radius on brsh means corner style and radius come from defaultBrsh;
			// without a default brush the negative radius is passed on as is.
			if (brsh.RoundedCornerRadius < 0 && defaultBrsh != null)
				Init(e.Graphics, brsh, defaultBrsh, rect, e.ClipRectangle, defaultBrsh.RoundedCornerStyles, defaultBrsh.RoundedCornerRadius);
			else
				Init(e.Graphics, brsh, defaultBrsh, rect, e.ClipRectangle, brsh.RoundedCornerStyles, brsh.RoundedCornerRadius);
		}

		public UIBrushHelper(PaintEventArgs e, UIBrush brsh, Rectangle rect)
		{
			Init(e.Graphics, brsh, null, rect, e.ClipRectangle, brsh.RoundedCornerStyles, brsh.RoundedCornerRadius);
		}

		public UIBrushHelper(PaintEventArgs e, UIBrush brsh, Rectangle rect, RoundedCornerStyles cornerStyle, int cornerRadius)
		{
			Init(e.Graphics, brsh, null, rect, e.ClipRectangle, cornerStyle, cornerRadius);
		}

		public UIBrushHelper(Graph gx, UIBrush brsh, Rectangle rect, Rectangle clip, RoundedCornerStyles cornerStyle, int cornerRadius)
		{
			Init(gx, brsh, null, rect, clip, cornerStyle, cornerRadius);
		}

		#region Init

		private void Init(Graph gx, UIBrush brsh, UIBrush defaultBrush, Rectangle rect, Rectangle clip, RoundedCornerStyles cornerStyle, int cornerRadius)
		{
			m_graphics = gx;
			m_rect = rect;
			m_brush = brsh;
			m_defaultBrush = defaultBrush;
			// The paint area is the rectangle cut to the event clip and to the Graphics clip
			// bounds, e.g. rect (0,0,100,40) with clip (50,10,200,200) gives (50,10,50,30). An
			// empty result makes FillRectangle paint nothing, border included.
			if (clip.IsEmpty)
				m_clip = rect;
			else
			{
				m_clip = clip;
				m_clip.Intersect(rect);
			}
			Rectangle gClip = Rectangle.Round(gx.ClipBounds);
			if (!gClip.IsEmpty)
				m_clip.Intersect(gClip);
			m_cornerRadius = cornerRadius;
			m_cornerStyles = cornerStyle;

			if (m_cornerStyles == RoundedCornerStyles.None)
				m_cornerRadius = 0;

			m_borderThickness = brsh.BorderThickness;
			m_borderColor = brsh.BorderColor;
			// Without a default brush only this brush's border counts. With one, a negative
			// thickness inherits the default's thickness, and a fully transparent border color
			// inherits the default's color and brush; a thickness still negative afterwards means
			// no border.
			if (defaultBrush == null)
			{
				if (m_borderThickness > 0)
					m_borderBrush = brsh.BorderBrush;
			}
			else
			{
				if (m_borderThickness < 0)
					m_borderThickness = defaultBrush.BorderThickness;

				if (m_borderThickness > 0)
				{
					if (m_borderColor.A == 0)
					{
						m_borderColor = defaultBrush.BorderColor;
						m_borderBrush = defaultBrush.BorderBrush;
					}
					else
						m_borderBrush = m_brush.BorderBrush;
				}
			}
			if (m_borderThickness < 0)
				m_borderThickness = 0;

			// Anything under "BackBuffer" that is not a VirtualBackBuffer is ignored, leaving
			// m_virtualBuffer null.
			object curBuffer = Renvaren.Drawing.VirtualBackBufferManager.BackBuffers["BackBuffer"];
			if (curBuffer != null && curBuffer is Renvaren.Drawing.VirtualBackBuffer)
				m_virtualBuffer = ((Renvaren.Drawing.VirtualBackBuffer)curBuffer).GetImage(m_graphics);
			// Corner templates and translucent borders are painted only through the back buffer,
			// so without one a bordered brush gets square corners and an opaque border color with
			// the same RGB. This is why DrawBorder reaches rounded or translucent drawing only
			// when a buffer exists.
			if (m_borderThickness > 0 && m_virtualBuffer == null)
			{
				m_cornerRadius = 0;
				if (m_borderColor.A > 0 && m_borderColor.A < 255)
					m_borderColor = Color.FromArgb(m_borderColor.R, m_borderColor.G, m_borderColor.B);
			}
		}

		#endregion Init

		public void Close()
		{
			if (m_outerFillBrush != null)
				m_outerFillBrush.Dispose();
			m_outerFillBrush = null;

			CancelClip();
		}

		public void SetRound(RoundRegion corner)
		{
		}

        /// <summary>
        /// Gets or sets BackGround color outside in Forn area
        /// </summary>
        public Color OuterFillColor
		{
			get
			{
				return m_outerFillColor;
			}
			// A new color drops the cached brush so OuterFillBrush rebuilds it.
			set
			{
				if (m_outerFillColor != value)
				{
					m_outerFillColor = value;
					if (m_outerFillBrush != null)
						m_outerFillBrush.Dispose();
					m_outerFillBrush = null;
				}
			}
		}

		/// <summary>
		/// Gets outer rectangle filled with this brush
		/// </summary>
		/// <returns></returns>
		private Brush OuterFillBrush
		{
			// Created on first use and reused until the color changes or Close; null while the
			// color is Empty.
			get
			{
				if (m_outerFillBrush == null && !m_outerFillColor.IsEmpty)
					m_outerFillBrush = new SolidBrush(m_outerFillColor);
				return m_outerFillBrush;
			}
		}

		/// <summary>
		/// Fill a inner rectangle with the brush
		/// </summary>
		/// <param name="rect"></param>
		/// <param name="origin"></param>
		public void FillRectangle(Rectangle rect, Point origin, bool bDrawBorder)
		{
			// Only the target rectangle changes; the paint area computed in Init is kept.
			m_rect = rect;
			FillRectangle(origin, bDrawBorder);
		}

		/// <summary>
		/// Fill a inner rectangle defined in constructor or by previous function with the brush
		/// </summary>
		/// <param name="origin"></param>
		public void FillRectangle(Point origin, bool bDrawBorder)
		{
			if (m_clip.Width <= 0 || m_clip.Height <= 0)	//if we should paint at all
				return;
			// Chosen once per helper: the default brush when this brush has no fill, otherwise
			// this brush.
			if (m_fillBrush == null)
				m_fillBrush = FillBrush;
			if (m_fillBrush.HasFill)
			{
				GradientColor gradient = null;
				Rectangle r = m_rect;
				Image outerFillimg = m_fillBrush.Image;
				if (outerFillimg != null && outerFillimg.Width == 0)
					outerFillimg = null;
				if (UIBrush.IsGradientBrush(m_fillBrush))
					gradient = m_fillBrush.Gradient;
				// The fill goes inside the border: rect (0,0,100,40) with thickness 2 gives
				// (2,2,96,36). With a border, the fill is skipped when the paint area touches only
				// the border strip.
				if (m_borderThickness > 0)
					r.Inflate(-m_borderThickness, -m_borderThickness);

				if (m_borderThickness <= 0 || m_clip.IntersectsWith(r))
				{
					bool isClipped = false;
					if (gradient != null || outerFillimg != null)
					{
						// Clip returns true only when it installs the region itself; a region
						// already set, e.g. by the public Clip, stays in place after this fill.
						isClipped = Clip(gradient);
						if (gradient != null)
						{
							// r stays shifted by the origin, so an image drawn over the gradient
							// below uses the shifted rectangle too.
							r.Offset(-origin.X, -origin.Y);
							gradient.Draw(m_graphics, r);
						}
						if (outerFillimg != null)
						{
							Brush bgBkgndBrush = null, innerFillBrush = null;
							// Over a gradient the image gets no background brushes; otherwise its
							// background is the brush's BackBrush, falling back to the outer fill
							// brush, which is also passed for the inner area.
							if (gradient == null)
							{
								innerFillBrush = OuterFillBrush;
								bgBkgndBrush = m_fillBrush.BackBrush;
								if (bgBkgndBrush == null)
									bgBkgndBrush = innerFillBrush;
							}
							m_fillBrush.ImageBrushProperties.DrawImage(m_graphics, outerFillimg, m_fillBrush.ImageLayout, r, m_clip, origin, bgBkgndBrush, innerFillBrush);
						}
					}
					else
					{
						Color backColor = m_fillBrush.BackColor;
						if (backColor.A > 0)
						{
							// A plain rectangle fill is used unless the border is wanted, corners
							// are rounded and a back buffer exists; then the rounded fill paints
							// fill and border together.
							if (!bDrawBorder || m_cornerRadius <= 0 || m_virtualBuffer == null)
							{
								r.Intersect(m_clip);
								// On Windows CE a translucent color is blended into the back
								// buffer. For rounded corners the saved Graphics clip is in force
								// during the rounded fill and the brush region is set again
								// afterwards.
								if (System.Environment.OSVersion.Platform == PlatformID.WinCE && backColor.A < 255 && m_virtualBuffer != null)
								{
									if (m_cornerRadius > 0)
									{
										if (clipRegion != null)
											m_graphics.Clip = oldRegion;
										DrawRoundedSolidFill(backColor, m_cornerStyles, m_cornerRadius);//border is drawn also
										bDrawBorder = false;
										m_borderDone = true;
										if (clipRegion != null)
											m_graphics.Clip = clipRegion;
									}
									else
										m_virtualBuffer.BlendRect(r, backColor);
								}
								else
									m_graphics.FillRectangle(m_fillBrush.BackBrush, r);
							}
							else if (m_cornerRadius > 0)
							{
								CancelClip();
								DrawRoundedSolidFill(backColor, m_cornerStyles, m_cornerRadius);//border is drawn also
								bDrawBorder = false;
								m_borderDone = true;
							}
						}
					}
					if (isClipped)
						CancelClip();
				}
			}
			if (bDrawBorder)
				DrawBorder();
		}


		/// <summary>
		/// Draw a border on the outer rectangle defined by brsh object in constructor
		/// </summary>
		public void DrawBorder()
		{
			if (!m_borderDone)
			{
				m_borderDone = true;
				if (m_borderThickness > 0 && m_borderColor.A > 0)
				{
					CancelClip();
                    if (m_fillBrush == null)
						m_fillBrush = FillBrush;
					// Rounded borders go through DrawRoundedSolidFill with Color.Empty, which
					// paints corner templates and straight strips but no fill. Square translucent
					// borders are blended, square opaque ones filled with the border brush.
					if (m_cornerRadius > 0)//draw rounded border
						DrawRoundedSolidFill(Color.Empty, m_cornerStyles, m_cornerRadius);
					else if (m_borderColor.A > 0 && m_borderColor.A < 255)
						DrawAlphaBorder(RoundedCornerStyles.None, 0);
					else
						DrawRoundedSolidFill(Color.Empty, RoundedCornerStyles.None, 0);// draw rectangular border
				}
			}
		}

		public Rectangle ClipRectangle
		{
			get { return m_clip; }

		}

		public bool IsClipped
		{
			get { return clipRegion != null; }
		}

        private Region clipRegion;
        private Region oldRegion;

		/// <summary>
		/// Unlike the public Clip, the paint area is passed to GetClipRegion only for gradients;
		/// images get Rectangle.Empty.
		/// </summary>
		private bool Clip(GradientColor gradient)
		{
			if (clipRegion == null)
			{
				clipRegion = m_brush.GetClipRegion(m_rect, m_borderThickness, m_cornerRadius, m_cornerStyles, gradient != null ? m_clip : Rectangle.Empty);
				if (clipRegion != null)
				{
					oldRegion = m_graphics.Clip;
					m_graphics.Clip = clipRegion;
					return true;
				}
			}
			return false;
		}

		private UIBrush FillBrush
		{
			get
			{
				if (m_defaultBrush != null && !m_brush.HasFill)
					return m_defaultBrush;
				return m_brush;
			}
		}

		/// <summary>
		/// Installs the brush's clip region for the rectangle, saving the previous Graphics clip
		/// for CancelClip. Returns false and changes nothing when a region is already installed or
		/// GetClipRegion gives null.
		/// </summary>
		public bool Clip()
		{
			if (clipRegion == null)
			{
				if (m_fillBrush == null)
					m_fillBrush = FillBrush;
				clipRegion = m_brush.GetClipRegion(m_rect, m_borderThickness, m_cornerRadius, m_cornerStyles, m_clip);
				if (clipRegion != null)
				{
					oldRegion = m_graphics.Clip;
					m_graphics.Clip = clipRegion;
					return true;
				}				
			}
			return false;
		}

		/// <summary>
		/// Restores the saved clip and disposes both regions; does nothing when no region is
		/// installed, so repeated calls are harmless.
		/// </summary>
		public void CancelClip()
		{
			if (clipRegion != null)
			{
				m_graphics.Clip = oldRegion;
				clipRegion.Dispose();
				clipRegion = null;
				if (oldRegion != null)
					oldRegion.Dispose();
				oldRegion = null;
			}
		}

		/// <summary>
		/// Paints four border strips, each cut to the paint area and skipped when the area does not
		/// reach that side. Top and bottom strips span the width minus the radius at each rounded
		/// corner; side strips run between the horizontal strips or corner radii. Example: rect
		/// (0,0,100,40), thickness 2, only TopLeft rounded with radius 8: top (8,0,92,2), left
		/// (0,8,2,30), right (98,2,2,36).
		/// </summary>
		private void DrawSolidBorder(Brush brush, RoundedCornerStyles cornerStyle, int cornerRadius)
		{
			if (brush != null)
			{
				int minX = m_rect.Left;
				int maxX = m_rect.Right;
				int minY = m_rect.Top;
				int maxY = m_rect.Bottom;
				int minXin = minX + m_borderThickness;
				int maxXin = maxX - m_borderThickness;
				int minYin = minY + m_borderThickness;
				int maxYin = maxY - m_borderThickness;
				if (m_clip.Top < minYin)
				{
					int left = (cornerStyle & RoundedCornerStyles.TopLeft) != 0 ? minX + cornerRadius : minX;
					int right = (cornerStyle & RoundedCornerStyles.TopRight) != 0 ? maxX - cornerRadius : maxX;
					Rectangle rect = Rectangle.Intersect(new Rectangle(left, m_rect.Top, right - left, m_borderThickness), m_clip);
					m_graphics.FillRectangle(brush, rect);
				}
				if (m_clip.Bottom > maxYin)
				{
					int left = (cornerStyle & RoundedCornerStyles.BottomLeft) != 0 ? minX + cornerRadius : minX;
					int right = (cornerStyle & RoundedCornerStyles.BottomRight) != 0 ? maxX - cornerRadius : maxX;
					Rectangle rect = Rectangle.Intersect(new Rectangle(left, maxYin, right - left, m_borderThickness), m_clip);
					m_graphics.FillRectangle(brush, rect);
				}

				if (m_clip.Left < minXin)
				{
					int top = (cornerStyle & RoundedCornerStyles.TopLeft) != 0 ? minY + cornerRadius : minY + m_borderThickness;
					int bottom = (cornerStyle & RoundedCornerStyles.BottomLeft) != 0 ? maxY - cornerRadius : maxY - m_borderThickness;

					Rectangle rect = Rectangle.Intersect(new Rectangle(m_rect.X, top, m_borderThickness, bottom - top), m_clip);
					m_graphics.FillRectangle(brush, rect);
				}
				if (m_clip.Right > maxXin)
				{
					int top = (cornerStyle & RoundedCornerStyles.TopRight) != 0 ? minY + cornerRadius : minY + m_borderThickness;
					int bottom = (cornerStyle & RoundedCornerStyles.BottomRight) != 0 ? maxY - cornerRadius : maxY - m_borderThickness;

					Rectangle rect = Rectangle.Intersect(new Rectangle(maxXin, top, m_borderThickness, bottom - top), m_clip);
					m_graphics.FillRectangle(brush, rect);
				}
			}
		}


		/// <summary>
		/// Same strip geometry as DrawSolidBorder, but each strip is alpha-blended with the border
		/// color into the back buffer, which must exist.
		/// </summary>
		private void DrawAlphaBorder(RoundedCornerStyles cornerStyle, int cornerRadius)
		{
			int minX = m_rect.Left;
			int maxX = m_rect.Right;
			int minY = m_rect.Top;
			int maxY = m_rect.Bottom;
			int minXin = minX + m_borderThickness;
			int maxXin = maxX - m_borderThickness;
			int minYin = minY + m_borderThickness;
			int maxYin = maxY - m_borderThickness;
			if (m_clip.Top < minYin)
			{
				int left = (cornerStyle & RoundedCornerStyles.TopLeft) != 0 ? minX + cornerRadius : minX;
				int right = (cornerStyle & RoundedCornerStyles.TopRight) != 0 ? maxX - cornerRadius : maxX;
				Rectangle rect = Rectangle.Intersect(new Rectangle(left, m_rect.Top, right - left, m_borderThickness), m_clip);
				m_virtualBuffer.BlendRect(rect, m_borderColor);
			}
			if (m_clip.Bottom > maxYin)
			{
				int left = (cornerStyle & RoundedCornerStyles.BottomLeft) != 0 ? minX + cornerRadius : minX;
				int right = (cornerStyle & RoundedCornerStyles.BottomRight) != 0 ? maxX - cornerRadius : maxX;
				Rectangle rect = Rectangle.Intersect(new Rectangle(left, maxYin, right - left, m_borderThickness), m_clip);
				m_virtualBuffer.BlendRect(rect, m_borderColor);
			}

			if (m_clip.Left < minXin)
			{
				int top = (cornerStyle & RoundedCornerStyles.TopLeft) != 0 ? minY + cornerRadius : minY + m_borderThickness;
				int bottom = (cornerStyle & RoundedCornerStyles.BottomLeft) != 0 ? maxY - cornerRadius : maxY - m_borderThickness;

				Rectangle rect = Rectangle.Intersect(new Rectangle(m_rect.X, top, m_borderThickness, bottom - top), m_clip);
				m_virtualBuffer.BlendRect(rect, m_borderColor);
			}
			if (m_clip.Right > maxXin)
			{
				int top = (cornerStyle & RoundedCornerStyles.TopRight) != 0 ? minY + cornerRadius : minY + m_borderThickness;
				int bottom = (cornerStyle & RoundedCornerStyles.BottomRight) != 0 ? maxY - cornerRadius : maxY - m_borderThickness;

				Rectangle rect = Rectangle.Intersect(new Rectangle(maxXin, top, m_borderThickness, bottom - top), m_clip);
				m_virtualBuffer.BlendRect(rect, m_borderColor);
			}
		}

		/// <summary>
		/// Paints in pieces: flat bands between corners, a middle band, corner templates, then
		/// border strips. An empty or transparent backColor skips all fill bands; a translucent one
		/// is blended through the back buffer, an opaque one filled with the fill brush's
		/// BackBrush.
		/// </summary>
		private void DrawRoundedSolidFill(Color backColor, RoundedCornerStyles cornerStyle, int cornerRadius)
		{
			RoundedCornerStyles origCornerStyle = cornerStyle;
			bool bUseBackColor = !backColor.IsEmpty && backColor != Color.Transparent;
			bool bUseAlpha = backColor.A != 255 && backColor.A != 0;
			Brush backBrush = bUseBackColor ? m_fillBrush.BackBrush : null;
			int innerRadius;
			int width = m_rect.Width;
			int tmin = 0, bmax = 0, lmaxTop = 0, lmaxBottom = 0, rminTop = 0, rminBottom = 0;
			Bitmap corner = null;
			if (cornerStyle != RoundedCornerStyles.None)
			{
				// The template's width replaces the radius for all geometry below, border strips
				// included.
				corner = m_brush.CornerTemplate(cornerRadius, backColor);
				cornerRadius = corner.Width;
			}
			innerRadius = cornerRadius - m_borderThickness;
			if ((cornerStyle & RoundedCornerStyles.TopLeft) != 0)
				lmaxTop = cornerRadius;
			if ((cornerStyle & RoundedCornerStyles.TopRight) != 0)
				rminTop = cornerRadius;
			if (lmaxTop + rminTop > 0)
			{
				// Corners lying wholly outside the paint area are removed from cornerStyle so
				// their templates are not blended; origCornerStyle keeps the full shape for the
				// border.
				if (m_clip.Top >= m_rect.Top + cornerRadius)
					cornerStyle &= ~(RoundedCornerStyles.TopLeft | RoundedCornerStyles.TopRight);
				else
				{
					if (m_clip.Left >= m_rect.Left + lmaxTop)
						cornerStyle &= ~RoundedCornerStyles.TopLeft;
					if (m_clip.Right <= m_rect.Right - rminTop)
						cornerStyle &= ~RoundedCornerStyles.TopRight;

					// Fills the band between the top corners, below the border. With rect
					// (0,0,100,40), thickness 2 and radius 8 the band is (8,2,84,6), and tmin ends
					// at 8, where the middle band starts.
					if (innerRadius > 0)
					{
						tmin = m_rect.Top + m_borderThickness;
						if (bUseBackColor && lmaxTop + rminTop < width)
						{
							int left = m_rect.Left + (lmaxTop > 0 ? lmaxTop : m_borderThickness);
							int right = m_rect.Right - (rminTop > 0 ? rminTop : m_borderThickness);
							int wdh;
							if ((wdh = right - left) > 0)
							{
								Rectangle rct = new Rectangle(left, tmin, wdh, innerRadius);
								rct.Intersect(m_clip);
								if (bUseAlpha)
									m_virtualBuffer.BlendRect(rct, backColor);
								else
									m_graphics.FillRectangle(backBrush, rct);
							}
						}
						tmin += innerRadius;
					}
				}
			}

			if ((cornerStyle & RoundedCornerStyles.BottomLeft) != 0)
				lmaxBottom = cornerRadius; ;
			if ((cornerStyle & RoundedCornerStyles.BottomRight) != 0)
				rminBottom = cornerRadius;
			if (lmaxBottom + rminBottom > 0)
			{
				if (m_clip.Bottom <= m_rect.Bottom - cornerRadius)
					cornerStyle &= ~(RoundedCornerStyles.BottomLeft | RoundedCornerStyles.BottomRight);
				else
				{
					if (m_clip.Left >= m_rect.Left + lmaxBottom)
						cornerStyle &= ~RoundedCornerStyles.BottomLeft;
					if (m_clip.Right <= m_rect.Right - rminBottom)
						cornerStyle &= ~RoundedCornerStyles.BottomRight;
					// Same numbers give bmax 32 and a bottom band (8,32,84,6) ending at the inner
					// bottom edge 38.
					if (innerRadius > 0)
					{
						int right = m_rect.Bottom - m_borderThickness;
						bmax = m_rect.Bottom - cornerRadius;
						if (bUseBackColor && lmaxBottom + rminBottom < width)
						{
							int left = m_rect.Left + (lmaxBottom > 0 ? lmaxBottom : m_borderThickness);
							int right2 = m_rect.Right - (rminBottom > 0 ? rminBottom : m_borderThickness);
							int wdh;
							if ((wdh = right2 - left) > 0)
							{
								Rectangle rct = new Rectangle(left, bmax, wdh, right - bmax);
								rct.Intersect(m_clip);
								if (bUseAlpha)
									m_virtualBuffer.BlendRect(rct, backColor);
								else
									m_graphics.FillRectangle(backBrush, rct);
							}
						}
					}
				}
			}

			// The middle band spans the inner width from tmin to bmax, or from border to border
			// when either stayed 0; above it is (2,8,96,24).
			if (bUseBackColor)
			{
				int top = (tmin == 0 ? m_rect.Top + m_borderThickness : tmin);
				int bottom = (bmax == 0 ? m_rect.Bottom - m_borderThickness : bmax);
				int hght;
				if ((hght = bottom - top) > 0)
				{
					Rectangle rct = new Rectangle(m_rect.Left + m_borderThickness, top, width - 2 * m_borderThickness, hght);
					rct.Intersect(m_clip);
					if (bUseAlpha)
						m_virtualBuffer.BlendRect(rct, backColor);
					else
						m_graphics.FillRectangle(backBrush, rct);
				}
			}

			// Each remaining corner blends the clipped part of the template, mirrored for its
			// corner, with the source offset set to where that part starts in the corner cell so
			// partial corners line up.
			if (cornerStyle != RoundedCornerStyles.None)
			//paint corners topleft, topright
			{
				Rectangle rct, rctOnlyClip;
				int cornerWd = corner.Width, cornerWh = corner.Height;
				if ((cornerStyle & RoundedCornerStyles.TopLeft) != 0)
				{
					rct = new Rectangle(m_rect.X, m_rect.Y, cornerWd, cornerWh);
					if (!(rctOnlyClip = Rectangle.Intersect(rct, m_clip)).IsEmpty)
						m_virtualBuffer.BlendRect(rctOnlyClip, corner, rctOnlyClip.Left - rct.Left, rctOnlyClip.Top - rct.Top, VirtualBitmap.BlendMirroring.None);
				}
				if ((cornerStyle & RoundedCornerStyles.TopRight) != 0)
				{
					rct = new Rectangle(m_rect.Right - cornerWd, m_rect.Top, cornerWd, cornerWh);
					if (!(rctOnlyClip = Rectangle.Intersect(rct, m_clip)).IsEmpty)
						m_virtualBuffer.BlendRect(rctOnlyClip, corner, rctOnlyClip.Left - rct.Left, rctOnlyClip.Top - rct.Top, VirtualBitmap.BlendMirroring.Horizontal);

				}
				if ((cornerStyle & RoundedCornerStyles.BottomLeft) != 0)
				{
					rct = new Rectangle(m_rect.Left, m_rect.Bottom - cornerWh, cornerWd, cornerWh);
					if (!(rctOnlyClip = Rectangle.Intersect(rct, m_clip)).IsEmpty)
						m_virtualBuffer.BlendRect(rctOnlyClip, corner, rctOnlyClip.Left - rct.Left, rctOnlyClip.Top - rct.Top, VirtualBitmap.BlendMirroring.Vertical);
				}
				if ((cornerStyle & RoundedCornerStyles.BottomRight) != 0)
				{
					rct = new Rectangle(m_rect.Right - cornerWd, m_rect.Bottom - cornerWh, cornerWd, cornerWh);
					if (!(rctOnlyClip = Rectangle.Intersect(rct, m_clip)).IsEmpty)
						m_virtualBuffer.BlendRect(rctOnlyClip, corner, rctOnlyClip.Left - rct.Left, rctOnlyClip.Top - rct.Top, VirtualBitmap.BlendMirroring.Both);
				}
			}
			// The original corner style is used so straight strips stop at every rounded corner,
			// including corners culled above.
			if (m_borderThickness > 0)
			{
				if (m_virtualBuffer != null && m_borderColor.A > 0 && m_borderColor.A < 255)
					DrawAlphaBorder(origCornerStyle, cornerRadius);
				else
					DrawSolidBorder(m_borderBrush, origCornerStyle, cornerRadius);
			}
		}

		/// <summary>
		/// Fills fillRect cut to the paint area, blending translucent colors through the back
		/// buffer when there is one and using backBrush otherwise; a fully transparent color or
		/// empty intersection paints nothing.
		/// </summary>
		private void FillWithBkgColor(Graph gr, Color backColor, Brush backBrush, Rectangle fillRect, Rectangle clip)
		{
			if (backColor.A != 0)
			{
				fillRect.Intersect(m_clip);
				if (!fillRect.IsEmpty)
				{
					if (backColor.A > 0 && backColor.A < 255 && m_virtualBuffer != null)
						m_virtualBuffer.BlendRect(fillRect, backColor);
					else
						gr.FillRectangle(backBrush, fillRect);
				}
			}
		}

		/// <summary>
		/// Same lookup as Init without an instance: the buffer's image for gr, or null when
		/// "BackBuffer" is missing or of another type.
		/// </summary>
		internal static VirtualBitmap GetBackBufferImage(Graph gr)
		{
			object bckBuff = Renvaren.Drawing.VirtualBackBufferManager.BackBuffers["BackBuffer"];
			if (bckBuff != null && bckBuff is Renvaren.Drawing.VirtualBackBuffer)
				return ((Renvaren.Drawing.VirtualBackBuffer)bckBuff).GetImage(gr);
			else
				return null;
		}
	}

}
