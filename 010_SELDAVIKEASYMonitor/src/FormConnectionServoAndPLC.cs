/*
 * Declares the state of a monitoring form for a measuring device, a servo drive and a step
 * controller. This includes its controls, the device connection, force regulation values, data
 * tables for steps, inputs, outputs, timers, positions and PID settings, drive command flags,
 * worker threads and timers, and native calls. Each drive command is held as two bool flags, one
 * for the order and a matching WriteToDrive flag, so giving an order and sending it to the drive
 * are separate states. Thread2 threads, a System.Threading.Thread and System.Threading.Timer
 * callbacks can run work off the UI thread, and Windows Forms controls may only be touched from
 * the thread that created them. Native coredll and iphlpapi functions cover showing or hiding a
 * window, unmanaged memory, adapter information and ICMP echo requests.
 */
#region *** Usings ***
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using SELDAVIK.Common.GraphImp.ComponentOne;
using C1.Win.C1Chart;
using SELDAVIK.MP85AToolkit;
using SELDAVIK.Common.Types;
using ZenveTro;
using OpenNETCF.Threading;

#endregion

namespace SELDAVIK.EASYMonitor
{
  public partial class FormConnectionServoAndPLC : Form
  {
    #region *** Constants ***
    //Constant for the ShowWindow API call
    private const int SW_HIDE = 0;
    /// <summary>
    /// ShowWindow command values: 0 hides the window and 1 shows and activates it. Passing SW_HIDE
    /// and later SW_SHOW with the same handle brings a hidden window back.
    /// </summary>
    private const int SW_SHOW = 1;
    /// <summary>
    /// LocalAlloc flag 0x40, which zero-fills the new block. A block from LocalAlloc lives outside
    /// the garbage collector and stays allocated until LocalFree is called on it.
    /// </summary>
    private const int LMEM_ZEROINIT = 64;
    private const int base10 = 10;
    private const float FRIMWAREVERSIONWITHSUBDIR = 2.1f;

    /// <summary>
    /// Designer container. Dispose(bool) disposes it only when it is not null, which is the case
    /// when no designer component was ever added to it.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #endregion

    #region *** Controls ***

    private Panel panelDevice1;

    private Panel panelStatus1;
    private Label labelAlarmReasonValue1;
    private Label labelStopReasonValue1;
    private Label labelAlarmReason1;
    private Label labelStopReason1;
    private Panel panelProcess1;
    private Label labelCHy1;
    private Label labelCHx1;
    private Label labelProcess1Number;
    private Label labelProcess1;
    private Label groupBoxDevice1Name;
    private Label labelDevice1Name;
    private Label labelResult1;
    private Panel PanelResult1;
    private Panel panel1;
    private C1Chart DiagramCurvePLC;
    private Panel panel2;
    private Panel panel3;
    private System.Windows.Forms.Timer TimerSplashScreenPLC;
    /// <summary>
    /// Public, unlike the other timers, so code outside this class can enable or disable it.
    /// Windows Forms timer ticks run on the UI thread, so a slow tick handler holds up the whole
    /// screen.
    /// </summary>
    public System.Windows.Forms.Timer timerUpdateDevice;
    private Panel panel6;
    private Panel panelout8;
    private Panel panelout7;
    private Panel panelout6;
    private Panel panelout5;
    private Panel panelout4;
    private Panel panelout3;
    private Panel panelout2;
    private Panel panelout1;
    private Panel panel8;
    private Panel panelin5;
    private Panel panelin4;
    private Panel panelin3;
    private Panel panelin2;
    private Panel panelin1;
    private Panel panel13;
    private DataGrid dataGridPLC;

    private Label labelPLC;
    private Button buttonSELDAVIK;
    private Button buttonAutoManu;
    private Button buttonIAI;
    private Panel panel7;
    private Label labelEMGS;
    private Label labelPSFL;
    private Label labelSV;
    private Label labelPWR;
    private Label labelSFTY;
    private Label labelALMH;
    private Label labelPEND;
    private Label labelHEND;
    private Label labelSTP;
    private Label labelBKRL;
    private Label labelABER;
    private Label label1ALML;
    private Label labelStatusServo;
    private Label labelStatus;

