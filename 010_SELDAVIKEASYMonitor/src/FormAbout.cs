/*
 * Builds an about dialog that reports the application's identity, the terminal's memory and volume
 * usage, and details read from a connected amplifier. The constructor does all the work before the
 * form is shown. It fills labels from assembly attributes, calls DisplayMemorySattus to set the
 * four usage bars, loads a release-notes text file into the list, and then builds a two-column
 * name/value table for the grid. Device values are gathered by ThreadFormAbout on a worker thread
 * into the m-prefixed fields; the constructor starts that thread and joins it at once, so the
 * table is filled only after every read has finished or failed. When the device is not connected,
 * every value cell shows a dash.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using SELDAVIK.MP85AToolkit;
using OpenNETCF.WindowsCE;
using MyLogging;
using MyMessageBox;
using Renvaren.Controls.OutlookControls;
using CompactFramework.Utilities.Localization;
using Utility.ScreenShot;
using SELDAVIK.Communication.Connection;
using SELDAVIK.Communication.SDO;

namespace SELDAVIK.EASYMonitor
{
    /// <summary>
    /// Keeps a reference to the main form, for its wait cursor and error-recovery state, and to a
    /// second form that regains focus on close; both are used without null checks.
    /// </summary>
    public class FormAbout : Form
    {
        private const ulong Megabyte = 1048576;
        private const ulong Gigabyte = 1073741824;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTitlePanelInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelCopyright;
        private OpenNETCF.Windows.Forms.ProgressBar2 progressBarFreeMemory;
        private System.Windows.Forms.Label labelFreeMemorRAM;
        private System.Windows.Forms.ListBox listBoxReleaseNotes;
        private System.Windows.Forms.DataGrid dataGridMP85;
        private OpenNETCF.Windows.Forms.ProgressBar2 progressBarDisk3;
        private OpenNETCF.Windows.Forms.ProgressBar2 progressBarDisk2;
        private OpenNETCF.Windows.Forms.ProgressBar2 progressBarDisk1;
        private System.Windows.Forms.Label labelFreeMemoryDisk1;
        private System.Windows.Forms.Label labelFreeMemoryDisk2;
        private System.Windows.Forms.Label labelFreeMemoryDisk3;
        private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCloseAbout;

        /// <summary>
        /// Main form that supplies the wait cursor and, in ThreadFormAbout, the reconnect and
        /// recovery-thread state; it is dereferenced at the top of the constructor, so a null here
        /// throws before any control exists.
        /// </summary>
        private FormMain frmParent;
        /// <summary>
        /// Form brought to the front and activated after this dialog closes.
        /// </summary>
        private Form frmParent2;
        private MP85 mDevice;
        private string mTitle;
        private Version mVersion;
        private string mCopyright;
        /// <summary>
        /// Object descriptions read through mDevice.Connection.ReadSDO; the constructor creates
        /// them only when the device is connected, just before the worker thread uses them.
        /// </summary>
        private DefinitionUInt16 SDO_HardwareSync;
        private DefinitionUInt32 SDO_RAMFree;
        private DefinitionString SDO_SerialNumber;
        private DefinitionString SDO_HardwareVersion;
        /// <summary>
        /// Scratch value shared by the three disk rows in DisplayMemorySattus; each row overwrites
        /// it before use.
        /// </summary>
        private long percentage;
        private Thread mThreadFormAbout;
        /// <summary>
        /// Blocks a second worker from starting; it is set before Start and cleared in the worker's
        /// finally block, whether the reads succeed or throw.
        /// </summary>
        private bool mThreadFormAboutIsAlive;
        /// <summary>
        /// Filled by ThreadFormAbout and read by the constructor only after Join returns; a read
        /// that throws leaves this and every later field at its default (0 or null), and the grid
        /// then shows an empty cell.
        /// </summary>
        private int mAmplifierType;
        private string mFirmwareVersion;
        private string mHardwareVersion;
        private string mSerialNumber;
        private int mHardwareSync;
        private string mIPAddress;
        private string mSubnetAddress;
        private string mFreeRAM;
        private MMCStates MMCstatus;
        private string mMMCFreeRAM;
        private FormHelp mDlgHelp;

        /// <summary>
        /// Windows CE import that returns three byte counts for the volume holding the given
        /// directory: bytes free to the caller, total bytes and total free bytes.
        /// </summary>
        [DllImport("CoreDLL")]
        private static extern int GetDiskFreeSpaceEx(string DirectoryName, out ulong lpFreeBytesAvailableToCaller, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

        /// <summary>
        /// Releases the designer container's components only on an explicit dispose, then lets Form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbout));
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin1 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin2 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelFreeMemoryDisk3 = new System.Windows.Forms.Label();
            this.labelFreeMemoryDisk2 = new System.Windows.Forms.Label();
            this.progressBarDisk3 = new OpenNETCF.Windows.Forms.ProgressBar2();
            this.progressBarDisk2 = new OpenNETCF.Windows.Forms.ProgressBar2();
            this.progressBarDisk1 = new OpenNETCF.Windows.Forms.ProgressBar2();
            this.labelFreeMemoryDisk1 = new System.Windows.Forms.Label();
            this.dataGridMP85 = new System.Windows.Forms.DataGrid();
            this.labelFreeMemorRAM = new System.Windows.Forms.Label();
            this.progressBarFreeMemory = new OpenNETCF.Windows.Forms.ProgressBar2();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.listBoxReleaseNotes = new System.Windows.Forms.ListBox();
            this.labelTitlePanelInfo = new System.Windows.Forms.Label();
            this.buttonHelp = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonCloseAbout = new Renvaren.Controls.OutlookControls.ImageButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCloseAbout)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Navy;
            this.panel1.Controls.Add(this.labelFreeMemoryDisk3);
            this.panel1.Controls.Add(this.labelFreeMemoryDisk2);
            this.panel1.Controls.Add(this.progressBarDisk3);
            this.panel1.Controls.Add(this.progressBarDisk2);
            this.panel1.Controls.Add(this.progressBarDisk1);
            this.panel1.Controls.Add(this.labelFreeMemoryDisk1);
            this.panel1.Controls.Add(this.dataGridMP85);
            this.panel1.Controls.Add(this.labelFreeMemorRAM);
            this.panel1.Controls.Add(this.progressBarFreeMemory);
            this.panel1.Controls.Add(this.labelCopyright);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(15, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(403, 445);
            // 
            // labelFreeMemoryDisk3
            // 
            this.labelFreeMemoryDisk3.ForeColor = System.Drawing.Color.White;
            this.labelFreeMemoryDisk3.Location = new System.Drawing.Point(3, 267);
            this.labelFreeMemoryDisk3.Name = "labelFreeMemoryDisk3";
            this.labelFreeMemoryDisk3.Size = new System.Drawing.Size(217, 20);
            this.labelFreeMemoryDisk3.Text = "_labelFreeMemoryDisk3";
            // 
            // labelFreeMemoryDisk2
            // 
            this.labelFreeMemoryDisk2.ForeColor = System.Drawing.Color.White;
            this.labelFreeMemoryDisk2.Location = new System.Drawing.Point(3, 240);
            this.labelFreeMemoryDisk2.Name = "labelFreeMemoryDisk2";
            this.labelFreeMemoryDisk2.Size = new System.Drawing.Size(217, 20);
            this.labelFreeMemoryDisk2.Text = "_labelFreeMemoryDisk2";
            // 
            // progressBarDisk3
            // 
            this.progressBarDisk3.BackColor = System.Drawing.Color.Green;
            this.progressBarDisk3.BarColor = System.Drawing.Color.Red;
            this.progressBarDisk3.BarGradientColor = System.Drawing.Color.Red;
            this.progressBarDisk3.BorderColor = System.Drawing.Color.White;
            this.progressBarDisk3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBarDisk3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.progressBarDisk3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.progressBarDisk3.Location = new System.Drawing.Point(226, 266);
            this.progressBarDisk3.Name = "progressBarDisk3";
            this.progressBarDisk3.ShowValueText = true;
            this.progressBarDisk3.Size = new System.Drawing.Size(169, 21);
            this.progressBarDisk3.TabIndex = 31;
            // 
            // progressBarDisk2
            // 
            this.progressBarDisk2.BackColor = System.Drawing.Color.Green;
            this.progressBarDisk2.BarColor = System.Drawing.Color.Red;
            this.progressBarDisk2.BarGradientColor = System.Drawing.Color.Red;
            this.progressBarDisk2.BorderColor = System.Drawing.Color.White;
            this.progressBarDisk2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBarDisk2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.progressBarDisk2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.progressBarDisk2.Location = new System.Drawing.Point(226, 239);
            this.progressBarDisk2.Name = "progressBarDisk2";
            this.progressBarDisk2.ShowValueText = true;
            this.progressBarDisk2.Size = new System.Drawing.Size(169, 21);
            this.progressBarDisk2.TabIndex = 30;
            // 
            // progressBarDisk1
            // 
            this.progressBarDisk1.BackColor = System.Drawing.Color.Green;
            this.progressBarDisk1.BarColor = System.Drawing.Color.Red;
            this.progressBarDisk1.BarGradientColor = System.Drawing.Color.Red;
            this.progressBarDisk1.BorderColor = System.Drawing.Color.White;
            this.progressBarDisk1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBarDisk1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.progressBarDisk1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.progressBarDisk1.Location = new System.Drawing.Point(226, 212);
            this.progressBarDisk1.Name = "progressBarDisk1";
            this.progressBarDisk1.ShowValueText = true;
            this.progressBarDisk1.Size = new System.Drawing.Size(169, 21);
            this.progressBarDisk1.TabIndex = 29;
            // 
            // labelFreeMemoryDisk1
            // 
            this.labelFreeMemoryDisk1.ForeColor = System.Drawing.Color.White;
            this.labelFreeMemoryDisk1.Location = new System.Drawing.Point(3, 213);
            this.labelFreeMemoryDisk1.Name = "labelFreeMemoryDisk1";
            this.labelFreeMemoryDisk1.Size = new System.Drawing.Size(217, 20);
            this.labelFreeMemoryDisk1.Text = "_labelFreeMemoryDisk1";
            // 
            // dataGridMP85
            // 
            this.dataGridMP85.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGridMP85.Location = new System.Drawing.Point(3, 293);
            this.dataGridMP85.Name = "dataGridMP85";
            this.dataGridMP85.Size = new System.Drawing.Size(397, 147);
            this.dataGridMP85.TabIndex = 20;
            // 
            // labelFreeMemorRAM
            // 
            this.labelFreeMemorRAM.ForeColor = System.Drawing.Color.White;
            this.labelFreeMemorRAM.Location = new System.Drawing.Point(3, 186);
            this.labelFreeMemorRAM.Name = "labelFreeMemorRAM";
            this.labelFreeMemorRAM.Size = new System.Drawing.Size(217, 20);
            this.labelFreeMemorRAM.Text = "_labelFreeMemoryRAM";
            // 
            // progressBarFreeMemory
            // 
            this.progressBarFreeMemory.BackColor = System.Drawing.Color.Green;
            this.progressBarFreeMemory.BarColor = System.Drawing.Color.Red;
            this.progressBarFreeMemory.BarGradientColor = System.Drawing.Color.Red;
            this.progressBarFreeMemory.BorderColor = System.Drawing.Color.White;
            this.progressBarFreeMemory.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBarFreeMemory.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.progressBarFreeMemory.ForeColor = System.Drawing.SystemColors.ControlText;
            this.progressBarFreeMemory.Location = new System.Drawing.Point(226, 185);
            this.progressBarFreeMemory.Name = "progressBarFreeMemory";
            this.progressBarFreeMemory.ShowValueText = true;
            this.progressBarFreeMemory.Size = new System.Drawing.Size(169, 21);
            this.progressBarFreeMemory.TabIndex = 7;
            // 
            // labelCopyright
            // 
            this.labelCopyright.ForeColor = System.Drawing.Color.White;
            this.labelCopyright.Location = new System.Drawing.Point(3, 156);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(397, 20);
            this.labelCopyright.Text = "_labelCopyright";
            this.labelCopyright.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular);
            this.labelTitle.ForeColor = System.Drawing.Color.White;
            this.labelTitle.Location = new System.Drawing.Point(3, 92);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(392, 56);
            this.labelTitle.Text = "_labelTitle";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(161, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(77, 69);
            // 
            // listBoxReleaseNotes
            // 
            this.listBoxReleaseNotes.Location = new System.Drawing.Point(421, 61);
            this.listBoxReleaseNotes.Name = "listBoxReleaseNotes";
            this.listBoxReleaseNotes.Size = new System.Drawing.Size(376, 402);
            this.listBoxReleaseNotes.TabIndex = 1;
            // 
            // labelTitlePanelInfo
            // 
            this.labelTitlePanelInfo.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelTitlePanelInfo.ForeColor = System.Drawing.Color.Black;
            this.labelTitlePanelInfo.Location = new System.Drawing.Point(424, 28);
            this.labelTitlePanelInfo.Name = "labelTitlePanelInfo";
            this.labelTitlePanelInfo.Size = new System.Drawing.Size(278, 30);
            this.labelTitlePanelInfo.Text = "_labelTitlePanelInfo";
            // 
            // buttonHelp
            // 
            this.buttonHelp.AutoTransparent = false;
            this.buttonHelp.BorderColor = System.Drawing.Color.DimGray;
            this.buttonHelp.BorderCornerSize = 0;
            this.buttonHelp.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Help")));
            this.buttonHelp.ImageDisabled = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Help_disabled")));
            this.buttonHelp.ImageMargin = imageMargin1;
            this.buttonHelp.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Help_pressed")));
            this.buttonHelp.Location = new System.Drawing.Point(676, -1);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonHelp.Size = new System.Drawing.Size(59, 59);
            this.buttonHelp.StretchImage = true;
            this.buttonHelp.TabIndex = 214;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCloseAbout
            // 
            this.buttonCloseAbout.AutoTransparent = false;
            this.buttonCloseAbout.BorderColor = System.Drawing.Color.DimGray;
            this.buttonCloseAbout.BorderCornerSize = 0;
            this.buttonCloseAbout.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Exit")));
            this.buttonCloseAbout.ImageDisabled = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Exit_disabled")));
            this.buttonCloseAbout.ImageMargin = imageMargin2;
            this.buttonCloseAbout.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Exit_pressed")));
            this.buttonCloseAbout.Location = new System.Drawing.Point(741, -1);
            this.buttonCloseAbout.Name = "buttonCloseAbout";
            this.buttonCloseAbout.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonCloseAbout.Size = new System.Drawing.Size(59, 59);
            this.buttonCloseAbout.StretchImage = true;
            this.buttonCloseAbout.TabIndex = 217;
            this.buttonCloseAbout.Click += new System.EventHandler(this.buttonCloseAbout_Click);
            // 
            // FormAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCloseAbout);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.labelTitlePanelInfo);
            this.Controls.Add(this.listBoxReleaseNotes);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormAbout";
            this.Text = "FormAbout";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAbout_KeyDown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCloseAbout)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Loads everything synchronously, so the caller blocks until the device reads finish;
        /// Device is passed by ref, but only the reference is stored.
        /// </summary>
        public FormAbout(ref MP85 Device, FormMain frm, Form frm2)
        {
            this.mDevice = Device;
            this.frmParent = frm;
            this.frmParent2 = frm2;

            // Start Wartecursor
            this.frmParent.mWaitCursor.Show();
            this.frmParent.mWaitCursor.Refresh();

            // Must run after the wait cursor appears and before any control is touched below,
            // since the controls are created here.
            InitializeComponent();

            this.labelFreeMemorRAM.Text = ResourceManager.Instance.GetString("labelFreeMemorRAM");
            this.labelTitlePanelInfo.Text = ResourceManager.Instance.GetString("labelTitlePanelInfo");

            // TitleAttribute
            object[] attributes = Assembly.GetCallingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            // Requires the calling assembly to carry an AssemblyTitleAttribute; without one,
            // indexing element 0 throws out of the constructor, because this code is outside the
            // try block.
            AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
            this.mTitle = titleAttribute.Title;

            // Version
            this.mVersion = Assembly.GetCallingAssembly().GetName().Version;
            this.labelTitle.Text = this.mTitle + " " + this.mVersion.ToString();

            // CopyrightHolder
            attributes = Assembly.GetCallingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            AssemblyCopyrightAttribute copyrightAttribute = (AssemblyCopyrightAttribute)attributes[0];
            this.mCopyright = copyrightAttribute.Copyright;
            this.labelCopyright.Text = this.mCopyright;

            // All four bars work in whole percent from 0 to 100, matching MemoryLoad and the
            // used-space percentages computed in DisplayMemorySattus.
            this.progressBarFreeMemory.Maximum = 100;
            this.progressBarDisk2.Maximum = 100;
            this.progressBarDisk3.Maximum = 100;
            this.progressBarDisk1.Maximum = 100;

            this.progressBarFreeMemory.Minimum = 0;
            this.progressBarDisk2.Minimum = 0;
            this.progressBarDisk3.Minimum = 0;
            this.progressBarDisk1.Minimum = 0;

            this.progressBarFreeMemory.DrawStyle = OpenNETCF.Windows.Forms.DrawStyle.Switch;
            this.progressBarDisk2.DrawStyle = OpenNETCF.Windows.Forms.DrawStyle.Switch;
            this.progressBarDisk3.DrawStyle = OpenNETCF.Windows.Forms.DrawStyle.Switch;
            this.progressBarDisk1.DrawStyle = OpenNETCF.Windows.Forms.DrawStyle.Switch;

            // Runs before the device table, so the terminal rows are filled even if the device
            // part fails later.
            this.DisplayMemorySattus();

            // Release notes of the given software

            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); ;
            string filename;
            string line;
            // The notes file is looked up in the executable's own directory; if the file is
            // absent, the list stays empty and no error is raised.
            filename = path + @"\Release note EasyMonitor.txt"; // location on File window mobile

            if (File.Exists(filename))
            {
                StreamReader objReader = new StreamReader(filename);
                
                // Each text line becomes one list entry, empty lines included, until ReadLine
                // returns null at end of file.
                while ((line = objReader.ReadLine()) != null)
                {
                    this.listBoxReleaseNotes.Items.Add(line);
                }
                objReader.Close();
            }

            try
            {
                DataTable objDataTable = new DataTable();
                DataGridTableStyle objTableStyle = new DataGridTableStyle();

                objDataTable = new DataTable();
                // Both columns hold strings: the first holds the localized property name, the
                // second its value; the column names come from resource strings, so they change
                // with the language.
                DataColumn OweCol = new DataColumn(ResourceManager.Instance.GetString("dataGridMP85_Name"),typeof(System.String));
                DataColumn OwnerCol = new DataColumn(ResourceManager.Instance.GetString("dataGridMP85_Value"),typeof(System.String));

                objDataTable.Columns.Add(OweCol);
                objDataTable.Columns.Add(OwnerCol);
                
                dataGridMP85.RowHeadersVisible = false;
                // Giving the grid lines the grid's own back color makes them invisible.
                dataGridMP85.GridLineColor = dataGridMP85.BackColor;
                Program.HideNewRow(objDataTable);
                dataGridMP85.DataSource = objDataTable;

                // The table style is added with no mapping set; the loop then sets each column
                // style it holds to a width of 190 pixels, so two columns fill most of the
                // 397-pixel grid.
                dataGridMP85.TableStyles.Add(objTableStyle);

                foreach (DataGridColumnStyle objColumnStyle in objTableStyle.GridColumnStyles)
                {
                    objColumnStyle.Width = 190;
                }
                DataRow objDataRow;

                objDataRow = objDataTable.NewRow();
                objDataRow[OweCol] = ResourceManager.Instance.GetString("Type_MP85");

                // Each value row checks IsConnected on its own and writes "-" when the device is
                // absent; the device reads happen only inside this first check.
                if (this.mDevice.IsConnected)
                {
                    // These definitions must exist before the worker starts, because
                    // ThreadFormAbout reads them through the connection.
                    SDO_HardwareVersion = new DefinitionString((ushort)0x1009u, 0, Access.Read, 6);
                    SDO_SerialNumber = new DefinitionString((ushort)0x2082u, 0, Access.Read, 12);
                    SDO_HardwareSync = new DefinitionUInt16(0x2271, 0, Access.Write);
                    SDO_RAMFree = new DefinitionUInt32(0x208A, 0, Access.Write);

                    if (!this.mThreadFormAboutIsAlive)
                    {
                        this.mThreadFormAbout = new Thread(new ThreadStart(this.ThreadFormAbout));
                        this.mThreadFormAbout.Name = "ThreadFormAbout";
                        this.mThreadFormAboutIsAlive = true;
                        this.mThreadFormAbout.Start();
                        // Join blocks the UI thread until ThreadFormAbout returns, so the rows
                        // below see finished values; failures in the reads are handled in the
                        // worker's own catch blocks, not in this try.
                        this.mThreadFormAbout.Join();
                    }

                    // Maps the numeric type code to a model name, e.g. 5088 gives "MP85A"; a code
                    // not listed, including the 0 left by a failed read, leaves the value cell
                    // empty.
                    switch (this.mAmplifierType)
                    {
                        case 5084:
                            objDataRow[OwnerCol] = "MP85"; break;
                        case 5085:
                            objDataRow[OwnerCol] = "MP85DP"; break;
                        case 5088:
                            objDataRow[OwnerCol] = "MP85A"; break;
                        case 5089:
                            objDataRow[OwnerCol] = "MP85ADP"; break;
                        case 5090:
                            objDataRow[OwnerCol] = "MP85AS"; break;
                        case 5091:
                            objDataRow[OwnerCol] = "MP85ADPS"; break;
                    }
                }
                else
                {
                    objDataRow[OwnerCol] = "-";
                }
                objDataTable.Rows.Add(objDataRow);

                objDataRow = objDataTable.NewRow();
                objDataRow[OweCol] = ResourceManager.Instance.GetString("Firmware_Version");
                if (this.mDevice.IsConnected)
                {
                    objDataRow[OwnerCol] = this.mFirmwareVersion;
                }
                else
                {
                    objDataRow[OwnerCol] = "-";
                }
                objDataTable.Rows.Add(objDataRow);

                objDataRow = objDataTable.NewRow();
                objDataRow[OweCol] = ResourceManager.Instance.GetString("Hardware_Version");
                if (this.mDevice.IsConnected)
                {
                    objDataRow[OwnerCol] = this.mHardwareVersion;
                }
                else
                {
                    objDataRow[OwnerCol] = "-";
                }
                objDataTable.Rows.Add(objDataRow);

                objDataRow = objDataTable.NewRow();
                objDataRow[OweCol] = ResourceManager.Instance.GetString("Serial_Number");
                if (this.mDevice.IsConnected)
                {
                    objDataRow[OwnerCol] = this.mSerialNumber;
                }
                else
                {
                    objDataRow[OwnerCol] = "-";
                }
                objDataTable.Rows.Add(objDataRow);

                objDataRow = objDataTable.NewRow();
                objDataRow[OweCol] = ResourceManager.Instance.GetString("Hardware_Sync");
                if (this.mDevice.IsConnected)
                {
                    // 6700 shows the localized Master text and 6701 the Slave text; any other
                    // value, including the 0 left by a failed read, leaves the cell empty.
                    switch (this.mHardwareSync)
                    {
                        case 6700:
                            objDataRow[OwnerCol] = ResourceManager.Instance.GetString("Master"); break;
                        case 6701:
                            objDataRow[OwnerCol] = ResourceManager.Instance.GetString("Slave"); break;
                    }
                }
                else
                {
                    objDataRow[OwnerCol] = "-";
                }
                objDataTable.Rows.Add(objDataRow);

                objDataRow = objDataTable.NewRow();
                objDataRow[OweCol] = ResourceManager.Instance.GetString("IP_address");
                if (this.mDevice.IsConnected)
                {
                    objDataRow[OwnerCol] = this.mIPAddress;
                }
                else
                {
                    objDataRow[OwnerCol] = "-";
                }
                objDataTable.Rows.Add(objDataRow);

                objDataRow = objDataTable.NewRow();
                objDataRow[OweCol] = ResourceManager.Instance.GetString("Subnet_Mask");
                if (this.mDevice.IsConnected)
                {
                    objDataRow[OwnerCol] = this.mSubnetAddress;
                }
                else
                {
                    objDataRow[OwnerCol] = "-";
                }
                objDataTable.Rows.Add(objDataRow);

                objDataRow = objDataTable.NewRow();
                objDataRow[OweCol] = ResourceManager.Instance.GetString("Free_RAM");
                if (this.mDevice.IsConnected)
                {
                    objDataRow[OwnerCol] = this.mFreeRAM;
                }
                else
                {
                    objDataRow[OwnerCol] = "-";
                }
                objDataTable.Rows.Add(objDataRow);

                objDataRow = objDataTable.NewRow();
                objDataRow[OweCol] = "MMC-SD";
                if (this.mDevice.IsConnected)
                {
                    // Every MMC state other than NOMMC counts as present.
                    if (this.MMCstatus == MMCStates.NOMMC)
                    {
                        objDataRow[OwnerCol] = ResourceManager.Instance.GetString("not_present");
                    }
                    else
                    {
                        objDataRow[OwnerCol] = ResourceManager.Instance.GetString("present");
                    }
                }
                else
                {
                    objDataRow[OwnerCol] = "-";
                }
                objDataTable.Rows.Add(objDataRow);

                objDataRow = objDataTable.NewRow();
                objDataRow[OweCol] = ResourceManager.Instance.GetString("MMCSD_free_memory");
                if (this.mDevice.IsConnected)
                {
                    objDataRow[OwnerCol] = this.mMMCFreeRAM;
                }
                else
                {
                    objDataRow[OwnerCol] = "-";
                }
                objDataTable.Rows.Add(objDataRow);
            }
            catch (Exception e)
            {
                // A failure while building the table is logged and shown in a maroon message box;
                // rows added before the failure stay in the grid.
                MyLogging.MyLogging.LogMyState(e, this.Name, "FormAbout()");
                MyMessageBox.MyMessageBox.ShowBox(e.Message, "FormAbout()", false, System.Drawing.Color.Maroon);
            }
            finally
            {
                // Stop Wartecursor
                this.frmParent.mWaitCursor.Hide();
                this.frmParent.mWaitCursor.Refresh();
            }

            // Stop Wartecursor
            this.frmParent.mWaitCursor.Hide();
            this.frmParent.mWaitCursor.Refresh();
        }

        /// <summary>
        /// Worker body that reads device data in a fixed order and converts each value to text, so
        /// the constructor only copies finished strings into rows.
        /// </summary>
        private void ThreadFormAbout()
        {
            // A read that throws skips every later read, so those fields keep their defaults. Free
            // RAM is the raw value divided by 1024 with the Kb unit, so 2097152 gives "2048 Kb";
            // the MMC figure is also divided by 1024 but labeled Mb, so 524288 gives "512 Mb".
            try
            {
                // Type of the connected amplifier
                this.mAmplifierType = this.mDevice.AmplifierType;

                // Firmware version of the connected device
                this.mFirmwareVersion = this.mDevice.FirmWareVersion.ToString();

                // Hardware version of the connected device
                this.mHardwareVersion = this.mDevice.Connection.ReadSDO(this.SDO_HardwareVersion).ToString();

                // Serial number of the connected device
                this.mSerialNumber = this.mDevice.Connection.ReadSDO(this.SDO_SerialNumber).ToString();

                // Current hardware sync status
                this.mHardwareSync = this.mDevice.Connection.ReadSDO(this.SDO_HardwareSync);

                // The IP-Address
                this.mIPAddress = this.mDevice.IPAddress.ToString();

                // The Subnetaddress
                this.mSubnetAddress = this.mDevice.SubnetMask.ToString();

                // Free RAM in kilobytes
                this.mFreeRAM = ((this.mDevice.Connection.ReadSDO(this.SDO_RAMFree)) / (1024)).ToString() + " " + ResourceManager.Instance.GetString("Kb");

                // MMC status
                this.MMCstatus = this.mDevice.ProcessFiles.MMC.State;

                // MMC free memory
                this.mMMCFreeRAM = ((this.mDevice.ProcessFiles.MMC.FreeMemory) / (1024)).ToString() + " " + ResourceManager.Instance.GetString("Mb");
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException e)
            {
                // A connection timeout hands recovery to the main form, but only if its
                // ThreadNotAusStop handler is not already running; the flag is set before Start,
                // so a second failing caller does not launch another handler.
                if (!this.frmParent.mThreadNotAusSopIsAlive)
                {
                    this.frmParent.mThreadNotAusSopIsAlive = true;
                    // Asks for a reconnect attempt and records this method as the origin, for the
                    // main form's handler to use.
                    this.frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadFormAbout()");
                    this.frmParent.ExceptionOrigine = "ThreadFormAbout()";
                    this.frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    this.frmParent.mThreadNotAusStop.Name = "NotAus";
                    this.frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException e)
            {
                // A missing resource string takes the same recovery path as a timeout.
                if (!this.frmParent.mThreadNotAusSopIsAlive)
                {
                    this.frmParent.mThreadNotAusSopIsAlive = true;
                    this.frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadFormAbout()");
                    this.frmParent.ExceptionOrigine = "ThreadFormAbout()";
                    this.frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    this.frmParent.mThreadNotAusStop.Name = "NotAus";
                    this.frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (Exception e)
            {
                // Any other failure is only logged; the constructor still builds the table from
                // whichever fields were set.
                MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadFormAbout()");
            }
            finally
            {
                // Cleared on every exit path, so the flag never stays set after the worker ends.
                this.mThreadFormAboutIsAlive = false;
            }
        }

        /// <summary>
        /// Fills the RAM bar and up to three volume bars with the percentage in use, then hides the
        /// rows of volume slots that were not found.
        /// </summary>
        private void DisplayMemorySattus()
        {
            // checking the value of RAM
            // MemoryManagement.MemoryLoad = property the windows mobile dll

            // variables
            DirectoryInfo directoryInfo = new DirectoryInfo(@"\");
            // Root-level folders; on Windows CE, mounted volumes such as storage cards show up
            // here with the Temporary attribute.
            DirectoryInfo[] innerDirectoryInfo = directoryInfo.GetDirectories();
            ulong freeBytesAvailable;              // FreeBytesAvailable_IO
            ulong allocatedBytes;                  // AllocatedBytes
            ulong freeBytesAvailable_Space;        // FreeBytesAvailableSpace
            string[] unit = new string[3];
            ulong[] freeBytesAvailable_IO = new ulong[3];
            ulong[] mAllocatedBytes = new ulong[3];
            ulong[] freeBytesAvailableSpace = new ulong[3];

            // i counts filled slots and j scans the folders; the loop stops after three matches,
            // so further volumes are ignored, and \Network is skipped even when it is marked
            // Temporary.
            for (int i = 0, j = 0; j < innerDirectoryInfo.Length && i < 3; j++)
            {
                if ((innerDirectoryInfo[j].Attributes & FileAttributes.Temporary) != 0 && innerDirectoryInfo[j].FullName != @"\Network")
                {
                    // All three sizes are stored in kilobytes, and the folder's full path becomes
                    // the volume name shown in the label.
                    GetDiskFreeSpaceEx(@innerDirectoryInfo[j].FullName, out freeBytesAvailable, out allocatedBytes, out freeBytesAvailable_Space);
                    unit[i] = innerDirectoryInfo[j].FullName;
                    freeBytesAvailable_IO[i] = freeBytesAvailable / 1024;
                    mAllocatedBytes[i] = allocatedBytes / 1024;
                    freeBytesAvailableSpace[i] = freeBytesAvailable_Space / 1024;
                    i++;
                }
            }

            try
            {
                // Memory
                this.progressBarFreeMemory.Value = OpenNETCF.WindowsCE.MemoryManagement.MemoryLoad;

                // Disk 1
                if (unit[0] != null)
                {
                    // Used percentage is 100 minus the free share, in integer arithmetic on
                    // kilobytes: 300 KB free of 1200 KB gives 30000 / 1200 = 25, so 75. A total of
                    // zero throws DivideByZeroException, which is caught below, and the rows after
                    // it keep their designer text.
                    this.percentage = (100 - ((long)((freeBytesAvailable_IO[0] * 100) / mAllocatedBytes[0])));
                    this.percentage = Math.Abs(this.percentage);

                    this.labelFreeMemoryDisk1.Text = ResourceManager.Instance.GetString("labelFreeMemoryDisk") + " " + unit[0];
                    this.progressBarDisk1.Value = (int)this.percentage;
                }
                else
                {
                    // With fewer than three volumes found, the unused slot's bar is hidden and its
                    // label blanked.
                    this.progressBarDisk1.Visible = false;
                    this.labelFreeMemoryDisk1.Text = "";
                }

                // Disk 2
                if (unit[1] != null)
                {
                    this.percentage = (100 - ((long)((freeBytesAvailable_IO[1] * 100) / mAllocatedBytes[1])));
                    this.percentage = Math.Abs(this.percentage);

                    this.labelFreeMemoryDisk2.Text = ResourceManager.Instance.GetString("labelFreeMemoryDisk") + " " + unit[1];
                    this.progressBarDisk2.Value = (int)this.percentage;
                }
                else
                {
                    this.progressBarDisk2.Visible = false;
                    this.labelFreeMemoryDisk2.Text = "";
                }

                // Disk 3
                if (unit[2] != null)
                {
                    this.percentage = (100 - ((long)((freeBytesAvailable_IO[2] * 100) / mAllocatedBytes[2])));
                    this.percentage = Math.Abs(this.percentage);

                    this.labelFreeMemoryDisk3.Text = ResourceManager.Instance.GetString("labelFreeMemoryDisk") + " " + unit[2];
                    this.progressBarDisk3.Value = (int)this.percentage;
                }
                else
                {
                    this.progressBarDisk3.Visible = false;
                    this.labelFreeMemoryDisk3.Text = "";
                }
            }
            catch (DivideByZeroException e)
            {
                // Both catch blocks log the exception and show its message the same way, so a
                // failure on one disk row leaves the rest unset but the form still opens.
                MyLogging.MyLogging.LogMyState(e, this.Name, "DisplayMemorySattus()");
                MyMessageBox.MyMessageBox.ShowBox(e.Message, "DisplayMemorySattus()");
            }
            catch (Exception e)
            {
                MyLogging.MyLogging.LogMyState(e, this.Name, "DisplayMemorySattus()");
                MyMessageBox.MyMessageBox.ShowBox(e.Message, "DisplayMemorySattus()");
            }
        }


        /// <summary>
        /// Shows the wait cursor while this dialog closes, then hands focus back to frmParent2 by
        /// bringing it to the front and activating it.
        /// </summary>
        private void buttonCloseAbout_Click(System.Object sender, System.EventArgs e)
        {
            // Start Wartecursor
            this.frmParent.mWaitCursor.Show();
            this.frmParent.mWaitCursor.Refresh();

            this.Close();
            this.frmParent2.BringToFront();
            this.frmParent2.Activate();

            // Stop Wartecursor
            this.frmParent.mWaitCursor.Hide();
            this.frmParent.mWaitCursor.Refresh();
        }

        // Evaluate the different information of Assembly
        public static string CompanyName
        {
            get
            {
                // GetCallingAssembly returns the assembly whose code reads this property, so the
                // result depends on the caller; an assembly without the attribute yields an empty
                // string.
                object[] custAttributes = Assembly.GetCallingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (custAttributes.Length != 0)
                {
                    return ((AssemblyCompanyAttribute)custAttributes[0]).Company;
                }
                else
                {
                    return "";
                }
            }
        }

        // Evaluate the different information of Assembly
        public static class GetAssemblyInformations
        {
            
            /// <summary>
            /// Each property in this class reads one attribute from the calling assembly and
            /// returns an empty string when that attribute is missing.
            /// </summary>
            public static string CopyrightHolder
            {
                get
                {
                    object[] custAttributes; 
                    custAttributes = Assembly.GetCallingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                    if (custAttributes.Length != 0)
                    {
                        return ((AssemblyCopyrightAttribute)custAttributes[0]).Copyright;
                    }
                    else
                    {
                        return "";
                    }
                }
            }

            
            public static string Description
            {
                get
                {
                    object[] custAttributes;
                    custAttributes = Assembly.GetCallingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                    if (custAttributes.Length != 0)
                    {
                        return ((AssemblyDescriptionAttribute)custAttributes[0]).Description;
                    }
                    else
                    {
                        return "";
                    }
                }
            }

            
            public static string ProductName
            {
                get
                {
                    object[] custAttributes;
                    custAttributes = Assembly.GetCallingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                    if (custAttributes.Length != 0)
                    {
                        return ((AssemblyProductAttribute)custAttributes[0]).Product;
                    }
                    else
                    {
                        return "";
                    }
                }
            }

            public static string GetTitle
            {
                get
                {
                    object[] custAttributes;
                    custAttributes = Assembly.GetCallingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                    // Falls back only when the title attribute is missing or its text is empty;
                    // the fallback is derived from the file name of the assembly that holds this
                    // class, not from the caller.
                    if (custAttributes.Length > 0)
                    {
                        AssemblyTitleAttribute titleAttr = (AssemblyTitleAttribute)custAttributes[0];
                        if (titleAttr.Title.Length > 0)
                        {
                            return titleAttr.Title;
                        }
                    }

                	return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().GetName().CodeBase);
                }
            }
            
            public static Version Version
            {
                get
                {
                    // Returns the version of the calling assembly, which need not be the assembly
                    // holding this class.
                    return Assembly.GetCallingAssembly().GetName().Version;
                }
            }
        }

        private void FormAbout_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+E saves a screenshot named after the form's Name, here "FormAbout.bmp"; it
            // works whichever control has focus, because KeyPreview is on.
            if (e.Control && e.KeyCode == (Keys.E))
            {
                ScreenShot mCapture = new ScreenShot();
                mCapture.Snapshot(this.Name.ToString() + ".bmp");
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Show is non-modal and returns at once, so the form stays disabled only while the
                // help form is created; the finally block re-enables it even if construction
                // throws.
                this.Enabled = false;
                // Passes this form's name, this form and the main form to the help window.
                this.mDlgHelp = new FormHelp(this.Name, this, this.frmParent);
                this.mDlgHelp.Show();
                this.Enabled = true;
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState((ex as Exception), this.Name, "buttonHelp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonHelp_Click()", false, System.Drawing.Color.Maroon);
            }
            finally
            {
                this.Enabled = true;
            }
        }
    }
}
