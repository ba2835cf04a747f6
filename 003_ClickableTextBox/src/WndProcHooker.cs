/*
 * Hooks single window messages of a control. Each hooked control gets one HookedWindow, a
 * NativeWindow that is attached to the control's handle (now, or when the handle is created) and
 * sees every message before the control does. A message with a registered callback goes to that
 * callback; when the callback sets handled, the control never sees the message, otherwise it is
 * passed on as usual.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ClickableTextBox
{
	public delegate int WndProcCallback(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled);

	public static class WndProcHooker
	{
		private static ConditionalWeakTable<Control, HookedWindow> mHooks = new ConditionalWeakTable<Control, HookedWindow>();

		public static void HookWndProc(Control ctl, WndProcCallback callback, uint msg)
		{
			mHooks.GetValue(ctl, c => new HookedWindow(c)).Callbacks[msg] = callback;
		}

		private class HookedWindow : NativeWindow
		{
			public Dictionary<uint, WndProcCallback> Callbacks = new Dictionary<uint, WndProcCallback>();

			public HookedWindow(Control ctl)
			{
				ctl.HandleCreated += delegate { AssignHandle(ctl.Handle); };
				ctl.HandleDestroyed += delegate { ReleaseHandle(); };
				if (ctl.IsHandleCreated)
					AssignHandle(ctl.Handle);
			}

			protected override void WndProc(ref Message m)
			{
				WndProcCallback callback;
				if (Callbacks.TryGetValue((uint)m.Msg, out callback))
				{
					bool handled = false;
					int result = callback(m.HWnd, (uint)m.Msg, (uint)m.WParam.ToInt64(), (int)m.LParam.ToInt64(), ref handled);
					if (handled)
					{
						m.Result = (IntPtr)result;
						return;
					}
				}
				base.WndProc(ref m);
			}
		}
	}
}
