/*
 * Connection dialog ("Connecting with the device(s)", help topic ScanDevices). The overview opens
 * one shared dialog for the slot the user picked last (its mDeviceNumber), the press station for
 * its only device, after the service passcode. The grid lists the address that each slot holds in
 * the settings and whether it answers a ping, sent with the same ICMP calls as the overview's
 * connect. Picking a row, or typing an address, and pressing Connect stores the address as the
 * slot's IPAddressN and in the parent's mIPaddressN and sets the parent's mDeviceNTryToConnect,
 * so the parent's update timer connects the device on its next pass; then the dialog closes. The
 * terminal's own address is changed in FormAddressIP, after the passcode (FormPassword sets
 * PasswordIsOK), which calls UpdateDataGridHostAfterChangeIP when it applies a new address.
 */
using System;
using System.Data;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using SELDAVIK.MP85AToolkit;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormConnection : Form
    {
        #region dll import functions

        [DllImport("iphlpapi")]
        private static extern IntPtr IcmpCreateFile();

        [DllImport("iphlpapi")]
        private static extern bool IcmpCloseHandle(IntPtr IcmpHandle);

        /// <summary>
        /// Returns the number of replies received within Timeout milliseconds.
        /// </summary>
        [DllImport("iphlpapi")]
        private static extern uint IcmpSendEcho(IntPtr IcmpHandle, uint DestinationAddress, byte[] RequestData, Int16 RequestSize,
            IntPtr RequestOptions, byte[] ReplyBuffer, int ReplySize, int Timeout);

        #endregion
        #region attributes

        /// <summary>
        /// Set by FormPassword when the passcode was right; it opens the terminal's address settings.
        /// </summary>
        public bool PasswordIsOK;

        /// <summary>
        /// Splash screen of a parent that FormMain closes once it is up.
        /// </summary>
        public FormSplashScreen mDlgSplashScreen;

        /// <summary>
        /// One of the two openers is set: the overview (frmParent) or the press station (frmParent3).
        /// </summary>
        private FormMultiConnection frmParent;
        private FormMain frmParent2;
        private FormConnectionServoAndPLC frmParent3;
        private MP85 mDevice;
        /// <summary>
        /// The slot given to the constructor; the overview's own mDeviceNumber wins, as it names the
        /// slot whose Connect was pressed last even when the dialog was only brought to front.
        /// </summary>
        private int mDeviceNumber;
        private bool mServoAndPLC;
        private MyWaitCursor mWaitCursor;
        private FormPassword mDlgPassword;
        private FormAddressIP mDlgAddressIP;
        private FormHelp mDlgHelp;

        /// <summary>
        /// One row a slot: number, address from the settings, ping answer.
        /// </summary>
        private DataTable mHostTable;

        #endregion
        #region constructor

        public FormConnection(FormMultiConnection frm, int DeviceNumber, ref MP85 Device, FormMain frm2, FormConnectionServoAndPLC frm3, bool ServoAndPLC)
        {
            frmParent = frm;
            frmParent2 = frm2;
            frmParent3 = frm3;
            mDevice = Device;
            mDeviceNumber = DeviceNumber;
            mServoAndPLC = ServoAndPLC;
            mWaitCursor = new MyWaitCursor();

            InitializeComponent();
            try
            {
                labelIPAddress.Text = ResourceManager.Instance.GetString("labelIPAddress");
                buttonConnect.Text = ResourceManager.Instance.GetString("btnConnect3");
                buttonRefresh.Text = ResourceManager.Instance.GetString("buttonRefresh");
                buttonClose.Text = ResourceManager.Instance.GetString("buttonClose");

                mHostTable = new DataTable("HOST");
                mHostTable.Columns.Add(ResourceManager.Instance.GetString("groupBoxDeviceName"), typeof(string));
                mHostTable.Columns.Add(ResourceManager.Instance.GetString("IP_address"), typeof(string));
                mHostTable.Columns.Add("Ping", typeof(string));
                DataGridTableStyle style = new DataGridTableStyle();
                style.MappingName = mHostTable.TableName;
                style.RowHeadersVisible = false;
                int[] widths = { 90, 250, 160 };
                for (int i = 0; i < widths.Length; i++)
                {
                    DataGridTextBoxColumn column = new DataGridTextBoxColumn();
                    column.MappingName = column.HeaderText = mHostTable.Columns[i].ColumnName;
                    column.Width = widths[i];
                    style.GridColumnStyles.Add(column);
                }
                dataGridHost.TableStyles.Add(style);

                UpdateDataGridHost();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "FormConnection()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "FormConnection()", false, Color.Maroon);
            }
        }

        #endregion
        #region public functions

        /// <summary>
        /// Called by FormAddressIP after the terminal's own address changed: the devices that
        /// answer may have changed with it.
        /// </summary>
        public void UpdateDataGridHostAfterChangeIP()
        {
            UpdateDataGridHost();
        }

        /// <summary>
        /// Its openers bring an open dialog to front and build a new one when that throws, as
        /// Windows CE does for a closed form. The desktop does not throw, so a closed one does here.
        /// </summary>
        public new void BringToFront()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(Name);
            base.BringToFront();
        }

        #endregion
        #region private functions and event handlers

        private int DeviceNumber
        {
            get { return frmParent != null ? frmParent.mDeviceNumber : mDeviceNumber; }
        }

        /// <summary>
        /// One echo request with a 100 ms timeout, as the overview sends before it connects.
        /// </summary>
        private bool Ping(string address)
        {
            IPAddress ip;
            if (!IPAddress.TryParse(address, out ip))
                return false;
            ICMP_ECHO_REPLY er = new ICMP_ECHO_REPLY(255);
            byte[] sendBuf = new byte[64];
            IntPtr hFile = IcmpCreateFile();
            try
            {
                return IcmpSendEcho(hFile, (uint)ip.Address, sendBuf, (short)sendBuf.Length, IntPtr.Zero, er._Data, er._Data.Length, 100) == 1;
            }
            finally
            {
                IcmpCloseHandle(hFile);
            }
        }

        /// <summary>
        /// Refills the grid from the settings (slots 1 to NBDevice, only slot 1 for the press
        /// station) and puts the address of the dialog's slot in the box.
        /// </summary>
        private void UpdateDataGridHost()
        {
            try
            {
                mWaitCursor.Show();
                mWaitCursor.Refresh();
                clControlXML oSettings = new clControlXML();
                clControlFunction obj = new clControlFunction();
                oSettings.LoadSetting("", ref obj);
                string[] addresses = { obj.IPAddress1, obj.IPAddress2, obj.IPAddress3, obj.IPAddress4, obj.IPAddress5, obj.IPAddress6 };
                int count = 1;
                if (!mServoAndPLC && obj.NBDevice.Length > 0)
                    count = Math.Max(1, Math.Min(6, int.Parse(obj.NBDevice)));

                labelDevice.Text = ResourceManager.Instance.GetString("groupBoxDeviceName") + " " + DeviceNumber.ToString();
                // The grid takes the table again once it is filled (Mono's grid keeps a stale row list otherwise).
                dataGridHost.DataSource = null;
                mHostTable.Rows.Clear();
                for (int i = 0; i < count; i++)
                {
                    mHostTable.Rows.Add(new object[] { (i + 1).ToString(), addresses[i],
                        ResourceManager.Instance.GetString(Ping(addresses[i]) ? "present" : "not_present") });
                }
                dataGridHost.DataSource = mHostTable;
                if (DeviceNumber >= 1 && DeviceNumber <= 6)
                    textBoxIPAddress.Text = addresses[DeviceNumber - 1];
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "UpdateDataGridHost()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "UpdateDataGridHost()", false, Color.Maroon);
            }
            finally
            {
                mWaitCursor.Hide();
            }
        }

        /// <summary>
        /// A tapped row gives its address to the box.
        /// </summary>
        private void dataGridHost_CurrentCellChanged(object sender, EventArgs e)
        {
            int row = dataGridHost.CurrentRowIndex;
            if (row >= 0 && row < mHostTable.Rows.Count)
                textBoxIPAddress.Text = (string)mHostTable.Rows[row][1];
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            UpdateDataGridHost();
        }

        /// <summary>
        /// Stores the address for the slot and asks the parent's timer to connect it.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            try
            {
                string address = textBoxIPAddress.Text.Trim();
                // A mistyped address stops here, in the message box below.
                IPAddress.Parse(address);
                int slot = DeviceNumber;

                clControlXML oSettings = new clControlXML();
                clControlFunction obj = new clControlFunction();
                oSettings.LoadSetting("", ref obj);
                switch (slot)
                {
                    case 1: obj.IPAddress1 = address; break;
                    case 2: obj.IPAddress2 = address; break;
                    case 3: obj.IPAddress3 = address; break;
                    case 4: obj.IPAddress4 = address; break;
                    case 5: obj.IPAddress5 = address; break;
                    case 6: obj.IPAddress6 = address; break;
                }
                oSettings.SaveSetting("", obj);

                if (frmParent != null)
                {
                    switch (slot)
                    {
                        case 1: frmParent.mIPaddress1 = address; frmParent.mDevice1TryToConnect = true; break;
                        case 2: frmParent.mIPaddress2 = address; frmParent.mDevice2TryToConnect = true; break;
                        case 3: frmParent.mIPaddress3 = address; frmParent.mDevice3TryToConnect = true; break;
                        case 4: frmParent.mIPaddress4 = address; frmParent.mDevice4TryToConnect = true; break;
                        case 5: frmParent.mIPaddress5 = address; frmParent.mDevice5TryToConnect = true; break;
                        case 6: frmParent.mIPaddress6 = address; frmParent.mDevice6TryToConnect = true; break;
                    }
                }
                if (frmParent3 != null)
                {
                    frmParent3.mIPaddress1 = address;
                    frmParent3.mDevice1TryToConnect = true;
                }
                MyLogging.MyLogging.LogMyInformation(Name, "DeviceNumber = " + slot.ToString() + ", connect to " + address, null);
                buttonClose_Click(sender, e);
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "buttonConnect_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonConnect_Click()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// The terminal's own address, behind the passcode.
        /// </summary>
        private void buttonAddressIP_Click(object sender, EventArgs e)
        {
            try
            {
                if (!PasswordIsOK)
                {
                    mDlgPassword = new FormPassword(ref mDevice, null, this, null, this);
                    mDlgPassword.ShowDialog();
                }
                if (PasswordIsOK)
                {
                    mDlgAddressIP = new FormAddressIP(this, null, frmParent2);
                    mDlgAddressIP.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "buttonAddressIP_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonAddressIP_Click()", false, Color.Maroon);
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                mDlgHelp = new FormHelp(this.Name, this, frmParent2);
                mDlgHelp.Show();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "buttonHelp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonHelp_Click()", false, Color.Maroon);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
            if (frmParent != null)
                frmParent.Activate();
            if (frmParent3 != null)
                frmParent3.Activate();
        }

        /// <summary>
        /// Ctrl+E saves a screenshot named after the form.
        /// </summary>
        private void FormConnection_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot ss = new Utility.ScreenShot.ScreenShot();
                ss.Snapshot(this.Name + ".bmp");
            }
        }

        #endregion
        #region Windows Form Designer generated code

        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelDevice;
        private System.Windows.Forms.DataGrid dataGridHost;
        private System.Windows.Forms.Label labelIPAddress;
        private System.Windows.Forms.TextBox textBoxIPAddress;
        private Renvaren.Controls.OutlookControls.ImageButton buttonConnect;
        private Renvaren.Controls.OutlookControls.ImageButton buttonRefresh;
        private Renvaren.Controls.OutlookControls.ImageButton buttonAddressIP;
        private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
        private Renvaren.Controls.OutlookControls.ImageButton buttonClose;

        private static Renvaren.Controls.OutlookControls.ImageButton NewButton(string name, Rectangle bounds, EventHandler click)
        {
            Renvaren.Controls.OutlookControls.ImageButton button = new Renvaren.Controls.OutlookControls.ImageButton();
            button.Name = name;
            button.Bounds = bounds;
            button.BackColor = Color.LightSteelBlue;
            button.BorderColor = Color.DimGray;
            button.PressedBackColor = Color.DimGray;
            button.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            button.Click += click;
            return button;
        }

        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelDevice = new System.Windows.Forms.Label();
            this.dataGridHost = new System.Windows.Forms.DataGrid();
            this.labelIPAddress = new System.Windows.Forms.Label();
            this.textBoxIPAddress = new System.Windows.Forms.TextBox();
            this.buttonConnect = NewButton("buttonConnect", new Rectangle(560, 200, 220, 60), new EventHandler(this.buttonConnect_Click));
            this.buttonRefresh = NewButton("buttonRefresh", new Rectangle(560, 280, 220, 60), new EventHandler(this.buttonRefresh_Click));
            this.buttonAddressIP = NewButton("buttonAddressIP", new Rectangle(10, 410, 220, 60), new EventHandler(this.buttonAddressIP_Click));
            this.buttonHelp = NewButton("buttonHelp", new Rectangle(660, 410, 60, 60), new EventHandler(this.buttonHelp_Click));
            this.buttonClose = NewButton("buttonClose", new Rectangle(730, 410, 60, 60), new EventHandler(this.buttonClose_Click));
            this.SuspendLayout();
            this.labelTitle.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            this.labelTitle.ForeColor = Color.White;
            this.labelTitle.Bounds = new Rectangle(10, 5, 540, 30);
            this.labelTitle.Text = "Connecting with the device(s)";
            this.labelDevice.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            this.labelDevice.ForeColor = Color.White;
            this.labelDevice.Bounds = new Rectangle(560, 5, 220, 30);
            this.dataGridHost.Bounds = new Rectangle(10, 40, 530, 360);
            this.dataGridHost.Font = new Font("Tahoma", 11F);
            this.dataGridHost.ReadOnly = true;
            this.dataGridHost.RowHeadersVisible = false;
            this.dataGridHost.CaptionVisible = false;
            this.dataGridHost.Name = "dataGridHost";
            this.dataGridHost.CurrentCellChanged += new System.EventHandler(this.dataGridHost_CurrentCellChanged);
            this.labelIPAddress.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.labelIPAddress.ForeColor = Color.White;
            this.labelIPAddress.Bounds = new Rectangle(560, 110, 220, 25);
            this.textBoxIPAddress.Font = new Font("Tahoma", 14F);
            this.textBoxIPAddress.Bounds = new Rectangle(560, 140, 220, 30);
            this.textBoxIPAddress.Name = "textBoxIPAddress";
            this.buttonAddressIP.Text = "Terminal IP";
            this.buttonHelp.Text = "?";
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.AddRange(new Control[] { this.labelTitle, this.labelDevice, this.dataGridHost, this.labelIPAddress, this.textBoxIPAddress,
                this.buttonConnect, this.buttonRefresh, this.buttonAddressIP, this.buttonHelp, this.buttonClose });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.KeyPreview = true;
            this.Name = "FormConnection";
            this.Text = "Connecting with the device(s)";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormConnection_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
