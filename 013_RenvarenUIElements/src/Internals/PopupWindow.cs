/*
 * Hosts a WinForms control inside a native top-level popup window, so the control can float above
 * other windows. It also hides that window when activation, mouse capture or cancel-mode moves
 * elsewhere. Native calls go through a nested helper that picks coredll or user32 on each call,
 * depending on whether the OS is Windows CE. Show creates the window on its first call, reparents
 * the child control into it and replaces its window procedure with a managed delegate. Later calls
 * only show or hide the window. Bounds, Location and Size cache their values and pass them to the
 * native window only once it exists, so they can be set before Show. The replaced procedure raises
 * Deactivated and hides the popup, then forwards every message to the previous procedure.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Renvaren.UIElements.Internals
{
	/// <summary>
	/// Top-level popup window hosting a child control.
	/// </summary>
	internal class PopupWindow : IDisposable
	{
		#region NativeMethods

		/// <summary>
		/// Each public wrapper tests UnderCE on every call and forwards the same arguments to the
		/// matching coredll or user32 import.
		/// </summary>
		private static class NativeMethods
		{
			#region import

			#region CE

			// coredll.DLL Interface
			private const string DllNameCE = "coredll.dll";

			[DllImport(DllNameCE, EntryPoint = "CreateWindowEx", CharSet = CharSet.Unicode)]
			public static extern IntPtr CreateWindowExCE(ExtWndStyle dwExStyle, string lpClassName, string lpWindowName, WndStyle dwStyle, int X, int Y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);
			[DllImport(DllNameCE, EntryPoint = "DestroyWindow")]
			public static extern int DestroyWindowCE(IntPtr hWnd);
			[DllImport(DllNameCE, EntryPoint = "SetParent")]
			public static extern IntPtr SetParentCE(IntPtr hwnd, IntPtr hwndParent);
			[DllImport(DllNameCE, EntryPoint = "SetWindowPos")]
			public static extern int SetWindowPosCE(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int dx, int dy, SetWindowPosFlags fuFlags);
			[DllImport(DllNameCE, EntryPoint = "SetWindowLong")]
			public static extern IntPtr SetWindowLongCE(IntPtr hWnd, GetWindowLongCommand cmd, IntPtr val);
			[DllImport(DllNameCE, EntryPoint = "CallWindowProc")]
			public static extern IntPtr CallWindowProcCE(IntPtr prevWndFunc, IntPtr hWnd, WM msg, IntPtr wParam, IntPtr lParam);

			[DllImport(DllNameCE, EntryPoint = "ShowWindow")]
			public static extern int ShowWindowCE(IntPtr hWnd, ShowWindowFlags flags);

			#endregion CE

			#region W32
			// user32.DLL Interface
			private const string DllNameW32 = "user32.dll";

			[DllImport(DllNameW32, EntryPoint = "CreateWindowEx", CharSet = CharSet.Unicode)]
			public static extern IntPtr CreateWindowExW32(ExtWndStyle dwExStyle, string lpClassName, string lpWindowName, WndStyle dwStyle, int X, int Y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);
			[DllImport(DllNameW32, EntryPoint = "DestroyWindow")]
			public static extern int DestroyWindowW32(IntPtr hWnd);
			[DllImport(DllNameW32, EntryPoint = "SetParent")]
			public static extern IntPtr SetParentW32(IntPtr hwnd, IntPtr hwndParent);
			[DllImport(DllNameW32, EntryPoint = "SetWindowPos")]
			public static extern int SetWindowPosW32(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int dx, int dy, SetWindowPosFlags fuFlags);
			[DllImport(DllNameW32, EntryPoint = "SetWindowLong")]
			public static extern IntPtr SetWindowLongW32(IntPtr hWnd, GetWindowLongCommand cmd, IntPtr val);
			[DllImport(DllNameW32, EntryPoint = "SetWindowLongPtr")]
			public static extern IntPtr SetWindowLongPtrW32(IntPtr hWnd, GetWindowLongCommand cmd, IntPtr val);
			[DllImport(DllNameW32, EntryPoint = "CallWindowProc")]
			public static extern IntPtr CallWindowProcW32(IntPtr prevWndFunc, IntPtr hWnd, WM msg, IntPtr wParam, IntPtr lParam);

			[DllImport(DllNameW32, EntryPoint = "ShowWindow")]
			public static extern int ShowWindowW32(IntPtr hWnd, ShowWindowFlags flags);

			#endregion W32

			#endregion import

			#region OS

			/// <summary>
			/// Read again on each call rather than cached; true only when Environment.OSVersion
			/// reports PlatformID.WinCE.
			/// </summary>
			public static bool UnderCE { get { return System.Environment.OSVersion.Platform == PlatformID.WinCE; } }

			public static int ShowWindow(IntPtr hWnd, ShowWindowFlags flags)
			{
				if (UnderCE)
					return ShowWindowCE(hWnd, flags);
				else
					return ShowWindowW32(hWnd, flags);
			}

			public static IntPtr CreateWindowEx(ExtWndStyle dwExStyle, string lpClassName, string lpWindowName, WndStyle dwStyle, int X, int Y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam)
			{
				if (UnderCE)
					return CreateWindowExCE(dwExStyle, lpClassName, lpWindowName, dwStyle, X, Y, nWidth, nHeight, hWndParent, hMenu, hInstance, lpParam);
				else
					return CreateWindowExW32(dwExStyle, lpClassName, lpWindowName, dwStyle, X, Y, nWidth, nHeight, hWndParent, hMenu, hInstance, lpParam);
			}

			public static int DestroyWindow(IntPtr hWnd)
			{
				if (UnderCE)
					return DestroyWindowCE(hWnd);
				else
					return DestroyWindowW32(hWnd);
			}

			public static IntPtr SetParent(IntPtr hwnd, IntPtr hwndParent)
			{
				if (UnderCE)
					return SetParentCE(hwnd, hwndParent);
				else
					return SetParentW32(hwnd, hwndParent);
			}

			public static int SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int dx, int dy, SetWindowPosFlags fuFlags)
			{
				if (UnderCE)
					return SetWindowPosCE(hwnd, hwndInsertAfter, x, y, dx, dy, fuFlags);
				else
					return SetWindowPosW32(hwnd, hwndInsertAfter, x, y, dx, dy, fuFlags);
			}

			/// <summary>
			/// On CE this always uses SetWindowLong. On the desktop it chooses by pointer size: in
			/// a 64-bit process (IntPtr.Size 8) it calls SetWindowLongPtr, because a function
			/// pointer does not fit a 32-bit LONG. The return value is the previous value, which
			/// for GWL_WNDPROC is the old window procedure.
			/// </summary>
			public static IntPtr SetWindowLong(IntPtr hWnd, GetWindowLongCommand cmd, IntPtr val)
			{
				if (UnderCE)
					return SetWindowLongCE(hWnd, cmd, val);
				else if (IntPtr.Size == 8)
					return SetWindowLongPtrW32(hWnd, cmd, val);
				else
					return SetWindowLongW32(hWnd, cmd, val);
			}

			public static IntPtr CallWindowProc(IntPtr prevWndFunc, IntPtr hWnd, WM msg, IntPtr wParam, IntPtr lParam)
			{
				if (UnderCE)
					return CallWindowProcCE(prevWndFunc, hWnd, msg, wParam, lParam);
				else
					return CallWindowProcW32(prevWndFunc, hWnd, msg, wParam, lParam);
			}

			#endregion OS

			#region flags

			public enum GetWindowLongCommand
			{
				/// <summary>
				/// Index of the window-procedure slot, used to install NativeWndProc.
				/// </summary>
				GWL_WNDPROC = -4,
			}

			/// <summary>
			/// Messages not listed here still reach NativeWndProc as raw values cast to this enum
			/// and fall through its switch.
			/// </summary>
			public enum WM
			{
				WM_ACTIVATE = 0x0006,
				WM_SETFOCUS = 0x0007,
				WM_PAINT = 0x000F,

				WM_CANCELMODE = 0x001f,

				WM_WINDOWPOSCHANGED = 0x0047,

				WM_CAPTURECHANGED = 0x0215,
			}

			public enum ShowWindowFlags
			{
				SW_HIDE = 0,
				SW_SHOW = 5,
			}


			[Flags()]
			public enum WndStyle : uint
			{
				WS_CHILD = 0x40000000,				// Child window. Cannot be used with WS_POPUP. 
				WS_VISIBLE = 0x10000000,			// Initially visible window. 

				WS_CLIPSIBLINGS = 0x04000000,	// Clips child windows relative to each other; that is, when a particular child window receives a WM_PAINT message, the WS_CLIPSIBLINGS style clips all other overlapping child windows out of the region of the child window to be updated. If WS_CLIPSIBLINGS is not given and child windows overlap, when you draw within the client area of a child window, it is possible to draw within the client area of a neighboring child window. For use with the WS_CHILD style only. 
				WS_CLIPCHILDREN = 0x02000000,	// Excludes the area occupied by child windows when drawing occurs within the parent window. This style is used when creating the parent window. 
				WS_BORDER = 0x00800000,				// The window has a thin-line border. 

				WS_POPUP = 0x80000000,				// Pop-up window. Cannot be used with the WS_CHILD style. 
			}

			[Flags()]
			public enum ExtWndStyle : uint
			{
				WS_EX_TOPMOST = 0x00000008,				// The window should be placed above all non-topmost windows and should stay above them, even when the window is deactivated. To add or remove this style, use the SetWindowPos function. 
				WS_EX_TOOLWINDOW = 0x00000080,		// The window is intended to be used as a floating toolbar. 
				WS_EX_ABOVESTARTUP = 0x20000000		// Above the STARTUP window. 
			}

			[Flags]
			public enum SetWindowPosFlags : uint
			{
				None = 0,

				SWP_NOSIZE = 0x0001,

				SWP_NOMOVE = 0x0002,

				SWP_NOZORDER = 0x0004,

				SWP_NOACTIVATE = 0x0010,

				SWP_FRAMECHANGED = 0x0020,	// The frame changed: send WM_NCCALCSIZE 
				SWP_SHOWWINDOW = 0x0040,
				SWP_HIDEWINDOW = 0x0080,
				SWP_NOOWNERZORDER = 0x0200,	// Don't do owner Z ordering 

				SWP_NOSTARTUP = 0x4000000,
				SWP_STARTUP = 0x8000000,
			}

			#endregion

			public static readonly IntPtr HWND_DESKTOP = IntPtr.Zero;

			/// <summary>
			/// Used as the insert-after handle in SetWindowPos, so moves that lack SWP_NOZORDER
			/// also raise the window to the top of the Z order.
			/// </summary>
			public static readonly IntPtr HWND_TOP = IntPtr.Zero;

			public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);

		}
		#endregion

		/// <summary>
		/// Handle of the owner control's top-level form, or zero; WM_ACTIVATE does not deactivate
		/// the popup when activation goes to this window.
		/// </summary>
		private IntPtr _hOwnerWnd = IntPtr.Zero;

		/// <summary>
		/// Zero until Show creates the window and again after Dispose; setters test it to decide
		/// whether to call native code or only cache.
		/// </summary>
		private IntPtr _hWnd = IntPtr.Zero;

		/// <summary>
		/// Tracked separately from the native window, which survives Hide and is reused by the next
		/// Show.
		/// </summary>
		private bool _Visible = false;

		private Rectangle _Bounds = new Rectangle();

		private Control _ChildCtrl = null;

		/// <summary>
		/// Keeps the window-procedure delegate reachable so the GC cannot collect it while native
		/// code holds its function pointer; it is pinned under CE.
		/// </summary>
		private GCHandle _WndProcHandle;

		/// <summary>
		/// Previous window procedure returned by SetWindowLong; NativeWndProc forwards every
		/// message to it.
		/// </summary>
		private IntPtr _OldWndProc = IntPtr.Zero;

		/// <summary>
		/// Only stores the child and owner; no native window exists until Show.
		/// </summary>
		public PopupWindow(Control ctrl, Control ownerCtrl)
		{
			SetChildCtrl(ctrl, ownerCtrl);
		}

		/// <summary>
		/// Dispose(false) only clears fields and touches neither the child control nor the native
		/// window.
		/// </summary>
		~PopupWindow()
		{
			Dispose(false);
		}

		/// <summary>
		/// GC.SuppressFinalize is not called, so the finalizer still runs later, but it then only
		/// clears fields that are already cleared.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// The handle is freed only after DestroyWindow, so the delegate stays alive while
		/// destruction messages still go through NativeWndProc.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(_ChildCtrl != null)
					_ChildCtrl.Dispose();

				if (_hWnd != IntPtr.Zero)
					NativeMethods.DestroyWindow(_hWnd);

				if (_WndProcHandle.IsAllocated)
					_WndProcHandle.Free();
			}

			_ChildCtrl = null;
			_hWnd = IntPtr.Zero;
		}

		public IntPtr Handle { get { return _hWnd; } }

		public Control ChildCtrl { get { return _ChildCtrl; } }

		/// <summary>
		/// Passing the current child again returns at once without updating the owner. Replacing
		/// the child disposes the previous one. If the window already exists, the new child is
		/// reparented into it at once; otherwise Show does that.
		/// </summary>
		public void SetChildCtrl(Control ctrl, Control ownerCtrl)
		{
			if (ctrl == _ChildCtrl)
				return;

			if (_ChildCtrl != null)
				_ChildCtrl.Dispose();
			_ChildCtrl = ctrl;

			// A null owner, or an owner with no top-level control, leaves the owner handle zero.
			_hOwnerWnd = ownerCtrl == null ? IntPtr.Zero : (ownerCtrl.TopLevelControl == null ? IntPtr.Zero : ownerCtrl.TopLevelControl.Handle);

			if (_hWnd != IntPtr.Zero)
				NativeMethods.SetParent(_ChildCtrl.Handle, _hWnd);
		}

		public Rectangle Bounds
		{
			get { return _Bounds; }
			set
			{
				if (value != _Bounds)
				{
					Rectangle newBounds = value;
					if (_hWnd != IntPtr.Zero)
					{
						// Sends only the parts that changed. Example: (10,10,100,50) to
						// (20,10,100,50) keeps the size, giving SWP_NOSIZE alone, so the window
						// moves and is raised to the top.
						NativeMethods.SetWindowPosFlags flags = (NativeMethods.SetWindowPosFlags)((_Bounds.Size == newBounds.Size? (uint)NativeMethods.SetWindowPosFlags.SWP_NOSIZE: 0) | 
							(_Bounds.Location == newBounds.Location? (uint)NativeMethods.SetWindowPosFlags.SWP_NOMOVE: 0)
							);
						NativeMethods.SetWindowPos(_hWnd, NativeMethods.HWND_TOP, newBounds.X, newBounds.Y, newBounds.Width, newBounds.Height, flags);
					}
					// Cached even when no window exists, because Show uses _Bounds as the creation
					// rectangle.
					_Bounds = newBounds;
				}
			}
		}

		public Point Location
		{
			get { return _Bounds.Location; }
			set
			{
				if (value != this.Location)
				{
					Point newPos = value;
					if (_hWnd != IntPtr.Zero)
					{
						// SWP_NOSIZE makes the zero width and height ignored, and SWP_NOZORDER
						// leaves the stacking order alone.
						NativeMethods.SetWindowPosFlags flags = NativeMethods.SetWindowPosFlags.SWP_NOSIZE | NativeMethods.SetWindowPosFlags.SWP_NOZORDER;
						NativeMethods.SetWindowPos(_hWnd, NativeMethods.HWND_TOP, newPos.X, newPos.Y, 0, 0, flags);
					}
					// Assigning X and Y directly works because _Bounds is a field, not a property
					// returning a copy.
					_Bounds.X = newPos.X;
					_Bounds.Y = newPos.Y;
				}
			}
		}

		public Size Size
		{
			get { return _Bounds.Size; }
			set
			{
				if (value != this.Size)
				{
					Size newSize = value;
					if (_hWnd != IntPtr.Zero)
					{
						// SWP_NOMOVE makes the zero x and y ignored.
						NativeMethods.SetWindowPosFlags flags = NativeMethods.SetWindowPosFlags.SWP_NOMOVE | NativeMethods.SetWindowPosFlags.SWP_NOZORDER;
						NativeMethods.SetWindowPos(_hWnd, NativeMethods.HWND_TOP, 0, 0, newSize.Width, newSize.Height, flags);
					}
					_Bounds.Width = newSize.Width;
					_Bounds.Height = newSize.Height;
				}
			}
		}

		public bool Visible
		{
			get { return _Visible; }
			set
			{
				if (value != _Visible)
				{
					if (value)
						Show();
					else
						Hide();
				}
			}
		}

		/// <summary>
		/// On the first call this creates the window and installs the window procedure; on later
		/// calls it only shows the existing window.
		/// </summary>
		public void Show()
		{
			if (_hWnd == IntPtr.Zero)
			{
				// WS_VISIBLE is absent, so the window is created hidden and first appears through
				// SWP_SHOWWINDOW after the child is inside it.
				NativeMethods.WndStyle style = NativeMethods.WndStyle.WS_CLIPSIBLINGS | NativeMethods.WndStyle.WS_CLIPCHILDREN | NativeMethods.WndStyle.WS_POPUP;
				NativeMethods.ExtWndStyle exStyle = NativeMethods.ExtWndStyle.WS_EX_TOPMOST | NativeMethods.ExtWndStyle.WS_EX_TOOLWINDOW;
				exStyle |= NativeMethods.ExtWndStyle.WS_EX_ABOVESTARTUP;
				IntPtr parent = IntPtr.Zero;

				// A zero parent makes this a top-level window of the predefined "static" class, so
				// _Bounds is taken as screen coordinates.
				_hWnd = NativeMethods.CreateWindowEx(exStyle, "static", "", style, _Bounds.X, _Bounds.Y, _Bounds.Width, _Bounds.Height, parent, (IntPtr)0, (IntPtr)0, (IntPtr)0);
				if (_hWnd != IntPtr.Zero)
				{
					// Requires a child control, since _ChildCtrl.Handle is read here without a
					// null check.
					NativeMethods.SetParent(_ChildCtrl.Handle, _hWnd);
					_ChildCtrl.Show();
					_Visible = true;

					IntPtr insertAfter = NativeMethods.HWND_TOP;
					NativeMethods.SetWindowPos(_hWnd, insertAfter, 0, 0, 0, 0, NativeMethods.SetWindowPosFlags.SWP_NOSIZE | NativeMethods.SetWindowPosFlags.SWP_NOMOVE | NativeMethods.SetWindowPosFlags.SWP_SHOWWINDOW);

					// The procedure is replaced only after the window is shown, so messages from
					// creation and the first SetWindowPos reach the static class's own procedure.
					WndProcDelegate newWndProc = new WndProcDelegate(NativeWndProc);
					IntPtr funcPtr = Marshal.GetFunctionPointerForDelegate(newWndProc);
					_WndProcHandle = GCHandle.Alloc(newWndProc, NativeMethods.UnderCE ? GCHandleType.Pinned : GCHandleType.Normal);
					_OldWndProc = NativeMethods.SetWindowLong(_hWnd, NativeMethods.GetWindowLongCommand.GWL_WNDPROC, funcPtr);
				}
				else
				{
					// _hWnd stays zero, so the next Show tries to create the window again.
					_Visible = false;
				}
			}
			else
			{
				if (Visible == false)
				{
					_Visible = true;

					if (_ChildCtrl != null)
						_ChildCtrl.Show();

					if (_hWnd != IntPtr.Zero)
						NativeMethods.ShowWindow(_hWnd, NativeMethods.ShowWindowFlags.SW_SHOW);
				}
			}
		}

		/// <summary>
		/// The flag is cleared before SW_HIDE, so an activation message raised while hiding sees
		/// Visible false and cannot call Deactivate again.
		/// </summary>
		public void Hide()
		{
			if (_Visible)
			{
				_Visible = false;

				if (_hWnd != IntPtr.Zero)
					NativeMethods.ShowWindow(_hWnd, NativeMethods.ShowWindowFlags.SW_HIDE);

				if (_ChildCtrl != null)
					_ChildCtrl.Hide();
			}
		}

		#region Events

		public event EventHandler Deactivated;

		/// <summary>
		/// Raises the Deactivated event.
		/// </summary>
		/// <param name="args">An EventArgs that contains the event data.</param>
		protected virtual void OnDeactivated(EventArgs args)
		{
			if (Deactivated != null)
				Deactivated(this, args);
		}

		/// <summary>
		/// Raises the event before hiding, so handlers still see Visible true.
		/// </summary>
		private void Deactivate()
		{
			OnDeactivated(EventArgs.Empty);
			Hide();
		}

		#endregion Events

		private delegate IntPtr WndProcDelegate(IntPtr hWnd, NativeMethods.WM msg, IntPtr wParam, IntPtr lParam);

		private IntPtr NativeWndProc(IntPtr hWnd, NativeMethods.WM msg, IntPtr wParam, IntPtr lParam)
		{
			switch (msg)
			{
				case NativeMethods.WM.WM_ACTIVATE:
					// A zero low word in wParam means this window is being deactivated, and lParam
					// is the window gaining activation. Clicking the owner form (lParam equal to
					// _hOwnerWnd) keeps the popup open; activating any other window hides it. With
					// no owner, any deactivation hides it.
					if (Visible && (wParam.ToInt64() & 0x0000ffff) == 0)
					{
						if (lParam == IntPtr.Zero || lParam != _hOwnerWnd)
							Deactivate();
					}
					break;
				case NativeMethods.WM.WM_SETFOCUS:
					// Forwards focus to the hosted control.
					if (_ChildCtrl != null)
						_ChildCtrl.Focus();
					break;
				case NativeMethods.WM.WM_CAPTURECHANGED:
					// lParam is the window taking mouse capture; the popup stays open only when
					// that window is the child control.
					if (Visible && lParam != _ChildCtrl.Handle)
						Deactivate();
					break;
				case NativeMethods.WM.WM_CANCELMODE:
					if (Visible)
						Deactivate();
					break;
			}

			// Every message, whether handled above or not, still goes to the previous procedure,
			// so the window's default behaviour is kept.
			return NativeMethods.CallWindowProc(_OldWndProc, hWnd, msg, wParam, lParam);
		}
	}
}
