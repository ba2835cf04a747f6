/*
 * The setup menu of the device shown in FormMain (help topic "FormParametre", the "Setup" node of
 * FormHelp). It holds one button per setup screen, in the order of the help's Setup topics:
 * amplifier, tolerance windows, data storage, inputs and outputs, parameter sets, passcode,
 * options, about, saved data and the log. Each button opens its screen with (ref mDevice,
 * frmParent, this), so that the screen comes back to this menu when it closes; a screen that is
 * still open is brought to the front instead of being built again. The entries that change the
 * device or the program's settings ask for the passcode first (FormPassword) while FormMain's
 * Password_Valid is not set, and open only once it is.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELDAVIK.MP85AToolkit;
using CompactFramework.Utilities.Localization;

namespace SELDAVIK.EASYMonitor
{
    public class FormParametre : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelTitleSetup;
        private Renvaren.Controls.OutlookControls.ImageButton buttonAmplifier;
        private Renvaren.Controls.OutlookControls.ImageButton buttonTolWindow;
        private Renvaren.Controls.OutlookControls.ImageButton buttonDataStorage;
        private Renvaren.Controls.OutlookControls.ImageButton buttonInputOutput;
        private Renvaren.Controls.OutlookControls.ImageButton buttonParameterSet;
        private Renvaren.Controls.OutlookControls.ImageButton buttonChangePassword;
        private Renvaren.Controls.OutlookControls.ImageButton buttonOption;
        private Renvaren.Controls.OutlookControls.ImageButton buttonAbout;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCurveHistory;
        private Renvaren.Controls.OutlookControls.ImageButton buttonLog;
        private Renvaren.Controls.OutlookControls.ImageButton buttonToleranceBand;
        private Renvaren.Controls.OutlookControls.ImageButton buttonZoom;
        private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCloseSetup;

        /// <summary>
        /// The device of FormMain, handed on to every screen.
        /// </summary>
        private MP85 mDevice;
        /// <summary>
        /// FormMain: wait cursor, log-in state; brought back to the front when the menu closes.
        /// </summary>
        private FormMain frmParent;
        private FormAmplifier mDlgAmplifier;
        private FormTolWindow mDlgTolWindow;
        private FormDataStorage mDlgDataStorage;
        private FormInputOutput mDlgInputOutput;
        private FormParameterSet mDlgParameterSet;
        private FormChangePassword mDlgChangePassword;
        private FormOption mDlgOption;
        private FormAbout mDlgAbout;
        private FormCurveHistory mDlgCurveHistory;
        private FormLog mDlgLog;
        private FormBandeDeTol mDlgToleranceBand;
        private FormZoom mDlgZoom;
        private FormPassword mDlgPassword;
        private FormHelp mDlgHelp;

        public FormParametre(ref MP85 Device, FormMain frm)
        {
            mDevice = Device;
            frmParent = frm;
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();

            InitializeComponent();

            this.Text = ResourceManager.Instance.GetString("FormParametre");
            labelTitleSetup.Text = ResourceManager.Instance.GetString("FormParametre");
            buttonAmplifier.Text = ResourceManager.Instance.GetString("FormAmplifier");
            buttonTolWindow.Text = ResourceManager.Instance.GetString("FormTolWindow");
            buttonDataStorage.Text = ResourceManager.Instance.GetString("FormDataStorage");
            buttonInputOutput.Text = ResourceManager.Instance.GetString("FormInputOutput");
            buttonParameterSet.Text = ResourceManager.Instance.GetString("FormParameterSet");
            buttonChangePassword.Text = ResourceManager.Instance.GetString("FormChangePassword");
            buttonOption.Text = ResourceManager.Instance.GetString("FormOption");
            buttonAbout.Text = ResourceManager.Instance.GetString("FormAbout");
            buttonCurveHistory.Text = ResourceManager.Instance.GetString("FormCurveHistory");
            buttonLog.Text = ResourceManager.Instance.GetString("labelTitlePanelLog");
            buttonToleranceBand.Text = "Tolerance band";
            buttonZoom.Text = ResourceManager.Instance.GetString("groupBoxZoom");

            frmParent.mWaitCursor.Hide();
            frmParent.mWaitCursor.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Renvaren.Controls.OutlookControls.ImageButton NewMenuButton(string name, int column, int row, EventHandler click)
        {
            Renvaren.Controls.OutlookControls.ImageButton button = new Renvaren.Controls.OutlookControls.ImageButton();
            button.AutoTransparent = false;
            button.BackColor = System.Drawing.Color.Gainsboro;
            button.BorderColor = System.Drawing.Color.DimGray;
            button.BorderCornerSize = 0;
            button.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            button.Location = new System.Drawing.Point(20 + column * 260, 70 + row * 100);
            button.Name = name;
            button.PressedBackColor = System.Drawing.Color.DimGray;
            button.Size = new System.Drawing.Size(240, 85);
            button.TabIndex = 10 + row * 3 + column;
            button.Text = "_" + name;
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }

        private Renvaren.Controls.OutlookControls.ImageButton NewIconButton(string name, string icon, int left, EventHandler click)
        {
            Renvaren.Controls.OutlookControls.ImageButton button = new Renvaren.Controls.OutlookControls.ImageButton();
            button.AutoTransparent = false;
            button.BorderColor = System.Drawing.Color.DimGray;
            button.BorderCornerSize = 0;
            button.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons." + icon)));
            button.ImageDisabled = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons." + icon + "_disabled")));
            button.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons." + icon + "_pressed")));
            button.Location = new System.Drawing.Point(left, -1);
            button.Name = name;
            button.PressedBackColor = System.Drawing.Color.DimGray;
            button.Size = new System.Drawing.Size(59, 59);
            button.StretchImage = true;
            button.TabIndex = left;
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.labelTitleSetup = new System.Windows.Forms.Label();
            this.labelTitleSetup.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelTitleSetup.ForeColor = System.Drawing.Color.Black;
            this.labelTitleSetup.Location = new System.Drawing.Point(6, 17);
            this.labelTitleSetup.Name = "labelTitleSetup";
            this.labelTitleSetup.Size = new System.Drawing.Size(400, 30);
            this.labelTitleSetup.Text = "_labelTitleSetup";
            this.Controls.Add(this.labelTitleSetup);

            this.buttonAmplifier = NewMenuButton("buttonAmplifier", 0, 0, this.buttonAmplifier_Click);
            this.buttonTolWindow = NewMenuButton("buttonTolWindow", 1, 0, this.buttonTolWindow_Click);
            this.buttonDataStorage = NewMenuButton("buttonDataStorage", 2, 0, this.buttonDataStorage_Click);
            this.buttonInputOutput = NewMenuButton("buttonInputOutput", 0, 1, this.buttonInputOutput_Click);
            this.buttonParameterSet = NewMenuButton("buttonParameterSet", 1, 1, this.buttonParameterSet_Click);
            this.buttonChangePassword = NewMenuButton("buttonChangePassword", 2, 1, this.buttonChangePassword_Click);
            this.buttonOption = NewMenuButton("buttonOption", 0, 2, this.buttonOption_Click);
            this.buttonAbout = NewMenuButton("buttonAbout", 1, 2, this.buttonAbout_Click);
            this.buttonCurveHistory = NewMenuButton("buttonCurveHistory", 2, 2, this.buttonCurveHistory_Click);
            this.buttonLog = NewMenuButton("buttonLog", 0, 3, this.buttonLog_Click);
            this.buttonToleranceBand = NewMenuButton("buttonToleranceBand", 1, 3, this.buttonToleranceBand_Click);
            this.buttonZoom = NewMenuButton("buttonZoom", 2, 3, this.buttonZoom_Click);
            this.buttonHelp = NewIconButton("buttonHelp", "Help", 676, this.buttonHelp_Click);
            this.buttonCloseSetup = NewIconButton("buttonCloseSetup", "Exit", 741, this.buttonCloseSetup_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormParametre";
            this.Text = "FormParametre";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormParametre_KeyDown);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// True once the user is logged in. While FormMain's Password_Valid is not set, FormPassword
        /// asks for the passcode; on success it sets Password_Valid and starts FormMain's log-out
        /// time.
        /// </summary>
        private bool PasswordIsValid()
        {
            if (frmParent.Password_Valid == false)
            {
                mDlgPassword = new FormPassword(ref mDevice, frmParent, null, null, this);
                mDlgPassword.ShowDialog();
                mDlgPassword.Dispose();
            }
            return frmParent.Password_Valid;
        }

        /// <summary>
        /// Brings dlg to the front while it is open, else builds it with create and shows it.
        /// </summary>
        private void ShowSetupForm<T>(ref T dlg, Func<T> create, string origine) where T : Form
        {
            try
            {
                if (dlg != null && !dlg.IsDisposed)
                {
                    dlg.BringToFront();
                    dlg.Activate();
                }
                else
                {
                    dlg = create();
                    dlg.Show();
                }
            }
            catch (Exception ex)
            {
                frmParent.mWaitCursor.Hide();
                MyLogging.MyLogging.LogMyState(ex, this.Name, origine);
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, origine, false, Color.Maroon);
            }
        }

        private void buttonAmplifier_Click(object sender, EventArgs e)
        {
            if (PasswordIsValid())
                ShowSetupForm(ref mDlgAmplifier, () => new FormAmplifier(ref mDevice, frmParent, null, this), "buttonAmplifier_Click()");
        }

        private void buttonTolWindow_Click(object sender, EventArgs e)
        {
            if (PasswordIsValid())
                ShowSetupForm(ref mDlgTolWindow, () => new FormTolWindow(ref mDevice, frmParent, this), "buttonTolWindow_Click()");
        }

        private void buttonDataStorage_Click(object sender, EventArgs e)
        {
            if (PasswordIsValid())
                ShowSetupForm(ref mDlgDataStorage, () => new FormDataStorage(ref mDevice, frmParent, this), "buttonDataStorage_Click()");
        }

        private void buttonInputOutput_Click(object sender, EventArgs e)
        {
            if (PasswordIsValid())
                ShowSetupForm(ref mDlgInputOutput, () => new FormInputOutput(ref mDevice, frmParent, this), "buttonInputOutput_Click()");
        }

        private void buttonParameterSet_Click(object sender, EventArgs e)
        {
            if (PasswordIsValid())
                ShowSetupForm(ref mDlgParameterSet, () => new FormParameterSet(ref mDevice, frmParent, this), "buttonParameterSet_Click()");
        }

        /// <summary>
        /// Not behind the log-in: the screen asks for the current passcode itself.
        /// </summary>
        private void buttonChangePassword_Click(object sender, EventArgs e)
        {
            ShowSetupForm(ref mDlgChangePassword, () => new FormChangePassword(ref mDevice, frmParent, this), "buttonChangePassword_Click()");
        }

        private void buttonOption_Click(object sender, EventArgs e)
        {
            if (PasswordIsValid())
                ShowSetupForm(ref mDlgOption, () => new FormOption(), "buttonOption_Click()");
        }

        private void buttonAbout_Click(object sender, EventArgs e)
        {
            ShowSetupForm(ref mDlgAbout, () => new FormAbout(ref mDevice, frmParent, this), "buttonAbout_Click()");
        }

        private void buttonCurveHistory_Click(object sender, EventArgs e)
        {
            ShowSetupForm(ref mDlgCurveHistory, () => new FormCurveHistory(ref mDevice, frmParent, this), "buttonCurveHistory_Click()");
        }

        private void buttonLog_Click(object sender, EventArgs e)
        {
            ShowSetupForm(ref mDlgLog, () => new FormLog(frmParent), "buttonLog_Click()");
        }

        /// <summary>
        /// The band is built from the last curve on the screen's own chart.
        /// </summary>
        private void buttonToleranceBand_Click(object sender, EventArgs e)
        {
            if (PasswordIsValid())
                ShowSetupForm(ref mDlgToleranceBand, () => new FormBandeDeTol(ref mDevice, null, frmParent), "buttonToleranceBand_Click()");
        }

        /// <summary>
        /// The fixed zoom, with the view that FormMain's chart shows now.
        /// </summary>
        private void buttonZoom_Click(object sender, EventArgs e)
        {
            C1.Win.C1Chart.C1Chart view = (C1.Win.C1Chart.C1Chart)frmParent.Controls["DiagramCurve"];
            ShowSetupForm(ref mDlgZoom, () => new FormZoom(ref mDevice, frmParent, this, view.ChartArea.AxisX.Min, view.ChartArea.AxisX.Max, view.ChartArea.AxisY.Min, view.ChartArea.AxisY.Max), "buttonZoom_Click()");
        }

        private void buttonCloseSetup_Click(object sender, EventArgs e)
        {
            this.Close();
            frmParent.BringToFront();
            frmParent.Activate();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                mDlgHelp = new FormHelp(this.Name, this, frmParent);
                mDlgHelp.Show();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonHelp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonHelp_Click()", false, Color.Maroon);
            }
            finally
            {
                this.Enabled = true;
            }
        }

        private void FormParametre_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot mCapture = new Utility.ScreenShot.ScreenShot();
                mCapture.Snapshot(this.Name + ".bmp");
            }
        }
    }
}
