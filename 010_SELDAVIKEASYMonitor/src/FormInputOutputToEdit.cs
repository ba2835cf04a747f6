/*
 * Shows a fixed-size dialog that edits a name and, depending on the type passed to the
 * constructor, either a millisecond value or a System checkbox. The caller reads the public text
 * boxes and checkbox after the dialog closes. Tapping a text box opens a touch keyboard in a text
 * or numeric layout, with its language taken from the resource culture. OK, Cancel, Enter and
 * Escape hide the keyboard again. Key handlers on the boxes rewrite the text for Backspace, Delete
 * and paste, and the form also watches for Ctrl+E to save a screenshot.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ClickableTextBox;
using CompactFramework.Utilities.Localization;
using Utility.ScreenShot;

namespace SELDAVIK.EASYMonitor
{
    /// <summary>
    /// Summary description for FormInputOutputToEdit.
    /// </summary>
    public class FormInputOutputToEdit : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labelEditNameIOT;
        private System.Windows.Forms.Label labelEditValueIOT;
        private System.Windows.Forms.Button buttonIOTCancel;
        private System.Windows.Forms.Button buttonIOTOK;
        /// <summary>
        /// Public so the caller can read the edited name after the dialog closes, and in the
        /// default type the edited value as well.
        /// </summary>
        public ClickableTextBox.ClickableTextBox clickableTextBoxNameIOT;
        public ClickableTextBox.ClickableTextBox clickableTextBoxValueIOT;
        private System.Windows.Forms.Label labelDim;
        private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;
		/// <summary>
		/// Public so the caller can read the flag; it is visible only for type 2.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxSystem;
        private FormMain frmParent;
        
        /// <summary>
        /// Type 1 shows only the name. Type 2 shows the name plus the System checkbox, seeded from
        /// the flag. Any other type shows the name, the value and its ms unit, and hides the
        /// checkbox. Value is used only in that default case. Inside this body, Name and System
        /// refer to the parameters.
        /// </summary>
        public FormInputOutputToEdit(int type, string Name, string Value, bool System)
        {
            InitializeComponent();
            labelEditNameIOT.Text = ResourceManager.Instance.GetString("labelEditNameIOT");
            labelEditValueIOT.Text = ResourceManager.Instance.GetString("labelEditValueIOT");
			buttonIOTOK.Text = ResourceManager.Instance.GetString("button_OK");
			buttonIOTCancel.Text = ResourceManager.Instance.GetString("buttonClose");
			checkBoxSystem.Text = ResourceManager.Instance.GetString("System");

            // With DialogResult set, either button closes a modal dialog with that result, so
            // their click handlers only have to hide the keyboard.
            this.buttonIOTOK.DialogResult = DialogResult.OK;
            this.buttonIOTCancel.DialogResult = DialogResult.Cancel;

			//Type 1 for NamedParam
			//Type 2 for Input or Ouput or Object
            //Default = VirtualNode
            
            if (type == 1)
            {
                this.clickableTextBoxValueIOT.Visible = false;
                this.labelDim.Visible = false;
                this.labelEditValueIOT.Visible = false;
				this.clickableTextBoxNameIOT.Text = Name;
				this.checkBoxSystem.Visible = false;
            }
            else if (type == 2)
            {
                this.clickableTextBoxValueIOT.Visible = false;
                this.labelDim.Visible = false;
                this.labelEditValueIOT.Visible = false;
				this.clickableTextBoxNameIOT.Text = Name;
				this.checkBoxSystem.Checked = System;
            }
            else
            {
				this.clickableTextBoxNameIOT.Text = Name;
				this.clickableTextBoxValueIOT.Text = Value; 
				this.checkBoxSystem.Visible = false;
            }
        }
        private void buttonIOTCancel_Click(object sender, System.EventArgs e)
        {
            keyboardPro1.Show(false); 
        }

        //Dans la boite de texte nomé
        private void clickableTextBoxNameIOT_Clicked(object sender, System.EventArgs e)
        {
            // Text layout for the name. The culture string must match exactly: fr-FR gives French,
            // de-DE gives German, and anything else, such as fr-CA, gives English.
            keyboardPro1.SetTextLayout();
            keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Full;
            keyboardPro1.TapNotification = "No Sound";
            if (ResourceManager.Instance.Culture.ToString() == "fr-FR")
            {
                keyboardPro1.Language = "French";
            }
            else if (ResourceManager.Instance.Culture.ToString() == "de-DE")
            {
                keyboardPro1.Language = "German";
            }
            else
            {
                keyboardPro1.Language = "English";
            }
            keyboardPro1.Show(true);   
        }

        //Dans la boite de texte valeur
        private void clickableTextBoxValueIOT_Clicked(object sender, System.EventArgs e)
        {
            // Same setup as the name box but with the numeric layout, since this box holds a
            // millisecond count.
            keyboardPro1.SetNumLayout(); 
            keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Full;
            keyboardPro1.TapNotification = "No Sound";
            if (ResourceManager.Instance.Culture.ToString() == "fr-FR")
            {
                keyboardPro1.Language = "French";
            }
            else if (ResourceManager.Instance.Culture.ToString() == "de-DE")
            {
                keyboardPro1.Language = "German";
            }
            else
            {
                keyboardPro1.Language = "English";
            }
            keyboardPro1.Show(true);   
        }       

        private void buttonIOTOK_Click(object sender, System.EventArgs e)
        {
           keyboardPro1.Show(false); 
        }

        private void FormInputOutputToEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
	        // Ctrl+E saves a bitmap named after the form's Name, here "FormInputOutputToEdit.bmp".
	        // The return skips the Enter check below.
	        if(e.Control && e.KeyCode == Keys.E)
	        {
                ScreenShot ss = new ScreenShot();
                ss.Snapshot(this.Name.ToString()+".bmp");
		        return;
	        }
            // KeyValue 13 is Enter; KeyPreview routes it here from either text box.
            if (e.KeyValue == 13)
            {
                keyboardPro1.Show(false);
            }
        }

        /// <summary>
        /// Shared by both text boxes. It edits Text directly, so the caret is restored by hand
        /// afterwards.
        /// </summary>
        private void textBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (e.KeyCode == Keys.Back && tb.Text.Length > 0) // Flèche de retour
            {
                // A selection is cut out and the caret goes back to its start. For example,
                // "abcdef" with start 1 and length 3 becomes "a" + "ef" = "aef", caret 1. The
                // caret is set only when text remains.
                if (tb.SelectionLength > 0)
                {
                    int selstart = tb.SelectionStart;
                    tb.Text = tb.Text.Substring(0, tb.SelectionStart) + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);
                    if (tb.Text.Length != 0)
                        tb.SelectionStart = selstart;
                    return;
                }
                // Without a selection, a caret at position 0 does nothing. Otherwise the character
                // before the caret goes: "abcd" with caret 2 becomes "a" + "cd" = "acd", caret 1.
                if (tb.SelectionStart != 0)
                {
                    int selstart = tb.SelectionStart;
                    if (tb.SelectionStart == tb.Text.Length)
                    {
                        tb.Text = tb.Text.Substring(0, tb.Text.Length - 1);
                    }
                    else
                    {
                        tb.Text = tb.Text.Substring(0, tb.SelectionStart - 1) + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);
                    }
                    if (tb.Text.Length != 0)
                        tb.SelectionStart = selstart - 1;
                    return;
                }
            }
            else if (e.KeyCode == Keys.Delete && tb.Text.Length > 0) // Suppression
            {
                e.Handled = true; // the box does not delete again
                // With the caret at the end, Delete acts only when Shift is held, and then drops
                // the last character.
                if (tb.SelectionStart == tb.Text.Length)
                {
                    if (e.Shift)
                    {
                        tb.Text = tb.Text.Substring(0, tb.Text.Length - 1);
                        return;
                    }
                }
                else
                {
                    int selstart = tb.SelectionStart;
                    if (tb.SelectionLength == 0)
                    {
                        if (!e.Control)
                        {
                            tb.Text = tb.Text.Substring(0, selstart) + tb.Text.Substring(selstart + 1);
                            tb.SelectionStart = selstart;
                            return;
                        }
                    }
                    else
                    {
                        tb.Text = tb.Text.Substring(0, selstart) + tb.Text.Substring(selstart + tb.SelectionLength);
                        tb.SelectionStart = selstart;
                        return;
                    }
                }
            }
            // Coller
            else if ((e.Shift && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.V))
            {
                // Shift+Insert or Ctrl+V. The paste runs only when the clipboard offers a string.
                IDataObject iData = Clipboard.GetDataObject();
                if (iData != null && iData.GetDataPresent(typeof(System.String)))
                {
                    string clipboardtext = (string)iData.GetData(typeof(System.String));
                    bool first = false;
                    // Cuts the clip at the first control character that follows a printable one,
                    // so "ab\r\ncd" keeps only "ab". Control characters before the first printable
                    // one are not cut.
                    for (int inc = 0; inc < clipboardtext.Length; inc++)
                    {
                        if (Char.IsControl(clipboardtext, inc))
                        {
                            if (first)
                            {
                                clipboardtext = clipboardtext.Substring(0, inc);
                                break;
                            }
                        }
                        if (!Char.IsControl(clipboardtext, inc))
                        {
                            if (!first)
                                first = true;
                        }
                    }
                    // Replaces any selection with the clip, for example "abc" with caret 1 and
                    // clip "X" gives "aXbc". The caret is not moved here.
                    tb.Text = tb.Text.Substring(0, tb.SelectionStart)
                        + clipboardtext
                        + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);
                }
            }
        }

        /// <summary>
        /// Attached to the value box, so characters typed there pass through unfiltered.
        /// </summary>
        private void labelWindowName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Attached to the name box.
        /// </summary>
        private void labelWindowName_KeyPress_WithChar(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            System.Globalization.NumberFormatInfo nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string chara = e.KeyChar.ToString();
            string dec = nfi.NumberDecimalSeparator;
            string group = nfi.NumberGroupSeparator;
            string neg = nfi.NegativeSign;
			// Marking the event handled drops the character. Only letters, digits and '_' reach
			// the name; spaces and punctuation are discarded.
			if (!Char.IsDigit(e.KeyChar) && !Char.IsLetter(e.KeyChar) && (e.KeyChar != '_'))
				e.Handled = true; // L'évènement n'est pas correctement géré par le framework
            // Enter and Escape (27) hide the keyboard; the filter above has already marked them
            // handled.
            if (e.KeyChar == '\r')
            {
                keyboardPro1.Show(false);
            }
            if (e.KeyChar == 27)
            {
                keyboardPro1.Show(false);
            }
        }

        /// <summary>
        /// The components container also owns the keyboard, so disposing it releases the keyboard
        /// too.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if ( components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// The keyboard is created with this form and the components container. The name box gets
        /// the character filter, while the value box gets the empty KeyPress handler. KeyPreview
        /// lets the form's KeyDown see keys before the focused box does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelEditNameIOT = new System.Windows.Forms.Label();
            this.clickableTextBoxNameIOT = new ClickableTextBox.ClickableTextBox();
            this.labelEditValueIOT = new System.Windows.Forms.Label();
            this.clickableTextBoxValueIOT = new ClickableTextBox.ClickableTextBox();
            this.buttonIOTCancel = new System.Windows.Forms.Button();
            this.buttonIOTOK = new System.Windows.Forms.Button();
            this.labelDim = new System.Windows.Forms.Label();
            this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
			this.checkBoxSystem = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelEditNameIOT
            // 
            this.labelEditNameIOT.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelEditNameIOT.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.labelEditNameIOT.Location = new System.Drawing.Point(0, 0);
            this.labelEditNameIOT.Name = "labelEditNameIOT";
            this.labelEditNameIOT.Size = new System.Drawing.Size(394, 33);
            this.labelEditNameIOT.Text = "*Name from the object :";
            // 
            // clickableTextBoxNameIOT
            // 
            this.clickableTextBoxNameIOT.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxNameIOT.Location = new System.Drawing.Point(3, 36);
            this.clickableTextBoxNameIOT.Name = "clickableTextBoxNameIOT";
            this.clickableTextBoxNameIOT.Size = new System.Drawing.Size(391, 20);
            this.clickableTextBoxNameIOT.TabIndex = 2;
            this.clickableTextBoxNameIOT.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBoxNameIOT_Clicked);
			this.clickableTextBoxNameIOT.KeyDown += new KeyEventHandler(textBox_KeyDown);
            this.clickableTextBoxNameIOT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_WithChar);
            // 
            // labelEditValueIOT
            // 
            this.labelEditValueIOT.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelEditValueIOT.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.labelEditValueIOT.Location = new System.Drawing.Point(3, 94);
            this.labelEditValueIOT.Name = "labelEditValueIOT";
            this.labelEditValueIOT.Size = new System.Drawing.Size(230, 33);
            this.labelEditValueIOT.Text = "*Value from the object :";
            // 
            // clickableTextBoxValueIOT
            // 
            this.clickableTextBoxValueIOT.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.clickableTextBoxValueIOT.Location = new System.Drawing.Point(3, 130);
            this.clickableTextBoxValueIOT.Name = "clickableTextBoxValueIOT";
            this.clickableTextBoxValueIOT.Size = new System.Drawing.Size(157, 20);
            this.clickableTextBoxValueIOT.TabIndex = 7;
            this.clickableTextBoxValueIOT.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBoxValueIOT_Clicked);
			this.clickableTextBoxValueIOT.KeyDown += new KeyEventHandler(textBox_KeyDown);
            this.clickableTextBoxValueIOT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            // 
            // buttonIOTCancel
            // 
            this.buttonIOTCancel.Location = new System.Drawing.Point(239, 187);
            this.buttonIOTCancel.Name = "buttonIOTCancel";
            this.buttonIOTCancel.Size = new System.Drawing.Size(158, 68);
            this.buttonIOTCancel.TabIndex = 9;
            this.buttonIOTCancel.Text = "*Cancel";
            this.buttonIOTCancel.Click += new System.EventHandler(this.buttonIOTCancel_Click);
            // 
            // buttonIOTOK
            // 
            this.buttonIOTOK.Location = new System.Drawing.Point(3, 187);
            this.buttonIOTOK.Name = "buttonIOTOK";
            this.buttonIOTOK.Size = new System.Drawing.Size(158, 68);
            this.buttonIOTOK.TabIndex = 8;
            this.buttonIOTOK.Text = "*OK";
            this.buttonIOTOK.Click += new System.EventHandler(this.buttonIOTOK_Click);
            // 
            // labelDim
            // 
            this.labelDim.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.labelDim.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.labelDim.Location = new System.Drawing.Point(166, 130);
            this.labelDim.Name = "labelDim";
            this.labelDim.Size = new System.Drawing.Size(118, 54);
            this.labelDim.Text = "ms";
            // 
			// checkBoxSystem
			// 
			this.checkBoxSystem.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.checkBoxSystem.Location = new System.Drawing.Point(239, 94);
			this.checkBoxSystem.Name = "checkBoxSystem";
			this.checkBoxSystem.Size = new System.Drawing.Size(158, 20);
			this.checkBoxSystem.TabIndex = 12;
			this.checkBoxSystem.Text = "_checkBoxSystem";
			// 
            // FormInputOutputToEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(400, 235);
            this.ControlBox = false;
			this.Controls.Add(checkBoxSystem);
            this.Controls.Add(this.labelDim);
            this.Controls.Add(this.buttonIOTCancel);
            this.Controls.Add(this.buttonIOTOK);
            this.Controls.Add(this.clickableTextBoxValueIOT);
            this.Controls.Add(this.labelEditValueIOT);
            this.Controls.Add(this.clickableTextBoxNameIOT);
            this.Controls.Add(this.labelEditNameIOT);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(200, 112);
            this.Name = "FormInputOutputToEdit";
            this.Text = "FormIOTToEdit";
			this.KeyDown += new KeyEventHandler(this.FormInputOutputToEdit_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
