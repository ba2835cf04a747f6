/*
 * Paints rounded corners for up to four quadrants by drawing one symmetric slice of a circle per
 * call, mirrored around the corners of a rectangle. The caller constructs it with a Graphics, a
 * rectangle, a color and corner flags, calls Draw, DrawAliasedRegion or FillAliasedRegion once for
 * each slice, then disposes it to release the brush and restore the clip. Edge pixels get colors
 * blended between the foreground and OutBkgnd or InBkgnd. The aliased methods also repeat each
 * slice with x and y swapped, so one call covers both halves of a quadrant.
 */
using System;
using System.Drawing;

namespace Renvaren.Drawing
{
	/// <summary>
	/// Represents anti-aliased circle quadrant drawing
	/// </summary>
	class CircleRegionDraw : IDisposable
	{
		/// <summary>
		/// Background outside of rounded corners
		/// </summary>
		public Color OutBkgnd = Color.White;
		/// <summary>
		/// Background inside of the circle with rounded corners
		/// </summary>
		public Color InBkgnd = Color.White;
		
		/// <summary>
		/// Foreground used for solid pixels and as one end of every edge blend; a subclass may set
		/// it after construction.
		/// </summary>
		protected Color color;
		/// <summary>
		/// Corner anchors copied from the rectangle edges. Left and top offsets are subtracted and
		/// right and bottom offsets are added, so every slice grows outward from the rectangle.
		/// </summary>
		protected int centerLeft, centerTop, centerRight, centerBottom;
		
		private Graphics gr;
		private Brush brush;
		/// <summary>
		/// Decoded once from the corner flags; each flag gates one mirrored copy in every drawing
		/// method.
		/// </summary>
		protected bool bShowLeftTop;
		protected bool bShowLeftBottom;
		protected bool bShowRightTop;
		protected bool bShowRightBottom;
		/// <summary>
		/// Clip in effect before construction. It stays null when no clip was given, so Dispose
		/// then leaves the clip alone.
		/// </summary>
		private Region _OldClip;

