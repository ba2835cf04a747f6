/*
 * Wraps a native rich text window behind one adapter type. Create loads riched20 on its first
 * call, then tries the 5.0 class, then the 2.0 class, and on Windows CE falls back to the RICHINK
 * class; the first window created picks the subclass returned. In this base, formatting is done by
 * loading a RichInkStyle through NativeMethods, changing it and saving it back. Features it cannot
 * express throw NotSupportedException. For SCF_ALL the text is selected with EM_SETSEL 0,-1 and
 * afterwards collapsed to 0,0, so any earlier selection is lost.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Renvaren.Controls.RichTextBox
{
	/// <summary>
	/// Class supporting directly representing RichInk control (Windows CE RichEdit version)
	/// </summary>
	internal class RichInkCtrl
	{
		private static IntPtr _DllHandle = IntPtr.Zero;
		/// <summary>
		/// Set to true on every path that leaves Create normally, including the failure just before
		/// the throw, so later calls skip loading riched20 and InitRichInkDLL and reuse the first
		/// _DllHandle.
		/// </summary>
		private static bool _Initialized;

		[DllImport ("richink.dll")] static extern void InitRichInkDLL ();

		public static RichInkCtrl Create(IntPtr hParent, uint style, uint styleEx, Rectangle r, NativeMethods meth)
		{
			if(!_Initialized)
				_DllHandle = meth.LoadDLL ("riched20");
			// A zero handle, from a failed first load or from any later call after one, skips both
			// rich edit classes.
			if(_DllHandle != IntPtr.Zero)
			{
				IntPtr hWnd;
				
				hWnd = meth.CreateWindow (styleEx, RichInkCtrl50.ClassName50, string.Empty, style, r.Left, r.Top, r.Width, r
					.Height, hParent);
				if(hWnd != IntPtr.Zero)
				{
					_Initialized = true;
					return new RichInkCtrl50 (hWnd, meth);
				}
				
				hWnd = meth.CreateWindow (styleEx, RichInkCtrl20.ClassName20, string.Empty, style, r.Left, r.Top, r.Width, r
					.Height, hParent);
				if(hWnd != IntPtr.Zero)
				{
					_Initialized = true;
					return new RichInkCtrl20 (hWnd, meth);
				}
			}
			// The RICHINK class is only tried on Windows CE; elsewhere a failure here goes
			// straight to the exception.
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				if (!_Initialized)
				{
					InitRichInkDLL();
				}
				//if richedit did not load, try rich ink
				IntPtr hWnd = meth.CreateWindow(styleEx, "RICHINK", string.Empty, style, r.Left, r.Top, r.Width, r.Height, hParent);
				if (hWnd != IntPtr.Zero)
				{
					_Initialized = true;
					return new RichInkCtrl(hWnd, meth);
				}
			}
			_Initialized = true;
			throw RichInkCtrl.UnsupportedException ("RichInk control cannot be created");
		}

		protected NativeMethods	NativeMethods;

		public IntPtr Handle
		{
			get { return hWnd; }
			private set { hWnd = value; }
		}

		private IntPtr hWnd;

		public RichInkCtrl (IntPtr handle, NativeMethods meth)
		{
			Handle = handle;
			NativeMethods = meth;
		}

		/// <summary>
		/// Returns rather than throws, so callers write throw; a non-null explanation goes on its
		/// own line after the fixed message.
		/// </summary>
		private static System.Exception UnsupportedException (string expl)
		{
			string message = "This functionality is not supported by underlying operating system.";
			if (expl != null)
				message += "\n" + expl;
			return new System.NotSupportedException (message);
		}

		/// <summary>
		/// RichInkStyle stores a palette index, not a colour; indexes 0 to 15 map into
		/// DefaultColorTableValues, e.g. index 4 gives 0xFF0000, made opaque red by forcing alpha
		/// 255.
		/// </summary>
		public virtual Color GetTextColor (CharFormatRange range)
		{
			if (range == CharFormatRange.SCF_ALL)
				NativeMethods.SendMessage (EMMessage.EM_SETSEL, 0, -1);
			Color c;
			RichInkStyle	ri = new RichInkStyle ();
			// A failed load or an index above 15 falls back to SystemColors.WindowText.
			if (ri.Load (NativeMethods) && ri.TextColor <= 15)
			{
				c = Color.FromArgb (255, Color.FromArgb (DefaultColorTableValues [ri.TextColor]));
			}
			else
			{
				c = SystemColors.WindowText;
			}
			if (range == CharFormatRange.SCF_ALL)
				NativeMethods.SendMessage (EMMessage.EM_SETSEL, 0, 0);
			return c;
		}

		/// <summary>
		/// Sets the text color.
		/// </summary>
		/// <param name="col"></param>
		/// <param name="range">if this is CharFormatRange.SCF_ALL, selection start and end must be equal.</param>
		/// <returns></returns>
		public virtual bool SetTextColor (Color col, CharFormatRange range)
		{
			// Dropping the alpha leaves 0xRRGGBB, the order the table uses, e.g. Color.Red
			// 0xFFFF0000 becomes 0xFF0000 and matches index 4; range is not consulted here.
			int win32 = col.ToArgb () & 0xFFFFFF;
			for (int i = 0; i < DefaultColorTableValues.Length; i++)
			{
				if (DefaultColorTableValues [i] == win32)
				{
					RichInkStyle	ri = new RichInkStyle ();
					if (ri.Load (NativeMethods))
					{
						ri.TextColor = (byte) i;
						return ri.Save (NativeMethods);
					}
					// A matching colour still returns false when the style cannot be loaded; only
					// unmatched colours throw.
					return false;
				}
			}
			throw RichInkCtrl.UnsupportedException ("RichInk control v1.0 supports only " +
				"these basic colors:\nBlack (#000000), DarkGray(#848284), LightGray(#C6C3C6), White(#FFFFFF), " +
				"Red(#FF0000), Green(#00FF00), Blue(#0000FF), Cyan(#00FFFF), Magenta(#FF00FF), Yellow(#FFFF00), Brown(#840000), DarkGreen(#008200), NavyBlue(#000084), DarkCyan(#008284), Purple(#840084), Khaki(#848200)");
		}

		/// <summary>
		/// Sixteen 0xRRGGBB values whose position is the index stored in RichInkStyle.TextColor.
		/// </summary>
		private static readonly int[]	DefaultColorTableValues	= new int[] {0x000000, 0x848484, 0xc6c3c6, 0xffffff, 0xff0000, 0x00ff00, 0x0000ff, 0x00ffff, 0xff00ff, 0xffff00, 0x840000, 0x008200, 0x000084, 0x008284, 0x840084, 0x848200};

		/// <summary>
		/// Sets control background color.
		/// </summary>
		/// <param name="col"></param>
		public virtual void SetBackColor(Color col)
		{
			throw UnsupportedException (null);
		}

		public virtual Color GetSelBackColor (CharFormatRange range)
		{
			throw UnsupportedException (null);
		}

		/// <summary>
		/// Sets the background color of the characters.
		/// </summary>
		/// <param name="range">if this is CharFormatRange.SCF_ALL, selection start and end must be equal.</param>
		/// <param name="col"></param>
		public virtual bool SetSelBackColor (CharFormatRange range, Color col)
		{
			throw UnsupportedException (null);
		}

		/// <summary>
		/// Packs as 0x00BBGGRR, the reverse of the table order, e.g. R=0x12, G=0x34, B=0x56 gives
		/// 0x563412.
		/// </summary>
		protected static int ColorToWin32 (Color c)
		{
			return c.R | (c.G << 8) | (c.B << 16);
		}

		/// <summary>
		/// Only SCF_ALL and SCF_SELECTION are accepted; other ranges throw before the selection is
		/// touched, and a failed load returns null.
		/// </summary>
		public virtual Font GetFont(CharFormatRange range)
		{
			if (range == CharFormatRange.SCF_ALL)
				NativeMethods.SendMessage (EMMessage.EM_SETSEL, 0, -1);
			else if (range != CharFormatRange.SCF_SELECTION)
				throw UnsupportedException (null);
			Font font = null;
			RichInkStyle	ri = new RichInkStyle ();
			if (ri.Load (NativeMethods))
			{
				font = new Font (ri.FontFace, (float) ri.FontSize, ri.FontStyle);
			}
			if (range == CharFormatRange.SCF_ALL)
				NativeMethods.SendMessage (EMMessage.EM_SETSEL, 0, 0);
			return font;
		}

		/// <summary>
		/// Sets the font. Wll be applied on current format range, not just inserted text.
		/// </summary>
		/// <param name="font"></param>
		/// <returns></returns>
		/// <remarks>
		/// Wll be applied on current format range, not just inserted text.
		/// </remarks>
		public virtual bool SetFont (Font font, CharFormatRange range)
		{
			// Saves only when face, size or style differ. The size is truncated to a byte, so a
			// 10.5 pt font stores 10 and is seen as changed on every call. It returns false when
			// nothing changed or the load failed.
			bool	ret = false;
			if (range == CharFormatRange.SCF_ALL)
				NativeMethods.SendMessage (EMMessage.EM_SETSEL, 0, -1);
			else if (range != CharFormatRange.SCF_SELECTION)
				throw UnsupportedException (null);
			RichInkStyle	ri = new RichInkStyle ();
			if (ri.Load (NativeMethods))
			{
				bool fontFaceChange	= (font.Name != ri.FontFace);
				bool fontSizeChange	= (font.Size != (float) ri.FontSize);
				bool fontStyleChange= (font.Style != ri.FontStyle);
				if (fontFaceChange || fontSizeChange || fontStyleChange)
				{
					if (fontFaceChange)
					{
						ri.FontFace = font.Name;
					}
					if (fontSizeChange)
					{
						ri.FontSize = (byte) font.Size;
					}
					if (fontStyleChange)
					{
						ri.FontStyle = font.Style;
					}
					ret = ri.Save (NativeMethods);
				}
			}
			if (range == CharFormatRange.SCF_ALL)
				NativeMethods.SendMessage (EMMessage.EM_SETSEL, 0, 0);
			return ret;
		}

		public virtual float ZoomMin
		{
			get { return 0.75f; }
		}

		public virtual float ZoomMax
		{
			get { return 3.0f; }
		}

		/// <summary>
		/// The control works in whole percent: 150 reads as 1.5, and setting 1.234 rounds 123.4 to
		/// 123.
		/// </summary>
		public virtual float ZoomFactor
		{
			get 
			{
				return NativeMethods.SendMessage (EMMessage.EM_GETZOOMPERCENT, 0, 0).ToInt64() / 100.0f;
			}
			set
			{
				int val = (int) System.Math.Round (value*100);
				NativeMethods.SendMessage (EMMessage.EM_SETZOOMPERCENT, val, 0);
			}
		}

		public virtual string GetSelectedText ()
		{
			return null;
		}

		/// <summary>
		/// The base reports no change notifications, unlike the rich edit subclasses.
		/// </summary>
		public virtual bool SendsTextChanged
		{
			get { return false; }
		}

		public virtual bool SendsSelChanged
		{
			get { return false; }
		}

		public virtual string CharRangeToString (CHARRANGE c)
		{
			throw UnsupportedException (null);
		}

		public virtual int GetSelectionIndent ()
		{
			throw UnsupportedException (null);
		}

		public virtual void SetSelectionIndent (int value)
		{
			throw UnsupportedException (null);
		}

		/// <summary>
		/// Left is returned when the style cannot be loaded.
		/// </summary>
		public virtual HorizontalAlignment GetSelectionAlignment ()
		{
			RichInkStyle	ri = new RichInkStyle ();
			if (ri.Load (NativeMethods))
				return ri.Alignment;
			return HorizontalAlignment.Left;
		}

		/// <summary>
		/// The style is saved only when the alignment actually differs.
		/// </summary>
		public virtual void SetSelectionAlignment (HorizontalAlignment value)
		{
			RichInkStyle	ri = new RichInkStyle ();
			if (ri.Load (NativeMethods) && ri.Alignment != value)
			{
				ri.Alignment = value;
				ri.Save (NativeMethods);
			}
		}

		public virtual bool GetSelectionBullet ()
		{
			RichInkStyle	ri = new RichInkStyle ();
			if (ri.Load (NativeMethods))
				return ri.SelectionBullet;
			return false;
		}

		/// <summary>
		/// indent is not used in this base, and the style is saved only when the bullet flag
		/// changes.
		/// </summary>
		public virtual void SetSelectionBullet (bool value, int indent)
		{
			RichInkStyle	ri = new RichInkStyle ();
			if (ri.Load (NativeMethods) && ri.SelectionBullet != value)
			{
				ri.SelectionBullet = value;
				ri.Save (NativeMethods);
			}
		}

		public virtual int SendV2Message (EMMessage msg, int wParam, int lParam)
		{
			throw UnsupportedException (null);
		}

		/// <summary>
		/// Options are fixed once the window exists, so every call throws.
		/// </summary>
		public virtual void SetControlOption (EditControlOptions opt, bool value)
		{
			throw UnsupportedException ("It is not possible to change the styles after the control is created.");
		}
	}
}
