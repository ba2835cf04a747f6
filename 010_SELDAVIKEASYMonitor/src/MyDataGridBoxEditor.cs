/*
 * Lets the user edit one text value in a modal dialog with an on-screen keyboard. The constructor
 * fills in localized captions and the starting text, picks the keyboard language from the resource
 * manager's culture, shows the keyboard and puts the caret at the end. Key presses on the text box
 * go through two handlers: the KeyDown handler carries out backspace, delete and paste by
 * rebuilding the Text string itself, and the KeyPress handler rejects any character that is not a
 * letter, digit or space. OK and Cancel both hide the keyboard and close; the caller reads
 * DialogResult and the public text box.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using CompactFramework.Utilities.Localization;
using ClickableTextBox;

namespace SELDAVIK.EASYMonitor
{
    public partial class MyDataGridBoxEditor : Form
    {
        /// <summary>
        /// The text argument must not be null, since its Length sets the caret position after the
        /// keyboard is shown.
        /// </summary>
        public MyDataGridBoxEditor(string text)
        {
            //
            // Required designer support for the InitializeComponent method
            //
            InitializeComponent();
            #region *** *** ***  LOCALIZATION *** *** *** //
            labelObjectToEdit.Text = ResourceManager.Instance.GetString("labelObjectToEdit");
            buttonDataGridTextEditorOR.Text = ResourceManager.Instance.GetString("button_OK");
            buttonDataGridBoxEditorCancel.Text = ResourceManager.Instance.GetString("buttonClose");

            clickableTextBoxEditor.Text = text;
            #endregion

            // With DialogResult set on the buttons, a click ends ShowDialog with Cancel or OK, so
            // the click handlers only have to hide the keyboard and close.
            buttonDataGridBoxEditorCancel.DialogResult = DialogResult.Cancel;
            buttonDataGridTextEditorOR.DialogResult = DialogResult.OK;
            #region ** *** *** *** keyboard behaviour *** *** *** **
            keyboardPro1.SetTextLayout();
            keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.ScreenCenter;
            keyboardPro1.TapNotification = "No Sound";

            // Only the exact cultures fr-FR and de-DE switch the layout; any other culture, such
            // as fr-CH, gets the English keyboard.
            if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "fr-FR")//French
            {
                keyboardPro1.Language = "French";
            }
            else if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "de-DE")//German
            {
                keyboardPro1.Language = "German";
            }
            else
            {
                keyboardPro1.Language = "English"; //English
            }
            // Shown from the constructor, so the panel is up as soon as the dialog opens; both
            // button handlers hide it again before closing.
            keyboardPro1.Show(true);

            //*** Cursor at End ***
            clickableTextBoxEditor.SelectionStart = text.Length;
            clickableTextBoxEditor.SelectionLength = 0;
           
            clickableTextBoxEditor.Focus();
            #endregion
        }

        /// <summary>
        /// If dialogBox result = OK save setpoint
        /// </summary>
        private void buttonDataGridTextEditorOR_Click(object sender, EventArgs e)
        {
            // Hides the panel shown in the constructor before the form closes; the OK result
            // itself comes from the button's DialogResult.
            keyboardPro1.Show(false);
            this.Close();
        }

        /// <summary>
        /// If dialogBox result = Cancel do nothing
        /// </summary>
        private void buttonDataGridBoxEditorCancel_Click(object sender, EventArgs e)
        {
            keyboardPro1.Show(false);
            this.Close();
        }

        /// <summary>
        /// key down event
        /// </summary>
        private void MyDataGridBoxEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+E saves a bitmap of the dialog, named after the form's Name, and returns
            // without further key handling.
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot ss = new Utility.ScreenShot.ScreenShot(); ss.Snapshot(this.Name.ToString() + ".bmp"); return; ;
            }
            // Because KeyPreview is on, the form sees Enter (key value 13) before the text box; it
            // only hides the keyboard and does not close the dialog.
            if ((e.KeyValue == 13)) { keyboardPro1.Show(false); }
        }


        /// <summary>
        /// + added BackSpace and Control/Shift handling,
        /// + no paste-cancel if paste data == null / no text
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Each branch rebuilds Text from substrings and then sets SelectionStart again,
            // because assigning Text loses the caret position.
            try
            {
                TextBox ssender = (TextBox)sender;
                if ((((e.KeyCode == Keys.Back)) && ssender.Text.Length > 0))
                {
                    // With a selection, backspace removes exactly the selected span and leaves the
                    // caret where it began; e.g. "abcdef" with start 2 and length 3 becomes "abf"
                    // with the caret at 2.
                    if (ssender.SelectionLength > 0)
                    {
                        int i = ssender.SelectionStart;
                        ssender.Text = ssender.Text.Substring(0, ssender.SelectionStart) + ssender.Text.Substring(ssender.SelectionStart + ssender.SelectionLength);
                        if (ssender.Text.Length > 0) { ssender.SelectionStart = i; }
                    }
                    else if (ssender.SelectionStart > 0)
                    {
                        int i = ssender.SelectionStart;
                        // Without a selection, the character left of the caret is removed; e.g.
                        // "abc" with the caret at 1 becomes "bc" with the caret at 0, and with the
                        // caret at 3 it becomes "ab" with the caret at 2.
                        if (ssender.SelectionStart == ssender.Text.Length)
                        {
                            ssender.Text = ssender.Text.Substring(0, ssender.Text.Length - 1);
                        }
                        else
                        {
                            ssender.Text = ssender.Text.Substring(0, ssender.SelectionStart - 1) + ssender.Text.Substring(ssender.SelectionStart + ssender.SelectionLength);
                        }
                        if (ssender.Text.Length > 0) { ssender.SelectionStart = i - 1; }
                    }
                }
                else if (((e.KeyCode == Keys.Delete)) && ssender.Text.Length > 0)
                {
                    e.Handled = true; // the box does not delete again
                    // At the end of the text, plain Delete does nothing and Shift+Delete removes
                    // the last character.
                    if (ssender.SelectionStart == ssender.Text.Length)
                    {
                        if (e.Shift)
                        {
                            ssender.Text = ssender.Text.Substring(0, ssender.Text.Length - 1);
                        }
                    }
                    else
                    {
                        int i = ssender.SelectionStart;
                        if (ssender.SelectionLength != 0)
                        {
                            ssender.Text = ssender.Text.Substring(0, i) + ssender.Text.Substring(i + ssender.SelectionLength);
                        }
                        else if (!e.Control)
                        {
                            ssender.Text = ssender.Text.Substring(0, i) + ssender.Text.Substring(i + 1);
                        }
                        ssender.SelectionStart = i;
                    }
                }
                else if ((e.Shift && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.V))
                {
                    // Only clipboard data available as a string is pasted; an empty clipboard or
                    // non-text data leaves the text unchanged.
                    IDataObject iData = Clipboard.GetDataObject();
                    if ((iData != null) && iData.GetDataPresent(String.Empty.GetType()))
                    {
                        string str = iData.GetData(String.Empty.GetType()).ToString();

                        //*** descart clipboard text control/invisible characters after first visible character***
                        bool Noninvisible = false;
                        // Leading control characters are kept, but the text is cut at the first
                        // control character after a visible one, so a copied line break and
                        // everything after it is dropped; e.g. "ab\r\ncd" pastes as "ab".
                        for (int i = 0; i < str.Length; i++)
                        {
                            if (Char.IsControl(str, i))
                            { if (Noninvisible) { str = str.Substring(0, i); break; } }
                            if ((!Char.IsControl(str, i) && (Noninvisible == false))) { Noninvisible = true; }
                        }
						// The pasted text replaces any selection at the caret and is not passed
						// through the KeyPress character filter.
						ssender.Text = ssender.Text.Substring(0, ssender.SelectionStart) + str + ssender.Text.Substring(ssender.SelectionStart + ssender.SelectionLength);                       
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception from the edit is logged with the form name and handler, then shown
                // in a message box instead of leaving the key event.
                MyLogging.MyLogging.LogMyState(exp, this.Name, "textBox_KeyDown()");
                MyMessageBox.MyMessageBox.ShowBox(exp.Message, "textBox_KeyDown()", false, System.Drawing.Color.Maroon);
            }
        }

        /// <summary>
        /// Accepts letters, digits and spaces
        /// helper to exclude exceptions - force to obey the specified formats
        /// </summary>
        private void labelWindowName_KeyPress_WithChar(object sender, KeyPressEventArgs e)
        {
            try
            {
                TextBox cb = (TextBox)sender;

                NumberFormatInfo nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
                string decimalSeparater = e.KeyChar.ToString();
                string decimalSymbol = nfi.NumberDecimalSeparator;
                string groupSymbol = nfi.NumberGroupSeparator;
                string negativeSign = nfi.NegativeSign;

                // Setting Handled drops the character, so punctuation, symbols and control
                // characters such as Backspace never reach the text box; deletion therefore
                // depends on the KeyDown handler.
                if (!(Char.IsDigit(e.KeyChar)) && !(Char.IsLetter(e.KeyChar)) && (e.KeyChar != ' '))
                {
                    e.Handled = true;
                }

                // Enter and Escape are already rejected as characters by the check above, but they
                // still hide the keyboard; neither one closes the dialog.
                if (e.KeyChar == (char)Keys.Enter) { keyboardPro1.Show(false); }
                if (e.KeyChar == (char)Keys.Escape) { keyboardPro1.Show(false); }

            }
            catch (Exception exp)
            {
                MyLogging.MyLogging.LogMyState(exp, this.Name, "labelWindowName_KeyPress_WithChar()");
                MyMessageBox.MyMessageBox.ShowBox(exp.Message, "labelWindowName_KeyPress_WithChar()", false, System.Drawing.Color.Maroon);
            }
        }
    }
}
