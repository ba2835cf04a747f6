/*
 * Reads a two-channel amplifier's settings and calibration points, shows its live readings and
 * status errors, and lets the user edit values. Device reads run on short-lived worker threads
 * that write only to member fields, and the UI thread copies those fields into controls
 * afterwards. Each worker has an "is alive" flag that is set before it starts and cleared in its
 * finally block, so a second start is skipped while one is running. Timeouts and missing resources
 * in a worker start the parent form's "NotAus" thread, and a 100 ms timer refreshes the live
 * values until the form closes.
 */
namespace SELDAVIK.EASYMonitor
{
    using CompactFramework;
    using Microsoft.WindowsCE.Forms;
    using OpenNETCF.Windows.Forms;
    using Renvaren.Controls.OutlookControls;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class FormAmplifier : Form
    {
        /// <summary>
        /// Mask applied with a bitwise AND to each channel's sample status in the timer tick; bits
        /// outside the mask never reach the error labels, and a masked result equal to OK clears
        /// the label.
        /// </summary>
        private const SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus StatusErrorMask = (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus)13;

        /// <summary>
        /// Worker body that reads both channels' units, zero values, names, sensor types, encoder
        /// and SSI settings, the filter and the current parameter set into member fields. It never
        /// touches a control, so the values only reach the screen when UI-thread code copies them.
        /// Both decimal-point definitions share the same first argument and differ only in the
        /// second, 1 for X and 2 for Y. If a read throws, every later read in the block is skipped
        /// and those fields keep their previous values.
        /// </summary>
        private void ThreadUpdateUIAmplifier()
        {
            try
            {
                this.SDO_DecimalPointX = new SELDAVIK.Communication.SDO.DefinitionUInt16(0x2120, 1, SELDAVIK.Communication.SDO.Access.ReadOnly);
                this.SDO_DecimalPointY = new SELDAVIK.Communication.SDO.DefinitionUInt16(0x2120, 2, SELDAVIK.Communication.SDO.Access.ReadOnly);
                this.DecimalPointX = this.mDevice.Connection.ReadSDO(this.SDO_DecimalPointX);
                this.DecimalPointY = this.mDevice.Connection.ReadSDO(this.SDO_DecimalPointY);
                // The zero values below are formatted with these, as InitUI sets them afterwards.
                this.mDecimalPointX = "0." + new string('0', this.DecimalPointX);
                this.mDecimalPointY = "0." + new string('0', this.DecimalPointY);
                this.mlabeldim2 = this.mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                this.mlabeldim6 = this.mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                this.mlabeldim1 = this.mDevice.ChannelX.Scaling.ElectricalUnit.ToString();
                this.mlabeldim5 = this.mDevice.ChannelY.Scaling.ElectricalUnit.ToString();
                this.mclickableTextZeroX = this.mDevice.ChannelX.ZeroValue.ToString(this.mDecimalPointX);
                this.mclickableTextBoxZeroY = this.mDevice.ChannelY.ZeroValue.ToString(this.mDecimalPointY);
                this.mOriginalProgrammNumber = this.mDevice.CurrentParameterset;
                this.mlabelChannelX = this.mDevice.ChannelX.Name;
                this.mlabelChannelY = this.mDevice.ChannelY.Name;
                this.SDO_Filter = new SELDAVIK.Communication.SDO.DefinitionUInt16(0x2191, 0, SELDAVIK.Communication.SDO.Access.ReadOnly);
                this.Filter = this.mDevice.Connection.ReadSDO(this.SDO_Filter);
                this.tmpTypeX = this.mDevice.ChannelX.GetSensorType();
                this.tmpTypeY = this.mDevice.ChannelY.GetSensorType();
                this.tmpTurnX = this.mDevice.ChannelX.TurnDirection;
                this.tmpTurnY = this.mDevice.ChannelY.TurnDirection;
                this.tmpZeroX = this.mDevice.ChannelX.ZeroIndex;
                this.tmpZeroY = this.mDevice.ChannelY.ZeroIndex;
                this.tmpRangeX = this.mDevice.ChannelX.ElectricalRange;
                this.tmpRangeY = this.mDevice.ChannelY.ElectricalRange;
                this.tmpUnitX = this.mDevice.ChannelX.Scaling.PhysicalUnit;
                this.tmpUnitY = this.mDevice.ChannelY.Scaling.PhysicalUnit; 
                this.tmpSSIResolX = this.mDevice.ChannelX.SSIResolution;
                this.tmpSSIResolY = this.mDevice.ChannelY.SSIResolution;
                this.tmpSSICodingsX = this.mDevice.ChannelX.SSICoding;
                this.tmpSSICodingsY = this.mDevice.ChannelY.SSICoding;
                this.tmpSSIBaud = this.mDevice.SSIBaudrate;
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException exception)
            {
                // Only the first failure starts the parent's NotAus thread; while the parent's
                // flag is set, a later timeout from any worker neither logs nor starts a second
                // thread.
                if (!this.frmParent.mThreadNotAusSopIsAlive)
                {
                    this.frmParent.mThreadNotAusSopIsAlive = true;
                    this.frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exception, base.Name, "ThreadUpdateUIAmplifier()");
                    // The origin string is set before the thread starts, so the NotAus thread can
                    // see which worker failed.
                    this.frmParent.ExceptionOrigine = "ThreadUpdateUIAmplifier()";
                    this.frmParent.mThreadNotAusStop = new Thread(new ThreadStart(this.frmParent.ThreadNotAusStop));
                    this.frmParent.mThreadNotAusStop.Name = "NotAus";
                    this.frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (MissingManifestResourceException exception)
            {
                // Handled the same way as a timeout: it sets the flag, requests a reconnect, logs,
                // records the origin and starts one NotAus thread.
                if (!this.frmParent.mThreadNotAusSopIsAlive)
                {
                    this.frmParent.mThreadNotAusSopIsAlive = true;
                    this.frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exception, base.Name, "ThreadUpdateUIAmplifier()");
                    this.frmParent.ExceptionOrigine = "ThreadUpdateUIAmplifier()";
                    this.frmParent.mThreadNotAusStop = new Thread(new ThreadStart(this.frmParent.ThreadNotAusStop));
                    this.frmParent.mThreadNotAusStop.Name = "NotAus";
                    this.frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (Exception exception)
            {
                // Any other failure is only logged; no reconnect is requested and the fields read
                // before the failure keep their new values.
                MyLogging.MyLogging.LogMyState(exception, base.Name, "ThreadUpdateUIAmplifier()");
            }
            finally
            {
                // Cleared on every exit path, including after an exception, so the next update is
                // not blocked by a stale flag.
                this.mThreadUpdateUIAmplifierIsAlive = false;
            }
        }

        /// <summary>
        /// Refreshes the four X calibration text boxes. It does nothing while the device is
        /// disconnected, so the boxes keep their old text.
        /// </summary>
        private void UpdateCalibX()
        {
            if (this.mDevice.IsConnected)
            {
                // If a read is already running, no new thread starts and the boxes are filled from
                // whatever the fields hold at this moment.
                if (!this.mThreadUpdateCalibXIsAlive)
                {
                    this.mThreadUpdateCalibX = new Thread(new ThreadStart(this.ThreadUpdateCalibX));
                    this.mThreadUpdateCalibX.Name = "ThreadUpdateCalibX";
                    // The flag is set before Start, so the worker's finally block always runs
                    // after it and leaves it false.
                    this.mThreadUpdateCalibXIsAlive = true;
                    this.mThreadUpdateCalibX.Start();
                    // Join blocks the calling thread until the read finishes, so the fields copied
                    // below are complete. The read runs on its own thread, but the caller still
                    // waits for it.
                    this.mThreadUpdateCalibX.Join();
                }
                this.clickableTextBoxPTX1formatted.Text = this.mclickableTextBoxPTX1formatted;
                this.clickableTextBoxPTX1unformatted.Text = this.mclickableTextBoxPTX1unformatted;
                this.clickableTextBoxPTX2formatted.Text = this.mclickableTextBoxPTX2formatted;
                this.clickableTextBoxPTX2unformatted.Text = this.mclickableTextBoxPTX2unformatted;
            }
        }

        /// <summary>
        /// Fills the X calibration fields from the channel's scaling. The "formatted" fields get
        /// physical values using the channel's decimal format, and the "unformatted" fields get
        /// electrical values using mDecimalPointmVV.
        /// </summary>
        private void ThreadUpdateCalibX()
        {
            try
            {
                // With the two-point method, point 1 is Y1 over X1 and point 2 is Y2 over X2.
                // Otherwise point 1 is the null pair and point 2 is the range pair.
                if (this.CalibMethodeX_2points)
                {
                    this.mclickableTextBoxPTX1formatted = this.mDevice.ChannelX.Scaling.Y1.ToString(this.mDecimalPointX);
                    this.mclickableTextBoxPTX1unformatted = this.mDevice.ChannelX.Scaling.X1.ToString(this.mDecimalPointmVV);
                    this.mclickableTextBoxPTX2formatted = this.mDevice.ChannelX.Scaling.Y2.ToString(this.mDecimalPointX);
                    this.mclickableTextBoxPTX2unformatted = this.mDevice.ChannelX.Scaling.X2.ToString(this.mDecimalPointmVV);
                }
                else
                {
                    this.mclickableTextBoxPTX1formatted = this.mDevice.ChannelX.Scaling.NullPhysical.ToString(this.mDecimalPointX);
                    this.mclickableTextBoxPTX1unformatted = this.mDevice.ChannelX.Scaling.NullElectrical.ToString(this.mDecimalPointmVV);
                    this.mclickableTextBoxPTX2formatted = this.mDevice.ChannelX.Scaling.RangePhysical.ToString(this.mDecimalPointX);
                    this.mclickableTextBoxPTX2unformatted = this.mDevice.ChannelX.Scaling.RangeElectrical.ToString(this.mDecimalPointmVV);
                }
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException exception)
            {
                // Same single-start NotAus handling as in the settings reader, tagged with this
                // method's name.
                if (!this.frmParent.mThreadNotAusSopIsAlive)
                {
                    this.frmParent.mThreadNotAusSopIsAlive = true;
                    this.frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exception, base.Name, "ThreadUpdateCalibX()");
                    this.frmParent.ExceptionOrigine = "ThreadUpdateCalibX()";
                    this.frmParent.mThreadNotAusStop = new Thread(new ThreadStart(this.frmParent.ThreadNotAusStop));
                    this.frmParent.mThreadNotAusStop.Name = "NotAus";
                    this.frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (MissingManifestResourceException exception)
            {
                if (!this.frmParent.mThreadNotAusSopIsAlive)
                {
                    this.frmParent.mThreadNotAusSopIsAlive = true;
                    this.frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exception, base.Name, "ThreadUpdateCalibX()");
                    this.frmParent.ExceptionOrigine = "ThreadUpdateCalibX()";
                    this.frmParent.mThreadNotAusStop = new Thread(new ThreadStart(this.frmParent.ThreadNotAusStop));
                    this.frmParent.mThreadNotAusStop.Name = "NotAus";
                    this.frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (Exception exception)
            {
                // Other errors are only logged; fields set before the failure keep their new
                // values and the rest keep their old ones.
                MyLogging.MyLogging.LogMyState(exception, base.Name, "ThreadUpdateCalibX()");
            }
            finally
            {
                // Always cleared, so a later UpdateCalibX call can start a new read.
                this.mThreadUpdateCalibXIsAlive = false;
            }
        }

        /// <summary>
        /// Y-channel counterpart of UpdateCalibX. It uses its own thread and flag, so an X read in
        /// progress does not block it.
        /// </summary>
        private void UpdateCalibY()
        {
            if (this.mDevice.IsConnected)
            {
                if (!this.mThreadUpdateCalibYIsAlive)
                {
                    this.mThreadUpdateCalibY = new Thread(new ThreadStart(this.ThreadUpdateCalibY));
                    this.mThreadUpdateCalibY.Name = "ThreadUpdateCalibY";
                    this.mThreadUpdateCalibYIsAlive = true;
                    this.mThreadUpdateCalibY.Start();
                    // Blocks until the Y read completes, so the four fields below are filled
                    // before they are copied.
                    this.mThreadUpdateCalibY.Join();
                }
                this.clickableTextBoxPTY1formatted.Text = this.mclickableTextBoxPTY1formatted;
                this.clickableTextBoxPTY1unformatted.Text = this.mclickableTextBoxPTY1unformatted;
                this.clickableTextBoxPTY2formatted.Text = this.mclickableTextBoxPTY2formatted;
                this.clickableTextBoxPTY2unformatted.Text = this.mclickableTextBoxPTY2unformatted;
            }
        }

        /// <summary>
        /// Fills the Y calibration fields the same way as the X worker, but uses mDecimalPointY for
        /// physical values and CalibMethodeY_2points to choose the point pairs.
        /// </summary>
        private void ThreadUpdateCalibY()
        {
            try
            {
                if (this.CalibMethodeY_2points)
                {
                    this.mclickableTextBoxPTY1formatted = this.mDevice.ChannelY.Scaling.Y1.ToString(this.mDecimalPointY);
                    this.mclickableTextBoxPTY1unformatted = this.mDevice.ChannelY.Scaling.X1.ToString(this.mDecimalPointmVV);
                    this.mclickableTextBoxPTY2formatted = this.mDevice.ChannelY.Scaling.Y2.ToString(this.mDecimalPointY);
                    this.mclickableTextBoxPTY2unformatted = this.mDevice.ChannelY.Scaling.X2.ToString(this.mDecimalPointmVV);
                }
                else
                {
                    this.mclickableTextBoxPTY1formatted = this.mDevice.ChannelY.Scaling.NullPhysical.ToString(this.mDecimalPointY);
                    this.mclickableTextBoxPTY1unformatted = this.mDevice.ChannelY.Scaling.NullElectrical.ToString(this.mDecimalPointmVV);
                    this.mclickableTextBoxPTY2formatted = this.mDevice.ChannelY.Scaling.RangePhysical.ToString(this.mDecimalPointY);
                    this.mclickableTextBoxPTY2unformatted = this.mDevice.ChannelY.Scaling.RangeElectrical.ToString(this.mDecimalPointmVV);
                }
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException exception)
            {
                // Shares the parent's single NotAus flag with all other workers, so a failure here
                // is ignored while another worker's recovery is already running.
                if (!this.frmParent.mThreadNotAusSopIsAlive)
                {
                    this.frmParent.mThreadNotAusSopIsAlive = true;
                    this.frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exception, base.Name, "ThreadUpdateCalibY()");
                    this.frmParent.ExceptionOrigine = "ThreadUpdateCalibY()";
                    this.frmParent.mThreadNotAusStop = new Thread(new ThreadStart(this.frmParent.ThreadNotAusStop));
                    this.frmParent.mThreadNotAusStop.Name = "NotAus";
                    this.frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (MissingManifestResourceException exception)
            {
                if (!this.frmParent.mThreadNotAusSopIsAlive)
                {
                    this.frmParent.mThreadNotAusSopIsAlive = true;
                    this.frmParent.TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exception, base.Name, "ThreadUpdateCalibY()");
                    this.frmParent.ExceptionOrigine = "ThreadUpdateCalibY()";
                    this.frmParent.mThreadNotAusStop = new Thread(new ThreadStart(this.frmParent.ThreadNotAusStop));
                    this.frmParent.mThreadNotAusStop.Name = "NotAus";
                    this.frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (Exception exception)
            {
                MyLogging.MyLogging.LogMyState(exception, base.Name, "ThreadUpdateCalibY()");
            }
            finally
            {
                // Cleared on every exit so UpdateCalibY can start another read.
                this.mThreadUpdateCalibYIsAlive = false;
            }
        }

        /// <summary>
        /// Shows only the option combo boxes that apply to each channel's selected transducer type,
        /// with the parent's wait cursor shown for the duration. The mapping is the same for both
        /// channels. Indexes 0 to 3 show bridge excitation and measuring range; 5 shows turn
        /// direction and zero index; 6 shows SSI encoding and resolution; 4 and 7 hide all six. Any
        /// other index, such as -1 with nothing selected, matches no case and leaves visibility as
        /// it was.
        /// </summary>
        private void Update_Choice()
        {
            this.frmParent.mWaitCursor.Show();
            this.frmParent.mWaitCursor.Refresh();
            // Each case sets all six X combo boxes, so a box shown for the previous type is hidden
            // again when the type changes.
            switch (this.comboBoxTransducerTypeX.SelectedIndex)
            {
                case 0:
                    this.comboBoxBridgeExcitationX.Visible = true;
                    this.comboBoxTurnDirectionX.Visible = false;
                    this.comboBoxZeroIndexX.Visible = false;
                    this.comboBoxSSITransmitterEncodingX.Visible = false;
                    this.comboBoxSSITransmitterResolutionX.Visible = false;
                    this.comboBoxMeasuringRangeX.Visible = true;
                    break;

                case 1:
                    this.comboBoxBridgeExcitationX.Visible = true;
                    this.comboBoxTurnDirectionX.Visible = false;
                    this.comboBoxZeroIndexX.Visible = false;
                    this.comboBoxSSITransmitterEncodingX.Visible = false;
                    this.comboBoxSSITransmitterResolutionX.Visible = false;
                    this.comboBoxMeasuringRangeX.Visible = true;
                    break;

                case 2:
                    this.comboBoxBridgeExcitationX.Visible = true;
                    this.comboBoxTurnDirectionX.Visible = false;
                    this.comboBoxZeroIndexX.Visible = false;
                    this.comboBoxSSITransmitterEncodingX.Visible = false;
                    this.comboBoxSSITransmitterResolutionX.Visible = false;
                    this.comboBoxMeasuringRangeX.Visible = true;
                    break;

                case 3:
                    this.comboBoxBridgeExcitationX.Visible = true;
                    this.comboBoxTurnDirectionX.Visible = false;
                    this.comboBoxZeroIndexX.Visible = false;
                    this.comboBoxSSITransmitterEncodingX.Visible = false;
                    this.comboBoxSSITransmitterResolutionX.Visible = false;
                    this.comboBoxMeasuringRangeX.Visible = true;
                    break;

                case 4:
                    this.comboBoxBridgeExcitationX.Visible = false;
                    this.comboBoxTurnDirectionX.Visible = false;
                    this.comboBoxZeroIndexX.Visible = false;
                    this.comboBoxSSITransmitterEncodingX.Visible = false;
                    this.comboBoxSSITransmitterResolutionX.Visible = false;
                    this.comboBoxMeasuringRangeX.Visible = false;
                    break;

                case 5:
                    this.comboBoxBridgeExcitationX.Visible = false;
                    this.comboBoxTurnDirectionX.Visible = true;
                    this.comboBoxZeroIndexX.Visible = true;
                    this.comboBoxSSITransmitterEncodingX.Visible = false;
                    this.comboBoxSSITransmitterResolutionX.Visible = false;
                    this.comboBoxMeasuringRangeX.Visible = false;
                    break;

                case 6:
                    this.comboBoxBridgeExcitationX.Visible = false;
                    this.comboBoxTurnDirectionX.Visible = false;
                    this.comboBoxZeroIndexX.Visible = false;
                    this.comboBoxSSITransmitterEncodingX.Visible = true;
                    this.comboBoxSSITransmitterResolutionX.Visible = true;
                    this.comboBoxMeasuringRangeX.Visible = false;
                    break;

                case 7:
                    this.comboBoxBridgeExcitationX.Visible = false;
                    this.comboBoxTurnDirectionX.Visible = false;
                    this.comboBoxZeroIndexX.Visible = false;
                    this.comboBoxSSITransmitterEncodingX.Visible = false;
                    this.comboBoxSSITransmitterResolutionX.Visible = false;
                    this.comboBoxMeasuringRangeX.Visible = false;
                    break;
            }
            // Same mapping for Y, applied independently. For example, X at index 0 and Y at index
            // 5 shows X's excitation and range next to Y's turn direction and zero index.
            switch (this.comboBoxTransducerTypeY.SelectedIndex)
            {
                case 0:
                    this.comboBoxBridgeExcitationY.Visible = true;
                    this.comboBoxTurnDirectionY.Visible = false;
                    this.comboBoxZeroIndexY.Visible = false;
                    this.comboBoxSSITransmitterEncodingY.Visible = false;
                    this.comboBoxSSITransmitterResolutionY.Visible = false;
                    this.comboBoxMeasuringRangeY.Visible = true;
                    break;

                case 1:
                    this.comboBoxBridgeExcitationY.Visible = true;
                    this.comboBoxTurnDirectionY.Visible = false;
                    this.comboBoxZeroIndexY.Visible = false;
                    this.comboBoxSSITransmitterEncodingY.Visible = false;
                    this.comboBoxSSITransmitterResolutionY.Visible = false;
                    this.comboBoxMeasuringRangeY.Visible = true;
                    break;

                case 2:
                    this.comboBoxBridgeExcitationY.Visible = true;
                    this.comboBoxTurnDirectionY.Visible = false;
                    this.comboBoxZeroIndexY.Visible = false;
                    this.comboBoxSSITransmitterEncodingY.Visible = false;
                    this.comboBoxSSITransmitterResolutionY.Visible = false;
                    this.comboBoxMeasuringRangeY.Visible = true;
                    break;

                case 3:
                    this.comboBoxBridgeExcitationY.Visible = true;
                    this.comboBoxTurnDirectionY.Visible = false;
                    this.comboBoxZeroIndexY.Visible = false;
                    this.comboBoxSSITransmitterEncodingY.Visible = false;
                    this.comboBoxSSITransmitterResolutionY.Visible = false;
                    this.comboBoxMeasuringRangeY.Visible = true;
                    break;

                case 4:
                    this.comboBoxBridgeExcitationY.Visible = false;
                    this.comboBoxTurnDirectionY.Visible = false;
                    this.comboBoxZeroIndexY.Visible = false;
                    this.comboBoxSSITransmitterEncodingY.Visible = false;
                    this.comboBoxSSITransmitterResolutionY.Visible = false;
                    this.comboBoxMeasuringRangeY.Visible = false;
                    break;

                case 5:
                    this.comboBoxBridgeExcitationY.Visible = false;
                    this.comboBoxTurnDirectionY.Visible = true;
                    this.comboBoxZeroIndexY.Visible = true;
                    this.comboBoxSSITransmitterEncodingY.Visible = false;
                    this.comboBoxSSITransmitterResolutionY.Visible = false;
                    this.comboBoxMeasuringRangeY.Visible = false;
                    break;

                case 6:
                    this.comboBoxBridgeExcitationY.Visible = false;
                    this.comboBoxTurnDirectionY.Visible = false;
                    this.comboBoxZeroIndexY.Visible = false;
                    this.comboBoxSSITransmitterEncodingY.Visible = true;
                    this.comboBoxSSITransmitterResolutionY.Visible = true;
                    this.comboBoxMeasuringRangeY.Visible = false;
                    break;

                case 7:
                    this.comboBoxBridgeExcitationY.Visible = false;
                    this.comboBoxTurnDirectionY.Visible = false;
                    this.comboBoxZeroIndexY.Visible = false;
                    this.comboBoxSSITransmitterEncodingY.Visible = false;
                    this.comboBoxSSITransmitterResolutionY.Visible = false;
                    this.comboBoxMeasuringRangeY.Visible = false;
                    break;
            }
            // There is only one baud-rate box for both channels, so it is shown if either channel
            // is at index 6. For example, X = 6 and Y = 0 shows it, and it is hidden only when
            // neither channel is 6.
            if ((this.comboBoxTransducerTypeX.SelectedIndex == 6) || (this.comboBoxTransducerTypeY.SelectedIndex == 6))
            {
                this.comboBoxSSIBaudRate.Visible = true;
            }
            else
            {
                this.comboBoxSSIBaudRate.Visible = false;
            }
            // Hidden and refreshed on the normal path; nothing here hides the cursor if a
            // visibility setter throws.
            this.frmParent.mWaitCursor.Hide();
            this.frmParent.mWaitCursor.Refresh();
        }

        /// <summary>
        /// Runs every 100 ms once Load has enabled the timer and only acts while the device is
        /// connected. It copies live values and the parameter number from the parent form that is
        /// present, enables Apply after an edit and shows each channel's masked status.
        /// </summary>
        private void timerUpdateValue_Tick(object sender, EventArgs e)
        {
            try
            {
                if (this.mDevice.IsConnected)
                {
                    // With only frmParent set, the text comes from its cached strings. When
                    // frmParent2 is set, it wins and its sample labels are used instead, even if
                    // frmParent is also set.
                    if ((this.frmParent != null) && (this.frmParent2 == null))
                    {
                        this.clickableTextBoxActualValueX.Text = this.frmParent.mclickableTextBoxActualValueX;
                        this.clickableTextBoxActualValueY.Text = this.frmParent.mclickableTextBoxActualValueY;
                        this.LabelActualParameterNumber.Text = this.frmParent.mLabelActualParameterNumber;
                    }
                    else if (this.frmParent2 != null)
                    {
                        this.clickableTextBoxActualValueX.Text = this.frmParent2.labelSampleX1.Text;
                        this.clickableTextBoxActualValueY.Text = this.frmParent2.labelSampleY1.Text;
                        this.LabelActualParameterNumber.Text = this.frmParent2.mLabelActualParameterNumber;
                    }
                    // This only ever enables Apply. Once an edit sets the flag, the button stays
                    // enabled for the rest of the form's life, because nothing here disables it.
                    if (this.ValueHasChanged)
                    {
                        this.buttonApplyC.Enabled = true;
                    }
                    // The status always comes from frmParent, even when the values above came from
                    // frmParent2. A masked value other than OK is shown through the enum's
                    // ToString, so a combination of flag bits appears as their names or as a
                    // number.
                    SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus status = this.frmParent.mSampleErrorX2 & StatusErrorMask;
                    if (status == SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.OK)
                    {
                        this.labelErrorStatusChX.Text = "";
                    }
                    else
                    {
                        this.labelErrorStatusChX.Text = status.ToString();
                    }
                    status = this.frmParent.mSampleErrorY2 & StatusErrorMask;
                    if (status == SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.OK)
                    {
                        this.labelErrorStatusChY.Text = "";
                    }
                    else
                    {
                        this.labelErrorStatusChY.Text = status.ToString();
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure in a tick is logged, shown in a message box and ends in a call to
                // the parent's Disconnect. After that, ticks change nothing while the device
                // reports itself as not connected.
                MyLogging.MyLogging.LogMyState(exception, base.Name, "timerUpdateValue_Tick()");
                MyMessageBox.MyMessageBox.ShowBox(exception.Message, "timerUpdateValue_Tick()", false, Color.Maroon);
                this.frmParent.Disconnect();
            }
        }

        /// <summary>
        /// Hides the on-screen keyboard and then closes the form, asking first only when an edit is
        /// pending and the parent is online. In offline mode, pending edits are dropped without a
        /// prompt.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.keyboardPro1.Show(false);
            if (this.ValueHasChanged && !this.frmParent.OfflineMode)
            {
                string str = MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGValueHasChangedText"), CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGValueHasChangedTitle"));
                // Only the reply "1" closes the form. Any other reply leaves it open with the
                // timer still running and the edits kept.
                if (str == "1")
                {
                    // The timer is stopped before Close so no further tick reads controls or
                    // parents of a closed form. The form that was behind it, frmParent3, is then
                    // brought back to the front.
                    this.timerUpdateValue.Enabled = false;
                    base.Close();
                    this.frmParent3.BringToFront();
                    this.frmParent3.Activate();
                }
            }
            else
            {
                this.timerUpdateValue.Enabled = false;
                base.Close();
                this.frmParent3.BringToFront();
                this.frmParent3.Activate();
            }
        }

        /// <summary>
        /// InitUI runs first, and the flag and Apply button are reset afterwards, so whatever
        /// InitUI leaves in them is overwritten and the form opens with no pending edit. The 100 ms
        /// interval gives ten value refreshes per second.
        /// </summary>
        private void FormCalibration_Load(object sender, EventArgs e)
        {
            this.InitUI();
            this.ValueHasChanged = false;
            this.buttonApplyC.Enabled = false;
            this.timerUpdateValue.Interval = 100;
            this.timerUpdateValue.Enabled = true;
        }

        /// <summary>
        /// Key filter for numeric text boxes. Digits, the culture's decimal separator and its
        /// negative sign pass through and mark the form as changed; backspace marks it too. A space passes without
        /// marking a change, and only when allowSpace is set. Every other key is suppressed. For
        /// example, with a culture whose decimal separator is ',', typing '.' is swallowed. A
        /// separator longer than one character never equals a single key, so it is always
        /// suppressed.
        /// </summary>
        private void labelWindowName_KeyPress_origin(object sender, KeyPressEventArgs e)
        {
            // The cast throws InvalidCastException if the handler is attached to anything other
            // than a TextBox.
            _ = (TextBox) sender;
            NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            string keyChar = e.KeyChar.ToString();
            string numberDecimalSeparator = numberFormat.NumberDecimalSeparator;
            string numberGroupSeparator = numberFormat.NumberGroupSeparator;
            string negativeSign = numberFormat.NegativeSign;
            if (char.IsDigit(e.KeyChar))
            {
                this.ValueHasChanged = true;
            }
            else if (keyChar.Equals(numberDecimalSeparator) || keyChar.Equals(negativeSign))
            {
                this.ValueHasChanged = true;
            }
            else if (e.KeyChar == '\b')
            {
                // textBox_KeyDown has already removed the character.
                this.ValueHasChanged = true;
                e.Handled = true;
            }
            else if (!(this.allowSpace && (e.KeyChar == ' ')))
            {
                e.Handled = true;
            }
            // Enter and Escape were already marked handled above, so they never reach the box as
            // text but are still acted on here.
            if (e.KeyChar == '\r')
            {
                // Process_Bit on the parent is set for the duration of the Enter handling and
                // reset at the end, so it is left true only if hiding the keyboard throws.
                this.frmParent.Process_Bit = true;
                this.keyboardPro1.Show(false);
                if (this.mDevice.IsConnected)
                {
                }
                this.frmParent.Process_Bit = false;
            }
            // Escape only hides the keyboard; the typed text and the changed flag are kept.
            if (e.KeyChar == '\x001b')
            {
                this.keyboardPro1.Show(false);
            }
        }

        /// <summary>
        /// Opens the on-screen keyboard with the text layout, centered and silent. The keyboard
        /// language follows the resource manager's culture name, which must match exactly: "fr-FR"
        /// gives French, "de-DE" gives German, and anything else, including "fr-CA" or "de-AT",
        /// gives English.
        /// </summary>
        private void labelWindowName_Clicked(object sender, EventArgs e)
        {
            this.keyboardPro1.SetTextLayout();
            this.keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Center;
            this.keyboardPro1.TapNotification = "No Sound";
            if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "fr-FR")
            {
                this.keyboardPro1.Language = "French";
            }
            else if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "de-DE")
            {
                this.keyboardPro1.Language = "German";
            }
            else
            {
                this.keyboardPro1.Language = "English";
            }
            this.keyboardPro1.Show(true);
        }

        /// <summary>
        /// Same as the text handler but with the numeric layout, for numeric fields. The language
        /// is chosen by the same exact culture-name match, with English as the fallback.
        /// </summary>
        private void labelWindowNum_Clicked(object sender, EventArgs e)
        {
            this.keyboardPro1.SetNumLayout();
            this.keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Center;
            this.keyboardPro1.TapNotification = "No Sound";
            if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "fr-FR")
            {
                this.keyboardPro1.Language = "French";
            }
            else if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "de-DE")
            {
                this.keyboardPro1.Language = "German";
            }
            else
            {
                this.keyboardPro1.Language = "English";
            }
            this.keyboardPro1.Show(true);
        }
    }
}
