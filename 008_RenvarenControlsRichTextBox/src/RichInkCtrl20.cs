using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Renvaren.Controls.RichTextBox
{
	/// <summary>
	/// Adapter class for native RichEdit 2.0 control
	/// </summary>
	internal class RichInkCtrl20 : RichInkCtrl
	{
        public static string ClassName20
        {
            get
            {
                if (Marshal.SystemDefaultCharSize != 1)
                    return "RICHEDIT20W";
                else
                    return "RICHEDIT20A";
            }
        }

		public RichInkCtrl20 (IntPtr handle, NativeMethods meth) :
			 base (handle, meth)
		{
			NativeMethods.SendMessage (EMMessage.EM_SETEVENTMASK, 0,
				(int) (EventMask.ENM_SELCHANGE | EventMask.ENM_CHANGE | EventMask.ENM_PROTECTED | EventMask.ENM_LINK));
		}

		private int SendCharFormatMessage (EMMessage msg, int wParam, ref CHARFORMATW cf)
		{
			// Prepare the struct for passing to native code
			cf.cbSize = Marshal.SizeOf(typeof(CHARFORMATW));
		
			// Get some HGlobal memory and copy the struct into it
			IntPtr lParam = Marshal.AllocHGlobal (cf.cbSize);
			Marshal.StructureToPtr (cf, lParam, false);

			// Send the message, getting the result
			int resLRESULT = (int) NativeMethods.SendMessage (msg, wParam, lParam).ToInt64();
	
			// Copy the struct back again
			cf = (CHARFORMATW)Marshal.PtrToStructure (lParam, typeof(CHARFORMATW));

			// Done
			Marshal.FreeHGlobal (lParam);
			return resLRESULT;
		}

		private int SendCharFormat2Message (EMMessage msg, int wParam, ref CHARFORMAT2W cf)
		{
			// Prepare the struct for passing to native code
			cf.cbSize = Marshal.SizeOf(typeof(CHARFORMAT2W));
		
			// Get some HGlobal memory and copy the struct into it
			IntPtr lParam = Marshal.AllocHGlobal (cf.cbSize);
			Marshal.StructureToPtr (cf, lParam, false);

			// Send the message, getting the result
			int resLRESULT = (int) NativeMethods.SendMessage (msg, wParam, lParam).ToInt64();
	
			// Copy the struct back again
			cf = (CHARFORMAT2W)Marshal.PtrToStructure (lParam, typeof(CHARFORMAT2W));

			// Done
			Marshal.FreeHGlobal (lParam);
			return resLRESULT;
		}

		/// <summary>
		/// Gets the text color.
		/// </summary>
		/// <param name="range">if this is CharFormatRange.SCF_ALL, selection start and end must be equal.</param>
		/// <returns></returns>
		public override Color GetTextColor (CharFormatRange range)
		{
			CHARFORMATW	cf = new CHARFORMATW ();
			cf.dwMask = CharFormatMask.CFM_COLOR;
			CharFormatMask	res = (CharFormatMask) (uint) SendCharFormatMessage (EMMessage.EM_GETCHARFORMAT, (int) range, ref cf);
			if ((res & CharFormatMask.CFM_COLOR) != 0)
				return ColorTranslator.FromWin32 (cf.crTextColor);
			return SystemColors.WindowText;
		}

		/// <summary>
		/// Sets the text color.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="range">if this is CharFormatRange.SCF_ALL, selection start and end must be equal.</param>
		/// <returns></returns>
		public override bool SetTextColor (Color value, CharFormatRange range)
		{
			CHARFORMATW	cf = new CHARFORMATW ();
			cf.dwMask = CharFormatMask.CFM_COLOR;
			cf.dwEffects = 0;					// automatic color - must clear CFE_AUTOCOLOR flag
			cf.crTextColor = ColorToWin32 (value);
			int ret = SendCharFormatMessage (EMMessage.EM_SETCHARFORMAT, (int) range, ref cf);
			return (0 != ret);
		}

		/// <summary>
		/// Sets control background color.
		/// </summary>
		/// <param name="col"></param>
		public override void SetBackColor(Color col)
		{
			NativeMethods.SendMessage(EMMessage.EM_SETBKGNDCOLOR, 0, ColorToWin32 (col));
		}

		public override Color GetSelBackColor (CharFormatRange range)
		{
			CHARFORMAT2W	cf = new CHARFORMAT2W ();
			cf.dwMask = CharFormatMask.CFM_BACKCOLOR;
			CharFormatMask	res = (CharFormatMask) (uint) SendCharFormat2Message (EMMessage.EM_GETCHARFORMAT, (int) range, ref cf);
			if ((res & CharFormatMask.CFM_BACKCOLOR) != 0 && (cf.dwEffects & CFE_AUTOBACKCOLOR) == 0)
				return ColorTranslator.FromWin32 (cf.crBackColor);
			return Color.Empty;
		}

		/// <summary>
		/// Sets the background color of the characters.
		/// </summary>
		/// <param name="range">if this is CharFormatRange.SCF_ALL, selection start and end must be equal.</param>
		/// <param name="col"></param>
		public override bool SetSelBackColor (CharFormatRange range, Color col)
		{
			CHARFORMAT2W	cf = new CHARFORMAT2W ();
			cf.dwMask = CharFormatMask.CFM_BACKCOLOR;

			if (col == Color.Empty)
				cf.dwEffects = CFE_AUTOBACKCOLOR;
			else
			{
				cf.crBackColor = ColorToWin32 (col);
			}
			int ret = SendCharFormat2Message (EMMessage.EM_SETCHARFORMAT, (int) range, ref cf);
			return (0 != ret);
		}

		private const int CFE_AUTOBACKCOLOR = 0x04000000;

		private const float FontHeightCoef = 20.0f;

		/// <summary>
		/// Gets the font.
		/// </summary>
		/// <param name="range">if this is CharFormatRange.SCF_ALL, selection start and end must be equal.</param>
		/// <returns></returns>
		public override Font GetFont(CharFormatRange range)
		{

			CharFormatMask mask =  (CharFormatMask.CFM_BOLD | CharFormatMask.CFM_ITALIC | CharFormatMask.CFM_UNDERLINE | CharFormatMask.CFM_STRIKEOUT | CharFormatMask.CFM_SIZE | CharFormatMask.CFM_FACE | CharFormatMask.CFM_CHARSET);
			CHARFORMATW cf = new CHARFORMATW ();
			cf.dwMask = mask;

			CharFormatMask retMask = (CharFormatMask)(SendCharFormatMessage(EMMessage.EM_GETCHARFORMAT, (int)range, ref cf));
			if((retMask & mask) == mask)
			{
				string	fontFace = cf.szFaceName;
				Font font = new Font (fontFace, ((Single)cf.yHeight/FontHeightCoef), (FontStyle)(cf.dwEffects & 0xF));
				return font;
			}
			return null;
		}

		/// <summary>
		/// Sets the font.
		/// </summary>
		/// <param name="font"></param>
		/// <param name="range">if this is CharFormatRange.SCF_ALL, selection start and end must be equal.</param>
		/// <returns></returns>
		public override bool SetFont (Font font, CharFormatRange range)
		{
			CharFormatMask mask = (CharFormatMask.CFM_BOLD | CharFormatMask.CFM_ITALIC | CharFormatMask.CFM_UNDERLINE | CharFormatMask.CFM_STRIKEOUT | CharFormatMask.CFM_SIZE | CharFormatMask.CFM_FACE | CharFormatMask.CFM_CHARSET);
			CHARFORMATW cf = new CHARFORMATW ();

			cf.dwMask			= mask;
			cf.dwEffects		= (int) font.Style & 0xF;
			cf.yHeight			= (int)(font.Size * FontHeightCoef);
			cf.szFaceName		= font.Name;
			cf.bCharSet			= font.GdiCharSet;

			// Send message to control to set new field font
			int ret = SendCharFormatMessage (EMMessage.EM_SETCHARFORMAT, (int) range, ref cf);
			return (0 != ret);
		}

		/// <summary>
		/// We can set zoom between 1/64 (2^(-6))and 64 (2^6) %
		/// </summary>
		/// <returns></returns>
		/// <value>We can set zoom between 1/64(2^(-6))and 64 (2^6) %</value>
		public override float ZoomMin
		{
			get { return 1.0f/64; }
		}

		public override float ZoomMax
		{
			get { return 64.0f; }
		}

		public override float ZoomFactor
		{
			get 
			{
				int numerator = 0, denominator = 0;
				IntPtr	res = NativeMethods.SendMessage (EMMessage.EM_GETZOOM, ref numerator, ref denominator);
				if (res == IntPtr.Zero)
					return 1.0f;
				if (denominator == 0)
					return 1.0f;
				return (((float) numerator)/((float) denominator));
			}
			set
			{
				int val = (int) (value*10000);
				NativeMethods.SendMessage (EMMessage.EM_SETZOOM, val, 10000);
			}
		}

		public override string GetSelectedText ()
		{
			int p1 = 0, p2 = 0;
			NativeMethods.SendMessage (EMMessage.EM_GETSEL, ref p1, ref p2);
			System.IntPtr buf = Marshal.AllocHGlobal (2 * (p2-p1+4));
			int actualLen = (int) NativeMethods.SendMessage (EMMessage.EM_GETSELTEXT, 0, buf).ToInt64();
			string ret = System.Runtime.InteropServices.Marshal.PtrToStringUni (buf, actualLen);
			Marshal.FreeHGlobal (buf);
			return ret;
		}

		public override bool SendsTextChanged
		{
			get { return true; }
		}

		public override bool SendsSelChanged
		{
			get { return true; }
		}

		// ---------------------------------------------------------------------------------
		// Convert a text range to the text that occupies that range
		// ---------------------------------------------------------------------------------

		public override string CharRangeToString (CHARRANGE c)
		{
			// a text range contains a starting and ending position
			TEXTRANGE	txtrange = new TEXTRANGE ();
			txtrange.cpMin = c.cpMin;	// starting position within text
			txtrange.cpMax = c.cpMax;	// ending position within text

			// calculate the length of the range
			int resultSize = c.cpMax - c.cpMin + 1;

			// create a buffer for the text that is big enough for the result
			CharBuffer	buf = CharBuffer.CreateBuffer (resultSize);
			IntPtr mem = buf.AllocCoTaskMem();
			if (mem == IntPtr.Zero)
				throw new OutOfMemoryException();
			txtrange.lpstrText = mem;

			// send the reqest message and get the length of the result
			IntPtr res = NativeMethods.SendMessage (EMMessage.EM_GETTEXTRANGE, 0, txtrange);

			buf.PutCoTaskMem (mem);
			if (txtrange.lpstrText != IntPtr.Zero)
				Marshal.FreeCoTaskMem (mem);

			return buf.GetString ();
		}

		private int SendParagraphMessage (EMMessage msg, int wParam, ref PARAFORMAT pf)
		{
			// Prepare the struct for passing to native code
			pf.cbSize = Marshal.SizeOf(typeof(PARAFORMAT));
			// Get some HGlobal memory and copy the struct into it
			IntPtr lParam = Marshal.AllocHGlobal(pf.cbSize);
			Marshal.StructureToPtr(pf, lParam, false);

			// Send the message, getting the result
			int resLRESULT = (int) NativeMethods.SendMessage (msg, wParam, lParam).ToInt64();

			// Copy the struct back again
			pf = (PARAFORMAT) Marshal.PtrToStructure(lParam, typeof(PARAFORMAT));

			// Done
			Marshal.FreeHGlobal(lParam);
			return resLRESULT;
		}

		const int SCREEN_LOGPIXELS_X = 88;
		const int SCREEN_LOGPIXELS_Y = 90;

		const int MAX_TAB_STOPS = 32;

		const int PFM_STARTINDENT = 0x1;
		const int PFM_OFFSET = 0x4;
		const int PFM_ALIGNMENT = 0x8;
		const int PFM_NUMBERING = 0x20;

		const int PFA_LEFT = 1;
		const int PFA_RIGHT = 2;
		const int PFA_CENTER = 3;

		static int logPixelsX;
		static int logPixelsY;

		private int Twip2Pixel (IntPtr hDC, int v, bool xDirection)
		{
			SetupLogPixels (hDC);
			int logfactor = xDirection ? logPixelsX : logPixelsY;
			return (int) ((((double) v)/20/72)*logfactor);
		}

		private int Pixel2Twip (IntPtr hDC, int v, bool xDirection)
		{
			SetupLogPixels (hDC);
			int logfactor = xDirection ? logPixelsX : logPixelsY;
			return (int) (((double) v)/logfactor*72*20);
		}

		private void SetupLogPixels (IntPtr hDC)
		{
			bool	imSelfCreated = false;
			if (hDC == IntPtr.Zero)
			{
				hDC = NativeMethods.GetDC (IntPtr.Zero);
				imSelfCreated = true;
			}
			if (hDC != IntPtr.Zero)
			{
				logPixelsX = NativeMethods.GetDeviceCaps (hDC, SCREEN_LOGPIXELS_X);
				logPixelsY = NativeMethods.GetDeviceCaps (hDC, SCREEN_LOGPIXELS_Y); 
				if (imSelfCreated)
					NativeMethods.ReleaseDC (IntPtr.Zero, hDC);
			}
		}

		public override int GetSelectionIndent ()
		{
			int indent = 0;
			PARAFORMAT	pf = new PARAFORMAT ();
			pf.rgxTabs = new int[MAX_TAB_STOPS];
			SendParagraphMessage (EMMessage.EM_GETPARAFORMAT, 0, ref pf);
			if (PFM_STARTINDENT == (pf.dwMask & PFM_STARTINDENT))
				indent = pf.dxStartIndent;
			return Twip2Pixel (IntPtr.Zero, indent, true);
		}

		public override void SetSelectionIndent (int value)
		{
			PARAFORMAT	pf = new PARAFORMAT ();
			pf.dwMask = PFM_STARTINDENT;
			pf.dxStartIndent = Pixel2Twip (IntPtr.Zero, value, true);
			SendParagraphMessage (EMMessage.EM_SETPARAFORMAT, 0, ref pf);

		}

		public override HorizontalAlignment GetSelectionAlignment ()
		{
			PARAFORMAT	pf = new PARAFORMAT ();
			pf.rgxTabs = new int[MAX_TAB_STOPS];

			SendParagraphMessage (EMMessage.EM_GETPARAFORMAT, 0, ref pf);
			if (PFM_ALIGNMENT == (pf.dwMask & PFM_ALIGNMENT))
			{
				switch(pf.wAlignment)
				{
					case PFA_LEFT :
						return HorizontalAlignment.Left;
					case PFA_RIGHT :
						return HorizontalAlignment.Right;
					case PFA_CENTER :
						return HorizontalAlignment.Center;
				}
			}
			return HorizontalAlignment.Left;

		}

		public override void SetSelectionAlignment (HorizontalAlignment value)
		{
			PARAFORMAT	pf = new PARAFORMAT ();
			pf.dwMask = PFM_ALIGNMENT;
			switch (value)
			{
				case HorizontalAlignment.Left:
					pf.wAlignment = PFA_LEFT;
					break;
				case HorizontalAlignment.Right:
					pf.wAlignment = PFA_RIGHT;
					break;
				case HorizontalAlignment.Center:
					pf.wAlignment = PFA_CENTER;
					break;
			}
			SendParagraphMessage (EMMessage.EM_SETPARAFORMAT, 0, ref pf);
		}
		
		public override bool GetSelectionBullet ()
		{
			RichTextBoxSelectionAttribute bullet = RichTextBoxSelectionAttribute.None;
			PARAFORMAT	pf = new PARAFORMAT ();
			pf.rgxTabs = new int[MAX_TAB_STOPS];
			SendParagraphMessage (EMMessage.EM_GETPARAFORMAT, 0, ref pf);
			if ((pf.dwMask & PFM_NUMBERING) != 0)
			{
				if (NumberingType.pfnBULLET == pf.wNumbering)
					bullet = RichTextBoxSelectionAttribute.All;

				return (bullet == RichTextBoxSelectionAttribute.All);
			}
			return false;
		}

		public override void SetSelectionBullet (bool value, int indent)
		{
			PARAFORMAT pf = new PARAFORMAT ();
			pf.dwMask = PFM_NUMBERING | PFM_OFFSET;
			if (!value)
			{
				pf.wNumbering = NumberingType.pfnNONE;
				pf.dxOffset = 0;
			}
			else
			{
				pf.wNumbering = NumberingType.pfnBULLET;
				pf.dxOffset = Pixel2Twip (IntPtr.Zero, indent, true);
			}
			SendParagraphMessage (EMMessage.EM_SETPARAFORMAT, 0, ref pf);
		}

		public override int SendV2Message (EMMessage msg, int wParam, int lParam)
		{
			return (int) NativeMethods.SendMessage (msg, wParam, lParam).ToInt64();
		}

		public override void SetControlOption(EditControlOptions opt, bool value)
		{
			NativeMethods.SendMessage (EMMessage.EM_SETOPTIONS, (value ? 0x02 : 0x03), (value ? (int)opt : ~(int)opt));
		}

		private enum RichTextBoxSelectionAttribute
		{
			All = 1,
			Mixed = -1,
			None = 0,
		}
	}
	
	internal class RichInkCtrl50 : RichInkCtrl20
	{
		public static string ClassName50
		{
			get
			{
				if (Marshal.SystemDefaultCharSize != 1)
					return "RICHEDIT50W";
				else
					return "RICHEDIT50A";
			}
		}

		public RichInkCtrl50 (IntPtr handle, NativeMethods meth) :
			 base (handle, meth)
		{
		}
	}
}
