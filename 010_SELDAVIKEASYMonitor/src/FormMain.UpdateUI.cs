/*
 * FormMain's other half: the constructor, the fields that the worker threads of FormMain.cs,
 * FormMain.EvaluationWorkers.cs and FormMain.ReadingWorkers.cs fill, the UI methods that start
 * those workers (create the named thread only while its IsAlive flag is false, set the flag,
 * start, Join) and copy their fields onto the controls, the timer that drives them as cycles
 * finish, the window-editing buttons that FormMain.Buttons.cs does not hold
 * (up, down, window selection, move/resize, corner, step), ThreadNotAusStop with the reconnect
 * after a lost connection, and the members other forms use (wait cursor, offline and process
 * flags, log-in, status bar, decimal formats, axis labels, actual values).
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using SELDAVIK.MP85AToolkit;
using SELDAVIK.Communication.SDO;
using SELDAVIK.Common.Types;
using CompactFramework.Utilities.Localization;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormMain : Form
    {
        #region Links
        private MP85 mDevice;
        private FormMultiConnection frmParent;
        /// <summary>
        /// Opener whose splash screen timerSplashScreenMain closes.
        /// </summary>
        private FormConnection frmParent2;
        private FormConnectionServoAndPLC frmParent3;
        private clControlXML oSettings = new clControlXML();
        private clControlFunction obj = new clControlFunction();
        private FormHelp mDlgHelp;
        public MyWaitCursor mWaitCursor;
        #endregion

        #region Members other forms use
        public bool Process_Bit;
        public bool updateBit;
        public bool InTheAmplifierMenu;
        public bool Password_Valid;
        public bool PasswordSELDAVIK_Valid;
        public int[] LoginTimeLimit = new int[] { 10, 20, 30, 60 };
        public string mDecimalPointX2;
        public string mDecimalPointY2;
        public string mDiagramImplementationXAxisLabel;
        public string mDiagramImplementationYAxisLabel;
        public string mclickableTextBoxActualValueX;
        public string mclickableTextBoxActualValueY;
        public string mLabelActualParameterNumber;
        public MeasuringChannel.enStatus mSampleErrorX2;
        public MeasuringChannel.enStatus mSampleErrorY2;

        /// <summary>
        /// True while the screen shows a device that is not connected.
        /// </summary>
        public bool OfflineMode
        {
            get { return mDevice == null || !mDevice.IsConnected; }
        }

        /// <summary>
        /// Local data folder last chosen.
        /// </summary>
        public string LastFolder { get; set; }
        #endregion

        #region Connection loss
        public Thread mThreadNotAusStop;
        public bool mThreadNotAusSopIsAlive;
        public bool TryToReconnect;
        public string ExceptionOrigine;
        #endregion

        #region Threads and their IsAlive flags
        private Thread mThreadButtonLeft;
        private Thread mThreadButtonRight;
        private Thread mThreadButtonSave;
        private Thread mThreadmWindowListIndex;
        private Thread mThreadDrawResultPanel;
        private Thread mThreadUpdateResultPanel;
        private Thread mThreadUpdateDecimalPoint;
        private bool mThreadButtonLeftIsAlive;
        private bool mThreadButtonRightIsAlive;
        private bool mThreadButtonUpIsAlive;
        private bool mThreadButtonSaveIsAlive;
        private bool mThreadmWindowListIndexIsAlive;
        private bool mThreadReReadCurveIsAlive;
        private bool mThreadDrawResultPanelIsAlive;
        private bool mThreadUpdateResultPanelIsAlive;
        private bool mThreadUpdateDecimalPointIsAlive;
        private bool mThreadUpdateClosedToleranceBandIsAlive;
        private bool mThreadUpdateToleranceBandIsAlive;
        private bool mThreadUpdateAlarmRangewindowIsAlive;
        private bool mThreadUpdateProcessInformationIsAlive;
        private bool mThreadUpdateReadingsIsAlive;
        private bool mThreadUpdateResultsIsAlive;
        private bool mThreadUpdateCurveIsAlive;
        private bool mThreadUpdateScalingIsAlive;
        private bool mThreadUpdateToleranceWindowsIsAlive;
        private bool mThreadUpdateJustOneToleranceWindowsIsAlive;
        private bool mThreadDrawAllSwitchIsAlive;
        #endregion

        #region Threads of the UI methods
        private Thread mThreadButtonUp;
        private Thread mThreadButtonDown;
        private bool mThreadButtonDownIsAlive;
        private Thread mThreadReReadCurve;
        private Thread mThreadUpdateProcessInformation;
        private Thread mThreadUpdateReadings;
        private Thread mThreadUpdateResults;
        private Thread mThreadUpdateCurve;
        private Thread mThreadUpdateScaling;
        private Thread mThreadUpdateToleranceWindows;
        private Thread mThreadUpdateJustOneToleranceWindows;
        private Thread mThreadDrawAllSwitch;
        private Thread mThreadUpdateClosedToleranceBand;
        private Thread mThreadUpdateToleranceBand;
        private Thread mThreadUpdateAlarmRangewindow;
        #endregion

        #region Display state
        /// <summary>
        /// Address the device was connected with, for the reconnect after a connection loss.
        /// </summary>
        private string mIPAddress;
        private bool mClosing;
        private Process.enState mProcessState;
        private uint mProcessNumber;
        private uint mLastProcessNumber;
        private string mLastParameterSet;
        /// <summary>
        /// Axis limits (range window with 10 % on each side) that the windows are drawn within.
        /// </summary>
        private double mMinX, mMaxX, mMinY, mMaxY;
        /// <summary>
        /// Corner that buttonWindowCorner chose: 0 bottom left, 1 bottom right, 2 top left, 3 top right.
        /// </summary>
        private int mCorner;
        #endregion

        #region Window editing
        private int mWindowListIndex = 1;
        private SELDAVIK.Common.Types.Quadrangle[] mToleranceWindows = new SELDAVIK.Common.Types.Quadrangle[9];
        private float mTickX;
        private float mTickY;
        private bool WindowMove;
        private bool WindowGrow;
        private bool WindowSizeBl;
        private bool WindowSizeBr;
        private bool WindowSizeUl;
        private bool WindowSizeUr;
        private string mEntryStatus;
        private string mExitStatus;
        #endregion

        #region Result panel
        private int mResultTypeLeft;
        private int mResultTypeRight;
        private int mResultValueLeft;
        private int mResultValueRight;
        private WindowTypes[] mWindowType = new WindowTypes[9];
        private Window.enEvaluationType mEvaluationTypeResultPanel;
        private Window.enResult mResultStateResultPanel;
        private string mlabelResultLeft;
        private string mlabelResultRight;
        private string mlabelResultLeftValue;
        private string mlabelResultRightValue;
        private UInt16 DecimalPointX2;
        private UInt16 DecimalPointY2;
        private DefinitionUInt16 SDO_DecimalPointX2;
        private DefinitionUInt16 SDO_DecimalPointY2;
        private int mDrawPanelResult;
        #endregion

        #region Readings and process
        private string ParSetName;
        private string mlabelParameterSet;
        private string mlabelPartID;
        private string mlabelSampleX;
        private string mlabelSampleY;
        private string mlabelCHx;
        private string mlabelCHy;
        private string mlabelDeviceName;
        private string mlabelCurvePointsValue2;
        private string mDeviceConnection;
        private bool mMMCIsPresent;
        private MeasuringChannel.enStatus mSampleErrorX;
        private MeasuringChannel.enStatus mSampleErrorY;
        private ushort mAlarmReason;
        private ushort mStopReason;
        private DefinitionUInt16 SDO_AlarmReason;
        private DefinitionUInt16 SDO_EndReason;
        private ushort TripleCountReceived;
        private int CountInTheDevice;
        private bool AppendCurve;
        private bool NotDisturbBit;
        private float[] DataX;
        private float[] DataY;
        #endregion

        #region Scaling and windows
        private float mOffsetX;
        private float OffsetX { get { return mOffsetX; } }
        private bool mHasRelativeWindows;
        private bool[] mXRelatives = new bool[9];
        private bool[] mToleranceWindowsDontEvaluateExit = new bool[9];
        private SELDAVIK.Common.Types.Rectangle mAlarmWindow;
        private SELDAVIK.Common.Types.Rectangle mRangeWindow;
        private SELDAVIK.Common.Types.Point[] ToleranceBand;
        private SELDAVIK.Common.Types.Point[] LowerBand;
        private SELDAVIK.Common.Types.Point[] UpperBand;
        private SELDAVIK.Common.GraphImp.ComponentOne.Diagram mDiagramImplementation;
        #endregion

        #region Limit switches
        private DefinitionUInt16 SDO_DecimalPointX;
        private DefinitionUInt16 SDO_DecimalPointY;
        private DefinitionUInt16 SDO_LimitSwitch1ActiveX;
        private DefinitionUInt16 SDO_LimitSwitch2ActiveX;
        private DefinitionUInt16 SDO_LimitSwitch3ActiveX;
        private DefinitionUInt16 SDO_LimitSwitch4ActiveX;
        private DefinitionUInt16 SDO_LimitSwitch1ActiveY;
        private DefinitionUInt16 SDO_LimitSwitch2ActiveY;
        private DefinitionUInt16 SDO_LimitSwitch3ActiveY;
        private DefinitionUInt16 SDO_LimitSwitch4ActiveY;
        private DefinitionInt32 SDO_LimitSwitchLevel;
        private UInt16 DecimalPointX;
        private UInt16 DecimalPointY;
        private UInt16 LimitSwitch1ActiveX;
        private UInt16 LimitSwitch2ActiveX;
        private UInt16 LimitSwitch3ActiveX;
        private UInt16 LimitSwitch4ActiveX;
        private UInt16 LimitSwitch1ActiveY;
        private UInt16 LimitSwitch2ActiveY;
        private UInt16 LimitSwitch3ActiveY;
        private UInt16 LimitSwitch4ActiveY;
        private float LimitSwitchLevel;
        private SELDAVIK.Common.Types.Rectangle mLimitSwitchLevelX1;
        private SELDAVIK.Common.Types.Rectangle mLimitSwitchLevelX2;
        private SELDAVIK.Common.Types.Rectangle mLimitSwitchLevelX3;
        private SELDAVIK.Common.Types.Rectangle mLimitSwitchLevelX4;
        private SELDAVIK.Common.Types.Rectangle mLimitSwitchLevelY1;
        private SELDAVIK.Common.Types.Rectangle mLimitSwitchLevelY2;
        private SELDAVIK.Common.Types.Rectangle mLimitSwitchLevelY3;
        private SELDAVIK.Common.Types.Rectangle mLimitSwitchLevelY4;
        #endregion

        #region Panels, battery, registry
        private int mPanelCounter;
        private bool mDisplayBatterie;
        private bool mDisplayResult;
        private EvaluationModes mEvaluationMode;
        private SYSTEM_POWER_STATUS_EX status = new SYSTEM_POWER_STATUS_EX();
        private int mBatterieLife;
        private Utility.ModifyRegistry.ModifyRegistry Myreg;
        private string RegMute;
        private string RegScreen;
        private string RegKey;
        private string RegVolume;

        [DllImport("coredll")]
        private static extern int GetSystemPowerStatusEx([In, Out] SYSTEM_POWER_STATUS_EX pStatus, bool fUpdate);
        #endregion

        /// <summary>
        /// Screen of Device; frm or frm2 is the window that opened it (the overview or the press
        /// station), FromServoAndPLC tells which, and PasswordIsOK is the opener's log-in state.
        /// </summary>
        public FormMain(MP85 Device, FormMultiConnection frm, FormConnectionServoAndPLC frm2, bool FromServoAndPLC, bool PasswordIsOK)
        {
            mDevice = Device;
            frmParent = frm;
            frmParent3 = frm2;
            Password_Valid = PasswordIsOK;
            mAlarmWindow = new SELDAVIK.Common.Types.Rectangle();
            mRangeWindow = new SELDAVIK.Common.Types.Rectangle();
            for (int i = 0; i < 9; i++)
            {
                mToleranceWindows[i] = new SELDAVIK.Common.Types.Quadrangle();
            }

            InitializeComponent();
            InitWaitCursor();

            oSettings.LoadSetting("", ref obj);
            mDisplayBatterie = obj.DisplayBatterie == "1";
            mDisplayResult = obj.DisplayResult == "1";
            mDrawPanelResult = mDisplayResult ? 1 : 0;
            // alarm and stop reason of the last cycle, as the overview reads them
            SDO_AlarmReason = new DefinitionUInt16(0x2950, 5, Access.ReadOnly);
            SDO_EndReason = new DefinitionUInt16(0x2950, 6, Access.ReadOnly);
            labelAlarmReason.Text = ResourceManager.Instance.GetString("labelAlarmReason");
            labelStopReason.Text = ResourceManager.Instance.GetString("labelStopReason");

            // the curve (red) and the windows drawn over it
            mDiagramImplementation = new SELDAVIK.Common.GraphImp.ComponentOne.Diagram(ref this.DiagramCurve);
            mDiagramImplementation.init(1, 4000);
            mDiagramImplementation.Plots[0].LineColor = System.Drawing.Color.Red;
            mDiagramImplementation.BackColor = System.Drawing.Color.White;

            comboBoxTick.SelectedIndex = 0;
            WindowMove = true;
            if (obj.ForceFixedZoomOnStartup == "1")
            {
                imageButtonZoom2.Checked = true;
            }

            if (mDevice != null && mDevice.IsConnected)
            {
                mIPAddress = mDevice.IPAddress.ToString();
                if (!FromServoAndPLC) // the press station stores its device's files itself
                    VolatileData2.StoreFor(this, mDevice);
                UpdateAll();
                mLastProcessNumber = mProcessNumber;
                mLastParameterSet = mlabelParameterSet;
                timerUpdateDevice.Enabled = true;
            }
            else
            {
                ShowOffline();
            }
            timerSplashScreenMain.Enabled = true;
        }

        #region Members other forms use (methods)

        /// <summary>
        /// On Windows CE raising a form that was closed throws, and the openers then create a new
        /// screen in their catch; this keeps that so.
        /// </summary>
        public new void BringToFront()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(Name);
            }
            base.BringToFront();
        }

        /// <summary>
        /// Starts the log-in time (LoginTimeLimit[setting LoginTime] minutes) after which the
        /// passcode is asked again.
        /// </summary>
        public void Activate_Log_Out()
        {
            oSettings.LoadSetting("", ref obj);
            timerLogin.Enabled = false;
            timerLogin.Interval = LoginTimeLimit[int.Parse(obj.LoginTime)] * 60 * 1000;
            timerLogin.Enabled = true;
        }

        private void timerLogin_Tick(object sender, EventArgs e)
        {
            timerLogin.Enabled = false;
            Password_Valid = false;
            PasswordSELDAVIK_Valid = false;
        }

        /// <summary>
        /// Disconnects the device and shows the screen offline.
        /// </summary>
        public void Disconnect()
        {
            if (InvokeRequired)
            {
                Invoke(new tDisconnect(Disconnect));
                return;
            }
            timerUpdateDevice.Enabled = false;
            if (mDevice != null)
            {
                mDevice.Disconnect();
            }
            ShowOffline();
        }

        /// <summary>
        /// Writes Text into the status bar panel Panel (0 connection, 1 card, 2 messages).
        /// </summary>
        public void SetStatusBar(int Panel, string Text)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { SetStatusBar(Panel, Text); });
                return;
            }
            statusBar1.Panels[Panel].Text = Text;
        }

        /// <summary>
        /// Shows everything again after another parameter set was loaded or saved.
        /// </summary>
        public void UpdateAfterParamLoad()
        {
            mDecimalPointX2 = null;
            UpdateAll();
        }

        #endregion

        #region Connection loss

        /// <summary>
        /// Runs on the "NotAus" thread that the first worker meeting a lost connection starts: it
        /// stops the updates, tells the user, and, when TryToReconnect is set, connects the device
        /// again (once a second, until it answers or the screen is closed) and restarts them.
        /// </summary>
        public void ThreadNotAusStop()
        {
            // the workers start this thread in the foreground; it must not keep the program alive
            Thread.CurrentThread.IsBackground = true;
            try
            {
                if (mClosing || IsDisposed || !IsHandleCreated)
                {
                    return;
                }
                Invoke(new DisconnectFromThread(StopUpdates));
                if (mDevice != null)
                {
                    mDevice.Disconnect();
                }
                while (TryToReconnect && !mClosing && !IsDisposed && mIPAddress != null)
                {
                    Thread.Sleep(1000);
                    try
                    {
                        mDevice.Connect(mIPAddress, MP85.Port);
                    }
                    catch (Exception ex)
                    {
                        MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadNotAusStop()");
                    }
                    if (mDevice.IsConnected && !mClosing)
                    {
                        TryToReconnect = false;
                        Invoke(new RestartUI(RestartUpdates));
                    }
                }
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadNotAusStop()");
            }
            finally
            {
                mThreadNotAusSopIsAlive = false;
            }
        }

        private void StopUpdates()
        {
            timerUpdateDevice.Enabled = false;
            ShowOffline();
            SetStatusBar(2, "Connection lost (" + ExceptionOrigine + ")" + (TryToReconnect ? ", reconnecting..." : ""));
        }

        private void RestartUpdates()
        {
            mThreadNotAusSopIsAlive = false;
            SetStatusBar(2, "Connection restored");
            UpdateAll();
            timerUpdateDevice.Enabled = true;
        }

        /// <summary>
        /// Starts the "NotAus" thread once, as the workers do, for a device call of the UI thread.
        /// </summary>
        private void StartNotAus(Exception exe, string origin)
        {
            if (mThreadNotAusSopIsAlive == false)
            {
                mThreadNotAusSopIsAlive = true;
                TryToReconnect = true;
                MyLogging.MyLogging.LogMyState(exe, this.Name, origin);
                ExceptionOrigine = origin;
                mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                mThreadNotAusStop.Name = "NotAus";
                mThreadNotAusStop.Start();
            }
        }

        #endregion

        #region Timer and display

        /// <summary>
        /// Live values on every tick (a lost connection shows in the workers' timeouts, which start
        /// ThreadNotAusStop); when a cycle has finished (a new process number with the
        /// ready bit), after another parameter set or when a setup screen set updateBit, the
        /// curve, windows and results too.
        /// </summary>
        private void timerUpdateDevice_Tick(object sender, EventArgs e)
        {
            if (mThreadNotAusSopIsAlive || Process_Bit || InTheAmplifierMenu)
            {
                return;
            }
            try
            {
                UpdateReadings();
                UpdateResults();
                UpdateProcessInformation();

                if ((mProcessState & MP85.enProcessState.psREADY_FOR_EVAL) != 0 &&
                    (mProcessNumber != mLastProcessNumber || mlabelParameterSet != mLastParameterSet || updateBit))
                {
                    updateBit = false;
                    mLastProcessNumber = mProcessNumber;
                    mLastParameterSet = mlabelParameterSet;
                    UpdateAll();
                }
                if (oiçà.Visible)
                {
                    UpdateBatterieStatus();
                }
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException exe)
            {
                StartNotAus(exe, "timerUpdateDevice_Tick()");
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "timerUpdateDevice_Tick()");
            }
        }

        /// <summary>
        /// Reads and shows everything of the device: set, decimals, windows, band, limit switches,
        /// scaling, the curve and the result panels.
        /// </summary>
        private void UpdateAll()
        {
            UpdateReadings();
            UpdateProcessInformation();
            UpdateResults();
            UpdateDecimalPoint();
            comboBoxTick_SelectedIndexChanged(comboBoxTick, EventArgs.Empty);
            UpdateAlarmRangewindow();
            UpdateToleranceWindows();
            UpdateToleranceBand();
            UpdateClosedToleranceBand();
            DrawAllSwitchs();
            UpdateScaling();
            UpdateCurve();
            DrawResultPanel();
            UpdateResultPanel();
        }

        private void ShowOffline()
        {
            labelDeviceName.Text = ResourceManager.Instance.GetString("no_device");
            labelProcessNumber.Text = "";
            labelSampleX.Text = "----";
            labelSampleY.Text = "----";
            labelResult.Text = "";
            panelResult.BackColor = System.Drawing.Color.Gray;
            labelAlarmReasonValue.Text = "";
            labelStopReasonValue.Text = "";
            statusBar1.Panels[0].Text = ResourceManager.Instance.GetString("NODEVICECONNECTED");
            UpdateResultPanel();
        }

        private void UpdateProcessInformation()
        {
            if (!mThreadUpdateProcessInformationIsAlive)
            {
                mThreadUpdateProcessInformation = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateProcessInformation));
                mThreadUpdateProcessInformation.Name = "ThreadUpdateProcessInformation";
                mThreadUpdateProcessInformationIsAlive = true;
                mThreadUpdateProcessInformation.Start();
                mThreadUpdateProcessInformation.Join();
            }
            // set 3 named "Press" shows "3 - Press"
            mLabelActualParameterNumber = mlabelParameterSet;
            labelParameterSet.Text = ParSetName == "" ? mlabelParameterSet : mlabelParameterSet + " - " + ParSetName;
            labelPartID.Text = mlabelPartID;
            labelMMC.Text = "MMC : " + ResourceManager.Instance.GetString(mMMCIsPresent ? "present" : "not_present");
            statusBar1.Panels[1].Text = labelMMC.Text;
        }

        /// <summary>
        /// The samples of both channels; a channel with an error shows its status in red.
        /// </summary>
        private void UpdateReadings()
        {
            if (!mThreadUpdateReadingsIsAlive)
            {
                mThreadUpdateReadings = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateReadings));
                mThreadUpdateReadings.Name = "ThreadUpdateReadings";
                mThreadUpdateReadingsIsAlive = true;
                mThreadUpdateReadings.Start();
                mThreadUpdateReadings.Join();
            }
            mclickableTextBoxActualValueX = mlabelSampleX;
            mclickableTextBoxActualValueY = mlabelSampleY;
            mSampleErrorX2 = mSampleErrorX;
            mSampleErrorY2 = mSampleErrorY;
            ShowSample(labelSampleX, mSampleErrorX, mlabelSampleX);
            ShowSample(labelSampleY, mSampleErrorY, mlabelSampleY);
        }

        private static void ShowSample(Label label, MeasuringChannel.enStatus status, string sample)
        {
            MeasuringChannel.enStatus important = status & (MeasuringChannel.enStatus.stLoaded | MeasuringChannel.enStatus.stOverloadSoft | MeasuringChannel.enStatus.stOverloadHard);
            label.ForeColor = important == MeasuringChannel.enStatus.stOk ? System.Drawing.Color.Black : System.Drawing.Color.Red;
            label.Text = important == MeasuringChannel.enStatus.stOk ? sample : important.ToString();
        }

        /// <summary>
        /// RUNNING, OK or NOK from the process state, the process number, and the alarm and stop
        /// reasons (the same texts as the overview).
        /// </summary>
        private void UpdateResults()
        {
            if (!mThreadUpdateResultsIsAlive)
            {
                mThreadUpdateResults = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateResults));
                mThreadUpdateResults.Name = "ThreadUpdateResults";
                mThreadUpdateResultsIsAlive = true;
                mThreadUpdateResults.Start();
                mThreadUpdateResults.Join();
            }
            mProcessState = mDevice.Process.State;
            mProcessNumber = mDevice.Process.ProcessNumber;
            labelProcessNumber.Text = mProcessNumber.ToString();
            if ((mProcessState & MP85.enProcessState.psREADY_FOR_EVAL) == 0)
            {
                labelResult.Text = EASYMonitor.Properties.Resources.RUNNING;
                panelResult.BackColor = System.Drawing.Color.Yellow;
                labelResult.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                bool ok = (mProcessState & MP85.enProcessState.psCURVE_OK) != 0;
                labelResult.Text = ok ? EASYMonitor.Properties.Resources.OK : EASYMonitor.Properties.Resources.NOK;
                panelResult.BackColor = ok ? System.Drawing.Color.Green : System.Drawing.Color.Red;
                labelResult.ForeColor = System.Drawing.Color.White;
            }
            // codes 11..14 are alarm reasons 1..4; stop codes 2..4, 6..9 and 11..15 are reasons 1..12
            labelAlarmReasonValue.Text = mAlarmReason >= 11 && mAlarmReason <= 14 ? ResourceManager.Instance.GetString("labelAlarmReason" + (mAlarmReason - 10)) : "";
            int stop = Array.IndexOf(new ushort[] { 2, 3, 4, 6, 7, 8, 9, 11, 12, 13, 14, 15 }, mStopReason);
            labelStopReasonValue.Text = stop >= 0 ? ResourceManager.Instance.GetString("labelStopReason" + (stop + 1)) : "";
            statusBar1.Panels[0].Text = mDeviceConnection;
        }

        /// <summary>
        /// Reads the curve of the last cycle and shows it.
        /// </summary>
        private void UpdateCurve()
        {
            AppendCurve = false;
            if (!mThreadUpdateCurveIsAlive)
            {
                mThreadUpdateCurve = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateCurve));
                mThreadUpdateCurve.Name = "ThreadUpdateCurve";
                mThreadUpdateCurveIsAlive = true;
                mThreadUpdateCurve.Start();
                mThreadUpdateCurve.Join();
            }
            if (TripleCountReceived > 0 && DataX != null)
            {
                mDiagramImplementation.Plots[0].SetData(ref DataX, ref DataY);
            }
            labelCurvePointsValue.Text = mlabelCurvePointsValue2;
            labelDeviceName.Text = mlabelDeviceName;
        }

        /// <summary>
        /// Reads the curve again (all of it) and shows it.
        /// </summary>
        private void ReReadCurve()
        {
            if (!mThreadReReadCurveIsAlive)
            {
                mThreadReReadCurve = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadReReadCurve));
                mThreadReReadCurve.Name = "ThreadReReadCurve";
                mThreadReReadCurveIsAlive = true;
                mThreadReReadCurve.Start();
                mThreadReReadCurve.Join();
            }
            if (DataX != null)
            {
                mDiagramImplementation.Plots[0].SetData(ref DataX, ref DataY);
            }
        }

        /// <summary>
        /// Axis units, channel names, the process offset of the relative windows, and the ranges:
        /// the range window with 10 % on each side, or, while imageButtonZoom2 is checked, the
        /// fixed zoom of the settings (else the range window itself). With relative windows the
        /// relative X axis is shown shifted by the offset.
        /// </summary>
        private void UpdateScaling()
        {
            if (!mThreadUpdateScalingIsAlive)
            {
                mThreadUpdateScaling = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateScaling));
                mThreadUpdateScaling.Name = "ThreadUpdateScaling";
                mThreadUpdateScalingIsAlive = true;
                mThreadUpdateScaling.Start();
                mThreadUpdateScaling.Join();
            }
            labelCHx.Text = string.IsNullOrEmpty(mlabelCHx) ? "X :" : mlabelCHx;
            labelCHy.Text = string.IsNullOrEmpty(mlabelCHy) ? "Y :" : mlabelCHy;
            mDiagramImplementation.XAxisLabel = mDiagramImplementationXAxisLabel ?? "";
            mDiagramImplementation.YAxisLabel = mDiagramImplementationYAxisLabel ?? "";

            double DiffX = mRangeWindow.BottomRight.X - mRangeWindow.TopLeft.X;
            double DiffY = mRangeWindow.TopLeft.Y - mRangeWindow.BottomRight.Y;
            mMinX = mRangeWindow.TopLeft.X - DiffX * 0.1;
            mMaxX = mRangeWindow.BottomRight.X + DiffX * 0.1;
            mMinY = mRangeWindow.BottomRight.Y - DiffY * 0.1;
            mMaxY = mRangeWindow.TopLeft.Y + DiffY * 0.1;
            if (DiffX > 0 && DiffY > 0)
            {
                mDiagramImplementation.SetRangeX(mMinX, mMaxX);
                mDiagramImplementation.SetRangeY(mMinY, mMaxY);
            }
            if (imageButtonZoom2.Checked)
            {
                oSettings.LoadSetting("", ref obj);
                SELDAVIK.Common.Types.Point TopLeft = new SELDAVIK.Common.Types.Point(mRangeWindow.TopLeft.X, mRangeWindow.TopLeft.Y);
                SELDAVIK.Common.Types.Point BottomRight = new SELDAVIK.Common.Types.Point(mRangeWindow.BottomRight.X, mRangeWindow.BottomRight.Y);
                double tlx, tly, brx, bry;
                if (double.TryParse(obj.FixedZoomTLX, out tlx) && double.TryParse(obj.FixedZoomTLY, out tly) &&
                    double.TryParse(obj.FixedZoomBRX, out brx) && double.TryParse(obj.FixedZoomBRY, out bry) &&
                    tlx != brx && tly != bry)
                {
                    TopLeft = new SELDAVIK.Common.Types.Point(tlx, tly);
                    BottomRight = new SELDAVIK.Common.Types.Point(brx, bry);
                }
                mDiagramImplementation.Zoom(TopLeft, BottomRight);
            }
            if (mHasRelativeWindows)
            {
                mDiagramImplementation.SetTXAxis(mDiagramImplementation.XRangeMin - OffsetX, mDiagramImplementation.XRangeMax - OffsetX, mDiagramImplementationXAxisLabel + "(" + EASYMonitor.Properties.Resources.RELATIVE + ")");
            }
            DrawAllWindows();
        }

        private void UpdateAlarmRangewindow()
        {
            if (!mThreadUpdateAlarmRangewindowIsAlive)
            {
                mThreadUpdateAlarmRangewindow = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateAlarmRangewindow));
                mThreadUpdateAlarmRangewindow.Name = "ThreadUpdateAlarmRangewindow";
                mThreadUpdateAlarmRangewindowIsAlive = true;
                mThreadUpdateAlarmRangewindow.Start();
                mThreadUpdateAlarmRangewindow.Join();
            }
        }

        /// <summary>
        /// Reads the nine tolerance windows; the window editing panel keeps its window while it
        /// exists, else takes the first one.
        /// </summary>
        private void UpdateToleranceWindows()
        {
            if (!mThreadUpdateToleranceWindowsIsAlive)
            {
                mThreadUpdateToleranceWindows = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateToleranceWindow));
                mThreadUpdateToleranceWindows.Name = "ThreadUpdateToleranceWindow";
                mThreadUpdateToleranceWindowsIsAlive = true;
                mThreadUpdateToleranceWindows.Start();
                mThreadUpdateToleranceWindows.Join();
            }
            if (mWindowListIndex < 1 || mWindowType[mWindowListIndex - 1] != WindowTypes.TOLERANCE)
            {
                mWindowListIndex = Array.IndexOf(mWindowType, WindowTypes.TOLERANCE) + 1;
            }
            ShowSelectedWindow();
        }

        /// <summary>
        /// Reads the selected tolerance window again (after a move) and redraws the windows.
        /// </summary>
        private void UpdateJustOneToleranceWindows()
        {
            if (mWindowListIndex < 1 || !mDevice.IsConnected)
            {
                return;
            }
            if (!mThreadUpdateJustOneToleranceWindowsIsAlive)
            {
                mThreadUpdateJustOneToleranceWindows = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateJustOneToleranceWindow));
                mThreadUpdateJustOneToleranceWindows.Name = "ThreadUpdateJustOneToleranceWindow";
                mThreadUpdateJustOneToleranceWindowsIsAlive = true;
                mThreadUpdateJustOneToleranceWindows.Start();
                mThreadUpdateJustOneToleranceWindows.Join();
            }
            DrawAllWindows();
        }

        /// <summary>
        /// The lower and upper line of the tolerance band: a band with points is evaluated
        /// instead of the windows.
        /// </summary>
        private void UpdateToleranceBand()
        {
            if (!mThreadUpdateToleranceBandIsAlive)
            {
                mThreadUpdateToleranceBand = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateToleranceBand));
                mThreadUpdateToleranceBand.Name = "ThreadUpdateToleranceBand";
                mThreadUpdateToleranceBandIsAlive = true;
                mThreadUpdateToleranceBand.Start();
                mThreadUpdateToleranceBand.Join();
            }
            mEvaluationMode = LowerBand != null && LowerBand.Length > 0 ? EvaluationModes.TOLERANCEBAND : EvaluationModes.TOLERANCEWINDOW;
        }

        /// <summary>
        /// The tolerance band as one closed outline, drawn by DrawAllWindows.
        /// </summary>
        private void UpdateClosedToleranceBand()
        {
            if (!mThreadUpdateClosedToleranceBandIsAlive)
            {
                mThreadUpdateClosedToleranceBand = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadUpdateClosedToleranceBandIsAlive));
                mThreadUpdateClosedToleranceBand.Name = "ThreadUpdateClosedToleranceBand";
                mThreadUpdateClosedToleranceBandIsAlive = true;
                mThreadUpdateClosedToleranceBand.Start();
                mThreadUpdateClosedToleranceBand.Join();
            }
        }

        /// <summary>
        /// Reads the limit switches (lines at their levels across the alarm window, drawn by
        /// DrawAllWindows); the alarm window must be read before.
        /// </summary>
        private void DrawAllSwitchs()
        {
            if (!mThreadDrawAllSwitchIsAlive)
            {
                mThreadDrawAllSwitch = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadDrawAllSwitchs));
                mThreadDrawAllSwitch.Name = "ThreadDrawAllSwitchs";
                mThreadDrawAllSwitchIsAlive = true;
                mThreadDrawAllSwitch.Start();
                mThreadDrawAllSwitch.Join();
            }
        }

        /// <summary>
        /// Draws the alarm and range windows (unless the settings AlarmWindow/RangeWindow are
        /// "0"), the tolerance windows (relative ones green, shifted by the process offset), the
        /// tolerance band and the active limit switches, in place of the ones drawn before.
        /// </summary>
        private void DrawAllWindows()
        {
            mDiagramImplementation.RemoveAllAnnotations();
            if (obj.AlarmWindow != "0")
            {
                mDiagramImplementation.DrawRectangle(mAlarmWindow.TopLeft, mAlarmWindow.BottomRight, System.Drawing.Color.DarkRed,
                    EASYMonitor.Properties.Resources.ALARMWINDOW, enSides.Top, enSides.None, enSides.None);
            }
            if (obj.RangeWindow != "0")
            {
                mDiagramImplementation.DrawRectangle(mRangeWindow.TopLeft, mRangeWindow.BottomRight, System.Drawing.Color.Blue, EASYMonitor.Properties.Resources.RANGEWINDOW);
            }
            float Offset = mHasRelativeWindows ? mOffsetX : 0.0f;
            for (uint i = 0; i < 9; i++)
            {
                if (mWindowType[i] == WindowTypes.TOLERANCE)
                {
                    // copy the points, because the point is a reference
                    SELDAVIK.Common.Types.Quadrangle copy = (SELDAVIK.Common.Types.Quadrangle)mToleranceWindows[i].Clone();
                    if (mXRelatives[i])
                    {
                        copy.BottomLeft.X += Offset;
                        copy.BottomRight.X += Offset;
                        copy.TopLeft.X += Offset;
                        copy.TopRight.X += Offset;
                    }
                    mDiagramImplementation.DrawQuadrangle(copy.TopLeft, copy.TopRight, copy.BottomLeft, copy.BottomRight,
                        mXRelatives[i] ? System.Drawing.Color.Green : System.Drawing.Color.Black, (i + 1) + " - " + copy.Name,
                        copy.Entry, copy.Exit, 0, mMinX, mMaxX, mMinY, mMaxY);
                }
            }
            if (ToleranceBand != null && ToleranceBand.Length > 0)
            {
                mDiagramImplementation.DrawPolygon(ref ToleranceBand, System.Drawing.Color.DarkOrange);
            }
            SELDAVIK.Common.Types.Rectangle[] switches = { mLimitSwitchLevelX1, mLimitSwitchLevelX2, mLimitSwitchLevelX3, mLimitSwitchLevelX4, mLimitSwitchLevelY1, mLimitSwitchLevelY2, mLimitSwitchLevelY3, mLimitSwitchLevelY4 };
            ushort[] active = { LimitSwitch1ActiveX, LimitSwitch2ActiveX, LimitSwitch3ActiveX, LimitSwitch4ActiveX, LimitSwitch1ActiveY, LimitSwitch2ActiveY, LimitSwitch3ActiveY, LimitSwitch4ActiveY };
            for (int i = 0; i < switches.Length; i++)
            {
                if (active[i] == 1 && switches[i] != null)
                {
                    mDiagramImplementation.DrawRectangle(switches[i].TopLeft, switches[i].BottomRight, System.Drawing.Color.Magenta, switches[i].Name);
                }
            }
        }

        #endregion

        #region Window editing

        /// <summary>
        /// Shows the selected tolerance window ("1 - name") and its sides.
        /// </summary>
        private void ShowSelectedWindow()
        {
            labelWindowName.Text = mWindowListIndex > 0 ? mWindowListIndex + " - " + mToleranceWindows[mWindowListIndex - 1].Name : ResourceManager.Instance.GetString("none");
            if (mWindowListIndex > 0 && mDevice.IsConnected && !mThreadmWindowListIndexIsAlive)
            {
                mThreadmWindowListIndex = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadWindowListIndex));
                mThreadmWindowListIndex.Name = "ThreadWindowListIndex";
                mThreadmWindowListIndexIsAlive = true;
                mThreadmWindowListIndex.Start();
                mThreadmWindowListIndex.Join();
            }
        }

        /// <summary>
        /// Selects the next (step 1) or previous (step -1) tolerance window.
        /// </summary>
        private void SelectWindow(int step)
        {
            for (int n = 1; n <= 9; n++)
            {
                int index = ((mWindowListIndex - 1 + step * n) % 9 + 9) % 9;
                if (mWindowType[index] == WindowTypes.TOLERANCE)
                {
                    mWindowListIndex = index + 1;
                    break;
                }
            }
            ShowSelectedWindow();
            DrawAllWindows();
        }

        private void buttonPlus_Click(object sender, EventArgs e)
        {
            SelectWindow(1);
        }

        private void buttonMinus_Click(object sender, EventArgs e)
        {
            SelectWindow(-1);
        }

        /// <summary>
        /// Moves the whole window, or resizes it at the corner that buttonWindowCorner chose.
        /// </summary>
        private void buttonMoveResize_Click(object sender, EventArgs e)
        {
            WindowMove = !WindowMove;
            WindowGrow = !WindowMove;
            buttonMoveResize.Text = WindowMove ? "Move" : "Resize";
            buttonWindowCorner.Enabled = WindowGrow;
            SetCorner(WindowGrow ? 0 : -1);
        }

        /// <summary>
        /// Corner to resize: bottom left, bottom right, top left, top right in turn.
        /// </summary>
        private void buttonWindowCorner_Click(object sender, EventArgs e)
        {
            SetCorner((mCorner + 1) % 4);
        }

        private void SetCorner(int corner)
        {
            mCorner = Math.Max(corner, 0);
            WindowSizeBl = corner == 0;
            WindowSizeBr = corner == 1;
            WindowSizeUl = corner == 2;
            WindowSizeUr = corner == 3;
            buttonWindowCorner.Text = new string[] { "Bottom left", "Bottom right", "Top left", "Top right" }[mCorner];
        }

        /// <summary>
        /// Step of a move: 1, 10 or 100 digits of each channel's shown resolution (decimal places).
        /// </summary>
        private void comboBoxTick_SelectedIndexChanged(object sender, EventArgs e)
        {
            float digits = float.Parse(comboBoxTick.Text);
            mTickX = digits / (float)Math.Pow(10, DecimalPointX2);
            mTickY = digits / (float)Math.Pow(10, DecimalPointY2);
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            try
            {
                mWaitCursor.Show();
                mWaitCursor.Refresh();
                if (mDevice.IsConnected)
                {
                    if (!mThreadButtonUpIsAlive)
                    {
                        mThreadButtonUp = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadButtonUp));
                        mThreadButtonUp.Name = "ThreadButtonUp";
                        mThreadButtonUpIsAlive = true;
                        mThreadButtonUp.Start();
                        mThreadButtonUp.Join();
                    }
                    this.buttonSave.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonUp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonUp_Click()", false, System.Drawing.Color.Maroon);
            }
            finally
            {
                mWaitCursor.Hide();
                mWaitCursor.Refresh();
                this.UpdateJustOneToleranceWindows();
            }
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            try
            {
                mWaitCursor.Show();
                mWaitCursor.Refresh();
                if (mDevice.IsConnected)
                {
                    if (!mThreadButtonDownIsAlive)
                    {
                        mThreadButtonDown = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadButtonDown));
                        mThreadButtonDown.Name = "ThreadButtonDown";
                        mThreadButtonDownIsAlive = true;
                        mThreadButtonDown.Start();
                        mThreadButtonDown.Join();
                    }
                    this.buttonSave.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonDown_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonDown_Click()", false, System.Drawing.Color.Maroon);
            }
            finally
            {
                mWaitCursor.Hide();
                mWaitCursor.Refresh();
                this.UpdateJustOneToleranceWindows();
            }
        }

        /// <summary>
        /// Mirror of ThreadButtonUp that subtracts mTickY from Y; the corner choices and the
        /// partner rules on the top and bottom edges are the same.
        /// </summary>
        private void ThreadButtonDown()
        {
            try
            {
                int w = mWindowListIndex - 1;
                if (WindowMove && mWindowListIndex > 0)
                {
                    MP85Point tmpPoint = new MP85Point();

                    // Linie A - links/oben
                    tmpPoint.Y = mToleranceWindows[w].TopLeft.Y - mTickY;
                    tmpPoint.X = mToleranceWindows[w].TopLeft.X;
                    mDevice.Evaluation.ToleranceWindows[w].TopLeft = tmpPoint;

                    // Linie A - rechts/oben
                    tmpPoint.Y = mToleranceWindows[w].TopRight.Y - mTickY;
                    tmpPoint.X = mToleranceWindows[w].TopRight.X;
                    mDevice.Evaluation.ToleranceWindows[w].TopRight = tmpPoint;

                    // Linie B - links/unten
                    tmpPoint.Y = mToleranceWindows[w].BottomLeft.Y - mTickY;
                    tmpPoint.X = mToleranceWindows[w].BottomLeft.X;
                    mDevice.Evaluation.ToleranceWindows[w].BottomLeft = tmpPoint;

                    // Linie B - rechts/unten
                    tmpPoint.Y = mToleranceWindows[w].BottomRight.Y - mTickY;
                    tmpPoint.X = mToleranceWindows[w].BottomRight.X;
                    mDevice.Evaluation.ToleranceWindows[w].BottomRight = tmpPoint;
                }
                else if (WindowGrow && mWindowListIndex > 0)
                {
                    mEntryStatus = mDevice.Evaluation.ToleranceWindows[w].EntrySides.ToString().ToUpper();
                    mExitStatus = mDevice.Evaluation.ToleranceWindows[w].ExitSides.ToString().ToUpper();

                    if (WindowSizeBl)
                    {
                        // Linie B - links/unten, with Linie B - rechts/unten on a bottom entry or exit
                        MP85Point tmpPoint = new MP85Point(mToleranceWindows[w].BottomLeft.X, mToleranceWindows[w].BottomLeft.Y - mTickY);
                        mDevice.Evaluation.ToleranceWindows[w].BottomLeft = tmpPoint;
                        if (mEntryStatus.IndexOf("BOTTOM") != -1 || mExitStatus.IndexOf("BOTTOM") != -1)
                        {
                            MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[w].BottomRight;
                            tmpPointX.Y = tmpPoint.Y;
                            mDevice.Evaluation.ToleranceWindows[w].BottomRight = tmpPointX;
                        }
                    }
                    if (WindowSizeBr)
                    {
                        // Linie B - rechts/unten, with Linie B - links/unten
                        MP85Point tmpPoint = new MP85Point(mToleranceWindows[w].BottomRight.X, mToleranceWindows[w].BottomRight.Y - mTickY);
                        mDevice.Evaluation.ToleranceWindows[w].BottomRight = tmpPoint;
                        if (mEntryStatus.IndexOf("BOTTOM") != -1 || mExitStatus.IndexOf("BOTTOM") != -1)
                        {
                            MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[w].BottomLeft;
                            tmpPointX.Y = tmpPoint.Y;
                            mDevice.Evaluation.ToleranceWindows[w].BottomLeft = tmpPointX;
                        }
                    }
                    if (WindowSizeUl)
                    {
                        // Linie A - links/oben, with Linie A - rechts/oben on a top entry or exit
                        MP85Point tmpPoint = new MP85Point(mToleranceWindows[w].TopLeft.X, mToleranceWindows[w].TopLeft.Y - mTickY);
                        mDevice.Evaluation.ToleranceWindows[w].TopLeft = tmpPoint;
                        if (mEntryStatus.IndexOf("TOP") != -1 || mExitStatus.IndexOf("TOP") != -1)
                        {
                            MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[w].TopRight;
                            tmpPointX.Y = tmpPoint.Y;
                            mDevice.Evaluation.ToleranceWindows[w].TopRight = tmpPointX;
                        }
                    }
                    if (WindowSizeUr)
                    {
                        // Linie A - rechts/oben, with Linie A - links/oben
                        MP85Point tmpPoint = new MP85Point(mToleranceWindows[w].TopRight.X, mToleranceWindows[w].TopRight.Y - mTickY);
                        mDevice.Evaluation.ToleranceWindows[w].TopRight = tmpPoint;
                        if (mEntryStatus.IndexOf("TOP") != -1 || mExitStatus.IndexOf("TOP") != -1)
                        {
                            MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[w].TopLeft;
                            tmpPointX.Y = tmpPoint.Y;
                            mDevice.Evaluation.ToleranceWindows[w].TopLeft = tmpPointX;
                        }
                    }
                }

                mDevice.Evaluation.AlarmWindow.Apply();
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException exe)
            {
                StartNotAus(exe, "ThreadButtonDown()");
            }
            catch (System.Resources.MissingManifestResourceException exe)
            {
                StartNotAus(exe, "ThreadButtonDown()");
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadButtonDown()");
            }
            finally
            {
                mThreadButtonDownIsAlive = false;
            }
        }

        #endregion

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Stops the updates and gives the overview its update timer back (it stopped it before
        /// showing this screen).
        /// </summary>
        private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mClosing = true;
            timerUpdateDevice.Enabled = false;
            timerLogin.Enabled = false;
            if (frmParent != null)
            {
                frmParent.timerUpdateDevice.Enabled = true;
            }
            if (mWaitCursor != null)
            {
                mWaitCursor.Dispose();
            }
        }
    }
}
