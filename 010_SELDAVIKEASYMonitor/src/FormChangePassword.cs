/*
 * Runs a three-step code change in which the PasswordIndex field routes every keypad press to one
 * of three read-only, masked text boxes. Load fills obj from the stored settings and sets step 1.
 * Step 1 compares the entry with obj.Password, step 2 accepts only exactly four digits, and step 3
 * requires the repeat to match before it writes obj.Password and saves obj. Each OK button
 * disables itself and enables the next one, so the steps can only run in order. Help, close and a
 * Ctrl+E screenshot sit beside this flow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MyMessageBox;
using MyLogging;
using CompactFramework.Utilities.Localization;
using Utility.ScreenShot;

namespace SELDAVIK.EASYMonitor
{
    public class FormChangePassword : Form
    {
        private SELDAVIK.MP85AToolkit.MP85 mDevice;
        /// <summary>
        /// Supplies mWaitCursor, which the constructor and Load show and hide, so it must be a live
        /// form before this dialog is built.
        /// </summary>
        private FormMain frmParent;
        /// <summary>
        /// Brought to the front and activated when this dialog closes; it is used only as a plain
        /// Form.
        /// </summary>
        private Form frmParent2;
        /// <summary>
        /// Reads settings into obj on Load and writes obj back after step 3, with an empty string
        /// as the first argument both times.
        /// </summary>
        clControlXML oSettings = new clControlXML();
        /// <summary>
        /// Holds the loaded settings. Step 1 compares against its Password, and step 3 overwrites
        /// Password. This form changes no other value before passing obj back to SaveSetting.
        /// </summary>
        clControlFunction obj = new clControlFunction();
        /// <summary>
        /// Active step: 1 is the current code, 2 the new code, 3 the repeat. It is 0 until Load
        /// runs, and every keypad handler ignores any value outside 1 to 3.
        /// </summary>
        private int PasswordIndex;
        /// <summary>
        /// Scratch value for backspace, holding the index of the last character of the active
        /// field, or -1 when the field is empty.
        /// </summary>
        private int length;
        /// <summary>
        /// Most recent help window; each Help press replaces it with a new instance.
        /// </summary>
        private FormHelp mDlgHelp;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelActualPassword;
        private System.Windows.Forms.TextBox textBox_password;
        private System.Windows.Forms.Label labelNewPassword;
        private System.Windows.Forms.TextBox textBoxNewPassword;
        private System.Windows.Forms.Label labelReNewPassword;
        private System.Windows.Forms.TextBox textBoxNewPassword2;
        private System.Windows.Forms.Panel panelPasswordOK;
        private System.Windows.Forms.Panel panelNewPasswordOK;
        private System.Windows.Forms.Panel panelNewPassword2OK;
        private System.Windows.Forms.Panel panel1;
        private Renvaren.Controls.OutlookControls.ImageButton buttonOKPassword;
        private Renvaren.Controls.OutlookControls.ImageButton buttonOKNewPassword;
        private Renvaren.Controls.OutlookControls.ImageButton buttonOKNewPassword2;
        private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCloseChangePass;
        private Renvaren.Controls.OutlookControls.ImageButton button_char5;
        private Renvaren.Controls.OutlookControls.ImageButton button_char4;
        private Renvaren.Controls.OutlookControls.ImageButton button_char3;
        private Renvaren.Controls.OutlookControls.ImageButton button_char2;
        private Renvaren.Controls.OutlookControls.ImageButton button_char1;
        private Renvaren.Controls.OutlookControls.ImageButton button_del;
        private Renvaren.Controls.OutlookControls.ImageButton button_back;
        private Renvaren.Controls.OutlookControls.ImageButton button_char0;
        private Renvaren.Controls.OutlookControls.ImageButton button_char9;
        private Renvaren.Controls.OutlookControls.ImageButton button_char8;
        private Renvaren.Controls.OutlookControls.ImageButton button_char7;
        private Renvaren.Controls.OutlookControls.ImageButton button_char6;

        #region Methoden

        /// <summary>
        /// Device is only stored here. The parent references must be assigned before mWaitCursor is
        /// used. InitializeComponent must run before the label texts are set, because it creates
        /// the labels and sets placeholder texts that the localized strings then replace.
        /// </summary>
        public FormChangePassword(ref SELDAVIK.MP85AToolkit.MP85 Device, FormMain frm, Form frm2)
        {
            this.mDevice = Device;
            this.frmParent = frm;
            this.frmParent2 = frm2;
            // Refresh forces the cursor to paint now, since the UI thread stays busy building
            // controls until the matching Hide.
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();
            InitializeComponent();
            this.labelActualPassword.Text = ResourceManager.Instance.GetString("labelActualPassword");
            this.labelNewPassword.Text = ResourceManager.Instance.GetString("labelNewPassword");
            this.labelReNewPassword.Text = ResourceManager.Instance.GetString("labelReNewPassword");
            this.Text = ResourceManager.Instance.GetString("FormChangePassword");

            frmParent.mWaitCursor.Hide();
            frmParent.mWaitCursor.Refresh();

        }

        /// <summary>
        /// Closing midway saves nothing, because only a successful step 3 writes the settings.
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
            frmParent2.BringToFront();
            frmParent2.Activate();

        }
        #endregion

        /// <summary>
        /// Resets the flow on every load: step 1 is active and only its OK button is enabled.
        /// </summary>
        private void FormChangePassword_Load(object sender, EventArgs e)
        {
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();
            PasswordIndex = 1;
            this.buttonOKPassword.Enabled = true;
            this.buttonOKNewPassword.Enabled = false;
            this.buttonOKNewPassword2.Enabled = false;
            // Fills obj by reference before the operator can press the first OK, so step 1
            // compares against the value stored when the form loaded, 1111 while none is stored
            // (as FormPassword takes it).
            this.oSettings.LoadSetting("", ref this.obj);
            if (this.obj.Password.Length == 0)
                this.obj.Password = "1111";

            frmParent.mWaitCursor.Hide();
            frmParent.mWaitCursor.Refresh();

        }

        /// <summary>
        /// Appends the digit to the field chosen by PasswordIndex while it holds fewer than four
        /// characters. For example, "123" becomes "1232", and further presses leave it unchanged.
        /// The explicit check is needed because MaxLength does not limit Text set from code.
        /// </summary>
        private void button_char2_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    if (this.textBox_password.Text.Length < 4)
                    { this.textBox_password.Text = this.textBox_password.Text + "2"; }
                    break;
                case 2:
                    if (this.textBoxNewPassword.Text.Length < 4)
                    { this.textBoxNewPassword.Text = this.textBoxNewPassword.Text + "2"; }
                    break;
                case 3:
                    if (this.textBoxNewPassword2.Text.Length < 4)
                    { this.textBoxNewPassword2.Text = this.textBoxNewPassword2.Text + "2"; }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each digit handler differs only in the character it appends, so any change to the
        /// routing or the four-character limit must be made in all ten.
        /// </summary>
        private void button_char3_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    if (this.textBox_password.Text.Length < 4)
                    { this.textBox_password.Text = this.textBox_password.Text + "3"; }
                    break;
                case 2:
                    if (this.textBoxNewPassword.Text.Length < 4)
                    { this.textBoxNewPassword.Text = this.textBoxNewPassword.Text + "3"; }
                    break;
                case 3:
                    if (this.textBoxNewPassword2.Text.Length < 4)
                    { this.textBoxNewPassword2.Text = this.textBoxNewPassword2.Text + "3"; }
                    break;
                default:
                    break;
            }
        }

        private void button_char4_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    if (this.textBox_password.Text.Length < 4)
                    { this.textBox_password.Text = this.textBox_password.Text + "4"; }
                    break;
                case 2:
                    if (this.textBoxNewPassword.Text.Length < 4)
                    { this.textBoxNewPassword.Text = this.textBoxNewPassword.Text + "4"; }
                    break;
                case 3:
                    if (this.textBoxNewPassword2.Text.Length < 4)
                    { this.textBoxNewPassword2.Text = this.textBoxNewPassword2.Text + "4"; }
                    break;
                default:
                    break;
            }
        }

        private void button_char5_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    if (this.textBox_password.Text.Length < 4)
                    { this.textBox_password.Text = this.textBox_password.Text + "5"; }
                    break;
                case 2:
                    if (this.textBoxNewPassword.Text.Length < 4)
                    { this.textBoxNewPassword.Text = this.textBoxNewPassword.Text + "5"; }
                    break;
                case 3:
                    if (this.textBoxNewPassword2.Text.Length < 4)
                    { this.textBoxNewPassword2.Text = this.textBoxNewPassword2.Text + "5"; }
                    break;
                default:
                    break;
            }
        }

        private void button_char6_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    if (this.textBox_password.Text.Length < 4)
                    { this.textBox_password.Text = this.textBox_password.Text + "6"; }
                    break;
                case 2:
                    if (this.textBoxNewPassword.Text.Length < 4)
                    { this.textBoxNewPassword.Text = this.textBoxNewPassword.Text + "6"; }
                    break;
                case 3:
                    if (this.textBoxNewPassword2.Text.Length < 4)
                    { this.textBoxNewPassword2.Text = this.textBoxNewPassword2.Text + "6"; }
                    break;
                default:
                    break;
            }
        }

        private void button_char7_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    if (this.textBox_password.Text.Length < 4)
                    { this.textBox_password.Text = this.textBox_password.Text + "7"; }
                    break;
                case 2:
                    if (this.textBoxNewPassword.Text.Length < 4)
                    { this.textBoxNewPassword.Text = this.textBoxNewPassword.Text + "7"; }
                    break;
                case 3:
                    if (this.textBoxNewPassword2.Text.Length < 4)
                    { this.textBoxNewPassword2.Text = this.textBoxNewPassword2.Text + "7"; }
                    break;
                default:
                    break;
            }

        }

        private void button_char8_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    if (this.textBox_password.Text.Length < 4)
                    { this.textBox_password.Text = this.textBox_password.Text + "8"; }
                    break;
                case 2:
                    if (this.textBoxNewPassword.Text.Length < 4)
                    { this.textBoxNewPassword.Text = this.textBoxNewPassword.Text + "8"; }
                    break;
                case 3:
                    if (this.textBoxNewPassword2.Text.Length < 4)
                    { this.textBoxNewPassword2.Text = this.textBoxNewPassword2.Text + "8"; }
                    break;
                default:
                    break;
            }
            
        }

        private void button_char9_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    if (this.textBox_password.Text.Length < 4)
                    { this.textBox_password.Text = this.textBox_password.Text + "9"; }
                    break;
                case 2:
                    if (this.textBoxNewPassword.Text.Length < 4)
                    { this.textBoxNewPassword.Text = this.textBoxNewPassword.Text + "9"; }
                    break;
                case 3:
                    if (this.textBoxNewPassword2.Text.Length < 4)
                    { this.textBoxNewPassword2.Text = this.textBoxNewPassword2.Text + "9"; }
                    break;
                default:
                    break;
            }
            
        }

        private void button_char0_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    if (this.textBox_password.Text.Length < 4)
                    { this.textBox_password.Text = this.textBox_password.Text + "0"; }
                    break;
                case 2:
                    if (this.textBoxNewPassword.Text.Length < 4)
                    { this.textBoxNewPassword.Text = this.textBoxNewPassword.Text + "0"; }
                    break;
                case 3:
                    if (this.textBoxNewPassword2.Text.Length < 4)
                    { this.textBoxNewPassword2.Text = this.textBoxNewPassword2.Text + "0"; }
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// Removes the last character of the active field only. For example, "123" gives length 2,
        /// and Remove(2, 1) leaves "12".
        /// </summary>
        private void button_back_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    length = this.textBox_password.Text.Length - 1;
                    // For an empty field, length is -1, and without this guard Remove would throw
                    // ArgumentOutOfRangeException.
                    if (length >= 0)
                    {
                        this.textBox_password.Text = this.textBox_password.Text.Remove(length, 1);
                    }
                    break;
                case 2:
                    length = this.textBoxNewPassword.Text.Length - 1;
                    if (length >= 0)
                    {
                        this.textBoxNewPassword.Text = this.textBoxNewPassword.Text.Remove(length, 1);
                    }
                    break;
                case 3:
                    length = this.textBoxNewPassword2.Text.Length - 1;
                    if (length >= 0)
                    {
                        this.textBoxNewPassword2.Text = this.textBoxNewPassword2.Text.Remove(length, 1);
                    }
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// Clears only the active field; fields already confirmed in earlier steps keep their text.
        /// </summary>
        private void button_del_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    this.textBox_password.Text = "";
                    break;
                case 2:
                    this.textBoxNewPassword.Text = "";
                    break;
                case 3:
                    this.textBoxNewPassword2.Text = "";
                    break;
                default:
                    break;
            }
            
        }

        private void button_char1_Click(object sender, EventArgs e)
        {
            switch (PasswordIndex)
            {
                case 1:
                    if (this.textBox_password.Text.Length < 4)
                    { this.textBox_password.Text = this.textBox_password.Text + "1"; }
                    break;
                case 2:
                    if (this.textBoxNewPassword.Text.Length < 4)
                    { this.textBoxNewPassword.Text = this.textBoxNewPassword.Text + "1"; }
                    break;
                case 3:
                    if (this.textBoxNewPassword2.Text.Length < 4)
                    { this.textBoxNewPassword2.Text = this.textBoxNewPassword2.Text + "1"; }
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// Compares with string equality, which is ordinal and exact. On a match the green panel
        /// shows, this button locks and the keypad moves to the new-code field. A mismatch shows
        /// the localized error in maroon, clears the entry and stays at step 1.
        /// </summary>
        private void buttonOKPassword_Click(object sender, EventArgs e)
        {
            if (this.textBox_password.Text == this.obj.Password)
            {
                this.panelPasswordOK.Visible = true;
                this.buttonOKPassword.Enabled = false;
                this.buttonOKNewPassword.Enabled = true;
                PasswordIndex = 2;
            }
            else
            {
                MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MSGWrongPassword"), false, Color.Maroon);
                this.textBox_password.Text = "";
            }
        }

        /// <summary>
        /// The keypad never allows more than four characters, so only a short entry fails here. For
        /// example, "12" shows the length error and clears the field, while "1234" advances to step
        /// 3.
        /// </summary>
        private void buttonOKNewPassword_Click(object sender, EventArgs e)
        {
            if (this.textBoxNewPassword.Text.Length == 4)
            {
                this.panelNewPasswordOK.Visible = true;
                this.buttonOKNewPassword.Enabled = false;
                this.buttonOKNewPassword2.Enabled = true;
                PasswordIndex = 3;
            }
            else
            {
                MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MSGWrongPasswordLength"), false, Color.Maroon);
                this.textBoxNewPassword.Text = "";
            }
        }

        /// <summary>
        /// The new-code field cannot change at this point, because PasswordIndex is 3 and the
        /// keypad edits only the repeat field. A match therefore also implies four digits. A
        /// mismatch clears only the repeat, so the operator re-enters just that entry.
        /// </summary>
        private void buttonOKNewPassword2_Click(object sender, EventArgs e)
        {
            if (this.textBoxNewPassword.Text == this.textBoxNewPassword2.Text)
            {
                this.panelNewPassword2OK.Visible = true;
                // After a successful save no OK button is enabled. The keypad still edits the
                // repeat field, but nothing more can be saved until the form loads again.
                this.buttonOKNewPassword2.Enabled = false;

                // Password must be assigned before SaveSetting so that the write carries the new
                // code.
                this.obj.Password = this.textBoxNewPassword2.Text;
                this.oSettings.SaveSetting("", obj);
            }
            else
            {
                MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MSGErrorNewPassword"), false, Color.Maroon);
                this.textBoxNewPassword2.Text = "";
            }
        }

        /// <summary>
        /// Ctrl+E writes a screenshot named after the form's Name, for example
        /// "FormChangePassword.bmp". KeyPreview is set in the designer so the form receives keys
        /// even while a child control has focus.
        /// </summary>
        private void FormChangePassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                ScreenShot CatchIt = new ScreenShot();
                CatchIt.Snapshot(this.Name.ToString() + ".bmp");

            }
        }

        /// <summary>
        /// Show is non-modal and returns at once, so the form is disabled only while the help
        /// window is being built. The finally block re-enables the form even when construction
        /// throws.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                mDlgHelp = new FormHelp(this.Name, this, frmParent);
                mDlgHelp.Show();
                this.Enabled = true;
            }
            catch (Exception ex)
            {
                // Logs the exception with the form name and handler name before showing its
                // message, so the failure is recorded even if the operator dismisses the box.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonHelp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonHelp_Click()", false, Color.Maroon);
            }
            finally
            {
                this.Enabled = true;
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {

        }

        private void btnConnect_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// components is never assigned in the shown code, so the null check skips it and only the
        /// base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Places the keypad inside panel1 and puts each read-only, star-masked field beside its OK
        /// button and a hidden green step indicator. Because the fields are read-only, text changes
        /// only through the keypad handlers. The form is fixed at 800x480 with no control box, so
        /// it closes only through its own button.
        /// </summary>
        private void InitializeComponent()
        {
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin1 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin2 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin3 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin4 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin5 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormChangePassword));
            this.labelActualPassword = new System.Windows.Forms.Label();
            this.textBox_password = new System.Windows.Forms.TextBox();
            this.labelNewPassword = new System.Windows.Forms.Label();
            this.textBoxNewPassword = new System.Windows.Forms.TextBox();
            this.labelReNewPassword = new System.Windows.Forms.Label();
            this.textBoxNewPassword2 = new System.Windows.Forms.TextBox();
            this.panelPasswordOK = new System.Windows.Forms.Panel();
            this.panelNewPasswordOK = new System.Windows.Forms.Panel();
            this.panelNewPassword2OK = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCloseChangePass = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonHelp = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonOKNewPassword2 = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonOKNewPassword = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonOKPassword = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_del = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_back = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_char0 = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_char9 = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_char8 = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_char7 = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_char6 = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_char5 = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_char4 = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_char3 = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_char2 = new Renvaren.Controls.OutlookControls.ImageButton();
            this.button_char1 = new Renvaren.Controls.OutlookControls.ImageButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCloseChangePass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOKNewPassword2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOKNewPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOKPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_del)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_back)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelActualPassword
            // 
            this.labelActualPassword.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelActualPassword.Location = new System.Drawing.Point(462, 15);
            this.labelActualPassword.Name = "labelActualPassword";
            this.labelActualPassword.Size = new System.Drawing.Size(272, 30);
            this.labelActualPassword.Text = "_labelActualPassword";
            // 
            // textBox_password
            // 
            this.textBox_password.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.textBox_password.Location = new System.Drawing.Point(462, 48);
            this.textBox_password.MaxLength = 4;
            this.textBox_password.Name = "textBox_password";
            this.textBox_password.PasswordChar = '*';
            this.textBox_password.ReadOnly = true;
            this.textBox_password.Size = new System.Drawing.Size(146, 84);
            this.textBox_password.TabIndex = 83;
            // 
            // labelNewPassword
            // 
            this.labelNewPassword.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelNewPassword.Location = new System.Drawing.Point(462, 145);
            this.labelNewPassword.Name = "labelNewPassword";
            this.labelNewPassword.Size = new System.Drawing.Size(271, 30);
            this.labelNewPassword.Text = "_labelNewPassword";
            // 
            // textBoxNewPassword
            // 
            this.textBoxNewPassword.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.textBoxNewPassword.Location = new System.Drawing.Point(462, 178);
            this.textBoxNewPassword.MaxLength = 4;
            this.textBoxNewPassword.Name = "textBoxNewPassword";
            this.textBoxNewPassword.PasswordChar = '*';
            this.textBoxNewPassword.ReadOnly = true;
            this.textBoxNewPassword.Size = new System.Drawing.Size(146, 84);
            this.textBoxNewPassword.TabIndex = 87;
            // 
            // labelReNewPassword
            // 
            this.labelReNewPassword.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelReNewPassword.Location = new System.Drawing.Point(462, 276);
            this.labelReNewPassword.Name = "labelReNewPassword";
            this.labelReNewPassword.Size = new System.Drawing.Size(272, 30);
            this.labelReNewPassword.Text = "_labelReNewPassword";
            // 
            // textBoxNewPassword2
            // 
            this.textBoxNewPassword2.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.textBoxNewPassword2.Location = new System.Drawing.Point(462, 309);
            this.textBoxNewPassword2.MaxLength = 4;
            this.textBoxNewPassword2.Name = "textBoxNewPassword2";
            this.textBoxNewPassword2.PasswordChar = '*';
            this.textBoxNewPassword2.ReadOnly = true;
            this.textBoxNewPassword2.Size = new System.Drawing.Size(146, 84);
            this.textBoxNewPassword2.TabIndex = 90;
            // 
            // panelPasswordOK
            // 
            this.panelPasswordOK.BackColor = System.Drawing.Color.Green;
            this.panelPasswordOK.Location = new System.Drawing.Point(614, 48);
            this.panelPasswordOK.Name = "panelPasswordOK";
            this.panelPasswordOK.Size = new System.Drawing.Size(28, 28);
            this.panelPasswordOK.Visible = false;
            // 
            // panelNewPasswordOK
            // 
            this.panelNewPasswordOK.BackColor = System.Drawing.Color.Green;
            this.panelNewPasswordOK.Location = new System.Drawing.Point(614, 178);
            this.panelNewPasswordOK.Name = "panelNewPasswordOK";
            this.panelNewPasswordOK.Size = new System.Drawing.Size(28, 28);
            this.panelNewPasswordOK.Visible = false;
            // 
            // panelNewPassword2OK
            // 
            this.panelNewPassword2OK.BackColor = System.Drawing.Color.Green;
            this.panelNewPassword2OK.Location = new System.Drawing.Point(614, 309);
            this.panelNewPassword2OK.Name = "panelNewPassword2OK";
            this.panelNewPassword2OK.Size = new System.Drawing.Size(28, 28);
            this.panelNewPassword2OK.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Navy;
            this.panel1.Controls.Add(this.button_del);
            this.panel1.Controls.Add(this.button_back);
            this.panel1.Controls.Add(this.button_char0);
            this.panel1.Controls.Add(this.button_char9);
            this.panel1.Controls.Add(this.button_char8);
            this.panel1.Controls.Add(this.button_char7);
            this.panel1.Controls.Add(this.button_char6);
            this.panel1.Controls.Add(this.button_char5);
            this.panel1.Controls.Add(this.button_char4);
            this.panel1.Controls.Add(this.button_char3);
            this.panel1.Controls.Add(this.button_char2);
            this.panel1.Controls.Add(this.button_char1);
            this.panel1.Location = new System.Drawing.Point(22, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(351, 362);
            // 
            // buttonCloseChangePass
            // 
            this.buttonCloseChangePass.AutoTransparent = false;
            this.buttonCloseChangePass.BorderColor = System.Drawing.Color.DimGray;
            this.buttonCloseChangePass.BorderCornerSize = 0;
            this.buttonCloseChangePass.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Exit")));
            this.buttonCloseChangePass.ImageDisabled = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Exit_disabled")));
            this.buttonCloseChangePass.ImageMargin = imageMargin1;
            this.buttonCloseChangePass.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Exit_pressed")));
            this.buttonCloseChangePass.Location = new System.Drawing.Point(738, 418);
            this.buttonCloseChangePass.Name = "buttonCloseChangePass";
            this.buttonCloseChangePass.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonCloseChangePass.Size = new System.Drawing.Size(59, 59);
            this.buttonCloseChangePass.StretchImage = true;
            this.buttonCloseChangePass.TabIndex = 219;
            this.buttonCloseChangePass.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.AutoTransparent = false;
            this.buttonHelp.BorderColor = System.Drawing.Color.DimGray;
            this.buttonHelp.BorderCornerSize = 0;
            this.buttonHelp.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Help")));
            this.buttonHelp.ImageDisabled = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Help_disabled")));
            this.buttonHelp.ImageMargin = imageMargin2;
            this.buttonHelp.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.Help_pressed")));
            this.buttonHelp.Location = new System.Drawing.Point(673, 418);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonHelp.Size = new System.Drawing.Size(59, 59);
            this.buttonHelp.StretchImage = true;
            this.buttonHelp.TabIndex = 218;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonOKNewPassword2
            // 
            this.buttonOKNewPassword2.AutoTransparent = false;
            this.buttonOKNewPassword2.BorderColor = System.Drawing.Color.DimGray;
            this.buttonOKNewPassword2.BorderCornerSize = 0;
            this.buttonOKNewPassword2.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonOKNewPassword2.ImageDefault")));
            this.buttonOKNewPassword2.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonOKNewPassword2.ImageDisabled")));
            this.buttonOKNewPassword2.ImageMargin = imageMargin3;
            this.buttonOKNewPassword2.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonOKNewPassword2.ImagePressed")));
            this.buttonOKNewPassword2.Location = new System.Drawing.Point(610, 338);
            this.buttonOKNewPassword2.Name = "buttonOKNewPassword2";
            this.buttonOKNewPassword2.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonOKNewPassword2.Size = new System.Drawing.Size(59, 59);
            this.buttonOKNewPassword2.StretchImage = true;
            this.buttonOKNewPassword2.TabIndex = 217;
            this.buttonOKNewPassword2.Click += new System.EventHandler(this.buttonOKNewPassword2_Click);
            // 
            // buttonOKNewPassword
            // 
            this.buttonOKNewPassword.AutoTransparent = false;
            this.buttonOKNewPassword.BorderColor = System.Drawing.Color.DimGray;
            this.buttonOKNewPassword.BorderCornerSize = 0;
            this.buttonOKNewPassword.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonOKNewPassword.ImageDefault")));
            this.buttonOKNewPassword.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonOKNewPassword.ImageDisabled")));
            this.buttonOKNewPassword.ImageMargin = imageMargin4;
            this.buttonOKNewPassword.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonOKNewPassword.ImagePressed")));
            this.buttonOKNewPassword.Location = new System.Drawing.Point(610, 206);
            this.buttonOKNewPassword.Name = "buttonOKNewPassword";
            this.buttonOKNewPassword.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonOKNewPassword.Size = new System.Drawing.Size(59, 59);
            this.buttonOKNewPassword.StretchImage = true;
            this.buttonOKNewPassword.TabIndex = 216;
            this.buttonOKNewPassword.Click += new System.EventHandler(this.buttonOKNewPassword_Click);
            // 
            // buttonOKPassword
            // 
            this.buttonOKPassword.AutoTransparent = false;
            this.buttonOKPassword.BorderColor = System.Drawing.Color.DimGray;
            this.buttonOKPassword.BorderCornerSize = 0;
            this.buttonOKPassword.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonOKPassword.ImageDefault")));
            this.buttonOKPassword.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonOKPassword.ImageDisabled")));
            this.buttonOKPassword.ImageMargin = imageMargin5;
            this.buttonOKPassword.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonOKPassword.ImagePressed")));
            this.buttonOKPassword.Location = new System.Drawing.Point(610, 76);
            this.buttonOKPassword.Name = "buttonOKPassword";
            this.buttonOKPassword.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonOKPassword.Size = new System.Drawing.Size(59, 59);
            this.buttonOKPassword.StretchImage = true;
            this.buttonOKPassword.TabIndex = 215;
            this.buttonOKPassword.Click += new System.EventHandler(this.buttonOKPassword_Click);
            // 
            // button_del
            // 
            this.button_del.AutoTransparent = false;
            this.button_del.BorderCornerSize = 1;
            this.button_del.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_del.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_del.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
            this.button_del.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_del.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_del.ImageDefault")));
            this.button_del.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_del.ImageDisabled")));
            this.button_del.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_del.ImagePressed")));
            this.button_del.Location = new System.Drawing.Point(229, 264);
            this.button_del.Name = "button_del";
            this.button_del.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_del.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_del.PressedForeColor = System.Drawing.Color.White;
            this.button_del.Size = new System.Drawing.Size(114, 85);
            this.button_del.StretchImage = true;
            this.button_del.TabIndex = 259;
            this.button_del.Text = "DEL";
            this.button_del.Click += new System.EventHandler(this.button_del_Click);
            // 
            // button_back
            // 
            this.button_back.AutoTransparent = false;
            this.button_back.BorderCornerSize = 1;
            this.button_back.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_back.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_back.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
            this.button_back.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_back.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_back.ImageDefault")));
            this.button_back.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_back.ImageDisabled")));
            this.button_back.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_back.ImagePressed")));
            this.button_back.Location = new System.Drawing.Point(119, 264);
            this.button_back.Name = "button_back";
            this.button_back.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_back.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_back.PressedForeColor = System.Drawing.Color.White;
            this.button_back.Size = new System.Drawing.Size(114, 85);
            this.button_back.StretchImage = true;
            this.button_back.TabIndex = 258;
            this.button_back.Text = "BCK";
            this.button_back.Click += new System.EventHandler(this.button_back_Click);
            // 
            // button_char0
            // 
            this.button_char0.AutoTransparent = false;
            this.button_char0.BorderCornerSize = 1;
            this.button_char0.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_char0.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_char0.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.button_char0.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_char0.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char0.ImageDefault")));
            this.button_char0.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char0.ImageDisabled")));
            this.button_char0.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char0.ImagePressed")));
            this.button_char0.Location = new System.Drawing.Point(9, 264);
            this.button_char0.Name = "button_char0";
            this.button_char0.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_char0.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_char0.PressedForeColor = System.Drawing.Color.White;
            this.button_char0.Size = new System.Drawing.Size(114, 85);
            this.button_char0.StretchImage = true;
            this.button_char0.TabIndex = 257;
            this.button_char0.Text = "0";
            this.button_char0.Click += new System.EventHandler(this.button_char0_Click);
            // 
            // button_char9
            // 
            this.button_char9.AutoTransparent = false;
            this.button_char9.BorderCornerSize = 1;
            this.button_char9.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_char9.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_char9.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.button_char9.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_char9.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char9.ImageDefault")));
            this.button_char9.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char9.ImageDisabled")));
            this.button_char9.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char9.ImagePressed")));
            this.button_char9.Location = new System.Drawing.Point(229, 180);
            this.button_char9.Name = "button_char9";
            this.button_char9.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_char9.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_char9.PressedForeColor = System.Drawing.Color.White;
            this.button_char9.Size = new System.Drawing.Size(114, 85);
            this.button_char9.StretchImage = true;
            this.button_char9.TabIndex = 256;
            this.button_char9.Text = "9";
            this.button_char9.Click += new System.EventHandler(this.button_char9_Click);
            // 
            // button_char8
            // 
            this.button_char8.AutoTransparent = false;
            this.button_char8.BorderCornerSize = 1;
            this.button_char8.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_char8.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_char8.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.button_char8.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_char8.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char8.ImageDefault")));
            this.button_char8.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char8.ImageDisabled")));
            this.button_char8.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char8.ImagePressed")));
            this.button_char8.Location = new System.Drawing.Point(119, 180);
            this.button_char8.Name = "button_char8";
            this.button_char8.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_char8.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_char8.PressedForeColor = System.Drawing.Color.White;
            this.button_char8.Size = new System.Drawing.Size(114, 85);
            this.button_char8.StretchImage = true;
            this.button_char8.TabIndex = 255;
            this.button_char8.Text = "8";
            this.button_char8.Click += new System.EventHandler(this.button_char8_Click);
            // 
            // button_char7
            // 
            this.button_char7.AutoTransparent = false;
            this.button_char7.BorderCornerSize = 1;
            this.button_char7.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_char7.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_char7.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.button_char7.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_char7.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char7.ImageDefault")));
            this.button_char7.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char7.ImageDisabled")));
            this.button_char7.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char7.ImagePressed")));
            this.button_char7.Location = new System.Drawing.Point(9, 180);
            this.button_char7.Name = "button_char7";
            this.button_char7.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_char7.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_char7.PressedForeColor = System.Drawing.Color.White;
            this.button_char7.Size = new System.Drawing.Size(114, 85);
            this.button_char7.StretchImage = true;
            this.button_char7.TabIndex = 254;
            this.button_char7.Text = "7";
            this.button_char7.Click += new System.EventHandler(this.button_char7_Click);
            // 
            // button_char6
            // 
            this.button_char6.AutoTransparent = false;
            this.button_char6.BorderCornerSize = 1;
            this.button_char6.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_char6.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_char6.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.button_char6.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_char6.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char6.ImageDefault")));
            this.button_char6.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char6.ImageDisabled")));
            this.button_char6.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char6.ImagePressed")));
            this.button_char6.Location = new System.Drawing.Point(229, 96);
            this.button_char6.Name = "button_char6";
            this.button_char6.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_char6.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_char6.PressedForeColor = System.Drawing.Color.White;
            this.button_char6.Size = new System.Drawing.Size(114, 85);
            this.button_char6.StretchImage = true;
            this.button_char6.TabIndex = 253;
            this.button_char6.Text = "6";
            this.button_char6.Click += new System.EventHandler(this.button_char6_Click);
            // 
            // button_char5
            // 
            this.button_char5.AutoTransparent = false;
            this.button_char5.BorderCornerSize = 1;
            this.button_char5.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_char5.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_char5.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.button_char5.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_char5.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char5.ImageDefault")));
            this.button_char5.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char5.ImageDisabled")));
            this.button_char5.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char5.ImagePressed")));
            this.button_char5.Location = new System.Drawing.Point(119, 96);
            this.button_char5.Name = "button_char5";
            this.button_char5.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_char5.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_char5.PressedForeColor = System.Drawing.Color.White;
            this.button_char5.Size = new System.Drawing.Size(114, 85);
            this.button_char5.StretchImage = true;
            this.button_char5.TabIndex = 252;
            this.button_char5.Text = "5";
            this.button_char5.Click += new System.EventHandler(this.button_char5_Click);
            // 
            // button_char4
            // 
            this.button_char4.AutoTransparent = false;
            this.button_char4.BorderCornerSize = 1;
            this.button_char4.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_char4.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_char4.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.button_char4.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_char4.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char4.ImageDefault")));
            this.button_char4.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char4.ImageDisabled")));
            this.button_char4.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char4.ImagePressed")));
            this.button_char4.Location = new System.Drawing.Point(9, 96);
            this.button_char4.Name = "button_char4";
            this.button_char4.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_char4.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_char4.PressedForeColor = System.Drawing.Color.White;
            this.button_char4.Size = new System.Drawing.Size(114, 85);
            this.button_char4.StretchImage = true;
            this.button_char4.TabIndex = 251;
            this.button_char4.Text = "4";
            this.button_char4.Click += new System.EventHandler(this.button_char4_Click);
            // 
            // button_char3
            // 
            this.button_char3.AutoTransparent = false;
            this.button_char3.BorderCornerSize = 1;
            this.button_char3.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_char3.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_char3.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.button_char3.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_char3.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char3.ImageDefault")));
            this.button_char3.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char3.ImageDisabled")));
            this.button_char3.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char3.ImagePressed")));
            this.button_char3.Location = new System.Drawing.Point(229, 12);
            this.button_char3.Name = "button_char3";
            this.button_char3.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_char3.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_char3.PressedForeColor = System.Drawing.Color.White;
            this.button_char3.Size = new System.Drawing.Size(114, 85);
            this.button_char3.StretchImage = true;
            this.button_char3.TabIndex = 250;
            this.button_char3.Text = "3";
            this.button_char3.Click += new System.EventHandler(this.button_char3_Click);
            // 
            // button_char2
            // 
            this.button_char2.AutoTransparent = false;
            this.button_char2.BorderCornerSize = 1;
            this.button_char2.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_char2.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_char2.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.button_char2.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_char2.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char2.ImageDefault")));
            this.button_char2.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char2.ImageDisabled")));
            this.button_char2.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char2.ImagePressed")));
            this.button_char2.Location = new System.Drawing.Point(119, 12);
            this.button_char2.Name = "button_char2";
            this.button_char2.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_char2.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_char2.PressedForeColor = System.Drawing.Color.White;
            this.button_char2.Size = new System.Drawing.Size(114, 85);
            this.button_char2.StretchImage = true;
            this.button_char2.TabIndex = 249;
            this.button_char2.Text = "2";
            this.button_char2.Click += new System.EventHandler(this.button_char2_Click);
            // 
            // button_char1
            // 
            this.button_char1.AutoTransparent = false;
            this.button_char1.BorderCornerSize = 1;
            this.button_char1.FocusedBackColor = System.Drawing.Color.Navy;
            this.button_char1.FocusedBorderColor = System.Drawing.Color.DarkGray;
            this.button_char1.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.button_char1.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Vertical);
            this.button_char1.ImageDefault = ((System.Drawing.Image)(resources.GetObject("button_char1.ImageDefault")));
            this.button_char1.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("button_char1.ImageDisabled")));
            this.button_char1.ImagePressed = ((System.Drawing.Image)(resources.GetObject("button_char1.ImagePressed")));
            this.button_char1.Location = new System.Drawing.Point(9, 12);
            this.button_char1.Name = "button_char1";
            this.button_char1.PressedBackColor = System.Drawing.Color.DimGray;
            this.button_char1.PressedBorderColor = System.Drawing.Color.LightGray;
            this.button_char1.PressedForeColor = System.Drawing.Color.White;
            this.button_char1.Size = new System.Drawing.Size(114, 85);
            this.button_char1.StretchImage = true;
            this.button_char1.TabIndex = 248;
            this.button_char1.Text = "1";
            this.button_char1.Click += new System.EventHandler(this.button_char1_Click);
            // 
            // FormChangePassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCloseChangePass);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonOKNewPassword2);
            this.Controls.Add(this.buttonOKNewPassword);
            this.Controls.Add(this.buttonOKPassword);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelNewPassword2OK);
            this.Controls.Add(this.panelNewPasswordOK);
            this.Controls.Add(this.panelPasswordOK);
            this.Controls.Add(this.labelReNewPassword);
            this.Controls.Add(this.textBoxNewPassword2);
            this.Controls.Add(this.labelNewPassword);
            this.Controls.Add(this.textBoxNewPassword);
            this.Controls.Add(this.labelActualPassword);
            this.Controls.Add(this.textBox_password);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormChangePassword";
            this.Text = "_FormChangePassword";
            this.Load += new System.EventHandler(this.FormChangePassword_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormChangePassword_KeyDown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonCloseChangePass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOKNewPassword2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOKNewPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOKPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_del)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_back)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_char1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
