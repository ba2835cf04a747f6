/*
 * Implements the fixed-zoom dialog. Four text boxes hold the top-left and bottom-right corners of
 * a rectangle in X and Y. The constructor fills them from a persisted settings record. Before
 * that, a worker thread, which the constructor joins at once, reads the device's decimal-point
 * positions and snapshots its alarm and nominal window corners as strings. Buttons can overwrite
 * the boxes from those cached strings, from the view bounds passed in, or with zeros, and keyboard
 * handlers filter and edit typed text. Every edit sets ValueHasChanged; a one-second timer turns
 * that flag into the Save button's enabled state, and the close button checks it before asking to
 * discard.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using SELDAVIK.MP85AToolkit;
using Renvaren.Controls.OutlookControls;

namespace SELDAVIK.EASYMonitor
{
	/// <summary>
	/// Summary for FormZoom
	/// </summary>
	public class FormZoom : Form
	{
        #region PPM CONSTANTEN
        /// <summary>
        /// Both definitions use this same index and differ only by the subindex passed when the
        /// constructor builds them, 1 for X and 2 for Y.
        /// </summary>
        const UInt16 cDecimalPointX = 8480;
        const UInt16 cDecimalPointY = 8480;
        
        #endregion		

        #region DESIGNER CODE

        #region VARIABLES
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ImageButton imageButton1;
        public ClickableTextBox.ClickableTextBox clickableTextBoxBRY;
        public ClickableTextBox.ClickableTextBox clickableTextBoxTLX;
        public ClickableTextBox.ClickableTextBox clickableTextBoxBRX;
        public ClickableTextBox.ClickableTextBox clickableTextBoxTLY;
        private OpenNETCF.Windows.Forms.GroupBox groupBoxZoom;
        private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;
        private System.Windows.Forms.CheckBox checkBoxForceZoomOnStartup;
        private System.Windows.Forms.Label labelUnitChannelY2;
        private System.Windows.Forms.Label labelUnitChannelY;
        private System.Windows.Forms.Label labelUnitChannelX2;
        private System.Windows.Forms.Label labelUnitChannelX;
        private System.Windows.Forms.Timer timerCheckChange;
        private ImageButton buttonSaveZoom;
        private ImageButton buttonLoadZoom;
        private ImageButton buttonHelp;
        private ImageButton buttonCloseZoom;
        private ImageButton buttonToAlarm;
        private ImageButton buttonToNominal;
        private ImageButton buttonFromActual;
        private ImageButton buttonDelete;
        /// <summary>
        /// frmParent supplies the wait cursor, the offline flag, the axis labels, the format
        /// strings and the zoom button; frmParent2 is only brought to front and activated after the
        /// dialog closes.
        /// </summary>
        private FormMain frmParent;
        private Form frmParent2;
        private MP85 mDevice;
        /// <summary>
        /// View bounds handed to the constructor; only buttonFromActual_Click reads them, so that
        /// button works without a device connection.
        /// </summary>
        double ActualMinX;
        double ActualMaxX;
        double ActualMinY;
        double ActualMaxY;
        /// <summary>
        /// obj is the one settings record the dialog edits; the checkbox handler and Save write
        /// into whichever instance buttonLoadZoom_Click last created.
        /// </summary>
        clControlXML oSettings;
        clControlFunction obj;
        /// <summary>
        /// Set once in the constructor and joined right away; mThreadUpdateUIIsAlive blocks a
        /// second start and is cleared in the thread's finally block.
        /// </summary>
        private Thread mThreadUpdateUI;
        private Boolean mThreadUpdateUIIsAlive = false;
        /// <summary>
        /// Corner strings cached by ThreadUpdateUI. They stay null when the device was offline or
        /// the read failed.
        /// </summary>
        private String mAlarmWindowTLX;
        private String mAlarmWindowTLY;
        private String mAlarmWindowBRX;
        private String mAlarmWindowBRY;
        private String mNominalWindowTLX;
        private String mNominalWindowTLY;
        private String mNominalWindowBRX;
        private String mNominalWindowBRY;
        /// <summary>
        /// Any edit, button fill or checkbox change sets this flag. The timer maps it to the Save
        /// button, and buttonCloseZoom_Click asks before closing while it is true; only Save and a load clear
        /// it.
        /// </summary>
        private Boolean ValueHasChanged = false;
        /// <summary>
        /// Decimal places read from the device. They stay 0 unless ThreadUpdateUI succeeded.
        /// </summary>
        private UInt16 DecimalPointX;
        private UInt16 DecimalPointY;
        private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_DecimalPointX;
        private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_DecimalPointY;
        /// <summary>
        /// Numeric format strings derived from DecimalPointX/Y in the constructor; null when the
        /// count is outside 1 to 5.
        /// </summary>
        private String mDecimalPointX;
        private String mDecimalPointY;
        #endregion

        /// <summary>
        /// Disposes the designer container and the components it owns, then the base form.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormZoom));
			Renvaren.Controls.OutlookControls.ImageMargin imageButtonCloseZoom = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageButtonSaveZoom = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageButtonLoadZoom = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageButtonHelp = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageButtonDelete = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			this.imageButton1 = new Renvaren.Controls.OutlookControls.ImageButton();
			this.clickableTextBoxBRY = new ClickableTextBox.ClickableTextBox();
			this.clickableTextBoxTLX = new ClickableTextBox.ClickableTextBox();
			this.clickableTextBoxBRX = new ClickableTextBox.ClickableTextBox();
			this.clickableTextBoxTLY = new ClickableTextBox.ClickableTextBox();
			this.groupBoxZoom = new OpenNETCF.Windows.Forms.GroupBox();
			this.labelUnitChannelX2 = new System.Windows.Forms.Label();
			this.labelUnitChannelX = new System.Windows.Forms.Label();
			this.labelUnitChannelY2 = new System.Windows.Forms.Label();
			this.labelUnitChannelY = new System.Windows.Forms.Label();
			this.checkBoxForceZoomOnStartup = new System.Windows.Forms.CheckBox();
			this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
			this.timerCheckChange = new System.Windows.Forms.Timer();
			this.buttonCloseZoom = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonSaveZoom = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonLoadZoom = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonHelp = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonToAlarm = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonToNominal = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonFromActual = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonDelete = new Renvaren.Controls.OutlookControls.ImageButton();
			((System.ComponentModel.ISupportInitialize)(this.imageButton1)).BeginInit();
			this.groupBoxZoom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonCloseZoom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonSaveZoom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonLoadZoom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonToAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonToNominal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonFromActual)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonDelete)).BeginInit();
			this.SuspendLayout();
			// 
			// imageButton1
			// 
			this.imageButton1.AutoTransparent = false;
			this.imageButton1.BackColor = System.Drawing.SystemColors.Control;
			this.imageButton1.BorderColor = System.Drawing.Color.Black;
			this.imageButton1.BorderSize = 2;
			this.imageButton1.BorderStyle = Renvaren.Controls.RenvarenBorderStyle.Sunken;
			this.imageButton1.ButtonStyle = Renvaren.Controls.OutlookControls.ImageButton.ButtonType.Stretched;
			this.imageButton1.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imageButton1.ImageDefault")));
			this.imageButton1.Location = new System.Drawing.Point(242, 96);
			this.imageButton1.Name = "imageButton1";
			this.imageButton1.Size = new System.Drawing.Size(306, 169);
			this.imageButton1.StretchImage = true;
			this.imageButton1.TabIndex = 127;
			// 
			// clickableTextBoxBRY
			// 
			this.clickableTextBoxBRY.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxBRY.Location = new System.Drawing.Point(554, 226);
			this.clickableTextBoxBRY.Name = "clickableTextBoxBRY";
			this.clickableTextBoxBRY.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxBRY.TabIndex = 128;
			this.clickableTextBoxBRY.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxBRY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			this.clickableTextBoxBRY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			// 
			// clickableTextBoxTLX
			// 
			this.clickableTextBoxTLX.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxTLX.Location = new System.Drawing.Point(242, 51);
			this.clickableTextBoxTLX.Name = "clickableTextBoxTLX";
			this.clickableTextBoxTLX.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxTLX.TabIndex = 131;
			this.clickableTextBoxTLX.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxTLX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			this.clickableTextBoxTLX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			// 
			// clickableTextBoxBRX
			// 
			this.clickableTextBoxBRX.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxBRX.Location = new System.Drawing.Point(423, 271);
			this.clickableTextBoxBRX.Name = "clickableTextBoxBRX";
			this.clickableTextBoxBRX.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxBRX.TabIndex = 129;
			this.clickableTextBoxBRX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.clickableTextBoxBRX.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxBRX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			this.clickableTextBoxBRX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			// 
			// clickableTextBoxTLY
			// 
			this.clickableTextBoxTLY.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxTLY.Location = new System.Drawing.Point(33, 96);
			this.clickableTextBoxTLY.Name = "clickableTextBoxTLY";
			this.clickableTextBoxTLY.Size = new System.Drawing.Size(125, 32);
			this.clickableTextBoxTLY.TabIndex = 130;
			this.clickableTextBoxTLY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.clickableTextBoxTLY.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
			this.clickableTextBoxTLY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			this.clickableTextBoxTLY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			// 
			// groupBoxZoom
			// 
			this.groupBoxZoom.BackColor = System.Drawing.Color.Navy;
			this.groupBoxZoom.Controls.Add(this.labelUnitChannelX2);
			this.groupBoxZoom.Controls.Add(this.labelUnitChannelX);
			this.groupBoxZoom.Controls.Add(this.labelUnitChannelY2);
			this.groupBoxZoom.Controls.Add(this.labelUnitChannelY);
			this.groupBoxZoom.Controls.Add(this.checkBoxForceZoomOnStartup);
			this.groupBoxZoom.Controls.Add(this.imageButton1);
			this.groupBoxZoom.Controls.Add(this.clickableTextBoxBRY);
			this.groupBoxZoom.Controls.Add(this.clickableTextBoxTLY);
			this.groupBoxZoom.Controls.Add(this.clickableTextBoxTLX);
			this.groupBoxZoom.Controls.Add(this.clickableTextBoxBRX);
			this.groupBoxZoom.ForeColor = System.Drawing.Color.White;
			this.groupBoxZoom.Location = new System.Drawing.Point(3, 3);
			this.groupBoxZoom.Name = "groupBoxZoom";
			this.groupBoxZoom.Size = new System.Drawing.Size(794, 392);
			this.groupBoxZoom.TabIndex = 132;
			this.groupBoxZoom.Text = "_groupBoxZoom";
			// 
			// labelUnitChannelX2
			// 
			this.labelUnitChannelX2.BackColor = System.Drawing.Color.Navy;
			this.labelUnitChannelX2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelUnitChannelX2.ForeColor = System.Drawing.Color.White;
			this.labelUnitChannelX2.Location = new System.Drawing.Point(549, 278);
			this.labelUnitChannelX2.Name = "labelUnitChannelX2";
			this.labelUnitChannelX2.Size = new System.Drawing.Size(53, 32);
			this.labelUnitChannelX2.Text = "UnitX";
			// 
			// labelUnitChannelX
			// 
			this.labelUnitChannelX.BackColor = System.Drawing.Color.Navy;
			this.labelUnitChannelX.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelUnitChannelX.ForeColor = System.Drawing.Color.White;
			this.labelUnitChannelX.Location = new System.Drawing.Point(368, 58);
			this.labelUnitChannelX.Name = "labelUnitChannelX";
			this.labelUnitChannelX.Size = new System.Drawing.Size(53, 32);
			this.labelUnitChannelX.Text = "UnitX";
			// 
			// labelUnitChannelY2
			// 
			this.labelUnitChannelY2.BackColor = System.Drawing.Color.Navy;
			this.labelUnitChannelY2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelUnitChannelY2.ForeColor = System.Drawing.Color.White;
			this.labelUnitChannelY2.Location = new System.Drawing.Point(680, 233);
			this.labelUnitChannelY2.Name = "labelUnitChannelY2";
			this.labelUnitChannelY2.Size = new System.Drawing.Size(77, 37);
			this.labelUnitChannelY2.Text = "UnitY";
			// 
			// labelUnitChannelY
			// 
			this.labelUnitChannelY.BackColor = System.Drawing.Color.Navy;
			this.labelUnitChannelY.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelUnitChannelY.ForeColor = System.Drawing.Color.White;
			this.labelUnitChannelY.Location = new System.Drawing.Point(159, 103);
			this.labelUnitChannelY.Name = "labelUnitChannelY";
			this.labelUnitChannelY.Size = new System.Drawing.Size(77, 37);
			this.labelUnitChannelY.Text = "UnitY";
			// 
			// checkBoxForceZoomOnStartup
			// 
			this.checkBoxForceZoomOnStartup.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.checkBoxForceZoomOnStartup.ForeColor = System.Drawing.Color.White;
			this.checkBoxForceZoomOnStartup.Location = new System.Drawing.Point(3, 356);
			this.checkBoxForceZoomOnStartup.Name = "checkBoxForceZoomOnStartup";
			this.checkBoxForceZoomOnStartup.Size = new System.Drawing.Size(388, 33);
			this.checkBoxForceZoomOnStartup.TabIndex = 132;
			this.checkBoxForceZoomOnStartup.Text = "_checkBoxForceZoomOnStartup";
			this.checkBoxForceZoomOnStartup.CheckStateChanged += new System.EventHandler(this.checkBoxForceZoomOnStartup_CheckStateChanged);
			// 
			// timerCheckChange
			// 
			this.timerCheckChange.Interval = 1000;
			this.timerCheckChange.Tick += new System.EventHandler(this.timerCheckChange_Tick);
			// 
			// buttonCloseZoom
			// 
			this.buttonCloseZoom.AutoTransparent = false;
			this.buttonCloseZoom.BorderColor = System.Drawing.Color.DimGray;
			this.buttonCloseZoom.BorderCornerSize = 0;
			this.buttonCloseZoom.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCloseZoom.ImageDefault")));
			this.buttonCloseZoom.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonCloseZoom.ImageDisabled")));
			this.buttonCloseZoom.ImageMargin = imageButtonCloseZoom;
			this.buttonCloseZoom.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCloseZoom.ImagePressed")));
			this.buttonCloseZoom.Location = new System.Drawing.Point(741, 421);
			this.buttonCloseZoom.Name = "buttonCloseZoom";
			this.buttonCloseZoom.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonCloseZoom.Size = new System.Drawing.Size(59, 59);
			this.buttonCloseZoom.StretchImage = true;
			this.buttonCloseZoom.TabIndex = 220;
			this.buttonCloseZoom.Click += new System.EventHandler(this.buttonCloseZoom_Click);
			// 
			// buttonSaveZoom
			// 
			this.buttonSaveZoom.AutoTransparent = false;
			this.buttonSaveZoom.BorderColor = System.Drawing.Color.DimGray;
			this.buttonSaveZoom.BorderCornerSize = 0;
			this.buttonSaveZoom.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonSaveZoom.ImageDefault")));
			this.buttonSaveZoom.ImageDisabled = ImageManager1.GetImage("MyIcons.GK_Save disabled");
			this.buttonSaveZoom.ImageMargin = imageButtonSaveZoom;
			this.buttonSaveZoom.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonSaveZoom.ImagePressed")));
			this.buttonSaveZoom.Location = new System.Drawing.Point(669, 421);
			this.buttonSaveZoom.Name = "buttonSaveZoom";
			this.buttonSaveZoom.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonSaveZoom.Size = new System.Drawing.Size(59, 59);
			this.buttonSaveZoom.StretchImage = true;
			this.buttonSaveZoom.TabIndex = 219;
			this.buttonSaveZoom.Click += new System.EventHandler(this.buttonSaveZoom_Click);
			// 
			// buttonLoadZoom
			// 
			this.buttonLoadZoom.AutoTransparent = false;
			this.buttonLoadZoom.BorderColor = System.Drawing.Color.DimGray;
			this.buttonLoadZoom.BorderCornerSize = 0;
			this.buttonLoadZoom.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonLoadZoom.ImageDefault")));
			this.buttonLoadZoom.ImageDisabled = ImageManager1.GetImage("MyIcons.GK_Load disabled");
			this.buttonLoadZoom.ImageMargin = imageButtonLoadZoom;
			this.buttonLoadZoom.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonLoadZoom.ImagePressed")));
			this.buttonLoadZoom.Location = new System.Drawing.Point(618, 421);
			this.buttonLoadZoom.Name = "buttonLoadZoom";
			this.buttonLoadZoom.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonLoadZoom.Size = new System.Drawing.Size(59, 59);
			this.buttonLoadZoom.StretchImage = true;
			this.buttonLoadZoom.TabIndex = 218;
			this.buttonLoadZoom.Click += new System.EventHandler(this.buttonLoadZoom_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.AutoTransparent = false;
			this.buttonHelp.BorderColor = System.Drawing.Color.DimGray;
			this.buttonHelp.BorderCornerSize = 0;
			this.buttonHelp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDefault")));
			this.buttonHelp.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDisabled")));
			this.buttonHelp.ImageMargin = imageButtonHelp;
			this.buttonHelp.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImagePressed")));
			this.buttonHelp.Location = new System.Drawing.Point(567, 421);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonHelp.Size = new System.Drawing.Size(59, 59);
			this.buttonHelp.StretchImage = true;
			this.buttonHelp.TabIndex = 217;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonToAlarm
			// 
			this.buttonToAlarm.AutoTransparent = false;
			this.buttonToAlarm.BorderCornerSize = 1;
			this.buttonToAlarm.FocusedBackColor = System.Drawing.Color.Navy;
			this.buttonToAlarm.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.buttonToAlarm.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.buttonToAlarm.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
			this.buttonToAlarm.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonToAlarm.ImageDefault")));
			this.buttonToAlarm.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonToAlarm.ImageDisabled")));
			this.buttonToAlarm.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonToAlarm.ImagePressed")));
			this.buttonToAlarm.Location = new System.Drawing.Point(0, 421);
			this.buttonToAlarm.Name = "buttonToAlarm";
			this.buttonToAlarm.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonToAlarm.PressedBorderColor = System.Drawing.Color.LightGray;
			this.buttonToAlarm.PressedForeColor = System.Drawing.Color.White;
			this.buttonToAlarm.Size = new System.Drawing.Size(180, 59);
			this.buttonToAlarm.StretchImage = true;
			this.buttonToAlarm.TabIndex = 248;
			this.buttonToAlarm.Text = "_ToAlarm";
			this.buttonToAlarm.Click += new System.EventHandler(this.buttonToAlarm_Click);
			// 
			// buttonToNominal
			// 
			this.buttonToNominal.AutoTransparent = false;
			this.buttonToNominal.BorderCornerSize = 1;
			this.buttonToNominal.FocusedBackColor = System.Drawing.Color.Navy;
			this.buttonToNominal.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.buttonToNominal.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.buttonToNominal.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
			this.buttonToNominal.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonToNominal.ImageDefault")));
			this.buttonToNominal.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonToNominal.ImageDisabled")));
			this.buttonToNominal.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonToNominal.ImagePressed")));
			this.buttonToNominal.Location = new System.Drawing.Point(172, 421);
			this.buttonToNominal.Name = "buttonToNominal";
			this.buttonToNominal.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonToNominal.PressedBorderColor = System.Drawing.Color.LightGray;
			this.buttonToNominal.PressedForeColor = System.Drawing.Color.White;
			this.buttonToNominal.Size = new System.Drawing.Size(180, 59);
			this.buttonToNominal.StretchImage = true;
			this.buttonToNominal.TabIndex = 249;
			this.buttonToNominal.Text = "_ToNominal";
			this.buttonToNominal.Click += new System.EventHandler(this.buttonToNominal_Click);
			// 
			// buttonFromActual
			// 
			this.buttonFromActual.AutoTransparent = false;
			this.buttonFromActual.BorderCornerSize = 1;
			this.buttonFromActual.FocusedBackColor = System.Drawing.Color.Navy;
			this.buttonFromActual.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.buttonFromActual.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.buttonFromActual.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
			this.buttonFromActual.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonFromActual.ImageDefault")));
			this.buttonFromActual.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonFromActual.ImageDisabled")));
			this.buttonFromActual.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonFromActual.ImagePressed")));
			this.buttonFromActual.Location = new System.Drawing.Point(344, 421);
			this.buttonFromActual.Name = "buttonFromActual";
			this.buttonFromActual.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonFromActual.PressedBorderColor = System.Drawing.Color.LightGray;
			this.buttonFromActual.PressedForeColor = System.Drawing.Color.White;
			this.buttonFromActual.Size = new System.Drawing.Size(180, 59);
			this.buttonFromActual.StretchImage = true;
			this.buttonFromActual.TabIndex = 250;
			this.buttonFromActual.Text = "_FromActual";
			this.buttonFromActual.Click += new System.EventHandler(this.buttonFromActual_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.AutoTransparent = false;
			this.buttonDelete.BorderColor = System.Drawing.Color.DimGray;
			this.buttonDelete.BorderCornerSize = 0;
			this.buttonDelete.ImageDefault = ImageManager1.GetImage("MyIcons.Delete");
			this.buttonDelete.ImageDisabled = ImageManager1.GetImage("MyIcons.Delete_disabled");
			this.buttonDelete.ImageMargin = imageButtonDelete;
			this.buttonDelete.ImagePressed = ImageManager1.GetImage("MyIcons.Delete_pressed");
			this.buttonDelete.Location = new System.Drawing.Point(516, 421);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonDelete.Size = new System.Drawing.Size(59, 59);
			this.buttonDelete.StretchImage = true;
			this.buttonDelete.TabIndex = 251;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// FormZoom
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Desktop;
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.ControlBox = false;
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonFromActual);
			this.Controls.Add(this.buttonToNominal);
			this.Controls.Add(this.buttonToAlarm);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonLoadZoom);
			this.Controls.Add(this.buttonSaveZoom);
			this.Controls.Add(this.buttonCloseZoom);
			this.Controls.Add(this.groupBoxZoom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Name = "FormZoom";
			this.Text = "FormZoom";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormZoom_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.imageButton1)).EndInit();
			this.groupBoxZoom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonCloseZoom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonSaveZoom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonLoadZoom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonToAlarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonToNominal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonFromActual)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonDelete)).EndInit();
			this.ResumeLayout(false);
		}
        #endregion
        #endregion
        #region VARIABLEN
        /// <summary>
        /// Created anew on every help click; the previous instance is not closed here.
        /// </summary>
        private FormHelp mDlgHelp;
        #endregion
		#region FUNKTIONEN
        
        /// <summary>
        /// Order matters here: the device values must be read before the format strings are chosen,
        /// which is why the worker thread is joined right after it starts. When offline or
        /// disconnected, DecimalPointX and DecimalPointY stay 0, no format is chosen, and the
        /// stored corners appear in general numeric format.
        /// </summary>
        public FormZoom(ref MP85 Device, FormMain frm, Form frm2, double minX, double maxX, double minY, double maxY)
        {
			try
			{
                mDevice = Device;
                frmParent = frm;
                frmParent2 = frm2;
                ActualMinX = minX;
                ActualMaxX = maxX;
                ActualMinY = minY;
                ActualMaxY = maxY;
				
                // The finally block hides the cursor again, so it is never left visible after an
                // exception.
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
              
                //
                // Localization
                //
                groupBoxZoom.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("groupBoxZoom");
                checkBoxForceZoomOnStartup.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("checkBoxForceZoomOnStartup");
                buttonToAlarm.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("buttonToAlarm");
                buttonToNominal.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("buttonToNominal");
                buttonFromActual.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("buttonFromActual");

                SDO_DecimalPointX = new SELDAVIK.Communication.SDO.DefinitionUInt16(cDecimalPointX, (byte)1, SELDAVIK.Communication.SDO.Access.ReadOnly);
                SDO_DecimalPointY = new SELDAVIK.Communication.SDO.DefinitionUInt16(cDecimalPointY, (byte)2, SELDAVIK.Communication.SDO.Access.ReadOnly);

                oSettings = new clControlXML();
                obj = new clControlFunction();

                #region EINSTELLUNGSWERTE LADEN
                // LoadSetting fills obj. Each empty coordinate is replaced by "0" and saved at
                // once, so a fresh settings file may be saved up to four times here, and the
                // double.Parse calls below always get text.
                oSettings.LoadSetting("", ref obj);
                if (obj.FixedZoomBRX.Length == 0)
                {
                    obj.FixedZoomBRX = "0";
                    oSettings.SaveSetting("", obj);
                }
                if (obj.FixedZoomBRY.Length == 0)
                {
                    obj.FixedZoomBRY = "0";
                    oSettings.SaveSetting("", obj);
                }
                if (obj.FixedZoomTLX.Length == 0)
                {
                    obj.FixedZoomTLX = "0";
                    oSettings.SaveSetting("", obj);
                }
                if (obj.FixedZoomTLY.Length == 0)
                {
                    obj.FixedZoomTLY = "0";
                    oSettings.SaveSetting("", obj);
                }

                #endregion

                labelUnitChannelX.Text = frm.mDiagramImplementationXAxisLabel;
                labelUnitChannelX2.Text = frm.mDiagramImplementationXAxisLabel;
                labelUnitChannelY.Text = frm.mDiagramImplementationYAxisLabel;
                labelUnitChannelY2.Text = frm.mDiagramImplementationYAxisLabel;

                // Only the exact string "1" counts as on. Setting Checked raises
                // CheckStateChanged, which sets ValueHasChanged; the loaded state is no edit.
                if (obj.ForceFixedZoomOnStartup == "1")
                {
                    checkBoxForceZoomOnStartup.Checked = true;
                }
                else
                {
                    checkBoxForceZoomOnStartup.Checked = false;
                }
                ValueHasChanged = false;

                // The alarm and nominal buttons depend on device data; afterwards timerCheckChange
                // re-enables or disables them once per second from IsConnected.
                if (!frmParent.OfflineMode && mDevice.IsConnected)
                {
                    buttonToNominal.Enabled = true;
                    buttonToAlarm.Enabled = true;
                    if (!mThreadUpdateUIIsAlive)
                    {
                        //Thread anlegen
                        mThreadUpdateUI = new Thread(new ThreadStart(ThreadUpdateUI));
                        mThreadUpdateUI.Name = "ThreadUpdateUI";
                        mThreadUpdateUIIsAlive = true;
                        //Thread starten
                        mThreadUpdateUI.Start();
                        // Join blocks the UI thread until the reads return or fail, so the dialog
                        // appears only after the device answers or times out.
                        mThreadUpdateUI.Join();
                    }
                }

                // Maps a decimal-point count of 1 to 5 to a fixed-places format. For example,
                // DecimalPointX = 3 gives "0.000", so a stored "12.5" is shown as "12.500". Any
                // other value, including 0, leaves the format null, and double.ToString then uses
                // the general format.
                if (DecimalPointX == 1)
                    mDecimalPointX = "0.0";
                if (DecimalPointX == 2)
                    mDecimalPointX = "0.00";
                if (DecimalPointX == 3)
                    mDecimalPointX = "0.000";
                if (DecimalPointX == 4)
                    mDecimalPointX = "0.0000";
                if (DecimalPointX == 5)
                    mDecimalPointX = "0.00000";


                if (DecimalPointY == 1)
                    mDecimalPointY = "0.0";
                if (DecimalPointY == 2)
                    mDecimalPointY = "0.00";
                if (DecimalPointY == 3)
                    mDecimalPointY = "0.000";
                if (DecimalPointY == 4)
                    mDecimalPointY = "0.0000";
                if (DecimalPointY == 5)
                    mDecimalPointY = "0.00000";

                // double.Parse and ToString both use the current culture, matching how the boxes'
                // text was written when it was saved; stored text that does not parse throws
                // FormatException, which the catch below reports.
                clickableTextBoxBRX.Text = double.Parse(obj.FixedZoomBRX).ToString(mDecimalPointX);
                clickableTextBoxTLX.Text = double.Parse(obj.FixedZoomTLX).ToString(mDecimalPointX);
                clickableTextBoxBRY.Text = double.Parse(obj.FixedZoomBRY).ToString(mDecimalPointY);
                clickableTextBoxTLY.Text = double.Parse(obj.FixedZoomTLY).ToString(mDecimalPointY);

                // Started only after the boxes are filled, so the first tick already sees the
                // loaded state.
                timerCheckChange.Enabled = true;

                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
			}
			catch(Exception ex)
			{
                // The error is logged and shown, but the form still exists, with whatever fields
                // were filled before the failure.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "FormZoom()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "FormZoom()", false, Color.Maroon);
			}
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
  
		}

        /// <summary>
        /// The prompt result is compared with the string "1"; only then does the dialog close, and
        /// nothing is saved on this path, so edits are discarded. Any other answer keeps the dialog
        /// open. The timer is stopped before Close so its Tick no longer touches the buttons.
        /// </summary>
        private void buttonCloseZoom_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValueHasChanged)
                {
                    if (MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGValueHasChangedText"), CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGValueHasChangedTitle")) == "1")
                    {
                        frmParent.mWaitCursor.Show();
                        frmParent.mWaitCursor.Refresh();

                        timerCheckChange.Enabled = false;
                        if (checkBoxForceZoomOnStartup.Checked)
                        {
                            frmParent.imageButtonZoom2.Checked = true;
                        }
                        Close();
                        // Closing alone does not choose which window comes forward; these two
                        // calls hand the foreground and focus to frmParent2.
                        frmParent2.BringToFront();
                        
                        frmParent2.Activate();

                        frmParent.mWaitCursor.Hide();
                        frmParent.mWaitCursor.Refresh();
                    }
                }
                else
                {
                    frmParent.mWaitCursor.Show();
                    frmParent.mWaitCursor.Refresh();

                    timerCheckChange.Enabled = false;
                    if (checkBoxForceZoomOnStartup.Checked)
                    {
                        frmParent.imageButtonZoom2.Checked = true;
                    }
                    Close();
                    frmParent2.BringToFront();
                  
                    frmParent2.Activate();

                    frmParent.mWaitCursor.Hide();
                    frmParent.mWaitCursor.Refresh();
                }
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonCloseZoom_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonCloseZoom_Click()", false, Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
        }

        /// <summary>
        /// Fills the boxes from the bounds passed to the constructor. It uses the main form's
        /// mDecimalPointX2/Y2 formats rather than the device-derived ones, so the number of decimal
        /// places can differ from a load or alarm fill.
        /// </summary>
        private void buttonFromActual_Click(object sender, EventArgs e)
        {
            try
            {
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();
                clickableTextBoxBRX.Text = ActualMaxX.ToString(frmParent.mDecimalPointX2);
                clickableTextBoxTLX.Text = ActualMinX.ToString(frmParent.mDecimalPointX2);
                clickableTextBoxBRY.Text = ActualMinY.ToString(frmParent.mDecimalPointY2);
                clickableTextBoxTLY.Text = ActualMaxY.ToString(frmParent.mDecimalPointY2);
                
                ValueHasChanged = true;
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonFromActual_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonFromActual_Click()", false, Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
        }

        /// <summary>
        /// Runs once on its own thread. It reads both decimal-point SDOs and then snapshots both
        /// device windows as strings in the main form's formats. The top-left corner is built from
        /// BottomLeft.X and TopRight.Y, and the bottom-right corner from TopRight.X and
        /// BottomLeft.Y.
        /// </summary>
        private void ThreadUpdateUI()
        {
            try
            {
                #region DECIMAL_POINT_POSITION_X
                // A communication timeout here skips every later assignment, so both decimal
                // points stay 0 and all eight corner strings stay null.
                DecimalPointX = (UInt16)mDevice.Connection.ReadSDO(SDO_DecimalPointX);
                #endregion

                #region DECIMAL_POINT_POSITION_Y
                DecimalPointY = (UInt16)mDevice.Connection.ReadSDO(SDO_DecimalPointY);
                #endregion
            
                mAlarmWindowTLX = mDevice.Evaluation.AlarmWindow.BottomLeft.X.ToString(frmParent.mDecimalPointX2);
                mAlarmWindowTLY = mDevice.Evaluation.AlarmWindow.TopRight.Y.ToString(frmParent.mDecimalPointY2);
                mAlarmWindowBRX = mDevice.Evaluation.AlarmWindow.TopRight.X.ToString(frmParent.mDecimalPointX2);
                mAlarmWindowBRY = mDevice.Evaluation.AlarmWindow.BottomLeft.Y.ToString(frmParent.mDecimalPointY2);

                mNominalWindowTLX = mDevice.Evaluation.RangeWindow.BottomLeft.X.ToString(frmParent.mDecimalPointX2);
                mNominalWindowTLY = mDevice.Evaluation.RangeWindow.TopRight.Y.ToString(frmParent.mDecimalPointY2);
                mNominalWindowBRX = mDevice.Evaluation.RangeWindow.TopRight.X.ToString(frmParent.mDecimalPointX2);
                mNominalWindowBRY = mDevice.Evaluation.RangeWindow.BottomLeft.Y.ToString(frmParent.mDecimalPointY2);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException ex)
            {
                //
                // NOT AUS für Ethernet
                //
                if (!frmParent.mThreadNotAusSopIsAlive)
                {
                    // The flag is set before the stop thread starts, so a later failure that
                    // checks it does not start a second one; TryToReconnect and ExceptionOrigine
                    // are set on the parent before ThreadNotAusStop runs.
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;

                    // Log Error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateUI()");
                    frmParent.ExceptionOrigine = "ThreadUpdateUI()";
                    // Thread anlegen
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    // Thread starten:
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch (System.Resources.MissingManifestResourceException ex)
            {
                //
                // LocalizationGelöst
                //
                if (!frmParent.mThreadNotAusSopIsAlive)
                {
                    // A missing localization resource is handled exactly like a timeout: logged,
                    // and the parent's ThreadNotAusStop is started once.
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;

                    // Log Error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateUI()");
                    frmParent.ExceptionOrigine = "ThreadUpdateUI()";
                    // Thread anlegen
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    // Thread starten:
                    frmParent.mThreadNotAusStop.Start();
                }

            }
            catch(Exception ex)
            {
                // Other failures are only logged. Any corner strings left null later make
                // double.Parse in the ToAlarm or ToNominal handler throw, and that handler shows
                // the message.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateUI()");
            }
            finally
            {
                // Always runs, so the guard flag is cleared even when a read throws.
                mThreadUpdateUIIsAlive = false;
            }
        }

        /// <summary>
        /// The connection and offline mode are checked again at click time, because the timer only
        /// tracks IsConnected. The cached strings are parsed and reformatted with the device
        /// formats: "12.50" with mDecimalPointX "0.0" becomes "12.5". The values are those read
        /// when the dialog opened, not fresh ones.
        /// </summary>
        private void buttonToAlarm_Click(object sender, EventArgs e)
        {
            try
            {
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();
                if (mDevice.IsConnected && !frmParent.OfflineMode)
                {
                    clickableTextBoxBRX.Text = double.Parse(mAlarmWindowBRX).ToString(mDecimalPointX);
                    clickableTextBoxTLX.Text = double.Parse(mAlarmWindowTLX).ToString(mDecimalPointX);
                    clickableTextBoxBRY.Text = double.Parse(mAlarmWindowBRY).ToString(mDecimalPointY);
                    clickableTextBoxTLY.Text = double.Parse(mAlarmWindowTLY).ToString(mDecimalPointY);
                    ValueHasChanged = true;
                }
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonToAlarm_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonToAlarm_Click()", false, Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
        }

        /// <summary>
        /// Same path as buttonToAlarm_Click but with the nominal-window strings; when offline or
        /// disconnected the boxes and ValueHasChanged are left untouched.
        /// </summary>
        private void buttonToNominal_Click(object sender, EventArgs e)
        {
            try
            {
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();
                if (mDevice.IsConnected && !frmParent.OfflineMode)
                {
                    clickableTextBoxBRX.Text = double.Parse(mNominalWindowBRX).ToString(mDecimalPointX);
                    clickableTextBoxTLX.Text = double.Parse(mNominalWindowTLX).ToString(mDecimalPointX);
                    clickableTextBoxBRY.Text = double.Parse(mNominalWindowBRY).ToString(mDecimalPointY);
                    clickableTextBoxTLY.Text = double.Parse(mNominalWindowTLY).ToString(mDecimalPointY);
                    ValueHasChanged = true;
                }
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonToNominal_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonToNominal_Click()", false, Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
        }

        /// <summary>
        /// Replaces oSettings and obj with fresh instances, so later checkbox changes and Save act
        /// on the reloaded record. The empty-field defaulting matches the constructor, and the
        /// format strings chosen at construction are reused.
        /// </summary>
        private void buttonLoadZoom_Click(object sender, EventArgs e)
        {
            try
            {
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();

                oSettings = new clControlXML();
                obj = new clControlFunction();

                #region EINSTELLUNGSWERTE LADEN
                oSettings.LoadSetting("", ref obj);
                if (obj.FixedZoomBRX.Length == 0)
                {
                    obj.FixedZoomBRX = "0";
                    oSettings.SaveSetting("", obj);
                }
                if (obj.FixedZoomBRY.Length == 0)
                {
                    obj.FixedZoomBRY = "0";
                    oSettings.SaveSetting("", obj);
                }
                if (obj.FixedZoomTLX.Length == 0)
                {
                    obj.FixedZoomTLX = "0";
                    oSettings.SaveSetting("", obj);
                }
                if (obj.FixedZoomTLY.Length == 0)
                {
                    obj.FixedZoomTLY = "0";
                    oSettings.SaveSetting("", obj);
                }

                #endregion

                if (obj.ForceFixedZoomOnStartup == "1")
                {
                    checkBoxForceZoomOnStartup.Checked = true;
                }
                else
                {
                    checkBoxForceZoomOnStartup.Checked = false;
                }
                ValueHasChanged = false;

                clickableTextBoxBRX.Text = double.Parse(obj.FixedZoomBRX).ToString(mDecimalPointX);
                clickableTextBoxTLX.Text = double.Parse(obj.FixedZoomTLX).ToString(mDecimalPointX);
                clickableTextBoxBRY.Text = double.Parse(obj.FixedZoomBRY).ToString(mDecimalPointY);
                clickableTextBoxTLY.Text = double.Parse(obj.FixedZoomTLY).ToString(mDecimalPointY);
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonLoadZoom_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonLoadZoom_Click()", false, Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
        }

        /// <summary>
        /// The box text is stored exactly as typed, without parsing; the constructor and
        /// buttonLoadZoom_Click later feed it to double.Parse, so text that does not parse makes
        /// the next load fail.
        /// </summary>
        private void buttonSaveZoom_Click(object sender, EventArgs e)
        {
            try
            {
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();
                //
                // Settings Update
                //
                #region UPDATE SETTINGS
                obj.FixedZoomBRX = clickableTextBoxBRX.Text;
                obj.FixedZoomBRY = clickableTextBoxBRY.Text;
                obj.FixedZoomTLX = clickableTextBoxTLX.Text;
                obj.FixedZoomTLY = clickableTextBoxTLY.Text;
                if (checkBoxForceZoomOnStartup.Checked)
                {
                    obj.ForceFixedZoomOnStartup = "1";
                    frmParent.imageButtonZoom2.Checked = true;
                }
                else
                {
                    obj.ForceFixedZoomOnStartup = "0";
                    frmParent.imageButtonZoom2.Checked = false;
                }
                // The whole record is written, including the startup flag that the checkbox
                // handler may already have changed.
                oSettings.SaveSetting("", obj);
                // The button is disabled here at once instead of waiting up to one second for the
                // timer tick.
                ValueHasChanged = false;
                buttonSaveZoom.Enabled = false;

                // update display
                frmParent.imageButtonZoom2.Checked = true;
                // Set on the main form after saving so that it picks up the new zoom values.
                frmParent.updateBit = true;
                #endregion

                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonSaveZoom_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonSaveZoom_Click()", false, Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
        }

        /// <summary>
        /// Polled once per second. Save follows ValueHasChanged, so it may light up up to a second
        /// after an edit. The alarm and nominal buttons follow only IsConnected; their click
        /// handlers also check OfflineMode.
        /// </summary>
        private void timerCheckChange_Tick(object sender, EventArgs e)
        {
            if (ValueHasChanged)
            {
                buttonSaveZoom.Enabled = true;
            }
            else
            {
                buttonSaveZoom.Enabled = false;
            }

            if (!mDevice.IsConnected)
            {
                buttonToAlarm.Enabled = false;
                buttonToNominal.Enabled = false;
            }
            else
            {
                buttonToNominal.Enabled = true;
                buttonToAlarm.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the docked numeric on-screen keyboard for whichever box was tapped. The keyboard
        /// language follows the localization culture: "fr-FR" gives French, "de-DE" gives German,
        /// and anything else gives English. This runs on every tap.
        /// </summary>
        private void labelWindowNum_Clicked(object sender, EventArgs e)
        {
            //
            // Attach the text box to the keyboard.
            //
            keyboardPro1.SetNumLayout();
            keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Dock;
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
        
        /// <summary>
        /// Backspace, Delete and paste are done here by rewriting t.Text directly. Each of these
        /// branches sets ValueHasChanged even when the text ends up unchanged. The cast requires
        /// the sender to be a TextBox.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            //
            // Behandele bestimmte Tasten
            //
            TextBox t = (TextBox)sender;

            // With a selection, Backspace removes it and puts the caret at the selection start;
            // otherwise it removes the character before the caret. For example, "12.5" with the
            // caret at 2 becomes "1.5" with the caret at 1.
            if (e.KeyCode == Keys.Back && t.Text.Length > 0)
            //BACK
            {
                ValueHasChanged = true;
                if (t.SelectionLength > 0)
                {
                    int selStart = t.SelectionStart;
                    t.Text = t.Text.Substring(0, t.SelectionStart) + t.Text.Substring(t.SelectionStart + t.SelectionLength);
                    // Assigning Text moves the caret, so its position is restored; this is skipped
                    // when the text became empty.
                    if (t.Text.Length > 0)
                        t.SelectionStart = selStart;
                }
                else if (t.SelectionStart > 0)
                {
                    int selStart = t.SelectionStart;
                    // When the caret is at the end, the last character is simply dropped.
                    if (t.SelectionStart == t.Text.Length)
                    {
                        t.Text = t.Text.Substring(0, t.Text.Length - 1);
                    }
                    else
                    {
                        t.Text = t.Text.Substring(0, t.SelectionStart - 1) + t.Text.Substring(t.SelectionStart + t.SelectionLength);
                    }
                    if (t.Text.Length > 0)
                        t.SelectionStart = selStart - 1;
                }
            }
            else if (e.KeyCode == Keys.Delete && t.Text.Length > 0)
            // Delete
            {
                ValueHasChanged = true;
                // At the end of the text, Delete removes the last character only while Shift is
                // held.
                if (t.SelectionStart == t.Text.Length)
                {
                    if (e.Shift) t.Text = t.Text.Substring(0, t.Text.Length - 1);
                }
                else if (t.SelectionLength == 0 && !e.Control)
                {
                    t.Text = t.Text.Substring(0, t.SelectionStart) + t.Text.Substring(t.SelectionStart);
                }
                else if (t.SelectionLength != 0)
                {
                    // A selection is removed by joining the text before it and after it.
                    string part1 = t.Text.Substring(0, t.SelectionStart);
                    string part2 = t.Text.Substring(t.SelectionStart + t.SelectionLength);
                    string newName = part1 + part2;

                    t.Text = newName;
                }
            }
            else if ((e.Shift && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.V))
            //PASTE
            {
                ValueHasChanged = true;
                // DataFormats.Text is a string, so GetType() makes both the query and the fetch
                // use System.String.
                IDataObject iData = Clipboard.GetDataObject();
                if (iData != null && iData.GetDataPresent(DataFormats.Text.GetType()))
                {
                    String clipboardText = (String)iData.GetData(DataFormats.Text.GetType());
                    bool controlfound = false;
                    // Cuts the clipboard text at the first control character that follows a
                    // non-control one, so pasting "12\r\n" inserts "12". Leading control
                    // characters are kept, and the loop stops before the last character.
                    for (int i = 0; i < (clipboardText.Length - 1); i++)
                    {
                        if (char.IsControl(clipboardText, i))
                        {
                            if (controlfound)
                            {
                                clipboardText = clipboardText.Substring(0, i);
                                break;
                            }
                        }
                        if (!char.IsControl(clipboardText, i) && !controlfound)
                        {
                            controlfound = true;
                        }
                    }
                    //
                    // Nun Paste Text
                    //
                    t.Text = t.Text.Substring(0, t.SelectionStart) + clipboardText + t.Text.Substring(t.SelectionStart + t.SelectionLength);

                }
            }
        }

        private void labelWindowName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts digits, the culture's decimal separator and its negative sign; every other
            // character, including backspace, is marked handled and dropped, which is why
            // textBox_KeyDown performs deletions itself.
            TextBox t = (TextBox)sender;

            NumberFormatInfo nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string keyInput = e.KeyChar.ToString();
            // Each key yields one character, so a separator longer than one character never
            // matches. The separator and sign may be typed any number of times and anywhere; only
            // a later double.Parse rejects malformed text.
            string comma = nfi.NumberDecimalSeparator;
            string groupSeparator = nfi.NumberGroupSeparator;
            string negSign = nfi.NegativeSign;

            if (Char.IsDigit(e.KeyChar))
            {
                // Input digits (it is accepted)
                ValueHasChanged = true;
            }
            else if (keyInput.Equals(comma) || keyInput.Equals(negSign))
            {
                // Input Separatoren (it is accepted)
                ValueHasChanged = true;
            }
            else
            {
                // abort input non-digits (it doesn't handle key)
                e.Handled = true;
            }

            // Enter and ESC have already been rejected by the branch above; here they also close
            // the on-screen keyboard.
            if (e.KeyChar == 13) // Enter
            {
                keyboardPro1.Show(false);
            }
            if (e.KeyChar == 27) // ESC
            {
                keyboardPro1.Show(false);
            }

        }

        /// <summary>
        /// Also fires when Checked is set from code, whenever the state actually flips; the
        /// constructor and Load clear ValueHasChanged after it. It writes into obj, but nothing is
        /// persisted until Save.
        /// </summary>
        private void checkBoxForceZoomOnStartup_CheckStateChanged(object sender, EventArgs e)
        {
            if (checkBoxForceZoomOnStartup.Checked)
            {
                obj.ForceFixedZoomOnStartup = "1";
            }
            else
            {
                obj.ForceFixedZoomOnStartup = "0";
            }
            ValueHasChanged = true;
        }

        #region DRUCKFUNKTION
        /// <summary>
        /// KeyPreview is set on the form, so Ctrl+E reaches this handler even while a text box has
        /// focus; the bitmap file is named after the form's Name.
        /// </summary>
        private void FormZoom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control == true && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot printFunction = new Utility.ScreenShot.ScreenShot();
                printFunction.Snapshot(this.Name.ToString() + ".bmp");
            }
        }
        #endregion

        /// <summary>
        /// Show is non-modal and returns at once, so disabling the form covers only the help
        /// window's construction; the finally block re-enables it even if FormHelp's constructor
        /// throws.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                mDlgHelp = new FormHelp(this.Name, this, frmParent);
                mDlgHelp.Show();
                this.Enabled = true;
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonHelp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonHelp_Click()", false, Color.Maroon);
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// The boxes are set to a plain "0", not formatted with the decimal-point strings, and the
        /// startup flag is cleared in both the checkbox and obj. Nothing is stored until Save, so
        /// closing and confirming the discard keeps the saved zoom.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();
                clickableTextBoxBRX.Text = "0";
                clickableTextBoxTLX.Text = "0";
                clickableTextBoxBRY.Text = "0";
                clickableTextBoxTLY.Text = "0";
                checkBoxForceZoomOnStartup.Checked = false;
                obj.ForceFixedZoomOnStartup = "0";
                ValueHasChanged = true;
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonDelete_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonDelete_Click()", false, Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
        }
        #endregion	
	}
}
