/*
 * Lets the user browse measurement files either on the device's memory card, through the listing,
 * size and date calls of FormCurveHistory, or in a local folder through System.IO, and delete a
 * chosen file. The constructor and the explore button pick the source from the parent form's
 * read-source combo box and fill the list. Tapping an entry then moves into a folder, goes up with
 * "..", or records the folder of a chosen file. Card browsing keeps its position in path2 and
 * local browsing in DataStoragePathExternal, and both refresh routines rebuild the list from
 * scratch. Deletion uses path3, which a listing or a file tap must have set first.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Utility.ScreenShot;

namespace SELDAVIK.EASYMonitor
{
    /// <summary>
    /// Throughout the form, combo box index 0 means the memory card and index 1 means local
    /// storage; no other index is handled.
    /// </summary>
    public class FormCardExplorer : System.Windows.Forms.Form
    {

        #region Dispose
        /// <summary>
        /// Designer components are released only on an explicit Dispose, not from the finalizer;
        /// the base form then releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Field Members

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// frmParent supplies only the wait cursor, while frmParent2 supplies the source selection,
        /// the origin folder and the card file calls.
        /// </summary>
        FormMain frmParent;
        FormCurveHistory frmParent2;
        /// <summary>
        /// The constructor stores the reference it receives, so a later replacement of the caller's
        /// ref variable is not seen here.
        /// </summary>
        SELDAVIK.MP85AToolkit.MP85 mDevice;

        /// <summary>
        /// Card listing pattern, always a folder followed by "\*.*", for example "\MP85\Sub\*.*";
        /// it is rewritten on every card folder move.
        /// </summary>
        string path2;

        // pour l'affichage de l'explorateur
        string path3;
        int Result;
        /// <summary>
        /// Entry names from the last card listing; UpdateExplorer reads them, so they must be
        /// filled before it is called.
        /// </summary>
        string[] FileList;
        int index;
        /// <summary>
        /// Scratch values for decoding the packed date word of a card file.
        /// </summary>
        ushort DevDate, DevTime;
        int DevYear, DevMonth, DevDay;
        /// <summary>
        /// Scratch arrays for the local folder, .R85, .C85 and .D85 listings.
        /// </summary>
        string[] test;
        string[] test2;
        string[] test3;

        /// <summary>
        /// Current local folder, ending with a backslash once set; it is null until the first local
        /// listing.
        /// </summary>
        string DataStoragePathExternal;
        /// <summary>
        /// Last tapped local entry, cut to its name plus a three-character extension, so "abc.R85 -
        /// ... - 3 Kb" becomes "abc.R85"; a dot-less folder name is kept whole.
        /// </summary>
        public string FileName;
        int position;
        #endregion

        #region InitializeComponent

        private System.Windows.Forms.ListBox listBoxExplorer;
        private Renvaren.Controls.OutlookControls.ImageButton buttonClose;
        private Renvaren.Controls.OutlookControls.ImageButton buttonDelete;
        private Renvaren.Controls.OutlookControls.ImageButton buttonReadCard;

        /// <summary>
        /// Builds a fixed 800 by 480 layout: a large-font list on the left and three 59-pixel image
        /// buttons stacked on the right. KeyPreview lets the form see Ctrl+E before the focused
        /// control does.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCardExplorer));
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin1 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin2 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin3 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.listBoxExplorer = new System.Windows.Forms.ListBox();
            this.buttonClose = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonDelete = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonReadCard = new Renvaren.Controls.OutlookControls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonReadCard)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxExplorer
            // 
            this.listBoxExplorer.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.listBoxExplorer.Location = new System.Drawing.Point(16, 17);
            this.listBoxExplorer.Name = "listBoxExplorer";
            this.listBoxExplorer.Size = new System.Drawing.Size(716, 437);
            this.listBoxExplorer.TabIndex = 84;
            this.listBoxExplorer.SelectedIndexChanged += new System.EventHandler(this.listBoxExplorer_SelectedIndexChanged);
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
            this.buttonClose.TabIndex = 217;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.AutoTransparent = false;
            this.buttonDelete.BorderColor = System.Drawing.Color.DimGray;
            this.buttonDelete.BorderCornerSize = 0;
            this.buttonDelete.ImageDefault = ImageManager1.GetImage("MyIcons.Delete");
            this.buttonDelete.ImageDisabled = ImageManager1.GetImage("MyIcons.Delete_disabled");
            this.buttonDelete.ImageMargin = imageMargin2;
            this.buttonDelete.ImagePressed = ImageManager1.GetImage("MyIcons.Delete_pressed");
            this.buttonDelete.Location = new System.Drawing.Point(738, 353);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonDelete.Size = new System.Drawing.Size(59, 59);
            this.buttonDelete.StretchImage = true;
            this.buttonDelete.TabIndex = 218;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonReadCard
            // 
            this.buttonReadCard.AutoTransparent = false;
            this.buttonReadCard.BorderColor = System.Drawing.Color.DimGray;
            this.buttonReadCard.BorderCornerSize = 0;
            this.buttonReadCard.ImageDefault = ImageManager1.GetImage("MyIcons.Explore");
            this.buttonReadCard.ImageDisabled = ImageManager1.GetImage("MyIcons.empty");
            this.buttonReadCard.ImageMargin = imageMargin3;
            this.buttonReadCard.ImagePressed = ImageManager1.GetImage("MyIcons.Explore_pressed");
            this.buttonReadCard.Location = new System.Drawing.Point(738, 288);
            this.buttonReadCard.Name = "buttonReadCard";
            this.buttonReadCard.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonReadCard.Size = new System.Drawing.Size(59, 59);
            this.buttonReadCard.StretchImage = true;
            this.buttonReadCard.TabIndex = 219;
            this.buttonReadCard.Click += new System.EventHandler(this.buttonReadCard_Click);
            // 
            // FormCardExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Navy;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.buttonReadCard);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.listBoxExplorer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Name = "FormCardExplorer";
            this.Text = "FormCardExplorer";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCardExplorer_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonReadCard)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Kontruktor
        public FormCardExplorer(ref SELDAVIK.MP85AToolkit.MP85 Device, FormMain frm, FormCurveHistory frm2)
        {
            InitializeComponent();
            this.mDevice = Device;
            frmParent = frm;
            frmParent2 = frm2;

            // The card is listed only when it reports free memory above zero, and local storage
            // only when an origin folder is set; otherwise the list stays empty.
            if ((frmParent2.comboBoxReadSource.SelectedIndex == 0) && (mDevice.ProcessFiles.MMC.FreeMemory > 0))
            {
                this.path2 = "\\MP85\\*.*";
                this.Result = frmParent2.ListDirectory2(this.path2, out this.FileList);
                UpdateExplorer();
            }
            else
            {
                if ((frmParent2.comboBoxReadSource.SelectedIndex == 1) && (frmParent2.DataStoragePathOrigine != ""))
                {
                    UpdateExplorerLocal();
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Handles a tap on an entry. Names with a dot are treated as files and names without one
        /// as folders.
        /// </summary>
        private void listBoxExplorer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBoxExplorer.Items.Count > 0)
            {
                string st = this.listBoxExplorer.SelectedItem.ToString();

                // The current-folder entry does nothing.
                if (st == ".")
                    return;

                if (frmParent2.comboBoxReadSource.SelectedIndex == 0) // carte 
                {

                    // Going up strips the pattern and the last folder: "\MP85\Sub\*.*" becomes
                    // "\MP85\Sub", then "\MP85", then "\MP85\*.*".
                    if (st == "..")
                    {
                        index = this.path2.LastIndexOf("\\");
                        string str = this.path2.Substring(0, index);
                        index = str.LastIndexOf("\\");
                        str = str.Substring(0, index) + "\\*.*";
                        // The new pattern is kept only while "MP85" appears after the first
                        // character. From "\MP85\*.*" the result would be "\*.*", where IndexOf
                        // returns -1, so browsing never rises above \MP85.
                        if (str.IndexOf("MP85") > 0)
                        {
                            this.path2 = str;
                            this.Result = frmParent2.ListDirectory2(this.path2, out this.FileList);
                            UpdateExplorer();
                        }
                    }
                    else // nomdir
                    {
                        // A dot-less name is entered as a folder, so "Sub" under "\MP85\*.*" gives
                        // "\MP85\Sub\*.*". Tapping a card file does nothing here, because
                        // UpdateExplorer has already stored its folder in path3.
                        if (st.IndexOf(".") == -1)
                        {

                            index = this.path2.LastIndexOf("\\");
                            string str = this.path2.Substring(0, index + 1) + st + "\\*.*";
                            this.path2 = str;
                            this.Result = frmParent2.ListDirectory2(this.path2, out this.FileList);
                            UpdateExplorer();
                        }
                    }

                }
                else // disque
                {
                    if (frmParent2.comboBoxReadSource.SelectedIndex == 1) // HardDisk
                    {
                        FileName = this.listBoxExplorer.SelectedItem.ToString();

                        // The cut keeps the dot and three characters after it, dropping the date
                        // and size suffix added by the listing.
                        index = FileName.IndexOf(".");
                        if ((index > 0) && !Directory.Exists(DataStoragePathExternal + FileName))
                            FileName = FileName.Substring(0, index + 4);

                        if (this.listBoxExplorer.SelectedItem.ToString() == ".")
                            return;
                        // The Temp folder is never entered from the list.
                        if (this.listBoxExplorer.SelectedItem.ToString() == "Temp")
                            return;

                        if (this.listBoxExplorer.SelectedItem.ToString() == "..")
                        {
                            // The current folder ends with a backslash, so "\Storage\Data\Sub\"
                            // becomes "\Storage\Data\Sub", then "\Storage\Data", then
                            // "\Storage\Data\".
                            position = DataStoragePathExternal.LastIndexOf(@"\");
                            string str = DataStoragePathExternal.Substring(0, position);
                            position = str.LastIndexOf(@"\");
                            str = str.Substring(0, position) + "\\";
                            // Moves that would reach the root are refused: from "\Storage\" the
                            // result is "\", and the list is left unchanged.
                            if (str != @"\")
                            {
                                this.DataStoragePathExternal = str;
                                this.listBoxExplorer.Items.Clear();
                                // After going up, subfolders other than Temp and .R85 files are
                                // shown by bare name, without date or size; .C85 and .D85 files
                                // are not listed.
                                test = Directory.GetDirectories(DataStoragePathExternal);
                                this.listBoxExplorer.Items.Add("..");
                                for (int i = 0; i < test.Length; i++)
                                {
                                    if (Path.GetFileName(test[i]) != "Temp")
                                        this.listBoxExplorer.Items.Add(Path.GetFileName(test[i]));
                                }
                                test = Directory.GetFiles(DataStoragePathExternal, "*.R85");
                                if (test.Length > 0)
                                {
                                    for (int k = 0; k < test.Length; k++)
                                    {
                                        this.listBoxExplorer.Items.Add(Path.GetFileName(test[k]));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Going down, FileName is a folder name. Its subfolders and all three
                            // file kinds are listed, each file with its creation time and size in
                            // whole kilobytes.
                            if (Directory.Exists(DataStoragePathExternal + FileName))
                            {
                                this.listBoxExplorer.Items.Clear();
                                this.DataStoragePathExternal = this.DataStoragePathExternal + FileName + "\\";
                                test = Directory.GetDirectories(DataStoragePathExternal);
                                this.listBoxExplorer.Items.Add("..");
                                for (int i = 0; i < test.Length; i++)
                                {
                                    this.listBoxExplorer.Items.Add(Path.GetFileName(test[i]));
                                }
                                test = Directory.GetFiles(DataStoragePathExternal, "*.R85");
                                if (test.Length > 0)
                                {
                                    for (int k = 0; k < test.Length; k++)
                                    {
                                        // Only names whose text after the last dot is exactly R85
                                        // get a date and size; other matches of the pattern are
                                        // shown by bare name.
                                        index = test[k].LastIndexOf(".");
                                        string s = test[k].Substring(index + 1);
                                        if (s == "R85")
                                        {
                                            FileInfo file = new FileInfo(test[k]);
                                            // Integer division truncates, so 2047 bytes shows as 1
                                            // Kb and anything under 1024 bytes as 0 Kb.
                                            long Size = file.Length / 1024;
                                            DateTime Creation = file.CreationTime;
                                            this.listBoxExplorer.Items.Add(Path.GetFileName(test[k]) + " - " + Creation.ToString() + " - " + Size.ToString() + " Kb");
                                        }
                                        else
                                            this.listBoxExplorer.Items.Add(Path.GetFileName(test[k]));
                                    }
                                }
                                this.test2 = Directory.GetFiles(DataStoragePathExternal, "*.C85");
                                if (test2.Length > 0)
                                {
                                    for (int k = 0; k < test2.Length; k++)
                                    {
                                        index = test2[k].LastIndexOf(".");
                                        string s = test2[k].Substring(index + 1);
                                        // Unlike .R85, a .C85 or .D85 match with any other
                                        // extension text is left out of the list.
                                        if (s == "C85")
                                        {
                                            FileInfo file = new FileInfo(test2[k]);
                                            long Size = file.Length / 1024;
                                            DateTime Creation = file.CreationTime;
                                            this.listBoxExplorer.Items.Add(Path.GetFileName(test2[k]) + " - " + Creation.ToString() + " - " + Size.ToString() + " Kb");
                                        }
                                    }
                                }
                                this.test3 = Directory.GetFiles(DataStoragePathExternal, "*.D85");
                                if (test3.Length > 0)
                                {
                                    for (int k = 0; k < test3.Length; k++)
                                    {
                                        index = test3[k].LastIndexOf(".");
                                        string s = test3[k].Substring(index + 1);
                                        if (s == "D85")
                                        {
                                            FileInfo file = new FileInfo(test3[k]);
                                            long Size = file.Length / 1024;
                                            DateTime Creation = file.CreationTime;
                                            this.listBoxExplorer.Items.Add(Path.GetFileName(test3[k]) + " - " + Creation.ToString() + " - " + Size.ToString() + " Kb");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Tapping a local file opens nothing; it only records the folder
                                // in path3 so that a later delete can build the full path.
                                if (File.Exists(DataStoragePathExternal + FileName))
                                {
                                    this.path3 = DataStoragePathExternal; // utilisé par buttonDelete_Click()
                                }

                            }



                        }
                    }
                }
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Restarts browsing. The card listing resets to \MP85. The local listing returns to the
        /// origin only when the current folder is unset or already equals the origin; otherwise it
        /// refreshes the current folder.
        /// </summary>
        private void buttonReadCard_Click(object sender, EventArgs e)
        {
            if ((frmParent2.comboBoxReadSource.SelectedIndex == 0) && (mDevice.ProcessFiles.MMC.FreeMemory > 0))
            {
                this.path2 = "\\MP85\\*.*";
                this.Result = frmParent2.ListDirectory2(path2, out this.FileList);
                UpdateExplorer();
            }
            else
            {
                if ((frmParent2.comboBoxReadSource.SelectedIndex == 1) && (frmParent2.DataStoragePathOrigine != ""))
                {
                    UpdateExplorerLocal();
                }
            }
        }

        /// <summary>
        /// Rebuilds the local list from DataStoragePathExternal. The wait cursor of the main form
        /// is shown while the folder is read.
        /// </summary>
        private void UpdateExplorerLocal()
        {
            this.frmParent.mWaitCursor.Show();
            this.frmParent.mWaitCursor.Refresh();

            this.listBoxExplorer.Items.Clear();

            try
            {
                // A folder below the origin is listed in full. An unset folder, or the origin
                // itself, takes the else branch, which resets to the origin.
                if ((this.DataStoragePathExternal != frmParent2.DataStoragePathOrigine) && (this.DataStoragePathExternal != null))
                {
                    this.listBoxExplorer.Items.Clear();
                    // Every subfolder is listed at this level, with ".." first.
                    test = Directory.GetDirectories(DataStoragePathExternal);
                    this.listBoxExplorer.Items.Add("..");
                    for (int i = 0; i < test.Length; i++)
                    {
                        this.listBoxExplorer.Items.Add(Path.GetFileName(test[i]));
                    }
                    test = Directory.GetFiles(DataStoragePathExternal, "*.R85");
                    if (test.Length > 0)
                    {
                        for (int k = 0; k < test.Length; k++)
                        {
                            index = test[k].LastIndexOf(".");
                            string s = test[k].Substring(index + 1);
                            if (s == "R85")
                            {
                                FileInfo file = new FileInfo(test[k]);
                                long Size = file.Length / 1024;
                                DateTime Creation = file.CreationTime;
                                this.listBoxExplorer.Items.Add(Path.GetFileName(test[k]) + " - " + Creation.ToString() + " - " + Size.ToString() + " Kb");
                            }
                            else
                                this.listBoxExplorer.Items.Add(Path.GetFileName(test[k]));
                        }
                    }
                    test2 = Directory.GetFiles(DataStoragePathExternal, "*.C85");
                    if (test2.Length > 0)
                    {
                        for (int k = 0; k < test2.Length; k++)
                        {
                            index = test2[k].LastIndexOf(".");
                            string s = test2[k].Substring(index + 1);
                            if (s == "C85")
                            {
                                FileInfo file = new FileInfo(test2[k]);
                                long Size = file.Length / 1024;
                                DateTime Creation = file.CreationTime;
                                this.listBoxExplorer.Items.Add(Path.GetFileName(test2[k]) + " - " + Creation.ToString() + " - " + Size.ToString() + " Kb");
                            }
                        }
                    }
                    test3 = Directory.GetFiles(DataStoragePathExternal, "*.D85");
                    if (test3.Length > 0)
                    {
                        for (int k = 0; k < test3.Length; k++)
                        {
                            index = test3[k].LastIndexOf(".");
                            string s = test3[k].Substring(index + 1);
                            if (s == "D85")
                            {
                                FileInfo file = new FileInfo(test3[k]);
                                long Size = file.Length / 1024;
                                DateTime Creation = file.CreationTime;
                                this.listBoxExplorer.Items.Add(Path.GetFileName(test3[k]) + " - " + Creation.ToString() + " - " + Size.ToString() + " Kb");
                            }
                        }
                    }
                }
                else
                {
                    // At the origin only subfolders are shown, with Temp excluded; no files are
                    // listed at this level.
                    this.DataStoragePathExternal = frmParent2.DataStoragePathOrigine;
                    test = Directory.GetDirectories(DataStoragePathExternal);
                    this.listBoxExplorer.Items.Add("..");
                    for (int i = 0; i < test.Length; i++)
                    {
                        if (Path.GetFileName(test[i]) != "Temp")
                            this.listBoxExplorer.Items.Add(Path.GetFileName(test[i]));
                    }

                }
            }
            catch (Exception MyEx)
            {
                // Errors such as an unreadable folder are logged and shown, and the list keeps
                // whatever was added before the failure.
                MyLogging.MyLogging.LogMyState(MyEx, this.Name, "buttonRead_Click()");
                MyMessageBox.MyMessageBox.ShowBox(MyEx.Message, "buttonRead_Click()", false, System.Drawing.Color.Maroon);
            }
            finally
            {
                // Runs on success and on error, so the wait cursor is always hidden afterwards.
                this.frmParent.mWaitCursor.Hide();
                this.frmParent.mWaitCursor.Refresh();
            }
        }

        /// <summary>
        /// Needs path2 and FileList from a preceding ListDirectory2 call. It sets path3 to the
        /// folder part of path2, so "\MP85\Sub\*.*" gives "\MP85\Sub\", and rebuilds the card list.
        /// </summary>
        private void UpdateExplorer()
        {
            this.frmParent.mWaitCursor.Show();
            this.frmParent.mWaitCursor.Refresh();


            // The buttons and the list are grayed out while each .R85 file's size and date are
            // fetched from the card, and enabled again after the loop.
            this.buttonClose.Enabled = false;
            this.buttonReadCard.Enabled = false;
            this.listBoxExplorer.Enabled = false;
            this.buttonDelete.Enabled = false;

            this.listBoxExplorer.Items.Clear();
            index = this.path2.LastIndexOf("\\");
            this.path3 = this.path2.Substring(0, index + 1);
            for (int i = 0; i < FileList.Length; i++)
            {

                // When a name has no dot, LastIndexOf gives -1 and s becomes the whole name.
                index = FileList[i].LastIndexOf(".");
                string s = FileList[i].Substring(index + 1);

                if (FileList[i] == ".")
                {
                    this.listBoxExplorer.Items.Add(FileList[i]);
                }
                else
                {
                    if (FileList[i] == "..")
                    {
                        this.listBoxExplorer.Items.Add(FileList[i]);
                    }
                    else
                    {
                        if (s == "R85")
                        {
                            uint Size = frmParent2.GetFileSize2(path3 + FileList[i]) / 1024;
                            uint ret = frmParent2.GetFileDate2(path3 + FileList[i]);
                            // The high 16 bits hold the date in FAT layout: bits 0-4 are the day,
                            // bits 5-8 the month and bits 9-15 the years after 1980. For example,
                            // the word 23137 gives day 1, month 3 and year 1980+45. The time half
                            // is extracted but not shown.
                            DevDate = (ushort)(ret >> 16);
                            DevTime = (ushort)(ret & 0x0000ffff);
                            DevDay = DevDate & 31;
                            DevMonth = ((DevDate >> 5) & 15);
                            DevYear = 1980 + (DevDate >> 9);
                            this.listBoxExplorer.Items.Add(FileList[i] + " - " + DevYear.ToString("0000") + "/" + DevMonth.ToString("00") + "/" + DevDay.ToString("00") + " - " + Size.ToString() + " Kb");
                        }
                        else
                        {
                            // .C85 and .D85 files are shown by name only. Other dotted names are
                            // dropped, and dot-less names are kept as folders.
                            if (s == "C85")
                            {
                                this.listBoxExplorer.Items.Add(FileList[i]);
                            }
                            else
                            {
                                if (s == "D85")
                                {
                                    this.listBoxExplorer.Items.Add(FileList[i]);
                                }
                                else
                                {
                                    if (FileList[i].IndexOf(".") == -1)
                                    {
                                        this.listBoxExplorer.Items.Add(FileList[i]);
                                    }

                                }

                            }
                        }
                    }
                }
            }

            this.buttonClose.Enabled = true;
            this.buttonReadCard.Enabled = true;
            this.listBoxExplorer.Enabled = true;
            this.buttonDelete.Enabled = true;

            this.frmParent.mWaitCursor.Hide();
            this.frmParent.mWaitCursor.Refresh();
        }

        /// <summary>
        /// Deletes the selected entry after confirmation, for either source; a card file only
        /// while the device reports a connection.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if ((this.listBoxExplorer.Items.Count > 0) && (this.listBoxExplorer.SelectedItem != null))
            {
                string st = this.listBoxExplorer.SelectedItem.ToString();
                if ((st != "") && (st != ".") && (st != ".."))
                {
                    // Cuts the date and size suffix at the first " - ", so "abc.R85 - ... - 3 Kb"
                    // becomes "abc.R85".
                    if (st.IndexOf(" - ") > -1)
                        st = st.Substring(0, st.IndexOf(" - "));

                    // path3 must already hold the entry's folder: UpdateExplorer sets it for the
                    // card, and a file tap sets it for local storage.
                    string str = this.path3 + st;
                    if ((mDevice.IsConnected == true) || (frmParent2.comboBoxReadSource.SelectedIndex == 1))
                    {
                        try
                        {
                            // Proceeds only when the confirmation box returns "1".
                            if (MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("buttonClearCacheAsk"), CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("buttonDeleteTitle")) == "1")
                            {
                                if (frmParent2.comboBoxReadSource.SelectedIndex == 0)
                                {
                                    // Sends the full card path to the device as a delete request,
                                    // then relists the same card folder from path2.
                                    mDevice.Connection.WriteSDOTerminated(SELDAVIK.MP85AToolkit.MMC.SDO_DELETEFILE, str);
                                    this.Result = frmParent2.ListDirectory2(path2, out this.FileList);
                                    UpdateExplorer();
                                }
                                else
                                {
                                    // A local file is deleted only if it exists, and the current
                                    // local folder is then redisplayed.
                                    if ((frmParent2.comboBoxReadSource.SelectedIndex == 1) && (File.Exists(str)))
                                    {
                                        File.Delete(str);
                                        UpdateExplorerLocal();
                                    }
                                }
                            }

                        }
                        catch (Exception MyEx)
                        {
                            MyLogging.MyLogging.LogMyState(MyEx, this.Name, "buttonDelete_Click()");
                            MyMessageBox.MyMessageBox.ShowBox(MyEx.Message, "buttonDelete_Click()", false, System.Drawing.Color.Maroon);
                        }
                    }
                }
            }
        }

        #endregion

        #region screenshot ctrl + e
        /// <summary>
        /// Ctrl+E saves a snapshot to a bitmap file named after the form, here
        /// FormCardExplorer.bmp.
        /// </summary>
        private void FormCardExplorer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                ScreenShot S = new ScreenShot();
                S.Snapshot(this.Name.ToString() + ".bmp");
            }
        }
        #endregion

    }
}
