/*
 * Shows a modal editor for one position block. The constructor fills localized labels and the
 * block's values into text boxes, and the OK and Cancel buttons close the dialog with their
 * DialogResult, after which the public text boxes hold the edited values. Each text box runs typed
 * characters through a KeyPress filter, either numeric or name, while textBox_KeyDown does
 * Backspace, Delete and paste by rewriting Text directly. Tapping a box opens the shared on-screen
 * keyboard in numeric or text layout, and Enter, Escape or the buttons hide it again. Ctrl+E, in a
 * box or on the form, saves a screenshot.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using CompactFramework.Utilities.Localization;
using SELDAVIK.Communication;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormPositionEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owns the designer components, including the on-screen keyboard created with it; Dispose
        /// releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Erzeugter Code des Windows Form-Designers

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonPositionCancel = new System.Windows.Forms.Button();
            this.buttonPositionOK = new System.Windows.Forms.Button();
            this.labelNumber = new System.Windows.Forms.Label();
            this.labelNumberValue = new System.Windows.Forms.Label();
            this.clickableTextBoxName = new ClickableTextBox.ClickableTextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.clickableTextBoxPosition = new ClickableTextBox.ClickableTextBox();
            this.labelPosition = new System.Windows.Forms.Label();
            this.clickableTextBoxSpeed = new ClickableTextBox.ClickableTextBox();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.clickableTextBoxFlag = new ClickableTextBox.ClickableTextBox();
            this.labelFlag = new System.Windows.Forms.Label();
            this.labelSpeedDim = new System.Windows.Forms.Label();
            this.labelPositionDim = new System.Windows.Forms.Label();
            this.labelFlagInfo = new System.Windows.Forms.Label();
            this.labelBandDim = new System.Windows.Forms.Label();
            this.labelBand = new System.Windows.Forms.Label();
            this.clickableTextBoxBand = new ClickableTextBox.ClickableTextBox();
            this.labelCurrentDim = new System.Windows.Forms.Label();
            this.labelCurrent = new System.Windows.Forms.Label();
            this.clickableTextBoxCurrent = new ClickableTextBox.ClickableTextBox();
            this.labelAccelDim = new System.Windows.Forms.Label();
            this.labelAccel = new System.Windows.Forms.Label();
            this.clickableTextBoxAccel = new ClickableTextBox.ClickableTextBox();
            this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
            this.SuspendLayout();
            // 
            // buttonPositionCancel
            // 
            this.buttonPositionCancel.Location = new System.Drawing.Point(639, 432);
            this.buttonPositionCancel.Name = "buttonPositionCancel";
            this.buttonPositionCancel.Size = new System.Drawing.Size(158, 45);
            this.buttonPositionCancel.TabIndex = 92;
            this.buttonPositionCancel.Text = "*Cancel";
            this.buttonPositionCancel.Click += new System.EventHandler(this.buttonPositionCancel_Click);
            // 
            // buttonPositionOK
            // 
            this.buttonPositionOK.Location = new System.Drawing.Point(639, 384);
            this.buttonPositionOK.Name = "buttonPositionOK";
            this.buttonPositionOK.Size = new System.Drawing.Size(158, 45);
            this.buttonPositionOK.TabIndex = 91;
            this.buttonPositionOK.Text = "*OK";
            this.buttonPositionOK.Click += new System.EventHandler(this.buttonPositionOK_Click);
            // 
            // labelNumber
            // 
            this.labelNumber.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelNumber.Location = new System.Drawing.Point(3, 15);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(376, 30);
            this.labelNumber.Text = "Posiont block number:";
            this.labelNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNumberValue
            // 
            this.labelNumberValue.BackColor = System.Drawing.Color.White;
            this.labelNumberValue.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelNumberValue.Location = new System.Drawing.Point(385, 15);
            this.labelNumberValue.Name = "labelNumberValue";
            this.labelNumberValue.Size = new System.Drawing.Size(100, 30);
            this.labelNumberValue.Text = "0";
            // 
            // clickableTextBoxName 
            // 
            this.clickableTextBoxName.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxName.Location = new System.Drawing.Point(385, 60);
            this.clickableTextBoxName.Name = "clickableTextBoxName";
            this.clickableTextBoxName.Size = new System.Drawing.Size(303, 30);
            this.clickableTextBoxName.TabIndex = 95;
            this.clickableTextBoxName.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.ShowKeyboard_Clicked_TXT);
            this.clickableTextBoxName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableTextBoxName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_WithChar);
            // 
            // labelName
            // 
            this.labelName.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelName.Location = new System.Drawing.Point(3, 60);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(376, 30);
            this.labelName.Text = "Name:";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // clickableTextBoxPosition
            // 
            this.clickableTextBoxPosition.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxPosition.Location = new System.Drawing.Point(385, 105);
            this.clickableTextBoxPosition.Name = "clickableTextBoxPosition";
            this.clickableTextBoxPosition.Size = new System.Drawing.Size(100, 30);
            this.clickableTextBoxPosition.TabIndex = 98;
            this.clickableTextBoxPosition.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.ShowKeyboard_Clicked_NUM);
            this.clickableTextBoxPosition.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableTextBoxPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            // 
            // labelPosition
            // 
            this.labelPosition.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelPosition.Location = new System.Drawing.Point(3, 105);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(376, 30);
            this.labelPosition.Text = "Position:";
            this.labelPosition.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // clickableTextBoxSpeed
            // 
            this.clickableTextBoxSpeed.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxSpeed.Location = new System.Drawing.Point(385, 150);
            this.clickableTextBoxSpeed.Name = "clickableTextBoxSpeed";
            this.clickableTextBoxSpeed.Size = new System.Drawing.Size(100, 30);
            this.clickableTextBoxSpeed.TabIndex = 101;
            this.clickableTextBoxSpeed.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.ShowKeyboard_Clicked_NUM);
            this.clickableTextBoxSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableTextBoxSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            // 
            // labelSpeed
            // 
            this.labelSpeed.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelSpeed.Location = new System.Drawing.Point(3, 150);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(376, 30);
            this.labelSpeed.Text = "Speed:";
            this.labelSpeed.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // clickableTextBoxFlag
            // 
            this.clickableTextBoxFlag.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxFlag.Location = new System.Drawing.Point(385, 240);
            this.clickableTextBoxFlag.Name = "clickableTextBoxFlag";
            this.clickableTextBoxFlag.Size = new System.Drawing.Size(100, 30);
            this.clickableTextBoxFlag.TabIndex = 107;
            this.clickableTextBoxFlag.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.ShowKeyboard_Clicked_NUM);
            this.clickableTextBoxFlag.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableTextBoxFlag.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            // 
            // labelFlag
            // 
            this.labelFlag.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelFlag.Location = new System.Drawing.Point(3, 240);
            this.labelFlag.Name = "labelFlag";
            this.labelFlag.Size = new System.Drawing.Size(376, 30);
            this.labelFlag.Text = "Flag:";
            this.labelFlag.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSpeedDim
            // 
            this.labelSpeedDim.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelSpeedDim.Location = new System.Drawing.Point(491, 150);
            this.labelSpeedDim.Name = "labelSpeedDim";
            this.labelSpeedDim.Size = new System.Drawing.Size(218, 30);
            this.labelSpeedDim.Text = "mm/s";
            // 
            // labelPositionDim
            // 
            this.labelPositionDim.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelPositionDim.Location = new System.Drawing.Point(491, 105);
            this.labelPositionDim.Name = "labelPositionDim";
            this.labelPositionDim.Size = new System.Drawing.Size(218, 30);
            this.labelPositionDim.Text = "mm";
            // 
            // labelFlagInfo
            // 
            this.labelFlagInfo.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelFlagInfo.Location = new System.Drawing.Point(491, 240);
            this.labelFlagInfo.Name = "labelFlagInfo";
            this.labelFlagInfo.Size = new System.Drawing.Size(306, 30);
            this.labelFlagInfo.Text = "(0=absolute, 2=push-, 6=push+)";
            // 
            // labelBandDim
            // 
            this.labelBandDim.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelBandDim.Location = new System.Drawing.Point(491, 195);
            this.labelBandDim.Name = "labelBandDim";
            this.labelBandDim.Size = new System.Drawing.Size(218, 30);
            this.labelBandDim.Text = "mm";
            // 
            // labelBand
            // 
            this.labelBand.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelBand.Location = new System.Drawing.Point(3, 195);
            this.labelBand.Name = "labelBand";
            this.labelBand.Size = new System.Drawing.Size(376, 30);
            this.labelBand.Text = "Band:";
            this.labelBand.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // clickableTextBoxBand 
            // 
            this.clickableTextBoxBand.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxBand.Location = new System.Drawing.Point(385, 195);
            this.clickableTextBoxBand.Name = "clickableTextBoxBand";
            this.clickableTextBoxBand.Size = new System.Drawing.Size(100, 30);
            this.clickableTextBoxBand.TabIndex = 116;
            this.clickableTextBoxBand.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.ShowKeyboard_Clicked_NUM);
            this.clickableTextBoxBand.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableTextBoxBand.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            // 
            // labelCurrentDim
            // 
            this.labelCurrentDim.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelCurrentDim.Location = new System.Drawing.Point(491, 285);
            this.labelCurrentDim.Name = "labelCurrentDim";
            this.labelCurrentDim.Size = new System.Drawing.Size(306, 30);
            this.labelCurrentDim.Text = "%";
            // 
            // labelCurrent
            // 
            this.labelCurrent.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelCurrent.Location = new System.Drawing.Point(3, 285);
            this.labelCurrent.Name = "labelCurrent";
            this.labelCurrent.Size = new System.Drawing.Size(376, 30);
            this.labelCurrent.Text = "Current";
            this.labelCurrent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // clickableTextBoxCurrent
            // 
            this.clickableTextBoxCurrent.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxCurrent.Location = new System.Drawing.Point(385, 285);
            this.clickableTextBoxCurrent.Name = "clickableTextBoxCurrent";
            this.clickableTextBoxCurrent.Size = new System.Drawing.Size(100, 30);
            this.clickableTextBoxCurrent.TabIndex = 128;
            this.clickableTextBoxCurrent.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.ShowKeyboard_Clicked_NUM);
            this.clickableTextBoxCurrent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableTextBoxCurrent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            // 
            // labelAccelDim
            // 
            this.labelAccelDim.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelAccelDim.Location = new System.Drawing.Point(491, 330);
            this.labelAccelDim.Name = "labelAccelDim";
            this.labelAccelDim.Size = new System.Drawing.Size(306, 30);
            this.labelAccelDim.Text = "g";
            // 
            // labelAccel
            // 
            this.labelAccel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelAccel.Location = new System.Drawing.Point(3, 330);
            this.labelAccel.Name = "labelAccel";
            this.labelAccel.Size = new System.Drawing.Size(376, 30);
            this.labelAccel.Text = "Accel/decel:";
            this.labelAccel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // clickableTextBoxAccel 
            // 
            this.clickableTextBoxAccel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxAccel.Location = new System.Drawing.Point(385, 330);
            this.clickableTextBoxAccel.Name = "clickableTextBoxAccel";
            this.clickableTextBoxAccel.Size = new System.Drawing.Size(100, 30);
            this.clickableTextBoxAccel.TabIndex = 133;
            this.clickableTextBoxAccel.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.ShowKeyboard_Clicked_NUM);
            this.clickableTextBoxAccel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.clickableTextBoxAccel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            // 
            // FormPositionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.labelAccelDim);
            this.Controls.Add(this.labelAccel);
            this.Controls.Add(this.clickableTextBoxAccel);
            this.Controls.Add(this.labelCurrentDim);
            this.Controls.Add(this.labelCurrent);
            this.Controls.Add(this.clickableTextBoxCurrent);
            this.Controls.Add(this.labelBandDim);
            this.Controls.Add(this.labelBand);
            this.Controls.Add(this.clickableTextBoxBand);
            this.Controls.Add(this.labelFlagInfo);
            this.Controls.Add(this.labelPositionDim);
            this.Controls.Add(this.labelSpeedDim);
            this.Controls.Add(this.labelFlag);
            this.Controls.Add(this.clickableTextBoxFlag);
            this.Controls.Add(this.labelSpeed);
            this.Controls.Add(this.clickableTextBoxSpeed);
            this.Controls.Add(this.labelPosition);
            this.Controls.Add(this.clickableTextBoxPosition);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.clickableTextBoxName);
            this.Controls.Add(this.labelNumberValue);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.buttonPositionCancel);
            this.Controls.Add(this.buttonPositionOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormPositionEditor";
            this.Text = "FormPositionEditor";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPositionEditor_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonPositionCancel;
        private System.Windows.Forms.Button buttonPositionOK;
        private System.Windows.Forms.Label labelNumber;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelPosition;
        private System.Windows.Forms.Label labelSpeed;
        private System.Windows.Forms.Label labelFlag;
        private System.Windows.Forms.Label labelSpeedDim;
        private System.Windows.Forms.Label labelPositionDim;
        private System.Windows.Forms.Label labelFlagInfo;
        private System.Windows.Forms.Label labelBandDim;
        private System.Windows.Forms.Label labelBand;

        /// <summary>
        /// The value controls are public, so code outside the form can read the edited text after
        /// the dialog closes; labelNumberValue shows the block number read-only.
        /// </summary>
        public System.Windows.Forms.Label labelNumberValue;
        public ClickableTextBox.ClickableTextBox clickableTextBoxName;
        public ClickableTextBox.ClickableTextBox clickableTextBoxPosition;
        public ClickableTextBox.ClickableTextBox clickableTextBoxSpeed;
        public ClickableTextBox.ClickableTextBox clickableTextBoxFlag;
        public ClickableTextBox.ClickableTextBox clickableTextBoxBand;
        private System.Windows.Forms.Label labelCurrentDim;
        private System.Windows.Forms.Label labelCurrent;
        public ClickableTextBox.ClickableTextBox clickableTextBoxCurrent;
        private System.Windows.Forms.Label labelAccelDim;
        private System.Windows.Forms.Label labelAccel;
        public ClickableTextBox.ClickableTextBox clickableTextBoxAccel;

        /// <summary>
        /// One keyboard instance serves all text boxes; each click handler sets its layout and
        /// language before showing it.
        /// </summary>
        private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;

        private FormMain frmParent = null;

        /// <summary>
        /// constructor
        /// </summary>
        public FormPositionEditor(int Number, String Name, double Speed, double Position, double Band, int flag, int current, double accel)
        {
            // InitializeComponent must run first, because it creates the controls whose text the
            // following lines set.
            InitializeComponent();
            // Set localized texts
            labelNumber.Text = ResourceManager.Instance.GetString("labelNumber");
            labelName.Text = ResourceManager.Instance.GetString("labelName");
            labelPosition.Text = ResourceManager.Instance.GetString("labelTargetPosition");
            labelSpeed.Text = ResourceManager.Instance.GetString("labelSpeed");
            labelBand.Text = ResourceManager.Instance.GetString("labelPositionBand");
            labelFlag.Text = ResourceManager.Instance.GetString("labelControlFlag");
            labelCurrent.Text = ResourceManager.Instance.GetString("labelCurrentLimit");
            labelAccel.Text = ResourceManager.Instance.GetString("labelAccelDecel");
            buttonPositionOK.Text = ResourceManager.Instance.GetString("button_OK");
            buttonPositionCancel.Text = ResourceManager.Instance.GetString("buttonClose");
            // fill texblocks
            labelNumberValue.Text = Number.ToString();
            clickableTextBoxName.Text = Name;
            // Numbers are formatted with the current culture, so the decimal separator shown
            // matches the one the numeric KeyPress filter accepts.
            clickableTextBoxSpeed.Text = Speed.ToString();
            clickableTextBoxPosition.Text = Position.ToString();
            clickableTextBoxBand.Text = Band.ToString();
            clickableTextBoxFlag.Text = flag.ToString();
            clickableTextBoxCurrent.Text = current.ToString();
            clickableTextBoxAccel.Text = accel.ToString();
            // With DialogResult set, a click closes a modally shown dialog with OK or Cancel; the
            // Click handlers themselves only hide the keyboard.
            buttonPositionOK.DialogResult = DialogResult.OK;
            buttonPositionCancel.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Key filter for the numeric boxes. It accepts a digit or the current culture's decimal
        /// separator or negative sign, and marks every other character handled so it is not
        /// inserted. Each character is judged alone, not against the text already in the box.
        /// Control characters such as backspace, Enter and Escape fail the test too, so deletion is
        /// carried out in textBox_KeyDown.
        /// </summary>
        private void labelWindowName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextBox tbx = (TextBox)sender;

            System.Globalization.NumberFormatInfo nf = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

            string strText = e.KeyChar.ToString();

            string numSep = nf.NumberDecimalSeparator;
            string numGroup = nf.NumberGroupSeparator;
            string strChar = nf.NegativeSign;

            if (!Char.IsDigit(e.KeyChar) &&
                !strText.Equals(numSep) &&
                !strText.Equals(strChar))
            {
                e.Handled = true;
            }
            // Enter and Escape, besides being suppressed above, hide the on-screen keyboard.
            if (e.KeyChar == (char)Keys.Enter)
            {
                keyboardPro1.Show(false);
            }

            if (e.KeyChar == (char)Keys.Escape)
            {
                keyboardPro1.Show(false);
            }
        }


        /// <summary>
        /// Key filter for the name box: letters, digits and space pass, while punctuation and
        /// control characters are marked handled; Enter and Escape also hide the keyboard.
        /// </summary>
        private void labelWindowName_KeyPress_WithChar(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextBox tbx = (TextBox)sender;

            System.Globalization.NumberFormatInfo nf = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

            string strText = e.KeyChar.ToString();

            string numSep = nf.NumberDecimalSeparator;
            string numGroup = nf.NumberGroupSeparator;
            string strChar = nf.NegativeSign;

            if (!Char.IsDigit(e.KeyChar) && !Char.IsLetter(e.KeyChar) && e.KeyChar != ' ')
            {
                e.Handled = true;
            }
            if (e.KeyChar == (char)Keys.Enter)
            {
                keyboardPro1.Show(false);
            }
            if (e.KeyChar == (char)Keys.Escape)
            {
                keyboardPro1.Show(false);
            }
        }

        /// <summary>
        /// Shared KeyDown handler for all text boxes. Ctrl+E saves a screenshot named after the
        /// form's Name, which InitializeComponent sets to FormPositionEditor, and stops there.
        /// Otherwise it edits Text itself for Backspace, Delete and paste; other keys go on to the
        /// KeyPress filters.
        /// </summary>
        private void textBox_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot scr = new Utility.ScreenShot.ScreenShot();
                scr.Snapshot(Name.ToString() + ".bmp");
                return;
            }

            TextBox textbox = (TextBox)sender;

            // Backspace removes the selection if there is one, otherwise the character before the
            // caret. Example: "1234" with the caret at 2 and no selection becomes "1" + "34" =
            // "134", and the caret moves to 1. A selection starting at 1 with length 2 gives "14"
            // with the caret at 1.
            if (e.KeyCode == System.Windows.Forms.Keys.Back)
            {
                if (textbox.Text.Length > 0)
                {
                    if (textbox.SelectionLength > 0)
                    {
                        int iPos = textbox.SelectionStart;
                        textbox.Text = textbox.Text.Substring(0, textbox.SelectionStart) +
                            textbox.Text.Substring(textbox.SelectionStart + textbox.SelectionLength);

                        // The caret is restored only if text remains; an emptied box keeps its
                        // default caret.
                        if (textbox.Text.Length > 0)
                        {
                            textbox.SelectionStart = iPos;
                        }
                    }
                    else
                    {
                        // With the caret at position 0 there is nothing before it, so nothing
                        // changes.
                        if (textbox.SelectionStart > 0)
                        {
                            int iPos = textbox.SelectionStart;

                            if (textbox.SelectionStart == textbox.Text.Length)
                            {
                                textbox.Text = textbox.Text.Substring(0, textbox.Text.Length - 1);
                            }
                            else
                            {
                                textbox.Text = textbox.Text.Substring(0, textbox.SelectionStart - 1) +
                                    textbox.Text.Substring(textbox.SelectionStart + textbox.SelectionLength);
                            }

                            if (textbox.Text.Length > 0)
                            {
                                textbox.SelectionStart = iPos - 1;
                            }
                        }
                    }
                }
            }
            else
            {
                // Delete at the end of the text removes the last character only when Shift is
                // held. Elsewhere it removes the selection, or, with no selection and Ctrl not
                // held, the character after the caret. Example: "1234" with the caret at 1 and no
                // selection gives "1" + "34" = "134".
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    if (textbox.Text.Length > 0)
                    {
                        e.Handled = true; // the box does not delete again
                        if (textbox.SelectionStart == textbox.Text.Length)
                        {
                            if (e.Shift)
                            {
                                textbox.Text = textbox.Text.Substring(0, textbox.Text.Length - 1);
                            }
                        }
                        else
                        {
                            int iPos = textbox.SelectionStart;
                            int iLen = textbox.SelectionLength;
                            string strOld = textbox.Text;
                            // Text is first cut at the caret; the remainder after the selection is
                            // then appended.
                            textbox.Text = strOld.Substring(0, iPos);
                            if (iLen != 0)
                            {
                                textbox.Text += strOld.Substring(iPos + iLen);
                            }
                            else
                            {
                                if (!e.Control)
                                {
                                    textbox.Text = strOld.Substring(0, iPos) +
                                       strOld.Substring(iPos + 1);
                                }
                                else
                                {
                                    textbox.Text = strOld;
                                }
                            }
                            textbox.SelectionStart = iPos;
                        }
                    }
                }
                else
                {
                    // Shift+Insert and Ctrl+V paste the clipboard's string in place of any
                    // selection; pasted text does not pass through the KeyPress filters.
                    if ((e.Shift && e.KeyCode == System.Windows.Forms.Keys.Insert) || (e.Control && e.KeyCode == System.Windows.Forms.Keys.V))
                    {
                        // Get data object from system clipboard.
                        System.Windows.Forms.IDataObject dataObj = System.Windows.Forms.Clipboard.GetDataObject();

                        // Checks for Text file format in clipboard.
                        if ((dataObj != null) && (dataObj.GetDataPresent("".GetType())))
                        {
                            string strPaste = dataObj.GetData("".GetType()).ToString();

                            // Cut results at first CR/LF
                            bool cr = false;
                            // Cuts the text at the first control character that follows a
                            // non-control character, while control characters before any other
                            // character are kept. Example: with "\r\n12\r\n", indexes 0 and 1 are
                            // control while cr is false, '1' sets cr, and the '\r' at index 4 cuts
                            // the text to "\r\n12".
                            for (int i = 0; i < strPaste.Length; i++)
                            {
                                if (Char.IsControl(strPaste, i))
                                {
                                    if (cr == true)
                                    {
                                        strPaste = strPaste.Substring(0, i);
                                        break;
                                    }
                                }

                                if (Char.IsControl(strPaste, i) == false)
                                {
                                    if (cr == false)
                                    {
                                        cr = true;
                                    }
                                }
                            }
                            // The pasted string replaces the selected range; with no selection it
                            // is inserted at the caret.
                            textbox.Text = textbox.Text.Substring(0, textbox.SelectionStart) +
                            strPaste +
                                textbox.Text.Substring(textbox.SelectionStart + textbox.SelectionLength);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the shared keyboard in its numeric layout, centered and without tap sound. The
        /// language follows the resource manager's culture, not CurrentCulture: exactly "fr-FR"
        /// gives French, exactly "de-DE" gives German, and anything else, such as "fr-CA", gives
        /// English.
        /// </summary>
        private void ShowKeyboard_Clicked_NUM(Object sender, EventArgs e)
        {
            keyboardPro1.SetNumLayout();

            keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Center;
            keyboardPro1.TapNotification = "No Sound";

            if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "fr-FR")
            {
                keyboardPro1.Language = "French";
            }
            else
            {
                if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "de-DE")
                {
                    keyboardPro1.Language = "German";
                }
                else
                {
                    keyboardPro1.Language = "English";
                }
            }
            keyboardPro1.Show(true);
        }

        /// <summary>
        /// Same as ShowKeyboard_Clicked_NUM but with the text layout; only the name box uses it.
        /// </summary>
        private void ShowKeyboard_Clicked_TXT(Object sender, EventArgs e)
        {
            keyboardPro1.SetTextLayout();

            keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Center;
            keyboardPro1.TapNotification = "No Sound";

            if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "fr-FR")
            {
                keyboardPro1.Language = "French";
            }
            else
            {
                if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "de-DE")
                {
                    keyboardPro1.Language = "German";
                }
                else
                {
                    keyboardPro1.Language = "English";
                }
            }
            keyboardPro1.Show(true);
        }

        #region EVENTS


        /// <summary>
        /// event that is fired when OK-button is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPositionOK_Click(object sender, EventArgs e)
        {
            // Only hides the keyboard; closing the dialog comes from the DialogResult set in the
            // constructor.
            keyboardPro1.Show(false);
        }


        /// <summary>
        /// event that is fired when cancel-button is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPositionCancel_Click(object sender, EventArgs e)
        {
            keyboardPro1.Show(false);
        }


        /// <summary>
        /// Event to handle key presses
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Key down event data</param>
        private void FormPositionEditor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // With KeyPreview on, the form also receives key presses from its text boxes; Ctrl+E
            // saves a screenshot here as in textBox_KeyDown.
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot scr = new Utility.ScreenShot.ScreenShot();
                scr.Snapshot(Name.ToString() + ".bmp");
                return;
            }

            // KeyValue 13 is Enter, which hides the keyboard wherever focus is.
            if (e.KeyValue == 13)                  // if ENTER is pressed
            {
                keyboardPro1.Show(false);      // hide the on-screen keyboard
            }
        }


        #endregion
    }
}
