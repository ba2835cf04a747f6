/*
 * Charts one result value across every stored test record held by the history form, and sums it up
 * in a small statistics table. On load the chart gets a single red series, and the first record is
 * read to fill the window combo with a header entry plus each TOLERANCE window. Selecting a
 * window, including the automatic first selection, fills the value-type combo from that window's
 * mode flags. Build walks all records and keeps those whose serial number is found in the history
 * form's result grid table. For each it reads one field at the window key's index plus an offset
 * chosen from window, value type and EasySwitchType, then hands the strings to UpdateCurve and
 * then UpdateDataGridStat; the first record, selected window number and window key are fields
 * shared by these steps, so Load must run before Build.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using SELDAVIK.MP85AToolkit;
using SELDAVIK.Common.Types;
using CompactFramework.Utilities.Localization;
using Renvaren.Controls.OutlookControls;
using Utility.ScreenShot;

using C1.Win.C1Chart;

namespace SELDAVIK.EASYMonitor
{
    public class FormCurveHistoryStat : System.Windows.Forms.Form
    {
        #region private
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private ComboBox comboBoxWindowSource;
        private ComboBox comboBoxValueType;
        private Label labelWindowSource;
        private Label labelValueTypeSource;
        private SaveFileDialog saveFileDialog1;
        private DataGrid dataGridResultStat;
        private ImageButton buttonCloseCHS;
        private ImageButton buttonExport;
        private ImageButton buttonBuild;
        /// <summary>
        /// Supplies ResultFileInArray, IndexFromCAN with CanBaseLine, the dataGridResult table used
        /// to filter records, FileName for screenshots and EasySwitchType, which picks between two
        /// offset tables.
        /// </summary>
        private FormCurveHistory frmParent2;
        private int EvaluationMode;
        /// <summary>
        /// Only its mWaitCursor is used, shown and hidden around Build.
        /// </summary>
        private FormMain frmParent;
        /// <summary>
        /// Key passed to IndexFromCAN to locate the selected window's fields; SearchAllWindow's
        /// loop, DetermineWindowEvalType and Build all overwrite it, so it holds whatever the last
        /// of them set.
        /// </summary>
        private string WindowIndex;
        /// <summary>
        /// The first record in ResultFileInArray; window names and window mode flags are read from
        /// it alone, and those settings are then applied to every record during Build.
        /// </summary>
        private string[] st2;
        /// <summary>
        /// Window number parsed from the first character of the selected window item; 0 is the
        /// header entry and 1 to 9 select a window key. Build reads this field rather than the
        /// combo.
        /// </summary>
        private int WindowSelectedNumber;
        /// <summary>
        /// Mode flags of the selected window, read from the field 14 positions after the window
        /// key; EVALUATION_MODE_1 is tested before EVALUATION_MODE_2 wherever both matter.
        /// </summary>
        private SELDAVIK.MP85AToolkit.Window.enMode mWindowMode;
        /// <summary>
        /// Raw value strings collected by Build, one per matching record in record order; they are
        /// parsed only in UpdateCurve.
        /// </summary>
        private System.Collections.ArrayList ValueList;
        /// <summary>
        /// Position of the wanted value relative to the window key's index, chosen in Build from
        /// window, value type and EasySwitchType.
        /// </summary>
        private int ValueOffset;
        /// <summary>
        /// The one data series, created in Load and refilled by UpdateCurve on every Build.
        /// </summary>
        private ChartDataSeries ds;
        private string xUnit;
        /// <summary>
        /// Taken from the first matching record in Build; titles the Y axis and fills the unit
        /// column of the statistics table.
        /// </summary>
        private string yUnit;
        /// <summary>
        /// Point arrays with one extra leading point at (0, 0); UpdateDataGridStat skips index 0 so
        /// that point stays out of the statistics.
        /// </summary>
        private double[] Xdata;
        private double[] Ydata;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is null when the designer created no container-owned components, hence
            // the check before disposing it.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
		
        /// <summary>
        /// Designer layout for an 800 by 480 screen. Only the window combo has a change handler, so
        /// picking a value type takes effect on the next Build; KeyPreview lets the form's KeyDown
        /// see Ctrl+E before the focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCurveHistoryStat));
            Renvaren.Controls.OutlookControls.ImageMargin exportButtonImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin cSVButtonImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin buttonBuildImageMargin = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.comboBoxWindowSource = new System.Windows.Forms.ComboBox();
            this.comboBoxValueType = new System.Windows.Forms.ComboBox();
            this.labelWindowSource = new System.Windows.Forms.Label();
            this.labelValueTypeSource = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.dataGridResultStat = new System.Windows.Forms.DataGrid();
            this.buttonCloseCHS = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonExport = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonBuild = new Renvaren.Controls.OutlookControls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCloseCHS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBuild)).BeginInit();
            this.SuspendLayout();
            // 
            // c1Chart1
            // 
            this.c1Chart1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.c1Chart1.LicensingInformation.LicenseToken = "YOUR_LICENSE_TOKEN";
            this.c1Chart1.Location = new System.Drawing.Point(3, 3);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(794, 340);
            this.c1Chart1.TabIndex = 74;
            // 
            // comboBoxWindowSource
            // 
            this.comboBoxWindowSource.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.comboBoxWindowSource.Location = new System.Drawing.Point(566, 349);
            this.comboBoxWindowSource.Name = "comboBoxWindowSource";
            this.comboBoxWindowSource.Size = new System.Drawing.Size(222, 29);
            this.comboBoxWindowSource.TabIndex = 75;
            this.comboBoxWindowSource.SelectedIndexChanged += new System.EventHandler(this.comboBoxWindowSource_SelectedIndexChanged);
            // 
            // comboBoxValueType
            // 
            this.comboBoxValueType.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.comboBoxValueType.Location = new System.Drawing.Point(566, 384);
            this.comboBoxValueType.Name = "comboBoxValueType";
            this.comboBoxValueType.Size = new System.Drawing.Size(223, 29);
            this.comboBoxValueType.TabIndex = 76;
            // 
            // labelWindowSource
            // 
            this.labelWindowSource.Location = new System.Drawing.Point(430, 358);
            this.labelWindowSource.Name = "labelWindowSource";
            this.labelWindowSource.Size = new System.Drawing.Size(130, 20);
            this.labelWindowSource.Text = "_labelWindowSource";
            this.labelWindowSource.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelValueTypeSource
            // 
            this.labelValueTypeSource.Location = new System.Drawing.Point(430, 393);
            this.labelValueTypeSource.Name = "labelValueTypeSource";
            this.labelValueTypeSource.Size = new System.Drawing.Size(130, 20);
            this.labelValueTypeSource.Text = "_labelValueTypeSource";
            this.labelValueTypeSource.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dataGridResultStat
            // 
            this.dataGridResultStat.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.dataGridResultStat.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.dataGridResultStat.Location = new System.Drawing.Point(3, 355);
            this.dataGridResultStat.Name = "dataGridResultStat";
            this.dataGridResultStat.Size = new System.Drawing.Size(345, 109);
            this.dataGridResultStat.TabIndex = 83;
            // 
            // buttonCloseCHS
            // 
            this.buttonCloseCHS.AutoTransparent = false;
            this.buttonCloseCHS.BorderColor = System.Drawing.Color.DimGray;
            this.buttonCloseCHS.BorderCornerSize = 0;
            this.buttonCloseCHS.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCloseCHS.ImageDefault")));
            this.buttonCloseCHS.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonCloseCHS.ImageDisabled")));
            this.buttonCloseCHS.ImageMargin = exportButtonImageMargin;
            this.buttonCloseCHS.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCloseCHS.ImagePressed")));
            this.buttonCloseCHS.Location = new System.Drawing.Point(738, 419);
            this.buttonCloseCHS.Name = "buttonCloseCHS";
            this.buttonCloseCHS.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonCloseCHS.Size = new System.Drawing.Size(59, 59);
            this.buttonCloseCHS.StretchImage = true;
            this.buttonCloseCHS.TabIndex = 217;
            this.buttonCloseCHS.Click += new System.EventHandler(this.buttonClose_Click_1);
            // 
            // buttonExport
            // 
            this.buttonExport.AutoTransparent = false;
            this.buttonExport.BorderColor = System.Drawing.Color.DimGray;
            this.buttonExport.BorderCornerSize = 0;
            this.buttonExport.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Export")));
            this.buttonExport.ImageDisabled = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Export_disabled")));
            this.buttonExport.ImageMargin = cSVButtonImageMargin;
            this.buttonExport.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Export_pressed")));
            this.buttonExport.Location = new System.Drawing.Point(673, 419);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonExport.Size = new System.Drawing.Size(59, 59);
            this.buttonExport.StretchImage = true;
            this.buttonExport.TabIndex = 218;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonBuild
            // 
            this.buttonBuild.AutoTransparent = false;
            this.buttonBuild.BorderColor = System.Drawing.Color.DimGray;
            this.buttonBuild.BorderCornerSize = 0;
            this.buttonBuild.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonBuild.ImageDefault")));
            this.buttonBuild.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonBuild.ImageDisabled")));
            this.buttonBuild.ImageMargin = buttonBuildImageMargin;
            this.buttonBuild.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonBuild.ImagePressed")));
            this.buttonBuild.Location = new System.Drawing.Point(608, 419);
            this.buttonBuild.Name = "buttonBuild";
            this.buttonBuild.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonBuild.Size = new System.Drawing.Size(59, 59);
            this.buttonBuild.StretchImage = true;
            this.buttonBuild.TabIndex = 219;
            this.buttonBuild.Click += new System.EventHandler(this.buttonBuild_Click);
            // 
            // FormCurveHistoryStat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.buttonBuild);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonCloseCHS);
            this.Controls.Add(this.dataGridResultStat);
            this.Controls.Add(this.labelValueTypeSource);
            this.Controls.Add(this.labelWindowSource);
            this.Controls.Add(this.comboBoxValueType);
            this.Controls.Add(this.comboBoxWindowSource);
            this.Controls.Add(this.c1Chart1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Name = "FormCurveHistoryStat";
            this.Text = "FormCurveHistoryStat";
            this.Load += new System.EventHandler(this.FormCurveHistoryStat_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCurveHistoryStat_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.buttonCloseCHS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBuild)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Both parent forms must be given, because the history form is read as soon as this form
        /// loads.
        /// </summary>
        public FormCurveHistoryStat(FormMain frm, FormCurveHistory frm2)
        {
            frmParent = frm;
            frmParent2 = frm2;
            ///
            /// Required for Windows Form Designer support
            ///
            InitializeComponent();
            // Label texts are set after InitializeComponent from the localized resources.
            this.labelValueTypeSource.Text = ResourceManager.Instance.GetString("labelValueTypeSource");
            this.labelWindowSource.Text = ResourceManager.Instance.GetString("labelWindowSource");
        }


        private void buttonClose_Click_1(object sender, System.EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Runs once on first display; the chart stays hidden and Export disabled until a Build has
        /// filled the series.
        /// </summary>
        private void FormCurveHistoryStat_Load(object sender, EventArgs e)
        {
            this.c1Chart1.Visible = false;
            this.buttonExport.Enabled = false;

            // Any series held in the chart's stored properties is removed so the chart holds only
            // the series added below.
            c1Chart1.ChartGroups[0].ChartData.SeriesList.Clear();
            c1Chart1.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
            c1Chart1.ChartArea.PlotArea.BackColor = Color.White;
            c1Chart1.ChartArea.AxisX.GridMajor.Visible = true;
            c1Chart1.ChartArea.AxisX.GridMajor.Color = Color.LightGray;
            c1Chart1.ChartArea.AxisY.GridMajor.Visible = true;
            c1Chart1.ChartArea.AxisY.GridMajor.Color = Color.LightGray;
            c1Chart1.ChartArea.Style.ForeColor = Color.Black;
            c1Chart1.ChartArea.Style.BackColor = Color.White;
            c1Chart1.Style.BackColor = Color.White;
            

            // The series is kept in ds; UpdateCurve replaces its X and Y data instead of adding
            // series, so repeated builds redraw one red line without markers.
            ds = c1Chart1.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
            ds.SymbolStyle.Shape = SymbolShapeEnum.None;
            ds.LineStyle.Color = Color.Red;
            ds.LineStyle.Thickness = 2;
            
            // Filling the window combo also selects its first entry when windows were scanned,
            // which raises SelectedIndexChanged and fills the value-type combo.
            this.SearchAllWindow();
        }

        /// <summary>
        /// Fills the window combo from the first stored record. The header entry is added first;
        /// windows are listed only when the field read with key "693108786" equals 2040.
        /// </summary>
        private void SearchAllWindow()
        {
            Quadrangle mQuadrangle = new Quadrangle();

            // The foreach with an immediate break takes only the first record; with no records st2
            // stays null and the first access inside the try below throws, which is logged and
            // shown.
            foreach (string[] s in frmParent2.ResultFileInArray)
            {
              EvaluationMode = int.Parse(s[frmParent2.IndexFromCAN(frmParent2.CanBaseLine, "693108786")]);
              st2 = s;
              break;
            }
            try
            {
                // Each item text starts with its window number and a dash, the form
                // DetermineWindowEvalType relies on when it parses the first character.
                this.comboBoxWindowSource.Items.Add("0-" + st2[frmParent2.IndexFromCAN(frmParent2.CanBaseLine, "692191234")]);
                if (ushort.Parse(st2[frmParent2.IndexFromCAN(frmParent2.CanBaseLine, "693108786")]) == 2040)
                {
                
                    // Loop index 0 to 8 picks the key for the window listed as number i + 1; the
                    // same nine keys appear in DetermineWindowEvalType and Build under numbers 1
                    // to 9.
                    for (uint i = 0; i < 9; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                WindowIndex = "692256769";
                                break;
                            case 1:
                                WindowIndex = "692322305";
                                break;
                            case 2:
                                WindowIndex = "692387841";
                                break;
                            case 3:
                                WindowIndex = "692453377";
                                break;
                            case 4:
                                WindowIndex = "692518913";
                                break;
                            case 5:
                                WindowIndex = "692584449";
                                break;
                            case 6:
                                WindowIndex = "692649985";
                                break;
                            case 7:
                                WindowIndex = "692715521";
                                break;
                            case 8:
                                WindowIndex = "692781057";
                                break;
                        }

                        // The field at the window key is a code converted to WindowTypes; only
                        // TOLERANCE windows are offered, so listed numbers can have gaps, for
                        // example 1 and 3 when window 2 is another type.
                        ushort windowGroupType = ushort.Parse(st2[frmParent2.IndexFromCAN(frmParent2.CanBaseLine, WindowIndex)]);
                        SELDAVIK.MP85AToolkit.WindowTypes wndType = SELDAVIK.Common.Types.DescriptiveEnum<SELDAVIK.MP85AToolkit.WindowTypes, ushort>.GetEnumFromCode(windowGroupType);

                        if (wndType == WindowTypes.TOLERANCE)
                        {
                            // The name shown after the dash is read from the field right after the
                            // window key.
                            this.comboBoxWindowSource.Items.Add(((i + 1)).ToString() + "-" + st2[frmParent2.IndexFromCAN(frmParent2.CanBaseLine, WindowIndex) + 1]);
                        }
                    }
                    // Index 0 is selected only inside the 2040 branch; otherwise the header entry
                    // is listed but not selected, and the value-type combo stays empty until the
                    // user picks it.
                    comboBoxWindowSource.SelectedIndex = 0;
                }


            }


            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "SearchAllWindow()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "SearchAllWindow()",false,Color.Maroon);
            }
        }

        /// <summary>
        /// Refills the value-type combo to match the selected window. The item order matters,
        /// because Build maps SelectedIndex, not the item text, to a field offset.
        /// </summary>
        private void DetermineWindowEvalType()
        {
            try
            {
                ushort wndGroupForm;
                string WndItem = this.comboBoxWindowSource.SelectedItem.ToString();
                // Only the first character is parsed, so an item such as "3-Name" gives window 3.
                WindowSelectedNumber = int.Parse(WndItem.Substring(0, 1));

                if (WindowSelectedNumber == 0)
                {
                    comboBoxValueType.Items.Clear();
                    comboBoxValueType.Items.Add("MaxY");
                    comboBoxValueType.Items.Add("MinY");
                    comboBoxValueType.Items.Add("MaxX");
                    comboBoxValueType.Items.Add("MinX");
                    comboBoxValueType.SelectedIndex = 0;

                }
                else
                // get window evaluation mode
                {

                    switch (WindowSelectedNumber)
                    {
                        case 1:
                            WindowIndex = "692256769";
                            break;
                        case 2:
                            WindowIndex = "692322305";
                            break;
                        case 3:
                            WindowIndex = "692387841";
                            break;
                        case 4:
                            WindowIndex = "692453377";
                            break;
                        case 5:
                            WindowIndex = "692518913";
                            break;
                        case 6:
                            WindowIndex = "692584449";
                            break;
                        case 7:
                            WindowIndex = "692649985";
                            break;
                        case 8:
                            WindowIndex = "692715521";
                            break;
                        case 9:
                            WindowIndex = "692781057";
                            break;
                    }
                    // Mode flags are read from the first record, 14 fields after the window key,
                    // and cast to the flags enum.
                    wndGroupForm = ushort.Parse(st2[frmParent2.IndexFromCAN(frmParent2.CanBaseLine, WindowIndex) + 14]);
                    mWindowMode = (SELDAVIK.MP85AToolkit.Window.enMode)(wndGroupForm);

                    // Retrieve the evaluation mode of the current selected window
                    if ((mWindowMode & SELDAVIK.MP85AToolkit.Window.enMode.EVALUATION_MODE_1) == SELDAVIK.MP85AToolkit.Window.enMode.EVALUATION_MODE_1)
                    {
                        // With EVALUATION_MODE_1 set the four max and min items are offered even
                        // if EVALUATION_MODE_2 is also set, because that flag is tested first.
                        comboBoxValueType.Items.Clear();
                        comboBoxValueType.Items.Add("MaxY");
                        comboBoxValueType.Items.Add("MinY");
                        comboBoxValueType.Items.Add("MaxX");
                        comboBoxValueType.Items.Add("MinX");

                    }
                    else if ((mWindowMode & SELDAVIK.MP85AToolkit.Window.enMode.EVALUATION_MODE_2) == SELDAVIK.MP85AToolkit.Window.enMode.EVALUATION_MODE_2)
                    {
                        // EVALUATION_MODE_2 alone offers the two mean items in the order Build
                        // expects: index 0 MeanY, index 1 MeanX.
                        comboBoxValueType.Items.Clear();
                        comboBoxValueType.Items.Add("MeanY");
                        comboBoxValueType.Items.Add("MeanX");
                    }
                    else
                    {
                        comboBoxValueType.Items.Clear();
                    }
                    comboBoxValueType.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "DetermineWindowEvalType()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "DetermineWindowEvalType()",false,Color.Maroon);
            }
        }


        /// <summary>
        /// Raised both by the user and by the initial selection made in SearchAllWindow.
        /// </summary>
        private void comboBoxWindowSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            DetermineWindowEvalType();
        }

        /// <summary>
        /// Collects one value per matching record for the selected window and value type, then
        /// redraws the chart and the statistics table. Controls stay disabled while it runs, and
        /// the finally block re-enables them and hides the wait cursor.
        /// </summary>
        private void buttonBuild_Click(object sender, EventArgs e)
        {
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();


            this.UpdateButton(false);
            // A fresh list on every press, so results never pile up across builds.
            this.ValueList = new System.Collections.ArrayList();
            ushort wndGroupForm;
            
            bool xUnitSet = false;
            xUnit = "";
            yUnit = "";
            bool HeaderWnd = false;
            try
            {

                // With either combo unselected no records are read, yet UpdateCurve and
                // UpdateDataGridStat still run on the empty list, drawing only the (0, 0) point.
                if (comboBoxWindowSource.SelectedItem != null && comboBoxValueType.SelectedItem != null)
                {

                    switch (WindowSelectedNumber)
                    {
                        case 0:
                            // Window number 0 uses its own header key, distinct from the one
                            // SearchAllWindow reads the header name with, and sets HeaderWnd so
                            // the header offset tables are used.
                            WindowIndex = "692191233";
                            HeaderWnd = true;
                            break;
                        case 1:
                            WindowIndex = "692256769";
                            break;
                        case 2:
                            WindowIndex = "692322305";
                            break;
                        case 3:
                            WindowIndex = "692387841";
                            break;
                        case 4:
                            WindowIndex = "692453377";
                            break;
                        case 5:
                            WindowIndex = "692518913";
                            break;
                        case 6:
                            WindowIndex = "692584449";
                            break;
                        case 7:
                            WindowIndex = "692649985";
                            break;
                        case 8:
                            WindowIndex = "692715521";
                            break;
                        case 9:
                            WindowIndex = "692781057";
                            break;
                    }
                    if (WindowSelectedNumber > 0)
                    {
                        // The mode is read again from the first record, so one mode decides the
                        // offsets for every record.
                        wndGroupForm = ushort.Parse(st2[frmParent2.IndexFromCAN(frmParent2.CanBaseLine, WindowIndex) + 14]);
                        mWindowMode = (SELDAVIK.MP85AToolkit.Window.enMode)(wndGroupForm);
                    }



                    foreach (string[] s in frmParent2.ResultFileInArray)
                    {
                        // The trimmed serial number is the lookup key into the history form's
                        // result grid table; Rows.Find needs that table to have a primary key, and
                        // records whose serial is not found are skipped.
                        string SerialNumber = s[frmParent2.IndexFromCAN(frmParent2.CanBaseLine, "693108737")].ToString().Trim();
                        // filter search as a function of serial number
                        DataRow foundRow = ((DataTable)frmParent2.dataGridResult.DataSource).Rows.Find(SerialNumber);

                        // Only records present in that grid's table contribute, so the chart
                        // follows whatever set of records that table holds.
                        if (foundRow != null)
                        {
                            if (HeaderWnd)
                            {
                                // EasySwitchType chooses between two offset tables; for example
                                // the header with EasySwitchType false and MinY (index 1) reads
                                // the field 14 positions after the key.
                                if (frmParent2.EasySwitchType)
                                {
                                    switch (comboBoxValueType.SelectedIndex)
                                    {
                                        case 0:
                                            ValueOffset = 28;
                                            break;
                                        case 1:
                                            ValueOffset = 26;
                                            break;
                                        case 2:
                                            ValueOffset = 29;
                                            break;
                                        case 3:
                                            ValueOffset = 27;
                                            break;
                                    }

                                }
                                else
                                {
                                    switch (comboBoxValueType.SelectedIndex)
                                    {
                                        case 0:
                                            ValueOffset = 16;
                                            break;
                                        case 1:
                                            ValueOffset = 14;
                                            break;
                                        case 2:
                                            ValueOffset = 17;
                                            break;
                                        case 3:
                                            ValueOffset = 15;
                                            break;
                                    }
                                }
                            }
                            else
                            {

                                // Determine curve value from the Window string
                                if ((mWindowMode & SELDAVIK.MP85AToolkit.Window.enMode.EVALUATION_MODE_1) == SELDAVIK.MP85AToolkit.Window.enMode.EVALUATION_MODE_1
                                    || WindowSelectedNumber == 0)
                                  {
                                      // Index order follows the combo: 0 MaxY, 1 MinY, 2 MaxX, 3
                                      // MinX; for example MaxX with EasySwitchType true reads the
                                      // field 33 positions after the window key.
                                      if (frmParent2.EasySwitchType)
                                      {
                                          switch (comboBoxValueType.SelectedIndex)
                                          {
                                              case 0:
                                                  ValueOffset = 32;
                                                  break;
                                              case 1:
                                                  ValueOffset = 30;
                                                  break;
                                              case 2:
                                                  ValueOffset = 33;
                                                  break;
                                              case 3:
                                                  ValueOffset = 31;
                                                  break;
                                          }

                                      }
                                      else
                                      {
                                          switch (comboBoxValueType.SelectedIndex)
                                          {
                                              case 0:
                                                  ValueOffset = 19;
                                                  break;
                                              case 1:
                                                  ValueOffset = 17;
                                                  break;
                                              case 2:
                                                  ValueOffset = 20;
                                                  break;
                                              case 3:
                                                  ValueOffset = 18;
                                                  break;
                                          }
                                      }
                                  }
                                  else
                                      if ((mWindowMode & SELDAVIK.MP85AToolkit.Window.enMode.EVALUATION_MODE_2) == SELDAVIK.MP85AToolkit.Window.enMode.EVALUATION_MODE_2)
                                  {
                                      // Mean values use index 0 for MeanY and 1 for MeanX; for
                                      // example MeanY with EasySwitchType false reads the field 22
                                      // positions after the window key.
                                      if (frmParent2.EasySwitchType)
                                      {
                                          switch (comboBoxValueType.SelectedIndex)
                                          {
                                              case 0:
                                                  ValueOffset = 35;
                                                  break;
                                              case 1:
                                                  ValueOffset = 34;
                                                  break;
                                          }

                                      }
                                      else
                                      {
                                          switch (comboBoxValueType.SelectedIndex)
                                          {
                                              case 0:
                                                  ValueOffset = 22;
                                                  break;
                                              case 1:
                                                  ValueOffset = 21;
                                                  break;
                                          }
                                      }



                                  }

                            }


                            // The value is read as text at the key's index plus the chosen offset;
                            // if IndexFromCAN returned 100 for the key and the offset is 19, field
                            // 119 is read.
                            string GetAllValue = s[frmParent2.IndexFromCAN(frmParent2.CanBaseLine, WindowIndex) + ValueOffset];


                            // Check to see if the string is good.  So far, some strings arrived empty
                            if (GetAllValue == " 4294966697.693")
                            {
                                // That exact text is replaced by "0", so such records still parse,
                                // plot at zero and count toward the max, min, mean and count.
                                GetAllValue = "0";
                            }

                            // Stored unparsed; a value that is not a number makes UpdateCurve
                            // throw, which the catch below logs and shows.
                            this.ValueList.Add(GetAllValue);

                            // Units are taken from the first matching record only; xUnitSet marks
                            // that this has been done.
                            if (xUnitSet == false)
                            {
                                // The ten Y offsets (MaxY, MinY, MeanY) listed here take their
                                // unit from the key "555876354"; every X offset uses "555876353".
                                if ((ValueOffset == 32) || (ValueOffset == 30) || (ValueOffset == 19) || (ValueOffset == 17) || (ValueOffset == 22) || (ValueOffset == 35)
                                   || (ValueOffset == 28) || (ValueOffset == 26) || (ValueOffset == 16) || (ValueOffset == 14))
                                {
                                    yUnit = s[frmParent2.IndexFromCAN(frmParent2.CanBaseLine, "555876354")];
                                }
                                else
                                {
                                    yUnit = s[frmParent2.IndexFromCAN(frmParent2.CanBaseLine, "555876353")];
                                }
                                xUnitSet = true;
                            }





                        }

                    }


                }
                // UpdateCurve must run first, because the statistics are computed from the Ydata
                // it builds.
                UpdateCurve();
                UpdateDataGridStat();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonBuild_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonBuild_Click()",false,Color.Maroon);
            }
            finally
            {
                // Runs whether or not the build succeeded, and re-enables every control, Export
                // included.
                this.UpdateButton(true);
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
        }

        /// <summary>
        /// Turns the collected strings into chart points: point 0 is fixed at (0, 0), then record n
        /// plots at x = n. For values "1.5" and "2.0", X is {0, 1, 2} and Y is {0, 1.5, 2.0}.
        /// </summary>
        private void UpdateCurve()
        {
          
            int Length = this.ValueList.Count;
            this.Xdata = new double[Length+1];
            this.Ydata = new double[Length+1];
            this.Xdata[0] = 0;
            this.Ydata[0] = 0;
            for (int i=0; i < Length; i++)
            {
                this.Xdata[i + 1] = (double)(i + 1);
                string st = this.ValueList[i].ToString().Trim();
                // double.Parse uses the device's current culture, so the decimal separator must
                // match it; a bad string throws to Build's catch before the series is touched.
                this.Ydata[i + 1] =(double)(double.Parse(st));
            }
            this.ds.X.CopyDataIn(this.Xdata);
            this.ds.Y.CopyDataIn(this.Ydata);

            // Both checks set the Y axis title; when both units are set, yUnit, assigned second,
            // is the one shown.
            if (this.xUnit != "")
            {
                this.c1Chart1.ChartArea.AxisY.Text = this.xUnit;
            }

            if (this.yUnit != "")
            {
                c1Chart1.ChartArea.AxisY.Text = this.yUnit;
            }

            c1Chart1.ChartArea.AxisX.Text = ResourceManager.Instance.GetString("BottomAxeText");

            // The chart is shown and Export enabled only after the series holds the new data.
            this.c1Chart1.Visible = true;
            this.buttonExport.Enabled = true;

        }

        /// <summary>
        /// Saves a screenshot named from the history form's file name and the two selected item
        /// texts; with FileName "Run1" and items "1-Name" and "MaxY" the file is
        /// "Run1-1-Name-MaxY.bmp".
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            
            this.UpdateButton(false);
            Utility.ScreenShot.ScreenShot ss = new ScreenShot();
            ss.Snapshot(this.frmParent2.FileName + "-" + this.comboBoxWindowSource.SelectedItem + "-" + this.comboBoxValueType.SelectedItem + ".bmp");
            

            this.UpdateButton(true);
        }

        /// <summary>
        /// Enables or disables all interactive controls together, so nothing can change the
        /// selection or start another action while work runs.
        /// </summary>
        private void UpdateButton(bool ButtonEnable)
        {
            this.buttonBuild.Enabled = ButtonEnable;
            this.comboBoxWindowSource.Enabled = ButtonEnable;
            this.comboBoxValueType.Enabled = ButtonEnable;
            this.buttonExport.Enabled = ButtonEnable;
            this.buttonCloseCHS.Enabled = ButtonEnable;

        }
        /// <summary>
        /// Ctrl+E saves a screenshot named after the form's Name, so every press uses the same file
        /// name.
        /// </summary>
        private void FormCurveHistoryStat_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                ScreenShot ss = new ScreenShot();
                ss.Snapshot(this.Name.ToString() + ".bmp");

            }

        }
        #region Update DataGrid
        /// <summary>
        /// Rebuilds the statistics table from Ydata on every call: a new DataTable with name, value
        /// and unit columns, filled with max, min, mean and count. Any exception, including Ydata
        /// still being null, ends the method silently.
        /// </summary>
        private void UpdateDataGridStat()
        {
            try
            {
                {
                    DataTable dataTable;
                    DataGridTableStyle tableStyle = new DataGridTableStyle();
                    dataTable = new DataTable();
                    DataColumn dataNameCol = new DataColumn(ResourceManager.Instance.GetString("NameCol"), typeof(System.String));
                    DataColumn dataValueCol = new DataColumn(ResourceManager.Instance.GetString("ValueCol"), typeof(System.String));
                    DataColumn dataUnitCol = new DataColumn(ResourceManager.Instance.GetString("UnitCol"), typeof(System.String));
                    dataTable.Columns.Add(dataNameCol);
                    dataTable.Columns.Add(dataValueCol);
                    dataTable.Columns.Add(dataUnitCol);
                    this.dataGridResultStat.RowHeadersVisible = false;
                    this.dataGridResultStat.GridLineColor = dataGridResultStat.BackColor; // this makes the lines invisible again:-)


                    Program.HideNewRow(dataTable);
                    this.dataGridResultStat.DataSource = dataTable;
                    this.dataGridResultStat.TableStyles.Add(tableStyle);

                    // Column styles are matched to columns by header text compared with the
                    // DataColumn's ToString, which is its column name: 180 for the name column and
                    // 80 for value and unit.
                    foreach (DataGridColumnStyle dataCol in tableStyle.GridColumnStyles)
                    {
                        if (dataCol.HeaderText == dataNameCol.ToString())
                        {
                            dataCol.Width = 180;
                        }
                        if (dataCol.HeaderText == dataValueCol.ToString())
                        {
                            dataCol.Width = 80;
                        }
                        if (dataCol.HeaderText == dataUnitCol.ToString())
                        {
                            dataCol.Width = 80;
                        }
                    }
                    dataGridResultStat.Visible = true;

                    {
                        // Ydata[0] is the (0, 0) point added by UpdateCurve, so it is left out;
                        // for Ydata {0, 1.5, 2.0} the table shows max 2.000, min 1.500, mean 1.750
                        // and count 2.
                        double[] temp = new double[this.Ydata.Length - 1];
                        for (int i = 0; i < temp.Length; i++)
                        {
                            temp[i] = this.Ydata[i + 1];
                        }

                        DataRow foundRow;
                        foundRow = dataTable.NewRow();
                        foundRow[dataNameCol] = ResourceManager.Instance.GetString("MaxValue");
                        foundRow[dataValueCol] = GetMax(temp).ToString("0.000");
                        foundRow[dataUnitCol] = yUnit;
                        dataTable.Rows.Add(foundRow);

                        foundRow = dataTable.NewRow();
                        foundRow[dataNameCol] = ResourceManager.Instance.GetString("MinValue");
                        foundRow[dataValueCol] = GetMin(temp).ToString("0.000");
                        foundRow[dataUnitCol] = yUnit;
                        dataTable.Rows.Add(foundRow);

                        foundRow = dataTable.NewRow();
                        foundRow[dataNameCol] = ResourceManager.Instance.GetString("MeanValue");
                        foundRow[dataValueCol] = GetMean(temp).ToString("0.000");
                        foundRow[dataUnitCol] = yUnit;
                        dataTable.Rows.Add(foundRow);

                        foundRow = dataTable.NewRow();
                        foundRow[dataNameCol] = ResourceManager.Instance.GetString("Number");
                        // The count is the number of records used, one less than the number of
                        // chart points, and it carries "-" as its unit.
                        foundRow[dataValueCol] = temp.Length.ToString("0");
                        foundRow[dataUnitCol] = "-";
                        dataTable.Rows.Add(foundRow);

                    }
                }

            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Starts from double.MinValue, so an empty array returns double.MinValue; NaN entries
        /// never compare greater and are passed over.
        /// </summary>
        private static double GetMax(double[] DoubleCollection)
        {
            double max = double.MinValue;
            foreach (double c in DoubleCollection)
            {
                if (c > max)
                {
                    max = c;
                }
            }
            return max;
        }


        /// <summary>
        /// Starts from double.MaxValue, so an empty array returns double.MaxValue; NaN entries
        /// never compare smaller and are passed over.
        /// </summary>
        private static double GetMin(double[] DoubleCollection)
        {
            double min = double.MaxValue;
            foreach (double c in DoubleCollection)
            {
                if (c < min)
                {
                    min = c;
                }
            }
            return min;
        }


        /// <summary>
        /// Sum divided by count in double arithmetic; an empty array gives 0 / 0, which is NaN
        /// rather than an exception, and any NaN entry makes the result NaN.
        /// </summary>
        private static double GetMean(double[] DoubleCollection)
        {
            double mean = 0;
            for (int i = 0; i < DoubleCollection.Length; i++)
            {
                mean += DoubleCollection[i];
            }
            mean /= DoubleCollection.Length;
            return mean;
        }

        #endregion

    }
}
