/*
 * Handles the main monitoring screen's buttons and timers, running device work on short-lived
 * worker threads. Each device operation follows one pattern: a named thread is created only while
 * its IsAlive flag is false, the flag is set, the thread is started and then joined at once, so
 * the UI thread waits for the device call and reads the worker's results from shared fields such
 * as mlabelResultLeftValue, mResultStateResultPanel and DecimalPointX2. Button handlers show
 * mWaitCursor without a null check, so InitWaitCursor must run before any of them. DrawResultPanel
 * loads the result-type and result-value settings that UpdateResultPanel later relies on to choose
 * label text and tolerance colours, and UpdateResultPanel fetches the decimal-point formats once
 * through UpdateDecimalPoint.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SELDAVIK.Common;
using SELDAVIK.Common.GraphImp.ComponentOne;
using SELDAVIK.MP85AToolkit;
using CompactFramework.Utilities.Localization;
using Microsoft.Win32;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        #region " Methods "


        /// <summary>
        /// Moves the selected evaluation window one step left on the device through
        /// ThreadButtonLeft, then marks the change as unsaved by enabling the save button.
        /// </summary>
        private void buttonLeft_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Refresh after Show paints the wait cursor immediately, because the UI thread is
                // about to block on Join and would not repaint it otherwise.
                mWaitCursor.Show();
                mWaitCursor.Refresh();

                // When no device is connected nothing is sent and the save button is left as it
                // was, but the finally block still refreshes the tolerance windows.
                if (mDevice.IsConnected)
                {
                    // The flag is set before Start; while it stays true, later clicks skip
                    // starting another worker, yet the save button is still enabled.
                    if (!mThreadButtonLeftIsAlive)
                    {
                        mThreadButtonLeft = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadButtonLeft));
                        mThreadButtonLeft.Name = "ThreadButtonLeft";
                        mThreadButtonLeftIsAlive = true;
                        mThreadButtonLeft.Start();
                        // Join blocks this handler until the worker ends, so the thread only keeps
                        // the device call off this method's stack, not off the UI thread's time.
                        mThreadButtonLeft.Join();
                    }
                    this.buttonSave.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonLeft_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonLeft_Click()", false, System.Drawing.Color.Maroon);
            }
            finally
            {
                mWaitCursor.Hide();
                mWaitCursor.Refresh();
                // Runs on every path, including disconnected and failed moves, so the displayed
                // window always reflects the latest known state.
                this.UpdateJustOneToleranceWindows();
            }
        }

        /// <summary>
        /// Mirror of buttonLeft_Click that moves the selected window right through
        /// ThreadButtonRight; same flag guard, same blocking Join and same refresh in finally.
        /// </summary>
        private void buttonRight_Click(object sender, System.EventArgs e)
        {
            try
            {
                mWaitCursor.Show();
                mWaitCursor.Refresh();

                if (mDevice.IsConnected)
                {
                    if (!mThreadButtonRightIsAlive)
                    {
                        mThreadButtonRight = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadButtonRight));
                        mThreadButtonRight.Name = "ThreadButtonRight";
                        mThreadButtonRightIsAlive = true;
                        mThreadButtonRight.Start();
                        mThreadButtonRight.Join();
                    }
                    // Enabling save after a move lets the user write the changed window position
                    // to the device with buttonSave_Click.
                    this.buttonSave.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonRight_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonRight_Click()", false, System.Drawing.Color.Maroon); ;
            }
            finally
            {
                mWaitCursor.Hide();
                mWaitCursor.Refresh();
                // Redraws the affected tolerance window even when the move threw or the device was
                // disconnected.
                this.UpdateJustOneToleranceWindows();
            }
        }

        /// <summary>
        /// Writes the current window parameters to the device through ThreadButtonSave while every
        /// control that could change those parameters is disabled.
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            mWaitCursor.Show();
            mWaitCursor.Refresh();

            // Important: it is essential to lock certain controls while saving parameters, otherwise bad things can happen!!
            this.Process_Bit = true;
            this.buttonSave.Enabled = false;
            this.buttonLeft.Enabled = false;
            this.buttonRight.Enabled = false;
            this.buttonPlus.Enabled = false;
            this.buttonMinus.Enabled = false;
            this.buttonDown.Enabled = false;
            this.buttonUp.Enabled = false;
            this.comboBoxTick.Enabled = false;
            this.buttonMoveResize.Enabled = false;
            // buttonWindowCorner may already be disabled for the current window, so its state is
            // remembered and restored instead of being forced back to true.
            bool bufferEnabled = this.buttonWindowCorner.Enabled;
            this.buttonWindowCorner.Enabled = false;

            // With no device connected the controls are simply disabled and re-enabled; the save
            // button stays disabled afterwards in either case until the next move enables it.
            if (mDevice.IsConnected)
            {
                try
                {
                    if (!mThreadButtonSaveIsAlive)
                    {
                        mThreadButtonSave = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadButtonSave));
                        mThreadButtonSave.Name = "ThreadButtonSave";
                        mThreadButtonSaveIsAlive = true;
                        mThreadButtonSave.Start();
                        mThreadButtonSave.Join();
                    }
                }
                catch (System.Exception ex)
                {
                    // The wait cursor is hidden before the message box so the error is not
                    // covered; it is hidden again harmlessly at the end of the method.
                    mWaitCursor.Hide();
                    mWaitCursor.Refresh();
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonSave_Click()");
                    MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonSave_Click()", false, System.Drawing.Color.Maroon);
                }
            }

            // These lines sit after the try/catch rather than in a finally, so they run after a
            // caught exception as well as after success.
            this.buttonLeft.Enabled = true;
            this.buttonRight.Enabled = true;
            this.buttonPlus.Enabled = true;
            this.buttonMinus.Enabled = true;
            this.buttonDown.Enabled = true;
            this.buttonUp.Enabled = true;
            this.comboBoxTick.Enabled = true;
            this.buttonMoveResize.Enabled = true;
            // Restores the remembered state captured before saving, e.g. a corner button that was
            // disabled stays disabled.
            this.buttonWindowCorner.Enabled = bufferEnabled;
            this.Process_Bit = false;

            mWaitCursor.Hide();
            mWaitCursor.Refresh();
        }

        /// <summary>
        /// Cycles the visible panel through 0 evaluation settings, 1 window editing, 2 battery
        /// (oiçà) and 3 results, skipping battery and result panels whose display flags are off.
        /// </summary>
        private void buttonMP85_Click(System.Object sender, System.EventArgs e)
        {
            // Window editing (panel 1) is reachable only in tolerance-window mode or while
            // disconnected; otherwise the cycle jumps from 0 directly to battery or results.
            if (mEvaluationMode == EvaluationModes.TOLERANCEWINDOW || !mDevice.IsConnected)
            {
                // Example with battery hidden and results shown in tolerance mode: 0 goes to 1, 1
                // goes to 3, 3 falls to the else branch and returns to 0.
                if (mPanelCounter == 0)
                {
                    mPanelCounter = 1;
                }
                else if (mPanelCounter == 1 && mDisplayBatterie)
                {
                    mPanelCounter = 2;
                }
                else if (mPanelCounter == 1 && !mDisplayBatterie && mDisplayResult)
                {
                    mPanelCounter = 3;
                }
                else if (mPanelCounter == 2 && mDisplayResult)
                {
                    mPanelCounter = 3;
                }
                else
                {
                    mPanelCounter = 0;
                }
            }
            else
            {
                // Outside tolerance-window mode a stale counter of 1 matches no branch and resets
                // to 0, so the window panel cannot stay selected there.
                if (mPanelCounter == 0 && mDisplayBatterie)
                {
                    mPanelCounter = 2;
                }
                else if (mPanelCounter == 0 && !mDisplayBatterie && mDisplayResult)
                {
                    mPanelCounter = 3;
                }
                else if (mPanelCounter == 2 && mDisplayResult)
                {
                    mPanelCounter = 3;
                }
                else
                {
                    mPanelCounter = 0;
                }
            }
            // Exactly one of the four panels is made visible in each case; every case hides the
            // other three explicitly.
            switch (mPanelCounter)
            {
                case 0:
                    this.panelWindow.Visible = false;
                    this.oiçà.Visible = false;
                    this.panelResultMain.Visible = false;
                    this.groupBoxEvaluation.Visible = true;
                    return;
                    
                case 1:
                    this.panelWindow.Visible = true;
                    this.groupBoxEvaluation.Visible = false;
                    this.panelResultMain.Visible = false;
                    this.oiçà.Visible = false;
                    // Entering window editing with a window selected (index above zero) reloads
                    // that window from the device through ThreadWindowListIndex before returning.
                    if (mDevice.IsConnected)
                    {
                        if (mWindowListIndex > 0 && !mThreadmWindowListIndexIsAlive)
                        {
                            mThreadmWindowListIndex = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadWindowListIndex));
                            mThreadmWindowListIndex.Name = "ThreadWindowListIndex";
                            mThreadmWindowListIndexIsAlive = true;
                            mThreadmWindowListIndex.Start();
                            mThreadmWindowListIndex.Join();
                        }
                    }
                    return;
                case 2:
                    this.panelWindow.Visible = false;
                    this.oiçà.Visible = true;
                    this.panelResultMain.Visible = false;
                    this.groupBoxEvaluation.Visible = false;
                    return;
                case 3:
                    this.panelWindow.Visible = false;
                    this.oiçà.Visible = false;
                    this.panelResultMain.Visible = true;
                    this.groupBoxEvaluation.Visible = false;
                    break;
            }
            return;
        }

        #region "splashscreen processing"
        /// <summary>
        /// One-shot handler that closes the splash dialog owned by frmParent2 after the main form
        /// is up.
        /// </summary>
        void timerSplashScreenMain_Tick(object sender, System.EventArgs e)
        {
            // Disabling the timer first guarantees the close runs only once even if later steps
            // throw.
            this.timerSplashScreenMain.Enabled = false;
            try
            {
                // Setting the field to null after Dispose keeps any later check of
                // mDlgSplashScreen from touching a disposed form; any exception during closing is
                // swallowed.
                if (frmParent2.mDlgSplashScreen != null)
                {
                    frmParent2.mDlgSplashScreen.Close();
                    frmParent2.mDlgSplashScreen.Dispose();
                    frmParent2.mDlgSplashScreen = null;
                }
            } // END try
            catch { }
        }
        #endregion

        #region "UpdateResultPanel"

        /// <summary>
        /// Reads the configured result types and values from settings, then, when mDrawPanelResult
        /// is 1, fetches the result captions through ThreadDrawResultPanel and shows them; when
        /// disconnected all four result labels are cleared.
        /// </summary>
        public void DrawResultPanel()
        {
            try
            {
                if (mDevice.IsConnected)
                {
                    // obj is filled by reference, and its string fields are parsed below; a
                    // non-numeric setting makes int.Parse throw, which the catch logs and shows.
                    oSettings.LoadSetting("", ref obj);
                    // These four integers drive UpdateResultPanel: the type chooses plain value or
                    // a window number, the value chooses which measurement (value, peak max, peak
                    // min, peak-peak) is shown.
                    this.mResultTypeLeft = int.Parse(obj.ResultTypeLeft); //get/set Result Type Left -> => mResultTypeLeft
                    this.mResultTypeRight = int.Parse(obj.ResultTypeRight); //get/set Result Type Right -> => mResultTypeRight
                    this.mResultValueLeft = int.Parse(obj.ResultValueLeft); //get/set Result Value Left -> => mResultValueLeft
                    this.mResultValueRight = int.Parse(obj.ResultValueRight); //get/set Result Value Right -> => mResultValueRight


                

                    // With any other mDrawPanelResult value the settings are still loaded but the
                    // captions are left unchanged.
                    if (this.mDrawPanelResult == 1)
                    {
                        if (!mThreadDrawResultPanelIsAlive)
                        {
                            mThreadDrawResultPanel = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadDrawResultPanel));
                            mThreadDrawResultPanel.Name = "ThreadDrawResultPanel";
                            mThreadDrawResultPanelIsAlive = true;
                            mThreadDrawResultPanel.Start();
                            mThreadDrawResultPanel.Join();
                        }
                        // mlabelResultLeft and mlabelResultRight are written by the joined worker,
                        // so they are complete by the time they are copied to the labels.
                        this.labelResultLeft.Text = this.mlabelResultLeft;
                        this.labelResultRight.Text = this.mlabelResultRight;

                    }
                }
                else
                {
                    this.labelResultRightValue.Text = "";
                    this.labelResultLeftValue.Text = "";
                    this.labelResultLeft.Text = "";
                    this.labelResultRight.Text = "";
                }
            }
            catch (Exception exception)
            {
                MyLogging.MyLogging.LogMyState(exception, this.Name, "DrawResultPanel()");
                MyMessageBox.MyMessageBox.ShowBox(exception.Message, "DrawResultPanel()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Fetches current result texts through ThreadUpdateResultPanel and copies them to the left
        /// and right value labels, colouring the side panels by tolerance state when a side shows a
        /// tolerance window.
        /// </summary>
        private void UpdateResultPanel()
        {
            if (mDevice.IsConnected)
            {
                // Decimal formats are fetched only while mDecimalPointX2 is still null, so once
                // set they are not re-read here; mDecimalPointY2 is not checked.
                if (this.mDecimalPointX2 == null)
                {
                    this.UpdateDecimalPoint();
                }

                if (!mThreadUpdateResultPanelIsAlive)
                {
                    mThreadUpdateResultPanel = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateResultPanel));
                    mThreadUpdateResultPanel.Name = "ThreadUpdateResultPanel";
                    mThreadUpdateResultPanelIsAlive = true;
                    mThreadUpdateResultPanel.Start();
                    mThreadUpdateResultPanel.Join();
                }

                // Values below Value1 leave the left label untouched, including its text and panel
                // colour.
                if (this.mResultValueLeft >= (int)enumValue.Value1)
                {
                    // For a plain value result every listed measurement assigns the same worker
                    // text, so the checks only restrict which value codes update the label.
                    if (mResultTypeLeft == (int)enumResult.value)
                    {
                        if (mResultValueLeft == (int)enumValue.Value1)
                        {
                            this.labelResultLeftValue.Text = this.mlabelResultLeftValue;
                        }
                        if (mResultValueLeft == (int)enumValue.peakMax)
                        {
                            this.labelResultLeftValue.Text = this.mlabelResultLeftValue;
                        }
                        if (mResultValueLeft == (int)enumValue.peakMin)
                        {
                            this.labelResultLeftValue.Text = this.mlabelResultLeftValue;
                        }
                        if (mResultValueLeft == (int)enumValue.peakPeak)
                        {
                            this.labelResultLeftValue.Text = this.mlabelResultLeftValue;
                        }
                    }
                    else
                    {
                        // The window index is the result type minus Window1, e.g. a type of
                        // Window1 + 2 reads mWindowType[2]; non-tolerance windows leave label and
                        // colour unchanged.
                        if ((mResultTypeLeft >= (int)enumResult.Window1) &&
                             (mWindowType[mResultTypeLeft - (int)enumResult.Window1] == SELDAVIK.MP85AToolkit.WindowTypes.TOLERANCE))
                        {
                            // Green when the OK flag is set, gray when no state bits are set at
                            // all, red for any other combination.
                            if ((this.mResultStateResultPanel & SELDAVIK.MP85AToolkit.Window.enResult.RESULT_TOLERANCE_VALUE_OK) != 0)
                            {
                                this.panelleft.BackColor = System.Drawing.Color.Green;
                            }
                            else if (mResultStateResultPanel == 0)
                            {
                                this.panelleft.BackColor = System.Drawing.Color.Gray;
                            }
                            else
                            {
                                this.panelleft.BackColor = System.Drawing.Color.Red;
                            }
                            // Outside-tolerance evaluation updates the label only for Value1 and
                            // peakMax; any other value code keeps the previous text.
                            if (mEvaluationTypeResultPanel == SELDAVIK.MP85AToolkit.Window.enEvaluationType.OUTSIDE_OF_TOLERANCE_VALUE)
                            {
                                if (mResultValueLeft == (int)enumValueTolerance.Value1)
                                {
                                    this.labelResultLeftValue.Text = this.mlabelResultLeftValue;
                                }
                                if (mResultValueLeft == (int)enumValueTolerance.peakMax)
                                {
                                    this.labelResultLeftValue.Text = this.mlabelResultLeftValue;
                                }
                            }
                            else if (mEvaluationTypeResultPanel == SELDAVIK.MP85AToolkit.Window.enEvaluationType.INSIDE_OF_TOLERANCE_VALUE)
                            {
                                if (mResultValueLeft == (int)enumValueTolerance.Value1)
                                {
                                    this.labelResultLeftValue.Text = this.mlabelResultLeftValue;
                                }
                                if (mResultValueLeft == (int)enumValueTolerance.peakMax)
                                {
                                    this.labelResultLeftValue.Text = this.mlabelResultLeftValue;
                                }
                                if (mResultValueLeft == (int)enumValueTolerance.peakMin)
                                {
                                    this.labelResultLeftValue.Text = this.mlabelResultLeftValue;
                                }
                                if (mResultValueLeft == (int)enumValueTolerance.peakPeak)
                                {
                                    this.labelResultLeftValue.Text = this.mlabelResultLeftValue;
                                }
                            }
                        }
                    }
                    // Texts of 14 or more characters do not fit the label, so a localized
                    // placeholder replaces them; this also applies to older text that was not
                    // updated.
                    if (this.labelResultLeftValue.Text.Length >= 14)
                    {
                        this.labelResultLeftValue.Text = ResourceManager.Instance.GetString("no_point");
                    }
                }
                // Right side follows the same rules as the left, using mResultTypeRight,
                // mResultValueRight and panelright.
                if (this.mResultValueRight >= (int)enumValue.Value1)
                {
                    if (mResultTypeRight == (int)enumResult.value)
                    {
                        if (mResultValueRight == (int)enumValue.Value1)
                        {
                            this.labelResultRightValue.Text = this.mlabelResultRightValue;
                        }
                        if (mResultValueRight == (int)enumValue.peakMax)
                        {
                            this.labelResultRightValue.Text = this.mlabelResultRightValue;
                        }
                        if (mResultValueRight == (int)enumValue.peakMin)
                        {
                            this.labelResultRightValue.Text = this.mlabelResultRightValue;
                        }
                        if (mResultValueRight == (int)enumValue.peakPeak)
                        {
                            this.labelResultRightValue.Text = this.mlabelResultRightValue;
                        }
                    }
                    else
                    {
                        if ((mResultTypeRight >= (int)enumResult.Window1) &&
                             (mWindowType[mResultTypeRight - (int)enumResult.Window1] == SELDAVIK.MP85AToolkit.WindowTypes.TOLERANCE))
                        {
                            // Testing for zero first gives the same result as the left side's
                            // order, since a zero state can never have the OK flag set.
                            if (mResultStateResultPanel == 0)
                            {
                                this.panelright.BackColor = System.Drawing.Color.Gray;
                            }
                            else if ((this.mResultStateResultPanel & SELDAVIK.MP85AToolkit.Window.enResult.RESULT_TOLERANCE_VALUE_OK) != 0)
                            {
                                this.panelright.BackColor = System.Drawing.Color.Green;
                            }
                            else
                            {
                                this.panelright.BackColor = System.Drawing.Color.Red;
                            }
                            if (mEvaluationTypeResultPanel == SELDAVIK.MP85AToolkit.Window.enEvaluationType.OUTSIDE_OF_TOLERANCE_VALUE)
                            {
                                if (mResultValueRight == (int)enumValueTolerance.Value1)
                                {
                                    this.labelResultRightValue.Text = this.mlabelResultRightValue;
                                }
                                if (mResultValueRight == (int)enumValueTolerance.peakMax)
                                {
                                    this.labelResultRightValue.Text = this.mlabelResultRightValue;
                                }
                            }
                            else if (mEvaluationTypeResultPanel == SELDAVIK.MP85AToolkit.Window.enEvaluationType.INSIDE_OF_TOLERANCE_VALUE)
                            {
                                if (mResultValueRight == (int)enumValueTolerance.Value1)
                                {
                                    this.labelResultRightValue.Text = this.mlabelResultRightValue;
                                }
                                if (mResultValueRight == (int)enumValueTolerance.peakMax)
                                {
                                    this.labelResultRightValue.Text = this.mlabelResultRightValue;
                                }
                                if (mResultValueRight == (int)enumValueTolerance.peakMin)
                                {
                                    this.labelResultRightValue.Text = this.mlabelResultRightValue;
                                }
                                if (mResultValueRight == (int)enumValueTolerance.peakPeak)
                                {
                                    this.labelResultRightValue.Text = this.mlabelResultRightValue;
                                }
                            }
                        }
                    }
                    // Same 14-character limit as the left label.
                    if (this.labelResultRightValue.Text.Length >= 14)
                    {
                        this.labelResultRightValue.Text = ResourceManager.Instance.GetString("no_point");
                    }
                }
              
            }
            else
            {
                // Disconnected state clears captions and values so no stale reading remains on
                // screen.
                this.labelResultRightValue.Text = "";
                this.labelResultLeftValue.Text = "";
                this.labelResultLeft.Text = "";
                this.labelResultRight.Text = "";
                
            }

        }

        /// <summary>
        /// Reads the device's decimal-place settings for the X and Y channels through
        /// ThreadUpdateDecimalPoint and turns them into numeric format strings.
        /// </summary>
        private void UpdateDecimalPoint()
        {
            if (mDevice.IsConnected)
            {
                // DecimalPointX2 and DecimalPointY2 are filled by the joined worker and are read
                // only after Join returns.
                if (!mThreadUpdateDecimalPointIsAlive)
                {
                    mThreadUpdateDecimalPoint = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateDecimalPoint));
                    mThreadUpdateDecimalPoint.Name = "ThreadUpdateDecimalPoint";
                    mThreadUpdateDecimalPointIsAlive = true;
                    mThreadUpdateDecimalPoint.Start();
                    mThreadUpdateDecimalPoint.Join();
                }

                // Maps 1 to 5 decimal places to "0.0" through "0.00000", e.g. three places gives
                // "0.000"; a value outside this range leaves the previous format, possibly null,
                // in place.
                if (DecimalPointX2 == (int)enuNumberDecimalPlaces.number1DecimalPlaces)
                {
                    this.mDecimalPointX2 = "0.0";
                }
                if (DecimalPointX2 == (int)enuNumberDecimalPlaces.number2DecimalPlaces)
                {
                    this.mDecimalPointX2 = "0.00";
                }
                if (DecimalPointX2 == (int)enuNumberDecimalPlaces.number3DecimalPlaces)
                {
                    this.mDecimalPointX2 = "0.000";
                }
                if (DecimalPointX2 == (int)enuNumberDecimalPlaces.number4DecimalPlaces)
                {
                    this.mDecimalPointX2 = "0.0000";
                }
                if (DecimalPointX2 == (int)enuNumberDecimalPlaces.number5DecimalPlaces)
                {
                    this.mDecimalPointX2 = "0.00000";
                }
                // Y uses the same mapping independently of X.
                if (DecimalPointY2 == (int)enuNumberDecimalPlaces.number1DecimalPlaces)
                {
                    this.mDecimalPointY2 = "0.0";
                }
                if (DecimalPointY2 == (int)enuNumberDecimalPlaces.number2DecimalPlaces)
                {
                    this.mDecimalPointY2 = "0.00";
                }
                if (DecimalPointY2 == (int)enuNumberDecimalPlaces.number3DecimalPlaces)
                {
                    this.mDecimalPointY2 = "0.000";
                }
                if (DecimalPointY2 == (int)enuNumberDecimalPlaces.number4DecimalPlaces)
                {
                    this.mDecimalPointY2 = "0.0000";
                }
                if (DecimalPointY2 == (int)enuNumberDecimalPlaces.number5DecimalPlaces)
                {
                    this.mDecimalPointY2 = "0.00000";
                }


            }
        }

        #endregion

        #region " ---------Batterie Status------------ "

        /// <summary>
        /// Reads the system power status and shows charge percentage plus whether external power is
        /// connected.
        /// </summary>
        private void UpdateBatterieStatus()
        {
            // The panel and progress bar are updated only when the call returns 1; otherwise the
            // previous display stays.
            if (GetSystemPowerStatusEx(status, false) == 1)
            {

                // BatteryLifePercent is the battery charge as a percentage, kept in mBatterieLife
                // and shown on the progress bar.
                this.mBatterieLife = (int)status.BatteryLifePercent;
                // ACLineStatus 1 means running on external power, shown in red as charging; any
                // other status is shown green as on battery.
                if (status.ACLineStatus == 1)
                {
                    this.panelChargeStatus.BackColor = System.Drawing.Color.Red;
                    this.labelChargeStatus.Text = ResourceManager.Instance.GetString("BatterieCharging");
                }
                else
                {
                    this.panelChargeStatus.BackColor = System.Drawing.Color.Green;
                    this.labelChargeStatus.Text = ResourceManager.Instance.GetString("BatterieON");
                }
                // 255 means unknown, which the bar (0..100) cannot show.
                this.progressBarBattery.Value = this.mBatterieLife <= 100 ? this.mBatterieLife : 0;
            }
        }

        #endregion  // "Batterie Status"


        #region " Helper Functions "

        /// <summary>
        /// Creates the shared wait cursor once; later calls keep the existing instance, and
        /// creation errors are logged and shown instead of thrown.
        /// </summary>
        private void InitWaitCursor()
        {
            try
            {
                if (this.mWaitCursor == null)
                {
                    this.mWaitCursor = new MyWaitCursor();
                }
            }
            catch (Exception exc)
            {
                MyLogging.MyLogging.LogMyState(exc, this.Name, "InitWaitCursor()");
                MyMessageBox.MyMessageBox.ShowBox(exc.Message, "InitWaitCursor()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Forces the CurrentUser ControlPanel\Volume registry values to fixed settings: Mute and
        /// Volume to 0, Screen and Key to 65536.
        /// </summary>
        private void SoundVolumeReg()
        {
            Myreg = new Utility.ModifyRegistry.ModifyRegistry();
            Myreg.SubKey = "ControlPanel\\Volume";
            Myreg.ShowError = true;
            Myreg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            // An empty or missing key yields no values, in which case nothing is read or written.
            int numvalue = Myreg.ValueCount();

            if (numvalue > 0)
            {
                RegMute = Myreg.Read("Mute");
                RegScreen = Myreg.Read("Screen");
                RegKey = Myreg.Read("Key");
                RegVolume = Myreg.Read("Volume");


                // Each value is compared as text with the decimal form of its target and written
                // only when it differs, so an already matching registry is left untouched.
                if (RegMute != 0.ToString())
                {
                    Myreg.Write("Mute", 0);
                }
                if (RegScreen != (65536).ToString())
                {
                    Myreg.Write("Screen", 65536);
                }
                if (RegKey != (65536).ToString())
                {
                    Myreg.Write("Key", 65536);
                }
                if (RegVolume != 0.ToString())
                {
                    Myreg.Write("Volume", 0);
                }
            }
        }

        /// <summary>
        /// Ctrl+E saves a bitmap screenshot named after the form, e.g. a form named FormMain
        /// produces FormMain.bmp; repeated presses reuse the same file name.
        /// </summary>
        private void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.E) && e.Control)
            {
                Utility.ScreenShot.ScreenShot obj = new Utility.ScreenShot.ScreenShot();
                obj.Snapshot(base.Name.ToString() + ".bmp");
            }
        }
     
        /// <summary>
        /// Opens the help form for this screen, passing the form name and this form for both owner
        /// arguments.
        /// </summary>
        private void buttonHelp_Click(Object sender, System.EventArgs e)
        {
            try
            {
                // Show is non-modal and returns at once, so the form is re-enabled straight away;
                // the finally block re-enables it again if creating the help form threw.
                this.Enabled = false;
                mDlgHelp = new FormHelp(base.Name, this, this);
                mDlgHelp.Show();
                this.Enabled = true;
            }
            catch (System.Exception exc)
            {
                MyLogging.MyLogging.LogMyState(exc,
                                     this.Name,
                                     "buttonHelp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(exc.Message, "buttonHelp_Click()", false, Color.Maroon);
            }
            finally
            {
                this.Enabled = true;
            }
        }
     
        /// <summary>
        /// Toggles chart zoom: checking applies the current scaling, unchecking restores the full
        /// view.
        /// </summary>
        private void imageButtonZoom2_CheckStateChanged(object sender, EventArgs e)
        {
            if (imageButtonZoom2.Checked)
            {
                UpdateScaling();
                this.imagebuttonUnzoom.Enabled = false;
            }
            else
            {
                this.imagebuttonUnzoom.Enabled = false;
                // UnZoom resets the chart ranges before the relative axis below is recalculated
                // from them.
                mDiagramImplementation.UnZoom();

                // For relative windows the X axis is shifted by OffsetX and labelled as relative,
                // e.g. a range of 10 to 50 with OffsetX 4 is shown as 6 to 46.
                if (mHasRelativeWindows)
                {
                    mDiagramImplementation.SetTXAxis(mDiagramImplementation.XRangeMin - OffsetX, mDiagramImplementation.XRangeMax - OffsetX, mDevice.ChannelX.Scaling.PhysicalUnit.ToString() + "(" + EASYMonitor.Properties.Resources.RELATIVE + ")");
                }

             }
        }
        #endregion

        /// <summary>
        /// Disposes the designer-created components only on an explicit dispose, then lets the base
        /// form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    
        #endregion
    }
}
