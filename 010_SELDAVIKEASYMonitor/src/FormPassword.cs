/*
 * Shows a four-digit PIN entry dialog with an on-screen keypad and checks the entry against a
 * password loaded from the XML settings or against one fixed service string. On load it reads the
 * stored password, writes a default if none is stored, and shows the login time limit when a main
 * form was supplied. Digit, back and delete buttons edit the read-only password box. OK compares
 * the entry and, on a match, sets the pass flags on whichever caller forms were given and closes.
 * Close, help and a Ctrl+E screenshot shortcut complete the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using MyMessageBox;
using MyLogging;
using Utility;

namespace SELDAVIK.EASYMonitor
{
	/// <summary>
	/// Zusammenfassung für frmPassword.
	/// </summary>
	public class FormPassword : System.Windows.Forms.Form
	{
		#region Variable definitions
		private System.ComponentModel.IContainer components;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.TextBox textBox_password;
		private System.Windows.Forms.Label labelEnterPassword;
		private System.Windows.Forms.Label labelLimitTime;
		private System.Windows.Forms.TextBox textBoxLimitTime;
		private System.Windows.Forms.Label labelMinutes;
		private Renvaren.Controls.OutlookControls.ImageButton buttonClose;
		private Renvaren.Controls.OutlookControls.ImageButton button_OK;
		private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
		private System.Windows.Forms.Panel panel1;
		private Renvaren.Controls.OutlookControls.ImageButton button_del;
		private Renvaren.Controls.OutlookControls.ImageButton button_back;
		private Renvaren.Controls.OutlookControls.ImageButton button_char0;
		private Renvaren.Controls.OutlookControls.ImageButton button_char9;
		private Renvaren.Controls.OutlookControls.ImageButton button_char8;
		private Renvaren.Controls.OutlookControls.ImageButton button_char7;
		private Renvaren.Controls.OutlookControls.ImageButton button_char6;
		private Renvaren.Controls.OutlookControls.ImageButton button_char5;
		private Renvaren.Controls.OutlookControls.ImageButton button_char4;
		private Renvaren.Controls.OutlookControls.ImageButton button_char3;
		private Renvaren.Controls.OutlookControls.ImageButton button_char2;
		private Renvaren.Controls.OutlookControls.ImageButton button_char1;

		#endregion

		#region Variables

		/// <summary>
		/// Stored from the constructor; no code in this class reads it.
		/// </summary>
		private MP85AToolkit.MP85 mDevice;
		/// <summary>
		/// Main form; when not null it supplies the wait cursor and the login time table, and it
		/// receives the pass flags.
		/// </summary>
		private FormMain frmParent;
		private FormConnection frmParent2;
		private FormConnectionServoAndPLC frmParent3;
		/// <summary>
		/// Form that is reactivated after the dialog closes through the close button.
		/// </summary>
		private System.Windows.Forms.Form frmParent4;
		/// <summary>
		/// Password read from the settings in Password_Load; the entry is compared with it in
		/// button_OK_Click.
		/// </summary>
		private System.String Password_value;
		/// <summary>
		/// Help dialog opened by the help button; a new one is created on each click.
		/// </summary>
		private FormHelp mDlgHelp;

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Bereinigung der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed parts held in components are released here; base.Dispose handles the
			// form's own controls.
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region InitializeComponent
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPassword));
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin1 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin2 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin3 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.textBox_password = new System.Windows.Forms.TextBox();
			this.labelEnterPassword = new System.Windows.Forms.Label();
			this.labelLimitTime = new System.Windows.Forms.Label();
			this.textBoxLimitTime = new System.Windows.Forms.TextBox();
			this.labelMinutes = new System.Windows.Forms.Label();
			this.buttonClose = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_OK = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonHelp = new Renvaren.Controls.OutlookControls.ImageButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.button_del = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_back = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_char0 = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_char9 = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_char8 = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_char7 = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_char6 = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_char5 = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_char4 = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_char3 = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_char2 = new Renvaren.Controls.OutlookControls.ImageButton();
			this.button_char1 = new Renvaren.Controls.OutlookControls.ImageButton();
			((System.ComponentModel.ISupportInitialize)(this.buttonClose)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_OK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.button_del)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_back)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char1)).BeginInit();
			this.SuspendLayout();
			// 
			// textBox_password
			// 
			this.textBox_password.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
			this.textBox_password.Location = new System.Drawing.Point(436, 294);
			this.textBox_password.MaxLength = 4;
			this.textBox_password.Name = "textBox_password";
			this.textBox_password.PasswordChar = '*';
			this.textBox_password.ReadOnly = true;
			this.textBox_password.Size = new System.Drawing.Size(146, 84);
			this.textBox_password.TabIndex = 51;
			// 
			// labelEnterPassword
			// 
			this.labelEnterPassword.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelEnterPassword.Location = new System.Drawing.Point(436, 258);
			this.labelEnterPassword.Name = "labelEnterPassword";
			this.labelEnterPassword.Size = new System.Drawing.Size(166, 20);
			this.labelEnterPassword.Text = "_labelEnterPassword";
			// 
			// labelLimitTime
			// 
			this.labelLimitTime.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelLimitTime.Location = new System.Drawing.Point(436, 58);
			this.labelLimitTime.Name = "labelLimitTime";
			this.labelLimitTime.Size = new System.Drawing.Size(300, 20);
			this.labelLimitTime.Text = "_labelLimitTime";
			// 
			// textBoxLimitTime
			// 
			this.textBoxLimitTime.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxLimitTime.Location = new System.Drawing.Point(436, 97);
			this.textBoxLimitTime.Name = "textBoxLimitTime";
			this.textBoxLimitTime.ReadOnly = true;
			this.textBoxLimitTime.Size = new System.Drawing.Size(63, 29);
			this.textBoxLimitTime.TabIndex = 60;
			// 
			// labelMinutes
			// 
			this.labelMinutes.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelMinutes.Location = new System.Drawing.Point(506, 97);
			this.labelMinutes.Name = "labelMinutes";
			this.labelMinutes.Size = new System.Drawing.Size(116, 20);
			this.labelMinutes.Text = "_labelMinutes";
			// 
			// buttonClose
			// 
			this.buttonClose.AutoTransparent = false;
			this.buttonClose.BorderColor = System.Drawing.Color.DimGray;
			this.buttonClose.BorderCornerSize = 0;
			this.buttonClose.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonClose.ImageDefault")));
			this.buttonClose.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonClose.ImageDisabled")));
			this.buttonClose.ImageMargin = imageMargin1;
			this.buttonClose.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonClose.ImagePressed")));
			this.buttonClose.Location = new System.Drawing.Point(738, 418);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonClose.Size = new System.Drawing.Size(59, 59);
			this.buttonClose.StretchImage = true;
			this.buttonClose.TabIndex = 219;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click_1);
			// 
			// button_OK
			// 
			this.button_OK.AutoTransparent = false;
			this.button_OK.BorderColor = System.Drawing.Color.DimGray;
			this.button_OK.BorderCornerSize = 0;
			this.button_OK.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_OK.ImageDefault")));
			this.button_OK.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_OK.ImageDisabled")));
			this.button_OK.ImageMargin = imageMargin2;
			this.button_OK.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_OK.ImagePressed")));
			this.button_OK.Location = new System.Drawing.Point(738, 353);
			this.button_OK.Name = "button_OK";
			this.button_OK.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_OK.Size = new System.Drawing.Size(59, 59);
			this.button_OK.StretchImage = true;
			this.button_OK.TabIndex = 218;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.AutoTransparent = false;
			this.buttonHelp.BorderColor = System.Drawing.Color.DimGray;
			this.buttonHelp.BorderCornerSize = 0;
			this.buttonHelp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDefault")));
			this.buttonHelp.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDisabled")));
			this.buttonHelp.ImageMargin = imageMargin3;
			this.buttonHelp.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImagePressed")));
			this.buttonHelp.Location = new System.Drawing.Point(738, 288);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonHelp.Size = new System.Drawing.Size(59, 59);
			this.buttonHelp.StretchImage = true;
			this.buttonHelp.TabIndex = 217;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click_1);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Navy;
			this.panel1.Controls.Add(this.button_del);
			this.panel1.Controls.Add(this.button_back);
			this.panel1.Controls.Add(this.button_char0);
			this.panel1.Controls.Add(this.button_char9);
			this.panel1.Controls.Add(this.button_char8);
			this.panel1.Controls.Add(this.button_char7);
			this.panel1.Controls.Add(this.button_char6);
			this.panel1.Controls.Add(this.button_char5);
			this.panel1.Controls.Add(this.button_char4);
			this.panel1.Controls.Add(this.button_char3);
			this.panel1.Controls.Add(this.button_char2);
			this.panel1.Controls.Add(this.button_char1);
			this.panel1.Location = new System.Drawing.Point(22, 31);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(351, 362);
			// 
			// button_del
			// 
			this.button_del.AutoTransparent = false;
			this.button_del.BorderCornerSize = 1;
			this.button_del.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_del.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_del.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
			this.button_del.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_del.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_del.ImageDefault")));
			this.button_del.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_del.ImageDisabled")));
			this.button_del.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_del.ImagePressed")));
			this.button_del.Location = new System.Drawing.Point(229, 265);
			this.button_del.Name = "button_del";
			this.button_del.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_del.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_del.PressedForeColor = System.Drawing.Color.White;
			this.button_del.Size = new System.Drawing.Size(114, 85);
			this.button_del.StretchImage = true;
			this.button_del.TabIndex = 259;
			this.button_del.TabStop = false;
			this.button_del.Text = "DEL";
			this.button_del.Click += new System.EventHandler(this.button_del_Click);
			// 
			// button_back
			// 
			this.button_back.AutoTransparent = false;
			this.button_back.BorderCornerSize = 1;
			this.button_back.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_back.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_back.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
			this.button_back.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_back.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_back.ImageDefault")));
			this.button_back.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_back.ImageDisabled")));
			this.button_back.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_back.ImagePressed")));
			this.button_back.Location = new System.Drawing.Point(119, 265);
			this.button_back.Name = "button_back";
			this.button_back.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_back.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_back.PressedForeColor = System.Drawing.Color.White;
			this.button_back.Size = new System.Drawing.Size(114, 85);
			this.button_back.StretchImage = true;
			this.button_back.TabIndex = 258;
			this.button_back.TabStop = false;
			this.button_back.Text = "BCK";
			this.button_back.Click += new System.EventHandler(this.button_back_Click);
			// 
			// button_char0
			// 
			this.button_char0.AutoTransparent = false;
			this.button_char0.BorderCornerSize = 1;
			this.button_char0.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_char0.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_char0.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
			this.button_char0.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_char0.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char0.ImageDefault")));
			this.button_char0.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char0.ImageDisabled")));
			this.button_char0.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char0.ImagePressed")));
			this.button_char0.Location = new System.Drawing.Point(9, 265);
			this.button_char0.Name = "button_char0";
			this.button_char0.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_char0.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_char0.PressedForeColor = System.Drawing.Color.White;
			this.button_char0.Size = new System.Drawing.Size(114, 85);
			this.button_char0.StretchImage = true;
			this.button_char0.TabIndex = 257;
			this.button_char0.TabStop = false;
			this.button_char0.Text = "0";
			this.button_char0.Click += new System.EventHandler(this.button_char0_Click);
			// 
			// button_char9
			// 
			this.button_char9.AutoTransparent = false;
			this.button_char9.BorderCornerSize = 1;
			this.button_char9.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_char9.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_char9.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
			this.button_char9.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_char9.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char9.ImageDefault")));
			this.button_char9.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char9.ImageDisabled")));
			this.button_char9.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char9.ImagePressed")));
			this.button_char9.Location = new System.Drawing.Point(229, 181);
			this.button_char9.Name = "button_char9";
			this.button_char9.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_char9.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_char9.PressedForeColor = System.Drawing.Color.White;
			this.button_char9.Size = new System.Drawing.Size(114, 85);
			this.button_char9.StretchImage = true;
			this.button_char9.TabIndex = 256;
			this.button_char9.TabStop = false;
			this.button_char9.Text = "9";
			this.button_char9.Click += new System.EventHandler(this.button_char9_Click);
			// 
			// button_char8
			// 
			this.button_char8.AutoTransparent = false;
			this.button_char8.BorderCornerSize = 1;
			this.button_char8.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_char8.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_char8.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
			this.button_char8.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_char8.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char8.ImageDefault")));
			this.button_char8.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char8.ImageDisabled")));
			this.button_char8.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char8.ImagePressed")));
			this.button_char8.Location = new System.Drawing.Point(119, 181);
			this.button_char8.Name = "button_char8";
			this.button_char8.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_char8.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_char8.PressedForeColor = System.Drawing.Color.White;
			this.button_char8.Size = new System.Drawing.Size(114, 85);
			this.button_char8.StretchImage = true;
			this.button_char8.TabIndex = 255;
			this.button_char8.TabStop = false;
			this.button_char8.Text = "8";
			this.button_char8.Click += new System.EventHandler(this.button_char8_Click);
			// 
			// button_char7
			// 
			this.button_char7.AutoTransparent = false;
			this.button_char7.BorderCornerSize = 1;
			this.button_char7.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_char7.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_char7.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
			this.button_char7.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_char7.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char7.ImageDefault")));
			this.button_char7.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char7.ImageDisabled")));
			this.button_char7.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char7.ImagePressed")));
			this.button_char7.Location = new System.Drawing.Point(9, 181);
			this.button_char7.Name = "button_char7";
			this.button_char7.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_char7.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_char7.PressedForeColor = System.Drawing.Color.White;
			this.button_char7.Size = new System.Drawing.Size(114, 85);
			this.button_char7.StretchImage = true;
			this.button_char7.TabIndex = 254;
			this.button_char7.TabStop = false;
			this.button_char7.Text = "7";
			this.button_char7.Click += new System.EventHandler(this.button_char7_Click);
			// 
			// button_char6
			// 
			this.button_char6.AutoTransparent = false;
			this.button_char6.BorderCornerSize = 1;
			this.button_char6.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_char6.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_char6.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
			this.button_char6.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_char6.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char6.ImageDefault")));
			this.button_char6.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char6.ImageDisabled")));
			this.button_char6.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char6.ImagePressed")));
			this.button_char6.Location = new System.Drawing.Point(229, 97);
			this.button_char6.Name = "button_char6";
			this.button_char6.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_char6.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_char6.PressedForeColor = System.Drawing.Color.White;
			this.button_char6.Size = new System.Drawing.Size(114, 85);
			this.button_char6.StretchImage = true;
			this.button_char6.TabIndex = 253;
			this.button_char6.TabStop = false;
			this.button_char6.Text = "6";
			this.button_char6.Click += new System.EventHandler(this.button_char6_Click);
			// 
			// button_char5
			// 
			this.button_char5.AutoTransparent = false;
			this.button_char5.BorderCornerSize = 1;
			this.button_char5.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_char5.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_char5.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
			this.button_char5.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_char5.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char5.ImageDefault")));
			this.button_char5.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char5.ImageDisabled")));
			this.button_char5.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char5.ImagePressed")));
			this.button_char5.Location = new System.Drawing.Point(119, 97);
			this.button_char5.Name = "button_char5";
			this.button_char5.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_char5.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_char5.PressedForeColor = System.Drawing.Color.White;
			this.button_char5.Size = new System.Drawing.Size(114, 85);
			this.button_char5.StretchImage = true;
			this.button_char5.TabIndex = 252;
			this.button_char5.TabStop = false;
			this.button_char5.Text = "5";
			this.button_char5.Click += new System.EventHandler(this.button_char5_Click);
			// 
			// button_char4
			// 
			this.button_char4.AutoTransparent = false;
			this.button_char4.BorderCornerSize = 1;
			this.button_char4.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_char4.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_char4.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
			this.button_char4.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_char4.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char4.ImageDefault")));
			this.button_char4.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char4.ImageDisabled")));
			this.button_char4.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char4.ImagePressed")));
			this.button_char4.Location = new System.Drawing.Point(9, 97);
			this.button_char4.Name = "button_char4";
			this.button_char4.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_char4.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_char4.PressedForeColor = System.Drawing.Color.White;
			this.button_char4.Size = new System.Drawing.Size(114, 85);
			this.button_char4.StretchImage = true;
			this.button_char4.TabIndex = 251;
			this.button_char4.TabStop = false;
			this.button_char4.Text = "4";
			this.button_char4.Click += new System.EventHandler(this.button_char4_Click);
			// 
			// button_char3
			// 
			this.button_char3.AutoTransparent = false;
			this.button_char3.BorderCornerSize = 1;
			this.button_char3.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_char3.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_char3.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
			this.button_char3.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_char3.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char3.ImageDefault")));
			this.button_char3.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char3.ImageDisabled")));
			this.button_char3.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char3.ImagePressed")));
			this.button_char3.Location = new System.Drawing.Point(229, 13);
			this.button_char3.Name = "button_char3";
			this.button_char3.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_char3.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_char3.PressedForeColor = System.Drawing.Color.White;
			this.button_char3.Size = new System.Drawing.Size(114, 85);
			this.button_char3.StretchImage = true;
			this.button_char3.TabIndex = 250;
			this.button_char3.TabStop = false;
			this.button_char3.Text = "3";
			this.button_char3.Click += new System.EventHandler(this.button_char3_Click);
			// 
			// button_char2
			// 
			this.button_char2.AutoTransparent = false;
			this.button_char2.BorderCornerSize = 1;
			this.button_char2.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_char2.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_char2.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
			this.button_char2.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_char2.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char2.ImageDefault")));
			this.button_char2.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char2.ImageDisabled")));
			this.button_char2.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char2.ImagePressed")));
			this.button_char2.Location = new System.Drawing.Point(119, 13);
			this.button_char2.Name = "button_char2";
			this.button_char2.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_char2.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_char2.PressedForeColor = System.Drawing.Color.White;
			this.button_char2.Size = new System.Drawing.Size(114, 85);
			this.button_char2.StretchImage = true;
			this.button_char2.TabIndex = 249;
			this.button_char2.TabStop = false;
			this.button_char2.Text = "2";
			this.button_char2.Click += new System.EventHandler(this.button_char2_Click);
			// 
			// button_char1
			// 
			this.button_char1.AutoTransparent = false;
			this.button_char1.BorderCornerSize = 1;
			this.button_char1.FocusedBackColor = System.Drawing.Color.Navy;
			this.button_char1.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.button_char1.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
			this.button_char1.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToLeft);
			this.button_char1.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char1.ImageDefault")));
			this.button_char1.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char1.ImageDisabled")));
			this.button_char1.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char1.ImagePressed")));
			this.button_char1.Location = new System.Drawing.Point(9, 13);
			this.button_char1.Name = "button_char1";
			this.button_char1.PressedBackColor = System.Drawing.Color.DimGray;
			this.button_char1.PressedBorderColor = System.Drawing.Color.LightGray;
			this.button_char1.PressedForeColor = System.Drawing.Color.White;
			this.button_char1.Size = new System.Drawing.Size(114, 85);
			this.button_char1.StretchImage = true;
			this.button_char1.TabIndex = 248;
			this.button_char1.TabStop = false;
			this.button_char1.Text = "1";
			this.button_char1.Click += new System.EventHandler(this.button_char1_Click);
			// 
			// FormPassword
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Desktop;
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.labelMinutes);
			this.Controls.Add(this.textBoxLimitTime);
			this.Controls.Add(this.labelLimitTime);
			this.Controls.Add(this.labelEnterPassword);
			this.Controls.Add(this.textBox_password);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPassword";
			this.Text = "_FormPassword";
			this.Load += new System.EventHandler(this.Password_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPassword_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.buttonClose)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_OK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.button_del)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_back)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.button_char1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Constructor
		/// <summary>
		/// Konstruktor
		/// </summary>
		public FormPassword(ref MP85AToolkit.MP85 Device, FormMain frm, FormConnection frm2, FormConnectionServoAndPLC frm3, System.Windows.Forms.Form frm4)
		{
			// Any of the four caller forms may be null; the handlers below test each one before
			// using it.
			mDevice = Device;
			frmParent = frm;
			frmParent2 = frm2;
			frmParent3 = frm3;
			frmParent4 = frm4;
			// The wait cursor covers the time spent building the controls and loading the
			// localized text.
			if (frmParent != null) {
				frmParent.mWaitCursor.Show();
				frmParent.mWaitCursor.Refresh();
			}

			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// The localized strings replace the designer placeholder texts, so this must run after
			// InitializeComponent.
			labelEnterPassword.Text = ResourceManager.Instance.GetString("labelEnterPassword");
			labelLimitTime.Text     = ResourceManager.Instance.GetString("labelLimitTime");
			labelMinutes.Text       = ResourceManager.Instance.GetString("labelMinutes");
			this.Text               = ResourceManager.Instance.GetString("FormPassword");
			if (frmParent != null) {
				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Wird beim laden des Dialogs ausgelöst (Password_Load)
		/// </summary>
		private void Password_Load(object sender, System.EventArgs e)
		{
			if (frmParent != null) {
				frmParent.mWaitCursor.Show();
				frmParent.mWaitCursor.Refresh();
			}
			// Cleared first so a failed settings load does not leave an old password in place.
			Password_value = "";
			clControlXML mXML = new clControlXML();
			clControlFunction mControlParas = new clControlFunction();
			// Fills mControlParas in place from the settings file.
			mXML.LoadSetting("", ref mControlParas);
			// An empty stored password is replaced by a four-digit default and written back, so
			// the keypad can always produce a matching entry.
			if (mControlParas.Password.Length == 0) {
				mControlParas.Password = "1111";
				mXML.SaveSetting("", mControlParas);
			}
			Password_value = mControlParas.Password;
			if (frmParent != null) {
				// LoginTime is parsed as an index into the main form's table, e.g. "2" shows
				// LoginTimeLimit[2]; text that is not a number or an index outside the table
				// throws here.
				textBoxLimitTime.Text = frmParent.LoginTimeLimit[int.Parse(mControlParas.LoginTime)].ToString();
				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
			}
			else {
				// Without a main form there is no time table to show, so the three time-limit
				// controls are hidden.
				this.labelLimitTime.Visible	 = false;
				this.textBoxLimitTime.Visible	= false;
				this.labelMinutes.Visible			 = false;
			}
		}
		private void buttonClose_Click_1(object sender, System.EventArgs e)
		{
			if (frmParent != null) {
				frmParent.mWaitCursor.Show();
				frmParent.mWaitCursor.Refresh();
			}
			// The dialog closes first, then the reactivated form takes focus.
			this.Close();
			if (frmParent4 != null)
			     frmParent4.Activate();
			if (frmParent != null) {
				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
			}
		}

		private void button_char2_Click(object sender, System.EventArgs e)
		{
			// The entry box is read-only, so these keypad buttons are the only way to type; each
			// press adds one digit up to four, e.g. "123" plus "4" gives "1234" and later presses
			// are ignored.
			if(textBox_password.Text.Length < 4)
				textBox_password.Text = textBox_password.Text + "2";
		}

		private void button_char3_Click(object sender, System.EventArgs e)
		{
			if(textBox_password.Text.Length < 4)
				textBox_password.Text = textBox_password.Text + "3";
		}

		private void button_char4_Click(object sender, System.EventArgs e)
		{
			if(textBox_password.Text.Length < 4)
				textBox_password.Text = textBox_password.Text + "4";
		}

		private void button_char5_Click(object sender, System.EventArgs e)
		{
			if(textBox_password.Text.Length < 4)
				textBox_password.Text = textBox_password.Text + "5";
		}

		private void button_char6_Click(object sender, System.EventArgs e)
		{
			if(textBox_password.Text.Length < 4)
				textBox_password.Text = textBox_password.Text + "6";
		}

		private void button_char7_Click(object sender, System.EventArgs e)
		{
			if(textBox_password.Text.Length < 4)
				textBox_password.Text = textBox_password.Text + "7";
		}

		private void button_char8_Click(object sender, System.EventArgs e)
		{
			if(textBox_password.Text.Length < 4)
				textBox_password.Text = textBox_password.Text + "8";
		}

		private void button_char9_Click(object sender, System.EventArgs e)
		{
			if(textBox_password.Text.Length < 4)
				textBox_password.Text = textBox_password.Text + "9";
		}

		private void button_char0_Click(object sender, System.EventArgs e)
		{
			if(textBox_password.Text.Length < 4)
				textBox_password.Text = textBox_password.Text + "0";
		}

		private void button_back_Click(object sender, System.EventArgs e)
		{
			// Removes the last digit; on an empty entry pos is -1 and nothing changes.
			int pos = textBox_password.Text.Length-1;
			if (pos >= 0 )
			{
				textBox_password.Text = textBox_password.Text.Remove(pos, 1);
			}
		}

		private void button_del_Click(object sender, System.EventArgs e)
		{
			textBox_password.Text = "";
		}

		private void button_char1_Click(object sender, System.EventArgs e)
		{
			if(textBox_password.Text.Length < 4)
				textBox_password.Text = textBox_password.Text + "1";
		}

		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// Exact, case-sensitive string comparison against the stored password or the fixed
			// service string.
			if ((textBox_password.Text == Password_value) ||
				(textBox_password.Text == "<SERVICE_PASSWORD>"))
			{
				// With a main form, the connection form is also marked when present, the main form
				// is marked valid and logout is enabled before the dialog closes.
				if (frmParent != null)
				{
					if (frmParent2 != null)
						frmParent2.PasswordIsOK = true;
					frmParent.Password_Valid = true;

					frmParent.Activate_Log_Out();
					// Only the service string sets the extra service flag on the main form; both
					// paths log the result.
					if (textBox_password.Text == "<SERVICE_PASSWORD>") {
						MyLogging.MyLogging.LogMyInformation(this.Name, "SELDAVIK password input successful", null);
						frmParent.PasswordSELDAVIK_Valid = true;
					}
					else {
						MyLogging.MyLogging.LogMyInformation(this.Name, "Password successful", null);
					}
					this.Close();
				}
				else
				{
					// Without a main form, the connection form takes precedence over the servo and
					// PLC form; if both are null no flag is set and the dialog stays open.
					if (frmParent2 != null){
						frmParent2.PasswordIsOK = true;
						if (textBox_password.Text == "<SERVICE_PASSWORD>") {
							MyLogging.MyLogging.LogMyInformation(this.Name, "SELDAVIK password input successful", null);
						}
						else {
							MyLogging.MyLogging.LogMyInformation(this.Name, "Password successful", null);
						}
						this.Close();
					}
					else if (frmParent3 != null){
						frmParent3.PasswordIsOK = true;
						if (textBox_password.Text == "<SERVICE_PASSWORD>") {
							MyLogging.MyLogging.LogMyInformation(this.Name, "SELDAVIK password input successful", null);
						}
						else {
							MyLogging.MyLogging.LogMyInformation(this.Name, "Password successful", null);
						}
						this.Close();
					}
				}
			}
			else
			{
				// A wrong entry shows a localized message and clears the entry so the next attempt
				// starts empty.
				MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("WrongPassword"),
					                                false, Color.Maroon);
				this.textBox_password.Text = "";
			}
		}

		private void FormPassword_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is set, so Ctrl+E reaches the form even while a button has focus; the
			// screenshot is saved under the form's name with a .bmp extension.
			if (e.Control && (e.KeyCode == System.Windows.Forms.Keys.E)) {
				Utility.ScreenShot.ScreenShot mSnapShot = new Utility.ScreenShot.ScreenShot();
				if (frmParent != null)
					mSnapShot.Snapshot(this.Name.ToString() + ".bmp");
				else
				  mSnapShot.Snapshot(this.Name.ToString() + ".bmp");
			}
		}

		private void buttonHelp_Click_1(object sender, System.EventArgs e)
		{
			try{
				// The form is disabled while the help dialog is created; finally enables it again
				// even when creating or showing the dialog throws.
				this.Enabled = false;
				mDlgHelp = new FormHelp(this.Name.ToString(), this, frmParent);
				mDlgHelp.Show();
				this.Enabled = true;
			}
			catch (Exception ex) {
				// The exception is logged and shown, and the dialog stays open.
				MyLogging.MyLogging.LogMyState(ex, this.Name.ToString(), "buttonHelp_Click()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonHelp_Click()", false, Color.Maroon);
			}
			finally {
				this.Enabled = true;
			}
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
		}
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
		}

		#endregion
	}
}
