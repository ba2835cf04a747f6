using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing;

namespace Renvaren.Drawing
{
	/// <summary>
	/// Encasulates GDI+ bitmap. It's designed to allow fast manipulation with bits.
	/// </summary>
	public class VirtualBitmap : IDisposable
	{
		//delegate declarations

		//Allocator of the bitmap object
		private delegate IntPtr AllocBmpDelegate(ref BITMAPINFO bi, int stride, ref IntPtr bits);

		//Deallocator of the bitmap object
		private delegate Boolean FreeBmpDelegate(IntPtr hBitmap, IntPtr bits);

		//enumerations

		/// <summary>
		/// Flipping mode for member functions
		/// </summary>
		public enum BlendMirroring
		{
			/// <summary>
			/// Flipping is allowed neither horizontally nor vertically
			/// </summary>
			None = 0,
			/// <summary>
			/// Flipping is allowed horizontally
			/// </summary>
			Horizontal = 0x1,
			/// <summary>
			/// Flipping is allowed vertically
			/// </summary>
			Vertical = 0x2,
			/// <summary>
			/// Flipping is allowed both horizontally and vertically
			/// </summary>
			Both = Horizontal | Vertical
		}

		//constants

		internal const int SRCCOPY = unchecked((int)0x00CC0020);
		private const int BI_RGB = 0;
		private const int BI_BITFIELDS = 3;

		private bool m_bDisposed;

		private PixelFormat m_pixelFormat;
		private int m_width;
		private int m_height;
		private int m_stride;
		private IntPtr m_scan0;
		private IntPtr m_hBitmap;

		private IntPtr m_hDC;
		private IntPtr m_hOldObj;

		/// <summary>
		/// Creates GDI+ bitmap with the specified width and height and 16bits per pixel on Windows CE, 32bits per pixel otherwise
		/// </summary>
		/// <param name="width">Width in pixels</param>
		/// <param name="height">Height in pixels</param>
		public VirtualBitmap(int width, int height) : this(width, height, Environment.OSVersion.Platform == PlatformID.WinCE ? PixelFormat.Format16bppRgb565 : PixelFormat.Format32bppRgb)
		{
		}

		/// <summary>
		/// Creates GDI+ bitmap with the specified width and height and bitsPerPixel
		/// </summary>
		/// <param name="width">Width in pixels</param>
		/// <param name="height">Height in pixels</param>
		/// <param name="pixelFormat">Bits per pixel</param>
		public VirtualBitmap(int width, int height, PixelFormat pixelFormat)
		{
			m_bDisposed = false;

			m_pixelFormat = pixelFormat;
			m_width = width;
			m_height = height;

			short bpp = (short)(((int)pixelFormat >> 8) & 0xFF);
			m_stride = (width * bpp + 31 & ~31) >> 3;
			int sizeImage = m_stride * m_height;

			BITMAPINFO bi = new BITMAPINFO();
			bi.bmiHeader.biSize = Marshal.SizeOf(typeof(BITMAPINFOHEADER));
			bi.bmiHeader.biWidth = width;
			bi.bmiHeader.biHeight = -height;
			bi.bmiHeader.biPlanes = 1;
			bi.bmiHeader.biBitCount = bpp;
			bi.bmiHeader.biSizeImage = sizeImage;
			bi.bmiHeader.biClrUsed = 0;
			bi.bmiHeader.biClrImportant = 0;
			SetMask(ref bi, pixelFormat);

			//allocate the bitmap

			m_hBitmap = _AllocBmp(ref bi, m_stride, ref m_scan0);
			if(m_hBitmap == IntPtr.Zero)
				throw new OutOfMemoryException();
		}

		~VirtualBitmap()
		{
			Dispose(false);
		}

