/*
 * Controls the device's soft input panel through native Windows CE calls. SipController2 shows or
 * hides the panel itself with SipShowIM. SipController shows or hides the panel button for its
 * form by calling SHFullScreen on the form's window handle.
 */
namespace Renvaren.Controls.Keyboard
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal class SipController2 {

        const uint SIPF_OFF = 0;
        const uint SIPF_ON = 1;

        [DllImport ("coredll.dll")]
        static extern void SipShowIM(uint dwFlag);

        void ShowSIP(bool isShow) {
            SipShowIM(isShow ? SIPF_ON : SIPF_OFF);
        }

        /// <summary>
        /// Starts true, so setting true first makes no native call. SipShowIM runs only when the
        /// value actually changes.
        /// </summary>
        bool sipEnabled = true;
        public bool SipEnabled { 
            get {
                return sipEnabled; 
            }
            set {              
                if (sipEnabled != value) {
                   sipEnabled = value;
                   ShowSIP(sipEnabled);
                }
            }
        }
    }

    internal class SipController
	{
		public const uint SHFS_SHOWTASKBAR = 0x0001;
		public const uint SHFS_HIDETASKBAR = 0x0002;
		public const uint SHFS_SHOWSIPBUTTON = 0x0004;
		public const uint SHFS_HIDESIPBUTTON = 0x0008;
		public const uint SHFS_SHOWSTARTICON = 0x0010;
		public const uint SHFS_HIDESTARTICON = 0x0020;

        [DllImport("coredll.dll")]
        public static extern IntPtr GetFocus();
        [DllImport("AYGShell.dll")]
        private static extern int SHFullScreen(IntPtr hwndRequester, uint dwState);

        private Form m_Parent;
        private bool _sipButtonIsVisible = true;
        /// <summary>
        /// Unlike SipController2, every assignment calls SHFullScreen, even when the value is
        /// unchanged. Reading Handle creates the form's window if it does not exist yet.
        /// </summary>
        public bool SipEnabled {
            get {
                return _sipButtonIsVisible;
            }
            set {
                _sipButtonIsVisible = value;
                uint tmp = (_sipButtonIsVisible) ? SHFS_SHOWSIPBUTTON : SHFS_HIDESIPBUTTON;
                SHFullScreen(m_Parent.Handle, tmp);
            }
        }

        public SipController(Form aParent) {
            m_Parent = aParent;
        }
	}
}
