/*
 * The window-message constants, the notification header and the message-position helpers that
 * the hooks of ClickableTextBox use. GetMessagePos packs the pointer position in screen
 * coordinates as x in the low word and y in the high word; LParamToPoint unpacks such a value.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ClickableTextBox
{
	public static class Win32
	{
		public const uint WM_LBUTTONDOWN = 0x0201;
		public const uint WM_LBUTTONUP = 0x0202;

		[StructLayout(LayoutKind.Sequential)]
		public class NMHDR
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public uint code;
		}

		public static uint GetMessagePos()
		{
			Point p = Control.MousePosition;
			return (uint)((p.X & 0xFFFF) | ((p.Y & 0xFFFF) << 16));
		}

		public static Point LParamToPoint(int lParam)
		{
			return new Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF));
		}
	}
}
