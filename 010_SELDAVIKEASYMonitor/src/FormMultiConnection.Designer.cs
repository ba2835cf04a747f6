namespace SELDAVIK.EASYMonitor 
{
	public partial class FormMultiConnection : System.Windows.Forms.Form
	{

		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMultiConnection));
            this.panelDevice1 = new System.Windows.Forms.Panel();
            this.panelStatus1 = new System.Windows.Forms.Panel();
            this.labelAlarmReasonValue1 = new System.Windows.Forms.Label();
            this.labelStopReasonValue1 = new System.Windows.Forms.Label();
            this.labelAlarmReason1 = new System.Windows.Forms.Label();
            this.labelStopReason1 = new System.Windows.Forms.Label();
            this.panelProcess1 = new System.Windows.Forms.Panel();
            this.labelCHy1 = new System.Windows.Forms.Label();
            this.labelCHx1 = new System.Windows.Forms.Label();
            this.labelSampleY1 = new System.Windows.Forms.Label();
            this.labelSampleX1 = new System.Windows.Forms.Label();
            this.labelProcess1Number = new System.Windows.Forms.Label();
            this.labelProcess1 = new System.Windows.Forms.Label();
            this.groupBoxDevice1Name = new System.Windows.Forms.Label();
            this.labelDevice1Name = new System.Windows.Forms.Label();
            this.labelResult1 = new System.Windows.Forms.Label();
            this.PanelResult1 = new System.Windows.Forms.Panel();
            this.panelDevice4 = new System.Windows.Forms.Panel();
            this.labelResult4 = new System.Windows.Forms.Label();
            this.PanelResult4 = new System.Windows.Forms.Panel();
            this.panelStatus4 = new System.Windows.Forms.Panel();
            this.labelAlarmReasonValue4 = new System.Windows.Forms.Label();
            this.labelStopReasonValue4 = new System.Windows.Forms.Label();
            this.labelAlarmReason4 = new System.Windows.Forms.Label();
            this.labelStopReason4 = new System.Windows.Forms.Label();
            this.panelProcess4 = new System.Windows.Forms.Panel();
            this.labelCHy4 = new System.Windows.Forms.Label();
            this.labelCHx4 = new System.Windows.Forms.Label();
            this.labelSampleY4 = new System.Windows.Forms.Label();
            this.labelSampleX4 = new System.Windows.Forms.Label();
            this.labelProcess4Number = new System.Windows.Forms.Label();
            this.labelProcess4 = new System.Windows.Forms.Label();
            this.groupBoxDevice4Name = new System.Windows.Forms.Label();
            this.labelDevice4Name = new System.Windows.Forms.Label();
            this.panelDevice2 = new System.Windows.Forms.Panel();
            this.labelResult2 = new System.Windows.Forms.Label();
            this.PanelResult2 = new System.Windows.Forms.Panel();
            this.panelStatus2 = new System.Windows.Forms.Panel();
            this.labelAlarmReasonValue2 = new System.Windows.Forms.Label();
            this.labelStopReasonValue2 = new System.Windows.Forms.Label();
            this.labelAlarmReason2 = new System.Windows.Forms.Label();
            this.labelStopReason2 = new System.Windows.Forms.Label();
            this.panelProcess2 = new System.Windows.Forms.Panel();
            this.labelCHy2 = new System.Windows.Forms.Label();
            this.labelCHx2 = new System.Windows.Forms.Label();
            this.labelSampleY2 = new System.Windows.Forms.Label();
            this.labelSampleX2 = new System.Windows.Forms.Label();
            this.labelProcess2Number = new System.Windows.Forms.Label();
            this.labelProcess2 = new System.Windows.Forms.Label();
            this.groupBoxDevice2Name = new System.Windows.Forms.Label();
            this.labelDevice2Name = new System.Windows.Forms.Label();
            this.panelDevice3 = new System.Windows.Forms.Panel();
            this.labelResult3 = new System.Windows.Forms.Label();
            this.PanelResult3 = new System.Windows.Forms.Panel();
            this.panelStatus3 = new System.Windows.Forms.Panel();
            this.labelAlarmReasonValue3 = new System.Windows.Forms.Label();
            this.labelStopReasonValue3 = new System.Windows.Forms.Label();
            this.labelAlarmReason3 = new System.Windows.Forms.Label();
            this.labelStopReason3 = new System.Windows.Forms.Label();
            this.panelProcess3 = new System.Windows.Forms.Panel();
            this.labelCHy3 = new System.Windows.Forms.Label();
            this.labelCHx3 = new System.Windows.Forms.Label();
            this.labelSampleY3 = new System.Windows.Forms.Label();
            this.labelSampleX3 = new System.Windows.Forms.Label();
            this.labelProcess3Number = new System.Windows.Forms.Label();
            this.labelProcess3 = new System.Windows.Forms.Label();
            this.groupBoxDevice3Name = new System.Windows.Forms.Label();
            this.labelDevice3Name = new System.Windows.Forms.Label();
            this.panelDevice5 = new System.Windows.Forms.Panel();
            this.labelResult5 = new System.Windows.Forms.Label();
            this.PanelResult5 = new System.Windows.Forms.Panel();
            this.panelStatus5 = new System.Windows.Forms.Panel();
            this.labelAlarmReasonValue5 = new System.Windows.Forms.Label();
            this.labelStopReasonValue5 = new System.Windows.Forms.Label();
            this.labelAlarmReason5 = new System.Windows.Forms.Label();
            this.labelStopReason5 = new System.Windows.Forms.Label();
            this.panelProcess5 = new System.Windows.Forms.Panel();
            this.labelCHy5 = new System.Windows.Forms.Label();
            this.labelCHx5 = new System.Windows.Forms.Label();
            this.labelSampleY5 = new System.Windows.Forms.Label();
            this.labelSampleX5 = new System.Windows.Forms.Label();
            this.labelProcess5Number = new System.Windows.Forms.Label();
            this.labelProcess5 = new System.Windows.Forms.Label();
            this.groupBoxDevice5Name = new System.Windows.Forms.Label();
            this.labelDevice5Name = new System.Windows.Forms.Label();
            this.panelDevice6 = new System.Windows.Forms.Panel();
            this.labelResult6 = new System.Windows.Forms.Label();
            this.PanelResult6 = new System.Windows.Forms.Panel();
            this.panelStatus6 = new System.Windows.Forms.Panel();
            this.labelAlarmReasonValue6 = new System.Windows.Forms.Label();
            this.labelStopReasonValue6 = new System.Windows.Forms.Label();
            this.labelAlarmReason6 = new System.Windows.Forms.Label();
            this.labelStopReason6 = new System.Windows.Forms.Label();
            this.panelProcess6 = new System.Windows.Forms.Panel();
            this.labelCHy6 = new System.Windows.Forms.Label();
            this.labelCHx6 = new System.Windows.Forms.Label();
            this.labelSampleY6 = new System.Windows.Forms.Label();
            this.labelSampleX6 = new System.Windows.Forms.Label();
            this.labelProcess6Number = new System.Windows.Forms.Label();
            this.labelProcess6 = new System.Windows.Forms.Label();
            this.groupBoxDevice6Name = new System.Windows.Forms.Label();
            this.labelDevice6Name = new System.Windows.Forms.Label();
            this.timerUpdateDevice = new System.Windows.Forms.Timer();
            this.TimerSplashScreen = new System.Windows.Forms.Timer();
            this.btn6Connect = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btn6Zoom = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btn5Connect = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btn5Zoom = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btn3Connect = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btn3Zoom = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btn2Connect = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btn2Zoom = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btn4Connect = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btn4Zoom = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btn1Connect = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btn1Zoom = new Renvaren.Controls.OutlookControls.ImageButton();
            this.panelDevice1.SuspendLayout();
            this.panelStatus1.SuspendLayout();
            this.panelProcess1.SuspendLayout();
            this.panelDevice4.SuspendLayout();
            this.panelStatus4.SuspendLayout();
            this.panelProcess4.SuspendLayout();
            this.panelDevice2.SuspendLayout();
            this.panelStatus2.SuspendLayout();
            this.panelProcess2.SuspendLayout();
            this.panelDevice3.SuspendLayout();
            this.panelStatus3.SuspendLayout();
            this.panelProcess3.SuspendLayout();
            this.panelDevice5.SuspendLayout();
            this.panelStatus5.SuspendLayout();
            this.panelProcess5.SuspendLayout();
            this.panelDevice6.SuspendLayout();
            this.panelStatus6.SuspendLayout();
            this.panelProcess6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn6Connect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn6Zoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn5Connect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn5Zoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn3Connect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn3Zoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn2Connect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn2Zoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn4Connect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn4Zoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn1Connect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn1Zoom)).BeginInit();
            this.SuspendLayout();
            // 
            // panelDevice1
            // 
            this.panelDevice1.BackColor = System.Drawing.SystemColors.Desktop;
            this.panelDevice1.Controls.Add(this.btn1Connect);
            this.panelDevice1.Controls.Add(this.btn1Zoom);
            this.panelDevice1.Controls.Add(this.panelStatus1);
            this.panelDevice1.Controls.Add(this.panelProcess1);
            this.panelDevice1.Controls.Add(this.labelResult1);
            this.panelDevice1.Controls.Add(this.PanelResult1);
            this.panelDevice1.Location = new System.Drawing.Point(2, 2);
            this.panelDevice1.Name = "panelDevice1";
            this.panelDevice1.Size = new System.Drawing.Size(396, 157);
            // 
            // panelStatus1
            // 
            this.panelStatus1.BackColor = System.Drawing.Color.Navy;
            this.panelStatus1.Controls.Add(this.labelAlarmReasonValue1);
            this.panelStatus1.Controls.Add(this.labelStopReasonValue1);
            this.panelStatus1.Controls.Add(this.labelAlarmReason1);
            this.panelStatus1.Controls.Add(this.labelStopReason1);
            this.panelStatus1.Location = new System.Drawing.Point(3, 115);
            this.panelStatus1.Name = "panelStatus1";
            this.panelStatus1.Size = new System.Drawing.Size(389, 40);
            // 
            // labelAlarmReasonValue1
            // 
            this.labelAlarmReasonValue1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelAlarmReasonValue1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReasonValue1.Location = new System.Drawing.Point(106, 22);
            this.labelAlarmReasonValue1.Name = "labelAlarmReasonValue1";
            this.labelAlarmReasonValue1.Size = new System.Drawing.Size(280, 16);
            // 
            // labelStopReasonValue1
            // 
            this.labelStopReasonValue1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelStopReasonValue1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReasonValue1.Location = new System.Drawing.Point(106, 2);
            this.labelStopReasonValue1.Name = "labelStopReasonValue1";
            this.labelStopReasonValue1.Size = new System.Drawing.Size(280, 16);
            // 
            // labelAlarmReason1
            // 
            this.labelAlarmReason1.BackColor = System.Drawing.Color.Navy;
            this.labelAlarmReason1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReason1.ForeColor = System.Drawing.Color.White;
            this.labelAlarmReason1.Location = new System.Drawing.Point(2, 22);
            this.labelAlarmReason1.Name = "labelAlarmReason1";
            this.labelAlarmReason1.Size = new System.Drawing.Size(101, 16);
            this.labelAlarmReason1.Text = "_Alarmreason";
            this.labelAlarmReason1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopReason1
            // 
            this.labelStopReason1.BackColor = System.Drawing.Color.Navy;
            this.labelStopReason1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReason1.ForeColor = System.Drawing.Color.White;
            this.labelStopReason1.Location = new System.Drawing.Point(2, 2);
            this.labelStopReason1.Name = "labelStopReason1";
            this.labelStopReason1.Size = new System.Drawing.Size(101, 16);
            this.labelStopReason1.Text = "_Stopreason";
            this.labelStopReason1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelProcess1
            // 
            this.panelProcess1.BackColor = System.Drawing.Color.Navy;
            this.panelProcess1.Controls.Add(this.labelCHy1);
            this.panelProcess1.Controls.Add(this.labelCHx1);
            this.panelProcess1.Controls.Add(this.labelSampleY1);
            this.panelProcess1.Controls.Add(this.labelSampleX1);
            this.panelProcess1.Controls.Add(this.labelProcess1Number);
            this.panelProcess1.Controls.Add(this.labelProcess1);
            this.panelProcess1.Controls.Add(this.groupBoxDevice1Name);
            this.panelProcess1.Controls.Add(this.labelDevice1Name);
            this.panelProcess1.Location = new System.Drawing.Point(3, 3);
            this.panelProcess1.Name = "panelProcess1";
            this.panelProcess1.Size = new System.Drawing.Size(389, 39);
            // 
            // labelCHy1
            // 
            this.labelCHy1.BackColor = System.Drawing.Color.Navy;
            this.labelCHy1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHy1.ForeColor = System.Drawing.Color.White;
            this.labelCHy1.Location = new System.Drawing.Point(296, 2);
            this.labelCHy1.Name = "labelCHy1";
            this.labelCHy1.Size = new System.Drawing.Size(90, 14);
            this.labelCHy1.Text = "Y:";
            // 
            // labelCHx1
            // 
            this.labelCHx1.BackColor = System.Drawing.Color.Navy;
            this.labelCHx1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHx1.ForeColor = System.Drawing.Color.White;
            this.labelCHx1.Location = new System.Drawing.Point(198, 2);
            this.labelCHx1.Name = "labelCHx1";
            this.labelCHx1.Size = new System.Drawing.Size(90, 16);
            this.labelCHx1.Text = "X:";
            // 
            // labelSampleY1
            // 
            this.labelSampleY1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleY1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleY1.Location = new System.Drawing.Point(296, 18);
            this.labelSampleY1.Name = "labelSampleY1";
            this.labelSampleY1.Size = new System.Drawing.Size(90, 16);
            this.labelSampleY1.Text = "sensor Y";
            // 
            // labelSampleX1
            // 
            this.labelSampleX1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleX1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleX1.Location = new System.Drawing.Point(198, 18);
            this.labelSampleX1.Name = "labelSampleX1";
            this.labelSampleX1.Size = new System.Drawing.Size(90, 16);
            this.labelSampleX1.Text = "sensor X";
            // 
            // labelProcess1Number
            // 
            this.labelProcess1Number.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelProcess1Number.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess1Number.ForeColor = System.Drawing.Color.Black;
            this.labelProcess1Number.Location = new System.Drawing.Point(100, 18);
            this.labelProcess1Number.Name = "labelProcess1Number";
            this.labelProcess1Number.Size = new System.Drawing.Size(90, 16);
            this.labelProcess1Number.Text = "process";
            // 
            // labelProcess1
            // 
            this.labelProcess1.BackColor = System.Drawing.Color.Navy;
            this.labelProcess1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess1.ForeColor = System.Drawing.Color.White;
            this.labelProcess1.Location = new System.Drawing.Point(100, 2);
            this.labelProcess1.Name = "labelProcess1";
            this.labelProcess1.Size = new System.Drawing.Size(90, 16);
            this.labelProcess1.Text = "_Process";
            // 
            // groupBoxDevice1Name
            // 
            this.groupBoxDevice1Name.BackColor = System.Drawing.Color.Navy;
            this.groupBoxDevice1Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.groupBoxDevice1Name.ForeColor = System.Drawing.Color.White;
            this.groupBoxDevice1Name.Location = new System.Drawing.Point(2, 2);
            this.groupBoxDevice1Name.Name = "groupBoxDevice1Name";
            this.groupBoxDevice1Name.Size = new System.Drawing.Size(90, 16);
            this.groupBoxDevice1Name.Text = "_Device";
            // 
            // labelDevice1Name
            // 
            this.labelDevice1Name.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDevice1Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelDevice1Name.ForeColor = System.Drawing.Color.Black;
            this.labelDevice1Name.Location = new System.Drawing.Point(2, 18);
            this.labelDevice1Name.Name = "labelDevice1Name";
            this.labelDevice1Name.Size = new System.Drawing.Size(90, 16);
            this.labelDevice1Name.Text = "device";
            // 
            // labelResult1
            // 
            this.labelResult1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.labelResult1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelResult1.Location = new System.Drawing.Point(12, 64);
            this.labelResult1.Name = "labelResult1";
            this.labelResult1.Size = new System.Drawing.Size(94, 28);
            this.labelResult1.Text = "_result";
            this.labelResult1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PanelResult1
            // 
            this.PanelResult1.Location = new System.Drawing.Point(112, 54);
            this.PanelResult1.Name = "PanelResult1";
            this.PanelResult1.Size = new System.Drawing.Size(50, 48);
            // 
            // panelDevice4
            // 
            this.panelDevice4.BackColor = System.Drawing.SystemColors.Desktop;
            this.panelDevice4.Controls.Add(this.btn4Connect);
            this.panelDevice4.Controls.Add(this.btn4Zoom);
            this.panelDevice4.Controls.Add(this.labelResult4);
            this.panelDevice4.Controls.Add(this.PanelResult4);
            this.panelDevice4.Controls.Add(this.panelStatus4);
            this.panelDevice4.Controls.Add(this.panelProcess4);
            this.panelDevice4.Location = new System.Drawing.Point(400, 2);
            this.panelDevice4.Name = "panelDevice4";
            this.panelDevice4.Size = new System.Drawing.Size(397, 157);
            // 
            // labelResult4
            // 
            this.labelResult4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.labelResult4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelResult4.Location = new System.Drawing.Point(12, 64);
            this.labelResult4.Name = "labelResult4";
            this.labelResult4.Size = new System.Drawing.Size(94, 28);
            this.labelResult4.Text = "_result";
            this.labelResult4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PanelResult4
            // 
            this.PanelResult4.Location = new System.Drawing.Point(112, 54);
            this.PanelResult4.Name = "PanelResult4";
            this.PanelResult4.Size = new System.Drawing.Size(50, 48);
            // 
            // panelStatus4
            // 
            this.panelStatus4.BackColor = System.Drawing.Color.Navy;
            this.panelStatus4.Controls.Add(this.labelAlarmReasonValue4);
            this.panelStatus4.Controls.Add(this.labelStopReasonValue4);
            this.panelStatus4.Controls.Add(this.labelAlarmReason4);
            this.panelStatus4.Controls.Add(this.labelStopReason4);
            this.panelStatus4.Location = new System.Drawing.Point(3, 115);
            this.panelStatus4.Name = "panelStatus4";
            this.panelStatus4.Size = new System.Drawing.Size(389, 40);
            // 
            // labelAlarmReasonValue4
            // 
            this.labelAlarmReasonValue4.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelAlarmReasonValue4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReasonValue4.Location = new System.Drawing.Point(106, 22);
            this.labelAlarmReasonValue4.Name = "labelAlarmReasonValue4";
            this.labelAlarmReasonValue4.Size = new System.Drawing.Size(280, 16);
            // 
            // labelStopReasonValue4
            // 
            this.labelStopReasonValue4.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelStopReasonValue4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReasonValue4.Location = new System.Drawing.Point(106, 2);
            this.labelStopReasonValue4.Name = "labelStopReasonValue4";
            this.labelStopReasonValue4.Size = new System.Drawing.Size(280, 16);
            // 
            // labelAlarmReason4
            // 
            this.labelAlarmReason4.BackColor = System.Drawing.Color.Navy;
            this.labelAlarmReason4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReason4.ForeColor = System.Drawing.Color.White;
            this.labelAlarmReason4.Location = new System.Drawing.Point(2, 22);
            this.labelAlarmReason4.Name = "labelAlarmReason4";
            this.labelAlarmReason4.Size = new System.Drawing.Size(101, 16);
            this.labelAlarmReason4.Text = "_Alarmreason";
            this.labelAlarmReason4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopReason4
            // 
            this.labelStopReason4.BackColor = System.Drawing.Color.Navy;
            this.labelStopReason4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReason4.ForeColor = System.Drawing.Color.White;
            this.labelStopReason4.Location = new System.Drawing.Point(2, 2);
            this.labelStopReason4.Name = "labelStopReason4";
            this.labelStopReason4.Size = new System.Drawing.Size(101, 16);
            this.labelStopReason4.Text = "_Stopreason";
            this.labelStopReason4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelProcess4
            // 
            this.panelProcess4.BackColor = System.Drawing.Color.Navy;
            this.panelProcess4.Controls.Add(this.labelCHy4);
            this.panelProcess4.Controls.Add(this.labelCHx4);
            this.panelProcess4.Controls.Add(this.labelSampleY4);
            this.panelProcess4.Controls.Add(this.labelSampleX4);
            this.panelProcess4.Controls.Add(this.labelProcess4Number);
            this.panelProcess4.Controls.Add(this.labelProcess4);
            this.panelProcess4.Controls.Add(this.groupBoxDevice4Name);
            this.panelProcess4.Controls.Add(this.labelDevice4Name);
            this.panelProcess4.Location = new System.Drawing.Point(3, 3);
            this.panelProcess4.Name = "panelProcess4";
            this.panelProcess4.Size = new System.Drawing.Size(389, 39);
            // 
            // labelCHy4
            // 
            this.labelCHy4.BackColor = System.Drawing.Color.Navy;
            this.labelCHy4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHy4.ForeColor = System.Drawing.Color.White;
            this.labelCHy4.Location = new System.Drawing.Point(296, 2);
            this.labelCHy4.Name = "labelCHy4";
            this.labelCHy4.Size = new System.Drawing.Size(90, 14);
            this.labelCHy4.Text = "Y:";
            // 
            // labelCHx4
            // 
            this.labelCHx4.BackColor = System.Drawing.Color.Navy;
            this.labelCHx4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHx4.ForeColor = System.Drawing.Color.White;
            this.labelCHx4.Location = new System.Drawing.Point(198, 2);
            this.labelCHx4.Name = "labelCHx4";
            this.labelCHx4.Size = new System.Drawing.Size(90, 16);
            this.labelCHx4.Text = "X:";
            // 
            // labelSampleY4
            // 
            this.labelSampleY4.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleY4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleY4.Location = new System.Drawing.Point(296, 18);
            this.labelSampleY4.Name = "labelSampleY4";
            this.labelSampleY4.Size = new System.Drawing.Size(90, 16);
            this.labelSampleY4.Text = "sensor Y";
            // 
            // labelSampleX4
            // 
            this.labelSampleX4.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleX4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleX4.Location = new System.Drawing.Point(198, 18);
            this.labelSampleX4.Name = "labelSampleX4";
            this.labelSampleX4.Size = new System.Drawing.Size(90, 16);
            this.labelSampleX4.Text = "sensor X";
            // 
            // labelProcess4Number
            // 
            this.labelProcess4Number.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelProcess4Number.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess4Number.ForeColor = System.Drawing.Color.Black;
            this.labelProcess4Number.Location = new System.Drawing.Point(100, 18);
            this.labelProcess4Number.Name = "labelProcess4Number";
            this.labelProcess4Number.Size = new System.Drawing.Size(90, 16);
            this.labelProcess4Number.Text = "process";
            // 
            // labelProcess4
            // 
            this.labelProcess4.BackColor = System.Drawing.Color.Navy;
            this.labelProcess4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess4.ForeColor = System.Drawing.Color.White;
            this.labelProcess4.Location = new System.Drawing.Point(100, 2);
            this.labelProcess4.Name = "labelProcess4";
            this.labelProcess4.Size = new System.Drawing.Size(90, 16);
            this.labelProcess4.Text = "_Process";
            // 
            // groupBoxDevice4Name
            // 
            this.groupBoxDevice4Name.BackColor = System.Drawing.Color.Navy;
            this.groupBoxDevice4Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.groupBoxDevice4Name.ForeColor = System.Drawing.Color.White;
            this.groupBoxDevice4Name.Location = new System.Drawing.Point(2, 2);
            this.groupBoxDevice4Name.Name = "groupBoxDevice4Name";
            this.groupBoxDevice4Name.Size = new System.Drawing.Size(90, 16);
            this.groupBoxDevice4Name.Text = "_Device";
            // 
            // labelDevice4Name
            // 
            this.labelDevice4Name.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDevice4Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelDevice4Name.ForeColor = System.Drawing.Color.Black;
            this.labelDevice4Name.Location = new System.Drawing.Point(2, 18);
            this.labelDevice4Name.Name = "labelDevice4Name";
            this.labelDevice4Name.Size = new System.Drawing.Size(90, 16);
            this.labelDevice4Name.Text = "device";
            // 
            // panelDevice2
            // 
            this.panelDevice2.BackColor = System.Drawing.SystemColors.Desktop;
            this.panelDevice2.Controls.Add(this.btn2Connect);
            this.panelDevice2.Controls.Add(this.btn2Zoom);
            this.panelDevice2.Controls.Add(this.labelResult2);
            this.panelDevice2.Controls.Add(this.PanelResult2);
            this.panelDevice2.Controls.Add(this.panelStatus2);
            this.panelDevice2.Controls.Add(this.panelProcess2);
            this.panelDevice2.Location = new System.Drawing.Point(2, 161);
            this.panelDevice2.Name = "panelDevice2";
            this.panelDevice2.Size = new System.Drawing.Size(396, 157);
            // 
            // labelResult2
            // 
            this.labelResult2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.labelResult2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelResult2.Location = new System.Drawing.Point(12, 64);
            this.labelResult2.Name = "labelResult2";
            this.labelResult2.Size = new System.Drawing.Size(94, 28);
            this.labelResult2.Text = "_result";
            this.labelResult2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PanelResult2
            // 
            this.PanelResult2.Location = new System.Drawing.Point(112, 54);
            this.PanelResult2.Name = "PanelResult2";
            this.PanelResult2.Size = new System.Drawing.Size(50, 48);
            // 
            // panelStatus2
            // 
            this.panelStatus2.BackColor = System.Drawing.Color.Navy;
            this.panelStatus2.Controls.Add(this.labelAlarmReasonValue2);
            this.panelStatus2.Controls.Add(this.labelStopReasonValue2);
            this.panelStatus2.Controls.Add(this.labelAlarmReason2);
            this.panelStatus2.Controls.Add(this.labelStopReason2);
            this.panelStatus2.Location = new System.Drawing.Point(3, 115);
            this.panelStatus2.Name = "panelStatus2";
            this.panelStatus2.Size = new System.Drawing.Size(389, 40);
            // 
            // labelAlarmReasonValue2
            // 
            this.labelAlarmReasonValue2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelAlarmReasonValue2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReasonValue2.Location = new System.Drawing.Point(106, 22);
            this.labelAlarmReasonValue2.Name = "labelAlarmReasonValue2";
            this.labelAlarmReasonValue2.Size = new System.Drawing.Size(280, 16);
            // 
            // labelStopReasonValue2
            // 
            this.labelStopReasonValue2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelStopReasonValue2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReasonValue2.Location = new System.Drawing.Point(106, 2);
            this.labelStopReasonValue2.Name = "labelStopReasonValue2";
            this.labelStopReasonValue2.Size = new System.Drawing.Size(280, 16);
            // 
            // labelAlarmReason2
            // 
            this.labelAlarmReason2.BackColor = System.Drawing.Color.Navy;
            this.labelAlarmReason2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReason2.ForeColor = System.Drawing.Color.White;
            this.labelAlarmReason2.Location = new System.Drawing.Point(2, 22);
            this.labelAlarmReason2.Name = "labelAlarmReason2";
            this.labelAlarmReason2.Size = new System.Drawing.Size(101, 16);
            this.labelAlarmReason2.Text = "_Alarmreason";
            this.labelAlarmReason2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopReason2
            // 
            this.labelStopReason2.BackColor = System.Drawing.Color.Navy;
            this.labelStopReason2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReason2.ForeColor = System.Drawing.Color.White;
            this.labelStopReason2.Location = new System.Drawing.Point(2, 2);
            this.labelStopReason2.Name = "labelStopReason2";
            this.labelStopReason2.Size = new System.Drawing.Size(101, 16);
            this.labelStopReason2.Text = "_Stopreason";
            this.labelStopReason2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelProcess2
            // 
            this.panelProcess2.BackColor = System.Drawing.Color.Navy;
            this.panelProcess2.Controls.Add(this.labelCHy2);
            this.panelProcess2.Controls.Add(this.labelCHx2);
            this.panelProcess2.Controls.Add(this.labelSampleY2);
            this.panelProcess2.Controls.Add(this.labelSampleX2);
            this.panelProcess2.Controls.Add(this.labelProcess2Number);
            this.panelProcess2.Controls.Add(this.labelProcess2);
            this.panelProcess2.Controls.Add(this.groupBoxDevice2Name);
            this.panelProcess2.Controls.Add(this.labelDevice2Name);
            this.panelProcess2.Location = new System.Drawing.Point(3, 3);
            this.panelProcess2.Name = "panelProcess2";
            this.panelProcess2.Size = new System.Drawing.Size(389, 39);
            // 
            // labelCHy2
            // 
            this.labelCHy2.BackColor = System.Drawing.Color.Navy;
            this.labelCHy2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHy2.ForeColor = System.Drawing.Color.White;
            this.labelCHy2.Location = new System.Drawing.Point(296, 2);
            this.labelCHy2.Name = "labelCHy2";
            this.labelCHy2.Size = new System.Drawing.Size(90, 14);
            this.labelCHy2.Text = "Y:";
            // 
            // labelCHx2
            // 
            this.labelCHx2.BackColor = System.Drawing.Color.Navy;
            this.labelCHx2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHx2.ForeColor = System.Drawing.Color.White;
            this.labelCHx2.Location = new System.Drawing.Point(198, 2);
            this.labelCHx2.Name = "labelCHx2";
            this.labelCHx2.Size = new System.Drawing.Size(90, 16);
            this.labelCHx2.Text = "X:";
            // 
            // labelSampleY2
            // 
            this.labelSampleY2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleY2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleY2.Location = new System.Drawing.Point(296, 18);
            this.labelSampleY2.Name = "labelSampleY2";
            this.labelSampleY2.Size = new System.Drawing.Size(90, 16);
            this.labelSampleY2.Text = "sensor Y";
            // 
            // labelSampleX2
            // 
            this.labelSampleX2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleX2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleX2.Location = new System.Drawing.Point(198, 18);
            this.labelSampleX2.Name = "labelSampleX2";
            this.labelSampleX2.Size = new System.Drawing.Size(90, 16);
            this.labelSampleX2.Text = "sensor X";
            // 
            // labelProcess2Number
            // 
            this.labelProcess2Number.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelProcess2Number.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess2Number.ForeColor = System.Drawing.Color.Black;
            this.labelProcess2Number.Location = new System.Drawing.Point(100, 18);
            this.labelProcess2Number.Name = "labelProcess2Number";
            this.labelProcess2Number.Size = new System.Drawing.Size(90, 16);
            this.labelProcess2Number.Text = "process";
            // 
            // labelProcess2
            // 
            this.labelProcess2.BackColor = System.Drawing.Color.Navy;
            this.labelProcess2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess2.ForeColor = System.Drawing.Color.White;
            this.labelProcess2.Location = new System.Drawing.Point(100, 2);
            this.labelProcess2.Name = "labelProcess2";
            this.labelProcess2.Size = new System.Drawing.Size(90, 16);
            this.labelProcess2.Text = "_Process";
            // 
            // groupBoxDevice2Name
            // 
            this.groupBoxDevice2Name.BackColor = System.Drawing.Color.Navy;
            this.groupBoxDevice2Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.groupBoxDevice2Name.ForeColor = System.Drawing.Color.White;
            this.groupBoxDevice2Name.Location = new System.Drawing.Point(2, 2);
            this.groupBoxDevice2Name.Name = "groupBoxDevice2Name";
            this.groupBoxDevice2Name.Size = new System.Drawing.Size(90, 16);
            this.groupBoxDevice2Name.Text = "_Device";
            // 
            // labelDevice2Name
            // 
            this.labelDevice2Name.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDevice2Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelDevice2Name.ForeColor = System.Drawing.Color.Black;
            this.labelDevice2Name.Location = new System.Drawing.Point(2, 18);
            this.labelDevice2Name.Name = "labelDevice2Name";
            this.labelDevice2Name.Size = new System.Drawing.Size(90, 16);
            this.labelDevice2Name.Text = "device";
            // 
            // panelDevice3
            // 
            this.panelDevice3.BackColor = System.Drawing.SystemColors.Desktop;
            this.panelDevice3.Controls.Add(this.btn3Connect);
            this.panelDevice3.Controls.Add(this.btn3Zoom);
            this.panelDevice3.Controls.Add(this.labelResult3);
            this.panelDevice3.Controls.Add(this.PanelResult3);
            this.panelDevice3.Controls.Add(this.panelStatus3);
            this.panelDevice3.Controls.Add(this.panelProcess3);
            this.panelDevice3.Location = new System.Drawing.Point(2, 320);
            this.panelDevice3.Name = "panelDevice3";
            this.panelDevice3.Size = new System.Drawing.Size(396, 157);
            // 
            // labelResult3
            // 
            this.labelResult3.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.labelResult3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelResult3.Location = new System.Drawing.Point(12, 64);
            this.labelResult3.Name = "labelResult3";
            this.labelResult3.Size = new System.Drawing.Size(94, 28);
            this.labelResult3.Text = "_result";
            this.labelResult3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PanelResult3
            // 
            this.PanelResult3.Location = new System.Drawing.Point(112, 54);
            this.PanelResult3.Name = "PanelResult3";
            this.PanelResult3.Size = new System.Drawing.Size(50, 48);
            // 
            // panelStatus3
            // 
            this.panelStatus3.BackColor = System.Drawing.Color.Navy;
            this.panelStatus3.Controls.Add(this.labelAlarmReasonValue3);
            this.panelStatus3.Controls.Add(this.labelStopReasonValue3);
            this.panelStatus3.Controls.Add(this.labelAlarmReason3);
            this.panelStatus3.Controls.Add(this.labelStopReason3);
            this.panelStatus3.Location = new System.Drawing.Point(3, 115);
            this.panelStatus3.Name = "panelStatus3";
            this.panelStatus3.Size = new System.Drawing.Size(389, 40);
            // 
            // labelAlarmReasonValue3
            // 
            this.labelAlarmReasonValue3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelAlarmReasonValue3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReasonValue3.Location = new System.Drawing.Point(106, 22);
            this.labelAlarmReasonValue3.Name = "labelAlarmReasonValue3";
            this.labelAlarmReasonValue3.Size = new System.Drawing.Size(280, 16);
            // 
            // labelStopReasonValue3
            // 
            this.labelStopReasonValue3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelStopReasonValue3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReasonValue3.Location = new System.Drawing.Point(106, 2);
            this.labelStopReasonValue3.Name = "labelStopReasonValue3";
            this.labelStopReasonValue3.Size = new System.Drawing.Size(280, 16);
            // 
            // labelAlarmReason3
            // 
            this.labelAlarmReason3.BackColor = System.Drawing.Color.Navy;
            this.labelAlarmReason3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReason3.ForeColor = System.Drawing.Color.White;
            this.labelAlarmReason3.Location = new System.Drawing.Point(2, 22);
            this.labelAlarmReason3.Name = "labelAlarmReason3";
            this.labelAlarmReason3.Size = new System.Drawing.Size(101, 16);
            this.labelAlarmReason3.Text = "_Alarmreason";
            this.labelAlarmReason3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopReason3
            // 
            this.labelStopReason3.BackColor = System.Drawing.Color.Navy;
            this.labelStopReason3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReason3.ForeColor = System.Drawing.Color.White;
            this.labelStopReason3.Location = new System.Drawing.Point(2, 2);
            this.labelStopReason3.Name = "labelStopReason3";
            this.labelStopReason3.Size = new System.Drawing.Size(101, 16);
            this.labelStopReason3.Text = "_Stopreason";
            this.labelStopReason3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelProcess3
            // 
            this.panelProcess3.BackColor = System.Drawing.Color.Navy;
            this.panelProcess3.Controls.Add(this.labelCHy3);
            this.panelProcess3.Controls.Add(this.labelCHx3);
            this.panelProcess3.Controls.Add(this.labelSampleY3);
            this.panelProcess3.Controls.Add(this.labelSampleX3);
            this.panelProcess3.Controls.Add(this.labelProcess3Number);
            this.panelProcess3.Controls.Add(this.labelProcess3);
            this.panelProcess3.Controls.Add(this.groupBoxDevice3Name);
            this.panelProcess3.Controls.Add(this.labelDevice3Name);
            this.panelProcess3.Location = new System.Drawing.Point(3, 3);
            this.panelProcess3.Name = "panelProcess3";
            this.panelProcess3.Size = new System.Drawing.Size(389, 39);
            // 
            // labelCHy3
            // 
            this.labelCHy3.BackColor = System.Drawing.Color.Navy;
            this.labelCHy3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHy3.ForeColor = System.Drawing.Color.White;
            this.labelCHy3.Location = new System.Drawing.Point(296, 2);
            this.labelCHy3.Name = "labelCHy3";
            this.labelCHy3.Size = new System.Drawing.Size(90, 14);
            this.labelCHy3.Text = "Y:";
            // 
            // labelCHx3
            // 
            this.labelCHx3.BackColor = System.Drawing.Color.Navy;
            this.labelCHx3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHx3.ForeColor = System.Drawing.Color.White;
            this.labelCHx3.Location = new System.Drawing.Point(198, 2);
            this.labelCHx3.Name = "labelCHx3";
            this.labelCHx3.Size = new System.Drawing.Size(90, 16);
            this.labelCHx3.Text = "X:";
            // 
            // labelSampleY3
            // 
            this.labelSampleY3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleY3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleY3.Location = new System.Drawing.Point(296, 18);
            this.labelSampleY3.Name = "labelSampleY3";
            this.labelSampleY3.Size = new System.Drawing.Size(90, 16);
            this.labelSampleY3.Text = "sensor Y";
            // 
            // labelSampleX3
            // 
            this.labelSampleX3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleX3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleX3.Location = new System.Drawing.Point(198, 18);
            this.labelSampleX3.Name = "labelSampleX3";
            this.labelSampleX3.Size = new System.Drawing.Size(90, 16);
            this.labelSampleX3.Text = "sensor X";
            // 
            // labelProcess3Number
            // 
            this.labelProcess3Number.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelProcess3Number.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess3Number.ForeColor = System.Drawing.Color.Black;
            this.labelProcess3Number.Location = new System.Drawing.Point(100, 18);
            this.labelProcess3Number.Name = "labelProcess3Number";
            this.labelProcess3Number.Size = new System.Drawing.Size(90, 16);
            this.labelProcess3Number.Text = "process";
            // 
            // labelProcess3
            // 
            this.labelProcess3.BackColor = System.Drawing.Color.Navy;
            this.labelProcess3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess3.ForeColor = System.Drawing.Color.White;
            this.labelProcess3.Location = new System.Drawing.Point(100, 2);
            this.labelProcess3.Name = "labelProcess3";
            this.labelProcess3.Size = new System.Drawing.Size(90, 16);
            this.labelProcess3.Text = "_Process";
            // 
            // groupBoxDevice3Name
            // 
            this.groupBoxDevice3Name.BackColor = System.Drawing.Color.Navy;
            this.groupBoxDevice3Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.groupBoxDevice3Name.ForeColor = System.Drawing.Color.White;
            this.groupBoxDevice3Name.Location = new System.Drawing.Point(2, 2);
            this.groupBoxDevice3Name.Name = "groupBoxDevice3Name";
            this.groupBoxDevice3Name.Size = new System.Drawing.Size(90, 16);
            this.groupBoxDevice3Name.Text = "_Device";
            // 
            // labelDevice3Name
            // 
            this.labelDevice3Name.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDevice3Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelDevice3Name.ForeColor = System.Drawing.Color.Black;
            this.labelDevice3Name.Location = new System.Drawing.Point(2, 18);
            this.labelDevice3Name.Name = "labelDevice3Name";
            this.labelDevice3Name.Size = new System.Drawing.Size(90, 16);
            this.labelDevice3Name.Text = "device";
            // 
            // panelDevice5
            // 
            this.panelDevice5.BackColor = System.Drawing.SystemColors.Desktop;
            this.panelDevice5.Controls.Add(this.btn5Connect);
            this.panelDevice5.Controls.Add(this.btn5Zoom);
            this.panelDevice5.Controls.Add(this.labelResult5);
            this.panelDevice5.Controls.Add(this.PanelResult5);
            this.panelDevice5.Controls.Add(this.panelStatus5);
            this.panelDevice5.Controls.Add(this.panelProcess5);
            this.panelDevice5.Location = new System.Drawing.Point(400, 161);
            this.panelDevice5.Name = "panelDevice5";
            this.panelDevice5.Size = new System.Drawing.Size(397, 157);
            // 
            // labelResult5
            // 
            this.labelResult5.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.labelResult5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelResult5.Location = new System.Drawing.Point(12, 64);
            this.labelResult5.Name = "labelResult5";
            this.labelResult5.Size = new System.Drawing.Size(94, 28);
            this.labelResult5.Text = "_result";
            this.labelResult5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PanelResult5
            // 
            this.PanelResult5.Location = new System.Drawing.Point(112, 54);
            this.PanelResult5.Name = "PanelResult5";
            this.PanelResult5.Size = new System.Drawing.Size(50, 48);
            // 
            // panelStatus5
            // 
            this.panelStatus5.BackColor = System.Drawing.Color.Navy;
            this.panelStatus5.Controls.Add(this.labelAlarmReasonValue5);
            this.panelStatus5.Controls.Add(this.labelStopReasonValue5);
            this.panelStatus5.Controls.Add(this.labelAlarmReason5);
            this.panelStatus5.Controls.Add(this.labelStopReason5);
            this.panelStatus5.Location = new System.Drawing.Point(3, 115);
            this.panelStatus5.Name = "panelStatus5";
            this.panelStatus5.Size = new System.Drawing.Size(389, 40);
            // 
            // labelAlarmReasonValue5
            // 
            this.labelAlarmReasonValue5.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelAlarmReasonValue5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReasonValue5.Location = new System.Drawing.Point(106, 22);
            this.labelAlarmReasonValue5.Name = "labelAlarmReasonValue5";
            this.labelAlarmReasonValue5.Size = new System.Drawing.Size(280, 16);
            // 
            // labelStopReasonValue5
            // 
            this.labelStopReasonValue5.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelStopReasonValue5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReasonValue5.Location = new System.Drawing.Point(106, 2);
            this.labelStopReasonValue5.Name = "labelStopReasonValue5";
            this.labelStopReasonValue5.Size = new System.Drawing.Size(280, 16);
            // 
            // labelAlarmReason5
            // 
            this.labelAlarmReason5.BackColor = System.Drawing.Color.Navy;
            this.labelAlarmReason5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReason5.ForeColor = System.Drawing.Color.White;
            this.labelAlarmReason5.Location = new System.Drawing.Point(2, 22);
            this.labelAlarmReason5.Name = "labelAlarmReason5";
            this.labelAlarmReason5.Size = new System.Drawing.Size(101, 16);
            this.labelAlarmReason5.Text = "_Alarmreason";
            this.labelAlarmReason5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopReason5
            // 
            this.labelStopReason5.BackColor = System.Drawing.Color.Navy;
            this.labelStopReason5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReason5.ForeColor = System.Drawing.Color.White;
            this.labelStopReason5.Location = new System.Drawing.Point(2, 2);
            this.labelStopReason5.Name = "labelStopReason5";
            this.labelStopReason5.Size = new System.Drawing.Size(101, 16);
            this.labelStopReason5.Text = "_Stopreason";
            this.labelStopReason5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelProcess5
            // 
            this.panelProcess5.BackColor = System.Drawing.Color.Navy;
            this.panelProcess5.Controls.Add(this.labelCHy5);
            this.panelProcess5.Controls.Add(this.labelCHx5);
            this.panelProcess5.Controls.Add(this.labelSampleY5);
            this.panelProcess5.Controls.Add(this.labelSampleX5);
            this.panelProcess5.Controls.Add(this.labelProcess5Number);
            this.panelProcess5.Controls.Add(this.labelProcess5);
            this.panelProcess5.Controls.Add(this.groupBoxDevice5Name);
            this.panelProcess5.Controls.Add(this.labelDevice5Name);
            this.panelProcess5.Location = new System.Drawing.Point(3, 3);
            this.panelProcess5.Name = "panelProcess5";
            this.panelProcess5.Size = new System.Drawing.Size(389, 39);
            // 
            // labelCHy5
            // 
            this.labelCHy5.BackColor = System.Drawing.Color.Navy;
            this.labelCHy5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHy5.ForeColor = System.Drawing.Color.White;
            this.labelCHy5.Location = new System.Drawing.Point(296, 2);
            this.labelCHy5.Name = "labelCHy5";
            this.labelCHy5.Size = new System.Drawing.Size(90, 14);
            this.labelCHy5.Text = "Y:";
            // 
            // labelCHx5
            // 
            this.labelCHx5.BackColor = System.Drawing.Color.Navy;
            this.labelCHx5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHx5.ForeColor = System.Drawing.Color.White;
            this.labelCHx5.Location = new System.Drawing.Point(198, 2);
            this.labelCHx5.Name = "labelCHx5";
            this.labelCHx5.Size = new System.Drawing.Size(90, 16);
            this.labelCHx5.Text = "X:";
            // 
            // labelSampleY5
            // 
            this.labelSampleY5.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleY5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleY5.Location = new System.Drawing.Point(296, 18);
            this.labelSampleY5.Name = "labelSampleY5";
            this.labelSampleY5.Size = new System.Drawing.Size(90, 16);
            this.labelSampleY5.Text = "sensor Y";
            // 
            // labelSampleX5
            // 
            this.labelSampleX5.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleX5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleX5.Location = new System.Drawing.Point(198, 18);
            this.labelSampleX5.Name = "labelSampleX5";
            this.labelSampleX5.Size = new System.Drawing.Size(90, 16);
            this.labelSampleX5.Text = "sensor X";
            // 
            // labelProcess5Number
            // 
            this.labelProcess5Number.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelProcess5Number.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess5Number.ForeColor = System.Drawing.Color.Black;
            this.labelProcess5Number.Location = new System.Drawing.Point(100, 18);
            this.labelProcess5Number.Name = "labelProcess5Number";
            this.labelProcess5Number.Size = new System.Drawing.Size(90, 16);
            this.labelProcess5Number.Text = "process";
            // 
            // labelProcess5
            // 
            this.labelProcess5.BackColor = System.Drawing.Color.Navy;
            this.labelProcess5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess5.ForeColor = System.Drawing.Color.White;
            this.labelProcess5.Location = new System.Drawing.Point(100, 2);
            this.labelProcess5.Name = "labelProcess5";
            this.labelProcess5.Size = new System.Drawing.Size(90, 16);
            this.labelProcess5.Text = "_Process";
            // 
            // groupBoxDevice5Name
            // 
            this.groupBoxDevice5Name.BackColor = System.Drawing.Color.Navy;
            this.groupBoxDevice5Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.groupBoxDevice5Name.ForeColor = System.Drawing.Color.White;
            this.groupBoxDevice5Name.Location = new System.Drawing.Point(2, 2);
            this.groupBoxDevice5Name.Name = "groupBoxDevice5Name";
            this.groupBoxDevice5Name.Size = new System.Drawing.Size(90, 16);
            this.groupBoxDevice5Name.Text = "_Device";
            // 
            // labelDevice5Name
            // 
            this.labelDevice5Name.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDevice5Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelDevice5Name.ForeColor = System.Drawing.Color.Black;
            this.labelDevice5Name.Location = new System.Drawing.Point(2, 18);
            this.labelDevice5Name.Name = "labelDevice5Name";
            this.labelDevice5Name.Size = new System.Drawing.Size(90, 16);
            this.labelDevice5Name.Text = "device";
            // 
            // panelDevice6
            // 
            this.panelDevice6.BackColor = System.Drawing.SystemColors.Desktop;
            this.panelDevice6.Controls.Add(this.btn6Connect);
            this.panelDevice6.Controls.Add(this.btn6Zoom);
            this.panelDevice6.Controls.Add(this.labelResult6);
            this.panelDevice6.Controls.Add(this.PanelResult6);
            this.panelDevice6.Controls.Add(this.panelStatus6);
            this.panelDevice6.Controls.Add(this.panelProcess6);
            this.panelDevice6.Location = new System.Drawing.Point(400, 320);
            this.panelDevice6.Name = "panelDevice6";
            this.panelDevice6.Size = new System.Drawing.Size(397, 157);
            // 
            // labelResult6
            // 
            this.labelResult6.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.labelResult6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelResult6.Location = new System.Drawing.Point(12, 64);
            this.labelResult6.Name = "labelResult6";
            this.labelResult6.Size = new System.Drawing.Size(94, 28);
            this.labelResult6.Text = "_result";
            this.labelResult6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PanelResult6
            // 
            this.PanelResult6.Location = new System.Drawing.Point(112, 54);
            this.PanelResult6.Name = "PanelResult6";
            this.PanelResult6.Size = new System.Drawing.Size(50, 48);
            // 
            // panelStatus6
            // 
            this.panelStatus6.BackColor = System.Drawing.Color.Navy;
            this.panelStatus6.Controls.Add(this.labelAlarmReasonValue6);
            this.panelStatus6.Controls.Add(this.labelStopReasonValue6);
            this.panelStatus6.Controls.Add(this.labelAlarmReason6);
            this.panelStatus6.Controls.Add(this.labelStopReason6);
            this.panelStatus6.Location = new System.Drawing.Point(3, 115);
            this.panelStatus6.Name = "panelStatus6";
            this.panelStatus6.Size = new System.Drawing.Size(389, 40);
            // 
            // labelAlarmReasonValue6
            // 
            this.labelAlarmReasonValue6.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelAlarmReasonValue6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReasonValue6.Location = new System.Drawing.Point(106, 22);
            this.labelAlarmReasonValue6.Name = "labelAlarmReasonValue6";
            this.labelAlarmReasonValue6.Size = new System.Drawing.Size(280, 16);
            // 
            // labelStopReasonValue6
            // 
            this.labelStopReasonValue6.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelStopReasonValue6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReasonValue6.Location = new System.Drawing.Point(106, 2);
            this.labelStopReasonValue6.Name = "labelStopReasonValue6";
            this.labelStopReasonValue6.Size = new System.Drawing.Size(280, 16);
            // 
            // labelAlarmReason6
            // 
            this.labelAlarmReason6.BackColor = System.Drawing.Color.Navy;
            this.labelAlarmReason6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelAlarmReason6.ForeColor = System.Drawing.Color.White;
            this.labelAlarmReason6.Location = new System.Drawing.Point(2, 22);
            this.labelAlarmReason6.Name = "labelAlarmReason6";
            this.labelAlarmReason6.Size = new System.Drawing.Size(101, 16);
            this.labelAlarmReason6.Text = "_Alarmreason";
            this.labelAlarmReason6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopReason6
            // 
            this.labelStopReason6.BackColor = System.Drawing.Color.Navy;
            this.labelStopReason6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStopReason6.ForeColor = System.Drawing.Color.White;
            this.labelStopReason6.Location = new System.Drawing.Point(2, 2);
            this.labelStopReason6.Name = "labelStopReason6";
            this.labelStopReason6.Size = new System.Drawing.Size(101, 16);
            this.labelStopReason6.Text = "_Stopreason";
            this.labelStopReason6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelProcess6
            // 
            this.panelProcess6.BackColor = System.Drawing.Color.Navy;
            this.panelProcess6.Controls.Add(this.labelCHy6);
            this.panelProcess6.Controls.Add(this.labelCHx6);
            this.panelProcess6.Controls.Add(this.labelSampleY6);
            this.panelProcess6.Controls.Add(this.labelSampleX6);
            this.panelProcess6.Controls.Add(this.labelProcess6Number);
            this.panelProcess6.Controls.Add(this.labelProcess6);
            this.panelProcess6.Controls.Add(this.groupBoxDevice6Name);
            this.panelProcess6.Controls.Add(this.labelDevice6Name);
            this.panelProcess6.Location = new System.Drawing.Point(3, 3);
            this.panelProcess6.Name = "panelProcess6";
            this.panelProcess6.Size = new System.Drawing.Size(389, 39);
            // 
            // labelCHy6
            // 
            this.labelCHy6.BackColor = System.Drawing.Color.Navy;
            this.labelCHy6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHy6.ForeColor = System.Drawing.Color.White;
            this.labelCHy6.Location = new System.Drawing.Point(296, 2);
            this.labelCHy6.Name = "labelCHy6";
            this.labelCHy6.Size = new System.Drawing.Size(90, 14);
            this.labelCHy6.Text = "Y:";
            // 
            // labelCHx6
            // 
            this.labelCHx6.BackColor = System.Drawing.Color.Navy;
            this.labelCHx6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHx6.ForeColor = System.Drawing.Color.White;
            this.labelCHx6.Location = new System.Drawing.Point(198, 2);
            this.labelCHx6.Name = "labelCHx6";
            this.labelCHx6.Size = new System.Drawing.Size(90, 16);
            this.labelCHx6.Text = "X:";
            // 
            // labelSampleY6
            // 
            this.labelSampleY6.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleY6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleY6.Location = new System.Drawing.Point(296, 18);
            this.labelSampleY6.Name = "labelSampleY6";
            this.labelSampleY6.Size = new System.Drawing.Size(90, 16);
            this.labelSampleY6.Text = "sensor Y";
            // 
            // labelSampleX6
            // 
            this.labelSampleX6.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleX6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelSampleX6.Location = new System.Drawing.Point(198, 18);
            this.labelSampleX6.Name = "labelSampleX6";
            this.labelSampleX6.Size = new System.Drawing.Size(90, 16);
            this.labelSampleX6.Text = "sensor X";
            // 
            // labelProcess6Number
            // 
            this.labelProcess6Number.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelProcess6Number.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess6Number.ForeColor = System.Drawing.Color.Black;
            this.labelProcess6Number.Location = new System.Drawing.Point(100, 18);
            this.labelProcess6Number.Name = "labelProcess6Number";
            this.labelProcess6Number.Size = new System.Drawing.Size(90, 16);
            this.labelProcess6Number.Text = "process";
            // 
            // labelProcess6
            // 
            this.labelProcess6.BackColor = System.Drawing.Color.Navy;
            this.labelProcess6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess6.ForeColor = System.Drawing.Color.White;
            this.labelProcess6.Location = new System.Drawing.Point(100, 2);
            this.labelProcess6.Name = "labelProcess6";
            this.labelProcess6.Size = new System.Drawing.Size(90, 16);
            this.labelProcess6.Text = "_Process";
            // 
            // groupBoxDevice6Name
            // 
            this.groupBoxDevice6Name.BackColor = System.Drawing.Color.Navy;
            this.groupBoxDevice6Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.groupBoxDevice6Name.ForeColor = System.Drawing.Color.White;
            this.groupBoxDevice6Name.Location = new System.Drawing.Point(2, 2);
            this.groupBoxDevice6Name.Name = "groupBoxDevice6Name";
            this.groupBoxDevice6Name.Size = new System.Drawing.Size(90, 16);
            this.groupBoxDevice6Name.Text = "_Device";
            // 
            // labelDevice6Name
            // 
            this.labelDevice6Name.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDevice6Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelDevice6Name.ForeColor = System.Drawing.Color.Black;
            this.labelDevice6Name.Location = new System.Drawing.Point(2, 18);
            this.labelDevice6Name.Name = "labelDevice6Name";
            this.labelDevice6Name.Size = new System.Drawing.Size(90, 16);
            this.labelDevice6Name.Text = "device";
            // 
            // timerUpdateDevice
            // 
            this.timerUpdateDevice.Tick += new System.EventHandler(this.timerUpdateDevice_Tick);
            // 
            // TimerSplashScreen
            // 
            this.TimerSplashScreen.Interval = 2000;
            this.TimerSplashScreen.Tick += new System.EventHandler(this.TimerSplashScreen_Tick);
            // 
            // btn6Connect
            // 
            this.btn6Connect.AutoTransparent = false;
            this.btn6Connect.BorderCornerSize = 1;
            this.btn6Connect.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn6Connect.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn6Connect.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn6Connect.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn6Connect.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn6Connect.ImageDefault")));
            this.btn6Connect.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn6Connect.ImageDisabled")));
            this.btn6Connect.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn6Connect.ImagePressed")));
            this.btn6Connect.Location = new System.Drawing.Point(282, 54);
            this.btn6Connect.Name = "btn6Connect";
            this.btn6Connect.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn6Connect.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn6Connect.PressedForeColor = System.Drawing.Color.White;
            this.btn6Connect.Size = new System.Drawing.Size(110, 48);
            this.btn6Connect.TabIndex = 254;
            this.btn6Connect.TabStop = false;
            this.btn6Connect.Text = "_btn6Connect";
            this.btn6Connect.Click += new System.EventHandler(this.btn6Connect_Click);
            // 
            // btn6Zoom
            // 
            this.btn6Zoom.AutoTransparent = false;
            this.btn6Zoom.BorderCornerSize = 1;
            this.btn6Zoom.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn6Zoom.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn6Zoom.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn6Zoom.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn6Zoom.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn6Zoom.ImageDefault")));
            this.btn6Zoom.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn6Zoom.ImageDisabled")));
            this.btn6Zoom.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn6Zoom.ImagePressed")));
            this.btn6Zoom.Location = new System.Drawing.Point(166, 54);
            this.btn6Zoom.Name = "btn6Zoom";
            this.btn6Zoom.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn6Zoom.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn6Zoom.PressedForeColor = System.Drawing.Color.White;
            this.btn6Zoom.Size = new System.Drawing.Size(110, 48);
            this.btn6Zoom.TabIndex = 253;
            this.btn6Zoom.TabStop = false;
            this.btn6Zoom.Text = "_btn6Zoom";
            this.btn6Zoom.Click += new System.EventHandler(this.btn6Zoom_Click);
            // 
            // btn5Connect
            // 
            this.btn5Connect.AutoTransparent = false;
            this.btn5Connect.BorderCornerSize = 1;
            this.btn5Connect.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn5Connect.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn5Connect.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn5Connect.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn5Connect.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn5Connect.ImageDefault")));
            this.btn5Connect.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn5Connect.ImageDisabled")));
            this.btn5Connect.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn5Connect.ImagePressed")));
            this.btn5Connect.Location = new System.Drawing.Point(282, 54);
            this.btn5Connect.Name = "btn5Connect";
            this.btn5Connect.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn5Connect.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn5Connect.PressedForeColor = System.Drawing.Color.White;
            this.btn5Connect.Size = new System.Drawing.Size(110, 48);
            this.btn5Connect.TabIndex = 253;
            this.btn5Connect.TabStop = false;
            this.btn5Connect.Text = "_btn5Connect";
            this.btn5Connect.Click += new System.EventHandler(this.btn5Connect_Click);
            // 
            // btn5Zoom
            // 
            this.btn5Zoom.AutoTransparent = false;
            this.btn5Zoom.BorderCornerSize = 1;
            this.btn5Zoom.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn5Zoom.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn5Zoom.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn5Zoom.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn5Zoom.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn5Zoom.ImageDefault")));
            this.btn5Zoom.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn5Zoom.ImageDisabled")));
            this.btn5Zoom.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn5Zoom.ImagePressed")));
            this.btn5Zoom.Location = new System.Drawing.Point(166, 54);
            this.btn5Zoom.Name = "btn5Zoom";
            this.btn5Zoom.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn5Zoom.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn5Zoom.PressedForeColor = System.Drawing.Color.White;
            this.btn5Zoom.Size = new System.Drawing.Size(110, 48);
            this.btn5Zoom.TabIndex = 252;
            this.btn5Zoom.TabStop = false;
            this.btn5Zoom.Text = "_btn5Zoom";
            this.btn5Zoom.Click += new System.EventHandler(this.btn5Zoom_Click);
            // 
            // btn3Connect
            // 
            this.btn3Connect.AutoTransparent = false;
            this.btn3Connect.BorderCornerSize = 1;
            this.btn3Connect.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn3Connect.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn3Connect.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn3Connect.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn3Connect.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn3Connect.ImageDefault")));
            this.btn3Connect.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn3Connect.ImageDisabled")));
            this.btn3Connect.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn3Connect.ImagePressed")));
            this.btn3Connect.Location = new System.Drawing.Point(282, 54);
            this.btn3Connect.Name = "btn3Connect";
            this.btn3Connect.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn3Connect.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn3Connect.PressedForeColor = System.Drawing.Color.White;
            this.btn3Connect.Size = new System.Drawing.Size(110, 48);
            this.btn3Connect.TabIndex = 251;
            this.btn3Connect.TabStop = false;
            this.btn3Connect.Text = "_btn3Connect";
            this.btn3Connect.Click += new System.EventHandler(this.btn3Connect_Click);
            // 
            // btn3Zoom
            // 
            this.btn3Zoom.AutoTransparent = false;
            this.btn3Zoom.BorderCornerSize = 1;
            this.btn3Zoom.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn3Zoom.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn3Zoom.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn3Zoom.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn3Zoom.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn3Zoom.ImageDefault")));
            this.btn3Zoom.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn3Zoom.ImageDisabled")));
            this.btn3Zoom.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn3Zoom.ImagePressed")));
            this.btn3Zoom.Location = new System.Drawing.Point(166, 54);
            this.btn3Zoom.Name = "btn3Zoom";
            this.btn3Zoom.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn3Zoom.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn3Zoom.PressedForeColor = System.Drawing.Color.White;
            this.btn3Zoom.Size = new System.Drawing.Size(110, 48);
            this.btn3Zoom.TabIndex = 250;
            this.btn3Zoom.TabStop = false;
            this.btn3Zoom.Text = "_btn3Zoom";
            this.btn3Zoom.Click += new System.EventHandler(this.btn3Zoom_Click);
            // 
            // btn2Connect
            // 
            this.btn2Connect.AutoTransparent = false;
            this.btn2Connect.BorderCornerSize = 1;
            this.btn2Connect.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn2Connect.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn2Connect.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn2Connect.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn2Connect.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn2Connect.ImageDefault")));
            this.btn2Connect.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn2Connect.ImageDisabled")));
            this.btn2Connect.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn2Connect.ImagePressed")));
            this.btn2Connect.Location = new System.Drawing.Point(282, 54);
            this.btn2Connect.Name = "btn2Connect";
            this.btn2Connect.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn2Connect.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn2Connect.PressedForeColor = System.Drawing.Color.White;
            this.btn2Connect.Size = new System.Drawing.Size(110, 48);
            this.btn2Connect.TabIndex = 250;
            this.btn2Connect.TabStop = false;
            this.btn2Connect.Text = "_btn2Connect";
            this.btn2Connect.Click += new System.EventHandler(this.btn2Connect_Click);
            // 
            // btn2Zoom
            // 
            this.btn2Zoom.AutoTransparent = false;
            this.btn2Zoom.BorderCornerSize = 1;
            this.btn2Zoom.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn2Zoom.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn2Zoom.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn2Zoom.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn2Zoom.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn2Zoom.ImageDefault")));
            this.btn2Zoom.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn2Zoom.ImageDisabled")));
            this.btn2Zoom.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn2Zoom.ImagePressed")));
            this.btn2Zoom.Location = new System.Drawing.Point(166, 54);
            this.btn2Zoom.Name = "btn2Zoom";
            this.btn2Zoom.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn2Zoom.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn2Zoom.PressedForeColor = System.Drawing.Color.White;
            this.btn2Zoom.Size = new System.Drawing.Size(110, 48);
            this.btn2Zoom.TabIndex = 249;
            this.btn2Zoom.TabStop = false;
            this.btn2Zoom.Text = "_btn2Zoom";
            this.btn2Zoom.Click += new System.EventHandler(this.btn2Zoom_Click);
            // 
            // btn4Connect
            // 
            this.btn4Connect.AutoTransparent = false;
            this.btn4Connect.BorderCornerSize = 1;
            this.btn4Connect.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn4Connect.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn4Connect.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn4Connect.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn4Connect.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn4Connect.ImageDefault")));
            this.btn4Connect.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn4Connect.ImageDisabled")));
            this.btn4Connect.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn4Connect.ImagePressed")));
            this.btn4Connect.Location = new System.Drawing.Point(282, 54);
            this.btn4Connect.Name = "btn4Connect";
            this.btn4Connect.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn4Connect.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn4Connect.PressedForeColor = System.Drawing.Color.White;
            this.btn4Connect.Size = new System.Drawing.Size(110, 48);
            this.btn4Connect.TabIndex = 252;
            this.btn4Connect.TabStop = false;
            this.btn4Connect.Text = "_btn4Connect";
            this.btn4Connect.Click += new System.EventHandler(this.btn4Connect_Click);
            // 
            // btn4Zoom
            // 
            this.btn4Zoom.AutoTransparent = false;
            this.btn4Zoom.BorderCornerSize = 1;
            this.btn4Zoom.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn4Zoom.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn4Zoom.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn4Zoom.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn4Zoom.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn4Zoom.ImageDefault")));
            this.btn4Zoom.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn4Zoom.ImageDisabled")));
            this.btn4Zoom.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn4Zoom.ImagePressed")));
            this.btn4Zoom.Location = new System.Drawing.Point(166, 54);
            this.btn4Zoom.Name = "btn4Zoom";
            this.btn4Zoom.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn4Zoom.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn4Zoom.PressedForeColor = System.Drawing.Color.White;
            this.btn4Zoom.Size = new System.Drawing.Size(110, 48);
            this.btn4Zoom.TabIndex = 251;
            this.btn4Zoom.TabStop = false;
            this.btn4Zoom.Text = "_btn4Zoom";
            this.btn4Zoom.Click += new System.EventHandler(this.btn4Zoom_Click);
            // 
            // btn1Connect
            // 
            this.btn1Connect.AutoTransparent = false;
            this.btn1Connect.BorderCornerSize = 1;
            this.btn1Connect.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn1Connect.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn1Connect.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn1Connect.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn1Connect.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn1Connect.ImageDefault")));
            this.btn1Connect.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn1Connect.ImageDisabled")));
            this.btn1Connect.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn1Connect.ImagePressed")));
            this.btn1Connect.Location = new System.Drawing.Point(282, 54);
            this.btn1Connect.Name = "btn1Connect";
            this.btn1Connect.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn1Connect.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn1Connect.PressedForeColor = System.Drawing.Color.White;
            this.btn1Connect.Size = new System.Drawing.Size(110, 48);
            this.btn1Connect.TabIndex = 249;
            this.btn1Connect.TabStop = false;
            this.btn1Connect.Text = "_btn1Connect";
            this.btn1Connect.Click += new System.EventHandler(this.btn1Connect_Click);
            // 
            // btn1Zoom
            // 
            this.btn1Zoom.AutoTransparent = false;
            this.btn1Zoom.BorderCornerSize = 1;
            this.btn1Zoom.FocusedBackColor = System.Drawing.Color.Navy;
            this.btn1Zoom.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.btn1Zoom.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btn1Zoom.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
            this.btn1Zoom.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btn1Zoom.ImageDefault")));
            this.btn1Zoom.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btn1Zoom.ImageDisabled")));
            this.btn1Zoom.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btn1Zoom.ImagePressed")));
            this.btn1Zoom.Location = new System.Drawing.Point(166, 54);
            this.btn1Zoom.Name = "btn1Zoom";
            this.btn1Zoom.PressedBackColor = System.Drawing.Color.DimGray;
            this.btn1Zoom.PressedBorderColor = System.Drawing.Color.LightGray;
            this.btn1Zoom.PressedForeColor = System.Drawing.Color.White;
            this.btn1Zoom.Size = new System.Drawing.Size(110, 48);
            this.btn1Zoom.TabIndex = 248;
            this.btn1Zoom.TabStop = false;
            this.btn1Zoom.Text = "_btn1Zoom";
            this.btn1Zoom.Click += new System.EventHandler(this.btn1Zoom_Click);
            // 
            // FormMultiConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Highlight;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.panelDevice6);
            this.Controls.Add(this.panelDevice5);
            this.Controls.Add(this.panelDevice3);
            this.Controls.Add(this.panelDevice2);
            this.Controls.Add(this.panelDevice4);
            this.Controls.Add(this.panelDevice1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMultiConnection";
            this.Text = "EASY-Monitor CE";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormMultiConnection_Paint);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMultiConnection_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMultiConnection_KeyDown);
            this.panelDevice1.ResumeLayout(false);
            this.panelStatus1.ResumeLayout(false);
            this.panelProcess1.ResumeLayout(false);
            this.panelDevice4.ResumeLayout(false);
            this.panelStatus4.ResumeLayout(false);
            this.panelProcess4.ResumeLayout(false);
            this.panelDevice2.ResumeLayout(false);
            this.panelStatus2.ResumeLayout(false);
            this.panelProcess2.ResumeLayout(false);
            this.panelDevice3.ResumeLayout(false);
            this.panelStatus3.ResumeLayout(false);
            this.panelProcess3.ResumeLayout(false);
            this.panelDevice5.ResumeLayout(false);
            this.panelStatus5.ResumeLayout(false);
            this.panelProcess5.ResumeLayout(false);
            this.panelDevice6.ResumeLayout(false);
            this.panelStatus6.ResumeLayout(false);
            this.panelProcess6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn6Connect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn6Zoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn5Connect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn5Zoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn3Connect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn3Zoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn2Connect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn2Zoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn4Connect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn4Zoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn1Connect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn1Zoom)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
