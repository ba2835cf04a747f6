/*
 * Connection dialog ("Connecting with the device(s)"): the overview opens it for one slot, the
 * press station after the service password. Its job is finished by issue 17 (FormConnection,
 * FormOption and FormAddressIP); until then only the members other forms use are here.
 */
using System;
using System.Windows.Forms;
using SELDAVIK.MP85AToolkit;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormConnection : Form
    {
        /// <summary>
        /// Set by FormPassword when the service password was right.
        /// </summary>
        public bool PasswordIsOK;

        /// <summary>
        /// Splash screen of a parent that FormMain closes once it is up.
        /// </summary>
        public FormSplashScreen mDlgSplashScreen;

        public FormConnection(FormMultiConnection frm, int DeviceNumber, ref MP85 Device, FormMain frm2, FormConnectionServoAndPLC frm3, bool ServoAndPLC)
        {
            throw new NotImplementedException("issue 17: FormConnection");
        }

        /// <summary>
        /// Called by FormAddressIP after the terminal's own address changed.
        /// </summary>
        public void UpdateDataGridHostAfterChangeIP()
        {
            throw new NotImplementedException("issue 17: FormConnection");
        }
    }
}
