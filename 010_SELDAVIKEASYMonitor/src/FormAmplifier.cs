/*
 * Builds the amplifier configuration form for a two-channel MP85 device. The constructor keeps the
 * device and the three calling forms and shows the main form's wait cursor. It lets
 * InitializeComponent create the controls, then replaces their captions and the texts of several
 * option arrays with strings from the shared localization ResourceManager. It then clears each
 * channel's two-point calibration flag and runs that channel's calibration-mode click handler once
 * with null arguments before hiding the wait cursor. The fixed option arrays, SDO definitions,
 * worker-thread fields with their alive flags and the m-prefixed fields are declared here for the
 * whole partial class.
 */
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using SELDAVIK.MP85AToolkit;
using SELDAVIK.Communication;
using SELDAVIK.Communication.SDO;

namespace SELDAVIK.EASYMonitor
{
    /// <summary>
    /// Description résumée de FormAmplifier.
    /// </summary>
    public partial class FormAmplifier : System.Windows.Forms.Form
    {

        #region Variables
        /// <summary>
        /// Caption for the parameter-set number; the constructor replaces its text with the
        /// resource string for key "labelProgramnumberC".
        /// </summary>
        private System.Windows.Forms.Label labelProgramnumberC;
        /// <summary>
        /// Shows the active parameter number; the constructor blanks it only when the main form
        /// reports offline mode, otherwise it keeps the text InitializeComponent gave it.
        /// </summary>
        private System.Windows.Forms.Label LabelActualParameterNumber;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Point fields come in formatted and unformatted pairs; the same pattern repeats for point
        /// two of channel X and for both points of channel Y further down.
        /// </summary>
        private ClickableTextBox.ClickableTextBox clickableTextBoxPTX1formatted;
        private System.Windows.Forms.Label labelChannelX;
        private System.Windows.Forms.Label labeldim2;
        private ClickableTextBox.ClickableTextBox clickableTextBoxPTX1unformatted;
        private System.Windows.Forms.Label labelPoint1X;
        private System.Windows.Forms.Panel panel1;
        private ClickableTextBox.ClickableTextBox clickableTextBoxActualValueX;
        private System.Windows.Forms.Label labelActualValueX;
        private System.Windows.Forms.Panel panel2;
        private ClickableTextBox.ClickableTextBox clickableTextBoxActualValueY;
        private System.Windows.Forms.Label labelActualValueY;
        private ClickableTextBox.ClickableTextBox clickableTextBoxPTX2formatted;
        private System.Windows.Forms.Label labeldim4;
        private System.Windows.Forms.Label labeldim3;
        private ClickableTextBox.ClickableTextBox clickableTextBoxPTX2unformatted;
        private System.Windows.Forms.Label labelPoint2X;
        /// <summary>
        /// Low-pass filter selector; its caption label, labelLowPassFilter, is localized in the
        /// constructor while the box itself is left as InitializeComponent built it.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxFiltre;
        private System.Windows.Forms.Panel panel4;
        private ClickableTextBox.ClickableTextBox clickableTextBoxPTY2formatted;
        private System.Windows.Forms.Label labeldim8;
        private System.Windows.Forms.Label labeldim7;
        private ClickableTextBox.ClickableTextBox clickableTextBoxPTY2unformatted;
        private System.Windows.Forms.Label labelPoint2Y;
        private ClickableTextBox.ClickableTextBox clickableTextBoxPTY1formatted;
        private System.Windows.Forms.Label labelChannelY;
        private System.Windows.Forms.Label labeldim6;
        private System.Windows.Forms.Label labeldim5;
        private ClickableTextBox.ClickableTextBox clickableTextBoxPTY1unformatted;
        private System.Windows.Forms.Label labelPoint1Y;
        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick on the UI thread, so its handler can touch
        /// controls directly, unlike code running on the Thread fields declared below.
        /// </summary>
        private System.Windows.Forms.Timer timerUpdateValue;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label labelLowPassFilter;
        private System.Windows.Forms.Label labeldim11;
        private ClickableTextBox.ClickableTextBox clickableTextZeroX;
        private ClickableTextBox.ClickableTextBox clickableTextBoxZeroY;
        private System.Windows.Forms.Label labeldim12;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        /// <summary>
        /// Holds six tab pages whose captions are looked up with resource keys spelled exactly like
        /// the page fields, "tabPage1C" through "tabPage6C".
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1C;
        private System.Windows.Forms.TabPage tabPage2C;
        private System.Windows.Forms.TabPage tabPage3C;
        private System.Windows.Forms.TabPage tabPage4C;
        private System.Windows.Forms.TabPage tabPage5C;
        private System.Windows.Forms.Label labelInputChannelNameX;
        private System.Windows.Forms.Label labelTrasducerTypeX;
        private System.Windows.Forms.Label labelZeroIndexX;
        private System.Windows.Forms.Label labelTurnDirectionX;
        private System.Windows.Forms.Label labelBridgeVoltageX;
        private System.Windows.Forms.Label labelUnitX;
        private System.Windows.Forms.Label labelDecimalPointX;
        private System.Windows.Forms.Label labelMeasuringRangeX;
        private System.Windows.Forms.ComboBox comboBoxUnitX;
        private System.Windows.Forms.ComboBox comboBoxDecimalPointX;
        private System.Windows.Forms.ComboBox comboBoxMeasuringRangeX;
        private System.Windows.Forms.ComboBox comboBoxZeroIndexX;
        private System.Windows.Forms.ComboBox comboBoxTurnDirectionX;
        private System.Windows.Forms.ComboBox comboBoxBridgeExcitationX;
        private System.Windows.Forms.ComboBox comboBoxTransducerTypeX;
        private ClickableTextBox.ClickableTextBox clickableTextBoxChannelNameX;
        private System.Windows.Forms.Label labelSSIBaudRate;
        private System.Windows.Forms.Label labelSSIencodingX;
        private System.Windows.Forms.Label labelSSIresolutionX;
        private System.Windows.Forms.ComboBox comboBoxSSIBaudRate;
        private System.Windows.Forms.ComboBox comboBoxSSITransmitterEncodingX;
        private System.Windows.Forms.ComboBox comboBoxSSITransmitterResolutionX;
        private ClickableTextBox.ClickableTextBox clickableTextBoxChannelNameY;
        private System.Windows.Forms.ComboBox comboBoxUnitY;
        private System.Windows.Forms.ComboBox comboBoxDecimalPointY;
        private System.Windows.Forms.ComboBox comboBoxMeasuringRangeY;
        private System.Windows.Forms.ComboBox comboBoxZeroIndexY;
        private System.Windows.Forms.ComboBox comboBoxTurnDirectionY;
        private System.Windows.Forms.ComboBox comboBoxBridgeExcitationY;
        private System.Windows.Forms.ComboBox comboBoxTransducerTypeY;
        private System.Windows.Forms.Label labelUnitY;
        private System.Windows.Forms.Label labelDecimalPointY;
        private System.Windows.Forms.Label labelMeasuringRangeY;
        private System.Windows.Forms.Label labelZeroIndexY;
        private System.Windows.Forms.Label labelturnDirectionY;
        private System.Windows.Forms.Label labelBridgeVoltageY;
        private System.Windows.Forms.Label labelTransducerTypeY;
        private System.Windows.Forms.Label labelChannelNameY;
        private System.Windows.Forms.ComboBox comboBoxSSITransmitterEncodingY;
        private System.Windows.Forms.ComboBox comboBoxSSITransmitterResolutionY;
        private System.Windows.Forms.Label labelSSIencodingY;
        private System.Windows.Forms.Label labelSSIresolutionY;
        private System.Windows.Forms.TabPage tabPage6C;
        private System.Windows.Forms.Label labelErrorStatusChX;
        private System.Windows.Forms.Label labelErrorStatusChY;
        private System.Windows.Forms.Label labeldim1;
        private System.Windows.Forms.Label labelActualZeroX;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label labelCalibModeX;
        private System.Windows.Forms.Label labelActualZeroY;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label labelCalibModeY;
        private System.Windows.Forms.Label labelPoint2Xb;
        private System.Windows.Forms.Label labelPoint1Xb;
        private System.Windows.Forms.Label labelPoint2Yb;
        private System.Windows.Forms.Label labelPoint1Yb;
        /// <summary>
        /// Renvaren keyboard control created by InitializeComponent; the constructor does not touch
        /// it.
        /// </summary>
        private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;
        /// <summary>
        /// Of these Renvaren image buttons, the constructor localizes the text of buttonZeroX,
        /// buttonZeroY and both calibration-mode buttons; help, apply, save, close and the four
        /// calibration-point buttons keep their designer text.
        /// </summary>
        private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
        private Renvaren.Controls.OutlookControls.ImageButton buttonApplyC;
        private Renvaren.Controls.OutlookControls.ImageButton buttonSaveC;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCloseC;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCalibrationXpoint1;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCalibrationXpoint2;
        private Renvaren.Controls.OutlookControls.ImageButton buttonZeroY;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCalibrationYpoint2;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCalibrationYpoint1;
        private Renvaren.Controls.OutlookControls.ImageButton buttonZeroX;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCalibModeX;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCalibModeY;

