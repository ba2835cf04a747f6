using System.Runtime.InteropServices;
using System;
using System.Drawing;

namespace Renvaren.Controls.KeyboardPro
{
	/// <summary>
	/// Enumeration with <see cref="SkinButton"/> callback results.
	/// </summary>
	public enum ButtonCallbackResult
	{
		Unhandled = 0,
		Handled = 1,
	};

	/// <summary>
	/// Enumeration with button press types.
	/// </summary>
	public enum ButtonPressType
	{
		Click = 0,
		Hold = 1
	};

	/// <summary>
	/// Enumeration of panel positioning types.
	/// </summary>
	public enum PanelPlacementType
	{
		/// <summary>
		/// This mode causes that panel is located at the form bottom.
		/// </summary>
		FormBottom,
		/// <summary>
		/// This mode causes that panel is located at the form top.
		/// </summary>
		FormTop,
		/// <summary>
		/// An user defined position.
		/// </summary>
		Pos,
		/// <summary>
		/// This is a not documented mode.
		/// </summary>
		Auto,
		/// <summary>
		/// This mode causes that panel is located at the bottom of screen, i.e. 
		/// the lowest possible position. In that case panel wont overlap the taskbar.
		/// </summary>
		ScreenBottom,
		// Centred on the form; floating (stays where it was first put); the panel's own default
		// place (the form bottom); the whole form; below the focused control; docked at the form
		// bottom in its full width; centred on the screen; centred at the form bottom; the form's
		// bottom right corner. Top and Right pick those edges of the form and combine.
		Center, Floating, Keyboard, Full, ActiveControlArea, Dock, ScreenCenter, cBottom, Align_Bottom_Right,
		Top = 0x100, Right = 0x200
	};

	/// <summary>
	/// Button preview modes.
	/// </summary>
	public enum PreviewModeType
	{
		/// <summary>
		/// Preview is disabled.
		/// </summary>
		NoPreview = 0,
		/// <summary>
		/// Characters are shown in form of floating preview window.
		/// </summary>
		FloatingPreview = 1,
		/// <summary>
		/// Characters are shown in fixed area in the bottom of panel.
		/// </summary>
		CenterPreview = 2
	};

	/// <summary>
	/// Button gesture modes.
	/// </summary>
	public enum GestureModeType
	{
		/// <summary>
		/// Advanced gestures and slide panels are disabled.
		/// </summary>
		NoGestures = 0,
		/// <summary>
		/// If there is key defined in left or right direction, character from this
		/// key is immediatelly entered to the focused form control when user
		/// slide the button horizontally to the left or right.
		/// </summary>
		SlidingPanels = 1,
		/// <summary>
		/// If advanced gestures are enabled, slide panels are disabled. Key definitions
		/// do not allow left and right chars.
		/// </summary>
		AdvGestures = 2
	};

	internal enum GetParamCodesFlag
	{
		GP_Version			= 0,
		GP_Layout			= 1,
		GP_SymbolSet		= 2
	};