    private System.Windows.Forms.Timer timerReset;
    private Button buttonPLC;
    private System.Windows.Forms.Timer timerLogin;
    private Label labelStatus2;
    private Label labelStatusPLC;

    public Label labelSampleY1;
    public Label labelSampleX1;
    private Button buttonReset;
    private Button buttonPOM;
    private Button buttonStart;
    private Button buttonUnzoom;
    private Label labelParameterSet;
    private Label labelParSet;
    private Label labelCurvePoints;
    private Label labelCurvePointsValue;
    private Button buttonDetail;
    private System.Windows.Forms.Timer timerUpdate;
    private Panel panel4;
    private Label labelForceMinTxt;
    public Label labelForceMin;
    public Label labelForceMax;
    private Label labelForceMaxTxt;
    private Label labelIDTxt;
    private ClickableTextBox.ClickableTextBox clickableTextBoxID;
    private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;
    private Label labelConsigneTxt;
    private ClickableTextBox.ClickableTextBox clickableTextBoxConsigne;
    private Label labelConsigneDim;
    private Label labelConsigneTempsDim;
    private Label labelConsigneTempsTxt;
    private ClickableTextBox.ClickableTextBox clickableTextBoxConsigneTemps;
    /// <summary>
    /// References to other forms. Each one stays null until it is assigned, and calling a member
    /// through one while it is null throws NullReferenceException.
    /// </summary>
    private FormMainPLC mDlgPLC;
    private FormMain mDlgResults1;
    private FormConnection mDlgConnection;
    private FormMainServo mDlgMainServo;
    private FormSplashScreen mDlgSplashScreenPLC;
    private FormPassword mDlgPassword3;
    private MyWaitCursor mWaitCursor;

    private SELDAVIK.Common.Types.Point TopLeft2;
    private SELDAVIK.Common.Types.Point BottomRight2;

    #endregion

    #region *** Fields ***
    //Device 1
    private MP85 mDevice1;
    public bool mDevice1TryToConnect;
    public bool Drive1TryToConnect;
    public string mIPaddress1;
    private string ErrorTextDevice1;

    /// <summary>
    /// The two reason fields are UInt16, the same width as the three SDO definitions below, so a
    /// reason read through one of those definitions fits without conversion.
    /// </summary>
    private SELDAVIK.MP85AToolkit.Process.enState mProcessState;
    private UInt16 mAlarmReason;
    private UInt16 mStopReason;

    private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_AlarmReason;
    private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_EndReason;
    private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_InputOutputState;

    private FormSplashScreen mDlgSplashScreenMulti;
    private FormMain frmParent;
    public string mLabelActualParameterNumber;
    private bool ReadOnly;
    public string MP85IPAddress;
    // To Drive the Servo
    private float Fconsigne;
    /// <summary>
    /// These are single-precision fields. A read or write of one float is atomic in .NET, but
    /// updating several of them together is not, so another thread can see a mix of old and new
    /// values across them.
    /// </summary>
    private float Factual;
    private float fEcartOld;
    private float fIntegrale;
    private float fDerive;
    private float fTempeOld;
    private float Kp;
    private float Td;
    private float Ti;
    private float commande;
    private float MaxForce;
    private float MaxSpeed;
    private float ForceTolerance;
    private float StabTime;
    private float LoopTime;
    private float SeuilActive;
    private bool mbIntegrale;
    private bool mbDerive;
    private bool mForceRegulationStarted;
    private string ParSetName;

    private string mlabelParameterSet;
    private DataRow DriveTableRowFromFile;
    // Modbus protocol used in MP85
    private MbusMasterFunctions myProtocol;
    /// <summary>
    /// Integer settings beside the ZenveTro Modbus master myProtocol. Each one holds 0 until it is
    /// assigned.
    /// </summary>
    private int retryCnt;
    private int pollDelay;
    private int timeOut;
    private int baudRate;
    private int parity;
    private int dataBits;
    private int stopBits;
    private int res;
    /// <summary>
    /// Window handle of the type FindWindow returns and ShowWindow takes. It starts as IntPtr.Zero,
    /// and FindWindow also returns IntPtr.Zero when no window matches.
    /// </summary>
    private IntPtr hTaskBar;