        /// <summary>
        /// Fourteen cut-off labels in ascending order from 0.05Hz to 1000Hz; they are fixed strings
        /// and are not localized.
        /// </summary>
        private string[] mFilter = {"0.05Hz", "0.1Hz", "0.2Hz", "0.5Hz", "1Hz", "2Hz", "5Hz", "10Hz", "20Hz", "50Hz", "100Hz", "200Hz", "500Hz", "1000Hz"};
        /// <summary>
        /// Eight slots filled in the constructor from keys "mSensorType1" to "mSensorType8"; the
        /// array size and the number of assignments must change together, or the constructor throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string[] mSensorType = new string[8]; // Introduced for multilanguage support
        /// <summary>
        /// A single bridge supply option; it is a fixed string, not a resource lookup.
        /// </summary>
        private string[] mBridgeExcitation = { "2.5V" };
        /// <summary>
        /// Two slots, filled in the constructor from keys "mTurnDirection1" and "mTurnDirection2".
        /// </summary>
        private string[] mTurnDirection = new string[2]; // Introduced for multilanguage support
        /// <summary>
        /// Two slots, filled in the constructor from keys "mZeroIndex1" and "mZeroIndex2".
        /// </summary>
        private string[] mZeroIndex = new string[2]; // Introduced for multilanguage support
        /// <summary>
        /// Four fixed SSI resolution labels, not localized.
        /// </summary>
        private string[] mSSIResolution = {"SSI 12 bits", "SSI 13 bits", "SSI 24 bits", "SSI 25 bits"};
        /// <summary>
        /// Two slots, filled in the constructor from keys "mSSIEncoding1" and "mSSIEncoding2".
        /// </summary>
        private string[] mSSIEncoding = new string[2]; // Introduced for multilanguage support
        /// <summary>
        /// Four fixed SSI baud-rate labels in ascending order, shared by both channels.
        /// </summary>
        private string[] mSSIRate = {"100KB", "200KB", "500KB", "1000KB"};
        /// <summary>
        /// Three fixed measuring-range labels, not localized.
        /// </summary>
        private string[] mMeasuringRange = {"4mV/V", "100mV/V", "1000mv/V"};
        /// <summary>
        /// The index equals the number of decimal places: index 0 is "." with none, index 3 is
        /// ".000" with three, and index 5 is ".00000" with five.
        /// </summary>
        private string[] mDecimalPoint = {".", ".0", ".00", ".000", ".0000", ".00000"};
        /// <summary>
        /// Fixed unit labels shown the same in every language, including the final "No Unit" entry.
        /// </summary>
        private string[] mUnit = {"Kg", "g", "T", "KT", "lb", "oz",
                                  "N", "KN", "MN",
                                  "m", "cm", "mm", "inch",
                                  "s",
                                  "Pa", "hPa", "KPa", "MPa", "bar", "mbar", "psi",
                                  "rad", "deg",
                                  "imp", "Kimp", "%", "%.", "ppm",
                                  "A", "mA", "V", 
                                  "Nm", "KNm", "Ncm", "FTLB", "INLB", "inoz",
                                  "m/s",
                                  "HZ", "KHz", "1/s", "rpm", "Umin", "rd/s",
                                  "Km/h", "mph", "ft/s",
                                  "l/h", "l/mi",
                                  "S", 
                                  "W", "KW", "No Unit"};

