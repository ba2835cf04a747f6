/*
 * Holds the state and native bindings of a form that tracks up to six devices side by side. Every
 * per-device item (IP address, MP85 connection object, connect-attempt flag, error text, panels,
 * labels and connect and zoom buttons) exists as six parallel fields numbered 1 to 6, so a change
 * to one slot has to be repeated for the other five to keep them in step. Alarm and stop reasons
 * are held as 16-bit values alongside matching SDO definitions. Platform calls from coredll and
 * iphlpapi cover window show and hide, input-method selection, local memory allocation, ICMP echo
 * and adapter listing. Dispose frees the designer container before the base form.
 */
using System;
using System.Windows.Forms;
using Renvaren.Controls.OutlookControls;
using SELDAVIK.Communication;
using SELDAVIK.Communication.SDO;
using OpenNETCF.Net;
using SELDAVIK.MP85AToolkit;
using System.Runtime.InteropServices;
using OpenNETCF.Net.NetworkInformation;
/// <summary>
/// ReSharper disable  ConvertToAutoProperty
/// ReSharper disable  DoNotCallOverridableMethodsInConstructor
/// </summary>
namespace SELDAVIK.EASYMonitor
{
    /// <summary>
    /// Main window : Multi connection
    /// </summary>
    public partial class FormMultiConnection : Form
    {
        #region Fields

        /// <summary>
        /// Show commands meant for the cmdShow argument of ShowWindow; 0 hides the window.
        /// </summary>
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 1;

        /// <summary>
        /// LocalAlloc flag that makes the allocated block start zero-filled; memory from LocalAlloc
        /// is native and is not reclaimed by the garbage collector.
        /// </summary>
        private const int LMEM_ZEROINIT = 0x0040;

        private int mNBDevice;
        /// <summary>
        /// One address string per device slot; these and the TryToConnect flags below are public,
        /// so other forms can read and set them directly.
        /// </summary>
        public string mIPaddress1;
        public string mIPaddress2;
        public string mIPaddress3;
        public string mIPaddress4;
        public string mIPaddress5;
        public string mIPaddress6;
        /// <summary>
        /// Besides the six numbered MP85 slots, mDevice is a separate unnumbered reference; the
        /// numbered slots line up with mIPaddress1 to mIPaddress6 by their digit.
        /// </summary>
        private MP85 mDevice;
        private MP85 mDevice1;
        private MP85 mDevice2;
        private MP85 mDevice3;
        private MP85 mDevice4;
        private MP85 mDevice5;
        private MP85 mDevice6;
        /// <summary>
        /// One flag per device slot, all false when the form is built, so no slot counts as trying
        /// to connect until one is set.
        /// </summary>
        public bool mDevice1TryToConnect = false;
        public bool mDevice2TryToConnect = false;
        public bool mDevice3TryToConnect = false;
        public bool mDevice4TryToConnect = false;
        public bool mDevice5TryToConnect = false;
        public bool mDevice6TryToConnect = false;

        /// <summary>
        /// SDO definitions typed as unsigned 16-bit, matching the ushort fields mAlarmReason and
        /// mStopReason below, so any reason code fits in 0 to 65535 without conversion.
        /// </summary>
        private DefinitionUInt16 SDO_AlarmReason;
        private DefinitionUInt16 SDO_EndReason;

        private ushort mAlarmReason;
        private ushort mStopReason;
        private Process.enState mProcessState;

        /// <summary>
        /// Public, so the device number and the stored back address can be set from outside this
        /// form.
        /// </summary>
        public int mDeviceNumber;
        public string mIPaddressBack;
        private FormMain mDlgResults1;


        private int mDeviceToBeUpdated;