    // Structure data for PLC
    private DataTable StepData;
    /// <summary>
    /// A DataColumn instance can belong to only one DataTable, and adding it to a second table
    /// throws ArgumentException. Each table below therefore needs its own column fields, even where
    /// column names repeat.
    /// </summary>
    private DataColumn StepNumber;
    private DataColumn StepType;
    private DataColumn StepName;
    private DataColumn StepAction;
    private DataColumn StepTransition;

    private DataTable InputData;
    private DataColumn InputNumber;
    private DataColumn InputName;

    private DataTable OutputData;
    private DataColumn OutputNumber;
    private DataColumn OutputName;
    private DataColumn OutputSystem;
    private DataColumn OutputManual;

    private DataTable TimerData;
    private DataColumn TimerNumber;
    private DataColumn TimerName;
    private DataColumn TimerTime;

    private DataTable PLCInfoData;
    private DataGridTableStyle DataGridTableStyle;
    private DataColumn InfoStepNumber;
    private DataColumn InfoStepName;
    private DataColumn InfoStepTransition;

    // New for Servo
    private DataTable PositionData;
    private DataColumn PositionNumber;
    private DataColumn PositionName;
    private DataColumn PositionSpeed;
    private DataColumn PositionTarget;
    private DataColumn PositionBand;
    private DataColumn PositionFlag;
    private DataColumn PositionCurrent;
    private DataColumn PositionAccel;

    // New for IAI
    private DataTable InputIAI;
    private DataColumn InputIAINumber;
    private DataColumn InputIAIName;
    /// <summary>
    /// A row from NewRow stays detached until it is added to the Rows of the table that created it.
    /// Adding it to any other table throws ArgumentException.
    /// </summary>
    private DataRow InputIAIRow;

    private DataTable OutputIAI;
    private DataColumn OutputIAINumber;
    private DataColumn OutputIAIName;
    private DataRow OutputIAIRow;

    private DataTable MP85Status;
    private DataColumn MP85StatusNumber;
    private DataColumn MP85StatusName;

    private DataTable PIDTable;
    private DataColumn PID_P;
    private DataColumn PID_I;
    private DataColumn PID_D;
    private DataColumn PID_Type;
    private DataColumn PID_Speed;
    private DataColumn PID_Force;
    private DataColumn PID_TolForce;
    private DataColumn PID_Time;
    private DataColumn PID_Loop;
    private DataColumn PID_Active;
    /// <summary>
    /// PIDRow, like the other row fields, holds a reference to one DataRow. A value read through it
    /// reflects any later edit made to that same row.
    /// </summary>
    private DataRow PIDRow;

    private DataTable SpeFunctionPOMData;
    private DataColumn SpeFunctionPOMAction;
    private DataColumn SpeFunctionPOMActionOK;
    private DataColumn SpeFunctionPOMActionNOK;
    private DataRow SpeFunctionPOMRow;
    /// <summary>
    /// Equation texts kept as separate strings beside the ActionOK and ActionNOK columns. Editing a
    /// row of the table does not change these strings, and changing them does not change the row.
    /// </summary>
    private string SpeFunctionPOMEquationActionOK;
    private string SpeFunctionPOMEquationActionNOK;

    private DataTable SpeFunctionResetData;
    private DataColumn SpeFunctionResetAction;
    private DataColumn SpeFunctionResetActionOK;
    private DataColumn SpeFunctionResetActionNOK;
    private DataRow SpeFunctionResetRow;
    private string SpeFunctionResetEquationActionOK;
    private string SpeFunctionResetEquationActionNOK;

    /// <summary>
    /// Single row field shared by all instance methods. A method that relies on it across a call to
    /// another method can find it pointing at a different row afterwards.
    /// </summary>
    private DataRow Row;

