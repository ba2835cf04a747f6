/*
 * Subclasses TextBox so that left-button presses and releases are handled by hooks registered
 * through WndProcHooker in the constructor. A press takes mouse capture and focus, and the
 * matching release drops capture and raises Clicked. RaiseMouseClickEvent turns a client point
 * into the ordinary Click event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ClickableTextBox
{
	public class ClickableTextBox : TextBox
	{
		private IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
		}

		public event onClick Clicked;

		public ClickableTextBox()
		{
			InitializeComponent();

			// Each instance hooks both messages once, right after its components exist.
			WndProcHooker.HookWndProc(this, WM_LButtonDown_Handler, Win32.WM_LBUTTONDOWN);
			WndProcHooker.HookWndProc(this, WM_LButtonUp_Handler, Win32.WM_LBUTTONUP);
		}

		private int WM_Notify_Handler(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
		{
			Win32.NMHDR nmhdr = new Win32.NMHDR();
			Marshal.PtrToStructure((IntPtr)lParam, nmhdr);
			
			switch (nmhdr.code) 
			{
				case Win32.WM_LBUTTONDOWN:
				case Win32.WM_LBUTTONUP:
					Point coords = Win32.LParamToPoint((int)Win32.GetMessagePos());
					coords = PointToClient(coords);
					RaiseMouseClickEvent(MouseButtons.Left, coords);
					break;
			}
			return 0;
		}
	
		/// <summary>
		/// The mouse arguments are ignored, so every call becomes a plain Click.
		/// </summary>
		public void OnMouseClick(MouseEventArgs e)
		{
			OnClick(new EventArgs());
		}

		override protected void OnClick(System.EventArgs e)
		{
			base.OnClick(e);
		}
		
		
		public void RaiseMouseClickEvent(MouseButtons button, Point coords)
		{
			// Click count 1 and wheel delta 0 describe a single click, so Left at (10,5) gives
			// X=10, Y=5.
			MouseEventArgs mea = new MouseEventArgs(button, 1, coords.X, coords.Y, 0);
			OnMouseClick(mea);
		}
		
		/// <summary>
		/// 	Used by the Hook for LButtonDown
		/// </summary>
		private int WM_LButtonDown_Handler(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
		{	
			// Capture keeps the matching WM_LBUTTONUP routed here even if the pointer leaves, so
			// the release handler runs.
			Capture = true;
			Focus();
			handled = true;
			return 0;
		}
	
		private int WM_LButtonUp_Handler(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
		{
			Capture = false;
			// Any exception thrown while raising Clicked propagates to the caller, and handled is
			// still set before it leaves.
			try
			{
				if (Clicked != null)
					Clicked(this, null);
			}
			finally
			{
				handled = true;
			}
			return 0;
		}
		public delegate void onClick(object sender, EventArgs e);

	}
}
