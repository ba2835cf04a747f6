/*
 * Shows the device's storage settings on a touch panel, lets the user change them, and writes them
 * back. On open, the constructor fills localized code tables. InitUI then reads the current values
 * from the device on a worker thread that the UI thread joins at once, loads local path options
 * from XML, and maps the device codes onto combo box indices. Every edit sets ValueHasChanged, and
 * a one-second timer turns that into an enabled Apply button. Apply stores the path options
 * locally, then UpdateMP85 turns combo indices back into codes and writes them through a second
 * joined worker thread. Save makes the device store its current parameter set, and a change of
 * network or USB path can end in a reboot of the panel.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using SELDAVIK.MP85AToolkit;
using SELDAVIK.Communication;
using SELDAVIK.Communication.SDO;
using System.Threading;
using SELDAVIK.Communication.Connection;
using CompactFramework.Utilities.Localization;
using System.ComponentModel;
using ClickableTextBox;
using Renvaren.Controls.KeyboardPro;
using System.Runtime.InteropServices;
using OpenNETCF.WindowsCE;

namespace SELDAVIK.EASYMonitor
{
    /// <summary>
    /// Beschreibung f?r FormDataStorage.
    /// </summary>
    public class FormDataStorage : System.Windows.Forms.Form 
	{
		private IContainer components;
		private Label labelDirectory;
		private ComboBox comboBoxCreateNewResultFile;
		private ComboBox comboBoxNumberOfCurves;
		private ComboBox comboBoxSaveCurves;
		private ComboBox comboBoxFileFormat;
		private ComboBox comboBoxSaveResults;
		private ClickableTextBox.ClickableTextBox clickableTextBoxWorkpiece;
		private ComboBox comboBoxStorageMethod;
		private ClickableTextBox.ClickableTextBox clickableSubdirectory;
		private ComboBox comboBoxStorageLocation;
        private Label labelCreateNewResultFile;
        private Label labelSubdirectory;
        private Label labelWorkpieceName;
        private Label labelNumberOfCurve;
        private Label labelSaveCurve;
        private Label labelFileFormat;
        private Label labelSaveResults;
        private Label labelSavingMethod;
        private Label labelInputTargetMemory;
        /// <summary>
        /// Despite its name this is a Label, so the user cannot type into it; it shows the local
        /// storage folder, which only buttonDataDir_Click_1 changes.
        /// </summary>
        private Label textBoxSubDirectory;
        private Label labelNumberOfMinute;
		private ClickableTextBox.ClickableTextBox clickableTextBoxNumberMinute;
		private System.Windows.Forms.Timer timer1;
        private CheckBox checkBoxNetworkPath;
        private KeyboardPro keyboardPro1;
        private CheckBox checkBoxUSBPath;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCloseO;
        private Renvaren.Controls.OutlookControls.ImageButton buttonSaveO;
        private Renvaren.Controls.OutlookControls.ImageButton buttonApplyO;
        private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
        private Renvaren.Controls.OutlookControls.ImageButton buttonNetworkFolder;
        private Renvaren.Controls.OutlookControls.ImageButton buttonDataDir;

        #region Declaration Section
        #region Windows System Call
        /// <summary>
        /// Native Windows CE call made just before the reboot request in buttonApply_Click_1.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern void SetCleanRebootFlag();

        /// <summary>
        /// Native Windows CE call used here only to send IOCTL_HAL_REBOOT, with no input and no
        /// output buffer.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool KernelIoControl(int dwIoControlCode, IntPtr lpInBuf,
            int nInBufSize, byte[] lpOutBuf, int nOutBufSize, ref int lpBytesReturned);

        /// <summary>
        /// Control code passed to KernelIoControl when the user confirms a reboot after a path
        /// change.
        /// </summary>
        private static int IOCTL_HAL_REBOOT = 0x0101003C;
        #endregion Windows System Call
        #region Definition SDO
		/// <summary>
		/// SDO Definition
		/// </summary>
		private DefinitionUInt16 SDO_StorageLocation;
		/// <summary>
		/// SDO Definition
		/// </summary>
		private DefinitionString SDO_SubDirectory;
		/// <summary>
		/// SDO Definition
		/// </summary>
		private DefinitionUInt16 SDO_StorageMethod;
		/// <summary>
		/// SDO Definition
		/// </summary>
		private DefinitionUInt8 SDO_NewResultFile;
		/// <summary>
		/// SDO Definition
		/// </summary>
		private DefinitionUInt16 SDO_SaveResults;
		/// <summary>
		/// SDO Definition
		/// </summary>
		private DefinitionUInt16 SDO_SaveCurves;
		/// <summary>
		/// SDO Definition
		/// </summary>
		private DefinitionUInt16 SDO_NumberOfCurves;
		/// <summary>
		/// SDO Definition
		/// </summary>
		private DefinitionUInt16 SDO_FileFormat;
		/// <summary>
		/// SDO Definition
		/// </summary>
		private DefinitionString SDO_WorkpieceName;
        /// <summary>
        /// Copies of SDO_SubDirectory and SDO_WorkpieceName whose Length is cut to the current text
        /// length before each write, so the shared definitions keep their maximum lengths of 32 and
        /// 59.
        /// </summary>
        private DefinitionString SDODef2;
        private DefinitionString SDODef3;
    
        #endregion Definition SDO


        /// <summary>
        /// Each table pairs a device code, kept as text in column 0, with its localized display
        /// text in column 1. The row index equals the combo box index, so the rows must stay in the
        /// same order as the items added in InitUI. Only columns 0 and 1 are filled.
        /// </summary>
        private string[,] StorageLocation = new string[2, 2];
        private string[,] StorageMethod = new string[2, 2];
        private string[,] SaveResults = new string[4, 4];
        private string[,] SaveCurves = new string[4, 4];
        private string[,] NumberOfCurves = new string[3, 3];
        private string[,] FileFormat = new string[2, 2];
        private string[,] NewResult = new string[2, 2];
        private string[] YesOrNo = new string[2];

        /// <summary>
        /// Device codes read in ThreadInitUIIsAlive or taken from the combo boxes in UpdateMP85.
        /// They stay 0 in offline mode, and UpdateBoxStorageData maps 0 to the first entry of each
        /// list.
        /// </summary>
        ushort mStorageLocation;
	   	ushort mStorageMethod;
		ushort mNewResultFile;
		ushort mSaveResults;
		ushort mSaveCurves;
		ushort mNumberOfCurves;
		ushort mFileFormat;
		/// <summary>
		/// Holds the first four characters of the firmware string; StrToDouble turns it into
		/// mFirmwareVerionNum, which decides whether the "new result file" object is read and
		/// written.
		/// </summary>
		string mFirmwareVersion;
		double mFirmwareVerionNum;
		/// <summary>
		/// Local folder copied from frmParent.LastFolder in online mode and shown in
		/// textBoxSubDirectory.
		/// </summary>
		string mStorageFolderMP85;
        /// <summary>
        /// Parsed from the settings file. Both branches that test it show buttonDataDir, so at
        /// present it changes nothing on screen.
        /// </summary>
        int mPanelType;
		/// <summary>
		/// 1 or 0, parsed from the settings strings in InitUI and rebuilt from the check boxes in
		/// buttonApply_Click_1 before saving.
		/// </summary>
		int mPathIsNetwork;
		int mPathIsUSB;
        /// <summary>
        /// Network target and login. They are public, and ShowNetwork passes this form to
        /// FormDataStorageNetwork. buttonApply_Click_1 copies them into obj as they stand.
        /// </summary>
        public string mNetworkPath;
        public string mNetworkLoginName;
        public string mNetworkLoginPassword;
		/// <summary>
		/// Text box contents copied on the UI thread in UpdateMP85, because ThreadUpdateMP85 writes
		/// them to the device and must not read the controls itself.
		/// </summary>
		string mtClickableTextBoxWorkpiece;
		string mtClickableSubdirectory;

        /// <summary>
        /// Device handle passed in by the caller; all SDO reads and writes and the parameter-set
        /// save go through its Connection.
        /// </summary>
        MP85 mDevice;
        /// <summary>
        /// Main form that supplies the wait cursor, offline flag, Process_Bit, LastFolder, the
        /// status bar and the reconnect thread used after communication errors.
        /// </summary>
        FormMain frmParent;
        /// <summary>
        /// Form that is brought to the front again when this dialog closes.
        /// </summary>
        System.Windows.Forms.Form frmParent2;
        int NumberOfMinuteBeforeNewDir;

        /// <summary>
        /// Network dialog, kept so that a second click on buttonNetworkFolder brings the open
        /// dialog forward instead of creating another.
        /// </summary>
        private FormDataStorageNetwork mDlgNetwork;
        /// <summary>
        /// Loads the local settings into obj in InitUI and saves obj again in buttonApply_Click_1;
        /// obj is the only carrier of the path options between the two.
        /// </summary>
        clControlXML oSettings;
        clControlFunction obj;
        // Need to reset
        private bool NeedReset;


        /// <summary>
        /// Set by every edit handler, read by timer1_Tick to enable Apply and by buttonClose_Click
        /// to ask before closing. Only Apply clears it after the constructor.
        /// </summary>
        public bool ValueHasChanged;
        #endregion Declaration Section

        /// <summary>
        /// Disposes the designer container, which also holds keyboardPro1, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The two name text boxes share textBox_KeyDown and the
        /// letter-and-digit key filter, while the minute box uses the digit-only filter. The minute
        /// controls and the USB check box start hidden, and the subdirectory box starts disabled.
        /// KeyPreview routes keys to FormDataStorage_KeyDown before they reach the focused control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataStorage));
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin1 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin2 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin3 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin4 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin5 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin6 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.labelDirectory = new System.Windows.Forms.Label();
            this.comboBoxCreateNewResultFile = new System.Windows.Forms.ComboBox();
            this.comboBoxNumberOfCurves = new System.Windows.Forms.ComboBox();
            this.comboBoxSaveCurves = new System.Windows.Forms.ComboBox();
            this.comboBoxFileFormat = new System.Windows.Forms.ComboBox();
            this.comboBoxSaveResults = new System.Windows.Forms.ComboBox();
            this.clickableTextBoxWorkpiece = new ClickableTextBox.ClickableTextBox();
            this.comboBoxStorageMethod = new System.Windows.Forms.ComboBox();
            this.clickableSubdirectory = new ClickableTextBox.ClickableTextBox();
            this.comboBoxStorageLocation = new System.Windows.Forms.ComboBox();
            this.labelCreateNewResultFile = new System.Windows.Forms.Label();
            this.labelSubdirectory = new System.Windows.Forms.Label();
            this.labelWorkpieceName = new System.Windows.Forms.Label();
            this.labelNumberOfCurve = new System.Windows.Forms.Label();
            this.labelSaveCurve = new System.Windows.Forms.Label();
            this.labelFileFormat = new System.Windows.Forms.Label();
            this.labelSaveResults = new System.Windows.Forms.Label();
            this.labelSavingMethod = new System.Windows.Forms.Label();
            this.labelInputTargetMemory = new System.Windows.Forms.Label();
            this.textBoxSubDirectory = new System.Windows.Forms.Label();
            this.labelNumberOfMinute = new System.Windows.Forms.Label();
            this.clickableTextBoxNumberMinute = new ClickableTextBox.ClickableTextBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.checkBoxNetworkPath = new System.Windows.Forms.CheckBox();
            this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
            this.checkBoxUSBPath = new System.Windows.Forms.CheckBox();
            this.buttonCloseO = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonSaveO = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonApplyO = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonHelp = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonNetworkFolder = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonDataDir = new Renvaren.Controls.OutlookControls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCloseO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSaveO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonApplyO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonNetworkFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDataDir)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDirectory
            // 
            this.labelDirectory.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelDirectory.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelDirectory.Location = new System.Drawing.Point(62, 71);
            this.labelDirectory.Name = "labelDirectory";
            this.labelDirectory.Size = new System.Drawing.Size(185, 26);
            this.labelDirectory.Text = "_labelDirectory";
            this.labelDirectory.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxCreateNewResultFile
            // 
            this.comboBoxCreateNewResultFile.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.comboBoxCreateNewResultFile.Location = new System.Drawing.Point(374, 405);
            this.comboBoxCreateNewResultFile.Name = "comboBoxCreateNewResultFile";
            this.comboBoxCreateNewResultFile.Size = new System.Drawing.Size(280, 32);
            this.comboBoxCreateNewResultFile.TabIndex = 90;
            this.comboBoxCreateNewResultFile.SelectedIndexChanged += new System.EventHandler(this.comboBoxCreateNewResultFile_SelectedIndexChanged);
            // 
            // comboBoxNumberOfCurves
            // 
            this.comboBoxNumberOfCurves.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.comboBoxNumberOfCurves.Location = new System.Drawing.Point(374, 367);
            this.comboBoxNumberOfCurves.Name = "comboBoxNumberOfCurves";
            this.comboBoxNumberOfCurves.Size = new System.Drawing.Size(280, 32);
            this.comboBoxNumberOfCurves.TabIndex = 89;
            this.comboBoxNumberOfCurves.SelectedIndexChanged += new System.EventHandler(this.comboBoxNumberOfCurves_SelectedIndexChanged);
            // 
            // comboBoxSaveCurves
            // 
            this.comboBoxSaveCurves.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.comboBoxSaveCurves.Location = new System.Drawing.Point(374, 329);
            this.comboBoxSaveCurves.Name = "comboBoxSaveCurves";
            this.comboBoxSaveCurves.Size = new System.Drawing.Size(280, 32);
            this.comboBoxSaveCurves.TabIndex = 88;
            this.comboBoxSaveCurves.SelectedIndexChanged += new System.EventHandler(this.comboBoxSaveCurves_SelectedIndexChanged);
            // 
            // comboBoxFileFormat
            // 
            this.comboBoxFileFormat.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.comboBoxFileFormat.Location = new System.Drawing.Point(374, 291);
            this.comboBoxFileFormat.Name = "comboBoxFileFormat";
            this.comboBoxFileFormat.Size = new System.Drawing.Size(280, 32);
            this.comboBoxFileFormat.TabIndex = 87;
            this.comboBoxFileFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxFileFormat_SelectedIndexChanged);
            // 
            // comboBoxSaveResults
            // 
            this.comboBoxSaveResults.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.comboBoxSaveResults.Location = new System.Drawing.Point(374, 253);
            this.comboBoxSaveResults.Name = "comboBoxSaveResults";
            this.comboBoxSaveResults.Size = new System.Drawing.Size(280, 32);
            this.comboBoxSaveResults.TabIndex = 86;
            this.comboBoxSaveResults.SelectedIndexChanged += new System.EventHandler(this.comboBoxSaveResults_SelectedIndexChanged);
            // 
            // clickableTextBoxWorkpiece
            // 
            this.clickableTextBoxWorkpiece.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxWorkpiece.Location = new System.Drawing.Point(253, 215);
            this.clickableTextBoxWorkpiece.Name = "clickableTextBoxWorkpiece";
            this.clickableTextBoxWorkpiece.Size = new System.Drawing.Size(424, 32);
            this.clickableTextBoxWorkpiece.TabIndex = 85;
            this.clickableTextBoxWorkpiece.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBoxFile_Clicked);
            this.clickableTextBoxWorkpiece.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableTextBoxWorkpiece.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_WithChar);
            // 
            // comboBoxStorageMethod
            // 
            this.comboBoxStorageMethod.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.comboBoxStorageMethod.Location = new System.Drawing.Point(374, 177);
            this.comboBoxStorageMethod.Name = "comboBoxStorageMethod";
            this.comboBoxStorageMethod.Size = new System.Drawing.Size(280, 32);
            this.comboBoxStorageMethod.TabIndex = 84;
            this.comboBoxStorageMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxStorageMethod_SelectedIndexChanged);
            // 
            // clickableSubdirectory
            // 
            this.clickableSubdirectory.Enabled = false;
            this.clickableSubdirectory.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.clickableSubdirectory.Location = new System.Drawing.Point(253, 139);
            this.clickableSubdirectory.Name = "clickableSubdirectory";
            this.clickableSubdirectory.Size = new System.Drawing.Size(424, 32);
            this.clickableSubdirectory.TabIndex = 83;
            this.clickableSubdirectory.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBoxFile_Clicked);
            this.clickableSubdirectory.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableSubdirectory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_WithChar);
            // 
            // comboBoxStorageLocation
            // 
            this.comboBoxStorageLocation.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.comboBoxStorageLocation.Location = new System.Drawing.Point(253, 27);
            this.comboBoxStorageLocation.Name = "comboBoxStorageLocation";
            this.comboBoxStorageLocation.Size = new System.Drawing.Size(280, 32);
            this.comboBoxStorageLocation.TabIndex = 82;
            this.comboBoxStorageLocation.SelectedIndexChanged += new System.EventHandler(this.comboBoxStorageLocation_SelectedIndexChanged);
            // 
            // labelCreateNewResultFile
            // 
            this.labelCreateNewResultFile.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelCreateNewResultFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelCreateNewResultFile.Location = new System.Drawing.Point(3, 411);
            this.labelCreateNewResultFile.Name = "labelCreateNewResultFile";
            this.labelCreateNewResultFile.Size = new System.Drawing.Size(365, 26);
            this.labelCreateNewResultFile.Text = "_labelCreateNewResultFile";
            this.labelCreateNewResultFile.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSubdirectory
            // 
            this.labelSubdirectory.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelSubdirectory.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelSubdirectory.Location = new System.Drawing.Point(62, 145);
            this.labelSubdirectory.Name = "labelSubdirectory";
            this.labelSubdirectory.Size = new System.Drawing.Size(185, 26);
            this.labelSubdirectory.Text = "_labelSubdirectory";
            this.labelSubdirectory.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelWorkpieceName
            // 
            this.labelWorkpieceName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelWorkpieceName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelWorkpieceName.Location = new System.Drawing.Point(62, 221);
            this.labelWorkpieceName.Name = "labelWorkpieceName";
            this.labelWorkpieceName.Size = new System.Drawing.Size(185, 26);
            this.labelWorkpieceName.Text = "_labelWorkpieceName";
            this.labelWorkpieceName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNumberOfCurve
            // 
            this.labelNumberOfCurve.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelNumberOfCurve.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelNumberOfCurve.Location = new System.Drawing.Point(3, 373);
            this.labelNumberOfCurve.Name = "labelNumberOfCurve";
            this.labelNumberOfCurve.Size = new System.Drawing.Size(365, 26);
            this.labelNumberOfCurve.Text = "_labelNumberOfCurve";
            this.labelNumberOfCurve.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSaveCurve
            // 
            this.labelSaveCurve.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelSaveCurve.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelSaveCurve.Location = new System.Drawing.Point(3, 335);
            this.labelSaveCurve.Name = "labelSaveCurve";
            this.labelSaveCurve.Size = new System.Drawing.Size(365, 26);
            this.labelSaveCurve.Text = "_labelSaveCurve";
            this.labelSaveCurve.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelFileFormat
            // 
            this.labelFileFormat.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelFileFormat.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelFileFormat.Location = new System.Drawing.Point(3, 297);
            this.labelFileFormat.Name = "labelFileFormat";
            this.labelFileFormat.Size = new System.Drawing.Size(365, 26);
            this.labelFileFormat.Text = "_labelFileFormat";
            this.labelFileFormat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSaveResults
            // 
            this.labelSaveResults.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelSaveResults.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelSaveResults.Location = new System.Drawing.Point(3, 259);
            this.labelSaveResults.Name = "labelSaveResults";
            this.labelSaveResults.Size = new System.Drawing.Size(365, 26);
            this.labelSaveResults.Text = "_labelSaveResults";
            this.labelSaveResults.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSavingMethod
            // 
            this.labelSavingMethod.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelSavingMethod.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelSavingMethod.Location = new System.Drawing.Point(3, 183);
            this.labelSavingMethod.Name = "labelSavingMethod";
            this.labelSavingMethod.Size = new System.Drawing.Size(365, 26);
            this.labelSavingMethod.Text = "_labelSavingMethod";
            this.labelSavingMethod.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelInputTargetMemory
            // 
            this.labelInputTargetMemory.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelInputTargetMemory.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelInputTargetMemory.Location = new System.Drawing.Point(62, 33);
            this.labelInputTargetMemory.Name = "labelInputTargetMemory";
            this.labelInputTargetMemory.Size = new System.Drawing.Size(185, 26);
            this.labelInputTargetMemory.Text = "_labelInputTargetMemory";
            this.labelInputTargetMemory.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxSubDirectory
            // 
            this.textBoxSubDirectory.BackColor = System.Drawing.Color.White;
            this.textBoxSubDirectory.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxSubDirectory.Location = new System.Drawing.Point(253, 68);
            this.textBoxSubDirectory.Name = "textBoxSubDirectory";
            this.textBoxSubDirectory.Size = new System.Drawing.Size(424, 28);
            this.textBoxSubDirectory.Text = "_textBoxSubDirectory";
            // 
            // labelNumberOfMinute
            // 
            this.labelNumberOfMinute.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelNumberOfMinute.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelNumberOfMinute.Location = new System.Drawing.Point(3, 449);
            this.labelNumberOfMinute.Name = "labelNumberOfMinute";
            this.labelNumberOfMinute.Size = new System.Drawing.Size(506, 26);
            this.labelNumberOfMinute.Text = "_labelNumberOfMinute";
            this.labelNumberOfMinute.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNumberOfMinute.Visible = false;
            // 
            // clickableTextBoxNumberMinute
            // 
            this.clickableTextBoxNumberMinute.Enabled = false;
            this.clickableTextBoxNumberMinute.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxNumberMinute.Location = new System.Drawing.Point(515, 443);
            this.clickableTextBoxNumberMinute.Name = "clickableTextBoxNumberMinute";
            this.clickableTextBoxNumberMinute.Size = new System.Drawing.Size(139, 32);
            this.clickableTextBoxNumberMinute.TabIndex = 121;
            this.clickableTextBoxNumberMinute.Visible = false;
            this.clickableTextBoxNumberMinute.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBoxNumber_Clicked);
            this.clickableTextBoxNumberMinute.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableTextBoxNumberMinute.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // checkBoxNetworkPath
            // 
            this.checkBoxNetworkPath.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.checkBoxNetworkPath.Location = new System.Drawing.Point(253, 101);
            this.checkBoxNetworkPath.Name = "checkBoxNetworkPath";
            this.checkBoxNetworkPath.Size = new System.Drawing.Size(280, 34);
            this.checkBoxNetworkPath.TabIndex = 147;
            this.checkBoxNetworkPath.Text = "_checkBoxNetworkPath";
            this.checkBoxNetworkPath.CheckStateChanged += new System.EventHandler(this.checkBoxNetworkPath_CheckStateChanged);
            // 
            // checkBoxUSBPath
            // 
            this.checkBoxUSBPath.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.checkBoxUSBPath.Location = new System.Drawing.Point(565, 12);
            this.checkBoxUSBPath.Name = "checkBoxUSBPath";
            this.checkBoxUSBPath.Size = new System.Drawing.Size(207, 34);
            this.checkBoxUSBPath.TabIndex = 160;
            this.checkBoxUSBPath.Text = "_checkBoxUSBPath";
            this.checkBoxUSBPath.Visible = false;
            this.checkBoxUSBPath.CheckStateChanged += new System.EventHandler(this.checkBoxUSBPath_CheckStateChanged);
            // 
            // buttonCloseO
            // 
            this.buttonCloseO.AutoTransparent = false;
            this.buttonCloseO.BorderColor = System.Drawing.Color.DimGray;
            this.buttonCloseO.BorderCornerSize = 0;
            this.buttonCloseO.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCloseO.ImageDefault")));
            this.buttonCloseO.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonCloseO.ImageDisabled")));
            this.buttonCloseO.ImageMargin = imageMargin1;
            this.buttonCloseO.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCloseO.ImagePressed")));
            this.buttonCloseO.Location = new System.Drawing.Point(740, 421);
            this.buttonCloseO.Name = "buttonCloseO";
            this.buttonCloseO.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonCloseO.Size = new System.Drawing.Size(59, 59);
            this.buttonCloseO.StretchImage = true;
            this.buttonCloseO.TabIndex = 220;
            this.buttonCloseO.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonSaveO
            // 
            this.buttonSaveO.AutoTransparent = false;
            this.buttonSaveO.BorderColor = System.Drawing.Color.DimGray;
            this.buttonSaveO.BorderCornerSize = 0;
            this.buttonSaveO.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonSaveO.ImageDefault")));
            this.buttonSaveO.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonSaveO.ImageDisabled")));
            this.buttonSaveO.ImageMargin = imageMargin2;
            this.buttonSaveO.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonSaveO.ImagePressed")));
            this.buttonSaveO.Location = new System.Drawing.Point(740, 356);
            this.buttonSaveO.Name = "buttonSaveO";
            this.buttonSaveO.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonSaveO.Size = new System.Drawing.Size(59, 59);
            this.buttonSaveO.StretchImage = true;
            this.buttonSaveO.TabIndex = 219;
            this.buttonSaveO.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonApplyO
            // 
            this.buttonApplyO.AutoTransparent = false;
            this.buttonApplyO.BorderColor = System.Drawing.Color.DimGray;
            this.buttonApplyO.BorderCornerSize = 0;
            this.buttonApplyO.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonApplyO.ImageDefault")));
            this.buttonApplyO.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonApplyO.ImageDisabled")));
            this.buttonApplyO.ImageMargin = imageMargin3;
            this.buttonApplyO.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonApplyO.ImagePressed")));
            this.buttonApplyO.Location = new System.Drawing.Point(740, 291);
            this.buttonApplyO.Name = "buttonApplyO";
            this.buttonApplyO.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonApplyO.Size = new System.Drawing.Size(59, 59);
            this.buttonApplyO.StretchImage = true;
            this.buttonApplyO.TabIndex = 218;
            this.buttonApplyO.Click += new System.EventHandler(this.buttonApply_Click_1);
            // 
            // buttonHelp
            // 
            this.buttonHelp.AutoTransparent = false;
            this.buttonHelp.BorderColor = System.Drawing.Color.DimGray;
            this.buttonHelp.BorderCornerSize = 0;
            this.buttonHelp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDefault")));
            this.buttonHelp.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDisabled")));
            this.buttonHelp.ImageMargin = imageMargin4;
            this.buttonHelp.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImagePressed")));
            this.buttonHelp.Location = new System.Drawing.Point(740, 226);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonHelp.Size = new System.Drawing.Size(59, 59);
            this.buttonHelp.StretchImage = true;
            this.buttonHelp.TabIndex = 217;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonNetworkFolder
            // 
            this.buttonNetworkFolder.AutoTransparent = false;
            this.buttonNetworkFolder.BorderColor = System.Drawing.Color.DimGray;
            this.buttonNetworkFolder.BorderCornerSize = 0;
            this.buttonNetworkFolder.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Network")));
            this.buttonNetworkFolder.ImageDisabled = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Network_disabled")));
            this.buttonNetworkFolder.ImageMargin = imageMargin5;
            this.buttonNetworkFolder.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Network_pressed")));
            this.buttonNetworkFolder.Location = new System.Drawing.Point(740, 52);
            this.buttonNetworkFolder.Name = "buttonNetworkFolder";
            this.buttonNetworkFolder.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonNetworkFolder.Size = new System.Drawing.Size(59, 59);
            this.buttonNetworkFolder.StretchImage = true;
            this.buttonNetworkFolder.TabIndex = 233;
            this.buttonNetworkFolder.Click += new System.EventHandler(this.buttonNetworkFolder_Click);
            // 
            // buttonDataDir
            // 
            this.buttonDataDir.AutoTransparent = false;
            this.buttonDataDir.BorderColor = System.Drawing.Color.DimGray;
            this.buttonDataDir.BorderCornerSize = 0;
            this.buttonDataDir.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Explore")));
            this.buttonDataDir.ImageDisabled = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.empty")));
            this.buttonDataDir.ImageMargin = imageMargin6;
            this.buttonDataDir.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Explore_pressed")));
            this.buttonDataDir.Location = new System.Drawing.Point(683, 53);
            this.buttonDataDir.Name = "buttonDataDir";
            this.buttonDataDir.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonDataDir.Size = new System.Drawing.Size(59, 59);
            this.buttonDataDir.StretchImage = true;
            this.buttonDataDir.TabIndex = 246;
            this.buttonDataDir.Click += new System.EventHandler(this.buttonDataDir_Click_1);
            // 
            // FormDataStorage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.buttonDataDir);
            this.Controls.Add(this.buttonNetworkFolder);
            this.Controls.Add(this.buttonCloseO);
            this.Controls.Add(this.buttonSaveO);
            this.Controls.Add(this.buttonApplyO);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.checkBoxUSBPath);
            this.Controls.Add(this.checkBoxNetworkPath);
            this.Controls.Add(this.clickableTextBoxNumberMinute);
            this.Controls.Add(this.labelNumberOfMinute);
            this.Controls.Add(this.textBoxSubDirectory);
            this.Controls.Add(this.labelDirectory);
            this.Controls.Add(this.comboBoxCreateNewResultFile);
            this.Controls.Add(this.comboBoxNumberOfCurves);
            this.Controls.Add(this.comboBoxSaveCurves);
            this.Controls.Add(this.comboBoxFileFormat);
            this.Controls.Add(this.comboBoxSaveResults);
            this.Controls.Add(this.clickableTextBoxWorkpiece);
            this.Controls.Add(this.comboBoxStorageMethod);
            this.Controls.Add(this.clickableSubdirectory);
            this.Controls.Add(this.comboBoxStorageLocation);
            this.Controls.Add(this.labelCreateNewResultFile);
            this.Controls.Add(this.labelSubdirectory);
            this.Controls.Add(this.labelWorkpieceName);
            this.Controls.Add(this.labelNumberOfCurve);
            this.Controls.Add(this.labelSaveCurve);
            this.Controls.Add(this.labelFileFormat);
            this.Controls.Add(this.labelSaveResults);
            this.Controls.Add(this.labelSavingMethod);
            this.Controls.Add(this.labelInputTargetMemory);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormDataStorage";
            this.Text = "FormDataStorage";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDataStorage_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.buttonCloseO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSaveO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonApplyO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonNetworkFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDataDir)).EndInit();
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Device is passed by ref but only its reference is kept in mDevice. frmParent is set
        /// first because the wait cursor and the finally block both use it, so a null frm fails at
        /// once.
        /// </summary>
        public FormDataStorage(ref MP85 Device, FormMain frm, Form frm2)
		{
			try
			{
                frmParent = frm;
                frmParent2 = frm2;
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();
				mDevice = Device;
                InitializeComponent();
                #region Languages
                // Localized label texts are looked up before InitUI, which only fills values.
                this.labelDirectory.Text = ResourceManager.Instance.GetString("labelDirectory");
                this.labelInputTargetMemory.Text = ResourceManager.Instance.GetString("labelInputTargetMemory");
                this.labelSubdirectory.Text = ResourceManager.Instance.GetString("labelSubdirectory");
                this.labelSavingMethod.Text = ResourceManager.Instance.GetString("labelSavingMethod");
                this.labelWorkpieceName.Text = ResourceManager.Instance.GetString("labelWorkpieceName");
                this.labelSaveResults.Text = ResourceManager.Instance.GetString("labelSaveResults");
                this.labelFileFormat.Text = ResourceManager.Instance.GetString("labelFileFormat");
                this.labelSaveCurve.Text = ResourceManager.Instance.GetString("labelSaveCurve");
                this.labelNumberOfCurve.Text = ResourceManager.Instance.GetString("labelNumberOfCurve");
                this.labelCreateNewResultFile.Text = ResourceManager.Instance.GetString("labelCreateNewResultFile");

                // The code tables must be filled before InitUI, because InitUI builds the combo
                // box items from column 1 and UpdateMP85 later reads codes from column 0 at the
                // selected index.
                this.StorageLocation[0, 0] = "6622";
                this.StorageLocation[0, 1] = ResourceManager.Instance.GetString("StorageLocation1");
                this.StorageLocation[1, 0] = "6621";
                this.StorageLocation[1, 1] = ResourceManager.Instance.GetString("StorageLocation2");

                this.StorageMethod[0, 0] = "6665";
                this.StorageMethod[0, 1] = ResourceManager.Instance.GetString("StorageMethod1");
                this.StorageMethod[1, 0] = "6666";
                this.StorageMethod[1, 1] = ResourceManager.Instance.GetString("StorageMethod2");

                this.SaveResults[0, 0] = "6640";
                this.SaveResults[0, 1] = ResourceManager.Instance.GetString("SaveResults1");
                this.SaveResults[1, 0] = "6641";
                this.SaveResults[1, 1] = ResourceManager.Instance.GetString("SaveResults2");
                this.SaveResults[2, 0] = "6642";
                this.SaveResults[2, 1] = ResourceManager.Instance.GetString("SaveResults3");
                this.SaveResults[3, 0] = "6643";
                this.SaveResults[3, 1] = ResourceManager.Instance.GetString("SaveResults4");

                this.SaveCurves[0, 0] = "6640";
                this.SaveCurves[0, 1] = ResourceManager.Instance.GetString("SaveCurves1");
                this.SaveCurves[1, 0] = "6641";
                this.SaveCurves[1, 1] = ResourceManager.Instance.GetString("SaveCurves2");
                this.SaveCurves[2, 0] = "6642";
                this.SaveCurves[2, 1] = ResourceManager.Instance.GetString("SaveCurves3");
                this.SaveCurves[3, 0] = "6643";
                this.SaveCurves[3, 1] = ResourceManager.Instance.GetString("SaveCurves4");

                this.NumberOfCurves[0, 0] = "6641";
                this.NumberOfCurves[0, 1] = ResourceManager.Instance.GetString("NumberOfCurves1");
                this.NumberOfCurves[1, 0] = "6647";
                this.NumberOfCurves[1, 1] = ResourceManager.Instance.GetString("NumberOfCurves2");
                this.NumberOfCurves[2, 0] = "6648";
                this.NumberOfCurves[2, 1] = ResourceManager.Instance.GetString("NumberOfCurves3");

                this.FileFormat[0, 0] = "1251";
                this.FileFormat[0, 1] = ResourceManager.Instance.GetString("FileFormat1");
                this.FileFormat[1, 0] = "6661";
                this.FileFormat[1, 1] = ResourceManager.Instance.GetString("FileFormat2");

                this.NewResult[0, 0] = "0";
                this.NewResult[0, 1] = ResourceManager.Instance.GetString("NewResult1");
                this.NewResult[1, 0] = "1";
                this.NewResult[1, 1] = ResourceManager.Instance.GetString("NewResult2");

                this.Text = ResourceManager.Instance.GetString("FormOption");
                this.YesOrNo[0] = ResourceManager.Instance.GetString("Disabled");
                this.YesOrNo[1] = ResourceManager.Instance.GetString("Enabled");
                this.labelNumberOfMinute.Text = ResourceManager.Instance.GetString("labelNumberOfMinute");
                this.checkBoxNetworkPath.Text = ResourceManager.Instance.GetString("checkBoxNetworkPath");
                this.checkBoxUSBPath.Text = "USB";

                #endregion

                // InitUI selects combo items and sets check boxes, which fires the change handlers
                // and sets ValueHasChanged and NeedReset; resetting them afterwards keeps Apply
                // disabled and the reboot unasked until the user really edits something.
                InitUI();
                ValueHasChanged = false;
                NeedReset = false;
                // Starts the one-second poll that enables Apply after an edit.
                timer1.Enabled = true;
            }
			catch(Exception E)
			{
                // Any failure is logged and shown, and the form still opens with whatever was
                // filled so far.
                MyLogging.MyLogging.LogMyState(E, this.Name, "FormOption()");
                MyMessageBox.MyMessageBox.ShowBox(E.Message, "FormOption()", false, Color.Maroon);
			}
			finally
			{
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
			}
		}

		/// <summary>
		/// Reads the device values, fills the lists, loads the local path settings, and finally
		/// selects the matching entries. Any exception stops the rest, so a settings value that is
		/// not an integer leaves the combo boxes without a selection.
		/// </summary>
		private void InitUI()
		{
			try
			{
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();
                // Both branches disable Apply and Save; timer1_Tick enables Apply later, and Save
                // is enabled only after a successful Apply in online mode.
                if (frmParent.OfflineMode == false)
                {
                    buttonApplyO.Enabled = false;
                    buttonSaveO.Enabled = false;
                }
                else
                {
                    buttonApplyO.Enabled = false;
                    buttonSaveO.Enabled = false;
               }
                  buttonCloseO.Enabled = true;
                
                #region Definition SDO
                // The SDO definitions must exist before the worker thread starts, since
                // ThreadInitUIIsAlive reads through them. The string definitions carry the maximum
                // lengths 32 and 59.
                SDO_StorageLocation = new DefinitionUInt16(0x2115, 0, Access.Write);
				SDO_SubDirectory = new DefinitionString(0x281D, 0, Access.Write, 32);
				SDO_StorageMethod = new DefinitionUInt16(0x2818, 0, Access.Write);
                SDO_NewResultFile = new DefinitionUInt8(0x2100, 0, Access.Write);
				SDO_SaveResults = new DefinitionUInt16(0x2811, 0, Access.Write);
				SDO_SaveCurves = new DefinitionUInt16(0x2812, 0, Access.Write);
				SDO_NumberOfCurves = new DefinitionUInt16(0x2813, 0, Access.Write);
				SDO_FileFormat = new DefinitionUInt16(0x2815, 0, Access.Write);
				SDO_WorkpieceName = new DefinitionString(0x291F, 0, Access.Write, 59);
                #endregion Definition SDO
                
                if(frmParent.OfflineMode == false)
                {
					// The flag keeps a second read thread from starting while one runs. Join
					// blocks the UI thread until every read has finished or failed, so the fields
					// below hold the device values.
					if (mThreadInitUIIsAlive == false)
					{
                        mThreadInitUI = new Thread(new ThreadStart(ThreadInitUIIsAlive));
                        mThreadInitUI.Name = "ThreadInitUIIsAlive";
                        mThreadInitUIIsAlive = true;
                        mThreadInitUI.Start();
                        mThreadInitUI.Join();
					}

                    
                    mStorageFolderMP85 = frmParent.LastFolder;
                    // Reads the storage location once more on the UI thread, after the worker has
                    // already read it.
                    mStorageLocation = mDevice.Connection.ReadSDO(SDO_StorageLocation);
                    // These strings were read by the worker; in offline mode the block is skipped
                    // and the boxes keep their designer text.
                    this.clickableSubdirectory.Text = mclickableSubdirectory;
                    this.clickableTextBoxWorkpiece.Text = mclickableTextBoxWorkpiece;
                

                }

				// Items are added in table row order, which makes each combo index equal to the
				// row that holds its device code.
				for (int i = 0; i < 2; i++)
				{
					comboBoxStorageLocation.Items.Add(StorageLocation[i, 1]);
				}

				for (int i = 0; i < 2; i++)
				{
					comboBoxStorageMethod.Items.Add(StorageMethod[i, 1]);
				}

				for (int i = 0; i < 4; i++)
				{
					comboBoxSaveResults.Items.Add(SaveResults[i, 1]);
				}

				for (int i = 0; i < 2; i++)
				{
					comboBoxFileFormat.Items.Add(FileFormat[i, 1]);
				}

				for (int i = 0; i < 4; i++)
				{
					comboBoxSaveCurves.Items.Add(SaveCurves[i, 1]);
				}

				for (int i = 0; i < 3; i++)
				{
					comboBoxNumberOfCurves.Items.Add(NumberOfCurves[i, 1]);
				}

				for (int i = 0; i < 2; i++)
				{
					comboBoxCreateNewResultFile.Items.Add(NewResult[i, 1]);
				}

                oSettings = new clControlXML();

                obj = new clControlFunction();
                // Fills obj from the local settings; the Int32.Parse calls below throw
                // FormatException if a value is not an integer text, and that ends InitUI in its
                // catch block.
                oSettings.LoadSetting("", ref obj);

                mPanelType = Int32.Parse(obj.PanelType);

                mPathIsUSB = Int32.Parse(obj.USBPath);

                mPathIsNetwork = Int32.Parse(obj.PathIsNetwork);
                mNetworkPath = obj.NetworkPath;
                mNetworkLoginName = obj.NetworkLogin;
                mNetworkLoginPassword = obj.NetworkPassword;

				if (mPanelType == 0) //TPC
				{
                    this.buttonDataDir.Visible = true;
                }
				else
				{
                    this.buttonDataDir.Visible = true;
				}



				// A network path shows the button that opens the network dialog. Setting Checked
				// also runs checkBoxNetworkPath_CheckStateChanged, which sets the storage location
				// to index 0 before UpdateBoxStorageData overwrites it.
				if (mPathIsNetwork == 1)
				{
					checkBoxNetworkPath.Checked = true;
                    this.buttonNetworkFolder.Visible = true;
				}
				else
				{
					checkBoxNetworkPath.Checked = false;
                    this.buttonNetworkFolder.Visible = false;
				}

				// Setting Checked to true runs checkBoxUSBPath_CheckStateChanged, which unchecks
				// the network box. If both flags are 1 in the settings, only USB stays checked.
				if (mPathIsUSB == 1)
				{
					this.checkBoxUSBPath.Checked = true;
				}
				else
				{
					this.checkBoxUSBPath.Checked = false;
				}

                mNetworkPath = obj.NetworkPath;
                mNetworkLoginName = obj.NetworkLogin;
                mNetworkLoginPassword = obj.NetworkPassword;

                mPanelType = Int32.Parse(obj.PanelType);

                // Must run last, after the lists are filled, because it selects items by index.
                UpdateBoxStorageData();
                // A failed device read is shown, since the boxes then hold the first entries and
                // not the device's values.
                if (mDeviceError != null)
                    throw mDeviceError;
            }
			catch(Exception E)
			{
                MyLogging.MyLogging.LogMyState(E, this.Name, "InitUI()");
                MyMessageBox.MyMessageBox.ShowBox(E.Message, "InitUI()", false, Color.Maroon);
			}
			finally
			{
				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
			}
		}

        // ThreadInitUIIsAlive. This function read Alle SDO the  dialog
        private Thread mThreadInitUI;
        /// <summary>
        /// True while the read thread runs; cleared in its finally block so a later InitUI can
        /// start a new one.
        /// </summary>
        private bool mThreadInitUIIsAlive = false;
        /// <summary>
        /// The error other than a timeout that the last device read, write or save ended with,
        /// null when it went through; each caller shows it after Join.
        /// </summary>
        private Exception mDeviceError;
        private string mclickableSubdirectory;
        private string mclickableTextBoxWorkpiece;

        /// <summary>
        /// Runs on its own thread while the UI thread waits in Join; it only fills fields, and
        /// InitUI copies them to controls afterwards. The reads run in a fixed order, so if one
        /// fails the later fields keep their old values.
        /// </summary>
        private void ThreadInitUIIsAlive()
        {
            try
            {
                // Substring throws if the firmware string has fewer than four characters; the
                // general catch then only logs, and every field stays 0.
                mFirmwareVersion = mDevice.FirmWareVersion.Substring(0, 4);
                mFirmwareVerionNum = StrToDouble(mFirmwareVersion, '.', 100);
                mStorageLocation = mDevice.Connection.ReadSDO(SDO_StorageLocation);
                mclickableSubdirectory = mDevice.Connection.ReadSDO(SDO_SubDirectory);
                mStorageMethod = mDevice.Connection.ReadSDO(SDO_StorageMethod);

                // The new result file object is read only from firmware 2.3 on; on older firmware
                // mNewResultFile stays 0 and UpdateBoxStorageData disables its combo box.
                if (mFirmwareVerionNum >= 2.3)        // If firmware version 2.3 or above
                    mNewResultFile = mDevice.Connection.ReadSDO(SDO_NewResultFile);

                mSaveResults = mDevice.Connection.ReadSDO(SDO_SaveResults);
                mSaveCurves = mDevice.Connection.ReadSDO(SDO_SaveCurves);
                mNumberOfCurves = mDevice.Connection.ReadSDO(SDO_NumberOfCurves);
                mFileFormat = mDevice.Connection.ReadSDO(SDO_FileFormat);
                mclickableTextBoxWorkpiece= mDevice.Connection.ReadSDO(SDO_WorkpieceName);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException E)
            {
                // Only one reconnect thread may run: the parent flag is set before the thread
                // starts, so a second failure while it runs only skips this block. The parent is
                // told where the error came from and that it should reconnect.
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(E, this.Name, "ThreadInitUIIsAlive()");
                    frmParent.ExceptionOrigine = "ThreadInitUIIsAlive()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException E)
            {

                // Handled exactly like a communication timeout.
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(E, this.Name, "ThreadInitUIIsAlive()");
                    frmParent.ExceptionOrigine = "ThreadInitUIIsAlive()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (Exception E)
            {
                // Any other error is logged and kept for InitUI; no message box is shown from
                // this thread.
                MyLogging.MyLogging.LogMyState(E, this.Name, "ThreadInitUIIsAlive()");
                mDeviceError = E;
            }
            finally
            {
                // Cleared even after a failure, so InitUI can start the thread again later.
                mThreadInitUIIsAlive = false;
            }
        }

        /// <summary>
        /// Maps the device codes onto combo indices. A code of 0, the value when nothing was read,
        /// selects the first entry; a code that no case lists leaves that combo box as it is, which
        /// after a fresh fill means no selection. Example: mSaveResults 6642 is the third row of
        /// SaveResults, so index 2 is selected.
        /// </summary>
        private void UpdateBoxStorageData()
                {
			try
			{
				frmParent.mWaitCursor.Show();
				frmParent.mWaitCursor.Refresh();

				#region Update display
				#region SELDAVIKMonitorPath
                textBoxSubDirectory.Text = mStorageFolderMP85;
                // Shows NumberOfMinuteBeforeNewDir in the minute box, which the designer keeps
                // hidden.
                clickableTextBoxNumberMinute.Text = NumberOfMinuteBeforeNewDir.ToString();
				#endregion
				switch (mStorageLocation)
				{
					case 0:
						comboBoxStorageLocation.SelectedIndex = 0;
						break;
					case 6622:
						comboBoxStorageLocation.SelectedIndex = 0;
						break;
					case 6621:
						comboBoxStorageLocation.SelectedIndex = 1;
						break;
				}
                
				// 0 and 6665 select index 0, 6666 index 1.
				switch (mStorageMethod)
				{
					case 0:
						comboBoxStorageMethod.SelectedIndex = 0;
						break;
					case 6665:
						comboBoxStorageMethod.SelectedIndex = 0;
						break;
					case 6666:
						comboBoxStorageMethod.SelectedIndex = 1;
						break;

				}

				switch (mSaveResults)
				{
					case 0:
						comboBoxSaveResults.SelectedIndex = 0;
						break;
					case 6640:
						comboBoxSaveResults.SelectedIndex = 0;
						break;
					case 6641:
						comboBoxSaveResults.SelectedIndex = 1;
						break;
					case 6642:
						comboBoxSaveResults.SelectedIndex = 2;
						break;
					case 6643:
						comboBoxSaveResults.SelectedIndex = 3;
						break;
				}

				switch (mSaveCurves)
				{
					case 0:
						comboBoxSaveCurves.SelectedIndex = 0;
						break;
					case 6640:
						comboBoxSaveCurves.SelectedIndex = 0;
						break;
					case 6641:
						comboBoxSaveCurves.SelectedIndex = 1;
						break;
					case 6642:
						comboBoxSaveCurves.SelectedIndex = 2;
						break;
					case 6643:
						comboBoxSaveCurves.SelectedIndex = 3;
						break;
				}

				switch (mNumberOfCurves)
				{
					case 0:
						comboBoxNumberOfCurves.SelectedIndex = 0;
						break;
					case 6641:
						comboBoxNumberOfCurves.SelectedIndex = 0;
						break;
					case 6647:
						comboBoxNumberOfCurves.SelectedIndex = 1;
						break;
					case 6648:
						comboBoxNumberOfCurves.SelectedIndex = 2;
						break;
				}

				switch (mFileFormat)
				{
					case 0:
						comboBoxFileFormat.SelectedIndex = 0;
						break;
					case 1251:
						comboBoxFileFormat.SelectedIndex = 0;
						break;
					case 6661:
						comboBoxFileFormat.SelectedIndex = 1;
						break;
				}

				// Offline mode also passes, because no firmware version is known there;
				// mNewResultFile is then 0 and selects the first entry.
				if ((mFirmwareVerionNum >= 2.3) || 
					(frmParent.OfflineMode == true)
				   )
				{
					switch (mNewResultFile)
					{
						case 0:
							comboBoxCreateNewResultFile.SelectedIndex = 0;
							break;
						case 1:
							comboBoxCreateNewResultFile.SelectedIndex = 1;
							break;
					}
				}
				else
				{
					// On firmware below 2.3 the row is greyed out, and UpdateMP85 does not read
					// its selection.
					comboBoxCreateNewResultFile.Enabled = false;
					labelCreateNewResultFile.Enabled = false;
				}

				#endregion

			}
			catch(Exception e)
			{
                MyLogging.MyLogging.LogMyState(e, this.Name, "UpdateBoxStorageData()");
                MyMessageBox.MyMessageBox.ShowBox(e.Message, "UpdateBoxStorageData()", false, Color.Maroon);
			}
			finally
			{
				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
			}

		}

		/// <summary>
		/// Lets the user pick the local storage folder. The choice takes effect at once in the main
		/// form's LastFolder and status bar, but reaches the settings file only through Apply,
		/// which copies textBoxSubDirectory into obj.Path.
		/// </summary>
		private void buttonDataDir_Click_1(object sender, System.EventArgs e)
		{
			try
			{
				MyLoadSaveExplorer.MyLoadSaveExplorer mLoad = new MyLoadSaveExplorer.MyLoadSaveExplorer
						(
						true,
						null,
						"*",
						null
						);

				// Only OK changes anything; a cancelled dialog is disposed and nothing is marked
				// as changed.
				if (mLoad.ShowDialog() == DialogResult.OK)
				{
					ValueHasChanged = true;
					frmParent.LastFolder = mLoad.ActualPath;
					frmParent.SetStatusBar(2, frmParent.LastFolder);
					frmParent.Refresh();
					obj.Path = frmParent.LastFolder;
                    textBoxSubDirectory.Text = obj.Path;
				}

				mLoad.Dispose();
			}
			catch(Exception E)
			{
                MyLogging.MyLogging.LogMyState(E, this.Name, "buttonDataDir_Click_1()");
                MyMessageBox.MyMessageBox.ShowBox(E.Message, "buttonDataDir_Click_1()", false, Color.Maroon);
			}
		}

		/// <summary>
		/// Does nothing at all unless the device is connected, not even the local settings save.
		/// Otherwise it saves the path options locally, writes the storage values to the device,
		/// and offers a reboot if a path check box was changed.
		/// </summary>
		private void buttonApply_Click_1(object sender, System.EventArgs e)
		{
			try
			{
				if (mDevice.IsConnected)
				{
					// Process_Bit and the disabled buttons keep the user from starting another
					// action while the settings file and the device writes are in progress.
					frmParent.Process_Bit = true;
					buttonSaveO.Enabled = false;
					buttonApplyO.Enabled = false;
					buttonCloseO.Enabled = false;
					buttonDataDir.Enabled = false;
					buttonHelp.Enabled = false;	

                    if (checkBoxNetworkPath.Checked)
                    {
                        mPathIsNetwork = 1;
                    }
                    else
                    {
                        mPathIsNetwork = 0;
                    }

					if (checkBoxUSBPath.Checked)
					{
						mPathIsUSB = 1;
					}
					else
					{
						mPathIsUSB = 0;
					}
                    // The network and USB choices travel as "1" or "0" strings, matching the
                    // Int32.Parse calls in InitUI.
                    obj.PathIsNetwork = mPathIsNetwork.ToString();
                    obj.NetworkPath = mNetworkPath;
                    obj.NetworkLogin = mNetworkLoginName;
                    obj.NetworkPassword = mNetworkLoginPassword;
                    obj.USBPath = mPathIsUSB.ToString();
                    obj.Path = textBoxSubDirectory.Text;
                    // The local settings are saved before the device writes, so they are kept even
                    // if UpdateMP85 fails.
                    oSettings.SaveSetting("", obj);

                    UpdateMP85();
                    
                    // Save is offered only in online mode and only after an Apply whose device
                    // writes went through, so the device saves a parameter set that holds these
                    // values.
                    if (frmParent.OfflineMode == false)
                    {
                        buttonSaveO.Enabled = mDeviceError == null;
                        buttonApplyO.Enabled = false;
                        buttonCloseO.Enabled = true;
                        buttonDataDir.Enabled = true;
                        buttonHelp.Enabled = true;	
                    }
                    else
                    {
                        buttonSaveO.Enabled = false;
                        buttonApplyO.Enabled = false;
                        buttonCloseO.Enabled = true;
                        buttonDataDir.Enabled = true;
                        buttonHelp.Enabled = true;	
                    }

					// Cleared so timer1_Tick stops enabling Apply, and so Close no longer asks for
					// confirmation; kept when UpdateMP85 failed, so Apply comes back.
					ValueHasChanged = mDeviceError != null;
					frmParent.Process_Bit = false;
                    if (NeedReset)// ini modification
					{
                        string dResult = MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MSGResetMonitorText"),
                            ResourceManager.Instance.GetString("MSGResetMonitorTitle"));
                        // "1" is the confirm answer of MyMessageBox.ShowBox, as in
                        // buttonClose_Click. The reboot is first requested through
                        // KernelIoControl, and OpenNETCF's SoftReset follows as a second request.
                        if (dResult == "1")
                        {
                            int BytesReturned = 0;
                            SetCleanRebootFlag();
                            KernelIoControl(IOCTL_HAL_REBOOT, IntPtr.Zero, 0, null, 0, ref BytesReturned);
                            PowerManagement.SoftReset();
                        }
                    }
				}
			}
			catch(Exception E)
			{
				MyLogging.MyLogging.LogMyState(E, this.Name, "buttonApply_Click_1()");
				MyMessageBox.MyMessageBox.ShowBox(E.Message, "buttonApply_Click_1()", false, Color.Maroon);
			}
		}

        /// <summary>
        /// Runs on its own thread while buttonSave_Click waits in Join. It raises both connection
        /// timeouts to 10000 for the duration of the save, then puts back the values it saved.
        /// </summary>
        private void ThreadSave()
        {
            UInt32 ReadTimeout_Tmp = mDevice.Connection.ReadTimeout;
            UInt32 WriteTimeout_Tmp = mDevice.Connection.WriteTimeout;
            try
            {
                mDevice.Connection.ReadTimeout = 10000;
                mDevice.Connection.WriteTimeout = 10000;

                // Saves the parameter set that is active on the device, the one UpdateMP85 wrote
                // into.
                UInt16 selectedset = mDevice.CurrentParameterset;
                mDevice.SaveParameterSet(selectedset);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException E)
            {
                // Same one-reconnect-thread rule as in ThreadInitUIIsAlive.
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(E, this.Name, "ThreadSave()");
                    frmParent.ExceptionOrigine = "ThreadSave()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException E)
            {

                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(E, this.Name, "ThreadSave()");
                    frmParent.ExceptionOrigine = "ThreadSave()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (Exception E)
            {
                MyLogging.MyLogging.LogMyState(E, this.Name, "ThreadSave()");
                mDeviceError = E;
            }
            finally
            {
                mDevice.Connection.ReadTimeout = ReadTimeout_Tmp;
                mDevice.Connection.WriteTimeout = WriteTimeout_Tmp;
                // Cleared even after a failure, so the next click can start a new save thread.
                mThreadSaveIsAlive = false;
            }
        }

        private Thread mThreadSave;
        /// <summary>
        /// True while ThreadSave runs; a click during that time starts no second thread.
        /// </summary>
        private bool mThreadSaveIsAlive = false;
        /// <summary>
        /// Process_Bit is set even when the device is not connected, and cleared at the end either
        /// way. Save and Apply stay disabled afterwards: Apply comes back through the timer after
        /// an edit, and Save only after the next Apply.
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
		{
			frmParent.Process_Bit = true;
			if (mDevice.IsConnected)
			{
				try
				{
					frmParent.mWaitCursor.Show();
					frmParent.mWaitCursor.Refresh();
                    buttonSaveO.Enabled = false;
                    buttonApplyO.Enabled = false;
                    buttonCloseO.Enabled = false;
                    buttonDataDir.Enabled = false;
                    buttonHelp.Enabled = false;	

					mDeviceError = null;
					if (mThreadSaveIsAlive == false)
					{
						mThreadSave = new Thread(new ThreadStart(ThreadSave));
						mThreadSave.Name = "ThreadSave";
						mThreadSaveIsAlive = true;
						mThreadSave.Start();
						// Join keeps the UI thread waiting, so the wait cursor stays up for the
						// whole save.
						mThreadSave.Join();
					}
                    
                    buttonHelp.Enabled = true;	
                    buttonCloseO.Enabled = true;
                    buttonDataDir.Enabled = true;
                    if (mDeviceError != null)
                        throw mDeviceError;
				}
				catch(Exception E)
				{
                    MyLogging.MyLogging.LogMyState(E, this.Name, "buttonSave_Click()");
					MyMessageBox.MyMessageBox.ShowBox(E.Message, "buttonSave_Click()", false, Color.Maroon);
				}
				finally
				{
					frmParent.mWaitCursor.Hide();
					frmParent.mWaitCursor.Refresh();
				}

			}
			frmParent.Process_Bit = false;
		}

		/// <summary>
		/// Hides the on-screen keyboard first, then closes. It asks only when there are unapplied
		/// edits in online mode; any answer other than "1" keeps the form open.
		/// </summary>
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
            keyboardPro1.Show(false);
            if ((ValueHasChanged) && (frmParent.OfflineMode == false))
			{
                string dResult = MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MSGValueHasChangedText"),
                    ResourceManager.Instance.GetString("MSGValueHasChangedTitle"));
                if (dResult == "1"){
					// The timer is stopped before Close so that no further tick touches the Apply
					// button.
					timer1.Enabled = false;
					this.Close();
                    frmParent2.BringToFront();
                    frmParent2.Activate();
                }
            }
            else
            {
                timer1.Enabled = false;
                this.Close();
                frmParent2.BringToFront();
                frmParent2.Activate();
            }
		}

        /// <summary>
        /// Method for converting a string into a double value
        /// </summary>
        /// <param name="sVal">String to convert</param>
        /// <param name="Separator">The Decimalseparator</param>
        /// <param name="Precision">Precision to be used</param>
        /// <returns>Double value</returns>
        private double StrToDouble(string sVal, char Separator, long Precision)
        {
            // Reads the text before the separator as the whole part and the digits after it as the
            // fraction, rounded to Precision: "2.31" gives 2.31, "2.5." 2.5 and "2.1s" 2.1. Text
            // without the separator throws IndexOutOfRangeException, and a non-digit whole part
            // FormatException.
            string[] sTmp = sVal.Split(Separator);
            string sFraction = System.Text.RegularExpressions.Regex.Match(sTmp[1], "^[0-9]*").Value;
            double lNum = System.Convert.ToInt64(sTmp[0]) * Precision + Math.Round(double.Parse("0." + sFraction + "0", System.Globalization.CultureInfo.InvariantCulture) * Precision);
            return lNum / Precision;
        }

        /// <summary>
        /// Turns the current selections into device codes on the UI thread, then writes them
        /// through a worker thread that it joins. It does nothing offline or when the device is
        /// disconnected. A combo box without a selection has index -1, which throws here before
        /// anything is written.
        /// </summary>
        private void UpdateMP85()
		{
			try
			{
				mDeviceError = null;
				frmParent.mWaitCursor.Show();
				frmParent.mWaitCursor.Refresh();
				if ((frmParent.OfflineMode == false) &&
					(mDevice.IsConnected))
				{
					if (mFirmwareVerionNum >= 2.3)
						mNewResultFile = UInt16.Parse(NewResult[comboBoxCreateNewResultFile.SelectedIndex, 0]);

                    // The clones get the exact text length, so each write sends just the entered
                    // characters while the originals keep their maximum lengths.
                    SDODef3 = (DefinitionString)SDO_WorkpieceName.Clone();
                    SDODef3.Length = (UInt32)this.clickableTextBoxWorkpiece.Text.Length;

                    SDODef2 = (DefinitionString)SDO_SubDirectory.Clone();
                    SDODef2.Length = (UInt32)this.clickableSubdirectory.Text.Length;

					// Each code is the column 0 text in the row matching the selected index; for
					// example index 1 of StorageLocation gives "6621", parsed to 6621.
					mStorageLocation = UInt16.Parse(StorageLocation[comboBoxStorageLocation.SelectedIndex, 0]);
					mStorageMethod = UInt16.Parse(StorageMethod[comboBoxStorageMethod.SelectedIndex, 0]);
					mSaveResults = UInt16.Parse(SaveResults[comboBoxSaveResults.SelectedIndex, 0]);
					mSaveCurves = UInt16.Parse(SaveCurves[comboBoxSaveCurves.SelectedIndex, 0]);
					mNumberOfCurves = UInt16.Parse(NumberOfCurves[comboBoxNumberOfCurves.SelectedIndex, 0]);
					mFileFormat = UInt16.Parse(FileFormat[comboBoxFileFormat.SelectedIndex, 0]);
                                      

                    mtClickableTextBoxWorkpiece = this.clickableTextBoxWorkpiece.Text;
                    mtClickableSubdirectory = this.clickableSubdirectory.Text;
					// Same start-and-join pattern as InitUI, so the UI thread waits until every
					// write has finished or failed.
					if (mThreadUpdateMP85IsAlive == false)
					{
                        mThreadUpdateMP85 = new Thread(new ThreadStart(ThreadUpdateMP85));
                        mThreadUpdateMP85.Name = "ThreadSave";
                        mThreadUpdateMP85IsAlive = true;
                        mThreadUpdateMP85.Start();
                        mThreadUpdateMP85.Join();
                        if (mDeviceError != null)
                            throw mDeviceError;
					}
				}
			}
			catch(Exception E)
			{
                mDeviceError = E;
                MyLogging.MyLogging.LogMyState(E, this.Name, "UpdateMP85()");
                MyMessageBox.MyMessageBox.ShowBox(E.Message, "UpdateMP85()", false, Color.Maroon);
			}
			finally
			{
				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
			}
		}

		private Thread mThreadUpdateMP85;
		/// <summary>
		/// True while ThreadUpdateMP85 runs; cleared in its finally block.
		/// </summary>
		private bool mThreadUpdateMP85IsAlive = false;
		/// <summary>
		/// Writes in a fixed order: new result file (only from firmware 2.3 on), workpiece name,
		/// the six coded values, and then the subdirectory. If a write fails, the earlier ones stay
		/// on the device and the rest are skipped.
		/// </summary>
		private void ThreadUpdateMP85()
		{
			try
			{
				// The object is an 8-bit definition, so the code 0 or 1 is narrowed to a byte.
				if (mFirmwareVerionNum >= 2.3)
					mDevice.Connection.WriteSDO(SDO_NewResultFile, (byte)mNewResultFile);

                mDevice.Connection.WriteSDO(SDODef3, mtClickableTextBoxWorkpiece);

   
				mDevice.Connection.WriteSDO(SDO_StorageLocation, mStorageLocation);
				mDevice.Connection.WriteSDO(SDO_StorageMethod, mStorageMethod);
				mDevice.Connection.WriteSDO(SDO_SaveResults, mSaveResults);
				mDevice.Connection.WriteSDO(SDO_SaveCurves, mSaveCurves);
				mDevice.Connection.WriteSDO(SDO_NumberOfCurves, mNumberOfCurves);
				mDevice.Connection.WriteSDO(SDO_FileFormat, mFileFormat);
                mDevice.Connection.WriteSDO(SDODef2, mtClickableSubdirectory);
            }
			catch (SELDAVIK.Communication.Connection.TimeoutException E)
			{
				// Same one-reconnect-thread rule as in ThreadInitUIIsAlive.
				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(E, this.Name, "ThreadUpdateMP85()");
					frmParent.ExceptionOrigine = "ThreadUpdateMP85()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
			}
			catch (System.Resources.MissingManifestResourceException E)
			{

				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(E, this.Name, "ThreadUpdateMP85()");
					frmParent.ExceptionOrigine = "ThreadUpdateMP85()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
				}
			}
			catch (Exception E)
			{
                MyLogging.MyLogging.LogMyState(E, this.Name, "ThreadUpdateMP85()");
                mDeviceError = E;
			}
			finally
			{
				mThreadUpdateMP85IsAlive = false;
			}
		}

		/// <summary>
		/// Does Backspace, Delete and paste by hand. The KeyPress filters mark every non-digit and
		/// non-letter character as handled, Backspace included, so deletion happens only here. Each
		/// branch that edits text sets ValueHasChanged.
		/// </summary>
		private void textBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The handler is attached only to the ClickableTextBox controls, and the cast requires
			// them to be TextBox instances.
			TextBox tb = (TextBox) sender;
			
			if (e.KeyCode == Keys.Back && tb.Text.Length > 0)
			{
				// With a selection, Backspace removes the selected range and puts the caret where
				// the range began.
				if (tb.SelectionLength > 0)
				{
					ValueHasChanged = true;
					// Se MErken l'index avant la supresion
					int index = tb.SelectionStart;
					// Example: "ABCDE" with characters 1 to 2 selected becomes "A" + "DE" = "ADE",
					// and the caret goes back to 1.
					tb.Text = tb.Text.Substring(0,tb.SelectionStart) + tb.Text.Substring(tb.SelectionStart+tb.SelectionLength);
					// on recupere l'index avant la supresion
					if (tb.Text.Length > 0)
					{	
						tb.SelectionStart = index;
					}
				}
				else if (tb.SelectionStart > 0)
				{
					// Without a selection, the character before the caret is removed and the caret
					// moves back one place. Example: "ABCD" with the caret at 2 becomes "ACD",
					// caret 1.
					ValueHasChanged = true;
					// Se MErken l'index avant la supresion
					int index = tb.SelectionStart;
					// At the end of the text only the last character is dropped.
					if (tb.SelectionStart == tb.Text.Length)
						tb.Text = tb.Text.Substring(0,tb.Text.Length-1);
					else	
						tb.Text = tb.Text.Substring(0,tb.SelectionStart-1) + tb.Text.Substring(tb.SelectionStart+tb.SelectionLength);
						// on recupere l'index avant la supresion
						if (tb.Text.Length > 0)
						{	
							tb.SelectionStart = index-1;
						}
				}
			}
			
			else if (e.KeyCode == Keys.Delete && tb.Text.Length > 0)
			{
				// Delete marks the value as changed even when the key changes nothing.
				ValueHasChanged = true;
				if (tb.SelectionStart == tb.Text.Length)
				{
					if (e.Shift)
						tb.Text = tb.Text.Substring(0, tb.Text.Length - 1);
				}
				else
				{
					if(tb.SelectionLength != 0)
					{
						tb.Text = tb.Text.Substring(0,tb.SelectionStart) + tb.Text.Substring(tb.SelectionStart+tb.SelectionLength);
					}
					else if (e.Control == false)
					{
						tb.Text = tb.Text.Substring(0,tb.SelectionStart) + tb.Text.Substring(tb.SelectionStart+1);
					}
				}
			}

			else if ((e.Shift && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.V))
			{
				// Shift+Insert and Ctrl+V paste the clipboard text in place of the selection.
				ValueHasChanged = true;
				System.Windows.Forms.IDataObject iData;
				iData = Clipboard.GetDataObject();
				if (iData != null && iData.GetDataPresent(string.Empty.GetType()))
				{
					String str = ((String) iData.GetData(string.Empty.GetType()));
					bool firstChar = false;
					// Cuts the pasted text at the first control character that follows printable
					// text; leading control characters are kept. Example: "AB\r\nC" is cut at
					// index 2 to "AB". The loop stops before the last character, so that one is
					// never tested.
					for (int i=0; i < str.Length-1;i++)
					{
						if (Char.IsControl(str,i))
						{
							if (firstChar)
							{
								str = str.Substring(0,i);
								break;
							}
						}
						else if (Char.IsControl(str,i) == false && firstChar == false)
						{
							firstChar = true;
						}
					}
					tb.Text = tb.Text.Substring(0,tb.SelectionStart) + str +	
						tb.Text.Substring(tb.SelectionStart+tb.SelectionLength);
				}
			}
		}


		/// <summary>
		/// Key filter for the minute box: only digits pass and set ValueHasChanged; every other
		/// character is marked handled so the box ignores it.
		/// </summary>
		private void labelWindowName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			TextBox tb = (TextBox) sender;
			int ip;				   
			bool isNumber, iskey0to9;
			string temp;
			
			System.Globalization.NumberFormatInfo numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
			string decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
			string groupSeparator = numberFormatInfo.NumberGroupSeparator;
			string negativeSign = numberFormatInfo.NegativeSign;

			temp = e.KeyChar.ToString();

			iskey0to9 = (Char.IsDigit(e.KeyChar)) ? true : false;

			isNumber = (iskey0to9) ? true : false;

			if (iskey0to9)
				ValueHasChanged = true;
			else
				e.Handled = true;	// Does not hand down to the next handler

			// Enter (13) and Escape (27) are swallowed by the filter above and also hide the
			// on-screen keyboard.
			if(e.KeyChar == (char)(13))
				keyboardPro1.Show(false);
			if (e.KeyChar == (char) 27)
                keyboardPro1.Show(false);
		}

		/// <summary>
		/// Key filter for the subdirectory and workpiece boxes. Digits and letters, including
		/// letters outside A to Z, pass; spaces, punctuation and Backspace are swallowed.
		/// </summary>
		private void labelWindowName_KeyPress_WithChar(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			TextBox tb = (TextBox) sender;
			int ip;				   
			bool isNumber, iskey0to9, iskeyaz;
			string temp;

			System.Globalization.NumberFormatInfo numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
			string decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
			string groupSeparator = numberFormatInfo.NumberGroupSeparator;
			string negativeSign = numberFormatInfo.NegativeSign;

			temp = e.KeyChar.ToString();

			iskey0to9 = (Char.IsDigit(e.KeyChar)) ? true : false;
			iskeyaz = (char.IsLetter(e.KeyChar)) ? true : false;

			isNumber = (iskey0to9) ? true : false;

			if (iskey0to9)
				ValueHasChanged = true;
			else if (iskeyaz)
				ValueHasChanged = true;
			else
				e.Handled = true;	// Does not hand down to the next handler

			// Enter and Escape hide the on-screen keyboard, as in the digit filter.
			if(e.KeyChar == (char)(13))
				keyboardPro1.Show(false);
			if (e.KeyChar == (char) 27)
                keyboardPro1.Show(false);
		}

		/// <summary>
		/// Opens the on-screen keyboard with the numeric layout at the top right, without tap
		/// sound. The language follows the resource culture: only exactly "fr-FR" and "de-DE" get
		/// French and German, and every other culture gets English.
		/// </summary>
		private void clickableTextBoxFile_Clicked(object sender, System.EventArgs e)
		{
			keyboardPro1.SetNumLayout();
			keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Top | Renvaren.Controls.KeyboardPro.PanelPlacementType.Right;
            keyboardPro1.TapNotification = "No Sound";
			if (ResourceManager.Instance.Culture.ToString() == "fr-FR")
				keyboardPro1.Language = "French";
			else if (ResourceManager.Instance.Culture.ToString() == "de-DE")
				keyboardPro1.Language = "German";
			else 
				keyboardPro1.Language = "English";

            keyboardPro1.Show(true);
		}

		/// <summary>
		/// Same keyboard setup as clickableTextBoxFile_Clicked, used for the minute box.
		/// </summary>
		private void clickableTextBoxNumber_Clicked(object sender, System.EventArgs e)
		{
			keyboardPro1.SetNumLayout();
			keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Top | Renvaren.Controls.KeyboardPro.PanelPlacementType.Right;
            keyboardPro1.TapNotification = "No Sound";
			if (ResourceManager.Instance.Culture.ToString() == "fr-FR")
				keyboardPro1.Language = "French";
			else if (ResourceManager.Instance.Culture.ToString() == "de-DE")
				keyboardPro1.Language = "German";
			else 
				keyboardPro1.Language = "English";

			keyboardPro1.Show(true);
		}

		/// <summary>
		/// Only index 0 enables the minute controls; they stay hidden either way, because the
		/// designer sets them invisible.
		/// </summary>
		private void comboBoxStorageLocation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValueHasChanged = true;
			if (comboBoxStorageLocation.SelectedIndex == 0)
			{
				labelNumberOfMinute.Enabled = true;
				clickableTextBoxNumberMinute.Enabled = true;
			}
			else
			{
				labelNumberOfMinute.Enabled = false;
				clickableTextBoxNumberMinute.Enabled = false;
			}
		}

		private void comboBoxStorageMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValueHasChanged = true;
		}

		private void comboBoxSaveResults_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValueHasChanged = true;
		}

		private void comboBoxFileFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValueHasChanged = true;
		}

		private void comboBoxSaveCurves_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValueHasChanged = true;
		}

		private void comboBoxNumberOfCurves_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValueHasChanged = true;
		}

		private void comboBoxCreateNewResultFile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValueHasChanged = true;
		}

		/// <summary>
		/// Runs every 1000 ms. It only ever enables Apply; Apply and the other actions disable it
		/// again themselves.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			if (ValueHasChanged == true)
                buttonApplyO.Enabled = true;
		}

		/// <summary>
		/// KeyPreview lets this see keys before the focused control. Ctrl+E saves a screenshot
		/// named after the form, here "FormDataStorage.bmp"; Enter hides the on-screen keyboard.
		/// </summary>
		private void FormDataStorage_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control == true && e.KeyCode == Keys.E)
			{		
				Utility.ScreenShot.ScreenShot SScreen = new Utility.ScreenShot.ScreenShot();
				SScreen.Snapshot(this.Name.ToString() + ".bmp");
            }
            else if (e.KeyValue == 13)
            {
                keyboardPro1.Show(false);                
            }
		}
        /// <summary>
        /// Keeps at most one network dialog. If the stored dialog was closed, or BringToFront on it
        /// throws, a new dialog is created in its place. The dialog is modeless, so this form stays usable while
        /// it is open.
        /// </summary>
        private void ShowNetwork()
        {
            try
            {
                if (this.mDlgNetwork != null && !this.mDlgNetwork.IsDisposed)
                {
                    try
                    {
                        this.mDlgNetwork.BringToFront();
                    }
                    catch {
                        mDlgNetwork = new FormDataStorageNetwork(this,this.frmParent);
                        mDlgNetwork.Show();
                    }
                }
                else
                {
                    mDlgNetwork = new FormDataStorageNetwork(this, this.frmParent);
                    mDlgNetwork.Show();
                }
            }
            catch (Exception E)
            {
                MyLogging.MyLogging.LogMyState(E, this.Name, "ShowNetwork()");
                MyMessageBox.MyMessageBox.ShowBox(E.Message, "ShowNetwork()", false, System.Drawing.Color.Maroon);
            }
        }
        private void buttonNetworkFolder_Click(object sender, EventArgs e)
        {
            ShowNetwork();
        }

        /// <summary>
        /// Network and USB paths exclude each other: checking the network box unchecks USB and
        /// forces the first storage location. Either change sets NeedReset, so the next Apply
        /// offers a reboot.
        /// </summary>
        private void checkBoxNetworkPath_CheckStateChanged(object sender, EventArgs e)
        {
            ValueHasChanged = true;
            NeedReset = true; // ini modification

            if (checkBoxNetworkPath.Checked) // GUI
            {
                 // Unchecking USB runs checkBoxUSBPath_CheckStateChanged, which only marks the
                 // change because the box is now unchecked.
                 checkBoxUSBPath.Checked=false;
                this.buttonNetworkFolder.Visible = true;
                this.comboBoxStorageLocation.SelectedIndex = 0;
            }
            else
            {
                this.buttonNetworkFolder.Visible = false;
            }

        }
        /// <summary>
        /// Checking USB unchecks the network box, which hides the network button through its own
        /// handler, and forces the first storage location.
        /// </summary>
        private void checkBoxUSBPath_CheckStateChanged(object sender, EventArgs e)
        {
            ValueHasChanged = true;
            NeedReset = true; // ini modification

            if (checkBoxUSBPath.Checked)
            {
                checkBoxNetworkPath.Checked = false;
                this.comboBoxStorageLocation.SelectedIndex = 0;
            }
        }

        private FormHelp mDlgHelp;
        /// <summary>
        /// Disables this form only while the help form is created. Since Show returns at once, it
        /// is enabled again straight away, and the finally block does the same after a failure.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                keyboardPro1.Show(false); 
                mDlgHelp = new FormHelp(this.Name, this, frmParent);
                mDlgHelp.Show();
                this.Enabled = true;
  
            }
            catch (Exception E)
            {
                MyLogging.MyLogging.LogMyState(E, this.Name, "buttonHelp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(E.Message, "buttonHelp_Click()", false, Color.Maroon);
            }
            finally
            {
                this.Enabled = true;
            }
        }

	}
}