		/// <summary>
		/// Frees GDI bitmap
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Frees GDI bitmap
		/// </summary>
		/// <param name="disposing">True when called from Dispose, false when called from the finalizer</param>
		protected virtual void Dispose(bool disposing)
		{
			if(m_bDisposed)
				return;
			if(disposing)
				GC.SuppressFinalize(this);

			m_bDisposed = true;
			
			SelectObject(m_hDC, m_hOldObj);
			DeleteDC(m_hDC);
			_FreeBmp(m_hBitmap, m_scan0);

			OnDisposed(EventArgs.Empty);
		}

		/// <summary>
		/// This value indicates whether the VirtualBitmap object has been disposed.
		/// </summary>
		public bool IsDisposed
		{
			get { return m_bDisposed; }
		}

		/// <summary>
		/// Occurs when the VirtualBitmap is being disposed.
		/// </summary>
		public event EventHandler Disposed;

		/// <summary>
		/// Raises the Disposed event. 
		/// </summary>
		/// <param name="e">Event arguments. This value is never null.</param>
		protected virtual void OnDisposed(EventArgs e)
		{
			if(Disposed != null)
				Disposed(this, e);
		}

		#region Long delegates wrapper
		//structure
		struct BITMAPINFOHEADER
		{
			public int biSize;
			public int biWidth;
			public int biHeight;
			public short biPlanes;
			public short biBitCount;
			public int biCompression;

			public int biSizeImage;
			public int biXPelsPerMeter;

			public int biYPelsPerMeter;
			public int biClrUsed;
			public int biClrImportant;
		}

		struct BITMAPINFO
		{
			public BITMAPINFOHEADER bmiHeader;
			public int mask1;
			public int mask2;
			public int mask3;
		}

		[DllImport("coredll.dll", EntryPoint = "CreateDIBSection", CharSet=CharSet.Unicode)]
		private extern static IntPtr CreateDIBSection_CE(IntPtr hdc, ref BITMAPINFO pbmi, uint iUsage, ref IntPtr ppvBits, IntPtr hSection, uint dwOffset);

		[DllImport("gdi32.dll", EntryPoint = "CreateDIBSection", CharSet = CharSet.Unicode)]
		private extern static IntPtr CreateDIBSection_DK(IntPtr hdc, ref BITMAPINFO pbmi, uint iUsage, ref IntPtr ppvBits, IntPtr hSection, uint dwOffset);

		[DllImport("coredll.dll", CharSet = CharSet.Unicode)]
		private extern static IntPtr CreateBitmapFromPointer(ref BITMAPINFO pbmi, int iStride, IntPtr pvBits);


		[DllImport("coredll.dll", EntryPoint = "DeleteObject", CharSet=CharSet.Unicode)]
		private extern static bool DeleteObject_CE(IntPtr hObject);
		[DllImport("gdi32.dll", EntryPoint = "DeleteObject", CharSet=CharSet.Unicode)]
		private extern static bool DeleteObject_DK(IntPtr hObject);
	

		[DllImport("coredll.dll", EntryPoint = "CreateCompatibleDC", CharSet=CharSet.Unicode)]
		private extern static IntPtr CreateCompatibleDC_CE(IntPtr hdc);
		[DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC", CharSet=CharSet.Unicode)]
		private extern static IntPtr CreateCompatibleDC_DK(IntPtr hdc);


		[DllImport("coredll.dll", EntryPoint = "DeleteDC", CharSet=CharSet.Unicode)]
		internal extern static bool DeleteDC_CE(IntPtr hdc);
		[DllImport("gdi32.dll", EntryPoint = "DeleteDC", CharSet=CharSet.Unicode)]
		internal extern static bool DeleteDC_DK(IntPtr hdc);


		[DllImport("coredll.dll", EntryPoint = "GetDC", CharSet=CharSet.Unicode)]
		private extern static IntPtr GetDC_CE(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "GetDC", CharSet=CharSet.Unicode)]
		private extern static IntPtr GetDC_DK(IntPtr hWnd);


