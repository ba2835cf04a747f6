/*
 * Hosts a modal dialog where an equation string is built by tapping rows in data grids and
 * pressing operator buttons. The load handler fills seven tables: three come from XML files beside
 * the executable and the rest from fixed name arrays. Every grid click inserts the Name column of
 * the tapped row. mType, set once in the constructor, switches all insert handlers between two
 * modes. With 1, text goes in at the caret and the caret moves past it; otherwise text is only
 * appended at the end, and operands only after an operator. OK and Cancel close the dialog through
 * their DialogResult, and the text box holds the result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using SELDAVIK.Communication;
using System.IO;
using System.Reflection;
using CompactFramework.Utilities.Localization;

namespace SELDAVIK.EASYMonitor
{
	/// <summary>
	/// Editor for condition and action equations.
	/// </summary>
	public class FormEquationEditor : System.Windows.Forms.Form
	{
        /// <summary>
        /// Receives the equation passed to the constructor; the text box starts out with the same
        /// string.
        /// </summary>
        private string OriginalEquation;
        private System.Data.DataTable InputData;
        private DataGridTableStyle DataInputGridTableStyle;
        private System.Data.DataColumn InputNumber;
        private System.Data.DataColumn InputName;
        private System.Data.DataTable OutputData;
        private DataGridTableStyle DataOutputGridTableStyle;
        private System.Data.DataColumn OutputNumber;
        private System.Data.DataColumn OutputName;
        private System.Data.DataTable TimerData;
        private DataGridTableStyle DataTimerGridTableStyle;
        private System.Data.DataColumn TimerNumber;
        private System.Data.DataColumn TimerName;
        private System.Data.DataColumn TimerTime;
        /// <summary>
        /// Mode switch read by every insert and delete handler. 1 means the action part with
        /// caret-based editing; any other value means the condition part with append-only editing.
        /// It is assigned in the constructor.
        /// </summary>
        private int mType;
        private string mEquation;
        private bool mAction;
        private FormMain frmParent;
        /// <summary>
        /// Templates offered in comboBoxAction, added in this order, so an index here equals the
        /// combo's SelectedIndex and the case number in buttonAddAction_Click. Reordering or adding
        /// entries must be mirrored in that switch. The number of bracket groups after a keyword
        /// decides how many empty bracket pairs are inserted.
        /// </summary>
        private string[] ActionType = new string[] { "Output[Name][Condition]", "SET_Output[Name][Condition]", "RESET_Output[Name][Condition]", "START_Timer[Name]", "START_Normal_Movement[PosNumber]", "START_Push-motion_Movement[PosNumber]", "START_Force_Controled_Movement[Force]", "START_Measuring_Curve[PS_Number][Condition]", "STOP_Measuring_Curve[][Condition]", "UPDATE_Curve[]", "UPDATE_Curve_Time[]", "HOME_Drive[][Condition]", "ZERO_x[][Condition]", "ZERO_y[][Condition]", "AUTOZOOM[]"};
        /// <summary>
        /// Operator characters that buttonDel_Click uses as cut points when trimming the last
        /// operand of a condition; the edge marker '#' is not among them.
        /// </summary>
        private char[] myChars = new char[] { '*', '+', '!'};
        private System.Data.DataTable PositionData;
        private DataGridTableStyle DataPositionGridTableStyle;
        private System.Data.DataColumn PositionNumber;
        private System.Data.DataColumn PositionName;
        private System.Data.DataColumn PositionSpeed;
        private System.Data.DataColumn PositionTarget;
        private System.Data.DataColumn PositionBand;
        private System.Data.DataColumn PositionFlag;
        private System.Data.DataColumn PositionCurrent;
        private System.Data.DataColumn PositionAccel;
        private System.Data.DataTable InputIAI;
        private DataGridTableStyle DataInputIAIGridTableStyle;
        private System.Data.DataColumn InputIAINumber;
        private System.Data.DataColumn InputIAIName;
        /// <summary>
        /// Scratch reference reused for each new row while the IAI input table is filled.
        /// </summary>
        private System.Data.DataRow InputIAIRow;
        private System.Data.DataTable OutputIAI;
        private DataGridTableStyle DataOutputIAIGridTableStyle;
        private System.Data.DataColumn OutputIAINumber;
        private System.Data.DataColumn OutputIAIName;
        private System.Data.DataRow OutputIAIRow;
        /// <summary>
        /// Row names for the MP85 status grid; each row's number is its index here, so MP85_STARTED
        /// is row 0 and MP85_ONLINENOK is row 11.
        /// </summary>
        private string[] MP85StateList = new String[] { "MP85_STARTED","MP85_INITIALIZED","MP85_BUSY","MP85_STOPPED","MP85_OFFLINE","MP85_READY","MP85_RUNNING","MP85_RESULTVALID","MP85_OK","MP85_NOK","MP85_ONLINEOK","MP85_ONLINENOK" };
        /// <summary>
        /// Row names for the IAI input grid, numbered from 0 in this order.
        /// </summary>
        private string[] IAIInputList = new String[] { "IN_EMGS", "IN_SFTY", "IN_PWR", "IN_SV", "IN_PSFL", "IN_ALMH", "IN_ALML", "IN_ABER", "IN_BKRL", "IN_STP", "IN_HEND", "IN_PEND", "IN_HENDNOW", "IN_FREGDONE" };
        /// <summary>
        /// Row names for the IAI output grid, numbered from 0 in this order.
        /// </summary>
        private string[] IAIOutputList = new String[] { "OUT_EMG", "OUT_SFTY", "OUT_SON", "OUT_ALRS", "OUT_BKRL", "OUT_STP", "OUT_HOME", "OUT_CSTR", "OUT_JISL", "OUT_TEAC", "OUT_JOG+", "OUT_JOG-" };
        private System.Data.DataTable MP85Status;
        private System.Data.DataColumn MP85StatusNumber;
        private System.Data.DataColumn MP85StatusName;
        private DataGridTableStyle DataMP85StatusGridTableStyle;
        private System.Data.DataRow MP85StatusRow;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonEquationCancel;
        private System.Windows.Forms.Button buttonEquationOK;
        private System.Windows.Forms.DataGrid dataGridInputPLC;
        private System.Windows.Forms.DataGrid dataGridOutputPLC;
        private System.Windows.Forms.DataGrid dataGridTimerPLC;
        /// <summary>
        /// Public, so code holding the form can read the edited equation from it.
        /// </summary>
        public OpenNETCF.Windows.Forms.TextBox2 textBoxEditor;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonDel;
        private System.Windows.Forms.Button buttonOR;
        private System.Windows.Forms.Button buttonAND;
        private System.Windows.Forms.Button buttonAddAction;
        private System.Windows.Forms.ComboBox comboBoxAction;
        private System.Windows.Forms.Button buttonCursorRight;
        private System.Windows.Forms.Button buttonCursorLeft;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGrid dataGridPosition;
        private System.Windows.Forms.DataGrid dataGridOutputIAI;
        private System.Windows.Forms.DataGrid dataGridInputIAI;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.DataGrid dataGridMP85Status;
        /// <summary>
        /// Program numbers 1 to 31, which InitProgramNumberList adds to comboBoxMP85ProgramNumber
        /// as strings.
        /// </summary>
        private int[] MP85ProgramList = new int[] { 1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31};
        private OpenNETCF.Windows.Forms.GroupBox groupBoxMP85ProgramNumber;
        private System.Windows.Forms.ComboBox comboBoxMP85ProgramNumber;
        private System.Windows.Forms.Button buttonInsertProgramNumber;
        private System.Windows.Forms.Button buttonNOT;
        private System.Windows.Forms.Button buttonEdge;

        /// <summary>
        /// constructor form editor
        /// </summary>
        /// <param name="type">1 for the action part, otherwise the condition part</param>
        /// <param name="Equation">equation to edit</param>
		public FormEquationEditor(int type, string Equation)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            #region language

		    buttonNOT.Text = ResourceManager.Instance.GetString("buttonNOT");
		    buttonAND.Text = ResourceManager.Instance.GetString("buttonAND");
		    buttonOR.Text = ResourceManager.Instance.GetString("buttonOR");
		    buttonAddAction.Text = ResourceManager.Instance.GetString("buttonAddStep");
		    buttonDel.Text = ResourceManager.Instance.GetString("buttonDeleteStep");
		    buttonEquationOK.Text = ResourceManager.Instance.GetString("button_OK");
		    buttonEquationCancel.Text = ResourceManager.Instance.GetString("buttonClose");
		    groupBoxMP85ProgramNumber.Text = ResourceManager.Instance.GetString("groupBoxMP85ProgramNumber");
		    buttonInsertProgramNumber.Text = ResourceManager.Instance.GetString("buttonInsertProgramNumber");
		    buttonEdge.Text = ResourceManager.Instance.GetString("buttonEdge");


            #endregion language

            // Both fields and the text box start from the same equation; edits made in the dialog
            // go to the text box.
            OriginalEquation = Equation;
            textBoxEditor.Text = OriginalEquation;            
            mType = type;
            mEquation = Equation;

            // With DialogResult set on these buttons, a click closes the modal dialog and hands
            // that result to the caller without any Click handler.
            buttonEquationOK.DialogResult = DialogResult.OK;
            buttonEquationCancel.DialogResult = DialogResult.Cancel;

            // Filled in ActionType order so that SelectedIndex lines up with the case numbers in
            // buttonAddAction_Click.
            for (int i = 0; i < ActionType.Length; i++)
            {
                comboBoxAction.Items.Add(ActionType[i]);
            }
		}
        /// <summary>
        /// Builds the IAI output table with a Number and a Name column, both strings with localized
        /// column names, and binds it to dataGridOutputIAI. It then adds one row per IAIOutputList
        /// entry, so row j holds number j and name IAIOutputList[j]. No file is read, so the rows
        /// are the same every time.
        /// </summary>
        private void InitDataTableOutputIAI()
        {
            this.DataOutputIAIGridTableStyle = new DataGridTableStyle();
            this.OutputIAI = new System.Data.DataTable();
            this.OutputIAINumber = new System.Data.DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            this.OutputIAIName = new System.Data.DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            OutputIAI.Columns.Add(this.OutputIAINumber);
            OutputIAI.Columns.Add(this.OutputIAIName);

            // The grid lines take the grid's own background color, so they blend into it.
            Color grayColor = this.dataGridOutputIAI.BackColor;
            this.dataGridOutputIAI.RowHeadersVisible = false;
            this.dataGridOutputIAI.ColumnHeadersVisible = true;
            this.dataGridOutputIAI.GridLineColor = grayColor;
            Program.HideNewRow(OutputIAI);
            this.dataGridOutputIAI.DataSource = OutputIAI;
            this.dataGridOutputIAI.TableStyles.Add(this.DataOutputIAIGridTableStyle);

            // Widths are matched by header text against the column's ToString. For a DataColumn
            // without an expression this is its ColumnName, the localized header, so a style whose
            // header differs keeps the default width.
            foreach (DataGridColumnStyle ts in this.DataOutputIAIGridTableStyle.GridColumnStyles)
            {
                if (ts.HeaderText == this.OutputIAINumber.ToString())
                {
                    ts.Width = (int)(80);
                }
                if (ts.HeaderText == this.OutputIAIName.ToString())
                {
                    ts.Width = (int)(150);
                }

            }

            for (int j = 0; j < IAIOutputList.Length; j++)
            {
                this.OutputIAIRow = OutputIAI.NewRow();
                // The number is the list index as text; the click handler later reads column 1,
                // the name.
                this.OutputIAIRow[0] = j.ToString();
                this.OutputIAIRow[1] = IAIOutputList[j];
                OutputIAI.Rows.Add(this.OutputIAIRow);
            }

            OutputIAI.TableName = "OutputIAI";
        }
        /// <summary>
        /// Builds the drive position table with eight string columns and binds it to
        /// dataGridPosition. It sets widths by header text, then replaces its contents with
        /// position.xml from the executable's folder when that file exists. Columns are added as
        /// Number, Name, Target, Speed, Band, Flag, Current, Accel, which differs from the order
        /// the fields are created in. dataGridPosition_Click relies on Name staying at index 1.
        /// </summary>
        private void PositionDataTableOutput()
        {
            this.DataPositionGridTableStyle = new DataGridTableStyle();
            this.PositionData = new System.Data.DataTable();
            // This Number column uses the resource key "Nummer" while the other tables use
            // "Number"; width matching still works because it compares against this column's own
            // name.
            this.PositionNumber = new System.Data.DataColumn(ResourceManager.Instance.GetString("Nummer"), typeof(string));
            this.PositionName = new System.Data.DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            this.PositionSpeed = new System.Data.DataColumn(ResourceManager.Instance.GetString("Speed_(mm/s)"), typeof(string));
            this.PositionTarget = new System.Data.DataColumn(ResourceManager.Instance.GetString("Position_(mm)"), typeof(string));
            this.PositionFlag = new System.Data.DataColumn(ResourceManager.Instance.GetString("Flag_(0,_2,_6)"), typeof(string));
            this.PositionBand = new System.Data.DataColumn(ResourceManager.Instance.GetString("Band_(mm)"), typeof(string));
            this.PositionCurrent = new System.Data.DataColumn(ResourceManager.Instance.GetString("Current_(%)"), typeof(string));
            this.PositionAccel = new System.Data.DataColumn(ResourceManager.Instance.GetString("Accel_(g)"), typeof(string));
            PositionData.Columns.Add(this.PositionNumber);
            PositionData.Columns.Add(this.PositionName);
            PositionData.Columns.Add(this.PositionTarget);
            PositionData.Columns.Add(this.PositionSpeed);
            PositionData.Columns.Add(this.PositionBand);
            PositionData.Columns.Add(this.PositionFlag);
            PositionData.Columns.Add(this.PositionCurrent);
            PositionData.Columns.Add(this.PositionAccel);

            Color grayColor = this.dataGridPosition.BackColor;
            this.dataGridPosition.RowHeadersVisible = false;
            this.dataGridPosition.ColumnHeadersVisible = true;
            this.dataGridPosition.GridLineColor = grayColor;
            Program.HideNewRow(PositionData);
            this.dataGridPosition.DataSource = PositionData;
            this.dataGridPosition.TableStyles.Add(this.DataPositionGridTableStyle);

            foreach (DataGridColumnStyle ts in this.DataPositionGridTableStyle.GridColumnStyles)
            {
                if (ts.HeaderText == this.PositionNumber.ToString())
                {
                    ts.Width = (int)(55);
                }
                if (ts.HeaderText == this.PositionName.ToString())
                {
                    ts.Width = (int)(150);
                }
                if (ts.HeaderText == this.PositionSpeed.ToString())
                {
                    ts.Width = (int)(110);
                }
                if (ts.HeaderText == this.PositionTarget.ToString())
                {
                    ts.Width = (int)(110);
                }
                if (ts.HeaderText == this.PositionBand.ToString())
                {
                    ts.Width = (int)(90);
                }
                if (ts.HeaderText == this.PositionFlag.ToString())
                {
                    ts.Width = (int)(100);
                }
                if (ts.HeaderText == this.PositionCurrent.ToString())
                {
                    ts.Width = (int)(100);
                }
                if (ts.HeaderText == this.PositionAccel.ToString())
                {
                    ts.Width = (int)(100);
                }

            }

            // The table name is set before ReadXml loads the file into this table.
            PositionData.TableName = "Position";

            // load table epos positions
            string strRuntimeFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            // The file is looked up beside the executable: the folder of the first module of the
            // running assembly, joined with a backslash path separator.
            string strPositionFileName = (strRuntimeFilePath + "\\" + (string)"position.xml");
            if (System.IO.File.Exists(strPositionFileName))
            {
                // Clear drops any rows first, so reading the file replaces the rows instead of
                // adding to them. Without the file the table stays empty and the grid shows only
                // headers.
                PositionData.Clear();
                PositionData.ReadXml(strPositionFileName);
                this.dataGridPosition.Refresh();
            }

        }
        /// <summary>
        /// Adds the program numbers 1 to 31 as strings and preselects the first, so the combo has a
        /// SelectedItem from the start. A second call would add the numbers again.
        /// </summary>
        private void InitProgramNumberList()
        {
            for (int i=0;i<MP85ProgramList.Length;i++)
            {
                comboBoxMP85ProgramNumber.Items.Add(MP85ProgramList[i].ToString());
            }
            comboBoxMP85ProgramNumber.SelectedIndex = 0;
            
        }
        /// <summary>
        /// Builds the MP85 status table and binds it to dataGridMP85Status. It uses the same
        /// two-column layout as the IAI tables, with one row per MP85StateList entry numbered from
        /// 0.
        /// </summary>
        private void InitDataTableMP85Status()
        {
            this.DataMP85StatusGridTableStyle = new DataGridTableStyle();
            this.MP85Status = new System.Data.DataTable();
            this.MP85StatusNumber = new System.Data.DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            this.MP85StatusName = new System.Data.DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            MP85Status.Columns.Add(this.MP85StatusNumber);
            MP85Status.Columns.Add(this.MP85StatusName);
            
            Color grayColor = this.dataGridMP85Status.BackColor;
            this.dataGridMP85Status.RowHeadersVisible = false;
            this.dataGridMP85Status.ColumnHeadersVisible = true;
            this.dataGridMP85Status.GridLineColor = grayColor;
            Program.HideNewRow(MP85Status);
            this.dataGridMP85Status.DataSource = MP85Status;
            this.dataGridMP85Status.TableStyles.Add(this.DataMP85StatusGridTableStyle);

            foreach (DataGridColumnStyle ts in this.DataMP85StatusGridTableStyle.GridColumnStyles)
            {
                if (ts.HeaderText == this.MP85StatusNumber.ToString())
                {
                    ts.Width = (int)(80);
                }
                if (ts.HeaderText == this.MP85StatusName.ToString())
                {
                    ts.Width = (int)(150);
                }

            }

            for (int i = 0; i < MP85StateList.Length; i++)
            {
                this.MP85StatusRow = MP85Status.NewRow();
                // Row i gets number i and the state name at index i, so the grid order matches the
                // array order.
                this.MP85StatusRow[0] = i.ToString();
                this.MP85StatusRow[1] = MP85StateList[i];
                MP85Status.Rows.Add(this.MP85StatusRow);
            }

            MP85Status.TableName = "MP85 Status";
        }
        /// <summary>
        /// Builds the IAI input table in the same way as the IAI output table, from IAIInputList,
        /// and binds it to dataGridInputIAI.
        /// </summary>
        private void InitDataTableInputIAI()
        {
            this.DataInputIAIGridTableStyle = new DataGridTableStyle();
            this.InputIAI = new System.Data.DataTable();
            this.InputIAINumber = new System.Data.DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            this.InputIAIName = new System.Data.DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            InputIAI.Columns.Add(this.InputIAINumber);
            InputIAI.Columns.Add(this.InputIAIName);

            Color grayColor = this.dataGridInputIAI.BackColor;
            this.dataGridInputIAI.RowHeadersVisible = false;
            this.dataGridInputIAI.ColumnHeadersVisible = true;
            this.dataGridInputIAI.GridLineColor = grayColor;
            Program.HideNewRow(InputIAI);
            this.dataGridInputIAI.DataSource = InputIAI;
            this.dataGridInputIAI.TableStyles.Add(this.DataInputIAIGridTableStyle);

            foreach (DataGridColumnStyle ts in this.DataInputIAIGridTableStyle.GridColumnStyles)
            {
                if (ts.HeaderText == this.InputIAINumber.ToString())
                {
                    ts.Width = (int)(80);
                }
                if (ts.HeaderText == this.InputIAIName.ToString())
                {
                    ts.Width = (int)(150);
                }

            }

            for (int j = 0; j < IAIInputList.Length; j++)
            {
                this.InputIAIRow = InputIAI.NewRow();
                // Row j gets number j and name IAIInputList[j]; the rows are fixed, so this grid
                // is never empty.
                this.InputIAIRow[0] = j.ToString();
                this.InputIAIRow[1] = IAIInputList[j];
                InputIAI.Rows.Add(this.InputIAIRow);
            }

            InputIAI.TableName = "InputIAI";
        }
        /// <summary>
        /// Builds the PLC input table and binds it to dataGridInputPLC. Its rows come only from
        /// plc_input.xml beside the executable, so without that file the grid stays empty and
        /// dataGridInputPLC_Click does nothing.
        /// </summary>
        private void InitDataTableInput()
        {
            this.DataInputGridTableStyle = new DataGridTableStyle();
            this.InputData = new System.Data.DataTable();
            this.InputNumber = new System.Data.DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            this.InputName = new System.Data.DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            InputData.Columns.Add(this.InputNumber);
            InputData.Columns.Add(this.InputName);

            Color grayColor = this.dataGridInputPLC.BackColor;
            this.dataGridInputPLC.RowHeadersVisible = false;
            this.dataGridInputPLC.ColumnHeadersVisible = true;
            this.dataGridInputPLC.GridLineColor = grayColor;
            Program.HideNewRow(InputData);
            this.dataGridInputPLC.DataSource = InputData;
            this.dataGridInputPLC.TableStyles.Add(this.DataInputGridTableStyle);

            foreach (DataGridColumnStyle ts in this.DataInputGridTableStyle.GridColumnStyles)
            {
                if (ts.HeaderText == this.InputNumber.ToString())
                {
                    ts.Width = (int)(80);
                }
                if (ts.HeaderText == this.InputName.ToString())
                {
                    ts.Width = (int)(150);
                }

            }

            // The table name is set before the file below is read into the table.
            InputData.TableName = "InputPLC";

            // load table input plc1
            string strRuntimeFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            // Same lookup as for the position file: plc_input.xml in the executable's folder.
            string strINFileName = (strRuntimeFilePath + "\\" + (string)"plc_input.xml");
            if (System.IO.File.Exists(strINFileName))
            {
                // Rows are cleared first so the file's rows replace any existing ones; the click
                // handler reads the second column as the name to insert.
                InputData.Clear();
                InputData.ReadXml(strINFileName);
                this.dataGridInputPLC.Refresh();
            }

        }

        /// <summary>
        /// Builds the PLC output table exactly like the input table, but from plc_output.xml, and
        /// binds it to dataGridOutputPLC; it stays empty without that file.
        /// </summary>
        private void InitDataTableOutput()
        {
            this.DataOutputGridTableStyle = new DataGridTableStyle();
            this.OutputData = new System.Data.DataTable();
            this.OutputNumber = new System.Data.DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            this.OutputName = new System.Data.DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            OutputData.Columns.Add(this.OutputNumber);
            OutputData.Columns.Add(this.OutputName);

            Color grayColor = this.dataGridOutputPLC.BackColor;
            this.dataGridOutputPLC.RowHeadersVisible = false;
            this.dataGridOutputPLC.ColumnHeadersVisible = true;
            this.dataGridOutputPLC.GridLineColor = grayColor;
            Program.HideNewRow(OutputData);
            this.dataGridOutputPLC.DataSource = OutputData;
            this.dataGridOutputPLC.TableStyles.Add(this.DataOutputGridTableStyle);

            foreach (DataGridColumnStyle ts in this.DataOutputGridTableStyle.GridColumnStyles)
            {
                if (ts.HeaderText == this.OutputNumber.ToString())
                {
                    ts.Width = (int)(80);
                }
                if (ts.HeaderText == this.OutputName.ToString())
                {
                    ts.Width = (int)(150);
                }

            }

           OutputData.TableName = "OutputPLC";

            // load table output plc1
            string strRuntimeFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            // Output names are read from plc_output.xml in the executable's folder.
            string strOutFileName = (strRuntimeFilePath + "\\" + (string)"plc_output.xml");
            if (System.IO.File.Exists(strOutFileName))
            {
                OutputData.Clear();
                OutputData.ReadXml(strOutFileName);
                this.dataGridOutputPLC.Refresh();
            }

        }

        /// <summary>
        /// Builds the PLC timer table with Number, Name and Time columns and binds it to
        /// dataGridTimerPLC, filling it from plc_timer.xml when present. Only Name, column 1, is
        /// ever inserted into the equation; Time is shown only.
        /// </summary>
        private void InitDataTableTimer()
        {
            this.DataTimerGridTableStyle = new DataGridTableStyle();
            this.TimerData = new System.Data.DataTable();
            this.TimerNumber = new System.Data.DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            this.TimerName = new System.Data.DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            this.TimerTime = new System.Data.DataColumn(ResourceManager.Instance.GetString("Time"), typeof(string));
            TimerData.Columns.Add(this.TimerNumber);
            TimerData.Columns.Add(this.TimerName);
            TimerData.Columns.Add(this.TimerTime);

            Color grayColor = this.dataGridTimerPLC.BackColor;
            this.dataGridTimerPLC.RowHeadersVisible = false;
            this.dataGridTimerPLC.ColumnHeadersVisible = true;
            this.dataGridTimerPLC.GridLineColor = grayColor;
            Program.HideNewRow(TimerData);
            this.dataGridTimerPLC.DataSource = TimerData;
            this.dataGridTimerPLC.TableStyles.Add(this.DataTimerGridTableStyle);

            foreach (DataGridColumnStyle ts in this.DataTimerGridTableStyle.GridColumnStyles)
            {
                if (ts.HeaderText == this.TimerNumber.ToString())
                {
                    ts.Width = (int)(80);
                } 
                if (ts.HeaderText == this.TimerName.ToString())
                {
                    ts.Width = (int)(150);
                }
                if (ts.HeaderText == this.TimerTime.ToString())
                {
                    ts.Width = (int)(55);
                }              

            }

            TimerData.TableName = "TimerPLC";

            // load table timer plc1
            string strRuntimeFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            // Timer rows are read from plc_timer.xml in the executable's folder; without it the
            // timer grid is empty.
            string strTimerFileName = (strRuntimeFilePath + "\\" + (string)"plc_timer.xml");
            if (System.IO.File.Exists(strTimerFileName))
            {
                TimerData.Clear();
                TimerData.ReadXml(strTimerFileName);
                this.dataGridTimerPLC.Refresh();
            }

        }
 
        /// <summary>
        /// Sets up the mode-dependent controls, then all tables. In the action part the first
        /// template is preselected so ADD works at once. In the condition part the template combo,
        /// ADD and the two caret buttons are hidden, as that mode only appends at the end. Every
        /// grid click handler reads the tables built here, and this runs after the constructor has
        /// set mType.
        /// </summary>
        private void FormEquationEditor_Load(object sender, System.EventArgs e)
        {
            if (mType == 1)
            {   comboBoxAction.SelectedIndex = 0; }
            else
            {
                comboBoxAction.Visible = false;
                buttonAddAction.Visible = false;
                buttonCursorLeft.Visible = false;
                buttonCursorRight.Visible = false;
            }
            // Each Init call creates a new table and adds a new table style to its grid, so these
            // calls are meant to run once per form.
            InitDataTableInput();
            InitDataTableOutput();
            InitDataTableTimer();
            InitDataTableInputIAI();
            InitDataTableOutputIAI();
            PositionDataTableOutput();
            InitDataTableMP85Status();
            // Runs last; it leaves program number 1 selected.
            InitProgramNumberList();

        }

        /// <summary>
        /// Inserts the name of the tapped PLC input. The grid's current row number indexes
        /// InputData.Rows directly, so the grid must show the table in its own order. Nothing
        /// happens while the table is empty.
        /// </summary>
        private void dataGridInputPLC_Click(object sender, System.EventArgs e)
        {
            if (InputData.Rows.Count > 0)
            {
                if (mType == 1) // action part
                {
                    // Action part: insert at the caret, then set the caret just past the inserted
                    // name so the next tap continues from there. Example: text "A*" with the caret
                    // at 2 and name "B" gives "A*B" with the caret at 3.
                    int pos = textBoxEditor.SelectionStart;
                    string s = InputData.Rows[dataGridInputPLC.CurrentCell.RowNumber][1].ToString();
                    int l = s.Length;

                    textBoxEditor.Text = textBoxEditor.Text.Insert(pos, s);
                    textBoxEditor.SelectionStart = pos + l;
                    textBoxEditor.SelectionLength = 0;
                    textBoxEditor.Focus();
                }
                else  // condition part
                {
                    // Condition part: a name is appended only to an empty text or after '+', '*',
                    // '!' or '#', which keeps names separated by operators. A tap after a name is
                    // ignored without a message. Example: "IN_A*" takes "IN_B" to give
                    // "IN_A*IN_B", and a further tap leaves it unchanged.
                    if (textBoxEditor.Text.Length > 0)
                    {
                        if (textBoxEditor.Text.EndsWith("+") || textBoxEditor.Text.EndsWith("*") || textBoxEditor.Text.EndsWith("!") || textBoxEditor.Text.EndsWith("#"))
                        {
                            this.textBoxEditor.AppendText(InputData.Rows[dataGridInputPLC.CurrentCell.RowNumber][1].ToString());
                        }
                    }
                    else if (textBoxEditor.Text.Length == 0)
                    {
                        this.textBoxEditor.AppendText(InputData.Rows[dataGridInputPLC.CurrentCell.RowNumber][1].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as dataGridInputPLC_Click, applied to OutputData and dataGridOutputPLC; the
        /// name from column 1 goes in, never the number.
        /// </summary>
        private void dataGridOutputPLC_Click(object sender, System.EventArgs e)
        {
            if (OutputData.Rows.Count > 0)
            {
                if (mType == 1) // action part
                {
                    // Caret insert as in the input handler: the caret ends at pos plus the name's
                    // length, with no selection.
                    int pos = textBoxEditor.SelectionStart;
                    string s = OutputData.Rows[dataGridOutputPLC.CurrentCell.RowNumber][1].ToString();
                    int l = s.Length;

                    textBoxEditor.Text = textBoxEditor.Text.Insert(pos, s);
                    textBoxEditor.SelectionStart = pos+l;
                    textBoxEditor.SelectionLength = 0;
                    textBoxEditor.Focus();
                }
                else  // condition part
                {
                    if (textBoxEditor.Text.Length > 0)
                    {
                        // Only an empty text or a trailing operator accepts another output name.
                        if (textBoxEditor.Text.EndsWith("+") || textBoxEditor.Text.EndsWith("*") || textBoxEditor.Text.EndsWith("!") || textBoxEditor.Text.EndsWith("#"))
                        {
                            this.textBoxEditor.AppendText(OutputData.Rows[dataGridOutputPLC.CurrentCell.RowNumber][1].ToString());
                        }
                    }
                    else if (textBoxEditor.Text.Length == 0)
                    {
                        this.textBoxEditor.AppendText(OutputData.Rows[dataGridOutputPLC.CurrentCell.RowNumber][1].ToString());
                    }
                }

            }
        }

        /// <summary>
        /// Same rules as dataGridInputPLC_Click, applied to the timer table; the timer's Name, not
        /// its Time, is inserted.
        /// </summary>
        private void dataGridTimerPLC_Click(object sender, System.EventArgs e)
        {
            if (TimerData.Rows.Count > 0)
            {
                if (mType == 1) // action part
                {
                    int pos = textBoxEditor.SelectionStart;
                    string s = TimerData.Rows[dataGridTimerPLC.CurrentCell.RowNumber][1].ToString();
                    int l = s.Length;

                    textBoxEditor.Text = textBoxEditor.Text.Insert(pos, s);
                    textBoxEditor.SelectionStart = pos + l;
                    textBoxEditor.SelectionLength = 0;
                    textBoxEditor.Focus();
                }
                else  // condition part
                {
                    if (textBoxEditor.Text.Length > 0)
                    {
                        // A timer name is appended only after an operator or into an empty text.
                        if (textBoxEditor.Text.EndsWith("+") || textBoxEditor.Text.EndsWith("*") || textBoxEditor.Text.EndsWith("!") || textBoxEditor.Text.EndsWith("#"))
                        {
                            this.textBoxEditor.AppendText(TimerData.Rows[dataGridTimerPLC.CurrentCell.RowNumber][1].ToString());
                        }
                    }
                    else if (textBoxEditor.Text.Length == 0)
                    {
                        this.textBoxEditor.AppendText(TimerData.Rows[dataGridTimerPLC.CurrentCell.RowNumber][1].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Inserts '*' as AND. In the action part it goes in at the caret and the caret moves one
        /// place past it. In the condition part it is appended to the end whatever the text ends
        /// with, unlike the operand handlers.
        /// </summary>
        private void buttonAND_Click(object sender, System.EventArgs e)
        {
            if (mType == 1) // action part
            {
                int pos = textBoxEditor.SelectionStart;
                // One character, so the caret advances by exactly 1.
                string s = "*";
                int l = s.Length;

                textBoxEditor.Text = textBoxEditor.Text.Insert(pos, s);
                textBoxEditor.SelectionStart = pos+l;
                textBoxEditor.SelectionLength = 0;
                textBoxEditor.Focus();
            }
            else  // condition part
            {
                this.textBoxEditor.AppendText("*");
            }
        }

        /// <summary>
        /// Inserts '+' as OR, at the caret in the action part and appended to the end in the
        /// condition part, with the same caret handling as buttonAND_Click.
        /// </summary>
        private void buttonOR_Click(object sender, System.EventArgs e)
        {
            if (mType == 1) // action part
            {
                int pos = textBoxEditor.SelectionStart;
                string s = "+";
                int l = s.Length;

                textBoxEditor.Text = textBoxEditor.Text.Insert(pos, s);
                textBoxEditor.SelectionStart = pos + l;
                textBoxEditor.SelectionLength = 0;
                textBoxEditor.Focus();
            }
            else  // condition part
            {
                this.textBoxEditor.AppendText("+");
            }
        }

        /// <summary>
        /// Deletes according to the mode. In the action part it removes one character before the
        /// caret. In the condition part it removes one operator or one operand from the end. An
        /// empty text is left alone.
        /// </summary>
        private void buttonDel_Click(object sender, System.EventArgs e)
        {
            if (textBoxEditor.Text.Length > 0) 
            {
                string Text = textBoxEditor.Text;

                if (mType == 1) // action part
                {
                    // At position 0 there is nothing before the caret, so nothing is removed.
                    if (textBoxEditor.SelectionStart > 0)
                    {
                        // Example: "A*B" with the caret at 2 removes the '*' and leaves "AB" with
                        // the caret at 1.
                        int pos = textBoxEditor.SelectionStart;
                        textBoxEditor.Text = textBoxEditor.Text.Remove(textBoxEditor.SelectionStart - 1, 1);
                        textBoxEditor.SelectionStart = pos - 1;
                        textBoxEditor.SelectionLength = 0;
                        textBoxEditor.Focus();
                    }
                }
                else  // condition part
                {
                    // A trailing '*', '+' or '!' is removed on its own, one press per operator;
                    // for example "IN_A*" becomes "IN_A". A trailing '#' is not caught here and
                    // falls to the operand trimming below.
                    if (Text.EndsWith("*") || Text.EndsWith("+") || Text.EndsWith("!"))
                    {
                        Text = Text.Substring(0, Text.Length - 1);
                        textBoxEditor.Text = Text;
                        return;
                    }
                    // Otherwise the text is cut back to just after the latest '*', '+' or '!'.
                    // Only positions above 0 count, so a text whose only such character is at
                    // index 0, or which has none, is cleared. Example: "A*B+C" gives '+' at 3, '*'
                    // at 1 and '!' at -1, so the second branch keeps "A*B+".
                    if (Text.LastIndexOfAny(myChars) > 0)
                    {
                        int pos = Text.LastIndexOf("+");
                        int pos2 = Text.LastIndexOf("*");
                        int pos3 = Text.LastIndexOf("!");
                        // The largest of the three indices wins. At least one is above 0 here and
                        // two different characters cannot share a position, so exactly one branch
                        // applies.
                        if (pos2 > pos && pos2 > pos3)
                        {
                            Text = Text.Substring(0, pos2 + 1);
                            textBoxEditor.Text = Text;
                            return;
                        }
                        else if (pos > pos2 && pos > pos3)
                        {
                            Text = Text.Substring(0, pos + 1);
                            textBoxEditor.Text = Text;
                            return;
                        }
                        else
                        {
                            Text = Text.Substring(0, pos3 + 1);
                            textBoxEditor.Text = Text;
                            return;
                        }
                    }
                    else
                    {
                        // Reached with no cut point above index 0, for example "IN_A" or "!IN_A",
                        // which both leave an empty text.
                        textBoxEditor.Text = "";
                    }
                }
            }
        }
        /// <summary>
        /// Adds the template chosen in comboBoxAction as a new step, with ';' separating steps. The
        /// keyword up to its first '[' is kept and the placeholder text is dropped. An empty "[]"
        /// is always produced, and a second "[]" follows when the template has another bracket
        /// group.
        /// </summary>
        private void buttonAddAction_Click(object sender, System.EventArgs e)
        {
            // The separator is appended at the end of the text; an empty text gets no leading ';'.
            if (textBoxEditor.Text.Length > 0)
            {
                textBoxEditor.AppendText(";");
            }
            switch (comboBoxAction.SelectedIndex)
            {
                #region OUTPUT - OUTPUT.DX1[min.EYES].MAX*OUTPUT.DX2[min.EYE].Min + OUTPUT.Pusher[.IN]
                case 0: // output signal
                    // Example: "Output[Name][Condition]" has its first '[' at 6, so the command
                    // starts as "Output[" and the rest is "Name][Condition]".
                    string CommandString0 = ActionType[0].Substring(0, ActionType[0].IndexOf("[") + 1);
                    string TempString0 = ActionType[0].Substring(ActionType[0].IndexOf("[") + 1);
                    // The rest holds a second '[' at index 6, above 0, so the result is
                    // "Output[][]". A template such as "START_Timer[Name]" has no second '[' (-1)
                    // and yields "START_Timer[]".
                    int pos0 = TempString0.IndexOf("[");
                    CommandString0 += "]";
                    if (pos0 > 0)
                    {
                        CommandString0 += "[]";
                    }
                    // The command is inserted at SelectionStart, and the caret is not moved
                    // afterwards.
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString0);
                    break;
                #endregion OUTPUT - OUTPUT.DX1[min.EYES].MAX*OUTPUT.DX2[min.EYE].Min + OUTPUT.Pusher[.IN]
                #region SET_OUTPUT - Set IDO[25][16][On](a*b[min] + c*d[min])
                case 1: // SET IDO
                    // Same reduction: "SET_Output[Name][Condition]" becomes "SET_Output[][]".
                    string CommandString1 = ActionType[1].Substring(0, ActionType[1].IndexOf("[") + 1);
                    string TempString1 = ActionType[1].Substring(ActionType[1].IndexOf("[") + 1);
                    int pos1 = TempString1.IndexOf("[");
                    CommandString1 += "]";
                    if (pos1 > 0)
                    {
                        CommandString1 += "[]";
                    }
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString1);
                    break;
                #endregion
                #region RESET_OUTPUT - Reset IDO[25][16](a*b[min] + c*d[min])
                case 2: // RESET IDO
                    // Same reduction: "RESET_Output[Name][Condition]" becomes "RESET_Output[][]".
                    string CommandString2 = ActionType[2].Substring(0, ActionType[2].IndexOf("[") + 1);
                    string TempString2 = ActionType[2].Substring(ActionType[2].IndexOf("[") + 1);
                    int pos2 = TempString2.IndexOf("[");
                    CommandString2 += "]";
                    if (pos2 > 0)
                    {
                        CommandString2 += "[]";
                    }
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString2);
                    break;
                #endregion
                #region START_TIMER - START_Timer[LF_OFF_DELAY]
                case 3: // START_Timer
                    // No second bracket group, so this gives "START_Timer[]".
                    string CommandString3 = ActionType[3].Substring(0, ActionType[3].IndexOf("[") + 1);
                    string TempString3 = ActionType[3].Substring(ActionType[3].IndexOf("[") + 1);
                    int pos3 = TempString3.IndexOf("[");
                    CommandString3 += "]";
                    if (pos3 > 0)
                    {
                        CommandString3 += "[]";
                    }
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString3);
                    break;
                #endregion START_TIMER - START_Timer[LF_OFF_DELAY]
                #region START_NORMAL_MOVEMENT - START_Normal_Movement[1]
                case 4: // Movement
                    // No second bracket group, so this gives "START_Normal_Movement[]".
                    string CommandString4 = ActionType[4].Substring(0, ActionType[4].IndexOf("[") + 1);
                    string TempString4 = ActionType[4].Substring(ActionType[4].IndexOf("[") + 1);
                    int pos4 = TempString4.IndexOf("[");
                    CommandString4 += "]";
                    if (pos4 > 0)
                    {
                        CommandString4 += "[]";
                    }
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString4);
                    break;
                #endregion START_NORMAL_MOVEMENT - START_Normal_Movement[1]
                #region START_PUSH-MOTION_MOVEMENT - START_Push-motion_Movement[1]
                case 5: // Movement
                    // No second bracket group, so this gives "START_Push-motion_Movement[]".
                    string CommandString5 = ActionType[5].Substring(0, ActionType[5].IndexOf("[") + 1);
                    string TempString5 = ActionType[5].Substring(ActionType[5].IndexOf("[") + 1);
                    int pos5 = TempString5.IndexOf("[");
                    CommandString5 += "]";
                    if (pos5 > 0)
                    {
                        CommandString5 += "[]";
                    }
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString5);
                    break;
                #endregion START_PUSH-MOTION_MOVEMENT - START_Push-motion_Movement[1]
                #region START_FORCE_CONTROLLED_MOVEMENT - START_Force_Controled_Movement[50]
                case 6: // Movement
                    // No second bracket group, so this gives "START_Force_Controled_Movement[]".
                    string CommandString6 = ActionType[6].Substring(0, ActionType[6].IndexOf("[") + 1);
                    string TempString6 = ActionType[6].Substring(ActionType[6].IndexOf("[") + 1);
                    int pos6 = TempString6.IndexOf("[");
                    CommandString6 += "]";
                    if (pos6 > 0)
                    {
                        CommandString6 += "[]";
                    }
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString6);
                    break;
                #endregion START_FORCE_CONTROLLED_MOVEMENT - START_Force_Controled_Movement[50]
                #region START_MEASURING_CURVE - START_Measuring_Curve[1][]
                case 7: // Measuring Curve
                    // Gives "START_Measuring_Curve[][]"; a program number can then be placed in
                    // the first pair with buttonInsertProgramNumber_Click.
                    string CommandString7 = ActionType[7].Substring(0, ActionType[7].IndexOf("[") + 1);
                    string TempString7 = ActionType[7].Substring(ActionType[7].IndexOf("[") + 1);
                    int pos7 = TempString7.IndexOf("[");
                    CommandString7 += "]";
                    if (pos7 > 0)
                    {
                        CommandString7 += "[]";
                    }
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString7);
                    break;
                #endregion START_MEASURING_CURVE - START_Measuring_Curve[1][]
                #region STOP_MEASURING_CURVE - STOP_Measuring_Curve[][]
                case 8: // Measuring Curve
                    // Here the rest after the first '[' is "][Condition]" with '[' at 1, so the
                    // result is "STOP_Measuring_Curve[][]".
                    string CommandString8 = ActionType[8].Substring(0, ActionType[8].IndexOf("[") + 1);
                    string TempString8 = ActionType[8].Substring(ActionType[8].IndexOf("[") + 1);
                    int pos8 = TempString8.IndexOf("[");
                    CommandString8 += "]";
                    if (pos8 > 0)
                    {
                        CommandString8 += "[]";
                    }
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString8);
                    break;
                #endregion STOP_MEASURING_CURVE - STOP_Measuring_Curve[][]
                #region UPDATE_CURVE - UPDATE_Curve[]
                case 9: // Curve update
                    // Templates already in their final form are inserted unchanged, here
                    // "UPDATE_Curve[]".
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, ActionType[9]);
                    break;
                #endregion UPDATE_CURVE - UPDATE_Curve[]
                #region UPDATE_CURVE_TIME - UPDATE_Curve_Time[]
                case 10: // Curve update
                    // Inserted unchanged as "UPDATE_Curve_Time[]".
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, ActionType[10]);
                    break;
                #endregion UPDATE_CURVE_TIME - UPDATE_Curve_Time[]
                #region HOME_Drive - HOME_Drive[][]
                case 11: // Movement
                    // Rest "][Condition]" has '[' at 1, giving "HOME_Drive[][]".
                    string CommandString11 = ActionType[11].Substring(0, ActionType[11].IndexOf("[") + 1);
                    string TempString11 = ActionType[11].Substring(ActionType[11].IndexOf("[") + 1);
                    int pos11 = TempString11.IndexOf("[");
                    CommandString11 += "]";
                    if (pos11 > 0)
                    {
                        CommandString11 += "[]";
                    }
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString11);
                    break;
                #endregion HOME_Drive - HOME_Drive[][]
                #region ZERO_X - ZERO X
                case 12: // Zero
                    // Gives "ZERO_x[][]".
                    string CommandString12 = ActionType[12].Substring(0, ActionType[12].IndexOf("[") + 1);
                    string TempString12 = ActionType[12].Substring(ActionType[12].IndexOf("[") + 1);
                    int pos12 = TempString12.IndexOf("[");
                    CommandString12 += "]";
                    if (pos12 > 0)
                    {
                        CommandString12 += "[]";
                    }
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString12);
                    break;
                #endregion ZERO_X - ZERO X
                #region ZERO_Y - ZERO Y
                case 13: // Zero
                    // Gives "ZERO_y[][]".
                    string CommandString13 = ActionType[13].Substring(0, ActionType[13].IndexOf("[") + 1);
                    string TempString13 = ActionType[13].Substring(ActionType[13].IndexOf("[") + 1);
                    int pos13 = TempString13.IndexOf("[");
                    CommandString13 += "]";
                    if (pos13 > 0)
                    {
                        CommandString13 += "[]";
                    }
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, CommandString13);
                    break;
                #endregion ZERO_Y - ZERO Y
                #region AUTOZOOM - Autozoom
                case 14: // Autozoom
                    // Inserted unchanged as "AUTOZOOM[]".
                    textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, ActionType[14]);
                    break;
                #endregion AUTOZOOM - Autozoom
                // Reached for SelectedIndex -1, when nothing is chosen; only the ';' may have been
                // appended.
                default:
                    // cancel
                    break;
            }
        }

        /// <summary>
        /// Moves the caret one place left with no selection and gives focus back to the text box,
        /// so further edits continue there. At position 0 nothing changes.
        /// </summary>
        private void buttonCursorLeft_Click(object sender, System.EventArgs e)
        {
            if (textBoxEditor.SelectionStart > 0)
            {
                int pos = textBoxEditor.SelectionStart;
                textBoxEditor.SelectionStart = pos - 1;
                textBoxEditor.SelectionLength = 0;
                textBoxEditor.Focus();
            }

        }

        /// <summary>
        /// Moves the caret one place right, clears any selection and gives focus back to the text
        /// box.
        /// </summary>
        private void buttonCursorRight_Click(object sender, System.EventArgs e)
        {
            if (textBoxEditor.SelectionStart <= textBoxEditor.Text.Length)
            {
                int pos = textBoxEditor.SelectionStart;
                textBoxEditor.SelectionStart = pos + 1;
                textBoxEditor.SelectionLength = 0;
                textBoxEditor.Focus();
            }

        }

 

        /// <summary>
        /// Ctrl+E saves a bitmap of the screen named after the form's Name, giving
        /// "FormEquationEditor.bmp". KeyPreview is set, so the form sees the key even when a child
        /// control has focus. comboBoxAction is also wired to this handler.
        /// </summary>
        private void FormEquationEditor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == System.Windows.Forms.Keys.E)
            {
                Utility.ScreenShot.ScreenShot fx = new Utility.ScreenShot.ScreenShot();
                fx.Snapshot(this.Name.ToString() + ".bmp");
            }
        }

        /// <summary>
        /// Inserts the name of the tapped position row with the same mode rules as the other grids,
        /// with an empty-table check only in the condition part. In the action part, any exception while reading the
        /// row or inserting is logged and shown in a message box instead of leaving the click
        /// handler.
        /// </summary>
        private void dataGridPosition_Click(object sender, System.EventArgs e)
        {
            if (mType == 1) // action part
            {
                try
                {
                    int pos = textBoxEditor.SelectionStart;
                    string s = PositionData.Rows[dataGridPosition.CurrentCell.RowNumber][1].ToString();
                    int l = s.Length;

                    textBoxEditor.Text = textBoxEditor.Text.Insert(pos, s);
                    textBoxEditor.SelectionStart = pos + l;
                    textBoxEditor.SelectionLength = 0;
                    textBoxEditor.Focus();
                }
                catch (System.Exception err)
                {
                    // The log entry carries the form name and this method's name, and the box
                    // shows the exception message.
                    MyLogging.MyLogging.LogMyState(err, this.Name, "dataGridPosition_Click()");
                    MyMessageBox.MyMessageBox.ShowBox(err.Message, "dataGridPosition_Click()", false, Color.Maroon);
                }
            }
            else if (PositionData.Rows.Count > 0)  // condition part
            {
                // The condition path runs outside the try block and accepts a name only after an
                // operator or into an empty text.
                if (textBoxEditor.Text.Length > 0)
                {
                    if (textBoxEditor.Text.EndsWith("+") || textBoxEditor.Text.EndsWith("*") || textBoxEditor.Text.EndsWith("!") || textBoxEditor.Text.EndsWith("#"))
                    {
                        this.textBoxEditor.AppendText(PositionData.Rows[dataGridPosition.CurrentCell.RowNumber][1].ToString());
                    }
                }
                else if (textBoxEditor.Text.Length == 0)
                {
                    this.textBoxEditor.AppendText(PositionData.Rows[dataGridPosition.CurrentCell.RowNumber][1].ToString());
                }
            }
        }

        /// <summary>
        /// Same insert rules for the IAI output names. The table is always filled from
        /// IAIOutputList, and no empty check is made here.
        /// </summary>
        private void dataGridOutputIAI_Click(object sender, System.EventArgs e)
        {
            if (mType == 1) // action part
            {
                int pos = textBoxEditor.SelectionStart;
                string s = OutputIAI.Rows[dataGridOutputIAI.CurrentCell.RowNumber][1].ToString();
                int l = s.Length;

                textBoxEditor.Text = textBoxEditor.Text.Insert(pos, s);
                textBoxEditor.SelectionStart = pos + l;
                textBoxEditor.SelectionLength = 0;
                textBoxEditor.Focus();
            }
            else  // condition part
            {
                if (textBoxEditor.Text.Length > 0)
                {
                    // Only an empty text or a trailing operator accepts another IAI output name.
                    if (textBoxEditor.Text.EndsWith("+") || textBoxEditor.Text.EndsWith("*") || textBoxEditor.Text.EndsWith("!") || textBoxEditor.Text.EndsWith("#"))
                    {
                        this.textBoxEditor.AppendText(OutputIAI.Rows[dataGridOutputIAI.CurrentCell.RowNumber][1].ToString());
                    }
                }
                else if (textBoxEditor.Text.Length == 0)
                {
                    this.textBoxEditor.AppendText(OutputIAI.Rows[dataGridOutputIAI.CurrentCell.RowNumber][1].ToString());
                }
            }
        }

        /// <summary>
        /// Same insert rules for the MP85 state names, guarded by a row count check like the PLC
        /// grids.
        /// </summary>
        private void dataGridMP85Status_Click(object sender, System.EventArgs e)
        {
            if (MP85Status.Rows.Count > 0)
            {
                if (mType == 1) // action part
                {
                    int pos = textBoxEditor.SelectionStart;
                    string s = MP85Status.Rows[dataGridMP85Status.CurrentCell.RowNumber][1].ToString();
                    int l = s.Length;

                    textBoxEditor.Text = textBoxEditor.Text.Insert(pos, s);
                    textBoxEditor.SelectionStart = pos + l;
                    textBoxEditor.SelectionLength = 0;
                    textBoxEditor.Focus();
                }
                else  // condition part
                {
                    if (textBoxEditor.Text.Length > 0)
                    {
                        // A state name is appended only after an operator or into an empty text.
                        if (textBoxEditor.Text.EndsWith("+") || textBoxEditor.Text.EndsWith("*") || textBoxEditor.Text.EndsWith("!") || textBoxEditor.Text.EndsWith("#"))
                        {
                            this.textBoxEditor.AppendText(MP85Status.Rows[dataGridMP85Status.CurrentCell.RowNumber][1].ToString());
                        }
                    }
                    else if (textBoxEditor.Text.Length == 0)
                    {
                        this.textBoxEditor.AppendText(MP85Status.Rows[dataGridMP85Status.CurrentCell.RowNumber][1].ToString());
                    }
               }

            }
        }

        /// <summary>
        /// Inserts '!' for NOT, at the caret in the action part. In the condition part it is
        /// appended, and since '!' is one of the operators the grid handlers accept before a name,
        /// the next tapped name attaches after it.
        /// </summary>
        private void buttonNOT_Click(object sender, System.EventArgs e)
        {
            if (mType == 1) // action part
            {
                int pos = textBoxEditor.SelectionStart;
                string s = "!";
                int l = s.Length;

                textBoxEditor.Text = textBoxEditor.Text.Insert(pos, s);
                textBoxEditor.SelectionStart = pos + l;
                textBoxEditor.SelectionLength = 0;
                textBoxEditor.Focus();
            }
            else  // condition part
            {
                this.textBoxEditor.AppendText("!");
            }
       }

        /// <summary>
        /// Same insert rules for the IAI input names, taken from the fixed IAIInputList rows.
        /// </summary>
        private void dataGridInputIAI_Click(object sender, System.EventArgs e)
        {
            if (mType == 1) // action part
            {
                int pos = textBoxEditor.SelectionStart;
                string s = InputIAI.Rows[dataGridInputIAI.CurrentCell.RowNumber][1].ToString();
                int l = s.Length;

                textBoxEditor.Text = textBoxEditor.Text.Insert(pos, s);
                textBoxEditor.SelectionStart = pos + l;
                textBoxEditor.SelectionLength = 0;
                textBoxEditor.Focus();
            }
            else  // condition part
            {
                if (textBoxEditor.Text.Length > 0)
                {
                    // Only an empty text or a trailing operator accepts another IAI input name.
                    if (textBoxEditor.Text.EndsWith("+") || textBoxEditor.Text.EndsWith("*") || textBoxEditor.Text.EndsWith("!") || textBoxEditor.Text.EndsWith("#"))
                    {
                        this.textBoxEditor.AppendText(InputIAI.Rows[dataGridInputIAI.CurrentCell.RowNumber][1].ToString());
                    }
                }
                else if (textBoxEditor.Text.Length == 0)
                {
                    this.textBoxEditor.AppendText(InputIAI.Rows[dataGridInputIAI.CurrentCell.RowNumber][1].ToString());
                }
            }
        }
        /// <summary>
        /// Inserts the selected program number at the caret, and only when the caret stands one
        /// character after "START_Measuring_Curve", which is 21 characters long. Example: in
        /// "START_Measuring_Curve[][]" the caret at 22 sits inside the first brackets, the 21
        /// characters from index 0 match, and choosing 5 gives "START_Measuring_Curve[5][]".
        /// Elsewhere the tap is ignored, whatever mType is.
        /// </summary>
        private void buttonInsertProgramNumber_Click(object sender, System.EventArgs e)
        {
            string Text = textBoxEditor.Text;

            // The >= 22 test keeps the start index of Substring from going negative; the compared
            // span ends just before the character in front of the caret.
            if (textBoxEditor.SelectionStart >= 22 && Text.Substring(textBoxEditor.SelectionStart - 22, 21) == "START_Measuring_Curve") // action part
            {
                textBoxEditor.Text = textBoxEditor.Text.Insert(textBoxEditor.SelectionStart, comboBoxMP85ProgramNumber.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Inserts '#', the edge marker. As with the other operators it goes in at the caret in the
        /// action part and is appended in the condition part. There a following name is accepted by
        /// the grid handlers.
        /// </summary>
        private void buttonEdge_Click(object sender, System.EventArgs e)
        {
            if (mType == 1) // action part
            {
                int pos = textBoxEditor.SelectionStart;
                string s = "#";
                int l = s.Length;

                textBoxEditor.Text = textBoxEditor.Text.Insert(pos, s);
                textBoxEditor.SelectionStart = pos + l;
                textBoxEditor.SelectionLength = 0;
                textBoxEditor.Focus();
            }
            else  // condition part
            {
                this.textBoxEditor.AppendText("#");
            }

        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
            // components is disposed only on an explicit Dispose and only when it exists; the base
            // call, which disposes the form and its controls, is made in both cases.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.textBoxEditor = new OpenNETCF.Windows.Forms.TextBox2();
            this.buttonEquationCancel = new System.Windows.Forms.Button();
            this.buttonEquationOK = new System.Windows.Forms.Button();
            this.dataGridInputPLC = new System.Windows.Forms.DataGrid();
            this.dataGridOutputPLC = new System.Windows.Forms.DataGrid();
            this.dataGridTimerPLC = new System.Windows.Forms.DataGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonEdge = new System.Windows.Forms.Button();
            this.buttonNOT = new System.Windows.Forms.Button();
            this.buttonAddAction = new System.Windows.Forms.Button();
            this.comboBoxAction = new System.Windows.Forms.ComboBox();
            this.buttonOR = new System.Windows.Forms.Button();
            this.buttonAND = new System.Windows.Forms.Button();
            this.buttonDel = new System.Windows.Forms.Button();
            this.buttonCursorRight = new System.Windows.Forms.Button();
            this.buttonCursorLeft = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBoxMP85ProgramNumber = new OpenNETCF.Windows.Forms.GroupBox();
            this.comboBoxMP85ProgramNumber = new System.Windows.Forms.ComboBox();
            this.buttonInsertProgramNumber = new System.Windows.Forms.Button();
            this.dataGridMP85Status = new System.Windows.Forms.DataGrid();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGridPosition = new System.Windows.Forms.DataGrid();
            this.dataGridOutputIAI = new System.Windows.Forms.DataGrid();
            this.dataGridInputIAI = new System.Windows.Forms.DataGrid();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBoxMP85ProgramNumber.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxEditor
            // 
            this.textBoxEditor.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxEditor.CharacterCasing = OpenNETCF.Windows.Forms.CharacterCasing.Normal;
            this.textBoxEditor.Font = new System.Drawing.Font("Tahoma", 21.75F, System.Drawing.FontStyle.Regular);
            this.textBoxEditor.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxEditor.Location = new System.Drawing.Point(3, 302);
            this.textBoxEditor.Multiline = true;
            this.textBoxEditor.Name = "textBoxEditor";
            this.textBoxEditor.Size = new System.Drawing.Size(794, 79);
            this.textBoxEditor.TabIndex = 88;
            // 
            // buttonEquationCancel
            // 
            this.buttonEquationCancel.Location = new System.Drawing.Point(718, 432);
            this.buttonEquationCancel.Name = "buttonEquationCancel";
            this.buttonEquationCancel.Size = new System.Drawing.Size(79, 45);
            this.buttonEquationCancel.TabIndex = 90;
            this.buttonEquationCancel.Text = "*Cancel";
            // 
            // buttonEquationOK
            // 
            this.buttonEquationOK.Location = new System.Drawing.Point(718, 384);
            this.buttonEquationOK.Name = "buttonEquationOK";
            this.buttonEquationOK.Size = new System.Drawing.Size(79, 45);
            this.buttonEquationOK.TabIndex = 89;
            this.buttonEquationOK.Text = "*OK";
            // 
            // dataGridInputPLC
            // 
            this.dataGridInputPLC.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGridInputPLC.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGridInputPLC.Location = new System.Drawing.Point(3, 3);
            this.dataGridInputPLC.Name = "dataGridInputPLC";
            this.dataGridInputPLC.Size = new System.Drawing.Size(235, 172);
            this.dataGridInputPLC.TabIndex = 91;
            this.dataGridInputPLC.Click += new System.EventHandler(this.dataGridInputPLC_Click);
            // 
            // dataGridOutputPLC
            // 
            this.dataGridOutputPLC.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGridOutputPLC.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGridOutputPLC.Location = new System.Drawing.Point(244, 3);
            this.dataGridOutputPLC.Name = "dataGridOutputPLC";
            this.dataGridOutputPLC.Size = new System.Drawing.Size(235, 254);
            this.dataGridOutputPLC.TabIndex = 92;
            this.dataGridOutputPLC.Click += new System.EventHandler(this.dataGridOutputPLC_Click);
            // 
            // dataGridTimerPLC
            // 
            this.dataGridTimerPLC.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGridTimerPLC.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGridTimerPLC.Location = new System.Drawing.Point(485, 3);
            this.dataGridTimerPLC.Name = "dataGridTimerPLC";
            this.dataGridTimerPLC.Size = new System.Drawing.Size(291, 172);
            this.dataGridTimerPLC.TabIndex = 93;
            this.dataGridTimerPLC.Click += new System.EventHandler(this.dataGridTimerPLC_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Navy;
            this.panel1.Controls.Add(this.buttonEdge);
            this.panel1.Controls.Add(this.buttonNOT);
            this.panel1.Controls.Add(this.buttonAddAction);
            this.panel1.Controls.Add(this.comboBoxAction);
            this.panel1.Controls.Add(this.buttonOR);
            this.panel1.Controls.Add(this.buttonAND);
            this.panel1.Location = new System.Drawing.Point(3, 384);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(542, 93);
            // 
            // buttonEdge
            // 
            this.buttonEdge.Location = new System.Drawing.Point(5, 4);
            this.buttonEdge.Name = "buttonEdge";
            this.buttonEdge.Size = new System.Drawing.Size(105, 45);
            this.buttonEdge.TabIndex = 7;
            this.buttonEdge.Text = "EDGE";
            this.buttonEdge.Click += new System.EventHandler(this.buttonEdge_Click);
            // 
            // buttonNOT
            // 
            this.buttonNOT.Location = new System.Drawing.Point(112, 4);
            this.buttonNOT.Name = "buttonNOT";
            this.buttonNOT.Size = new System.Drawing.Size(105, 45);
            this.buttonNOT.TabIndex = 6;
            this.buttonNOT.Text = "NOT";
            this.buttonNOT.Click += new System.EventHandler(this.buttonNOT_Click);
            // 
            // buttonAddAction
            // 
            this.buttonAddAction.Location = new System.Drawing.Point(433, 4);
            this.buttonAddAction.Name = "buttonAddAction";
            this.buttonAddAction.Size = new System.Drawing.Size(105, 45);
            this.buttonAddAction.TabIndex = 4;
            this.buttonAddAction.Text = "ADD";
            this.buttonAddAction.Click += new System.EventHandler(this.buttonAddAction_Click);
            // 
            // comboBoxAction
            // 
            this.comboBoxAction.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.comboBoxAction.Location = new System.Drawing.Point(1, 56);
            this.comboBoxAction.Name = "comboBoxAction";
            this.comboBoxAction.Size = new System.Drawing.Size(538, 29);
            this.comboBoxAction.TabIndex = 3;
            this.comboBoxAction.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormEquationEditor_KeyDown);
            // 
            // buttonOR
            // 
            this.buttonOR.Location = new System.Drawing.Point(326, 4);
            this.buttonOR.Name = "buttonOR";
            this.buttonOR.Size = new System.Drawing.Size(105, 45);
            this.buttonOR.TabIndex = 1;
            this.buttonOR.Text = "OR";
            this.buttonOR.Click += new System.EventHandler(this.buttonOR_Click);
            // 
            // buttonAND
            // 
            this.buttonAND.Location = new System.Drawing.Point(219, 4);
            this.buttonAND.Name = "buttonAND";
            this.buttonAND.Size = new System.Drawing.Size(105, 45);
            this.buttonAND.TabIndex = 0;
            this.buttonAND.Text = "AND";
            this.buttonAND.Click += new System.EventHandler(this.buttonAND_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.Location = new System.Drawing.Point(551, 432);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new System.Drawing.Size(161, 45);
            this.buttonDel.TabIndex = 2;
            this.buttonDel.Text = "Delete";
            this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
            // 
            // buttonCursorRight
            // 
            this.buttonCursorRight.Location = new System.Drawing.Point(633, 384);
            this.buttonCursorRight.Name = "buttonCursorRight";
            this.buttonCursorRight.Size = new System.Drawing.Size(79, 45);
            this.buttonCursorRight.TabIndex = 5;
            this.buttonCursorRight.Text = ">";
            this.buttonCursorRight.Click += new System.EventHandler(this.buttonCursorRight_Click);
            // 
            // buttonCursorLeft
            // 
            this.buttonCursorLeft.Location = new System.Drawing.Point(551, 384);
            this.buttonCursorLeft.Name = "buttonCursorLeft";
            this.buttonCursorLeft.Size = new System.Drawing.Size(79, 45);
            this.buttonCursorLeft.TabIndex = 94;
            this.buttonCursorLeft.Text = "<";
            this.buttonCursorLeft.Click += new System.EventHandler(this.buttonCursorLeft_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(794, 298);
            this.tabControl1.TabIndex = 96;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Desktop;
            this.tabPage1.Controls.Add(this.dataGridInputPLC);
            this.tabPage1.Controls.Add(this.dataGridOutputPLC);
            this.tabPage1.Controls.Add(this.dataGridTimerPLC);
            this.tabPage1.Location = new System.Drawing.Point(4, 34);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(786, 260);
            this.tabPage1.Text = "MP85A 1/2";
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Desktop;
            this.tabPage3.Controls.Add(this.groupBoxMP85ProgramNumber);
            this.tabPage3.Controls.Add(this.dataGridMP85Status);
            this.tabPage3.Location = new System.Drawing.Point(4, 34);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(786, 260);
            this.tabPage3.Text = "MP85A 2/2";
            // 
            // groupBoxMP85ProgramNumber
            // 
            this.groupBoxMP85ProgramNumber.BackColor = System.Drawing.Color.Navy;
            this.groupBoxMP85ProgramNumber.Controls.Add(this.comboBoxMP85ProgramNumber);
            this.groupBoxMP85ProgramNumber.Controls.Add(this.buttonInsertProgramNumber);
            this.groupBoxMP85ProgramNumber.ForeColor = System.Drawing.Color.White;
            this.groupBoxMP85ProgramNumber.Location = new System.Drawing.Point(244, 3);
            this.groupBoxMP85ProgramNumber.Name = "groupBoxMP85ProgramNumber";
            this.groupBoxMP85ProgramNumber.Size = new System.Drawing.Size(172, 129);
            this.groupBoxMP85ProgramNumber.TabIndex = 95;
            this.groupBoxMP85ProgramNumber.Text = "MP85A prog number";
            // 
            // comboBoxMP85ProgramNumber
            // 
            this.comboBoxMP85ProgramNumber.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.comboBoxMP85ProgramNumber.Location = new System.Drawing.Point(34, 23);
            this.comboBoxMP85ProgramNumber.Name = "comboBoxMP85ProgramNumber";
            this.comboBoxMP85ProgramNumber.Size = new System.Drawing.Size(100, 42);
            this.comboBoxMP85ProgramNumber.TabIndex = 93;
            // 
            // buttonInsertProgramNumber
            // 
            this.buttonInsertProgramNumber.Location = new System.Drawing.Point(34, 71);
            this.buttonInsertProgramNumber.Name = "buttonInsertProgramNumber";
            this.buttonInsertProgramNumber.Size = new System.Drawing.Size(99, 50);
            this.buttonInsertProgramNumber.TabIndex = 94;
            this.buttonInsertProgramNumber.Text = "Insert";
            this.buttonInsertProgramNumber.Click += new System.EventHandler(this.buttonInsertProgramNumber_Click);
            // 
            // dataGridMP85Status
            // 
            this.dataGridMP85Status.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGridMP85Status.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGridMP85Status.Location = new System.Drawing.Point(3, 3);
            this.dataGridMP85Status.Name = "dataGridMP85Status";
            this.dataGridMP85Status.Size = new System.Drawing.Size(235, 254);
            this.dataGridMP85Status.TabIndex = 92;
            this.dataGridMP85Status.Click += new System.EventHandler(this.dataGridMP85Status_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Desktop;
            this.tabPage2.Controls.Add(this.dataGridPosition);
            this.tabPage2.Controls.Add(this.dataGridOutputIAI);
            this.tabPage2.Controls.Add(this.dataGridInputIAI);
            this.tabPage2.Location = new System.Drawing.Point(4, 34);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(786, 260);
            this.tabPage2.Text = "IAI Drive";
            // 
            // dataGridPosition
            // 
            this.dataGridPosition.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGridPosition.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGridPosition.Location = new System.Drawing.Point(485, 3);
            this.dataGridPosition.Name = "dataGridPosition";
            this.dataGridPosition.Size = new System.Drawing.Size(298, 254);
            this.dataGridPosition.TabIndex = 94;
            this.dataGridPosition.Click += new System.EventHandler(this.dataGridPosition_Click);
            // 
            // dataGridOutputIAI
            // 
            this.dataGridOutputIAI.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGridOutputIAI.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGridOutputIAI.Location = new System.Drawing.Point(244, 3);
            this.dataGridOutputIAI.Name = "dataGridOutputIAI";
            this.dataGridOutputIAI.Size = new System.Drawing.Size(235, 254);
            this.dataGridOutputIAI.TabIndex = 93;
            this.dataGridOutputIAI.Click += new System.EventHandler(this.dataGridOutputIAI_Click);
            // 
            // dataGridInputIAI
            // 
            this.dataGridInputIAI.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGridInputIAI.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGridInputIAI.Location = new System.Drawing.Point(3, 3);
            this.dataGridInputIAI.Name = "dataGridInputIAI";
            this.dataGridInputIAI.Size = new System.Drawing.Size(235, 254);
            this.dataGridInputIAI.TabIndex = 92;
            this.dataGridInputIAI.Click += new System.EventHandler(this.dataGridInputIAI_Click);
            // 
            // FormEquationEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonCursorLeft);
            this.Controls.Add(this.buttonCursorRight);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonDel);
            this.Controls.Add(this.buttonEquationCancel);
            this.Controls.Add(this.buttonEquationOK);
            this.Controls.Add(this.textBoxEditor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Name = "FormEquationEditor";
            this.Text = "FormEquationEditor";
            this.Load += new System.EventHandler(this.FormEquationEditor_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormEquationEditor_KeyDown);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.groupBoxMP85ProgramNumber.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
