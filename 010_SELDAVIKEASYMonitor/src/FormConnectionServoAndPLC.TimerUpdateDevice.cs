/*
 * Polls the measuring device, the serial Modbus servo drive and the PLC thread from one timer tick
 * and mirrors their state on the panel. A tick first serves the drive. It sends any move,
 * servo-on, home or alarm-reset request raised elsewhere through shared flags, then reads the
 * drive's status word, position, speed and current. It then creates or reopens the drive link in
 * auto mode and refreshes the device connection, the I/O panels, the samples, the curve result and
 * the alarm and stop reasons. Last, it recolours the home, reset and start buttons from equations
 * and thread state. The timer is switched off while this work runs and is switched back on only at
 * the end of a tick that completes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using OpenNETCF.Threading;
using System.IO.Ports;

using CompactFramework.Utilities.Localization;
using SELDAVIK.Communication;
using SELDAVIK.Communication.SDO;
using SELDAVIK.Common.Types;

using SELDAVIK.MP85AToolkit;
using SELDAVIK.EASYMonitor.Properties;
using MyLogging;
using MyMessageBox;
using ZenveTro;

namespace SELDAVIK.EASYMonitor
{
    /// <summary>
    /// Displays the state of the measuring device, the servo drive and the PLC
    /// and manages the buttons of the automatic mode.
    /// </summary>
    public partial class FormConnectionServoAndPLC : Form
    {
        /// <summary>
        /// Runs on every interval of timerUpdateDevice. Almost the whole body sits in one outer
        /// try, and inner handlers catch device errors so the rest of the tick can continue.
        /// </summary>
        private void timerUpdateDevice_Tick(object sender, EventArgs e)
        {
            try
            {

                // While force regulation runs, only the two raw samples are refreshed every 100 ms
                // and the tick returns at once. The timer stays enabled on this path, and no
                // drive, PLC, I/O or button logic runs.
                if (mForceRegulationStarted)
                {
                    timerUpdateDevice.Interval = 100;
                    labelSampleX1.Text = mDevice1.ChannelX.SampleFormatted;
                    labelSampleY1.Text = mDevice1.ChannelY.SampleFormatted;
                    return;
                }

                timerUpdateDevice.Interval = 100;
                // Stays off until the last step of the tick, or the outer catch after its box,
                // enables it again.
                timerUpdateDevice.Enabled = false;

                // Holds the ZenveTro result code of the latest drive call, where zero means
                // success. Each call overwrites it, so only its final value reaches the error
                // check after the drive block.
                int loc_res=0;
                // IAI
                if (myProtocol != null)
                {
                    if (myProtocol.isOpen())
                    {
                        loc_res = 0;
                        // Buffers for values spread over two 16-bit registers (position, speed,
                        // current) and for the single status register.
                        short[] adresses_pos = new short[2];
                        short[] adresses_speed = new short[2];
                        short[] adresses_current = new short[2];
                        short[] adresses_dss1 = new short[1];

                        double tmpDrivePos = 0;
                      
                        // Sends the nine-register move block at most once per request. The write
                        // runs only while MoveDrive and WriteToDriveMovingParameter are both set
                        // and no homing write is pending, and the flag is cleared right after so
                        // later ticks do not send it again.
                        if (loc_res == 0 && MoveDrive && WriteToDriveMovingParameter && !WriteToDriveServoToHome)
                        {
                            // The register number is parsed from hex and raised by one, so 9900
                            // hex = 39168 becomes 39169. Slave 1 receives the nine words of
                            // NewWriteBlock.
                            loc_res = myProtocol.writeMultipleRegisters(1, Convert.ToInt32("9900", 16) + 1, NewWriteBlock, 9);
                            WriteToDriveMovingParameter = false;
                        }
                        // Reads the one status register whose bits colour the drive labels,
                        // unless the move write failed, so that its error reaches the check below.
                        // Int32.Parse("1") is simply slave address 1.
                        if (loc_res == 0)
                            loc_res = myProtocol.readMultipleRegisters(Int32.Parse("1"), Convert.ToInt32("9005", 16) + 1, adresses_dss1, 1);
                        
                        if (loc_res == 0)
                        {
                            // Convert.ToString drops leading zeros, so the loop pads the text to
                            // 16 characters and index 0 becomes the most significant bit. Example:
                            // 16 gives "10000", padded to "0000000000010000", so only index 11 is
                            // "1" and only labelHEND turns white.
                            string ss = Convert.ToString((adresses_dss1[0]), 2);
                            do
                            {
                                if (ss.Length < 16)
                                {
                                    ss = "0" + ss;
                                }
                            } while (ss.Length < 16);

                            for (int i = 0; i < 16; i++)
                            {
                                // DSS1splited must have at least 16 entries. Each entry holds one
                                // character, so the checks below compare strings, not bits.
                                DSS1splited[i] = ss.Substring(i, 1);
                            }

                            // Indexes 0, 1 and 4 to 7 turn their label red when set. Indexes 2, 3,
                            // 8 and 10 to 12 turn white. A clear bit always sets its label back to
                            // navy. Indexes 9 and 13 to 15 drive no label.
                            if (DSS1splited[0] == "1")
                            {
                                labelEMGS.ForeColor = Color.Red;
                            }
                            else
                            {
                                labelEMGS.ForeColor = Color.Navy;
                            }
                            if (DSS1splited[1] == "1")
                            {
                                labelSFTY.ForeColor = Color.Red;
                            }
                            else
                            {
                                labelSFTY.ForeColor = Color.Navy;
                            }
                            if (DSS1splited[2] == "1")
                            {
                                labelPWR.ForeColor = Color.White;
                            }
                            else
                            {
                                labelPWR.ForeColor = Color.Navy;
                            }
                            if (DSS1splited[3] == "1")
                            {
                                labelSV.ForeColor = Color.White;
                            }
                            else
                            {
                                labelSV.ForeColor = Color.Navy;
                            }
                            if (DSS1splited[4] == "1")
                            {
                                labelPSFL.ForeColor = Color.Red;
                            }
                            else
                            {
                                labelPSFL.ForeColor = Color.Navy;
                            }
                            if (DSS1splited[5] == "1")
                            {
                                labelALMH.ForeColor = Color.Red;
                            }
                            else
                            {
                                labelALMH.ForeColor = Color.Navy;
                            }
                            if (DSS1splited[6] == "1")
                            {
                                label1ALML.ForeColor = Color.Red;
                            }
                            else
                            {
                                label1ALML.ForeColor = Color.Navy;
                            }
                            if (DSS1splited[7] == "1")
                            {
                                labelABER.ForeColor = Color.Red;
                            }
                            else
                            {
                                labelABER.ForeColor = Color.Navy;
                            }
                            if (DSS1splited[8] == "1")
                            {
                                labelBKRL.ForeColor = Color.White;
                            }
                            else
                            {
                                labelBKRL.ForeColor = Color.Navy;
                            }

                            if (DSS1splited[10] == "1")
                            {
                                labelSTP.ForeColor = Color.White;
                            }
                            else
                            {
                                labelSTP.ForeColor = Color.Navy;
                            }

                            if (DSS1splited[11] == "1")
                            {
                                labelHEND.ForeColor = Color.White;
                            }
                            else
                            {
                                labelHEND.ForeColor = Color.Navy;
                            }

                            if (DSS1splited[12] == "1")
                            {
                                labelPEND.ForeColor = Color.White;
                            }
                            else
                            {
                                labelPEND.ForeColor = Color.Navy;
                            }


                        // Reads the two position registers. This read, and every drive command and
                        // read after it in this block, runs only when the status read succeeded.
                        loc_res = myProtocol.readMultipleRegisters(1, Convert.ToInt32("9000", 16) + 1, adresses_pos, 2);
                     
                            if (loc_res == 0)
                            {

                                // The two words are one 32-bit value in hundredths, high word
                                // first. Example: words 0 and 550 give 5.5, words -1 and -5 give -0.05.
                                tmpDrivePos = ((adresses_pos[0] << 16) | (ushort)adresses_pos[1]) / 100.0;
                                ActualDrivePos = tmpDrivePos;
                                // The home flag holds for any position strictly between -0.1 and
                                // 0.1. So 0.05 counts as home, and 0.1 or -0.1 does not.
                                if (ActualDrivePos > -0.1 && ActualDrivePos < 0.1)
                                {
                                    DriveIsInHomePosition = true;
                                }
                                else
                                {
                                    DriveIsInHomePosition = false;
                                }


                                // The servo-on coil is written on every tick while both flags
                                // hold, because neither SetSerovON nor WriteToDriveServoON is
                                // cleared here.
                                if (loc_res == 0 && (SetSerovON && WriteToDriveServoON))
                                {
                                    //send command to write servo to ON 
                                    loc_res = myProtocol.writeCoil(1, Convert.ToInt32("403", 16) + 1, true);
                                }
                                // Homing writes the coil false and then true, so the drive sees a
                                // change from off to on in every tick where both flags hold. The
                                // true write is skipped if the false write fails.
                                if (loc_res == 0 && (SetServoToHome && WriteToDriveServoToHome))
                                {
                                    //send command to to move servo to home position
                                    loc_res = myProtocol.writeCoil(1, Convert.ToInt32("40B", 16) + 1, false);
                                    if (loc_res == 0)
                                        loc_res = myProtocol.writeCoil(1, Convert.ToInt32("40B", 16) + 1, true);
                                }
                                // Only a successful reset write starts timerReset, at 100 ms. The
                                // reset flags are not cleared in this method.
                                if (loc_res == 0 && (SetServoResetAlarm && WriteToDriveResetAlarm))
                                {
                                    //send reset alarm
                                    loc_res = myProtocol.writeCoil(1, Convert.ToInt32("407", 16) + 1, true);
                                    if (loc_res == 0)
                                    {
                                        timerReset.Interval = 100;
                                        timerReset.Enabled = true;
                                    }

                                }

                                // Speed is joined as high word then low word. Words 0 and 1000
                                // give 1000, and words 1 and 0 give 65536. A failure here replaces
                                // any earlier success in loc_res.
                                loc_res = myProtocol.readMultipleRegisters(1, Convert.ToInt32("900A", 16) + 1, adresses_speed, 2);
                                {
                                    if (loc_res == 0)
                                    {

                                        ActualSpeed = (adresses_speed[0] << 16) | (ushort)adresses_speed[1];
                                        
                                    }
                                }

                                // Current is joined the same way as speed and stored in
                                // ActualCurrent.
                                loc_res = myProtocol.readMultipleRegisters(1, Convert.ToInt32("900C", 16) + 1, adresses_current, 2);
                                {
                                    if (loc_res == 0)
                                    {
                                        ActualCurrent = (adresses_current[0] << 16) | (ushort)adresses_current[1];
                                    }
                                }

                            }
                        }

                        // Only the last drive call's result is checked here. While the restart
                        // thread is alive, a failure just shows the wait-for-power text. Otherwise
                        // the ZenveTro error text is shown and auto mode is stopped.
                        if (loc_res != 0)
                        {
                            if (mRestartThreadIsAlive)
                            {
                                labelStatusServo.Text = "Wait power !!!";
                            }
                            else
                            {
                               labelStatusServo.Text = "Error : " + BusProtocolErrors.getBusProtocolErrorText(loc_res);
                                StopAutoMode(true, "");
                            }
                        }


                    }
                    else
                    {
                        // With the port closed, every status label falls back to navy so no red or
                        // white bit from an earlier read stays visible.
                        labelEMGS.ForeColor = Color.Navy;
                        labelSFTY.ForeColor = Color.Navy;
                        labelPWR.ForeColor = Color.Navy;
                        labelSV.ForeColor = Color.Navy;
                        labelPSFL.ForeColor = Color.Navy;
                        labelALMH.ForeColor = Color.Navy;
                        label1ALML.ForeColor = Color.Navy;
                        labelABER.ForeColor = Color.Navy;
                        labelBKRL.ForeColor = Color.Navy;
                        labelSTP.ForeColor = Color.Navy;
                        labelHEND.ForeColor = Color.Navy;
                        labelPEND.ForeColor = Color.Navy;
                    }
                }




                
                //END OF IAI


                // IAI


                if (myProtocol != null)
                {
                    bool loc_open= myProtocol.isOpen();

                    // In auto mode, reopens the drive link on each tick while the protocol object
                    // exists but is closed. A protocol created further down in the tick is still
                    // closed, so its first open happens here on the next tick.
                    if (!myProtocol.isOpen() && ModeAUTO == true)
                    {
                        // Column 1 of the drive settings row indexes the serial port name list,
                        // and baudRate indexes BaudRateList. A colon is appended to the listed
                        // name, and the parity, data and stop bits stored when the protocol was
                        // created are passed in. An index not in the list fails as a port that
                        // is not available.
                        int loc_i = int.Parse(DriveTableRowFromFile[1].ToString());

                    string [] portlist = SerialPort.GetPortNames();
                    res = loc_i >= 0 && loc_i < portlist.Length ? ((MbusSerialMasterProtocol)myProtocol).openProtocol(portlist[loc_i] + ":", int.Parse(BaudRateList[baudRate].ToString()), dataBits, stopBits, parity) : BusProtocolErrors.FTALK_PORT_NOT_AVAIL;
                        if (res == 0)
                        {
                            // Right after a successful open, the coil at 427 hex plus one is set
                            // true on slave 1. A failed open shows the bus error and stops auto
                            // mode.
                            res = myProtocol.writeCoil(1, Convert.ToInt32("427",16)+1, true);
                        }
                        else if (res != 0)
                        {
                            labelStatusServo.Text = "Error : " + BusProtocolErrors.getBusProtocolErrorText(res);
                            StopAutoMode(true, "");
                        }
                    }

                }// END IAI

                if (ModeAUTO)// Read CTR, For Status and Enable Logging 
                {
                    // Copies the operator's ID entry into ActualIDValue on every tick, but only in
                    // auto mode.
                    ActualIDValue = clickableTextBoxID.Text;
                } 
                


                // The settings are loaded into a fresh clControlFunction on every tick. Only its
                // IPAddress1 is used, and only when a reconnect is requested below.
                clControlXML aControlXML = new clControlXML();
                clControlFunction aControlFunction = new clControlFunction();

                aControlXML.LoadSetting("", ref aControlFunction);

                #region "Buttons Managment"
                // While the device is connected in auto mode and no cycle runs, inputs are read
                // and outputs written on every tick. The device read and write timeouts are then
                // set to 10000.
                if (mDevice1.IsConnected && ModeAUTO && CycleAUTO==false)
                {
                    MP85IPAddress = mDevice1.IPAddress.ToString();
                    ReadInput();
                    ReadOnly=true;
                    WriteOutput();

                    mDevice1.Connection.ReadTimeout = 10000;
                    mDevice1.Connection.WriteTimeout = 10000;
                }

                // StatusWorkerRun keeps the status worker from being started again on every tick.
                // It starts once per connection, and a stop is sent on every tick while the device
                // is disconnected.
                if (mDevice1.IsConnected == true && StatusWorkerRun == false)
                {
                    StartStopStatusWorker2(true);
                    StatusWorkerRun = true;
                }
                else if (mDevice1.IsConnected == false)
                {
                    StartStopStatusWorker2(false);
                    StatusWorkerRun = false;
                }
                

                // A reconnect request replaces mDevice1 with a new MP85, sets 100000 timeouts and
                // connects to IPAddress1 on port 4020. The flag is cleared after the attempt.
                if (mDevice1TryToConnect) //will try
                {
                    mIPaddress1 = aControlFunction.IPAddress1;
                    
                        try
                        {
                            mDevice1 = new MP85();
                            mDevice1.Connection.ReadTimeout = 100000;
                            mDevice1.Connection.WriteTimeout = 100000;
                            mDevice1.Connect(mIPaddress1, 4020);            //Ethernet server port = 4020
                            AllowOfflineMode();

                        }
                        catch (Exception m)
                        {
                            // The message kept in ErrorTextDevice1 is what the disconnected branch
                            // below shows in the alarm-reason label.
                            MyLogging.MyLogging.LogMyState(m, this.Name, "timerUpdateDevice_Tick1()");
                            ErrorTextDevice1 = m.Message;
                        }
                        finally
                        {
                            mDevice1TryToConnect = false;
                        }
                }

                // Each colour is compared before it is set, so the property is written only when
                // the state changes.
                if (mDevice1.IsConnected && buttonSELDAVIK.ForeColor != Color.Green)
                {
                    buttonSELDAVIK.ForeColor = Color.Green;
                }
                else if (mDevice1.IsConnected == false && buttonSELDAVIK.ForeColor != Color.Red)
                {
                    buttonSELDAVIK.ForeColor = Color.Red;
                }

                //button switch enable/disable
                if (ModeAUTO)
                {
                    // The set-point, set-point time and ID boxes accept input only in auto mode.
                    clickableTextBoxConsigne.Enabled = true;
                    clickableTextBoxConsigneTemps.Enabled = true;
                    clickableTextBoxID.Enabled = true;
                }
                else
                {
                    clickableTextBoxConsigne.Enabled = false;
                    clickableTextBoxConsigneTemps.Enabled = false;
                    clickableTextBoxID.Enabled = false;
                }

                // PLC
                if (PLCThread != null)
                {
                    // A Running thread shows green and a Stopped thread shows red. Any other
                    // OpenNETCF thread state leaves the colour as it was, and a null thread shows
                    // red.
                    if (PLCThread.State == OpenNETCF.Threading.ThreadState.Running)
                    {
                        if (this.buttonPLC.ForeColor != Color.Green)
                        {
                            this.buttonPLC.ForeColor = Color.Green;
                        }
                    }
                    else if (PLCThread.State == OpenNETCF.Threading.ThreadState.Stopped)
                    {
                        if (this.buttonPLC.ForeColor != Color.Red)
                        {
                            this.buttonPLC.ForeColor = Color.Red;
                        }
                    }
                }
                 else
                 {
                   this.buttonPLC.ForeColor = Color.Red;
                 }

                //
                //Drive

                if (myProtocol != null)
                {
                    // The drive button is green exactly while the serial protocol is open, and red
                    // when it is closed or not yet created.
                    if (myProtocol.isOpen() && buttonIAI.ForeColor != Color.Green)
                    {
                        buttonIAI.ForeColor = Color.Green;
                    }
                    else if (myProtocol.isOpen() == false && buttonIAI.ForeColor != Color.Red)
                    {
                        buttonIAI.ForeColor = Color.Red;
                    }
                }
                else
                {
                    buttonIAI.ForeColor = Color.Red;
                }

                //
                #endregion

                #region "MP85 Change Value"


                if (mDevice1.IsConnected)
                {
                    try
                    {

                        #region "visu input / output"

                        // In auto mode ReadInput already ran above unless a cycle was active. In
                        // that case the panels show the string from an earlier read.
                        if (ModeAUTO == false)
                        {
                            ReadInput();
                        }

                        // mInputOutputStateBIN needs at least 13 characters. Characters 8 to 12
                        // are inputs 1 to 5 and show red when "1". A shorter string throws, and
                        // the inner catch logs it and skips the rest of this block.
                        if (mInputOutputStateBIN.Substring(8, 1) == "1")
                        {
                            panelin1.BackColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            panelin1.BackColor = System.Drawing.Color.Green;
                        }
                        if (mInputOutputStateBIN.Substring(9, 1) == "1")
                        {
                            panelin2.BackColor = System.Drawing.Color.Red;
                        }
                        else 
                        {
                            panelin2.BackColor = System.Drawing.Color.Green;
                        }
                        if (mInputOutputStateBIN.Substring(10, 1) == "1")
                        {
                            panelin3.BackColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            panelin3.BackColor = System.Drawing.Color.Green;
                        }
                        if (mInputOutputStateBIN.Substring(11, 1) == "1")
                        {
                            panelin4.BackColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            panelin4.BackColor = System.Drawing.Color.Green;
                        }
                        if (mInputOutputStateBIN.Substring(12, 1) == "1")
                        {
                            panelin5.BackColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            panelin5.BackColor = System.Drawing.Color.Green;
                        }

                        // Characters 0 to 7 are outputs 1 to 8. Unlike the inputs, an output shows
                        // green when its character is "0" and red otherwise.
                        if (mInputOutputStateBIN.Substring(0, 1) == "0")
                        {
                            panelout1.BackColor = System.Drawing.Color.Green;
                        }
                        else
                        {
                            panelout1.BackColor = System.Drawing.Color.Red;
                        }
                        if (mInputOutputStateBIN.Substring(1, 1) == "0")
                        {
                            panelout2.BackColor = System.Drawing.Color.Green;
                        }
                        else
                        {
                            panelout2.BackColor = System.Drawing.Color.Red;
                        }
                        if (mInputOutputStateBIN.Substring(2, 1) == "0")
                        {
                            panelout3.BackColor = System.Drawing.Color.Green;
                        }
                        else
                        {
                            panelout3.BackColor = System.Drawing.Color.Red;
                        }
                        if (mInputOutputStateBIN.Substring(3, 1) == "0")
                        {
                            panelout4.BackColor = System.Drawing.Color.Green;
                        }
                        else 
                        {
                            panelout4.BackColor = System.Drawing.Color.Red;
                        }
                        if (mInputOutputStateBIN.Substring(4, 1) == "0")
                        {
                            panelout5.BackColor = System.Drawing.Color.Green;
                        }
                        else 
                        {
                            panelout5.BackColor = System.Drawing.Color.Red;
                        }
                        if (mInputOutputStateBIN.Substring(5, 1) == "0")
                        {
                            panelout6.BackColor = System.Drawing.Color.Green;
                        }
                        else 
                        {
                            panelout6.BackColor = System.Drawing.Color.Red;
                        }
                        if (mInputOutputStateBIN.Substring(6, 1) == "0")
                        {
                            panelout7.BackColor = System.Drawing.Color.Green;
                        }
                        else
                        {
                            panelout7.BackColor = System.Drawing.Color.Red;
                        }
                        if (mInputOutputStateBIN.Substring(7, 1) == "0")
                        {
                            panelout8.BackColor = System.Drawing.Color.Green;
                        }
                        else
                        {
                            panelout8.BackColor = System.Drawing.Color.Red;
                        }

                        #endregion

                        #region "In any case"

                        // mLabelActualParameterNumber and mlabelParameterSet both hold the current
                        // parameter set number as text.
                        mLabelActualParameterNumber = mDevice1.CurrentParameterset.ToString();
                        labelDevice1Name.Text = mDevice1.Name.Trim();
                        labelProcess1Number.Text = mDevice1.Process.ProcessNumber.ToString();
                        ParSetName = mDevice1.CurrentParametersetName.ToString();
                        mlabelParameterSet = mDevice1.CurrentParameterset.ToString();
                        // An empty set name shows the number alone. Otherwise the number and name
                        // are joined, so set 3 named "Press" shows "3 - Press".
                        if (ParSetName == "")
                        {
                            if (labelParameterSet.Text != mlabelParameterSet)
                            {
                                labelParameterSet.Text = mlabelParameterSet;
                            }
                        }
                        else
                        {
                            if (labelParameterSet.Text != mlabelParameterSet + " - " + ParSetName)
                            {
                                labelParameterSet.Text = mlabelParameterSet + " - " + ParSetName;
                            }
                        }
                        // Shows how many points the device's current curve holds.
                        labelCurvePointsValue.Text = mDevice1.Process.Curve.Length.ToString();

                        // mProcessState keeps the raw state flags for the result test below.
                        mProcessState = mDevice1.Process.State;

                        // An empty channel name falls back to "X :" or "Y :", so the caption is
                        // never blank.
                        labelCHx1.Text = mDevice1.ChannelX.Name;
                        if (labelCHx1.Text == "")
                        {
                            labelCHx1.Text = "X :";
                        }
                        labelCHy1.Text = mDevice1.ChannelY.Name;
                        if (labelCHy1.Text == "")
                        {
                            labelCHy1.Text = "Y :";
                        }

                        // Only the loaded and the two overload flags are kept from the channel
                        // status. When the masked value equals stOk, the formatted sample is shown
                        // in black. Otherwise the label shows the masked flags' names in red in
                        // place of the value.
                        MeasuringChannel.enStatus loc_ChXStatus = mDevice1.ChannelX.Status & (MeasuringChannel.enStatus.stLoaded | MeasuringChannel.enStatus.stOverloadSoft | MeasuringChannel.enStatus.stOverloadHard); // keep only important status for user

                        if (loc_ChXStatus == MeasuringChannel.enStatus.stOk)
                        {
                            if (labelSampleX1.ForeColor != System.Drawing.Color.Black) labelSampleX1.ForeColor = System.Drawing.Color.Black;
                            if (labelSampleX1.Text != mDevice1.ChannelX.SampleFormatted) labelSampleX1.Text = mDevice1.ChannelX.SampleFormatted;
                        }
                        else
                        {
                            if (labelSampleX1.ForeColor != System.Drawing.Color.Red) labelSampleX1.ForeColor = System.Drawing.Color.Red;
                            if (labelSampleX1.Text != loc_ChXStatus.ToString()) labelSampleX1.Text = loc_ChXStatus.ToString();
                        }

                        MeasuringChannel.enStatus loc_ChYStatus = mDevice1.ChannelY.Status & (MeasuringChannel.enStatus.stLoaded | MeasuringChannel.enStatus.stOverloadSoft | MeasuringChannel.enStatus.stOverloadHard); // keep only important status for user

                        // Same masking and colouring for the Y channel as for X.
                        if (loc_ChYStatus == MeasuringChannel.enStatus.stOk)
                        {
                            if (labelSampleY1.ForeColor != System.Drawing.Color.Black) labelSampleY1.ForeColor = System.Drawing.Color.Black;
                            if (labelSampleY1.Text != mDevice1.ChannelY.SampleFormatted) labelSampleY1.Text = mDevice1.ChannelY.SampleFormatted;
                        }
                        else
                        {
                            if (labelSampleY1.ForeColor != System.Drawing.Color.Red) labelSampleY1.ForeColor = System.Drawing.Color.Red;
                            if (labelSampleY1.Text != loc_ChYStatus.ToString()) labelSampleY1.Text = loc_ChYStatus.ToString();
                        }

                        // While the ready-for-evaluation bit is clear, the result reads RUNNING on
                        // yellow. Once it is set, the curve-OK bit chooses OK on green or NOK on
                        // red.
                        if ((mProcessState & MP85.enProcessState.psREADY_FOR_EVAL) == 0)
                        {
                            if (labelResult1.Text != Resources.RUNNING) labelResult1.Text = Resources.RUNNING;
                            PanelResult1.BackColor = Color.Yellow;
                        }
                        else
                        {
                            if ((mProcessState & MP85.enProcessState.psCURVE_OK) != 0)
                            {
                                if (labelResult1.Text != Resources.OK) labelResult1.Text = Resources.OK;
                                PanelResult1.BackColor = System.Drawing.Color.Green;
                            }
                            else
                            {
                                if (labelResult1.Text != Resources.NOK) labelResult1.Text = Resources.NOK;
                                PanelResult1.BackColor = Color.Red;
                            }
                        }
                        // Both reasons are read as SDOs on every tick. The switches map known
                        // codes to localized text and 0 to an empty label. Any other code leaves
                        // the label's previous text.
                        mAlarmReason = mDevice1.Connection.ReadSDO(SDO_AlarmReason);
                        mStopReason = mDevice1.Connection.ReadSDO(SDO_EndReason);

                        switch (mAlarmReason)
                        {
                            case 11:
                                labelAlarmReasonValue1.Text = ResourceManager.Instance.GetString("labelAlarmReason1");
                                break;
                            case 12:
                                labelAlarmReasonValue1.Text = ResourceManager.Instance.GetString("labelAlarmReason2");
                                break;
                            case 13:
                                labelAlarmReasonValue1.Text = ResourceManager.Instance.GetString("labelAlarmReason3");
                                break;
                            case 14:
                                labelAlarmReasonValue1.Text = ResourceManager.Instance.GetString("labelAlarmReason4");
                                break;
                            case 0:
                                labelAlarmReasonValue1.Text = "";
                                break;
                        }
                        // Stop codes 2 to 4, 6 to 9 and 11 to 15 map in order to labelStopReason1
                        // to labelStopReason12. Codes 1, 5 and 10 are not listed, so they keep the
                        // old text.
                        switch (mStopReason)
                        {
                            case 2:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason1");
                                break;
                            case 3:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason2");
                                break;
                            case 4:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason3");
                                break;
                            case 6:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason4");
                                break;
                            case 7:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason5");
                                break;
                            case 8:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason6");
                                break;
                            case 9:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason7");
                                break;
                            case 11:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason8");
                                break;
                            case 12:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason9");
                                break;
                            case 13:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason10");
                                break;
                            case 14:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason11");
                                break;
                            case 15:
                                labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason12");
                                break;
                            case 0:
                                labelStopReasonValue1.Text = "";
                                break;
                        }


                        // On the first connected tick, the program number and the tolerance, alarm
                        // and range windows are fetched once and the chart background is set to
                        // white. Initialized then prevents this from running again.
                        if ((Initialized == false) && (mDevice1.IsConnected == true))
                        {
                            ActualProgramNumberMP85 = mDevice1.CurrentParameterset;
                            GetAllToleranceWindows();
                            GetAlarmWindow();
                            GetRangeWindow();
                            if (mDiagramImplementation2.BackColor != Color.White)
                            {
                                mDiagramImplementation2.BackColor = Color.White;
                            }

                            Initialized = true;
                        }

                        if (mDevice1.IsConnected == false)
                        {
                            Initialized = false;
                        }


                        #endregion
                    }
                    catch (Exception m)
                    {
                        MyLogging.MyLogging.LogMyState(m, this.Name, "timerUpdateDevice_Tick1()");
                        ErrorTextDevice1 = m.Message;
                    }
                }
                else
                {
                    // With no device, all fields are cleared, the result panel goes grey and the
                    // alarm label shows the last connection error.
                    labelDevice1Name.Text = ResourceManager.Instance.GetString("no_device");
                    labelProcess1Number.Text = "";
                    labelCHx1.Text = "";
                    labelCHy1.Text = "";
                    PanelResult1.BackColor = Color.Gray;
                    labelStopReasonValue1.Text = "";
                    labelAlarmReasonValue1.Text = ErrorTextDevice1;
                    labelSampleX1.Text = "";
                    labelSampleY1.Text = "";
                    labelResult1.Text = "";
                }

                #endregion

                #region "Work"

                // Entering auto mode writes the system outputs once. SystemOuputAreSet stays true
                // until auto mode ends, when the else branch writes 0 to the same SDO and clears
                // the flag.
                if (ModeAUTO)// set outputs for system if cycle start
                {
                    if (SystemOuputAreSet==false)
                    {
                        // One character per output row, up to 13 rows. A row whose OutputSystem is
                        // true sets its character to "1". Example: rows 0 and 2 flagged give
                        // "1010000000000", whose first eight characters "10100000" go to
                        // BinToInteger and then to the SDO at 0x2320, subindex 0.
                        string Byte_Cmd = "0000000000000";
                        int numberOfoutput = OutputData.Rows.Count;
                        int NumByte2Send = 0;
                        for (int ii = 0; ii < OutputData.Rows.Count; ii++)
                        {
                            if ((bool)(OutputData.Rows[ii][OutputSystem]) == true)
                            {
                                Byte_Cmd = Byte_Cmd.Remove(ii, 1);
                                Byte_Cmd = Byte_Cmd.Insert(ii, "1");
                            }
                        }
                        NumByte2Send = BinToInteger(Byte_Cmd.Substring(0, 8));
                        SDO_WriteOutput = new DefinitionUInt16(0x2320, 0, Access.ReadAndWrite);
                        mDevice1.Connection.WriteSDO(SDO_WriteOutput, (UInt16)NumByte2Send);
                        // Stalls the whole tick for one second after the write, before the flag is
                        // set.
                        System.Threading.Thread.Sleep(1000);
                        SystemOuputAreSet = true;
                    }


                    //connect to drive with serial port, only if exist in settings file 
                 
                    if (myProtocol==null)
                    {
                        // The drive link is built only once, from the settings row, and only in
                        // auto mode. Column 1 "none" means no drive, so myProtocol stays null and
                        // the row is read again on the next tick.
                        DriveTableRowFromFile = GetDriveSerialConfig();
                        if (!(DriveTableRowFromFile[1].ToString() == "none"))
                        {
                            try
                            {
                                // Column 3 "0" selects RTU framing, and any other value selects
                                // ASCII.
                                if (DriveTableRowFromFile[3].ToString() == "0")
                                {
                                    myProtocol = new MbusRtuMasterProtocol();
                                }
                                else
                                {
                                    myProtocol = new MbusAsciiMasterProtocol();
                                }


                                // Column 4 is the retry count, 8 the poll delay, 6 the timeout and
                                // 0 the baud-rate index. The protocol is only configured here and
                                // is opened by the reopen block on the next tick.
                                retryCnt = int.Parse(DriveTableRowFromFile[4].ToString());
                                pollDelay = int.Parse(DriveTableRowFromFile[8].ToString());
                                timeOut = int.Parse(DriveTableRowFromFile[6].ToString());
                                baudRate = int.Parse(DriveTableRowFromFile[0].ToString());
                                // Parity code 1 is even and 2 is odd. Code 0 or any other code
                                // falls to none. Values are stored as int for openProtocol.
                                switch (int.Parse(DriveTableRowFromFile[2].ToString()))
                                {
                                    case 0:
                                    default:
                                        parity = (int)System.IO.Ports.Parity.None;
                                        break;
                                    case 1:
                                        parity = (int)System.IO.Ports.Parity.Even;
                                        break;
                                    case 2:
                                        parity = (int)System.IO.Ports.Parity.Odd;
                                        break;

                                }

                                // Data-bit code 1 gives 7 bits and anything else gives 8. In the
                                // next switch, stop-bit code 1 gives two stop bits and anything
                                // else gives one.
                                switch (int.Parse(DriveTableRowFromFile[7].ToString()))
                                {
                                    case 0:
                                    default:
                                        dataBits = 8;
                                        break;
                                    case 1:
                                        dataBits = 7;
                                        break;

                                }
                                switch (int.Parse(DriveTableRowFromFile[5].ToString()))
                                {
                                    case 0:
                                    default:
                                        stopBits =(int) System.IO.Ports.StopBits.One;
                                        break;
                                    case 1:
                                        stopBits = (int)System.IO.Ports.StopBits.Two;
                                        break;

                                }


                                myProtocol.timeout = timeOut;
                                myProtocol.retryCnt = retryCnt;
                                myProtocol.pollDelay = pollDelay;
                                
                            }
                            catch (Exception n)
                            {
                                // A parse or setup failure only shows a message box. The
                                // surrounding tick carries on.
                                MyMessageBox.MyMessageBox.ShowBox(n.Message, false, System.Drawing.Color.Maroon);
                            }
                        }
                    }
                }
                else
                {
                    if (SystemOuputAreSet == true)
                    {
                        // Leaving auto mode clears every device output at once by writing 0, only
                        // if the system outputs had been set.
                        SDO_WriteOutput = new DefinitionUInt16(0x2320, 0, Access.ReadAndWrite);
                        mDevice1.Connection.WriteSDO(SDO_WriteOutput, (UInt16)0);
                        SystemOuputAreSet = false;
                    }
                }


                // The home button follows equations only in auto mode, with the reset button green
                // and no restart thread. Otherwise it is red and disabled, or orange and disabled
                // while the restart thread runs.
                if (ModeAUTO && buttonReset.BackColor == Color.Green && mRestartThreadIsAlive == false)
                {


                    #region "bPOM"
                    if (HomeThread != null)
                    {
                        buttonPOM.Visible = true;
                        buttonPOM.Enabled = true;
                        // While both the home thread and its flag are alive, the button is orange.
                        // After that the OK and NOK equations are tested in that order, so red
                        // wins when both hold.
                        if (HomeThread.IsAlive && mHomeThreadIsAlive)
                        {
                            buttonPOM.BackColor = Color.Orange;
                        }
                        else
                        {
                            if (CheckEquation(SpeFunctionPOMEquationActionOK))
                            {
                                buttonPOM.BackColor = Color.Green;
                                buttonPOM.Visible = true;
                            }
                            if (CheckEquation(SpeFunctionPOMEquationActionNOK))
                            {
                                buttonPOM.BackColor = Color.Red;
                                buttonPOM.Visible = true;
                            }
                        }
                    }
                    #endregion
                    else
                    {
                        // Without a home thread, each equation is tested only if present, and a
                        // missing one hides the button. Because the NOK block runs last, a missing
                        // NOK equation hides the button even when the OK equation just showed it
                        // green.
                        if (SpeFunctionPOMEquationActionOK != null)
                        {
                            if (CheckEquation(SpeFunctionPOMEquationActionOK))
                            {
                                buttonPOM.Visible = true;
                                buttonPOM.Enabled = true;
                                buttonPOM.BackColor = Color.Green;
                            }
                        }
                        else
                        {
                            buttonPOM.BackColor = Color.Green;
                            buttonPOM.Visible = false;
                        }
                        if (SpeFunctionPOMEquationActionNOK != null)
                        {
                            if (CheckEquation(SpeFunctionPOMEquationActionNOK))
                            {
                                buttonPOM.Visible = true;
                                buttonPOM.Enabled = true;
                                buttonPOM.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            buttonPOM.BackColor = Color.Green;
                            buttonPOM.Visible = false;
                        }
                    }

                }
                else if (mRestartThreadIsAlive == false)
                {
                    buttonPOM.BackColor = Color.Red;
                    buttonPOM.Visible = true;
                    buttonPOM.Enabled = false;
                }
                else if (mRestartThreadIsAlive)
                {
                    buttonPOM.BackColor = Color.Orange;
                    buttonPOM.Visible = true;
                    buttonPOM.Enabled = false;
                }

                // Reset colours change only while no restart thread runs. In auto mode the OK and
                // then NOK equations decide, as for the home button. Outside auto mode the button
                // is red and disabled. If neither equation holds, last tick's colour stays.
                if (mRestartThreadIsAlive==false)  //if we set valve or position we do not inform operator
                {
                   
                    if (ModeAUTO)
                    {
                        if (SpeFunctionResetEquationActionOK != null)
                        {
                            if (CheckEquation(SpeFunctionResetEquationActionOK))
                            {
                                buttonReset.BackColor = Color.Green;
                                buttonReset.Visible = true;
                                buttonReset.Enabled = true;
                            }
                        }
                        else
                        {
                            buttonReset.BackColor = Color.Green;
                            buttonReset.Visible = false;
                        }

                        if (SpeFunctionResetEquationActionNOK != null)
                        {
                            if (CheckEquation(SpeFunctionResetEquationActionNOK))
                            {
                                buttonReset.BackColor = Color.Red;
                                buttonReset.Visible = true;
                                buttonReset.Enabled = true;

                            }
                        }
                        else
                        {
                            buttonReset.BackColor = Color.Green;
                            buttonReset.Visible = false;
                        }
                    }
                    else
                    {
                        buttonReset.BackColor = Color.Red;
                        buttonReset.Visible = true;
                        buttonReset.Enabled = false;
                    }

                }
              
               // Runs after this tick's reset colour update. A green start with a red reset stops
               // auto mode with the "Error" text.
               if (buttonStart.BackColor == Color.Green && buttonReset.BackColor == Color.Red)
                {
                    StopAutoMode(true, "Error");
                }
                // The start button accepts presses only in auto mode.
                buttonStart.Enabled = ModeAUTO;


                if (mDlgSplashScreenMulti != null)
                {
                    // The splash-screen timer is started on each tick while the splash dialog
                    // exists.
                    TimerSplashScreenPLC.Enabled = true;
                }
                #endregion

                // Turns polling back on. Together with the disable at the top, this keeps the
                // timer off for as long as the tick's work runs.
                timerUpdateDevice.Enabled = true;
            }
            catch (Exception m)
            {
                // An error that reaches here is logged and shown in a box, and polling goes on
                // once the box is closed.
                MyLogging.MyLogging.LogMyState(m, this.Name, "timerUpdateDevice_Tick()");
                MyMessageBox.MyMessageBox.ShowBox(m.Message, "timerUpdateDevice_Tick()", false, System.Drawing.Color.Maroon);
                timerUpdateDevice.Enabled = true;
            }

        }

       


    }
}
