using System;
using System.Drawing;
using System.Drawing.Imaging;


namespace Renvaren.Drawing
{
	/// <summary>
	/// Various draw functions for circle, rounded rectangle
	/// </summary>
	public static class CircleDraw
	{
		#region Public functions
		/// <summary>Fill the circle defined by a center and radius</summary>
		/// <param name="gr">Graphics object</param>
		/// <param name="center">Point of the center</param>
		/// <param name="R">Radius</param>
		/// <param name="col">Fill color</param>
		/// <param name="clip">Clipping bounds rectangle</param>
		public static void FillCircle(Graphics gr, Point center, int R, Color col, Rectangle clip)
		{
			Rectangle rectCenter = new Rectangle(center.X, center.Y, 0, 0);
			DrawRounds(gr, rectCenter, new CircleDrawCalculator(R), null, 0, col, clip, RoundedCornerStyles.All);
		}

		/// <summary>Fill the circle defined by a containing rectangle and radius</summary>
		/// <param name="gr">Graphics object</param>
		/// <param name="rect">Containing rectangle</param>
		/// <param name="col">Fill color</param>
		/// <param name="clip">Clipping bounds rectangle</param>
		public static void FillCircle(Graphics gr, Rectangle rect, Color col, Rectangle clip)
		{
			int iMind = Math.Min(rect.Width, rect.Height);
			int R = (iMind - 1) / 2;
			int iMindOffset = ((iMind & 1) == 0) ? 1 : 0;

			rect = new Rectangle(rect.Left + R, rect.Top + R, iMindOffset, iMindOffset);
			DrawRounds(gr, rect, new CircleDrawCalculator(R), null, 0, col, clip, RoundedCornerStyles.All);
		}

		/// <summary>Draw the circle border defined by a center, outer radius and line thickness</summary>
		/// <param name="gr">Graphics object</param>
		/// <param name="center">Point of the center</param>
		/// <param name="R">Outer radius</param>
		/// <param name="lineThickness">Thickness of the circle line</param>
		/// <param name="col">Circle line color</param>
		/// <param name="clip">Clipping bounds rectangle</param>
		public static void DrawCircle(Graphics gr, Point center, int R, int lineThickness, Color col, Rectangle clip)
		{
			Rectangle rectCenter = new Rectangle(center.X, center.Y, 0, 0);
			if ((lineThickness > 1) && (lineThickness < R))
			{
				DrawRounds(gr, rectCenter, new CircleDrawCalculator(R), new CircleDrawCalculator(R - lineThickness), lineThickness, col, clip, RoundedCornerStyles.All);
			}
			else
			{
				DrawRounds(gr, rectCenter, new CircleDrawCalculator(R), null, lineThickness, col, clip, RoundedCornerStyles.All);
			}
		}

		/// <summary>Draw the circle border defined by a containing rectangle and line thickness</summary>
		/// <param name="gr">Graphics object</param>
		/// <param name="rect">Containing rectangle</param>
		/// <param name="lineThickness">Thickness of the circle line</param>
		/// <param name="col">Circle line color</param>
		/// <param name="clip">Clipping bounds rectangle</param>
		public static void DrawCircle(Graphics gr, Rectangle rect, int lineThickness, Color col, Rectangle clip)
		{
			int iMind = Math.Min(rect.Width, rect.Height);
			int R = (iMind - 1) / 2;
			int iMindOffset = ((iMind & 1) == 0) ? 1 : 0;

			rect = new Rectangle(rect.Left + R, rect.Top + R, iMindOffset, iMindOffset);
			if ((lineThickness > 1) && (lineThickness < R))
			{
				DrawRounds(gr, rect, new CircleDrawCalculator(R), new CircleDrawCalculator(R - lineThickness), lineThickness, col, clip, RoundedCornerStyles.All);
			}
			else
			{
				DrawRounds(gr, rect, new CircleDrawCalculator(R), null, lineThickness, col, clip, RoundedCornerStyles.All);
			}
		}

