/*
 * Applies the edited settings of both amplifier channels once the user confirms them. It first
 * shows a wait cursor. When the device is connected, it reads the device's active parameter set on
 * a worker thread and waits for that thread. Only if that number still equals
 * OriginalProgrammNumber does it do the rest: it copies the control values into member fields,
 * starts and joins a second worker thread for ThreadApplyAmplifier, rebuilds the screen and
 * switches the button states. Each worker has an alive flag that is set before Start and cleared
 * by the worker, so a worker still flagged alive is never started a second time.
 */
namespace SELDAVIK.EASYMonitor
{
    #region Using

    using System;
    using System.Text;
    using System.Data;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using SELDAVIK.MP85AToolkit;

    #endregion

    /// <summary>
    /// Summary description for FormAmplifier.
    /// </summary>
    public partial class FormAmplifier : System.Windows.Forms.Form
    {
        private bool mCurrentParameterReadFailed;
        /// <summary>
        /// Event Handler Button Apply Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Refresh right after Show lets the cursor be drawn before the blocking work below
            // holds the UI thread.
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();

            // When the device is not connected, nothing is read or written and no message appears;
            // the cursor is just shown and hidden again.
            if (mDevice.IsConnected)
            {
                // If the previous read is still flagged alive, no new read starts, and
                // CurrentParameter keeps its earlier value for the comparison below.
                if (!mThreadCurrentParameterIsAlive)
                {
                    mThreadCurrentParameter = new Thread(new ThreadStart(ThreadCurrentParameter));
                    mThreadCurrentParameter.Name = "ThreadCurrentParameter";
                    mCurrentParameterReadFailed = false;
                    mThreadCurrentParameterIsAlive = true;
                    mThreadCurrentParameter.Start();
                    // Join blocks the UI thread until the read ends, so the comparison below sees
                    // its result. A failed read leaves CurrentParameter unchanged.
                    mThreadCurrentParameter.Join();
                }               

                // Example: the form was filled from set 3 and the device now reports set 5. The
                // edits would land in the wrong set, so nothing is written and the warning below
                // is shown instead.
                if (!mCurrentParameterReadFailed && CurrentParameter == OriginalProgrammNumber)
                {
                
                    // Snapshot of the entered texts, taken on the UI thread before the apply
                    // thread is started.
                    mclickableTextZeroX = clickableTextZeroX.Text;
                    mclickableTextBoxZeroY = clickableTextBoxZeroY.Text;

                    mclickableTextBoxPTX1formatted = clickableTextBoxPTX1formatted.Text;
                    mclickableTextBoxPTX1unformatted = clickableTextBoxPTX1unformatted.Text;

                    mclickableTextBoxPTX2formatted = clickableTextBoxPTX2formatted.Text;
                    mclickableTextBoxPTX2unformatted = clickableTextBoxPTX2unformatted.Text;

                    mclickableTextBoxPTX1formatted = clickableTextBoxPTX1formatted.Text;
                    mclickableTextBoxPTX1unformatted = clickableTextBoxPTX1unformatted.Text;

                    mclickableTextBoxPTY2formatted = clickableTextBoxPTY2formatted.Text;
                    mclickableTextBoxPTX2unformatted = clickableTextBoxPTX2unformatted.Text;

                    mclickableTextBoxPTY1formatted = clickableTextBoxPTY1formatted.Text;
                    mclickableTextBoxPTY1unformatted = clickableTextBoxPTY1unformatted.Text;

                    mclickableTextBoxPTY2formatted = clickableTextBoxPTY2formatted.Text;
                    mclickableTextBoxPTY2unformatted = clickableTextBoxPTY2unformatted.Text;

                    mclickableTextBoxPTY1formatted = clickableTextBoxPTY1formatted.Text;
                    mclickableTextBoxPTY1unformatted = clickableTextBoxPTY1unformatted.Text;

                    mclickableTextBoxPTY2formatted = clickableTextBoxPTY2formatted.Text;
                    mclickableTextBoxPTY2unformatted = clickableTextBoxPTY2unformatted.Text;

                    // SelectedIndex is -1 for a combo box with no selection, and that value is
                    // stored unchanged.
                    mcomboBoxTransducerTypeX = comboBoxTransducerTypeX.SelectedIndex;
                    mcomboBoxTransducerTypeY = comboBoxTransducerTypeY.SelectedIndex;

                    mcomboBoxTurnDirectionX = comboBoxTurnDirectionX.SelectedIndex;
                    mcomboBoxTurnDirectionY = comboBoxTurnDirectionY.SelectedIndex;

                    mcomboBoxZeroIndexX = comboBoxZeroIndexX.SelectedIndex;
                    mcomboBoxZeroIndexY = comboBoxZeroIndexY.SelectedIndex;

                    mcomboBoxMeasuringRangeX = comboBoxMeasuringRangeX.SelectedIndex;
                    mcomboBoxMeasuringRangeY = comboBoxMeasuringRangeY.SelectedIndex;

                    mcomboBoxUnitX = comboBoxUnitX.SelectedIndex;
                    mcomboBoxUnitY = comboBoxUnitY.SelectedIndex;

                    mcomboBoxSSIBaudRate = comboBoxSSIBaudRate.SelectedIndex;

                    mcomboBoxSSITransmitterEncodingX = comboBoxSSITransmitterEncodingX.SelectedIndex;
                    mcomboBoxSSITransmitterEncodingY = comboBoxSSITransmitterEncodingY.SelectedIndex;

                    mcomboBoxSSITransmitterResolutionX = comboBoxSSITransmitterResolutionX.SelectedIndex;
                    mcomboBoxSSITransmitterResolutionY = comboBoxSSITransmitterResolutionY.SelectedIndex;

                    mclickableTextBoxChannelNameX = clickableTextBoxChannelNameX.Text;
                    mclickableTextBoxChannelNameY = clickableTextBoxChannelNameY.Text;

                    mcomboBoxDecimalPointX = comboBoxDecimalPointX.SelectedIndex;
                    mcomboBoxDecimalPointY = comboBoxDecimalPointY.SelectedIndex;

                    // The same start, flag and Join pattern as the read above, so InitUI runs only
                    // after ThreadApplyAmplifier has returned.
                    if (!mThreadApplyAmplifierIsAlive)
                    {
                        mThreadApplyAmplifier = new Thread(new ThreadStart(ThreadApplyAmplifier));
                        mThreadApplyAmplifier.Name = "ThreadApplyAmplifier";
                        mThreadApplyAmplifierIsAlive = true;
                        mThreadApplyAmplifier.Start();
                        mThreadApplyAmplifier.Join();
                    }

                    // After the apply, the values count as applied but not yet saved: Save is
                    // enabled, Apply is disabled and ValueHasChanged is cleared until the next
                    // edit.
                    InitUI();
                    frmParent.updateBit = true;
                    buttonSaveC.Enabled = true;
                    frmParent.Process_Bit = false;
                    ValueHasChanged = false;
                    buttonApplyC.Enabled = false;
                }
                else
                {
                    // Localized warning with the false flag and maroon colour; the entered values
                    // stay in the controls and the fields keep their old values.
                    MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("ProgramNumberHasChanged"),
                                                      false,
                                                      Color.Maroon); 
                }                
            }

