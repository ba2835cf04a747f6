/*
 * Shows a fixed 800×480 log viewer: after setting the localized title, the constructor reads the
 * log text file beside the running assembly into the list box, one entry per line, or adds one
 * notice line when the file is absent. Loading happens once at construction, so later writes to
 * the file are not shown.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace SELDAVIK.EASYMonitor
{
	public class FormLog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox listBoxLogData;
		private System.Windows.Forms.Label labelTitlePanelLog;
		private Renvaren.Controls.OutlookControls.ImageButton buttonCloseLog;

		private FormMain frmParent;


		#region Constructor

		/// <summary>
		/// Standard constructor, initializes components etc.
		/// </summary>
		public FormLog(FormMain frm)
		{
			frmParent = frm;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			labelTitlePanelLog.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString( "labelTitlePanelLog" );

						// Location gives the running assembly's path, so the log is sought in the
						// application's own folder; the trailing backslash lets the file name be
						// appended directly.
						string logPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
			string line = "";

			if (System.IO.File.Exists(logPath + "EasyMonitorLog.txt")) {
				System.IO.StreamReader traceLog = new System.IO.StreamReader(logPath + "EasyMonitorLog.txt");

				// ReadLine returns null at end of file; an empty file leaves the list empty rather
				// than showing the notice.
				while ((line = traceLog.ReadLine()) != null) {
					listBoxLogData.Items.Add(line);
				}
				traceLog.Close();
			}
			else {
				listBoxLogData.Items.Add("No log file found !!!");
			}

		}

		#endregion


		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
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

		#endregion


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLog));
			Renvaren.Controls.OutlookControls.ImageMargin iconMargin1 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			this.listBoxLogData = new System.Windows.Forms.ListBox();
			this.labelTitlePanelLog = new System.Windows.Forms.Label();
			this.buttonCloseLog = new Renvaren.Controls.OutlookControls.ImageButton();
			((System.ComponentModel.ISupportInitialize)(this.buttonCloseLog)).BeginInit();
			this.SuspendLayout();
			// 
			// listBoxLogData
			// 
			this.listBoxLogData.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.listBoxLogData.Location = new System.Drawing.Point(3, 43);
			this.listBoxLogData.Name = "listBoxLogData";
			this.listBoxLogData.Size = new System.Drawing.Size(729, 434);
			this.listBoxLogData.TabIndex = 52;
			// 
			// labelTitlePanelLog
			// 
			this.labelTitlePanelLog.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.labelTitlePanelLog.ForeColor = System.Drawing.Color.Black;
			this.labelTitlePanelLog.Location = new System.Drawing.Point(6, 7);
			this.labelTitlePanelLog.Name = "labelTitlePanelLog";
			this.labelTitlePanelLog.Size = new System.Drawing.Size(278, 30);
			this.labelTitlePanelLog.Text = "_labelTitlePanelLog";
			// 
			// buttonCloseLog
			// 
			this.buttonCloseLog.AutoTransparent = false;
			this.buttonCloseLog.BorderColor = System.Drawing.Color.DimGray;
			this.buttonCloseLog.BorderCornerSize = 0;
			this.buttonCloseLog.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCloseLog.ImageDefault")));
			this.buttonCloseLog.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonCloseLog.ImageDisabled")));
			this.buttonCloseLog.ImageMargin = iconMargin1;
			this.buttonCloseLog.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCloseLog.ImagePressed")));
			this.buttonCloseLog.Location = new System.Drawing.Point(736, 421);
			this.buttonCloseLog.Name = "buttonCloseLog";
			this.buttonCloseLog.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonCloseLog.Size = new System.Drawing.Size(59, 59);
			this.buttonCloseLog.StretchImage = true;
			this.buttonCloseLog.TabIndex = 217;
			this.buttonCloseLog.Click += new System.EventHandler(this.buttonCloseLog_Click);
			// 
			// FormLog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Desktop;
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCloseLog);
			this.Controls.Add(this.labelTitlePanelLog);
			this.Controls.Add(this.listBoxLogData);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Name = "FormLog";
			this.Text = "FormLog";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormLog_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.buttonCloseLog)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		#region Events

		private void buttonCloseLog_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FormLog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			// KeyPreview is set in InitializeComponent, so this handler gets the key even while
			// the list box has focus.
			if (e.Control && e.KeyCode == Keys.E) // make screenshot
			{
				Utility.ScreenShot.ScreenShot screenshot = new Utility.ScreenShot.ScreenShot();
				// Name is "FormLog", so the bitmap is FormLog.bmp.
				screenshot.Snapshot(this.Name.ToString() + ".bmp");
			}
		}

		#endregion
	}
}