		/// <summary>Fill the aliased circle defined by a center and radius</summary>
		/// <param name="gr">Graphics object</param>
		/// <param name="center">Point of the center</param>
		/// <param name="R">Radius</param>
		/// <param name="pen">'Outer' color (alias + fill)</param>
		/// <param name="bkgnd">Background color (alias)</param>
		/// <param name="clip">Clipping bounds rectangle</param>
		public static void FillAliasedCircle(Graphics gr, Point center, int R, Color pen, Color bkgnd, Rectangle clip)
		{
			Rectangle rectCenter = new Rectangle(center.X, center.Y, 0, 0);
			DrawAliasedRound(gr, rectCenter, new CircleDrawCalculator(R), null, 0, clip, pen, bkgnd, bkgnd, RoundedCornerStyles.All);
		}

		/// <summary>Fill the aliased circle defined by a containing rectangle and radius</summary>
		/// <param name="gr">Graphics object</param>
		/// <param name="rect">Containing rectangle</param>
		/// <param name="pen">'Outer' color (alias + fill)</param>
		/// <param name="bkgnd">Background color (alias)</param>
		/// <param name="clip">Clipping bounds rectangle</param>
		public static void FillAliasedCircle(Graphics gr, Rectangle rect, Color pen, Color bkgnd, Rectangle clip)
		{
			int iMind = Math.Min(rect.Width, rect.Height);
			int R = (iMind - 1) / 2;
			int iMindOffset = ((iMind & 1) == 0) ? 1 : 0;

			rect = new Rectangle(rect.Left + R, rect.Top + R, iMindOffset, iMindOffset);
			DrawAliasedRound(gr, rect, new CircleDrawCalculator(R), null, 0, clip, pen, bkgnd, bkgnd, RoundedCornerStyles.All);
		}

		/// <summary>Draw the aliased circle border defined by a center, outer radius and line thickness</summary>
		/// <param name="gr">Graphics object</param>
		/// <param name="center">Point of the center</param>
		/// <param name="R">Outer radius</param>
		/// <param name="lineThickness">Thickness of the circle line</param>
		/// <param name="pen">Circle line color</param>
		/// <param name="bkgnd">Background color</param>
		/// <param name="clip">Clipping bounds rectangle</param>
		public static void DrawAliasedCircle(Graphics gr, Point center, int R, int lineThickness, Color pen, Color bkgnd, Rectangle clip)
		{
			CircleDrawCalculator hIn = null;
			Rectangle rectCenter = new Rectangle(center.X, center.Y, 0, 0);
			if ((lineThickness > 1) && (lineThickness < R))
			{
				hIn = new CircleDrawCalculator(R - lineThickness + 1);
			}

			DrawAliasedRound(gr, rectCenter, new CircleDrawCalculator(R), hIn, lineThickness, clip, pen, bkgnd, bkgnd, RoundedCornerStyles.All);
		}

		/// <summary>Draw the aliased circle border defined by a containing rectangle and line thickness</summary>
		/// <param name="gr">Graphics object</param>
		/// <param name="rect">Containing rectangle</param>
		/// <param name="lineThickness">Thickness of the circle line</param>
		/// <param name="pen">Circle line color</param>
		/// <param name="bkgnd">Background color</param>
		/// <param name="clip">Clipping bounds rectangle</param>
		public static void DrawAliasedCircle(Graphics gr, Rectangle rect, int lineThickness, Color pen, Color bkgnd, Rectangle clip)
		{
			int iMind = Math.Min(rect.Width, rect.Height);
			int R = (iMind - 1) / 2;
			int iMindOffset = ((iMind & 1) == 0) ? 1 : 0;

			rect = new Rectangle(rect.Left + R, rect.Top + R, iMindOffset, iMindOffset);
			if ((lineThickness > 1) && (lineThickness < R))
			{
				DrawAliasedRound(gr, rect, new CircleDrawCalculator(R), new CircleDrawCalculator(R - lineThickness + 1), lineThickness, clip, pen, bkgnd, bkgnd, RoundedCornerStyles.All);
			}
			else
			{
				DrawAliasedRound(gr, rect, new CircleDrawCalculator(R), null, lineThickness, clip, pen, bkgnd, bkgnd, RoundedCornerStyles.All);
			}
		}