        /// <summary>
        /// The device passed to the constructor; the constructor stores it but makes no call on it.
        /// </summary>
        private SELDAVIK.MP85AToolkit.MP85 mDevice;

        /// <summary>
        /// Decimal-point settings per channel as unsigned 16-bit numbers, matching the UInt16 SDO
        /// definitions declared next to them.
        /// </summary>
        private ushort DecimalPointX;
        private ushort DecimalPointY;
        /// <summary>
        /// SDO definitions typed as unsigned 16-bit values for the decimal points and 8-bit values
        /// for the zero commands below; the constructor assigns none of them.
        /// </summary>
        private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_DecimalPointX;
        private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_DecimalPointY;
        private SELDAVIK.Communication.SDO.DefinitionUInt8 SDO_MakeZeroX;
        private SELDAVIK.Communication.SDO.DefinitionUInt8 SDO_MakeZeroY;

        /// <summary>
        /// Filter setting as an unsigned 16-bit number, held beside its UInt16 SDO definition.
        /// </summary>
        private ushort Filter;
        private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_Filter;

        /// <summary>
        /// Point definitions carry no channel suffix, unlike the decimal-point and zero definitions
        /// above.
        /// </summary>
        private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_Point1;
        private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_Point2;

        /// <summary>
        /// Two-point calibration flags per channel; the constructor sets each to false right before
        /// calling that channel's calibration-mode click handler, so the handler sees false on its
        /// first run.
        /// </summary>
        private bool CalibMethodeX_2points;
        private bool CalibMethodeY_2points;
        private bool allowSpace;

