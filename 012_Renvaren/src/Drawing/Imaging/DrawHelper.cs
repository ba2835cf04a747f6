/*
 * Provides drawing helpers for System.Drawing on both Windows CE and the desktop, checking
 * Environment.OSVersion.Platform at run time to choose native or managed code paths. Alpha and
 * opacity blending copy the screen area under the target rectangle into one shared RGB565 scratch
 * bitmap, blend source pixels into it with fixed-point 5-bit arithmetic, and draw the result back.
 * Bitmaps loaded from 32-bit ARGB data on CE are recorded in a weak table, and DrawImage blends
 * only bitmaps found there. Gradients use the native GradientFill on CE and fall back to
 * line-by-line managed fills. The remaining helpers build polygons for arcs and pies, carve
 * rounded corners out of a Region, and wrap BitBlt, GetDC and ReleaseDC.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Renvaren.Drawing.Imaging
{
	/// <summary>
	/// Contains helper methods
	/// </summary>
	internal static class DrawHelper
	{
		/// <summary>
		/// Vertex passed to the native GradientFill. The sequential layout keeps the fields in
		/// declaration order so the array marshals as the native structure, and each color channel
		/// is a 16-bit value.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct TRIVERTEX
		{
			public TRIVERTEX(int x, int y, Color color)
				: this(x, y, color.R, color.G, color.B, color.A)
			{
			}

			/// <summary>
			/// Each 8-bit channel is moved into the high byte of its 16-bit field, so 0xFF becomes
			/// 0xFF00 and 0x80 becomes 0x8000.
			/// </summary>
			public TRIVERTEX(int x, int y, ushort red, ushort green, ushort blue, ushort alpha)
			{
				this.x = x;
				this.y = y;
				Red = (ushort)(red << 8);
				Green = (ushort)(green << 8);
				Blue = (ushort)(blue << 8);
				Alpha = (ushort)(alpha << 8);
			}

			public int x;
			public int y;
			public ushort Red;
			public ushort Green;
			public ushort Blue;
			public ushort Alpha;
		}

		/// <summary>
		/// Names two entries of the vertex array by index, the upper-left and lower-right corners
		/// of one gradient rectangle.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct GRADIENT_RECT
		{
			public GRADIENT_RECT(uint ul, uint lr)
			{
				UpperLeft = ul;
				LowerRight = lr;
			}
			public uint UpperLeft;
			public uint LowerRight;
		}

		/// <summary>
		/// Bound only to coredll.dll. DrawGradient reaches this call only after it has confirmed
		/// the platform is Windows CE.
		/// </summary>
		[DllImport("coredll.dll", SetLastError = true)]
		private static extern bool GradientFill(IntPtr hdc, TRIVERTEX[] pVertex, uint dwNumVertex, GRADIENT_RECT[] pMesh, uint dwNumMesh, uint dwMode);

		/// <summary>
		/// Returns one static scratch bitmap shared by every caller, so the result must not be
		/// disposed or kept across calls. It can be larger than requested because it is only
		/// replaced when a request exceeds its width or height.
		/// </summary>
		public static Bitmap GetTempBitmap(int width, int height)
		{
			if (m_tempBitmap != null)
			{
				// The cache only grows. A request for 50x50 after 100x20 replaces it with a new
				// 50x50 bitmap, and the next 100x20 request replaces it again.
				if (width > m_tempBitmap.Width || height > m_tempBitmap.Height)
				{
					m_tempBitmap.Dispose();
					m_tempBitmap = null;
				}
			}

			if (m_tempBitmap == null)
				m_tempBitmap = new Bitmap(width, height, PixelFormat.Format16bppRgb565);

			return m_tempBitmap;
		}

		/// <summary>
		/// Holds the scratch bitmap between calls. GetCopyImage, and through it the DrawImage
		/// overloads and BlendRectangle, all write into this one bitmap.
		/// </summary>
		private static Bitmap m_tempBitmap = null;

		/// <summary>
		/// Draws an image.
		/// </summary>
		/// <param name="gr">The Graphics object used to draw the image.</param>
		/// <param name="image">The image to be drawn.</param>
		/// <param name="destRect">The image is scaled if destination rectangle is not the same size as source rectangle.</param>
		/// <param name="srcRect">Rectangle determines which part of original is used in the destination rectangle.</param>
		/// <param name="imageAttr">Can be used to specify a transparent part of image.</param>
		public static unsafe void DrawImage(Graphics gr, Image image, Rectangle destRect, Rectangle srcRect, ImageAttributes imageAttr)
		{
			Bitmap srcImage = image as Bitmap;
			// Per-pixel blending runs only on Windows CE, and only for a Bitmap registered through
			// LoadBitmap or AddAlphaBitmap. Every other case is handed to Graphics.DrawImage, with
			// or without the attributes.
			if (Environment.OSVersion.Platform != PlatformID.WinCE || srcImage == null || !IsAlphaBitmap(srcImage))
			{
				if (imageAttr == null)
					gr.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
				else
					gr.DrawImage(image, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, imageAttr);
				return;
			}

			// The blend loop reads source rows directly through pointers, so a rectangle outside
			// the bitmap is rejected before any pixel is touched.
			if (srcRect.X < 0 || srcRect.Y < 0 || srcRect.Right > srcImage.Width || srcRect.Bottom > srcImage.Height)
			{
				throw new ArgumentException("Source rectangle must be within image dimensions");
			}

			bool fColorKeyEnabled = false;

			uint colorKey = (uint)Color.Empty.ToArgb();

			if (imageAttr != null) // Get the color key from ImageAttributes_CF
			{
				// Reads the color-key flag and key from non-public fields of ImageAttributes by
				// name. If a field is not found, color keying stays off and every pixel is
				// blended.
				System.Reflection.FieldInfo field = typeof(ImageAttributes).GetField("m_fKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
				if (field != null)
				{
					fColorKeyEnabled = (bool)field.GetValue(imageAttr);
				}

				if (fColorKeyEnabled)
				{
					field = typeof(ImageAttributes).GetField("m_colorKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
					if (field != null)
					{
						colorKey = (uint)((System.Drawing.Color)field.GetValue(imageAttr)).ToArgb();
					}
				}
			}
			// Copies the pixels currently under destRect from the target Graphics into the scratch
			// bitmap, which then serves as the background that the source is blended over.
			Bitmap destImage = GetCopyImage(gr, destRect);

			BitmapData destData = destImage.LockBits(new Rectangle(0, 0, destImage.Width, destImage.Height), ImageLockMode.ReadWrite, PixelFormat.Format16bppRgb565);
			// The source is locked as 32bpp ARGB so that each pixel's own alpha byte can drive its
			// blend, while the background is locked as RGB565.
			BitmapData srcData = srcImage.LockBits(new Rectangle(0, 0, srcImage.Width, srcImage.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

			int destStride = destData.Stride / 2;
			int srcStride = srcData.Stride / 4;

			// The ratio is a 16.16 fixed-point step through the source per destination pixel,
			// giving nearest-neighbour scaling. For a source width of 100 and a destination width
			// of 50, the step is (100 << 16) / 50 = 131072, which is 2.0, so every second source
			// pixel is used. A zero destination width or height throws DivideByZeroException.
			uint xRatio = ((uint)srcRect.Width << 16) / (uint)destRect.Width;
			uint yRatio = ((uint)srcRect.Height << 16) / (uint)destRect.Height;

			ushort* destPtr = (ushort*)destData.Scan0;
			uint* srcPtr = (uint*)srcData.Scan0;
			uint srcy = (uint)srcRect.Y << 16;

			for (int y = 0; y < destRect.Height; ++y)
			{
				// Selects the source row from the integer part of srcy and offsets it to the left
				// edge of srcRect. srcx restarts at 0 on each row, so it counts relative to that
				// edge.
				uint* isrc = srcPtr + ((srcy >> 16) * srcStride) + srcRect.X;

				uint srcx = 0;
				for (int x = 0; x < destRect.Width; ++x)
				{
					uint col = isrc[srcx >> 16];
					uint destPixel = destPtr[x];

					// When keying is on, pixels equal to the key leave the background pixel
					// unchanged.
					if (!fColorKeyEnabled || col != colorKey)
					{
						// The top byte of the ARGB pixel is its alpha. For example, 0x80 blends
						// the source about halfway over the background.
						uint opacity = col >> 24;
						destPtr[x] = MakeAlpha32_16(opacity, col, destPixel);
					}

					srcx += xRatio;
				}

				destPtr += destStride;
				srcy += yRatio;
			}
			srcImage.UnlockBits(srcData);
			destImage.UnlockBits(destData);
			
			// Draws back only the destRect-sized corner of the scratch bitmap, because the cached
			// bitmap may be larger than destRect.
			gr.DrawImage(destImage, destRect.X, destRect.Y, new Rectangle(0, 0, destRect.Width, destRect.Height), GraphicsUnit.Pixel);
			destImage = null;
			srcImage = null;
		}

		/// <summary>
		/// Draws an image with given opacity.
		/// </summary>
		/// <param name="gr">The Graphics object used to draw the image.</param>
		/// <param name="image">The image to be drawn.</param>
		/// <param name="destRect">The image is scaled if destination rectangle is not the same size as source rectangle.</param>
		/// <param name="srcRect">Rectangle determines which part of original is used in the destination rectangle.</param>
		/// <param name="opacity">Opacity of image in range [0..255].</param>
		public static unsafe void DrawImage(Graphics gr, Image image, Rectangle destRect, Rectangle srcRect, int opacity)
		{
			// Tracks whether srcImage was created here, so that the finally block disposes only
			// that copy and never the caller's bitmap.
			bool bConvertImage = false;
			Bitmap srcImage = image as Bitmap;
			try
			{
				if (srcImage == null)
				{
					// A non-Bitmap image is copied into a new Bitmap so it can be locked.
					srcImage = new Bitmap(image);
					bConvertImage = true;
				}

				if (srcRect.X < 0 || srcRect.Y < 0 || srcRect.Right > srcImage.Width || srcRect.Bottom > srcImage.Height)
				{
					throw new ArgumentException("Source rectangle must be within image dimensions");
				}

				Bitmap destImage = GetCopyImage(gr, destRect);

				BitmapData destData = destImage.LockBits(new Rectangle(0, 0, destImage.Width, destImage.Height), ImageLockMode.ReadWrite, PixelFormat.Format16bppRgb565);
				// Both sides are locked as RGB565, so the source is blended pixel by pixel at a
				// single opacity and its own alpha is ignored.
				BitmapData srcData = srcImage.LockBits(new Rectangle(0, 0, srcImage.Width, srcImage.Height), ImageLockMode.ReadOnly, PixelFormat.Format16bppRgb565);

				int destStride = destData.Stride / 2;
				int srcStride = srcData.Stride / 2;

				// Only the low byte of opacity is used. 255 is the strongest blend, and a value
				// such as 300 wraps to 44.
				uint opacity32 = (uint)(opacity & 0xFF);

				uint xRatio = ((uint)srcRect.Width << 16) / (uint)destRect.Width;
				uint yRatio = ((uint)srcRect.Height << 16) / (uint)destRect.Height;

				ushort* destPtr = (ushort*)destData.Scan0;
				ushort* srcPtr = (ushort*)srcData.Scan0;
				uint srcy = (uint)srcRect.Y << 16;

				for (int y = 0; y < destRect.Height; ++y)
				{
					// Same 16.16 stepping as the alpha overload. Here each source pixel is two
					// bytes, so the stride is measured in ushort units.
					ushort* isrc = srcPtr + ((long)(srcy >> 16) * srcStride) + srcRect.X;

					uint srcx = 0;
					for (int x = 0; x < destRect.Width; ++x)
					{
						uint col = isrc[srcx >> 16];
						uint destPixel = destPtr[x];
						// Every pixel is blended, with no color key, using the same opacity for
						// the whole image.
						destPtr[x] = MakeAlpha16_16(opacity32, col, destPixel);

						srcx += xRatio;
					}

					destPtr += destStride;
					srcy += yRatio;
				}
				srcImage.UnlockBits(srcData);
				destImage.UnlockBits(destData);
				
				gr.DrawImage(destImage, destRect.X, destRect.Y, new Rectangle(0, 0, destRect.Width, destRect.Height), GraphicsUnit.Pixel);
				destImage = null;
			}
			finally
			{
				// This runs even when the rectangle check throws, so a temporary conversion bitmap
				// is always disposed.
				if (bConvertImage && srcImage != null)
					srcImage.Dispose();
				srcImage = null;
			}
		}

		/// <summary>
		/// Gets copy of image
		/// </summary>
		/// <param name="gr">the graphics to be coiped from</param>
		/// <param name="destRect">dimension of image</param>
		/// <returns>copy of image</returns>
		public static Bitmap GetCopyImage(Graphics gr, Rectangle destRect)
		{
			// cache check
			Bitmap destImage = GetTempBitmap(destRect.Width, destRect.Height);
			// Fetches the shared scratch bitmap and blits the screen area at destRect into its
			// top-left corner. The handle stored in srcDC belongs to the scratch bitmap and is
			// passed as the blit target, while gr's handle is the source.
			using (Graphics tempGr = Graphics.FromImage(destImage))
			{
				IntPtr srcDC = IntPtr.Zero;
				IntPtr destDC = IntPtr.Zero;
				try
				{
					srcDC = tempGr.GetHdc();
					destDC = gr.GetHdc();
					// Uses the SRCCOPY raster operation, so pixels are copied unchanged from gr at
					// (destRect.X, destRect.Y).
					BitBlt(srcDC, 0, 0, destRect.Width, destRect.Height, destDC, destRect.X, destRect.Y, SRCCOPY);
				}
				finally
				{
					// Each handle is released only if it was obtained, so a failure in the second
					// GetHdc still releases the first handle.
					if (srcDC != IntPtr.Zero) tempGr.ReleaseHdc(srcDC);
					if (destDC != IntPtr.Zero) gr.ReleaseHdc(destDC);
				}
			}
			return destImage;
		}


		/// <summary>
		/// Loads bitmap from file.
		/// </summary>
		/// <param name="filename">Bitmap file.</param>
		/// <param name="array">Bitmap array</param>
		/// <param name="scaleFactor">Size multiple (if empty, original size of image is used). Factor muss be greater than 0.</param>
		public static Bitmap LoadBitmap(string filename, byte[] array, SizeF scaleFactor)
		{
			// Off Windows CE, loading and scaling are done entirely in managed code.
			if (Environment.OSVersion.Platform != PlatformID.WinCE)
			{
				return LoadBitmapManaged(filename, array, scaleFactor);
			}
			Bitmap bitmap = null;
			IImagingFactory imagingFactory = null;
			IImage image = null;
			try
			{
				// Creates the imaging factory COM object through its class id and casts it to the
				// IImagingFactory interface.
				Type t = Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E") /*CLSID_ImagingFactory*/);
				imagingFactory = (IImagingFactory)System.Activator.CreateInstance(t);

				// A non-null filename takes precedence, and array is read only when filename is
				// null.
				if (filename != null)
				{
					Marshal.ThrowExceptionForHR(imagingFactory.CreateImageFromFile(filename, out image));
				}
				else
				{
					Marshal.ThrowExceptionForHR(imagingFactory.CreateImageFromBuffer(array, array.Length, BufferDisposalFlag.BufferDisposalFlagNone, out image));
				}

				ImageInfo imgInfo;
				Marshal.ThrowExceptionForHR(image.GetImageInfo(out imgInfo));

				PixelFormat fmt = PixelFormat.Format16bppRgb565;
				// Listed formats are carried over to the new bitmap. 32bpp RGB without alpha
				// becomes 24bpp, and any other format becomes RGB565.
				switch (imgInfo.pixelFormat)
				{
					case PixelFormatID.PixelFormat16bppRGB555:
					case PixelFormatID.PixelFormat16bppRGB565:
					case PixelFormatID.PixelFormat24bppRGB:
					case PixelFormatID.PixelFormat32bppARGB:
						fmt = (PixelFormat)imgInfo.pixelFormat;
						break;
					case PixelFormatID.PixelFormat32bppRGB:
						fmt = PixelFormat.Format24bppRgb;
						break;
				}

				// An empty scaleFactor keeps the decoded size. Otherwise each axis is multiplied
				// separately and truncated, so a 100x80 image with factor (2, 0.5) becomes 200x40.
				bitmap = new Bitmap(
					scaleFactor.IsEmpty ? imgInfo.Width : (int)((float)imgInfo.Width * scaleFactor.Width),
					scaleFactor.IsEmpty ? imgInfo.Height : (int)((float)imgInfo.Height * scaleFactor.Height), fmt);

				using (Graphics gs = Graphics.FromImage(bitmap))
				{
					// The bitmap is cleared to transparent before the decoded image is drawn into
					// it through an HDC, stretched to fill the whole bitmap.
					gs.Clear(Color.Transparent);

					IntPtr hdc = IntPtr.Zero;
					try
					{
						hdc = gs.GetHdc();

						RECT rect = new RECT(0, 0, bitmap.Width, bitmap.Height);
						Marshal.ThrowExceptionForHR(image.Draw(hdc, ref rect, IntPtr.Zero));
					}
					finally
					{
						if (hdc != (IntPtr)0)
						{
							gs.ReleaseHdc(hdc);
						}
					}
				}

				// Images decoded as 32bpp ARGB are registered so that DrawImage later blends them
				// using their per-pixel alpha.
				if (imgInfo.pixelFormat == PixelFormatID.PixelFormat32bppARGB)
				{
					m_alphaBitmaps.Add(bitmap, new WeakReference(bitmap));
				}
				else if (IsAlphaBitmap(bitmap))
				{
					m_alphaBitmaps.Remove(bitmap);
				}
			}
			finally
			{
				// Both COM objects are released in finally, so they are freed even when a
				// ThrowExceptionForHR call throws.
				if (imagingFactory != null)
				{
					Marshal.ReleaseComObject(imagingFactory);
				}
				imagingFactory = null;

				if (image != null)
				{
					Marshal.ReleaseComObject(image);
				}
				image = null;
			}
			return bitmap;
		}
		
		/// <summary>
		/// Managed loader used on non-CE platforms. It loads from the file or from the byte array,
		/// and returns the bitmap unchanged when scaleFactor is empty.
		/// </summary>
		public static Bitmap LoadBitmapManaged(string filename, byte[] array, SizeF scaleFactor)
		{
			Bitmap bitmap = null;
			if (filename != null)
			{
				bitmap = new Bitmap(filename);
			}
			else
			{
				System.IO.MemoryStream stream = new System.IO.MemoryStream(array);
				bitmap = new Bitmap(stream);
			}
			
			if (bitmap == null) return null;
			// Scaling draws the original into a new 32bpp ARGB bitmap and then disposes the
			// original, so the caller receives a different object.
			if (scaleFactor.IsEmpty) return bitmap;

			// Scale
			Bitmap bmp2 = new Bitmap(
				scaleFactor.IsEmpty ? bitmap.Width : (int)((float)bitmap.Width * scaleFactor.Width),
				scaleFactor.IsEmpty ? bitmap.Height : (int)((float)bitmap.Height * scaleFactor.Height), PixelFormat.Format32bppArgb);

			using (Graphics gs = Graphics.FromImage(bmp2))
			{
				gs.Clear(Color.Transparent);
				gs.DrawImage(bitmap, new Rectangle(0, 0, bmp2.Width, bmp2.Height), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);   
			}
			bitmap.Dispose();
			bitmap = null;
			return bmp2;
		}

		public static void CollectAlphaBitmaps()
		{
			// m_alphaBitmaps drops the entry of a bitmap by itself once the bitmap is collected.
		}

		/// <summary>
		/// ConditionalWeakTable.Add throws on a key that is already present, so any earlier entry
		/// is removed first. This makes repeated calls for the same bitmap harmless.
		/// </summary>
		public static void AddAlphaBitmap(Bitmap bitmap)
		{
			m_alphaBitmaps.Remove(bitmap);
			m_alphaBitmaps.Add(bitmap, new WeakReference(bitmap));
		}

		/// <summary>
		/// Membership in the weak table is the only test that decides whether DrawImage takes the
		/// per-pixel alpha path.
		/// </summary>
		public static bool IsAlphaBitmap(Bitmap bitmap)
		{
			WeakReference bitmapRef;
			return bitmap != null && m_alphaBitmaps.TryGetValue(bitmap, out bitmapRef);
		}

		// Holds its bitmaps weakly, so the table keeps none of them alive.
		private static ConditionalWeakTable<Bitmap, WeakReference> m_alphaBitmaps = new ConditionalWeakTable<Bitmap, WeakReference>();

		/// <summary>
		/// Converts an ARGB pixel to RGB565 by keeping the top 5, 6 and 5 bits of red, green and
		/// blue, then blends it like any 16-bit pixel.
		/// </summary>
		static private ushort MakeAlpha32_16(uint opacity, uint srcPixel, uint destPixel)
		{
			// For 0xFF8040FF, red 0x80 maps to 0x8000, green 0x40 maps to 0x200 and blue 0xFF maps
			// to 0x1F, giving 0x821F.
			uint back_lo = (srcPixel >> 8) & 0xF800;
			back_lo |= (srcPixel >> 5) & 0x7E0;
			back_lo |= (srcPixel >> 3) & 0x1F;

			return MakeAlpha16_16(opacity, back_lo, destPixel);
		}

		/// <summary>
		/// Blends two RGB565 pixels as dest + (src - dest) * a / 32, where a is the 8-bit opacity
		/// reduced to 5 bits. Red and blue are blended in one pass, and green in a second pass.
		/// </summary>
		static private ushort MakeAlpha16_16(uint opacity, uint srcPixel, uint destPixel)
		{
			// For example, opacity 255 becomes 31 and 128 becomes 16, which moves each channel
			// halfway from the background toward the source.
			uint src_opacity = opacity >> 3;
			uint temp = 0xF81F; // 11111 000000 11111

			uint dest_lo = destPixel;

			dest_lo &= temp;

			uint back_lo = srcPixel;
			back_lo &= temp;

			// The difference is unsigned and can wrap below zero. The multiply, shift and add
			// still yield the blended channel values once the result is masked.
			back_lo -= dest_lo;

			uint alpha_lo = src_opacity;

			alpha_lo *= back_lo;
			// With red and blue processed together, the six zero bits between the two fields hold
			// the low bits of the blue product, and the shift by 5 brings both channels back into
			// their own fields.
			back_lo = alpha_lo >> 5;

			dest_lo += back_lo;
			// Masking after adding the background back discards carries and bits from the wrapped
			// difference that fall outside the red and blue fields.
			dest_lo &= temp;

			// Green sits alone in the middle six bits and is blended the same way with its own
			// mask.
			temp = 0x7E0;

			destPixel &= temp;

			srcPixel &= temp;

			srcPixel -= destPixel;

			src_opacity *= srcPixel;

			srcPixel = src_opacity >> 5;

			srcPixel += destPixel;

			srcPixel &= temp;

			dest_lo |= srcPixel;

			return (ushort)dest_lo;
		}

		/// <summary>
		/// Draws rectangle of given size filled with gradient color and border
		/// </summary>
		/// <param name="gradientColor">Gradient colors settings</param>
		/// <param name="rc">Rectangle of given size</param>
		public static void DrawGradient(System.Drawing.Graphics gr, GradientColor gradientColor, Rectangle rc)
		{
			Color startColor = gradientColor.StartColor;
			Color middleColor1 = gradientColor.MiddleColor1;
			Color middleColor2 = gradientColor.MiddleColor2;
			Color endColor = gradientColor.EndColor;
			int middleColor1Offset = gradientColor.MiddleColor1Offset;
			int middleColor2Offset = gradientColor.MiddleColor2Offset;
			FillDirection fillDirection = gradientColor.FillDirection;

			// Off Windows CE, GradientFill is not called and the managed band fill is used
			// instead.
			if (Environment.OSVersion.Platform != PlatformID.WinCE)
			{
				FillManagedWithMiddle(gr, rc, startColor, middleColor1, middleColor2, endColor,
					middleColor1Offset, middleColor2Offset, fillDirection);
				return;
			}

			// Windows CE with GradientFill
			TRIVERTEX[] vertice;
			int nCount = 2;
			// Color.Transparent marks a middle stop as unused. With neither stop used, there are
			// only two vertices and one gradient rectangle.
			bool fMiddle = middleColor1 != Color.Transparent || middleColor2 != Color.Transparent;
			if (fMiddle)
			{
				// If only one middle stop is set, it is copied to the other together with its
				// offset, so the equal-offset case below produces a single middle band.
				if (middleColor1 == Color.Transparent)
				{
					middleColor1 = middleColor2;
					middleColor1Offset = middleColor2Offset;
				}

				if (middleColor2 == Color.Transparent)
				{
					middleColor2 = middleColor1;
					middleColor2Offset = middleColor1Offset;
				}

				// Equal offsets need two rectangles, which take four vertices. Different offsets
				// need three rectangles, which take six vertices.
				if (middleColor1Offset == middleColor2Offset)
				{
					nCount += 2;
				}
				else
				{
					nCount += 4;
				}
			}
			vertice = new TRIVERTEX[nCount];

			int index = 0;
			// Vertices come in corner pairs for consecutive rectangles. Vertex 0 is the top-left
			// corner of rc with the start color, and the last vertex is the bottom-right corner
			// with the end color.
			vertice[index++] = new TRIVERTEX(rc.X, rc.Y, startColor);

			if (fMiddle)
			{
				if (fillDirection == FillDirection.Horizontal)
				{
					// LeftToRight
					int nMiddleColor1OffsetHorz = rc.Width * middleColor1Offset / 100;
					// Offsets are percentages of the rectangle's extent. With a width of 200 and
					// offsets 25 and 75, the stops fall at 50 and 150 pixels from the left.
					int nMiddleColor2OffsetHorz = rc.Width * middleColor2Offset / 100;

					// Bottom corner at the first stop, which closes the first rectangle running
					// from the start color to middle color 1.
					vertice[index++] = new TRIVERTEX(rc.X + nMiddleColor1OffsetHorz, rc.Bottom, middleColor1);

					// Top corner at stop 1 and bottom corner at stop 2 form the middle rectangle,
					// which runs from middle color 1 to middle color 2.
					if (middleColor1Offset != middleColor2Offset)
					{
						vertice[index++] = new TRIVERTEX(rc.X + nMiddleColor1OffsetHorz, rc.Y, middleColor1);
						vertice[index++] = new TRIVERTEX(rc.X + nMiddleColor2OffsetHorz, rc.Bottom, middleColor2);
					}

					// Top corner at the second stop, which opens the last rectangle ending at the
					// bottom-right corner in endColor.
					vertice[index++] = new TRIVERTEX(rc.X + nMiddleColor2OffsetHorz, rc.Y, middleColor2);
				}
				else
				{
					// TopToBottom
					int nMiddleColor1OffsetVert = rc.Height * middleColor1Offset / 100;
					int nMiddleColor2OffsetVert = rc.Height * middleColor2Offset / 100;

					// Vertical variant: the same pairing, with the stops measured down from rc.Y
					// and the corners taken at the right and left edges.
					vertice[index++] = new TRIVERTEX(rc.Right, rc.Y + nMiddleColor1OffsetVert, middleColor1);

					if (middleColor1Offset != middleColor2Offset)
					{
						vertice[index++] = new TRIVERTEX(rc.X, rc.Y + nMiddleColor1OffsetVert, middleColor1);
						vertice[index++] = new TRIVERTEX(rc.Right, rc.Y + nMiddleColor2OffsetVert, middleColor2);
					}

					vertice[index++] = new TRIVERTEX(rc.X, rc.Y + nMiddleColor2OffsetVert, middleColor2);
				}
			}

			vertice[index] = new TRIVERTEX(rc.Right, rc.Bottom, endColor);

			GRADIENT_RECT[] gMesh;
			if (fMiddle)
			{
				// Each GRADIENT_RECT pairs vertex 2k with vertex 2k+1, matching the order in which
				// the vertices were written above.
				if (middleColor1Offset != middleColor2Offset)
					gMesh = new GRADIENT_RECT[] {  new GRADIENT_RECT(0, 1), new GRADIENT_RECT(2, 3), new GRADIENT_RECT(4, 5) };
				else
					gMesh = new GRADIENT_RECT[] { new GRADIENT_RECT(0, 1), new GRADIENT_RECT(2, 3) };
			}
			else
				gMesh = new GRADIENT_RECT[] { new GRADIENT_RECT(0, 1) };

			IntPtr hdc = gr.GetHdc();
			try
			{
				// The fill direction value is passed as the native mode argument. A false return
				// value is not checked.
				GradientFill(hdc, vertice, (uint)vertice.Length, gMesh, (uint)gMesh.Length, (uint)fillDirection);
				gr.ReleaseHdc(hdc);
			}
			catch (Exception)
			{
				// If the native call throws, the HDC is released first, because drawing managed
				// lines through gr needs it back, and then the managed fill runs with the same
				// stops.
				gr.ReleaseHdc(hdc);
				FillManagedWithMiddle(gr, rc, startColor, middleColor1, middleColor2, endColor,
					middleColor1Offset, middleColor2Offset, fillDirection);
			}
		}

		/// <summary>
		/// Splits rc into up to three bands at the percentage offsets and fills each band with a
		/// two-color linear gradient. It applies the same Transparent rules as the native path.
		/// </summary>
		public static void FillManagedWithMiddle(System.Drawing.Graphics gr, Rectangle rc,
			Color startColor, Color middleColor1, Color middleColor2, Color endColor,
			int middleColor1Offset, int middleColor2Offset, FillDirection fillDirection)
		{
			bool fMiddle = middleColor1 != Color.Transparent || middleColor2 != Color.Transparent;
			if (fMiddle)
			{
				if (middleColor1 == Color.Transparent)
				{
					middleColor1 = middleColor2;
					middleColor1Offset = middleColor2Offset;
				}

				if (middleColor2 == Color.Transparent)
				{
					middleColor2 = middleColor1;
					middleColor2Offset = middleColor1Offset;
				}

				// For width 200 with offsets 25 and 75, the bands are x 0 to 50 (start to middle
				// 1), 50 to 150 (middle 1 to middle 2) and 150 to 200 (middle 2 to end).
				if (fillDirection == FillDirection.Horizontal)
				{
					int nMiddleColor1OffsetHorz = rc.Width * middleColor1Offset / 100;
					int nMiddleColor2OffsetHorz = rc.Width * middleColor2Offset / 100;

					Rectangle rc1 = new Rectangle(rc.X, rc.Y, nMiddleColor1OffsetHorz, rc.Height);
					FillManaged(gr, rc1, startColor, middleColor1, fillDirection);

					// When both offsets are equal, the middle band has zero width and is skipped.
					if (middleColor1Offset != middleColor2Offset)
					{
						Rectangle rc2 = new Rectangle(rc.X + nMiddleColor1OffsetHorz, rc.Y,
							nMiddleColor2OffsetHorz - nMiddleColor1OffsetHorz, rc.Height);
						FillManaged(gr, rc2, middleColor1, middleColor2, fillDirection);
					}

					Rectangle rc3 = new Rectangle(rc.X + nMiddleColor2OffsetHorz, rc.Y,
						rc.Width - nMiddleColor2OffsetHorz, rc.Height);
					FillManaged(gr, rc3, middleColor2, endColor, fillDirection);
				}
				else
				{
					int nMiddleColor1OffsetVert = rc.Height * middleColor1Offset / 100;
					int nMiddleColor2OffsetVert = rc.Height * middleColor2Offset / 100;

					Rectangle rc4 = new Rectangle(rc.X, rc.Y, rc.Width, nMiddleColor1OffsetVert);
					FillManaged(gr, rc4, startColor, middleColor1, fillDirection);

					if (middleColor1Offset != middleColor2Offset)
					{
						Rectangle rc5 = new Rectangle(rc.X, rc.Y + nMiddleColor1OffsetVert, rc.Width,
							nMiddleColor2OffsetVert - nMiddleColor1OffsetVert);
						FillManaged(gr, rc5, middleColor1, middleColor2, fillDirection);
					}

					Rectangle rc6 = new Rectangle(rc.X, rc.Y + nMiddleColor2OffsetVert, rc.Width,
						rc.Height - nMiddleColor2OffsetVert);
					FillManaged(gr, rc6, middleColor2, endColor, fillDirection);
				}
			}
			else
			{
				FillManaged(gr, rc, startColor, endColor, fillDirection);
			}
		}

		/// <summary>
		/// Draws one line per column (Horizontal) or per row (Vertical) in a color interpolated
		/// with integer math. Alpha is dropped, and any other direction value draws nothing.
		/// </summary>
		public static void FillManaged(System.Drawing.Graphics gr, Rectangle rc,
			Color startColor, Color endColor, FillDirection fillDirection)
		{
			if (fillDirection == FillDirection.Horizontal)
			{
				// LeftToRight
				int deltaR = endColor.R - startColor.R;
				int deltaG = endColor.G - startColor.G;
				int deltaB = endColor.B - startColor.B;

				// In this branch, height holds the number of columns. A zero width skips the loop,
				// so no division by zero occurs.
				int height = rc.Width;
				int top = rc.Top;
				int bottom = rc.Bottom - 1;

				// A band exactly one pixel high is drawn pixel by pixel through DrawPixel instead
				// of with lines.
				if (top == bottom)
				{
					// use DrawPixel method
					for (int i = 0, x = rc.Left; i < height; i++, x++)
					{
						// The step is i * delta / height with integer division, so the last line
						// stops short of endColor. For R going from 0 to 255 over 4 columns, the
						// values are 0, 63, 127 and 191.
						int r = startColor.R + i * deltaR / height;
						int g = startColor.G + i * deltaG / height;
						int b = startColor.B + i * deltaB / height;

						Color c = System.Drawing.Color.FromArgb(r, g, b);

						DrawPixel(gr, c, x, top);
					}
				}
				else
				{
					for (int i = 0, x = rc.Left; i < height; i++, x++)
					{
						int r = startColor.R + i * deltaR / height;
						int g = startColor.G + i * deltaG / height;
						int b = startColor.B + i * deltaB / height;

						Color c = System.Drawing.Color.FromArgb(r, g, b);

						gr.DrawLine(GetPen(c), x, top, x, bottom);
					}
				}
				
			}
			else if (fillDirection == FillDirection.Vertical)
			{
				// TopToBottom
				int deltaR = endColor.R - startColor.R;
				int deltaG = endColor.G - startColor.G;
				int deltaB = endColor.B - startColor.B;

				// Vertical variant: one horizontal line per row, and a one-pixel-wide band is
				// drawn through DrawPixel.
				int height = rc.Height;
				int left = rc.Left;
				int right = rc.Right - 1;

				if (left == right)
				{
					// use DrawPixel method
					for (int i = 0, y = rc.Top; i < height; i++, y++)
					{
						int r = startColor.R + i * deltaR / height;
						int g = startColor.G + i * deltaG / height;
						int b = startColor.B + i * deltaB / height;

						Color c = System.Drawing.Color.FromArgb(r, g, b);

						DrawPixel(gr, c, left, y);
					}
				}
				else
				{
					for (int i = 0, y = rc.Top; i < height; i++, y++)
					{
						int r = startColor.R + i * deltaR / height;
						int g = startColor.G + i * deltaG / height;
						int b = startColor.B + i * deltaB / height;

						Color c = System.Drawing.Color.FromArgb(r, g, b);

						gr.DrawLine(GetPen(c), left, y, right, y);
					}
				}
			}
		}

		private static System.Drawing.Bitmap _fakePixel = null;
		private static System.Drawing.Pen _cachedPen = null;

		/// <summary>
		/// Draws a single pixel by setting the one pixel of a shared 1x1 bitmap and drawing that
		/// bitmap at (x, y).
		/// </summary>
		private static void DrawPixel(Graphics gr, Color c, int x, int y)
		{
			if (_fakePixel == null) _fakePixel = new System.Drawing.Bitmap(1, 1);
			_fakePixel.SetPixel(0, 0, c);
			gr.DrawImage(_fakePixel, x, y);
		}

		/// <summary>
		/// Returns one shared Pen that is recolored on every call. The returned pen changes on the
		/// next call and must not be disposed by callers.
		/// </summary>
		private static System.Drawing.Pen GetPen(System.Drawing.Color c)
		{
			if (_cachedPen == null)
				_cachedPen = new System.Drawing.Pen(c);
			else
				_cachedPen.Color = c;
			return _cachedPen;
		}
		
		/// <summary>
		/// Alpha-blends rectangle with given color
		/// </summary>
		/// <param name="rect">Rectangle to be blended</param>
		/// <param name="c">Color to blend with</param>
		public static unsafe void BlendRectangle(Graphics gr, Rectangle rect, Color c)
		{
			// Uses the same background copy as DrawImage, then blends c over every pixel using c's
			// alpha as the opacity.
			Bitmap destImage = GetCopyImage(gr, rect);

			BitmapData destData = destImage.LockBits(new Rectangle(0, 0, destImage.Width, destImage.Height), ImageLockMode.ReadWrite, PixelFormat.Format16bppRgb565);

			int destStride = destData.Stride / 2;

			short* destPtr = (short*)destData.Scan0;

			uint opacity = c.A;
			// Packs c into RGB565 by keeping the top bits of each channel. For example, (200, 100,
			// 50) becomes (25, 25, 6), which is 0xCB26.
			ushort srcPixel = (ushort)(((c.R & ~7u) << 8) | ((c.G & ~3u) << 3) | (c.B >> 3));
			for (int y = 0; y < rect.Height; ++y)
			{
				for (int x = 0; x < rect.Width; ++x)
				{
					// The pointer is short*, so each pixel is cast to ushort before blending to
					// avoid sign extension.
					uint destPixel = (ushort)destPtr[x];
					destPtr[x] = (short)MakeAlpha16_16(opacity, srcPixel, destPixel);
				}

				destPtr += destStride;
			}

			destImage.UnlockBits(destData);

			gr.DrawImage(destImage, rect.X, rect.Y, new Rectangle(0, 0, rect.Width, rect.Height), GraphicsUnit.Pixel);
		}

		#region Arc and Pie

		/// <summary>
		/// Implements DrawArc, DrawPie, FillArc, FillPie
		/// </summary>
		/// <param name="graphics">The Graphics object.</param>
		/// <param name="brush">Brush for FillPie, otherwise null.</param>
		/// <param name="pen">Pen for DrawArc, DrawPie or for FillPie, otherwise null.</param>
		/// <param name="rx">The x-coordinate of the upper-left corner of the rectangle that defines the ellipse.</param>
		/// <param name="ry">The y-coordinate of the upper-left corner of the rectangle that defines the ellipse.</param>
		/// <param name="rwidth">The width of the rectangle that defines the elipse.</param>
		/// <param name="rheight">The height of the rectangle that defines the elipse.</param>
		/// <param name="startAngle">The starting angle in degrees (relative to the x-axis).</param>
		/// <param name="sweepAngle">The angular value in degrees measured from the start angle.</param>
		/// <param name="bDrawLine">If true draw line - for DrawArc and DrawPie, otherwise fill - FillArc and FillPie.</param>
		/// <param name="bCloseArcOrInverted">Close arc for DrawArc and FillArc, inverted pie for FillPie and DrawPie.</param>
		public static void DrawArcPie(System.Drawing.Graphics graphics, System.Drawing.Brush brush, System.Drawing.Pen pen,
			float rx, float ry, float rwidth, float rheight, float startAngle, float sweepAngle,
			bool bDrawLine, bool bCloseArcOrInverted)
		{
			// Radii are rounded to whole pixels, so a width of 11 gives a radius of 6. Angles are
			// converted from degrees to radians.
			double dRadiusX = (int)(rwidth / 2.0f + 0.5f); // x-radius
			double dRadiusY = (int)(rheight / 2.0f + 0.5f); // y-radius
			double ellipseCenterX = rx + rwidth / 2.0f; // ellipse center x
			double ellipseCenterY = ry + rheight / 2.0f; // ellipse center y
			double dStartAngle = startAngle * System.Math.PI / 180.0;
			double dEndAngle = (startAngle + sweepAngle) * System.Math.PI / 180.0;

			// Compute the coordinates of start and end points
			double dStartDeltaX = (int)(dRadiusX * System.Math.Cos(dStartAngle));
			// End-point offsets are truncated to integers before use, while the intermediate
			// points below keep full precision until ArcPiePoint.
			double dStartDeltaY = (int)(dRadiusY * System.Math.Sin(dStartAngle));
			double dEndDeltaX = (int)(dRadiusX * System.Math.Cos(dEndAngle));
			double dEndDeltaY = (int)(dRadiusY * System.Math.Sin(dEndAngle));

			// Compute the number of segments of ellipse to approximate circle
			int nSegments = (int)(System.Math.Abs(System.Math.Max(dRadiusX, dRadiusY) * (dEndAngle - dStartAngle)) / System.Math.PI) + 1;

			// Allocate point array
			int nAddPoints = 1;

			// Extra points beyond the arc: a DrawArc adds only the end point, and every other mode
			// adds one more point, either the center or the first outer point of the inverted pie.
			if (bDrawLine == false || bCloseArcOrInverted == true)
			{
				nAddPoints = 2;
			}

			int nStartQuadrant = 0;
			int nEndQuadrant = 0;

			// Only the inverted fill walks the rectangle corners, so only that mode needs quadrant
			// numbers. One extra point is reserved for each corner passed, and one for the outer
			// start point.
			if (bDrawLine == false)
			{
				if (bCloseArcOrInverted == true)
				{
					nStartQuadrant = ArcPieQuadrant(dStartDeltaX, dStartDeltaY, dStartAngle);
					nEndQuadrant = ArcPieQuadrant(dEndDeltaX, dEndDeltaY, dEndAngle);

					nAddPoints += (System.Math.Max(nEndQuadrant - nStartQuadrant, 0) + 1);
				}
			}

			// The segment count is |max radius x sweep in radians| / pi + 1. For a radius of 50
			// and a sweep of 90 degrees, that is 25 + 1 = 26 segments, which gives 27 arc points.
			System.Drawing.Point[] points = new System.Drawing.Point[nSegments + nAddPoints];

			// Set start point
			points[0] = new System.Drawing.Point(
				ArcPiePoint(ellipseCenterX, dStartDeltaX, bDrawLine == false),
				ArcPiePoint(ellipseCenterY, dStartDeltaY, bDrawLine == false));

			int nIndex = 1;

			// Set intermediate points
			double dSegmentAngle = (dEndAngle - dStartAngle) / nSegments; // angle of one segment
			// Fills in nSegments - 1 points between the start point and the end point at equal
			// angle steps.
			while (nIndex < nSegments)
			{
				dStartAngle += dSegmentAngle;

				double dDeltaX = dRadiusX * System.Math.Cos(dStartAngle);
				double dDeltaY = dRadiusY * System.Math.Sin(dStartAngle);

				points[nIndex++] = new System.Drawing.Point(
					ArcPiePoint(ellipseCenterX, dDeltaX, bDrawLine == false),
					ArcPiePoint(ellipseCenterY, dDeltaY, bDrawLine == false));
			}

			points[nIndex++] = new System.Drawing.Point(
				ArcPiePoint(ellipseCenterX, dEndDeltaX, bDrawLine == false),
				ArcPiePoint(ellipseCenterY, dEndDeltaY, bDrawLine == false));

			// The inverted pie runs along the arc, out to the bounding rectangle, back along its
			// corners, and in to the start. For 0 to 180 degrees, the start is in quadrant 0 and
			// the end in quadrant 2, so the bottom-left and bottom-right corners are added and the
			// filled area lies between the lower half-ellipse and the rectangle's bottom edge.
			if (bDrawLine == false && bCloseArcOrInverted == true) // fill inverted pie
			{
				points[nIndex++] = ArcPieEndPoint(ellipseCenterX, ellipseCenterY, dRadiusX, dRadiusY, dEndDeltaX, dEndDeltaY);

				// Quadrant i % 4 selects a corner: 0 is top-right, 1 is bottom-right, 2 is
				// bottom-left and 3 is top-left.
				for (int i = nEndQuadrant; i > nStartQuadrant; --i)
				{
					int nQuadrant = i % 4;
					points[nIndex++] = new System.Drawing.Point(
						ArcPiePoint(ellipseCenterX, nQuadrant == 0 || nQuadrant == 1 ? dRadiusX : -dRadiusX, bDrawLine == false),
						ArcPiePoint(ellipseCenterY, nQuadrant == 1 || nQuadrant == 2 ? dRadiusY : -dRadiusY, bDrawLine == false));
				}

				points[nIndex] = ArcPieEndPoint(ellipseCenterX, ellipseCenterY, dRadiusX, dRadiusY, dStartDeltaX, dStartDeltaY);
			}
			else if (bDrawLine == false || bCloseArcOrInverted == true) // arc-closing line, fill pie
			{
				// A pie, whether filled or outlined, closes through the ellipse center.
				points[nIndex] = new System.Drawing.Point((int)ellipseCenterX, (int)ellipseCenterY);
			}

			// DrawPolygon closes the shape back to the start point, while DrawLines leaves the arc
			// open.
			if (bDrawLine == true) // DrawArc or DrawPie
			{
				if (bCloseArcOrInverted == true) // DrawPie
					graphics.DrawPolygon(pen, points);
				else // DrawArc
					graphics.DrawLines(pen, points);
			}
			else
			{
				graphics.FillPolygon(brush, points);
			}
		}

		/// <summary>
		/// Offsets are measured from the center rounded toward themselves: negative offsets from
		/// the ceiling, others from the floor. For a center of 10.5, r = -3 gives 8 and r = 3 gives
		/// 13, or 14 when filling.
		/// </summary>
		private static int ArcPiePoint(double center, double r, bool fill)
		{
			if (r < 0)
				return (int)System.Math.Round(System.Math.Ceiling(center) + r + (fill && r >= 0 ? 1 : 0));
			else
				return (int)System.Math.Round(System.Math.Floor(center) + r + (fill && r >= 0 ? 1 : 0));
		}

		/// <summary>
		/// Extends the ray from the center through an arc point until it meets the ellipse's
		/// bounding rectangle. The dominant axis is set to plus or minus the radius (plus 1 on the
		/// positive side), and the other axis is scaled to match. For x = 30, y = 10 and Rx = 50,
		/// deltaX becomes 51 and deltaY becomes 17.
		/// </summary>
		private static System.Drawing.Point ArcPieEndPoint(double centerX, double centerY, double Rx, double Ry, double x, double y)
		{
			// we need calculate outer point of pie
			double deltaX = System.Math.Sign(x) * Rx, deltaY = System.Math.Sign(y) * Ry;
			if (System.Math.Abs(x) > System.Math.Abs(y))
			{
				deltaX += (x < 0) ? 0 : 1;
				deltaY = (y / x) * deltaX;
			}
			else
			{
				deltaY += (y < 0) ? 0 : 1;
				deltaX = (x / y) * deltaY;
			}
			return new System.Drawing.Point(ArcPiePoint(centerX, deltaX, false), ArcPiePoint(centerY, deltaY, false));
		}

		/// <summary>
		/// Numbers the 90-degree sectors centered on the axes, going clockwise in screen
		/// coordinates from angle 0: 0 is the right sector below the axis, 1 the bottom, 2 the
		/// left, 3 the top, and 4 the right sector above the axis. Four is added for each whole
		/// turn of angle.
		/// </summary>
		private static int ArcPieQuadrant(double x, double y, double angle)
		{
			// calculate quadrant
			int nQuadrant = 4 * (int)(angle / (2.0 * System.Math.PI)); // whole quadrants

			if (System.Math.Abs(x) > System.Math.Abs(y))
			{
				if (x < 0)
				{
					nQuadrant += 2;
				}
				else if (y < 0)
				{
					// The upper half of the right sector counts as 4, the end of a turn, so that a
					// sweep from there into the bottom sector passes the top-right corner at 4 % 4
					// = 0.
					nQuadrant += 4;
				}
			}
			else
			{
				if (y < 0)
				{
					nQuadrant += 3;
				}
				else
				{
					nQuadrant += 1;
				}
			}
			return nQuadrant;
		}

		/// <summary>
		/// Returns points for pie GraphicsPath or ellipse clipping region
		/// </summary>
		/// <param name="rx">The x-coordinate of the upper-left corner of the rectangle that defines the ellipse.</param>
		/// <param name="ry">The y-coordinate of the upper-left corner of the rectangle that defines the ellipse.</param>
		/// <param name="rwidth">The width of the rectangle that defines the elipse.</param>
		/// <param name="rheight">The height of the rectangle that defines the elipse.</param>
		/// <param name="startAngle">The starting angle in degrees (relative to the x-axis).</param>
		/// <param name="sweepAngle">The angular value in degrees measured from the start angle.</param>
		/// <param name="bCloseArc">Close arc for FillArc.</param>
		public static Point[] ArcPiePoints(float rx, float ry, float rwidth, float rheight, 
			float startAngle, float sweepAngle, bool bCloseArc)
		{
			// Computes the same outline as the inverted fill in DrawArcPie but returns the points
			// instead of drawing them. It uses untruncated end offsets and about one segment per 2
			// radians times the radius.
			double dRadiusX = (int)(rwidth / 2.0f + 0.5f); // x-radius
			double dRadiusY = (int)(rheight / 2.0f + 0.5f); // y-radius
			double ellipseCenterX = rx + rwidth / 2.0f; // ellipse center x
			double ellipseCenterY = ry + rheight / 2.0f; // ellipse center y
			double dStartAngle = startAngle * System.Math.PI / 180.0;
			double dEndAngle = (startAngle + sweepAngle) * System.Math.PI / 180.0;

			// Compute the coordinates of start and end points
			double dStartDeltaX = dRadiusX * System.Math.Cos(dStartAngle);
			double dStartDeltaY = dRadiusY * System.Math.Sin(dStartAngle);
			double dEndDeltaX = dRadiusX * System.Math.Cos(dEndAngle);
			double dEndDeltaY = dRadiusY * System.Math.Sin(dEndAngle);

			// Compute the number of segments of ellipse to approximate circle
			int nSegments = System.Math.Max(1, (int)System.Math.Ceiling(System.Math.Abs((dEndAngle - dStartAngle) * System.Math.Max(dRadiusX, dRadiusY) / 2.0))); // angle for one segment is 2.0

			// Allocate point array
			int nAddPoints = 1;

			if (bCloseArc == true)
			{
				nAddPoints = 2;
			}

			int nStartQuadrant = 0;
			int nEndQuadrant = 0;

			if (bCloseArc == true)
			{
				nStartQuadrant = ArcPieQuadrant(dStartDeltaX, dStartDeltaY, dStartAngle);
				nEndQuadrant = ArcPieQuadrant(dEndDeltaX, dEndDeltaY, dEndAngle);

				nAddPoints += (System.Math.Max(nEndQuadrant - nStartQuadrant, 0) + 1);
			}

			// For a radius of 50 and a sweep of 90 degrees, the count is ceil(pi/2 x 50 / 2) = 40
			// segments, with at least 1. Without bCloseArc, the array holds only the nSegments + 1
			// arc points.
			System.Drawing.Point[] points = new System.Drawing.Point[nSegments + nAddPoints];

			// Set start point
			points[0] = new System.Drawing.Point(ArcPiePoint(ellipseCenterX, dStartDeltaX, false), ArcPiePoint(ellipseCenterY, dStartDeltaY, false));

			int nIndex = 1;

			// Set intermediate points
			double dSegmentAngle = (dEndAngle - dStartAngle) / nSegments; // angle of one segment
			while (nIndex < nSegments)
			{
				dStartAngle += dSegmentAngle;

				double dDeltaX = dRadiusX * System.Math.Cos(dStartAngle);
				double dDeltaY = dRadiusY * System.Math.Sin(dStartAngle);

				points[nIndex++] = new System.Drawing.Point(ArcPiePoint(ellipseCenterX, dDeltaX, false), ArcPiePoint(ellipseCenterY, dDeltaY, false));
			}

			points[nIndex++] = new System.Drawing.Point(ArcPiePoint(ellipseCenterX, dEndDeltaX, false), ArcPiePoint(ellipseCenterY, dEndDeltaY, false));

			// The closing path goes from the arc end out to the bounding rectangle, along the
			// corners passed, and back to the outer point at the arc start.
			if (bCloseArc == true)
			{
				points[nIndex++] = ArcPieEndPoint(ellipseCenterX, ellipseCenterY, dRadiusX, dRadiusY, dEndDeltaX, dEndDeltaY);

				for (int i = nEndQuadrant; i > nStartQuadrant; --i)
				{
					int nQuadrant = i % 4;
					points[nIndex++] = new System.Drawing.Point(
						ArcPiePoint(ellipseCenterX, nQuadrant == 0 || nQuadrant == 1 ? dRadiusX : -dRadiusX, false),
						ArcPiePoint(ellipseCenterY, nQuadrant == 1 || nQuadrant == 2 ? dRadiusY : -dRadiusY, false));
				}

				points[nIndex] = ArcPieEndPoint(ellipseCenterX, ellipseCenterY, dRadiusX, dRadiusY, dStartDeltaX, dStartDeltaY);
			}
			return points;
		}
		#endregion

		#region RoundedRegion

		/// <summary>
		/// Excludes parts of region by drawing rounded rectangle in given quandrant 
		/// </summary>
		/// <param name="region">Region to add</param>
		/// <param name="rx">The x-coordinate of the upper-left corner of the rectangle that defines the ellipse.</param>
		/// <param name="ry">The y-coordinate of the upper-left corner of the rectangle that defines the ellipse.</param>
		/// <param name="rwidth">The width of the rectangle that defines the elipse.</param>
		/// <param name="rheight">The height of the rectangle that defines the elipse.</param>
		/// <param name="quadrant">Specifies which quadrant to use (RegionQuadrant.TopLeft, RegionQuadrant.TopRight, RegionQuadrant.BottomRight, RegionQuadrant.BottomLeft).</param>
		public static void RoundedRegion(Region region, float rx, float ry, float rwidth, float rheight, RegionQuadrant quadrant)
		{
			// Radii are half a pixel smaller than half the box, and the start and end angles cover
			// the 90 degrees chosen by the quadrant's integer value.
			double dRadiusX = rwidth / 2.0f - 0.5f; // x-radius
			double dRadiusY = rheight / 2.0f - 0.5f; // y-radius
			double ellipseCenterX = rx + rwidth / 2.0f; // ellipse center x
			double ellipseCenterY = ry + rheight / 2.0f; // ellipse center y
			double dStartAngle = (int)quadrant * 90.0 * System.Math.PI / 180.0;
			double dEndAngle = ((int)quadrant * 90 + 90.0) * System.Math.PI / 180.0;

			// Compute the coordinates of start point
			double dStartDeltaX = dRadiusX * System.Math.Cos(dStartAngle);
			double dStartDeltaY = dRadiusY * System.Math.Sin(dStartAngle);

			// Compute the number of segments of ellipse to approximate circle
			int nSegments = (int)System.Math.Ceiling(System.Math.Abs((dEndAngle - dStartAngle) * System.Math.Max(dRadiusX, dRadiusY))) + 1;

			System.Drawing.Point startPoint = new System.Drawing.Point(RoundedRegionPoint(ellipseCenterX, dStartDeltaX), RoundedRegionPoint(ellipseCenterY, dStartDeltaY));
			// The start point is nudged one pixel outward, in a direction that depends on the
			// quadrant, before the walk begins.
			if (quadrant == RegionQuadrant.TopLeft)
				startPoint.X--;
			else if (quadrant == RegionQuadrant.TopRight)
				startPoint.Y--;
			else if (quadrant == RegionQuadrant.BottomRight)
				startPoint.X++;
			else if (quadrant == RegionQuadrant.BottomLeft)
				startPoint.Y++;
			System.Drawing.Rectangle rc = Rectangle.Empty;
			int nIndex = 1;

			// Set intermediate points
			double dSegmentAngle = (dEndAngle - dStartAngle) / nSegments; // angle of one segment
			// Each step takes the next point on the quarter ellipse and excludes a thin rectangle
			// between the previous point and the box edge, so the corner outside the curve is
			// carved away strip by strip.
			while (nIndex <= nSegments)
			{
				dStartAngle += dSegmentAngle;
				nIndex++;

				double dDeltaX = dRadiusX * System.Math.Cos(dStartAngle);
				double dDeltaY = dRadiusY * System.Math.Sin(dStartAngle);

				System.Drawing.Point endPoint = new System.Drawing.Point(RoundedRegionPoint(ellipseCenterX, dDeltaX), RoundedRegionPoint(ellipseCenterY, dDeltaY));
				if (quadrant == RegionQuadrant.TopLeft)
				{
					// TopLeft excludes a vertical strip from the box top down to the curve, and
					// only when x has changed. The walk stops once the curve reaches the top edge.
					if (startPoint.Y <= ry) return;
					if (endPoint.X != startPoint.X)
					{
						rc.X = startPoint.X;
						rc.Width = endPoint.X - startPoint.X;
						rc.Y = (int)ry;
						rc.Height = startPoint.Y - rc.Y;
						region.Exclude(rc);
					}
				}
				else if (quadrant == RegionQuadrant.TopRight)
				{
					// TopRight excludes a horizontal strip from the curve out to the right edge,
					// and only when y has changed. The walk stops at the right edge.
					if (startPoint.X >= rx + rwidth) return;
					if (endPoint.Y != startPoint.Y)
					{
						rc.X = startPoint.X + 1;
						rc.Width = (int)(rx + rwidth) - rc.X + 1;
						rc.Y = startPoint.Y;
						rc.Height = endPoint.Y - rc.Y;
						region.Exclude(rc);
					}
				}
				else if (quadrant == RegionQuadrant.BottomRight)
				{
					// BottomRight excludes a vertical strip from the curve down to the bottom
					// edge. The walk stops at the bottom edge.
					if (startPoint.Y >= ry + rheight) return;
					if (endPoint.X != startPoint.X)
					{
						rc.X = endPoint.X + 1;
						rc.Width = startPoint.X - endPoint.X + 1;
						rc.Y = startPoint.Y + 1;
						rc.Height = (int)(ry + rheight) - rc.Y + 1;
						region.Exclude(rc);
					}
				}
				else if (quadrant == RegionQuadrant.BottomLeft)
				{
					// BottomLeft excludes a horizontal strip from the left edge in to the curve.
					// The walk stops at the left edge.
					if (startPoint.X <= rx) return;
					if (endPoint.Y != startPoint.Y)
					{
						rc.X = (int)rx;
						rc.Width = startPoint.X - rc.X;
						rc.Y = endPoint.Y + 1;
						rc.Height = startPoint.Y - endPoint.Y + 1;
						region.Exclude(rc);
					}
				}
				// The end of this step becomes the start of the next, so consecutive strips share
				// an edge.
				startPoint = endPoint;
			}
		}

		/// <summary>
		/// Rounds center + offset to the nearest pixel. Unlike ArcPiePoint, no floor, ceiling or
		/// fill adjustment is applied.
		/// </summary>
		private static int RoundedRegionPoint(double center, double r)
		{
			return (int)System.Math.Round(center + r);
		}
		#endregion

		#region Native WIN32 API

		/// <summary>
		/// Dispatches to the coredll.dll export on Windows CE and to gdi32.dll elsewhere, with the
		/// same argument order.
		/// </summary>
		public static bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop)
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				return BitBlt_CF(hdcDest, nXDest, nYDest, nWidth, nHeight, hdcSrc, nXSrc, nYSrc, dwRop);
			else
				return BitBlt_Desktop(hdcDest, nXDest, nYDest, nWidth, nHeight, hdcSrc, nXSrc, nYSrc, dwRop);
		}

		/// <summary>
		/// GetDC and ReleaseDC below dispatch the same way, to coredll.dll on Windows CE and to
		/// user32.dll elsewhere.
		/// </summary>
		public static IntPtr GetDC(IntPtr hWnd)
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				return GetDC_CF(hWnd);
			else
				return GetDC_Desktop(hWnd);
		}

		public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				return ReleaseDC_CF(hWnd, hDC);
			else
				return ReleaseDC_Desktop(hWnd, hDC);
		}
		
		[DllImport("coredll.dll", EntryPoint = "BitBlt")]
		private static extern bool BitBlt_CF(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);
		
		[DllImport("gdi32.dll", EntryPoint = "BitBlt")]
		private static extern bool BitBlt_Desktop(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

		[DllImport("coredll.dll", EntryPoint = "GetDC")]
		private static extern IntPtr GetDC_CF(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "GetDC")]
		private static extern IntPtr GetDC_Desktop(IntPtr hWnd);

		[DllImport("coredll.dll", EntryPoint = "ReleaseDC")]
		private static extern int ReleaseDC_CF(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		private static extern int ReleaseDC_Desktop(IntPtr hWnd, IntPtr hDC);
		
		/// <summary>
		/// Raster operation passed by GetCopyImage so that BitBlt copies source pixels unchanged.
		/// </summary>
		public const int SRCCOPY = 0x00CC0020;
		#endregion
	}
}