    // Variables used for the drive
    private bool MoveDrive;                   //Set the order to move drive
    private bool SetSerovON;                  //Set the order to Servo On
    private bool SetServoToHome;              //Set the order to move drive in home position
    private bool SetServoResetAlarm;          //Set the order to Servo Reset Alarm
    private bool DriveIsInHomePosition;       //This flag is used to know if the drive is in home position
    private bool WriteToDriveMovingParameter; //Set position, speed and acceleration to drive
    private bool WriteToDriveServoON;         //Set order to servo ON in the drive
    private bool WriteToDriveServoToHome;     //Set order to servo TO HOME in the drive
    private bool SerovToHomeSent;             //If true, drive has changed to break mode to go at home position
    private bool WriteToDriveResetAlarm;      //Set order to Drive reset Alarm
    private double OriginalDrivePos;
    private double ActualDrivePos;
    private double ActualDrivePosPlus;
    private double ActualDrivePosMinus;
    private Int32 ActualPosNumber;
    private Int32 ActualSpeed;
    private Int32 ActualCurrent;
    private Int32 ActualStep;
    private bool TransitionResult;

    //Declare the threads
    private Thread2 PLCThread;
    /// <summary>
    /// The HomeThread and RestartThread fields sit beside the plain bools mHomeThreadIsAlive and
    /// mRestartThreadIsAlive. Those bools change only where they are assigned, so they can differ
    /// from whether the threads actually still run.
    /// </summary>
    private Thread2 ForceRegulationThread;
    private Thread2 HomeThread;
    private Thread2 RestartThread;

    private string[] HomeCondition = new string[1];
    private bool mHomeThreadIsAlive;

    private bool mRestartThreadIsAlive;


    private string[] OutputToReset;

    //Declare delegate to update curve value
    private UpdateInputData m_UpdateInputData;
    /// <summary>
    /// These delegate fields stay null until they are assigned. Invoking a null delegate throws
    /// NullReferenceException, so each one must be created before any thread calls it.
    /// </summary>
    private DebugInLine m_DebugInLine;
    private UpdateOutputData m_UpdateOutpoutData;
    private UpdatePLCinfo m_UpdatePLCinfo;
    private StopAutoModeDelegate m_StopAutoMode;
    private UpdateCurveDelegate m_UpdateCurveDelegate;
    private UpdateCurveTimeDelegate m_UpdateCurveTimeDelegate;
    private ClearDynValueDelegate m_ClearDynValueDelegate;
    private UpdateZoomDelegate m_UpdateZoomDelegate;
    private UpdateValueDelegate m_UpdateValueDelegate;

    //Use to stop the force regulation
    private bool StopForceRegulation;

    // Use to Indicate that the force regulation is completed
    private bool ForceRegulationDone;

    // Use to know what kind of graph has to be shown
    private bool GraphIsNormel;
    /// <summary>
    /// GraphIsNormel and GraphIsTime are independent flags. Nothing in their declarations keeps
    /// them exclusive, so both true or both false are possible states.
    /// </summary>
    private bool GraphIsTime;

    /// <summary>
    /// System.Threading.Timer callbacks run on thread-pool threads, not on the UI thread. Holding
    /// the timers in fields keeps them referenced, so they are not collected while they are still
    /// meant to fire.
    /// </summary>
    private System.Threading.Timer PLCTimer1;
    private System.Threading.Timer PLCTimer2;
    private System.Threading.Timer PLCTimer3;
    private System.Threading.Timer PLCTimer4;
    private System.Threading.Timer PLCTimer5;

    private bool DoItOneTimeOnly;
    private bool InitPhase;

    #region AUTO/CYCLE Mode

    public bool ModeAUTO;
    public bool CycleAUTO;
    private bool PLCSteperError;
    private String PLCSteperErrorText;

    #endregion

    #region *** Windows Fields***
    // Thread to update scaling
    private System.Threading.Thread mThreadUpdateScaling;
    /// <summary>
    /// mThreadUpdateScaling has its own IsAlive property. This bool changes only where it is
    /// assigned, so the two can disagree.
    /// </summary>
    private bool mThreadUpdateScalingIsAlive;