        private string mDecimalPointX;
        private string mDecimalPointmVV;
        private string mDecimalPointY;

        /// <summary>
        /// Main form; it must not be null, because the constructor uses its wait cursor, its
        /// InTheAmplifierMenu flag and its OfflineMode property.
        /// </summary>
        private FormMain frmParent;
        /// <summary>
        /// Stored only; the constructor never dereferences it, so a null form is accepted here.
        /// </summary>
        private System.Windows.Forms.Form frmParent3;
        /// <summary>
        /// Public flag that the constructor leaves at its default of false.
        /// </summary>
        public bool ValueHasChanged;
        private int OriginalProgrammNumber;

        /// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadUpdateUIAmplifier;
        /// <summary>Flag witch inform about the statue of the thread UpdateUIAmplifier</summary>
        private bool mThreadUpdateUIAmplifierIsAlive;
        /// <summary>
        /// Plain string fields named after the dim labels, the zero text boxes and the channel
        /// labels; the constructor assigns none of them, so they start as null.
        /// </summary>
        private string mlabeldim2;
        private string mlabeldim6;
        private string mlabeldim1;
        private string mlabeldim5;
        private string mclickableTextZeroX;
        private string mclickableTextBoxZeroY;
        private int mOriginalProgrammNumber;
        private string mlabelChannelX;
        private string mlabelChannelY;

        /// <summary>
        /// Per-channel values of the MP85 toolkit enums; since the constructor sets none, each
        /// starts at the enum's zero value.
        /// </summary>
        private SELDAVIK.MP85AToolkit.SensorTypes tmpTypeX;
        private SELDAVIK.MP85AToolkit.SensorTypes tmpTypeY;
        private SELDAVIK.MP85AToolkit.TurnDirection tmpTurnX;
        private SELDAVIK.MP85AToolkit.TurnDirection tmpTurnY;
        private SELDAVIK.MP85AToolkit.ZeroIndex tmpZeroX;
        private SELDAVIK.MP85AToolkit.ZeroIndex tmpZeroY;
        private SELDAVIK.MP85AToolkit.ElectricalRanges tmpRangeX;
        private SELDAVIK.MP85AToolkit.ElectricalRanges tmpRangeY;
        private SELDAVIK.MP85AToolkit.Units tmpUnitX;
        private SELDAVIK.MP85AToolkit.Units tmpUnitY;
        private SELDAVIK.MP85AToolkit.SSIResolutions tmpSSIResolX;
        private SELDAVIK.MP85AToolkit.SSIResolutions tmpSSIResolY;
        private SELDAVIK.MP85AToolkit.SSICodings tmpSSICodingsX;
        private SELDAVIK.MP85AToolkit.SSICodings tmpSSICodingsY;
        /// <summary>
        /// One baud-rate value covers both channels, matching the single comboBoxSSIBaudRate
        /// selector.
        /// </summary>
        private SELDAVIK.MP85AToolkit.SSIBaudrates tmpSSIBaud;
		
