/*
 * The program's options (help topic Options), opened from the setup menu. It edits the settings
 * that no other screen writes: the number of devices of the overview, the address of each slot
 * and whether the overview connects it at start (AutoConnectN "1"), what the left and right
 * result panels show (ResultType: 0 none, 1 range window, 2 channel, 3..11 tolerance window 1..9;
 * ResultValue: 0 none, then MinX/MaxX/MinY/MaxY, MeanX/MeanY for a dynamic window, X/Y for a
 * channel), whether the result and battery panels are offered, the start panel and the log-in
 * time (index into LoginTimeLimit). Save writes them to the settings; the overview takes the
 * number of devices at its next start. The terminal's own address is set in FormAddressIP.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormOption : Form
    {
        #region attributes

        private clControlXML oSettings;
        private clControlFunction obj;
        private FormAddressIP mDlgAddressIP;
        private FormHelp mDlgHelp;

        #endregion
        #region constructor

        public FormOption()
        {
            InitializeComponent();
            try
            {
                this.Text = ResourceManager.Instance.GetString("FormOption");
                labelNBdevice.Text = ResourceManager.Instance.GetString("labelNBdevice");
                labelIPAddress.Text = ResourceManager.Instance.GetString("labelIPAddress");
                labelAutoConnect.Text = ResourceManager.Instance.GetString("labelAutoConnect");
                labelLimitTime.Text = ResourceManager.Instance.GetString("labelLimitTime");
                labelMinutes.Text = ResourceManager.Instance.GetString("labelMinutes");
                buttonSave.Text = ResourceManager.Instance.GetString("Save");
                buttonClose.Text = ResourceManager.Instance.GetString("buttonClose");
                string none = ResourceManager.Instance.GetString("none");
                foreach (ComboBox type in new ComboBox[] { comboBoxResultTypeLeft, comboBoxResultTypeRight })
                {
                    type.Items.AddRange(new object[] { none, ResourceManager.Instance.GetString("RangeWindow"), "Channel" });
                    for (int i = 1; i <= 9; i++)
                        type.Items.Add("Tolerance window " + i.ToString());
                }
                comboBoxStartPanel.Items.AddRange(new object[] { "Evaluation", "Window editing", "Battery", "Results" });
                for (int i = 1; i <= 6; i++)
                    comboBoxNBDevice.Items.Add(i.ToString());
                foreach (int minutes in new int[] { 10, 20, 30, 60 })
                    comboBoxLoginTime.Items.Add(minutes.ToString());

                oSettings = new clControlXML();
                obj = new clControlFunction();
                oSettings.LoadSetting("", ref obj);
                SelectIndex(comboBoxNBDevice, obj.NBDevice.Length == 0 ? 0 : int.Parse(obj.NBDevice) - 1);
                string[] addresses = { obj.IPAddress1, obj.IPAddress2, obj.IPAddress3, obj.IPAddress4, obj.IPAddress5, obj.IPAddress6 };
                string[] autoConnect = { obj.AutoConnect1, obj.AutoConnect2, obj.AutoConnect3, obj.AutoConnect4, obj.AutoConnect5, obj.AutoConnect6 };
                for (int i = 0; i < 6; i++)
                {
                    textBoxIPAddress[i].Text = addresses[i];
                    checkBoxAutoConnect[i].Checked = autoConnect[i] == "1";
                }
                SelectIndex(comboBoxResultTypeLeft, int.Parse(obj.ResultTypeLeft));
                SelectIndex(comboBoxResultValueLeft, int.Parse(obj.ResultValueLeft));
                SelectIndex(comboBoxResultTypeRight, int.Parse(obj.ResultTypeRight));
                SelectIndex(comboBoxResultValueRight, int.Parse(obj.ResultValueRight));
                checkBoxDisplayResult.Checked = obj.DisplayResult == "1";
                checkBoxDisplayBatterie.Checked = obj.DisplayBatterie == "1";
                SelectIndex(comboBoxStartPanel, obj.StartPanel.Length == 0 ? 0 : int.Parse(obj.StartPanel));
                SelectIndex(comboBoxLoginTime, int.Parse(obj.LoginTime));
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "FormOption()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "FormOption()", false, Color.Maroon);
            }
        }

        #endregion
        #region private functions and event handlers

        private static void SelectIndex(ComboBox box, int index)
        {
            box.SelectedIndex = index >= 0 && index < box.Items.Count ? index : 0;
        }

        /// <summary>
        /// The values offered depend on the type: X and Y for a channel, the window values else.
        /// </summary>
        private void comboBoxResultType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox type = (ComboBox)sender;
            ComboBox value = type == comboBoxResultTypeLeft ? comboBoxResultValueLeft : comboBoxResultValueRight;
            int index = value.SelectedIndex;
            value.Items.Clear();
            value.Items.Add(ResourceManager.Instance.GetString("none"));
            if (type.SelectedIndex == 2)
            {
                value.Items.AddRange(new object[] { "X", "Y" });
            }
            else if (type.SelectedIndex > 0)
            {
                value.Items.AddRange(new object[] { ResourceManager.Instance.GetString("MinX") + " / " + ResourceManager.Instance.GetString("MeanX"),
                    ResourceManager.Instance.GetString("MaxX") + " / " + ResourceManager.Instance.GetString("MeanY"),
                    ResourceManager.Instance.GetString("MinY"), ResourceManager.Instance.GetString("MaxY") });
            }
            SelectIndex(value, index);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                string[] addresses = new string[6];
                string[] autoConnect = new string[6];
                for (int i = 0; i < 6; i++)
                {
                    addresses[i] = textBoxIPAddress[i].Text.Trim();
                    // A mistyped address stops the save here, in the message box below.
                    if (addresses[i].Length > 0)
                        IPAddress.Parse(addresses[i]);
                    autoConnect[i] = checkBoxAutoConnect[i].Checked ? "1" : "0";
                }
                oSettings.LoadSetting("", ref obj);
                obj.NBDevice = (comboBoxNBDevice.SelectedIndex + 1).ToString();
                obj.IPAddress1 = addresses[0];
                obj.IPAddress2 = addresses[1];
                obj.IPAddress3 = addresses[2];
                obj.IPAddress4 = addresses[3];
                obj.IPAddress5 = addresses[4];
                obj.IPAddress6 = addresses[5];
                obj.AutoConnect1 = autoConnect[0];
                obj.AutoConnect2 = autoConnect[1];
                obj.AutoConnect3 = autoConnect[2];
                obj.AutoConnect4 = autoConnect[3];
                obj.AutoConnect5 = autoConnect[4];
                obj.AutoConnect6 = autoConnect[5];
                obj.ResultTypeLeft = comboBoxResultTypeLeft.SelectedIndex.ToString();
                obj.ResultValueLeft = comboBoxResultValueLeft.SelectedIndex.ToString();
                obj.ResultTypeRight = comboBoxResultTypeRight.SelectedIndex.ToString();
                obj.ResultValueRight = comboBoxResultValueRight.SelectedIndex.ToString();
                obj.DisplayResult = checkBoxDisplayResult.Checked ? "1" : "0";
                obj.DisplayBatterie = checkBoxDisplayBatterie.Checked ? "1" : "0";
                obj.StartPanel = comboBoxStartPanel.SelectedIndex.ToString();
                obj.LoginTime = comboBoxLoginTime.SelectedIndex.ToString();
                oSettings.SaveSetting("", obj);
                MyLogging.MyLogging.LogMyInformation(Name, "Options saved", null);
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "buttonSave_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonSave_Click()", false, Color.Maroon);
            }
        }

        private void buttonAddressIP_Click(object sender, EventArgs e)
        {
            try
            {
                mDlgAddressIP = new FormAddressIP(null, this, null);
                mDlgAddressIP.Show();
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
                mDlgHelp = new FormHelp(this.Name, this, null);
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
        }

        /// <summary>
        /// Ctrl+E saves a screenshot named after the form.
        /// </summary>
        private void FormOption_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot ss = new Utility.ScreenShot.ScreenShot();
                ss.Snapshot(this.Name + ".bmp");
            }
        }

        #endregion
        #region Windows Form Designer generated code

        private System.Windows.Forms.Label labelNBdevice;
        private System.Windows.Forms.ComboBox comboBoxNBDevice;
        private System.Windows.Forms.Label labelIPAddress;
        private System.Windows.Forms.Label labelAutoConnect;
        private System.Windows.Forms.TextBox[] textBoxIPAddress = new System.Windows.Forms.TextBox[6];
        private System.Windows.Forms.CheckBox[] checkBoxAutoConnect = new System.Windows.Forms.CheckBox[6];
        private System.Windows.Forms.ComboBox comboBoxResultTypeLeft;
        private System.Windows.Forms.ComboBox comboBoxResultValueLeft;
        private System.Windows.Forms.ComboBox comboBoxResultTypeRight;
        private System.Windows.Forms.ComboBox comboBoxResultValueRight;
        private System.Windows.Forms.CheckBox checkBoxDisplayResult;
        private System.Windows.Forms.CheckBox checkBoxDisplayBatterie;
        private System.Windows.Forms.ComboBox comboBoxStartPanel;
        private System.Windows.Forms.Label labelLimitTime;
        private System.Windows.Forms.ComboBox comboBoxLoginTime;
        private System.Windows.Forms.Label labelMinutes;
        private Renvaren.Controls.OutlookControls.ImageButton buttonSave;
        private Renvaren.Controls.OutlookControls.ImageButton buttonAddressIP;
        private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
        private Renvaren.Controls.OutlookControls.ImageButton buttonClose;

        private T Add<T>(T control, string name, string text, int x, int y, int width) where T : Control
        {
            control.Name = name;
            control.Text = text;
            control.Bounds = new Rectangle(x, y, width, 30);
            control.Font = new Font("Tahoma", 11F, control is Label || control is CheckBox ? FontStyle.Bold : FontStyle.Regular);
            control.ForeColor = control is Label || control is CheckBox ? Color.White : Color.Black;
            if (control is ComboBox)
                ((ComboBox)(object)control).DropDownStyle = ComboBoxStyle.DropDownList;
            this.Controls.Add(control);
            return control;
        }

        private Renvaren.Controls.OutlookControls.ImageButton AddButton(string name, int x, int width, EventHandler click)
        {
            Renvaren.Controls.OutlookControls.ImageButton button = Add(new Renvaren.Controls.OutlookControls.ImageButton(), name, "", x, 410, width);
            button.Height = 60;
            button.BackColor = Color.LightSteelBlue;
            button.ForeColor = Color.Black;
            button.BorderColor = Color.DimGray;
            button.PressedBackColor = Color.DimGray;
            button.Click += click;
            return button;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.labelNBdevice = Add(new Label(), "labelNBdevice", "", 10, 10, 200);
            this.comboBoxNBDevice = Add(new ComboBox(), "comboBoxNBDevice", "", 220, 8, 80);
            this.labelIPAddress = Add(new Label(), "labelIPAddress", "", 50, 50, 200);
            this.labelAutoConnect = Add(new Label(), "labelAutoConnect", "", 260, 50, 150);
            for (int i = 0; i < 6; i++)
            {
                Add(new Label(), "labelDevice" + (i + 1).ToString(), (i + 1).ToString(), 10, 90 + i * 50, 30);
                this.textBoxIPAddress[i] = Add(new TextBox(), "textBoxIPAddress" + (i + 1).ToString(), "", 50, 88 + i * 50, 200);
                this.checkBoxAutoConnect[i] = Add(new CheckBox(), "checkBoxAutoConnect" + (i + 1).ToString(), "", 300, 88 + i * 50, 40);
            }
            Add(new Label(), "labelResultLeft", "Result left", 430, 10, 360);
            this.comboBoxResultTypeLeft = Add(new ComboBox(), "comboBoxResultTypeLeft", "", 430, 40, 175);
            this.comboBoxResultValueLeft = Add(new ComboBox(), "comboBoxResultValueLeft", "", 615, 40, 175);
            Add(new Label(), "labelResultRight", "Result right", 430, 85, 360);
            this.comboBoxResultTypeRight = Add(new ComboBox(), "comboBoxResultTypeRight", "", 430, 115, 175);
            this.comboBoxResultValueRight = Add(new ComboBox(), "comboBoxResultValueRight", "", 615, 115, 175);
            this.checkBoxDisplayResult = Add(new CheckBox(), "checkBoxDisplayResult", "Display results", 430, 165, 360);
            this.checkBoxDisplayBatterie = Add(new CheckBox(), "checkBoxDisplayBatterie", "Display battery", 430, 205, 360);
            Add(new Label(), "labelStartPanel", "Start panel", 430, 250, 175);
            this.comboBoxStartPanel = Add(new ComboBox(), "comboBoxStartPanel", "", 615, 248, 175);
            this.labelLimitTime = Add(new Label(), "labelLimitTime", "", 430, 300, 175);
            this.comboBoxLoginTime = Add(new ComboBox(), "comboBoxLoginTime", "", 615, 298, 80);
            this.labelMinutes = Add(new Label(), "labelMinutes", "", 700, 300, 90);
            this.buttonAddressIP = AddButton("buttonAddressIP", 10, 220, new EventHandler(this.buttonAddressIP_Click));
            this.buttonAddressIP.Text = "Terminal IP";
            this.buttonSave = AddButton("buttonSave", 500, 150, new EventHandler(this.buttonSave_Click));
            this.buttonHelp = AddButton("buttonHelp", 660, 60, new EventHandler(this.buttonHelp_Click));
            this.buttonHelp.Text = "?";
            this.buttonClose = AddButton("buttonClose", 730, 60, new EventHandler(this.buttonClose_Click));
            this.comboBoxResultTypeLeft.SelectedIndexChanged += new EventHandler(this.comboBoxResultType_SelectedIndexChanged);
            this.comboBoxResultTypeRight.SelectedIndexChanged += new EventHandler(this.comboBoxResultType_SelectedIndexChanged);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.KeyPreview = true;
            this.Name = "FormOption";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormOption_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
