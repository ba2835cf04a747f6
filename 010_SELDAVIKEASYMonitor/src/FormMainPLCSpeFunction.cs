/*
 * Editor of the PLC's special functions Origin (POM.xml) and Reset (Reset.xml): the action run by
 * the station's POM or Reset button, and the OK and NOK conditions that colour that button. The
 * constructor fills the three boxes and the title; tapping a box opens the equation editor, in
 * action mode for the action and in condition mode for OK and NOK. OK and Cancel close the dialog
 * with their DialogResult; FormMainPLC then reads the three public boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormMainPLCSpeFunction : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label labelTitle;
        private Label labelAction;
        private Label labelActionOK;
        private Label labelActionNOK;
        private Button buttonSpeFunctionOK;
        private Button buttonSpeFunctionCancel;
        public ClickableTextBox.ClickableTextBox clickableTextBoxAction;
        public ClickableTextBox.ClickableTextBox clickableTextBoxActionOK;
        public ClickableTextBox.ClickableTextBox clickableTextBoxActionNOK;

        public FormMainPLCSpeFunction(string Action, string ActionOK, string ActionNOK, string Title)
        {
            InitializeComponent();
            labelTitle.Text = Title;
            labelAction.Text = ResourceManager.Instance.GetString("Action");
            buttonSpeFunctionOK.Text = ResourceManager.Instance.GetString("button_OK");
            buttonSpeFunctionCancel.Text = ResourceManager.Instance.GetString("buttonClose");

            clickableTextBoxAction.Text = Action;
            clickableTextBoxActionOK.Text = ActionOK;
            clickableTextBoxActionNOK.Text = ActionNOK;

            buttonSpeFunctionOK.DialogResult = DialogResult.OK;
            buttonSpeFunctionCancel.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Opens the equation editor on the tapped box (1 = action, else condition) and takes its
        /// text back on OK.
        /// </summary>
        private void clickableTextBox_Clicked(object sender, EventArgs e)
        {
            try
            {
                ClickableTextBox.ClickableTextBox box = (ClickableTextBox.ClickableTextBox)sender;
                FormEquationEditor frmEq = new FormEquationEditor(box == clickableTextBoxAction ? 1 : 2, box.Text);
                if (frmEq.ShowDialog() == DialogResult.OK)
                {
                    box.Text = frmEq.textBoxEditor.Text;
                }
                frmEq.Dispose();
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "clickableTextBox_Clicked()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "clickableTextBox_Clicked()", false, Color.Maroon);
            }
        }

        private void FormMainPLCSpeFunction_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot ss = new Utility.ScreenShot.ScreenShot();
                ss.Snapshot(this.Name.ToString() + ".bmp");
            }
        }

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
            this.components = new System.ComponentModel.Container();
            this.labelTitle = new Label();
            this.labelAction = new Label();
            this.labelActionOK = new Label();
            this.labelActionNOK = new Label();
            this.clickableTextBoxAction = new ClickableTextBox.ClickableTextBox();
            this.clickableTextBoxActionOK = new ClickableTextBox.ClickableTextBox();
            this.clickableTextBoxActionNOK = new ClickableTextBox.ClickableTextBox();
            this.buttonSpeFunctionOK = new Button();
            this.buttonSpeFunctionCancel = new Button();
            this.SuspendLayout();

            this.labelTitle.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            this.labelTitle.ForeColor = Color.White;
            this.labelTitle.Location = new Point(3, 3);
            this.labelTitle.Size = new Size(594, 30);
            this.labelTitle.Name = "labelTitle";

            Label[] labels = { labelAction, labelActionOK, labelActionNOK };
            string[] texts = { "Action", "Action OK", "Action NOK" };
            ClickableTextBox.ClickableTextBox[] boxes = { clickableTextBoxAction, clickableTextBoxActionOK, clickableTextBoxActionNOK };
            for (int i = 0; i < 3; i++)
            {
                labels[i].Font = new Font("Tahoma", 12F, FontStyle.Regular);
                labels[i].ForeColor = Color.White;
                labels[i].Location = new Point(3, 40 + i * 70);
                labels[i].Size = new Size(594, 24);
                labels[i].Text = texts[i];
                boxes[i].Font = new Font("Tahoma", 12F, FontStyle.Regular);
                boxes[i].Location = new Point(3, 64 + i * 70);
                boxes[i].Size = new Size(594, 30);
                boxes[i].ReadOnly = true;
                boxes[i].TabIndex = i;
                boxes[i].Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBox_Clicked);
            }
            this.labelAction.Name = "labelAction";
            this.labelActionOK.Name = "labelActionOK";
            this.labelActionNOK.Name = "labelActionNOK";
            this.clickableTextBoxAction.Name = "clickableTextBoxAction";
            this.clickableTextBoxActionOK.Name = "clickableTextBoxActionOK";
            this.clickableTextBoxActionNOK.Name = "clickableTextBoxActionNOK";

            this.buttonSpeFunctionOK.Location = new Point(3, 260);
            this.buttonSpeFunctionOK.Size = new Size(158, 68);
            this.buttonSpeFunctionOK.Name = "buttonSpeFunctionOK";
            this.buttonSpeFunctionOK.Text = "*OK";
            this.buttonSpeFunctionOK.TabIndex = 3;
            this.buttonSpeFunctionCancel.Location = new Point(439, 260);
            this.buttonSpeFunctionCancel.Size = new Size(158, 68);
            this.buttonSpeFunctionCancel.Name = "buttonSpeFunctionCancel";
            this.buttonSpeFunctionCancel.Text = "*Cancel";
            this.buttonSpeFunctionCancel.TabIndex = 4;

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Navy;
            this.ClientSize = new Size(600, 332);
            this.ControlBox = false;
            this.Controls.Add(this.labelTitle);
            this.Controls.AddRange(labels);
            this.Controls.AddRange(boxes);
            this.Controls.Add(this.buttonSpeFunctionOK);
            this.Controls.Add(this.buttonSpeFunctionCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Location = new Point(100, 70);
            this.Name = "FormMainPLCSpeFunction";
            this.Text = "FormMainPLCSpeFunction";
            this.KeyDown += new KeyEventHandler(this.FormMainPLCSpeFunction_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
