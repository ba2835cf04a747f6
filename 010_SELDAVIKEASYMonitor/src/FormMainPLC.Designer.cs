using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using OpenNETCF.Windows.Forms;
using System.Data;
using MyLogging;
using MyMessageBox;
using Utility.ScreenShot;
using System.IO;
using System.Reflection;
using CompactFramework.Utilities.Localization;

namespace SELDAVIK.EASYMonitor
{
    public class FormMainPLC : Form
    {
        #region Fields

        private System.ComponentModel.IContainer components;

        private Button buttonClosePLCView;
        private DataGrid dataGridPLC;

        private Button buttonAddStep;
        private Button buttonDeleteStep;
        private Button buttonLoad;
        private Button buttonSave;
        private Button buttonEditIO;
        private Button buttonOrigine;
        private Button buttonReset;

        private DataTable StepData;
        private DataGridTableStyle DataGridTableStyle;
        
        private DataColumn StepNumber;
        private DataColumn StepType;
        private DataColumn StepName;
        private DataColumn StepAction;
        private DataColumn StepTransition;

        private DataRow Row;

        private DataTable SpeFunctionPOMData;
        private DataColumn SpeFunctionPOMAction;
        private DataColumn SpeFunctionPOMActionOK;
        private DataColumn SpeFunctionPOMActionNOK;
        private DataRow SpeFunctionPOMRow;

        private DataTable SpeFunctionResetData;
        private DataColumn SpeFunctionResetAction;
        private DataColumn SpeFunctionResetActionOK;
        private DataColumn SpeFunctionResetActionNOK;
        private DataRow SpeFunctionResetRow;

        private MyWaitCursor mWaitCursor;
        private FormMain frmParent;

        #endregion

        public FormMainPLC()
        {
            if (mWaitCursor == null) mWaitCursor = new MyWaitCursor();
            mWaitCursor.Show();
            mWaitCursor.Refresh();
            InitializeComponent();

            buttonAddStep.Text = ResourceManager.Instance.GetString("buttonAddStep");
            buttonDeleteStep.Text = ResourceManager.Instance.GetString("buttonDeleteStep");
            buttonLoad.Text = ResourceManager.Instance.GetString("Load");
            buttonSave.Text = ResourceManager.Instance.GetString("Save");
            buttonEditIO.Text = ResourceManager.Instance.GetString("buttonEditIO");
            buttonClosePLCView.Text = ResourceManager.Instance.GetString("buttonClose");

            mWaitCursor.Hide();
            mWaitCursor.Refresh();
        }

        #region Data

        private void UpdataDataTablePLC()
        {
            // Format
            DataGridTableStyle = new DataGridTableStyle();

            // PLC
            StepData = new DataTable();

            StepNumber = new DataColumn(ResourceManager.Instance.GetString("Num"), typeof(System.String));
            StepType = new DataColumn(ResourceManager.Instance.GetString("Type"), typeof(System.String));
            StepName = new DataColumn(ResourceManager.Instance.GetString("Name"), typeof(System.String));
            StepAction = new DataColumn(ResourceManager.Instance.GetString("Action"), typeof(System.String));
            StepTransition = new DataColumn(ResourceManager.Instance.GetString("Transition"), typeof(System.String));


            StepData.Columns.Add(StepNumber);
            StepData.Columns.Add(StepType);
            StepData.Columns.Add(StepName);
            StepData.Columns.Add(StepAction);
            StepData.Columns.Add(StepTransition);

            dataGridPLC.GridLineColor = Color.LightGray;
            dataGridPLC.RowHeadersVisible = false;
            dataGridPLC.ColumnHeadersVisible = true;
            dataGridPLC.GridLineColor = dataGridPLC.BackColor;
            Program.HideNewRow(StepData);
            dataGridPLC.DataSource = StepData;
            dataGridPLC.TableStyles.Add(DataGridTableStyle);

            foreach (DataGridColumnStyle obj in DataGridTableStyle.GridColumnStyles)
            {
                if (obj.HeaderText.ToString() == StepNumber.ToString()) { obj.Width = 50; }
                if (obj.HeaderText.ToString() == StepType.ToString()) { obj.Width = 50; }
                if (obj.HeaderText.ToString() == StepName.ToString()) { obj.Width = 137; }
                if (obj.HeaderText.ToString() == StepAction.ToString()) { obj.Width = 275; }
                if (obj.HeaderText.ToString() == StepTransition.ToString()) { obj.Width = 275; }
            }

            StepData.TableName = "PLC";
        }

