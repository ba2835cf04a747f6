namespace SELDAVIK.EASYMonitor
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the operator screen: the device's values along the top, the curve diagram at
        /// the left, the four info panels (evaluation, window editing, battery, results) in one
        /// place at the right of which buttonMP85 shows one, the buttons below and the status bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelDevice = new System.Windows.Forms.Panel();
            this.labelDeviceName = new System.Windows.Forms.Label();
            this.labelParSet = new System.Windows.Forms.Label();
            this.labelParameterSet = new System.Windows.Forms.Label();
            this.labelPartIDTitle = new System.Windows.Forms.Label();
            this.labelPartID = new System.Windows.Forms.Label();
            this.labelProcess = new System.Windows.Forms.Label();
            this.labelProcessNumber = new System.Windows.Forms.Label();
            this.labelCurvePoints = new System.Windows.Forms.Label();
            this.labelCurvePointsValue = new System.Windows.Forms.Label();
            this.labelCHx = new System.Windows.Forms.Label();
            this.labelSampleX = new System.Windows.Forms.Label();
            this.labelCHy = new System.Windows.Forms.Label();
            this.labelSampleY = new System.Windows.Forms.Label();
            this.labelMMC = new System.Windows.Forms.Label();
            this.panelResult = new System.Windows.Forms.Panel();
            this.labelResult = new System.Windows.Forms.Label();
            this.DiagramCurve = new C1.Win.C1Chart.C1Chart();
            this.groupBoxEvaluation = new System.Windows.Forms.GroupBox();
            this.labelAlarmReason = new System.Windows.Forms.Label();
            this.labelAlarmReasonValue = new System.Windows.Forms.Label();
            this.labelStopReason = new System.Windows.Forms.Label();
            this.labelStopReasonValue = new System.Windows.Forms.Label();
            this.panelWindow = new System.Windows.Forms.Panel();
            this.labelWindowName = new System.Windows.Forms.Label();
            this.buttonMinus = new System.Windows.Forms.Button();
            this.buttonMoveResize = new System.Windows.Forms.Button();
            this.buttonPlus = new System.Windows.Forms.Button();
            this.buttonWindowCorner = new System.Windows.Forms.Button();
            this.comboBoxTick = new System.Windows.Forms.ComboBox();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonLeft = new System.Windows.Forms.Button();
            this.buttonRight = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.oiçà = new System.Windows.Forms.Panel();
            this.panelChargeStatus = new System.Windows.Forms.Panel();
            this.labelChargeStatus = new System.Windows.Forms.Label();
            this.progressBarBattery = new System.Windows.Forms.ProgressBar();
            this.panelResultMain = new System.Windows.Forms.Panel();
            this.panelleft = new System.Windows.Forms.Panel();
            this.labelResultLeft = new System.Windows.Forms.Label();
            this.labelResultLeftValue = new System.Windows.Forms.Label();
            this.panelright = new System.Windows.Forms.Panel();
            this.labelResultRight = new System.Windows.Forms.Label();
            this.labelResultRightValue = new System.Windows.Forms.Label();
            this.buttonMP85 = new System.Windows.Forms.Button();
            this.imageButtonZoom2 = new System.Windows.Forms.CheckBox();
            this.imagebuttonUnzoom = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel0 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
            this.timerSplashScreenMain = new System.Windows.Forms.Timer(this.components);
            this.timerUpdateDevice = new System.Windows.Forms.Timer(this.components);
            this.timerLogin = new System.Windows.Forms.Timer(this.components);
            this.panelDevice.SuspendLayout();
            this.panelResult.SuspendLayout();
            this.groupBoxEvaluation.SuspendLayout();
            this.panelWindow.SuspendLayout();
            this.oiçà.SuspendLayout();
            this.panelChargeStatus.SuspendLayout();
            this.panelResultMain.SuspendLayout();
            this.panelleft.SuspendLayout();
            this.panelright.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDevice
            // 
            this.panelDevice.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelDevice.Controls.Add(this.labelDeviceName);
            this.panelDevice.Controls.Add(this.labelParSet);
            this.panelDevice.Controls.Add(this.labelParameterSet);
            this.panelDevice.Controls.Add(this.labelPartIDTitle);
            this.panelDevice.Controls.Add(this.labelPartID);
            this.panelDevice.Controls.Add(this.labelProcess);
            this.panelDevice.Controls.Add(this.labelProcessNumber);
            this.panelDevice.Controls.Add(this.labelCurvePoints);
            this.panelDevice.Controls.Add(this.labelCurvePointsValue);
            this.panelDevice.Controls.Add(this.labelCHx);
            this.panelDevice.Controls.Add(this.labelSampleX);
            this.panelDevice.Controls.Add(this.labelCHy);
            this.panelDevice.Controls.Add(this.labelSampleY);
            this.panelDevice.Controls.Add(this.labelMMC);
            this.panelDevice.Controls.Add(this.panelResult);
            this.panelDevice.Location = new System.Drawing.Point(0, 0);
            this.panelDevice.Name = "panelDevice";
            this.panelDevice.Size = new System.Drawing.Size(800, 96);
            // 
            // labelDeviceName
            // 
            this.labelDeviceName.BackColor = System.Drawing.Color.Navy;
            this.labelDeviceName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelDeviceName.ForeColor = System.Drawing.Color.White;
            this.labelDeviceName.Location = new System.Drawing.Point(4, 4);
            this.labelDeviceName.Name = "labelDeviceName";
            this.labelDeviceName.Size = new System.Drawing.Size(328, 22);
            // 
            // labelParSet
            // 
            this.labelParSet.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelParSet.Location = new System.Drawing.Point(4, 30);
            this.labelParSet.Name = "labelParSet";
            this.labelParSet.Size = new System.Drawing.Size(110, 20);
            this.labelParSet.Text = "Parameter set :";
            // 
            // labelParameterSet
            // 
            this.labelParameterSet.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelParameterSet.Location = new System.Drawing.Point(116, 30);
            this.labelParameterSet.Name = "labelParameterSet";
            this.labelParameterSet.Size = new System.Drawing.Size(216, 20);
            // 
            // labelPartIDTitle
            // 
            this.labelPartIDTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelPartIDTitle.Location = new System.Drawing.Point(4, 52);
            this.labelPartIDTitle.Name = "labelPartIDTitle";
            this.labelPartIDTitle.Size = new System.Drawing.Size(110, 20);
            this.labelPartIDTitle.Text = "Part ID :";
            // 
            // labelPartID
            // 
            this.labelPartID.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelPartID.Location = new System.Drawing.Point(116, 52);
            this.labelPartID.Name = "labelPartID";
            this.labelPartID.Size = new System.Drawing.Size(216, 20);
            // 
            // labelProcess
            // 
            this.labelProcess.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelProcess.Location = new System.Drawing.Point(4, 74);
            this.labelProcess.Name = "labelProcess";
            this.labelProcess.Size = new System.Drawing.Size(110, 20);
            this.labelProcess.Text = "Process :";
            // 
            // labelProcessNumber
            // 
            this.labelProcessNumber.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelProcessNumber.Location = new System.Drawing.Point(116, 74);
            this.labelProcessNumber.Name = "labelProcessNumber";
            this.labelProcessNumber.Size = new System.Drawing.Size(80, 20);
            // 
            // labelCurvePoints
            // 
            this.labelCurvePoints.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelCurvePoints.Location = new System.Drawing.Point(200, 74);
            this.labelCurvePoints.Name = "labelCurvePoints";
            this.labelCurvePoints.Size = new System.Drawing.Size(70, 20);
            this.labelCurvePoints.Text = "Points :";
            // 
            // labelCurvePointsValue
            // 
            this.labelCurvePointsValue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelCurvePointsValue.Location = new System.Drawing.Point(272, 74);
            this.labelCurvePointsValue.Name = "labelCurvePointsValue";
            this.labelCurvePointsValue.Size = new System.Drawing.Size(60, 20);
            // 
            // labelCHx
            // 
            this.labelCHx.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelCHx.Location = new System.Drawing.Point(340, 6);
            this.labelCHx.Name = "labelCHx";
            this.labelCHx.Size = new System.Drawing.Size(180, 20);
            this.labelCHx.Text = "X :";
            // 
            // labelSampleX
            // 
            this.labelSampleX.BackColor = System.Drawing.Color.White;
            this.labelSampleX.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelSampleX.Location = new System.Drawing.Point(340, 28);
            this.labelSampleX.Name = "labelSampleX";
            this.labelSampleX.Size = new System.Drawing.Size(180, 30);
            this.labelSampleX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCHy
            // 
            this.labelCHy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelCHy.Location = new System.Drawing.Point(528, 6);
            this.labelCHy.Name = "labelCHy";
            this.labelCHy.Size = new System.Drawing.Size(180, 20);
            this.labelCHy.Text = "Y :";
            // 
            // labelSampleY
            // 
            this.labelSampleY.BackColor = System.Drawing.Color.White;
            this.labelSampleY.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelSampleY.Location = new System.Drawing.Point(528, 28);
            this.labelSampleY.Name = "labelSampleY";
            this.labelSampleY.Size = new System.Drawing.Size(180, 30);
            this.labelSampleY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMMC
            // 
            this.labelMMC.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelMMC.Location = new System.Drawing.Point(340, 70);
            this.labelMMC.Name = "labelMMC";
            this.labelMMC.Size = new System.Drawing.Size(368, 20);
            // 
            // panelResult
            // 
            this.panelResult.BackColor = System.Drawing.Color.Gray;
            this.panelResult.Controls.Add(this.labelResult);
            this.panelResult.Location = new System.Drawing.Point(716, 4);
            this.panelResult.Name = "panelResult";
            this.panelResult.Size = new System.Drawing.Size(80, 88);
            // 
            // labelResult
            // 
            this.labelResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResult.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelResult.ForeColor = System.Drawing.Color.White;
            this.labelResult.Name = "labelResult";
            this.labelResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DiagramCurve
            // 
            this.DiagramCurve.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular);
            this.DiagramCurve.Location = new System.Drawing.Point(0, 98);
            this.DiagramCurve.Name = "DiagramCurve";
            this.DiagramCurve.Size = new System.Drawing.Size(540, 300);
            // 
            // groupBoxEvaluation
            // 
            this.groupBoxEvaluation.Controls.Add(this.labelAlarmReason);
            this.groupBoxEvaluation.Controls.Add(this.labelAlarmReasonValue);
            this.groupBoxEvaluation.Controls.Add(this.labelStopReason);
            this.groupBoxEvaluation.Controls.Add(this.labelStopReasonValue);
            this.groupBoxEvaluation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.groupBoxEvaluation.Location = new System.Drawing.Point(545, 98);
            this.groupBoxEvaluation.Name = "groupBoxEvaluation";
            this.groupBoxEvaluation.Size = new System.Drawing.Size(250, 300);
            this.groupBoxEvaluation.Text = "Evaluation";
            // 
            // labelAlarmReason
            // 
            this.labelAlarmReason.BackColor = System.Drawing.Color.Navy;
            this.labelAlarmReason.ForeColor = System.Drawing.Color.White;
            this.labelAlarmReason.Location = new System.Drawing.Point(8, 22);
            this.labelAlarmReason.Name = "labelAlarmReason";
            this.labelAlarmReason.Size = new System.Drawing.Size(234, 18);
            this.labelAlarmReason.Text = "Alarm reason";
            // 
            // labelAlarmReasonValue
            // 
            this.labelAlarmReasonValue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelAlarmReasonValue.Location = new System.Drawing.Point(8, 42);
            this.labelAlarmReasonValue.Name = "labelAlarmReasonValue";
            this.labelAlarmReasonValue.Size = new System.Drawing.Size(234, 48);
            // 
            // labelStopReason
            // 
            this.labelStopReason.BackColor = System.Drawing.Color.Navy;
            this.labelStopReason.ForeColor = System.Drawing.Color.White;
            this.labelStopReason.Location = new System.Drawing.Point(8, 96);
            this.labelStopReason.Name = "labelStopReason";
            this.labelStopReason.Size = new System.Drawing.Size(234, 18);
            this.labelStopReason.Text = "Stop reason";
            // 
            // labelStopReasonValue
            // 
            this.labelStopReasonValue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelStopReasonValue.Location = new System.Drawing.Point(8, 116);
            this.labelStopReasonValue.Name = "labelStopReasonValue";
            this.labelStopReasonValue.Size = new System.Drawing.Size(234, 48);
            // 
            // panelWindow
            // 
            this.panelWindow.Controls.Add(this.labelWindowName);
            this.panelWindow.Controls.Add(this.buttonMinus);
            this.panelWindow.Controls.Add(this.buttonMoveResize);
            this.panelWindow.Controls.Add(this.buttonPlus);
            this.panelWindow.Controls.Add(this.buttonWindowCorner);
            this.panelWindow.Controls.Add(this.comboBoxTick);
            this.panelWindow.Controls.Add(this.buttonUp);
            this.panelWindow.Controls.Add(this.buttonLeft);
            this.panelWindow.Controls.Add(this.buttonRight);
            this.panelWindow.Controls.Add(this.buttonDown);
            this.panelWindow.Controls.Add(this.buttonSave);
            this.panelWindow.Location = new System.Drawing.Point(545, 98);
            this.panelWindow.Name = "panelWindow";
            this.panelWindow.Size = new System.Drawing.Size(250, 300);
            this.panelWindow.Visible = false;
            // 
            // labelWindowName
            // 
            this.labelWindowName.BackColor = System.Drawing.Color.Navy;
            this.labelWindowName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelWindowName.ForeColor = System.Drawing.Color.White;
            this.labelWindowName.Location = new System.Drawing.Point(4, 4);
            this.labelWindowName.Name = "labelWindowName";
            this.labelWindowName.Size = new System.Drawing.Size(242, 24);
            this.labelWindowName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonMinus
            // 
            this.buttonMinus.Location = new System.Drawing.Point(4, 32);
            this.buttonMinus.Name = "buttonMinus";
            this.buttonMinus.Size = new System.Drawing.Size(56, 36);
            this.buttonMinus.Text = "-";
            this.buttonMinus.Click += new System.EventHandler(this.buttonMinus_Click);
            // 
            // buttonMoveResize
            // 
            this.buttonMoveResize.Location = new System.Drawing.Point(64, 32);
            this.buttonMoveResize.Name = "buttonMoveResize";
            this.buttonMoveResize.Size = new System.Drawing.Size(122, 36);
            this.buttonMoveResize.Text = "Move";
            this.buttonMoveResize.Click += new System.EventHandler(this.buttonMoveResize_Click);
            // 
            // buttonPlus
            // 
            this.buttonPlus.Location = new System.Drawing.Point(190, 32);
            this.buttonPlus.Name = "buttonPlus";
            this.buttonPlus.Size = new System.Drawing.Size(56, 36);
            this.buttonPlus.Text = "+";
            this.buttonPlus.Click += new System.EventHandler(this.buttonPlus_Click);
            // 
            // buttonWindowCorner
            // 
            this.buttonWindowCorner.Enabled = false;
            this.buttonWindowCorner.Location = new System.Drawing.Point(4, 72);
            this.buttonWindowCorner.Name = "buttonWindowCorner";
            this.buttonWindowCorner.Size = new System.Drawing.Size(122, 36);
            this.buttonWindowCorner.Text = "Bottom left";
            this.buttonWindowCorner.Click += new System.EventHandler(this.buttonWindowCorner_Click);
            // 
            // comboBoxTick
            // 
            this.comboBoxTick.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTick.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.comboBoxTick.Items.AddRange(new object[] { "1", "10", "100" });
            this.comboBoxTick.Location = new System.Drawing.Point(130, 76);
            this.comboBoxTick.Name = "comboBoxTick";
            this.comboBoxTick.Size = new System.Drawing.Size(116, 28);
            this.comboBoxTick.SelectedIndexChanged += new System.EventHandler(this.comboBoxTick_SelectedIndexChanged);
            // 
            // buttonUp
            // 
            this.buttonUp.Location = new System.Drawing.Point(95, 114);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(60, 40);
            this.buttonUp.Text = "Up";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonLeft
            // 
            this.buttonLeft.Location = new System.Drawing.Point(30, 158);
            this.buttonLeft.Name = "buttonLeft";
            this.buttonLeft.Size = new System.Drawing.Size(60, 40);
            this.buttonLeft.Text = "Left";
            this.buttonLeft.Click += new System.EventHandler(this.buttonLeft_Click);
            // 
            // buttonRight
            // 
            this.buttonRight.Location = new System.Drawing.Point(160, 158);
            this.buttonRight.Name = "buttonRight";
            this.buttonRight.Size = new System.Drawing.Size(60, 40);
            this.buttonRight.Text = "Right";
            this.buttonRight.Click += new System.EventHandler(this.buttonRight_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Location = new System.Drawing.Point(95, 202);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(60, 40);
            this.buttonDown.Text = "Down";
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Enabled = false;
            this.buttonSave.Location = new System.Drawing.Point(4, 252);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(242, 44);
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // oiçà
            // 
            this.oiçà.Controls.Add(this.panelChargeStatus);
            this.oiçà.Controls.Add(this.progressBarBattery);
            this.oiçà.Location = new System.Drawing.Point(545, 98);
            this.oiçà.Name = "oiçà";
            this.oiçà.Size = new System.Drawing.Size(250, 300);
            this.oiçà.Visible = false;
            // 
            // panelChargeStatus
            // 
            this.panelChargeStatus.BackColor = System.Drawing.Color.Gray;
            this.panelChargeStatus.Controls.Add(this.labelChargeStatus);
            this.panelChargeStatus.Location = new System.Drawing.Point(8, 8);
            this.panelChargeStatus.Name = "panelChargeStatus";
            this.panelChargeStatus.Size = new System.Drawing.Size(234, 40);
            // 
            // labelChargeStatus
            // 
            this.labelChargeStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelChargeStatus.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelChargeStatus.ForeColor = System.Drawing.Color.White;
            this.labelChargeStatus.Name = "labelChargeStatus";
            this.labelChargeStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBarBattery
            // 
            this.progressBarBattery.Location = new System.Drawing.Point(8, 60);
            this.progressBarBattery.Maximum = 100;
            this.progressBarBattery.Name = "progressBarBattery";
            this.progressBarBattery.Size = new System.Drawing.Size(234, 30);
            // 
            // panelResultMain
            // 
            this.panelResultMain.Controls.Add(this.panelleft);
            this.panelResultMain.Controls.Add(this.panelright);
            this.panelResultMain.Location = new System.Drawing.Point(545, 98);
            this.panelResultMain.Name = "panelResultMain";
            this.panelResultMain.Size = new System.Drawing.Size(250, 300);
            this.panelResultMain.Visible = false;
            // 
            // panelleft
            // 
            this.panelleft.BackColor = System.Drawing.Color.Gray;
            this.panelleft.Controls.Add(this.labelResultLeft);
            this.panelleft.Controls.Add(this.labelResultLeftValue);
            this.panelleft.Location = new System.Drawing.Point(4, 4);
            this.panelleft.Name = "panelleft";
            this.panelleft.Size = new System.Drawing.Size(242, 144);
            // 
            // labelResultLeft
            // 
            this.labelResultLeft.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelResultLeft.ForeColor = System.Drawing.Color.White;
            this.labelResultLeft.Location = new System.Drawing.Point(4, 4);
            this.labelResultLeft.Name = "labelResultLeft";
            this.labelResultLeft.Size = new System.Drawing.Size(234, 50);
            // 
            // labelResultLeftValue
            // 
            this.labelResultLeftValue.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelResultLeftValue.ForeColor = System.Drawing.Color.White;
            this.labelResultLeftValue.Location = new System.Drawing.Point(4, 64);
            this.labelResultLeftValue.Name = "labelResultLeftValue";
            this.labelResultLeftValue.Size = new System.Drawing.Size(234, 40);
            this.labelResultLeftValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelright
            // 
            this.panelright.BackColor = System.Drawing.Color.Gray;
            this.panelright.Controls.Add(this.labelResultRight);
            this.panelright.Controls.Add(this.labelResultRightValue);
            this.panelright.Location = new System.Drawing.Point(4, 152);
            this.panelright.Name = "panelright";
            this.panelright.Size = new System.Drawing.Size(242, 144);
            // 
            // labelResultRight
            // 
            this.labelResultRight.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelResultRight.ForeColor = System.Drawing.Color.White;
            this.labelResultRight.Location = new System.Drawing.Point(4, 4);
            this.labelResultRight.Name = "labelResultRight";
            this.labelResultRight.Size = new System.Drawing.Size(234, 50);
            // 
            // labelResultRightValue
            // 
            this.labelResultRightValue.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelResultRightValue.ForeColor = System.Drawing.Color.White;
            this.labelResultRightValue.Location = new System.Drawing.Point(4, 64);
            this.labelResultRightValue.Name = "labelResultRightValue";
            this.labelResultRightValue.Size = new System.Drawing.Size(234, 40);
            this.labelResultRightValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonMP85
            // 
            this.buttonMP85.Location = new System.Drawing.Point(4, 404);
            this.buttonMP85.Name = "buttonMP85";
            this.buttonMP85.Size = new System.Drawing.Size(120, 50);
            this.buttonMP85.Text = "Info";
            this.buttonMP85.Click += new System.EventHandler(this.buttonMP85_Click);
            // 
            // imageButtonZoom2
            // 
            this.imageButtonZoom2.Appearance = System.Windows.Forms.Appearance.Button;
            this.imageButtonZoom2.Location = new System.Drawing.Point(130, 404);
            this.imageButtonZoom2.Name = "imageButtonZoom2";
            this.imageButtonZoom2.Size = new System.Drawing.Size(110, 50);
            this.imageButtonZoom2.Text = "Zoom";
            this.imageButtonZoom2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.imageButtonZoom2.CheckStateChanged += new System.EventHandler(this.imageButtonZoom2_CheckStateChanged);
            // 
            // imagebuttonUnzoom
            // 
            this.imagebuttonUnzoom.Enabled = false;
            this.imagebuttonUnzoom.Location = new System.Drawing.Point(246, 404);
            this.imagebuttonUnzoom.Name = "imagebuttonUnzoom";
            this.imagebuttonUnzoom.Size = new System.Drawing.Size(110, 50);
            this.imagebuttonUnzoom.Text = "Unzoom";
            // 
            // buttonSetup: the setup menu of this device
            // 
            System.Windows.Forms.Button buttonSetup = new System.Windows.Forms.Button();
            buttonSetup.Location = new System.Drawing.Point(362, 404);
            buttonSetup.Name = "buttonSetup";
            buttonSetup.Size = new System.Drawing.Size(110, 50);
            buttonSetup.Text = "Setup";
            buttonSetup.Click += delegate { new FormParametre(ref mDevice, this).Show(); };
            this.Controls.Add(buttonSetup);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(590, 404);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(100, 50);
            this.buttonHelp.Text = "Help";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(696, 404);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(100, 50);
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // statusBar1
            // 
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] { this.statusBarPanel0, this.statusBarPanel1, this.statusBarPanel2 });
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(800, 22);
            this.statusBarPanel0.Width = 200;
            this.statusBarPanel1.Width = 140;
            this.statusBarPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            // 
            // timerSplashScreenMain
            // 
            this.timerSplashScreenMain.Interval = 500;
            this.timerSplashScreenMain.Tick += new System.EventHandler(this.timerSplashScreenMain_Tick);
            // 
            // timerUpdateDevice
            // 
            this.timerUpdateDevice.Interval = 250;
            this.timerUpdateDevice.Tick += new System.EventHandler(this.timerUpdateDevice_Tick);
            // 
            // timerLogin
            // 
            this.timerLogin.Tick += new System.EventHandler(this.timerLogin_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.Controls.Add(this.panelDevice);
            this.Controls.Add(this.DiagramCurve);
            this.Controls.Add(this.groupBoxEvaluation);
            this.Controls.Add(this.panelWindow);
            this.Controls.Add(this.oiçà);
            this.Controls.Add(this.panelResultMain);
            this.Controls.Add(this.buttonMP85);
            this.Controls.Add(this.imageButtonZoom2);
            this.Controls.Add(this.imagebuttonUnzoom);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.statusBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "EASY-Monitor CE";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.panelDevice.ResumeLayout(false);
            this.panelResult.ResumeLayout(false);
            this.groupBoxEvaluation.ResumeLayout(false);
            this.panelWindow.ResumeLayout(false);
            this.oiçà.ResumeLayout(false);
            this.panelChargeStatus.ResumeLayout(false);
            this.panelResultMain.ResumeLayout(false);
            this.panelleft.ResumeLayout(false);
            this.panelright.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonLeft;
        private System.Windows.Forms.Button buttonRight;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Button buttonPlus;
        private System.Windows.Forms.Button buttonMinus;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonMoveResize;
        private System.Windows.Forms.Button buttonWindowCorner;
        private System.Windows.Forms.ComboBox comboBoxTick;
        private System.Windows.Forms.Button buttonMP85;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Panel panelWindow;
        private System.Windows.Forms.Panel oiçà;
        private System.Windows.Forms.Panel panelResultMain;
        private System.Windows.Forms.GroupBox groupBoxEvaluation;
        private System.Windows.Forms.Panel panelleft;
        private System.Windows.Forms.Panel panelright;
        private System.Windows.Forms.Label labelResultLeft;
        private System.Windows.Forms.Label labelResultRight;
        private System.Windows.Forms.Label labelResultLeftValue;
        private System.Windows.Forms.Label labelResultRightValue;
        private System.Windows.Forms.Panel panelChargeStatus;
        private System.Windows.Forms.Label labelChargeStatus;
        private System.Windows.Forms.ProgressBar progressBarBattery;
        public System.Windows.Forms.CheckBox imageButtonZoom2;
        private System.Windows.Forms.Button imagebuttonUnzoom;
        private System.Windows.Forms.Timer timerSplashScreenMain;
        private System.Windows.Forms.Timer timerUpdateDevice;
        private System.Windows.Forms.Timer timerLogin;
        private System.Windows.Forms.Panel panelDevice;
        private System.Windows.Forms.Label labelDeviceName;
        private System.Windows.Forms.Label labelParSet;
        private System.Windows.Forms.Label labelParameterSet;
        private System.Windows.Forms.Label labelPartIDTitle;
        private System.Windows.Forms.Label labelPartID;
        private System.Windows.Forms.Label labelProcess;
        private System.Windows.Forms.Label labelProcessNumber;
        private System.Windows.Forms.Label labelCurvePoints;
        private System.Windows.Forms.Label labelCurvePointsValue;
        private System.Windows.Forms.Label labelCHx;
        private System.Windows.Forms.Label labelSampleX;
        private System.Windows.Forms.Label labelCHy;
        private System.Windows.Forms.Label labelSampleY;
        private System.Windows.Forms.Panel panelResult;
        private System.Windows.Forms.Label labelResult;
        private C1.Win.C1Chart.C1Chart DiagramCurve;
        private System.Windows.Forms.Label labelAlarmReason;
        private System.Windows.Forms.Label labelAlarmReasonValue;
        private System.Windows.Forms.Label labelStopReason;
        private System.Windows.Forms.Label labelStopReasonValue;
        private System.Windows.Forms.Label labelMMC;
        private System.Windows.Forms.Label labelWindowName;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.StatusBarPanel statusBarPanel0;
        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        private System.Windows.Forms.StatusBarPanel statusBarPanel2;
    }
}