            // Reached on both the apply and the warning path.
            frmParent.mWaitCursor.Hide();
            frmParent.mWaitCursor.Refresh();
        }

        /// <summary>
        /// Retrieves current parameter number
        /// </summary>
        private void ThreadCurrentParameter()
        {
            try
            {
                // On any exception this assignment does not happen, so CurrentParameter keeps the
                // value from an earlier read.
                this.CurrentParameter = mDevice.CurrentParameterset;
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException Ex)
            {
                // Timeout and missing-resource errors are handled the same way. Only when the
                // parent's flag is clear is it set, reconnection requested, the error logged with
                // this method as its origin, and ThreadNotAusStop started without waiting for it.
                if (!frmParent.mThreadNotAusSopIsAlive)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(Ex, this.Name, "ThreadCurrentParameter()");
                    frmParent.ExceptionOrigine = "ThreadCurrentParameter()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();                    
                }
            }
            catch (System.Resources.MissingManifestResourceException ex)
            {
                if (!frmParent.mThreadNotAusSopIsAlive)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadCurrentParameter()");
                    frmParent.ExceptionOrigine = "ThreadCurrentParameter()";
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged and marks the read as failed: no reconnect is
                // requested and no stop thread is started.
                this.mCurrentParameterReadFailed = true;
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadCurrentParameter()");
            }
            finally
            {
                // Clearing the flag in finally lets the next Apply click start a fresh read even
                // after an exception.
                this.mThreadCurrentParameterIsAlive = false;
            }
        }
    }
}