		/// <summary>Draw border</summary>
		/// <param name="gr">Graphics object</param>
		/// <param name="r">Rectangle defining fill area</param>
		/// <param name="borderThickness">Border thickness</param>
		/// <param name="roundRadius">Round radius</param>
		/// <param name="borderColor">Border color</param>
		/// <param name="outBkgnd">Outer background color</param>
		/// <param name="inBkgnd">Inner background color</param>
		/// <param name="cornerStyle">Corner style</param>
		/// <param name="clip">Clipping bounds rectangle</param>
		public static void DrawBorder(Graphics gr, Rectangle r, int borderThickness, int roundRadius, Color borderColor, Color outBkgnd, Color inBkgnd, RoundedCornerStyles cornerStyle, Rectangle clip)
		{
			if (borderThickness > 0)
			{
				Rectangle rectOriginal = r;

				//Adjust clipping rectangle...
				if (clip.IsEmpty)
					clip = rectOriginal;
				else
					clip.Intersect(rectOriginal);

				int LH = borderThickness;
				int fillTop = 0;
				int fillBottom = 0;
				int fillLeft = 0;
				int fillRight = 0;
				using (Brush brush = new SolidBrush(borderColor))
				{
					int topLeft = 0;
					int bottomLeft = 0;
					int topRight = 0;
					int bottomRight = 0;

					r.Inflate(-LH, -LH);
					if ((!cornerStyle.Equals(RoundedCornerStyles.None)) && (roundRadius > 0))
					{
						int rr = roundRadius;
						if ((cornerStyle & RoundedCornerStyles.TopLeft) == RoundedCornerStyles.TopLeft)
						{
							if ((clip.Left < (rectOriginal.Left + rr)) && (clip.Top < (rectOriginal.Top + rr)))
								topLeft = rr;
							else
								cornerStyle &= ~RoundedCornerStyles.TopLeft;
						}
						if ((cornerStyle & RoundedCornerStyles.BottomLeft) == RoundedCornerStyles.BottomLeft)
						{
							if ((clip.Left < (rectOriginal.Left + rr)) && (clip.Bottom > (rectOriginal.Bottom - rr)))
								bottomLeft = rr;
							else
								cornerStyle &= ~RoundedCornerStyles.BottomLeft;
						}
						if ((cornerStyle & RoundedCornerStyles.TopRight) == RoundedCornerStyles.TopRight)
						{
							if ((clip.Right > (rectOriginal.Right - rr)) && (clip.Top < (rectOriginal.Top + rr)))
								topRight = rr;
							else
								cornerStyle &= ~RoundedCornerStyles.TopRight;
						}
						if ((cornerStyle & RoundedCornerStyles.BottomRight) == RoundedCornerStyles.BottomRight)
						{
							if ((clip.Right > (rectOriginal.Right - rr)) && (clip.Bottom > (rectOriginal.Bottom - rr)))
								bottomRight = rr;
							else
								cornerStyle &= ~RoundedCornerStyles.BottomRight;
						}
					}

					//Left
					if ((fillLeft = r.Left - clip.Left) > 0)
					{
						int fillLeftTop = rectOriginal.Top + topLeft;
						int fillLeftBottom = rectOriginal.Bottom - bottomLeft;
						if (clip.Top > fillLeftTop) fillLeftTop = clip.Top;
						if (clip.Bottom < fillLeftBottom) fillLeftBottom = clip.Bottom;

						gr.FillRectangle(brush, clip.Left, fillLeftTop, fillLeft, fillLeftBottom - fillLeftTop);
					}
					//Right
					if ((fillRight = clip.Right - r.Right) > 0)
					{
						int fillRightTop = rectOriginal.Top + topRight;
						int fillRightBottom = rectOriginal.Bottom - bottomRight;
						if (clip.Top > fillRightTop) fillRightTop = clip.Top;
						if (clip.Bottom < fillRightBottom) fillRightBottom = clip.Bottom;

						gr.FillRectangle(brush, r.Right, fillRightTop, fillRight, fillRightBottom - fillRightTop);
					}
					//Top
					if ((fillTop = r.Top - clip.Top) > 0)
					{
						int fillTopLeft = rectOriginal.Left + topLeft;
						int fillTopRight = rectOriginal.Right - topRight;
						if (clip.Left > fillTopLeft) fillTopLeft = clip.Left;
						if (clip.Right < fillTopRight) fillTopRight = clip.Right;

						gr.FillRectangle(brush, fillTopLeft, clip.Top, fillTopRight - fillTopLeft, fillTop);
					}
					//Bottom
					if ((fillBottom = clip.Bottom - r.Bottom) > 0)
					{
						int fillBottomLeft = rectOriginal.Left + bottomLeft;
						int fillBottomRight = rectOriginal.Right - bottomRight;
						if (clip.Left > fillBottomLeft) fillBottomLeft = clip.Left;
						if (clip.Right < fillBottomRight) fillBottomRight = clip.Right;

						gr.FillRectangle(brush, fillBottomLeft, r.Bottom, fillBottomRight - fillBottomLeft, fillBottom);
					}
				}

				if (!cornerStyle.Equals(RoundedCornerStyles.None))
				{
					if (fillTop > 0 || fillBottom > 0 || fillLeft > 0 || fillRight > 0)
					{ //there is anyhing to draw...
						int outerRadius = roundRadius - borderThickness;
						CircleDrawCalculator hIn = null;
						if ((borderThickness > 1) && (borderThickness < roundRadius))
						{
							hIn = CircleDrawCalculator.GetHelper(roundRadius - borderThickness + 1);
						}

						rectOriginal = new Rectangle(r.Left + outerRadius, r.Top + outerRadius, (r.Width - 2 * outerRadius - 1), (r.Height - 2 * outerRadius - 1));
						if (outBkgnd.IsEmpty)
						{ //fill only
							DrawRounds(gr, rectOriginal, CircleDrawCalculator.GetHelper(roundRadius), hIn, borderThickness, borderColor, clip, cornerStyle);
						}
						else
						{ //fill and 'anti-alias'
							DrawAliasedRound(gr, rectOriginal, CircleDrawCalculator.GetHelper(roundRadius), hIn, borderThickness, clip, borderColor, outBkgnd, inBkgnd.IsEmpty ? outBkgnd : inBkgnd, cornerStyle);
						}
					}
				}
			}
		}
		#endregion

