/*
 * Paints an image into a destination rectangle under one of several ImageLayout modes, with an
 * optional color key and an optional background brush. DrawImage is the entry point: it fills the
 * background up front when the image may show through, then picks a branch per layout. Most
 * branches end in DrawImageAndFill, which paints only the background not covered by the image and
 * then draws. ImageLayout.None with a positive repeat size instead goes through DrawImageRepeat,
 * which splits each axis with an ImageRepeatMask into head, repeated middle and tail sections.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	public struct ImageBrushProperties
	{
		#region Public Members

		/// <summary>
		/// Built so that IsEmpty is true: Color.Transparent, center (-1,-1) and a zero repeat size.
		/// </summary>
		public static readonly ImageBrushProperties Empty = new ImageBrushProperties(Size.Empty, new Point(-1, -1));
			
		public ImageBrushProperties(Color transparentColor)
		{
			// Color.Empty is normalised to Color.Transparent, so the == Color.Transparent tests in
			// IsEmpty and DrawImageAndFill treat "no color" as "no key".
			m_transparentColor = (transparentColor.IsEmpty ? Color.Transparent : transparentColor);
			HasAlphaChannel = false;
			// A (-1,-1) center and an empty size together mean there is no repeat block.
			m_repeatBlockCenter = new Point(-1, -1);
			m_repeatBlockSize = Size.Empty;
		}

		public ImageBrushProperties(Size resize, Point resizeCenter)
		{
			m_transparentColor = Color.Transparent;
			HasAlphaChannel = false;
			m_repeatBlockCenter = resizeCenter;
			m_repeatBlockSize = resize;
		}

		public ImageBrushProperties(Color transparentColor, Size resize, Point resizeCenter)
		{
			m_transparentColor = (transparentColor.IsEmpty ? Color.Transparent : transparentColor);
			HasAlphaChannel = false;
			m_repeatBlockCenter = resizeCenter;
			m_repeatBlockSize = resize;
		}

		/// <summary>
		/// Arguments are center X, center Y, then width and height, unlike the order of the
		/// Size/Point constructor.
		/// </summary>
		public ImageBrushProperties(int resizeCenterX, int resizeCenterY, int resizeWidth, int resizeHeight)
		{
			m_transparentColor = Color.Transparent;
			HasAlphaChannel = false;
			m_repeatBlockCenter = new Point(resizeCenterX, resizeCenterY);
			m_repeatBlockSize = new Size(resizeWidth, resizeHeight);
		}

		public Color TransparentColor
		{
			get { return m_transparentColor; }
			set { m_transparentColor = (value.IsEmpty ? Color.Transparent : value); }
		}
		
		public Point RepeatBlockCenter
		{
			get { return m_repeatBlockCenter; }
			set { m_repeatBlockCenter = value; }
		}
		
		public Size RepeatBlockSize
		{
			get { return m_repeatBlockSize; }
			set { m_repeatBlockSize = value; }
		}
		
		/// <summary>
		/// HasAlphaChannel takes no part in the comparison, so two values differing only in that
		/// field compare equal.
		/// </summary>
		public bool Equals(ImageBrushProperties src)
		{
			return m_transparentColor == src.m_transparentColor 
				&& m_repeatBlockCenter.Equals(src.m_repeatBlockCenter) 
				&& m_repeatBlockSize.Equals(src.m_repeatBlockSize);
		}
		
		/// <summary>
		/// HasAlphaChannel is ignored here as well.
		/// </summary>
		public bool IsEmpty
		{
			get 
			{ 
				return (m_transparentColor == Color.Transparent
					&& m_repeatBlockCenter == new Point(-1, -1)
					&& m_repeatBlockSize == new Size(0, 0));
			}
		}

		#endregion

		#region Internal
		
		/// <summary>
		/// One span on one axis: imgPos and imgSize select pixels of the source image, viewPos is
		/// where they start in the destination.
		/// </summary>
		private struct ImageRepeatSection
		{
			public int imgPos;
			public int imgSize;
			public int viewPos;
		};

		/// <summary>
		/// Splits one axis into up to three sections (head, repeated middle, tail). viewMiddleSize
		/// is the destination length the middle must cover, and is set only in the expanding case.
		/// </summary>
		private struct ImageRepeatMask
		{
			public ImageRepeatSection[] part;
			public int viewMiddleSize;
			
			public ImageRepeatMask(int dstLeft, int dstRight, int clipL, int clipR, 
				int repeatCenter, int repeatSize, int imageSize)
			{
				int width = dstRight - dstLeft;
				part = new ImageRepeatSection[3];
				viewMiddleSize = 0;
				// With no repeat block there is a single section for the clip span, offset from
				// dstLeft and trimmed to the image. Example: dstLeft 10, clip 15..40, imageSize 20
				// gives imgPos 5 and imgSize 25, trimmed to 15.
				if(repeatSize <= 0)
				{
					part[0].viewPos = clipL;
					part[0].imgPos = clipL - dstLeft;
					part[0].imgSize = clipR - clipL;
					if(part[0].imgPos + part[0].imgSize > imageSize)
						part[0].imgSize = imageSize - part[0].imgPos;
					return;
				}
				
				// If the destination matches the image size, the clip span is copied one to one.
				if(width == imageSize)
				{
					part[0].imgPos = clipL - dstLeft;
					part[0].imgSize = clipR - clipL;
					part[0].viewPos = clipL;
					return;
				}
				
				// Shrinking case, with no middle section: the head runs from 0 to repeatCenter -
				// wDelta/2, and the tail fills the rest from the image's end. Example: imageSize
				// 100, width 60, center 50 gives wDelta 40, a head of 30 and a tail of 30 taken
				// from 70, placed at dstLeft+30.
				if(width < imageSize)
				{
					int wDelta = imageSize - width;
					part[0].viewPos = dstLeft;
					part[0].imgSize = repeatCenter - wDelta / 2;
					part[2].imgSize = width - part[0].imgSize;
					part[2].imgPos = imageSize - part[2].imgSize;
					part[2].viewPos = part[0].viewPos + part[0].imgSize;
					// When the clip starts inside the tail, the tail is narrowed to the clip span.
					// When the clip ends before the tail, the head is narrowed instead. Otherwise
					// both stay whole.
					if(clipL >= part[2].viewPos)
					{
						part[2].imgPos += clipL - part[2].viewPos;
						part[2].imgSize = clipR - clipL;
						part[2].viewPos = clipL;
						return;
					}
					
					if(clipR < part[2].viewPos)
					{
						part[0].imgPos = clipL - dstLeft;
						part[0].viewPos = clipL;
						part[0].imgSize = clipR - clipL;
						return;
					}
					return;
				}

				//expanding mask (stretch repeated part)
				part[0].viewPos = dstLeft;
				// Expanding case, where the clip is not applied. Example: imageSize 30, center 15,
				// repeatSize 10, destination 0..100. The head is 0..10 at view 0, the middle is
				// 10..20 at view 10, and the tail is 20..30 anchored at view 90. viewMiddleSize is
				// 100-10-10 = 80.
				part[0].imgSize = repeatCenter - repeatSize / 2;
				//repeated center part
				part[1].imgPos = part[0].imgSize;
				part[1].imgSize = repeatSize;
				part[1].viewPos = dstLeft + part[1].imgPos;
				
				part[2].imgPos = part[1].imgPos + part[1].imgSize;
				part[2].imgSize = imageSize - part[2].imgPos;
				part[2].viewPos = dstRight - part[2].imgSize;
				viewMiddleSize = dstRight - dstLeft - part[2].imgSize - part[0].imgSize;
			}
		}

		/// <summary>
		/// Dispatches on imgLayout. origin shifts the image phase only in the None and Tile
		/// layouts.
		/// </summary>
		internal void DrawImage(Graphics gr, Image image, ImageLayout imgLayout
			, Rectangle dstRect, Rectangle clipRectangle, Point origin
			, Brush bkgBrush, Brush outerBrush)
		{
			ImageAttributes imgAttr = null;
			Size imgSize = image.Size;
			// If the image can show through, the clip area is filled with the background first.
			// The brush is then nulled so DrawImageAndFill does not paint it again.
			if (HasAlphaChannel || m_transparentColor.A != 0)
			{
				if (bkgBrush != null)
				{
					gr.FillRectangle(bkgBrush, clipRectangle);
					bkgBrush = null;
				}
			}

			if (m_transparentColor.A != 0)
			{
				// Setting the same low and high key color makes exactly that color transparent.
				// This object serves the tile and repeat paths, since DrawImageAndFill builds its
				// own, and the finally block disposes it after every branch.
				imgAttr = new ImageAttributes();
				imgAttr.SetColorKey(m_transparentColor, m_transparentColor);
			}
			try
			{
			
			if(imgLayout == ImageLayout.None)
			{
				// A positive repeat width or height sends layout None to the repeat path.
				if(m_repeatBlockSize.Width > 0 || m_repeatBlockSize.Height > 0)
				{
					DrawImageRepeat(gr, image, dstRect, clipRectangle, imgAttr);
					return;
				}
				// Without a repeat block, a single copy is drawn, positioned by origin and cut to
				// the clip.
				Point imgPos;
				Rectangle imageArea = CalculateImageArea(image, dstRect, clipRectangle
					, origin, out imgPos);
				DrawImageAndFill(gr, image, dstRect, imageArea, new Rectangle(imgPos.X, imgPos.Y
					, imageArea.Width, imageArea.Height), bkgBrush);
				return;
			}
			
			if(imgLayout == ImageLayout.Center)
			{
				// On an axis with a positive repeat size the desired size is the destination size,
				// so there is no centering offset. Otherwise the image is centered. Example: an
				// image 40 wide in a destination 100 wide at X 0 gives imgLoc.X -30, so it is
				// drawn at X 30. An image 140 wide gives imgLoc.X 20, so source 20..120 is drawn,
				// cropped evenly.
				Size desSize = new Size(m_repeatBlockSize.Width > 0 ? dstRect.Width : imgSize.Width
					, m_repeatBlockSize.Height > 0 ? dstRect.Height : imgSize.Height);
				Point viewLoc = dstRect.Location;

				Point imgLoc = new Point((desSize.Width - dstRect.Width) / 2, (desSize.Height - dstRect.Height) / 2);
				if(imgLoc.X > 0)
					desSize.Width = dstRect.Width;
				else
				{
					viewLoc.X -= imgLoc.X;
					imgLoc.X = 0;
				}
				
				if(imgLoc.Y > 0)
					desSize.Height = dstRect.Height;
				else
				{
					viewLoc.Y -= imgLoc.Y;
					imgLoc.Y = 0;
				}
				Rectangle imageArea = new Rectangle(viewLoc.X, viewLoc.Y, desSize.Width, desSize.Height);
				imgLoc.X += imageArea.X - viewLoc.X;
				imgLoc.Y += imageArea.Y - viewLoc.Y;
				DrawImageAndFill(gr, image, dstRect, imageArea, new Rectangle(imgLoc.X, imgLoc.Y, imageArea.Width, imageArea.Height), bkgBrush);
				return;
			}
			
			if(imgLayout == ImageLayout.Tile)
			{
				Point clipOrigin = clipRectangle.Location;
				// The remainder gives the image pixel that lies at the clip start, and a negative
				// remainder is wrapped. Example: width 50, clip X 0, dst Left 30, origin 0 gives
				// (0-30)%50 = -30, which becomes 20.
				Point imgOrigin = new Point((clipOrigin.X - (dstRect.Left - origin.X)) % imgSize.Width, (clipOrigin.Y - (dstRect.Top - origin.Y)) % imgSize.Height);
				if (imgOrigin.X < 0)
				{
					imgOrigin.X = imgSize.Width - (-(imgOrigin.X % imgSize.Width));
				}

				if (imgOrigin.Y < 0)
				{
					imgOrigin.Y = imgSize.Height - (-(imgOrigin.Y % imgSize.Height));
				}

				// Only the first row and column start at the computed phase. Later ones start at
				// 0, and the last ones are trimmed to the clip edge. X phase and position are
				// restored for each row.
				for(; clipOrigin.Y < clipRectangle.Bottom; )
				{
					int imgH = imgSize.Height - imgOrigin.Y;
					int clipOldX = clipOrigin.X;
					int imgOldX = imgOrigin.X;
					if(clipOrigin.Y + imgH > clipRectangle.Bottom)
						imgH = clipRectangle.Bottom - clipOrigin.Y;
					while(clipOrigin.X < clipRectangle.Right)
					{
						int imgW = imgSize.Width - imgOrigin.X;
						if(clipOrigin.X + imgW > clipRectangle.Right)
							imgW = clipRectangle.Right - clipOrigin.X;
						
						GraphicsEx.DrawImageEx(gr, image, new Rectangle(clipOrigin.X, clipOrigin.Y, imgW, imgH)
							, imgOrigin.X, imgOrigin.Y, imgW, imgH, imgAttr);

						imgOrigin.X = 0;
						clipOrigin.X += imgW;
					}
					clipOrigin.Y += imgH;
					imgOrigin.Y = 0;
					imgOrigin.X = imgOldX;
					clipOrigin.X = clipOldX;
				}
				return;
			}
			
			if(imgLayout == ImageLayout.Stretch)
			{
				// The whole image is scaled to the destination, ignoring aspect ratio.
				DrawImageAndFill(gr, image, dstRect, dstRect, new Rectangle(0, 0, imgSize.Width, imgSize.Height), bkgBrush);
				return;
			}
			
			if(imgLayout == ImageLayout.Fill)
			{
				Rectangle imgRect;
				// Aspect ratios are compared by cross-multiplying, and the source is cropped
				// centrally. Example: image 200x100 into 100x100 takes source (50,0,100,100).
				if(imgSize.Width * dstRect.Height >= dstRect.Width * imgSize.Height)
				{
					int width = dstRect.Width * imgSize.Height / dstRect.Height;
					imgRect = new Rectangle((imgSize.Width - width) / 2, 0, width, imgSize.Height);
				}
				else
				{
					int height = dstRect.Height * imgSize.Width / dstRect.Width;
					imgRect = new Rectangle(0, (imgSize.Height - height) / 2, imgSize.Width, height);
				}
				DrawImageAndFill(gr, image, dstRect, dstRect, imgRect, bkgBrush);
				return;
			}
			
			if(imgLayout == ImageLayout.Fit)
			{
				Rectangle imgRect = new Rectangle(0, 0, imgSize.Width, imgSize.Height);
				Rectangle viewRect = dstRect;
				
				// Letterbox fit that keeps aspect ratio. Example: image 100x50 into 100x100 makes
				// the view height 50, moved down by 25.
				if(imgSize.Width * dstRect.Height <= dstRect.Width * imgSize.Height)
				{
					viewRect.Width = imgSize.Width * dstRect.Height / imgSize.Height;
					viewRect.X += (dstRect.Width - viewRect.Width) / 2;
				}
				else
				{
					viewRect.Height = imgSize.Height * dstRect.Width / imgSize.Width;
					viewRect.Y += (dstRect.Height - viewRect.Height) / 2;
				}
				
				DrawImageAndFill(gr, image, dstRect, viewRect, imgRect, bkgBrush);
				return;
			}
			}
			finally
			{
				if (imgAttr != null)
					imgAttr.Dispose();
			}
		}

		/// <summary>
		/// Uses the same phase calculation as Tile, then returns an area starting at the clip
		/// origin whose size is what remains of the image after the phase, trimmed to the clip's
		/// right and bottom. imgPos is the source offset matching that area.
		/// </summary>
		private static Rectangle CalculateImageArea(Image image, Rectangle dstRect
			, Rectangle clipRectangle, Point origin, out Point imgPos)
		{
			Point clipOrigin = clipRectangle.Location;
			Size imgSize = image.Size;
			imgPos = new Point(0, 0);
			imgPos.X = (clipOrigin.X - (dstRect.Left - origin.X)) % imgSize.Width;
			if(imgPos.X < 0)
				imgPos.X = imgSize.Width - (-(imgPos.X % imgSize.Width));

			imgPos.Y = (clipOrigin.Y - (dstRect.Top - origin.Y)) % imgSize.Height;
			if(imgPos.Y < 0)
				imgPos.Y = imgSize.Height - (-(imgPos.Y % imgSize.Height));

			if(clipRectangle.Left > clipOrigin.X)
			{
				imgPos.X += clipRectangle.Left - clipOrigin.X;
				clipOrigin.X = clipRectangle.Left;
			}
			
			if(clipRectangle.Top > clipOrigin.Y)
			{
				imgPos.Y += clipRectangle.Top - clipOrigin.Y;
				clipOrigin.Y = clipRectangle.Top;
			}
			
			imgSize.Width -= imgPos.X;
			if(clipOrigin.X + imgSize.Width > clipRectangle.Right)
				imgSize.Width = clipRectangle.Right - clipOrigin.X;

			imgSize.Height -= imgPos.Y;
			if(clipOrigin.Y + imgSize.Height > clipRectangle.Bottom)
				imgSize.Height = clipRectangle.Bottom - clipOrigin.Y;
			
			return new Rectangle(clipOrigin.X, clipOrigin.Y, imgSize.Width, imgSize.Height);
		}

		/// <summary>
		/// The clip is intersected with dstRect, and each axis gets a mask. Sections of size 0 or
		/// less are skipped. The head and tail are drawn once, and the middle is repeated across
		/// viewMiddleSize with the last copy trimmed. Example: a middle of 10 over 85 draws eight
		/// full copies and one of width 5.
		/// </summary>
		private void DrawImageRepeat(Graphics gr, Image image, Rectangle dstRect, Rectangle clipRectangle
			, ImageAttributes attr)
		{
			int clipL = clipRectangle.Left > dstRect.Left ? clipRectangle.Left : dstRect.Left;
			int clipT = clipRectangle.Top > dstRect.Top ? clipRectangle.Top : dstRect.Top;
			int clipR = clipRectangle.Right < dstRect.Right ? clipRectangle.Right : dstRect.Right;
			int clipB = clipRectangle.Bottom < dstRect.Bottom ? clipRectangle.Bottom : dstRect.Bottom;
			ImageRepeatMask maskX = new ImageRepeatMask(dstRect.Left, dstRect.Right, clipL, clipR
				, m_repeatBlockCenter.X,  m_repeatBlockSize.Width, image.Width);
			ImageRepeatMask maskY = new ImageRepeatMask(dstRect.Top, dstRect.Bottom, clipT, clipB
				, m_repeatBlockCenter.Y, m_repeatBlockSize.Height, image.Height);
			for(int ix = 0; ix < 3; ix++)
			{
				ImageRepeatSection sectionX = maskX.part[ix];
				if(sectionX.imgSize <= 0)
					continue;
				int imgW = sectionX.imgSize;
				int viewL = sectionX.viewPos;
				int viewRemaining = ix == 1 ? maskX.viewMiddleSize : imgW;
				while(viewRemaining > 0)
				{
					DrawImageRepeat(gr, image, maskY, viewL, sectionX.imgPos, imgW, attr);
					viewRemaining -= sectionX.imgSize;
					viewL += sectionX.imgSize;
					if(imgW > viewRemaining)
						imgW = viewRemaining;
				}
			}
		}

		/// <summary>
		/// Draws one column strip for each vertical section, repeating the middle section
		/// vertically the same way the caller does horizontally. The overload without attributes is
		/// used when there is no color key.
		/// </summary>
		private void DrawImageRepeat(Graphics gr, Image image, ImageRepeatMask maskY
			, int viewPosX, int imgPos, int imgWidth, ImageAttributes attr)
		{
			for(int iy = 0; iy < 3; iy++)
			{
				ImageRepeatSection sectionY = maskY.part[iy];
				if(sectionY.imgSize == 0)
					continue;
				if(iy != 1 || maskY.viewMiddleSize == sectionY.imgSize)
				{
					if(attr == null)
					{
						GraphicsEx.DrawImageEx(gr, image, viewPosX, sectionY.viewPos, new Rectangle(imgPos, sectionY.imgPos
							, imgWidth, sectionY.imgSize));
					}
					else
					{
						GraphicsEx.DrawImageEx(gr, image
							, new Rectangle(viewPosX, sectionY.viewPos, imgWidth, sectionY.imgSize)
							, imgPos, sectionY.imgPos, imgWidth, sectionY.imgSize, attr);
					}
					continue;
				}
				int viewRemaining = maskY.viewMiddleSize;
				int initViewY = sectionY.viewPos;
				int initImgH = sectionY.imgSize;
				while(viewRemaining > 0)
				{
					if(attr == null)
						GraphicsEx.DrawImageEx(gr, image, viewPosX, initViewY, new Rectangle(imgPos, sectionY.imgPos, imgWidth, initImgH));
					else
					{
						GraphicsEx.DrawImageEx(gr, image, new Rectangle(viewPosX, initViewY, imgWidth, initImgH)
							, imgPos, sectionY.imgPos, imgWidth, initImgH, attr);
					}
					viewRemaining -= sectionY.imgSize;
					initViewY += sectionY.imgSize;
					if(initImgH > viewRemaining)
						initImgH = viewRemaining;
				}
			}
		}
		
		/// <summary>
		/// If the image may be transparent, the background covers all of dstRect. Otherwise only
		/// the parts of dstRect outside imgArea are filled, to avoid painting under opaque pixels.
		/// </summary>
		private void DrawImageAndFill(Graphics gr, Image image, Rectangle dstRect, Rectangle imgArea, Rectangle imgRect, Brush bkgBrush)
		{
			if (bkgBrush != null)
			{
				if(HasAlphaChannel || TransparentColor != Color.Transparent)
					gr.FillRectangle(bkgBrush, dstRect);
				else if(imgArea != dstRect)
					FillRectOutdoor(gr, dstRect, imgArea, bkgBrush);
			}
			
			if(imgArea.IsEmpty)
				return;
			
			if(TransparentColor == Color.Transparent)
			{
				GraphicsEx.DrawImageEx(gr, image, imgArea, imgRect);
				return;
			}
			
			// A keyed color is drawn through its own short-lived ImageAttributes, disposed by the
			// using block.
			using (ImageAttributes ia = new ImageAttributes())
			{
				ia.SetColorKey(m_transparentColor, m_transparentColor);
				GraphicsEx.DrawImageEx(gr, image, imgArea, imgRect.X, imgRect.Y, imgRect.Width, imgRect.Height, ia);
			}
		}
		
		/// <summary>
		/// The hole is clamped to rect. The top and bottom bands span the full width, and the side
		/// bands span only between them, so no area is painted twice. Example: rect 0..100 with
		/// hole LTRB 20,30,80,70 gives bands y 0..30, y 70..100, x 0..20 and x 80..100.
		/// </summary>
		private void FillRectOutdoor(Graphics gr, Rectangle rect, Rectangle hole, Brush brush)
		{
			if(brush == null)
				return;
			
			int visHoleL = hole.Left < rect.Left ? rect.Left : hole.Left;
			int visHoleT = hole.Top < rect.Top ? rect.Top : hole.Top;
			int visHoleR = hole.Right > rect.Right ? rect.Right : hole.Right;
			int visHoleB = hole.Bottom > rect.Bottom ? rect.Bottom : hole.Bottom;
			
			if(visHoleT > rect.Top)
				gr.FillRectangle(brush, Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, visHoleT));
			
			if(visHoleB < rect.Bottom)
				gr.FillRectangle(brush, Rectangle.FromLTRB(rect.Left, visHoleB, rect.Right, rect.Bottom));
			
			if(visHoleL > rect.Left)
				gr.FillRectangle(brush, Rectangle.FromLTRB(rect.Left, visHoleT, visHoleL, visHoleB));
			if(visHoleR < rect.Right)
				gr.FillRectangle(brush, Rectangle.FromLTRB(visHoleR, visHoleT, rect.Right, visHoleB));
		}

		#endregion

		#region Internal Members

		/// <summary>
		/// Set to false by every constructor. When true, the background is painted under the whole
		/// area, as it is for a color key.
		/// </summary>
		internal bool HasAlphaChannel;
		private Color m_transparentColor;
		private Point m_repeatBlockCenter;
		private Size m_repeatBlockSize;

		#endregion
	}
}
