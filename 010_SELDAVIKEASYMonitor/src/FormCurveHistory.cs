/*
 * "Saved data": the stored results and curves of the data folder (FormDataStorage's folder, the
 * settings' Path) or of the device's memory card. Read lists every result record of the .R85 files
 * below the folder in dataGridResult, one row per serial (process) number; ResultFileInArray holds
 * the records' fields and CanBaseLine the key line (index * 65536 + sub-index) that IndexFromCAN
 * looks the fields up in. Choosing a row opens the record's curve file (.C85/.D85 of the same name)
 * with CurveFile and draws it. The explorer button opens FormCardExplorer (browse and delete), the
 * statistics button FormCurveHistoryStat (one value over all records).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SELDAVIK.MP85AToolkit;
using CompactFramework.Utilities.Localization;
using C1.Win.C1Chart;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormCurveHistory : Form
    {
        /// <summary>
        /// Source of the files: 0 the device's card, 1 the local folder DataStoragePathOrigine.
        /// </summary>
        public ComboBox comboBoxReadSource;
        /// <summary>
        /// The data folder, ending with a backslash.
        /// </summary>
        public string DataStoragePathOrigine = "";
        /// <summary>
        /// The records read; its DataSource is a DataTable keyed on the serial number.
        /// </summary>
        public DataGrid dataGridResult;
        /// <summary>
        /// The records of the result files, one array of fields each; CanBaseLine holds the field
        /// keys that IndexFromCAN looks up.
        /// </summary>
        public List<string[]> ResultFileInArray = new List<string[]>();
        public string[] CanBaseLine = new string[0];
        /// <summary>
        /// Result files of the longer window blocks (FormCurveHistoryStat's second offset table).
        /// </summary>
        public bool EasySwitchType;
        /// <summary>
        /// Name of the folder or file shown, the stem of exported pictures.
        /// </summary>
        public string FileName = "";

        private MP85 mDevice;
        private FormMain frmParent;
        private Form frmParent2;
        private Label labelPath;
        private C1Chart c1ChartCurve;
        private ChartDataSeries mSeries;
        private Renvaren.Controls.OutlookControls.ImageButton buttonRead;
        private Renvaren.Controls.OutlookControls.ImageButton buttonExplorer;
        private Renvaren.Controls.OutlookControls.ImageButton buttonStatistics;
        private Renvaren.Controls.OutlookControls.ImageButton buttonClose;
        private FormCardExplorer mDlgCardExplorer;
        private FormCurveHistoryStat mDlgStatistics;
        /// <summary>
        /// Column of the result file path in the records' table.
        /// </summary>
        private const string FILECOLUMN = "File";

        public FormCurveHistory(ref MP85 Device, FormMain frm, Form frm2)
        {
            mDevice = Device;
            frmParent = frm;
            frmParent2 = frm2;
            InitializeComponent();
            this.Text = ResourceManager.Instance.GetString("FormCurveHistory");
            comboBoxReadSource.Items.Add(ResourceManager.Instance.GetString("StorageLocation1"));
            comboBoxReadSource.Items.Add(ResourceManager.Instance.GetString("labelDirectory"));

            clControlFunction obj = new clControlFunction();
            new clControlXML().LoadSetting("", ref obj);
            string folder = string.IsNullOrEmpty(frmParent.LastFolder) ? obj.Path : frmParent.LastFolder;
            if (string.IsNullOrEmpty(folder))
            {
                folder = SELDAVIK.Common.Types.Common.GetDefaultDataPath();
            }
            DataStoragePathOrigine = folder.TrimEnd('\\', '/') + "\\";
            labelPath.Text = DataStoragePathOrigine;
            comboBoxReadSource.SelectedIndex = 1;
        }

        private Renvaren.Controls.OutlookControls.ImageButton NewButton(string name, string text, int left, EventHandler click)
        {
            Renvaren.Controls.OutlookControls.ImageButton button = new Renvaren.Controls.OutlookControls.ImageButton();
            button.AutoTransparent = false;
            button.BackColor = Color.Gainsboro;
            button.BorderColor = Color.DimGray;
            button.BorderCornerSize = 0;
            button.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            button.Location = new Point(left, 400);
            button.Name = name;
            button.PressedBackColor = Color.DimGray;
            button.Size = new Size(120, 55);
            button.Text = text;
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.comboBoxReadSource = new ComboBox();
            this.comboBoxReadSource.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxReadSource.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.comboBoxReadSource.Location = new Point(3, 3);
            this.comboBoxReadSource.Name = "comboBoxReadSource";
            this.comboBoxReadSource.Size = new Size(200, 29);
            this.comboBoxReadSource.SelectedIndexChanged += new EventHandler(this.comboBoxReadSource_SelectedIndexChanged);
            this.labelPath = new Label();
            this.labelPath.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.labelPath.Location = new Point(210, 8);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new Size(585, 22);
            this.dataGridResult = new DataGrid();
            this.dataGridResult.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.dataGridResult.Location = new Point(3, 38);
            this.dataGridResult.Name = "dataGridResult";
            this.dataGridResult.ReadOnly = true;
            this.dataGridResult.RowHeadersVisible = false;
            this.dataGridResult.DataSource = new DataTable("Result");
            this.dataGridResult.Size = new Size(380, 356);
            this.dataGridResult.CurrentCellChanged += new EventHandler(this.dataGridResult_CurrentCellChanged);
            this.c1ChartCurve = new C1Chart();
            this.c1ChartCurve.Location = new Point(389, 38);
            this.c1ChartCurve.Name = "c1ChartCurve";
            this.c1ChartCurve.Size = new Size(408, 356);
            this.Controls.Add(this.comboBoxReadSource);
            this.Controls.Add(this.labelPath);
            this.Controls.Add(this.dataGridResult);
            this.Controls.Add(this.c1ChartCurve);
            this.buttonRead = NewButton("buttonRead", "Read", 3, this.buttonRead_Click);
            this.buttonExplorer = NewButton("buttonExplorer", "Explorer", 129, this.buttonExplorer_Click);
            this.buttonStatistics = NewButton("buttonStatistics", "Statistics", 255, this.buttonStatistics_Click);
            this.buttonClose = NewButton("buttonClose", "Close", 677, this.buttonClose_Click);

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Desktop;
            this.ClientSize = new Size(800, 480);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormCurveHistory";
            this.KeyDown += new KeyEventHandler(this.FormCurveHistory_KeyDown);
            this.ResumeLayout(false);

            c1ChartCurve.ChartGroups[0].ChartData.SeriesList.Clear();
            c1ChartCurve.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
            c1ChartCurve.ChartArea.PlotArea.BackColor = Color.White;
            c1ChartCurve.Style.BackColor = Color.White;
            mSeries = c1ChartCurve.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
            mSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
            mSeries.LineStyle.Color = Color.Red;
            mSeries.LineStyle.Thickness = 2;
        }

        /// <summary>
        /// The card's files are listed by FormCardExplorer only; the records come from the folder.
        /// </summary>
        private void comboBoxReadSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonRead.Enabled = comboBoxReadSource.SelectedIndex == 1;
            buttonStatistics.Enabled = comboBoxReadSource.SelectedIndex == 1;
        }

        /// <summary>
        /// Reads every .R85 file below the data folder: after its [DATA] line comes the key line,
        /// then one line of values per record.
        /// </summary>
        private void buttonRead_Click(object sender, EventArgs e)
        {
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();
            try
            {
                ResultFileInArray.Clear();
                DataTable table = new DataTable("Result");
                DataColumn serial = table.Columns.Add(ResourceManager.Instance.GetString("Serial_Number"), typeof(string));
                table.Columns.Add(ResourceManager.Instance.GetString("Date"), typeof(string));
                table.Columns.Add("OK", typeof(string));
                table.Columns.Add(FILECOLUMN, typeof(string));
                table.PrimaryKey = new DataColumn[] { serial };
                string[] files = Directory.GetFiles(DataStoragePathOrigine, "*.R85", SearchOption.AllDirectories);
                Array.Sort(files);
                foreach (string file in files)
                {
                    string[] lines = File.ReadAllLines(file);
                    string date = "";
                    int data = Array.IndexOf(lines, "[DATA]");
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (lines[i].StartsWith("Date/Time of Process Start;"))
                            date = lines[i].Substring(lines[i].IndexOf(';') + 1);
                    }
                    if (data < 0 || data + 1 >= lines.Length)
                        continue;
                    CanBaseLine = lines[data + 1].Split(';');
                    for (int i = data + 2; i < lines.Length; i++)
                    {
                        string[] record = lines[i].Split(';');
                        if (record.Length != CanBaseLine.Length)
                            continue;
                        ResultFileInArray.Add(record);
                        string number = record[IndexFromCAN(CanBaseLine, "693108737")].Trim();
                        if (table.Rows.Find(number) == null)
                            table.Rows.Add(number, date, record[IndexFromCAN(CanBaseLine, "693108738")] == "1" ? "OK" : "NOK", file);
                    }
                }
                table.DefaultView.AllowNew = false; // with no record, Mono's read-only grid would edit a row that is not there
                dataGridResult.DataSource = table;
                FileName = Path.GetFileName(DataStoragePathOrigine.TrimEnd('\\', '/'));
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonRead_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonRead_Click()", false, Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
            }
        }

        /// <summary>
        /// Shows the curve of the chosen record: the .C85 (or .D85) file beside its result file.
        /// </summary>
        private void dataGridResult_CurrentCellChanged(object sender, EventArgs e)
        {
            DataTable table = dataGridResult.DataSource as DataTable;
            if (table == null || dataGridResult.CurrentRowIndex < 0 || dataGridResult.CurrentRowIndex >= table.DefaultView.Count)
                return;
            string file = table.DefaultView[dataGridResult.CurrentRowIndex][FILECOLUMN].ToString();
            foreach (string extension in new string[] { ".C85", ".D85" })
            {
                string curve = Path.ChangeExtension(file, extension);
                if (File.Exists(curve))
                {
                    ShowCurve(curve);
                    return;
                }
            }
        }

        private void ShowCurve(string file)
        {
            CurveFile curve = new CurveFile();
            curve.Open(file);
            mSeries.X.CopyDataIn(curve.X);
            mSeries.Y.CopyDataIn(curve.Y);
            c1ChartCurve.Header.Text = Path.GetFileName(file);
            FileName = Path.GetFileNameWithoutExtension(file);
        }

        private void buttonExplorer_Click(object sender, EventArgs e)
        {
            try
            {
                if (mDlgCardExplorer != null && !mDlgCardExplorer.IsDisposed)
                    mDlgCardExplorer.Close();
                mDlgCardExplorer = new FormCardExplorer(ref mDevice, frmParent, this);
                mDlgCardExplorer.Show();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonExplorer_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonExplorer_Click()", false, Color.Maroon);
            }
        }

        private void buttonStatistics_Click(object sender, EventArgs e)
        {
            if (ResultFileInArray.Count == 0)
                buttonRead_Click(sender, e);
            if (ResultFileInArray.Count == 0)
                return;
            if (mDlgStatistics != null && !mDlgStatistics.IsDisposed)
                mDlgStatistics.Close();
            mDlgStatistics = new FormCurveHistoryStat(frmParent, this);
            mDlgStatistics.Show();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
            frmParent2.BringToFront();
            frmParent2.Activate();
        }

        /// <summary>
        /// The card's folder listing (path is the folder with its pattern, "\MP85\*.*"), its files'
        /// sizes in bytes and dates (FAT date word in the high 16 bits, time word in the low ones),
        /// read from the connected device's card; a result below 0 tells that the folder is not there.
        /// </summary>
        public int ListDirectory2(string path, out string[] files)
        {
            return mDevice.ProcessFiles.MMC.ListDirectory(path, out files);
        }

        public uint GetFileSize2(string path)
        {
            return mDevice.ProcessFiles.MMC.GetFileSize(path);
        }

        public uint GetFileDate2(string path)
        {
            return mDevice.ProcessFiles.MMC.GetFileDate(path);
        }

        /// <summary>
        /// Position of the field of key in the records, -1 when the key is not in the key line.
        /// </summary>
        public int IndexFromCAN(string[] baseLine, string key)
        {
            return Array.IndexOf(baseLine, key);
        }

        private void FormCurveHistory_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot mCapture = new Utility.ScreenShot.ScreenShot();
                mCapture.Snapshot(this.Name + ".bmp");
            }
        }
    }
}
