/*
 * Service screen of the IAI servo drive, opened by the press station (Manu mode, after the service
 * password). It opens its own Modbus master on the port of drive.xml and every 200 ms reads the
 * status word 0x9005 (lamps PWR, SV, ALM, HEND, PEND), the position 0x9000 and the speed 0x900A
 * of slave 1, and shows the device's X and Y samples beside them. Buttons: servo on/off (coil
 * 0x403), home (a rising edge on coil 0x40B), alarm reset (coil 0x407, released on the next read),
 * jog by one millimetre and a move to the selected position block (the nine-word block at
 * 0x9900). The position table of position.xml is edited by tapping a row (FormPositionEditor) and
 * saved back; the drive's serial settings (port index, baud rate index, RTU/ASCII) are saved to
 * drive.xml and take effect on the next connection.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using SELDAVIK.MP85AToolkit;
using ZenveTro;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormMainServo : Form
    {
        private System.ComponentModel.IContainer components = null;
        private MP85 mDevice;
        private MbusMasterFunctions myProtocol;
        private DataTable PositionData;
        private DataTable DriveData;
        private double ActualDrivePos;
        private bool ServoIsOn;
        private bool ResetAlarmSent;
        string[] BaudRateList = new string[] { "9600", "14400", "19200", "38400", "56000", "57600", "115200" };

        private Timer timerServo;
        private Label labelStatusServo, labelPosition, labelSpeed, labelSamples;
        private Label labelPWR, labelSV, labelALM, labelHEND, labelPEND;
        private Button buttonServoOn, buttonHome, buttonResetAlarm, buttonJogPlus, buttonJogMinus, buttonMove;
        private Button buttonSavePosition, buttonSaveDrive, buttonCloseServo;
        private ComboBox comboBoxPort, comboBoxBaudRate, comboBoxProtocol;
        private DataGrid dataGridPosition;

        public FormMainServo(MP85 Device)
        {
            mDevice = Device;
            InitializeComponent();
            buttonCloseServo.Text = ResourceManager.Instance.GetString("buttonClose");
            buttonSavePosition.Text = ResourceManager.Instance.GetString("Save");

            string path = ExecutingFolder();
            PositionData = new DataTable();
            string[] PositionColumns = { "Nummer", "Name", "Speed_(mm/s)", "Position_(mm)", "Band_(mm)", "Flag_(0,_2,_6)", "Current_(%)", "Accel_(g)" };
            for (int i = 0; i < PositionColumns.Length; i++)
                PositionData.Columns.Add(new DataColumn(ResourceManager.Instance.GetString(PositionColumns[i]), typeof(string)));
            PositionData.TableName = "Position";
            if (File.Exists(path + "\\position.xml"))
                PositionData.ReadXml(path + "\\position.xml");
            Program.HideNewRow(PositionData);
            dataGridPosition.DataSource = PositionData;

            DriveData = new Utility.IAIDriveUtility().GetDriveSerialConfig();
            comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            comboBoxBaudRate.Items.AddRange(BaudRateList);
            comboBoxProtocol.Items.AddRange(new string[] { "RTU", "ASCII" });
            if (DriveData.Rows.Count > 0 && DriveData.Rows[0]["ComPort"].ToString() != "none")
            {
                SelectIndex(comboBoxPort, DriveData.Rows[0]["ComPort"].ToString());
                SelectIndex(comboBoxBaudRate, DriveData.Rows[0]["BaudRate"].ToString());
                SelectIndex(comboBoxProtocol, DriveData.Rows[0]["Protocol"].ToString());
                OpenDrive(DriveData.Rows[0]);
            }
            else
                labelStatusServo.Text = "No DRIVE.XML file found";
            timerServo.Enabled = true;
        }

        private static string ExecutingFolder()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
        }

        private static void SelectIndex(ComboBox box, string index)
        {
            int i;
            if (int.TryParse(index, out i) && i >= 0 && i < box.Items.Count)
                box.SelectedIndex = i;
        }

        /// <summary>
        /// Opens the Modbus master as the station does: RTU for Protocol "0", else ASCII; port by
        /// index into the serial ports, baud rate by index into BaudRateList.
        /// </summary>
        private void OpenDrive(DataRow drive)
        {
            try
            {
                string[] portlist = SerialPort.GetPortNames();
                int port = int.Parse(drive["ComPort"].ToString());
                myProtocol = drive["Protocol"].ToString() == "0" ? (MbusMasterFunctions)new MbusRtuMasterProtocol() : new MbusAsciiMasterProtocol();
                myProtocol.timeout = int.Parse(drive["Timeout"].ToString());
                myProtocol.retryCnt = int.Parse(drive["Retries"].ToString());
                int parity = drive["Parity"].ToString() == "1" ? (int)Parity.Even : drive["Parity"].ToString() == "2" ? (int)Parity.Odd : (int)Parity.None;
                int res = ((MbusSerialMasterProtocol)myProtocol).openProtocol(portlist[port] + ":", int.Parse(BaudRateList[int.Parse(drive["BaudRate"].ToString())]),
                    drive["Databits"].ToString() == "1" ? 7 : 8, drive["Stopbits"].ToString() == "1" ? 2 : 1, parity);
                labelStatusServo.Text = res == 0 ? portlist[port] : "Error : " + BusProtocolErrors.getBusProtocolErrorText(res);
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "OpenDrive()");
                labelStatusServo.Text = ex.Message;
            }
        }

        private bool DriveIsOpen()
        {
            return myProtocol != null && myProtocol.isOpen();
        }

        private void timerServo_Tick(object sender, EventArgs e)
        {
            try
            {
                if (mDevice != null && mDevice.IsConnected)
                    labelSamples.Text = mDevice.ChannelX.SampleFormatted + " / " + mDevice.ChannelY.SampleFormatted;
                if (!DriveIsOpen())
                    return;
                short[] status = new short[1];
                short[] pos = new short[2];
                short[] speed = new short[2];
                int res = myProtocol.readMultipleRegisters(1, 0x9005 + 1, status, 1);
                if (res == 0) res = myProtocol.readMultipleRegisters(1, 0x9000 + 1, pos, 2);
                if (res == 0) res = myProtocol.readMultipleRegisters(1, 0x900A + 1, speed, 2);
                if (res != 0)
                {
                    labelStatusServo.Text = "Error : " + BusProtocolErrors.getBusProtocolErrorText(res);
                    return;
                }
                // status bits as the station reads them (index 0 = bit 15)
                Label[] lamps = { labelPWR, labelSV, labelALM, labelHEND, labelPEND };
                int[] bits = { 13, 12, 10, 4, 3 };
                for (int i = 0; i < lamps.Length; i++)
                    lamps[i].ForeColor = ((status[0] >> bits[i]) & 1) == 1 ? (lamps[i] == labelALM ? Color.Red : Color.White) : Color.Navy;
                ServoIsOn = ((status[0] >> 12) & 1) == 1;
                buttonServoOn.BackColor = ServoIsOn ? Color.Green : Color.Red;
                ActualDrivePos = ((pos[0] << 16) | (ushort)pos[1]) / 100.0;
                labelPosition.Text = ActualDrivePos.ToString("F2") + " mm";
                labelSpeed.Text = (((speed[0] << 16) | (ushort)speed[1]) / 100.0).ToString("F2") + " mm/s";
                if (ResetAlarmSent)
                {
                    myProtocol.writeCoil(1, 0x407 + 1, false);
                    ResetAlarmSent = false;
                }
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "timerServo_Tick()");
                labelStatusServo.Text = ex.Message;
            }
        }

        private void WriteCoil(int coil, bool value)
        {
            if (!DriveIsOpen())
                return;
            int res = myProtocol.writeCoil(1, coil + 1, value);
            if (res != 0)
                labelStatusServo.Text = "Error : " + BusProtocolErrors.getBusProtocolErrorText(res);
        }

        /// <summary>
        /// Sends the nine-word move block: target, band, speed (0.01 units, 32 bit), acceleration
        /// (0.01 g), current (%) and control flag.
        /// </summary>
        private void MoveTo(double position, double band, double speed, double accel, int current, int flag)
        {
            if (!DriveIsOpen())
                return;
            int target = (int)Math.Round(position * 100), iband = (int)Math.Round(band * 100), ispeed = (int)Math.Round(speed * 100);
            short[] block = { (short)(target >> 16), (short)target, (short)(iband >> 16), (short)iband,
                              (short)(ispeed >> 16), (short)ispeed, (short)(accel * 100), (short)current, (short)flag };
            int res = myProtocol.writeMultipleRegisters(1, 0x9900 + 1, block, 9);
            if (res != 0)
                labelStatusServo.Text = "Error : " + BusProtocolErrors.getBusProtocolErrorText(res);
        }

        private void buttonServoOn_Click(object sender, EventArgs e)
        {
            WriteCoil(0x403, !ServoIsOn);
        }

        private void buttonHome_Click(object sender, EventArgs e)
        {
            WriteCoil(0x40B, false);
            WriteCoil(0x40B, true);
        }

        private void buttonResetAlarm_Click(object sender, EventArgs e)
        {
            WriteCoil(0x407, true);
            ResetAlarmSent = true;
        }

        private void buttonJog_Click(object sender, EventArgs e)
        {
            MoveTo(ActualDrivePos + (sender == buttonJogPlus ? 1 : -1), 0.1, 10, 0.3, 100, 0);
        }

        private void buttonMove_Click(object sender, EventArgs e)
        {
            if (PositionData.Rows.Count == 0)
                return;
            DataRow row = PositionData.Rows[dataGridPosition.CurrentCell.RowNumber];
            MoveTo(double.Parse(row[3].ToString()), double.Parse(row[4].ToString()), double.Parse(row[2].ToString()),
                   double.Parse(row[7].ToString()), int.Parse(row[6].ToString()), int.Parse(row[5].ToString()));
        }

        /// <summary>
        /// Tapping a row opens the position editor on it; OK writes the edited values back.
        /// </summary>
        private void dataGridPosition_Click(object sender, EventArgs e)
        {
            try
            {
                if (PositionData.Rows.Count == 0)
                    return;
                EditPosition(PositionData.Rows[dataGridPosition.CurrentCell.RowNumber]);
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "dataGridPosition_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "dataGridPosition_Click()", false, Color.Maroon);
            }
        }

        private void EditPosition(DataRow row)
        {
            FormPositionEditor frmPos = new FormPositionEditor(int.Parse(row[0].ToString()), row[1].ToString(),
                double.Parse(row[2].ToString()), double.Parse(row[3].ToString()), double.Parse(row[4].ToString()),
                int.Parse(row[5].ToString()), int.Parse(row[6].ToString()), double.Parse(row[7].ToString()));
            if (frmPos.ShowDialog() == DialogResult.OK)
            {
                row[1] = frmPos.clickableTextBoxName.Text;
                row[2] = frmPos.clickableTextBoxSpeed.Text;
                row[3] = frmPos.clickableTextBoxPosition.Text;
                row[4] = frmPos.clickableTextBoxBand.Text;
                row[5] = frmPos.clickableTextBoxFlag.Text;
                row[6] = frmPos.clickableTextBoxCurrent.Text;
                row[7] = frmPos.clickableTextBoxAccel.Text;
                PositionData.AcceptChanges();
            }
            frmPos.Dispose();
        }

        private void buttonSavePosition_Click(object sender, EventArgs e)
        {
            PositionData.WriteXml(ExecutingFolder() + "\\position.xml");
        }

        private void buttonSaveDrive_Click(object sender, EventArgs e)
        {
            if (comboBoxPort.SelectedIndex < 0 || comboBoxBaudRate.SelectedIndex < 0 || comboBoxProtocol.SelectedIndex < 0)
                return;
            DataRow row = DriveData.Rows[0];
            if (row["Parity"].ToString() == "none")
            {
                // no drive.xml yet: the plain settings (no parity, 1 stop bit, 8 data bits)
                foreach (DataColumn col in DriveData.Columns)
                    row[col] = "0";
                row["Timeout"] = "1000";
            }
            row["ComPort"] = comboBoxPort.SelectedIndex.ToString();
            row["BaudRate"] = comboBoxBaudRate.SelectedIndex.ToString();
            row["Protocol"] = comboBoxProtocol.SelectedIndex.ToString();
            DriveData.WriteXml(ExecutingFolder() + "\\drive.xml");
        }

        private void buttonCloseServo_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FormMainServo_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            timerServo.Enabled = false;
            if (DriveIsOpen())
                myProtocol.closeProtocol();
        }

        private void FormMainServo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot ss = new Utility.ScreenShot.ScreenShot();
                ss.Snapshot(this.Name.ToString() + ".bmp");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Label NewLabel(string text, int x, int y, int width)
        {
            Label label = new Label();
            label.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            label.ForeColor = Color.White;
            label.Location = new Point(x, y);
            label.Size = new Size(width, 24);
            label.Text = text;
            this.Controls.Add(label);
            return label;
        }

        private Button NewButton(string text, int x, int y, EventHandler click)
        {
            Button button = new Button();
            button.BackColor = Color.Silver;
            button.Location = new Point(x, y);
            button.Size = new Size(120, 50);
            button.Text = text;
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }

        private ComboBox NewComboBox(int x, int y)
        {
            ComboBox box = new ComboBox();
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.Location = new Point(x, y);
            box.Size = new Size(120, 24);
            this.Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.timerServo = new Timer();
            this.timerServo.Interval = 200;
            this.timerServo.Tick += new EventHandler(this.timerServo_Tick);

            this.labelStatusServo = NewLabel("", 5, 5, 390);
            this.labelSamples = NewLabel("", 400, 5, 395);
            this.labelPosition = NewLabel("", 5, 32, 190);
            this.labelSpeed = NewLabel("", 200, 32, 190);
            this.labelPWR = NewLabel("PWR", 400, 32, 70);
            this.labelSV = NewLabel("SV", 475, 32, 60);
            this.labelALM = NewLabel("ALM", 540, 32, 70);
            this.labelHEND = NewLabel("HEND", 615, 32, 80);
            this.labelPEND = NewLabel("PEND", 700, 32, 80);

            this.buttonServoOn = NewButton("Servo ON/OFF", 5, 62, this.buttonServoOn_Click);
            this.buttonHome = NewButton("Home", 130, 62, this.buttonHome_Click);
            this.buttonResetAlarm = NewButton("Reset alarm", 255, 62, this.buttonResetAlarm_Click);
            this.buttonJogMinus = NewButton("Jog -", 380, 62, this.buttonJog_Click);
            this.buttonJogPlus = NewButton("Jog +", 505, 62, this.buttonJog_Click);
            this.buttonMove = NewButton("Move", 630, 62, this.buttonMove_Click);

            this.dataGridPosition = new DataGrid();
            this.dataGridPosition.Location = new Point(5, 118);
            this.dataGridPosition.Size = new Size(790, 240);
            this.dataGridPosition.RowHeadersVisible = false;
            this.dataGridPosition.ReadOnly = true;
            this.dataGridPosition.Name = "dataGridPosition";
            this.dataGridPosition.Click += new EventHandler(this.dataGridPosition_Click);
            this.Controls.Add(this.dataGridPosition);

            NewLabel("Port", 5, 366, 120);
            NewLabel("Baud rate", 130, 366, 120);
            NewLabel("Protocol", 255, 366, 120);
            this.comboBoxPort = NewComboBox(5, 392);
            this.comboBoxBaudRate = NewComboBox(130, 392);
            this.comboBoxProtocol = NewComboBox(255, 392);
            this.buttonSaveDrive = NewButton("Save drive", 380, 376, this.buttonSaveDrive_Click);
            this.buttonSavePosition = NewButton("*Save", 505, 376, this.buttonSavePosition_Click);
            this.buttonCloseServo = NewButton("*Close", 675, 420, this.buttonCloseServo_Click);

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Navy;
            this.ClientSize = new Size(800, 480);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormMainServo";
            this.Text = "FormMainServo";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMainServo_Closing);
            this.KeyDown += new KeyEventHandler(this.FormMainServo_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
