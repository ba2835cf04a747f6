/*
 * Part of the main station form. It connects the measuring device, the PLC step sequencer over
 * Modbus and the force regulation to the screen and to settings files. A background worker polls
 * the device for pending measurement data and writes each chunk into a dated folder below the
 * configured target directory. The Auto/Manu button loads the sequence, timer, position and PID
 * settings; the Start/Stop path shuts the step thread and the regulation thread down again.
 * Service buttons open a password dialog, and a timer keeps the login open for a set number of
 * minutes. Closing the form stops the worker, the timers and the device connection.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Globalization;

using SELDAVIK.MP85AToolkit;
using SELDAVIK.Communication;
using SELDAVIK.Communication.Connection;
using SELDAVIK.Communication.SDO;
using SELDAVIK.Common.Types;

using Microsoft.WindowsCE.Forms;

using CompactFramework.Utilities.Localization;

using ClickableTextBox;
using MyLogging;
using MyMessageBox;
using Utility.ScreenShot;

using ZenveTro;

using OpenNETCF.Threading;
using SELDAVIK.EASYMonitor;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormConnectionServoAndPLC : Form
    {
        /// <summary>
        /// Initialisiert benoetigte Attribute fuer die Darstellung der
        /// PLC Daten auf dem Screen
        /// </summary>
        private void InitDataTableInfoPLC()
        {
            // A fresh table style and data table are created on every call, so calling this again
            // replaces the grid's data source instead of adding to it.
            DataGridTableStyle = new DataGridTableStyle();
            PLCInfoData = new DataTable();

            // Column names come from the localized resources, so the header texts depend on the
            // current language; the width loop below matches on these same strings.
            InfoStepNumber = new DataColumn(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("Num"), typeof(string));
            InfoStepName = new DataColumn(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("Name"), typeof(string));
            InfoStepTransition = new DataColumn(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("Transition"), typeof(string));

            PLCInfoData.Columns.Add(InfoStepNumber);
            PLCInfoData.Columns.Add(InfoStepName);
            PLCInfoData.Columns.Add(InfoStepTransition);

            // Row headers are hidden and the grid lines take the background colour, so the step
            // table reads as plain rows of number, name and transition.
            this.dataGridPLC.RowHeadersVisible = false;
            this.dataGridPLC.ColumnHeadersVisible = true;
            this.dataGridPLC.GridLineColor = this.dataGridPLC.BackColor;
            Program.HideNewRow(this.PLCInfoData);
            this.dataGridPLC.DataSource = this.PLCInfoData;
            this.dataGridPLC.TableStyles.Add(this.DataGridTableStyle);

            //Set the width of each Column property

            foreach (DataGridColumnStyle dgts in this.DataGridTableStyle.GridColumnStyles)
            {
                // DataColumn.ToString returns the column name, which is the localized header, so
                // each width is assigned by comparing header texts. The widths add up to 30 + 120
                // + 177 = 327 pixels.
                if (dgts.HeaderText == InfoStepNumber.ToString())
                {
                    dgts.Width = 30;
                }
                if (dgts.HeaderText == InfoStepName.ToString())
                {
                    dgts.Width = 120;
                }
                if (dgts.HeaderText == InfoStepTransition.ToString())
                {
                    dgts.Width = 177;
                }
            }
            // The table name is set only after the grid is bound and the widths are applied.
            PLCInfoData.TableName = "InfoPLC";
        }

        /// <summary>
        /// Commute le bouton entre le mode AUTO et le mode MANU
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAutoManu_Click(object sender, EventArgs e)
        {
            // Any exception from loading or parsing the settings files is logged and shown, so the
            // mode may stay partly switched if a parse fails midway.
            try
            {
                // Neither mode can change while the measuring device is disconnected; the click is
                // ignored without a message.
                if (mDevice1.IsConnected == false)
                {
                    return;
                }
                // Switching to AUTO sets the flag first. Each missing settings file clears it
                // again, but loading continues, so the user sees one message for every file that
                // is absent.
                if (ModeAUTO == false)
                {
                    ModeAUTO = true;

                    // The POM and reset tables are rebuilt before any XML is read into the
                    // sequencer tables.
                    this.InitDataTablePOM();
                    this.InitDataTableReset();

                    // All settings files are looked up in the folder of the running executable's
                    // first module, not in the working directory.
                    string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

                    if (File.Exists(path + "\\plc_input.xml"))
                    {
                        // The tables are cleared before ReadXml, so a reload replaces the earlier
                        // contents instead of appending rows.
                        InputData.Clear();
                        InputData.ReadXml(path + "\\plc_input.xml");
                    }
                    else
                    {
                        ModeAUTO = false;
                        MyMessageBox.MyMessageBox.ShowBox("No PLC_INPUT.XML file found", false, Color.Maroon);
                    }

                    path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

                    if (File.Exists(path + "\\plc_output.xml"))
                    {
                        OutputData.Clear();
                        OutputData.ReadXml(path + "\\plc_output.xml");
                    }
                    else
                    {
                        ModeAUTO = false;
                        MyMessageBox.MyMessageBox.ShowBox("No PLC_OUTPUT.XML file found", false, Color.Maroon);
                    }

                    path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

                    if (File.Exists(path + "\\plc_timer.xml"))
                    {
                        TimerData.Clear();
                        TimerData.ReadXml(path + "\\plc_timer.xml");
                    }
                    else
                    {
                        ModeAUTO = false;
                        MyMessageBox.MyMessageBox.ShowBox("No PLC_TIMER.XML file found", false, Color.Maroon);
                    }

                    path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

                    if (File.Exists(path + "\\position.xml"))
                    {
                        PositionData.Clear();
                        PositionData.ReadXml(path + "\\position.xml");
                    }
                    else
                    {
                        ModeAUTO = false;
                        MyMessageBox.MyMessageBox.ShowBox("No POSITION.XML file found", false, Color.Maroon);
                    }

                    // pid.xml is checked in the same executable folder, because path still holds
                    // that folder from the position.xml step.
                    if (File.Exists(path + "\\pid.xml"))
                    {
                        PIDTable.Clear();
                        PIDTable.ReadXml(path + "\\pid.xml");

                        //Recupere les valeurs du fichier PID.xml
                        PIDRow = PIDTable.Rows[0];

                        // Only the first row of pid.xml is used. float.Parse uses the current
                        // culture, so the decimal separator in the file must match the device's
                        // culture.
                        Kp = float.Parse(PIDRow[PID_P].ToString());
                        Ti = float.Parse(PIDRow[PID_I].ToString());
                        Td = float.Parse(PIDRow[PID_D].ToString());
                        MaxSpeed = float.Parse(PIDRow[PID_Speed].ToString());

                        // The maximum force also becomes the default setpoint shown in the
                        // setpoint box.
                        MaxForce = float.Parse(PIDRow[PID_Force].ToString());
                        // Initialise le clickable avec la valeur lue dans le fichier Pid.xml
                        clickableTextBoxConsigne.Text = MaxForce.ToString();

                        //Interprete la valeur (Pourcentage)
                        ForceTolerance = float.Parse(PIDRow[PID_TolForce].ToString());
                        // The file stores the tolerance as a percentage of MaxForce, and this line
                        // turns it into force units. For example, MaxForce 1000 and a tolerance of
                        // 5 give 1000 * 5 / 100 = 50.
                        ForceTolerance = (MaxForce * ForceTolerance) / 100;

                        StabTime = float.Parse(PIDRow[PID_Time].ToString());
                        // Initialise le clickable avec la valeur lue dans le fichier Pid.xml
                        clickableTextBoxConsigneTemps.Text = StabTime.ToString();

                        LoopTime = float.Parse(PIDRow[PID_Loop].ToString());
                        SeuilActive = float.Parse(PIDRow[PID_Active].ToString());

                        // The regulator type string switches the integral and derivative terms on
                        // or off. A value other than P, PI or PID leaves both flags as they were.
                        if (PIDRow[PID_Type].ToString() == "P")
                        {
                            mbIntegrale = false;
                            mbDerive = false;
                        }
                        else if (PIDRow[PID_Type].ToString() == "PI")
                        {
                            mbIntegrale = true;
                            mbDerive = false;
                        }
                        else if (PIDRow[PID_Type].ToString() == "PID")
                        {
                            mbIntegrale = true;
                            mbDerive = true;
                        }
                    }
                    else
                    {
                        ModeAUTO = false;
                        MyMessageBox.MyMessageBox.ShowBox("No PID.XML file found", false, Color.Maroon);
                    }
                    // The button turns green only when every file was found. Otherwise it keeps
                    // its earlier text and colour.
                    if (ModeAUTO)
                    {
                        buttonAutoManu.Text = "Auto";
                        buttonAutoManu.BackColor = Color.Green;
                    }
                }
                else if ((ModeAUTO == true) && (CycleAUTO == false))
                {
                    // The mode can go back to Manu only while no automatic cycle runs. With
                    // CycleAUTO true a click does nothing.
                    ModeAUTO = false;
                    if (myProtocol != null)
                    {
                        if (myProtocol.isOpen())
                        {
                            // The Modbus protocol is closed and dropped only when it is open. A
                            // created but closed protocol object stays referenced.
                            myProtocol.closeProtocol();
                            myProtocol = null;
                        }
                    }

                    if (HomeThread != null)
                    {
                        if (HomeThread.IsAlive)
                        {
                            // The homing thread is stopped with Abort, so it gets no chance to
                            // finish its current step.
                            HomeThread.Abort();
                        }
                    }

                    buttonAutoManu.Text = "Manu";
                    buttonAutoManu.BackColor = Color.Red;
                }
            }
            catch (Exception mye)
            {
                MyLogging.MyLogging.LogMyState(mye, this.Name, "buttonAutoManu_Click()");
                MyMessageBox.MyMessageBox.ShowBox(mye.Message, "buttonAutoManu_Click()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Stop le cycle automatique du PLC
        /// </summary>
        private void StopAutoMode2()
        {
            // Treats the stop as an error stop, which skips the confirmation and aborts the
            // threads directly.
            StopAutoMode(true, PLCSteperErrorText);
        }

        /// <summary>
        /// Arrête le cycle automatique du PLC, après confirmation en arrêt
        /// normal ou directement en cas d'erreur
        /// </summary>
        /// <param name="error"></param>
        /// <param name="ExternalTextError"></param>
        private void StopAutoMode(bool error, string ExternalTextError)
        {
            // A normal stop asks for confirmation and lets force regulation finish. An error stop
            // tears everything down at once. Both paths end by resetting the Start button, unless
            // the user cancels.
            try
            {
                if (PLCThread != null)
                {
                    // The confirmation appears only while the step thread is alive and the stop is
                    // not an error. A dead or missing thread falls straight through to the UI
                    // reset below.
                    if ((PLCThread.IsAlive == true) && (error == false))
                    {
                        // Normal Stop
                        if (MyMessageBox.MyMessageBox.ShowBox("Stop all ?", "Are you sure ?") == "1")
                        {
                            // Dans le cas ou l'erreur n'est pas dû a un défaut serveur mais plutot le fim du script PLC ...
                            if (ForceRegulationThread != null)
                            {
                                if (ForceRegulationThread.IsAlive)
                                {
                                    // Regulation is stopped cooperatively: the flag asks the loop
                                    // to exit, and Join waits for it, so the regulation thread
                                    // must poll StopForceRegulation or this call blocks the UI
                                    // thread.
                                    StopForceRegulation = true;
                                    ForceRegulationThread.Join();
                                }
                            }
                            // The step thread is aborted only after regulation has ended, so the
                            // sequencer cannot start a new regulation while it is being stopped.
                            PLCThread.Abort();
                            PLCThread = null;

                            if (mDevice1.IsConnected)
                            {
                                // The measurement process on the device is stopped as well, but
                                // only if the device is still connected.
                                mDevice1.Process.Stop();
                            }

                            if (myProtocol != null)
                            {
                                if (myProtocol.isOpen())
                                {
                                    // The coil address is the hex string 403 parsed as 0x403 =
                                    // 1027, plus one, giving 1028. The coil is set to false on
                                    // unit 1.
                                    myProtocol.writeCoil(1, (int.Parse("403", System.Globalization.NumberStyles.AllowHexSpecifier) + 1), false);
                                }
                            }
                        }
                        else
                        {
                            // When the user declines, the method returns before the UI reset, so
                            // the cycle stays running and the button keeps its state.
                            return;
                        }
                    }
                    else if (PLCThread.IsAlive == true)
                    {
                        // Error Stop
                        if (error == true)
                        {
                            // The status label shows PLCSteperErrorText, the same text that
                            // StopAutoMode2 passes in.
                            labelStatusPLC.Text = PLCSteperErrorText;

                            if (ForceRegulationThread != null)
                            {
                                if (ForceRegulationThread.IsAlive)
                                {
                                    // On an error stop the regulation thread is aborted, not
                                    // joined, and its reference is cleared.
                                    ForceRegulationThread.Abort();
                                    ForceRegulationThread = null;
                                }
                            }
                            PLCThread.Abort();

                            if (mDevice1.IsConnected)
                            {
                                mDevice1.Process.Stop();
                            }

                            if (myProtocol != null)
                            {
                                // On the error path the coil is released only when res is 0 as
                                // well as the protocol being open.
                                if (myProtocol.isOpen() && res == 0)
                                {
                                    myProtocol.writeCoil(1, (int.Parse("403", System.Globalization.NumberStyles.AllowHexSpecifier) + 1), false);
                                }
                            }

                        }
                    }

                }

                // Runs for every path except a declined confirmation, so the cycle flag and the
                // Start button always agree after a stop.
                CycleAUTO = false;
                buttonStart.Text = "Start";
                buttonStart.BackColor = Color.Red;

            }
            catch (Exception mye)
            {
                MyLogging.MyLogging.LogMyState(mye, this.Name, "StopAutoMode()");
                MyMessageBox.MyMessageBox.ShowBox(mye.Message, "StopAutoMode()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Delegate permettant de mettre à off les flags
        /// apres chaque duréee
        /// </summary>
        /// <param name="data"></param>
        private static void Tick1(object data)
        {
            // Timer callback that only raises a flag. The object parameter matches the
            // System.Threading.TimerCallback signature. The sequencer reads the flag to tell that
            // timer 1 has run out.
            TimerClass.Timer1Ended = true;
        }

        /// <summary>
        /// Same as Tick1, for TimerClass.Timer2Ended.
        /// </summary>
        private static void Tick2(object data)
        {
            TimerClass.Timer2Ended = true;
        }

        /// <summary>
        /// Same as Tick1, for TimerClass.Timer3Ended.
        /// </summary>
        private static void Tick3(object data)
        {
            TimerClass.Timer3Ended = true;
        }

        /// <summary>
        /// Same as Tick1, for TimerClass.Timer4Ended.
        /// </summary>
        private static void Tick4(object data)
        {
            TimerClass.Timer4Ended = true;
        }

        /// <summary>
        /// Same as Tick1, for TimerClass.Timer5Ended.
        /// </summary>
        private static void Tick5(object data)
        {
            TimerClass.Timer5Ended = true;
        }

        private void FormConnectionServoAndPLC_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+E saves a bitmap of the screen named after the form. Each capture overwrites
            // the file from the last one.
            if ((e.Control) && (e.KeyCode == Keys.E))
            {
                ScreenShot sc = new ScreenShot();
                sc.Snapshot(this.Name.ToString() + ".bmp");
            }
        }

        /// <summary>
        /// Method pour savoir si la FormServo est ouverte et la ferme pour
        /// la réouvrir.
        /// </summary>
        private void ShowServoForm()
        {
            try
            {
                // A kept reference may point to a form the user has already closed. If
                // BringToFront throws, a new servo form is created on the same device.
                if (mDlgMainServo != null && !mDlgMainServo.IsDisposed)
                {
                    try
                    {
                        mDlgMainServo.BringToFront();
                    }
                    catch
                    {
                        mDlgMainServo = new FormMainServo(mDevice1);
                        mDlgMainServo.Show();
                    }
                }
                else
                {
                    mDlgMainServo = new FormMainServo(mDevice1);
                    mDlgMainServo.Show();
                }
            }
            catch (Exception mye)
            {
                MyLogging.MyLogging.LogMyState(mye, this.Name, "ShowServoForm()");
                MyMessageBox.MyMessageBox.ShowBox(mye.Message, "ShowServoForm()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Envoi un souhait de Login à l'aide de la classe Password
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonViewServo_Click(object sender, EventArgs e)
        {
           // Service screens are locked while AUTO mode is on.
           if (ModeAUTO) return;
            
            // The password dialog appears only when no login window is running. While timerLogin
            // is enabled, PasswordIsOK stays true from the last successful login and the dialog is
            // skipped.
            if (timerLogin.Enabled == false)
            {
                // The flag is cleared first, so a cancelled dialog leaves the access denied. The
                // dialog receives this form and sets the flag on success.
                PasswordIsOK = false;
                // la réussite d'un ShowDialog entraine une définition de LoginOn true
                mDlgPassword3 = new FormPassword(ref mDevice1, null, null, this, this);
                mDlgPassword3.ShowDialog();
            }
            if (PasswordIsOK)
            {
                if (timerLogin.Enabled == false)
                {
                    // obj.LoginTime is an index into LoginTimeLimit, whose entries are minutes and
                    // are converted here to milliseconds. For example, an entry of 5 gives 5 * 60
                    // * 1000 = 300000 ms.
                    int login = LoginTimeLimit[int.Parse(obj.LoginTime)] * 60 * 1000;
                    timerLogin.Interval = login;
                    timerLogin.Enabled = true;
                }
                // The timer starts only on the first successful login, so opening further screens
                // does not extend the window.
                ShowServoForm();
            }
        }

        /// <summary>
        /// Recupere les parametres du drive contenus dans le fichier DRIVE.XML
        /// </summary>
        /// <returns></returns>
        public DataRow GetDriveSerialConfig()
        {
            // The column names and the table name DRIVE must match the element names in drive.xml,
            // otherwise ReadXml loads no matching rows.
            DataTable myMsgTable = new DataTable();
            DataColumn coBaudRate = new DataColumn("BaudRate", typeof(string));
            DataColumn coComId = new DataColumn("ComPort", typeof(string));
            DataColumn coParity = new DataColumn("Parity", typeof(string));
            DataColumn coProtocol = new DataColumn("Protocol", typeof(string));
            DataColumn coRetries = new DataColumn("Retries", typeof(string));
            DataColumn coStopBits = new DataColumn("Stopbits", typeof(string));
            DataColumn coTimeOut = new DataColumn("Timeout", typeof(string));
            DataColumn coDatabits = new DataColumn("Databits", typeof(string));
            DataColumn coPollrelay = new DataColumn("Pollrelay", typeof(string));
            myMsgTable.Columns.Add(coBaudRate);
            myMsgTable.Columns.Add(coComId);
            myMsgTable.Columns.Add(coParity);
            myMsgTable.Columns.Add(coProtocol);
            myMsgTable.Columns.Add(coRetries);
            myMsgTable.Columns.Add(coStopBits);
            myMsgTable.Columns.Add(coTimeOut);
            myMsgTable.Columns.Add(coDatabits);
            myMsgTable.Columns.Add(coPollrelay);

            myMsgTable.TableName = "DRIVE";

            DataRow myMsgRow;

            // Lecture du .xml s'il existe
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

            // Only the first row of the file is returned. A file with no rows makes Rows[0] throw.
            if (File.Exists(path + "\\drive.xml"))
            {
                myMsgTable.ReadXml(path + "\\drive.xml");
                myMsgRow = myMsgTable.Rows[0];
            }
            else
            {
                // Without drive.xml, a row filled with "none" is returned, and callers get that
                // string instead of null. Pollrelay is not set here, so it stays DBNull.
                myMsgRow = myMsgTable.NewRow();
                myMsgRow[coBaudRate] = "none";
                myMsgRow[coComId] = "none";
                myMsgRow[coParity] = "none";
                myMsgRow[coProtocol] = "none";
                myMsgRow[coRetries] = "none";
                myMsgRow[coStopBits] = "none";
                myMsgRow[coTimeOut] = "none";
                myMsgRow[coDatabits] = "none";
                myMsgTable.Rows.Add(myMsgRow);
            }

            return myMsgRow;
        }

        /// <summary>
        /// Effectue l'envoi de l'instruction de RAZ des entrées du PLC
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerReset_Tick(object sender, EventArgs e)
        {
            if (myProtocol != null)
            {
                // The timer is disabled on its first tick when a protocol exists, so each enable
                // sends one reset. With no protocol it keeps ticking.
                timerReset.Enabled = false;

                if (myProtocol.isOpen())
                {
                    // Coil address 0x407 = 1031 plus one gives 1032. It is set to false on unit 1
                    // only if the protocol is open.
                    myProtocol.writeCoil(1, (int.Parse("407", System.Globalization.NumberStyles.AllowHexSpecifier) + 1), false);
                }
            }
        }


        /// <summary>
        /// Ouvre FormConnection pour choix de la connection à effectuer
        /// entre RS485 et USB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSELDAVIK_Click(object sender, EventArgs e)
        {
            // Same login rule as the servo button: blocked in AUTO mode, and the password is asked
            // only outside a running login window.
            if (ModeAUTO) return;
            
            if (timerLogin.Enabled == false)
            {
                PasswordIsOK = false;
                // la réussite d'un ShowDialog entraine une définition de LoginOn true
                mDlgPassword3 = new FormPassword(ref mDevice1, null, null, this, this);
                mDlgPassword3.ShowDialog();
            }
            if (PasswordIsOK)
            {
                if (timerLogin.Enabled == false)
                {
                    int login = LoginTimeLimit[int.Parse(obj.LoginTime)] * 60 * 1000;
                    timerLogin.Interval = login;
                    timerLogin.Enabled = true;
                }
                // The button toggles the device link. When connected it disconnects and switches
                // the form to offline mode. When disconnected it opens the connection dialog.
                if (mDevice1.IsConnected)
                {
                    mDevice1.Disconnect();
                    this.AllowOfflineMode();
                }
                else
                {
                    if (mDlgConnection != null && !mDlgConnection.IsDisposed)
                    {
                        try
                        {
                            // Reuses an open connection dialog. If bringing it forward throws, a
                            // new dialog is created with the same device reference.
                            mDlgConnection.BringToFront();
                        }
                        catch
                        {
                            mDlgConnection = new FormConnection(null, 1, ref this.mDevice1, null, this, true);
                            mDlgConnection.Show();
                        }
                    }
                    else
                    {
                        mDlgConnection = new FormConnection(null, 1, ref this.mDevice1, null, this, true);
                        mDlgConnection.Show();
                    }
                }
            }
        }


        /// <summary>
        /// Envoi un souhait de Login à l'aide de la classe Password
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPLC_Click(object sender, EventArgs e)
        {
            // Same login sequence as the other service buttons, ending in the PLC form.
            if (ModeAUTO) return;
            if (timerLogin.Enabled == false)
            {
                PasswordIsOK = false;
                // la réussite d'un ShowDialog entraine une définition de LoginOn true
                mDlgPassword3 = new FormPassword(ref mDevice1, null, null, this, this);
                mDlgPassword3.ShowDialog();
            }
            if (PasswordIsOK)
            {
                if (timerLogin.Enabled == false)
                {
                    int login = LoginTimeLimit[int.Parse(obj.LoginTime)] * 60 * 1000;
                    timerLogin.Interval = login;
                    timerLogin.Enabled = true;
                }
                this.ShowPLCForm();
            }
        }

        /// <summary>
        /// Thread permettant de recuperer les Data sous forme de "StreamReader" et les
        /// stocker dans un "StreamWriter"
        /// </summary>
        private void StatusWorker3()
        {
            // The stop flag is cleared by the starter before the thread starts, so a stop request
            // made before the thread actually runs still ends the loop.
            do
            {
                // While connected, the worker polls every 100 ms. While disconnected it sleeps 2
                // s, which keeps the loop cheap until a connection appears.
                if (mDevice1.IsConnected)
                {
                    NumberOfBytes2 = 0;
                    try
                    {
                        if (mDevice1.IsConnected)
                        {
                            // USBPath "1" sends the data to "\Hard Disk". Any other value uses the
                            // configured obj.Path.
                            if (obj.USBPath == "1")
                            {
                                NumberOfBytes2 = StoreChunkToFile3("\\Hard Disk");
                            }
                            else
                            {
                                NumberOfBytes2 = StoreChunkToFile3(obj.Path);
                            }
                        }
                        else
                        {
                            NumberOfBytes2 = 0;
                        }
                        // Timeouts and file errors are swallowed, so a failed chunk is retried on
                        // the next poll instead of ending the thread.
                        Thread.Sleep(100);
                    }
                    catch (SELDAVIK.Communication.Connection.TimeoutException)
                    {
                        // timeout silently ignored
                    }
                    catch (Exception)
                    {
                        // problem writing to file ignored
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(2000);
                }
            } while (!mStopStatusWorker2);
        }

        /// <summary>
        /// Starts and stops processing thread. (Worker thread function)
        /// 
        /// NumberOfBytes readout thread
        /// This worker thread polls the NumberOfBytes SDO object of the connected device.
        /// If NumberOfBytes are greater 0 then the device has data to deliver.
        /// In this case we retrieve data and store it to file.
        /// </summary>
        /// <param name="start">true: start thread; false: stop thread</param>
        public void StartStopStatusWorker2(bool start)
        {
            // The thread made here is replaced again when start is true. It only matters for a
            // stop call before any start, where Join on an unstarted thread throws and the catch
            // swallows it.
            if (mThreadStatusWorker2 == null)
            {
                mThreadStatusWorker2 = new Thread(new ThreadStart(StatusWorker3));
            }
            if (start)
            {
                try
                {
                    // Setting the span through the property also resets StartTime, so the first
                    // idle poll computes a new dated folder.
                    AutoCreate_DateTimeSubdir_TimeSpan = 1440; //One day

                    mStopStatusWorker2 = false;
                    // A new thread object is created on every start because a finished thread
                    // cannot be restarted.
                    mThreadStatusWorker2 = new Thread(new ThreadStart(StatusWorker3));
                    mThreadStatusWorker2.Name = "Status worker";
                    mThreadStatusWorker2.Start();
                }
                catch (System.Threading.ThreadStateException mye)
                {
                    MyLogging.MyLogging.LogMyState(mye, this.Name, "StartStopStatusWorker()");
                    MyMessageBox.MyMessageBox.ShowBox(mye.Message, "StartStopStatusWorker()", false, Color.Maroon);
                }
            }
            else if (!start)
            {
                // Stopping is cooperative: the flag ends the loop after its current sleep, and
                // Join blocks the caller for up to about 2 s.
                mStopStatusWorker2 = true;
                try
                {
                    mThreadStatusWorker2.Join();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Store current file content (NumberOfByte bytes) to file.
        /// </summary>
        public uint StoreChunkToFile3(string TargetDirectory)
        {
            // Handles one poll. A length of 0 means no data is waiting and the time-based folder
            // rollover is checked instead. A positive length means one chunk is read and written
            // to a file. It returns the reported byte count, or 0 when the chunk is skipped or the
            // action code is unknown.
            ushort NberOfBytes = 0;
            ushort xtransferAction = 0;

            char[] SplitSeparator = new char[] { '.' };
            try
            {
                NberOfBytes = mDevice1.Connection.ReadSDO(SDO_TRANSFER_LENGTH);
                if (NberOfBytes > 0)
                {
                    try
                    {
                        // The file name and the action code are read before the chunk data. Sub
                        // directory and part ID are read again only when the file name changes, so
                        // every chunk of one file shares one folder and prefix.
                        string newFileName = mDevice1.Connection.ReadSDO(SDO_TRANSFER_FILENAME);
                        xtransferAction = mDevice1.Connection.ReadSDO(SDO_TRANSFER_FILEACTION);
                        if (mCurrentFileName != newFileName)
                        {
                            try
                            {
                                // Firmware at or above FRIMWAREVERSIONWITHSUBDIR provides the sub
                                // directory through SDO_DATASUBDIR. Older firmware uses the
                                // process object.
                                if (this.FirmWareVersion >= FRIMWAREVERSIONWITHSUBDIR)
                                {
                                    mSubDirectory = mDevice1.Connection.ReadSDO(SDO_DATASUBDIR);
                                }
                                else
                                {
                                    mSubDirectory = mDevice1.Connection.ReadSDO(Process.SDO_CURRDATASUBDIR);
                                }
                            }
                            catch (SELDAVIK.Communication.Connection.TimeoutException)
                            {
                                throw new SELDAVIK.Communication.Connection.TimeoutException();
                            }
                            catch (MissingManifestResourceException)
                            {
                                    // A missing resource is reported to callers as a timeout, the
                                    // same as a real timeout. Other errors just leave the sub
                                    // directory empty.
                                    throw new SELDAVIK.Communication.Connection.TimeoutException();
                            }
                            catch (Exception)
                            {
                                mSubDirectory = "";
                            }

                            try
                            {
                                if (this.FirmWareVersion >= FRIMWAREVERSIONWITHSUBDIR)
                                {
                                    try
                                    {
                                        // If the newer part ID object fails, the V1 object is
                                        // tried. Timeouts from either are rethrown, and other
                                        // errors give an empty part ID.
                                        mPartID = mDevice1.Connection.ReadSDO(SDO_PARTID);
                                    }
                                    catch (System.Exception)
                                    {
                                        mPartID = mDevice1.Connection.ReadSDO(SDO_PARTID_V1);
                                    }
                                }
                                else
                                {
                                    mPartID = mDevice1.Connection.ReadSDO(Process.SDO_CURRPARTID);
                                }
                            }
                            catch (SELDAVIK.Communication.Connection.TimeoutException)
                            {
                                throw new SELDAVIK.Communication.Connection.TimeoutException();
                            }
                            catch (MissingManifestResourceException)
                            {
                                throw new SELDAVIK.Communication.Connection.TimeoutException();
                            }
                            catch (Exception)
                            {
                                mPartID = "";
                            }


                            mCurrentFileName = newFileName;
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while reading the name or metadata clears the current name,
                        // which makes this call return 0 and forces a fresh metadata read next
                        // time.
                        mCurrentFileName = "";
                    }

                    if (mCurrentFileName.Length == 0)
                    {
                        return 0;
                    }

                    string NewPartIDFormatedForMe;
                    if (mPartID.Length > 0)
                    {
                        // A non-empty part ID becomes a prefix with a double underscore. An empty
                        // one adds nothing.
                        NewPartIDFormatedForMe = mPartID + "__";
                    }
                    else
                    {
                        NewPartIDFormatedForMe = "";
                    }

                    // The device name is split at dots, and only the first two parts are used, as
                    // base and extension.
                    string[] Name = mCurrentFileName.Split(SplitSeparator);
                    string Filename;
                    if ((Name[1] == "C85") | (Name[1] == "D85"))
                    {
                        // The device ID is added with three digits. C85 and D85 files also get
                        // .tmp while they are being transferred. For example, ABC.C85 from device
                        // 5 becomes ABC_005.C85.tmp, or P1__ABC_005.C85.tmp with part ID P1.
                        Filename = Name[0] + "_" + mDevice1.Connection.ID.ToString("000") + "." + Name[1] + ".tmp";
                    }
                    else
                    {
                        Filename = Name[0] + "_" + mDevice1.Connection.ID.ToString("000") + "." + Name[1];
                    }

                    if (NewPartIDFormatedForMe != "")
                    {
                        Filename = NewPartIDFormatedForMe + Filename;
                    }

                    // Names with separators, a colon or only dots, and sub directories containing
                    // a ".." segment, are dropped with a return of 0 before any folder is created.
                    if (!IsPathBelowTarget(mSubDirectory, Filename))
                    {
                        return 0;
                    }




                    // Generate directory string to store data.
                    string resultDir;

                    // An empty sub directory writes straight into the target directory. The dated
                    // AutoCreatedDirName folder is added below this one when the file is written.
                    if (mSubDirectory != "")
                    {
                        resultDir = TargetDirectory + "\\" + mSubDirectory;
                    }
                    else
                    {
                        resultDir = TargetDirectory;
                    }



                    // Create dir if it doesn't exists
                    try
                    {
                        // Any failure to create the folder is reported as
                        // DirectoryNotFoundException, which the worker swallows.
                        Directory.CreateDirectory(resultDir);
                    }
                    catch (Exception)
                    {
                        throw new DirectoryNotFoundException();
                    }

                    // Action 0 and any unknown code write nothing and return 0, so the data stays
                    // pending on the device. Actions 1 to 3 read the chunk and store it.
                    switch (xtransferAction)
                    {
                        case 0:
                        default:
                            return 0;
                        case 1:
                        case 2:
                        case 3:
                            {
                                // Actions 1 and 3 mark the start of a file, so the callback gets
                                // the file name for display. The finally below clears it again
                                // with an empty string.
                                if ((xtransferAction == 1) || (xtransferAction == 3))
                                {
                                    // Status: New file
                                    if (mWorkerCallback != null)
                                    {
                                        try
                                        {
                                            mWorkerCallback(Filename);
                                        }
                                        catch (System.Exception)
                                        {
                                        }
                                    }
                                }
                                try
                                {
                                    // The definition is cloned before its length is set to the
                                    // pending byte count, so the shared SDO_TRANSFER_DATA
                                    // definition keeps its original length.
                                    SELDAVIK.Communication.SDO.DefinitionString xSDO_TRANSFER_DATA = (DefinitionString)SDO_TRANSFER_DATA.Clone();
                                    xSDO_TRANSFER_DATA.Length = NberOfBytes;
                                    string data = mDevice1.Connection.ReadSDO(xSDO_TRANSFER_DATA);
                                    switch (xtransferAction)
                                    {
                                        // Old file
                                        case 2:
                                        case 3:
                                            // Actions 2 and 3 append to the file in the folder of
                                            // its first chunk. If it is missing, for example
                                            // because that chunk was lost, the transfer is reset
                                            // through SDO_TRANSFER_INIT instead.
                                            FileInfo fi = new FileInfo(resultDir + "\\" + mFileDirName + Filename);
                                            if (fi.Exists)
                                            {
                                                StreamWriter sw = File.AppendText(resultDir + "\\" + mFileDirName + Filename);
                                                try
                                                {
                                                    sw.Write(data);
                                                }
                                                finally
                                                {
                                                    sw.Close();
                                                }
                                                // Writing 0 to the transfer length only after the
                                                // chunk is written lets the device know the chunk
                                                // was taken. A failed write leaves it set for a
                                                // retry.
                                                mDevice1.Connection.WriteSDO(SDO_TRANSFER_LENGTH, 0);
                                            }
                                            else
                                            {
                                                mDevice1.Connection.WriteSDO(SDO_TRANSFER_INIT, 0);
                                            }
                                            break;

                                        // New file
                                        case 1:
                                            mFileDirName = AutoCreatedDirName;
                                            string path = resultDir + "\\" + AutoCreatedDirName;
                                            try
                                            {
                                                // Action 1 creates the dated sub folder and writes a
                                                // new file, overwriting any file of the same name.
                                                Directory.CreateDirectory(path);
                                            }
                                            catch
                                            {
                                                throw;
                                            }
                                            StreamWriter sw2 = new StreamWriter(Path.Combine(Path.Combine(resultDir, AutoCreatedDirName), Filename));
                                            sw2.Write(data);
                                            sw2.Close();
                                            mDevice1.Connection.WriteSDO(SDO_TRANSFER_LENGTH, 0);
                                            break;
                                    }
                                    // Action 2 ends a C85 or D85 file: the .tmp copy is copied to
                                    // its final name and then deleted. File.Copy replaces an
                                    // existing file of the final name.
                                    if (xtransferAction == 2)
                                    {
                                        //système de protection le fichier n'existe pas on ne renomme pas
                                        if ((Filename.IndexOf(".C85") > -1) || (Filename.IndexOf(".D85") > -1))
                                        {
                                            FileInfo fi2 = new FileInfo(resultDir + "\\" + mFileDirName + Filename);
                                            if (fi2.Exists)
                                            {
                                                System.IO.File.Copy(resultDir + "\\" + mFileDirName + Filename, resultDir + "\\" + mFileDirName + Filename.Replace(".tmp", ""), true);
                                                System.IO.File.Delete(resultDir + "\\" + mFileDirName + Filename);
                                            }
                                        }
                                    }
                                }
                                catch (SELDAVIK.Communication.Connection.TimeoutException)
                                {
                                    throw new SELDAVIK.Communication.Connection.TimeoutException();
                                }
                                catch (MissingManifestResourceException)
                                {
                                    throw new SELDAVIK.Communication.Connection.TimeoutException();
                                }
                                catch (Exception ee)
                                {
                                    throw ee;
                                }
                                finally
                                {
                                    // Runs even when the transfer fails, so the display is always
                                    // cleared. Callback errors are ignored.
                                    if (mWorkerCallback != null)
                                    {
                                        try
                                        {
                                            mWorkerCallback("");
                                        }
                                        catch (System.Exception)
                                        {
                                        }
                                    }
                                }
                                break;
                            }

                    }
                }
                else
                {
                    try
                    {
                        //To be sure after midnight the server will reset the log file we have to manage this here as well
                        if (StartTime == DateTime.MinValue)
                        {
                            StartTime = DateTime.Now;
                            TimeSpan ts1 = new TimeSpan(24, 0, 0);
                            TimeSpan ts2 = new TimeSpan(StartTime.Hour, StartTime.Minute, StartTime.Second);
                            TimeSpan tsResult = ts1 - ts2;
                            this.MinutesUntilNextDayStep = (int)tsResult.TotalMinutes;
                            if (this.AutoCreate_DateTimeSubdir_TimeSpan != int.MaxValue)
                            {
                                // A span of 1440 minutes gives one folder per day, yyyyMMdd. Any
                                // other span except int.MaxValue adds a HHmm sub folder.
                                // int.MaxValue turns dated folders off.
                                if (this.AutoCreate_DateTimeSubdir_TimeSpan == 1440)
                                {
                                    AutoCreatedDirName = System.DateTime.Now.ToString("yyyyMMdd") + "\\";
                                }
                                else
                                {
                                    AutoCreatedDirName = System.DateTime.Now.ToString("yyyyMMdd") + "\\" + System.DateTime.Now.ToString("HHmm") + "\\";
                                }
                            }
                            else
                            {
                                AutoCreatedDirName = "";
                            }
                        }
                        // The folder rolls over when the span has passed or midnight is reached,
                        // whichever comes first. With a 1440 span started at 22:30, that happens
                        // after 90 minutes and not after a full day.
                        if ((int)((DateTime.Now - StartTime).TotalMinutes) >= AutoCreate_DateTimeSubdir_TimeSpan ||
                            (int)((DateTime.Now - StartTime).TotalMinutes) >= MinutesUntilNextDayStep)
                        {
                            if (this.AutoCreate_DateTimeSubdir_TimeSpan != int.MaxValue)
                            {
                                if (this.AutoCreate_DateTimeSubdir_TimeSpan == 1440)
                                {
                                    AutoCreatedDirName = System.DateTime.Now.ToString("yyyyMMdd") + "\\";
                                }
                                else
                                {
                                    AutoCreatedDirName = System.DateTime.Now.ToString("yyyyMMdd") + "\\" + System.DateTime.Now.ToString("HHmm") + "\\";
                                }

                                // The start time is reset only on a rollover, so the midnight
                                // count is worked out again from the new start.
                                StartTime = DateTime.Now;
                                TimeSpan ts1 = new TimeSpan(24, 0, 0);
                                TimeSpan ts2 = new TimeSpan(StartTime.Hour, StartTime.Minute, StartTime.Second);
                                TimeSpan tsResult = ts1 - ts2;
                                this.MinutesUntilNextDayStep = (int)tsResult.TotalMinutes;
                            }
                            else
                            {
                                AutoCreatedDirName = "";
                            }
                        }
                    }
                    catch
                    {
                    }

                    if (mWorkerCallback != null)
                    {
                        try
                        {
                            mWorkerCallback("");
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                }

                // A non-zero result from a skipped chunk, action 0 or the idle branch is the
                // device's reported count, not the number of bytes written.
                return NberOfBytes;
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException)
            {
                throw new SELDAVIK.Communication.Connection.TimeoutException();
            }
            catch (MissingManifestResourceException)
            {
                // Missing resources are remapped to timeouts here as well, so StatusWorker3 only
                // sees timeouts and ordinary exceptions.
                throw new SELDAVIK.Communication.Connection.TimeoutException();
            }
            catch (Exception mye)
            {
                throw mye;
            }
        }


        /// <summary>
        /// Checks that the sub directory and file name reported by the device
        /// stay below the target directory.
        /// </summary>
        private static bool IsPathBelowTarget(string subDirectory, string fileName)
        {
            char[] separators = new char[] { '\\', '/' };
            // The file name must be a single plain name. Any slash, backslash or colon fails, and
            // so does a name made only of dots, such as "..", or an empty name.
            if (fileName.IndexOfAny(separators) >= 0 || fileName.IndexOf(':') >= 0 || fileName.Trim('.').Length == 0)
            {
                return false;
            }
            // Each segment of the sub directory is checked. For example, "data\..\x" fails on its
            // middle segment, while "data\x" passes. Empty segments are allowed.
            foreach (string part in subDirectory.Split(separators))
            {
                if (part.Trim() == "..")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Retourne la firmwareVersion
        /// </summary>
        private float FirmWareVersion
        {
            get
            {
                try
                {
                    // The version is read from the device only once and then cached. A cached
                    // value of 0 triggers another read on the next access.
                    if (mFirmWareVersion == 0)
                    {
                        string Version = mDevice1.Connection.ReadSDO(MP85.SDO_FIRMWAREVERSION);


                        // Le test suivant sert a enlever les chaines de caracteres dans certaines versions software
                        // de type : V2.x.xR3 ou V2.x.xRC ou V2.x.xBeta
                        // en effet le parse par defaut n'enleve pas directement "R3, RC, Beta", il faut
                        // donc préciser a quel index on prend la sous-chaine
                        NumberFormatInfo nfi = new NumberFormatInfo();
                        nfi.NumberDecimalSeparator = ".";
                        int ii = 0;
                        int start = 0;
                        while (start < Version.Length && char.IsLetter(Version[start]))
                        {
                            start++;
                        }
                        ii = start;
                        // Skips leading letters, then takes the characters up to the next letter.
                        // For example, "2.5R3" gives "2.5" and then 2.5, parsed with a dot as the
                        // decimal separator whatever the device culture is.
                        foreach (char jj in Version.Substring(start))
                        {
                            if (char.IsLetter(jj))
                            {
                                break;
                            }
                            ii++;
                        }
                        mFirmWareVersion = float.Parse(Version.Substring(start, ii - start), nfi);
                    }
                    return mFirmWareVersion;
                }
                catch (SELDAVIK.Communication.Connection.TimeoutException mye)
                {
                    throw mye;
                }
                catch (System.Exception mye)
                {
                    throw mye;
                }
            }
        }

        /// <summary>
        /// Defines a time span after which an new sub directory is generated.
        /// </summary>
        public int AutoCreate_DateTimeSubdir_TimeSpan
        {
            get
            {
                return mAutoCreate_DateTimeSubdir_TimeSpan;
            }
            set
            {
                // Every change resets StartTime, so the next idle poll recomputes the folder name
                // and the midnight limit.
                mAutoCreate_DateTimeSubdir_TimeSpan = value;
                this.StartTime = DateTime.MinValue;
            }
        }

        /// <summary>
        /// L'appui sur le bouton login entraine ce timer qui dure un certain temps
        /// laissant à l'utilisateur l'accès a des fonctions liés à sa connection
        /// Toutes connection doit rester active durant l'activité du timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerLogin_Tick(object sender, EventArgs e)
        {
            //Sousentendu que l'appush sur le bouton login entraine permet a l'utilisateur
            //l'accès à des fonctions durant la durée du Timer
            //le Timer est désactivé entrainant la suite du code
            this.timerLogin.Enabled = false;
            // When the login window ends, the timer is stopped and the password flag is cleared,
            // so the next service button asks for the password again.
            this.PasswordIsOK = false;
        }

        private int BinToInteger(string InputBin)
        {
            // Reads the string with the least significant bit first. For example, "110" gives 1*1
            // + 1*2 + 0*4 = 3. A character other than a digit makes Convert throw.
            int Power = 1;
            int result = 0;

            // Digits other than 0 and 1 are still weighted by their position. For example, "2"
            // gives 2.
            for (int i = 0; i <= InputBin.Length - 1; i++)
            {
                int temp = Convert.ToInt16(InputBin[i].ToString());
                result = result + (temp * Power);
                Power = Power * 2;
            }

            return result;
        }

        private void FormConnectionServoAndPLC_Paint(object sender, PaintEventArgs e)
        {
            // Rafrechissement du Paint pour que les switch resultatifs soit toujours conformes aux reglages
            oSettings.LoadSetting("", ref obj);
            // The settings are reloaded on every paint, so result panel choices changed in another
            // program show up the next time the form repaints.
            this.mResultTypeLeft = int.Parse(obj.ResultTypeLeft);
            this.mResultTypeRight = int.Parse(obj.ResultTypeRight);
            this.mResultValueLeft = int.Parse(obj.ResultValueLeft);
            this.mResultValueRight = int.Parse(obj.ResultValueRight);
            DrawResultPanel();
            UpdateResultPanel();
            // Detection du signal Quit issu de l'executable EMConfig
            // Fermeture de la boite si Quit
            if (mPleaseCloseSoftwarePLC == true)
            {
                // The close request is checked only during a paint, so it takes effect on the next
                // repaint.
                this.Close();
            }
        }

        /// <summary>
        /// stop S180 communication
        /// stop timer
        /// stop thread
        /// stop logging
        /// stop other thread
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormConnectionServoAndPLC_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The worker is stopped and joined first, so no chunk is still being read when the
            // device is disconnected below.
            mStopStatusWorker2 = true;
            if (mThreadStatusWorker2 != null)
            {
                mThreadStatusWorker2.Join();
            }
            // All form timers are disabled before the disconnect, so no tick runs against a closed
            // connection.
            timerUpdateDevice.Enabled = false;
            TimerSplashScreenPLC.Enabled = false;
            timerReset.Enabled = false;
            this.timerLogin.Enabled = false;
            mDevice1.Disconnect();
        }
    }
}
