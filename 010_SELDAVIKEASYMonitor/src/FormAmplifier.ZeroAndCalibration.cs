/*
 * Drives the amplifier setup screen: each button or combo handler checks that the device is
 * online, starts a worker thread for the device call, waits for it with Join, and then copies the
 * strings that thread left in member fields into the matching text boxes on the UI thread. Zeroing
 * and calibration first re-read the current parameter set through ThreadCurrentParameter and go
 * ahead only while CurrentParameter still equals OriginalProgrammNumber. Every worker shares one
 * error pattern: a connection timeout or a MissingManifestResourceException starts the parent
 * form's ThreadNotAusStop once, and anything else is only logged. Each worker clears its own
 * IsAlive flag in finally, which is what lets the next click start a new thread.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Schema;
using SELDAVIK.EASYMonitor.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using OpenNETCF.Windows.Forms;
using System.Resources;
using System.Threading;
using SELDAVIK.Communication.Connection;
using CompactFramework.Utilities.Localization;
using SELDAVIK.Communication;
using SELDAVIK.Communication.SDO;
using Microsoft.WindowsCE.Forms;


namespace SELDAVIK.EASYMonitor
{
    public partial class FormAmplifier : System.Windows.Forms.Form
    {
        /// <summary>
        /// Access value given to every calibration point definition built below, so all four point
        /// writes carry the same access setting.
        /// </summary>
        private const Access SdoPointAccess = (Access)1;

        /// <summary>
        /// Writes the device's active parameter set back to the device. The read and write timeouts
        /// are raised for the duration of the save and then set back to the values captured at
        /// entry. It runs on its own thread and clears mThreadButtonSaveAmplifierIsAlive when done.
        /// </summary>
        private void ThreadButtonSaveAmplifier()
        {
            try
            {
                //set communication timeout for the write process in progress
                uint timeoutR = mDevice.Connection.ReadTimeout;
                // Both timeouts are captured before they are changed, because the restore further
                // down puts back exactly these two values.
                uint timeoutW = mDevice.Connection.WriteTimeout;
                try
                {
                    //give more time until getting Timeout Exception while Writing from Client to Device
                    mDevice.Connection.ReadTimeout = 10000;
                    // The save gets 10000 for both read and write, in the connection's own timeout
                    // units. Restoring happens in finally, whether or not SaveParameterSet succeeds.
                    mDevice.Connection.WriteTimeout = 10000;

                    // The set that is saved is the one the device reports as current at this moment,
                    // not a number chosen on this screen.
                    ushort cp = mDevice.CurrentParameterset;
                    mDevice.SaveParameterSet(cp);
                }
                finally
                {
                    //set communication timeout to loaded values
                    mDevice.Connection.ReadTimeout = timeoutR;
                    // Puts back the timeouts captured at entry, so later short device calls again fail
                    // within their usual time.
                    mDevice.Connection.WriteTimeout = timeoutW;
                }
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException ex)
            {

                // mThreadNotAusSopIsAlive works as a shared once-only guard on the parent form:
                // whichever worker fails first starts the stop thread, and any later failure that
                // finds the flag already set is neither logged nor acted on here.
                if (!frmParent.mThreadNotAusSopIsAlive)
                {

                    // The flag is set before the thread is created so that a second failing worker
                    // racing through this block is unlikely to start another stop thread.
                    frmParent.mThreadNotAusSopIsAlive = true;
                    // Tells the parent form to try to reconnect as part of its stop handling.
                    frmParent.TryToReconnect = true;
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadButtonSaveAmplifier()");

                    // Records which worker failed, so the parent's stop handling can report where
                    // the fault came from.
                    frmParent.ExceptionOrigine = "ThreadButtonSaveAmplifier()";

                    // A fresh Thread object is created each time because a finished thread cannot
                    // be restarted.
                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException ex)
            {
                // A missing localized resource during the save is handled the same way as a
                // timeout: it starts the parent's stop and reconnect path, with the same once-only
                // guard.
                if (!frmParent.mThreadNotAusSopIsAlive)
                {

                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadButtonSaveAmplifier()");

                    frmParent.ExceptionOrigine = "ThreadButtonSaveAmplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Exception ex)
            {
                // Any other failure is only logged; no stop is started and the device state is
                // left as it is.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadButtonSaveAmplifier()");
            }
            finally
            {
                // Cleared in finally so the flag drops on every path, including the catches; if it
                // stayed set, the save could not be started again.
                this.mThreadButtonSaveAmplifierIsAlive = false;
            }
        }




        /// <summary>
        /// Zeroes channel X. The current parameter set is first refreshed synchronously, the zero
        /// command is sent only if that set is still the one the screen opened with, and the new
        /// zero value is then shown in clickableTextZeroX.
        /// </summary>
        private void buttonZeroX_Click(object sender, EventArgs e)
        {
            // Nothing happens in offline mode or without a live connection, not even the parameter
            // check, so no message is shown in those cases either.
            if ((!frmParent.OfflineMode) && (mDevice.IsConnected))
            {
                // The refresh thread is started only when no earlier refresh is flagged as
                // running; otherwise the comparison below uses whatever CurrentParameter already
                // holds.
                if (!mThreadCurrentParameterIsAlive)
                {
                    mThreadCurrentParameter = new Thread(ThreadCurrentParameter);
                    mThreadCurrentParameter.Name = "ThreadCurrentParameter";
                    mThreadCurrentParameterIsAlive = true;
                    mThreadCurrentParameter.Start();
                    // Join blocks the UI thread until the refresh ends, so CurrentParameter is up
                    // to date when it is compared on the next line.
                    mThreadCurrentParameter.Join();
                }

                // This guards against calibrating a parameter set other than the one the screen
                // loaded. For example, if the screen opened with set 2 and the device now reports
                // 3, no zero command is sent and the message below is shown instead.
                if (this.CurrentParameter == OriginalProgrammNumber)
                {
                    // Process_Bit stays true for the whole device operation and is cleared at the
                    // end of this branch; the mismatch branch never sets it.
                    frmParent.Process_Bit = true;


                    // Marked as changed before the write is made, so the screen counts as modified
                    // even if the worker later fails.
                    this.ValueHasChanged = true;

                    // Checked again because the refresh thread above may have hit a fault and
                    // started the parent's stop path in the meantime.
                    if (mDevice.IsConnected)
                    {
                        // If a zero thread is still flagged as running, no new command is sent,
                        // and the text box gets the last string the field holds.
                        if (!mThreadUpdateButtonZeroXAmplifierIsAlive)
                        {
                            mThreadUpdateButtonZeroXAmplifier = new Thread(ThreadUpdateButtonZeroXAmplifier);
                            mThreadUpdateButtonZeroXAmplifier.Name = "ThreadUpdateButtonZeroXAmplifier";
                            mThreadUpdateButtonZeroXAmplifierIsAlive = true;
                            mThreadUpdateButtonZeroXAmplifier.Start();
                            // Waiting here keeps the click synchronous, so mclickableTextZeroX2
                            // has been written by the worker before it is read on the next line.
                            mThreadUpdateButtonZeroXAmplifier.Join();
                        }
                        // The text box is set here on the UI thread and not inside the worker; the
                        // worker only fills the string field.
                        this.clickableTextZeroX.Text = mclickableTextZeroX2;

                    }
                    // Cleared only after the worker has been joined and the display has been
                    // updated.
                    frmParent.Process_Bit = false;
                }
                else
                {
                    // The message text comes from the localization resource key
                    // ProgramNumberHasChanged and is shown in maroon; nothing is written to the
                    // device.
                    MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, System.Drawing.Color.Maroon);

                }
            }
        }

        /// <summary>
        /// Worker for zeroing channel X: writes 1 to SDO_MakeZeroX, then formats the channel's zero
        /// value with mDecimalPointX into a field that buttonZeroX_Click shows after Join.
        /// </summary>
        private void ThreadUpdateButtonZeroXAmplifier()
        {
            try
            {
                // The value written is the byte 1. The zero value is read only after this write
                // returns, so it reflects the state after the command.
                mDevice.Connection.WriteSDO(SDO_MakeZeroX, (byte)1);
                // If the write throws, this line is skipped and mclickableTextZeroX2 keeps its
                // previous text, which the click handler then shows.
                mclickableTextZeroX2 = mDevice.ChannelX.ZeroValue.ToString(this.mDecimalPointX);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException ex)
            {
                // Same once-only stop and reconnect pattern as in the save worker, tagged with
                // this method's name.
                if (!frmParent.mThreadNotAusSopIsAlive)
                {

                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonZeroXAmplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonZeroXAmplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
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
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonZeroXAmplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonZeroXAmplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Failures other than timeouts and missing resources are logged only.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonZeroXAmplifier()");
            }
            finally
            {
                // Releases the guard that buttonZeroX_Click checks before it starts another zero
                // thread.
                this.mThreadUpdateButtonZeroXAmplifierIsAlive = false;
            }
        }

        /// <summary>
        /// Channel Y version of buttonZeroX_Click: the same online check, parameter set comparison
        /// and synchronous worker, using the Y flag, worker and text box.
        /// </summary>
        private void buttonZeroY_Click(object sender, EventArgs e)
        {
            if ((!frmParent.OfflineMode) && (mDevice.IsConnected))
            {
                if (!mThreadCurrentParameterIsAlive)
                {
                    mThreadCurrentParameter = new Thread(ThreadCurrentParameter);
                    mThreadCurrentParameter.Name = "ThreadCurrentParameter";
                    mThreadCurrentParameterIsAlive = true;
                    mThreadCurrentParameter.Start();
                    mThreadCurrentParameter.Join();
                }

                // As for X, the zero command is sent only while the device still reports the
                // parameter set the screen was opened with.
                if (this.CurrentParameter == OriginalProgrammNumber)
                {
                    frmParent.Process_Bit = true;


                    this.ValueHasChanged = true;

                    if (mDevice.IsConnected)
                    {
                        if (!mThreadUpdateButtonZeroYAmplifierIsAlive)
                        {
                            mThreadUpdateButtonZeroYAmplifier = new Thread(ThreadUpdateButtonZeroYAmplifier);
                            mThreadUpdateButtonZeroYAmplifier.Name = "ThreadUpdateButtonZeroYAmplifier";
                            mThreadUpdateButtonZeroYAmplifierIsAlive = true;
                            mThreadUpdateButtonZeroYAmplifier.Start();
                            mThreadUpdateButtonZeroYAmplifier.Join();
                        }
                        // Note the control name clickableTextBoxZeroY differs from the X side's
                        // clickableTextZeroX; each is filled from its own string field.
                        this.clickableTextBoxZeroY.Text = mclickableTextZeroY2;

                    }
                    frmParent.Process_Bit = false;
                }
                else
                {
                    MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, System.Drawing.Color.Maroon);

                }
            }
        }

        /// <summary>
        /// Worker for zeroing channel Y: writes 1 to SDO_MakeZeroY and formats ChannelY.ZeroValue
        /// with mDecimalPointY for the click handler.
        /// </summary>
        private void ThreadUpdateButtonZeroYAmplifier()
        {
            try
            {
                // Uses the Y zero definition; the X and Y zero commands are separate definitions.
                mDevice.Connection.WriteSDO(SDO_MakeZeroY, (byte)1);
                // The Y channel uses its own decimal format, mDecimalPointY, which can differ from
                // channel X.
                mclickableTextZeroY2 = mDevice.ChannelY.ZeroValue.ToString(this.mDecimalPointY);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException ex)
            {
                if (!frmParent.mThreadNotAusSopIsAlive)
                {

                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonZeroYAmplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonZeroYAmplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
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
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonZeroYAmplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonZeroYAmplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonZeroYAmplifier()");
            }
            finally
            {
                this.mThreadUpdateButtonZeroYAmplifierIsAlive = false;
            }

        }




        /// <summary>
        /// Takes calibration point 1 for channel X. It follows the same check as zeroing, then
        /// fills both the formatted and the unformatted point 1 boxes from fields the worker set.
        /// </summary>
        private void buttonCalibrationXpoint1_Click(object sender, EventArgs e)
        {
            if ((!frmParent.OfflineMode) && (mDevice.IsConnected))
            {
                if (!mThreadCurrentParameterIsAlive)
                {
                    mThreadCurrentParameter = new Thread(ThreadCurrentParameter);
                    mThreadCurrentParameter.Name = "ThreadCurrentParameter";
                    mThreadCurrentParameterIsAlive = true;
                    mThreadCurrentParameter.Start();
                    mThreadCurrentParameter.Join();
                }

                // A calibration point is taken only while the device's parameter set matches
                // OriginalProgrammNumber, which is the same rule used for zeroing.
                if (this.CurrentParameter == OriginalProgrammNumber)
                {
                    frmParent.Process_Bit = true;


                    this.ValueHasChanged = true;

                    if (mDevice.IsConnected)
                    {
                        if (!mThreadUpdateButtonX1AmplifierIsAlive)
                        {
                            mThreadUpdateButtonX1Amplifier = new Thread(ThreadUpdateButtonX1Amplifier);
                            mThreadUpdateButtonX1Amplifier.Name = "ThreadUpdateButtonX1Amplifier";
                            mThreadUpdateButtonX1AmplifierIsAlive = true;
                            mThreadUpdateButtonX1Amplifier.Start();
                            mThreadUpdateButtonX1Amplifier.Join();
                        }
                        // Two boxes are filled from one worker run: the formatted one shows
                        // Scaling.Y1 and the unformatted one shows Scaling.X1.
                        this.clickableTextBoxPTX1formatted.Text = mclickableTextBoxPTX1formatted2;
                        this.clickableTextBoxPTX1unformatted.Text = mclickableTextBoxPTX1unformatted2;

                    }
                    frmParent.Process_Bit = false;

                }
                else
                {
                    MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, System.Drawing.Color.Maroon);

                }
            }
        }

        /// <summary>
        /// Worker for X calibration point 1: builds a UInt16 definition with the values 8542 and 1,
        /// writes 0 to it, and then reads both coordinates of scaling point 1 from ChannelX.
        /// </summary>
        private void ThreadUpdateButtonX1Amplifier()
        {
            try
            {
                // The definition is rebuilt on each call and stored in the shared SDO_Point1
                // field. The second argument is 1 here and 2 in the Y worker, which is the only
                // difference between the X and Y point 1 writes.
                SDO_Point1 = new DefinitionUInt16((ushort)8542, (byte)1, SdoPointAccess);
                ushort pointValue = 0;
                // The written value is always 0; what the device does is chosen by the definition,
                // not by this value.
                mDevice.Connection.WriteSDO(SDO_Point1, pointValue);
                // Y1 is formatted with the channel's display format, mDecimalPointX.
                this.mclickableTextBoxPTX1formatted2 = mDevice.ChannelX.Scaling.Y1.ToString(mDecimalPointX);
                // X1 is formatted with mDecimalPointmVV, the format shared by both channels for
                // the unformatted value.
                this.mclickableTextBoxPTX1unformatted2 = mDevice.ChannelX.Scaling.X1.ToString(mDecimalPointmVV);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException ex)
            {
                if (!frmParent.mThreadNotAusSopIsAlive)
                {

                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonX1Amplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonX1Amplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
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
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonX1Amplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonX1Amplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonX1Amplifier()");
            }
            finally
            {
                this.mThreadUpdateButtonX1AmplifierIsAlive = false;
            }
        }




        /// <summary>
        /// Takes calibration point 2 for channel X, the same way as point 1 but with the point 2
        /// worker, flag and text boxes.
        /// </summary>
        private void buttonCalibrationXpoint2_Click(object sender, EventArgs e)
        {
            if ((!frmParent.OfflineMode) && (mDevice.IsConnected))
            {
                if (!mThreadCurrentParameterIsAlive)
                {
                    mThreadCurrentParameter = new Thread(ThreadCurrentParameter);
                    mThreadCurrentParameter.Name = "ThreadCurrentParameter";
                    mThreadCurrentParameterIsAlive = true;
                    mThreadCurrentParameter.Start();
                    mThreadCurrentParameter.Join();
                }

                if (this.CurrentParameter == OriginalProgrammNumber)
                {
                    frmParent.Process_Bit = true;


                    this.ValueHasChanged = true;

                    if (mDevice.IsConnected)
                    {
                        if (!mThreadUpdateButtonX2AmplifierIsAlive)
                        {
                            mThreadUpdateButtonX2Amplifier = new Thread(ThreadUpdateButtonX2Amplifier);
                            mThreadUpdateButtonX2Amplifier.Name = "ThreadUpdateButtonX2Amplifier";
                            mThreadUpdateButtonX2AmplifierIsAlive = true;
                            mThreadUpdateButtonX2Amplifier.Start();
                            mThreadUpdateButtonX2Amplifier.Join();
                        }
                        this.clickableTextBoxPTX2formatted.Text = mclickableTextBoxPTX2formatted2;
                        this.clickableTextBoxPTX2unformatted.Text = mclickableTextBoxPTX2unformatted2;

                    }
                    frmParent.Process_Bit = false;
                }
                else
                {
                    MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, System.Drawing.Color.Maroon);

                }
            }
        }

        /// <summary>
        /// Worker for X calibration point 2: the same as the point 1 worker, except that the
        /// definition is built with 8543 and the second scaling point, X2 and Y2, is read back.
        /// </summary>
        private void ThreadUpdateButtonX2Amplifier()
        {
            try
            {
                // The first argument is 8543 for point 2 versus 8542 for point 1; the second
                // argument 1 selects the X variant, as in the point 1 worker. The definition is
                // stored in SDO_Point2.
                SDO_Point2 = new DefinitionUInt16((ushort)8543, (byte)1, SdoPointAccess);
                ushort pointValue = 0;
                mDevice.Connection.WriteSDO(SDO_Point2, pointValue);
                // The formatted point 2 value comes from Scaling.Y2 and the unformatted one from
                // Scaling.X2, matching the order used for point 1.
                this.mclickableTextBoxPTX2formatted2 = mDevice.ChannelX.Scaling.Y2.ToString(mDecimalPointX);
                this.mclickableTextBoxPTX2unformatted2 = mDevice.ChannelX.Scaling.X2.ToString(mDecimalPointmVV);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException ex)
            {
                if (!frmParent.mThreadNotAusSopIsAlive)
                {

                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonX2Amplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonX2Amplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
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
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonX2Amplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonX2Amplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonX2Amplifier()");
            }
            finally
            {
                this.mThreadUpdateButtonX2AmplifierIsAlive = false;
            }
        }


        /// <summary>
        /// Takes calibration point 1 for channel Y; the same sequence as the X handler, with the Y1
        /// worker, its flag and the PTY1 boxes.
        /// </summary>
        private void buttonCalibrationYpoint1_Click(object sender, EventArgs e)
        {
            if ((!frmParent.OfflineMode) && (mDevice.IsConnected))
            {
                if (!mThreadCurrentParameterIsAlive)
                {
                    mThreadCurrentParameter = new Thread(ThreadCurrentParameter);
                    mThreadCurrentParameter.Name = "ThreadCurrentParameter";
                    mThreadCurrentParameterIsAlive = true;
                    mThreadCurrentParameter.Start();
                    mThreadCurrentParameter.Join();
                }

                if (this.CurrentParameter == OriginalProgrammNumber)
                {
                    frmParent.Process_Bit = true;


                    this.ValueHasChanged = true;

                    if (mDevice.IsConnected)
                    {
                        if (!mThreadUpdateButtonY1AmplifierIsAlive)
                        {
                            mThreadUpdateButtonY1Amplifier = new Thread(ThreadUpdateButtonY1Amplifier);
                            mThreadUpdateButtonY1Amplifier.Name = "ThreadUpdateButtonY1Amplifier";
                            mThreadUpdateButtonY1AmplifierIsAlive = true;
                            mThreadUpdateButtonY1Amplifier.Start();
                            mThreadUpdateButtonY1Amplifier.Join();
                        }
                        this.clickableTextBoxPTY1formatted.Text = mclickableTextBoxPTY1formatted2;
                        this.clickableTextBoxPTY1unformatted.Text = mclickableTextBoxPTY1unformatted2;

                    }
                    frmParent.Process_Bit = false;

                }
                else
                {
                    MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, System.Drawing.Color.Maroon);

                }
            }
        }


        /// <summary>
        /// Worker for Y calibration point 1: the same definition as X point 1 except that the
        /// second argument is 2, then ChannelY scaling point 1 is read back.
        /// </summary>
        private void ThreadUpdateButtonY1Amplifier()
        {
            try
            {
                // This overwrites the shared SDO_Point1 field that the X worker also uses; each
                // worker sets it just before its own write.
                SDO_Point1 = new DefinitionUInt16((ushort)8542, (byte)2, SdoPointAccess);
                ushort pointValue = 0;
                mDevice.Connection.WriteSDO(SDO_Point1, pointValue);
                // The Y display value uses mDecimalPointY, while the unformatted value below uses
                // mDecimalPointmVV, as on the X side.
                this.mclickableTextBoxPTY1formatted2 = mDevice.ChannelY.Scaling.Y1.ToString(mDecimalPointY);
                this.mclickableTextBoxPTY1unformatted2 = mDevice.ChannelY.Scaling.X1.ToString(mDecimalPointmVV);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException ex)
            {
                if (!frmParent.mThreadNotAusSopIsAlive)
                {

                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonY1Amplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonY1Amplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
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
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonY1Amplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonY1Amplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonY1Amplifier()");
            }
            finally
            {
                this.mThreadUpdateButtonY1AmplifierIsAlive = false;
            }
        }




        /// <summary>
        /// Takes calibration point 2 for channel Y, with the Y2 worker, its flag and the PTY2
        /// boxes.
        /// </summary>
        private void buttonCalibrationYpoint2_Click(object sender, EventArgs e)
        {
            if ((!frmParent.OfflineMode) && (mDevice.IsConnected))
            {
                if (!mThreadCurrentParameterIsAlive)
                {
                    mThreadCurrentParameter = new Thread(ThreadCurrentParameter);
                    mThreadCurrentParameter.Name = "ThreadCurrentParameter";
                    mThreadCurrentParameterIsAlive = true;
                    mThreadCurrentParameter.Start();
                    mThreadCurrentParameter.Join();
                }

                if (this.CurrentParameter == OriginalProgrammNumber)
                {
                    frmParent.Process_Bit = true;


                    this.ValueHasChanged = true;

                    if (mDevice.IsConnected)
                    {
                        if (!mThreadUpdateButtonY2AmplifierIsAlive)
                        {
                            mThreadUpdateButtonY2Amplifier = new Thread(ThreadUpdateButtonY2Amplifier);
                            mThreadUpdateButtonY2Amplifier.Name = "ThreadUpdateButtonY2Amplifier";
                            mThreadUpdateButtonY2AmplifierIsAlive = true;
                            mThreadUpdateButtonY2Amplifier.Start();
                            mThreadUpdateButtonY2Amplifier.Join();
                        }
                        this.clickableTextBoxPTY2formatted.Text = mclickableTextBoxPTY2formatted2;
                        this.clickableTextBoxPTY2unformatted.Text = mclickableTextBoxPTY2unformatted2;

                    }
                    frmParent.Process_Bit = false;
                }
                else
                {
                    MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, System.Drawing.Color.Maroon);

                }
            }
        }

        /// <summary>
        /// Worker for Y calibration point 2: the definition is built with 8543 and 2, 0 is written,
        /// and ChannelY scaling point 2 is read into the PTY2 fields.
        /// </summary>
        private void ThreadUpdateButtonY2Amplifier()
        {
            try
            {
                // The combination 8543 and 2 is the only one of the four point definitions unique
                // to this worker.
                SDO_Point2 = new DefinitionUInt16((ushort)8543, (byte)2, SdoPointAccess);
                ushort pointValue = 0;
                mDevice.Connection.WriteSDO(SDO_Point2, pointValue);
                this.mclickableTextBoxPTY2formatted2 = mDevice.ChannelY.Scaling.Y2.ToString(mDecimalPointY);
                this.mclickableTextBoxPTY2unformatted2 = mDevice.ChannelY.Scaling.X2.ToString(mDecimalPointmVV);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException ex)
            {
                if (!frmParent.mThreadNotAusSopIsAlive)
                {

                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonY2Amplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonY2Amplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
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
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonY2Amplifier()");

                    frmParent.ExceptionOrigine = "ThreadUpdateButtonY2Amplifier()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateButtonY2Amplifier()");
            }
            finally
            {
                this.mThreadUpdateButtonY2AmplifierIsAlive = false;
            }
        }



        /// <summary>
        /// Maps the selected filter entry to its number, stores it in Filter and writes it through
        /// ThreadUpdateFilter, waiting for the worker. Unlike zeroing and calibration, there is no
        /// offline mode check and no parameter set comparison here.
        /// </summary>
        private void comboBoxFiltre_SelectedValueChanged(object sender, EventArgs e)
        {
            // Process_Bit and ValueHasChanged are set even when the device is not connected; in
            // that case nothing is written and Process_Bit is cleared again at the end.
            frmParent.Process_Bit = true;
            this.ValueHasChanged = true;
            if (mDevice.IsConnected)
            {

                try
                {
                    // The list index maps to the value written. For example, index 3 gives 921 and
                    // index 13 gives 969. An index outside 0 to 13, such as -1 when nothing is
                    // selected, matches no case, and Filter keeps its previous value, which is
                    // still written.
                    switch (comboBoxFiltre.SelectedIndex)
                    {
                        case 0:
                            Filter = 908;
                            break;
                        case 1:
                            Filter = 914;
                            break;
                        case 2:
                            Filter = 917;
                            break;
                        case 3:
                            Filter = 921;
                            break;
                        case 4:
                            Filter = 927;
                            break;
                        case 5:
                            Filter = 931;
                            break;
                        case 6:
                            Filter = 935;
                            break;
                        case 7:
                            Filter = 941;
                            break;
                        case 8:
                            Filter = 945;
                            break;
                        case 9:
                            Filter = 949;
                            break;
                        case 10:
                            Filter = 955;
                            break;
                        case 11:
                            Filter = 958;
                            break;
                        case 12:
                            Filter = 962;
                            break;
                        case 13:
                            Filter = 969;
                            break;

                    }
                    // If a filter write is still flagged as running, this selection does not start
                    // a new write.
                    if (!mThreadUpdateFilterIsAlive)
                    {
                        mThreadUpdateFilter = new Thread(ThreadUpdateFilter);
                        mThreadUpdateFilter.Name = "ThreadUpdateFilter";
                        mThreadUpdateFilterIsAlive = true;
                        mThreadUpdateFilter.Start();
                        // The handler waits for the write, so Process_Bit is cleared only after
                        // the device call has finished.
                        mThreadUpdateFilter.Join();
                    }
                }
                catch (Exception ex)
                {
                    // Errors thrown in this handler are both logged and shown to the user. Errors
                    // inside the worker are handled by the worker's own catches and never reach
                    // this point.
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "comboBoxFiltre_SelectedValueChanged()");
                    MyMessageBox.MyMessageBox.ShowBox(ex.Message, "comboBoxFiltre_SelectedValueChanged()", false, System.Drawing.Color.Maroon);
                }
            }
            // Runs on every path through the handler, because the try block above catches all
            // exceptions.
            frmParent.Process_Bit = false;
        }
        /// <summary>
        /// Worker that writes the current Filter field to SDO_Filter. It uses the same stop and
        /// reconnect handling as the other workers and clears mThreadUpdateFilterIsAlive in
        /// finally.
        /// </summary>
        private void ThreadUpdateFilter()
        {
            try
            {
                // Filter is read from the form field at the time of the write, so its value must
                // be set before this thread starts, as comboBoxFiltre_SelectedValueChanged does.
                mDevice.Connection.WriteSDO(SDO_Filter, Filter);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException ex)
            {
                if (!frmParent.mThreadNotAusSopIsAlive)
                {

                    frmParent.mThreadNotAusSopIsAlive = true;
                    frmParent.TryToReconnect = true;
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateFilter()");

                    frmParent.ExceptionOrigine = "ThreadUpdateFilter()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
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
                    // Log the error
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateFilter()");

                    frmParent.ExceptionOrigine = "ThreadUpdateFilter()";

                    frmParent.mThreadNotAusStop = new Thread(frmParent.ThreadNotAusStop);
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (System.Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateFilter()");
            }
            finally
            {
                this.mThreadUpdateFilterIsAlive = false;
            }
        }


        /// <summary>
        /// When the form closes, stops the periodic value update and tells the parent that the
        /// amplifier menu is no longer open, showing the wait cursor while this runs.
        /// </summary>
        private void FormCalibration_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Refresh repaints the cursor right away, because this handler blocks the UI thread
            // until it returns.
            frmParent.mWaitCursor.Show();
            frmParent.mWaitCursor.Refresh();


            // The timer is disabled before the parent's flag is cleared, so no timer tick runs on
            // this form after it has stopped being the active menu.
            timerUpdateValue.Enabled = false;
            // The parent reads this flag to know whether the amplifier screen is open.
            frmParent.InTheAmplifierMenu = false;

            frmParent.mWaitCursor.Hide();
            frmParent.mWaitCursor.Refresh();

        }

        /// <summary>
        /// Handler for combo boxes whose change must also refresh dependent choices through
        /// Update_Choice; it marks the screen as changed first.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ValueHasChanged = true;
            Update_Choice();
        }

        /// <summary>
        /// Handler for combo boxes whose change only marks the screen as modified and does not call
        /// Update_Choice.
        /// </summary>
        private void comboBox_SelectedIndexChanged_WithoutUpdate(object sender, EventArgs e)
        {
            this.ValueHasChanged = true;
        }

    }
}
