/*
 * Creates, positions and wires every control, timer and event handler of this operator form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormConnectionServoAndPLC : Form
    {
        
        /// <summary>
        /// Layout stays suspended until all controls are added, then resumes once per container.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConnectionServoAndPLC));
            this.panelDevice1 = new System.Windows.Forms.Panel();
            this.buttonDetail = new System.Windows.Forms.Button();
            this.labelSampleY1 = new System.Windows.Forms.Label();
            this.labelCHy1 = new System.Windows.Forms.Label();
            this.buttonUnzoom = new System.Windows.Forms.Button();
            this.labelCHx1 = new System.Windows.Forms.Label();
            this.labelSampleX1 = new System.Windows.Forms.Label();
            this.buttonSELDAVIK = new System.Windows.Forms.Button();
            this.panelStatus1 = new System.Windows.Forms.Panel();
            this.labelAlarmReasonValue1 = new System.Windows.Forms.Label();
            this.labelStopReasonValue1 = new System.Windows.Forms.Label();
            this.labelAlarmReason1 = new System.Windows.Forms.Label();
            this.labelStopReason1 = new System.Windows.Forms.Label();
            this.panelProcess1 = new System.Windows.Forms.Panel();
            this.labelCurvePointsValue = new System.Windows.Forms.Label();
            this.labelCurvePoints = new System.Windows.Forms.Label();
            this.labelParSet = new System.Windows.Forms.Label();
            this.labelParameterSet = new System.Windows.Forms.Label();
            this.labelProcess1Number = new System.Windows.Forms.Label();
            this.labelProcess1 = new System.Windows.Forms.Label();
            this.groupBoxDevice1Name = new System.Windows.Forms.Label();
            this.labelDevice1Name = new System.Windows.Forms.Label();
            this.labelResult1 = new System.Windows.Forms.Label();
            this.PanelResult1 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DiagramCurvePLC = new C1.Win.C1Chart.C1Chart();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonPOM = new System.Windows.Forms.Button();
            this.labelStatus2 = new System.Windows.Forms.Label();
            this.labelStatusPLC = new System.Windows.Forms.Label();
            this.buttonAutoManu = new System.Windows.Forms.Button();
            this.labelPLC = new System.Windows.Forms.Label();
            this.dataGridPLC = new System.Windows.Forms.DataGrid();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panelin5 = new System.Windows.Forms.Panel();
            this.panelout8 = new System.Windows.Forms.Panel();
            this.panelin4 = new System.Windows.Forms.Panel();
            this.panelout7 = new System.Windows.Forms.Panel();
            this.panelin3 = new System.Windows.Forms.Panel();
            this.panelout6 = new System.Windows.Forms.Panel();
            this.panelin2 = new System.Windows.Forms.Panel();
            this.panelout5 = new System.Windows.Forms.Panel();
            this.panelin1 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.panelout4 = new System.Windows.Forms.Panel();
            this.panelout3 = new System.Windows.Forms.Panel();
            this.panelout2 = new System.Windows.Forms.Panel();
            this.panelout1 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelStatusServo = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.timerUpdateDevice = new System.Windows.Forms.Timer();
            this.TimerSplashScreenPLC = new System.Windows.Forms.Timer();
            this.buttonIAI = new System.Windows.Forms.Button();
            this.panel7 = new System.Windows.Forms.Panel();
            this.labelPEND = new System.Windows.Forms.Label();
            this.labelHEND = new System.Windows.Forms.Label();
            this.labelSTP = new System.Windows.Forms.Label();
            this.labelBKRL = new System.Windows.Forms.Label();
            this.labelABER = new System.Windows.Forms.Label();
            this.label1ALML = new System.Windows.Forms.Label();
            this.labelALMH = new System.Windows.Forms.Label();
            this.labelPSFL = new System.Windows.Forms.Label();
            this.labelSV = new System.Windows.Forms.Label();
            this.labelPWR = new System.Windows.Forms.Label();
            this.labelSFTY = new System.Windows.Forms.Label();
            this.labelEMGS = new System.Windows.Forms.Label();
            this.timerReset = new System.Windows.Forms.Timer();
            this.buttonPLC = new System.Windows.Forms.Button();
            this.timerLogin = new System.Windows.Forms.Timer();
            this.timerUpdate = new System.Windows.Forms.Timer();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelConsigneTempsDim = new System.Windows.Forms.Label();
            this.labelConsigneTempsTxt = new System.Windows.Forms.Label();
            this.clickableTextBoxConsigneTemps = new ClickableTextBox.ClickableTextBox();
            this.labelConsigneDim = new System.Windows.Forms.Label();
            this.labelConsigneTxt = new System.Windows.Forms.Label();
            this.clickableTextBoxConsigne = new ClickableTextBox.ClickableTextBox();
            this.labelIDTxt = new System.Windows.Forms.Label();
            this.clickableTextBoxID = new ClickableTextBox.ClickableTextBox();
            this.labelForceMaxTxt = new System.Windows.Forms.Label();
            this.labelForceMinTxt = new System.Windows.Forms.Label();
            this.labelForceMin = new System.Windows.Forms.Label();
            this.labelForceMax = new System.Windows.Forms.Label();
            this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
            this.panelDevice1.SuspendLayout();
            this.panelStatus1.SuspendLayout();
            this.panelProcess1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panelin1.SuspendLayout();
            this.panelout1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDevice1
            // 
            this.panelDevice1.BackColor = System.Drawing.SystemColors.Desktop;
            this.panelDevice1.Controls.Add(this.buttonDetail);
            this.panelDevice1.Controls.Add(this.labelSampleY1);
            this.panelDevice1.Controls.Add(this.labelCHy1);
            this.panelDevice1.Controls.Add(this.buttonUnzoom);
            this.panelDevice1.Controls.Add(this.labelCHx1);
            this.panelDevice1.Controls.Add(this.labelSampleX1);
            this.panelDevice1.Controls.Add(this.buttonSELDAVIK);
            this.panelDevice1.Controls.Add(this.panelStatus1);
            this.panelDevice1.Controls.Add(this.panelProcess1);
            this.panelDevice1.Controls.Add(this.labelResult1);
            this.panelDevice1.Controls.Add(this.PanelResult1);
            this.panelDevice1.Location = new System.Drawing.Point(3, 3);
            this.panelDevice1.Name = "panelDevice1";
            this.panelDevice1.Size = new System.Drawing.Size(396, 195);
            // 
            // buttonDetail
            // 
            this.buttonDetail.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.buttonDetail.ForeColor = System.Drawing.Color.Red;
            this.buttonDetail.Location = new System.Drawing.Point(3, 49);
            this.buttonDetail.Name = "buttonDetail";
            this.buttonDetail.Size = new System.Drawing.Size(90, 36);
            this.buttonDetail.TabIndex = 35;
            this.buttonDetail.Text = "DETAILS";
            this.buttonDetail.Click += new System.EventHandler(this.buttonDetail_Click);
            // 
            // labelSampleY1
            // 
            this.labelSampleY1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleY1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelSampleY1.Location = new System.Drawing.Point(253, 115);
            this.labelSampleY1.Name = "labelSampleY1";
            this.labelSampleY1.Size = new System.Drawing.Size(140, 28);
            this.labelSampleY1.Text = "sensor Y";
            // 
            // labelCHy1
            // 
            this.labelCHy1.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelCHy1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHy1.ForeColor = System.Drawing.Color.Black;
            this.labelCHy1.Location = new System.Drawing.Point(253, 98);
            this.labelCHy1.Name = "labelCHy1";
            this.labelCHy1.Size = new System.Drawing.Size(140, 16);
            this.labelCHy1.Text = "Y:";
            // 
            // buttonUnzoom
            // 
            this.buttonUnzoom.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.buttonUnzoom.ForeColor = System.Drawing.Color.Red;
            this.buttonUnzoom.Location = new System.Drawing.Point(99, 49);
            this.buttonUnzoom.Name = "buttonUnzoom";
            this.buttonUnzoom.Size = new System.Drawing.Size(90, 36);
            this.buttonUnzoom.TabIndex = 1;
            this.buttonUnzoom.Text = "UNZOOM";
            this.buttonUnzoom.Visible = false;
            this.buttonUnzoom.Click += new System.EventHandler(this.buttonUnzoom_Click);
            // 
            // labelCHx1
            // 
            this.labelCHx1.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelCHx1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCHx1.ForeColor = System.Drawing.Color.Black;
            this.labelCHx1.Location = new System.Drawing.Point(253, 44);
            this.labelCHx1.Name = "labelCHx1";
            this.labelCHx1.Size = new System.Drawing.Size(140, 16);
            this.labelCHx1.Text = "X:";
            // 
            // labelSampleX1
            // 
            this.labelSampleX1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSampleX1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelSampleX1.Location = new System.Drawing.Point(253, 61);
            this.labelSampleX1.Name = "labelSampleX1";
            this.labelSampleX1.Size = new System.Drawing.Size(140, 28);
            this.labelSampleX1.Text = "sensor X";
            // 
            // buttonSELDAVIK
            // 
            this.buttonSELDAVIK.BackColor = System.Drawing.Color.Navy;
            this.buttonSELDAVIK.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.buttonSELDAVIK.ForeColor = System.Drawing.Color.White;
            this.buttonSELDAVIK.Location = new System.Drawing.Point(5, 91);
            this.buttonSELDAVIK.Name = "buttonSELDAVIK";
            this.buttonSELDAVIK.Size = new System.Drawing.Size(54, 53);
            this.buttonSELDAVIK.TabIndex = 30;
            this.buttonSELDAVIK.TabStop = false;
            this.buttonSELDAVIK.Text = "SELDAVIK";
            this.buttonSELDAVIK.Click += new System.EventHandler(this.buttonSELDAVIK_Click);
            // 
            // panelStatus1
            // 
            this.panelStatus1.BackColor = System.Drawing.Color.Navy;
            this.panelStatus1.Controls.Add(this.labelAlarmReasonValue1);
            this.panelStatus1.Controls.Add(this.labelStopReasonValue1);
            this.panelStatus1.Controls.Add(this.labelAlarmReason1);
            this.panelStatus1.Controls.Add(this.labelStopReason1);
            this.panelStatus1.Location = new System.Drawing.Point(3, 150);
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
            this.panelProcess1.Controls.Add(this.labelCurvePointsValue);
            this.panelProcess1.Controls.Add(this.labelCurvePoints);
            this.panelProcess1.Controls.Add(this.labelParSet);
            this.panelProcess1.Controls.Add(this.labelParameterSet);
            this.panelProcess1.Controls.Add(this.labelProcess1Number);
            this.panelProcess1.Controls.Add(this.labelProcess1);
            this.panelProcess1.Controls.Add(this.groupBoxDevice1Name);
            this.panelProcess1.Controls.Add(this.labelDevice1Name);
            this.panelProcess1.Location = new System.Drawing.Point(3, 3);
            this.panelProcess1.Name = "panelProcess1";
            this.panelProcess1.Size = new System.Drawing.Size(389, 39);
            // 
            // labelCurvePointsValue
            // 
            this.labelCurvePointsValue.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCurvePointsValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCurvePointsValue.Location = new System.Drawing.Point(294, 18);
            this.labelCurvePointsValue.Name = "labelCurvePointsValue";
            this.labelCurvePointsValue.Size = new System.Drawing.Size(90, 16);
            this.labelCurvePointsValue.Text = "4000";
            // 
            // labelCurvePoints
            // 
            this.labelCurvePoints.BackColor = System.Drawing.Color.Navy;
            this.labelCurvePoints.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelCurvePoints.ForeColor = System.Drawing.Color.White;
            this.labelCurvePoints.Location = new System.Drawing.Point(294, 2);
            this.labelCurvePoints.Name = "labelCurvePoints";
            this.labelCurvePoints.Size = new System.Drawing.Size(90, 16);
            this.labelCurvePoints.Text = "_Curvepoints";
            this.labelCurvePoints.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelParSet
            // 
            this.labelParSet.BackColor = System.Drawing.Color.Navy;
            this.labelParSet.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelParSet.ForeColor = System.Drawing.Color.White;
            this.labelParSet.Location = new System.Drawing.Point(198, 2);
            this.labelParSet.Name = "labelParSet";
            this.labelParSet.Size = new System.Drawing.Size(90, 16);
            this.labelParSet.Text = "_ParSet";
            // 
            // labelParameterSet
            // 
            this.labelParameterSet.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelParameterSet.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelParameterSet.Location = new System.Drawing.Point(198, 18);
            this.labelParameterSet.Name = "labelParameterSet";
            this.labelParameterSet.Size = new System.Drawing.Size(90, 16);
            this.labelParameterSet.Text = "par. set";
            // 
            // labelProcess1Number
            // 
            this.labelProcess1Number.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelProcess1Number.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess1Number.ForeColor = System.Drawing.Color.Black;
            this.labelProcess1Number.Location = new System.Drawing.Point(102, 18);
            this.labelProcess1Number.Name = "labelProcess1Number";
            this.labelProcess1Number.Size = new System.Drawing.Size(90, 16);
            this.labelProcess1Number.Text = "process";
            // 
            // labelProcess1
            // 
            this.labelProcess1.BackColor = System.Drawing.Color.Navy;
            this.labelProcess1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelProcess1.ForeColor = System.Drawing.Color.White;
            this.labelProcess1.Location = new System.Drawing.Point(102, 2);
            this.labelProcess1.Name = "labelProcess1";
            this.labelProcess1.Size = new System.Drawing.Size(90, 16);
            this.labelProcess1.Text = "_Process";
            // 
            // groupBoxDevice1Name
            // 
            this.groupBoxDevice1Name.BackColor = System.Drawing.Color.Navy;
            this.groupBoxDevice1Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.groupBoxDevice1Name.ForeColor = System.Drawing.Color.White;
            this.groupBoxDevice1Name.Location = new System.Drawing.Point(4, 2);
            this.groupBoxDevice1Name.Name = "groupBoxDevice1Name";
            this.groupBoxDevice1Name.Size = new System.Drawing.Size(90, 16);
            this.groupBoxDevice1Name.Text = "_Device";
            // 
            // labelDevice1Name
            // 
            this.labelDevice1Name.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDevice1Name.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelDevice1Name.ForeColor = System.Drawing.Color.Black;
            this.labelDevice1Name.Location = new System.Drawing.Point(4, 18);
            this.labelDevice1Name.Name = "labelDevice1Name";
            this.labelDevice1Name.Size = new System.Drawing.Size(90, 16);
            this.labelDevice1Name.Text = "device";
            // 
            // labelResult1
            // 
            this.labelResult1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.labelResult1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelResult1.Location = new System.Drawing.Point(65, 101);
            this.labelResult1.Name = "labelResult1";
            this.labelResult1.Size = new System.Drawing.Size(94, 28);
            this.labelResult1.Text = "_result";
            this.labelResult1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PanelResult1
            // 
            this.PanelResult1.Location = new System.Drawing.Point(165, 91);
            this.PanelResult1.Name = "PanelResult1";
            this.PanelResult1.Size = new System.Drawing.Size(54, 53);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel1.Controls.Add(this.DiagramCurvePLC);
            this.panel1.Location = new System.Drawing.Point(3, 201);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(396, 235);
            // 
            // DiagramCurvePLC
            // 
            this.DiagramCurvePLC.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular);
            this.DiagramCurvePLC.LicensingInformation.LicenseToken = "YOUR_C1_LICENSE_TOKEN";
            this.DiagramCurvePLC.Location = new System.Drawing.Point(3, 2);
            this.DiagramCurvePLC.Name = "DiagramCurvePLC";
            this.DiagramCurvePLC.PropBag = resources.GetString("DiagramCurvePLC.PropBag");
            this.DiagramCurvePLC.Size = new System.Drawing.Size(389, 230);
            this.DiagramCurvePLC.TabIndex = 0;
            this.DiagramCurvePLC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DiagramCurvePLC_MouseDown);
            this.DiagramCurvePLC.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DiagramCurvePLC_MouseUp);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel2.Controls.Add(this.buttonStart);
            this.panel2.Controls.Add(this.buttonReset);
            this.panel2.Controls.Add(this.buttonPOM);
            this.panel2.Controls.Add(this.labelStatus2);
            this.panel2.Controls.Add(this.labelStatusPLC);
            this.panel2.Controls.Add(this.buttonAutoManu);
            this.panel2.Controls.Add(this.labelPLC);
            this.panel2.Controls.Add(this.dataGridPLC);
            this.panel2.Location = new System.Drawing.Point(401, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(339, 235);
            // 
            // buttonStart
            // 
            this.buttonStart.BackColor = System.Drawing.Color.Red;
            this.buttonStart.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
            this.buttonStart.Location = new System.Drawing.Point(4, 135);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(163, 60);
            this.buttonStart.TabIndex = 37;
            this.buttonStart.Text = "Start";
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.BackColor = System.Drawing.Color.Red;
            this.buttonReset.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
            this.buttonReset.Location = new System.Drawing.Point(172, 135);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(163, 60);
            this.buttonReset.TabIndex = 33;
            this.buttonReset.Text = "Reset";
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonPOM
            // 
            this.buttonPOM.BackColor = System.Drawing.Color.Red;
            this.buttonPOM.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
            this.buttonPOM.Location = new System.Drawing.Point(172, 69);
            this.buttonPOM.Name = "buttonPOM";
            this.buttonPOM.Size = new System.Drawing.Size(163, 60);
            this.buttonPOM.TabIndex = 32;
            this.buttonPOM.Text = "Origine";
            this.buttonPOM.Click += new System.EventHandler(this.buttonPOM_Click);
            // 
            // labelStatus2
            // 
            this.labelStatus2.BackColor = System.Drawing.Color.Navy;
            this.labelStatus2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStatus2.ForeColor = System.Drawing.Color.White;
            this.labelStatus2.Location = new System.Drawing.Point(4, 201);
            this.labelStatus2.Name = "labelStatus2";
            this.labelStatus2.Size = new System.Drawing.Size(51, 31);
            this.labelStatus2.Text = "Status";
            // 
            // labelStatusPLC
            // 
            this.labelStatusPLC.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelStatusPLC.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStatusPLC.Location = new System.Drawing.Point(54, 201);
            this.labelStatusPLC.Name = "labelStatusPLC";
            this.labelStatusPLC.Size = new System.Drawing.Size(281, 31);
            // 
            // buttonAutoManu
            // 
            this.buttonAutoManu.BackColor = System.Drawing.Color.Red;
            this.buttonAutoManu.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
            this.buttonAutoManu.Location = new System.Drawing.Point(4, 69);
            this.buttonAutoManu.Name = "buttonAutoManu";
            this.buttonAutoManu.Size = new System.Drawing.Size(163, 60);
            this.buttonAutoManu.TabIndex = 31;
            this.buttonAutoManu.Text = "Manu";
            this.buttonAutoManu.Click += new System.EventHandler(this.buttonAutoManu_Click);
            // 
            // labelPLC
            // 
            this.labelPLC.BackColor = System.Drawing.Color.Navy;
            this.labelPLC.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelPLC.ForeColor = System.Drawing.Color.White;
            this.labelPLC.Location = new System.Drawing.Point(4, 3);
            this.labelPLC.Name = "labelPLC";
            this.labelPLC.Size = new System.Drawing.Size(332, 21);
            this.labelPLC.Text = "Soft PLC Status";
            // 
            // dataGridPLC
            // 
            this.dataGridPLC.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGridPLC.Location = new System.Drawing.Point(4, 27);
            this.dataGridPLC.Name = "dataGridPLC";
            this.dataGridPLC.SelectionBackColor = System.Drawing.Color.White;
            this.dataGridPLC.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridPLC.Size = new System.Drawing.Size(332, 40);
            this.dataGridPLC.TabIndex = 28;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel6.Controls.Add(this.panelin5);
            this.panel6.Controls.Add(this.panelout8);
            this.panel6.Controls.Add(this.panelin4);
            this.panel6.Controls.Add(this.panelout7);
            this.panel6.Controls.Add(this.panelin3);
            this.panel6.Controls.Add(this.panelout6);
            this.panel6.Controls.Add(this.panelin2);
            this.panel6.Controls.Add(this.panelout5);
            this.panel6.Controls.Add(this.panelin1);
            this.panel6.Controls.Add(this.panelout4);
            this.panel6.Controls.Add(this.panelout3);
            this.panel6.Controls.Add(this.panelout2);
            this.panel6.Controls.Add(this.panelout1);
            this.panel6.Location = new System.Drawing.Point(742, 57);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(54, 181);
            // 
            // panelin5
            // 
            this.panelin5.Location = new System.Drawing.Point(4, 91);
            this.panelin5.Name = "panelin5";
            this.panelin5.Size = new System.Drawing.Size(20, 20);
            this.panelin5.Click += new System.EventHandler(this.panelin5_Click);
            // 
            // panelout8
            // 
            this.panelout8.Location = new System.Drawing.Point(29, 159);
            this.panelout8.Name = "panelout8";
            this.panelout8.Size = new System.Drawing.Size(20, 20);
            // 
            // panelin4
            // 
            this.panelin4.Location = new System.Drawing.Point(4, 69);
            this.panelin4.Name = "panelin4";
            this.panelin4.Size = new System.Drawing.Size(20, 20);
            this.panelin4.Click += new System.EventHandler(this.panelin4_Click);
            // 
            // panelout7
            // 
            this.panelout7.Location = new System.Drawing.Point(29, 136);
            this.panelout7.Name = "panelout7";
            this.panelout7.Size = new System.Drawing.Size(20, 20);
            // 
            // panelin3
            // 
            this.panelin3.Location = new System.Drawing.Point(4, 47);
            this.panelin3.Name = "panelin3";
            this.panelin3.Size = new System.Drawing.Size(20, 20);
            this.panelin3.Click += new System.EventHandler(this.panelin3_Click);
            // 
            // panelout6
            // 
            this.panelout6.Location = new System.Drawing.Point(29, 113);
            this.panelout6.Name = "panelout6";
            this.panelout6.Size = new System.Drawing.Size(20, 20);
            // 
            // panelin2
            // 
            this.panelin2.Location = new System.Drawing.Point(4, 25);
            this.panelin2.Name = "panelin2";
            this.panelin2.Size = new System.Drawing.Size(20, 20);
            this.panelin2.Click += new System.EventHandler(this.panelin2_Click);
            // 
            // panelout5
            // 
            this.panelout5.Location = new System.Drawing.Point(29, 91);
            this.panelout5.Name = "panelout5";
            this.panelout5.Size = new System.Drawing.Size(20, 20);
            // 
            // panelin1
            // 
            this.panelin1.Controls.Add(this.panel13);
            this.panelin1.Location = new System.Drawing.Point(4, 3);
            this.panelin1.Name = "panelin1";
            this.panelin1.Size = new System.Drawing.Size(20, 20);
            this.panelin1.Click += new System.EventHandler(this.panelin1_Click);
            // 
            // panel13
            // 
            this.panel13.Location = new System.Drawing.Point(0, 23);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(22, 22);
            // 
            // panelout4
            // 
            this.panelout4.Location = new System.Drawing.Point(29, 69);
            this.panelout4.Name = "panelout4";
            this.panelout4.Size = new System.Drawing.Size(20, 20);
            // 
            // panelout3
            // 
            this.panelout3.Location = new System.Drawing.Point(29, 47);
            this.panelout3.Name = "panelout3";
            this.panelout3.Size = new System.Drawing.Size(20, 20);
            // 
            // panelout2
            // 
            this.panelout2.Location = new System.Drawing.Point(29, 25);
            this.panelout2.Name = "panelout2";
            this.panelout2.Size = new System.Drawing.Size(20, 20);
            // 
            // panelout1
            // 
            this.panelout1.Controls.Add(this.panel8);
            this.panelout1.Location = new System.Drawing.Point(29, 3);
            this.panelout1.Name = "panelout1";
            this.panelout1.Size = new System.Drawing.Size(20, 20);
            // 
            // panel8
            // 
            this.panel8.Location = new System.Drawing.Point(0, 23);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(22, 22);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel3.Controls.Add(this.labelStatusServo);
            this.panel3.Controls.Add(this.labelStatus);
            this.panel3.Location = new System.Drawing.Point(3, 439);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(396, 38);
            // 
            // labelStatusServo
            // 
            this.labelStatusServo.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelStatusServo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStatusServo.Location = new System.Drawing.Point(76, 11);
            this.labelStatusServo.Name = "labelStatusServo";
            this.labelStatusServo.Size = new System.Drawing.Size(317, 21);
            // 
            // labelStatus
            // 
            this.labelStatus.BackColor = System.Drawing.Color.Navy;
            this.labelStatus.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelStatus.ForeColor = System.Drawing.Color.White;
            this.labelStatus.Location = new System.Drawing.Point(3, 11);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(67, 21);
            this.labelStatus.Text = "IAI Status";
            // 
            // timerUpdateDevice
            // 
            this.timerUpdateDevice.Interval = 100;
            this.timerUpdateDevice.Tick += new System.EventHandler(this.timerUpdateDevice_Tick);
            // 
            // TimerSplashScreenPLC
            // 
            this.TimerSplashScreenPLC.Interval = 3000;
            this.TimerSplashScreenPLC.Tick += new System.EventHandler(this.TimerSplashScreen_Tick);
            // 
            // buttonIAI
            // 
            this.buttonIAI.BackColor = System.Drawing.Color.Navy;
            this.buttonIAI.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.buttonIAI.ForeColor = System.Drawing.Color.White;
            this.buttonIAI.Location = new System.Drawing.Point(688, 241);
            this.buttonIAI.Name = "buttonIAI";
            this.buttonIAI.Size = new System.Drawing.Size(108, 53);
            this.buttonIAI.TabIndex = 36;
            this.buttonIAI.TabStop = false;
            this.buttonIAI.Text = "IAI Drive";
            this.buttonIAI.Click += new System.EventHandler(this.buttonViewServo_Click);
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel7.Controls.Add(this.labelPEND);
            this.panel7.Controls.Add(this.labelHEND);
            this.panel7.Controls.Add(this.labelSTP);
            this.panel7.Controls.Add(this.labelBKRL);
            this.panel7.Controls.Add(this.labelABER);
            this.panel7.Controls.Add(this.label1ALML);
            this.panel7.Controls.Add(this.labelALMH);
            this.panel7.Controls.Add(this.labelPSFL);
            this.panel7.Controls.Add(this.labelSV);
            this.panel7.Controls.Add(this.labelPWR);
            this.panel7.Controls.Add(this.labelSFTY);
            this.panel7.Controls.Add(this.labelEMGS);
            this.panel7.Location = new System.Drawing.Point(688, 297);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(108, 180);
            // 
            // labelPEND
            // 
            this.labelPEND.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelPEND.ForeColor = System.Drawing.Color.Navy;
            this.labelPEND.Location = new System.Drawing.Point(53, 147);
            this.labelPEND.Name = "labelPEND";
            this.labelPEND.Size = new System.Drawing.Size(50, 27);
            this.labelPEND.Text = "PEND";
            this.labelPEND.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelHEND
            // 
            this.labelHEND.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelHEND.ForeColor = System.Drawing.Color.Navy;
            this.labelHEND.Location = new System.Drawing.Point(53, 120);
            this.labelHEND.Name = "labelHEND";
            this.labelHEND.Size = new System.Drawing.Size(50, 27);
            this.labelHEND.Text = "HEND";
            this.labelHEND.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelSTP
            // 
            this.labelSTP.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelSTP.ForeColor = System.Drawing.Color.Navy;
            this.labelSTP.Location = new System.Drawing.Point(53, 93);
            this.labelSTP.Name = "labelSTP";
            this.labelSTP.Size = new System.Drawing.Size(50, 27);
            this.labelSTP.Text = "STP";
            this.labelSTP.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelBKRL
            // 
            this.labelBKRL.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelBKRL.ForeColor = System.Drawing.Color.Navy;
            this.labelBKRL.Location = new System.Drawing.Point(53, 66);
            this.labelBKRL.Name = "labelBKRL";
            this.labelBKRL.Size = new System.Drawing.Size(50, 27);
            this.labelBKRL.Text = "BKRL";
            this.labelBKRL.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelABER
            // 
            this.labelABER.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelABER.ForeColor = System.Drawing.Color.Navy;
            this.labelABER.Location = new System.Drawing.Point(53, 39);
            this.labelABER.Name = "labelABER";
            this.labelABER.Size = new System.Drawing.Size(50, 27);
            this.labelABER.Text = "ABER";
            this.labelABER.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1ALML
            // 
            this.label1ALML.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label1ALML.ForeColor = System.Drawing.Color.Navy;
            this.label1ALML.Location = new System.Drawing.Point(53, 12);
            this.label1ALML.Name = "label1ALML";
            this.label1ALML.Size = new System.Drawing.Size(50, 27);
            this.label1ALML.Text = "ALML";
            this.label1ALML.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelALMH
            // 
            this.labelALMH.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelALMH.ForeColor = System.Drawing.Color.Navy;
            this.labelALMH.Location = new System.Drawing.Point(3, 147);
            this.labelALMH.Name = "labelALMH";
            this.labelALMH.Size = new System.Drawing.Size(50, 27);
            this.labelALMH.Text = "ALMH";
            this.labelALMH.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelPSFL
            // 
            this.labelPSFL.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelPSFL.ForeColor = System.Drawing.Color.Navy;
            this.labelPSFL.Location = new System.Drawing.Point(3, 120);
            this.labelPSFL.Name = "labelPSFL";
            this.labelPSFL.Size = new System.Drawing.Size(50, 27);
            this.labelPSFL.Text = "PSFL";
            this.labelPSFL.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelSV
            // 
            this.labelSV.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelSV.ForeColor = System.Drawing.Color.Navy;
            this.labelSV.Location = new System.Drawing.Point(3, 93);
            this.labelSV.Name = "labelSV";
            this.labelSV.Size = new System.Drawing.Size(50, 27);
            this.labelSV.Text = "SV";
            this.labelSV.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelPWR
            // 
            this.labelPWR.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelPWR.ForeColor = System.Drawing.Color.Navy;
            this.labelPWR.Location = new System.Drawing.Point(3, 66);
            this.labelPWR.Name = "labelPWR";
            this.labelPWR.Size = new System.Drawing.Size(50, 27);
            this.labelPWR.Text = "PWR";
            this.labelPWR.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelSFTY
            // 
            this.labelSFTY.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelSFTY.ForeColor = System.Drawing.Color.Navy;
            this.labelSFTY.Location = new System.Drawing.Point(3, 39);
            this.labelSFTY.Name = "labelSFTY";
            this.labelSFTY.Size = new System.Drawing.Size(50, 27);
            this.labelSFTY.Text = "SFTY";
            this.labelSFTY.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelEMGS
            // 
            this.labelEMGS.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelEMGS.ForeColor = System.Drawing.Color.Navy;
            this.labelEMGS.Location = new System.Drawing.Point(3, 12);
            this.labelEMGS.Name = "labelEMGS";
            this.labelEMGS.Size = new System.Drawing.Size(50, 27);
            this.labelEMGS.Text = "EMGS";
            this.labelEMGS.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // timerReset
            // 
            this.timerReset.Tick += new System.EventHandler(this.timerReset_Tick);
            // 
            // buttonPLC
            // 
            this.buttonPLC.BackColor = System.Drawing.Color.Navy;
            this.buttonPLC.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.buttonPLC.ForeColor = System.Drawing.Color.White;
            this.buttonPLC.Location = new System.Drawing.Point(743, 3);
            this.buttonPLC.Name = "buttonPLC";
            this.buttonPLC.Size = new System.Drawing.Size(54, 53);
            this.buttonPLC.TabIndex = 31;
            this.buttonPLC.TabStop = false;
            this.buttonPLC.Text = "PLC";
            this.buttonPLC.Click += new System.EventHandler(this.buttonPLC_Click);
            // 
            // timerLogin
            // 
            this.timerLogin.Tick += new System.EventHandler(this.timerLogin_Tick);
            // 
            // timerUpdate
            // 
            this.timerUpdate.Interval = 1;
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel4.Controls.Add(this.labelConsigneTempsDim);
            this.panel4.Controls.Add(this.labelConsigneTempsTxt);
            this.panel4.Controls.Add(this.clickableTextBoxConsigneTemps);
            this.panel4.Controls.Add(this.labelConsigneDim);
            this.panel4.Controls.Add(this.labelConsigneTxt);
            this.panel4.Controls.Add(this.clickableTextBoxConsigne);
            this.panel4.Controls.Add(this.labelIDTxt);
            this.panel4.Controls.Add(this.clickableTextBoxID);
            this.panel4.Controls.Add(this.labelForceMaxTxt);
            this.panel4.Controls.Add(this.labelForceMinTxt);
            this.panel4.Controls.Add(this.labelForceMin);
            this.panel4.Controls.Add(this.labelForceMax);
            this.panel4.Location = new System.Drawing.Point(401, 241);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(284, 236);
            // 
            // labelConsigneTempsDim
            // 
            this.labelConsigneTempsDim.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelConsigneTempsDim.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelConsigneTempsDim.ForeColor = System.Drawing.Color.Black;
            this.labelConsigneTempsDim.Location = new System.Drawing.Point(258, 116);
            this.labelConsigneTempsDim.Name = "labelConsigneTempsDim";
            this.labelConsigneTempsDim.Size = new System.Drawing.Size(25, 15);
            this.labelConsigneTempsDim.Text = "ms";
            // 
            // labelConsigneTempsTxt
            // 
            this.labelConsigneTempsTxt.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelConsigneTempsTxt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelConsigneTempsTxt.ForeColor = System.Drawing.Color.Black;
            this.labelConsigneTempsTxt.Location = new System.Drawing.Point(3, 114);
            this.labelConsigneTempsTxt.Name = "labelConsigneTempsTxt";
            this.labelConsigneTempsTxt.Size = new System.Drawing.Size(100, 15);
            this.labelConsigneTempsTxt.Text = "Consigne temps :";
            // 
            // clickableTextBoxConsigneTemps
            // 
            this.clickableTextBoxConsigneTemps.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxConsigneTemps.Location = new System.Drawing.Point(110, 89);
            this.clickableTextBoxConsigneTemps.Name = "clickableTextBoxConsigneTemps";
            this.clickableTextBoxConsigneTemps.Size = new System.Drawing.Size(142, 40);
            this.clickableTextBoxConsigneTemps.TabIndex = 20;
            this.clickableTextBoxConsigneTemps.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBoxConsigne_Clicked);
            this.clickableTextBoxConsigneTemps.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown_PID);
            this.clickableTextBoxConsigneTemps.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_NumOnly);
            // 
            // labelConsigneDim
            // 
            this.labelConsigneDim.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelConsigneDim.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelConsigneDim.ForeColor = System.Drawing.Color.Black;
            this.labelConsigneDim.Location = new System.Drawing.Point(258, 71);
            this.labelConsigneDim.Name = "labelConsigneDim";
            this.labelConsigneDim.Size = new System.Drawing.Size(17, 15);
            this.labelConsigneDim.Text = "N";
            // 
            // labelConsigneTxt
            // 
            this.labelConsigneTxt.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelConsigneTxt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelConsigneTxt.ForeColor = System.Drawing.Color.Black;
            this.labelConsigneTxt.Location = new System.Drawing.Point(4, 71);
            this.labelConsigneTxt.Name = "labelConsigneTxt";
            this.labelConsigneTxt.Size = new System.Drawing.Size(100, 15);
            this.labelConsigneTxt.Text = "Consigne Force :";
            // 
            // clickableTextBoxConsigne
            // 
            this.clickableTextBoxConsigne.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxConsigne.Location = new System.Drawing.Point(110, 46);
            this.clickableTextBoxConsigne.Name = "clickableTextBoxConsigne";
            this.clickableTextBoxConsigne.Size = new System.Drawing.Size(142, 40);
            this.clickableTextBoxConsigne.TabIndex = 11;
            this.clickableTextBoxConsigne.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBoxConsigne_Clicked);
            this.clickableTextBoxConsigne.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown_PID);
            this.clickableTextBoxConsigne.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_NumOnly);
            // 
            // labelIDTxt
            // 
            this.labelIDTxt.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelIDTxt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelIDTxt.ForeColor = System.Drawing.Color.Black;
            this.labelIDTxt.Location = new System.Drawing.Point(4, 28);
            this.labelIDTxt.Name = "labelIDTxt";
            this.labelIDTxt.Size = new System.Drawing.Size(60, 15);
            this.labelIDTxt.Text = "ID pièce :";
            // 
            // clickableTextBoxID
            // 
            this.clickableTextBoxID.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxID.Location = new System.Drawing.Point(70, 3);
            this.clickableTextBoxID.Name = "clickableTextBoxID";
            this.clickableTextBoxID.Size = new System.Drawing.Size(210, 40);
            this.clickableTextBoxID.TabIndex = 5;
            this.clickableTextBoxID.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBoxID_Clicked);
            this.clickableTextBoxID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableTextBoxID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_WithChar);
            // 
            // labelForceMaxTxt
            // 
            this.labelForceMaxTxt.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelForceMaxTxt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelForceMaxTxt.ForeColor = System.Drawing.Color.Black;
            this.labelForceMaxTxt.Location = new System.Drawing.Point(4, 138);
            this.labelForceMaxTxt.Name = "labelForceMaxTxt";
            this.labelForceMaxTxt.Size = new System.Drawing.Size(272, 12);
            this.labelForceMaxTxt.Text = "_labelForceMaxTxt";
            // 
            // labelForceMinTxt
            // 
            this.labelForceMinTxt.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelForceMinTxt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelForceMinTxt.ForeColor = System.Drawing.Color.Black;
            this.labelForceMinTxt.Location = new System.Drawing.Point(4, 188);
            this.labelForceMinTxt.Name = "labelForceMinTxt";
            this.labelForceMinTxt.Size = new System.Drawing.Size(276, 12);
            this.labelForceMinTxt.Text = "_labelForceMinTxt";
            // 
            // labelForceMin
            // 
            this.labelForceMin.BackColor = System.Drawing.Color.White;
            this.labelForceMin.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.labelForceMin.Location = new System.Drawing.Point(110, 203);
            this.labelForceMin.Name = "labelForceMin";
            this.labelForceMin.Size = new System.Drawing.Size(170, 32);
            this.labelForceMin.Text = "Min";
            // 
            // labelForceMax
            // 
            this.labelForceMax.BackColor = System.Drawing.Color.White;
            this.labelForceMax.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.labelForceMax.Location = new System.Drawing.Point(110, 153);
            this.labelForceMax.Name = "labelForceMax";
            this.labelForceMax.Size = new System.Drawing.Size(170, 32);
            this.labelForceMax.Text = "Max";
            // 
            // FormConnectionServoAndPLC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Navy;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.buttonPLC);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.buttonIAI);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelDevice1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormConnectionServoAndPLC";
            this.Text = "FormConnectionServoAndPLC";
            this.Load += new System.EventHandler(this.FormConnectionServoAndPLC_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormConnectionServoAndPLC_Paint);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormConnectionServoAndPLC_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormConnectionServoAndPLC_KeyDown);
            this.panelDevice1.ResumeLayout(false);
            this.panelStatus1.ResumeLayout(false);
            this.panelProcess1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panelin1.ResumeLayout(false);
            this.panelout1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
