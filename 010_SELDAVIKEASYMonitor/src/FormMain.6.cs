/*
 * FormMain's other half at compile level: the constructor, the fields that the worker threads of
 * FormMain.cs, .2 and .3 fill and the UI methods of .4 read, and the members other forms use
 * (wait cursor, offline and process flags, log-in, status bar, decimal formats, axis labels).
 * The screen's job (the constructor, the UI methods that start the workers and show their
 * fields, the timer, ThreadNotAusStop) is finished by issue 16 (FormMain: the single-device screen).
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using SELDAVIK.MP85AToolkit;
using SELDAVIK.Communication.SDO;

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
        private static extern int GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX pStatus, bool fUpdate);
        #endregion

        /// <summary>
        /// Screen of Device; frm or frm2 is the window that opened it (the overview or the press
        /// station), FromServoAndPLC tells which, and PasswordIsOK is the opener's log-in state.
        /// </summary>
        public FormMain(MP85 Device, FormMultiConnection frm, FormConnectionServoAndPLC frm2, bool FromServoAndPLC, bool PasswordIsOK)
        {
            throw new NotImplementedException("issue 16: FormMain");
        }

        public void ThreadNotAusStop()
        {
            throw new NotImplementedException("issue 16: FormMain");
        }

        public void Activate_Log_Out()
        {
            throw new NotImplementedException("issue 16: FormMain");
        }

        public void Disconnect()
        {
            throw new NotImplementedException("issue 16: FormMain");
        }

        public void SetStatusBar(int Panel, string Text)
        {
            throw new NotImplementedException("issue 16: FormMain");
        }

        public void UpdateAfterParamLoad()
        {
            throw new NotImplementedException("issue 16: FormMain");
        }

        private void UpdateScaling()
        {
            throw new NotImplementedException("issue 16: FormMain");
        }

        private void UpdateJustOneToleranceWindows()
        {
            throw new NotImplementedException("issue 16: FormMain");
        }
    }
}