		#region Utilities
		/// <summary>Calculate 'clip' regions</summary>
		/// <param name="R">Radius</param>
		/// <returns>Region array (0-3 top left, top right, bottom left, bottom right)</returns>
		public static Region[] CalculateClipRegions(int R)
		{
			Region[] ret = new Region[4];

			for (int i = 0; i < 4; i++)
				ret[i] = new Region(new Rectangle(0, 0, R, R));

			CircleDrawCalculator hCalc = CircleDrawCalculator.GetHelper(R);
			for (int i = 0; i <= R; i++)
			{
				int xi = (int)hCalc.P[i].x;
				int yi = (int)R - i + 1;
				int x = xi;
				int size = 1;

				//bottom right
				ret[2].Exclude(new Rectangle((R - x), (yi - size), x, size));
				//bottom left
				ret[3].Exclude(new Rectangle(0, (yi - size), x, size));
				//top right
				ret[1].Exclude(new Rectangle((R - x), (i - size), x, size));
				//top left
				ret[0].Exclude(new Rectangle(0, (i - size), x, size));
			}
			return ret;
		}

		/// <summary>Create 32-bit premultiplied color corner template</summary>
		/// <param name="radius">Corner radius</param>
		/// <param name="fill">Fill color</param>
		/// <returns>The 32-bit premultiplied color (8.8.8.8-ARGB) corner template bitmap</returns>
		public static Bitmap CreateCornerTemplateBmp(int radius, Color fill)
		{
			return CreateCornerTemplateBmp(radius, fill, Color.Empty, 0);
		}