        private void UpdataDataTablePOM()
        {
            // POM
            SpeFunctionPOMData = new DataTable();

            SpeFunctionPOMAction = new DataColumn("Action", typeof(System.String));
            SpeFunctionPOMActionOK = new DataColumn("ActionOK", typeof(System.String));
            SpeFunctionPOMActionNOK = new DataColumn("ActionNOK", typeof(System.String));

            SpeFunctionPOMData.Columns.Add(SpeFunctionPOMAction);
            SpeFunctionPOMData.Columns.Add(SpeFunctionPOMActionOK);
            SpeFunctionPOMData.Columns.Add(SpeFunctionPOMActionNOK);

            SpeFunctionPOMData.TableName = "POM";
        }

        private void UpdataDataTableReset()
        {
            // Reset
            SpeFunctionResetData = new DataTable();

            SpeFunctionResetAction = new DataColumn("Action", typeof(System.String));
            SpeFunctionResetActionOK = new DataColumn("ActionOK", typeof(System.String));
            SpeFunctionResetActionNOK = new DataColumn("ActionNOK", typeof(System.String));

            SpeFunctionResetData.Columns.Add(SpeFunctionResetAction);
            SpeFunctionResetData.Columns.Add(SpeFunctionResetActionOK);
            SpeFunctionResetData.Columns.Add(SpeFunctionResetActionNOK);

            SpeFunctionResetData.TableName = "Reset";
        }

        #endregion

        #region Button Functions

        private void FormMainPLC_Load(object sender, EventArgs e)
        {
            // PLC
            UpdataDataTablePLC();

            // POM
            UpdataDataTablePOM();

            // Reset
            UpdataDataTableReset();

            // Load default PLC
            LoadFromFile();
        }

        private void buttonClosePLCView_Click(object sender, EventArgs e)
        {
            // close plc view
            this.Close();
        }

        private void buttonAddStep_Click(object sender, EventArgs e)
        {
            int i = 1;
            int z;
            int NewRow = 0;

            z = dataGridPLC.CurrentCell.RowNumber;
            int NumberOfRow = StepData.Rows.Count;
            NewRow = z + 1;

            Row = StepData.NewRow();
            Row[StepNumber] = 0.ToString();
            Row[StepType] = i.ToString();
            Row[StepName] = "New Step";
            Row[StepAction] = "";
            Row[StepTransition] = "";

            StepData.Rows.InsertAt(Row, NewRow);
            this.dataGridPLC.Refresh();

            RecountStepNumber();
        }

        private void RecountStepNumber()
        {
            for (int i = 0; i < StepData.Rows.Count; i++)
            {
                StepData.Rows[i][StepNumber] = i;
                StepData.AcceptChanges();
            }
        }