    private SELDAVIK.Common.Types.Rectangle mAlarmWindow;
    private SELDAVIK.Common.Types.Rectangle mRangeWindow;
    private SELDAVIK.Common.Types.Rectangle mLimitSwitchLevel;

    // Array to hold the tolerance windows
    private Quadrangle[] mToleranceWindows;
    private WindowTypes[] mWindowType;

    // Array indicates if window is relative
    private bool[] mXRelatives;

    // Diagram implementation
    private Diagram mDiagramImplementation2;

    // XI-XML
    private clControlXML oSettings;
    private clControlFunction obj;

    private double DiffX;
    private double DiffY;

    /// <summary>
    /// These bounds and DiffX and DiffY start at 0.0. With MinX equal to MaxX, MaxX - MinX is 0,
    /// and dividing a double by 0 gives Infinity or NaN instead of throwing.
    /// </summary>
    private double MinX;
    private double MaxX;
    private double MinY;
    private double MaxY;

    private bool mHasRelativeWindows;

    #endregion

    #region *** Diagram curve ***

    private bool Initialized;

    /// <summary>
    /// A ushort holds 0 to 65535. In the default unchecked context, adding 1 to 65535 wraps it to 0
    /// instead of throwing.
    /// </summary>
    ushort TripleCountReceived;
    // This array stores the new values for x.
    private float[] DataX;

    // This array stores the new values for y.
    private float[] DataY;

    // Store the data into diagram
    private ChartData data2;

    // Diagram series collection. Holds the different curves, one curve per series.
    private ChartDataSeriesCollection series2;

    private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_LoadParameterSet;
    private int ActualProgramNumberMP85;

    #endregion

    #region *** Scaling of the diagram curve ***

    private bool StatusWorkerRun;
    /// <summary>
    /// Public stop flag beside mThreadStatusWorker2. Setting it does nothing to the thread by
    /// itself and matters only to code that reads it.
    /// </summary>
    public bool mStopStatusWorker2;
    private Thread mThreadStatusWorker2;

    public ProgressMessageCallback mWorkerCallback;

    public int MinutesUntilNextDayStep;

    /// <summary>
    /// Same float type as FRIMWAREVERSIONWITHSUBDIR. The value 2.1 has no exact binary form, yet
    /// 2.1f and a float parsed from "2.1" hold the same nearest value, so they compare equal.
    /// </summary>
    private float mFirmWareVersion;

    // Define the number of bytes to be read to get Status
    UInt32 NumberOfBytes2;

    #endregion

    #region *** New fields (not revised) ***

    public bool PasswordIsOK;

    #endregion

    #region *** Variables for the PLC ***
    private int OldTime;
    private int ActualTime;
    private int CycleTime;
    #endregion

    #region *** PLC Variables ***
    // Maximum diagram values X

    private double mclickableTextBoxMaxX = 10;
    private double mclickableTextBoxMaxY = 1;
    private double mclickableTextBoxMinY = -1;
    private double mclickableTextBoxMinX = 0;
    #endregion

    private string InputValue;
    private int DIOstate;
    private string DIOstateBin;
    private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_WriteOutput;
    public bool mPleaseCloseSoftwarePLC;
    public bool SystemOuputAreSet;
    private bool RefreshAllDiagram;
    private string ActualIDValue = "";

    #region * Properties *
    public string mDecimalPointX2;
    public string mDecimalPointY2;

    #endregion

    /// <summary>
    /// Declare fields to use the results
    /// </summary>
    private Int32 mResultTypeLeft;
    private Int32 mResultTypeRight;
    private Int32 mResultValueLeft;
    private Int32 mResultValueRight;
    private string mlabelResultLeftValue;
    private string mlabelResultRightValue;
    /// <summary>
    /// Enum fields start at the value 0 until they are assigned, whether or not either enum names a
    /// member with that value.
    /// </summary>
    private SELDAVIK.MP85AToolkit.Window.enResult mResultStateResultPanelLeft;
    private SELDAVIK.MP85AToolkit.Window.enResult mResultStateResultPanelRight;
    private SELDAVIK.MP85AToolkit.Window.enEvaluationType mEvaluationTypeResultPanelLeft;
    private SELDAVIK.MP85AToolkit.Window.enEvaluationType mEvaluationTypeResultPanelRight;