		static uint GetPremultipliedARGB(uint a, uint r, uint g, uint b)
		{
			return
				a << 24 | 
				((r * a / 0xFF) << 16) & 0x00ff0000 | 
				((g * a / 0xFF) << 8) & 0x0000ff00 | 
				((b * a / 0xFF)) & 0x000000ff;
		}

		/// <summary>Create 32-bit premultiplied color corner template</summary>
		/// <param name="radius">Corner radius</param>
		/// <param name="fill">Fill color</param>
		/// <param name="border">Border color</param>
		/// <param name="lineThickness">Border thickness</param>
		/// <returns>The 32-bit premultiplied color (8.8.8.8-ARGB) corner template bitmap</returns>
		public static unsafe Bitmap CreateCornerTemplateBmp(int radius, Color fill, Color border, int lineThickness)
		{
			CircleDrawCalculator hIn = null;
			var hOut = new CircleDrawCalculator(radius);
			var innerRadius = radius - lineThickness + 1;

			if (innerRadius <= radius) {
				hIn = new CircleDrawCalculator(innerRadius);
			}
			else
			{
				hIn = hOut;
				border = Color.Empty;
			}

			var px = hOut.P;
			var px_in = hIn.P;

			uint borderAlpha = (uint)(border.A != 0 ? border.A : 0xff);
			uint borderCol = GetPremultipliedARGB(borderAlpha, border.R, border.G, border.B);
			uint fillAlpha = (uint)(fill.IsEmpty ? 0 : (fill.A != 0 ? fill.A : 0xff));
			uint fillCol = GetPremultipliedARGB(fillAlpha, fill.R, fill.G, fill.B);

			int sizeAA = radius + 1;
			
			var bitmap = new Bitmap(sizeAA, sizeAA, PixelFormat.Format32bppPArgb);
			var bmpdata = bitmap.LockBits(new Rectangle(0, 0, sizeAA, sizeAA), ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb);
			int stride = bmpdata.Stride / 4;

			try
			{
				uint* pix = (uint*)bmpdata.Scan0.ToPointer();
				for (int i = 0; i < sizeAA * stride; i++)
					pix[i] = 0;

				int i_r2 = 0;

				if (border.IsEmpty)
				{
					border = fill; borderCol = fillCol; borderAlpha = fillAlpha;
				}
				else
				{
					for (; i_r2 <= hIn.R_Sqrt2; i_r2++)
					{
						var xa = px[i_r2].xa;
						var xa_in = px_in[i_r2].xa;
						var alpha = px[i_r2].alpha;
						var aa_in = px_in[i_r2].alpha;

						var wbmp = pix;

						var borderAA = GetPremultipliedARGB((uint)(borderAlpha * alpha) / 255u, border.R, border.G, border.B);
						uint a_in = (uint)aa_in;
						uint ai_in = 0xff - a_in;

						var borderAAIn = GetPremultipliedARGB(
							(fillAlpha * a_in + borderAlpha * ai_in) / 255u,
							(fill.R * a_in + border.R * ai_in) / 255u,
							(fill.G * a_in + border.G * ai_in) / 255u,
							(fill.B * a_in + border.B * ai_in) / 255u);

						int i = xa + 1;
						int ia_in = xa_in + 1;

						int i_width = radius - i;
						int ii_t = i_width + (radius - i_r2) * stride;
						int ii_b = radius - i_r2 + i_width * stride;

						wbmp[ii_t] = borderAA;
						wbmp[ii_b] = borderAA;
						for (; i_width < (radius - ia_in); i_width++)
						{
							wbmp[++ii_t] = borderCol;
							wbmp[ii_b += stride] = borderCol;
						}

						i_width++;
						wbmp[++ii_t] = borderAAIn;
						wbmp[ii_b += stride] = borderAAIn;

						for (; i_width < (radius - i_r2); i_width++)
						{
							wbmp[++ii_t] = fillCol;
							wbmp[ii_b += stride] = fillCol;
						}
					}
				}

				for (; i_r2 <= hOut.R_Sqrt2; i_r2++)
				{
					var wbmp = pix;

					var fillAA = GetPremultipliedARGB((uint)(borderAlpha * px[i_r2].alpha) / 255u, border.R, border.G, border.B);
					
					var ii = px[i_r2].xa + 1;
					var i_w1 = radius - ii;
					int i_t = i_w1 + (radius - i_r2) * stride;
					int i_b = radius - i_r2 + i_w1 * stride;

					wbmp[i_t] = wbmp[i_b] = fillAA;

					for (; i_w1 < (radius - i_r2); i_w1++)
					{
						wbmp[++i_t] = borderCol;
						wbmp[i_b += stride] = borderCol;
					}
				}

				bitmap.UnlockBits(bmpdata);

                var ret = bitmap;

                return ret;
			}
			catch
			{
				bitmap.UnlockBits(bmpdata);
				bitmap.Dispose();
			}
			return null;
		}