		[DllImport("coredll.dll", EntryPoint = "ReleaseDC", CharSet=CharSet.Unicode)]
		private extern static int ReleaseDC_CE(IntPtr hWnd, IntPtr hDC);
		[DllImport("user32.dll", EntryPoint = "ReleaseDC", CharSet=CharSet.Unicode)]
		private extern static int ReleaseDC_DK(IntPtr hWnd, IntPtr hDC);


		[DllImport("coredll.dll", EntryPoint = "SelectObject", CharSet=CharSet.Unicode)]
		internal extern static IntPtr SelectObject_CE(IntPtr hdc, IntPtr hgdiobj);
		[DllImport("gdi32.dll", EntryPoint = "SelectObject", CharSet = CharSet.Unicode)]
		internal extern static IntPtr SelectObject_DK(IntPtr hdc, IntPtr hgdiobj);


		[DllImport("coredll.dll", EntryPoint = "BitBlt", CharSet=CharSet.Unicode)]
		internal extern static bool BitBlt_CE(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);
		[DllImport("gdi32.dll", EntryPoint = "BitBlt", CharSet = CharSet.Unicode)]
		internal extern static bool BitBlt_DK(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);


		[DllImport("coredll.dll", EntryPoint = "StretchBlt", CharSet=CharSet.Unicode)]
		internal extern static bool StretchBlt_CE(IntPtr hdcDest, int nXDest, int nYDest, int nWidthDest, int nHeightDest, IntPtr hdcSrc, int nXSrc, int nYSrc, int nWidthSrc, int nHeightSrc, int dwRop);
		[DllImport("gdi32.dll", EntryPoint = "StretchBlt", CharSet = CharSet.Unicode)]
		internal extern static bool StretchBlt_DK(IntPtr hdcDest, int nXDest, int nYDest, int nWidthDest, int nHeightDest, IntPtr hdcSrc, int nXSrc, int nYSrc, int nWidthSrc, int nHeightSrc, int dwRop);
		#endregion Long delegates wrapper

		#region Platform dependent wrappers

		private static AllocBmpDelegate _AllocBmp;
		private static FreeBmpDelegate _FreeBmp;

		static VirtualBitmap()
		{
			if(Environment.OSVersion.Platform == PlatformID.WinCE && Environment.OSVersion.Version.Major < 6) //WinCE OS support. WM 6 still does not support virtual memory with DIB sections. HTC Touch HD is example of device where CreateDIbSection fails when virtual memory is used
			{
				_AllocBmp = new AllocBmpDelegate(AllocBmpAtVirtualMem);
				_FreeBmp = new FreeBmpDelegate(FreeBmpVirtualMem);
			}
			else //Windows Desktop OS support
			{
				_AllocBmp = new AllocBmpDelegate(AllocBmpAtProcessMem);
				_FreeBmp = new FreeBmpDelegate(FreeBmpProcessMem);
			}
		}

		//paging file (memory is handled by the process)
		static IntPtr AllocBmpAtProcessMem(ref BITMAPINFO bi, int stride, ref IntPtr bits)
		{
			IntPtr hDC = GetDC(IntPtr.Zero);
			IntPtr hBitmap = CreateDIBSection(hDC, ref bi, 0, ref bits, IntPtr.Zero, 0);
			ReleaseDC(IntPtr.Zero, hDC);
			return hBitmap;
		}

		static Boolean FreeBmpProcessMem(IntPtr hBitmap, IntPtr bits)
		{
			return DeleteObject(hBitmap);
		}

		//pysical memory (memory is handled by our virtual memory manager)
		static IntPtr AllocBmpAtVirtualMem(ref BITMAPINFO bi, int stride, ref IntPtr bits)
		{
			bits = VirtualMemoryManager.Instance.AllocMemory((uint)bi.bmiHeader.biSizeImage);
			if(bits == IntPtr.Zero)
				return IntPtr.Zero;
			IntPtr hBitmap = CreateBitmapFromPointer(ref bi, stride, bits);
			if(hBitmap == IntPtr.Zero)
			{
				VirtualMemoryManager.Instance.FreeMemory(bits);
				bits = IntPtr.Zero;
			}
			return hBitmap;
		}

