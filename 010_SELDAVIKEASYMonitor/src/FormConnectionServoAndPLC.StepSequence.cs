/*
 * Runs a looping step sequence on a worker thread and refreshes the screen from it, reads the
 * device's range, alarm and tolerance windows, and sizes the chart axes from them. PLCSteper walks
 * the rows of StepData in order. For each row it calls DoAction and polls CheckEquation on the
 * row's transition text until that returns true, then resets outputs and clears the drive request
 * flags. Every screen update from that loop goes through Invoke with the m_Update delegates. The
 * constructor shows a splash screen that TimerSplashScreen_Tick closes once, and ShowPLCForm opens
 * or raises a single sequence editor.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using OpenNETCF.Threading;
using SELDAVIK.MP85AToolkit;
using SELDAVIK.Communication.SDO;
using SELDAVIK.EASYMonitor.Properties;
using SELDAVIK.Common.Types;
using SELDAVIK.Communication;
using SELDAVIK.Common.GraphImp;
using SELDAVIK.Common.GraphImp.ComponentOne;

namespace SELDAVIK.EASYMonitor
{
	public partial class FormConnectionServoAndPLC : System.Windows.Forms.Form
	{	
        public void PLCSteper()
        {
            // A ThreadAbortException is swallowed, so aborting this thread ends the sequence
            // without a message. Any other exception is logged and shown, and it also ends the
            // endless loop below.
            try
            {
                // All drive request and write flags start cleared, so none set during an earlier
                // run is carried into the first step.
                MoveDrive = false;
                SetSerovON = false;
                SetServoToHome = false;
                SetServoResetAlarm = false;
                DriveIsInHomePosition = false;
                WriteToDriveMovingParameter = false;
                WriteToDriveResetAlarm = false;
                WriteToDriveServoON = false;
                WriteToDriveServoToHome = false;
                SerovToHomeSent = false;
                PLCSteperError = false;

                // We try to reset output from system outputs
                string[] OutputsSystem = new string[8];
                // Takes column 1 of each of the first eight output rows whose OutputSystem column
                // is false; rows marked as system outputs leave a null slot. OutputData must hold
                // at least eight rows, or the general catch ends the run.
                for (int i = 0; i < OutputsSystem.Length; i++)
                {
                    if (!(bool)OutputData.Rows[i][OutputSystem])
                        OutputsSystem[i] = OutputData.Rows[i][1].ToString();
                }
                // The collected outputs are reset before the first step, and the output display is
                // then refreshed on the UI thread.
                ResetOutput(OutputsSystem);
                this.Invoke(m_UpdateOutpoutData);
                // A fresh eight-slot array that is passed to ResetOutput after each step and then
                // nulled slot by slot.
                OutputToReset = new string[8];

                ActualStep = 0;
                // This is the index of the last row, not the row count. With 5 rows it is 4 and
                // steps 0 to 4 run; with 1 row or 0 rows it is 0 or -1, and the error branch is
                // taken.
                int NumberOfStep = StepData.Rows.Count - 1;

                if (NumberOfStep > 0)
                {
                    // There is no break, so the sequence ends only through an exception, including
                    // an abort of this thread.
                    while (true)
                    {
                        this.Invoke(m_UpdatePLCinfo);

                        // First Thread -> It undertakes is output action
                        bool Keepgoing = false;
                        // Column 1 holds the step ID; text that is not an integer throws
                        // FormatException and stops the sequence through the catch.
                        int StepID = int.Parse(StepData.Rows[ActualStep][1].ToString());
                        TransitionResult = false;

                        // DoAction is called on every polling pass for as long as this flag
                        // remains false.
                        DoItOneTimeOnly = false;
                        // Keepgoing is false on the first test, so the body always runs at least
                        // once. The loop ends on the first pass after which CheckEquation returned
                        // true.
                        while ( !TransitionResult || !Keepgoing)
                        {
                            this.Invoke(m_UpdateInputData);

                            if (DoItOneTimeOnly == false)
                            {
                                DoAction(ActualStep, StepID);
                            }

                            // Column 4 is the transition expression. It is checked after the
                            // action on each pass, so a step whose condition is already true still
                            // runs its action once.
                            TransitionResult = CheckEquation(StepData.Rows[ActualStep][4].ToString());

                            this.Invoke(m_UpdateOutpoutData);

                            // We introduce a little neutral time
                            Thread2.Sleep(100);
                            // Set only after a full pass, so together with the 100 ms sleep each
                            // step lasts at least one polling pass.
                            Keepgoing = true;
                        }

                        // The outputs in OutputToReset are reset after the transition fires and
                        // before the next step starts.
                        ResetOutput(OutputToReset);

                        // Each request and write flag a step may have raised is cleared here, so
                        // none carries into the next step; every test ends with the flag false.
                        if (MoveDrive == true)
                        { MoveDrive = false; }

                        if (SetSerovON == true)
                        { SetSerovON = false; }

                        if (SetServoResetAlarm == true)
                        { SetServoResetAlarm = false; }

                        if (SetServoToHome == true)
                        { SetServoToHome = false; }

                        if (WriteToDriveMovingParameter == true)
                        { WriteToDriveMovingParameter = false; }

                        if (WriteToDriveResetAlarm == true)
                        { WriteToDriveResetAlarm = false; }

                        if (WriteToDriveServoON == true)
                        { WriteToDriveServoON = false; }

                        if (WriteToDriveServoToHome == true)
                        { WriteToDriveServoToHome = false; }

                        if (SerovToHomeSent == true)
                        { SerovToHomeSent = false; }

                        // The display is refreshed again so it shows the outputs after the reset.
                        this.Invoke(m_UpdateOutpoutData);

                        // Slots are nulled rather than the array reallocated, so the next step
                        // fills the same array.
                        for (int i = 0; i < OutputToReset.Length; i++)
                        { OutputToReset[i] = null; }

                        // Wraps after the last index: with NumberOfStep 4, step 4 becomes 5, which
                        // is greater than 4, so the next step is 0.
                        ActualStep = ActualStep + 1;
                        if (ActualStep > NumberOfStep)
                        { ActualStep = 0; }
                    }           
                }
                else
                {
                    // Marks the error, calls the stop-auto-mode delegate on the UI thread only if
                    // one is assigned, and reports the row count.
                    PLCSteperError = true;
                    if (m_StopAutoMode != null) this.Invoke(m_StopAutoMode);
                    MyMessageBox.MyMessageBox.ShowBox(StepData.Rows.Count.ToString() + "step is not enough to work!", false, Color.Maroon);
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch(Exception ex)
            {
                // Logged with the method name as context before the message box is shown.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "PLCSteper()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "PLCSteper()", false, Color.Maroon);
            }

        }

        /// <summary>
        /// The splash screen is shown and the task bar hidden before InitializeComponent, so they
        /// take effect while the form is being built.
        /// </summary>
        public FormConnectionServoAndPLC()
		{
            mDlgSplashScreenPLC = new FormSplashScreen();
            mDlgSplashScreenPLC.Show();

            // ---------- FindWindow... ----------
            hTaskBar = FindWindow("HHTaskBar", string.Empty);
  
            // hide task bar
            ShowWindow(hTaskBar, (int)WindowStates.SW_HIDE);

            // The device object is created before the designer code runs.
            mDevice1 = new MP85();

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// The splash screen stays up until the first tick of this timer.
			TimerSplashScreenPLC.Enabled = true;

			// Groupboxes initialisation
			groupBoxDevice1Name.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("groupBoxDeviceName");

			// Labels initialisation
			labelProcess1.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelProcess");
			// Label texts come from the localization resource manager by key.
			labelStopReason1.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelStopReason");
			labelAlarmReason1.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelAlarmReason");

			// SDO initialisation
			SDO_AlarmReason = new SELDAVIK.Communication.SDO.DefinitionUInt16(0x2930, 5, Access.rw);
			// Alarm reason and end reason share the same index and differ only in subindex, 5 and
			// 6.
			SDO_EndReason = new SELDAVIK.Communication.SDO.DefinitionUInt16(0x2930, 6, Access.rw);
			SDO_InputOutputState = new SELDAVIK.Communication.SDO.DefinitionUInt16(0x2321, 0, Access.rw);

			// The label and the button use the same resource key, so both show the same text.
			labelPLC.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelPLC");
            buttonPLC.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelPLC");

			labelParSet.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelParSet");
			labelCurvePoints.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelCurvePoints");

            // Settingsfile laden
            oSettings = new clControlXML();
            // Settings are loaded into obj, which is passed by reference.
            obj = new clControlFunction();
            oSettings.LoadSetting("", ref obj);

            AllowOfflineMode();

            // The device update timer starts only after settings are loaded.
            timerUpdateDevice.Enabled = true;

            #region SDO-Getter-and-Setter

            // Both definitions are written, so they are created with read and write access.
            SDO_LoadParameterSet = new DefinitionUInt16(0x2116, 0, Access.rw);     // LoadParameterSet 0x2116
            SDO_WriteOutput = new DefinitionUInt16(0x2320, 0, Access.rw);     // WriteOutput 0x2320

            #endregion
		}

		#region Update-Methods

		// Update values
        private void UpdateValue()
		{
            // Copies the formatted X and Y samples from the device into the labels; this touches
            // controls, so it must run on the UI thread.
            labelSampleX1.Text = mDevice1.ChannelX.SampleFormatted;
            labelSampleY1.Text = mDevice1.ChannelY.SampleFormatted;
		}

        // Remove splash screen
        private void TimerSplashScreen_Tick(object sender, System.EventArgs e)
        {
            // The timer is disabled first so the tick runs only once; the splash form is then
            // closed, disposed and its reference dropped.
            TimerSplashScreenPLC.Enabled = false;

            // Close splash screen
            mDlgSplashScreenPLC.Close();
            mDlgSplashScreenPLC.Dispose();
            mDlgSplashScreenPLC = null;
        }

		private float[,] Archive = new float[5000, 4];
		private SELDAVIK.Common.Types.Point ZoomP1 = new SELDAVIK.Common.Types.Point();
		private SELDAVIK.Common.Types.Point ZoomP2 = new SELDAVIK.Common.Types.Point();

		
		// Update scaling
        public void UpdateScaling()
        {
            try
            {
                if (mDevice1.IsConnected)
                {
                    // DiffY is TopLeft.Y minus BottomRight.Y because the top edge carries the
                    // larger Y value.
                    DiffX = mRangeWindow.BottomRight.X - mRangeWindow.TopLeft.X;
                    DiffY = mRangeWindow.TopLeft.Y - mRangeWindow.BottomRight.Y;

                    // Adds a 10 percent margin on each side. For a range of X 10 to 50, DiffX is
                    // 40, so the axis runs from 6 to 54. For Y from 0 to 200, it runs from -20 to
                    // 220.
                    MinX = mRangeWindow.TopLeft.X - (DiffX * 0.1);
                    MaxX = mRangeWindow.BottomRight.X + (DiffX * 0.1);

                    MinY = mRangeWindow.BottomRight.Y - (DiffY * 0.1);
                    MaxY = mRangeWindow.TopLeft.Y + (DiffY * 0.1);

                    // The offset applies only when a relative tolerance window has been found by
                    // GetAllToleranceWindows, so that method must run first for it to take effect.
                    float offsetX = mHasRelativeWindows ? mDevice1.Process.OffsetX : 0f;

                    // The X range is set first; the relative axis is then this range shifted by
                    // the process offset and labelled with the physical unit plus the relative marker.
                    mDiagramImplementation2.SetRangeX(MinX, MaxX);
                    if (mHasRelativeWindows)
                        mDiagramImplementation2.SetTXAxis(mDiagramImplementation2.XRangeMin - offsetX, mDiagramImplementation2.XRangeMax - offsetX, mDevice1.ChannelX.Scaling.PhysicalUnit + "(" + SELDAVIK.EASYMonitor.Properties.Resources.RELATIVE + ")");

                    mDiagramImplementation2.SetRangeY(MinY, MaxY);
                }
                else
                {
                    // When the device is not connected, only the labels are cleared; the ranges
                    // keep their last values.
                    mDiagramImplementation2.XAxisLabel = "";
                    mDiagramImplementation2.YAxisLabel = "";
                    if (mHasRelativeWindows) mDiagramImplementation2.SetTXAxis(mDiagramImplementation2.XRangeMin, mDiagramImplementation2.XRangeMax, "");
                }
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "UpdateScaling()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "UpdateScaling()", false, Color.Maroon);
            }

		}

		// Update scaling time
        public void UpdateScalingTime()
        {
            try
            {
                if (mDevice1.IsConnected)
                {
                    // DiffX is the span of DataX, and MinX starts from its first. With DataX
                    // running from 1 to 3, DiffX is 2 and the axis runs from 0.8 to 3.2.
                    // DataX must not be empty, or the catch reports it.
                    DiffX = DataX[DataX.Length - 1] - DataX[0];
                    // Y limits come from the MaxY and MinY points of the device range window, with
                    // the same 10 percent margin.
                    DiffY = mDevice1.Evaluation.RangeWindow.MaxY.Y - mDevice1.Evaluation.RangeWindow.MinY.Y;

                    MinX = DataX[0] - (DiffX * 0.1);
                    MaxX = DataX[DataX.Length - 1] + (DiffX * 0.1);

                    MinY = mDevice1.Evaluation.RangeWindow.MinY.Y - (DiffY * 0.1);
                    MaxY = mDevice1.Evaluation.RangeWindow.MaxY.Y + (DiffY * 0.1);

                    mDiagramImplementation2.SetRangeX(MinX, MaxX);

                    mDiagramImplementation2.SetRangeY(MinY, MaxY);
                }
                else
                {
                    mDiagramImplementation2.XAxisLabel = "";
                    mDiagramImplementation2.YAxisLabel = "";
                }
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "UpdateScalingTime()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "UpdateScalingTime()", false, Color.Maroon);
            }
		}

		// Get range window channel X
        private void GetRangeWindow()
        {
            // mRangeWindow keeps its previous corners when the device is not connected;
            // UpdateScaling reads these corners.
            if (mDevice1.IsConnected)
            {
                try
                {
                    mRangeWindow.TopLeft = mDevice1.Evaluation.RangeWindow.TopLeft;
                    mRangeWindow.BottomRight = mDevice1.Evaluation.RangeWindow.BottomRight;
                }
                catch (Exception ex)
                {
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "GetRangeWindow()");
                    MyMessageBox.MyMessageBox.ShowBox(ex.Message, "GetRangeWindow()", false, Color.Maroon);
                }
            }
		}

		// Get alarm window channel X
        private void GetAlarmWindow()
        {
            // Same pattern as GetRangeWindow: when not connected, the previous corners are kept.
            if (mDevice1.IsConnected)
            {
                try
                {
                    mAlarmWindow.BottomRight = mDevice1.Evaluation.AlarmWindow.BottomRight;
                    mAlarmWindow.TopLeft = mDevice1.Evaluation.AlarmWindow.TopLeft;
                }
                catch (Exception ex)
                {
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "GetAlarmWindow()");
                    MyMessageBox.MyMessageBox.ShowBox(ex.Message, "GetAlarmWindow()", false, Color.Maroon);
                }
            }
		}

		// Get all tolerance windows
        private void GetAllToleranceWindows()
        {
            if (mDevice1.IsConnected)
            {
                try
                {
                    mHasRelativeWindows = false;
                    // Nine windows, indices 0 to 8. The type is stored for every window, but
                    // corners, name and side states only for TOLERANCE windows; other entries keep
                    // their earlier contents.
                    for (uint i = 0; i < 9; i++)
                    {
                        mWindowType[i] = mDevice1.Evaluation.ToleranceWindows[i].WindowType;
                        if (mWindowType[i] == SELDAVIK.MP85AToolkit.WindowTypes.TOLERANCE)
                        {
                            mXRelatives[i] = mDevice1.Evaluation.ToleranceWindows[i].XRelative;

                            mToleranceWindows[i].BottomLeft = mDevice1.Evaluation.ToleranceWindows[i].BottomLeft;
                            mToleranceWindows[i].BottomRight = mDevice1.Evaluation.ToleranceWindows[i].BottomRight;
                            mToleranceWindows[i].TopLeft = mDevice1.Evaluation.ToleranceWindows[i].TopLeft;
                            mToleranceWindows[i].TopRight = mDevice1.Evaluation.ToleranceWindows[i].TopRight;
                            mToleranceWindows[i].Name = mDevice1.Evaluation.ToleranceWindows[i].Name;
                            // Entry and Exit hold the side states for entering and for leaving the
                            // window.
                            mToleranceWindows[i].Entry = mDevice1.Evaluation.ToleranceWindows[i].GetSideStates(Window.enWindowTrespass.enEntering);
                            mToleranceWindows[i].Exit = mDevice1.Evaluation.ToleranceWindows[i].GetSideStates(Window.enWindowTrespass.enLeaving);

                            if (mXRelatives[i])
                            {
                                mHasRelativeWindows = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "GetAllToleranceWindows()");
                    MyMessageBox.MyMessageBox.ShowBox(ex.Message, "GetAllToleranceWindows()", false, Color.Maroon);
                }
            }
        }

        /// <summary>
        /// A 13-character binary string, initialised to all zeros.
        /// </summary>
        public string mInputOutputStateBIN = "0000000000000";
        string[] BaudRateList = new string[] { "9600", "14400", "19200", "38400", "56000", "57600", "115200" };
        string[] MP85StateList = new string[] { "MP85_STARTED", "MP85_INITIALIZED", "MP85_BUSY", "MP85_STOPPED", "MP85_OFFLINE", "MP85_READY", "MP85_RUNNING", "MP85_RESULTVALID", "MP85_OK", "MP85_NOK", "MP85_ONLINEOK", "MP85_ONLINENOK" };
        string[] IAIInputList = new string[] { "IN_EMGS", "IN_SFTY", "IN_PWR", "IN_SV", "IN_PSFL", "IN_ALMH", "IN_ALML", "IN_ABER", "IN_BKRL", "IN_STP", "IN_HEND", "IN_PEND", "IN_HENDNOW", "IN_FREGDONE" };
        string[] IAIOutputList = new string[] { "OUT_EMG", "OUT_SFTY", "OUT_SON", "OUT_ALRS", "OUT_BKRL", "OUT_STP", "OUT_HOME", "OUT_CSTR", "OUT_JISL", "OUT_TEAC", "OUT_JOG+", "OUT_JOG-" };

        /// <summary>
        /// Replaces the table's contents with a single row for the current ActualStep: step number
        /// from column 0, name from column 2 and transition from column 4.
        /// </summary>
        private void UpdateDataTablePLCinfo()
        {
            PLCInfoData.Clear();

            Row = PLCInfoData.NewRow();
            Row[InfoStepNumber] = StepData.Rows[ActualStep][0].ToString();
            Row[InfoStepName] = StepData.Rows[ActualStep][2].ToString();
            Row[InfoStepTransition] = StepData.Rows[ActualStep][4].ToString();

            PLCInfoData.Rows.Add(Row);
        }

        private void ShowPLCForm()
        {
            try
            {
                // A single editor instance is reused. If BringToFront on the existing one throws,
                // a new editor is created and shown instead.
                if (mDlgPLC != null && !mDlgPLC.IsDisposed)
                {
                    try
                    {  //check if it is there
                        mDlgPLC.BringToFront();
                    }
                    catch
                    {
                        mDlgPLC = new FormMainPLC();
                        mDlgPLC.Show();
                    }
                }
                else
                {
                    mDlgPLC = new FormMainPLC();
                    mDlgPLC.Show();
                }
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ShowPLCForm()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "ShowPLCForm()", false, Color.Maroon);
            }
        }

        #endregion



        #region OfflineMode

        string[] DSS1splited = new string[16];

        short[] NewWriteBlock = new short[9];
        short[] NewWriteBlockSpeed = new short[2];
        short[] NewWriteBlockPos = new short[2];

        char[] cHexa = new char[] { 'A', 'B', 'C', 'D', 'E', 'F' };

        private void AllowOfflineMode()
        {
            if (mDevice1.IsConnected)
            {
                if (mDevice1.IsConnected == true)
                {

                }
            }
        }

        #endregion

        #region Archiv-Methoden

        string mCurrentFileName = "";
        string mSubDirectory = "";
        string mPartID = "";
        string AutoCreatedDirName = "";
        string mFileDirName = ""; // AutoCreatedDirName at the new-file chunk of the file in transfer

        DateTime StartTime = DateTime.MinValue;
        /// <summary>
        /// Used as a span in minutes.
        /// </summary>
        public int mAutoCreate_DateTimeSubdir_TimeSpan = 5; // minutes for creating a new subdirectory
        public int[] LoginTimeLimit = new int[] { 10, 20, 30, 60 }; //autologout after X min

        #endregion

        /// <summary>
        /// Earlier copies of the I/O state string, starting with the same 13 zeros as
        /// mInputOutputStateBIN.
        /// </summary>
        private string mInputOutputStateBINOld = "0000000000000";
        private string mInputOutputStateBINOld2 = "0000000000000";
        private string mInputOutputStateBINEdge = "0000000000000";
        private string mInputOutputStateBINEdge2 = "0000000000000";
    }
}