		public CircleRegionDraw(Graphics gr, Rectangle rect, Color col, RoundedCornerStyles cornerStyle, Rectangle clip)
		{
			this.gr = gr;
			this.color = col;
			// An empty color leaves brush null, so the methods that fill with brush need a real
			// color.
			this.brush = col.IsEmpty ? null : new SolidBrush(col);
			this.centerLeft = rect.Left;
			this.centerRight = rect.Right;
			this.centerTop = rect.Top;
			this.centerBottom = rect.Bottom;
			bShowLeftTop = ((cornerStyle & RoundedCornerStyles.TopLeft) == RoundedCornerStyles.TopLeft);
			bShowLeftBottom = ((cornerStyle & RoundedCornerStyles.BottomLeft) == RoundedCornerStyles.BottomLeft);
			bShowRightTop = ((cornerStyle & RoundedCornerStyles.TopRight) == RoundedCornerStyles.TopRight);
			bShowRightBottom = ((cornerStyle & RoundedCornerStyles.BottomRight) == RoundedCornerStyles.BottomRight);

			if (!clip.IsEmpty) 
			{
				// Saved before it is replaced so Dispose can put the caller's clip back; dispose
				// before other drawing on this Graphics relies on the old clip.
				_OldClip = gr.Clip;
				using (Region newClip = new Region(clip))
					gr.Clip = newClip;
			}
		}
		/// <summary>
		/// Revert back the clip region
		/// </summary>
		public virtual void Dispose()
		{
			if (brush != null) 
			{
				brush.Dispose();
				brush = null;	
			}
			if (_OldClip != null) 
			{
				gr.Clip = _OldClip;	
				_OldClip.Dispose();
				_OldClip = null;
			}
		}
		/// <summary>
		/// Draw symetric horizontal line
		/// </summary>
		/// <param name="x1">Left x position</param>
		/// <param name="x2">Right x position</param>
		/// <param name="y">Vertical position</param>
		/// <param name="s">Line size</param>
		public virtual void Draw(int x1, int x2, int y, int s)
		{
			// draw horizontal lines for full pixels
			if (bShowLeftTop)
				gr.FillRectangle(brush, centerLeft - x1, centerTop - y, s, 1);
			// Each quadrant draws an s-pixel run. Left corners start x1 pixels left of centerLeft
			// and right corners start x2 pixels right of centerRight, both running rightward. Rows
			// sit y above the top edge or y below the bottom edge.
			if (bShowLeftBottom)
				gr.FillRectangle(brush, centerLeft - x1, centerBottom + y, s, 1);
			if (bShowRightTop)
				gr.FillRectangle(brush, centerRight + x2, centerTop - y, s, 1);
			if (bShowRightBottom)
				gr.FillRectangle(brush, centerRight + x2, centerBottom + y, s, 1);
		}
		/// <summary>
		/// Draw anti-aliased (smoothed) symetric circle outline (with background) of one pixel thick.
		/// </summary>
		/// <param name="x0">Vertical circle position</param>
		/// <param name="y0">Horizontal circle position</param>
		/// <param name="fi">Weight of the antialiased color</param>
		public virtual void DrawAliasedRegion(int x0, int y0, int fi)
		{
			// The weights sum to 255 but the shift divides by 256, so full weight lands one below:
			// fi 255 with color.R 255 gives 65025 >> 8 = 254.
			int f0i = 255 - fi;
			Color fore0 = Color.FromArgb(
				(OutBkgnd.R * f0i + color.R * fi) >> 8,
				(OutBkgnd.G * f0i + color.G * fi) >> 8,
				(OutBkgnd.B * f0i + color.B * fi) >> 8);
			// The weighting is reversed here, because fi pulls fore1 toward InBkgnd. With fi 0,
			// fore0 is almost OutBkgnd and fore1 almost the foreground.
			Color fore1 = Color.FromArgb(
				(InBkgnd.R * fi + color.R * f0i) >> 8,
				(InBkgnd.G * fi + color.G * f0i) >> 8,
				(InBkgnd.B * fi + color.B * f0i) >> 8);

			using (Brush fore0Brush = new SolidBrush(fore0))
			using (Brush fore1Brush = new SolidBrush(fore1))
			{
				// *** even steps - draw anti-aliased circle outlines
				int x1 = x0+1;
				// In each quadrant, row y0 gets the outer blend at offset x0+1 and the inner blend
				// at x0. The same pair is then drawn with x and y swapped to mirror it across the
				// quadrant's diagonal.
				if (bShowLeftTop) 
				{
					gr.FillRectangle(fore0Brush, centerLeft - y0, centerTop - x1, 1, 1);
					gr.FillRectangle(fore1Brush, centerLeft - y0, centerTop - x0, 1, 1);
					gr.FillRectangle(fore0Brush, centerLeft - x1, centerTop - y0, 1, 1);
					gr.FillRectangle(fore1Brush, centerLeft - x0, centerTop - y0, 1, 1);
				}
				if (bShowLeftBottom) 
				{
					gr.FillRectangle(fore0Brush, centerLeft - x1, centerBottom + y0, 1, 1);
					gr.FillRectangle(fore1Brush, centerLeft - x0, centerBottom + y0, 1, 1);
					gr.FillRectangle(fore0Brush, centerLeft - y0, centerBottom + x1, 1, 1);
					gr.FillRectangle(fore1Brush, centerLeft - y0, centerBottom + x0, 1, 1);
				}
				if (bShowRightTop) 
				{
					gr.FillRectangle(fore0Brush, centerRight + y0, centerTop - x1, 1, 1);
					gr.FillRectangle(fore1Brush, centerRight + y0, centerTop - x0, 1, 1);
					gr.FillRectangle(fore0Brush, centerRight + x1, centerTop - y0, 1, 1);
					gr.FillRectangle(fore1Brush, centerRight + x0, centerTop - y0, 1, 1);
				}
				if (bShowRightBottom) 
				{
					gr.FillRectangle(fore0Brush, centerRight + x1, centerBottom + y0, 1, 1);
					gr.FillRectangle(fore1Brush, centerRight + x0, centerBottom + y0, 1, 1);
					gr.FillRectangle(fore0Brush, centerRight + y0, centerBottom + x1, 1, 1);
					gr.FillRectangle(fore1Brush, centerRight + y0, centerBottom + x0, 1, 1);
				}
			}
		}
		/// <summary>
		/// Draw anti-aliased (smoothed) symetric aliased region (with background), that draw both inner and outer part of the circle of the given radius
		/// </summary>
		/// <param name="x0">radius of the outer circle - horizontal pixel index</param>
		/// <param name="y0">radius of the inner circle - vertical pixel index</param>
		/// <param name="f">transparency of the intensity color of the outer aliased circle</param>
		public virtual void FillAliasedRegion(int x0, int y0, int f)
		{
			int f0 = 255 - f;
			Color c0 = Color.FromArgb(
				(OutBkgnd.R * f0 + color.R * f) >> 8,
				(OutBkgnd.G * f0 + color.G * f) >> 8,
				(OutBkgnd.B * f0 + color.B * f) >> 8);
			
			using (Brush aliased = new SolidBrush(c0))
			{
				int x1 = x0 + 1;

				// draw anti-aliased circle outlines
				int w0 = x1 - y0;
				// w0 is the solid run from x0 inward to the diagonal at y0: x0 5 and y0 3 give 6 -
				// 3 = 3 pixels at offsets 5, 4 and 3. When y0 is larger than x0+1 it is clamped to
				// 0, so no negative size reaches FillRectangle.
				if (w0 < 0)
					w0 = 0;
				int pll = centerLeft-y0;
				int prl = centerRight + y0;
				int plt = centerTop - y0;
				int plb = centerBottom + y0;
				if (bShowLeftTop) 
				{
					// The outer blended pixel at x0+1 comes first, then the solid run; the second
					// pair is the diagonal mirror, drawn down a column.
					gr.FillRectangle(aliased, centerLeft - x1, plt, 1, 1);
					gr.FillRectangle(brush, centerLeft - x0, plt, w0, 1);

					gr.FillRectangle(aliased, pll, centerTop - x1, 1, 1);
					gr.FillRectangle(brush, pll, centerTop - x0, 1, w0);
				}
				if (bShowLeftBottom) 
				{
					gr.FillRectangle(aliased, centerLeft - x1, plb, 1, 1);
					gr.FillRectangle(brush, centerLeft - x0, plb, w0, 1);

					gr.FillRectangle(aliased, pll, centerBottom + x1, 1, 1);
					gr.FillRectangle(brush, pll, centerBottom + y0, 1, w0);
				}
				if (bShowRightTop) 
				{
					gr.FillRectangle(aliased, prl, centerTop - x1, 1, 1);
					gr.FillRectangle(brush, prl, centerTop - x0, 1, w0);

					gr.FillRectangle(aliased, centerRight + x1, plt, 1, 1);
					gr.FillRectangle(brush, centerRight + y0, plt, w0, 1);
				}
				if (bShowRightBottom) 
				{
					gr.FillRectangle(aliased, centerRight + x1, plb, 1, 1);
					gr.FillRectangle(brush, centerRight + y0, plb, w0, 1);

					gr.FillRectangle(aliased, prl, centerBottom + x1, 1, 1);
					gr.FillRectangle(brush, prl, centerBottom + y0, 1, w0);
				}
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
		public virtual void DrawAliasedRegion(int x0, int in_x0, int y0, int f, int in_f)
		{
			int f0 = 255 - f;
			Color c0 = Color.FromArgb(
				(OutBkgnd.R * f0 + color.R * f) >> 8,
				(OutBkgnd.G * f0 + color.G * f) >> 8,
				(OutBkgnd.B * f0 + color.B * f) >> 8);

			int if0 = 255 - in_f;
			// Inner edge blend, where in_f weights InBkgnd, the reverse of the outer blend.
			Color ic1 = Color.FromArgb(
				(InBkgnd.R * in_f + color.R * if0) >> 8,
				(InBkgnd.G * in_f + color.G * if0) >> 8,
				(InBkgnd.B * in_f + color.B * if0) >> 8);


			using (Brush alias = new SolidBrush(c0))
			using (Brush inalias = new SolidBrush(ic1))
			{
				// *** draw both circles with radiuses in_x0,y0 and x0,y0, fill the part between them by transparent background
				int x1 = x0 + 1;
				int in_x1 = in_x0 + 1;
				// The solid run covers offsets x0 down to in_x0 inclusive: x0 6 and in_x0 3 give 4
				// pixels at 6, 5, 4 and 3.
				int w0 = x0-in_x0+1;
				if (w0 < 0)
					w0 = 0;
				if (bShowLeftTop) 
				{
					int pt = centerTop - y0;
					gr.FillRectangle(alias, centerLeft - x1, pt, 1, 1);
					gr.FillRectangle(brush, centerLeft - x0, pt, w0, 1);
					// Drawn after the run so that the inner blend replaces the run's last pixel at
					// in_x0.
					gr.FillRectangle(inalias, centerLeft - in_x0, pt, 1, 1);

					int pl = centerLeft - y0;
					gr.FillRectangle(alias, pl, centerTop - x1, 1, 1);
					gr.FillRectangle(brush, pl, centerTop - x0, 1, w0);
					gr.FillRectangle(inalias, pl, centerTop - in_x0, 1, 1);
				}
				if (bShowLeftBottom) 
				{
					int pt = centerBottom + y0;
					gr.FillRectangle(alias, centerLeft - x1, pt, 1, 1);
					gr.FillRectangle(brush, centerLeft - x0, pt, w0, 1);
					gr.FillRectangle(inalias, centerLeft - in_x0, pt, 1, 1);

					int pl = centerLeft - y0;
					gr.FillRectangle(alias, pl, centerBottom + x1, 1, 1);
					// In this copy the run starts at in_x0+1 with w0-1 pixels, covering in_x1 to
					// x0, and the inner pixel at in_x0 is drawn separately.
					gr.FillRectangle(brush, pl, centerBottom + in_x1, 1, w0-1);
					gr.FillRectangle(inalias, pl, centerBottom + in_x0, 1, 1);
				}
				if (bShowRightTop) 
				{
					int pl = centerRight + y0;
					gr.FillRectangle(alias, pl, centerTop - x1, 1, 1);
					gr.FillRectangle(brush, pl, centerTop - x0, 1, w0);
					gr.FillRectangle(inalias, pl, centerTop - in_x0, 1, 1);

					int pt = centerTop - y0;
					gr.FillRectangle(alias, centerRight + x1, pt, 1, 1);
					gr.FillRectangle(brush, centerRight + in_x1, pt, w0-1, 1);
					gr.FillRectangle(inalias, centerRight + in_x0, pt, 1, 1);
				}
				if (bShowRightBottom) 
				{
					int pt = centerBottom + y0;
					gr.FillRectangle(alias, centerRight + x1, pt, 1, 1);
					gr.FillRectangle(brush, centerRight + in_x1, pt, w0-1, 1);
					gr.FillRectangle(inalias, centerRight + in_x0, pt, 1, 1);

					int pl = centerRight + y0;
					gr.FillRectangle(alias, pl, centerBottom + x1, 1, 1);
					gr.FillRectangle(brush, pl, centerBottom + in_x1, 1, w0-1);
					gr.FillRectangle(inalias, pl, centerBottom + in_x0, 1, 1);
				}
			}
		}

	}
}
