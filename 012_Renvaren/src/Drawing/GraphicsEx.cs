/*
 * Drawing entry points of the toolkit: screen DPI, aligned and wrapped text, gradients, blended
 * rectangles, and images, VirtualBitmaps among them, drawn onto a Graphics. Most members hand on
 * to DrawHelper and DrawTextHelper. A VirtualBitmap is drawn through a Bitmap over its own
 * pixels (Scan0), a 16 bpp one blitted from its DC; FromVirtualImage gives a Graphics that draws
 * into those pixels, and its DC gets the DIB selected, so that blits from it read the same pixels.
 * The Graphics is freed by its link, after the link is dropped, so that no later Graphics at the
 * same address is taken for it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.CompilerServices;
using Renvaren.Drawing.Imaging;

namespace Renvaren.Drawing
{
	public static class GraphicsEx
	{
		public delegate void DrawTextLine(Graphics gr, string line, Font font, Brush brush, int x, int y, int width, int height, int textIndex);

		private static Size m_currentDpi = Size.Empty;
		private static ConditionalWeakTable<Graphics, VirtualImageLink> m_virtualImages = new ConditionalWeakTable<Graphics, VirtualImageLink>();

		/// <summary>
		/// Gets the DPI of the screen.
		/// </summary>
		public static Size CurrentDpi
		{
			get
			{
				if (m_currentDpi.IsEmpty)
				{
					try
					{
						using (Graphics gr = Graphics.FromHwnd(IntPtr.Zero))
							m_currentDpi = new Size((int)gr.DpiX, (int)gr.DpiY);
					}
					catch (Exception)
					{
						m_currentDpi = new Size(96, 96);
					}
				}
				return m_currentDpi;
			}
		}

		public static bool DrawAlignedString(Graphics gr, string text, Font font, Brush brush, Rectangle layoutRectangle, Alignment alignment, DrawStringOptions options)
		{
			Rectangle ellipsisArea;
			return DrawTextHelper.DrawAlignedString(gr, text, null, CompareOptions.None, font, brush, null, null,
				layoutRectangle, alignment, options, null, out ellipsisArea, null);
		}

		/// <summary>
		/// Measures the text, each of its lines unwrapped.
		/// </summary>
		public static Size MeasureString(Graphics gr, string text, Font font, bool rightToLeft)
		{
			return MeasureString(gr, text, font, int.MaxValue, rightToLeft);
		}

		/// <summary>
		/// Measures the text wrapped into lines of at most maxWidth pixels.
		/// </summary>
		public static Size MeasureString(Graphics gr, string text, Font font, int maxWidth)
		{
			return MeasureString(gr, text, font, maxWidth, false);
		}

		private static Size MeasureString(Graphics gr, string text, Font font, int maxWidth, bool rightToLeft)
		{
			if (string.IsNullOrEmpty(text))
				return Size.Empty;
			DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, text, font, maxWidth, rightToLeft, null);
			return wrap == null ? Size.Empty : new Size(wrap.Width, wrap.Height);
		}

		public static void DrawGradient(Graphics gr, GradientColor gradientColor, Rectangle rect)
		{
			DrawHelper.DrawGradient(gr, gradientColor, rect);
		}

		/// <summary>
		/// Blends the rectangle with the colour, by the colour's alpha.
		/// </summary>
		public static void BlendRectangle(Graphics gr, Rectangle rect, Color color)
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				DrawHelper.BlendRectangle(gr, rect, color);
				return;
			}
			using (SolidBrush brush = new SolidBrush(color))
				gr.FillRectangle(brush, rect);
		}

		public static void DrawImageEx(Graphics gr, Image image, Rectangle destRect, Rectangle srcRect)
		{
			DrawHelper.DrawImage(gr, image, destRect, srcRect, (ImageAttributes)null);
		}

		public static void DrawImageEx(Graphics gr, Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, ImageAttributes imageAttr)
		{
			DrawHelper.DrawImage(gr, image, destRect, new Rectangle(srcX, srcY, srcWidth, srcHeight), imageAttr);
		}

		public static void DrawImageEx(Graphics gr, Image image, int x, int y, Rectangle srcRect)
		{
			DrawImageEx(gr, image, new Rectangle(x, y, srcRect.Width, srcRect.Height), srcRect);
		}

		public static void DrawImageEx(Graphics gr, Image image, int x, int y)
		{
			DrawImageEx(gr, image, new Rectangle(x, y, image.Width, image.Height), new Rectangle(0, 0, image.Width, image.Height));
		}

		public static void DrawImageEx(Graphics gr, VirtualBitmap image, Rectangle destRect, Rectangle srcRect)
		{
			if (image.PixelFormat == PixelFormat.Format32bppRgb || image.PixelFormat == PixelFormat.Format32bppArgb)
			{
				using (Bitmap bmp = new Bitmap(image.Width, image.Height, image.Stride, image.PixelFormat, image.Scan0))
					gr.DrawImage(bmp, destRect, srcRect, GraphicsUnit.Pixel);
				return;
			}
			// other formats (16 bpp) go through the DC of the bitmap, as GDI blits them
			IntPtr hdc = gr.GetHdc();
			try
			{
				VirtualBitmap.StretchBlt(hdc, destRect.X, destRect.Y, destRect.Width, destRect.Height, image.GetHdc(),
					srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, VirtualBitmap.SRCCOPY);
			}
			finally
			{
				gr.ReleaseHdc(hdc);
			}
		}

		public static void DrawImageEx(Graphics gr, VirtualBitmap image, int x, int y, Rectangle srcRect)
		{
			DrawImageEx(gr, image, new Rectangle(x, y, srcRect.Width, srcRect.Height), srcRect);
		}

		public static void DrawImageEx(Graphics gr, VirtualBitmap image, int x, int y)
		{
			DrawImageEx(gr, image, new Rectangle(x, y, image.Width, image.Height), new Rectangle(0, 0, image.Width, image.Height));
		}

		/// <summary>
		/// Creates a Graphics that draws into the pixels of the VirtualBitmap.
		/// </summary>
		public static Graphics FromVirtualImage(VirtualBitmap image)
		{
			Bitmap bmp = new Bitmap(image.Width, image.Height, image.Stride, image.PixelFormat, image.Scan0);
			Graphics gr = Graphics.FromImage(bmp);
			m_virtualImages.Add(gr, new VirtualImageLink(gr, bmp));
			GC.SuppressFinalize(gr);
			IntPtr hdc = gr.GetHdc();
			try
			{
				VirtualBitmap.SelectObject(hdc, image.HBitmap);
			}
			finally
			{
				gr.ReleaseHdc(hdc);
			}
			return gr;
		}

		/// <summary>
		/// Keeps the Bitmap of a Graphics made by FromVirtualImage, and when the Graphics is no longer
		/// used, drops its DC's link to the VirtualBitmap before freeing it.
		/// </summary>
		private sealed class VirtualImageLink
		{
			private Graphics m_graphics;
			private Bitmap m_bitmap;

			public VirtualImageLink(Graphics gr, Bitmap bmp)
			{
				m_graphics = gr;
				m_bitmap = bmp;
			}

			~VirtualImageLink()
			{
				IntPtr hdc;
				try
				{
					hdc = m_graphics.GetHdc();
				}
				catch (ArgumentException)
				{
					return;		// disposed already (VirtualBackBuffer deletes the VirtualBitmap, and the link with it, first)
				}
				m_graphics.ReleaseHdc(hdc);
				VirtualBitmap.DeleteDC(hdc);
				m_graphics.Dispose();
			}
		}
	}
}
