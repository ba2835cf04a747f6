/*
 * The character and paragraph style of the selection in a RichInk v1 window: Load reads it with
 * EM_GETCHARFORMAT and EM_GETPARAFORMAT, Save writes it back with the matching set messages. The
 * text colour is an index into RichInk's 16-colour palette (black, dark gray, light gray, white,
 * red, green, blue, cyan, magenta, yellow, brown, dark green, navy blue, dark cyan, purple, khaki).
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Renvaren.Controls.RichTextBox
{
	internal class RichInkStyle
	{
		// The palette as COLORREF values (0x00BBGGRR).
		private static readonly int[] Palette = new int[] {0x000000, 0x848484, 0xc6c3c6, 0xffffff, 0x0000ff, 0x00ff00, 0xff0000, 0xffff00, 0xff00ff, 0x00ffff, 0x000084, 0x008200, 0x840000, 0x848200, 0x840084, 0x008284};
		private const int PFM_ALIGNMENT = 0x8, PFM_NUMBERING = 0x20;
		private const int PFA_LEFT = 1, PFA_RIGHT = 2, PFA_CENTER = 3;

		public byte TextColor;
		public string FontFace;
		public byte FontSize;
		public FontStyle FontStyle;
		public HorizontalAlignment Alignment;
		public bool SelectionBullet;

		public bool Load(NativeMethods meth)
		{
			CHARFORMATW cf = new CHARFORMATW();
			PARAFORMAT pf = new PARAFORMAT();
			pf.rgxTabs = new int[32];
			if (Send(meth, EMMessage.EM_GETCHARFORMAT, (int)CharFormatRange.SCF_SELECTION, ref cf) == 0)
				return false;
			Send(meth, EMMessage.EM_GETPARAFORMAT, 0, ref pf);
			TextColor = (byte)Math.Max(0, Array.IndexOf(Palette, cf.crTextColor));
			FontFace = cf.szFaceName;
			FontSize = (byte)(cf.yHeight / 20);
			FontStyle = (FontStyle)(cf.dwEffects & 0xF);
			Alignment = pf.wAlignment == PFA_RIGHT ? HorizontalAlignment.Right : pf.wAlignment == PFA_CENTER ? HorizontalAlignment.Center : HorizontalAlignment.Left;
			SelectionBullet = pf.wNumbering == NumberingType.pfnBULLET;
			return true;
		}

		public bool Save(NativeMethods meth)
		{
			CHARFORMATW cf = new CHARFORMATW();
			cf.dwMask = CharFormatMask.CFM_BOLD | CharFormatMask.CFM_ITALIC | CharFormatMask.CFM_UNDERLINE | CharFormatMask.CFM_STRIKEOUT | CharFormatMask.CFM_SIZE | CharFormatMask.CFM_FACE | CharFormatMask.CFM_COLOR;
			cf.dwEffects = (int)FontStyle & 0xF;
			cf.yHeight = FontSize * 20;
			cf.szFaceName = FontFace;
			cf.crTextColor = Palette[TextColor % Palette.Length];
			PARAFORMAT pf = new PARAFORMAT();
			pf.rgxTabs = new int[32];
			pf.dwMask = PFM_ALIGNMENT | PFM_NUMBERING;
			pf.wAlignment = (short)(Alignment == HorizontalAlignment.Right ? PFA_RIGHT : Alignment == HorizontalAlignment.Center ? PFA_CENTER : PFA_LEFT);
			pf.wNumbering = SelectionBullet ? NumberingType.pfnBULLET : NumberingType.pfnNONE;
			bool ok = Send(meth, EMMessage.EM_SETCHARFORMAT, (int)CharFormatRange.SCF_SELECTION, ref cf) != 0;
			return Send(meth, EMMessage.EM_SETPARAFORMAT, 0, ref pf) != 0 && ok;
		}

		private static int Send<T>(NativeMethods meth, EMMessage msg, int wParam, ref T data) where T : struct
		{
			int size = Marshal.SizeOf(typeof(T));
			IntPtr p = Marshal.AllocHGlobal(size);
			try
			{
				Marshal.StructureToPtr(data, p, false);
				Marshal.WriteInt32(p, 0, size); // cbSize
				int res = (int)meth.SendMessage(msg, wParam, p).ToInt64();
				data = (T)Marshal.PtrToStructure(p, typeof(T));
				return res;
			}
			finally
			{
				Marshal.FreeHGlobal(p);
			}
		}
	}
}
