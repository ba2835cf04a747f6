using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Renvaren.Drawing;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements.Controls
{
	/// <summary>
	/// UIElementControl represents a Windows Forms control hosting a UIElement.
	/// </summary>
	public class UIElementControl : Control
	{
		private ControlInternalFlags m_privateFlags = ControlInternalFlags.ScrollDCDisabled;

		internal UIControl m_elementCtrl;
		private bool m_isDisposed;

		private static WeakReference m_lastbackBufferControl = null;
		private static Rectangle m_lastBackBufferUpdate = Rectangle.Empty;
		private int m_bSuspendLayout = 0; // new to overcome Control.ResumeLayout problem on WM
		private UIMouseEventArgs m_mouseEvent;
		private UIElement m_mouseDownElement;
		private WeakReference m_captureElement = null;

		private UIElement m_focusedElement;
		private bool m_focused;
		private System.Runtime.InteropServices.GCHandle _NativeWndProcHandle;
		private IntPtr _OldWndProc;

		private int m_paintLockCounter;

		private Font m_defaultFont;
		private bool m_defaultFontOwned;
		private Brush m_foreBrush;
		private bool m_touchScrollPostpone = false;
		private bool m_bBindingContextChanging = false;

		/// <summary>
		/// Initializes a new instance of UIElementControl containing the specified UIElement.
		/// </summary>
		/// <param name="ctrl">UIElement to host.</param>
		public UIElementControl(UIControl ctrl)
		{
			UIControl = ctrl;
			Size = ctrl.DefaultSize;
		}

		#region [Public] private void Dispose(bool disposing)

		/// <summary>
		/// Disposes this control.
		/// </summary>
		/// <param name="disposing">Is it a user disposing or a program.</param>
		protected override void Dispose(bool disposing)
		{
			m_isDisposed = true;
			m_bSuspendLayout = 1000;

            if (disposing && _NativeWndProcHandle.IsAllocated)
            {
                UnhookNativeWndProc();
            }

			base.Dispose(disposing);

			if (disposing)
			{
				if (m_elementCtrl != null)
				{
                   m_elementCtrl.Dispose();
                   m_elementCtrl = null;
				}

                if (m_foreBrush != null)
                {
                    m_foreBrush.Dispose();
                    m_foreBrush = null;
                }

                if (m_defaultFont != null && m_defaultFontOwned)
                {
                    m_defaultFont.Dispose();
                    m_defaultFont = null;
                }

                if (m_lastbackBufferControl != null && m_lastbackBufferControl.IsAlive && m_lastbackBufferControl.Target == this)
                    m_lastbackBufferControl.Target = null;
			}
		}

		/// <summary>
		/// Gets whether the control is disposed.
		/// </summary>
		public bool IsDisposed
		{
			get { return m_isDisposed; }
		}
		#endregion

		#region [Public] protected override void OnHandleCreated(ControlEventArgs e)

		/// <summary>
		/// Called durint handle creation.
		/// </summary>
		/// <param name="e">Standard event argument.</param>
		protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated(e);
			HookNativeWndProc();
		}

		protected override void OnHandleDestroyed(System.EventArgs e)
		{
			if (_NativeWndProcHandle.IsAllocated)
			{
				this.UnhookNativeWndProc();
			}
			base.OnHandleDestroyed(e);
		}
		#endregion

		#region [Public] public UIControl UIControl { get, set }

		/// <summary>
		/// Gets or sets the UIControl contained in this control.
		/// </summary>
		public virtual UIControl UIControl
		{
			get { return m_elementCtrl; }
			set
			{
				m_elementCtrl = value;
				if (m_elementCtrl != null)
				{
					m_elementCtrl.SetFlags(ElementInternalFlags.ClipRounded, true);
					m_elementCtrl.SetContainer(this, null);
					if (m_elementCtrl.Enabled != Enabled)
						m_elementCtrl.Enabled = Enabled;
					if (this.Focused)
						SetFocusedElement(m_elementCtrl);
				}
			}
		}
		#endregion

		#region [Public] public Thickness Padding  { get, set }

		/// <summary>
		/// Gets or sets the padding for the UIElement.
		/// </summary>
		public Thickness Padding
		{
			get
			{
				if (m_elementCtrl == null)
					return Thickness.Empty;
				return m_elementCtrl.Padding;
			}
			set { m_elementCtrl.Padding = value; }
		}

		/// <summary>
		/// Tests whether the padding should be serialized in the resource file.
		/// </summary>
		/// <returns>True if padding value should be serilized.</returns>
		protected virtual bool ShouldSerializePadding()
		{
			return Padding != Thickness.Empty;
		}

		/// <summary>
		/// Resets the padding to its default value.
		/// </summary>
		public void ResetPadding()
		{
			Padding = Thickness.Empty;
		}
		#endregion

		#region [Public] public DataSource { get/set }

		/// <summary>
		/// Gets or sets the object used to bind the UIElement tree to.
		/// </summary>
		public object DataSource
		{
			get
			{
				if (m_elementCtrl == null) return null;
				return m_elementCtrl.DataSource;
			}
			set { m_elementCtrl.DataSource = value; }
		}
		#endregion

		#region Background drawing

		/// <summary>
		/// Disables the painting of the background.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// do nothing
		}


		internal Color ParentBackColor
		{
			get
			{
				for (Control c = this.Parent; c != null; c = c.Parent)
				{
					if (c.BackColor.A == 255)
						return c.BackColor;
				}
				return Color.White;
			}
		}

		/// <summary>
		/// Draws the object in a background buffer.
		/// </summary>
		protected internal virtual void OnBackBufferPaint(UIPaintEventArgs e)
		{
			m_elementCtrl.DrawElement(e, System.Drawing.Point.Empty);
		}

		internal bool HasValidBackBuffer(Rectangle rect)
		{
			return m_lastbackBufferControl != null && m_lastbackBufferControl.IsAlive && m_lastbackBufferControl.Target == this && m_lastBackBufferUpdate.Contains(rect);
		}

		internal Graphics GetBackBufferGraphics(VirtualBackBuffer backBuffer, Rectangle rect)
		{
			if (m_lastbackBufferControl != null
				&& m_lastbackBufferControl.IsAlive
				&& m_lastbackBufferControl.Target == this)
			{
				if (!m_lastBackBufferUpdate.Contains(rect))
					m_lastBackBufferUpdate = rect;
			}
			else
			{
				if (m_lastbackBufferControl == null || !m_lastbackBufferControl.IsAlive)
					m_lastbackBufferControl = new WeakReference(this, false);
				else
					m_lastbackBufferControl.Target = this;

				m_lastBackBufferUpdate = rect;
			}
			return backBuffer.GetGraphics(this);
		}

		/// <summary>
		/// Updates parts of the background buffer, that belongs to parameter 'element'.
		/// </summary>
		/// <param name="element">Element to invalidate.</param>
		internal void UpdateBackBuffer(UIElement element)
		{
			VirtualBackBuffer backBuffer = VirtualBackBufferManager.GetBackBuffer("BackBuffer");
			if (backBuffer != null)
			{
				Rectangle clipRect = element.ElementToContainer();
				UpdateBackBuffer(backBuffer, ref clipRect);
			}
		}

		internal void ApplyAlpha(Graphics gx, Rectangle r, int alpha)
		{
			GraphicsEx.BlendRectangle(gx, r, ColorEx.FromColor(alpha, Color.Black));
		}


		/// <summary>
		/// Updates parts of the background buffer, defined by parameter 'clipRect'.
		/// </summary>
		/// <param name="backBuffer">BackBuffer to update.</param>
		/// <param name="clipRect">This is an input AND output parameter - it can be changed during this call (it can be enlarged for more graphics optimizations).</param>
		internal void UpdateBackBuffer(VirtualBackBuffer backBuffer, ref Rectangle clipRect)
		{
			UIPaintEventArgs e = new UIPaintEventArgs(GetBackBufferGraphics(backBuffer, clipRect), clipRect);

			Size oldSize = this.Size;
			this.SetFlags(ControlInternalFlags.IsDrawing, true);
			OnBackBufferPaint(e);
			if (oldSize != this.Size)
			{
				clipRect = new Rectangle(0, 0, this.Size.Width, this.Size.Height);
				e = new UIPaintEventArgs(GetBackBufferGraphics(backBuffer, clipRect), clipRect);
				OnBackBufferPaint(e);
			}
			this.SetFlags(ControlInternalFlags.IsDrawing, false);
		}

		/// <summary>
		/// Determines whether the interior of an element should be repainted.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.PaintLocked)
				return;

			VirtualBackBuffer backBuffer = VirtualBackBufferManager.GetBackBuffer("BackBuffer");
			if (backBuffer == null)
			{
				UIPaintEventArgs aaa = new UIPaintEventArgs(e.Graphics, e.ClipRectangle);
				SetFlags(ControlInternalFlags.IsDrawing, true);
				OnBackBufferPaint(aaa);
				SetFlags(ControlInternalFlags.IsDrawing, false);
			}
			else
			{
				Rectangle clipRect = e.ClipRectangle;

				UpdateBackBuffer(backBuffer, ref clipRect);

				GraphicsEx.DrawImageEx(e.Graphics, backBuffer.GetImage(this), clipRect.X, clipRect.Y, clipRect);
			}
		}

		/// <summary>
		/// This member overrides Control.ScaleControl.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			if (m_elementCtrl != null && (factor.Width != 1.0 || factor.Height != 1.0))
				m_elementCtrl.Scale(factor, specified);

			base.ScaleControl(factor, specified);
		}

		#endregion

		#region [Public] Element Bounds and ContentBounds

		/// <summary>
		/// Returns the Bounds of the specified UIElement.
		/// </summary>
		/// <param name="element">
		/// The element whose Bounds will be returned.
		/// </param>
		public Rectangle ElementBounds(UIElement element)
		{
			if (element.Parent != null)
			{
				return element.ElementToContainer();
			}
			return element.Bounds;
		}

		/// <summary>
		/// Returns the ContentBounds of the specified UIElement.
		/// </summary>
		/// <param name="element">
		/// The element whose ContentBounds will be returned.
		/// </param>
		public Rectangle ElementContent(UIElement element)
		{
			if (element.Parent != null)
			{
				return element.ContentToContainer();
			}
			return element.ContentRectangle;
		}
		#endregion

		#region [Public] protected override void OnResize(EventArgs e)

		/// <summary>
		/// This member overrides Control.OnResize.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (m_elementCtrl != null && m_elementCtrl.Size != this.Size)
				m_elementCtrl.OnContainerResized(this.Size);
		}
		#endregion

		#region [Public] bool IsLayoutSuspended
		/// <summary>
		/// Gets whether the control is currently in the suspended layout state.
		/// </summary>
		public bool IsLayoutSuspended
		{
			get { return m_bSuspendLayout > 0; }
		}
		#endregion

		#region [Public] void SuspendElementLayout()
		/// <summary>
		/// Suspends layout logic for this control, as well as its child controls.
		/// </summary>
		public void SuspendElementLayout()
		{
			if (m_bSuspendLayout == 0)
				base.SuspendLayout();

			m_bSuspendLayout++;
		}
		#endregion

		#region [Public] void ResumeElementLayout()
		/// <summary>
		/// Resumes normal layout logic.
		/// </summary>
		public void ResumeElementLayout(bool performLayout)
		{
			if (m_bSuspendLayout > 0)
				m_bSuspendLayout--;

			if (m_bSuspendLayout == 0)
			{
				base.ResumeLayout(performLayout);
				m_elementCtrl.UpdateLayout();
			}
		}

		public void SuspendLayout()
		{
			SuspendElementLayout();
		}

		public void ResumeLayout()
		{
			ResumeElementLayout(false);
		}

		public void ResumeLayout(bool performLayout)
		{
			ResumeElementLayout(performLayout);
		}
		#endregion

		#region [Public] protected override void OnMouseDown/OnMouseMove/OnMouseUp(MouseEventArgs e)

		/// <summary>
		/// This member overrides Control.OnMouseDown.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_mouseEvent = null;
			m_mouseDownElement = null;

			SetFlags(ControlInternalFlags.MouseIsDown, true);
			SetFlags(ControlInternalFlags.TouchMoveTested, true);

			if (!m_touchScrollPostpone && Enabled)
			{
				m_mouseEvent = new UIMouseEventArgs(MouseTarget, e);
				m_mouseDownElement = m_mouseEvent.m_element;
				if (m_mouseDownElement != null)
				{
					if (m_mouseEvent != null)
					{
						m_mouseEvent.m_element.OnMouseDown(m_mouseEvent);
						m_mouseDownElement = m_mouseEvent.m_element;

						if (!m_mouseDownElement.EnableGestures)
							SetFlags(ControlInternalFlags.TouchMoveTested, false);
					}

					if (m_mouseDownElement.IsFocusable)
						SetFocusedElement(m_mouseDownElement);
				}
				else
					m_mouseEvent = null;
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// This member overrides Control.OnMouseMove.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_mouseEvent != null)
			{
				m_mouseEvent.Set(e);

				if (!this.HasFlags(ControlInternalFlags.TouchMoveTested))
				{
					UIElement parent = m_mouseDownElement.Parent;
					if (parent == null || !(parent is UIPanel))
						SetFlags(ControlInternalFlags.TouchMoveTested, true);
					else
                    {
						if (!parent.EnableGestures)
							SetFlags(ControlInternalFlags.TouchMoveTested, true);
						else
						{
							if (m_mouseEvent.HasTouchMove != 0)
							{
								SetFlags(ControlInternalFlags.TouchMoveTested, true);
								((UIPanel)parent).RestartTouchScroll(m_mouseEvent);
							}
						}
					}
				}
				m_mouseEvent.m_element.OnMouseMove(m_mouseEvent);
			}
			base.OnMouseMove(e);
		}


		/// <summary>
		/// This member overrides Control.OnMouseUp.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (m_mouseEvent != null)
			{
				UIMouseEventArgs pEvent = m_mouseEvent;

				pEvent.Set(e);

				if ((pEvent.m_flags & MouseFlags.CancelUpEvent) != MouseFlags.CancelUpEvent)
				{
					UIElement el = pEvent.m_element;

					if ((pEvent.m_flags & MouseFlags.TouchMove) == 0 && pEvent.MouseInElement(el))
						el.OnClick(pEvent);

					el.OnMouseUp(pEvent);
				}
				m_mouseEvent = null;
			}
			base.OnMouseUp(e);

			SetFlags(ControlInternalFlags.MouseIsDown, false);
		}

		internal void SetCapture(UIElement element)
		{
			UIElement temp = MouseCapture;
			if (element != temp)
			{
				m_captureElement = new WeakReference(element);
				SetFlags(ControlInternalFlags.HasCapture, this.Capture);
				if (m_mouseEvent != null)
				{
					m_mouseEvent.Set(MouseTarget, false);
				}
				if (!HasFlags(ControlInternalFlags.HasCapture))
					this.Capture = true;
			}
		}

		internal void ReleaseCapture(UIElement element)
		{
			UIElement temp = MouseCapture;
			if (element == temp)
			{
				m_captureElement = null;
				if (!HasFlags(ControlInternalFlags.HasCapture))
					this.Capture = false;
			}
		}

		private bool ContainerIsVisible
		{
			get
			{
				Control ctrl = this;
				while (ctrl != null)
				{
					if (!ctrl.Visible) return false;
					ctrl = ctrl.Parent;
				}
				return true;
			}
		}

		internal bool CanScroll
		{
			get
			{
				if ((m_privateFlags & (ControlInternalFlags.IsDrawing)) != 0)
					return false;
				if (this.m_paintLockCounter != 0 || this.m_bSuspendLayout != 0 || !ContainerIsVisible)
					return false;

				return true;
			}
		}
		internal UIElement MouseTarget
		{
			get
			{
				if (m_captureElement == null || !m_captureElement.IsAlive)
					return m_elementCtrl;

				return (UIElement)m_captureElement.Target;
			}
		}

		internal UIElement MouseCapture
		{
			get
			{
				if (m_captureElement != null)
				{
					if (m_captureElement.IsAlive && this.Capture)
						return (UIElement)m_captureElement.Target;
					else
						m_captureElement = null;
				}
				return null;
			}
		}
		#endregion

		#region [Public] protected override void OnKeyDown/OnKeyPress/OnKeyUp(KeyEventArgs) & focused element

		/// <summary>
		/// This member overrides Control.OnKeyDown.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			SetFlags(ControlInternalFlags.KeyDown, true);
			base.OnKeyDown(e);
			if (!e.Handled && m_focusedElement != null)
			{
				m_focusedElement.ProcessKeyDown(e);
			}
		}

		/// <summary>
		/// This member overrides Control.OnKeyPress.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!e.Handled && m_focusedElement != null)
			{
				m_focusedElement.ProcessKeyPress(e);
			}
		}

		/// <summary>
		/// This member overrides Control.OnKeyUp.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (!e.Handled && m_focusedElement != null)
			{
				m_focusedElement.ProcessKeyUp(e);
			}
			SetFlags(ControlInternalFlags.KeyDown, false);
		}

		/// <summary>
		/// This member overrides Control.OnEnabledChanged.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			if (m_elementCtrl != null)
				m_elementCtrl.Enabled = Enabled;
		}

		/// <summary>
		/// This member overrides Control.OnGotFocus.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			m_focused = true;
			base.OnGotFocus(e);
			if (m_focusedElement != null)
				m_focusedElement.OnGotFocus();
			else
			{
				if (m_elementCtrl != null)
				{
					if (m_elementCtrl is UIPanel)
						m_elementCtrl.SelectNextControl(null, true, true, true, false, false);
					else if (m_elementCtrl.IsFocusable)
						m_elementCtrl.Focus();
				}
			}
		}

		/// <summary>
		/// This member overrides Control.OnLostFocus.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			if (m_mouseEvent != null)
			{
				m_mouseEvent.m_element.OnMouseUp(m_mouseEvent);
				SetFlags(ControlInternalFlags.MouseIsDown, false);
				m_mouseEvent = null;
			}
			m_focused = false;
			base.OnLostFocus(e);
			if (m_focusedElement != null)
				m_focusedElement.OnLostFocus();
		}

		/// <summary>
		/// Gets the UIElement with the input focus.
		/// </summary>
		public UIElement FocusedElement
		{
			get
			{
				if (!m_focused) return null;
				return m_focusedElement;
			}
		}

		internal void ElementAdded(UIElement e)
		{
			if (m_focusedElement == null && e.HasFlags(ElementInternalFlags.IsFocusable))
				SetFocusedElement(e);
		}

		internal void ElementRemoved(UIElement e)
		{
			if (m_focusedElement == e)
				SetFocusedElement(null);
		}

		internal void SetFocusedElement(UIElement element)
		{
			if (m_focusedElement == element)
			{
				if (!m_focused)
					Focus();
			}
			else
			{
				UIElement oldFocused = m_focusedElement;
				m_focusedElement = element;
				if (oldFocused != null)
					oldFocused.OnLostFocus();

				if (m_focused)
				{
					if (m_focusedElement != null)
						m_focusedElement.OnGotFocus();
				}
				else
					Focus();
			}
		}

		#endregion

		#region native overrides

		/// <summary>P/Invoke constants</summary>
		private static class NativeMethods
		{
			private const string WCE_Library = "coredll.dll";
			private const string W32_Library = "user32.dll";

			public enum GWL
			{
				WNDPROC = -4,
				STYLE = -16,
				EXSTYLE = -20,
				USERDATA = -21,
				ID = -12
			}

			public enum WM
			{
				WM_SETFOCUS = 7,
				WM_KILLFOCUS = 8,
				WM_KEYDOWN = 256,
				WM_KEYUP = 257,
				WM_CHAR = 258
			}

			[StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
			public struct MSG
			{
				public IntPtr hwnd;
				public uint message;
				public uint wParam;
				public uint lParam;
				public uint time;
				public int ptX;
				public int ptY;
			}

			//Define your own WndProc delegate
			public delegate IntPtr WndProcDelegate(IntPtr hWnd, NativeMethods.WM msg, IntPtr wParam, IntPtr lParam);

			public static bool UnderCE
			{
				get { return Environment.OSVersion.Platform == PlatformID.WinCE; }
			}

			public static bool ShiftState
			{
				get { return (NativeMethods.GetAsyncKeyState(16 /*VK_SHIFT*/) & 0x8000) != 0; }
			}

			#region True WND enabled functions

			[DllImport(WCE_Library, EntryPoint = "GetAsyncKeyState")]
			public static extern ushort GetAsyncKeyStateWCE(int vKey);

			[DllImport(W32_Library, EntryPoint = "GetAsyncKeyState")]
			public static extern ushort GetAsyncKeyStateW32(int vKey);

			public static ushort GetAsyncKeyState(int vKey)
			{
				if (!UnderCE)
					return GetAsyncKeyStateW32(vKey);
				return GetAsyncKeyStateWCE(vKey);
			}

			[DllImport(WCE_Library, EntryPoint = "CallWindowProc")]
			public static extern IntPtr CallWindowProcWCE(IntPtr prevWndFunc, IntPtr hWnd, WM msg, IntPtr wParam, IntPtr lParam);

			[DllImport(W32_Library, EntryPoint = "CallWindowProc")]
			public static extern IntPtr CallWindowProcW32(IntPtr prevWndFunc, IntPtr hWnd, WM msg, IntPtr wParam, IntPtr lParam);

			public static IntPtr CallWindowProc(IntPtr prevWndFunc, IntPtr hWnd, WM msg, IntPtr wParam, IntPtr lParam)
			{
				if (!UnderCE)
					return CallWindowProcW32(prevWndFunc, hWnd, msg, wParam, lParam);
				return CallWindowProcWCE(prevWndFunc, hWnd, msg, wParam, lParam);
			}

			[DllImport(WCE_Library, EntryPoint = "SetWindowLong")]
			public static extern IntPtr SetWindowLongWCE(IntPtr hWnd, GWL cmd, IntPtr /*WndProcDelegate*/ value);

			[DllImport(W32_Library, EntryPoint = "SetWindowLong")]
			public static extern IntPtr SetWindowLongW32(IntPtr hWnd, GWL cmd, IntPtr /*WndProcDelegate*/ value);

			[DllImport(W32_Library, EntryPoint = "SetWindowLongPtr")]
			public static extern IntPtr SetWindowLongPtrW64(IntPtr hWnd, GWL cmd, IntPtr /*WndProcDelegate*/ value);

			public static IntPtr SetWindowLong(IntPtr hWnd, GWL cmd, IntPtr value)
			{
				if (!UnderCE && IntPtr.Size == 8)
					return SetWindowLongPtrW64(hWnd, cmd, value);
				if (!UnderCE)
					return SetWindowLongW32(hWnd, cmd, value);
				return SetWindowLongWCE(hWnd, cmd, value);
			}

			[DllImport(WCE_Library, EntryPoint = "PeekMessage")]
			public static extern int PeekMessageWCE(
				[In, Out] ref MSG msg,
				IntPtr hWnd,
				UInt32 msgMin,
				UInt32 msgMax,
				UInt32 removeMsg
			);

			[DllImport(W32_Library, EntryPoint = "PeekMessage")]
			public static extern int PeekMessageW32(
				[In, Out] ref MSG msg,
				IntPtr hWnd,
				UInt32 msgMin,
				UInt32 msgMax,
				UInt32 removeMsg
			);

			public static int PeekMessage(ref MSG msg, IntPtr hWnd, UInt32 msgMin, UInt32 msgMax, UInt32 removeMsg)
			{
				if (!UnderCE)
					return PeekMessageW32(ref msg, hWnd, msgMin, msgMax, removeMsg);
				return PeekMessageWCE(ref msg, hWnd, msgMin, msgMax, removeMsg);
			}

			public static Keys PeekKeyMsg(IntPtr hWnd)
			{
				MSG msg = new MSG();
				bool hasKeyMsg = NativeMethods.PeekMessage(
						ref msg,
						hWnd,
						(uint)NativeMethods.WM.WM_KEYDOWN,
						(uint)NativeMethods.WM.WM_KEYUP,
						0) != 0;
				if (hasKeyMsg)
					return (Keys)(int)msg.wParam;
				return Keys.None;
			}

			public static Keys CheckKeyState(Keys[] keySet)
			{
				foreach (Keys k in keySet)
				{
					if ((NativeMethods.GetAsyncKeyState((int)k) & 0x8000) != 0)
						return k;
				}
				return Keys.None;
			}

			#endregion
		}

		private void HookNativeWndProc()
		{
			NativeMethods.WndProcDelegate nativedelegate = new NativeMethods.WndProcDelegate(NativeWndProc);
			IntPtr delegatePointer = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(nativedelegate);
			_NativeWndProcHandle = System.Runtime.InteropServices.GCHandle.Alloc(nativedelegate,
				NativeMethods.UnderCE ? System.Runtime.InteropServices.GCHandleType.Pinned : System.Runtime.InteropServices.GCHandleType.Normal);

			_OldWndProc = NativeMethods.SetWindowLong(Handle, NativeMethods.GWL.WNDPROC, delegatePointer);
		}
		private void UnhookNativeWndProc()
		{
			if (this.Handle != System.IntPtr.Zero)
			{
				NativeMethods.SetWindowLong(this.Handle, NativeMethods.GWL.WNDPROC, _OldWndProc);
			}
			_NativeWndProcHandle.Free();
		}

		private IntPtr NativeWndProc(IntPtr hWnd, NativeMethods.WM msg, IntPtr wParam, IntPtr lParam)
		{
			bool? changeFocused = null;
			switch (msg)
			{
				case NativeMethods.WM.WM_SETFOCUS:
					if (m_elementCtrl is UIPanel)
					{
						changeFocused = null;
						Keys key = NativeMethods.PeekKeyMsg(this.Handle);
						if (key > Keys.F12 && key <= Keys.F24)
							key = NativeMethods.CheckKeyState(new Keys[] { Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.Tab });

						switch (key)
						{
							case Keys.Down:
							case Keys.Right:
								changeFocused = true;
								break;
							case Keys.Up:
							case Keys.Left:
								changeFocused = false;
								break;
							case Keys.Tab:
								changeFocused = !NativeMethods.ShiftState;
								break;
						}
						if (changeFocused != null)
						{
							m_focusedElement = ((UIPanel)m_elementCtrl).Children.GetNextByTabIndex(
									null,
									(bool)changeFocused,
									true, true);
						}
					}
					break;
				case NativeMethods.WM.WM_KEYDOWN:
					if (wParam == (IntPtr)(int)Keys.Tab)
					{
						if (!(m_focusedElement == null || m_focusedElement.Parent == null))
						{
							if (m_focusedElement.Parent.SelectNextControl(m_focusedElement, !NativeMethods.ShiftState, true, true, false, false))
							{
								return IntPtr.Zero;
							}
						}
					}
					break;
			}
			return NativeMethods.CallWindowProc(_OldWndProc, hWnd, msg, wParam, lParam);
		}

		#endregion

		#region [Public] public bool PaintLocked { get, set }

		/// <summary>
		/// Gets or sets if the painting is locked.
		/// </summary>
		public bool PaintLocked
		{
			get { return m_paintLockCounter != 0; }
			set
			{
				if (value) m_paintLockCounter++;
				else m_paintLockCounter--;
			}
		}
		#endregion

		#region [Public] public UIBrush NormalBackground & members

		/// <summary>
		/// Gets the normal background.
		/// </summary>
		public UIBrush NormalBackground
		{
			get
			{
				if (m_elementCtrl == null)
					return null;
				return m_elementCtrl.NormalBackground;
			}
		}

		/// <summary>
		/// Tests whether the NormalBackground should be serialized in the resource file.
		/// </summary>
		/// <returns>True if NormalBackground value should be serilized.</returns>
		protected virtual bool ShouldSerializeNormalBackground()
		{
			return NormalBackground != null && !NormalBackground.IsEmpty;
		}

		/// <summary>
		/// Resets the UIBrush NormalBackground to values defined in a resource file.
		/// </summary>
		public virtual void ResetNormalBackground()
		{
			if (m_elementCtrl != null) m_elementCtrl.ResetNormalBackground();
		}
		#endregion

		#region [Public] public UIBrush DisabledBackground { get/set } & members

		/// <summary>
		/// Gets the disabled background.
		/// </summary>
		public UIBrush DisabledBackground
		{
			get
			{
				if (m_elementCtrl == null) return null;
				return m_elementCtrl.DisabledBackground;
			}
		}

		/// <summary>
		/// Tests whether the DisabledBackground should be serialized in the resource file.
		/// </summary>
		/// <returns>True if DisabledBackground value should be serilized.</returns>
		protected virtual bool ShouldSerializeDisabledBackground()
		{
			return DisabledBackground != null && !DisabledBackground.IsEmpty;
		}

		/// <summary>
		/// Resets the UIBrush DisabledBackground to values defined in a resource file.
		/// </summary>
		public virtual void ResetDisabledBackground()
		{
			if (m_elementCtrl != null) m_elementCtrl.ResetDisabledBackground();
		}
		#endregion

		#region [Public] public UIBrush FocusedBackground { get/set } & members

		/// <summary>
		/// Gets the focused background.
		/// </summary>
		public UIBrush FocusedBackground
		{
			get
			{
				if (m_elementCtrl == null) return null;
				return m_elementCtrl.FocusedBackground;
			}
		}

		/// <summary>
		/// Tests whether the FocusedBackground should be serialized in the resource file.
		/// </summary>
		/// <returns>True if FocusedBackground value should be serilized.</returns>
		protected virtual bool ShouldSerializeFocusedBackground()
		{
			return FocusedBackground != null && !FocusedBackground.IsEmpty;
		}

		/// <summary>
		/// Resets the UIBrush FocusedBackground to values defined in a resource file.
		/// </summary>
		public virtual void ResetFocusedBackground()
		{
			if (m_elementCtrl != null) m_elementCtrl.ResetFocusedBackground();
		}
		#endregion

		#region [Public] public UIText DisabledText {  get/set } & members

		/// <summary>
		/// Gets the text when the element is disabled.
		/// </summary>
		public UIText DisabledText
		{
			get
			{
				if (m_elementCtrl == null) return null;
				return m_elementCtrl.DisabledText;
			}
		}

		/// <summary>
		/// Tests whether the DisabledText should be serialized in the resource file.
		/// </summary>
		/// <returns>True if DisabledText value should be serilized.</returns>
		protected virtual bool ShouldSerializeDisabledText()
		{
			return DisabledText != null && !DisabledText.IsEmpty;
		}

		/// <summary>
		/// Resets the UIText DisabledText to values defined in a resource file.
		/// </summary>
		public virtual void ResetDisabledText()
		{
			if (m_elementCtrl != null) m_elementCtrl.ResetDisabledText();
		}
		#endregion

		#region [Public] public UIText FocusedText { get; set } & members

		/// <summary>
		/// Gets the text when the element is focused.
		/// </summary>
		public UIText FocusedText
		{
			get
			{
				if (m_elementCtrl == null) return null;
				return m_elementCtrl.FocusedText;
			}
		}

		/// <summary>
		/// Tests whether the FocusedText should be serialized in the resource file.
		/// </summary>
		/// <returns>True if FocusedText value should be serilized.</returns>
		protected virtual bool ShouldSerializeFocusedText()
		{
			return FocusedText != null && !FocusedText.IsEmpty;
		}

		/// <summary>
		/// Resets the UIText FocusedText to values defined in a resource file.
		/// </summary>
		public virtual void ResetFocusedText()
		{
			if (m_elementCtrl != null) m_elementCtrl.ResetFocusedText();
		}
		#endregion

		#region BackColor etc...
		/// <summary>
		/// This member overrides Control.BackColor.
		/// </summary>
		public override Color BackColor
		{
			get
			{
				if (m_elementCtrl == null)
					return SystemColors.Window;
				return m_elementCtrl.BackColor;
			}
			set
			{
				if (m_elementCtrl != null) m_elementCtrl.BackColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the background gradient brush.
		/// </summary>
		public GradientColor BackgroundGradient
		{
			get
			{
				if (m_elementCtrl == null)
					return null;
				return m_elementCtrl.BackgroundGradient;
			}
			set
			{
				if (m_elementCtrl != null) m_elementCtrl.BackgroundGradient = value;
			}
		}

		/// <summary>
		/// Tests whether the BackgroundGradient should be serialized in the resource file.
		/// </summary>
		/// <returns>True if BackgroundGradient value should be serilized.</returns>
		protected virtual bool ShouldSerializeBackgroundGradient()
		{
			return BackgroundGradient != null && BackgroundGradient.CanDraw;
		}

		/// <summary>
		/// Resets the GradientColor to values defined in a resource file.
		/// </summary>
		public virtual void ResetBackgroundGradient()
		{
			this.BackgroundGradient = null;
		}


        /// <summary>
        /// Gets or sets the background image of UIControl.
        /// </summary>
        public Image BackgroundImage
        {
            get
            {
                if (m_elementCtrl == null)
                    return null;
                return m_elementCtrl.BackgroundImage;
            }
            set
            {
                if (m_elementCtrl != null) m_elementCtrl.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Resets the background image of UIControl.
        /// </summary>
        public virtual void ResetBackgroundImage()
        {
            this.BackgroundImage = null;
        }

        /// <summary>
        /// Tests whether the BackgroundImage should be serialized in the resource file.
        /// </summary>
        /// <returns>True if BackgroundImage value should be serilized.</returns>
        protected virtual bool ShouldSerializeBackgroundImage()
        {
            return (this.BackgroundImage != null);
        }

        /// <summary>
        /// Gets or sets the image layout for UIControl.
        /// </summary>
        public ImageLayout BackgroundImageLayout
        {
            get
            {
                if (m_elementCtrl == null)
                    return ImageLayout.Tile;
                return m_elementCtrl.BackgroundImageLayout;
            }
            set
            {
                if (m_elementCtrl != null) m_elementCtrl.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// Resets the background image layout of UIControl.
        /// </summary>
		public virtual void ResetBackgroundImageLayout()
        {
            BackgroundImageLayout = ImageLayout.Tile;
        }

        /// <summary>
        /// Tests whether the BackgroundImageLayout should be serialized in the resource file.
        /// </summary>
        /// <returns>True if BackgroundImageLayout value should be serilized.</returns>
		protected virtual bool ShouldSerializeBackgroundImageLayout()
        {
            return BackgroundImageLayout != ImageLayout.Tile;
        }

        /// <summary>
        /// Gets or sets the background image properties when using ImageLayout. 
        /// </summary>
        public ImageBrushProperties BackgroundImageProperties
        {
            get
            {
                if (m_elementCtrl == null)
                    return ImageBrushProperties.Empty;
                return m_elementCtrl.BackgroundImageProperties;
            }
            set
            {
                if (m_elementCtrl != null) m_elementCtrl.BackgroundImageProperties = value;
            }
        }

        /// <summary>
        /// Resets the background image properties of UIControl.
        /// </summary>
        public virtual void ResetBackgroundImageProperties()
        {
            this.BackgroundImageProperties = ImageBrushProperties.Empty;
        }

        /// <summary>
        /// Tests whether the BackgroundImageProperties should be serialized in the resource file.
        /// </summary>
        /// <returns>True if BackgroundImageProperties value should be serilized.</returns>
        protected virtual bool ShouldSerializeBackgroundImageProperties()
        {
            return !this.BackgroundImageProperties.IsEmpty;
        }

        /// <summary>
        /// Gets or sets the border thickness around the element.
        /// </summary>
        public int BorderThickness
        {
            get
            {
                if (m_elementCtrl == null)
                    return 1;
                return m_elementCtrl.BorderThickness;
            }
            set
            {
                if (m_elementCtrl != null) m_elementCtrl.BorderThickness = value;
            }
        }

        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                if (m_elementCtrl == null)
                    return Color.Transparent;
                return m_elementCtrl.BorderColor;
            }
            set
            {
                if (m_elementCtrl != null) m_elementCtrl.BorderColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the radius of the rounded corner.
        /// </summary>
        public int RoundedCornerRadius
        {
            get
            {
                if (m_elementCtrl == null)
                    return 0;
                return m_elementCtrl.RoundedCornerRadius;
            }
            set
            {
                if (m_elementCtrl != null) m_elementCtrl.RoundedCornerRadius = value;
            }
        }

        /// <summary>
        /// Gets or sets enabled corners for the element.
        /// </summary>
        public Renvaren.Drawing.RoundedCornerStyles RoundedCornerStyles
        {
            get
            {
                if (m_elementCtrl == null)
                    return Renvaren.Drawing.RoundedCornerStyles.All;
                return m_elementCtrl.RoundedCornerStyles;
            }
            set
            {
                if (m_elementCtrl != null) m_elementCtrl.RoundedCornerStyles = value;
            }
        }
        /// <summary>
        /// Checks whether the property should be serialized in the resource file.
        /// </summary>
        /// <returns>A value indicating whether the property should be serialized.</returns>
        protected virtual bool ShouldSerializeRoundedCornerStyles()
        {
            return !(this.RoundedCornerStyles == Renvaren.Drawing.RoundedCornerStyles.All);
        }
        /// <summary>
        /// Resets the property to the default value.
        /// </summary>
        public virtual void ResetRoundedCornerStyles()
        {
            this.RoundedCornerStyles = Renvaren.Drawing.RoundedCornerStyles.All;
        }
		#endregion

		/// <summary>
		/// Gets/Sets forecolor.
		/// </summary>
		public override Color ForeColor
		{
			get
			{
				if (m_elementCtrl == null || !m_elementCtrl.HasOwnForeColor)
					return base.ForeColor;
				return m_elementCtrl.ForeColor;
			}
			set
			{
				if (ForeColor != value)
				{
					base.ForeColor = value;
					if (m_foreBrush != null)
					{
						m_foreBrush.Dispose();
						m_foreBrush = null;
					}
					if (m_elementCtrl != null)
						m_elementCtrl.ForeColor = value;
					else
						base.ForeColor = value;
				}
			}
		}

		/// <summary>
		/// Gets/Sets the TextAligment of the control.
		/// </summary>
		public Alignment TextAlignment
		{
			get
			{
				if (m_elementCtrl == null)
					return (Alignment)AlignmentDefault.Default;
				return m_elementCtrl.TextAlignment;
			}
			set
			{
				if (TextAlignment != value && m_elementCtrl != null)
					m_elementCtrl.TextAlignment = value;
			}
		}

        #region [Public] public override Font Font  { get; set; }

        /// <summary>
        /// Gets or sets the font used for text.
        /// </summary>
        public override Font Font
        {
            get
            {
                if (m_elementCtrl == null || !m_elementCtrl.HasOwnFont)
                {
					if (m_defaultFont == null)
					{
						m_defaultFont = new Font("Tahoma", 9f, FontStyle.Regular);
						m_defaultFontOwned = true;
					}
                    return m_defaultFont;
                }
                else
                {
                    return m_elementCtrl.Font;
                }
            }
            set
            {
                if (!UIControl.EqualFonts(Font, value))
                {
					PaintLocked = true;
                    if (m_elementCtrl != null)
						m_elementCtrl.Font = value;
					else
					{
						m_defaultFont = value;
						m_defaultFontOwned = false;
					}
					PaintLocked = false;
                    Invalidate();
                }
            }
        }

		internal Brush ForeBrush
		{
			get
			{
				if (m_foreBrush == null)
				{
					Color foreColor = ForeColor;
					if (foreColor != Color.Transparent && !foreColor.IsEmpty)
						m_foreBrush = new SolidBrush(foreColor);
				}
				return m_foreBrush;
			}
		}
		#endregion

		public bool TouchScrollPostpone
		{
			get { return m_touchScrollPostpone; }
			set { m_touchScrollPostpone = value; }
		}

		internal bool HasFlags(ControlInternalFlags flag)
		{
			return ((this.m_privateFlags & flag) == flag);
		}

		internal bool SetFlags(ControlInternalFlags flag, bool bSet)
		{
			bool isSet = (this.m_privateFlags & flag) == flag;
			if (isSet != bSet)
			{
				if (bSet)
				{
					this.m_privateFlags |= flag;
				}
				else
				{
					this.m_privateFlags &= ~flag;
				}
				return true;
			}
			return false;
		}

		#region BindingContext
		protected override void OnBindingContextChanged(EventArgs e)
		{
			if (m_bBindingContextChanging == false)
			{
				m_bBindingContextChanging = true;
				BindingContext m = this.BindingContext;
				if (this.m_elementCtrl != null)
				{
					m_elementCtrl.OnParentBindingContextChanged(EventArgs.Empty);
				}
				base.OnBindingContextChanged(e);
				m_bBindingContextChanging = false;
			}
		}
		#endregion
	}
}