		static Boolean FreeBmpVirtualMem(IntPtr hBitmap, IntPtr bits)
		{
			Boolean ret = DeleteObject(hBitmap);
			if(bits != IntPtr.Zero)
				VirtualMemoryManager.Instance.FreeMemory(bits);
			return ret;
		}

		#endregion Platform dependent wrappers

		#region Extern wrappers

		static IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO pbmi, uint iUsage, ref IntPtr ppvBits, IntPtr hSection, uint dwOffset)
		{
			if(Environment.OSVersion.Platform == PlatformID.WinCE)
				return CreateDIBSection_CE(hdc, ref pbmi, iUsage, ref ppvBits, hSection, dwOffset);
			return CreateDIBSection_DK(hdc, ref pbmi, iUsage, ref ppvBits, hSection, dwOffset);
		}

		static Boolean DeleteObject(IntPtr hObject)
		{
			if(Environment.OSVersion.Platform == PlatformID.WinCE)
				return DeleteObject_CE(hObject);
			return DeleteObject_DK(hObject);
		}

		static IntPtr CreateCompatibleDC(IntPtr hdc)
		{
			if(Environment.OSVersion.Platform == PlatformID.WinCE)
				return CreateCompatibleDC_CE(hdc);
			return CreateCompatibleDC_DK(hdc);
		}

		internal static Boolean DeleteDC(IntPtr hdc)
		{
			if(Environment.OSVersion.Platform == PlatformID.WinCE)
				return DeleteDC_CE(hdc);
			return DeleteDC_DK(hdc);
		}

		static IntPtr GetDC(IntPtr hWnd)
		{
			if(Environment.OSVersion.Platform == PlatformID.WinCE)
				return GetDC_CE(hWnd);
			return GetDC_DK(hWnd);
		}

