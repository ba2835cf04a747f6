/*
 * Options of a relative tolerance window, opened modally by FormTolWindow (buttonOption_Click)
 * with the offset and trigger level it read. For a relative X axis: the window is placed from the
 * position where Y first reaches the trigger level plus the X offset (relative mode bit 0), or
 * from the start of the curve (bit 1). For a relative Y axis: from the curve's maximum (bit 2) or
 * its mean (bit 3). OK writes the relative mode word (FormTolWindow.SDO_RelativeMode), the offset
 * and the trigger level to the device and into FormTolWindow's fields, which its Apply writes
 * again. The choices of an axis that is not relative are disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELDAVIK.MP85AToolkit;
using CompactFramework.Utilities.Localization;
using Renvaren.Controls.KeyboardPro;

namespace SELDAVIK.EASYMonitor
{
    public class FormTolWindowOption : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelWindowTitle;
        private System.Windows.Forms.Panel panelX;
        private System.Windows.Forms.Panel panelY;
        private System.Windows.Forms.RadioButton radioButtonXToPosition;
        private System.Windows.Forms.RadioButton radioButtonXToStart;
        private System.Windows.Forms.RadioButton radioButtonYToMax;
        private System.Windows.Forms.RadioButton radioButtonYToMean;
        private System.Windows.Forms.Label labelXOffset;
        private System.Windows.Forms.Label labelYTrigger;
        private System.Windows.Forms.Label labelUnitX;
        private System.Windows.Forms.Label labelUnitY;
        public ClickableTextBox.ClickableTextBox clickableTextBoxXOffset;
        public ClickableTextBox.ClickableTextBox clickableTextBoxYTrigger;
        private Renvaren.Controls.OutlookControls.ImageButton buttonOK;
        private Renvaren.Controls.OutlookControls.ImageButton buttonClose;
        private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
        private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;

        private MP85 mDevice;
        private ushort mWindowIndex;
        private FormMain frmParent;
        private FormTolWindow frmParent2;
        private FormHelp mDlgHelp;

        // ThreadApplyOption
        private System.Threading.Thread mThreadApplyOption;
        private bool mThreadApplyOptionIsAlive;
        private ushort mRelativeMode;
        private float mXRelativeOffset;
        private float mYTriggerLevel;

        public FormTolWindowOption(ref MP85 Device, ushort WindowIndex, FormMain frm, FormTolWindow frm2, float XRelativeOffset, float YTriggerLevel)
        {
            mDevice = Device;
            mWindowIndex = WindowIndex;
            frmParent = frm;
            frmParent2 = frm2;

            InitializeComponent();

            Text = ResourceManager.Instance.GetString("buttonOption");
            labelWindowTitle.Text = Text + " " + (mWindowIndex + 1) + " : " + frmParent2.mlabelWindowName;
            labelUnitX.Text = frmParent2.mdimX;
            labelUnitY.Text = frmParent2.mdimY;

            clickableTextBoxXOffset.Text = XRelativeOffset.ToString(frmParent2.mDecimalPointX);
            clickableTextBoxYTrigger.Text = YTriggerLevel.ToString(frmParent2.mDecimalPointY);
            radioButtonXToStart.Checked = frmParent2.mXRELTOSTARTATEDGE;
            radioButtonXToPosition.Checked = !frmParent2.mXRELTOSTARTATEDGE;
            radioButtonYToMean.Checked = frmParent2.mYRELATIVEMEAN;
            radioButtonYToMax.Checked = !frmParent2.mYRELATIVEMEAN;

            panelX.Enabled = frmParent2.isXrelative;
            panelY.Enabled = frmParent2.isYrelative;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.RadioButton NewRadioButton(Panel panel, string name, string text, int top)
        {
            System.Windows.Forms.RadioButton button = new System.Windows.Forms.RadioButton();
            button.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            button.Location = new System.Drawing.Point(10, top);
            button.Name = name;
            button.Size = new System.Drawing.Size(500, 32);
            button.Text = text;
            panel.Controls.Add(button);
            return button;
        }

        private System.Windows.Forms.Label NewLabel(Panel panel, string name, string text, int left, int top, int width)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            label.Location = new System.Drawing.Point(left, top);
            label.Name = name;
            label.Size = new System.Drawing.Size(width, 32);
            label.Text = text;
            panel.Controls.Add(label);
            return label;
        }

        private ClickableTextBox.ClickableTextBox NewNumberBox(Panel panel, string name, int top)
        {
            ClickableTextBox.ClickableTextBox box = new ClickableTextBox.ClickableTextBox();
            box.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            box.Location = new System.Drawing.Point(230, top);
            box.Name = name;
            box.Size = new System.Drawing.Size(150, 32);
            box.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            box.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindowNum_Clicked);
            box.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            panel.Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
            this.labelWindowTitle = new System.Windows.Forms.Label();
            this.labelWindowTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelWindowTitle.Location = new System.Drawing.Point(10, 10);
            this.labelWindowTitle.Name = "labelWindowTitle";
            this.labelWindowTitle.Size = new System.Drawing.Size(540, 30);
            this.Controls.Add(this.labelWindowTitle);

            // X relative: from the trigger position plus the offset, or from the curve's start
            this.panelX = new System.Windows.Forms.Panel();
            this.panelX.Location = new System.Drawing.Point(10, 45);
            this.panelX.Name = "panelX";
            this.panelX.Size = new System.Drawing.Size(540, 160);
            this.radioButtonXToPosition = NewRadioButton(panelX, "radioButtonXToPosition", "X relative to the trigger position", 0);
            this.radioButtonXToStart = NewRadioButton(panelX, "radioButtonXToStart", "X relative to the curve's start", 35);
            this.labelXOffset = NewLabel(panelX, "labelXOffset", "X offset", 10, 80, 210);
            this.clickableTextBoxXOffset = NewNumberBox(panelX, "clickableTextBoxXOffset", 80);
            this.labelUnitX = NewLabel(panelX, "labelUnitX", "UnitX", 390, 80, 100);
            this.labelYTrigger = NewLabel(panelX, "labelYTrigger", "Y trigger level", 10, 120, 210);
            this.clickableTextBoxYTrigger = NewNumberBox(panelX, "clickableTextBoxYTrigger", 120);
            this.labelUnitY = NewLabel(panelX, "labelUnitY", "UnitY", 390, 120, 100);
            this.Controls.Add(this.panelX);

            // Y relative: from the curve's maximum or its mean
            this.panelY = new System.Windows.Forms.Panel();
            this.panelY.Location = new System.Drawing.Point(10, 220);
            this.panelY.Name = "panelY";
            this.panelY.Size = new System.Drawing.Size(540, 75);
            this.radioButtonYToMax = NewRadioButton(panelY, "radioButtonYToMax", "Y relative to the maximum", 0);
            this.radioButtonYToMean = NewRadioButton(panelY, "radioButtonYToMean", "Y relative to the mean", 35);
            this.Controls.Add(this.panelY);

            this.buttonHelp = FormTolWindowType.NewIconButton(this, "buttonHelp", "Help", 350, 340, this.buttonHelp_Click);
            this.buttonOK = FormTolWindowType.NewIconButton(this, "buttonOK", "OK", 420, 340, this.buttonOK_Click);
            this.buttonClose = FormTolWindowType.NewIconButton(this, "buttonClose", "Exit", 490, 340, this.buttonClose_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(560, 410);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormTolWindowOption";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTolWindowOption_KeyDown);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Writes the options to the device and into FormTolWindow, then closes. Text that does not
        /// parse as a number is shown as an error and the dialog stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            frmParent.Process_Bit = true;
            keyboardPro1.Show(false);
            try
            {
                frmParent.mWaitCursor.Show();
                frmParent.mWaitCursor.Refresh();

                mXRelativeOffset = float.Parse(clickableTextBoxXOffset.Text);
                mYTriggerLevel = float.Parse(clickableTextBoxYTrigger.Text);

                frmParent2.mXRELTOPOSITION = frmParent2.isXrelative && radioButtonXToPosition.Checked;
                frmParent2.mXRELTOSTARTATEDGE = frmParent2.isXrelative && radioButtonXToStart.Checked;
                frmParent2.mYRELATIVEMAX = frmParent2.isYrelative && radioButtonYToMax.Checked;
                frmParent2.mYRELATIVEMEAN = frmParent2.isYrelative && radioButtonYToMean.Checked;

                // Four bits, bit 0 first, as FormTolWindow reads them back.
                frmParent2.mRelativemodeBIN = (frmParent2.mXRELTOPOSITION ? "1" : "0") + (frmParent2.mXRELTOSTARTATEDGE ? "1" : "0")
                    + (frmParent2.mYRELATIVEMAX ? "1" : "0") + (frmParent2.mYRELATIVEMEAN ? "1" : "0");
                mRelativeMode = 0;
                for (int i = 3; i >= 0; i--)
                {
                    mRelativeMode = (ushort)(mRelativeMode * 2 + (frmParent2.mRelativemodeBIN[i] == '1' ? 1 : 0));
                }
                frmParent2.mRelativeMode = mRelativeMode;
                frmParent2.mXRelativeOffset = mXRelativeOffset;
                frmParent2.mYTriggerLevel = mYTriggerLevel;

                if (mDevice.IsConnected && !this.mThreadApplyOptionIsAlive)
                {
                    this.mThreadApplyOption = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadApplyOption));
                    this.mThreadApplyOption.Name = "ThreadApplyOption";
                    this.mThreadApplyOptionIsAlive = true;
                    this.mThreadApplyOption.Start();
                    this.mThreadApplyOption.Join();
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

        private void ThreadApplyOption()
        {
            try
            {
                mDevice.Connection.WriteSDO(frmParent2.SDO_RelativeMode, mRelativeMode);
                mDevice.Evaluation.RelativeWindows.XRelativeToPositionOffset = mXRelativeOffset;
                mDevice.Evaluation.RelativeWindows.YTriggerLevel = mYTriggerLevel;
                mDevice.Evaluation.ToleranceWindows[mWindowIndex].Apply();
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException e)
            {
                if (frmParent.mThreadNotAusSopIsAlive == false)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadApplyOption()");
                    frmParent.ExceptionOrigine = "ThreadApplyOption()";
                    frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Exception e)
            {
                MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadApplyOption()");
            }
            finally
            {
                mThreadApplyOptionIsAlive = false;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            keyboardPro1.Show(false);
            this.Close();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Enabled = false;
                keyboardPro1.Show(false);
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

        /// <summary>
        /// The numeric keyboard for the offset and trigger boxes, as in FormTolWindow.
        /// </summary>
        private void labelWindowNum_Clicked(object sender, System.EventArgs e)
        {
            keyboardPro1.SetNumLayout();
            keyboardPro1.PanelPlacement = PanelPlacementType.Center;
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

        /// <summary>
        /// Digits, the culture's decimal separator and negative sign and Backspace pass; Enter and
        /// Escape hide the keyboard.
        /// </summary>
        private void labelWindowName_KeyPress(object sender, KeyPressEventArgs e)
        {
            System.Globalization.NumberFormatInfo numberFormat = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string keyInput = e.KeyChar.ToString();
            if (!char.IsDigit(e.KeyChar) && !keyInput.Equals(numberFormat.NumberDecimalSeparator) && !keyInput.Equals(numberFormat.NegativeSign) && e.KeyChar != '\b')
            {
                e.Handled = true;
            }
            if (e.KeyChar == '\r' || e.KeyChar == '\u001b')
            {
                keyboardPro1.Show(false);
            }
        }

        private void FormTolWindowOption_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                Utility.ScreenShot.ScreenShot tmp2 = new Utility.ScreenShot.ScreenShot();
                tmp2.Snapshot(this.Name.ToString() + ".bmp");
            }
        }
    }
}