	internal enum SetParamCodesFlag
	{
		SP_None					= 0,
		/// <summary>
		/// Sets language. Language is passed as string.
		/// </summary>
		SP_Language				= 1,
		/// <summary>
		/// Sets skin. Skin is passed as string.
		/// </summary>
		SP_Skin					= 2,
		/// <summary>
		/// Sets layout. Layout is passed as a string.
		/// </summary>
		SP_Layout				= 3,
		/// <summary>
		/// Sets tap notification. Tap notification is passed as a string.
		/// </summary>
		SP_TapNotification		= 4,
		/// <summary>
		/// Sets button preview mode. Mode is passed as string.
		/// </summary>
		SP_PreviewMode			= 5,
		/// <summary>
		/// Sets gesture mode. Mode is passed as string.
		/// </summary>
		SP_GestureMode			= 6,
		/// <summary>
		/// Overrides buttons definition.
		/// </summary>
		SP_OverrideButtons		= 7,
		/// <summary>
		/// Overrides symbols definition.
		/// </summary>
		SP_OverrideSymbols		= 8,
		/// <summary>
		/// Disables character from the default a-z,A-Z set.
		/// </summary>
		SP_DisableChars			= 9,
		/// <summary>
		/// Turns LED vibration on or off.
		/// </summary>
		SP_VibrateLED			= 10,
		/// <summary>
		/// Shows or hides SIP button.
		/// </summary>
		SP_SipButton			= 11,
		/// <summary>
		/// Determines if enable long taps and drag and drop options in CE editor.
		/// </summary>
		SP_AllowFxEdit			= 12,
		/// <summary>
		/// Sets runtime label for the button.
		/// </summary>
		SP_SetButtonLabel		= 13,
		/// <summary>
		/// Disables/enables a particular button.
		/// </summary>
		SP_DisableButton		= 14,
		/// <summary>
		/// Disables/enables a particular button preview.
		/// </summary>
		SP_DisableButtonPreview	= 15,
		/// <summary>
		/// Sets symbol set identifier
		/// </summary>
		SP_SymbolSet			= 16,
		/// <summary>
		/// Reserved for setting fast text preferences. SP_SetFX parameter code is combined
		/// with FX position. <i>SetParamCodesFlag.SP_SetFX + position</i>
		/// </summary>
		SP_SetFX		= 0x10000
	};

	internal struct RECT 
	{ 
		public int left;
		public int top; 
		public int right;
		public int bottom; 
	} 

	internal class KeyboardProWrapper
	{
		#region External functions
		[ DllImport("Renvaren.KeyboardPro.Native.dll") ]  
		public static extern int OnInitComponent(IntPtr formHandle);

		[ DllImport("Renvaren.KeyboardPro.Native.dll") ] 
		public static extern IntPtr CreateIMWindow (IntPtr handle, // The parent of this window. 
			IntPtr instance,    // The instance handle.
			string language,
			string skin);
        [DllImport("Renvaren.KeyboardPro.Native.dll")] 
		public static extern IntPtr DestroyIMWindow (IntPtr handle);
        [DllImport("Renvaren.KeyboardPro.Native.dll")] 
		public static extern int GetParam(GetParamCodesFlag code, IntPtr val, int size);
        [DllImport("Renvaren.KeyboardPro.Native.dll")] 
		public static extern int SetParam(SetParamCodesFlag code, string val);
        [DllImport("Renvaren.KeyboardPro.Native.dll")] 
		public static extern IntPtr MoveIMWindow(IntPtr handle, 
			PanelPlacementType placement, // The placement of this window
			Point p);
        [DllImport("Renvaren.KeyboardPro.Native.dll")] 
		public static extern void ResizeIMWindow(IntPtr handle, 
			Size sz);  // The size of this window
        [DllImport("Renvaren.KeyboardPro.Native.dll")] 
		public static extern int ShowIMWindow (IntPtr hwnd, 
			int show); 
        [DllImport("Renvaren.KeyboardPro.Native.dll")] 
		public static extern int RegisterButtonCallback(string buttonName, IntPtr callback, uint flags); 

		[DllImport("coredll.dll")] 
        public static extern int IsWindowVisible(IntPtr hwnd); 
		[DllImport("coredll.dll")] 
        public static extern int GetWindowRect( IntPtr hwnd, 
			ref RECT rc); 
        #endregion

        #region Utilities
        public static string GetLayout()
        {
            string currLayout = null;
            IntPtr lpBase = Marshal.AllocHGlobal(512);
            if (KeyboardProWrapper.GetParam(GetParamCodesFlag.GP_Layout, lpBase, 256) != 0)
                currLayout = Marshal.PtrToStringUni(lpBase);
            Marshal.FreeHGlobal(lpBase);
            return currLayout;
        }
        #endregion
	}
}
