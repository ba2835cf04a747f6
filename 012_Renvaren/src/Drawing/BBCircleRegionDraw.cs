/*
 * Does the same corner drawing as CircleRegionDraw but writes RGB565 values straight into a 16-bit
 * pixel buffer through a pointer instead of calling FillRectangle. The base is built with no
 * Graphics, an empty color and an empty clip, so it holds no brush or clip and only supplies the
 * quadrant flags and anchors. The foreground is then stored twice: as a Color for blending and as
 * a packed 565 word for solid runs. Every write indexes the buffer as x + y * _Stride with no
 * bounds checks, so every mirrored coordinate must lie inside the bitmap.
 */
using System;
using System.Drawing;

namespace Renvaren.Drawing
{
	/// <summary>
	/// This version is wrote in more C#-unsafe way, so it might be faster, but ony works with 16bppRGB565 bitmaps.
	/// </summary>
	class BBCircleRegionDraw : CircleRegionDraw
	{
		private VirtualBitmap _Bitmap;
		private IntPtr _Scan0;
		/// <summary>
		/// Row length in ushort pixels, taken by halving the bitmap's Stride because each pixel is
		/// two bytes.
		/// </summary>
		private int _Stride;
		/// <summary>
		/// The foreground is packed once so that solid runs can write it without converting each
		/// pixel.
		/// </summary>
		private ushort _Color;

