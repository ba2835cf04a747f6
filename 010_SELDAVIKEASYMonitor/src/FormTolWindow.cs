using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using SELDAVIK.MP85AToolkit;

using SELDAVIK.Communication;
using SELDAVIK.Communication.SDO;

using CompactFramework.Utilities.Localization;

using Renvaren.Controls.KeyboardPro;

using SELDAVIK.Common.Types;


namespace SELDAVIK.EASYMonitor
{
	/// <summary>
	/// Description résumée de Fenetre.
	/// </summary>
	public class FormTolWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label LabelActualParameterNumber;
		private System.Windows.Forms.Label labelProgramNumber;
		private ClickableTextBox.ClickableTextBox labelWindowName;
		public ClickableTextBox.ClickableTextBox clickableTextBoxBLY;
		public ClickableTextBox.ClickableTextBox clickableTextBoxTLY;
		public ClickableTextBox.ClickableTextBox clickableTextBoxBLX;
		public ClickableTextBox.ClickableTextBox clickableTextBoxBRX;
		public ClickableTextBox.ClickableTextBox clickableTextBoxBRY;
		public ClickableTextBox.ClickableTextBox clickableTextBoxTRY;
		private System.Windows.Forms.Label labelUnitChannelY;
		private System.Windows.Forms.Label labelUnitChannelX;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Timer timerCloseAllWindows;
		public System.Windows.Forms.CheckBox checkBoxXYmean;
		public System.Windows.Forms.CheckBox checkBoxYmax;
		public System.Windows.Forms.CheckBox checkBoxYmin;
		public System.Windows.Forms.CheckBox checkBoxXmax;
		public System.Windows.Forms.CheckBox checkBoxXmin;
		public System.Windows.Forms.CheckBox checkBoxDontEvaluateExit;
		public System.Windows.Forms.CheckBox checkBoxTotalResult;
		public System.Windows.Forms.CheckBox checkBoxActive;
		public System.Windows.Forms.Label label_rel_abs;
		private const string CHAR = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		private const int base10 = 10;
		private const int asciiDiff = 48;
		private char[] cHexa = {'A','B','C','D','E','F'};
		private int[] iHexaNumeric = {10,11,12,13,14,15};
		private int[] iHexaIndices = {0,1,2,3,4,5};

		public ClickableTextBox.ClickableTextBox clickableTextBoxTLX;
		public ClickableTextBox.ClickableTextBox clickableTextBoxTRX;
		ComboBox comboBoxToleranceWindow;
		System.Windows.Forms.Timer timerCheckProgramNumber;
		OpenNETCF.Windows.Forms.GroupBox groupBoxWindowNumber;
		OpenNETCF.Windows.Forms.GroupBox labelStatistics;
		OpenNETCF.Windows.Forms.GroupBox labelWindowName2;
		Renvaren.Controls.OutlookControls.ImageButton buttonCloseTolWin;
		Renvaren.Controls.OutlookControls.ImageButton buttonSaveTolWin;
		Renvaren.Controls.OutlookControls.ImageButton buttonApply;
		Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
		Renvaren.Controls.OutlookControls.ImageButton buttonDelete;
        Renvaren.Controls.OutlookControls.ImageButton buttonToleranceWindowDown;
        Renvaren.Controls.OutlookControls.ImageButton buttonToleranceWindowUp;
        Renvaren.Controls.OutlookControls.ImageButton imageButtonDown;
        Renvaren.Controls.OutlookControls.ImageButton imageButtonUp;
        Renvaren.Controls.OutlookControls.ImageButton imageButtonRight;
        Renvaren.Controls.OutlookControls.ImageButton imageButtonLeft;
        Renvaren.Controls.OutlookControls.ImageButton buttonCopyY;
        Renvaren.Controls.OutlookControls.ImageButton buttonCopyX;
        Renvaren.Controls.OutlookControls.ImageButton buttonWindowType;
        Renvaren.Controls.OutlookControls.ImageButton buttonOption;
        Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;

        /// <summary>
        /// Child dialogs opened by buttonOption_Click and buttonWindowType_Click, kept so that
        /// FormFenetre_Closing and timer1_Tick can close whichever is still open.
        /// </summary>
        private FormTolWindowOption mFormFenetreOption;
		private FormTolWindowType mFormFenetreType;
		/// <summary>
		/// Evaluation type of the loaded window; when it is CONSTANT, UpdateToleranceWindowDepended
		/// relabels the Xmin and Ymax checkboxes and disables Xmax, Ymin and XYmean.
		/// </summary>
		public SELDAVIK.MP85AToolkit.Window.enEvaluationType mEvaluationType;
		/// <summary>
		/// Device handle given by the caller; every read and write in this form goes through it,
		/// from the UI thread or from one of the workers.
		/// </summary>
		private MP85 mDevice;
		private bool mIsInitializing;
		private bool mIsVisible;
		/// <summary>
		/// Type of each of the nine device window slots, index 0 to 8, filled by
		/// ThreadUpdateUITolWindow; InitUI lists slot i+1 in the combo box only when entry i is
		/// TOLERANCE.
		/// </summary>
		private WindowTypes[] mWindowType;
		// Statistiques
		private string StatisticMinXbin ="";
		private string StatisticMaxXbin = "";
		private string StatisticMaxYbin = "";
		private string StatisticMinYbin = "";
		/// <summary>
		/// Raw statistics words read from subindices 14 to 17 of the selected window's object, and
		/// rebuilt from the bit strings by buttonApply_Click_1 before ThreadApplyParameter writes
		/// them.
		/// </summary>
		private ushort StatisticMinX = 0;
		private ushort StatisticMaxX = 0;
		private ushort StatisticMaxY = 0;
		private ushort StatisticMinY = 0;
		/// <summary>
		/// Number of decimal places for each channel, read from object 8480; InitUI turns values 1
		/// to 5 into format strings such as 0.000, and any other value leaves the format string as
		/// it was.
		/// </summary>
		private ushort DecimalPointX = 0;
		private ushort DecimalPointY = 0;
		
		// SDO Channel X
		private DefinitionUInt16 SDO_StatisticMinX;
		private DefinitionUInt16 SDO_StatisticMaxX;
		private DefinitionUInt16 SDO_StatisticMaxY;
		private DefinitionUInt16 SDO_StatisticMinY;
		private DefinitionUInt16 SDO_DecimalPointX;
		private DefinitionUInt16 SDO_DecimalPointY;
		/// <summary>
		/// Subindex 13 of the same per-window object; its word is read as the window mode, whose
		/// bits give the mean and real-time flags.
		/// </summary>
		public  DefinitionUInt16 SDO_WindowMode;

		/// <summary>
		/// Relative mode word at object 10576 subindex 20 and its four-character bit string; it is
		/// read only when the window has a relative axis, and written back under the same
		/// condition.
		/// </summary>
		public DefinitionUInt16 SDO_RelativeMode;
		public ushort mRelativeMode = 0;
		public string mRelativemodeBIN ="";

		/// <summary>
		/// Window properties of the loaded window. ThreadApplyParameter writes IsRespectOrder,
		/// IsActivateNextOnExitOfPreviousWindow, isXrelative and isYrelative back to the device,
		/// and buttonApply_Click_1 packs IsMeanWindow and isRealTimeWindow into the window mode
		/// word.
		/// </summary>
		public bool IsMeanWindow = false;
		public bool isRealTimeWindow = false;
		public bool IsRespectOrder = false;
		public bool IsActivateNextOnExitOfPreviousWindow = false;
		public bool isXrelative = false;
		public bool isYrelative = false;

		/// <summary>
		/// Window mode word of the selected window and its 14-character bit string, bit 0 first;
		/// character 1 is taken as the real-time bit and character 9 as the mean bit.
		/// </summary>
		public ushort mWindowMode = 0;
		public string mWindowsModeBIN = "";

		/// <summary>
		/// Relative sub-mode flags decoded from mRelativemodeBIN: for X, character 0 sets the first
		/// flag, else character 1 the second; for Y, character 2, else character 3. All four are
		/// cleared before each read.
		/// </summary>
		public bool mXRELTOPOSITION = false;
		public bool mXRELTOSTARTATEDGE = false;
		public bool mYRELATIVEMAX = false;
		public bool mYRELATIVEMEAN = false;

		/// <summary>
		/// Relative offset and trigger level, read with each window, handed to FormTolWindowOption,
		/// and written back by ThreadApplyParameter only while isXrelative is set; otherwise zero
		/// is written for both.
		/// </summary>
		public float mXRelativeOffset;
		public float mYTriggerLevel;

		/// <summary>
		/// Format strings for X and Y coordinates built by InitUI; while empty, float.ToString uses
		/// its general format.
		/// </summary>
		public string mDecimalPointX = "";
		public string mDecimalPointY = "";

		private ushort mParameterSet = 0;

		// ThreadUpdateUITolWindow
		private FormMain frmParent;
		/// <summary>
		/// Form that is activated and brought to the front when this dialog closes.
		/// </summary>
		private System.Windows.Forms.Form frmParent2;
		/// <summary>
		/// Each worker thread has an IsAlive flag set before Start and cleared in the worker's
		/// finally; a start is skipped while the flag is still set, and the caller then uses
		/// whatever the staging fields hold.
		/// </summary>
		private System.Threading.Thread mThreadUpdateUITolWindow;
		private bool mThreadUpdateUITolWindowIsAlive;
		/// <summary>
		/// Loop counter used by ThreadUpdateUITolWindow to walk the nine slots.
		/// </summary>
		private uint ToleranceWindowIndex = 0;
		/// <summary>
		/// Unit texts of channels X and Y as shown on the unit labels, copied by InitUI after the
		/// worker has read them.
		/// </summary>
		public string mdimX = "";
		public string mdimY = "";

		/// <summary>
		/// Device window index (0..8) of the selected entry, whose slot number the combo box shows;
		/// the workers and the child dialogs use it. InitUI selects it as a combo position.
		/// </summary>
		public ushort mToleranceWindowIndex = 0;
		/// <summary>
		/// Dirty flag set by every edit handler; while set, the timer enables Apply, and switching
		/// windows or closing asks for confirmation first. It is cleared at the end of a load,
		/// after Apply and after a delete.
		/// </summary>
		public bool ValueHasChanged = false;
		/// <summary>
		/// Combo index of the window currently shown in the controls; a refused switch puts the
		/// selection back to it.
		/// </summary>
		private int InitialWindowNumberIndex = 0;
		/// <summary>
		/// Re-entrancy guard: set before this code changes SelectedIndex itself, so the nested
		/// change event skips loading and only clears it again.
		/// </summary>
		private bool DoNotReadValue = false;

		// ThreadUpdateToleranceWindowDepended
		private int OriginalProgrammNumber = 0;
		/// <summary>
		/// Values staged on a worker thread and copied into the controls on the UI thread after
		/// Join, so the controls are filled from the UI thread.
		/// </summary>
		private string mlabelUnitChannelX = "";
		private string mlabelUnitChannelY = "";
		private System.Threading.Thread mThreadUpdateToleranceWindowDepended;
		private bool mThreadUpdateToleranceWindowDependedIsAlive;
		/// <summary>
		/// Allowed entry and exit sides as enSides flags; the four side buttons edit them,
		/// UpdateXYbox uses them to hide boxes, and buttonApply_Click_1 copies them into the
		/// statistics bits.
		/// </summary>
		public enSides EntryStatus;
		public enSides ExitStatus;
		private string mLabelActualParameterNumber = "";
		public string mlabelWindowName = "";
		// ComboBoxIndexChanged
		private string mclickableTextBoxBLX = "";
		private string mclickableTextBoxBLY = "";
		private string mclickableTextBoxBRX = "";
		private string mclickableTextBoxBRY = "";
		private string mclickableTextBoxTLY = "";
		private string mclickableTextBoxTRY = "";
		private string mclickableTextBoxTLX = "";
		private string mclickableTextBoxTRX = "";
		private bool mcheckBoxActive;
		private bool mcheckBoxTotalResult;
		private bool mcheckBoxDontEvaluateExit;

		// ThreadWriteToMP85WindowParameter
		private System.Threading.Thread mThreadWriteToMP85WindowParameter;
		private bool mThreadWriteToMP85WindowParameterIsAlive;
		/// <summary>
		/// Arguments of WriteToMP85WindowParameter, copied here because ThreadStart passes none to
		/// the worker.
		/// </summary>
		private float mValueTLY;
		private float mValueTLX;
		private float mValueTRY;
		private float mValueTRX;
		private float mValueBLY;
		private float mValueBLX;
		private float mValueBRY;
		private float mValueBRX;
		private string mValueName = "";
		/// <summary>
		/// Window index for the coordinate write, set by WriteToMP85WindowParameter from its
		/// argument.
		/// </summary>
		private int mToleranceWindowIndex2;

		// ThreadSaveParameter
		private System.Threading.Thread mThreadSaveParameter;
		private bool mThreadSaveParameterIsAlive;

		// ThreadApplyParameter
		private System.Threading.Thread mThreadApplyParameter;
		private bool mThreadApplyParameterIsAlive;

		// ThreadDelete
		private System.Threading.Thread mThreadDeleteWindow;
		private bool mThreadDeleteWindowIsAlive;

		// timer1
		private System.Threading.Thread mThreadCurrentParameter;
		private bool mThreadCurrentParameterIsAlive;
		/// <summary>
		/// Parameter set read by ThreadCurrentParameter for the check in the combo change handler.
		/// </summary>
		private int mCurrentParameterset = 0;

