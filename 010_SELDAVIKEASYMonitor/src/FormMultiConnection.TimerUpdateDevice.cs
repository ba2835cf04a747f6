/*
 * Refreshes one instrument slot of the multi-device screen on each timer tick, working through
 * slots 1 to mNBDevice in turn. Each tick reloads the stored settings to get the slot's IP
 * address, connects the slot's device first if a connect was requested, and then either copies
 * live data onto that slot's controls or resets the row to its "no device" look. The slot counter,
 * mProcessState, mAlarmReason and mStopReason are fields shared by all six slots and hold only the
 * current slot's values during a tick. The timer is off for the whole refresh and is switched on
 * again only as the last step.
 */
using System;
using System.Drawing;
using SELDAVIK.MP85AToolkit;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using System.Text;

namespace SELDAVIK.EASYMonitor
{
  public partial class FormMultiConnection
  {
    /// <summary>
    /// Handles one tick of timerUpdateDevice. Only the slot numbered mDeviceToBeUpdated is
    /// refreshed, and then that counter moves on. With mNBDevice = 6, each instrument is polled
    /// every sixth tick; with mNBDevice = 2, the slots go 1, 2, 1, 2. The slow connection and SDO
    /// traffic therefore reaches a single instrument per tick rather than all of them at once.
    /// </summary>
    private void timerUpdateDevice_Tick(System.Object sender, System.EventArgs e)
    {
      // Stopping the timer first means no further Tick is raised while this refresh runs,
      // including a possible connection attempt and the SDO reads. The timer is restarted only at
      // the very end, so the next interval is counted from the end of this refresh rather than
      // from its start.
      timerUpdateDevice.Enabled = false;
      // A new settings object is built and loaded on every tick, and only its IPAddress1 to
      // IPAddress6 values are used below. An address changed in the stored settings is therefore
      // picked up by the next connection attempt without reopening the form.
      clControlXML FormMainClass = new clControlXML();
      clControlFunction FormMainControlFunction = new clControlFunction();
      // LoadSetting fills FormMainControlFunction through the ref parameter. This must happen
      // before any ConnectDevice call below reads an address from it.
      FormMainClass.LoadSetting("", ref FormMainControlFunction);
      // Receives a channel's status after masking. It is reused, first for X and then for Y, of
      // whichever slot this tick refreshes.
      SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus chanStatus;
      // Each case handles one slot with the same sequence: an optional connect, then either a live
      // display or a reset row. A counter value outside 1 to 6 matches no case, so nothing is
      // refreshed on that tick and the counter still advances below.
      switch (mDeviceToBeUpdated) {
        case 1:
          //On veut connecter le device
          if (mDevice1TryToConnect) {
            // Runs only when a connect was requested for slot 1; the request flag is set outside
            // this method. The inner try records a failed attempt, and the outer finally clears
            // the request whether the attempt succeeded or threw. A failed connection is therefore
            // tried once, not on every tick, until it is requested again.
            try {
              try {
                // A new MP85 object replaces any previous one on every attempt, so the IsConnected
                // check further down reads the object built by this attempt.
                mDevice1 = new MP85();
                ConnectDevice(FormMainControlFunction.IPAddress1, mDevice1, 1);
                // AllowOfflineMode is reached only when ConnectDevice returned without throwing; a
                // failed attempt skips it.
                AllowOfflineMode();
              } catch (System.Exception eD) {
                // The log entry carries the suffix 1 so the slot can be told apart in the log. The
                // message is kept in ErrorTextDevice1, which slot 1 later shows in its
                // alarm-reason label while not connected.
                MyLogging.MyLogging.LogMyState(eD, this.Name, "timerUpdateDevice_Tick1()");
                ErrorTextDevice1 = eD.Message;
              }
            } finally {
              mDevice1TryToConnect = false;
            }
          }
          // After any connect attempt, the connected state decides between filling the row with
          // live data and blanking it.
          if (mDevice1.IsConnected) {
            // Every step in this block reads from the device. An exception at any step is logged
            // and its message stored in ErrorTextDevice1. Labels already updated before the
            // failing step keep their new values until a later pass.
            try {
              // While connected, zoom is enabled and the connect button is relabelled as the
              // disconnect action on every pass.
              btn1Zoom.Enabled = true;
              btn1Connect.Text = ResourceManager.Instance.GetString("btnUnConnectMulti");
              // The device name is trimmed of leading and trailing whitespace before it is
              // displayed.
              labelDevice1Name.Text = mDevice1.Name.Trim();
              labelProcess1Number.Text = mDevice1.Process.ProcessNumber.ToString();
              // mProcessState is shared by all six slots. It is read once here, so the running, OK
              // and NOK tests below all work on the same snapshot of this device's state.
              mProcessState = mDevice1.Process.State;
              // When the device reports an empty channel name, the generic caption "X :" is shown
              // so the reading is not left without a label; Y is handled the same way with "Y :".
              labelCHx1.Text = mDevice1.ChannelX.Name;
              if (labelCHx1.Text == "") {
                labelCHx1.Text = "X :";
              }
              labelCHy1.Text = mDevice1.ChannelY.Name;
              if (labelCHy1.Text == "") {
                labelCHy1.Text = "Y :";
              }
              // Only three status bits are kept: MeasurementRange, EarlyValueStillModified and
              // Underflow. Any other bit in ChannelX.Status is removed by the AND and does not
              // count as an error here. A result of 0 means none of the three is set.
              chanStatus = mDevice1.ChannelX.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              // With none of the three bits set, the formatted sample is shown in black. Otherwise
              // the label shows the masked status, turned to text by the enum's ToString, in red
              // in place of the value.
              if (chanStatus == 0) {
                // Colour and text are written only when they differ from what the label already
                // shows, so a reading unchanged since the last pass leaves the label untouched.
                if (labelSampleX1.ForeColor != Color.Black) {
                  labelSampleX1.ForeColor = Color.Black;
                }
                if (labelSampleX1.Text != mDevice1.ChannelX.SampleFormatted) {
                  labelSampleX1.Text = mDevice1.ChannelX.SampleFormatted;
                }
              } else {
                // The red status text stays until a pass finds all three bits clear. That pass
                // switches the label back to black and to the formatted sample.
                if (labelSampleX1.ForeColor != Color.Red) {
                  labelSampleX1.ForeColor = Color.Red;
                }
                if (labelSampleX1.Text != chanStatus.ToString()) {
                  labelSampleX1.Text = chanStatus.ToString();
                }
              }
              // Channel Y uses the same three-bit mask and the same black-value or red-status rule
              // as channel X, reusing chanStatus.
              chanStatus = mDevice1.ChannelY.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              if (chanStatus == 0) {
                if (labelSampleY1.ForeColor != Color.Black) {
                  labelSampleY1.ForeColor = Color.Black;
                }
                if (labelSampleY1.Text != mDevice1.ChannelY.SampleFormatted) {
                  labelSampleY1.Text = mDevice1.ChannelY.SampleFormatted;
                }
              } else {
                if (labelSampleY1.ForeColor != Color.Red) {
                  labelSampleY1.ForeColor = Color.Red;
                }
                if (labelSampleY1.Text != chanStatus.ToString()) {
                  labelSampleY1.Text = chanStatus.ToString();
                }
              }
              // The process result comes from two flag bits. With Complete clear, it shows RUNNING
              // on yellow. With Complete and SuccessfulResult both set, it shows OK on green. With
              // Complete set and SuccessfulResult clear, it shows NOK on red. For example, a state
              // with only Complete set falls into the last branch and shows NOK.
              if (((int)mProcessState & (int)MeasuringProcess.enState.Complete) == 0) {
                if (labelResult1.Text != Properties.Resources.RUNNING) {
                  labelResult1.Text = Properties.Resources.RUNNING;
                }
                // Unlike the result text, the panel colour is assigned on every pass without a
                // comparison.
                PanelResult1.BackColor = Color.Yellow;
              } else if (((int)mProcessState & (int)MeasuringProcess.enState.SuccessfulResult) != 0) {
                if (labelResult1.Text != Properties.Resources.OK) {
                  labelResult1.Text = Properties.Resources.OK;
                }
                PanelResult1.BackColor = Color.Green;
              } else {
                if (labelResult1.Text != Properties.Resources.NOK) {
                  labelResult1.Text = Properties.Resources.NOK;
                }
                PanelResult1.BackColor = Color.Red;
              }
              // Two SDO reads per pass fetch the alarm code and the stop code over this device's
              // connection. SDO_AlarmReason and SDO_EndReason name the entries to read, and the
              // results are stored in the shared fields.
              mAlarmReason = mDevice1.Connection.ReadSDO(SDO_AlarmReason);
              mStopReason = mDevice1.Connection.ReadSDO(SDO_EndReason);
              // Alarm codes 11, 12, 13 and 14 map in order to the localized texts
              // labelAlarmReason1 to labelAlarmReason4, and 0 clears the label. Any other code
              // matches no case and leaves whatever text the label already had.
              switch (mAlarmReason) {
                case 11:
                  labelAlarmReasonValue1.Text = ResourceManager.Instance.GetString("labelAlarmReason1");
                  break;
                case 12:
                  labelAlarmReasonValue1.Text = ResourceManager.Instance.GetString("labelAlarmReason2");
                  break;
                case 13:
                  labelAlarmReasonValue1.Text = ResourceManager.Instance.GetString("labelAlarmReason3");
                  break;
                case 14:
                  labelAlarmReasonValue1.Text = ResourceManager.Instance.GetString("labelAlarmReason4");
                  break;
                case 0:
                  labelAlarmReasonValue1.Text = "";
                  break;
              }
              // Stop codes map in ascending order to labelStopReason1 to labelStopReason12, using
              // only the codes 2, 3, 4, 6, 7, 8, 9 and 11 to 15. For example, 6 shows
              // labelStopReason4, 9 shows labelStopReason7 and 15 shows labelStopReason12. Code 0
              // clears the label; an unlisted code such as 5 or 10 keeps the previous text.
              switch (mStopReason) {
                case 2:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason1");
                  break;
                case 3:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason2");
                  break;
                case 4:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason3");
                  break;
                case 6:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason4");
                  break;
                case 7:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason5");
                  break;
                case 8:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason6");
                  break;
                case 9:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason7");
                  break;
                case 11:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason8");
                  break;
                case 12:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason9");
                  break;
                case 13:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason10");
                  break;
                case 14:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason11");
                  break;
                case 15:
                  labelStopReasonValue1.Text = ResourceManager.Instance.GetString("labelStopReason12");
                  break;
                case 0:
                  labelStopReasonValue1.Text = "";
                  break;
              }
            } catch (System.Exception ex) {
              // The same log tag as the connect failure is used, so data-read errors for slot 1
              // are grouped with its connection errors.
              MyLogging.MyLogging.LogMyState(ex, this.Name, "timerUpdateDevice_Tick1()");
              ErrorTextDevice1 = ex.Message;
            }
          } else {
            // Not connected: the name shows the localized "no device" text, the result panel turns
            // gray and the data fields are emptied. The alarm-reason label shows ErrorTextDevice1,
            // so the last connection error for slot 1 stays visible. btn1Zoom is left as it was on
            // this row.
            labelDevice1Name.Text = ResourceManager.Instance.GetString("no_device");
            labelProcess1Number.Text = "";
            labelCHx1.Text = "";
            labelCHy1.Text = "";
            PanelResult1.BackColor = Color.Gray;
            labelStopReasonValue1.Text = "";
            labelAlarmReasonValue1.Text = ErrorTextDevice1;
            labelSampleX1.Text = "";
            labelSampleY1.Text = "";
            // The button goes back to its connect caption, so the next press asks for a connection
            // again.
            btn1Connect.Text = ResourceManager.Instance.GetString("btnConnectMulti");
            labelResult1.Text = "";
          }
          break;
        // Slot 2 repeats slot 1's connect-then-display sequence, using IPAddress2, mDevice2,
        // mDevice2TryToConnect and the controls ending in 2.
        case 2:
          //Connection device 2
          if (mDevice2TryToConnect) {
            // The slot-2 connect request is cleared in finally whether or not ConnectDevice threw.
            // A failure is logged under "timerUpdateDevice_Tick2()" and its message kept in
            // ErrorTextDevice2.
            try {
              try {
                mDevice2 = new MP85();
                ConnectDevice(FormMainControlFunction.IPAddress2, mDevice2, 2);
                AllowOfflineMode();
              } catch (System.Exception eD) {
                MyLogging.MyLogging.LogMyState(eD, this.Name, "timerUpdateDevice_Tick2()");
                ErrorTextDevice2 = eD.Message;
              }
            } finally {
              mDevice2TryToConnect = false;
            }
          }
          // This check reads mDevice2 as left by the attempt above, or by an earlier tick when no
          // connect was requested this time.
          if (mDevice2.IsConnected) {
            // An exception while reading is logged and its message stored in ErrorTextDevice2.
            // Controls updated before the failing read keep their new values until a later pass
            // succeeds.
            try {
              btn2Zoom.Enabled = true;
              btn2Connect.Text = ResourceManager.Instance.GetString("btnUnConnectMulti");
              labelDevice2Name.Text = mDevice2.Name.Trim();
              labelProcess2Number.Text = mDevice2.Process.ProcessNumber.ToString();
              // Overwrites the shared mProcessState, which still held slot 1's state from an
              // earlier tick.
              mProcessState = mDevice2.Process.State;
              labelCHx2.Text = mDevice2.ChannelX.Name;
              if (labelCHx2.Text == "") {
                labelCHx2.Text = "X :";
              }
              labelCHy2.Text = mDevice2.ChannelY.Name;
              if (labelCHy2.Text == "") {
                labelCHy2.Text = "Y :";
              }
              // The same three status bits as slot 1 decide whether channel X shows its value in
              // black or its status in red.
              chanStatus = mDevice2.ChannelX.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              if (chanStatus == 0) {
                if (labelSampleX2.ForeColor != Color.Black) {
                  labelSampleX2.ForeColor = Color.Black;
                }
                if (labelSampleX2.Text != mDevice2.ChannelX.SampleFormatted) {
                  labelSampleX2.Text = mDevice2.ChannelX.SampleFormatted;
                }
              } else {
                if (labelSampleX2.ForeColor != Color.Red) {
                  labelSampleX2.ForeColor = Color.Red;
                }
                if (labelSampleX2.Text != chanStatus.ToString()) {
                  labelSampleX2.Text = chanStatus.ToString();
                }
              }
              chanStatus = mDevice2.ChannelY.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              if (chanStatus == 0) {
                if (labelSampleY2.ForeColor != Color.Black) {
                  labelSampleY2.ForeColor = Color.Black;
                }
                if (labelSampleY2.Text != mDevice2.ChannelY.SampleFormatted) {
                  labelSampleY2.Text = mDevice2.ChannelY.SampleFormatted;
                }
              } else {
                if (labelSampleY2.ForeColor != Color.Red) {
                  labelSampleY2.ForeColor = Color.Red;
                }
                if (labelSampleY2.Text != chanStatus.ToString()) {
                  labelSampleY2.Text = chanStatus.ToString();
                }
              }
              // Same two-bit rule: RUNNING on yellow until Complete is set, then OK on green or
              // NOK on red depending on SuccessfulResult.
              if (((int)mProcessState & (int)MeasuringProcess.enState.Complete) == 0) {
                if (labelResult2.Text != Properties.Resources.RUNNING) {
                  labelResult2.Text = Properties.Resources.RUNNING;
                }
                PanelResult2.BackColor = Color.Yellow;
              } else if (((int)mProcessState & (int)MeasuringProcess.enState.SuccessfulResult) != 0) {
                if (labelResult2.Text != Properties.Resources.OK) {
                  labelResult2.Text = Properties.Resources.OK;
                }
                PanelResult2.BackColor = Color.Green;
              } else {
                if (labelResult2.Text != Properties.Resources.NOK) {
                  labelResult2.Text = Properties.Resources.NOK;
                }
                PanelResult2.BackColor = Color.Red;
              }
              // Alarm and stop codes for slot 2 are read into the shared mAlarmReason and
              // mStopReason fields, replacing the previous slot's values.
              mAlarmReason = mDevice2.Connection.ReadSDO(SDO_AlarmReason);
              mStopReason = mDevice2.Connection.ReadSDO(SDO_EndReason);
              // Codes 11 to 14 pick the four alarm texts and 0 clears the label. Unmatched codes,
              // for alarms as for the stop switch below, keep the text already shown.
              switch (mAlarmReason) {
                case 11:
                  labelAlarmReasonValue2.Text = ResourceManager.Instance.GetString("labelAlarmReason1");
                  break;
                case 12:
                  labelAlarmReasonValue2.Text = ResourceManager.Instance.GetString("labelAlarmReason2");
                  break;
                case 13:
                  labelAlarmReasonValue2.Text = ResourceManager.Instance.GetString("labelAlarmReason3");
                  break;
                case 14:
                  labelAlarmReasonValue2.Text = ResourceManager.Instance.GetString("labelAlarmReason4");
                  break;
                case 0:
                  labelAlarmReasonValue2.Text = "";
                  break;
              }
              switch (mStopReason) {
                case 2:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason1");
                  break;
                case 3:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason2");
                  break;
                case 4:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason3");
                  break;
                case 6:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason4");
                  break;
                case 7:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason5");
                  break;
                case 8:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason6");
                  break;
                case 9:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason7");
                  break;
                case 11:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason8");
                  break;
                case 12:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason9");
                  break;
                case 13:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason10");
                  break;
                case 14:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason11");
                  break;
                case 15:
                  labelStopReasonValue2.Text = ResourceManager.Instance.GetString("labelStopReason12");
                  break;
                case 0:
                  labelStopReasonValue2.Text = "";
                  break;
              }
            } catch (System.Exception ex) {
              MyLogging.MyLogging.LogMyState(ex, this.Name, "timerUpdateDevice_Tick2()");
              ErrorTextDevice2 = ex.Message;
            }
          } else {
            // Not connected: this slot disables its zoom button, and its alarm-reason label shows
            // ErrorTextDevice2.
            btn2Zoom.Enabled = false;
            labelDevice2Name.Text = ResourceManager.Instance.GetString("no_device");
            labelProcess2Number.Text = "";
            labelCHx2.Text = "";
            labelCHy2.Text = "";
            PanelResult2.BackColor = Color.Gray;
            labelStopReasonValue2.Text = "";
            labelAlarmReasonValue2.Text = ErrorTextDevice2;
            labelSampleX2.Text = "";	
            labelSampleY2.Text = "";
            // The button caption returns to the connect action.
            btn2Connect.Text = ResourceManager.Instance.GetString("btnConnectMulti");
            labelResult2.Text = "";
          }
          break;


        // Slot 3 follows the same steps with IPAddress3, mDevice3 and the controls ending in 3.
        case 3:
          //Connection device 3
          if (mDevice3TryToConnect) {
            // One attempt per request: mDevice3TryToConnect is cleared in finally. A failure is
            // logged as "timerUpdateDevice_Tick3()" and kept in ErrorTextDevice3.
            try {
              try {
                // Each attempt builds a new MP85 object for slot 3 before connecting it.
                mDevice3 = new MP85();
                ConnectDevice(FormMainControlFunction.IPAddress3, mDevice3, 3);
                AllowOfflineMode();
              } catch (System.Exception eD) {
                MyLogging.MyLogging.LogMyState(eD, this.Name, "timerUpdateDevice_Tick3()");
                ErrorTextDevice3 = eD.Message;
              }
            } finally {
              mDevice3TryToConnect = false;
            }
          }
          // Chooses between the live display and the reset row for slot 3.
          if (mDevice3.IsConnected) {
            // An exception in this block ends the slot-3 refresh silently through the empty
            // handler. Whatever was written before it stays on screen.
            try {
              btn3Zoom.Enabled = true;
              btn3Connect.Text = ResourceManager.Instance.GetString("btnUnConnectMulti");
              labelDevice3Name.Text = mDevice3.Name.Trim();
              labelProcess3Number.Text = mDevice3.Process.ProcessNumber.ToString();
              // The shared state field now describes slot 3 for the rest of this pass.
              mProcessState = mDevice3.Process.State;
              labelCHx3.Text = mDevice3.ChannelX.Name;
              if (labelCHx3.Text == "") {
                labelCHx3.Text = "X :";
              }
              labelCHy3.Text = mDevice3.ChannelY.Name;
              if (labelCHy3.Text == "") {
                labelCHy3.Text = "Y :";
              }
              // Masked channel X status for slot 3: 0 shows the value, anything else shows the
              // status text in red.
              chanStatus = mDevice3.ChannelX.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              if (chanStatus == 0) {
                if (labelSampleX3.ForeColor != Color.Black) {
                  labelSampleX3.ForeColor = Color.Black;
                }
                if (labelSampleX3.Text != mDevice3.ChannelX.SampleFormatted) {
                  labelSampleX3.Text = mDevice3.ChannelX.SampleFormatted;
                }
              } else {
                if (labelSampleX3.ForeColor != Color.Red) {
                  labelSampleX3.ForeColor = Color.Red;
                }
                if (labelSampleX3.Text != chanStatus.ToString()) {
                  labelSampleX3.Text = chanStatus.ToString();
                }
              }
              // Channel Y of slot 3 follows the same display rule.
              chanStatus = mDevice3.ChannelY.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              if (chanStatus == 0) {
                if (labelSampleY3.ForeColor != Color.Black) {
                  labelSampleY3.ForeColor = Color.Black;
                }
                if (labelSampleY3.Text != mDevice3.ChannelY.SampleFormatted) {
                  labelSampleY3.Text = mDevice3.ChannelY.SampleFormatted;
                }
              } else {
                if (labelSampleY3.ForeColor != Color.Red) {
                  labelSampleY3.ForeColor = Color.Red;
                }
                if (labelSampleY3.Text != chanStatus.ToString()) {
                  labelSampleY3.Text = chanStatus.ToString();
                }
              }
              // RUNNING, OK or NOK for slot 3, chosen from the Complete and SuccessfulResult bits
              // as in slot 1.
              if (((int)mProcessState & (int)MeasuringProcess.enState.Complete) == 0) {
                if (labelResult3.Text != Properties.Resources.RUNNING) {
                  labelResult3.Text = Properties.Resources.RUNNING;
                }
                PanelResult3.BackColor = Color.Yellow;
              } else if (((int)mProcessState & (int)MeasuringProcess.enState.SuccessfulResult) != 0) {
                if (labelResult3.Text != Properties.Resources.OK) {
                  labelResult3.Text = Properties.Resources.OK;
                }
                PanelResult3.BackColor = Color.Green;
              } else {
                if (labelResult3.Text != Properties.Resources.NOK) {
                  labelResult3.Text = Properties.Resources.NOK;
                }
                PanelResult3.BackColor = Color.Red;
              }
              // Two reads over slot 3's connection fill the shared alarm and stop code fields.
              mAlarmReason = mDevice3.Connection.ReadSDO(SDO_AlarmReason);
              mStopReason = mDevice3.Connection.ReadSDO(SDO_EndReason);
              switch (mAlarmReason) {
                case 11:
                  labelAlarmReasonValue3.Text = ResourceManager.Instance.GetString("labelAlarmReason1");
                  break;
                case 12:
                  labelAlarmReasonValue3.Text = ResourceManager.Instance.GetString("labelAlarmReason2");
                  break;
                case 13:
                  labelAlarmReasonValue3.Text = ResourceManager.Instance.GetString("labelAlarmReason3");
                  break;
                case 14:
                  labelAlarmReasonValue3.Text = ResourceManager.Instance.GetString("labelAlarmReason4");
                  break;
                case 0:
                  labelAlarmReasonValue3.Text = "";
                  break;
              }
              // Same stop-code table as the other slots; codes 2 to 15, except 5 and 10, select
              // labelStopReason1 to labelStopReason12 in order.
              switch (mStopReason) {
                case 2:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason1");
                  break;
                case 3:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason2");
                  break;
                case 4:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason3");
                  break;
                case 6:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason4");
                  break;
                case 7:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason5");
                  break;
                case 8:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason6");
                  break;
                case 9:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason7");
                  break;
                case 11:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason8");
                  break;
                case 12:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason9");
                  break;
                case 13:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason10");
                  break;
                case 14:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason11");
                  break;
                case 15:
                  labelStopReasonValue3.Text = ResourceManager.Instance.GetString("labelStopReason12");
                  break;
                case 0:
                  labelStopReasonValue3.Text = "";
                  break;
              }
            } catch (System.Exception ex) {
              MyLogging.MyLogging.LogMyState(ex, this.Name, "timerUpdateDevice_Tick3()");
              ErrorTextDevice3 = ex.Message;
            }
          } else {
            // Slot 3 reset: zoom disabled, gray panel, every data label emptied and the alarm
            // label showing ErrorTextDevice3.
            btn3Zoom.Enabled = false;
            labelDevice3Name.Text = ResourceManager.Instance.GetString("no_device");
            labelProcess3Number.Text = "";
            labelCHx3.Text = "";
            labelCHy3.Text = "";
            PanelResult3.BackColor = Color.Gray;
            labelStopReasonValue3.Text = "";
            labelAlarmReasonValue3.Text = ErrorTextDevice3;
            labelSampleX3.Text = "";
            labelSampleY3.Text = "";
            btn3Connect.Text = ResourceManager.Instance.GetString("btnConnectMulti");
            labelResult3.Text = "";
          }
          break;

        // Slot 4 follows the same steps with IPAddress4, mDevice4 and the controls ending in 4.
        case 4:
          //Connection device 4
          if (mDevice4TryToConnect) {
            // The connect request is consumed once whatever the outcome. A failure is logged as
            // "timerUpdateDevice_Tick4()" and stored in ErrorTextDevice4.
            try {
              try {
                mDevice4 = new MP85();
                ConnectDevice(FormMainControlFunction.IPAddress4, mDevice4, 4);
                AllowOfflineMode();
              } catch (System.Exception eD) {
                MyLogging.MyLogging.LogMyState(eD, this.Name, "timerUpdateDevice_Tick4()");
                ErrorTextDevice4 = eD.Message;
              }
            } finally {
              mDevice4TryToConnect = false;
            }
          }
          // Live display or reset row for slot 4, depending on the connection state after any
          // attempt.
          if (mDevice4.IsConnected) {
            // Read errors here fall into an empty catch, so a partly updated row can remain until
            // the next successful pass for slot 4.
            try {
              btn4Zoom.Enabled = true;
              btn4Connect.Text = ResourceManager.Instance.GetString("btnUnConnectMulti");
              labelDevice4Name.Text = mDevice4.Name.Trim();
              labelProcess4Number.Text = mDevice4.Process.ProcessNumber.ToString();
              // mProcessState is overwritten with slot 4's state before the result tests below.
              mProcessState = mDevice4.Process.State;
              labelCHx4.Text = mDevice4.ChannelX.Name;
              if (labelCHx4.Text == "") {
                labelCHx4.Text = "X :";
              }
              labelCHy4.Text = mDevice4.ChannelY.Name;
              if (labelCHy4.Text == "") {
                labelCHy4.Text = "Y :";
              }
              // Only MeasurementRange, EarlyValueStillModified and Underflow count as channel
              // errors for slot 4's X reading.
              chanStatus = mDevice4.ChannelX.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              if (chanStatus == 0) {
                if (labelSampleX4.ForeColor != Color.Black) {
                  labelSampleX4.ForeColor = Color.Black;
                }
                if (labelSampleX4.Text != mDevice4.ChannelX.SampleFormatted) {
                  labelSampleX4.Text = mDevice4.ChannelX.SampleFormatted;
                }
              } else {
                if (labelSampleX4.ForeColor != Color.Red) {
                  labelSampleX4.ForeColor = Color.Red;
                }
                if (labelSampleX4.Text != chanStatus.ToString()) {
                  labelSampleX4.Text = chanStatus.ToString();
                }
              }
              chanStatus = mDevice4.ChannelY.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              if (chanStatus == 0) {
                if (labelSampleY4.ForeColor != Color.Black) {
                  labelSampleY4.ForeColor = Color.Black;
                }
                if (labelSampleY4.Text != mDevice4.ChannelY.SampleFormatted) {
                  labelSampleY4.Text = mDevice4.ChannelY.SampleFormatted;
                }
              } else {
                if (labelSampleY4.ForeColor != Color.Red) {
                  labelSampleY4.ForeColor = Color.Red;
                }
                if (labelSampleY4.Text != chanStatus.ToString()) {
                  labelSampleY4.Text = chanStatus.ToString();
                }
              }
              // Slot 4 result: yellow while running, then green or red once Complete is set.
              if (((int)mProcessState & (int)MeasuringProcess.enState.Complete) == 0) {
                if (labelResult4.Text != Properties.Resources.RUNNING) {
                  labelResult4.Text = Properties.Resources.RUNNING;
                }
                PanelResult4.BackColor = Color.Yellow;
              } else if (((int)mProcessState & (int)MeasuringProcess.enState.SuccessfulResult) != 0) {
                if (labelResult4.Text != Properties.Resources.OK) {
                  labelResult4.Text = Properties.Resources.OK;
                }
                PanelResult4.BackColor = Color.Green;
              } else {
                if (labelResult4.Text != Properties.Resources.NOK) {
                  labelResult4.Text = Properties.Resources.NOK;
                }
                PanelResult4.BackColor = Color.Red;
              }
              // Slot 4's alarm and stop codes replace the shared values left by the previous slot.
              mAlarmReason = mDevice4.Connection.ReadSDO(SDO_AlarmReason);
              mStopReason = mDevice4.Connection.ReadSDO(SDO_EndReason);
              switch (mAlarmReason) {
                case 11:
                  labelAlarmReasonValue4.Text = ResourceManager.Instance.GetString("labelAlarmReason1");
                  break;
                case 12:
                  labelAlarmReasonValue4.Text = ResourceManager.Instance.GetString("labelAlarmReason2");
                  break;
                case 13:
                  labelAlarmReasonValue4.Text = ResourceManager.Instance.GetString("labelAlarmReason3");
                  break;
                case 14:
                  labelAlarmReasonValue4.Text = ResourceManager.Instance.GetString("labelAlarmReason4");
                  break;
                case 0:
                  labelAlarmReasonValue4.Text = "";
                  break;
              }
              // The stop code is shown through the same code-to-text table; 0 clears the label.
              switch (mStopReason) {
                case 2:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason1");
                  break;
                case 3:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason2");
                  break;
                case 4:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason3");
                  break;
                case 6:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason4");
                  break;
                case 7:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason5");
                  break;
                case 8:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason6");
                  break;
                case 9:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason7");
                  break;
                case 11:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason8");
                  break;
                case 12:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason9");
                  break;
                case 13:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason10");
                  break;
                case 14:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason11");
                  break;
                case 15:
                  labelStopReasonValue4.Text = ResourceManager.Instance.GetString("labelStopReason12");
                  break;
                case 0:
                  labelStopReasonValue4.Text = "";
                  break;
              }
            } catch (System.Exception ex) {
              MyLogging.MyLogging.LogMyState(ex, this.Name, "timerUpdateDevice_Tick4()");
              ErrorTextDevice4 = ex.Message;
            }
          } else {
            // Slot 4 disconnected: zoom disabled, the row blanked and the button offering to
            // connect.
            btn4Zoom.Enabled = false;
            labelDevice4Name.Text = ResourceManager.Instance.GetString("no_device");
            labelProcess4Number.Text = "";
            labelCHx4.Text = "";
            labelCHy4.Text = "";
            PanelResult4.BackColor = Color.Gray;
            labelStopReasonValue4.Text = "";
            labelAlarmReasonValue4.Text = ErrorTextDevice4;
            labelSampleX4.Text = "";
            labelSampleY4.Text = "";
            btn4Connect.Text = ResourceManager.Instance.GetString("btnConnectMulti");
            labelResult4.Text = "";
          }
          break;

        // Slot 5 follows the same steps with IPAddress5, mDevice5 and the controls ending in 5.
        case 5:
          //Connection device 5
          if (mDevice5TryToConnect) {
            // The connect request for slot 5 is cleared in finally, so a failing address is not
            // retried every sixth tick. The error text goes to ErrorTextDevice5.
            try {
              try {
                mDevice5 = new MP85();
                ConnectDevice(FormMainControlFunction.IPAddress5, mDevice5, 5);
                AllowOfflineMode();
              } catch (System.Exception eD) {
                MyLogging.MyLogging.LogMyState(eD, this.Name, "timerUpdateDevice_Tick5()");
                ErrorTextDevice5 = eD.Message;
              }
            } finally {
              mDevice5TryToConnect = false;
            }
          }
          // Live display or reset row for slot 5.
          if (mDevice5.IsConnected) {
            // Exceptions while reading slot 5 are logged and kept in ErrorTextDevice5.
            try {
              btn5Zoom.Enabled = true;
              btn5Connect.Text = ResourceManager.Instance.GetString("btnUnConnectMulti");
              labelDevice5Name.Text = mDevice5.Name.Trim();
              labelProcess5Number.Text = mDevice5.Process.ProcessNumber.ToString();
              mProcessState = mDevice5.Process.State;
              labelCHx5.Text = mDevice5.ChannelX.Name;
              if (labelCHx5.Text == "") {
                labelCHx5.Text = "X :";
              }
              labelCHy5.Text = mDevice5.ChannelY.Name;
              if (labelCHy5.Text == "") {
                labelCHy5.Text = "Y :";
              }
              // Channel X of slot 5 uses the same three-bit error mask.
              chanStatus = mDevice5.ChannelX.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              if (chanStatus == 0) {
                if (labelSampleX5.ForeColor != Color.Black) {
                  labelSampleX5.ForeColor = Color.Black;
                }
                if (labelSampleX5.Text != mDevice5.ChannelX.SampleFormatted) {
                  labelSampleX5.Text = mDevice5.ChannelX.SampleFormatted;
                }
              } else {
                if (labelSampleX5.ForeColor != Color.Red) {
                  labelSampleX5.ForeColor = Color.Red;
                }
                if (labelSampleX5.Text != chanStatus.ToString()) {
                  labelSampleX5.Text = chanStatus.ToString();
                }
              }
              // Channel Y of slot 5 uses the same mask. Red status text stays until all three bits
              // clear.
              chanStatus = mDevice5.ChannelY.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              if (chanStatus == 0) {
                if (labelSampleY5.ForeColor != Color.Black) {
                  labelSampleY5.ForeColor = Color.Black;
                }
                if (labelSampleY5.Text != mDevice5.ChannelY.SampleFormatted) {
                  labelSampleY5.Text = mDevice5.ChannelY.SampleFormatted;
                }
              } else {
                if (labelSampleY5.ForeColor != Color.Red) {
                  labelSampleY5.ForeColor = Color.Red;
                }

                if (labelSampleY5.Text != chanStatus.ToString()) {
                  labelSampleY5.Text = chanStatus.ToString();
                }
              }
              // Result text and panel colour for slot 5, from the same two bits.
              if (((int)mProcessState & (int)MeasuringProcess.enState.Complete) == 0) {
                if (labelResult5.Text != Properties.Resources.RUNNING) {
                  labelResult5.Text = Properties.Resources.RUNNING;
                }
                PanelResult5.BackColor = Color.Yellow;
              } else if (((int)mProcessState & (int)MeasuringProcess.enState.SuccessfulResult) != 0) {
                if (labelResult5.Text != Properties.Resources.OK) {
                  labelResult5.Text = Properties.Resources.OK;
                }
                PanelResult5.BackColor = Color.Green;
              } else {
                if (labelResult5.Text != Properties.Resources.NOK) {
                  labelResult5.Text = Properties.Resources.NOK;
                }
                PanelResult5.BackColor = Color.Red;
              }
              // Codes are read into shared fields that are only meaningful for slot 5 during this
              // pass.
              mAlarmReason = mDevice5.Connection.ReadSDO(SDO_AlarmReason);
              mStopReason = mDevice5.Connection.ReadSDO(SDO_EndReason);
              switch (mAlarmReason) {
                case 11:
                  labelAlarmReasonValue5.Text = ResourceManager.Instance.GetString("labelAlarmReason1");
                  break;
                case 12:
                  labelAlarmReasonValue5.Text = ResourceManager.Instance.GetString("labelAlarmReason2");
                  break;
                case 13:
                  labelAlarmReasonValue5.Text = ResourceManager.Instance.GetString("labelAlarmReason3");
                  break;
                case 14:
                  labelAlarmReasonValue5.Text = ResourceManager.Instance.GetString("labelAlarmReason4");
                  break;
                case 0:
                  labelAlarmReasonValue5.Text = "";
                  break;
              }
              // Same stop-code mapping; an unlisted code keeps the previous text.
              switch (mStopReason) {
                case 2:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason1");
                  break;
                case 3:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason2");
                  break;
                case 4:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason3");
                  break;
                case 6:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason4");
                  break;
                case 7:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason5");
                  break;
                case 8:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason6");
                  break;
                case 9:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason7");
                  break;
                case 11:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason8");
                  break;
                case 12:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason9");
                  break;
                case 13:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason10");
                  break;
                case 14:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason11");
                  break;
                case 15:
                  labelStopReasonValue5.Text = ResourceManager.Instance.GetString("labelStopReason12");
                  break;
                case 0:
                  labelStopReasonValue5.Text = "";
                  break;
              }
            } catch (System.Exception ex) {
              MyLogging.MyLogging.LogMyState(ex, this.Name, "timerUpdateDevice_Tick5()");
              ErrorTextDevice5 = ex.Message;
            }
          } else {
            // Slot 5 reset: zoom disabled and every data label blanked; the alarm label shows
            // ErrorTextDevice5.
            btn5Zoom.Enabled = false;
            labelDevice5Name.Text = ResourceManager.Instance.GetString("no_device");
            labelProcess5Number.Text = "";
            labelCHx5.Text = "";
            labelCHy5.Text = "";
            PanelResult5.BackColor = Color.Gray;
            labelStopReasonValue5.Text = "";
            labelAlarmReasonValue5.Text = ErrorTextDevice5;
            labelSampleX5.Text = "";
            labelSampleY5.Text = "";
            btn5Connect.Text = ResourceManager.Instance.GetString("btnConnectMulti");
            labelResult5.Text = "";
          }
          break;
        // Slot 6 is the last case and follows the same steps with IPAddress6, mDevice6 and the
        // controls ending in 6.
        case 6:
          //Connection device 6
          if (mDevice6TryToConnect) {
            // The slot-6 connect request is consumed in finally. A failure is logged as
            // "timerUpdateDevice_Tick6()" and kept in ErrorTextDevice6.
            try {
              try {
                mDevice6 = new MP85();
                ConnectDevice(FormMainControlFunction.IPAddress6, mDevice6, 6);
                AllowOfflineMode();
              } catch (System.Exception eD) {
                MyLogging.MyLogging.LogMyState(eD, this.Name, "timerUpdateDevice_Tick6()");
                ErrorTextDevice6 = eD.Message;
              }
            } finally {
              mDevice6TryToConnect = false;
            }
          }
          // Live display or reset row for slot 6.
          if (mDevice6.IsConnected) {
            // An exception here is logged and kept in ErrorTextDevice6, and the remaining slot-6
            // controls keep their earlier text.
            try {
              btn6Zoom.Enabled = true;
              btn6Connect.Text = ResourceManager.Instance.GetString("btnUnConnectMulti");
              labelDevice6Name.Text = mDevice6.Name.Trim();
              labelProcess6Number.Text = mDevice6.Process.ProcessNumber.ToString();
              mProcessState = mDevice6.Process.State;
              labelCHx6.Text = mDevice6.ChannelX.Name;
              if (labelCHx6.Text == "") {
                labelCHx6.Text = "X :";
              }
              labelCHy6.Text = mDevice6.ChannelY.Name;
              if (labelCHy6.Text == "") {
                labelCHy6.Text = "Y :";
              }
              // Channel X of slot 6: masked status 0 shows the value in black, otherwise the
              // status in red.
              chanStatus = mDevice6.ChannelX.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              if (chanStatus == 0) {
                if (labelSampleX6.ForeColor != Color.Black) {
                  labelSampleX6.ForeColor = Color.Black;
                }
                if (labelSampleX6.Text != mDevice6.ChannelX.SampleFormatted) {
                  labelSampleX6.Text = mDevice6.ChannelX.SampleFormatted;
                }
              } else {
                if (labelSampleX6.ForeColor != Color.Red) {
                  labelSampleX6.ForeColor = Color.Red;
                }
                if (labelSampleX6.Text != chanStatus.ToString()) {
                  labelSampleX6.Text = chanStatus.ToString();
                }
              }
              chanStatus = mDevice6.ChannelY.Status & (SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.MeasurementRange | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.EarlyValueStillModified | SELDAVIK.MP85AToolkit.MeasuringChannel.enStatus.Underflow);
              if (chanStatus == 0) {
                if (labelSampleY6.ForeColor != Color.Black) {
                  labelSampleY6.ForeColor = Color.Black;
                }
                if (labelSampleY6.Text != mDevice6.ChannelY.SampleFormatted) {
                  labelSampleY6.Text = mDevice6.ChannelY.SampleFormatted;
                }
              } else {
                if (labelSampleY6.ForeColor != Color.Red) {
                  labelSampleY6.ForeColor = Color.Red;
                }
                if (labelSampleY6.Text != chanStatus.ToString()) {
                  labelSampleY6.Text = chanStatus.ToString();
                }
              }
              // Slot 6 result, using the same RUNNING, OK and NOK rule as every other slot.
              if (((int)mProcessState & (int)MeasuringProcess.enState.Complete) == 0) {
                if (labelResult6.Text != Properties.Resources.RUNNING) {
                  labelResult6.Text = Properties.Resources.RUNNING;
                }
                PanelResult6.BackColor = Color.Yellow;
              } else if (((int)mProcessState & (int)MeasuringProcess.enState.SuccessfulResult) != 0) {
                if (labelResult6.Text != Properties.Resources.OK) {
                  labelResult6.Text = Properties.Resources.OK;
                }
                PanelResult6.BackColor = Color.Green;
              } else {
                if (labelResult6.Text != Properties.Resources.NOK) {
                  labelResult6.Text = Properties.Resources.NOK;
                }
                PanelResult6.BackColor = Color.Red;
              }
              // Two reads over slot 6's connection fetch the alarm and stop codes.
              mAlarmReason = mDevice6.Connection.ReadSDO(SDO_AlarmReason);
              mStopReason = mDevice6.Connection.ReadSDO(SDO_EndReason);
              switch (mAlarmReason) {
                case 11:
                  labelAlarmReasonValue6.Text = ResourceManager.Instance.GetString("labelAlarmReason1");
                  break;
                case 12:
                  labelAlarmReasonValue6.Text = ResourceManager.Instance.GetString("labelAlarmReason2");
                  break;
                case 13:
                  labelAlarmReasonValue6.Text = ResourceManager.Instance.GetString("labelAlarmReason3");
                  break;
                case 14:
                  labelAlarmReasonValue6.Text = ResourceManager.Instance.GetString("labelAlarmReason4");
                  break;
                case 0:
                  labelAlarmReasonValue6.Text = "";
                  break;
              }
              // Same stop-code table; codes 2 to 15, except 5 and 10, map in order to the twelve
              // texts.
              switch (mStopReason) {
                case 2:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason1");
                  break;
                case 3:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason2");
                  break;
                case 4:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason3");
                  break;
                case 6:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason4");
                  break;
                case 7:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason5");
                  break;
                case 8:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason6");
                  break;
                case 9:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason7");
                  break;
                case 11:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason8");
                  break;
                case 12:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason9");
                  break;
                case 13:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason10");
                  break;
                case 14:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason11");
                  break;
                case 15:
                  labelStopReasonValue6.Text = ResourceManager.Instance.GetString("labelStopReason12");
                  break;
                case 0:
                  labelStopReasonValue6.Text = "";
                  break;
              }
            } catch (System.Exception ex) {
              MyLogging.MyLogging.LogMyState(ex, this.Name, "timerUpdateDevice_Tick6()");
              ErrorTextDevice6 = ex.Message;
            }
          } else {
            // Slot 6 reset: zoom disabled, gray panel and empty fields.
            btn6Zoom.Enabled = false;
            labelDevice6Name.Text = ResourceManager.Instance.GetString("no_device");
            labelProcess6Number.Text = "";
            labelCHx6.Text = "";
            labelCHy6.Text = "";
            PanelResult6.BackColor = Color.Gray;
            labelStopReasonValue6.Text = "";
            labelAlarmReasonValue6.Text = ErrorTextDevice6;
            labelSampleX6.Text = "";
            labelSampleY6.Text = "";
            btn6Connect.Text = ResourceManager.Instance.GetString("btnConnectMulti");
            labelResult6.Text = "";
          }
          break;
      }

      // While mDlgSplashScreenMulti is set, TimerSplashScreen is switched on after every refresh,
      // whichever slot was handled.
      if (mDlgSplashScreenMulti != null) {
        TimerSplashScreen.Enabled = true;
      }
      // Advances the round-robin. With mNBDevice = 3, the counter goes from 3 to 4, which exceeds
      // 3 and wraps back to 1, giving 1, 2, 3, 1 and so on.
      mDeviceToBeUpdated += 1;
      if (mDeviceToBeUpdated > mNBDevice) {
        mDeviceToBeUpdated = 1;
      }

      // Restarting only here, after all device work, keeps ticks from overlapping a refresh; the
      // wait before the next slot's refresh starts now.
      timerUpdateDevice.Enabled = true;
    }
  }
}