        /// <summary>
        /// One error message per device slot, using the same 1-to-6 numbering as the panels and
        /// labels.
        /// </summary>
        private string ErrorTextDevice1;
        private string ErrorTextDevice2;
        private string ErrorTextDevice3;
        private string ErrorTextDevice4;
        private string ErrorTextDevice5;
        private string ErrorTextDevice6;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Controls are declared out of numeric order (1, 4, 2, 3, 5, 6); the digit in each name,
        /// not its position in this list, ties it to a device slot.
        /// </summary>
        private Panel panelDevice1;
        private Panel panelDevice4;
        private Panel panelDevice2;
        private Panel panelDevice3;
        private Panel panelDevice5;
        private Panel panelDevice6;
        private Label labelDevice1Name;
        private Label labelProcess1Number;
        private Label groupBoxDevice1Name;
        private Label labelDevice4Name;
        private Label groupBoxDevice4Name;
        private Label labelProcess4;
        private Panel panelProcess4;
        private Label labelCHy4;
        private Label labelCHx4;
        private Label labelSampleY4;
        private Label labelSampleX4;
        private Label labelProcess4Number;
        private Label labelProcess1;
        private Panel panelProcess1;
        private Label labelCHy1;
        private Label labelCHx1;
        private Label labelSampleY1;
        private Label labelSampleX1;
        private Label labelDevice2Name;
        private Label groupBoxDevice2Name;
        private Label labelProcess2;
        private Panel panelProcess2;
        private Label labelCHy2;
        private Label labelCHx2;
        private Label labelSampleY2;
        private Label labelSampleX2;
        private Label labelProcess2Number;
        private Label labelDevice3Name;
        private Label groupBoxDevice3Name;
        private Label labelProcess3;
        private Panel panelProcess3;
        private Label labelCHy3;
        private Label labelCHx3;
        private Label labelSampleY3;
        private Label labelSampleX3;
        private Label labelProcess3Number;
        private Label labelDevice5Name;
        private Label groupBoxDevice5Name;
        private Label labelProcess5;
        private Panel panelProcess5;
        private Label labelCHy5;
        private Label labelCHx5;
        private Label labelSampleY5;
        private Label labelSampleX5;
        private Label labelProcess5Number;
        private Label labelDevice6Name;
        private Label groupBoxDevice6Name;
        private Label labelProcess6;
        private Panel panelProcess6;
        private Label labelCHy6;
        private Label labelCHx6;
        private Label labelSampleY6;
        private Label labelSampleX6;
        private Label labelProcess6Number;

        /// <summary>
        /// Each slot has a status panel with stop and alarm reason captions, their value labels,
        /// and a result label and panel, following the same digit-per-slot naming.
        /// </summary>
        private Panel panelStatus1;
        private Label labelStopReason1;
        private Label labelAlarmReason1;
        private Label labelStopReasonValue1;
        private Label labelAlarmReasonValue1;
        private Label labelResult1;
        private Panel PanelResult1;
        private Panel panelStatus4;
        private Label labelAlarmReasonValue4;
        private Label labelStopReasonValue4;
        private Label labelAlarmReason4;
        private Label labelStopReason4;
        private Label labelResult4;
        private Panel PanelResult4;
        private Panel panelStatus2;
        private Label labelAlarmReasonValue2;
        private Label labelStopReasonValue2;
        private Label labelAlarmReason2;
        private Label labelStopReason2;
        private Label labelResult2;
        private Panel PanelResult2;
        private Panel panelStatus3;
        private Label labelAlarmReasonValue3;
        private Label labelStopReasonValue3;
        private Label labelAlarmReason3;
        private Label labelStopReason3;
        private Label labelResult3;
        private Panel PanelResult3;
        private Panel panelStatus5;
        private Label labelAlarmReasonValue5;
        private Label labelStopReasonValue5;
        private Label labelAlarmReason5;
        private Label labelStopReason5;
        private Label labelResult5;
        private Panel PanelResult5;
        private Panel panelStatus6;
        private Label labelAlarmReasonValue6;
        private Label labelStopReasonValue6;
        private Label labelAlarmReason6;
        private Label labelStopReason6;
        private Label labelResult6;
        private Panel PanelResult6;

        #endregion