        private void buttonDeleteStep_Click(object sender, EventArgs e)
        {
            if (StepData.Rows.Count > 0)
            {
                int y;

                y = dataGridPLC.CurrentCell.RowNumber;
                StepData.Rows[y].Delete();
                StepData.AcceptChanges();
                this.dataGridPLC.Refresh();

                RecountStepNumber();
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (StepData != null)
            {
                string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                StepData.WriteXml(strPath + "\\plc.xml");
                SpeFunctionPOMData.WriteXml(strPath + "\\POM.xml");
                SpeFunctionResetData.WriteXml(strPath + "\\Reset.xml");
            }
        }


        private void buttonLoad_Click(object sender, EventArgs e)
        {
            LoadFromFile();
        }

        private void LoadFromFile()
        {
            string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

            // PLC
            if (File.Exists(strPath + "\\plc.xml") == true)
            {
                StepData.Clear();
                StepData.ReadXml(strPath + "\\plc.xml");
                this.dataGridPLC.Refresh();
            }

            // POM
            if (File.Exists(strPath + "\\POM.xml") == true)
            {
                SpeFunctionPOMData.Clear();
                SpeFunctionPOMData.ReadXml(strPath + "\\POM.xml");
            }

            // Reset
            if (File.Exists(strPath + "\\Reset.xml") == true)
            {
                SpeFunctionResetData.Clear();
                SpeFunctionResetData.ReadXml(strPath + "\\Reset.xml");
            }
        }


        private void buttonEditIO_Click(object sender, EventArgs e)
        {
            FormInputOutputPLC frmInOutPLC = new FormInputOutputPLC();
            frmInOutPLC.ShowDialog();
            frmInOutPLC.Dispose();
        }

        private void dataGridPLC_Click(object sender, EventArgs e)
        {
            if (StepData.Rows.Count > 0)
            {
                int row;
                int col;
                string text;
                int colsel = 0;
                string textEdit;
                FormEquationEditor frmEq;

                DataGridCell cell = dataGridPLC.CurrentCell;
                row = cell.RowNumber;
                col = dataGridPLC.CurrentCell.ColumnNumber;
                text = StepData.Rows[row][col].ToString();

                if (col == 3) // Action
                {
                    colsel = 1;
                }
                else
                {
                    if (col == 4) // Transition
                    {
                        colsel = 2;
                    }
                    else
                    {
                        if (col == 2)
                        {
                            StepData.Rows[row][col] = TextToEdit(text);
                            StepData.AcceptChanges();
                        }

                        return;
                    }
                }

                frmEq = new FormEquationEditor(colsel, text);
                DialogResult diagRes = frmEq.ShowDialog();
                if (diagRes == DialogResult.OK)
                {
                    textEdit = frmEq.textBoxEditor.Text;
                }
                else
                {
                    frmEq.Dispose();
                    return;
                }

                frmEq.Dispose();

                StepData.Rows[row][col] = textEdit;
                StepData.AcceptChanges();
            }
        }

        private string TextToEdit(string text)
        {
            try
            {
                MyDataGridBoxEditor frmNF = new MyDataGridBoxEditor(text);
                DialogResult diagRes = frmNF.ShowDialog();
                string result = text;
                if (diagRes == DialogResult.OK)
                {
                    result = frmNF.clickableTextBoxEditor.Text;
                }

                frmNF.Dispose();
                return result;
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "TextToEdit()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "TextToEdit()", false, Color.Maroon);
                return text;
            }
        }

        private void FormMainPLC_KeyDown(object sender, KeyEventArgs e)
        {
            // Use the form's name as the name of the bitmap         
            string strFormName = this.Name.ToString() + ".bmp";

            // Take a screenshot
            if (e.Control == true && e.KeyCode == Keys.E)
            {
                ScreenShot myScreenShot = new ScreenShot();
                myScreenShot.Snapshot(strFormName);
            }
        }

        private void buttonOrigine_Click(object sender, EventArgs e)
        {
            // No row
            if (SpeFunctionPOMData.Rows.Count < 1)
            {
                SpeFunctionPOMRow = SpeFunctionPOMData.NewRow();
                SpeFunctionPOMRow[SpeFunctionPOMAction] = "";
                SpeFunctionPOMRow[SpeFunctionPOMActionOK] = "";
                SpeFunctionPOMRow[SpeFunctionPOMActionNOK] = "";

                SpeFunctionPOMData.Rows.Add(SpeFunctionPOMRow);
            }

            FormMainPLCSpeFunction frmPomEditor = new FormMainPLCSpeFunction(SpeFunctionPOMData.Rows[0][SpeFunctionPOMAction].ToString(),
                                                                        SpeFunctionPOMData.Rows[0][SpeFunctionPOMActionOK].ToString(),
                                                                        SpeFunctionPOMData.Rows[0][SpeFunctionPOMActionNOK].ToString(),
                                                                        "Fonction Origine");

            if (frmPomEditor.ShowDialog() == DialogResult.OK)
            {
                SpeFunctionPOMData.Rows[0][SpeFunctionPOMAction] = frmPomEditor.clickableTextBoxAction.Text;
                SpeFunctionPOMData.Rows[0][SpeFunctionPOMActionOK] = frmPomEditor.clickableTextBoxActionOK.Text;
                SpeFunctionPOMData.Rows[0][SpeFunctionPOMActionNOK] = frmPomEditor.clickableTextBoxActionNOK.Text;
                SpeFunctionPOMData.AcceptChanges();
            }
            else
            {
                frmPomEditor.Dispose();
                return;
            }

            frmPomEditor.Dispose();
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // No row
            if (SpeFunctionResetData.Rows.Count < 1)
            {
                SpeFunctionResetRow = SpeFunctionResetData.NewRow();
                SpeFunctionResetRow[SpeFunctionResetAction] = "";
                SpeFunctionResetRow[SpeFunctionResetActionOK] = "";
                SpeFunctionResetRow[SpeFunctionResetActionNOK] = "";

                SpeFunctionResetData.Rows.Add(SpeFunctionResetRow);
            }

            FormMainPLCSpeFunction frmResetEditor = new FormMainPLCSpeFunction(SpeFunctionResetData.Rows[0][SpeFunctionResetAction].ToString(),
                                                                        SpeFunctionResetData.Rows[0][SpeFunctionResetActionOK].ToString(),
                                                                        SpeFunctionResetData.Rows[0][SpeFunctionResetActionNOK].ToString(),
                                                                        "Fonction Reset");

            if (frmResetEditor.ShowDialog() == DialogResult.OK)
            {
                SpeFunctionResetData.Rows[0][SpeFunctionResetAction] = frmResetEditor.clickableTextBoxAction.Text;
                SpeFunctionResetData.Rows[0][SpeFunctionResetActionOK] = frmResetEditor.clickableTextBoxActionOK.Text;
                SpeFunctionResetData.Rows[0][SpeFunctionResetActionNOK] = frmResetEditor.clickableTextBoxActionNOK.Text;
                SpeFunctionResetData.AcceptChanges();
            }
            else
            {
                frmResetEditor.Dispose();
                return;
            }

            frmResetEditor.Dispose();
        }

        #endregion


        #region Designer

        /// <summary> 
        /// Libérer toutes les ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonClosePLCView = new System.Windows.Forms.Button();
            this.dataGridPLC = new System.Windows.Forms.DataGrid();
            this.buttonAddStep = new System.Windows.Forms.Button();
            this.buttonDeleteStep = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonEditIO = new System.Windows.Forms.Button();
            this.buttonOrigine = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonClosePLCView
            // 
            this.buttonClosePLCView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClosePLCView.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClosePLCView.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonClosePLCView.Location = new System.Drawing.Point(668, 416);
            this.buttonClosePLCView.Name = "buttonClosePLCView";
            this.buttonClosePLCView.Size = new System.Drawing.Size(129, 58);
            this.buttonClosePLCView.TabIndex = 86;
            this.buttonClosePLCView.Text = "_buttonClosePLCView";
            this.buttonClosePLCView.Click += new System.EventHandler(this.buttonClosePLCView_Click);
            // 
            // dataGridPLC
            // 
            this.dataGridPLC.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGridPLC.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGridPLC.GridLineColor = System.Drawing.Color.LightGray;
            this.dataGridPLC.Location = new System.Drawing.Point(3, 3);
            this.dataGridPLC.Name = "dataGridPLC";
            this.dataGridPLC.Size = new System.Drawing.Size(794, 407);
            this.dataGridPLC.TabIndex = 87;
            this.dataGridPLC.Click += new System.EventHandler(this.dataGridPLC_Click);
            // 
            // buttonAddStep
            // 
            this.buttonAddStep.Location = new System.Drawing.Point(213, 416);
            this.buttonAddStep.Name = "buttonAddStep";
            this.buttonAddStep.Size = new System.Drawing.Size(85, 58);
            this.buttonAddStep.TabIndex = 88;
            this.buttonAddStep.Text = "*Add";
            this.buttonAddStep.Click += new System.EventHandler(this.buttonAddStep_Click);
            // 
            // buttonDeleteStep
            // 
            this.buttonDeleteStep.Location = new System.Drawing.Point(304, 416);
            this.buttonDeleteStep.Name = "buttonDeleteStep";
            this.buttonDeleteStep.Size = new System.Drawing.Size(85, 58);
            this.buttonDeleteStep.TabIndex = 89;
            this.buttonDeleteStep.Text = "*Delete";
            this.buttonDeleteStep.Click += new System.EventHandler(this.buttonDeleteStep_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(395, 416);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(85, 58);
            this.buttonLoad.TabIndex = 91;
            this.buttonLoad.Text = "*Load";
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(486, 416);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(85, 58);
            this.buttonSave.TabIndex = 92;
            this.buttonSave.Text = "*Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonEditIO
            // 
            this.buttonEditIO.Location = new System.Drawing.Point(577, 416);
            this.buttonEditIO.Name = "buttonEditIO";
            this.buttonEditIO.Size = new System.Drawing.Size(85, 58);
            this.buttonEditIO.TabIndex = 93;
            this.buttonEditIO.Text = "*IO";
            this.buttonEditIO.Click += new System.EventHandler(this.buttonEditIO_Click);
            // 
            // buttonOrigine
            // 
            this.buttonOrigine.Location = new System.Drawing.Point(8, 416);
            this.buttonOrigine.Name = "buttonOrigine";
            this.buttonOrigine.Size = new System.Drawing.Size(85, 58);
            this.buttonOrigine.TabIndex = 94;
            this.buttonOrigine.Text = "Origine";
            this.buttonOrigine.Click += new System.EventHandler(this.buttonOrigine_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(97, 416);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(85, 58);
            this.buttonReset.TabIndex = 95;
            this.buttonReset.Text = "Reset";
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // FormMainPLC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonOrigine);
            this.Controls.Add(this.buttonEditIO);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.buttonDeleteStep);
            this.Controls.Add(this.buttonAddStep);
            this.Controls.Add(this.dataGridPLC);
            this.Controls.Add(this.buttonClosePLCView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormMainPLC";
            this.Text = "FormMainPLC";
            this.Load += new System.EventHandler(this.FormMainPLC_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMainPLC_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
