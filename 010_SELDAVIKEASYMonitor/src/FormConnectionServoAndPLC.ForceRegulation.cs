/*
 * Runs one force-controlled press cycle and the screen around it. ForceRegulation samples force
 * from mDevice1, gets a correction from RegulPID and writes a nine-register speed command over
 * Modbus until the force has stayed near the setpoint long enough; it then stops the drive and
 * reads back its position to decide whether it is home. While that loop runs, the status worker
 * and PLCThread are paused. The loop, the POM button and the Restart thread coordinate through
 * shared flags such as StopForceRegulation, mRestartThreadIsAlive and DriveIsInHomePosition. The
 * other handlers toggle the automatic cycle, zoom the chart by dragging, drive the on-screen
 * keyboard, edit text boxes by hand and save the regulation settings to pid.xml on Enter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

//CF2.0 Version
using System.Threading;
using Microsoft.WindowsCE.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormConnectionServoAndPLC : System.Windows.Forms.Form
    {
        /// <summary>
        /// Closed-loop force regulation, meant to run on its own thread (buttonPOM_Click joins
        /// ForceRegulationThread). It keeps writing speed commands until StopForceRegulation is set
        /// or a register write fails. It then always sends a zero-speed block and records whether
        /// the drive is home. The finally block restores the paused workers and sets
        /// ForceRegulationDone whatever happened.
        /// </summary>
        private void ForceRegulation()
        {
            try
            {
                // The status worker and PLCThread are paused for the whole loop and restarted in
                // finally. The 200 ms sleep gives them time to settle before the first sample is
                // taken.
                StartStopStatusWorker2(false);
                PLCThread.Suspend();
                mForceRegulationStarted = true;
                System.Threading.Thread.Sleep(200);

                // Setpoint and first reading. ForceTolerance and StabTime come from the Enter
                // handler of the PID text boxes, where ForceTolerance has already been turned into
                // force units.
                Factual = mDevice1.ChannelY.Sample;
                Fconsigne = MaxForce;

                bool bSi = false;
                bool bInTolerance = false;
                int startTick = 0;
                int writeResult = 0;
                do
                {
                    if (!bInTolerance)
                    {
                        // The band is exclusive on both sides. With Fconsigne 1000 and
                        // ForceTolerance 20, only readings strictly between 980 and 1020 count.
                        // Once bInTolerance is set it stays set, so the stabilisation time runs
                        // from the first entry into the band even if the force later leaves it.
                        if ((Factual > Fconsigne - ForceTolerance) && (Factual < Fconsigne + ForceTolerance))
                        {
                            bInTolerance = true;
                            // The mask clears the sign bit, so the stored tick is non-negative.
                            // StabTime is compared against this millisecond difference.
                            startTick = System.Environment.TickCount & 2147483647;
                        }
                    }
                    else if (((System.Environment.TickCount & 2147483647) - startTick) >= StabTime)
                    {
                        // This ends the loop after the current command has been written, because
                        // the check is made at the bottom of the do-while.
                        StopForceRegulation = true;
                    }

                    //Lecture PID
                    Factual = mDevice1.ChannelY.Sample;

                    //Asservissement PID
                    bSi = RegulPID(mbIntegrale, mbDerive);
                    // commande is a non-negative percentage after RegulPID. With commande 50 and
                    // MaxSpeed 20, speed is 10, which is written below as 1000 (speed times 100,
                    // truncated to short).
                    float speed = (commande / 100) * MaxSpeed;
                    if (speed > MaxSpeed)
                    {
                        speed = MaxSpeed;
                    }
                    if (speed < (MaxSpeed * -1))
                    {
                        speed = -MaxSpeed;
                    }

                    // The branch follows the sign of the PID output. bSi is true when commande was
                    // non-negative, so the force is still below the setpoint. The two blocks
                    // differ only in slot 1 (10000 against 100) and slot 8 (6 against 4).
                    if (bSi)
                    {
                        // Below SeuilActive percent of the setpoint the PID result is overridden
                        // with full speed. With SeuilActive 80 and Fconsigne 1000, any reading
                        // under 800 gives MaxSpeed.
                        if (Factual < SeuilActive * Fconsigne / 100)
                        {
                            speed = MaxSpeed;
                        }

                        NewWriteBlock[0] = 0x00;
                        NewWriteBlock[1] = (short)10000;
                        NewWriteBlock[2] = 0x00;
                        NewWriteBlock[3] = 10;
                        NewWriteBlock[4] = 0x00;
                        NewWriteBlock[5] = (short)(speed * 100);
                        NewWriteBlock[6] = 90;
                        NewWriteBlock[7] = 70;
                        NewWriteBlock[8] = 6;
                    }
                    else
                    {
                        if (Factual < SeuilActive * Fconsigne / 100)
                        {
                            speed = MaxSpeed;
                        }

                        NewWriteBlock[0] = 0x00;
                        NewWriteBlock[1] = (short)100;
                        NewWriteBlock[2] = 0x00;
                        NewWriteBlock[3] = 10;
                        NewWriteBlock[4] = 0x00;
                        NewWriteBlock[5] = (short)(speed * 100);
                        NewWriteBlock[6] = 90;
                        NewWriteBlock[7] = 70;
                        NewWriteBlock[8] = 4;
                    }

                    // The write goes to slave 1 at hex 9900 plus one. A non-zero result ends the
                    // loop, and the stop block after it is still sent.
                    writeResult = myProtocol.writeMultipleRegisters(1, Convert.ToInt32("9900", 16) + 1, NewWriteBlock, 9);
                    // LoopTime sets the period of the control loop. RegulPID's integral and
                    // derivative terms are per iteration, so changing it changes their effective
                    // gain.
                    OpenNETCF.Threading.Thread2.Sleep((int)LoopTime);


                } while ((!this.StopForceRegulation) && (writeResult == 0));

                // Same layout as the negative-branch block but with slot 5 at zero, so the last
                // command written is zero speed.
                NewWriteBlock[0] = 0x00;
                NewWriteBlock[1] = (short)100;
                NewWriteBlock[2] = 0x00;
                NewWriteBlock[3] = 10;
                NewWriteBlock[4] = 0x00;
                NewWriteBlock[5] = 0x00;
                NewWriteBlock[6] = 90;
                NewWriteBlock[7] = 70;
                NewWriteBlock[8] = 4;
                myProtocol.writeMultipleRegisters(1, Convert.ToInt32("9900", 16) + 1, NewWriteBlock, 9);

                short[] NewReadBlock = new short[2];
                double ActualValue = 0;

                res = myProtocol.readMultipleRegisters(1, Convert.ToInt32("9000", 16) + 1, NewReadBlock, 2);      //Get the actual position
                if (res == 0)
                {
                    // The position is one 32-bit value in hundredths, high word in slot 0.
                    ActualValue = ((NewReadBlock[0] << 16) | (ushort)NewReadBlock[1]) / 100.0;

                    ActualDrivePos = ActualValue;

                    // Home means strictly within ±0.1 of zero. buttonPOM_Click only starts a
                    // restart when this flag is false.
                    if ((ActualDrivePos > -0.1) && (ActualDrivePos < 0.1))
                    {
                        DriveIsInHomePosition = true;
                    }
                    else
                    {
                        DriveIsInHomePosition = false;
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // this happens when we terminate the thread on shutdown
            }
            catch (System.Exception ex)
            {

                MyLogging.MyLogging.LogMyState(ex, Name, "ForceRegulation()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "ForceRegulation()", false, Color.Maroon);
            }  
            finally
            {
                // Runs on every exit, including abort, so the status worker restarts and
                // ForceRegulationDone is set even after a Modbus exception.
                StartStopStatusWorker2(true);
                mForceRegulationStarted = false;
                ForceRegulationDone = true;
                try
                {
                    // Any exception from Resume is swallowed so it cannot escape the finally
                    // block.
                    PLCThread.Resume();//resume 
                }
                catch (System.Exception)
                {
                }
            }
        }

        private void DebugInLineVoid()
        {
            ;
        }

        /// <summary>
        /// One PID step on the shared Factual and Fconsigne fields. fIntegrale, fEcartOld and
        /// fTempeOld persist between calls, so every call advances the controller state. The result
        /// is stored in commande as a magnitude, and the return value carries the sign.
        /// </summary>
        private bool RegulPID (bool bIntegrale, bool bDerive)
        {
            float fPProportionnel = 0;
            float fPIntegral = 0;
            float fPDerive = 0;
            float fEcart = 0;

            fEcart = Fconsigne - Factual;

            if(bIntegrale)
            {
                float fZwischen;
                // Trapezoidal integration. With a previous error of 40 and a current error of 20,
                // the integral grows by 30. Turning the integral off zeroes the accumulated sum,
                // not just its contribution.
                fZwischen = (fEcart + fEcartOld) / 2;
                fIntegrale = fIntegrale + fZwischen;
            }
            else
            {
                fIntegrale = 0;
            }

            if(bDerive)
            {
                // The derivative is taken on the measurement, not the error: previous force minus
                // current force. A force rising from 950 to 970 gives -20.
                fDerive = fTempeOld - Factual;
            }
            else
            {
                fDerive = 0;

            }
           
            // Proportionnel
            fPProportionnel = Kp * fEcart;

            // Integral
            if(Ti > 0.01F)
                fPIntegral = fIntegrale / Ti;

            // Derive
            fPDerive = Td * fDerive;

            if (bDerive)
            {
                commande = fPProportionnel + fPIntegral + fPDerive;
            }
            else
            {
                if (bIntegrale)
                {
                    commande = fPProportionnel + fPIntegral;
                }
                else
                {
                    commande = fPProportionnel;
                }

            }


            // These must be updated after the terms are computed, because the next call's integral
            // and derivative read them as the previous values.
            fEcartOld = fEcart;
            fTempeOld = Factual;

            // Example with Kp 2 and only the proportional term: a reading 30 above the setpoint
            // gives error -30 and commande -60. That becomes 60 and the method returns false,
            // which selects the negative-branch block in ForceRegulation.
            if (commande < 0)
            {
                commande = -1 * commande;       //Vitesse du moteur fonction du signe de commande en normalisant entre 0 et 1 le pourcentage de réglage du PID   
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Toggles the automatic cycle and only acts in ModeAUTO. Starting requires InitPLC to
        /// succeed; if it fails, or the cycle is already running, StopAutoMode is called instead.
        /// </summary>
        private void buttonStart_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(!ModeAUTO)
                    return;

                if (!CycleAUTO)
                {
                    if (InitPLC())
                    {
                        labelStatusPLC.Text = "Started";
                        CycleAUTO = true;
                        buttonStart.Text = "Stop";
                        buttonStart.BackColor = Color.Green;
                    }
                    else
                    {
                        StopAutoMode(false,"");
                    }
                }
                else
                {
                    StopAutoMode(false,"");
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "buttonStart_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonStart_Click()", false, Color.Maroon);
            }
        }

        private void buttonPOM_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Outside a running cycle, the POM action string is split on semicolons and each
                // step is run in order through WorkingStep. Both branches require buttonReset to
                // be green, so that colour acts as a gate set elsewhere.
                if (ModeAUTO && !CycleAUTO && (buttonReset.BackColor == Color.Green))
                {
                    String[] WorkingStepTab = SpeFunctionPOMRow[SpeFunctionPOMAction].ToString().Split(";".ToCharArray());

                    for (int i = 0; i < WorkingStepTab.Length ; i++)
                    {
                        WorkingStep(WorkingStepTab, i);
                    }
                }
                else if (ModeAUTO && CycleAUTO && (buttonReset.BackColor == Color.Green) && !mRestartThreadIsAlive && !DriveIsInHomePosition)
                {
                    // The flag is set before any work so repeated taps are ignored. Restart clears
                    // it only after its own 5 s delay.
                    mRestartThreadIsAlive = true;

                    if (ForceRegulationThread != null)
                    {
                        if (ForceRegulationThread.IsAlive)
                        {
                            // Regulation is stopped and joined before PLCThread is aborted.
                            // ForceRegulation resumes PLCThread in its finally, so that resume
                            // happens before the abort.
                            StopForceRegulation = true;
                            ForceRegulationThread.Join();
                        }
                    }

                    PLCThread.Abort();
                    PLCThread = null;

                    if (mDevice1.IsConnected)
                    {
                        mDevice1.Process.Stop();
                    }

                    RestartThread = new OpenNETCF.Threading.Thread2(new ThreadStart(Restart));
                    RestartThread.Name = "Restart";
                    if (RestartThread.IsAlive == false)
                    {
                        RestartThread.Start();
                    }
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "buttonPOM_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonPOM_Click()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Runs on the Restart thread. It polls drive status strings in DSS1splited every 50 ms to
        /// step through each stage, raises the request flags for one stage at a time, and lowers
        /// them once the drive confirms. Each wait loop runs until the expected bit value appears.
        /// </summary>
        private void Restart()
        {
            try
            {
                // First wait for IOUT_POD to become "1", then for it to drop back to "0". Both
                // edges must be seen before the alarm reset starts.
                do
                {
                    OpenNETCF.Threading.Thread2.Sleep(50);
                }
                while (DSS1splited[(int)SpeDSS1Bits.IOUT_POD] == "0");



                do
                {
                    OpenNETCF.Threading.Thread2.Sleep(50);
                }
                while (DSS1splited[(int)SpeDSS1Bits.IOUT_POD] == "1");

                //Step 1: Reset Alarm
                SetServoResetAlarm = true;
                WriteToDriveResetAlarm = true;

                // The alarm reset request stays raised until both alarm bits read "0".
                do
                {
                    OpenNETCF.Threading.Thread2.Sleep(50);
                }
                while (DSS1splited[(int)SpeDSS1Bits.OUT_ALM] == "1" || DSS1splited[(int)SpeDSS1Bits.INFO_ALM] == "1");


                SetServoResetAlarm = false;
                WriteToDriveResetAlarm = false;

                //Step2: SetServoON
                SetSerovON = true;
                WriteToDriveServoON = true;

                do
                {
                    OpenNETCF.Threading.Thread2.Sleep(50);
                }
                while (DSS1splited[(int)SpeDSS1Bits.SERVO_ON] == "0");

                SetSerovON = false;
                WriteToDriveServoON = false;

                // After servo-on, the same register area used by ForceRegulation is written with a
                // fixed speed of 12500 (125 times 100) and 0 in slot 8. InitPLC then restarts the
                // PLC side.
                NewWriteBlock[0] = 0x00;
                NewWriteBlock[1] = (short)0x00;
                NewWriteBlock[2] = 0x00;
                NewWriteBlock[3] = 10;
                NewWriteBlock[4] = 0x00;
                NewWriteBlock[5] = (short)(125 * 100);
                NewWriteBlock[6] = 5;
                NewWriteBlock[7] = 100;
                NewWriteBlock[8] = 0;

                res = myProtocol.writeMultipleRegisters(1, Convert.ToInt32("9900", 16) + 1, NewWriteBlock, 9);

                InitPLC();
            }
            catch (System.Exception ex)
            {
                // Exceptions are caught and dropped here; only the message is taken and nothing is
                // logged or shown.
                string ExMessage = ex.Message;
            }
            finally
            {
                // The 5 s delay keeps mRestartThreadIsAlive true a little longer, so
                // buttonPOM_Click cannot start another restart right after this one ends.
                OpenNETCF.Threading.Thread2.Sleep(5000);
                mRestartThreadIsAlive = false;
            }
        }

        private void buttonReset_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Reset steps run only in automatic mode while no cycle is running, using the same
                // semicolon-separated step format as the POM action.
                if (ModeAUTO && !CycleAUTO)
                {
                    String[] WorkingStepTab = SpeFunctionResetRow[SpeFunctionResetAction].ToString().Split(";".ToCharArray());

                    for (int i = 0; i < WorkingStepTab.Length; i++)
                    {
                        WorkingStep(WorkingStepTab, i);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "buttonReset_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonReset_Click()", false, Color.Maroon);
            }
        }

        private void DiagramCurvePLC_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
             // Stores the drag start point in chart data coordinates in ZoomP1. MouseUp uses it as
             // the first corner of the zoom box.
             DiagramCurvePLC.ChartGroups[0].CoordToDataCoord(e.X, e.Y, ref ZoomP1.X, ref ZoomP1.Y);
        }

        private void DiagramCurvePLC_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                DiagramCurvePLC.ChartGroups[0].CoordToDataCoord(e.X, e.Y, ref ZoomP2.X, ref ZoomP2.Y);

                TopLeft2 = new SELDAVIK.Common.Types.Point();
                BottomRight2 = new SELDAVIK.Common.Types.Point();
                // The two points are normalised so either drag direction works: TopLeft2 takes the
                // smaller X and larger Y, and BottomRight2 takes the larger X and smaller Y.
                TopLeft2.X = System.Math.Min(ZoomP1.X, ZoomP2.X);
                TopLeft2.Y = System.Math.Max(ZoomP1.Y, ZoomP2.Y);
                BottomRight2.X = System.Math.Max(ZoomP1.X, ZoomP2.X);
                BottomRight2.Y = System.Math.Min(ZoomP1.Y, ZoomP2.Y);

                double yMax = DiagramCurvePLC.ChartArea.AxisY.Max;
                double yMin = DiagramCurvePLC.ChartArea.AxisY.Min;
                double xMax = DiagramCurvePLC.ChartArea.AxisX.Max;
                double xMin = DiagramCurvePLC.ChartArea.AxisX.Min;

                // A drag is ignored only when it is under one eighth of the axis range in both
                // directions. With X from 0 to 80 and Y from 0 to 160, the limits are 10 and 20. A
                // box 5 wide and 15 tall is ignored, while one 12 wide and 3 tall zooms.
                if (System.Math.Abs(TopLeft2.Y - BottomRight2.Y) < System.Math.Abs((yMax - yMin) / 8))
                {
                    if (System.Math.Abs(TopLeft2.X - BottomRight2.X) < System.Math.Abs((xMax - xMin) / 8))
                    {
                        return;
                    }
                }             
                
                    mDiagramImplementation2.Zoom(TopLeft2, BottomRight2);
                    buttonUnzoom.Visible = true;                
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "DiagramCurvePLC_MouseUp()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "DiagramCurvePLC_MouseUp()", false, Color.Maroon);
            }
        }

        private void buttonUnzoom_Click(object sender, System.EventArgs e)
        {
            buttonUnzoom.Visible = false;
            // Axis scaling is reapplied for the current graph mode before unzooming. If neither
            // GraphIsNormel nor GraphIsTime is set, only the button is hidden.
            if (GraphIsNormel)
            {
                UpdateScaling();
                mDiagramImplementation2.UnZoom();
            }
            else
            {
                if (GraphIsTime)
                {
                    UpdateScalingTime();
                    mDiagramImplementation2.UnZoom();
                }
            }
        }
        private void button1_Click(object sender, System.EventArgs e)
        {
            UpdateZoom();
        }
        private void buttonDetail_Click(object sender, EventArgs e)
        {
            // Settings are loaded before the try block, so an exception here is not caught by this
            // handler.
            clControlXML CXML = new clControlXML();
            clControlFunction CFunction = new clControlFunction();
            CXML.LoadSetting(string.Empty, ref CFunction);
           
            try
            {
                // The detail window is not opened while in automatic mode.
                if (ModeAUTO)
                {
                    return;
                }

                if (mDlgResults1 != null && !mDlgResults1.IsDisposed)
                {
                    // An existing window is reused. If bringing it to front throws, a new FormMain
                    // replaces it.
                    try
                    {
                        mDlgResults1.BringToFront();
                    }
                    catch
                    {
                        mDlgResults1 = new FormMain(mDevice1, (FormMultiConnection)null, this,true,PasswordIsOK);
                        mDlgResults1.Show();
                    }
                }
                else
                {
                    mDlgResults1 = new FormMain(mDevice1, (FormMultiConnection)null, this, true, PasswordIsOK);
                    mDlgResults1.Show();
                }
                RefreshAllDiagram = true;
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, Name, "buttonDetail_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonDetail_Click()", false, Color.Maroon);
            }
        }

  
        private void timerUpdate_Tick(object sender, System.EventArgs e)
        {
            // The timer turns itself off, so each time it is enabled elsewhere it refreshes the
            // two sample labels once.
            timerUpdate.Enabled = false;

            this.labelSampleX1.Text = this.mDevice1.ChannelX.SampleFormatted;
            this.labelSampleY1.Text = this.mDevice1.ChannelY.SampleFormatted;
        }

        private void clickableTextBoxID_Clicked(object sender, EventArgs e)
        {
            //Configure the keyboard 
            keyboardPro1.SetTextLayout();
            keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Keyboard;
            keyboardPro1.TapNotification = "No Sound";

            // The keyboard language follows the application's resource culture. Cultures other
            // than fr-FR and de-DE fall back to English. This handler opens the text layout.
            if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "fr-FR")
            {
                keyboardPro1.Language = "French";
            }
            else if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "de-DE")
            {
                keyboardPro1.Language = "German";
            }
            else
            {
                keyboardPro1.Language = "English";
            }
            keyboardPro1.Show(true);
        }

        private void labelWindowName_KeyPress_WithChar(object sender, KeyPressEventArgs e)
        {
            TextBox txt = (TextBox)(sender);

            NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
            String decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            String groupSeparator = numberFormatInfo.NumberGroupSeparator;
            String negativeSign = numberFormatInfo.NegativeSign;

            String keyInput = e.KeyChar.ToString();

            // Only letters and digits reach the text box. Backspace also arrives here as a
            // non-letter and is consumed, which is why deletion is done in the KeyDown handlers.
            if (!Char.IsDigit(e.KeyChar) && !Char.IsLetter(e.KeyChar))
            {
                // Consume this invalid key
                e.Handled = true;
            }

            // Enter and Escape close the on-screen keyboard. Both have already been marked handled
            // above, so neither is inserted.
            if (e.KeyChar == '\r')
            {
                // close the keyboard
                keyboardPro1.Show(false);
            }

            if (e.KeyChar == (char)27)
            {
                // close the keyboard
                keyboardPro1.Show(false);
            }
        }

        private void labelWindowName_KeyPress_NumOnly(object sender, KeyPressEventArgs e)
        {
            TextBox txt = (TextBox)(sender);

            NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
            String decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            String groupSeparator = numberFormatInfo.NumberGroupSeparator;
            String negativeSign = numberFormatInfo.NegativeSign;

            String keyInput = e.KeyChar.ToString();

            // Anything other than a digit is consumed, including the decimal separator and the
            // minus sign, so only unsigned whole numbers can be typed.
            if (!Char.IsDigit(e.KeyChar))
            {
                // Consume this invalid key
                e.Handled = true;
            }

            if (e.KeyChar == '\r')
            {
                // close the keyboard
                keyboardPro1.Show(false);
            }

            if (e.KeyChar == (char)27)
            {
                // close the keyboard
                keyboardPro1.Show(false);
            }
        }
        
        /// <summary>
        /// Edits the text by hand for Backspace and paste, because the KeyPress handlers consume
        /// those characters. On Enter it reads the PID settings row, applies the setpoint,
        /// tolerance and stabilisation time, and saves the table to pid.xml.
        /// </summary>
        private void textBox_KeyDown_PID(object sender, KeyEventArgs e)
        {
            TextBox txt = (TextBox)(sender);
            if (e.KeyCode == Keys.Back)
            {
                if (txt.Text.Length > 0)
                {
                    // With a selection, Backspace removes the selected text and leaves the caret
                    // where the selection began.
                    if (txt.SelectionLength > 0)
                    {
                        int  SelectionStart = txt.SelectionStart;
                        txt.Text = txt.Text.Substring(0, txt.SelectionStart) + txt.Text.Substring(txt.SelectionStart + txt.SelectionLength);
                        if (txt.Text.Length > 0)
                        {
                            txt.SelectionStart = SelectionStart;
                        }
                    }
                    else if (txt.SelectionStart > 0)
                    {
                        int SelectionStart = txt.SelectionStart;
                        // Without a selection, the character left of the caret is removed. For
                        // "1234" with the caret at 2, the result is "134" with the caret at 1.
                        if (txt.SelectionStart == txt.Text.Length)
                        {
                            txt.Text = txt.Text.Substring(0, txt.Text.Length - 1);
                        }
                        else if (txt.SelectionStart > 0)
                        {
                            txt.Text = txt.Text.Substring(0, txt.SelectionStart - 1) + txt.Text.Substring(txt.SelectionStart + txt.SelectionLength);
                        }
                        if (txt.Text.Length > 0)
                        {
                            txt.SelectionStart = SelectionStart - 1;
                        }
                    }
                }
            }

            else if (e.KeyCode == Keys.Delete)
            {
                if (txt.Text.Length > 0)
                {
                    e.Handled = true; // the box does not delete again
                    // If last character in text box then delete character to left of cursor
                    if (txt.SelectionStart == txt.Text.Length)
                    {
                        // At the end of the text, Delete only removes the last character when
                        // Shift is held.
                        if (e.Shift)
                        {
                            txt.Text = txt.Text.Substring(0, txt.Text.Length - 1);
                        }
                    }
                    else
                    {
                        int SelectionStart = txt.SelectionStart;
                        if (txt.SelectionLength != 0)
                        {
                            txt.Text = txt.Text.Substring(0, SelectionStart) + txt.Text.Substring(SelectionStart + txt.SelectionLength);
                        }
                        else
                        {
                            if (e.Control)
                            {
                                //ne rien faire
                            }
                            else
                            {
                                txt.Text = txt.Text.Substring(0, SelectionStart) + txt.Text.Substring(SelectionStart + 1);
                            }
                        }
                        txt.SelectionStart = SelectionStart;
                    }
                }
            }
            else if ((e.Shift && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.V))
            {
                IDataObject iData = Clipboard.GetDataObject();

                // The pasted text is cut at the first control character that follows any
                // non-control character, while leading control characters are kept. For example,
                // "\t12.5\r\n" becomes "\t12.5". The result then replaces the current selection.
                if ((iData != null) && (iData.GetDataPresent(string.Empty.GetType())))
                {
                    string cliptext = (string)iData.GetData(string.Empty.GetType()); // Get the text from the Clipboard or return empty string as default

                    bool tabFind = false;
                    for (int i = 0; i <= cliptext.Length - 1; i++) // do until last character
                    {
                        if (Char.IsControl(cliptext, i)) // if the character is a control character
                        {
                            if (tabFind)
                            {
                                cliptext = cliptext.Substring(0, i);  // cutting current text from point i to the end
                                break; // Ending the loop when character (e.g. TAB) was found
                            }
                        }
                        if (!Char.IsControl(cliptext, i))
                        {
                            if (tabFind == false)
                                tabFind = true;
                        }
                    }
                    txt.Text = txt.Text.Substring(0, txt.SelectionStart) + cliptext + txt.Text.Substring(txt.SelectionStart + txt.SelectionLength);
                }
            }

            else if (e.KeyCode == Keys.Enter)
            {
                // With no stored settings row, or a setpoint or time that is no number (an empty
                // box included), Enter does nothing.
                float Setpoint, Time;
                if (PIDTable.Rows.Count <= 0 || !Single.TryParse(clickableTextBoxConsigne.Text, out Setpoint) || !Single.TryParse(clickableTextBoxConsigneTemps.Text, out Time))
                {
                    return;
                }

                PIDRow = PIDTable.Rows[0];
                // Single.Parse uses the current culture, so the stored values must use that
                // culture's decimal separator.
                Kp = Single.Parse(PIDRow[PID_P].ToString());
                Ti = Single.Parse(PIDRow[PID_I].ToString());
                Td = Single.Parse(PIDRow[PID_D].ToString());
                MaxSpeed = Single.Parse(PIDRow[PID_Speed].ToString());
                ForceTolerance = Single.Parse(PIDRow[PID_TolForce].ToString());
                string TolerancePercent = PIDRow[PID_TolForce].ToString();
                string RegulatorType = PIDRow[PID_Type].ToString();
                StabTime = Single.Parse(PIDRow[PID_Time].ToString());
                LoopTime = Single.Parse(PIDRow[PID_Loop].ToString());
                SeuilActive = Single.Parse(PIDRow[PID_Active].ToString());

                // Clear detaches the row, which lets the same DataRow be edited and added back as
                // the table's only row.
                PIDTable.Clear();

                MaxForce = Single.Parse(clickableTextBoxConsigne.Text);
                // The stored tolerance is a percentage of the setpoint. With MaxForce 1000 and 2,
                // ForceTolerance becomes 20 force units, which ForceRegulation uses directly.
                ForceTolerance = MaxForce * ForceTolerance / 100;
                // The stabilisation time typed on screen replaces the stored one. ForceRegulation
                // compares it against elapsed TickCount milliseconds.
                StabTime = Single.Parse(clickableTextBoxConsigneTemps.Text);

                PIDRow[PID_P] = Kp.ToString();
                PIDRow[PID_I] = Ti.ToString();
                PIDRow[PID_D] = Td.ToString();
                PIDRow[PID_Type] = RegulatorType;
                PIDRow[PID_Speed] = MaxSpeed.ToString();
                PIDRow[PID_Force] = MaxForce.ToString();
                PIDRow[PID_TolForce] = TolerancePercent;
                PIDRow[PID_Time] = StabTime.ToString();
                PIDRow[PID_Loop] = LoopTime.ToString();
                PIDRow[PID_Active] = SeuilActive.ToString();

                PIDTable.Rows.Add(PIDRow);

                // Saving the configuration 
                String SetupFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                PIDTable.WriteXml(SetupFilePath + "\\pid.xml");

            }
        }

        /// <summary>
        /// Same manual Backspace, Delete and paste handling as textBox_KeyDown_PID, but without the
        /// Enter branch, so nothing is parsed or saved.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox txt = (TextBox)(sender);
            if (e.KeyCode == Keys.Back)
            {
                if (txt.Text.Length > 0)
                {
                    if (txt.SelectionLength > 0)
                    {
                        int SelectionStart = txt.SelectionStart;
                        txt.Text = txt.Text.Substring(0, txt.SelectionStart) + txt.Text.Substring(txt.SelectionStart + txt.SelectionLength);
                        if (txt.Text.Length > 0)
                        {
                            txt.SelectionStart = SelectionStart;
                        }
                    }
                    else if (txt.SelectionStart > 0)
                    {
                        int SelectionStart = txt.SelectionStart;
                        if (txt.SelectionStart == txt.Text.Length)
                        {
                            txt.Text = txt.Text.Substring(0, txt.Text.Length - 1);
                        }
                        else if (txt.SelectionStart > 0)
                        {
                            txt.Text = txt.Text.Substring(0, txt.SelectionStart - 1) + txt.Text.Substring(txt.SelectionStart + txt.SelectionLength);
                        }
                        if (txt.Text.Length > 0)
                        {
                            txt.SelectionStart = SelectionStart - 1;
                        }
                    }
                }
            }

            else if (e.KeyCode == Keys.Delete)
            {
                if (txt.Text.Length > 0)
                {
                    e.Handled = true; // the box does not delete again
                    // If last character in text box then delete character to left of cursor
                    if (txt.SelectionStart == txt.Text.Length)
                    {
                        if (e.Shift)
                        {
                            txt.Text = txt.Text.Substring(0, txt.Text.Length - 1);
                        }
                    }
                    else
                    {
                        int SelectionStart = txt.SelectionStart;
                        if (txt.SelectionLength != 0)
                        {
                            txt.Text = txt.Text.Substring(0, SelectionStart) + txt.Text.Substring(SelectionStart + txt.SelectionLength);
                        }
                        else
                        {
                            if (e.Control)
                            {
                                //ne rien faire
                            }
                            else
                            {
                                txt.Text = txt.Text.Substring(0, SelectionStart) + txt.Text.Substring(SelectionStart + 1);
                            }
                        }
                        txt.SelectionStart = SelectionStart;
                    }
                }
            }
            else if ((e.Shift && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.V))
            {
                IDataObject iData = Clipboard.GetDataObject();

                if ((iData != null) && (iData.GetDataPresent(string.Empty.GetType())))
                {
                    string cliptext = (string)iData.GetData(string.Empty.GetType()); // Get the text from the Clipboard or return empty string as default

                    bool tabFind = false;
                    for (int i = 0; i <= cliptext.Length - 1; i++) // do until last character
                    {
                        if (Char.IsControl(cliptext, i)) // if the character is a control character
                        {
                            if (tabFind)
                            {
                                cliptext = cliptext.Substring(0, i);  // cutting current text from point i to the end
                                break; // Ending the loop when character (e.g. TAB) was found
                            }
                        }
                        if (!Char.IsControl(cliptext, i))
                        {
                            if (tabFind == false)
                                tabFind = true;
                        }
                    }
                    txt.Text = txt.Text.Substring(0, txt.SelectionStart) + cliptext + txt.Text.Substring(txt.SelectionStart + txt.SelectionLength);
                }
            }
        }

        private void clickableTextBoxConsigne_Clicked(object sender, EventArgs e)
        {
            //Configure the keyboard 
            keyboardPro1.SetNumLayout();
            keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Keyboard;
            keyboardPro1.TapNotification = "No Sound";

            if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "fr-FR")
            {
                keyboardPro1.Language = "French";
            }
            else if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "de-DE")
            {
                keyboardPro1.Language = "German";
            }
            else
            {
                keyboardPro1.Language = "English";
            }
            keyboardPro1.Show(true);
        }
    }
}
