/*
 * Reads and changes which parameter set an MP85 device has active, renames and stores sets in the
 * device, restores factory values, and moves sets between the device and XML files or the device's
 * SD card. Every button handler follows one pattern. It disables all buttons and raises
 * frmParent.Process_Bit, copies inputs from controls into fields, starts a worker thread and Joins
 * it at once, then copies the worker's results from fields back into the controls and re-enables
 * everything. The workers touch only mDevice and those fields. On a connection timeout or a
 * missing-resource error they hand recovery to FormMain by starting its ThreadNotAusStop thread,
 * at most once. While the page is open online, a one-second timer keeps the active-set label
 * current.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SELDAVIK.Communication;
using SELDAVIK.Communication.Connection;
using SELDAVIK.Communication.SDO;
using SELDAVIK.MP85AToolkit;
using OpenNETCF.Windows.Forms;

namespace SELDAVIK.EASYMonitor
{
    /// <summary>
    /// don't fire up an FormParameterSet before an standard MP85 is instantiated.
    /// </summary>
    public class FormParameterSet : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the designer components, including the on-screen keyboard, which is constructed
        /// with this container; Dispose releases them all together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelProgramNumberParaSet;
        private System.Windows.Forms.Label LabelActualParameterNumber;
        private System.Windows.Forms.ComboBox comboBoxParameterSelection;
        private System.Windows.Forms.Label labelParaSetName;
        /// <summary>
        /// Shows and edits the set name; its text is what ThreadSave writes to the device when a
        /// save targets the set that is active afterwards.
        /// </summary>
        private ClickableTextBox.ClickableTextBox clickableTextBoxParameterSetName;
        /// <summary>
        /// Ticks every 1000 ms once the constructor enables it online; timer1_Tick switches it off
        /// and on around each read, so device reads from the timer never overlap.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private OpenNETCF.Windows.Forms.GroupBox groupBoxFlash;
        private OpenNETCF.Windows.Forms.GroupBox groupBoxUSB;
        /// <summary>
        /// On-screen keyboard that opens when the name box is tapped; every handler that starts
        /// device work hides it first.
        /// </summary>
        private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;
        private OpenNETCF.Windows.Forms.GroupBox groupBoxMMC;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCloseParaSet;
        private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
        private Renvaren.Controls.OutlookControls.ImageButton buttonSaveParaSet;
        private Renvaren.Controls.OutlookControls.ImageButton buttonLoadParaSet;
        private Renvaren.Controls.OutlookControls.ImageButton buttonParaSetSaveUSB;
        private Renvaren.Controls.OutlookControls.ImageButton buttonfactorySettings;
        private Renvaren.Controls.OutlookControls.ImageButton buttonParaSetLoadUSB;
        private Renvaren.Controls.OutlookControls.ImageButton buttonParaSetSaveMMC;
        private Renvaren.Controls.OutlookControls.ImageButton buttonParaSetLoadMMC;
        /// <summary>
        /// The device all reads and writes go through, stored from the constructor's ref argument
        /// and shared by the UI thread and every worker thread.
        /// </summary>
        private MP85 mDevice;
        /// <summary>
        /// Main form: it supplies the wait cursor, OfflineMode, Process_Bit and
        /// UpdateAfterParamLoad, plus the recovery fields the workers set on errors.
        /// </summary>
        private FormMain frmParent;
        /// <summary>
        /// Form brought to the front and activated after this page closes.
        /// </summary>
        private Form frmParent2;
        /// <summary>
        /// Write-only UInt16 definition created in the constructor, and only when online;
        /// ThreadUpload writes a set number through it and ThreadFactorySettings writes 0.
        /// </summary>
        DefinitionUInt16 SDO_LoadParameterSet;
        /// <summary>
        /// Created anew on every ThreadSaveToMMC run, just before the write that uses it.
        /// </summary>
        DefinitionUInt16 SDO_SaveOnMMC;
        /// <summary>
        /// Created anew on every ThreadLoadFromMMC run, just before the write that uses it.
        /// </summary>
        DefinitionUInt16 SDO_LoadFromMMC;

        /// <summary>
        /// Set number the page treats as loaded. It is read at start, after a load, after factory
        /// settings and after a save, and buttonSave_Click refuses to save when the device reports
        /// a different current set.
        /// </summary>
        int OriginalProgrammNumber;
        /// <summary>
        /// Set to true only by factory settings and cleared by a flash save or a USB load; when it
        /// is true and the page is online, closing asks for confirmation first.
        /// </summary>
        bool ValueHasChanged = false;

        /// <summary>
        /// Each worker has a Thread field and an IsAlive flag. The flag is set before Start and
        /// cleared in the worker's finally, so a click that comes while it is still true starts
        /// nothing, and the handler then shows the fields' previous values.
        /// </summary>
        Thread mThreadFormInit = null;
        bool mThreadFormInitIsAlive = false;
        /// <summary>
        /// Hand-off buffer for the set name between the UI thread and the workers. Workers store
        /// the name read from the device, and buttonSave_Click stores the edited name for
        /// ThreadSave.
        /// </summary>
        string mClickableTextBoxParameterSetName = null;
        Thread mThreadUpload = null;
        bool mThreadUploadIsAlive = false;
        Thread mThreadSave = null;
        bool mThreadSaveIsAlive = false;
        Thread mThreadFactorySettings = null;
        bool mThreadFactorySettingsIsAlive = false;
        Thread mThreadCurrentParameter = null;
        bool mThreadCurrentParameterIsAlive = false;
        /// <summary>
        /// Text of the device's current set number, written by ThreadCurrentParameter on each tick;
        /// ThreadLoadFromUSB also parses it as the slot to save into.
        /// </summary>
        string mLabelActualParameterNumber = null;
        Thread mThreadSaveToUSB = null;
        Thread mThreadSaveToMMC = null;
        Thread mThreadLoadFromMMC = null;
        bool mThreadSaveToUSBIsAlive = false;
        bool mThreadSaveToMMCIsAlive = false;
        bool mThreadLoadFromMMCIsAlive = false;
        private System.Windows.Forms.SaveFileDialog SaveParaSetDialog;
        Thread mThreadLoadFromUSB = null;
        bool mThreadLoadFromUSBIsAlive = false;
        private System.Windows.Forms.OpenFileDialog LoadParaSetDialog;
        /// <summary>
        /// Set number for ThreadUpload, taken from the combo box: index 0 gives 1 and index 30
        /// gives 31.
        /// </summary>
        private int programNumber;
        /// <summary>
        /// Target slot for ThreadSave, captured from the combo box before the thread starts so the
        /// worker never reads the control.
        /// </summary>
        int mComboBoxParameterSelection;
        /// <summary>
        /// Full path picked in the explorer for the USB import, handed to ThreadLoadFromUSB.
        /// </summary>
        string mLoadParaSetDialogFileName = null;
        /// <summary>
        /// Path picked in the explorer for the USB export; ThreadSaveToUSB appends the extension.
        /// </summary>
        string mSaveParaSetDialogFileName = null;
        /// <summary>
        /// File picker for USB import and export; a new one is built on each click.
        /// </summary>
        MyLoadSaveExplorer.MyLoadSaveExplorer mExplorer;
        /// <summary>
        /// Set number for the SD-card save, parsed from the active-set label text.
        /// </summary>
        ushort ProgToSaveOnMMC;
        /// <summary>
        /// Set number for the SD-card load, parsed from the combo box text.
        /// </summary>
        ushort ProgToLoadFromMMC;
        /// <summary>
        /// Help window opened non-modally by buttonHelp_Click.
        /// </summary>
        FormHelp mDlgHelp;
        
        /// <summary>
        /// Releases the designer components, which include the on-screen keyboard, before the base
        /// form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormParameterSet));
            this.labelProgramNumberParaSet = new System.Windows.Forms.Label();
            this.LabelActualParameterNumber = new System.Windows.Forms.Label();
            this.labelParaSetName = new System.Windows.Forms.Label();
            this.clickableTextBoxParameterSetName = new ClickableTextBox.ClickableTextBox();
            this.comboBoxParameterSelection = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.groupBoxFlash = new OpenNETCF.Windows.Forms.GroupBox();
            this.buttonfactorySettings = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonSaveParaSet = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonLoadParaSet = new Renvaren.Controls.OutlookControls.ImageButton();
            this.groupBoxUSB = new OpenNETCF.Windows.Forms.GroupBox();
            this.buttonParaSetLoadUSB = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonParaSetSaveUSB = new Renvaren.Controls.OutlookControls.ImageButton();
            this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
            this.groupBoxMMC = new OpenNETCF.Windows.Forms.GroupBox();
            this.buttonCloseParaSet = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonHelp = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonParaSetLoadMMC = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonParaSetSaveMMC = new Renvaren.Controls.OutlookControls.ImageButton();
            this.groupBoxFlash.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonfactorySettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSaveParaSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonLoadParaSet)).BeginInit();
            this.groupBoxUSB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonParaSetLoadUSB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonParaSetSaveUSB)).BeginInit();
            this.groupBoxMMC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCloseParaSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonParaSetLoadMMC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonParaSetSaveMMC)).BeginInit();
            this.SuspendLayout();
            // 
            // labelProgramNumberParaSet
            // 
            this.labelProgramNumberParaSet.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelProgramNumberParaSet.Location = new System.Drawing.Point(581, 16);
            this.labelProgramNumberParaSet.Name = "labelProgramNumberParaSet";
            this.labelProgramNumberParaSet.Size = new System.Drawing.Size(141, 20);
            this.labelProgramNumberParaSet.Text = "_labelProgramNumberParaSet";
            this.labelProgramNumberParaSet.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelActualParameterNumber
            // 
            this.LabelActualParameterNumber.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.LabelActualParameterNumber.Location = new System.Drawing.Point(716, 7);
            this.LabelActualParameterNumber.Name = "LabelActualParameterNumber";
            this.LabelActualParameterNumber.Size = new System.Drawing.Size(65, 35);
            this.LabelActualParameterNumber.Text = "label1";
            this.LabelActualParameterNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelParaSetName
            // 
            this.labelParaSetName.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelParaSetName.ForeColor = System.Drawing.Color.White;
            this.labelParaSetName.Location = new System.Drawing.Point(166, 151);
            this.labelParaSetName.Name = "labelParaSetName";
            this.labelParaSetName.Size = new System.Drawing.Size(231, 20);
            this.labelParaSetName.Text = "_labelParaSetName";
            // 
            // clickableTextBoxParameterSetName
            // 
            this.clickableTextBoxParameterSetName.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxParameterSetName.Location = new System.Drawing.Point(166, 179);
            this.clickableTextBoxParameterSetName.Name = "clickableTextBoxParameterSetName";
            this.clickableTextBoxParameterSetName.Size = new System.Drawing.Size(246, 21);
            this.clickableTextBoxParameterSetName.TabIndex = 166;
            this.clickableTextBoxParameterSetName.Text = "\"no name\"";
            this.clickableTextBoxParameterSetName.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBoxParameterSetName_Clic);
            this.clickableTextBoxParameterSetName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableTextBoxParameterSetName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            // 
            // comboBoxParameterSelection
            // 
            this.comboBoxParameterSelection.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Regular);
            this.comboBoxParameterSelection.Location = new System.Drawing.Point(21, 155);
            this.comboBoxParameterSelection.Name = "comboBoxParameterSelection";
            this.comboBoxParameterSelection.Size = new System.Drawing.Size(111, 45);
            this.comboBoxParameterSelection.TabIndex = 3;
            this.comboBoxParameterSelection.SelectedIndexChanged += new System.EventHandler(this.comboBoxParameterSelection_SelectedIndexChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupBoxFlash
            // 
            this.groupBoxFlash.BackColor = System.Drawing.Color.Navy;
            this.groupBoxFlash.Controls.Add(this.buttonfactorySettings);
            this.groupBoxFlash.Controls.Add(this.buttonSaveParaSet);
            this.groupBoxFlash.Controls.Add(this.buttonLoadParaSet);
            this.groupBoxFlash.Controls.Add(this.labelParaSetName);
            this.groupBoxFlash.Controls.Add(this.clickableTextBoxParameterSetName);
            this.groupBoxFlash.Controls.Add(this.comboBoxParameterSelection);
            this.groupBoxFlash.ForeColor = System.Drawing.Color.White;
            this.groupBoxFlash.Location = new System.Drawing.Point(3, 50);
            this.groupBoxFlash.Name = "groupBoxFlash";
            this.groupBoxFlash.Size = new System.Drawing.Size(729, 232);
            this.groupBoxFlash.TabIndex = 81;
            this.groupBoxFlash.Text = "_groupBoxFlash";
            // 
            // buttonfactorySettings
            // 
            this.buttonfactorySettings.AutoTransparent = false;
            this.buttonfactorySettings.BorderColor = System.Drawing.Color.DimGray;
            this.buttonfactorySettings.BorderCornerSize = 0;
            this.buttonfactorySettings.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonfactorySettings.ImageDefault")));
            this.buttonfactorySettings.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonfactorySettings.ImageDisabled")));
            this.buttonfactorySettings.ImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.buttonfactorySettings.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonfactorySettings.ImagePressed")));
            this.buttonfactorySettings.Location = new System.Drawing.Point(507, 28);
            this.buttonfactorySettings.Name = "buttonfactorySettings";
            this.buttonfactorySettings.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonfactorySettings.Size = new System.Drawing.Size(96, 96);
            this.buttonfactorySettings.StretchImage = true;
            this.buttonfactorySettings.TabIndex = 224;
            this.buttonfactorySettings.Click += new System.EventHandler(this.buttonfactorySettings_Click);
            // 
            // buttonSaveParaSet
            // 
            this.buttonSaveParaSet.AutoTransparent = false;
            this.buttonSaveParaSet.BorderColor = System.Drawing.Color.DimGray;
            this.buttonSaveParaSet.BorderCornerSize = 0;
            this.buttonSaveParaSet.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonSaveParaSet.ImageDefault")));
            this.buttonSaveParaSet.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonSaveParaSet.ImageDisabled")));
            this.buttonSaveParaSet.ImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.buttonSaveParaSet.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonSaveParaSet.ImagePressed")));
            this.buttonSaveParaSet.Location = new System.Drawing.Point(210, 28);
            this.buttonSaveParaSet.Name = "buttonSaveParaSet";
            this.buttonSaveParaSet.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonSaveParaSet.Size = new System.Drawing.Size(96, 96);
            this.buttonSaveParaSet.StretchImage = true;
            this.buttonSaveParaSet.TabIndex = 221;
            this.buttonSaveParaSet.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonLoadParaSet
            // 
            this.buttonLoadParaSet.AutoTransparent = false;
            this.buttonLoadParaSet.BorderColor = System.Drawing.Color.DimGray;
            this.buttonLoadParaSet.BorderCornerSize = 0;
            this.buttonLoadParaSet.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonLoadParaSet.ImageDefault")));
            this.buttonLoadParaSet.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonLoadParaSet.ImageDisabled")));
            this.buttonLoadParaSet.ImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.buttonLoadParaSet.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonLoadParaSet.ImagePressed")));
            this.buttonLoadParaSet.Location = new System.Drawing.Point(57, 28);
            this.buttonLoadParaSet.Name = "buttonLoadParaSet";
            this.buttonLoadParaSet.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonLoadParaSet.Size = new System.Drawing.Size(96, 96);
            this.buttonLoadParaSet.StretchImage = true;
            this.buttonLoadParaSet.TabIndex = 219;
            this.buttonLoadParaSet.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // groupBoxUSB
            // 
            this.groupBoxUSB.BackColor = System.Drawing.Color.Navy;
            this.groupBoxUSB.Controls.Add(this.buttonParaSetLoadUSB);
            this.groupBoxUSB.Controls.Add(this.buttonParaSetSaveUSB);
            this.groupBoxUSB.ForeColor = System.Drawing.Color.White;
            this.groupBoxUSB.Location = new System.Drawing.Point(3, 288);
            this.groupBoxUSB.Name = "groupBoxUSB";
            this.groupBoxUSB.Size = new System.Drawing.Size(365, 189);
            this.groupBoxUSB.TabIndex = 82;
            this.groupBoxUSB.Text = "_groupBoxUSB";
            // 
            // buttonParaSetLoadUSB
            // 
            this.buttonParaSetLoadUSB.AutoTransparent = false;
            this.buttonParaSetLoadUSB.BorderColor = System.Drawing.Color.DimGray;
            this.buttonParaSetLoadUSB.BorderCornerSize = 0;
            this.buttonParaSetLoadUSB.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonParaSetLoadUSB.ImageDefault")));
            this.buttonParaSetLoadUSB.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonParaSetLoadUSB.ImageDisabled")));
            this.buttonParaSetLoadUSB.ImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.buttonParaSetLoadUSB.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonParaSetLoadUSB.ImagePressed")));
            this.buttonParaSetLoadUSB.Location = new System.Drawing.Point(57, 51);
            this.buttonParaSetLoadUSB.Name = "buttonParaSetLoadUSB";
            this.buttonParaSetLoadUSB.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonParaSetLoadUSB.Size = new System.Drawing.Size(96, 96);
            this.buttonParaSetLoadUSB.StretchImage = true;
            this.buttonParaSetLoadUSB.TabIndex = 226;
            this.buttonParaSetLoadUSB.Click += new System.EventHandler(this.buttonParaSetLoadUSB_Click);
            // 
            // buttonParaSetSaveUSB
            // 
            this.buttonParaSetSaveUSB.AutoTransparent = false;
            this.buttonParaSetSaveUSB.BorderColor = System.Drawing.Color.DimGray;
            this.buttonParaSetSaveUSB.BorderCornerSize = 0;
            this.buttonParaSetSaveUSB.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonParaSetSaveUSB.ImageDefault")));
            this.buttonParaSetSaveUSB.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonParaSetSaveUSB.ImageDisabled")));
            this.buttonParaSetSaveUSB.ImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.buttonParaSetSaveUSB.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonParaSetSaveUSB.ImagePressed")));
            this.buttonParaSetSaveUSB.Location = new System.Drawing.Point(210, 51);
            this.buttonParaSetSaveUSB.Name = "buttonParaSetSaveUSB";
            this.buttonParaSetSaveUSB.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonParaSetSaveUSB.Size = new System.Drawing.Size(96, 96);
            this.buttonParaSetSaveUSB.StretchImage = true;
            this.buttonParaSetSaveUSB.TabIndex = 225;
            this.buttonParaSetSaveUSB.Click += new System.EventHandler(this.buttonParaSetSaveUSB_Click);
            // 
            // groupBoxMMC
            // 
            this.groupBoxMMC.BackColor = System.Drawing.Color.Navy;
            this.groupBoxMMC.Controls.Add(this.buttonParaSetSaveMMC);
            this.groupBoxMMC.Controls.Add(this.buttonParaSetLoadMMC);
            this.groupBoxMMC.ForeColor = System.Drawing.Color.White;
            this.groupBoxMMC.Location = new System.Drawing.Point(374, 288);
            this.groupBoxMMC.Name = "groupBoxMMC";
            this.groupBoxMMC.Size = new System.Drawing.Size(358, 189);
            this.groupBoxMMC.TabIndex = 85;
            this.groupBoxMMC.Text = "_groupBoxMMC";
            // 
            // buttonCloseParaSet
            // 
            this.buttonCloseParaSet.AutoTransparent = false;
            this.buttonCloseParaSet.BorderColor = System.Drawing.Color.DimGray;
            this.buttonCloseParaSet.BorderCornerSize = 0;
            this.buttonCloseParaSet.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCloseParaSet.ImageDefault")));
            this.buttonCloseParaSet.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonCloseParaSet.ImageDisabled")));
            this.buttonCloseParaSet.ImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.buttonCloseParaSet.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCloseParaSet.ImagePressed")));
            this.buttonCloseParaSet.Location = new System.Drawing.Point(738, 421);
            this.buttonCloseParaSet.Name = "buttonCloseParaSet";
            this.buttonCloseParaSet.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonCloseParaSet.Size = new System.Drawing.Size(59, 59);
            this.buttonCloseParaSet.StretchImage = true;
            this.buttonCloseParaSet.TabIndex = 218;
            this.buttonCloseParaSet.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.AutoTransparent = false;
            this.buttonHelp.BorderColor = System.Drawing.Color.DimGray;
            this.buttonHelp.BorderCornerSize = 0;
            this.buttonHelp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDefault")));
            this.buttonHelp.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDisabled")));
            this.buttonHelp.ImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.buttonHelp.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImagePressed")));
            this.buttonHelp.Location = new System.Drawing.Point(738, 356);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonHelp.Size = new System.Drawing.Size(59, 59);
            this.buttonHelp.StretchImage = true;
            this.buttonHelp.TabIndex = 217;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonParaSetLoadMMC
            // 
            this.buttonParaSetLoadMMC.AutoTransparent = false;
            this.buttonParaSetLoadMMC.BorderColor = System.Drawing.Color.DimGray;
            this.buttonParaSetLoadMMC.BorderCornerSize = 0;
            this.buttonParaSetLoadMMC.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.SD_Load")));
            this.buttonParaSetLoadMMC.ImageDisabled = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.SD_Load_disabled")));
            this.buttonParaSetLoadMMC.ImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.buttonParaSetLoadMMC.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.SD_Load_pressed")));
            this.buttonParaSetLoadMMC.Location = new System.Drawing.Point(60, 51);
            this.buttonParaSetLoadMMC.Name = "buttonParaSetLoadMMC";
            this.buttonParaSetLoadMMC.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonParaSetLoadMMC.Size = new System.Drawing.Size(96, 96);
            this.buttonParaSetLoadMMC.StretchImage = true;
            this.buttonParaSetLoadMMC.TabIndex = 227;
            this.buttonParaSetLoadMMC.Click += new System.EventHandler(this.buttonParaSetLoadMMC_Click);
            // 
            // buttonParaSetSaveMMC
            // 
            this.buttonParaSetSaveMMC.AutoTransparent = false;
            this.buttonParaSetSaveMMC.BorderColor = System.Drawing.Color.DimGray;
            this.buttonParaSetSaveMMC.BorderCornerSize = 0;
            this.buttonParaSetSaveMMC.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.SD_Save")));
            this.buttonParaSetSaveMMC.ImageDisabled = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.SD_Save_disabled")));
            this.buttonParaSetSaveMMC.ImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.buttonParaSetSaveMMC.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.SD_Save_pressed")));
            this.buttonParaSetSaveMMC.Location = new System.Drawing.Point(217, 51);
            this.buttonParaSetSaveMMC.Name = "buttonParaSetSaveMMC";
            this.buttonParaSetSaveMMC.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonParaSetSaveMMC.Size = new System.Drawing.Size(96, 96);
            this.buttonParaSetSaveMMC.StretchImage = true;
            this.buttonParaSetSaveMMC.TabIndex = 228;
            this.buttonParaSetSaveMMC.Click += new System.EventHandler(this.buttonParaSetSaveMMC_Click);
            // 
            // FormParameterSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCloseParaSet);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.groupBoxMMC);
            this.Controls.Add(this.groupBoxUSB);
            this.Controls.Add(this.groupBoxFlash);
            this.Controls.Add(this.labelProgramNumberParaSet);
            this.Controls.Add(this.LabelActualParameterNumber);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormParameterSet";
            this.Text = "_FormParameterSet";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormParameterSet_KeyDown);
            this.groupBoxFlash.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonfactorySettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSaveParaSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonLoadParaSet)).EndInit();
            this.groupBoxUSB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonParaSetLoadUSB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonParaSetSaveUSB)).EndInit();
            this.groupBoxMMC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonCloseParaSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonParaSetLoadMMC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonParaSetSaveMMC)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Must run on the UI thread with an MP85 already built, because online it reads the device
        /// before returning. frm supplies the wait cursor and shared state, and frm2 is the form
        /// shown again when this one closes.
        /// </summary>
        public FormParameterSet(ref MP85 Device, FormMain frm, System.Windows.Forms.Form frm2)
        {
            mDevice = Device;
            frmParent = frm;
            frmParent2 = frm2;
            // The wait cursor stays up through the blocking device read below and is hidden only
            // at the very end of the constructor.
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();

            InitializeComponent();

            // Replaces the designer's placeholder texts with localized strings looked up under the
            // control names.
            this.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("FormParameterSet");
            labelProgramNumberParaSet.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelProgramNumberParaSet");
            labelParaSetName.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelParaSetName");
            groupBoxFlash.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("groupBoxFlash");
            groupBoxUSB.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("groupBoxUSB");
            groupBoxMMC.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("groupBoxMMC");

            // Offers set numbers 1 to 31. Item i sits at index i - 1, which every handler relies
            // on when it converts between a combo index and a set number.
            for (int i = 1; i <= 31; i++)
            {
                comboBoxParameterSelection.Items.Add(i);
            }

            // Offline there is no device read, so the labels stay empty and the three flash
            // buttons are disabled. The timer is never started and SDO_LoadParameterSet is never
            // created; the USB buttons do their own connection and offline checks after a file is
            // picked.
            if (frmParent.OfflineMode == false)
            {
                #region Reading the current Parameter and Parameter Name
                // Starts the reader and Joins it at once, so the constructor blocks until
                // OriginalProgrammNumber and the name buffer are filled or the read has failed.
                if (mThreadFormInitIsAlive == false)
                {
                    mThreadFormInit = new Thread(new ThreadStart(ThreadFormInit));
                    mThreadFormInit.Name = "ThreadFormInit";
                    mThreadFormInitIsAlive = true;
                    mThreadFormInit.Start();
                    mThreadFormInit.Join();
                }

                // If the read failed, OriginalProgrammNumber is still 0 and the name buffer is
                // still null.
                LabelActualParameterNumber.Text = OriginalProgrammNumber.ToString();
                clickableTextBoxParameterSetName.Text = mClickableTextBoxParameterSetName;
                
                // Selects the combo entry of the active set: set 7 gives index 6. After a failed
                // read, 0 - 1 gives -1, which leaves nothing selected.
                comboBoxParameterSelection.SelectedIndex = int.Parse(LabelActualParameterNumber.Text) - 1;
                
                // Built before the timer starts; the load and factory-settings workers write
                // through it.
                SDO_LoadParameterSet = new DefinitionUInt16(0x2116, 0x00, Access.WO);
                timer1.Enabled = true;
                #endregion
            }
            else
            {
                LabelActualParameterNumber.Text = "";
                clickableTextBoxParameterSetName.Text = "";

                buttonfactorySettings.Enabled = false;
                buttonLoadParaSet.Enabled = false;
                buttonSaveParaSet.Enabled = false;
            }
            
            frmParent.mWaitCursor.Hide();
            frmParent.mWaitCursor.Refresh();
        }

        /// <summary>
        /// Worker for the constructor: reads the current set number and its name from the device
        /// into fields that the UI thread copies after Join. The timeout and missing-resource
        /// catches start FormMain's recovery thread only when mThreadNotAusSopIsAlive is false, so
        /// several failures trigger it once. Any other exception is only logged and leaves the
        /// fields unchanged.
        /// </summary>
        private void ThreadFormInit()
        {
            try
            {
                OriginalProgrammNumber = mDevice.CurrentParameterset;
                // ThreadLoadFromUSB reads it before the timer's first tick.
                mLabelActualParameterNumber = OriginalProgrammNumber.ToString();

                mClickableTextBoxParameterSetName = mDevice.CurrentParametersetName.ToString();
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    // The flag is set before the thread starts, so failures in this or any other
                    // worker start no second recovery thread while it stays set.
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadFormInit()");
                    // Records which worker failed, for FormMain's recovery thread.
                    frmParent.ExceptionOrigine = "ThreadFormInit()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (System.Resources.MissingManifestResourceException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadFormInit()");
                    frmParent.ExceptionOrigine = "ThreadFormInit()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (Exception Sender)
            {
                // Other failures are only logged; the constructor then shows whatever the fields
                // held before.
                MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadFormInit()");
            }
            finally
            {
                // Cleared in finally so every path resets it, letting a later call start the
                // worker again.
                mThreadFormInitIsAlive = false;
            }
        }

        /// <summary>
        /// Closes the page. When factory settings were restored and not saved while online, it asks
        /// first, and only a reply of "1" from the message box closes; any other reply leaves the
        /// page open.
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            keyboardPro1.Show(false);
            if (ValueHasChanged == true && frmParent.OfflineMode == false)
            {
                if (MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGValueHasChangedText2")
                    , CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGValueHasChangedTitle")) == "1")
                {
                    frmParent.mWaitCursor.Show();
                    frmParent.mWaitCursor.Refresh();
                    keyboardPro1.Show(false);
                    // The timer is stopped before Close, so no tick reads the device after the
                    // page is gone.
                    timer1.Enabled = false;
                    this.Close();
                    // Returns to the form passed as frm2 in the constructor.
                    frmParent2.BringToFront();
                    frmParent2.Activate();
                    frmParent.mWaitCursor.Hide();
                    frmParent.mWaitCursor.Refresh();
                }
            }
            else
            {
                // Same close sequence as above, taken when nothing needs confirming or the page is
                // offline.
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();
                keyboardPro1.Show(false);
                timer1.Enabled = false;
                this.Close();
                frmParent2.BringToFront();
                frmParent2.Activate();
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
        }

        /// <summary>
        /// Does backspace, delete and paste on the name box by rebuilding Text from substrings.
        /// labelWindowName_KeyPress marks every character except letters, digits and space as
        /// handled, and that includes the backspace character, so backspace is carried out here.
        /// </summary>
        private void textBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The name box is the only control wired to this handler.
            TextBox txtBox = (TextBox)sender;
            if (e.KeyCode == Keys.Back && txtBox.Text.Length > 0)
            {

                // With a selection, backspace removes it and keeps the caret at its start: "ABCDE"
                // with start 1 and length 2 becomes "ADE" with the caret at 1.
                if (txtBox.SelectionLength > 0)
                {
                    int iTmp = txtBox.SelectionStart;
                    txtBox.Text = txtBox.Text.Substring(0, txtBox.SelectionStart) + txtBox.Text.Substring(txtBox.SelectionStart + txtBox.SelectionLength);

                    // The caret is restored only when some text is left.
                    if (txtBox.Text.Length > 0)
                    {
                        txtBox.SelectionStart = iTmp;
                    }
                }
                else if (txtBox.SelectionStart > 0)
                {
                    int iTmp = txtBox.SelectionStart;
                    // At the end of the text the last character is dropped. Otherwise the
                    // character before the caret is cut out: "ABCDE" with the caret at 3 becomes
                    // "ABDE", and the caret moves to 2.
                    if (txtBox.SelectionStart == txtBox.Text.Length)
                    {
                        txtBox.Text = txtBox.Text.Substring(0, txtBox.Text.Length - 1);
                    }
                    else
                    {
                        txtBox.Text = txtBox.Text.Substring(0, txtBox.SelectionStart - 1) + txtBox.Text.Substring(txtBox.SelectionStart + txtBox.SelectionLength);
                    }

                    if (txtBox.Text.Length > 0)
                    {
                        txtBox.SelectionStart = iTmp - 1;
                    }
                }
            }
            else if (e.KeyCode == Keys.Delete && txtBox.Text.Length > 0)
            {
                // Shift+Delete with the caret at the end removes the last character.
                if (txtBox.SelectionStart == txtBox.Text.Length && e.Shift)
                {
                    txtBox.Text = txtBox.Text.Substring(0, txtBox.Text.Length - 1);
                }
                else if (txtBox.SelectionStart != txtBox.Text.Length)
                {
                    int iTmp = txtBox.SelectionStart;
                    if (txtBox.SelectionLength != 0)
                    {
                        txtBox.Text = txtBox.Text.Substring(0, txtBox.SelectionStart) + txtBox.Text.Substring(txtBox.SelectionStart + txtBox.SelectionLength);
                    }
                    else
                    {
                        if (e.Control != true)
                        {
                            txtBox.Text = txtBox.Text.Substring(0, txtBox.SelectionStart) + txtBox.Text.Substring(txtBox.SelectionStart + 1);
                        }
                    }
                    txtBox.SelectionStart = iTmp;
                }
                // Done here: the control itself must not delete a second character.
                e.Handled = true;
            }
            else if ((e.Shift == true && e.KeyCode == Keys.Insert) || (e.Control == true && e.KeyCode == Keys.V))
            {
                System.Windows.Forms.IDataObject dataObject = System.Windows.Forms.Clipboard.GetDataObject();
                if (dataObject != null && dataObject.GetDataPresent("".GetType()))
                {
                    string strTmp = dataObject.GetData("".GetType()).ToString();
                    // blnChar turns true at the first printable character, and the first control
                    // character after it cuts the text there. So "AB\r\nCD" pastes as "AB", while
                    // leading control characters are kept.
                    bool blnChar = false;
                    for (int i = 0; i < strTmp.Length; i++)
                    {
                        if (Char.IsControl(strTmp, i) == true)
                        {
                            if (blnChar == true)
                            {
                                strTmp = strTmp.Substring(0, i);
                                break;
                            }
                        }
                        else if (Char.IsControl(strTmp, i) != true && blnChar == false)
                        {
                            blnChar = true;
                        }
                    }
                    // The pasted text replaces the current selection, or is inserted at the caret
                    // when nothing is selected.
                    txtBox.Text = txtBox.Text.Substring(0, txtBox.SelectionStart) + strTmp + txtBox.Text.Substring(txtBox.SelectionStart + txtBox.SelectionLength);
                }
            }
            
        }

        /// <summary>
        /// Lets only letters, digits and space reach the name box. Enter (13) and Escape (27) are
        /// swallowed like any other character, and they also close the on-screen keyboard.
        /// </summary>
        private void labelWindowName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && !Char.IsLetter(e.KeyChar)  && e.KeyChar != ' ')
            {
                e.Handled = true;
            }

            if (e.KeyChar == 13)
            {
                keyboardPro1.Show(false);
            }

            if (e.KeyChar == (char)27)
            {
                keyboardPro1.Show(false);
            }
        }

        /// <summary>
        /// Sets up and opens the on-screen keyboard each time the name box is tapped: text layout,
        /// placement over the active control, no tap sound, and a language taken from the
        /// localization culture.
        /// </summary>
        private void clickableTextBoxParameterSetName_Clic(object sender, System.EventArgs e)
        {
            keyboardPro1.SetTextLayout();
            keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.ActiveControlArea;
            keyboardPro1.TapNotification = "No Sound";
            // Only fr-FR and de-DE get their own layouts; every other culture, including other
            // French or German regions such as fr-CH, falls back to English.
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

        /// <summary>
        /// Makes the set chosen in the combo box the device's active set. It then shows the number
        /// and name the device reports afterwards and lets FormMain refresh its views.
        /// </summary>
        private void buttonLoad_Click(object sender, System.EventArgs e)
        {
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();
            // Process_Bit stays true and all buttons stay disabled from here to the end of the
            // handler, on every path.
            frmParent.Process_Bit = true;

            buttonCloseParaSet.Enabled = false;
            buttonfactorySettings.Enabled = false;
            buttonLoadParaSet.Enabled = false;
            buttonSaveParaSet.Enabled = false;
            buttonParaSetSaveUSB.Enabled = false;
            buttonParaSetLoadUSB.Enabled = false;
            buttonParaSetLoadMMC.Enabled = false;
            buttonParaSetSaveMMC.Enabled = false;
            buttonHelp.Enabled = false;
            keyboardPro1.Show(false);

            // When the device is not connected or no set is selected (index -1, which would give
            // set 0, the value ThreadFactorySettings writes) nothing is loaded, and the buttons are
            // just re-enabled below.
            if (mDevice.IsConnected && comboBoxParameterSelection.SelectedIndex >= 0)
            {

                // The set number is index + 1, so index 4 loads set 5.
                programNumber = (ushort)(comboBoxParameterSelection.SelectedIndex + 1);

                if (mThreadUploadIsAlive == false)
                {
                    mThreadUpload = new Thread(new ThreadStart(ThreadUpload));
                    mThreadUpload.Name = "ThreadUpload";
                    mThreadUploadIsAlive = true;
                    mThreadUpload.Start();
                    // Join blocks the UI thread until the write and the read-back finish, so the
                    // fields copied below hold the worker's results.
                    mThreadUpload.Join();
                }

                // Shows what the device reports rather than the requested number, so if the device
                // did not switch, the old number stays displayed.
                LabelActualParameterNumber.Text = OriginalProgrammNumber.ToString();
                clickableTextBoxParameterSetName.Text = mClickableTextBoxParameterSetName;
                frmParent.UpdateAfterParamLoad();
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }

            buttonCloseParaSet.Enabled = true;
            buttonfactorySettings.Enabled = !frmParent.OfflineMode;
            buttonLoadParaSet.Enabled = !frmParent.OfflineMode;
            buttonSaveParaSet.Enabled = !frmParent.OfflineMode;
            buttonParaSetSaveUSB.Enabled = true;
            buttonParaSetLoadUSB.Enabled = true;
            buttonParaSetLoadMMC.Enabled = true;
            buttonParaSetSaveMMC.Enabled = true;
            buttonHelp.Enabled = true;
            frmParent.Process_Bit = false;
            frmParent.mWaitCursor.Hide();
            frmParent.mWaitCursor.Refresh();
        }

        /// <summary>
        /// Worker for buttonLoad_Click: writes programNumber through SDO_LoadParameterSet, then
        /// reads the active set number and name back into the fields the handler displays. Its
        /// error handling matches ThreadFormInit, with ThreadUpload() as the recorded origin.
        /// </summary>
        private void ThreadUpload()
        {
            try
            {
                mDevice.Connection.WriteSDO(SDO_LoadParameterSet, (ushort)programNumber);

                // Runs only when the write above returned without an exception, so a failed write
                // leaves both fields as they were.
                OriginalProgrammNumber = mDevice.CurrentParameterset;

                mClickableTextBoxParameterSetName = mDevice.CurrentParametersetName.ToString();
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadUpload()");
                    frmParent.ExceptionOrigine = "ThreadUpload()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (System.Resources.MissingManifestResourceException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadUpload()");
                    frmParent.ExceptionOrigine = "ThreadUpload()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (Exception Sender)
            {
                MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadUpload()");
            }
            finally
            {
                mThreadUploadIsAlive = false;
            }
        }

        /// <summary>
        /// Stores the device's current values into the slot chosen in the combo box. When that slot
        /// is the active set afterwards, it also gives the slot the name typed in the box.
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            // The device is read on the UI thread here. When it reports a different set than the
            // page last loaded, a message is shown and nothing is saved.
            if (mDevice.CurrentParameterset == OriginalProgrammNumber) //Verify is still the loaded program to overwrite
            {
                // Only a reply of "1" goes on; on any other reply no button is touched and nothing
                // is saved.
                if (MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGOverwriteActualParaSet")
                    , CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGOverwriteActualParaSetTitle")) == "1")
                {
                    frmParent.Process_Bit = true;
                    buttonCloseParaSet.Enabled = false;
                    buttonfactorySettings.Enabled = false;
                    buttonLoadParaSet.Enabled = false;
                    buttonSaveParaSet.Enabled = false;
                    buttonParaSetSaveUSB.Enabled = false;
                    buttonParaSetLoadUSB.Enabled = false;
                    buttonParaSetLoadMMC.Enabled = false;
                    buttonParaSetSaveMMC.Enabled = false;
                    buttonHelp.Enabled = false;

                    // Inputs are copied into fields before the worker starts, because the worker
                    // reads these fields and not the controls.
                    mComboBoxParameterSelection = comboBoxParameterSelection.SelectedIndex + 1;
                    mClickableTextBoxParameterSetName = clickableTextBoxParameterSetName.Text;
                    // With no connection or no combo selection (index -1), the save is skipped,
                    // but the buttons are still re-enabled below.
                    if ((mDevice.IsConnected == true) && (comboBoxParameterSelection.SelectedIndex >= 0))
                    {
                        try
                        {
                            frmParent.mWaitCursor.Show();
                            frmParent.mWaitCursor.Refresh();
                            keyboardPro1.Show(false);

                            if (mThreadSaveIsAlive == false)
                            {
                                mThreadSave = new Thread(new ThreadStart(ThreadSave));
                                mThreadSave.Name = "ThreadSave";
                                mThreadSaveIsAlive = true;
                                mThreadSave.Start();
                                mThreadSave.Join();
                            }
                            // The worker catches its own exceptions, so these two lines run after
                            // Join whether or not the device accepted the save.
                            frmParent.UpdateAfterParamLoad();
                            ValueHasChanged = false;
                        }
                        catch (Exception err)
                        {
                            // Failures raised on the UI thread itself, such as from
                            // UpdateAfterParamLoad, are logged and shown in a maroon message box.
                            MyLogging.MyLogging.LogMyState(err, base.Name, "buttonSave_Click()");
                            MyMessageBox.MyMessageBox.ShowBox(err.Message, "buttonSave_Click", false, System.Drawing.Color.Maroon);
                        }
                        finally
                        {
                            frmParent.mWaitCursor.Hide();
                            frmParent.mWaitCursor.Refresh();
                        }
                    }
                    buttonCloseParaSet.Enabled = true;
                    buttonfactorySettings.Enabled = !frmParent.OfflineMode;
                    buttonLoadParaSet.Enabled = !frmParent.OfflineMode;
                    buttonSaveParaSet.Enabled = !frmParent.OfflineMode;
                    buttonParaSetSaveUSB.Enabled = true;
                    buttonParaSetLoadUSB.Enabled = true;
                    buttonParaSetLoadMMC.Enabled = true;
                    buttonParaSetSaveMMC.Enabled = true;
                    buttonHelp.Enabled = true;
                    frmParent.Process_Bit = false;
                }
            }
            else
            {
                MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, System.Drawing.Color.Maroon);
            }
        }

        /// <summary>
        /// Worker for buttonSave_Click: saves into slot mComboBoxParameterSelection with longer
        /// connection timeouts, and writes the name only when that slot is active afterwards. For
        /// example, saving into slot 3 while the device then reports set 3 renames it and saves a
        /// second time. If it reports another set, only the values are stored.
        /// </summary>
        private void ThreadSave()
        {
            uint ReadtimeoutBuffer = mDevice.Connection.ReadTimeout;
            uint WritetimeoutBuffer = mDevice.Connection.WriteTimeout;
            try
            {
                // Both timeouts are raised to 10000 for the saves and set back from the buffers
                // after them.
                mDevice.Connection.ReadTimeout = 10000;
                mDevice.Connection.WriteTimeout = 10000;
                int iBuffer = mDevice.CurrentParameterset;
                mDevice.SaveParameterSet((ushort)mComboBoxParameterSelection);
                // The name is set and saved again only when the device now reports the target slot
                // as current, so the name never lands on a different active set.
                if (mDevice.CurrentParameterset == mComboBoxParameterSelection)
                {
                    mDevice.CurrentParametersetName = mClickableTextBoxParameterSetName;
                    mDevice.SaveParameterSet((ushort)mComboBoxParameterSelection);
                }
                // Refreshes the number that the next buttonSave_Click compares against the device.
                OriginalProgrammNumber = mDevice.CurrentParameterset;
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadSave()");
                    frmParent.ExceptionOrigine = "ThreadSave()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (System.Resources.MissingManifestResourceException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadSave()");
                    frmParent.ExceptionOrigine = "ThreadSave()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (Exception Sender)
            {
                MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadSave()");
            }
            finally
            {
                mDevice.Connection.ReadTimeout = ReadtimeoutBuffer;
                mDevice.Connection.WriteTimeout = WritetimeoutBuffer;
                mThreadSaveIsAlive = false;
            }
        }

        /// <summary>
        /// Restores the factory parameters on the device without asking. It then shows the
        /// resulting set and name, and marks the page as changed so that closing asks first.
        /// </summary>
        private void buttonfactorySettings_Click(object sender, System.EventArgs e)
        {
            frmParent.Process_Bit = true;

            buttonCloseParaSet.Enabled = false;
            buttonfactorySettings.Enabled = false;
            buttonLoadParaSet.Enabled = false;
            buttonSaveParaSet.Enabled = false;
            buttonParaSetSaveUSB.Enabled = false;
            buttonParaSetLoadUSB.Enabled = false;
            buttonParaSetLoadMMC.Enabled = false;
            buttonParaSetSaveMMC.Enabled = false;
            buttonHelp.Enabled = false;

            if (mDevice.IsConnected == true)
            {
                try
                {
                    frmParent.mWaitCursor.Show();
                    frmParent.mWaitCursor.Refresh();
                    keyboardPro1.Show(false);

                    if (mThreadFactorySettingsIsAlive == false)
                    {
                        mThreadFactorySettings = new Thread(new ThreadStart(ThreadFactorySettings));
                        mThreadFactorySettings.Name = "ThreadFactorySettings";
                        mThreadFactorySettingsIsAlive = true;
                        mThreadFactorySettings.Start();
                        mThreadFactorySettings.Join();
                    }

                    // Shows the set and name the worker read back after the restore.
                    LabelActualParameterNumber.Text = OriginalProgrammNumber.ToString();
                    clickableTextBoxParameterSetName.Text = mClickableTextBoxParameterSetName;
                    buttonSaveParaSet.Enabled = false;
                    frmParent.UpdateAfterParamLoad();
                    // Makes buttonClose_Click ask before closing; a later flash save or USB load
                    // clears it.
                    ValueHasChanged = true;
                }
                catch (Exception err)
                {
                    MyLogging.MyLogging.LogMyState(err, base.Name, "buttonfactorySettings_Click()");
                    MyMessageBox.MyMessageBox.ShowBox(err.Message, "buttonfactorySettings_Click()", false, System.Drawing.Color.Maroon);
                }
                finally
                {
                    frmParent.mWaitCursor.Hide();
                    frmParent.mWaitCursor.Refresh();
                }
            }

            buttonCloseParaSet.Enabled = true;
            buttonfactorySettings.Enabled = !frmParent.OfflineMode;
            buttonLoadParaSet.Enabled = !frmParent.OfflineMode;
            buttonParaSetSaveUSB.Enabled = true;
            buttonParaSetLoadUSB.Enabled = true;
            buttonParaSetLoadMMC.Enabled = true;
            buttonParaSetSaveMMC.Enabled = true;
            buttonHelp.Enabled = true;
            frmParent.Process_Bit = false;
        }

        /// <summary>
        /// Worker for the factory-settings button: writes 0 through SDO_LoadParameterSet, the same
        /// definition ThreadUpload writes set numbers 1 to 31 to, then reads the active set and
        /// name back. Errors are handled as in the other workers, with ThreadFactorySettings() as
        /// the origin.
        /// </summary>
        private void ThreadFactorySettings()
        {
            try
            {
                mDevice.Connection.WriteSDO(SDO_LoadParameterSet, (ushort)0);

                OriginalProgrammNumber = mDevice.CurrentParameterset;

                mClickableTextBoxParameterSetName = mDevice.CurrentParametersetName.ToString();
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadFactorySettings()");
                    frmParent.ExceptionOrigine = "ThreadFactorySettings()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadFactorySettings()");
                    frmParent.ExceptionOrigine = "ThreadFactorySettings()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (Exception Sender)
            {
                MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadFactorySettings()");
            }
            finally
            {
                mThreadFactorySettingsIsAlive = false;
            }
        }

        /// <summary>
        /// Choosing an entry has no immediate effect; the selection is read only when a button is
        /// pressed.
        /// </summary>
        private void comboBoxParameterSelection_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Refreshes the active-set label once a second. The timer is off while the read runs and
        /// the read thread is Joined, so a slow read blocks the UI, but ticks never pile up.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            timer1.Enabled = false;

            // While disconnected, no read is made and the label keeps its last text.
            if (mDevice.IsConnected == true)
            {
                if (mThreadCurrentParameterIsAlive == false)
                {
                    mThreadCurrentParameter = new Thread(new ThreadStart(ThreadCurrentParameter));
                    mThreadCurrentParameter.Name = "ThreadCurrentParameter";
                    mThreadCurrentParameterIsAlive = true;
                    mThreadCurrentParameter.Start();
                    mThreadCurrentParameter.Join();
                }

                // Shows the worker's last stored text, which is unchanged when this read failed.
                LabelActualParameterNumber.Text = mLabelActualParameterNumber;
            }

            timer1.Enabled = true;
        }

        /// <summary>
        /// Timer worker: stores the device's active set number as text in
        /// mLabelActualParameterNumber, which the label shows and ThreadLoadFromUSB parses as its
        /// target slot.
        /// </summary>
        private void ThreadCurrentParameter()
        {
            try
            {
                mLabelActualParameterNumber = mDevice.CurrentParameterset.ToString();
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadCurrentParameter()");
                    frmParent.ExceptionOrigine = "ThreadCurrentParameter()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadCurrentParameter()");
                    frmParent.ExceptionOrigine = "ThreadCurrentParameter()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (Exception Sender)
            {
                MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadCurrentParameter()");
            }
            finally
            {
                mThreadCurrentParameterIsAlive = false;
            }
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form before the focused control. Ctrl+E saves
        /// a screenshot named after the form's Name, here "FormParameterSet.bmp", and Enter closes
        /// the on-screen keyboard.
        /// </summary>
        private void FormParameterSet_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control == true && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot TakeIt = new Utility.ScreenShot.ScreenShot();
                TakeIt.Snapshot(this.Name.ToString() + ".bmp");
            }
            if(e.KeyValue == 13)
            {
                keyboardPro1.Show(false);
            }
        }

        /// <summary>
        /// Exports the device's parameters to an XML file picked in the explorer, after the same
        /// overwrite confirmation the flash save uses.
        /// </summary>
        private void buttonParaSetSaveUSB_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGOverwriteActualParaSet")
                    , CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGOverwriteActualParaSetTitle")) == "1")
                {
                    frmParent.Process_Bit = true;
                    buttonCloseParaSet.Enabled = false;
                    buttonfactorySettings.Enabled = false;
                    buttonLoadParaSet.Enabled = false;
                    buttonSaveParaSet.Enabled = false;
                    buttonParaSetSaveUSB.Enabled = false;
                    buttonParaSetLoadUSB.Enabled = false;
                    buttonParaSetLoadMMC.Enabled = false;
                    buttonParaSetSaveMMC.Enabled = false;
                    buttonHelp.Enabled = false;

                    // The export builds the explorer with false as its first argument and the
                    // import with true; both pass "xml".
                    mExplorer = new MyLoadSaveExplorer.MyLoadSaveExplorer(false, null, "xml", null);
                    if (this.mExplorer.ShowDialog() == DialogResult.OK)
                    {
                        // These early returns still run the finally block, which hides the wait
                        // cursor, re-enables every button and clears Process_Bit.
                        if (mDevice.IsConnected == false)
                        {
                            return;
                        }
                        if (frmParent.OfflineMode == true)
                        {
                            return;
                        }

                        frmParent.mWaitCursor.Show();
                        frmParent.mWaitCursor.Refresh();

                        mSaveParaSetDialogFileName = mExplorer.SelectedFileWithPath;

                        // An empty path skips the export without a message.
                        if (mSaveParaSetDialogFileName.Length > 0)
                        {
                            if (mThreadSaveToUSBIsAlive == false)
                            {
                                mThreadSaveToUSB = new Thread(new ThreadStart(ThreadSaveToUSB));
                                mThreadSaveToUSB.Name = "ThreadSaveToUSB";
                                mThreadSaveToUSBIsAlive = true;
                                mThreadSaveToUSB.Start();
                                mThreadSaveToUSB.Join();
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MyLogging.MyLogging.LogMyState(err, base.Name, "buttonParaSetSaveUSB_Click()");
                MyMessageBox.MyMessageBox.ShowBox(err.Message, "buttonParaSetSaveUSB_Click()", false, System.Drawing.Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
                buttonCloseParaSet.Enabled = true;
                buttonfactorySettings.Enabled = !frmParent.OfflineMode;
                buttonLoadParaSet.Enabled = !frmParent.OfflineMode;
                buttonSaveParaSet.Enabled = !frmParent.OfflineMode;
                buttonParaSetSaveUSB.Enabled = true;
                buttonParaSetLoadUSB.Enabled = true;
                buttonParaSetLoadMMC.Enabled = true;
                buttonParaSetSaveMMC.Enabled = true;
                buttonHelp.Enabled = true;
                frmParent.Process_Bit = false;
            }
        }

        /// <summary>
        /// Worker for the USB export: only the SaveToXML call runs here, with the same error
        /// handling as the other workers.
        /// </summary>
        private void ThreadSaveToUSB()
        {
            try
            {
                // Appends ".xml" to the chosen path, so picking "set1" writes "set1.xml".
                mDevice.SaveToXML(mSaveParaSetDialogFileName + ".xml");
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadSaveToUSB()");
                    frmParent.ExceptionOrigine = "ThreadSaveToUSB()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (System.Resources.MissingManifestResourceException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadSaveToUSB()");
                    frmParent.ExceptionOrigine = "ThreadSaveToUSB()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (Exception Sender)
            {
                MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadSaveToUSB()");
            }
            finally
            {
                mThreadSaveToUSBIsAlive = false;
            }
        }

        /// <summary>
        /// Worker for the SD-card save: asks the device to store set ProgToSaveOnMMC on its card by
        /// writing that number through a write-only definition, with both timeouts raised to 10000
        /// for the write.
        /// </summary>
        private void ThreadSaveToMMC()
        {
            uint ReadtimeoutBuffer = mDevice.Connection.ReadTimeout;
            uint WritetimeoutBuffer = mDevice.Connection.WriteTimeout;
            try
            {
                // When the device reports no card, the worker does nothing and the handler shows
                // no message.
                if (mDevice.ProcessFiles.MMC.State != MMCStates.NOMMC)
                {
                    mDevice.Connection.ReadTimeout = 10000;
                    mDevice.Connection.WriteTimeout = 10000;

                    SDO_SaveOnMMC = new DefinitionUInt16(0x20F0, 0x00, Access.WO);
                    mDevice.Connection.WriteSDO(SDO_SaveOnMMC, ProgToSaveOnMMC);
                }
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadSaveToMMC()");
                    frmParent.ExceptionOrigine = "ThreadSaveToMMC()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadSaveToMMC()");
                    frmParent.ExceptionOrigine = "ThreadSaveToMMC()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (Exception Sender)
            {
                MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadSaveToMMC()");
            }
            finally
            {
                mDevice.Connection.ReadTimeout = ReadtimeoutBuffer;
                mDevice.Connection.WriteTimeout = WritetimeoutBuffer;
                mThreadSaveToMMCIsAlive = false;
            }
        }

        /// <summary>
        /// Worker for the SD-card load: writes ProgToLoadFromMMC through its own write-only
        /// definition when a card is present, with both timeouts raised to 10000 for the write.
        /// Errors are handled as in the other workers.
        /// </summary>
        private void ThreadLoadFromMMC()
        {
            uint ReadtimeoutBuffer = mDevice.Connection.ReadTimeout;
            uint WritetimeoutBuffer = mDevice.Connection.WriteTimeout;
            try
            {
                // When the device reports no card, nothing is written and no message is shown.
                if (mDevice.ProcessFiles.MMC.State != MMCStates.NOMMC)
                {
                    mDevice.Connection.ReadTimeout = 10000;
                    mDevice.Connection.WriteTimeout = 10000;
                    SDO_LoadFromMMC = new DefinitionUInt16(0x20F1, 0x00, Access.WO);
                    mDevice.Connection.WriteSDO(SDO_LoadFromMMC, ProgToLoadFromMMC);
                }
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadLoadFromMMC()");
                    frmParent.ExceptionOrigine = "ThreadLoadFromMMC()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (System.Resources.MissingManifestResourceException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadLoadFromMMC()");
                    frmParent.ExceptionOrigine = "ThreadLoadFromMMC()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (Exception Sender)
            {
                MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadLoadFromMMC()");
            }
            finally
            {
                mDevice.Connection.ReadTimeout = ReadtimeoutBuffer;
                mDevice.Connection.WriteTimeout = WritetimeoutBuffer;
                mThreadLoadFromMMCIsAlive = false;
            }
        }
        
        /// <summary>
        /// Imports an XML file picked in the explorer into the device, stores it into the slot the
        /// timer last reported as active, and shows the imported name. Unlike the exports, it asks
        /// for no confirmation before the device's values are replaced.
        /// </summary>
        private void buttonParaSetLoadUSB_Click(object sender, System.EventArgs e)
        {
            try
            {
                frmParent.Process_Bit = true;
                buttonCloseParaSet.Enabled = false;
                buttonfactorySettings.Enabled = false;
                buttonLoadParaSet.Enabled = false;
                buttonSaveParaSet.Enabled = false;
                buttonParaSetSaveUSB.Enabled = false;
                buttonParaSetLoadUSB.Enabled = false;
                buttonParaSetLoadMMC.Enabled = false;
                buttonParaSetSaveMMC.Enabled = false;
                buttonHelp.Enabled = false;

                mExplorer = new MyLoadSaveExplorer.MyLoadSaveExplorer(true, null, "xml", null);
                if (this.mExplorer.ShowDialog() == DialogResult.OK)
                {
                    if (mDevice.IsConnected == false)
                    {
                        return;
                    }
                    if (frmParent.OfflineMode == true)
                    {
                        return;
                    }
                    // A null path also leaves early; the finally block still restores the buttons.
                    if (mExplorer.SelectedFileWithPath == null)
                    {
                        return;
                    }

                    frmParent.mWaitCursor.Show();
                    frmParent.mWaitCursor.Refresh();

                    mLoadParaSetDialogFileName = mExplorer.SelectedFileWithPath;

                    if (mThreadLoadFromUSBIsAlive == false)
                    {
                        mThreadLoadFromUSB = new Thread(new ThreadStart(ThreadLoadFromUSB));
                        mThreadLoadFromUSB.Name = "ThreadLoadFromUSB";
                        mThreadLoadFromUSBIsAlive = true;
                        mThreadLoadFromUSB.Start();
                        mThreadLoadFromUSB.Join();
                    }

                    // Only the name is refreshed here; the set-number label is updated by the next
                    // timer tick.
                    clickableTextBoxParameterSetName.Text = mClickableTextBoxParameterSetName;
                    frmParent.UpdateAfterParamLoad();
                    // Clears the flag set by factory settings, so closing no longer asks.
                    ValueHasChanged = false;
                }
                else
                {
                    // Cancel returns at once; the finally block restores the buttons.
                    return;
                }
                mExplorer.Dispose();
            }
            catch (Exception err)
            {
                MyLogging.MyLogging.LogMyState(err, base.Name, "buttonParaSetLoadUSB_Click()");
                MyMessageBox.MyMessageBox.ShowBox(err.Message, "buttonParaSetLoadUSB_Click()", false, System.Drawing.Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
                buttonCloseParaSet.Enabled = true;
                buttonfactorySettings.Enabled = !frmParent.OfflineMode;
                buttonLoadParaSet.Enabled = !frmParent.OfflineMode;
                buttonSaveParaSet.Enabled = !frmParent.OfflineMode;
                buttonParaSetSaveUSB.Enabled = true;
                buttonParaSetLoadUSB.Enabled = true;
                buttonParaSetLoadMMC.Enabled = true;
                buttonParaSetSaveMMC.Enabled = true;
                buttonHelp.Enabled = true;
                frmParent.Process_Bit = false;
            }
        }

        /// <summary>
        /// Worker for the USB import: restores the device from the XML file, reads the resulting
        /// name, then saves with timeouts raised to 10000. The slot is parsed from
        /// mLabelActualParameterNumber, the text ThreadCurrentParameter last stored, so the import
        /// lands in the set the device reported as active at the last tick.
        /// </summary>
        private void ThreadLoadFromUSB()
        {
            uint ReadtimeoutBuffer = mDevice.Connection.ReadTimeout;
            uint WritetimeoutBuffer = mDevice.Connection.WriteTimeout;
            try
            {
                mDevice.RestoreFromXML(mLoadParaSetDialogFileName);
                // Read before the save, so the buffer holds the name the device has right after
                // the restore.
                mClickableTextBoxParameterSetName = mDevice.CurrentParametersetName.ToString();

                mDevice.Connection.ReadTimeout = 10000;
                mDevice.Connection.WriteTimeout = 10000;
                mDevice.SaveParameterSet(ushort.Parse(mLabelActualParameterNumber));
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadLoadFromUSB()");
                    frmParent.ExceptionOrigine = "ThreadLoadFromUSB()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (System.Resources.MissingManifestResourceException Sender)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadLoadFromUSB()");
                    frmParent.ExceptionOrigine = "ThreadLoadFromUSB()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();

                }
            }
            catch (Exception Sender)
            {
                MyLogging.MyLogging.LogMyState(Sender, base.Name, "ThreadLoadFromUSB()");
            }
            finally
            {
                mDevice.Connection.ReadTimeout = ReadtimeoutBuffer;
                mDevice.Connection.WriteTimeout = WritetimeoutBuffer;
                mThreadLoadFromUSBIsAlive = false;
            }
        }

        /// <summary>
        /// Copies the active set to the SD card after the overwrite confirmation. The number comes
        /// from the label text, so it is the set the device last reported, not the combo selection.
        /// </summary>
        private void buttonParaSetSaveMMC_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGOverwriteActualParaSet")
                    , CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGOverwriteActualParaSetTitle")) == "1")
                {
                    frmParent.Process_Bit = true;
                    buttonCloseParaSet.Enabled = false;
                    buttonfactorySettings.Enabled = false;
                    buttonLoadParaSet.Enabled = false;
                    buttonSaveParaSet.Enabled = false;
                    buttonParaSetSaveUSB.Enabled = false;
                    buttonParaSetLoadUSB.Enabled = false;
                    buttonParaSetLoadMMC.Enabled = false;
                    buttonParaSetSaveMMC.Enabled = false;
                    buttonHelp.Enabled = false;

                    // When the label is empty, as it is offline, this parse throws, and the catch
                    // below logs the error and shows it.
                    ProgToSaveOnMMC = ushort.Parse(LabelActualParameterNumber.Text);

                    if (mThreadSaveToMMCIsAlive == false)
                    {
                        mThreadSaveToMMC = new Thread(new ThreadStart(ThreadSaveToMMC));
                        mThreadSaveToMMC.Name = "ThreadSaveToMMC";
                        mThreadSaveToMMCIsAlive = true;
                        mThreadSaveToMMC.Start();
                        mThreadSaveToMMC.Join();
                    }
                }
            }
            catch (Exception err)
            {
                MyLogging.MyLogging.LogMyState(err, base.Name, "buttonParaSetSaveMMC_Click()");
                MyMessageBox.MyMessageBox.ShowBox(err.Message, "buttonParaSetSaveMMC_Click()", false, System.Drawing.Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
                buttonCloseParaSet.Enabled = true;
                buttonfactorySettings.Enabled = !frmParent.OfflineMode;
                buttonLoadParaSet.Enabled = !frmParent.OfflineMode;
                buttonSaveParaSet.Enabled = !frmParent.OfflineMode;
                buttonParaSetSaveUSB.Enabled = true;
                buttonParaSetLoadUSB.Enabled = true;
                buttonParaSetLoadMMC.Enabled = true;
                buttonParaSetSaveMMC.Enabled = true;
                buttonHelp.Enabled = true;
                frmParent.Process_Bit = false;
            }
        }

        /// <summary>
        /// Asks the device to load the set numbered in the combo box from its SD card. No
        /// confirmation is asked, and no label, name or FormMain view is refreshed here.
        /// </summary>
        private void buttonParaSetLoadMMC_Click(object sender, System.EventArgs e)
        {
            try
            {
                frmParent.Process_Bit = true;
                buttonCloseParaSet.Enabled = false;
                buttonfactorySettings.Enabled = false;
                buttonLoadParaSet.Enabled = false;
                buttonSaveParaSet.Enabled = false;
                buttonParaSetSaveUSB.Enabled = false;
                buttonParaSetLoadUSB.Enabled = false;
                buttonParaSetLoadMMC.Enabled = false;
                buttonParaSetSaveMMC.Enabled = false;
                buttonHelp.Enabled = false;

                // The combo's text is the set number itself, since its items are the integers 1 to
                // 31.
                ProgToLoadFromMMC = ushort.Parse(comboBoxParameterSelection.Text);

                if (mThreadLoadFromMMCIsAlive == false)
                {
                    mThreadLoadFromMMC = new Thread(new ThreadStart(ThreadLoadFromMMC));
                    mThreadLoadFromMMC.Name = "ThreadLoadFromMMC";
                    mThreadLoadFromMMCIsAlive = true;
                    mThreadLoadFromMMC.Start();
                    mThreadLoadFromMMC.Join();
                }
            }
            catch (Exception err)
            {
                MyLogging.MyLogging.LogMyState(err, base.Name, "buttonParaSetLoadMMC_Click()");
                MyMessageBox.MyMessageBox.ShowBox(err.Message, "buttonParaSetLoadMMC_Click()", false, System.Drawing.Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
                buttonCloseParaSet.Enabled = true;
                buttonfactorySettings.Enabled = !frmParent.OfflineMode;
                buttonLoadParaSet.Enabled = !frmParent.OfflineMode;
                buttonSaveParaSet.Enabled = !frmParent.OfflineMode;
                buttonParaSetSaveUSB.Enabled = true;
                buttonParaSetLoadUSB.Enabled = true;
                buttonParaSetLoadMMC.Enabled = true;
                buttonParaSetSaveMMC.Enabled = true;
                buttonHelp.Enabled = true;
                frmParent.Process_Bit = false;
            }
        }

        /// <summary>
        /// Opens the help window without blocking. The form is disabled while the help form is
        /// created and shown, and enabled again right after Show returns, or by the finally block
        /// when creation throws.
        /// </summary>
        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                base.Enabled = false;
                this.keyboardPro1.Show(false);
                // FormHelp is given this form's Name together with both forms.
                mDlgHelp = new FormHelp(base.Name, this, frmParent);
                mDlgHelp.Show();
                base.Enabled = true;
            }
            catch (Exception err)
            {
                MyLogging.MyLogging.LogMyState(err, base.Name, "buttonHelp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(err.Message, "buttonHelp_Click()", false, System.Drawing.Color.Maroon);
            }
            finally
            {
                base.Enabled = true;
            }

        }


    }
}