		static CircleRegionDraw CreateCircleRegionDraw(Graphics gr, Rectangle rect, int R, Color col, Rectangle clip, RoundedCornerStyles cornerStyle)
		{
			int todo = R + 1;
			Rectangle extRect = new Rectangle(rect.Left - todo, rect.Top - todo, rect.Width + 2 * todo, rect.Height + 2 * todo);
			if (VirtualBackBufferManager.BackBuffers.ContainsKey("BackBuffer"))
			{
				VirtualBackBuffer backBuffer = VirtualBackBufferManager.GetBackBuffer("BackBuffer");
				if (backBuffer != null)
				{
					VirtualBitmap img = backBuffer.GetImage(gr);
					if (img != null && img.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppRgb565)
					{
						Rectangle imgCanvas = new Rectangle(0, 0, img.Width, img.Height);
						if (imgCanvas.Contains(extRect))
						{
							if (!clip.IsEmpty) imgCanvas.Intersect(clip);

							Rectangle toFill = Rectangle.Intersect(extRect, imgCanvas);
							if (toFill != extRect)
							{ //check which corners need to be user!
								if ((cornerStyle & RoundedCornerStyles.TopLeft) != 0)
								{
									if (toFill.Left > rect.Left || toFill.Top > rect.Top)
										cornerStyle &= ~RoundedCornerStyles.TopLeft;
								}
								if ((cornerStyle & RoundedCornerStyles.TopRight) != 0)
								{
									if (toFill.Right <= rect.Right || toFill.Top > rect.Top)
										cornerStyle &= ~RoundedCornerStyles.TopRight;
								}
								if ((cornerStyle & RoundedCornerStyles.BottomLeft) != 0)
								{
									if (toFill.Left > rect.Left || toFill.Bottom <= rect.Bottom)
										cornerStyle &= ~RoundedCornerStyles.BottomLeft;
								}
								if ((cornerStyle & RoundedCornerStyles.BottomRight) != 0)
								{
									if (toFill.Right <= rect.Right || toFill.Bottom <= rect.Bottom)
										cornerStyle &= ~RoundedCornerStyles.BottomRight;
								}
							}

							return new BBCircleRegionDraw(img, rect, col, cornerStyle);
						}
					}
				}
			}

			if (!clip.IsEmpty && clip.Contains(extRect)) clip = Rectangle.Empty;

			return new CircleRegionDraw(gr, rect, col, cornerStyle, clip);
		}

