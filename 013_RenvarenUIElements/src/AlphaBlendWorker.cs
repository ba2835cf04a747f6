/*
 * Fills a rectangle with a semi-transparent color, or copies a bitmap region onto a Graphics with
 * a constant opacity. The color overload tries three routes in turn: an in-memory blend on the
 * shared "BackBuffer" virtual back buffer when its image is 16bpp RGB565, then the native
 * AlphaBlend through platform invoke, then GraphicsEx.BlendRectangle. Both overloads share one
 * cached flag that records whether the native call can be used. After a MissingMethodException
 * that flag is cleared, so the native route is skipped for the rest of the process.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	#region AlphaBlendWorker
		/// <summary>
		/// Platform invoke wrapper for AlphaBlend function that renders transparent images. It is supported on WindowsCE 5.0 and higher.
		/// </summary>
		internal class AlphaBlendWorker
		{
			#region Consts
			private enum AlphaFormat: byte
			{
				AC_SRC_ALPHA_NO_ALPHA = 0x00, /* The source bitmap is 24 bits per pixel */
				AC_SRC_ALPHA = 0x01, /* The source bitmap is 32 bits per pixel */
				AC_SRC_ALPHA_NONPREMULT = 0x02,
			}

			private enum BlendOperation: byte
			{
				AC_SRC_OVER    =  0x00,
			}
			#endregion

			#region Fields
			/// <summary>
			/// Null until the first blend, then set from the OS check (Windows CE major version 5
			/// or higher), and set to false once AlphaBlend turns out to be missing; shared by both
			/// overloads.
			/// </summary>
			private static bool? _AlphaBlendSupported = null;
			#endregion

			#region Plaform Invoke
			/// <summary>
			/// Sequential layout so the four bytes reach the native AlphaBlend in declared order.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
			private struct BlendFunction 
			{
				public byte BlendOp;
				public byte BlendFlags;
				public byte SourceConstantAlpha;
				public byte AlphaFormat;
			}

			[DllImport("coredll.dll")]
			private static extern int AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int cxDest, int cyDest,
				IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, BlendFunction blendFunction);
			#endregion

			#region Methods
			/// <summary>
			/// Blend transparent rectangle.
			/// </summary>
			/// <param name="g">Graphics object</param>
			/// <param name="rect">Rectangle</param>
			/// <param name="c">Color with Alpha</param>
			public static void BlendRect(Graphics g, Rectangle rect, Color c)
			{
				// The back-buffer route only applies to a 16bpp RGB565 image; otherwise control
				// falls through to the native or managed route.
				if (VirtualBackBufferManager.BackBuffers.ContainsKey("BackBuffer"))
				{
					VirtualBackBuffer backBuffer = VirtualBackBufferManager.GetBackBuffer("BackBuffer");
					if (backBuffer != null)
					{
						VirtualBitmap vbmp = backBuffer.GetImage(g);
						if (vbmp != null && vbmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppRgb565)
						{
							vbmp.BlendRect(rect,c);
							return;
						}
					}
				}

				// Evaluated lazily on the first call from either overload.
				if (!_AlphaBlendSupported.HasValue)
					_AlphaBlendSupported = Environment.OSVersion.Platform == PlatformID.WinCE && Environment.OSVersion.Version.Major >= 5;

				if (_AlphaBlendSupported.Value)
				{
					try
					{
						// A 1x1 bitmap holding the color serves as the source; AlphaBlend
						// stretches that single pixel over the whole destination rectangle.
						using (System.Drawing.Bitmap bmpAlpha = new System.Drawing.Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppRgb))
						{
							bmpAlpha.SetPixel(0, 0, c);
							using (Graphics grAlpha = Graphics.FromImage(bmpAlpha))
							{
								IntPtr hdc = g.GetHdc();
								IntPtr hdcAlpha = grAlpha.GetHdc();

								BlendFunction blend = new BlendFunction();
								blend.BlendOp = (byte)BlendOperation.AC_SRC_OVER;
								blend.BlendFlags = 0x00;
								blend.SourceConstantAlpha = c.A;
								// The per-pixel alpha of the source is ignored here; the opacity
								// comes only from SourceConstantAlpha, which is the color's A
								// value.
								blend.AlphaFormat = (byte)AlphaFormat.AC_SRC_ALPHA_NO_ALPHA;

								try
								{
									AlphaBlend(hdc, rect.Left, rect.Top, rect.Width, rect.Height, hdcAlpha, 0, 0, 1, 1, blend);
								}
								finally
								{
									grAlpha.ReleaseHdc(hdcAlpha);
									g.ReleaseHdc(hdc);
								}
							}
						}
						return;
					}
					catch (MissingMethodException) //not supported
					{
						// Marked unsupported so later calls skip the native route; this call then
						// falls through to the managed blend below.
						_AlphaBlendSupported = false;
					}
				}

				// Reached when the native route is unsupported or has just failed.
				GraphicsEx.BlendRectangle(g, rect, c);
			}


			/// <summary>
			/// Blend transparent rectangle with image.
			/// </summary>
			/// <param name="g">Destination Graphics object</param>
			/// <param name="dstX">Destination X</param>
			/// <param name="dstY">Destination Y</param>
			/// <param name="w">Width</param>
			/// <param name="h">Height</param>
			/// <param name="bmp">Source Image</param>
			/// <param name="srcX">Source X</param>
			/// <param name="srcY">Source Y</param>
			/// <param name="srcAlpha">Source Image transparency</param>
			public static void BlendRect(Graphics g, int dstX, int dstY, int w, int h, Bitmap bmp, int srcX, int srcY, byte srcAlpha)
			{
				// Unlike the color overload, this one has no back-buffer or managed route; when
				// AlphaBlend is unavailable, the call returns without drawing.
				if (!_AlphaBlendSupported.HasValue)
					_AlphaBlendSupported = Environment.OSVersion.Platform == PlatformID.WinCE && Environment.OSVersion.Version.Major >= 5;

				if (_AlphaBlendSupported.Value)
				{
					try
					{
						using (Graphics grAlpha = Graphics.FromImage(bmp))
						{
							IntPtr hdc = g.GetHdc();
							IntPtr hdcAlpha = grAlpha.GetHdc();

							BlendFunction blend = new BlendFunction();
							blend.BlendOp = (byte)BlendOperation.AC_SRC_OVER;
							blend.BlendFlags = 0x00;
							blend.SourceConstantAlpha = srcAlpha;
							// AC_SRC_ALPHA makes the source bitmap's per-pixel alpha combine with
							// the constant srcAlpha.
							blend.AlphaFormat = (byte)AlphaFormat.AC_SRC_ALPHA;

							try
							{
								// Source and destination use the same width and height, so the
								// image is copied without stretching.
								AlphaBlend(hdc, dstX, dstY, w, h, hdcAlpha, srcX, srcY, w, h, blend);
							}
							finally
							{
								grAlpha.ReleaseHdc(hdcAlpha);
								g.ReleaseHdc(hdc);
							}
						}
						return;
					}
					catch (MissingMethodException) //not supported
					{
						_AlphaBlendSupported = false;
					}
				}
			}
			#endregion
		}
	#endregion
}
