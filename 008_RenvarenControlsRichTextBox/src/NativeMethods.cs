/*
 * The window calls, messages, structures and flags through which RichTextBox and RichInkCtrl
 * drive the native rich edit window. A NativeMethods instance holds the handle of one child
 * window and sends it messages; structures that travel in a message are copied to unmanaged
 * memory for the call and back after it.
 */
using System;
using System.Runtime.InteropServices;

namespace Renvaren.Controls.RichTextBox
{
	internal class NativeMethods
	{
		#region External functions
		[DllImport("kernel32.dll")]
		static extern IntPtr LoadLibrary(string name);
		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		static extern IntPtr CreateWindowExW(uint exStyle, string className, string windowName, uint style,
			int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);
		[DllImport("user32.dll")]
		static extern int DestroyWindow(IntPtr hWnd);
		[DllImport("user32.dll")]
		static extern IntPtr SendMessageW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
		static extern IntPtr SendMessageStr(IntPtr hWnd, int msg, IntPtr wParam, string lParam);
		[DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
		static extern IntPtr SendMessageStrW(IntPtr hWnd, int msg, string wParam, IntPtr lParam);
		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		static extern IntPtr SendMessageRef(IntPtr hWnd, int msg, ref int wParam, ref int lParam);
		[DllImport("user32.dll")]
		static extern IntPtr SetWindowLongPtrW(IntPtr hWnd, int index, IntPtr value);
		[DllImport("user32.dll")]
		static extern IntPtr GetWindowLongPtrW(IntPtr hWnd, int index);
		[DllImport("user32.dll")]
		static extern IntPtr CallWindowProcW(IntPtr proc, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll")]
		static extern IntPtr DefWindowProcW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll", EntryPoint = "SetWindowPos")]
		static extern int SetWindowPosNative(IntPtr hWnd, IntPtr after, int x, int y, int cx, int cy, uint flags);
		[DllImport("user32.dll", EntryPoint = "SetFocus")]
		static extern IntPtr SetFocusNative(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "GetDC")]
		static extern IntPtr GetDCNative(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		static extern int ReleaseDCNative(IntPtr hWnd, IntPtr hDC);
		[DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
		static extern int GetDeviceCapsNative(IntPtr hDC, int index);
		#endregion

		public IntPtr Handle { get; set; }

		public static NativeMethods Create()
		{
			return new NativeMethods();
		}

		public IntPtr LoadDLL(string name)
		{
			return LoadLibrary(name);
		}

		/// <summary>
		/// Creates the child window; once it exists, this instance sends its messages there.
		/// </summary>
		public IntPtr CreateWindow(uint exStyle, string className, string windowName, uint style, int x, int y, int width, int height, IntPtr parent)
		{
			IntPtr hWnd = CreateWindowExW(exStyle, className, windowName, style, x, y, width, height, parent, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
			if (hWnd != IntPtr.Zero)
				Handle = hWnd;
			return hWnd;
		}

		public void DestroyWindow()
		{
			DestroyWindow(Handle);
		}

		public IntPtr SendMessage(EMMessage msg, int wParam, int lParam)
		{
			return SendMessageW(Handle, (int)msg, (IntPtr)wParam, (IntPtr)lParam);
		}

		public IntPtr SendMessage(EMMessage msg, int wParam, IntPtr lParam)
		{
			return SendMessageW(Handle, (int)msg, (IntPtr)wParam, lParam);
		}

		public IntPtr SendMessage(IntPtr hWnd, EMMessage msg, int wParam, int lParam)
		{
			return SendMessageW(hWnd, (int)msg, (IntPtr)wParam, (IntPtr)lParam);
		}

		public IntPtr SendMessage(EMMessage msg, ref int wParam, ref int lParam)
		{
			return SendMessageRef(Handle, (int)msg, ref wParam, ref lParam);
		}

		public IntPtr SendMessage(EMMessage msg, int wParam, string lParam)
		{
			return SendMessageStr(Handle, (int)msg, (IntPtr)wParam, lParam);
		}

		public IntPtr SendMessage(EMMessage msg, string wParam, int lParam)
		{
			return SendMessageStrW(Handle, (int)msg, wParam, (IntPtr)lParam);
		}

		public IntPtr SendMessage(EMMessage msg, int wParam, TEXTRANGE lParam)
		{
			IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TEXTRANGE)));
			try
			{
				Marshal.StructureToPtr(lParam, p, false);
				return SendMessageW(Handle, (int)msg, (IntPtr)wParam, p);
			}
			finally
			{
				Marshal.FreeHGlobal(p);
			}
		}

		/// <summary>
		/// Sends EM_STREAMIN or EM_STREAMOUT with an EDITSTREAM naming the callback and cookie, and
		/// returns the error the window left in it (0 when the transfer succeeded).
		/// </summary>
		public int SendStreamMsg(EMMessage msg, EditStreamCallback callback, ContentType flags, int cookie)
		{
			EDITSTREAM es = new EDITSTREAM();
			es.dwCookie = (IntPtr)cookie;
			es.pfnCallback = Marshal.GetFunctionPointerForDelegate(callback);
			IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EDITSTREAM)));
			try
			{
				Marshal.StructureToPtr(es, p, false);
				SendMessageW(Handle, (int)msg, (IntPtr)(int)flags, p);
				es = (EDITSTREAM)Marshal.PtrToStructure(p, typeof(EDITSTREAM));
				GC.KeepAlive(callback);
				return es.dwError;
			}
			finally
			{
				Marshal.FreeHGlobal(p);
			}
		}

		public nint SetWindowLong(IntPtr hWnd, GetWindowLongCommand index, nint value)
		{
			return SetWindowLongPtrW(hWnd, (int)index, value);
		}

		public nint SetWindowLong(IntPtr hWnd, GetWindowLongCommand index, uint value)
		{
			return SetWindowLongPtrW(hWnd, (int)index, (IntPtr)(long)value);
		}

		public uint GetWindowLong(GetWindowLongCommand index)
		{
			return (uint)(long)GetWindowLongPtrW(Handle, (int)index);
		}

		public int CallWindowProc(nint prev, IntPtr hWnd, WM msg, int wParam, int lParam)
		{
			return (int)CallWindowProcW(prev, hWnd, (int)msg, (IntPtr)wParam, (IntPtr)lParam);
		}

		public int DefWindowProc(WM msg, int wParam, int lParam)
		{
			return (int)DefWindowProcW(Handle, (int)msg, (IntPtr)wParam, (IntPtr)lParam);
		}

		public void SetWindowPos(IntPtr after, int x, int y, int cx, int cy, uint flags)
		{
			SetWindowPosNative(Handle, after, x, y, cx, cy, flags);
		}

		public void SetFocus()
		{
			SetFocusNative(Handle);
		}

		public IntPtr GetDC(IntPtr hWnd)
		{
			return GetDCNative(hWnd);
		}

		public void ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			ReleaseDCNative(hWnd, hDC);
		}

		public int GetDeviceCaps(IntPtr hDC, int index)
		{
			return GetDeviceCapsNative(hDC, index);
		}
	}

	internal delegate int WndProcDelegate(IntPtr hWnd, WM msg, int wParam, int lParam);
	internal delegate int EditStreamCallback(IntPtr dwCookie, IntPtr buf, int cb, ref int transferred);

	internal enum WM
	{
		WM_DESTROY = 0x0002, WM_SETFOCUS = 0x0007, WM_KILLFOCUS = 0x0008, WM_SETTEXT = 0x000C,
		WM_PAINT = 0x000F, WM_SETCURSOR = 0x0020, WM_NOTIFY = 0x004E, WM_KEYDOWN = 0x0100,
		WM_KEYUP = 0x0101, WM_KEYCHAR = 0x0102, WM_COMMAND = 0x0111, WM_HSCROLL = 0x0114,
		WM_VSCROLL = 0x0115, WM_MOUSEFIRST = 0x0200, WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202,
		WM_LBUTTONDBLCLK = 0x0203, WM_RBUTTONDOWN = 0x0204, WM_RBUTTONUP = 0x0205,
		WM_RBUTTONDBLCLK = 0x0206, WM_CUT = 0x0300, WM_PASTE = 0x0302, WM_CLEAR = 0x0303,
		EM_REPLACESEL = 0x00C2, EM_UNDO = 0x00C7, EM_REDO = 0x0454,
		// RichInk's undo and redo events (WM_USER + 0x120, + 0x121)
		EM_UNDOEVENT = 0x0520, EM_REDOEVENT = 0x0521
	}

	internal enum EMMessage
	{
		WM_SETTEXT = 0x000C, WM_GETTEXTLENGTH = 0x000E, WM_CUT = 0x0300, WM_COPY = 0x0301,
		WM_PASTE = 0x0302, WM_CLEAR = 0x0303,
		EM_GETSEL = 0x00B0, EM_SETSEL = 0x00B1, EM_SCROLLCARET = 0x00B7, EM_SETMODIFY = 0x00B9,
		EM_REPLACESEL = 0x00C2, EM_CANUNDO = 0x00C6, EM_UNDO = 0x00C7, EM_EMPTYUNDOBUFFER = 0x00CD,
		EM_CANPASTE = 0x0432, EM_GETCHARFORMAT = 0x043A, EM_GETPARAFORMAT = 0x043D,
		EM_GETSELTEXT = 0x043E, EM_SETBKGNDCOLOR = 0x0443, EM_SETCHARFORMAT = 0x0444,
		EM_SETEVENTMASK = 0x0445, EM_SETPARAFORMAT = 0x0447, EM_STREAMIN = 0x0449,
		EM_STREAMOUT = 0x044A, EM_GETTEXTRANGE = 0x044B, EM_SETOPTIONS = 0x044D, EM_REDO = 0x0454,
		EM_CANREDO = 0x0455, EM_AUTOURLDETECT = 0x045B, EM_GETZOOM = 0x04E0, EM_SETZOOM = 0x04E1,
		// RichInk's zoom in percent (WM_USER + 0x122, + 0x123)
		EM_GETZOOMPERCENT = 0x0522, EM_SETZOOMPERCENT = 0x0523
	}

	internal enum ENNotification
	{
		EN_CHANGE = 0x0300, EN_SELCHANGE = 0x0702, EN_DROPFILES = 0x0703, EN_PROTECTED = 0x0704,
		EN_LINK = 0x070B
	}

	[Flags]
	internal enum ContentType
	{
		SF_TEXT = 0x0001, SF_RTF = 0x0002, SF_UNICODE = 0x0010, SF_UTEXT = SF_TEXT | SF_UNICODE,
		SF_SELECTION = 0x8000
	}

	[Flags]
	internal enum CharFormatMask : uint
	{
		CFM_BOLD = 0x00000001, CFM_ITALIC = 0x00000002, CFM_UNDERLINE = 0x00000004,
		CFM_STRIKEOUT = 0x00000008, CFM_BACKCOLOR = 0x04000000, CFM_CHARSET = 0x08000000,
		CFM_FACE = 0x20000000, CFM_COLOR = 0x40000000, CFM_SIZE = 0x80000000
	}

	internal enum CharFormatRange
	{
		SCF_SELECTION = 0x0001, SCF_ALL = 0x0004
	}

	[Flags]
	internal enum EventMask
	{
		ENM_CHANGE = 0x00000001, ENM_SELCHANGE = 0x00080000, ENM_PROTECTED = 0x00200000,
		ENM_LINK = 0x04000000
	}

	[Flags]
	internal enum EditControlOptions
	{
		ECO_AUTOWORDSELECTION = 0x0001, ECO_NOHIDESEL = 0x0100, ECO_READONLY = 0x0800
	}

	[Flags]
	internal enum WindowStyles : uint
	{
		ES_MULTILINE = 0x0004, ES_AUTOVSCROLL = 0x0040, ES_AUTOHSCROLL = 0x0080, ES_NOHIDESEL = 0x0100,
		ES_READONLY = 0x0800, WS_TABSTOP = 0x00010000, WS_HSCROLL = 0x00100000,
		WS_VSCROLL = 0x00200000, WS_BORDER = 0x00800000, WS_DISABLED = 0x08000000,
		WS_VISIBLE = 0x10000000, WS_CHILD = 0x40000000
	}

	[Flags]
	internal enum WindowStylesEx : uint
	{
		WS_EX_LEFT = 0x00000000, WS_EX_STATICEDGE = 0x00020000
	}

	internal enum GetWindowLongCommand
	{
		GWL_WNDPROC = -4, GWL_STYLE = -16
	}

	internal enum NumberingType : short
	{
		pfnNONE = 0, pfnBULLET = 1
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	internal struct EDITSTREAM
	{
		public IntPtr dwCookie;
		public int dwError;
		public IntPtr pfnCallback;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct CHARRANGE
	{
		public int cpMin;
		public int cpMax;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct TEXTRANGE
	{
		public int cpMin;
		public int cpMax;
		public IntPtr lpstrText;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct NMHDR
	{
		public IntPtr hwndFrom;
		public IntPtr idFrom;
		public int code;
	}

	/// <summary>
	/// EN_SELCHANGE: the header, then the new selection.
	/// </summary>
	internal struct SELCHANGE
	{
		public int cpMin;
		public int cpMax;

		public static SELCHANGE FromLPARAM(IntPtr lParam)
		{
			int at = Marshal.SizeOf(typeof(NMHDR));
			SELCHANGE sc = new SELCHANGE();
			sc.cpMin = Marshal.ReadInt32(lParam, at);
			sc.cpMax = Marshal.ReadInt32(lParam, at + 4);
			return sc;
		}
	}

	/// <summary>
	/// ENLINK as a 64-bit process lays it out (packed to 4 bytes), read field by field by
	/// ENLINK.FromENLINK64.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct ENLINK64
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
		public byte[] contents;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct CHARFORMATW
	{
		public int cbSize;
		public CharFormatMask dwMask;
		public int dwEffects;
		public int yHeight;
		public int yOffset;
		public int crTextColor;
		public byte bCharSet;
		public byte bPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string szFaceName;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct CHARFORMAT2W
	{
		public int cbSize;
		public CharFormatMask dwMask;
		public int dwEffects;
		public int yHeight;
		public int yOffset;
		public int crTextColor;
		public byte bCharSet;
		public byte bPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string szFaceName;
		public short wWeight;
		public short sSpacing;
		public int crBackColor;
		public int lcid;
		public int dwReserved;
		public short sStyle;
		public short wKerning;
		public byte bUnderlineType;
		public byte bAnimation;
		public byte bRevAuthor;
		public byte bReserved1;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct PARAFORMAT
	{
		public int cbSize;
		public int dwMask;
		public NumberingType wNumbering;
		public short wReserved;
		public int dxStartIndent;
		public int dxRightIndent;
		public int dxOffset;
		public short wAlignment;
		public short cTabCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public int[] rgxTabs;
	}

	/// <summary>
	/// A buffer of UTF-16 characters that a window (created by NativeMethods as a Unicode window)
	/// fills through a pointer: AllocCoTaskMem hands out unmanaged memory of the buffer's size,
	/// PutCoTaskMem takes the window's characters back, GetString returns them up to the first NUL.
	/// </summary>
	internal class CharBuffer
	{
		private char[] mBuffer;

		public static CharBuffer CreateBuffer(int size)
		{
			CharBuffer b = new CharBuffer();
			b.mBuffer = new char[size];
			return b;
		}

		public IntPtr AllocCoTaskMem()
		{
			return Marshal.AllocCoTaskMem(mBuffer.Length * 2);
		}

		public void PutCoTaskMem(IntPtr mem)
		{
			Marshal.Copy(mem, mBuffer, 0, mBuffer.Length);
		}

		public string GetString()
		{
			int end = Array.IndexOf(mBuffer, '\0');
			return new string(mBuffer, 0, end < 0 ? mBuffer.Length : end);
		}
	}
}