		/// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadUpdateCalibX;
        /// <summary>Flag witch inform about the statue of the thread UpdateCalibX</summary>
        private bool mThreadUpdateCalibXIsAlive;
        /// <summary>
        /// Strings named after channel X's point text boxes; like the other m-prefixed strings they
        /// start as null.
        /// </summary>
        private string mclickableTextBoxPTX1formatted;
        private string mclickableTextBoxPTX1unformatted;
        private string mclickableTextBoxPTX2formatted;
        private string mclickableTextBoxPTX2unformatted;
        /// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadUpdateCalibY;
        /// <summary>Flag witch inform about the statue of the thread UpdateCalibY</summary>
        private bool mThreadUpdateCalibYIsAlive;
        /// <summary>
        /// The channel Y counterparts of the channel X point strings above.
        /// </summary>
        private string mclickableTextBoxPTY1formatted;
        private string mclickableTextBoxPTY1unformatted;
        private string mclickableTextBoxPTY2formatted;
        private string mclickableTextBoxPTY2unformatted;

        /// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadApplyAmplifier;
        /// <summary>Flag witch inform about the statue of the thread ApplyAmplifier</summary>
        private bool mThreadApplyAmplifierIsAlive;

        /// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadCurrentParameter;
        /// <summary>Flag witch inform about the statue of the thread CurrentParameter</summary>
        private bool mThreadCurrentParameterIsAlive;
        /// <summary>
        /// Starts at 0; the constructor does not set it.
        /// </summary>
        private int CurrentParameter;

        /// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadButtonSaveAmplifier;
        /// <summary>Flag witch inform about the statue of the thread ButtonSaveAmplifier</summary>
        private bool mThreadButtonSaveAmplifierIsAlive;
        /// <summary>
        /// Strings named after the zero text boxes, kept apart from mclickableTextZeroX and
        /// mclickableTextBoxZeroY above.
        /// </summary>
        private string mclickableTextZeroX2;
        private string mclickableTextZeroY2;

        /// <summary>Thread of this value for updating of the display</summary> 
        private System.Threading.Thread mThreadUpdateButtonZeroXAmplifier;
        /// <summary>Flag witch inform about the statue of the thread UpdateButtonZeroXAmplifier</summary>
        private bool mThreadUpdateButtonZeroXAmplifierIsAlive;

        /// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadUpdateButtonX1Amplifier;
        /// <summary>Flag witch inform about the statue of the thread UpdateButtonX1Amplifier</summary>
        private bool mThreadUpdateButtonX1AmplifierIsAlive;
        /// <summary>
        /// Strings named after point-one X text boxes, kept apart from the unsuffixed ones above.
        /// </summary>
        private string mclickableTextBoxPTX1formatted2;
        private string mclickableTextBoxPTX1unformatted2;

        /// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadUpdateButtonZeroYAmplifier;
        /// <summary>Flag witch inform about the statue of the thread UpdateButtonZeroYAmplifier</summary>
        private bool mThreadUpdateButtonZeroYAmplifierIsAlive;
        /// <summary>
        /// Strings named after point-two X text boxes, separate from the unsuffixed pair declared
        /// earlier.
        /// </summary>
        private string mclickableTextBoxPTX2formatted2;
        private string mclickableTextBoxPTX2unformatted2;

        /// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadUpdateButtonX2Amplifier;
        /// <summary>Flag witch inform about the statue of the thread UpdateButtonX2Amplifier</summary>
        private bool mThreadUpdateButtonX2AmplifierIsAlive;

        /// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadUpdateButtonY1Amplifier;
        /// <summary>Flag witch inform about the statue of the thread UpdateButtonY1Amplifier</summary>
        private bool mThreadUpdateButtonY1AmplifierIsAlive;

