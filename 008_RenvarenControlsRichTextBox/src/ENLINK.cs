/*
 * Reads the link notification a rich edit control sends through an lParam pointer into one managed
 * ENLINK value. On 32-bit processes the sequential layout of ENLINK is marshalled directly. On
 * 64-bit processes the block is first copied into ENLINK64, and FromENLINK64 picks each field out
 * of its byte contents at a fixed offset.
 */
namespace Renvaren.Controls.RichTextBox
{
	[System.Runtime.InteropServices.StructLayout (System.Runtime.InteropServices.LayoutKind.Sequential)]
	internal struct ENLINK
	{
		public System.IntPtr	hwndFrom;
		public System.IntPtr	idFrom;
		public int				code;
		public int				msg;
		public System.IntPtr	wParam;
		public System.IntPtr	lParam;
		public int				cpMin;
		public int				cpMax;

		/// <summary>
		/// Offsets used: hwndFrom 0, idFrom 8, code 16, msg 24, wParam 28, lParam 36, cpMin 44,
		/// cpMax 48. The two 8-byte pointers lead, and 4 bytes after code are skipped before msg.
		/// </summary>
		public static ENLINK FromENLINK64(ENLINK64 es64)
		{
			ENLINK	es = new ENLINK();
			es.wParam = System.IntPtr.Zero;
			es.lParam = System.IntPtr.Zero;
			unsafe
			{
				// Pinning the contents array keeps pb valid for the offset arithmetic while the
				// fields are read.
				fixed (byte* pb = es64.contents)
				{
					es.hwndFrom	= System.Runtime.InteropServices.Marshal.ReadIntPtr(new System.IntPtr(pb +  0));
					es.idFrom	= System.Runtime.InteropServices.Marshal.ReadIntPtr(new System.IntPtr(pb +  8));
					es.code		= System.Runtime.InteropServices.Marshal.ReadInt32 (new System.IntPtr(pb + 16));
					es.msg		= System.Runtime.InteropServices.Marshal.ReadInt32 (new System.IntPtr(pb + 24));
					es.wParam	= System.Runtime.InteropServices.Marshal.ReadIntPtr(new System.IntPtr(pb + 28));
					es.lParam	= System.Runtime.InteropServices.Marshal.ReadIntPtr(new System.IntPtr(pb + 36));
					es.cpMin	= System.Runtime.InteropServices.Marshal.ReadInt32 (new System.IntPtr(pb + 44));
					es.cpMax	= System.Runtime.InteropServices.Marshal.ReadInt32 (new System.IntPtr(pb + 48));
				}
			}
			return es;
		}

		public static ENLINK FromLPARAM(System.IntPtr lParam)
		{
			// Size 8 means a 64-bit process, where the native block's offsets differ from this
			// struct's own sequential layout.
			if (System.IntPtr.Size == 8)
			{
				ENLINK64 es64 = (ENLINK64)System.Runtime.InteropServices.Marshal.PtrToStructure(lParam, typeof(ENLINK64));
				return ENLINK.FromENLINK64(es64);
			}
			else
			{
				return (ENLINK)System.Runtime.InteropServices.Marshal.PtrToStructure(lParam, typeof(ENLINK));
			}
		}
	}
}