		// Button Help
		private FormHelp mDlgHelp;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Stores the device and both parent forms, builds the controls and sets the localized
		/// captions while the parent's wait cursor is shown; the device is first read in
		/// FormFenetre_Load, not here.
		/// </summary>
		public FormTolWindow(ref MP85 Device, FormMain frm, System.Windows.Forms.Form frm2)
		{
			frmParent2 = frm2;

			frmParent = frm;

			frmParent.mWaitCursor.Show();
			frmParent.mWaitCursor.Refresh();

			mDevice = Device;
			mToleranceWindowIndex = 0;
			InitializeComponent();

			// labelProgramNumber
			labelProgramNumber.Text = ResourceManager.Instance.GetString("labelProgramNumber");

			//checkBoxActive
			checkBoxActive.Text = ResourceManager.Instance.GetString("checkBoxActive");

			//checkBoxTotalResult
			checkBoxTotalResult.Text = ResourceManager.Instance.GetString("checkBoxTotalResult");

			//checkBoxDontEvaluateExit
			checkBoxDontEvaluateExit.Text = ResourceManager.Instance.GetString("checkBoxDontEvaluateExit");

			//labelStatistics
			labelStatistics.Text = ResourceManager.Instance.GetString("labelStatistics");

			// checkBoxXmin
			checkBoxXmin.Text = ResourceManager.Instance.GetString("checkBoxXmin");

			// checkBoxXmax
			checkBoxXmax.Text = ResourceManager.Instance.GetString("checkBoxXmax");

			// checkBoxYmin
			checkBoxYmin.Text = ResourceManager.Instance.GetString("checkBoxYmin");

			// checkBoxYmax
			checkBoxYmax.Text = ResourceManager.Instance.GetString("checkBoxYmax");

			// checkBoxXYmean
			checkBoxXYmean.Text = ResourceManager.Instance.GetString("checkBoxXYmean");

			// labelWindowName2
			labelWindowName2.Text = ResourceManager.Instance.GetString("labelWindowName2");

			// buttonWindowType
			buttonWindowType.Text = ResourceManager.Instance.GetString("buttonWindowType");

			// buttonOption
			buttonOption.Text = ResourceManager.Instance.GetString("buttonOption");

			// buttonCopyY
			buttonCopyY.Text = ResourceManager.Instance.GetString("buttonCopy");

			// buttonCopyX
			buttonCopyX.Text = ResourceManager.Instance.GetString("buttonCopy");

			// groupBoxWindowNumber
			groupBoxWindowNumber.Text = ResourceManager.Instance.GetString("groupBoxWindowNumber");

			// FormFenetre
			Text = ResourceManager.Instance.GetString("FormTolWindow");

			frmParent.mWaitCursor.Hide();
			frmParent.mWaitCursor.Refresh();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the layout and wires the events: all eight coordinate boxes share the numeric
		/// keyboard, textBox_KeyDown and the numeric KeyPress filter, the name box uses the text
		/// keyboard and the letter filter, the combo's SelectedValueChanged drives loading, and
		/// timerCheckProgramNumber ticks every 1000 ms.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTolWindow));
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin1 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin2 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin3 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin4 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin5 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin6 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin7 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin8 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin9 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin10 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin11 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			this.LabelActualParameterNumber = new System.Windows.Forms.Label();
			this.labelProgramNumber = new System.Windows.Forms.Label();
			this.clickableTextBoxTLX = new ClickableTextBox.ClickableTextBox();
			this.clickableTextBoxTRX = new ClickableTextBox.ClickableTextBox();
			this.labelUnitChannelY = new System.Windows.Forms.Label();
			this.labelUnitChannelX = new System.Windows.Forms.Label();
			this.clickableTextBoxBLY = new ClickableTextBox.ClickableTextBox();
			this.clickableTextBoxTLY = new ClickableTextBox.ClickableTextBox();
			this.clickableTextBoxBLX = new ClickableTextBox.ClickableTextBox();
			this.clickableTextBoxBRX = new ClickableTextBox.ClickableTextBox();
			this.clickableTextBoxBRY = new ClickableTextBox.ClickableTextBox();
			this.clickableTextBoxTRY = new ClickableTextBox.ClickableTextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.imageButtonRight = new Renvaren.Controls.OutlookControls.ImageButton();
			this.imageButtonDown = new Renvaren.Controls.OutlookControls.ImageButton();
			this.imageButtonUp = new Renvaren.Controls.OutlookControls.ImageButton();
			this.imageButtonLeft = new Renvaren.Controls.OutlookControls.ImageButton();
			this.label_rel_abs = new System.Windows.Forms.Label();
			this.labelWindowName = new ClickableTextBox.ClickableTextBox();
			this.checkBoxDontEvaluateExit = new System.Windows.Forms.CheckBox();
			this.checkBoxTotalResult = new System.Windows.Forms.CheckBox();
			this.checkBoxXYmean = new System.Windows.Forms.CheckBox();
			this.checkBoxYmax = new System.Windows.Forms.CheckBox();
			this.checkBoxYmin = new System.Windows.Forms.CheckBox();
			this.checkBoxXmax = new System.Windows.Forms.CheckBox();
			this.checkBoxXmin = new System.Windows.Forms.CheckBox();
			this.checkBoxActive = new System.Windows.Forms.CheckBox();
			this.timerCloseAllWindows = new System.Windows.Forms.Timer();
			this.comboBoxToleranceWindow = new System.Windows.Forms.ComboBox();
			this.timerCheckProgramNumber = new System.Windows.Forms.Timer();
			this.groupBoxWindowNumber = new OpenNETCF.Windows.Forms.GroupBox();
			this.buttonToleranceWindowDown = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonToleranceWindowUp = new Renvaren.Controls.OutlookControls.ImageButton();
			this.labelStatistics = new OpenNETCF.Windows.Forms.GroupBox();
			this.labelWindowName2 = new OpenNETCF.Windows.Forms.GroupBox();
			this.buttonCopyY = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonCopyX = new Renvaren.Controls.OutlookControls.ImageButton();
			this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
			this.buttonCloseTolWin = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonSaveTolWin = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonApply = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonHelp = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonDelete = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonWindowType = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonOption = new Renvaren.Controls.OutlookControls.ImageButton();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonUp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonLeft)).BeginInit();
			this.groupBoxWindowNumber.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonToleranceWindowDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonToleranceWindowUp)).BeginInit();
			this.labelStatistics.SuspendLayout();
			this.labelWindowName2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonCopyY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonCopyX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonCloseTolWin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonSaveTolWin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonApply)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonDelete)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonWindowType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonOption)).BeginInit();
			this.SuspendLayout();
			// 
			// LabelActualParameterNumber
			// 
			this.LabelActualParameterNumber.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.LabelActualParameterNumber.Location = new System.Drawing.Point(726, 71);
			this.LabelActualParameterNumber.Name = "LabelActualParameterNumber";
			this.LabelActualParameterNumber.Size = new System.Drawing.Size(65, 35);
			this.LabelActualParameterNumber.Text = "label1";
			// 
			// labelProgramNumber
			// 
			this.labelProgramNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.labelProgramNumber.Location = new System.Drawing.Point(581, 78);
			this.labelProgramNumber.Name = "labelProgramNumber";
			this.labelProgramNumber.Size = new System.Drawing.Size(141, 20);
			this.labelProgramNumber.Text = "_labelProgramNumber";
			this.labelProgramNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// clickableTextBoxTLX
			// 
			this.clickableTextBoxTLX.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxTLX.Location = new System.Drawing.Point(117, 118);
			this.clickableTextBoxTLX.Name = "clickableTextBoxTLX";
			this.clickableTextBoxTLX.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxTLX.TabIndex = 61;
			this.clickableTextBoxTLX.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxTLX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.clickableTextBoxTLX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// clickableTextBoxTRX
			// 
			this.clickableTextBoxTRX.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxTRX.Location = new System.Drawing.Point(306, 118);
			this.clickableTextBoxTRX.Name = "clickableTextBoxTRX";
			this.clickableTextBoxTRX.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxTRX.TabIndex = 60;
			this.clickableTextBoxTRX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.clickableTextBoxTRX.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxTRX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.clickableTextBoxTRX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// labelUnitChannelY
			// 
			this.labelUnitChannelY.BackColor = System.Drawing.Color.Navy;
			this.labelUnitChannelY.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelUnitChannelY.ForeColor = System.Drawing.Color.White;
			this.labelUnitChannelY.Location = new System.Drawing.Point(410, 246);
			this.labelUnitChannelY.Name = "labelUnitChannelY";
			this.labelUnitChannelY.Size = new System.Drawing.Size(77, 37);
			this.labelUnitChannelY.Text = "UnitY";
			// 
			// labelUnitChannelX
			// 
			this.labelUnitChannelX.BackColor = System.Drawing.Color.Navy;
			this.labelUnitChannelX.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelUnitChannelX.ForeColor = System.Drawing.Color.White;
			this.labelUnitChannelX.Location = new System.Drawing.Point(248, 365);
			this.labelUnitChannelX.Name = "labelUnitChannelX";
			this.labelUnitChannelX.Size = new System.Drawing.Size(53, 32);
			this.labelUnitChannelX.Text = "UnitX";
			this.labelUnitChannelX.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// clickableTextBoxBLY
			// 
			this.clickableTextBoxBLY.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxBLY.Location = new System.Drawing.Point(13, 312);
			this.clickableTextBoxBLY.Name = "clickableTextBoxBLY";
			this.clickableTextBoxBLY.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxBLY.TabIndex = 21;
			this.clickableTextBoxBLY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.clickableTextBoxBLY.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxBLY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.clickableTextBoxBLY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// clickableTextBoxTLY
			// 
			this.clickableTextBoxTLY.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxTLY.Location = new System.Drawing.Point(13, 162);
			this.clickableTextBoxTLY.Name = "clickableTextBoxTLY";
			this.clickableTextBoxTLY.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxTLY.TabIndex = 20;
			this.clickableTextBoxTLY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.clickableTextBoxTLY.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxTLY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.clickableTextBoxTLY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// clickableTextBoxBLX
			// 
			this.clickableTextBoxBLX.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxBLX.Location = new System.Drawing.Point(117, 359);
			this.clickableTextBoxBLX.Name = "clickableTextBoxBLX";
			this.clickableTextBoxBLX.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxBLX.TabIndex = 19;
			this.clickableTextBoxBLX.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxBLX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.clickableTextBoxBLX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// clickableTextBoxBRX
			// 
			this.clickableTextBoxBRX.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxBRX.Location = new System.Drawing.Point(307, 359);
			this.clickableTextBoxBRX.Name = "clickableTextBoxBRX";
			this.clickableTextBoxBRX.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxBRX.TabIndex = 18;
			this.clickableTextBoxBRX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.clickableTextBoxBRX.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxBRX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.clickableTextBoxBRX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// clickableTextBoxBRY
			// 
			this.clickableTextBoxBRY.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxBRY.Location = new System.Drawing.Point(410, 314);
			this.clickableTextBoxBRY.Name = "clickableTextBoxBRY";
			this.clickableTextBoxBRY.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxBRY.TabIndex = 17;
			this.clickableTextBoxBRY.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxBRY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.clickableTextBoxBRY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// clickableTextBoxTRY
			// 
			this.clickableTextBoxTRY.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxTRY.Location = new System.Drawing.Point(410, 162);
			this.clickableTextBoxTRY.Name = "clickableTextBoxTRY";
			this.clickableTextBoxTRY.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxTRY.TabIndex = 16;
			this.clickableTextBoxTRY.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxTRY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.clickableTextBoxTRY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.imageButtonRight);
			this.panel2.Controls.Add(this.imageButtonDown);
			this.panel2.Controls.Add(this.imageButtonUp);
			this.panel2.Controls.Add(this.imageButtonLeft);
			this.panel2.Controls.Add(this.label_rel_abs);
			this.panel2.Location = new System.Drawing.Point(144, 163);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(260, 190);
			// 
			// imageButtonRight
			// 
			this.imageButtonRight.AutoTransparent = false;
			this.imageButtonRight.BorderColor = System.Drawing.Color.DimGray;
			this.imageButtonRight.BorderCornerSize = 0;
			this.imageButtonRight.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imageButtonRight.ImageDefault")));
			this.imageButtonRight.ImageDisabled = ImageManager1.GetImage("MyIcons.empty");
			this.imageButtonRight.ImageMargin = imageMargin1;
			this.imageButtonRight.ImagePressed = ((System.Drawing.Image)(resources.GetObject("imageButtonRight.ImagePressed")));
			this.imageButtonRight.Location = new System.Drawing.Point(184, 55);
			this.imageButtonRight.Name = "imageButtonRight";
			this.imageButtonRight.PressedBackColor = System.Drawing.Color.DimGray;
			this.imageButtonRight.Size = new System.Drawing.Size(80, 80);
			this.imageButtonRight.StretchImage = true;
			this.imageButtonRight.TabIndex = 225;
			this.imageButtonRight.Click += new System.EventHandler(this.imageButtonRight_Click);
			// 
			// imageButtonDown
			// 
			this.imageButtonDown.AutoTransparent = false;
			this.imageButtonDown.BorderColor = System.Drawing.Color.DimGray;
			this.imageButtonDown.BorderCornerSize = 0;
			this.imageButtonDown.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imageButtonDown.ImageDefault")));
			this.imageButtonDown.ImageDisabled = ImageManager1.GetImage("MyIcons.empty");
			this.imageButtonDown.ImageMargin = imageMargin2;
			this.imageButtonDown.ImagePressed = ((System.Drawing.Image)(resources.GetObject("imageButtonDown.ImagePressed")));
			this.imageButtonDown.Location = new System.Drawing.Point(90, 114);
			this.imageButtonDown.Name = "imageButtonDown";
			this.imageButtonDown.PressedBackColor = System.Drawing.Color.DimGray;
			this.imageButtonDown.Size = new System.Drawing.Size(80, 80);
			this.imageButtonDown.StretchImage = true;
			this.imageButtonDown.TabIndex = 227;
			this.imageButtonDown.Click += new System.EventHandler(this.imageButtonDown_Click);
			// 
			// imageButtonUp
			// 
			this.imageButtonUp.AutoTransparent = false;
			this.imageButtonUp.BorderColor = System.Drawing.Color.DimGray;
			this.imageButtonUp.BorderCornerSize = 0;
			this.imageButtonUp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imageButtonUp.ImageDefault")));
			this.imageButtonUp.ImageDisabled = ImageManager1.GetImage("MyIcons.empty");
			this.imageButtonUp.ImageMargin = imageMargin3;
			this.imageButtonUp.ImagePressed = ((System.Drawing.Image)(resources.GetObject("imageButtonUp.ImagePressed")));
			this.imageButtonUp.Location = new System.Drawing.Point(90, -4);
			this.imageButtonUp.Name = "imageButtonUp";
			this.imageButtonUp.PressedBackColor = System.Drawing.Color.DimGray;
			this.imageButtonUp.Size = new System.Drawing.Size(80, 80);
			this.imageButtonUp.StretchImage = true;
			this.imageButtonUp.TabIndex = 226;
			this.imageButtonUp.Click += new System.EventHandler(this.imageButtonUp_Click);
			// 
			// imageButtonLeft
			// 
			this.imageButtonLeft.AutoTransparent = false;
			this.imageButtonLeft.BorderColor = System.Drawing.Color.DimGray;
			this.imageButtonLeft.BorderCornerSize = 0;
			this.imageButtonLeft.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imageButtonLeft.ImageDefault")));
			this.imageButtonLeft.ImageDisabled = ImageManager1.GetImage("MyIcons.empty");
			this.imageButtonLeft.ImageMargin = imageMargin4;
			this.imageButtonLeft.ImagePressed = ((System.Drawing.Image)(resources.GetObject("imageButtonLeft.ImagePressed")));
			this.imageButtonLeft.Location = new System.Drawing.Point(-4, 55);
			this.imageButtonLeft.Name = "imageButtonLeft";
			this.imageButtonLeft.PressedBackColor = System.Drawing.Color.DimGray;
			this.imageButtonLeft.Size = new System.Drawing.Size(80, 80);
			this.imageButtonLeft.StretchImage = true;
			this.imageButtonLeft.TabIndex = 224;
			this.imageButtonLeft.Click += new System.EventHandler(this.imageButtonLeft_Click);
			// 
			// label_rel_abs
			// 
			this.label_rel_abs.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.label_rel_abs.Location = new System.Drawing.Point(60, 83);
			this.label_rel_abs.Name = "label_rel_abs";
			this.label_rel_abs.Size = new System.Drawing.Size(140, 25);
			this.label_rel_abs.Text = "ABS";
			this.label_rel_abs.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelWindowName
			// 
			this.labelWindowName.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.labelWindowName.Location = new System.Drawing.Point(13, 29);
			this.labelWindowName.Name = "labelWindowName";
			this.labelWindowName.Size = new System.Drawing.Size(288, 30);
			this.labelWindowName.TabIndex = 10;
			this.labelWindowName.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowName_Clicked);
			this.labelWindowName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.labelWindowName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_WithChar);
			// 
			// checkBoxDontEvaluateExit
			// 
			this.checkBoxDontEvaluateExit.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.checkBoxDontEvaluateExit.ForeColor = System.Drawing.Color.White;
			this.checkBoxDontEvaluateExit.Location = new System.Drawing.Point(347, 68);
			this.checkBoxDontEvaluateExit.Name = "checkBoxDontEvaluateExit";
			this.checkBoxDontEvaluateExit.Size = new System.Drawing.Size(210, 20);
			this.checkBoxDontEvaluateExit.TabIndex = 75;
			this.checkBoxDontEvaluateExit.Text = "_checkBoxDontEvaluateExit";
			this.checkBoxDontEvaluateExit.CheckStateChanged += new System.EventHandler(this.checkBoxDontEvaluateExit_CheckStateChanged);
			// 
			// checkBoxTotalResult
			// 
			this.checkBoxTotalResult.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.checkBoxTotalResult.ForeColor = System.Drawing.Color.White;
			this.checkBoxTotalResult.Location = new System.Drawing.Point(347, 42);
			this.checkBoxTotalResult.Name = "checkBoxTotalResult";
			this.checkBoxTotalResult.Size = new System.Drawing.Size(210, 20);
			this.checkBoxTotalResult.TabIndex = 74;
			this.checkBoxTotalResult.Text = "_checkBoxTotalResult";
			this.checkBoxTotalResult.CheckStateChanged += new System.EventHandler(this.checkBoxTotalResult_CheckStateChanged);
			// 
			// checkBoxXYmean
			// 
			this.checkBoxXYmean.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.checkBoxXYmean.ForeColor = System.Drawing.Color.White;
			this.checkBoxXYmean.Location = new System.Drawing.Point(13, 161);
			this.checkBoxXYmean.Name = "checkBoxXYmean";
			this.checkBoxXYmean.Size = new System.Drawing.Size(209, 20);
			this.checkBoxXYmean.TabIndex = 70;
			this.checkBoxXYmean.Text = "_checkBoxXYmean";
			this.checkBoxXYmean.Click += new System.EventHandler(this.checkBoxXYmean_Click);
			// 
			// checkBoxYmax
			// 
			this.checkBoxYmax.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.checkBoxYmax.ForeColor = System.Drawing.Color.White;
			this.checkBoxYmax.Location = new System.Drawing.Point(13, 130);
			this.checkBoxYmax.Name = "checkBoxYmax";
			this.checkBoxYmax.Size = new System.Drawing.Size(209, 20);
			this.checkBoxYmax.TabIndex = 69;
			this.checkBoxYmax.Text = "_checkBoxYmax";
			this.checkBoxYmax.Click += new System.EventHandler(this.checkBoxYmax_Click);
			// 
			// checkBoxYmin
			// 
			this.checkBoxYmin.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.checkBoxYmin.ForeColor = System.Drawing.Color.White;
			this.checkBoxYmin.Location = new System.Drawing.Point(13, 99);
			this.checkBoxYmin.Name = "checkBoxYmin";
			this.checkBoxYmin.Size = new System.Drawing.Size(209, 20);
			this.checkBoxYmin.TabIndex = 68;
			this.checkBoxYmin.Text = "_checkBoxYmin";
			this.checkBoxYmin.Click += new System.EventHandler(this.checkBoxYmin_Click);
			// 
			// checkBoxXmax
			// 
			this.checkBoxXmax.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.checkBoxXmax.ForeColor = System.Drawing.Color.White;
			this.checkBoxXmax.Location = new System.Drawing.Point(13, 67);
			this.checkBoxXmax.Name = "checkBoxXmax";
			this.checkBoxXmax.Size = new System.Drawing.Size(209, 20);
			this.checkBoxXmax.TabIndex = 67;
			this.checkBoxXmax.Text = "_checkBoxXmax";
			this.checkBoxXmax.Click += new System.EventHandler(this.checkBoxXmax_Click);
			// 
			// checkBoxXmin
			// 
			this.checkBoxXmin.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.checkBoxXmin.ForeColor = System.Drawing.Color.White;
			this.checkBoxXmin.Location = new System.Drawing.Point(13, 36);
			this.checkBoxXmin.Name = "checkBoxXmin";
			this.checkBoxXmin.Size = new System.Drawing.Size(209, 20);
			this.checkBoxXmin.TabIndex = 66;
			this.checkBoxXmin.Text = "_checkBoxXmin";
			this.checkBoxXmin.Click += new System.EventHandler(this.checkBoxXmin_Click);
			// 
			// checkBoxActive
			// 
			this.checkBoxActive.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.checkBoxActive.ForeColor = System.Drawing.Color.White;
			this.checkBoxActive.Location = new System.Drawing.Point(347, 16);
			this.checkBoxActive.Name = "checkBoxActive";
			this.checkBoxActive.Size = new System.Drawing.Size(210, 20);
			this.checkBoxActive.TabIndex = 62;
			this.checkBoxActive.Text = "_checkBoxActive";
			this.checkBoxActive.Click += new System.EventHandler(this.checkBoxActive_Click);
			// 
			// timerCloseAllWindows
			// 
			this.timerCloseAllWindows.Interval = 5000;
			// 
			// comboBoxToleranceWindow
			// 
			this.comboBoxToleranceWindow.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
			this.comboBoxToleranceWindow.Location = new System.Drawing.Point(13, 30);
			this.comboBoxToleranceWindow.Name = "comboBoxToleranceWindow";
			this.comboBoxToleranceWindow.Size = new System.Drawing.Size(64, 42);
			this.comboBoxToleranceWindow.TabIndex = 88;
			this.comboBoxToleranceWindow.SelectedValueChanged += new System.EventHandler(this.comboBoxToleranceWindow_SelectedIndexChanged);
			// 
			// timerCheckProgramNumber
			// 
			this.timerCheckProgramNumber.Interval = 1000;
			this.timerCheckProgramNumber.Tick += new System.EventHandler(this.timerCheckProgramNumber_Tick);
			// 
			// groupBoxWindowNumber
			// 
			this.groupBoxWindowNumber.BackColor = System.Drawing.Color.Navy;
			this.groupBoxWindowNumber.Controls.Add(this.buttonToleranceWindowDown);
			this.groupBoxWindowNumber.Controls.Add(this.comboBoxToleranceWindow);
			this.groupBoxWindowNumber.Controls.Add(this.buttonToleranceWindowUp);
			this.groupBoxWindowNumber.ForeColor = System.Drawing.Color.White;
			this.groupBoxWindowNumber.Location = new System.Drawing.Point(569, 117);
			this.groupBoxWindowNumber.Name = "groupBoxWindowNumber";
			this.groupBoxWindowNumber.Size = new System.Drawing.Size(225, 90);
			this.groupBoxWindowNumber.TabIndex = 93;
			this.groupBoxWindowNumber.Text = "_groupBoxWindowNumber";
			// 
			// buttonToleranceWindowDown
			// 
			this.buttonToleranceWindowDown.AutoTransparent = false;
			this.buttonToleranceWindowDown.BorderColor = System.Drawing.Color.DimGray;
			this.buttonToleranceWindowDown.BorderCornerSize = 0;
			this.buttonToleranceWindowDown.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonToleranceWindowDown.ImageDefault")));
			this.buttonToleranceWindowDown.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonToleranceWindowDown.ImageDisabled")));
			this.buttonToleranceWindowDown.ImageMargin = imageMargin5;
			this.buttonToleranceWindowDown.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonToleranceWindowDown.ImagePressed")));
			this.buttonToleranceWindowDown.Location = new System.Drawing.Point(157, 21);
			this.buttonToleranceWindowDown.Name = "buttonToleranceWindowDown";
			this.buttonToleranceWindowDown.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonToleranceWindowDown.Size = new System.Drawing.Size(59, 59);
			this.buttonToleranceWindowDown.StretchImage = true;
			this.buttonToleranceWindowDown.TabIndex = 223;
			this.buttonToleranceWindowDown.Click += new System.EventHandler(this.buttonToleranceWindowDown_Click);
			// 
			// buttonToleranceWindowUp
			// 
			this.buttonToleranceWindowUp.AutoTransparent = false;
			this.buttonToleranceWindowUp.BorderColor = System.Drawing.Color.DimGray;
			this.buttonToleranceWindowUp.BorderCornerSize = 0;
			this.buttonToleranceWindowUp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonToleranceWindowUp.ImageDefault")));
			this.buttonToleranceWindowUp.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonToleranceWindowUp.ImageDisabled")));
			this.buttonToleranceWindowUp.ImageMargin = imageMargin6;
			this.buttonToleranceWindowUp.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonToleranceWindowUp.ImagePressed")));
			this.buttonToleranceWindowUp.Location = new System.Drawing.Point(92, 21);
			this.buttonToleranceWindowUp.Name = "buttonToleranceWindowUp";
			this.buttonToleranceWindowUp.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonToleranceWindowUp.Size = new System.Drawing.Size(59, 59);
			this.buttonToleranceWindowUp.StretchImage = true;
			this.buttonToleranceWindowUp.TabIndex = 222;
			this.buttonToleranceWindowUp.Click += new System.EventHandler(this.buttonToleranceWindowUp_Click);
			// 
			// labelStatistics
			// 
			this.labelStatistics.BackColor = System.Drawing.Color.Navy;
			this.labelStatistics.Controls.Add(this.checkBoxXYmean);
			this.labelStatistics.Controls.Add(this.checkBoxXmin);
			this.labelStatistics.Controls.Add(this.checkBoxYmax);
			this.labelStatistics.Controls.Add(this.checkBoxXmax);
			this.labelStatistics.Controls.Add(this.checkBoxYmin);
			this.labelStatistics.ForeColor = System.Drawing.Color.White;
			this.labelStatistics.Location = new System.Drawing.Point(569, 213);
			this.labelStatistics.Name = "labelStatistics";
			this.labelStatistics.Size = new System.Drawing.Size(225, 199);
			this.labelStatistics.TabIndex = 77;
			this.labelStatistics.Text = "_labelStatistics";
			// 
			// labelWindowName2
			// 
			this.labelWindowName2.BackColor = System.Drawing.Color.Navy;
			this.labelWindowName2.Controls.Add(this.buttonCopyY);
			this.labelWindowName2.Controls.Add(this.buttonCopyX);
			this.labelWindowName2.Controls.Add(this.checkBoxDontEvaluateExit);
			this.labelWindowName2.Controls.Add(this.labelWindowName);
			this.labelWindowName2.Controls.Add(this.panel2);
			this.labelWindowName2.Controls.Add(this.checkBoxTotalResult);
			this.labelWindowName2.Controls.Add(this.clickableTextBoxTRY);
			this.labelWindowName2.Controls.Add(this.checkBoxActive);
			this.labelWindowName2.Controls.Add(this.clickableTextBoxBRY);
			this.labelWindowName2.Controls.Add(this.clickableTextBoxTLX);
			this.labelWindowName2.Controls.Add(this.clickableTextBoxBRX);
			this.labelWindowName2.Controls.Add(this.clickableTextBoxTRX);
			this.labelWindowName2.Controls.Add(this.clickableTextBoxBLX);
			this.labelWindowName2.Controls.Add(this.labelUnitChannelY);
			this.labelWindowName2.Controls.Add(this.clickableTextBoxTLY);
			this.labelWindowName2.Controls.Add(this.clickableTextBoxBLY);
			this.labelWindowName2.Controls.Add(this.labelUnitChannelX);
			this.labelWindowName2.ForeColor = System.Drawing.Color.White;
			this.labelWindowName2.Location = new System.Drawing.Point(3, 3);
			this.labelWindowName2.Name = "labelWindowName2";
			this.labelWindowName2.Size = new System.Drawing.Size(560, 409);
			this.labelWindowName2.TabIndex = 94;
			this.labelWindowName2.Text = "_labelWindowName2";
			// 
			// buttonCopyY
			// 
			this.buttonCopyY.AutoTransparent = false;
			this.buttonCopyY.BorderCornerSize = 1;
			this.buttonCopyY.FocusedBackColor = System.Drawing.Color.Navy;
			this.buttonCopyY.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.buttonCopyY.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.buttonCopyY.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
			this.buttonCopyY.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCopyY.ImageDefault")));
			this.buttonCopyY.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonCopyY.ImageDisabled")));
			this.buttonCopyY.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCopyY.ImagePressed")));
			this.buttonCopyY.Location = new System.Drawing.Point(85, 227);
			this.buttonCopyY.Name = "buttonCopyY";
			this.buttonCopyY.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonCopyY.PressedBorderColor = System.Drawing.Color.LightGray;
			this.buttonCopyY.PressedForeColor = System.Drawing.Color.White;
			this.buttonCopyY.Size = new System.Drawing.Size(53, 60);
			this.buttonCopyY.StretchImage = true;
			this.buttonCopyY.TabIndex = 249;
			this.buttonCopyY.Text = "_buttonCopyY";
			this.buttonCopyY.Click += new System.EventHandler(this.buttonCopyY_Click);
			// 
			// buttonCopyX
			// 
			this.buttonCopyX.AutoTransparent = false;
			this.buttonCopyX.BorderCornerSize = 1;
			this.buttonCopyX.FocusedBackColor = System.Drawing.Color.Navy;
			this.buttonCopyX.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.buttonCopyX.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.buttonCopyX.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
			this.buttonCopyX.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCopyX.ImageDefault")));
			this.buttonCopyX.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonCopyX.ImageDisabled")));
			this.buttonCopyX.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCopyX.ImagePressed")));
			this.buttonCopyX.Location = new System.Drawing.Point(248, 97);
			this.buttonCopyX.Name = "buttonCopyX";
			this.buttonCopyX.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonCopyX.PressedBorderColor = System.Drawing.Color.LightGray;
			this.buttonCopyX.PressedForeColor = System.Drawing.Color.White;
			this.buttonCopyX.Size = new System.Drawing.Size(53, 60);
			this.buttonCopyX.StretchImage = true;
			this.buttonCopyX.TabIndex = 248;
			this.buttonCopyX.Text = "_buttonCopyX";
			this.buttonCopyX.Click += new System.EventHandler(this.buttonCopyX_Click);
			// 
			// buttonCloseTolWin
			// 
			this.buttonCloseTolWin.AutoTransparent = false;
			this.buttonCloseTolWin.BorderColor = System.Drawing.Color.DimGray;
			this.buttonCloseTolWin.BorderCornerSize = 0;
			this.buttonCloseTolWin.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCloseTolWin.ImageDefault")));
			this.buttonCloseTolWin.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonCloseTolWin.ImageDisabled")));
			this.buttonCloseTolWin.ImageMargin = imageMargin7;
			this.buttonCloseTolWin.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCloseTolWin.ImagePressed")));
			this.buttonCloseTolWin.Location = new System.Drawing.Point(735, 418);
			this.buttonCloseTolWin.Name = "buttonCloseTolWin";
			this.buttonCloseTolWin.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonCloseTolWin.Size = new System.Drawing.Size(59, 59);
			this.buttonCloseTolWin.StretchImage = true;
			this.buttonCloseTolWin.TabIndex = 220;
			this.buttonCloseTolWin.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonSaveTolWin
			// 
			this.buttonSaveTolWin.AutoTransparent = false;
			this.buttonSaveTolWin.BorderColor = System.Drawing.Color.DimGray;
			this.buttonSaveTolWin.BorderCornerSize = 0;
			this.buttonSaveTolWin.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonSaveTolWin.ImageDefault")));
			this.buttonSaveTolWin.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonSaveTolWin.ImageDisabled")));
			this.buttonSaveTolWin.ImageMargin = imageMargin8;
			this.buttonSaveTolWin.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonSaveTolWin.ImagePressed")));
			this.buttonSaveTolWin.Location = new System.Drawing.Point(670, 418);
			this.buttonSaveTolWin.Name = "buttonSaveTolWin";
			this.buttonSaveTolWin.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonSaveTolWin.Size = new System.Drawing.Size(59, 59);
			this.buttonSaveTolWin.StretchImage = true;
			this.buttonSaveTolWin.TabIndex = 219;
			this.buttonSaveTolWin.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.AutoTransparent = false;
			this.buttonApply.BorderColor = System.Drawing.Color.DimGray;
			this.buttonApply.BorderCornerSize = 0;
			this.buttonApply.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonApply.ImageDefault")));
			this.buttonApply.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonApply.ImageDisabled")));
			this.buttonApply.ImageMargin = imageMargin9;
			this.buttonApply.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonApply.ImagePressed")));
			this.buttonApply.Location = new System.Drawing.Point(605, 418);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonApply.Size = new System.Drawing.Size(59, 59);
			this.buttonApply.StretchImage = true;
			this.buttonApply.TabIndex = 218;
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click_1);
			// 
			// buttonHelp
			// 
			this.buttonHelp.AutoTransparent = false;
			this.buttonHelp.BorderColor = System.Drawing.Color.DimGray;
			this.buttonHelp.BorderCornerSize = 0;
			this.buttonHelp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDefault")));
			this.buttonHelp.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDisabled")));
			this.buttonHelp.ImageMargin = imageMargin10;
			this.buttonHelp.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImagePressed")));
			this.buttonHelp.Location = new System.Drawing.Point(475, 418);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonHelp.Size = new System.Drawing.Size(59, 59);
			this.buttonHelp.StretchImage = true;
			this.buttonHelp.TabIndex = 217;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.AutoTransparent = false;
			this.buttonDelete.BorderColor = System.Drawing.Color.DimGray;
			this.buttonDelete.BorderCornerSize = 0;
			this.buttonDelete.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonDelete.ImageDefault")));
			this.buttonDelete.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonDelete.ImageDisabled")));
			this.buttonDelete.ImageMargin = imageMargin11;
			this.buttonDelete.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonDelete.ImagePressed")));
			this.buttonDelete.Location = new System.Drawing.Point(540, 418);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonDelete.Size = new System.Drawing.Size(59, 59);
			this.buttonDelete.StretchImage = true;
			this.buttonDelete.TabIndex = 221;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonWindowType
			// 
			this.buttonWindowType.AutoTransparent = false;
			this.buttonWindowType.BorderCornerSize = 1;
			this.buttonWindowType.FocusedBackColor = System.Drawing.Color.Navy;
			this.buttonWindowType.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.buttonWindowType.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.buttonWindowType.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
			this.buttonWindowType.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonWindowType.ImageDefault")));
			this.buttonWindowType.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonWindowType.ImageDisabled")));
			this.buttonWindowType.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonWindowType.ImagePressed")));
			this.buttonWindowType.Location = new System.Drawing.Point(26, 418);
			this.buttonWindowType.Name = "buttonWindowType";
			this.buttonWindowType.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonWindowType.PressedBorderColor = System.Drawing.Color.LightGray;
			this.buttonWindowType.PressedForeColor = System.Drawing.Color.White;
			this.buttonWindowType.Size = new System.Drawing.Size(120, 50);
			this.buttonWindowType.TabIndex = 249;
			this.buttonWindowType.Text = "_buttonWindowType";
			this.buttonWindowType.Click += new System.EventHandler(this.buttonWindowType_Click);
			// 
			// buttonOption
			// 
			this.buttonOption.AutoTransparent = false;
			this.buttonOption.BorderCornerSize = 1;
			this.buttonOption.FocusedBackColor = System.Drawing.Color.Navy;
			this.buttonOption.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.buttonOption.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.buttonOption.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
			this.buttonOption.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonOption.ImageDefault")));
			this.buttonOption.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonOption.ImageDisabled")));
			this.buttonOption.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonOption.ImagePressed")));
			this.buttonOption.Location = new System.Drawing.Point(152, 418);
			this.buttonOption.Name = "buttonOption";
			this.buttonOption.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonOption.PressedBorderColor = System.Drawing.Color.LightGray;
			this.buttonOption.PressedForeColor = System.Drawing.Color.White;
			this.buttonOption.Size = new System.Drawing.Size(120, 50);
			this.buttonOption.TabIndex = 250;
			this.buttonOption.Text = "_buttonOption";
			this.buttonOption.Click += new System.EventHandler(this.buttonOption_Click);
			// 
			// FormTolWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Desktop;
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.ControlBox = false;
			this.Controls.Add(this.buttonOption);
			this.Controls.Add(this.buttonWindowType);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonSaveTolWin);
			this.Controls.Add(this.buttonCloseTolWin);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.labelWindowName2);
			this.Controls.Add(this.labelStatistics);
			this.Controls.Add(this.groupBoxWindowNumber);
			this.Controls.Add(this.labelProgramNumber);
			this.Controls.Add(this.LabelActualParameterNumber);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTolWindow";
			this.Text = "_FormTolWindow";
			this.Load += new System.EventHandler(this.FormFenetre_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormFenetre_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTolWindow_KeyDown);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imageButtonRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonUp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonLeft)).EndInit();
			this.groupBoxWindowNumber.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonToleranceWindowDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonToleranceWindowUp)).EndInit();
			this.labelStatistics.ResumeLayout(false);
			this.labelWindowName2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonCopyY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonCopyX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonCloseTolWin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonSaveTolWin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonApply)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonDelete)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonWindowType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonOption)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region PrivateSubInitUI
		/// <summary>
		/// Rebuilds the dialog from the device: reads the basics on a worker, fills the combo box
		/// and selects mToleranceWindowIndex, which fires the combo's change event and so loads
		/// that window. Also called after a delete, with the combo cleared beforehand.
		/// </summary>
		private void InitUI()
		{
			frmParent.mWaitCursor.Show();
			frmParent.mWaitCursor.Refresh();

			mIsInitializing = true;

			// Apply and Save start disabled: the timer enables Apply once an edit exists, and
			// Apply enables Save.
			buttonSaveTolWin.Enabled = false;
			buttonApply.Enabled = false;
			buttonCloseTolWin.Enabled = true;

			// Definitions for both decimal points and the relative mode do not depend on the
			// window; the per-window ones are built for each selected window.
			SDO_DecimalPointX = new DefinitionUInt16((ushort) 8480, (byte) 1, Access.RW);
			SDO_DecimalPointY = new DefinitionUInt16((ushort) 8480, (byte) 2, Access.RW);
			SDO_RelativeMode = new DefinitionUInt16((ushort)10576, (byte) 20, Access.RW);
			
			
				// Offline nothing is read, so the combo stays empty and the offline branch below
				// runs.
				if (mDevice.IsConnected)
				{
					if (!this.mThreadUpdateUITolWindowIsAlive)
					{
						// Joined at once, because the lines that follow read the fields this
						// worker fills.
						this.mThreadUpdateUITolWindow = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadUpdateUITolWindow));
						this.mThreadUpdateUITolWindow.Name = "ThreadUpdateUITolWindow";
						this.mThreadUpdateUITolWindowIsAlive = true;
						this.mThreadUpdateUITolWindow.Start();
						  this.mThreadUpdateUITolWindow.Join();
					}

					LabelActualParameterNumber.Text = OriginalProgrammNumber.ToString();

					labelUnitChannelX.Text = mlabelUnitChannelX;
					labelUnitChannelY.Text = mlabelUnitChannelY;
					mdimX = labelUnitChannelX.Text;
					mdimY = labelUnitChannelY.Text;

					// je vérifie les Window Type
					for (int i = 1; i <= 9L; i++)
					{
						// Slot numbers are listed 1-based and slots of other types are left out;
						// for example types TOLERANCE, other, TOLERANCE give the items 1 and 3.
						if (mWindowType[i - 1] == WindowTypes.TOLERANCE)
						{
							comboBoxToleranceWindow.Items.Add(i);
						}
					}
				}

				// je set le decimalpoint de X
				if (DecimalPointX == 1)
				{
					// Example: DecimalPointX 3 gives 0.000, so a coordinate of 12.5 is shown as
					// 12.500.
					mDecimalPointX = "0.0";
				}
				if (DecimalPointX == 2)
				{
					mDecimalPointX = "0.00";
				}
				if (DecimalPointX == 3)
				{
					mDecimalPointX = "0.000";
				}
				if (DecimalPointX == 4)
				{
					mDecimalPointX = "0.0000";
				}
				if (DecimalPointX == 5)
				{
					mDecimalPointX = "0.00000";
				}

				// je set le decimalpoint de Y
				if (DecimalPointY == 1)
				{
					mDecimalPointY = "0.0";
				}
				if (DecimalPointY == 2)
				{
					mDecimalPointY = "0.00";
				}
				if (DecimalPointY == 3)
				{
					mDecimalPointY = "0.000";
				}
				if (DecimalPointY == 4)
				{
					mDecimalPointY = "0.0000";
				}
				if (DecimalPointY == 5)
				{
					mDecimalPointY = "0.00000";
				}

				// Initialisation ComboBox 
				if (comboBoxToleranceWindow.Items.Count > 0)
				{
					// Sélection Tol Window
					comboBoxToleranceWindow.SelectedIndex = mToleranceWindowIndex;
				}
				// FRAME
				else if (!frmParent.OfflineMode)
				{
						// Online but with no tolerance window: every editing control is emptied
						// and disabled, the centre label shows XXX and Type, Option and Delete are
						// off; Close and Help stay usable.
						buttonToleranceWindowUp.Enabled = false;
						buttonToleranceWindowDown.Enabled = false;

						labelWindowName.Text = "";
						labelWindowName.Enabled = false;
						clickableTextBoxBLX.Text = "";
						clickableTextBoxBLX.Enabled = false;
						clickableTextBoxBLY.Text = "";
						clickableTextBoxBLY.Enabled = false;
						clickableTextBoxBRX.Text = "";
						clickableTextBoxBRX.Enabled = false;
						clickableTextBoxBRY.Text = "";
						clickableTextBoxBRY.Enabled = false;
						clickableTextBoxTLY.Text = "";
						clickableTextBoxTLY.Enabled = false;
						clickableTextBoxTRY.Text = "";
						clickableTextBoxTRY.Enabled = false;
						clickableTextBoxTLX.Text = "";
						clickableTextBoxTLX.Enabled = false;
						clickableTextBoxTRX.Text = "";
						clickableTextBoxTRX.Enabled = false;

						//CheckBox
						checkBoxActive.Checked = false;
						checkBoxActive.Enabled = false;

						checkBoxDontEvaluateExit.Checked = false;
						checkBoxDontEvaluateExit.Enabled = false;

						checkBoxTotalResult.Checked = false;
						checkBoxTotalResult.Enabled = false;

						checkBoxXmax.Checked = false;
						checkBoxXmax.Enabled = false;

						checkBoxXmin.Checked = false;
						checkBoxXmin.Enabled = false;

						checkBoxYmax.Checked = false;
						checkBoxYmax.Enabled = false;

						checkBoxYmin.Checked = false;
						checkBoxYmin.Enabled = false;

						checkBoxXYmean.Checked = false;
						checkBoxXYmean.Enabled = false;

						label_rel_abs.Text = "XXX";

						buttonCopyY.Enabled = false;

						buttonCopyX.Enabled = false;

						buttonWindowType.Enabled = false;

						buttonOption.Enabled = false;

						buttonDelete.Enabled = false;
				}
				// Initialisation Setting
				else if (frmParent.OfflineMode)
				{
					// Fonction pas disponible en Offline
					buttonCopyY.Enabled = false;

					// Offline: device actions are disabled, while the coordinate boxes,
					// checkboxes, CopyX and the Type and Option buttons keep their state; the
					// program number label is emptied.
					buttonDelete.Enabled = false;

					buttonToleranceWindowUp.Enabled = false;
					buttonToleranceWindowDown.Enabled = false;

					buttonSaveTolWin.Enabled = false;
					buttonApply.Enabled = false;

					LabelActualParameterNumber.Text = "";
				}

				mIsInitializing = false;

				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
		}
		#endregion
		#region ThreadUpdateUITolWindow
		/// <summary>
		/// Worker for InitUI: reads both decimal points, the current parameter set, the two unit
		/// strings and the type of all nine windows. On a timeout or missing resource it starts the
		/// parent's NotAus thread, but only when the parent's flag shows none running; any other
		/// exception is only logged, and fields not yet reached keep their previous values.
		/// </summary>
		private void ThreadUpdateUITolWindow()
		{
			try
			{
				DecimalPointX = mDevice.Connection.ReadSDO(SDO_DecimalPointX);
				DecimalPointY = mDevice.Connection.ReadSDO(SDO_DecimalPointY);
				// This snapshot becomes OriginalProgrammNumber, the number every later action is
				// checked against.
				OriginalProgrammNumber = mDevice.CurrentParameterset;
				mlabelUnitChannelX = mDevice.ChannelX.Scaling.PhysicalUnit + "";
				mlabelUnitChannelY = mDevice.ChannelY.Scaling.PhysicalUnit + "";

				mWindowType = new WindowTypes[9L];

				ToleranceWindowIndex = 0;

				while (ToleranceWindowIndex < 9)
				{
					mWindowType[ToleranceWindowIndex] = mDevice.Evaluation.ToleranceWindows[ToleranceWindowIndex].WindowType;

					ToleranceWindowIndex++;
				}
			}
            catch (SELDAVIK.Communication.Connection.TimeoutException e)
            {
                 // The parent's flag is raised before the stop thread starts, so a failure in
                 // another worker meanwhile does not start a second one.
                 if (frmParent.mThreadNotAusSopIsAlive==false)
                 {
                 frmParent.mThreadNotAusSopIsAlive = true;
     
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateUITolWindow()");

                    frmParent.ExceptionOrigine = "ThreadUpdateUITolWindow()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                 }
                
           }  
            catch (System.Resources.MissingManifestResourceException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateUITolWindow()");

                    frmParent.ExceptionOrigine = "ThreadUpdateUITolWindow()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateUITolWindow()");
			}
			finally
			{
				// Cleared in finally so InitUI can start the worker again, even after a failure.
				mThreadUpdateUITolWindowIsAlive = false;
			}
		}
		#endregion




		#region TextBox_KeyDown

		/// <summary>
		/// Performs Backspace, Delete and paste by hand on the sender's text; the KeyPress filters
		/// swallow the Backspace and Ctrl+V characters, so these edits happen here. Each branch
		/// marks the form dirty.
		/// </summary>
		private void textBox_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			TextBox TextBox = (System.Windows.Forms.TextBox) sender;

			// Effacer avec la touche back space
			if (e.KeyCode == Keys.Back)
			{
				if (TextBox.Text.Length > 0)
				{
					ValueHasChanged = true;
					// Zone sélectionnée
					if (TextBox.SelectionLength > 0)
					{
						int CursPos = TextBox.SelectionStart;
						// Backspace over a selection removes just the selection and leaves the
						// caret where the selection started.
						TextBox.Text = TextBox.Text.Substring(0, TextBox.SelectionStart) + TextBox.Text.Substring(TextBox.SelectionStart + TextBox.SelectionLength);
						if (TextBox.Text.Length > 0)
						{
							//Curseur position 
							TextBox.SelectionStart = CursPos;
						}
						else
						{
							return;
						}
                    }
					// Zone non sélectionnée
					else if (TextBox.SelectionStart > 0)
					{
						// No selection: removes the character left of the caret. Example: 12.5
						// with the caret at 2 becomes 1.5 with the caret at 1. With the caret at 0
						// nothing changes.
						int CursPos = TextBox.SelectionStart;
						// Curseur à la fin
						if (TextBox.SelectionStart == TextBox.Text.Length)
						{
							TextBox.Text = TextBox.Text.Substring(0, TextBox.Text.Length - 1);
						}
						// Curseur PAS à la fin
						else
						{
							// SelectionLength is 0 here, so this joins the text before the removed
							// character with the text from the caret on.
							TextBox.Text = TextBox.Text.Substring(0, TextBox.SelectionStart - 1) + TextBox.Text.Substring(TextBox.SelectionStart + TextBox.SelectionLength);
						}


						if (TextBox.Text.Length > 0)
						{
							// Curseur position
							TextBox.SelectionStart = CursPos - 1;
						}
						else
						{
							return;
						}
					}
				}
			}
            // Delete
			else if (e.KeyCode == Keys.Delete)
			{
				if (TextBox.Text.Length > 0)
				{
					ValueHasChanged = true;
					// Curseur à la fin
					if (TextBox.SelectionStart == TextBox.Text.Length)
					{
						// Delete with the caret at the end removes the last character only while
						// Shift is held.
						if (e.Shift)
						{
							TextBox.Text = TextBox.Text.Substring(0, TextBox.Text.Length - 1);
						}
					}
					// Curseur avant la fin
					else
					{
						// Zone selectionnée
						if (TextBox.SelectionLength != 0)
						{
							// Delete over a selection removes the selected text.
							string leftpart = TextBox.Text.Substring(0, TextBox.SelectionStart);
							string rightpart = TextBox.Text.Substring(TextBox.SelectionStart + TextBox.SelectionLength);
							string temp = leftpart + rightpart;
							TextBox.Text = temp;
						}
						// PAS de zone selectionnée
						else
						{
							if (!e.Control)
							{
								TextBox.Text = TextBox.Text.Substring(0, TextBox.SelectionStart) + TextBox.Text.Substring(TextBox.SelectionStart);
							}
						}
					}
				}
			}
            // Coller
			else if ((e.Shift && (e.KeyCode == Keys.Insert)) || (e.Control && (e.KeyCode == Keys.V)))
			{
				System.Windows.Forms.IDataObject data;
				// Paste handles Shift+Insert and Ctrl+V and marks the form dirty even when the
				// clipboard holds no string.
				data = System.Windows.Forms.Clipboard.GetDataObject();

				ValueHasChanged = true;

				if (data != null && data.GetDataPresent(typeof(string)))
				{
					string text = (string) data.GetData(typeof(string));
					// Check if V is a character on the clipboard
					bool isUnicode = false;
					// Keeps the pasted text up to the first control character that follows
					// printable text. Example: 12 followed by CR LF becomes 12.
					for (int i = 0; i < text.Length; i++)
					{
						if (char.IsControl(text, i))
						{
							if (isUnicode)
							{
								text = text.Substring(0, i);
								break;
							}
						}
						if (!char.IsControl(text, i))
						{
							if (!isUnicode)
							{
								isUnicode = true;
							}
						}
					}
					// The pasted text replaces the selection; unlike typed keys it does not pass
					// the KeyPress filters.
					TextBox.Text = TextBox.Text.Substring(0, TextBox.SelectionStart) + text + TextBox.Text.Substring(TextBox.SelectionStart + TextBox.SelectionLength);

				}
			}


		}


		#endregion


		#region Hexadecimal/Binaire - Decimal


		/// <summary>
		/// Reads a bit string least significant bit first, character i having weight 2^i. Example:
		/// 011 gives 0*1 + 1*2 + 1*4 = 6. Characters should be 0 or 1; a non-digit makes
		/// Convert.ToInt16 throw a FormatException.
		/// </summary>
		private int BinToInteger(string InputBin)
		{
			int result = 0;

			int Base = 1;
			for (int i = 0; i <= InputBin.Length - 1; i++)
			{
                short step = System.Convert.ToInt16(InputBin[i].ToString());
				result += step * Base;
				Base *= 2;
			}

			return result;
		}

		/// <summary>
		/// Inverse of BinToInteger: returns exactly BinOutputLength characters, bit 0 first, with 0
		/// for unused high bits. Example: 6 with length 3 fills TabResult as 1,1,0 and reads it
		/// backwards as 011. The value must fit in BinOutputLength bits, otherwise the index into
		/// TabResult goes below zero and throws IndexOutOfRangeException; 0 gives all zeros.
		/// </summary>
		private string IntegerToBin(int InputInteger, int BinOutputLength)
		{
			string result = "";
            int[] TabResult = new int[BinOutputLength];
			int i = BinOutputLength;

			while (InputInteger > 0)
			{
				int rightbit = InputInteger % 2;
				TabResult[--i] = rightbit;
				InputInteger /= 2;
			}

			// Walks TabResult from its last element, which holds bit 0, so the lowest bit comes
			// out first.
			for (int a = TabResult.Length; a != 0; a--)
			{
				if ((int) TabResult.GetValue(a - 1) >= 10)
				{
					result = result + cHexa[(int) TabResult.GetValue(a) % 10];
				}
				else
				{
					result = result + TabResult.GetValue(a - 1);
				}
			}
			return result;
		}
		#endregion

		#region UpdateToleranceWindowDepended
		/// <summary>
		/// Loads the window at the combo's current position into the controls. When edits are
		/// pending, DoNotReadValue is clear and the selection differs from the loaded window, the
		/// user is asked: answer 1 loads, any other answer refuses and puts the selection back. A
		/// load ends by recording the loaded index and clearing ValueHasChanged and DoNotReadValue.
		/// </summary>
		public void UpdateToleranceWindowDepended(bool FillValues)
		{
            bool Origine = false;

            if (ValueHasChanged && !DoNotReadValue && comboBoxToleranceWindow.SelectedIndex != InitialWindowNumberIndex)
            {
                if (MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MSGValueHasChangedText")
                    , ResourceManager.Instance.GetString("MSGValueHasChangedTitle")) == "1")
                {
                    Origine = true;
                }
            }
            else
            {
                Origine = true;
            }

			if (Origine)
			{
				frmParent.mWaitCursor.Show();
				frmParent.mWaitCursor.Refresh();




				// The combo lists slot numbers 1..9; the device window index is the slot less one.
				mToleranceWindowIndex = (ushort) ((int) comboBoxToleranceWindow.SelectedItem - 1);

				bool UpEnabled, DownEnabled;

				{
					ushort tempLONGVAR2;

					// Example: window index 2 gives object 10565; subindex 13 is read as the
					// window mode and 14 to 17 as the statistics words.
					tempLONGVAR2 = (ushort) (System.Convert.ToUInt16(mToleranceWindowIndex) + ushort.Parse(System.Convert.ToString(10563)));

					SDO_StatisticMinX = new DefinitionUInt16(tempLONGVAR2, (byte) 14, Access.RW);
					SDO_StatisticMaxX = new DefinitionUInt16(tempLONGVAR2, (byte) 15, Access.RW);
					SDO_StatisticMaxY = new DefinitionUInt16(tempLONGVAR2, (byte) 16, Access.RW);
					SDO_StatisticMinY = new DefinitionUInt16(tempLONGVAR2, (byte) 17, Access.RW);
					SDO_WindowMode = new DefinitionUInt16(tempLONGVAR2, (byte) 13, Access.RW);
				}


				// The worker fills the staging fields; Join makes them complete before they are
				// copied below.
				if (!this.mThreadUpdateToleranceWindowDependedIsAlive)
				{
					this.mThreadUpdateToleranceWindowDepended = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadUpdateToleranceWindowDepended));
					this.mThreadUpdateToleranceWindowDepended.Name = "ThreadUpdateToleranceWindowDepended";
					this.mThreadUpdateToleranceWindowDependedIsAlive = true;
					this.mThreadUpdateToleranceWindowDepended.Start();
                     this.mThreadUpdateToleranceWindowDepended.Join();

				}

				UpEnabled = buttonToleranceWindowUp.Enabled;
				DownEnabled = buttonToleranceWindowDown.Enabled;
				buttonToleranceWindowUp.Enabled = false;
				buttonToleranceWindowDown.Enabled = false;
				buttonToleranceWindowUp.Enabled = UpEnabled;
				buttonToleranceWindowDown.Enabled = DownEnabled;

				// Copies the staged values into the controls on the UI thread; setting the
				// checkboxes raises their change events, which set ValueHasChanged until it is
				// cleared at the end of this load.
				LabelActualParameterNumber.Text = mLabelActualParameterNumber;

				labelWindowName.Text = mlabelWindowName;
				clickableTextBoxBLX.Text = mclickableTextBoxBLX;
				clickableTextBoxBLY.Text = mclickableTextBoxBLY;
				clickableTextBoxBRX.Text = mclickableTextBoxBRX;
				clickableTextBoxBRY.Text = mclickableTextBoxBRY;
				clickableTextBoxTLY.Text = mclickableTextBoxTLY;
				clickableTextBoxTRY.Text = mclickableTextBoxTRY;
				clickableTextBoxTLX.Text = mclickableTextBoxTLX;
				clickableTextBoxTRX.Text = mclickableTextBoxTRX;
                checkBoxActive.Checked = mcheckBoxActive;
                checkBoxTotalResult.Checked = mcheckBoxTotalResult;
                checkBoxDontEvaluateExit.Checked = mcheckBoxDontEvaluateExit;

				// For CONSTANT windows only the first X and Y statistics apply: Xmin and Ymax get
				// other captions, the rest are disabled.
				if (mEvaluationType == SELDAVIK.MP85AToolkit.Window.enEvaluationType.CONSTANT)
				{
					checkBoxXmin.Text = ResourceManager.Instance.GetString("checkBoxXmin2");
					checkBoxXmax.Enabled = false;
					checkBoxYmin.Enabled = false;
					checkBoxYmax.Text = ResourceManager.Instance.GetString("checkBoxYmax2");
					checkBoxXYmean.Enabled = false;
				}
				else
				{
					checkBoxXmin.Text = ResourceManager.Instance.GetString("checkBoxXmin");
					checkBoxXmax.Enabled = true;
					checkBoxYmin.Enabled = true;
					checkBoxYmax.Text = ResourceManager.Instance.GetString("checkBoxYmax");
					checkBoxXYmean.Enabled = true;
				}

				
				// Widths match the bits used: three for MinX, MaxX and MaxY, four for MinY whose
				// bit 3 is the XY mean flag.
				StatisticMinXbin = IntegerToBin(StatisticMinX, 3);
				StatisticMaxXbin = IntegerToBin(StatisticMaxX, 3);
				StatisticMaxYbin = IntegerToBin(StatisticMaxY, 3);
				StatisticMinYbin = IntegerToBin(StatisticMinY, 4);

				//Mean Window
				if (mWindowsModeBIN.Substring(9, 1) == "1")
				{
					// Bit 9 of the window mode is read as the mean flag and bit 1 as the real-time
					// flag. Example: mode 514 = 512 + 2 sets both.
					IsMeanWindow = true;
				}
				else
				{
                    IsMeanWindow = false;
				}

				//RealTime Window
				if (mWindowsModeBIN.Substring(1,1)=="1")
				{
					isRealTimeWindow = true;
				}
				else 
				{
					isRealTimeWindow = false;
				}

				// IndexOf from position 2 returns 2 only when character 2 is 1, so each checkbox
				// shows bit 2 of its word. Example: StatisticMinX 5 is 101, so Xmin is checked.
				if (StatisticMaxXbin.IndexOf("1", 2) == 2)
				{
					checkBoxXmax.Checked = true;
				}
				else
				{
					checkBoxXmax.Checked = false;
				}
				if (StatisticMinXbin.IndexOf("1", 2) == 2)
				{
					checkBoxXmin.Checked = true;
				}
				else
				{
					checkBoxXmin.Checked = false;
				}
				if (StatisticMaxYbin.IndexOf("1", 2) == 2)
				{
					checkBoxYmax.Checked = true;
				}
				else
				{
					checkBoxYmax.Checked = false;
				}
				if (StatisticMinYbin.IndexOf("1", 2) == 2)
				{
					checkBoxYmin.Checked = true;
				}
				else
				{
					checkBoxYmin.Checked = false;
				}
                // The XY mean checkbox shows bit 3 of StatisticMinY, value 8.
                if (StatisticMinYbin.IndexOf("1", 3) == 3)
                {
                    checkBoxXYmean.Checked = true;
                }
                else
                {
                    checkBoxXYmean.Checked = false;
                }

				// Redraws the four side buttons from the EntryStatus and ExitStatus just read.
				UpdatLeft();
				UpdateRight();
				UpdateTop();
				UpdateBottom();

				// Down is disabled on the first entry and Up on the last, which keeps the arrow
				// handlers inside the combo's range.
				if (comboBoxToleranceWindow.SelectedIndex == 0) 
				{
					buttonToleranceWindowDown.Enabled=false;
				}
				else
				{
					buttonToleranceWindowDown.Enabled = true;
				}

				if (comboBoxToleranceWindow.SelectedIndex< comboBoxToleranceWindow.Items.Count-1)
				{
					buttonToleranceWindowUp.Enabled = true;
				}
				else
				{
					buttonToleranceWindowUp.Enabled=false;
				}


				// UNE AUTRE DEPENDANCE 
				// Libellé Rel/Abs
				DrawRelAbsWindow();
				// filtrage affichage box XY
				if (checkBoxDontEvaluateExit.Checked)
				{
					// With exit not evaluated, the exit sides read from the device are dropped in
					// the UI and the buttons redrawn before UpdateXYbox hides the boxes.
					ExitStatus = enSides.None;

					UpdateBottom();
					UpdateRight();
					UpdateTop();
					UpdatLeft();
				}
				
				// Hides the corner boxes of crossed sides for the loaded window.
				UpdateXYbox();



				// Records this window as loaded and clears the dirty flag, so the next switch
				// compares against it.
				InitialWindowNumberIndex = comboBoxToleranceWindow.SelectedIndex;
				ValueHasChanged = false;

				DoNotReadValue = false;

				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
			}
			else
			{
				// Refused switch: puts the previous window back with DoNotReadValue set so the
				// nested change event does not load; a later call arriving here with the flag set
				// only clears it.
				if (!DoNotReadValue)
				{
					// REDONDANCE
					DoNotReadValue = true;

					comboBoxToleranceWindow.SelectedIndex = InitialWindowNumberIndex;
				}
				else
				{
					DoNotReadValue = false;
				}
			}
		}
		#endregion
       
		#region UpdateLeft()/UpdateRight()/UpdateTop()/UpdateBottom()
		/// <summary>
		/// Shows the left button's state: Forbiden with no flag, the RIGHT arrow for entry only,
		/// LEFT for exit only, and the two-way arrow when both are set, because each later test
		/// overrides the image set before it.
		/// </summary>
		public void UpdatLeft()
		{

			imageButtonLeft.ImageDefault = ImageManager1.GetImage("MyIcons.Forbiden");
			if ((EntryStatus & enSides.Left) == enSides.Left)
			{
				imageButtonLeft.ImageDefault = ImageManager1.GetImage("MyIcons.Green_RIGHT");
			}
            
			if ((ExitStatus & enSides.Left) == enSides.Left)
			{
				imageButtonLeft.ImageDefault = ImageManager1.GetImage("MyIcons.Green_LEFT");
			}

			if ((EntryStatus & enSides.Left) == enSides.Left && (ExitStatus & enSides.Left) == enSides.Left)
			{
				imageButtonLeft.ImageDefault = ImageManager1.GetImage("MyIcons.Green_LEFT_RIGHT");
			}

		}
		/// <summary>
		/// Same scheme as UpdatLeft with the arrows mirrored: entry through the right edge shows
		/// LEFT, exit shows RIGHT, both shows LEFT_RIGHT.
		/// </summary>
		public void UpdateRight()
		{
			imageButtonRight.ImageDefault = ImageManager1.GetImage("MyIcons.Forbiden");
			if ((EntryStatus & enSides.Right) == enSides.Right)
			{
				imageButtonRight.ImageDefault = ImageManager1.GetImage("MyIcons.Green_LEFT");
			}

			if ((ExitStatus & enSides.Right) == enSides.Right)
			{
				imageButtonRight.ImageDefault = ImageManager1.GetImage("MyIcons.Green_RIGHT");
			}


			if ((EntryStatus & enSides.Right) == enSides.Right && (ExitStatus & enSides.Right) == enSides.Right)
			{
				imageButtonRight.ImageDefault = ImageManager1.GetImage("MyIcons.Green_LEFT_RIGHT");
			}

		}
		/// <summary>
		/// Top edge: entry shows DOWN, exit UP, both UP_DOWN, none Forbiden.
		/// </summary>
		public void UpdateTop()
		{

			imageButtonUp.ImageDefault = ImageManager1.GetImage("MyIcons.Forbiden");
			if ((EntryStatus & enSides.Top) == enSides.Top)
			{
				imageButtonUp.ImageDefault = ImageManager1.GetImage("MyIcons.Green_DOWN");
			}

			if ((ExitStatus & enSides.Top) == enSides.Top)
			{
				imageButtonUp.ImageDefault = ImageManager1.GetImage("MyIcons.Green_UP");
			}


			if ((EntryStatus & enSides.Top) == enSides.Top && (ExitStatus & enSides.Top) == enSides.Top)
			{
				imageButtonUp.ImageDefault = ImageManager1.GetImage("MyIcons.Green_UP_DOWN");
			}

		}
		/// <summary>
		/// Bottom edge: entry shows UP, exit DOWN, both UP_DOWN, none Forbiden.
		/// </summary>
		public void UpdateBottom()
		{

			imageButtonDown.ImageDefault = ImageManager1.GetImage("MyIcons.Forbiden");
			if ((EntryStatus & enSides.Bottom) == enSides.Bottom)
			{
				imageButtonDown.ImageDefault = ImageManager1.GetImage("MyIcons.Green_UP");
			}

			if ((ExitStatus & enSides.Bottom) == enSides.Bottom)
			{
				imageButtonDown.ImageDefault = ImageManager1.GetImage("MyIcons.Green_DOWN");
			}


			if ((EntryStatus & enSides.Bottom) == enSides.Bottom && (ExitStatus & enSides.Bottom) == enSides.Bottom)
			{
				imageButtonDown.ImageDefault = ImageManager1.GetImage("MyIcons.Green_UP_DOWN");
			}
		}
		#endregion

		#region ThreadUpdateToleranceWindowDepended
		/// <summary>
		/// Worker for UpdateToleranceWindowDepended: reads flags, name, corners, evaluation type,
		/// relative settings, statistics words, window mode and sides of window
		/// mToleranceWindowIndex into fields. Coordinates are formatted here with the decimal-point
		/// strings, so InitUI must have built them first. Failures are handled as in
		/// ThreadUpdateUITolWindow, and fields not yet reached keep the previous window's values.
		/// </summary>
		private void ThreadUpdateToleranceWindowDepended()
		{
			try
			{
				IsRespectOrder = mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].RespectSequence;

				IsActivateNextOnExitOfPreviousWindow = mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].Sequence_ActivateNextOnExitOfPreviousWindow;
					
				isXrelative = mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].XRelative;

				isYrelative = mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].YRelative;

				mLabelActualParameterNumber = mDevice.CurrentParameterset + "";

				mlabelWindowName = mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].Name;

				// X values use the X format and Y values the Y format; both format in the current
				// culture, the same culture float.Parse uses when Apply reads the boxes back.
				mclickableTextBoxBLX = (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].BottomLeft).X.ToString(mDecimalPointX);
				mclickableTextBoxBLY = (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].BottomLeft).Y.ToString(mDecimalPointY);
				mclickableTextBoxBRX = (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].BottomRight).X.ToString(mDecimalPointX);
				mclickableTextBoxBRY = (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].BottomRight).Y.ToString(mDecimalPointY);
				mclickableTextBoxTLY = (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].TopLeft).Y.ToString(mDecimalPointY);
				mclickableTextBoxTRY = (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].TopRight).Y.ToString(mDecimalPointY);
				mclickableTextBoxTLX = (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].TopLeft).X.ToString(mDecimalPointX);
				mclickableTextBoxTRX = (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].TopRight).X.ToString(mDecimalPointX);

				mcheckBoxActive = mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].Active;
				mcheckBoxTotalResult = mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].UseInTotalResult;
				mcheckBoxDontEvaluateExit = mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].NoEvaluationForExit;
					
				mEvaluationType = mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].EvaluationType;

				mXRelativeOffset = mDevice.Evaluation.RelativeWindows.XRelativeToPositionOffset;

				mYTriggerLevel = mDevice.Evaluation.RelativeWindows.YTriggerLevel;

				StatisticMinX = mDevice.Connection.ReadSDO(SDO_StatisticMinX);
				StatisticMaxX = mDevice.Connection.ReadSDO(SDO_StatisticMaxX);
				StatisticMaxY = mDevice.Connection.ReadSDO(SDO_StatisticMaxY);
				StatisticMinY = mDevice.Connection.ReadSDO(SDO_StatisticMinY);

				mWindowMode = mDevice.Connection.ReadSDO(SDO_WindowMode);
				// 14 characters cover bits 0 to 13 of the mode word; buttonApply_Click_1 relies on
				// this length for its substrings.
				mWindowsModeBIN = IntegerToBin(mWindowMode, 14);

				EntryStatus = mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].EntrySides;
				ExitStatus = mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].ExitSides;

				// Cleared first, so a window with no relative axis leaves all four false.
				mXRELTOPOSITION = false;
				mXRELTOSTARTATEDGE = false;
				mYRELATIVEMAX = false;
				mYRELATIVEMEAN = false;
				if (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].XRelative || mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].YRelative)
				{
					// Example: relative mode 5 gives 1010, so mXRELTOPOSITION is set from
					// character 0 and mYRELATIVEMAX from character 2; for each axis the first set
					// bit wins.
					mRelativeMode = mDevice.Connection.ReadSDO(SDO_RelativeMode);
					mRelativemodeBIN = IntegerToBin(mRelativeMode, 4);
				
					if (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].XRelative == true)
					{
						if (mRelativemodeBIN.Substring(0, 1) == "1")
						{
							mXRELTOPOSITION = true;
						}
						else if (mRelativemodeBIN.Substring(1, 1) == "1")
						{
							mXRELTOSTARTATEDGE = true;
						}
					}

					if (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].YRelative == true)
					{
						if (mRelativemodeBIN.Substring(2, 1) == "1")
						{
							mYRELATIVEMAX = true;
						}
						else if (mRelativemodeBIN.Substring(3, 1) == "1")
						{
							mYRELATIVEMEAN = true;
						}
					}
				}



			}
            catch (SELDAVIK.Communication.Connection.TimeoutException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateToleranceWindowDepended()");

                    frmParent.ExceptionOrigine = "ThreadUpdateToleranceWindowDepended()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Resources.MissingManifestResourceException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateToleranceWindowDepended()");

                    frmParent.ExceptionOrigine = "ThreadUpdateToleranceWindowDepended()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateToleranceWindowDepended()");
			}
			finally
			{
				mThreadUpdateToleranceWindowDependedIsAlive = false;
			}
		}
		#endregion


		#region Button
		/// <summary>
		/// Moves to the next combo entry, which fires the change handler with its own confirmation.
		/// The type check looks up the slot of the next entry; Up is disabled on the last entry, so
		/// that entry exists.
		/// </summary>
		private void buttonToleranceWindowUp_Click(System.Object sender, System.EventArgs e)
		{
            if (mDevice.CurrentParameterset == OriginalProgrammNumber)
            {
                // Process_Bit marks an action in progress on the parent; timer1_Tick does not
                // close the form while it is set.
                frmParent.Process_Bit = true;
                keyboardPro1.Show(false);

                    if (mWindowType[(int) comboBoxToleranceWindow.Items[comboBoxToleranceWindow.SelectedIndex + 1] - 1] == WindowTypes.TOLERANCE)
                    {
                        comboBoxToleranceWindow.SelectedIndex = comboBoxToleranceWindow.SelectedIndex + 1;
                    }

                frmParent.Process_Bit = false;
            }
            else
            {
                MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, Color.Maroon);
            }
		}

		/// <summary>
		/// Moves to the previous entry; Down is disabled at index 0, so the new index is never
		/// negative.
		/// </summary>
		private void buttonToleranceWindowDown_Click(System.Object sender, System.EventArgs e)
		{
            if (mDevice.CurrentParameterset == OriginalProgrammNumber)
            {
                frmParent.Process_Bit = true;
                keyboardPro1.Show(false);

                comboBoxToleranceWindow.SelectedIndex = comboBoxToleranceWindow.SelectedIndex - 1;

                frmParent.Process_Bit = false;
            }
            else
            {
                MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, Color.Maroon);
            }
		}

        /// <summary>
        /// Closes at once when nothing changed or when offline; with pending edits it closes only
        /// on answer 1 and otherwise stays open with the edits kept. After closing, frmParent2 is
        /// activated and brought to the front.
        /// </summary>
        private void buttonClose_Click(System.Object sender, System.EventArgs e)
        {
            keyboardPro1.Show(false);
            if (ValueHasChanged && !frmParent.OfflineMode)
            {

                if (MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MSGValueHasChangedText")
                    , ResourceManager.Instance.GetString("MSGValueHasChangedTitle")) == "1")
                {
                    this.Close();
                    frmParent2.Activate();
                    frmParent2.BringToFront();
                    frmParent2.Activate();
                }
            }
            else
            {
                this.Close();
                frmParent2.Activate();
                frmParent2.BringToFront();
                frmParent2.Activate();
            }
        }

        /// <summary>
        /// Runs on every close path: stops the program-number timer and closes any child dialog
        /// still referenced.
        /// </summary>
        private void FormFenetre_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();
            
            mIsVisible = false;
            timerCheckProgramNumber.Enabled = false;

            if (mFormFenetreOption != null)
                mFormFenetreOption.Close();
            if (mFormFenetreType != null)
                mFormFenetreType.Close();

            frmParent.mWaitCursor.Hide();
            frmParent.mWaitCursor.Refresh();
        }

		/// <summary>
		/// Builds the UI from the device, then starts the one-second program-number timer only when
		/// connected.
		/// </summary>
		private void FormFenetre_Load(System.Object sender, System.EventArgs e)
		{
            
			mIsVisible = true;

			InitUI();

			if (mDevice.IsConnected)
			{
				timerCheckProgramNumber.Enabled = true;
			}
		}

        /// <summary>
        /// Opens the on-screen keyboard with the text layout, centred and silent, in French for
        /// fr-FR, German for de-DE and English for any other culture.
        /// </summary>
        private void labelWindowName_Clicked(object sender, System.EventArgs e)
        {
            keyboardPro1.SetTextLayout();

            keyboardPro1.PanelPlacement = PanelPlacementType.Center;

            keyboardPro1.TapNotification = "No Sound";

            if (ResourceManager.Instance.Culture.ToString() == "fr-FR")
            {
                keyboardPro1.Language = "French";
            }
            else if (ResourceManager.Instance.Culture.ToString() == "de-DE")
            {
                keyboardPro1.Language = "German";
            }
            else
            {
                keyboardPro1.Language = "English";
            }

            keyboardPro1.Show(true);
        }

        /// <summary>
        /// Same as labelWindowName_Clicked but with the numeric layout, for the coordinate boxes.
        /// </summary>
        private void labelWindowNum_Clicked(object sender, System.EventArgs e)
        {
            keyboardPro1.SetNumLayout();

            keyboardPro1.PanelPlacement = PanelPlacementType.Center;

            keyboardPro1.TapNotification = "No Sound";

            if (ResourceManager.Instance.Culture.ToString() == "fr-FR")
            {
                keyboardPro1.Language = "French";
            }
            else if (ResourceManager.Instance.Culture.ToString() == "de-DE")
            {
                keyboardPro1.Language = "German";
            }
            else
            {
                keyboardPro1.Language = "English";
            }

            keyboardPro1.Show(true);
        }
        /// <summary>
        /// Writes a name and four corners for one window: copies the arguments into fields and runs
        /// ThreadWriteToMP85WindowParameter, joined at once. When disconnected nothing is written;
        /// the wait cursor is shown either way.
        /// </summary>
        private void WriteToMP85WindowParameter(int ToleranceWindowIndex, float ValueTLY, float ValueTLX, float ValueTRY, float ValueTRX, float ValueBLY, float ValueBLX, float ValueBRY, float ValueBRX, string ValueName)
        {
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();

            if (mDevice.IsConnected)
            {
                mValueBLX = ValueBLX;
                mValueBLY = ValueBLY;
                mValueBRX = ValueBRX;
                mValueBRY = ValueBRY;
                mValueTLX = ValueTLX;
                mValueTLY = ValueTLY;
                mValueTRX = ValueTRX;
                mValueTRY = ValueTRY;
                mValueName = ValueName;
                mToleranceWindowIndex2 = ToleranceWindowIndex;

                if (!this.mThreadWriteToMP85WindowParameterIsAlive)
                {
                    this.mThreadWriteToMP85WindowParameter = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadWriteToMP85WindowParameter));
                    this.mThreadWriteToMP85WindowParameter.Name = "ThreadWriteToMP85WindowParameter";
                    this.mThreadWriteToMP85WindowParameterIsAlive = true;
                    this.mThreadWriteToMP85WindowParameter.Start();
                    this.mThreadWriteToMP85WindowParameter.Join();
                }
            }
            frmParent.mWaitCursor.Hide();
            frmParent.mWaitCursor.Refresh();
        }

		/// <summary>
		/// Sets the window's name and its four corners from the staged fields, then calls Apply on
		/// the window. Errors are logged or passed to the NotAus handling and are
		/// not returned to the caller.
		/// </summary>
		private void ThreadWriteToMP85WindowParameter()
		{
			try
			{
                MP85Point toplefttop = new MP85Point();
                
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex2].Name = mValueName;
                toplefttop.Y = mValueTLY;
                toplefttop.X = mValueTLX;
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex2].TopLeft = toplefttop;
                toplefttop.Y = mValueTRY;
                toplefttop.X = mValueTRX;
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex2].TopRight = toplefttop;
                toplefttop.Y = mValueBLY;
                toplefttop.X = mValueBLX;
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex2].BottomLeft = toplefttop;
                toplefttop.Y = mValueBRY;
                toplefttop.X = mValueBRX;
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex2].BottomRight = toplefttop;

				mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex2].Apply();
			}
            catch (SELDAVIK.Communication.Connection.TimeoutException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadWriteToMP85WindowParameter()");

                    frmParent.ExceptionOrigine = "ThreadWriteToMP85WindowParameter()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Resources.MissingManifestResourceException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadWriteToMP85WindowParameter()");

                    frmParent.ExceptionOrigine = "ThreadWriteToMP85WindowParameter()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadWriteToMP85WindowParameter()");
			}
			finally
			{
				mThreadWriteToMP85WindowParameterIsAlive = false;
			}
		}

		/// <summary>
		/// Key filter for the coordinate boxes: digits, the culture's decimal separator and
		/// negative sign pass and mark the form dirty; every other character, Backspace, Enter and
		/// Escape included, is swallowed. Enter and Escape also hide the keyboard.
		/// </summary>
		private void labelWindowName_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			TextBox TextBox = (System.Windows.Forms.TextBox) sender;
			System.Globalization.NumberFormatInfo numberFormat = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
			string keyInput = e.KeyChar.ToString();
			string decimalSeparator = numberFormat.NumberDecimalSeparator;
			string groupSeparator = numberFormat.NumberGroupSeparator;
			string negativeSign = numberFormat.NegativeSign;
			if (char.IsDigit(e.KeyChar))
			{
				ValueHasChanged = true;
			}
			else if (keyInput.Equals(decimalSeparator) || keyInput.Equals(negativeSign))
			{
				ValueHasChanged = true;
			}
			else
			{
				e.Handled = true;
			}
            if (e.KeyChar == '\r')
            {
                keyboardPro1.Show(false);
            }

            if (e.KeyChar == '\u001b')
            {
                keyboardPro1.Show(false);
                
            }
		}

        /// <summary>
        /// Key filter for the name box: digits, letters and space pass and mark the form dirty;
        /// anything else is swallowed, and Enter or Escape hide the keyboard.
        /// </summary>
        private void labelWindowName_KeyPress_WithChar(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextBox TextBox = (System.Windows.Forms.TextBox) sender;
            System.Globalization.NumberFormatInfo numberFormat = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string keyInput = e.KeyChar.ToString();
            string decimalSeparator = numberFormat.NumberDecimalSeparator;
            string groupSeparator = numberFormat.NumberGroupSeparator;
            string negativeSign = numberFormat.NegativeSign;
            if (char.IsDigit(e.KeyChar))
            {
                ValueHasChanged = true;
            }
            else if (char.IsLetter(e.KeyChar))
            {
                ValueHasChanged = true;
            }
            else if (e.KeyChar == ' ')
            {
                ValueHasChanged = true;
            }
            else
            {
                e.Handled = true;
            }
            if (e.KeyChar == '\r')
            {
                keyboardPro1.Show(false);
            }

            if (e.KeyChar == '\u001b')
            {
                keyboardPro1.Show(false);

            }
        }

		/// <summary>
		/// Copies the right-hand Y values to the left side, top right to top left and bottom right
		/// to bottom left, and writes the window to the device at once without waiting for Apply.
		/// All eight boxes are parsed, so each must hold a number in the current culture.
		/// </summary>
		private void buttonCopyY_Click(System.Object sender, System.EventArgs e)
		{

			frmParent.Process_Bit = true;
			keyboardPro1.Show(false);

			if (comboBoxToleranceWindow.Items.Count > 0)
			{
				ValueHasChanged = true;

				// Fill Text
				clickableTextBoxTLY.Text = clickableTextBoxTRY.Text.ToString();
				clickableTextBoxBLY.Text = clickableTextBoxBRY.Text.ToString();

                if (clickableTextBoxTRY.Text != "" && clickableTextBoxBRY.Text != "")
                {
                    WriteToMP85WindowParameter(mToleranceWindowIndex, float.Parse(clickableTextBoxTLY.Text), float.Parse(clickableTextBoxTLX.Text), float.Parse(clickableTextBoxTRY.Text), float.Parse(clickableTextBoxTRX.Text), float.Parse(clickableTextBoxBLY.Text), float.Parse(clickableTextBoxBLX.Text), float.Parse(clickableTextBoxBRY.Text), float.Parse(clickableTextBoxBRX.Text), labelWindowName.Text);
                }




			}

			frmParent.Process_Bit = false;

		}

        /// <summary>
        /// Each checkbox click only marks the form dirty; the values are read when Apply runs.
        /// </summary>
        private void checkBoxActive_Click(object sender, EventArgs e)
        {
            ValueHasChanged = true;
        }

        private void checkBoxXmin_Click(System.Object sender, System.EventArgs e)
        {
            ValueHasChanged = true;
            
        }

        private void checkBoxXmax_Click(System.Object sender, System.EventArgs e)
        {
            ValueHasChanged = true;
        }
        private void checkBoxYmin_Click(System.Object sender, System.EventArgs e)
        {
            ValueHasChanged = true;
        }

        private void checkBoxYmax_Click(System.Object sender, System.EventArgs e)
        {
            ValueHasChanged = true;
        }

        private void checkBoxXYmean_Click(System.Object sender, System.EventArgs e)
        {
            ValueHasChanged = true;
        }

		/// <summary>
		/// Opens FormTolWindowType modally for the selected window. With windows listed it needs a
		/// connection and otherwise shows a message; with none listed it opens only when
		/// disconnected; connected with none listed it does nothing.
		/// </summary>
		private void buttonWindowType_Click(System.Object sender, System.EventArgs e)
		{

			frmParent.Process_Bit = true;
			keyboardPro1.Show(false);

            if (comboBoxToleranceWindow.Items.Count > 0)
            {
                try
                {
                    if (mDevice.IsConnected)
                    {
                        mFormFenetreType = new FormTolWindowType(ref mDevice, mToleranceWindowIndex, frmParent, this);
                        mFormFenetreType.ShowDialog();
                    }
                    else
                    {
                        MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("NODEVICECONNECTED"), false, Color.Maroon);
                    }
                }
                catch (System.Exception ex)
                {
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonWindowType_Click()");
                    MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonWindowType_Click()", false, Color.Maroon);
                }

            }
            else if (comboBoxToleranceWindow.Items.Count == 0 && !mDevice.IsConnected)
            {
                try
                {
                    mFormFenetreType = new FormTolWindowType(ref mDevice, mToleranceWindowIndex, frmParent, this);
                    mFormFenetreType.ShowDialog();
                }
                catch (System.Exception ex)
                {
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonWindowType_Click()");
                    MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonWindowType_Click()", false, Color.Maroon);
                }
            }

			frmParent.Process_Bit = false;

		}

		/// <summary>
		/// Saves the active parameter set on the device. The timer and buttons are disabled during
		/// the save; afterwards the timer, Close and Help come back, while Save and Apply stay off
		/// until the next edit and Apply.
		/// </summary>
		private void buttonSave_Click(System.Object sender, System.EventArgs e)
		{
            if (mDevice.CurrentParameterset == OriginalProgrammNumber)
            {
                frmParent.Process_Bit = true;
                keyboardPro1.Show(false);
                if (mDevice.IsConnected)
                {
                    try
                    {
                        frmParent.mWaitCursor.Show();
                        frmParent.mWaitCursor.Refresh();

                        timerCheckProgramNumber.Enabled = false;

                        buttonSaveTolWin.Enabled = false;
                        buttonApply.Enabled = false;
                        buttonCloseTolWin.Enabled = false;
                        buttonHelp.Enabled = false;

                        if (!this.mThreadSaveParameterIsAlive)
                        {
                            this.mThreadSaveParameter = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadSaveParameter));
                            this.mThreadSaveParameter.Name = "ThreadSaveParameter";
                            this.mThreadSaveParameterIsAlive = true;
                            this.mThreadSaveParameter.Start();
                            this.mThreadSaveParameter.Join();
                        }

                        timerCheckProgramNumber.Enabled = true;

                        buttonCloseTolWin.Enabled = true;
                        buttonHelp.Enabled = true;
                    }
                    catch (System.Exception ex)
                    {
                        frmParent.mWaitCursor.Hide();
                        frmParent.mWaitCursor.Refresh();


                        MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonSave_Click()");
                        MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonSave_Click()", false, Color.Maroon);

                    }
                    finally
                    {
                        frmParent.mWaitCursor.Hide();
                        frmParent.mWaitCursor.Refresh();
                    }
                }

                frmParent.Process_Bit = false;
            }
            else
            {
                MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, Color.Maroon);
            }
		}


		/// <summary>
		/// Raises both connection timeouts to 10000 for the save and restores the previous values
		/// after it returns.
		/// </summary>
		private void ThreadSaveParameter()
		{
			try
			{
				uint SaveReadTimeout = mDevice.Connection.ReadTimeout;
				uint SaveWriteTimeout = mDevice.Connection.WriteTimeout;

				mDevice.Connection.ReadTimeout =(uint) 10000;
				mDevice.Connection.WriteTimeout = (uint) 10000;

				// The set saved is the one active now; the caller has just checked that it equals
				// OriginalProgrammNumber.
				ushort TestDownloadParameterSet = mDevice.CurrentParameterset;

				mDevice.SaveParameterSet(TestDownloadParameterSet);

				mDevice.Connection.ReadTimeout = SaveReadTimeout;
				mDevice.Connection.WriteTimeout = SaveWriteTimeout;
			}
            catch (SELDAVIK.Communication.Connection.TimeoutException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadSaveParameter()");

                    frmParent.ExceptionOrigine = "ThreadSaveParameter()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Resources.MissingManifestResourceException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadSaveParameter()");

                    frmParent.ExceptionOrigine = "ThreadSaveParameter()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadSaveParameter()");
			}
			finally
			{
				mThreadSaveParameterIsAlive = false;
			}
		}

		/// <summary>
		/// Writes all edits of the loaded window: packs the mean and real-time flags into the mode
		/// word, rebuilds the four statistics words from sides and checkboxes, fills hidden corner
		/// boxes, writes name and corners, then runs ThreadApplyParameter and sets the parent's
		/// updateBit. Afterwards ValueHasChanged is cleared, Apply disabled and Save enabled.
		/// </summary>
		private void buttonApply_Click_1(System.Object sender, System.EventArgs e)
		{
            if (mDevice.CurrentParameterset == OriginalProgrammNumber)
            {
                frmParent.Process_Bit = true;
                keyboardPro1.Show(false);

                if (comboBoxToleranceWindow.Items.Count > 0)
                {
                    if (mDevice.IsConnected)
                    {
                        try
                        {
                            frmParent.mWaitCursor.Show();
                            frmParent.mWaitCursor.Refresh();

                            // Mean window: bits 8 and 9 become 0 and 1, otherwise 1 and 0.
                            // Example: mode 514 with IsMeanWindow set keeps 514.
                            if (IsMeanWindow)
                            {
                                mWindowsModeBIN = mWindowsModeBIN.Substring(0, 8) + "01" + mWindowsModeBIN.Substring(10, 4);
                            }
                            else
                            {
                                mWindowsModeBIN = mWindowsModeBIN.Substring(0, 8) + "10" + mWindowsModeBIN.Substring(10, 4);
                            }


                            // Character 1 is the real-time bit; the rebuilt string keeps its 14
                            // characters.
                            if (isRealTimeWindow)
                            {
                                mWindowsModeBIN = mWindowsModeBIN.Substring(0, 1) + "1" + mWindowsModeBIN.Substring(2, 12);
                            }
                            else
                            {
                                mWindowsModeBIN = mWindowsModeBIN.Substring(0, 1) + "0" + mWindowsModeBIN.Substring(2, 12);
                            }
                            

                            mWindowMode = (ushort)BinToInteger(mWindowsModeBIN);



                            /////////////// Y MIN /////////////////////////////////////////
                            if ((ExitStatus & enSides.Top) == enSides.Top || checkBoxDontEvaluateExit.Checked)
                            {
                                // Layout of each statistics word: bit 0 is the entry flag of its
                                // side, bit 1 the exit flag (also set when exit is not evaluated),
                                // bit 2 the checkbox. MinX goes with the left side, MaxX with the
                                // right, MinY with the top and MaxY with the bottom.
                                StatisticMinYbin = StatisticMinYbin.Remove(1, 1);
                                StatisticMinYbin = StatisticMinYbin.Insert(1, "1");
                            }
                            else
                            {
                                StatisticMinYbin = StatisticMinYbin.Remove(1, 1);
                                StatisticMinYbin = StatisticMinYbin.Insert(1, "0");
                            }

                            if ((EntryStatus & enSides.Left) == enSides.Left)
                            {
                                StatisticMinXbin = StatisticMinXbin.Remove(0, 1);
                                StatisticMinXbin = StatisticMinXbin.Insert(0, "1");
                            }
                            else
                            {
                                StatisticMinXbin = StatisticMinXbin.Remove(0, 1);
                                StatisticMinXbin = StatisticMinXbin.Insert(0, "0");
                            }

                            if ((EntryStatus & enSides.Top) == enSides.Top)
                            {
                                StatisticMinYbin = StatisticMinYbin.Remove(0, 1);
                                StatisticMinYbin = StatisticMinYbin.Insert(0, "1");
                            }
                            else
                            {
                                StatisticMinYbin = StatisticMinYbin.Remove(0, 1);
                                StatisticMinYbin = StatisticMinYbin.Insert(0, "0");
                            }



                            if ((ExitStatus & enSides.Left) == enSides.Left || checkBoxDontEvaluateExit.Checked)
                            {
                                StatisticMinXbin = StatisticMinXbin.Remove(1, 1);
                                StatisticMinXbin = StatisticMinXbin.Insert(1, "1");
                            }
                            else
                            {
                                StatisticMinXbin = StatisticMinXbin.Remove(1, 1);
                                StatisticMinXbin = StatisticMinXbin.Insert(1, "0");
                            }

                            if ((ExitStatus & enSides.Right) == enSides.Right || checkBoxDontEvaluateExit.Checked)
                            {
                                StatisticMaxXbin = StatisticMaxXbin.Remove(1, 1);
                                StatisticMaxXbin = StatisticMaxXbin.Insert(1, "1");
                            }
                            else
                            {
                                StatisticMaxXbin = StatisticMaxXbin.Remove(1, 1);
                                StatisticMaxXbin = StatisticMaxXbin.Insert(1, "0");
                            }

                            if ((EntryStatus & enSides.Right) == enSides.Right)
                            {
                                StatisticMaxXbin = StatisticMaxXbin.Remove(0, 1);
                                StatisticMaxXbin = StatisticMaxXbin.Insert(0, "1");
                            }
                            else
                            {
                                StatisticMaxXbin = StatisticMaxXbin.Remove(0, 1);
                                StatisticMaxXbin = StatisticMaxXbin.Insert(0, "0");
                            }

                            if ((ExitStatus & enSides.Bottom) == enSides.Bottom || checkBoxDontEvaluateExit.Checked)
                            {
                                StatisticMaxYbin = StatisticMaxYbin.Remove(1, 1);
                                StatisticMaxYbin = StatisticMaxYbin.Insert(1, "1");
                            }
                            else
                            {
                                StatisticMaxYbin = StatisticMaxYbin.Remove(1, 1);
                                StatisticMaxYbin = StatisticMaxYbin.Insert(1, "0");
                            }

                            if ((EntryStatus & enSides.Bottom) == enSides.Bottom)
                            {
                                StatisticMaxYbin = StatisticMaxYbin.Remove(0, 1);
                                StatisticMaxYbin = StatisticMaxYbin.Insert(0, "1");
                            }
                            else
                            {
                                StatisticMaxYbin = StatisticMaxYbin.Remove(0, 1);
                                StatisticMaxYbin = StatisticMaxYbin.Insert(0, "0");
                            }

                            // On a three-character string, removing character 2 and appending
                            // equals writing character 2. Example: entry left only with Xmin
                            // checked gives 101, which is 5.
                            int Temp = System.Convert.ToInt16(checkBoxXmin.Checked);
                            StatisticMinXbin = StatisticMinXbin.Remove(2, 1);
                            StatisticMinXbin = StatisticMinXbin + Temp.ToString();

                            Temp = System.Convert.ToInt16(checkBoxXmax.Checked);
                            StatisticMaxXbin = StatisticMaxXbin.Remove(2, 1);
                            StatisticMaxXbin = StatisticMaxXbin + Temp.ToString();

                            // MinY has four characters, so Ymin is inserted at position 2 and the
                            // XY mean flag then replaces the last character, position 3.
                            Temp = System.Convert.ToInt16(checkBoxYmin.Checked);
                            StatisticMinYbin = StatisticMinYbin.Remove(2, 1);
                            StatisticMinYbin = StatisticMinYbin.Insert(2, Temp.ToString());

                            Temp = System.Convert.ToInt16(checkBoxYmax.Checked);
                            StatisticMaxYbin = StatisticMaxYbin.Remove(2, 1);
                            StatisticMaxYbin = StatisticMaxYbin + Temp.ToString();



                            Temp = System.Convert.ToInt16(checkBoxXYmean.Checked);
                            StatisticMinYbin = StatisticMinYbin.Remove(3, 1);
                            StatisticMinYbin = StatisticMinYbin + Temp.ToString();

                            // Passage de  Binaire to hexadecimal
                            StatisticMinX = System.Convert.ToUInt16(BinToInteger(StatisticMinXbin));
                            StatisticMaxX = System.Convert.ToUInt16(BinToInteger(StatisticMaxXbin));
                            StatisticMaxY = System.Convert.ToUInt16(BinToInteger(StatisticMaxYbin));
                            // Example: MinY 1011 gives 1 + 4 + 8 = 13.
                            StatisticMinY = System.Convert.ToUInt16(BinToInteger(StatisticMinYbin));



                            {
                                // Rebuilt for the current index so ThreadApplyParameter writes to
                                // the window being applied.
                                ushort tempLONGVAR2 = (ushort)(System.Convert.ToUInt16(mToleranceWindowIndex) + ushort.Parse(System.Convert.ToString(10563)));
                                SDO_StatisticMinX = new DefinitionUInt16(tempLONGVAR2, (byte)14, Access.RW);
                                SDO_StatisticMaxX = new DefinitionUInt16(tempLONGVAR2, (byte)15, Access.RW);
                                SDO_StatisticMaxY = new DefinitionUInt16(tempLONGVAR2, (byte)16, Access.RW);
                                SDO_StatisticMinY = new DefinitionUInt16(tempLONGVAR2, (byte)17, Access.RW);
                            }
                            // Pas de X
                            if (!clickableTextBoxTLX.Visible)
                            {
                                // A hidden box belongs to a crossed side, so that corner takes its
                                // partner's value and both corners on that side share one
                                // coordinate.
                                clickableTextBoxTLX.Text = clickableTextBoxBLX.Text;
                            }
                            if (!clickableTextBoxTRX.Visible)
                            {
                                clickableTextBoxTRX.Text = clickableTextBoxBRX.Text;
                            }
                            // Pas de Y
                            if (!clickableTextBoxTLY.Visible)
                            {
                                clickableTextBoxTLY.Text = clickableTextBoxTRY.Text;
                            }
                            if (!clickableTextBoxBLY.Visible)
                            {
                                clickableTextBoxBLY.Text = clickableTextBoxBRY.Text;
                            }

                            // Name and corners are written only when the boxes are filled; text
                            // that float.Parse cannot read throws a FormatException, which the
                            // catch below logs and shows.
                            if (clickableTextBoxTLY.Text != "" && clickableTextBoxTRY.Text != "" && clickableTextBoxBLY.Text != "" && clickableTextBoxBLX.Text != "" && clickableTextBoxBRY.Text != "" && clickableTextBoxBRX.Text != "" && labelWindowName.Text != "" && clickableTextBoxTLX.Text != "" && clickableTextBoxTLY.Text != "")
                            {
                                WriteToMP85WindowParameter(mToleranceWindowIndex, float.Parse(clickableTextBoxTLY.Text), float.Parse(clickableTextBoxTLX.Text), float.Parse(clickableTextBoxTRY.Text), float.Parse(clickableTextBoxTRX.Text), float.Parse(clickableTextBoxBLY.Text), float.Parse(clickableTextBoxBLX.Text), float.Parse(clickableTextBoxBRY.Text), float.Parse(clickableTextBoxBRX.Text), labelWindowName.Text);
                            }
                            // The checkbox values go through fields because ThreadApplyParameter
                            // runs on another thread.
                            mcheckBoxActive = checkBoxActive.Checked;
                            mcheckBoxTotalResult = checkBoxTotalResult.Checked;
                            mcheckBoxDontEvaluateExit = checkBoxDontEvaluateExit.Checked;

                            if (!this.mThreadApplyParameterIsAlive)
                            {
                                this.mThreadApplyParameter = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadApplyParameter));
                                this.mThreadApplyParameter.Name = "ThreadApplyParameter";
                                this.mThreadApplyParameterIsAlive = true;
                                this.mThreadApplyParameter.Start();
                                this.mThreadApplyParameter.Join();
                            }

                            frmParent.updateBit = true;
                        }
                        catch (System.Exception ex)
                        {
                            frmParent.mWaitCursor.Hide();
                            frmParent.mWaitCursor.Refresh();
                            MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonApply_Click_1()");
                            MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonApply_Click_1()", false, Color.Maroon);

                        }
                        finally
                        {
                            frmParent.mWaitCursor.Hide();
                            frmParent.mWaitCursor.Refresh();

                            ValueHasChanged = false;
                            buttonApply.Enabled = false;
                        }
                    }
                }
                else
                {
                    ValueHasChanged = false;
                    buttonApply.Enabled = false;
                }


                buttonSaveTolWin.Enabled = true;

                frmParent.Process_Bit = false;

            }
            else
            {
                MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, Color.Maroon);
            }

		}

		/// <summary>
		/// Worker for Apply: writes the mode word, the active, sequence and relative flags, the
		/// offset and trigger level (zero unless X is relative), the relative mode when an axis is
		/// relative, the statistics words and the exit and total-result flags, then calls Apply on
		/// the window.
		/// </summary>
		private void ThreadApplyParameter()
		{
            try
            {
                mDevice.Connection.WriteSDO(SDO_WindowMode, mWindowMode);
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].Active = mcheckBoxActive;
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].RespectSequence = IsRespectOrder;
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].Sequence_ActivateNextOnExitOfPreviousWindow = IsActivateNextOnExitOfPreviousWindow;
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].XRelative = isXrelative;
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].YRelative = isYrelative;
                if (isXrelative == true)
                {
                    mDevice.Evaluation.RelativeWindows.XRelativeToPositionOffset = mXRelativeOffset;
                    mDevice.Evaluation.RelativeWindows.YTriggerLevel = mYTriggerLevel;
                }
                else
                {
                    mDevice.Evaluation.RelativeWindows.XRelativeToPositionOffset = 0;
                    mDevice.Evaluation.RelativeWindows.YTriggerLevel = 0;
                }
                if (isXrelative==true || isYrelative==true)
                {
                    mDevice.Connection.WriteSDO(SDO_RelativeMode, mRelativeMode);
                }
                // Statistics words as rebuilt by buttonApply_Click_1.
                mDevice.Connection.WriteSDO(SDO_StatisticMinX, StatisticMinX);
                mDevice.Connection.WriteSDO(SDO_StatisticMaxX, StatisticMaxX);
                mDevice.Connection.WriteSDO(SDO_StatisticMinY, StatisticMinY);
                mDevice.Connection.WriteSDO(SDO_StatisticMaxY, StatisticMaxY);

                mDevice.Connection.WriteSDO(SDO_StatisticMinX, StatisticMinX);
                mDevice.Connection.WriteSDO(SDO_StatisticMinY, StatisticMinY);
                mDevice.Connection.WriteSDO(SDO_StatisticMaxY, StatisticMaxY);
                mDevice.Connection.WriteSDO(SDO_StatisticMinY, StatisticMinY);
                mDevice.Connection.WriteSDO(SDO_StatisticMaxX, StatisticMaxX);

                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].NoEvaluationForExit = mcheckBoxDontEvaluateExit;
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].UseInTotalResult = mcheckBoxTotalResult;
                mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].Apply();
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadApplyParameter()");

                    frmParent.ExceptionOrigine = "ThreadApplyParameter()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Resources.MissingManifestResourceException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadApplyParameter()");

                    frmParent.ExceptionOrigine = "ThreadApplyParameter()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadApplyParameter()");
			}
			finally
			{
				mThreadApplyParameterIsAlive = false;
			}
		}



		/// <summary>
		/// Deletes the loaded window after confirmation with answer 1, then rebuilds the list: the
		/// index steps back one (clamped at 0), the combo is cleared and InitUI reloads. Close and
		/// Save are re-enabled whatever the answer.
		/// </summary>
		private void buttonDelete_Click(System.Object sender, System.EventArgs e)
		{
            if (mDevice.CurrentParameterset == OriginalProgrammNumber)
            {
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();

                frmParent.Process_Bit = true;
                keyboardPro1.Show(false);
                if (comboBoxToleranceWindow.Items.Count > 0)
                {
                    buttonSaveTolWin.Enabled = false;
                    buttonApply.Enabled = false;
                    buttonCloseTolWin.Enabled = false;

                    if (MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MessageBoxDelTolWin1")
                        , ResourceManager.Instance.GetString("MessageBoxDelTolWin2")) == "1")
                    {
                        if (!this.mThreadDeleteWindowIsAlive)
                        {
                            this.mThreadDeleteWindow = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadDelete));
                            this.mThreadDeleteWindow.Name = "ThreadDelete";
                            this.mThreadDeleteWindowIsAlive = true;
                            this.mThreadDeleteWindow.Start();
                            this.mThreadDeleteWindow.Join();
                        }

                        // Example: deleting the entry at index 2 selects index 1 after the reload;
                        // deleting index 0 keeps 0 (InitUI takes it as the combo position).
                        if (comboBoxToleranceWindow.SelectedIndex > 0)
                        {
                            mToleranceWindowIndex = (ushort) (comboBoxToleranceWindow.SelectedIndex - 1);
                        }
                        else
                        {
                            mToleranceWindowIndex = 0;
                        }

                        // Cleared so InitUI does not list the remaining windows twice.
                        comboBoxToleranceWindow.Items.Clear();

                        InitUI();

                        frmParent.updateBit = true;

                        ValueHasChanged = false;
                    }

                    buttonCloseTolWin.Enabled = true;
                    buttonSaveTolWin.Enabled = true;
                }

                frmParent.Process_Bit = false;

                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
            else
            {
                MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, Color.Maroon);
            }
		}

		/// <summary>
		/// Deletes window mToleranceWindowIndex on the device; failures are handled as in the other
		/// workers.
		/// </summary>
		private void ThreadDelete()
		{
			try
			{
				mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].Delete();
			}
            catch (SELDAVIK.Communication.Connection.TimeoutException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadDeleteWindowIsAlive()");

                    frmParent.ExceptionOrigine = "ThreadDeleteWindowIsAlive()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Resources.MissingManifestResourceException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadDeleteWindowIsAlive()");

                    frmParent.ExceptionOrigine = "ThreadDeleteWindowIsAlive()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadDeleteWindowIsAlive()");
			}
			finally
			{
				mThreadDeleteWindowIsAlive = false;
			}
		}

		/// <summary>
		/// Opens FormTolWindowOption modally with the window index and the current offset and
		/// trigger level, under the same connection rules as buttonWindowType_Click.
		/// </summary>
		private void buttonOption_Click(System.Object sender, System.EventArgs e)
		{
			frmParent.Process_Bit = true;
			keyboardPro1.Show(false);
            
            if (comboBoxToleranceWindow.Items.Count > 0)
            
            {
                try
                {
                    if (mDevice.IsConnected)
                    {
                        mFormFenetreOption = new FormTolWindowOption(ref mDevice, mToleranceWindowIndex, frmParent, this, mXRelativeOffset, mYTriggerLevel);
                        mFormFenetreOption.ShowDialog();
                    }
                    else
                    {
                        MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("NODEVICECONNECTED"), false, Color.Maroon);
                    }
                }
                catch (System.Exception ex)
                {
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonOption_Click()");
                    MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonOption_Click()", false, Color.Maroon);
                }
            }
            else if (comboBoxToleranceWindow.Items.Count ==0 && !mDevice.IsConnected)
            {
                try
                {
                    mFormFenetreOption = new FormTolWindowOption(ref mDevice, mToleranceWindowIndex, frmParent, this, mXRelativeOffset, mYTriggerLevel);
                    mFormFenetreOption.ShowDialog();
                }
                catch (System.Exception ex)
                {
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonOption_Click()");
                    MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonOption_Click()", false, Color.Maroon);
                }            
            }

			frmParent.Process_Bit = false;

		}
        #endregion
    
		

		/// <summary>
		/// Closes both child dialogs and this form when the parent reports no valid password and no
		/// action in progress.
		/// </summary>
		private void timer1_Tick(System.Object sender, System.EventArgs e)
		{
			if(!frmParent.Password_Valid & !frmParent.Process_Bit)
			{
				if (mFormFenetreOption != null)
					mFormFenetreOption.Close();
                if (mFormFenetreType != null)
					mFormFenetreType.Close();
				this.Close();
			}
		}

		/// <summary>
		/// Hides the corner box of a crossed side: TLX for left, TRX for right, BLY for bottom, TLY
		/// for top. A side counts as crossed when it is an entry or exit side, and every side does
		/// when exit is not evaluated; buttonApply_Click_1 later fills each hidden box from its
		/// partner.
		/// </summary>
		private void UpdateXYbox()
		{
			try
			{
				// Left Entry
                if ((EntryStatus & enSides.Left) == enSides.Left || (ExitStatus & enSides.Left) == enSides.Left || checkBoxDontEvaluateExit.Checked)
				{
					clickableTextBoxTLX.Visible = false;
				}
				else
				{
					clickableTextBoxTLX.Visible = true;
				}

				// Right Entry
                if ((EntryStatus & enSides.Right) == enSides.Right || (ExitStatus & enSides.Right) == enSides.Right || checkBoxDontEvaluateExit.Checked)
				{
					clickableTextBoxTRX.Visible = false;
				}
				else
				{
					clickableTextBoxTRX.Visible = true;
				}


				// Bottom Entry
                if ((EntryStatus & enSides.Bottom) == enSides.Bottom || (ExitStatus & enSides.Bottom) == enSides.Bottom || checkBoxDontEvaluateExit.Checked)
				{
					clickableTextBoxBLY.Visible = false;
				}
				else
				{
					clickableTextBoxBLY.Visible = true;
				}

				// Top Entry
                if ((EntryStatus & enSides.Top) == enSides.Top || (ExitStatus & enSides.Top) == enSides.Top || checkBoxDontEvaluateExit.Checked)
				{
					clickableTextBoxTLY.Visible = false;
				}
				else
				{
					clickableTextBoxTLY.Visible = true;
				}
			}
            catch (System.Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex, this.Name, "UpdateXYbox()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "UpdateXYbox()", false, Color.Maroon);
			}
		}

		/// <summary>
		/// Shows a copy button only while at least one of the two boxes it fills is visible.
		/// </summary>
		private void DrawCopyBox()
		{
			if (!clickableTextBoxTLX.Visible && !clickableTextBoxTRX.Visible)
			{
				buttonCopyX.Visible = false;
			}
			else
			{
				buttonCopyX.Visible = true;
			}

			if (!clickableTextBoxTLY.Visible && !clickableTextBoxBLY.Visible)
			{
				buttonCopyY.Visible = false;

			}
			else
			{
				buttonCopyY.Visible = true;
			}
		}

		/// <summary>
		/// Copies the bottom X values to the top corners, bottom right to top right and bottom left
		/// to top left, and writes the window at once like buttonCopyY_Click.
		/// </summary>
		private void buttonCopyX_Click(System.Object sender, System.EventArgs e)
		{
			frmParent.Process_Bit = true;
			keyboardPro1.Show(false);
			if (comboBoxToleranceWindow.Items.Count > 0)
			{
				ValueHasChanged = true;

				clickableTextBoxTRX.Text = clickableTextBoxBRX.Text.ToString();
				clickableTextBoxTLX.Text = clickableTextBoxBLX.Text.ToString();

                if (clickableTextBoxTRX.Text != "" && clickableTextBoxTLX.Text != "")
                {
                    WriteToMP85WindowParameter(mToleranceWindowIndex, float.Parse(clickableTextBoxTLY.Text), float.Parse(clickableTextBoxTLX.Text), float.Parse(clickableTextBoxTRY.Text), float.Parse(clickableTextBoxTRX.Text), float.Parse(clickableTextBoxBLY.Text), float.Parse(clickableTextBoxBLX.Text), float.Parse(clickableTextBoxBRY.Text), float.Parse(clickableTextBoxBRX.Text), labelWindowName.Text);
                }
			}

			frmParent.Process_Bit = false;
		}

		/// <summary>
		/// Handles every selection change, including those made by InitUI and the arrow buttons. It
		/// reads the current parameter set on a worker; if the program changed, it shows a message
		/// and puts the old selection back. With pending edits it asks: answer 2 restores the old
		/// selection, any other answer loads the new window and drops the edits. Changes made by
		/// this code set DoNotReadValue, so the nested event only clears it.
		/// </summary>
		private void comboBoxToleranceWindow_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (DoNotReadValue == false)
			{
				// Verifier si programme APRES
				if (!this.mThreadCurrentParameterIsAlive)
				{
					this.mThreadCurrentParameter = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadCurrentParameter));
					this.mThreadCurrentParameter.Name = "ThreadCurrentParameter";
					this.mThreadCurrentParameterIsAlive = true;
					this.mThreadCurrentParameter.Start();
					  this.mThreadCurrentParameter.Join();
				}
				if (mCurrentParameterset == OriginalProgrammNumber)
				{

					if (ValueHasChanged)
					{
                        if (MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MSGValueHasChangedText")
                            , ResourceManager.Instance.GetString("MSGValueHasChangedTitle")) == "2")

						{
							DoNotReadValue = true;
							comboBoxToleranceWindow.SelectedIndex = InitialWindowNumberIndex;
							return;
						}
						else
						{
							// Set so UpdateToleranceWindowDepended does not ask a second time; it
							// clears the flag when its load ends.
							DoNotReadValue = true;

							UpdateToleranceWindowDepended(true);
							return;
						}
					}
					else
					{
						UpdateToleranceWindowDepended(true);
					}
				}
				else
				{
                    MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, Color.Maroon);
					DoNotReadValue = true;
					comboBoxToleranceWindow.SelectedIndex = InitialWindowNumberIndex;
					return;
				}
			}

			// Reached by the nested event raised when the selection was put back; clearing the
			// flag lets the next change load again.
			if (DoNotReadValue == true)
				DoNotReadValue = false;
        }


        /// <summary>
        /// Worker that only reads the current parameter set for the change handler; on failure
        /// mCurrentParameterset keeps its last value.
        /// </summary>
        private void ThreadCurrentParameter()
        {
            try
            {
                mCurrentParameterset = mDevice.CurrentParameterset;
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadCurrentParameter()");

                    frmParent.ExceptionOrigine = "ThreadCurrentParameter()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Resources.MissingManifestResourceException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadCurrentParameter()");

                    frmParent.ExceptionOrigine = "ThreadCurrentParameter()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadCurrentParameter()");
			}
			finally
			{
				mThreadCurrentParameterIsAlive = false;
			}
		}

		/// <summary>
		/// Sets the centre label from the window's Relative property, read from the device on the
		/// UI thread: label_rel_abs2 when relative, label_rel_abs otherwise.
		/// </summary>
		public void DrawRelAbsWindow()
		{
			if (mDevice.Evaluation.ToleranceWindows[mToleranceWindowIndex].Relative)
			{
				label_rel_abs.Text = ResourceManager.Instance.GetString("label_rel_abs2");
			}
			else
			{
				label_rel_abs.Text = ResourceManager.Instance.GetString("label_rel_abs");
			}
		}

		/// <summary>
		/// Runs every second while connected: shows the current parameter set and enables Apply
		/// once an edit exists; Apply itself disables the button again.
		/// </summary>
		private void timerCheckProgramNumber_Tick(System.Object sender, System.EventArgs e)
		{
			LabelActualParameterNumber.Text = mDevice.CurrentParameterset.ToString();

			if (ValueHasChanged)
			{
				buttonApply.Enabled = true;
			}
		}

        /// <summary>
        /// KeyPreview is on, so these keys reach the form first: Ctrl+E saves a screenshot named
        /// after the form, and Enter hides the keyboard.
        /// </summary>
        private void FormTolWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot tmp2 = new Utility.ScreenShot.ScreenShot();
                tmp2.Snapshot(this.Name.ToString() + ".bmp");
            }
            else if (e.KeyValue == 13)
            {
                keyboardPro1.Show(false);
            }

        }

        /// <summary>
        /// Acts only when windows are listed: checking clears all exit sides and redraws the
        /// buttons, while unchecking does not restore them. Both ways mark the form dirty and redo
        /// the box visibility; a load that sets the checkbox clears ValueHasChanged after it.
        /// </summary>
        private void checkBoxDontEvaluateExit_CheckStateChanged(Object sender, System.EventArgs e)
        {
            if (comboBoxToleranceWindow.Items.Count > 0)
            {
                if (checkBoxDontEvaluateExit.Checked)
                {
                    ExitStatus = enSides.None;

                    UpdateBottom();
                    UpdateRight();
                    UpdateTop();
                    UpdatLeft();
                }



                // MODIFICATION VALUE HAS CHANGED
                ValueHasChanged = true;



                UpdateXYbox();
            }
        }


        /// <summary>
        /// Also raised when a load sets the checkbox; the load clears ValueHasChanged afterwards.
        /// </summary>
        private void checkBoxTotalResult_CheckStateChanged(Object sender, System.EventArgs e)
        {

            ValueHasChanged = true;
        }

        /// <summary>
        /// Opens the help form for this form's name without blocking; this form is disabled only
        /// while the help form is created and is re-enabled in finally.
        /// </summary>
        private void buttonHelp_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                Enabled = false;
                keyboardPro1.Show(false);
                mDlgHelp = new FormHelp(this.Name, this, frmParent);
                mDlgHelp.Show();
                Enabled = true;
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonHelp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonHelp_Click()", false, Color.Maroon);

            }
            finally
            {
                Enabled = true;
            }
        }

        /// <summary>
        /// Cycles the left side through none, entry, exit, both and back to none, setting the image
        /// directly and then redoing the box visibility.
        /// </summary>
        private void imageButtonLeft_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                ValueHasChanged = true;

                if ((EntryStatus & enSides.Left) == enSides.Left && (ExitStatus & enSides.Left) != enSides.Left)
                {
                    EntryStatus &= ~enSides.Left;
                    ExitStatus |= enSides.Left;
                    imageButtonLeft.ImageDefault = ImageManager1.GetImage("MyIcons.Green_LEFT");
                }
                else if ((EntryStatus & enSides.Left) != enSides.Left && (ExitStatus & enSides.Left) == enSides.Left)
                {
                    EntryStatus |= enSides.Left;
                    imageButtonLeft.ImageDefault = ImageManager1.GetImage("MyIcons.Green_LEFT_RIGHT");
                }
                else if ((EntryStatus & enSides.Left) == enSides.Left && (ExitStatus & enSides.Left) == enSides.Left)
                {
                    EntryStatus &= ~enSides.Left;
                    ExitStatus &= ~enSides.Left;
                    imageButtonLeft.ImageDefault = ImageManager1.GetImage("MyIcons.Forbiden");
                }
                else if ((EntryStatus & enSides.Left) != enSides.Left && (ExitStatus & enSides.Left) != enSides.Left)
                {
                    EntryStatus |= enSides.Left;
                    imageButtonLeft.ImageDefault = ImageManager1.GetImage("MyIcons.Green_RIGHT");
                }

                UpdateXYbox();
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "imageButtonLeft_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "imageButtonLeft_Click()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Cycles the top side in the same order as the left: none, entry, exit, both, none.
        /// </summary>
        private void imageButtonUp_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                ValueHasChanged = true;
                if ((EntryStatus & enSides.Top) == enSides.Top && (ExitStatus & enSides.Top) != enSides.Top)
                {
                    EntryStatus &= ~enSides.Top;
                    ExitStatus |= enSides.Top;
                    imageButtonUp.ImageDefault = ImageManager1.GetImage("MyIcons.Green_UP");
                }
                else if ((EntryStatus & enSides.Top) != enSides.Top && (ExitStatus & enSides.Top) == enSides.Top)
                {

                    EntryStatus |= enSides.Top;
                    imageButtonUp.ImageDefault = ImageManager1.GetImage("MyIcons.Green_UP_DOWN");

                }
                else if ((EntryStatus & enSides.Top) == enSides.Top && (ExitStatus & enSides.Top) == enSides.Top)
                {
                    EntryStatus &= ~enSides.Top;
                    ExitStatus &= ~enSides.Top;
                    imageButtonUp.ImageDefault = ImageManager1.GetImage("MyIcons.Forbiden");
                }
                else if ((EntryStatus & enSides.Top) != enSides.Top && (ExitStatus & enSides.Top) != enSides.Top)
                {
                    EntryStatus |= enSides.Top;
                    imageButtonUp.ImageDefault = ImageManager1.GetImage("MyIcons.Green_DOWN");
                }

                UpdateXYbox();
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "imageButtonUp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "imageButtonUp_Click()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Cycles the bottom side in the same order: none, entry, exit, both, none.
        /// </summary>
        private void imageButtonDown_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                ValueHasChanged = true;
                if ((EntryStatus & enSides.Bottom) == enSides.Bottom && (ExitStatus & enSides.Bottom) != enSides.Bottom)
                {
                    EntryStatus &= ~enSides.Bottom;
                    ExitStatus |= enSides.Bottom;
                    imageButtonDown.ImageDefault = ImageManager1.GetImage("MyIcons.Green_DOWN");
                }
                else if ((EntryStatus & enSides.Bottom) != enSides.Bottom && (ExitStatus & enSides.Bottom) == enSides.Bottom)
                {
                    EntryStatus |= enSides.Bottom;
                    imageButtonDown.ImageDefault = ImageManager1.GetImage("MyIcons.Green_UP_DOWN");
                }
                else if ((EntryStatus & enSides.Bottom) == enSides.Bottom && (ExitStatus & enSides.Bottom) == enSides.Bottom)
                {
                    EntryStatus &= ~enSides.Bottom;
                    ExitStatus &= ~enSides.Bottom;
                    imageButtonDown.ImageDefault = ImageManager1.GetImage("MyIcons.Forbiden");
                }
                else if ((EntryStatus & enSides.Bottom) != enSides.Bottom && (ExitStatus & enSides.Bottom) != enSides.Bottom)
                {
                    EntryStatus |= enSides.Bottom;
                    imageButtonDown.ImageDefault = ImageManager1.GetImage("MyIcons.Green_UP");
                }

                UpdateXYbox();
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "imageButtonDown_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "imageButtonDown_Click()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Cycles the right side in another order than the other three: none, exit, entry, both,
        /// none.
        /// </summary>
        private void imageButtonRight_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                ValueHasChanged = true;
                if ((ExitStatus & enSides.Right) == enSides.Right && (EntryStatus & enSides.Right) != enSides.Right)
                {
                    EntryStatus |= enSides.Right;
                    ExitStatus &= ~enSides.Right;
                    imageButtonRight.ImageDefault = ImageManager1.GetImage("MyIcons.Green_LEFT");
                }
                else if ((EntryStatus & enSides.Right) == enSides.Right && (ExitStatus & enSides.Right) != enSides.Right)
                {
                    ExitStatus |= enSides.Right;
                    imageButtonRight.ImageDefault = ImageManager1.GetImage("MyIcons.Green_LEFT_RIGHT");
                }
                else if ((EntryStatus & enSides.Right) == enSides.Right && (ExitStatus & enSides.Right) == enSides.Right)
                {
                    EntryStatus &= ~enSides.Right;
                    ExitStatus &= ~enSides.Right;
                    imageButtonRight.ImageDefault = ImageManager1.GetImage("MyIcons.Forbiden");
                }
                else if ((EntryStatus & enSides.Right) != enSides.Right && (ExitStatus & enSides.Right) != enSides.Right)
                {
                    ExitStatus |= enSides.Right;
                    imageButtonRight.ImageDefault = ImageManager1.GetImage("MyIcons.Green_RIGHT");
                }

                UpdateXYbox();
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "imageButtonRight_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "imageButtonRight_Click()", false, Color.Maroon);
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            
        }
	}
}
