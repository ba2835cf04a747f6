/*
 * Builds three editable tables of controller signal names (inputs, outputs with a system flag,
 * timers with a time value), shows them in grids, and lets the user rename an entry by tapping its
 * row. On load, the form creates each DataTable with localized column names and default rows,
 * binds it to its grid, and then replaces those rows from an XML file in the program folder when
 * that file exists. Tapping a row opens FormInputOutputToEdit, and on OK the edited values are
 * written back into the same table row. The Save and Load buttons write and re-read the three XML
 * files, and Ctrl+E takes a snapshot of the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using CompactFramework.Utilities.Localization;

namespace SELDAVIK.EASYMonitor
{
	public class FormInputOutputPLC : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		#region My Code
		private System.Windows.Forms.Panel panelInput;
		private System.Windows.Forms.DataGrid dataGridInputPLC;
		private System.Windows.Forms.Label labelInputPLC;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelOutputPLC;
		private System.Windows.Forms.DataGrid dataGridOutputPLC;
		private System.Windows.Forms.Button buttonClosePLCIO;
		private System.Windows.Forms.Button buttonLoadI;
		private System.Windows.Forms.Button buttonSaveO;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label labelTimerPLC;
		private System.Windows.Forms.DataGrid dataGridTimerPLC;
		/// <summary>
		/// Created in InitDataTableInput, bound to dataGridInputPLC, refilled by LoadI and written
		/// by buttonSaveO_Click, so every step works on this one instance rather than a copy.
		/// </summary>
		private System.Data.DataTable InputData;
		private System.Windows.Forms.DataGridTableStyle DataInputGridTableStyle;
		private System.Data.DataColumn InputNumber;
		private System.Data.DataColumn InputName;
		/// <summary>
		/// Scratch row reused by the fill loop; after loading, it still refers to the last default
		/// row added.
		/// </summary>
		private System.Data.DataRow InputRow;
		private System.Data.DataTable OutputData;
		private System.Windows.Forms.DataGridTableStyle DataOutputGridTableStyle;
		private System.Data.DataColumn OutputNumber;
		private System.Data.DataColumn OutputName;
		private System.Data.DataColumn OutputSystem;
		private System.Data.DataRow OutputRow;
		private System.Data.DataTable TimerData;
		private System.Windows.Forms.DataGridTableStyle DataTimerGridTableStyle;
		private System.Data.DataColumn TimerNumber;
		private System.Data.DataColumn TimerName;
		private System.Data.DataColumn TimerTime;
		private System.Data.DataRow TimerRow;
		private FormMain frmParent;
		/// <summary>
		/// Shown during the load and save work and hidden again afterwards.
		/// </summary>
		private MyWaitCursor mWaitCursor;
		#endregion My Code
		/// <summary>
		/// Release the resources used by the Form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so it can still be null here.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for the Form Designer support.
		/// Do not change the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panelInput = new System.Windows.Forms.Panel();
            this.labelInputPLC = new System.Windows.Forms.Label();
            this.dataGridInputPLC = new System.Windows.Forms.DataGrid();
            this.buttonLoadI = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelOutputPLC = new System.Windows.Forms.Label();
            this.dataGridOutputPLC = new System.Windows.Forms.DataGrid();
            this.buttonSaveO = new System.Windows.Forms.Button();
            this.buttonClosePLCIO = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelTimerPLC = new System.Windows.Forms.Label();
            this.dataGridTimerPLC = new System.Windows.Forms.DataGrid();
            this.panelInput.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelInput
            // 
            this.panelInput.BackColor = System.Drawing.Color.Navy;
            this.panelInput.Controls.Add(this.labelInputPLC);
            this.panelInput.Controls.Add(this.dataGridInputPLC);
            this.panelInput.Location = new System.Drawing.Point(2, 3);
            this.panelInput.Name = "panelInput";
            this.panelInput.Size = new System.Drawing.Size(388, 366);
            // 
            // labelInputPLC
            // 
            this.labelInputPLC.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelInputPLC.ForeColor = System.Drawing.Color.White;
            this.labelInputPLC.Location = new System.Drawing.Point(3, 0);
            this.labelInputPLC.Name = "labelInputPLC";
            this.labelInputPLC.Size = new System.Drawing.Size(235, 32);
            this.labelInputPLC.Text = "*Input PLC";
            // 
            // dataGridInputPLC
            // 
            this.dataGridInputPLC.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGridInputPLC.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGridInputPLC.Location = new System.Drawing.Point(3, 35);
            this.dataGridInputPLC.Name = "dataGridInputPLC";
            this.dataGridInputPLC.Size = new System.Drawing.Size(382, 172);
            this.dataGridInputPLC.TabIndex = 0;
            this.dataGridInputPLC.Click += new System.EventHandler(this.dataGridInputPLC_Click);
            // 
            // buttonLoadI
            // 
            this.buttonLoadI.Location = new System.Drawing.Point(420, 419);
            this.buttonLoadI.Name = "buttonLoadI";
            this.buttonLoadI.Size = new System.Drawing.Size(110, 57);
            this.buttonLoadI.TabIndex = 92;
            this.buttonLoadI.Text = "*Load";
            this.buttonLoadI.Click += new System.EventHandler(this.buttonLoadI_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Navy;
            this.panel1.Controls.Add(this.labelOutputPLC);
            this.panel1.Controls.Add(this.dataGridOutputPLC);
            this.panel1.Location = new System.Drawing.Point(394, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(388, 366);
            // 
            // labelOutputPLC
            // 
            this.labelOutputPLC.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelOutputPLC.ForeColor = System.Drawing.Color.White;
            this.labelOutputPLC.Location = new System.Drawing.Point(3, 0);
            this.labelOutputPLC.Name = "labelOutputPLC";
            this.labelOutputPLC.Size = new System.Drawing.Size(237, 32);
            this.labelOutputPLC.Text = "*Output PLC";
            // 
            // dataGridOutputPLC
            // 
            this.dataGridOutputPLC.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGridOutputPLC.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGridOutputPLC.Location = new System.Drawing.Point(3, 35);
            this.dataGridOutputPLC.Name = "dataGridOutputPLC";
            this.dataGridOutputPLC.Size = new System.Drawing.Size(382, 255);
            this.dataGridOutputPLC.TabIndex = 0;
            this.dataGridOutputPLC.Click += new System.EventHandler(this.dataGridOutputPLC_CurrentCellChanged);
            // 
            // buttonSaveO
            // 
            this.buttonSaveO.Location = new System.Drawing.Point(536, 419);
            this.buttonSaveO.Name = "buttonSaveO";
            this.buttonSaveO.Size = new System.Drawing.Size(110, 57);
            this.buttonSaveO.TabIndex = 94;
            this.buttonSaveO.Text = "*Save";
            this.buttonSaveO.Click += new System.EventHandler(this.buttonSaveO_Click);
            // 
            // buttonClosePLCIO
            // 
            this.buttonClosePLCIO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClosePLCIO.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClosePLCIO.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonClosePLCIO.Location = new System.Drawing.Point(652, 419);
            this.buttonClosePLCIO.Name = "buttonClosePLCIO";
            this.buttonClosePLCIO.Size = new System.Drawing.Size(144, 57);
            this.buttonClosePLCIO.TabIndex = 87;
            this.buttonClosePLCIO.Text = "_buttonClosePLCIO";
            this.buttonClosePLCIO.Click += new System.EventHandler(this.buttonClosePLCIO_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(793, 410);
            this.tabControl1.TabIndex = 96;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panelInput);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 34);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(785, 372);
            this.tabPage1.Text = "MP85A";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Location = new System.Drawing.Point(4, 34);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(785, 372);
            this.tabPage2.Text = "GK7000";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Navy;
            this.panel2.Controls.Add(this.labelTimerPLC);
            this.panel2.Controls.Add(this.dataGridTimerPLC);
            this.panel2.Location = new System.Drawing.Point(0, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(388, 366);
            // 
            // labelTimerPLC
            // 
            this.labelTimerPLC.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelTimerPLC.ForeColor = System.Drawing.Color.White;
            this.labelTimerPLC.Location = new System.Drawing.Point(3, 0);
            this.labelTimerPLC.Name = "labelTimerPLC";
            this.labelTimerPLC.Size = new System.Drawing.Size(291, 32);
            this.labelTimerPLC.Text = "*Timer PLC";
            // 
            // dataGridTimerPLC
            // 
            this.dataGridTimerPLC.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGridTimerPLC.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGridTimerPLC.Location = new System.Drawing.Point(3, 35);
            this.dataGridTimerPLC.Name = "dataGridTimerPLC";
            this.dataGridTimerPLC.Size = new System.Drawing.Size(382, 172);
            this.dataGridTimerPLC.TabIndex = 0;
            this.dataGridTimerPLC.Click += new System.EventHandler(this.dataGridTimerPLC_CurrentCellChanged);
            // 
            // FormInputOutputPLC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.buttonSaveO);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonLoadI);
            this.Controls.Add(this.buttonClosePLCIO);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormInputOutputPLC";
            this.Text = "FormInputOutputPLC";
            this.Load += new System.EventHandler(this.FormInputOutputPLC_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormInputOutputPLC_KeyDown);
            this.panelInput.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
 
		
		public FormInputOutputPLC()
		{			
			InitializeComponent();
			mWaitCursor = new MyWaitCursor();
			// These localized texts overwrite the designer's placeholder texts, so this must run
			// after InitializeComponent.
			buttonLoadI.Text = ResourceManager.Instance.GetString("Load");
			buttonSaveO.Text = ResourceManager.Instance.GetString("Save");
			buttonClosePLCIO.Text = ResourceManager.Instance.GetString("buttonClose");
			labelInputPLC.Text = ResourceManager.Instance.GetString("labelInputPLC");
			labelOutputPLC.Text = ResourceManager.Instance.GetString("labelOutputPLC");
			labelTimerPLC.Text = ResourceManager.Instance.GetString("labelTimerPLC");
		}

		private void InitDataTableInput()
		{
			// Errors are logged and shown instead of rethrown, so the form still opens and LoadI
			// still runs even if this table could not be built.
			try
			{
				DataInputGridTableStyle = new DataGridTableStyle();

				InputData = new System.Data.DataTable();

				// Declare DataColumn and DataRow variables.
				InputNumber = new DataColumn(ResourceManager.Instance.GetString("Number"),typeof (string));
				// Column names come from resources, so they serve both as grid headers and as the
				// element names in the saved XML.
				InputName = new DataColumn(ResourceManager.Instance.GetString("Name"),typeof(string));
				
		
				
					// Add the new DataColumn objects to the DataTable.
					InputData.Columns.Add(InputNumber);
					InputData.Columns.Add(InputName);
				
				// Set up the DataGrid
				dataGridInputPLC.RowHeadersVisible = false;
				dataGridInputPLC.ColumnHeadersVisible = true;
				dataGridInputPLC.GridLineColor = dataGridInputPLC.BackColor;
				Program.HideNewRow(InputData);
				// The grid binds directly to the table, so row edits made in the click handler
				// show up without rebinding.
				dataGridInputPLC.DataSource = InputData;

				dataGridInputPLC.TableStyles.Add(DataInputGridTableStyle); 

				// Column widths are matched to column styles by comparing header text with the
				// column's name. The widths 80 + 296 = 376 fit inside the grid's 382 pixel width.
				foreach(DataGridColumnStyle dg in this.DataInputGridTableStyle.GridColumnStyles)
				{                                                               
					if (dg.HeaderText == InputNumber.ToString())
					{
						dg.Width = 80; 
					}
					if (dg.HeaderText == InputName.ToString())
					{
						dg.Width = 296 ; 
					}
				}
			
				// Set up the datatable.
				int loop1;
				// Rows 1 to 5 get Number "1" to "5" and Name "Input1" to "Input5". These defaults
				// stay if no saved file exists.
				for(loop1 = 1;loop1 <= 5;loop1++)
				{					
					InputRow = InputData.NewRow();
					
					// The DataTable is created and dataview with grid.
					InputRow[InputNumber] = loop1.ToString();
					InputRow[InputName] = ("Input" + loop1.ToString());

					InputData.Rows.Add(InputRow);
				}

				// WriteXml and ReadXml use the table name for the row elements, so the name must
				// be set before any save or load.
				InputData.TableName = "InputPLC";
			}
			catch (Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"InitDataTableInput()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message,"InitDataTableInput()",false,Color.Maroon);
			}
		}

		private void InitDataTableOutput()
		{
			try
			{
				DataOutputGridTableStyle = new DataGridTableStyle();

				OutputData = new System.Data.DataTable();


				// Declare DataColumn and DataRow variables.
				OutputNumber = new DataColumn(ResourceManager.Instance.GetString("Number"),typeof (string));
				OutputName = new DataColumn(ResourceManager.Instance.GetString("Name"),typeof(string));
				// System is typed bool, so the click handler can cast its value directly, and the
				// default rows set it to false.
				OutputSystem = new DataColumn(ResourceManager.Instance.GetString("System"),typeof(bool));

					// Add the new DataColumn objects to the DataTable.
					OutputData.Columns.Add(OutputNumber);
					OutputData.Columns.Add(OutputName);
					OutputData.Columns.Add(OutputSystem);
							

				// Set up the DataGrid
				dataGridOutputPLC.RowHeadersVisible = false;
				dataGridOutputPLC.ColumnHeadersVisible = true;
				dataGridOutputPLC.GridLineColor = dataGridOutputPLC.BackColor;
				Program.HideNewRow(OutputData);
				dataGridOutputPLC.DataSource = OutputData;

				dataGridOutputPLC.TableStyles.Add(DataOutputGridTableStyle); 

				// Widths 80 + 215 + 80 = 375, within the grid's 382 pixel width.
				foreach(DataGridColumnStyle dg in this.DataOutputGridTableStyle.GridColumnStyles)
				{                                                               
					if (dg.HeaderText == OutputNumber.ToString())
					{
						dg.Width = 80; 
					}
					if (dg.HeaderText == OutputName.ToString())
					{
						dg.Width = 215; 
					}
					if (dg.HeaderText == OutputSystem.ToString())
					{
						dg.Width = 80; 
					}
				}

				// Set up the datatable.
				int loop1;
				// Eight default outputs: "1"/"Output1" through "8"/"Output8", each with System
				// false.
				for(loop1 = 1;loop1 <= 8;loop1++)
				{					
					OutputRow = OutputData.NewRow();
					
					// The DataTable is created and dataview with grid.
					OutputRow[OutputNumber] = loop1.ToString();
					OutputRow[OutputName] = ("Output" + loop1.ToString());
					OutputRow[OutputSystem] = false;

					OutputData.Rows.Add(OutputRow);
				}

				OutputData.TableName = "OutputPLC";
			
			}
			catch (Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"InitDataTableOutput()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message,"InitDataTableOutput()",false,Color.Maroon);
			}
		}

		private void InitDataTableTimer()
		{
			try
			{
				DataTimerGridTableStyle = new DataGridTableStyle();

				TimerData = new System.Data.DataTable();


				// Declare DataColumn and DataRow variables.
				TimerNumber = new DataColumn(ResourceManager.Instance.GetString("Number"),typeof (string));
				TimerName = new DataColumn(ResourceManager.Instance.GetString("Name"),typeof(string));
				// The time is stored as text, and the editor's value is written back without any
				// conversion.
				TimerTime = new DataColumn(ResourceManager.Instance.GetString("Time"),typeof(string));
		
					// Add the new DataColumn objects to the DataTable.
					TimerData.Columns.Add(TimerNumber);
					TimerData.Columns.Add(TimerName);
					TimerData.Columns.Add(TimerTime);
				

				// Set up the DataGrid
				dataGridTimerPLC.RowHeadersVisible = false;
				dataGridTimerPLC.ColumnHeadersVisible = true;
				dataGridTimerPLC.GridLineColor = dataGridTimerPLC.BackColor;
				Program.HideNewRow(TimerData);
				dataGridTimerPLC.DataSource = TimerData;

				dataGridTimerPLC.TableStyles.Add(DataTimerGridTableStyle); 

				// Widths 80 + 216 + 80 = 376, within the grid's 382 pixel width.
				foreach(DataGridColumnStyle dg in this.DataTimerGridTableStyle.GridColumnStyles)
				{                                                               
					if (dg.HeaderText == TimerNumber.ToString())
					{
						dg.Width = 80; 
					}
					if (dg.HeaderText == TimerName.ToString())
					{
						dg.Width = 216; 
					}
					if (dg.HeaderText == TimerTime.ToString())
					{
						dg.Width = 80; 
					}
				}

				// Set up the datatable.
				int loop1;
				for(loop1 = 1;loop1 <= 5;loop1++)
				{					
					TimerRow = TimerData.NewRow();
					
					// The DataTable is created and dataview with grid.
					TimerRow[TimerNumber] = loop1.ToString();
					TimerRow[TimerName] = ("Timer" + loop1.ToString());
					// Every default timer starts with the text "1000".
					TimerRow[TimerTime] = "1000";

					TimerData.Rows.Add(TimerRow);
				}

				TimerData.TableName = "TimerPLC";
			
			}
			catch (Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"InitDataTableTimer()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message,"InitDataTableTimer()",false,Color.Maroon);
			}
		}

		private void buttonClosePLCIO_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Tables must exist before LoadI, LoadO and LoadT, because those call Clear and ReadXml on
		/// them.
		/// </summary>
		private void FormInputOutputPLC_Load(object sender, System.EventArgs e)
		{
			this.mWaitCursor.Show();
			this.mWaitCursor.Refresh();

			InitDataTableInput();
			InitDataTableOutput();
			InitDataTableTimer();
			// Each load replaces the default rows only when its file exists; otherwise the
			// defaults built above remain.
			LoadI();
			LoadO();
			LoadT();

			this.mWaitCursor.Hide();
			this.mWaitCursor.Refresh();
		}


		private void dataGridInputPLC_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The grid's current row number is used directly as the index into the table's
				// Rows.
				int row = dataGridInputPLC.CurrentCell.RowNumber;
				string nameI = InputData.Rows[row][InputName].ToString();
				string nameCTB;

				// Inputs open the editor with mode 1, no value text and the flag false. Only the
				// name is read back.
				using (FormInputOutputToEdit frmInputOutputToEdit = new FormInputOutputToEdit(1, nameI, null, false))
				if (frmInputOutputToEdit.ShowDialog() == DialogResult.OK)
				{
					nameCTB = frmInputOutputToEdit.clickableTextBoxNameIOT.Text;
				}
				else
				{
					// Cancel leaves the row untouched.
					return;
				}

				InputData.Rows[row][InputName] = nameCTB;
				// Commits the edit so the row state returns to Unchanged; the new value is already
				// in the table.
				InputData.AcceptChanges();
			}
			catch (Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"dataGridInputPLC_Click()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message,"dataGridInputPLC_Click()",false,Color.Maroon);
			}
		}


		private void dataGridOutputPLC_CurrentCellChanged(object sender, System.EventArgs e)
		{
			
			try
			{
				int row = dataGridOutputPLC.CurrentCell.RowNumber;
				string nameO = OutputData.Rows[row][OutputName].ToString();
				// The System column is bool, so the stored value is cast directly and passed to
				// the editor as the checkbox's initial state.
				bool systemO = (bool)OutputData.Rows[row][OutputSystem];
				string nameCTB = "";
				bool systemCB = false;

				// Outputs use mode 2 and pass the current system flag. On OK, both the name and
				// the checkbox state are read back.
				using (FormInputOutputToEdit frmInputOutputToEdit = new FormInputOutputToEdit(2, nameO, null, systemO))
				if (frmInputOutputToEdit.ShowDialog() == DialogResult.OK)
				{
					nameCTB = frmInputOutputToEdit.clickableTextBoxNameIOT.Text;
					systemCB = frmInputOutputToEdit.checkBoxSystem.Checked;
				}
				else
				{
					return;
				}

				OutputData.Rows[row][OutputName] = nameCTB; 
				OutputData.Rows[row][OutputSystem] = systemCB;
				OutputData.AcceptChanges();
			}
			catch (Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"dataGridOutputPLC_CurrentCellChanged()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message,"dataGridOutputPLC_CurrentCellChanged()",false,Color.Maroon);
			}
		}

		private void dataGridTimerPLC_CurrentCellChanged(object sender, System.EventArgs e)
		{
			try
			{
				int row = dataGridTimerPLC.CurrentCell.RowNumber;
				string nameT = TimerData.Rows[row][TimerName].ToString();
				// The timer's current time text is passed to the editor as the third argument,
				// with mode 3.
				string timeT = TimerData.Rows[row][TimerTime].ToString();
				string nameCTB = "";
				string timeCTB;

				using (FormInputOutputToEdit frmInputOutputToEdit = new FormInputOutputToEdit(3, nameT, timeT, false))
				if (frmInputOutputToEdit.ShowDialog() == DialogResult.OK)
				{
					nameCTB = frmInputOutputToEdit.clickableTextBoxNameIOT.Text;
					// timeCTB is assigned only on this path; the else branch returns, so it is
					// always set before the write below.
					timeCTB = frmInputOutputToEdit.clickableTextBoxValueIOT.Text;							
				}
				else
				{
					return;
				}

				TimerData.Rows[row][TimerName] = nameCTB; 
				TimerData.Rows[row][TimerTime] = timeCTB;
				TimerData.AcceptChanges();
			}
			catch (Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"dataGridTimerPLC_CurrentCellChanged()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message,"dataGridTimerPLC_CurrentCellChanged()",false,Color.Maroon);
			}
		}

		private void buttonSaveO_Click(object sender, System.EventArgs e)
		{

		    try
			{
				this.mWaitCursor.Show();
				this.mWaitCursor.Refresh();

				// Directory of the executing assembly's first module, that is, the folder the
				// program runs from. The load methods build the same path.
				string dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
				// The three files are written in turn. If one write throws, the files before it
				// are already on disk and the later ones are skipped.
				InputData.WriteXml(dir + "\\plc_input.xml");
				OutputData.WriteXml(dir + "\\plc_output.xml");
				TimerData.WriteXml(dir + "\\plc_timer.xml");
			}
			catch (Exception ex)
			{

				MyLogging.MyLogging.LogMyState(ex,Name,"buttonSaveO_Click()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message,"buttonSaveO_Click()",false,Color.Maroon);
			}
			finally
			{
				// Runs on success and on failure, so the wait cursor never stays visible.
				this.mWaitCursor.Hide();
				this.mWaitCursor.Refresh();
			}

		}

		/// <summary>
		/// There is no catch here because LoadI, LoadO and LoadT each catch and report their own
		/// errors. An error in one does not stop the next.
		/// </summary>
		private void buttonLoadI_Click(object sender, System.EventArgs e)
		{
	
			try
			{
				this.mWaitCursor.Show();
				this.mWaitCursor.Refresh();
				LoadI();
				LoadO();
				LoadT();
			}
			finally
			{
				this.mWaitCursor.Hide();
				this.mWaitCursor.Refresh();
			}
		}

		private void LoadI()
		{
			try
			{
				string dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
				if(System.IO.File.Exists(dir + "\\plc_input.xml"))
				{
					// Clear removes the current rows first so the file's rows replace them rather
					// than being appended after them.
					InputData.Clear();
					InputData.ReadXml(dir + "\\plc_input.xml");
					this.dataGridInputPLC.Refresh();
				}
			}
			catch (Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"LoadI()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message,"LoadI()",false,Color.Maroon);
				
			}
		}

		/// <summary>
		/// Same as LoadI, for plc_output.xml and the output table.
		/// </summary>
		private void LoadO()
		{
			
			try
			{
				string dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
				if(System.IO.File.Exists(dir + "\\plc_output.xml"))
				{
					OutputData.Clear();
					OutputData.ReadXml(dir + "\\plc_output.xml");
					this.dataGridOutputPLC.Refresh();
				}
			}
			catch (Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"LoadO()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message,"LoadO()",false,Color.Maroon);
				
			}
		}

		/// <summary>
		/// Same as LoadI, for plc_timer.xml and the timer table.
		/// </summary>
		private void LoadT()
		{

			try
			{
				string dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
				if(System.IO.File.Exists(dir + "\\plc_timer.xml"))
				{
					TimerData.Clear();
					TimerData.ReadXml(dir + "\\plc_timer.xml");
					this.dataGridTimerPLC.Refresh();
				}
			}
			catch (Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"LoadT()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message,"LoadT()",false,Color.Maroon);
				
			}
		}


		private void FormInputOutputPLC_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so the form sees Ctrl+E even while a grid
			// or button has focus.
			if (e.Control && e.KeyCode == Keys.E) 
			{
				//Erstellung eines Handcopies bei Ctrl+E
				Utility.ScreenShot.ScreenShot handCopy = new Utility.ScreenShot.ScreenShot();
				// The file name is built from the form's Name, giving "FormInputOutputPLC.bmp".
				handCopy.Snapshot(this.Name.ToString() + ".bmp");
			}
		}
	}
}