        /// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadUpdateButtonY2Amplifier;
        /// <summary>Flag witch inform about the statue of the thread UpdateButtonY2Amplifier</summary>
        private bool mThreadUpdateButtonY2AmplifierIsAlive;
        /// <summary>
        /// The channel Y counterparts of the suffixed point strings above.
        /// </summary>
        private string mclickableTextBoxPTY1formatted2;
        private string mclickableTextBoxPTY1unformatted2;
        private string mclickableTextBoxPTY2formatted2;
        private string mclickableTextBoxPTY2unformatted2;

        /// <summary>Thread of this value for updating of the display</summary> 
		private System.Threading.Thread mThreadUpdateFilter;
        /// <summary>Flag witch inform about the statue of the thread UpdateFilter</summary>
        private bool mThreadUpdateFilterIsAlive;

        /// <summary>
        /// Int fields named after the selection combo boxes, per channel; all start at 0 because
        /// the constructor assigns none.
        /// </summary>
        private int mcomboBoxTransducerTypeX;
        private int mcomboBoxTransducerTypeY;
        private int mcomboBoxTurnDirectionX;
        private int mcomboBoxTurnDirectionY;
        private int mcomboBoxZeroIndexX;
        private int mcomboBoxZeroIndexY;
        private int mcomboBoxMeasuringRangeX;
        private int mcomboBoxMeasuringRangeY;
        private int mcomboBoxUnitX;
        private int mcomboBoxUnitY;
        private int mcomboBoxSSITransmitterEncodingX;
        private int mcomboBoxSSITransmitterEncodingY;
        private int mcomboBoxSSITransmitterResolutionX;
        private int mcomboBoxSSITransmitterResolutionY;
        /// <summary>
        /// A single baud-rate field, matching the one shared comboBoxSSIBaudRate.
        /// </summary>
        private int mcomboBoxSSIBaudRate;
        /// <summary>
        /// Channel-name strings named after the name text boxes; both start as null.
        /// </summary>
        private string mclickableTextBoxChannelNameX;
        private string mclickableTextBoxChannelNameY;
        private int mcomboBoxDecimalPointX;
        private int mcomboBoxDecimalPointY;

        /// <summary>
        /// Stored only; the constructor never dereferences it, so null is accepted.
        /// </summary>
        private FormConnectionServoAndPLC frmParent2;

		/// <summary>
		/// Help dialog field; the constructor does not create it, so it stays null until it is
		/// assigned.
		/// </summary>
		private FormHelp mDlgHelp;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;
        #endregion