		/// <summary>Fill rounded rect</summary>
		/// <param name="gr">Graphics object</param>
		/// <param name="r">Rectangle defining fill area</param>
		/// <param name="h1">Circle draw calculator outer</param>
		/// <param name="h2">Circle draw calculator inner</param>
		/// <param name="lineThickness">Line thickness</param>
		/// <param name="col">Fill color</param>
		/// <param name="clip">Clipping bounds rectangle</param>
		/// <param name="cornerStyle">Corner style</param>
		static void DrawRounds(Graphics gr, Rectangle r, CircleDrawCalculator h1, CircleDrawCalculator h2, int lineThickness, Color col, Rectangle clip, RoundedCornerStyles cornerStyle)
		{
			int R = h1.R;
			if (h1.R > 1)
			{
				using (CircleRegionDraw draw = CreateCircleRegionDraw(gr, r, R, col, clip, cornerStyle))
				{
					if (lineThickness == 1)
					{ //fill...
						c_line[] px = h1.P;
						for (int i = 0; i <= h1.R; i++)
						{
							int size = (int)px[i].size;
							int x = (int)px[i].x;

							draw.Draw(x, x - size + 1, i, size);
						}
					}
					else
					{ //outer and inner...
						c_line[] px = h1.P;
						var topi = h1.R;
						int i = 0;

						if (h2 != null)
						{
							c_line[] px_in = h2.P;
							for (int topIn = h2.R; i <= topIn; i++)
							{
								int xOut = (int)px[i].x;
								int xIn = (int)px_in[i].x;
								draw.Draw(xOut, xIn + 1, i, xOut - xIn);
							}
						}

						for (; i <= topi; i++)
						{
							int x = (int)px[i].x;
							draw.Draw(x, 0, i, x + 1);
						}
					}
				}
			}
		}

		/// <summary>Fill aliased rounded rect</summary>
		/// <param name="gr">Graphics object</param>
		/// <param name="r">Rectangle defining fill area</param>
		/// <param name="h1">Circle draw calculator outer</param>
		/// <param name="h2">Circle draw calculator inner</param>
		/// <param name="lineThickness">Line thickness</param>
		/// <param name="clip">Clipping bounds rectangle</param>
		/// <param name="pen">'Outer' color (alias + fill)</param>
		/// <param name="outBkgnd">Outer background color (alias)</param>
		/// <param name="inBkgnd">Inner background color (alias)</param>
		/// <param name="cornerStyle">Corner style</param>
		static void DrawAliasedRound(Graphics gr, Rectangle r, CircleDrawCalculator h1, CircleDrawCalculator h2, int lineThickness, Rectangle clip, Color pen, Color outBkgnd, Color inBkgnd, RoundedCornerStyles cornerStyle)
		{
			int R = h1.R;
			int i_r2 = 0;
			using (CircleRegionDraw draw = CreateCircleRegionDraw(gr, r, R, pen, clip, cornerStyle))
			{
				c_line[] px = h1.P;
				draw.OutBkgnd = outBkgnd;
				draw.InBkgnd = inBkgnd;

				if (lineThickness == 1)
				{ //fill...
					for (; i_r2 <= h1.R_Sqrt2; i_r2++)
					{
						draw.DrawAliasedRegion(px[i_r2].xa, i_r2, px[i_r2].alpha);
					}
				}
				else
				{ //outer and inner...
					if (h2 != null)
					{
						c_line[] px_in = h2.P;
						i_r2 = 0;
						for (; i_r2 <= h2.R_Sqrt2; i_r2++)
						{
							draw.DrawAliasedRegion(px[i_r2].xa, px_in[i_r2].xa, i_r2, px[i_r2].alpha, px_in[i_r2].alpha);
						}
					}
					for (; i_r2 <= h1.R_Sqrt2; i_r2++)
					{
						draw.FillAliasedRegion(px[i_r2].xa, i_r2, px[i_r2].alpha);
					}
				}
			}
		}
		#endregion
	}
}
