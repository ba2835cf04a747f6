/*
 * HostBridge: the managed half of the native host stand-ins in stubs/native (Windows CE coredll,
 * user32). Where a host call works on windows that are Mono WinForms controls here (which one has
 * the keyboard focus, a message sent to a window), the C stand-in calls the static methods of
 * Host in the running Mono process through Mono's embedding API; hostbridge.h beside this file is
 * that native half, for any stand-in to include. A window handle is the control's Handle.
 * - GetFocus: the handle of the control that has the keyboard focus in the open forms, or zero.
 * - SendMessage: hands the message to that control's window procedure, as the host does for a
 *   window of its own thread, and returns the message's result (zero for no such control).
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace HostBridge
{
    public static class Host
    {
        static readonly MethodInfo mWndProc = typeof(Control).GetMethod("WndProc",
            BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Message).MakeByRefType() }, null);

        public static IntPtr GetFocus()
        {
            foreach (Form form in Application.OpenForms)
            {
                Control focused = FindFocused(form);
                if (focused != null)
                    return focused.Handle;
            }
            return IntPtr.Zero;
        }

        static Control FindFocused(Control parent)
        {
            if (parent.Focused)
                return parent;
            foreach (Control child in parent.Controls)
            {
                Control focused = FindFocused(child);
                if (focused != null)
                    return focused;
            }
            return null;
        }

        public static IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            Control control = Control.FromHandle(hwnd);
            if (control == null)
                return IntPtr.Zero;
            object[] args = { Message.Create(hwnd, (int)msg, wParam, lParam) };
            mWndProc.Invoke(control, args);
            return ((Message)args[0]).Result;
        }
    }
}