		/// <summary>
		/// Device is taken by ref but only read and never reassigned here, so the caller's variable
		/// is unchanged; frm must not be null, while frm2 and frm3 are only stored.
		/// </summary>
		public FormAmplifier(ref MP85 Device, FormMain frm, FormConnectionServoAndPLC frm2, Form frm3 )
		{
            mDevice = Device;
            frmParent = frm;
            frmParent2 = frm2;
            frmParent3 = frm3;

            // The wait cursor is shown before InitializeComponent because building the controls
            // keeps the UI thread busy; Refresh makes it draw now instead of after the constructor
            // returns.
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

            // information for automatic return function
            frmParent.InTheAmplifierMenu = true;
            // This must follow InitializeComponent: the control fields have no initializers and
            // the constructor assigns none of them, so before that call they are null and setting
            // Text would throw NullReferenceException.
            tabPage1C.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("tabPage1C");
            tabPage2C.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("tabPage2C");
            tabPage3C.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("tabPage3C");
            tabPage4C.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("tabPage4C");
            tabPage5C.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("tabPage5C");
            tabPage6C.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("tabPage6C");
            labelChannelX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelChannelX");
            // Both channels use the same point keys, so labelPoint1X and labelPoint1Y, and
            // likewise the b labels, always get identical text.
            labelPoint1X.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelPoint1_Manual");
            labelPoint1Xb.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelPoint1_b_Manual");
            labelPoint2X.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelPoint2_Manual");
            labelPoint2Xb.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelPoint2_b_Manual");
            labelPoint1Y.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelPoint1_Manual");
            labelPoint1Yb.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelPoint1_b_Manual");
            labelPoint2Y.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelPoint2_Manual");
            labelPoint2Yb.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelPoint2_b_Manual");
            labelActualValueX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelActualValueX");
            // The zero buttons get per-channel keys, unlike the shared point keys above.
            buttonZeroX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("buttonZeroX");
            labelProgramnumberC.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelProgramnumberC");
            labelChannelY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelChannelY");
            labelActualValueY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelActualValueY");
            buttonZeroY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("buttonZeroY");
            labelLowPassFilter.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelLowPassFilter");
            labelInputChannelNameX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelInputChannelNameX");
            labelTrasducerTypeX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelTrasducerTypeX");
            labelBridgeVoltageX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelBridgeVoltageX");
            labelTurnDirectionX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelTurnDirectionX");
            labelZeroIndexX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelZeroIndexX");
            labelMeasuringRangeX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelMeasuringRangeX");
            labelDecimalPointX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelDecimalPointX");
            labelUnitX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelUnitX");
            labelChannelNameY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelChannelNameY");
            labelTransducerTypeY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelTransducerTypeY");
            labelBridgeVoltageY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelBridgeVoltageY");
            labelturnDirectionY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelturnDirectionY");
            labelZeroIndexY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelZeroIndexY");
            labelMeasuringRangeY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelMeasuringRangeY");
            labelDecimalPointY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelDecimalPointY");
            labelUnitY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelUnitY");
            labelSSIresolutionX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelSSIresolutionX");
            labelSSIencodingX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelSSIencodingX");
            labelSSIresolutionY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelSSIresolutionY");
            labelSSIencodingY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelSSIencodingY");
            labelSSIBaudRate.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelSSIBaudRate");
            // Changed to support multilanguage
            mSensorType[0] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mSensorType1");
            // Slot n takes key number n+1: mSensorType[0] gets "mSensorType1" and mSensorType[7]
            // gets "mSensorType8", the last slot of the eight-element array.
            mSensorType[1] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mSensorType2");
            mSensorType[2] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mSensorType3");
            mSensorType[3] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mSensorType4");
            mSensorType[4] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mSensorType5");
            mSensorType[5] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mSensorType6");
            mSensorType[6] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mSensorType7");
            mSensorType[7] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mSensorType8");
            // The option arrays are filled after the labels but before the calibration-mode
            // handlers run, so those handlers can read the localized entries.
            mTurnDirection[0] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mTurnDirection1");
            mTurnDirection[1] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mTurnDirection2");
            mZeroIndex[0] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mZeroIndex1");
            mZeroIndex[1] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mZeroIndex2");
            mSSIEncoding[0] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mSSIEncoding1");
            mSSIEncoding[1] = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("mSSIEncoding2");
            // Both channels share key "labelActualZero", and both calibration-mode captions below
            // share "labelCalibMode".
            labelActualZeroX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelActualZero");
            labelActualZeroY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelActualZero");
            labelCalibModeX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelCalibMode");
            labelCalibModeY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelCalibMode");
            // Both calibration-mode buttons start with the text for key "buttonCalibModeManual";
            // the click handlers run after this, so any text they assign replaces it.
            buttonCalibModeX.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("buttonCalibModeManual");
            buttonCalibModeY.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("buttonCalibModeManual");

            // The flag is cleared first, then the handler is called with a null sender and null
            // EventArgs, so it must not dereference either argument; this reuses the button's
            // click logic for channel X at start-up.
            CalibMethodeX_2points = false;
            buttonCalibModeX_Click(null, null);

            // Same start-up sequence for channel Y, run after channel X has been handled.
            CalibMethodeY_2points = false;
            buttonCalibModeY_Click(null, null);

            // frm is the same object as frmParent; in offline mode the active-parameter label is
            // blanked, otherwise it keeps its designer text.
            if (frm.OfflineMode)
            {
                LabelActualParameterNumber.Text = "";
            }

            // Hide is reached only if nothing above throws; an exception in InitializeComponent, a
            // resource lookup or a click handler leaves the main form's wait cursor shown.
            frmParent.mWaitCursor.Hide();
            frmParent.mWaitCursor.Refresh();
		}

    }
}