		public BBCircleRegionDraw(VirtualBitmap bitmap, Rectangle rect, Color col, RoundedCornerStyles cornerStyle)
			: base(null, rect, Color.Empty, cornerStyle, Rectangle.Empty)
		{
			color = col;
			_Color = ColorTo565(col);
			_Bitmap = bitmap;
			_Scan0 = _Bitmap.Scan0;
			_Stride = _Bitmap.Stride / 2;
		}
		/// <summary>
		/// Several optimalization methods usefull to avoid
		/// </summary>
		private static ushort ColorTo565(Color col)
		{
			// Keeps the top 5, 6 and 5 bits of blue, green and red, with red packed highest: white
			// gives 0xFFFF and pure red gives 0xF800.
			return (ushort)((col.B >> 3) & 0x1f | ((col.G >> 2) & 0x3f) << 5 | ((col.R >> 3) & 0x1f) << 11);
		}
		private static ushort GetWeightColor565(Color fore, Color back, int weight)
		{
			int iweight = 255 - weight;
			// Blends and packs in one step. The weighted sum reaches at most 255*255, and shifting
			// it by 11 or 10 equals the >> 8 blend followed by the >> 3 or >> 2 channel
			// truncation. Weight 255 selects fore and weight 0 selects back.
			return (ushort)(((fore.B * weight + back.B * iweight) >> 11) & 0x1f | ((fore.G * weight + back.G * iweight) >> 10 & 0x3f) << 5 | ((fore.R * weight + back.R * iweight) >> 11 & 0x1f) << 11);
		}
		/// <summary>
		/// Revert back the clip region
		/// </summary>
		public override void Dispose()
		{
			// The base holds no brush and no saved clip here, so nothing is released or restored.
			base.Dispose();
		}
		/// <summary>
		/// Draw symetric horizontal line
		/// </summary>
		/// <param name="x1">Left x position</param>
		/// <param name="x2">Right x position</param>
		/// <param name="y">Vertical position</param>
		/// <param name="s">Line size</param>
		public override unsafe void Draw(int x1, int x2, int y, int s)
		{
			// Treats the bitmap as one flat ushort array, where index = x + y * _Stride.
			ushort* row = (ushort*)((IntPtr)_Scan0);
			int ix;
			int i;
			
			if (bShowLeftTop)
			{
				ix = centerLeft - x1 + (centerTop - y) * _Stride;
				i = s;
				// Writes s pixels rightward from the start index in every quadrant, so an s of 0
				// or less writes nothing.
				while (i-- > 0)
					row[ix++] = _Color;
			}
			if (bShowLeftBottom) 
			{
				ix = centerLeft - x1 + (centerBottom + y) * _Stride;
				i = s;
				while (i-- > 0)
					row[ix++] = _Color;
			}	
			if (bShowRightTop) 
			{
				ix = centerRight + x2 + (centerTop - y) * _Stride;
				i = s;
				while (i-- > 0)
					row[ix++] = _Color;
			}
			if (bShowRightBottom) 
			{
				ix = centerRight + x2 + (centerBottom + y) * _Stride;
				i = s;
				while (i-- > 0)
					row[ix++] = _Color;
			}
		}
		/// <summary>
		/// Draw anti-aliased (smoothed) symetric circle outline (with background) of one pixel thick.
		/// </summary>
		/// <param name="x0">Vertical circle position</param>
		/// <param name="y0">Horizontal circle position</param>
		/// <param name="fi">Weight of the antialiased color</param>
		public override unsafe void DrawAliasedRegion(int x0, int y0, int fi)
		{
			ushort fore0 = GetWeightColor565(color, OutBkgnd, fi);
			// The argument order matches the base blends: fore0 leans toward the foreground as fi
			// grows, and fore1 leans toward InBkgnd.
			ushort fore1 = GetWeightColor565(InBkgnd, color, fi);

			ushort* row = (ushort*)((IntPtr)_Scan0);

			// *** even steps - draw anti-aliased circle outlines
			int x1 = x0 + 1;
			int pl0 = centerLeft - y0;
			int pl1 = centerRight + y0;
			// Offsets for the y0 rows are computed once and shared by the horizontal pixel pairs
			// of all quadrants.
			int pt0 = (centerTop - y0) * _Stride;
			int pt1 = (centerBottom + y0) * _Stride;

			if (bShowLeftTop)
			{
				row[pl0 + (centerTop - x1) * _Stride] = fore0;
				row[pl0 + (centerTop - x0) * _Stride] = fore1;
				row[centerLeft - x1 + pt0] = fore0;
				row[centerLeft - x0 + pt0] = fore1;
			}
			if (bShowLeftBottom) 
			{
				row[centerLeft - x1 + pt1] = fore0;
				row[centerLeft - x0 + pt1] = fore1;
				row[pl0 + (centerBottom + x1) * _Stride] = fore0;
				row[pl0 + (centerBottom + x0) * _Stride] = fore1;
			}
			if (bShowRightTop) 
			{
				row[pl1 + (centerTop - x1) * _Stride] = fore0;
				row[pl1 + (centerTop - x0) * _Stride] = fore1;
				row[centerRight + x1 + pt0] = fore0;
				row[centerRight + x0 + pt0] = fore1;
			}
			if (bShowRightBottom) 
			{
				row[centerRight + x1 + pt1] = fore0;
				row[centerRight + x0 + pt1] = fore1;
				row[pl1 + (centerBottom + x1) * _Stride] = fore0;
				row[pl1 + (centerBottom + x0) * _Stride] = fore1;
			}
		}
		/// <summary>
		/// Draw anti-aliased (smoothed) symetric aliased region (with background), that draw both inner and outer part of the circle of the given radius
		/// </summary>
		/// <param name="x0">radius of the outer circle - horizontal pixel index</param>
		/// <param name="y0">radius of the inner circle - vertical pixel index</param>
		/// <param name="f">transparency of the intensity color of the outer aliased circle</param>
		public override unsafe void FillAliasedRegion(int x0, int y0, int f)
		{
			ushort c0 = GetWeightColor565(color, OutBkgnd, f);
			
			ushort* row = (ushort*)((IntPtr)_Scan0);
			int x1 = x0 + 1;
			// draw anti-aliased circle outlines
			int w0 = x1 - y0;
			if (w0 < 0)
				w0 = 0;
			
			int ix;
			int i;
			if (bShowLeftTop) 
			{
				ix = centerLeft - x1 + (centerTop - y0) * _Stride;	
				row[ix] = c0;
				i = w0;
				// The pre-increment skips the outer pixel just written, so the w0 solid pixels run
				// from x0 inward to y0, as in the base.
				while (i-- > 0)
					row[++ix] = _Color;
				ix = centerLeft - y0 + (centerTop - x1) * _Stride;	
				row[ix] = c0;
				i = w0;
				while (i-- > 0)
					row[ix += _Stride] = _Color;
			}
			if (bShowLeftBottom) 
			{
				ix = centerLeft - x1 + (centerBottom + y0) * _Stride;	
				row[ix] = c0;
				i = w0;
				while (i-- > 0)
					row[++ix] = _Color;
				ix = centerLeft - y0 + (centerBottom + x1) * _Stride;	
				row[ix] = c0;
				i = w0;
				// Bottom and right copies start at x0+1 and step back toward the rectangle with -=
				// _Stride or --ix, so their run also ends at y0.
				while (i-- > 0)
					row[ix -= _Stride] = _Color;
			}
			if (bShowRightTop)
			{
				ix = centerRight + y0 + (centerTop - x1) * _Stride;	
				row[ix] = c0;
				i = w0;
				while (i-- > 0)
					row[ix += _Stride] = _Color;
				ix = centerRight + x1 + (centerTop - y0) * _Stride;	
				row[ix] = c0;
				i = w0;
				while (i-- > 0)
					row[--ix] = _Color;
			}
			if (bShowRightBottom) 
			{
				ix = centerRight + x1 + (centerBottom + y0) * _Stride;	
				row[ix] = c0;
				i = w0;
				while ((i--) > 0)
					row[--ix] = _Color;

				ix = centerRight + y0 + (centerBottom + x1) * _Stride;	
				row[ix] = c0;
				i = w0;
				while (i-- > 0)
					row[ix -= _Stride] = _Color;
			}
		}
		/// <summary>
		/// Draw anti-aliased (smoothed) symetric aliased region (with background), that draw both inner and outer part of the circle of the given radius
		/// </summary>
		/// <param name="x0">radius of the outer circle - horizontal pixel index</param>
		/// <param name="in_x0">radius of the inner circle - horizontal pixel index</param>
		/// <param name="y0">radius of the inner circle - vertical pixel index</param>
		/// <param name="f">transparency of the intensity color of the outer aliased circle</param>
		/// <param name="in_f">transparency of the intensity color of the inner aliased circle</param>
		public override unsafe void DrawAliasedRegion(int x0, int in_x0, int y0, int f, int in_f)
		{
			ushort c0 = GetWeightColor565(color, OutBkgnd, f);
			ushort ic1 = GetWeightColor565(InBkgnd, color, in_f);

			int ix;
			int i;

			ushort* row = (ushort*)((IntPtr)_Scan0);
			int x1 = x0 + 1;
			int in_x1 = in_x0 + 1;
			int w0 = x0-in_x0+1;
			if (w0 < 0)
				w0 = 0;
			if (bShowLeftTop)
			{
				row[ix = centerLeft - x1 + (centerTop - y0) * _Stride] = c0;
				i = w0;
				// (i -= 1) > 0 loops w0-1 times, so the solid part covers x0 to in_x0+1 and the
				// next write puts the inner blend at in_x0. For example, x0 6 and in_x0 3 give c0
				// at 7, solid at 6, 5 and 4, and ic1 at 3. With a w0 of 0 or 1 the loop is skipped
				// and ic1 lands next to c0.
				while ((i-=1) > 0)
					row[ix += 1] = _Color;
				row[++ix] = ic1;
				row[ix = centerLeft - y0 + (centerTop - x1) * _Stride] = c0;
				i = w0;
				while ((i -= 1) > 0)
					row[ix += _Stride] = _Color;
				row[ix += _Stride] = ic1;		
			}
			if (bShowLeftBottom) 
			{
				row[ix = centerLeft - x1 + (centerBottom + y0) * _Stride] = c0;
				i = w0;
				while ((i-=1) > 0)
					row[ix += 1] = _Color;
				row[++ix] = ic1;
				row[ix = centerLeft - y0 + (centerBottom + x1) * _Stride] = c0;
				i = w0;
				while ((i -= 1) > 0)
					row[ix -= _Stride] = _Color;
				row[ix -= _Stride] = ic1;		
			}
			if (bShowRightTop) 
			{
				row[ix = centerRight + y0 + (centerTop - x1) * _Stride] = c0;
				i = w0;
				while ((i -= 1) > 0)
					row[ix += _Stride] = _Color;
				row[ix += _Stride] = ic1;
				row[ix = centerRight + x1 + (centerTop - y0) * _Stride] = c0;
				i = w0;
				while ((i -= 1) > 0)
					row[ix -= 1] = _Color;
				row[--ix] = ic1;		
			}
			if (bShowRightBottom) 
			{
				row[ix = centerRight + x1 + (centerBottom + y0) * _Stride] = c0;
				i = w0;
				while ((i -= 1) > 0)
					row[ix -= 1] = _Color;
				row[--ix] = ic1;
				row[ix = centerRight + y0 + (centerBottom + x1) * _Stride] = c0;
				i = w0;
				while ((i -= 1) > 0)
					row[ix -= _Stride] = _Color;
				row[ix -= _Stride] = ic1;		
			}
		}

	}
}