        #region Public Methods


        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so its handler can update the labels
        /// without Invoke; it is public so other forms can start or stop it.
        /// </summary>
        public System.Windows.Forms.Timer timerUpdateDevice;
        private System.Windows.Forms.Timer TimerSplashScreen;
        private Renvaren.Controls.OutlookControls.ImageButton btn1Connect;
        private Renvaren.Controls.OutlookControls.ImageButton btn1Zoom;
        private Renvaren.Controls.OutlookControls.ImageButton btn4Zoom;
        private Renvaren.Controls.OutlookControls.ImageButton btn2Connect;
        private Renvaren.Controls.OutlookControls.ImageButton btn2Zoom;
        private Renvaren.Controls.OutlookControls.ImageButton btn3Zoom;
        private Renvaren.Controls.OutlookControls.ImageButton btn5Zoom;
        private Renvaren.Controls.OutlookControls.ImageButton btn6Zoom;
        private Renvaren.Controls.OutlookControls.ImageButton btn4Connect;
        private Renvaren.Controls.OutlookControls.ImageButton btn3Connect;
        private Renvaren.Controls.OutlookControls.ImageButton btn5Connect;
        private Renvaren.Controls.OutlookControls.ImageButton btn6Connect;
        private FormSplashScreen mDlgSplashScreenMulti;
        private MyWaitCursor mDlgWaitCursorMulti;
        public bool mPleaseCloseSoftwareMulti;
        /// <summary>
        /// Holds a native window handle as IntPtr; FindWindow returns IntPtr.Zero when no window
        /// matches.
        /// </summary>
        private IntPtr hTaskBar;
        private FormConnection mDlgConnection;


        #endregion
        #region Private Methods

        #region WinAPI
        /// <summary>
        /// Looks up a top-level window by class name and window title; passing null for either one
        /// matches any value.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// The bool result tells whether the window was visible before the call, not whether the
        /// call worked.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int cmdShow);

        /// <summary>
        /// Selects the soft input panel's input method by the 16-byte identifier in id;
        /// SetLastError lets Marshal.GetLastWin32Error report the cause when it returns false.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool SipSetCurrentIM(byte[] id);


        /// <summary>
        /// Dynamically allocates one or more bytes of local memory.
        /// </summary>
        /// <param name="flags">Memory allocation flags.</param>
        /// <param name="cb">Number of bytes to allocate.</param>
        /// <returns>Initialized pointer.</returns>
        [DllImport("coredll")]
        public static extern IntPtr LocalAlloc(int flags, int cb);

        /// <summary>
        /// Returns an ICMP handle.
        /// </summary>
        /// <returns>An ICMP Handle.</returns>
        [DllImport("iphlpapi")]
        public static extern IntPtr IcmpCreateFile();

        /// <summary>
        /// Sends an Ping Echo.
        /// </summary>
        /// <param name="IcmpHandle">ping handle</param>
        /// <param name="DestinationAddress">destination</param>
        /// <param name="RequestData">ping message</param>
        /// <param name="RequestSize">size of SendByte array</param>
        /// <param name="RequestOptions">ping options</param>
        /// <param name="ReplyBuffer">answer message</param>
        /// <param name="ReplySize">size of answer byte array</param>
        /// <param name="Timeout">ping timeout</param>
        /// <returns>Results.</returns>
        [DllImport("iphlpapi")]
        public static extern uint IcmpSendEcho(
        IntPtr IcmpHandle,
        uint DestinationAddress,
        byte[] RequestData,
        Int16 RequestSize,
        IntPtr RequestOptions,
        byte[] ReplyBuffer,
        int ReplySize,
        int Timeout
        );

        /// <summary>
        /// Used in two passes: a buffer that is too small (or zero bytes) returns an overflow error
        /// and writes the needed byte count into cb, after which a buffer of that size, for example
        /// from LocalAlloc, can be filled; a return of zero means success.
        /// </summary>
        [DllImport("iphlpapi")]
        public static extern int GetAdaptersInfo(IntPtr p, ref int cb);

        #endregion


        #endregion

        #region Destructor

        /// <summary>
        /// Clean all the resources used. This function is called when the form is closed.
        /// </summary>
        /// <param name="disposing">true to release the managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only created when the designer adds container-owned items, so it can
            // be null; disposing is false when called from the finalizer, where other managed
            // objects must not be touched.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on every path, whatever the branch above did, so the form's own window handle
            // and child controls are always released.
            base.Dispose(disposing);
        }

        #endregion
    }
}