		static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			if(Environment.OSVersion.Platform == PlatformID.WinCE)
				return ReleaseDC_CE(hWnd, hDC);
			return ReleaseDC_DK(hWnd, hDC);
		}

		internal static IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj)
		{
			if(Environment.OSVersion.Platform == PlatformID.WinCE)
				return SelectObject_CE(hdc, hgdiobj);
			return SelectObject_DK(hdc, hgdiobj);
		}

		internal static Boolean BitBlt(IntPtr hdcDest, int nXDest, int nYDest,
			int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop)
		{
			if(Environment.OSVersion.Platform == PlatformID.WinCE)
				return BitBlt_CE(hdcDest, nXDest, nYDest, nWidth, nHeight, hdcSrc, nXSrc, nYSrc, dwRop);
			return BitBlt_DK(hdcDest, nXDest, nYDest, nWidth, nHeight, hdcSrc, nXSrc, nYSrc, dwRop);
		}

		internal static Boolean StretchBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidthDest, int nHeightDest, IntPtr hdcSrc, int nXSrc, int nYSrc, int nWidthSrc, int nHeightSrc, int dwRop)
		{
			if(Environment.OSVersion.Platform == PlatformID.WinCE)
				return StretchBlt_CE(hdcDest, nXDest, nYDest, nWidthDest, nHeightDest, hdcSrc, nXSrc, nYSrc, nWidthSrc, nHeightSrc, dwRop);
			return StretchBlt_DK(hdcDest, nXDest, nYDest, nWidthDest, nHeightDest, hdcSrc, nXSrc, nYSrc, nWidthSrc, nHeightSrc, dwRop);
		}

		#endregion Extern wrappers

		#region Get/Fill masks

		void SetMask(ref BITMAPINFO pbmi, PixelFormat pixelFormat)
		{
			switch(pixelFormat)
			{
				case PixelFormat.Format16bppRgb555:
					pbmi.bmiHeader.biCompression = BI_BITFIELDS;
					pbmi.mask1 = 0x7C00;
					pbmi.mask2 = 0x03E0;
					pbmi.mask3 = 0x001F;
					break;
				case PixelFormat.Format16bppRgb565:
					pbmi.bmiHeader.biCompression = BI_BITFIELDS;
					pbmi.mask1 = 0xF800;
					pbmi.mask2 = 0x07E0;
					pbmi.mask3 = 0x001F;
					break;

				case PixelFormat.Format24bppRgb:
				case PixelFormat.Format32bppRgb:
				default:
					pbmi.bmiHeader.biCompression = BI_RGB;
					pbmi.mask1 = 0;
					pbmi.mask2 = 0;
					pbmi.mask3 = 0;
					break;

			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Returns PixelFormat of the underlying bitmap.
		/// </summary>
		public PixelFormat PixelFormat
		{
			get
			{
				return m_pixelFormat;
			}
		}

		/// <summary>
		/// Returns HBitmap of the underlying bitmap.
		/// </summary>
		public IntPtr HBitmap
		{
			get
			{
				return m_hBitmap;
			}
		}

		/// <summary>
		/// Gets width of the underlying bitmap.
		/// </summary>
		public int Width
		{
			get
			{
				return this.m_width;
			}
		}

		/// <summary>
		/// Gets height of the underlying bitmap.
		/// </summary>
		public int Height
		{
			get
			{
				return this.m_height;
			}
		}

		/// <summary>
		/// Gets stride in bytes of the underlying bitmap.
		/// </summary>
		public int Stride
		{
			get
			{
				return m_stride;
			}
		}

		/// <summary>
		/// Gets pointer to the top-left pixels of the underlying bitmap.
		/// </summary>
		public IntPtr Scan0
		{
			get
			{
				return this.m_scan0;
			}
		}

		#endregion

		#region Methods

		internal IntPtr GetHdc()
		{
			if(m_hDC == IntPtr.Zero)
			{
				IntPtr hdc = GetDC(IntPtr.Zero);
				try
				{
					m_hDC = VirtualBitmap.CreateCompatibleDC(hdc);
					if(m_hDC != IntPtr.Zero)
						m_hOldObj = SelectObject(m_hDC, HBitmap);
				}
				finally
				{
					VirtualBitmap.ReleaseDC(IntPtr.Zero, hdc);
				}
			}
			return m_hDC;
		}

		/// <summary>
		/// Draws rectangle from source graphics object
		/// </summary>
		/// <param name="gr">The Graphics object, from which the rectangle should be blit</param>
		/// <param name="srcRect">The rectangle, which should be blitted</param>
		/// <param name="x">Destination X position</param>
		/// <param name="y">Destination Y position</param>
		public void BlitFrom(Graphics gr, Rectangle srcRect, int x, int y)
		{
			IntPtr hdcSrc = gr.GetHdc();
			try
			{
				IntPtr hdc = GetHdc();
				BitBlt(hdc, x, y, srcRect.Width, srcRect.Height, hdcSrc, srcRect.Left, srcRect.Top, SRCCOPY);
			}
			finally
			{
				if(hdcSrc != IntPtr.Zero)
					gr.ReleaseHdc(hdcSrc);
			}
		}

		/// <summary>
		/// Draws rectangle from source graphics object
		/// </summary>
		/// <param name="gr">The Graphics object, from which the rectangle should be blit</param>
		/// <param name="srcRect">The rectangle, which should be blitted</param>
		/// <param name="dstRect">Destination rectangle</param>
		public void BlitFrom(Graphics gr, Rectangle srcRect, Rectangle dstRect)
		{
			if(srcRect.Size == dstRect.Size)
			{
				BlitFrom(gr, srcRect, dstRect.X, dstRect.Y);
				return;
			}

			IntPtr hdcSrc = gr.GetHdc();
			try
			{
				IntPtr hdc = GetHdc();
				StretchBlt(hdc, dstRect.X, dstRect.Y, dstRect.Width, dstRect.Height, hdcSrc, srcRect.Left, srcRect.Top, srcRect.Width, srcRect.Height, SRCCOPY);
			}
			finally
			{
				if(hdcSrc != IntPtr.Zero)
					gr.ReleaseHdc(hdcSrc);
			}
		}

		/// <summary>
		/// Blends rectangle of the specified color and opacity with the destination.
		/// Supported pixel formats are Format16bppRgb565 and Format32bppRgb.
		/// </summary>
		/// <param name="rect">Destination rectangle</param>
		/// <param name="color">Color and opacity of the rectangle to be blended with destination</param>
		public void BlendRect(Rectangle rect, Color color)
		{
			BlendRect(rect.X, rect.Y, rect.Width, rect.Height, color);
		}

		/// <summary>
		/// Blends rectangle of the specified color and opacity with the destination.
		/// Supported pixel formats are Format16bppRgb565 and Format32bppRgb.
		/// </summary>
		/// <param name="xPos">Destination rectangle X position</param>
		/// <param name="yPos">Destination rectangle Y position</param>
		/// <param name="width">Destination rectangle width</param>
		/// <param name="height">Destination rectangle height</param>
		/// <param name="color">Color and opacity of the rectangle to be blended with destination</param>
		public unsafe void BlendRect(int xPos, int yPos, int width, int height, Color color)
		{
			if(m_pixelFormat != PixelFormat.Format16bppRgb565 && m_pixelFormat != PixelFormat.Format32bppRgb)
				return;
			bool rgb565 = m_pixelFormat == PixelFormat.Format16bppRgb565;

			int stride = Stride / (rgb565 ? 2 : 4);
			ushort* pdest16 = null;
			uint* pdest32 = null;
			if(rgb565)
				pdest16 = (ushort*)(((short*)(void*)Scan0) + (xPos + yPos * stride));
			else
				pdest32 = (uint*)(((int*)(void*)Scan0) + (xPos + yPos * stride));

			uint alpha = color.A;
			uint beta = (255 - alpha);
			uint r0 = color.R * alpha;
			uint g0 = color.G * alpha;
			uint b0 = color.B * alpha;
			for(int y = 0; y < height; y++)
			{
				for(int x = 0; x < width; x++)
				{
					if(rgb565)
					{
						uint pixel = pdest16[x];
						uint r1 = (pixel & 0xF800) >> 8;
						uint g1 = (pixel & 0x07E0) >> 3;
						uint b1 = (pixel & 0x001F) << 3;

						uint r = (r0 + r1 * beta) / 255;
						uint g = (g0 + g1 * beta) / 255;
						uint b = (b0 + b1 * beta) / 255;

						pdest16[x] = (ushort)((r << 8) & 0xF800 | (g << 3) & 0x07E0 | (b >> 3) & 0x001F); 
					}
					else
					{
						uint pixel = pdest32[x];
						uint r1 = (pixel & 0xFF0000) >> 16;
						uint g1 = (pixel & 0x00FF00) >> 8;
						uint b1 = (pixel & 0x0000FF);

						uint r = (r0 + r1 * beta) / 255;
						uint g = (g0 + g1 * beta) / 255;
						uint b = (b0 + b1 * beta) / 255;

						pdest32[x] = (r << 16) & 0xFF0000 | (g << 8) & 0x00FF00 | (b & 0x0000FF);
					}
				}
				if(rgb565)
					pdest16 += stride;
				else
					pdest32 += stride;
			}
		}

		/// <summary>
		/// Blends rectangle from source bitmap at the specified position(dstRect) with destination.
		/// </summary>
		/// <param name="dstRect">Destination rectangle</param>
		/// <param name="bmp">Source bitmap(must be in Format32bppArgb)</param>
		/// <param name="srcX">X position of rectangle in source bitmap</param>
		/// <param name="srcY">Y position of rectangle in source bitmap</param>
		/// <param name="mirror">Flipping mode of source image to be taken into account. It does not affect the position specified in dstRect</param>
		public unsafe void BlendRect(Rectangle dstRect, Bitmap bmp, int srcX, int srcY, BlendMirroring mirror)
		{
			BlendRect(dstRect.Left, dstRect.Top, dstRect.Width, dstRect.Height, bmp, srcX, srcY, mirror);
		}

		/// <summary>
		/// Blends rectangle from source bitmap at the specified position(dstRect) with destination.
		/// </summary>
		/// <param name="dstX">X position of the destination rectangle</param>
		/// <param name="dstY">Y position of the destination rectangle</param>
		/// <param name="w">Width of the destination rectangle</param>
		/// <param name="h">Height of the destination rectangle</param>
		/// <param name="bmp">Source bitmap(must be in Format32bppArgb)</param>
		/// <param name="srcX">X position of rectangle in source bitmap</param>
		/// <param name="srcY">Y position of rectangle in source bitmap</param>
		/// <param name="mirror">Flipping mode of source image to be taken into account. It does not affect the position specified in dstRect</param>
		public unsafe void BlendRect(int dstX, int dstY, int w, int h, Bitmap bmp, int srcX, int srcY, BlendMirroring mirror)
		{
			switch(m_pixelFormat)
			{
				case PixelFormat.Format16bppRgb565:
					BlendRect16(dstX, dstY, w, h, bmp, srcX, srcY, mirror);
					break;
				case PixelFormat.Format32bppRgb:
					BlendRect32(dstX, dstY, w, h, bmp, srcX, srcY, mirror);
					break;
			}
		}

		/// <summary>
		/// Blends rectangle from source bitmap at the specified position(dstRect) with destination.
		/// </summary>
		/// <param name="dstX">X position of the destination rectangle</param>
		/// <param name="dstY">Y position of the destination rectangle</param>
		/// <param name="w">Width of the destination rectangle</param>
		/// <param name="h">Height of the destination rectangle</param>
		/// <param name="bmp">Source bitmap(must be in Format32bppArgb)</param>
		/// <param name="srcX">X position of rectangle in source bitmap</param>
		/// <param name="srcY">Y position of rectangle in source bitmap</param>
		/// <param name="mirror">Flipping mode of source image to be taken into account. It does not affect the position specified in dstRect</param>
		/// <remarks>
		/// Destination pixel format must be Format16bppRgb565, otherwise nothing is drawn.
		/// Source pixel format must be Format32bppArgb.
		/// </remarks>
		public unsafe void BlendRect16(int dstX, int dstY, int w, int h, Bitmap bmp, int srcX, int srcY, BlendMirroring mirror)
		{
			if(m_pixelFormat != PixelFormat.Format16bppRgb565)
				return;

			BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppPArgb);
			try
			{
				int srcStride = bmpData.Stride / 4;
				int dstStride = m_stride / 2;

				uint*   pSrc = (uint*)bmpData.Scan0.ToPointer();
				ushort* pDst = (ushort*)(((short*)Scan0.ToPointer()) + (dstX + dstY * dstStride));

				if((mirror & BlendMirroring.Vertical) == 0) //no vertical flipping
					pSrc += srcY * srcStride; //move to the first row of the source rectangle
				else
				{
					pSrc += (bmp.Height - srcY - 1) * srcStride; //move to the mirrored row of the source rectangle
					srcStride = -srcStride; //reverse the stride
				}

				int x0, dx;
				if((mirror & BlendMirroring.Horizontal) != 0) //horizontal flipping
				{
					x0 = bmp.Width - srcX - 1;
					dx = -1;
				}
				else
				{
					x0 = srcX;
					dx = 1;
				}
				
				for(int y = h; y > 0; y--)
				{
					int xSrc = 0;
					int x = x0;
					while(xSrc < w)
					{
						uint x_src = pSrc[x];
						uint x_dst = pDst[xSrc];

						uint alpha = (x_src & 0xFF000000) >> 24;
						uint beta = (255 - alpha);
						uint r_src = (x_src & 0x00FF0000) >> 16;
						uint g_src = (x_src & 0x0000FF00) >> 8;
						uint b_src = (x_src & 0x000000FF);

						uint r_dst = (x_dst & 0xF800) >> 8;
						uint g_dst = (x_dst & 0x07E0) >> 3;
						uint b_dst = (x_dst & 0x001F) << 3;

						uint r = r_src + r_dst * beta / 255;
						uint g = g_src + g_dst * beta / 255;
						uint b = b_src + b_dst * beta / 255;

						pDst[xSrc] = (ushort)((r << 8) & 0xF800 | (g << 3) & 0x07E0 | (b >> 3) & 0x001F);
						xSrc++;
						x += dx;
					}

					pSrc += srcStride;
					pDst += dstStride;
				}

			}
			finally
			{
				bmp.UnlockBits(bmpData);
			}
		}

		/// <summary>
		/// Blends rectangle from source bitmap at the specified position(dstRect) with destination.
		/// </summary>
		/// <param name="dstX">X position of the destination rectangle</param>
		/// <param name="dstY">Y position of the destination rectangle</param>
		/// <param name="w">Width of the destination rectangle</param>
		/// <param name="h">Height of the destination rectangle</param>
		/// <param name="bmp">Source bitmap(must be in Format32bppArgb)</param>
		/// <param name="srcX">X position of rectangle in source bitmap</param>
		/// <param name="srcY">Y position of rectangle in source bitmap</param>
		/// <param name="mirror">Flipping mode of source image to be taken into account. It does not affect the position specified in dstRect</param>
		/// <remarks>
		/// Destination pixel format must be Format32bppRgb, otherwise nothing is drawn.
		/// Source pixel format must be Format32bppArgb.
		/// </remarks>
		public unsafe void BlendRect32(int dstX, int dstY, int w, int h, Bitmap bmp, int srcX, int srcY, BlendMirroring mirror)
		{
			if(m_pixelFormat != PixelFormat.Format32bppRgb)
				return;

			BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppPArgb);
			try
			{
				int srcStride = bmpData.Stride / 4;
				int dstStride = m_stride / 4;

				uint* pSrc = (uint*)bmpData.Scan0.ToPointer();
				uint* pDst = (uint*)(((int*)Scan0.ToPointer()) + (dstX + dstY * dstStride));

				if((mirror & BlendMirroring.Vertical) == 0) //no vertical flipping
					pSrc += srcY * srcStride; //move to the first row of the source rectangle
				else
				{
					pSrc += (bmp.Height - srcY - 1) * srcStride; //move to the mirrored row of the source rectangle
					srcStride = -srcStride; //reverse the stride
				}

				int x0, dx;
				if((mirror & BlendMirroring.Horizontal) != 0) //horizontal flipping
				{
					x0 = bmp.Width - srcX - 1;
					dx = -1;
				}
				else
				{
					x0 = srcX;
					dx = 1;
				}
				
				for(int y = h; y > 0; y--)
				{
					int xSrc = 0;
					int x = x0;
					while(xSrc < w)
					{
						uint x_src = pSrc[x];
						uint x_dst = pDst[xSrc];

						uint alpha = (x_src & 0xFF000000) >> 24;
						uint beta = (255 - alpha);
						uint r_src = (x_src & 0x00FF0000) >> 16;
						uint g_src = (x_src & 0x0000FF00) >> 8;
						uint b_src = (x_src & 0x000000FF);

						uint r_dst = (x_dst & 0x00FF0000) >> 16;
						uint g_dst = (x_dst & 0x0000FF00) >> 8;
						uint b_dst = (x_dst & 0x000000FF);

						uint r = r_src + r_dst * beta / 255;
						uint g = g_src + g_dst * beta / 255;
						uint b = b_src + b_dst * beta / 255;

						pDst[xSrc] = (r << 16) & 0xFF0000 | (g << 8) & 0x00FF00 | (b & 0x0000FF);
						xSrc++;
						x += dx;
					}

					pSrc += srcStride;
					pDst += dstStride;
				}

			}
			finally
			{
				bmp.UnlockBits(bmpData);
			}
		}

		#endregion
	}
}
