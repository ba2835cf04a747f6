/*
 * The type of one tolerance window, opened modally by FormTolWindow (buttonWindowType_Click).
 * It shows the values FormTolWindow loaded for the window: the evaluation type (min/max window,
 * mode bit 8, or mean window, mode bit 9), the real-time flag (mode bit 1), the relative axes X
 * and Y, and the sequence flags (respect the order of the windows, activate on the exit of the
 * previous window). OK writes them into the window's mode word (FormTolWindow.SDO_WindowMode) and
 * its properties on the device, hands them back to FormTolWindow's fields, which its Apply writes
 * again, and redraws FormTolWindow's absolute/relative label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELDAVIK.MP85AToolkit;
using CompactFramework.Utilities.Localization;

namespace SELDAVIK.EASYMonitor
{
    public class FormTolWindowType : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelWindowTitle;
        private System.Windows.Forms.RadioButton radioButtonMinMax;
        private System.Windows.Forms.RadioButton radioButtonMean;
        private System.Windows.Forms.CheckBox checkBoxRealTime;
        private System.Windows.Forms.CheckBox checkBoxXRelative;
        private System.Windows.Forms.CheckBox checkBoxYRelative;
        private System.Windows.Forms.CheckBox checkBoxRespectOrder;
        private System.Windows.Forms.CheckBox checkBoxActivateNext;
        private Renvaren.Controls.OutlookControls.ImageButton buttonOK;
        private Renvaren.Controls.OutlookControls.ImageButton buttonClose;
        private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;

        private MP85 mDevice;
        /// <summary>
        /// Device window index (0..8) of the window FormTolWindow shows.
        /// </summary>
        private ushort mWindowIndex;
        private FormMain frmParent;
        private FormTolWindow frmParent2;
        private FormHelp mDlgHelp;

        // ThreadApplyType
        private System.Threading.Thread mThreadApplyType;
        private bool mThreadApplyTypeIsAlive;
        private ushort mWindowMode;

        public FormTolWindowType(ref MP85 Device, ushort WindowIndex, FormMain frm, FormTolWindow frm2)
        {
            mDevice = Device;
            mWindowIndex = WindowIndex;
            frmParent = frm;
            frmParent2 = frm2;

            InitializeComponent();

            Text = ResourceManager.Instance.GetString("buttonWindowType");
            labelWindowTitle.Text = Text + " " + (mWindowIndex + 1) + " : " + frmParent2.mlabelWindowName;

            radioButtonMean.Checked = frmParent2.IsMeanWindow;
            radioButtonMinMax.Checked = !frmParent2.IsMeanWindow;
            checkBoxRealTime.Checked = frmParent2.isRealTimeWindow;
            checkBoxXRelative.Checked = frmParent2.isXrelative;
            checkBoxYRelative.Checked = frmParent2.isYrelative;
            checkBoxRespectOrder.Checked = frmParent2.IsRespectOrder;
            checkBoxActivateNext.Checked = frmParent2.IsActivateNextOnExitOfPreviousWindow;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.CheckBox NewCheckBox(string name, string text, int top)
        {
            System.Windows.Forms.CheckBox box = new System.Windows.Forms.CheckBox();
            box.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            box.Location = new System.Drawing.Point(30, top);
            box.Name = name;
            box.Size = new System.Drawing.Size(500, 32);
            box.Text = text;
            this.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// An icon button of the window dialogs (this one and FormTolWindowOption) on form at (left, top).
        /// </summary>
        internal static Renvaren.Controls.OutlookControls.ImageButton NewIconButton(System.Windows.Forms.Form form, string name, string icon, int left, int top, EventHandler click)
        {
            Renvaren.Controls.OutlookControls.ImageButton button = new Renvaren.Controls.OutlookControls.ImageButton();
            button.AutoTransparent = false;
            button.BorderColor = System.Drawing.Color.DimGray;
            button.BorderCornerSize = 0;
            button.ImageDefault = ImageManager1.GetImage("MyIcons." + icon);
            button.ImageDisabled = ImageManager1.GetImage("MyIcons." + icon + "_disabled");
            button.ImagePressed = ImageManager1.GetImage("MyIcons." + icon + "_pressed");
            button.Location = new System.Drawing.Point(left, top);
            button.Name = name;
            button.PressedBackColor = System.Drawing.Color.DimGray;
            button.Size = new System.Drawing.Size(59, 59);
            button.StretchImage = true;
            button.Text = icon;
            button.Click += click;
            form.Controls.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.labelWindowTitle = new System.Windows.Forms.Label();
            this.labelWindowTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelWindowTitle.Location = new System.Drawing.Point(10, 10);
            this.labelWindowTitle.Name = "labelWindowTitle";
            this.labelWindowTitle.Size = new System.Drawing.Size(540, 30);
            this.Controls.Add(this.labelWindowTitle);

            this.radioButtonMinMax = new System.Windows.Forms.RadioButton();
            this.radioButtonMinMax.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.radioButtonMinMax.Location = new System.Drawing.Point(30, 50);
            this.radioButtonMinMax.Name = "radioButtonMinMax";
            this.radioButtonMinMax.Size = new System.Drawing.Size(240, 32);
            this.radioButtonMinMax.Text = "Min / Max";
            this.Controls.Add(this.radioButtonMinMax);
            this.radioButtonMean = new System.Windows.Forms.RadioButton();
            this.radioButtonMean.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.radioButtonMean.Location = new System.Drawing.Point(290, 50);
            this.radioButtonMean.Name = "radioButtonMean";
            this.radioButtonMean.Size = new System.Drawing.Size(240, 32);
            this.radioButtonMean.Text = ResourceManager.Instance.GetString("MeanValue");
            this.Controls.Add(this.radioButtonMean);

            this.checkBoxRealTime = NewCheckBox("checkBoxRealTime", "Real time", 90);
            this.checkBoxXRelative = NewCheckBox("checkBoxXRelative", "X relative", 130);
            this.checkBoxYRelative = NewCheckBox("checkBoxYRelative", "Y relative", 170);
            this.checkBoxRespectOrder = NewCheckBox("checkBoxRespectOrder", "Respect the order of the windows", 210);
            this.checkBoxActivateNext = NewCheckBox("checkBoxActivateNext", "Active on exit of the previous window", 250);

            this.buttonHelp = NewIconButton(this, "buttonHelp", "Help", 350, 300, this.buttonHelp_Click);
            this.buttonOK = NewIconButton(this, "buttonOK", "OK", 420, 300, this.buttonOK_Click);
            this.buttonClose = NewIconButton(this, "buttonClose", "Exit", 490, 300, this.buttonClose_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(560, 370);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormTolWindowType";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTolWindowType_KeyDown);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Writes the type to the device and into FormTolWindow, then closes.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            frmParent.Process_Bit = true;
            try
            {
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();

                frmParent2.IsMeanWindow = radioButtonMean.Checked;
                frmParent2.isRealTimeWindow = checkBoxRealTime.Checked;
                frmParent2.isXrelative = checkBoxXRelative.Checked;
                frmParent2.isYrelative = checkBoxYRelative.Checked;
                frmParent2.IsRespectOrder = checkBoxRespectOrder.Checked;
                frmParent2.IsActivateNextOnExitOfPreviousWindow = checkBoxActivateNext.Checked;

                // Mode word: bit 8 min/max window, bit 9 mean window, bit 1 real time; the other
                // bits stay as read.
                mWindowMode = (ushort)(frmParent2.mWindowMode & ~0x302);
                mWindowMode |= (ushort)(radioButtonMean.Checked ? 0x200 : 0x100);
                if (checkBoxRealTime.Checked)
                {
                    mWindowMode |= 0x2;
                }
                frmParent2.mWindowMode = mWindowMode;
                frmParent2.mEvaluationType = radioButtonMean.Checked ? SELDAVIK.MP85AToolkit.Window.enEvaluationType.DYNAMICS : SELDAVIK.MP85AToolkit.Window.enEvaluationType.STATICS;

                if (mDevice.IsConnected && !this.mThreadApplyTypeIsAlive)
                {
                    this.mThreadApplyType = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadApplyType));
                    this.mThreadApplyType.Name = "ThreadApplyType";
                    this.mThreadApplyTypeIsAlive = true;
                    this.mThreadApplyType.Start();
                    this.mThreadApplyType.Join();
                    frmParent2.DrawRelAbsWindow();
                }
                frmParent.updateBit = true;
                this.Close();
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonOK_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonOK_Click()", false, Color.Maroon);
            }
            finally
            {
                frmParent.mWaitCursor.Hide();
                frmParent.mWaitCursor.Refresh();
                frmParent.Process_Bit = false;
            }
        }

        private void ThreadApplyType()
        {
            try
            {
                mDevice.Connection.WriteSDO(frmParent2.SDO_WindowMode, mWindowMode);
                mDevice.Evaluation.ToleranceWindows[mWindowIndex].XRelative = frmParent2.isXrelative;
                mDevice.Evaluation.ToleranceWindows[mWindowIndex].YRelative = frmParent2.isYrelative;
                mDevice.Evaluation.ToleranceWindows[mWindowIndex].RespectSequence = frmParent2.IsRespectOrder;
                mDevice.Evaluation.ToleranceWindows[mWindowIndex].Sequence_ActivateNextOnExitOfPreviousWindow = frmParent2.IsActivateNextOnExitOfPreviousWindow;
                mDevice.Evaluation.ToleranceWindows[mWindowIndex].Apply();
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadApplyType()");
                    frmParent.ExceptionOrigine = "ThreadApplyType()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Exception e)
            {
                MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadApplyType()");
            }
            finally
            {
                mThreadApplyTypeIsAlive = false;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Enabled = false;
                mDlgHelp = new FormHelp(this.Name, this, frmParent);
                mDlgHelp.Show();
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonHelp_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonHelp_Click()", false, Color.Maroon);
            }
            finally
            {
                Enabled = true;
            }
        }

        private void FormTolWindowType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot tmp2 = new Utility.ScreenShot.ScreenShot();
                tmp2.Snapshot(this.Name.ToString() + ".bmp");
            }
        }
    }
}