    /// <summary>
    /// UInt16 fields beside the public string fields mDecimalPointX2 and mDecimalPointY2. The names
    /// differ only by the m prefix, and a change to one field never changes the other.
    /// </summary>
    private UInt16 DecimalPointX2;
    private UInt16 DecimalPointY2;
    private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_DecimalPointX2;
    private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_DecimalPointY2;

    #region API function used to hidde the taskbar
    //API function to find the Windows Start Bar
    [DllImport("coredll.dll")]
    private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

    //API function to Show or Hide the Windows Start Bar
    [DllImport("coredll.dll")]
    private static extern bool ShowWindow(IntPtr hWnd, int cmdShow);
    #endregion
    #endregion

    // API get IP address function

    [DllImport("iphlpapi")]
    public static extern int GetAdaptersInfo(IntPtr p, ref int cb);
    /// <summary>
    /// Pass LMEM_ZEROINIT as flags for a zero-filled block; IntPtr.Zero means the allocation
    /// failed. GetAdaptersInfo with too small a cb returns ERROR_BUFFER_OVERFLOW (111) and writes
    /// the required size into cb, so a buffer for it can be sized this way.
    /// </summary>
    [DllImport("coredll")]
    public static extern IntPtr LocalAlloc(int flags, int cb);
    /// <summary>
    /// Returns IntPtr.Zero on success and the same handle on failure. After freeing, the pointer
    /// must not be used again.
    /// </summary>
    [DllImport("coredll")]
    public static extern IntPtr LocalFree(IntPtr p);
    /// <summary>
    /// Opens a handle for IcmpSendEcho and returns INVALID_HANDLE_VALUE on failure. A valid handle
    /// has to be released with IcmpCloseHandle.
    /// </summary>
    [DllImport("iphlpapi")]

    public static extern IntPtr IcmpCreateFile();
    /// <summary>
    /// DestinationAddress is an IPv4 address as a uint in network byte order, and Timeout is in
    /// milliseconds. The result is the number of replies stored in ReplyBuffer, or 0 on failure or
    /// timeout. ReplyBuffer must hold at least one ICMP_ECHO_REPLY structure, plus RequestSize
    /// bytes, plus 8 bytes.
    /// </summary>
    [DllImport("iphlpapi")]
    public static extern uint IcmpSendEcho(
        IntPtr IcmpHandle,
        uint DestinationAddress,
        byte[] RequestData,
        short RequestSize,
        IntPtr RequestOptions,
        byte[] ReplyBuffer,
        int ReplySize,
        int Timeout);

    /// <summary>
    /// Returns the calling thread's last Win32 error code. It only has meaning directly after a
    /// call that reports failure, such as IcmpSendEcho returning 0.
    /// </summary>
    [DllImport("coredll")]
    private static extern int GetLastError();

    /// <summary>
    /// Releases a handle from IcmpCreateFile and returns false if that fails.
    /// </summary>
    [DllImport("iphlpapi")]
    public static extern bool IcmpCloseHandle(
        IntPtr h
        );
    /// <summary>
    /// Clean up any resources being used
    /// </summary>
    /// <param name="disposing">True if managed resources should be disposed, false otherwise (finalizer called)</param>
    protected override void Dispose(bool disposing)
    {
      // When disposing is false the call comes from the finalizer, where other managed objects may
      // already be finalized. The container is therefore touched only on an explicit Dispose.
      if (disposing && (components != null))
      {
        // Disposes every component added to the container, including designer timers and the
        // keyboard control if they were added there.
        components.Dispose();
      }
      // Must run in both cases so the Form releases its own window and resources. Skipping it
      // would leave the native window alive.
      base.Dispose(disposing);
    }
  }
}
