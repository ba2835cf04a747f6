/*
 * Background worker bodies that copy device state into form fields. Each method reads one group of
 * values over the device connection and stores them in member fields for the user interface to
 * use. In its finally block it clears its own running flag, on every exit path. All of them share
 * one failure path: a communication timeout or a missing manifest resource sets
 * mThreadNotAusSopIsAlive and TryToReconnect, records the failing method in ExceptionOrigine and
 * starts ThreadNotAusStop on a thread named NotAus. Any other exception is only logged.
 * Limit-switch drawing reads mAlarmWindow, so that rectangle must be filled before
 * ThreadDrawAllSwitchs runs.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Win32;

using C1.Win.C1Chart;
using SELDAVIK.Common.Types;
using SELDAVIK.Communication;
using SELDAVIK.Communication.Connection;
using SELDAVIK.Communication.SDO;
using SELDAVIK.MP85AToolkit;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.CommonControls;
using Renvaren.Controls.OutlookControls;
using MenuItem = System.Windows.Forms.MenuItem;
using PictureBox = System.Windows.Forms.PictureBox;
using Pen = System.Drawing.Pen;
using Rectangle = SELDAVIK.Common.Types.Rectangle;

namespace SELDAVIK.EASYMonitor
{
  #region public class FormMain : Form

  /// <summary>
  /// Summary description for FormMain.
  /// </summary>
  public partial class FormMain : Form
  {
    #region UpdateProcessInformation

    /// <summary />
    private void ThreadUpdateProcessInformation()
    {
      // Copies the current parameter set name and value, the process part ID and the result of the
      // MMC presence check into fields, so display code can use these copies without calling the
      // device again.
      try
      {
        #region Copy shared data in thread
        ParSetName = mDevice.CurrentParametersetName.ToString();

        mlabelParameterSet = mDevice.CurrentParameterset.ToString();
        mlabelPartID = mDevice.Process.PartID;
        mMMCIsPresent = mDevice.ProcessFiles.MMC.IsPresent();
        #endregion
      }
      catch (SELDAVIK.Communication.Connection.TimeoutException thex)
      {
        // The flag is tested and then set before the stop thread starts, so while it stays set a
        // failure in this or any other worker skips this block and goes straight to the finally.
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          // The log entry and ExceptionOrigine both carry this method's name, so the stop path can
          // tell which worker failed.
          MyLogging.MyLogging.LogMyState(thex, Name, "ThreadUpdateProcessInformation()");
          ExceptionOrigine = "ThreadUpdateProcessInformation()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      #region Exceptions Handling
      catch (MissingManifestResourceException mmre)
      {
        // A missing manifest resource takes exactly the same path as a timeout: both flags are
        // set, the failure is logged and the stop thread starts.
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(mmre, Name, "ThreadUpdateProcessInformation()");
          ExceptionOrigine = "ThreadUpdateProcessInformation()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (Exception ex)
      {
        // Any other exception is only logged: no stop thread starts and no reconnect is requested,
        // so fields not yet reached keep their earlier values.
        MyLogging.MyLogging.LogMyState(ex, Name, "ThreadUpdateProcessInformation()");
      }
      finally
      {
        // Runs after success and after every caught exception alike, so this worker's running flag
        // is always false once the method returns.
        mThreadUpdateProcessInformationIsAlive = false;
      }
      #endregion
    }

    #endregion

    #region UpdateReadings

    /// <summary>
    /// Copies the status and the formatted sample text of the X and Y channels into fields for
    /// display.
    /// </summary>
    private void ThreadUpdateReadings()
    {
      try
      {
        // The reads run in order and stop at the first exception, so if a status read throws, both
        // sample texts keep their previous values.
        mSampleErrorX = mDevice.ChannelX.Status;
        mSampleErrorY = mDevice.ChannelY.Status;
        mlabelSampleX = mDevice.ChannelX.SampleFormatted;
        mlabelSampleY = mDevice.ChannelY.SampleFormatted;
      }
      catch (SELDAVIK.Communication.Connection.TimeoutException thex)
      {
        // Same stop-and-reconnect path as the other workers, tagged with this method's name.
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(thex, Name, "ThreadUpdateReadings()");
          ExceptionOrigine = "ThreadUpdateReadings()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      #region Exceptions Handling
      catch (MissingManifestResourceException mmre)
      {
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(mmre, Name, "ThreadUpdateReadings()");
          ExceptionOrigine = "ThreadUpdateReadings()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (Exception ex)
      {
        // Other errors are logged only, and the readings shown stay at their last good values.
        MyLogging.MyLogging.LogMyState(ex, Name, "ThreadUpdateReadings()");
      }
      finally
      {
        // Clears this worker's running flag on every exit path.
        mThreadUpdateReadingsIsAlive = false;
      }
      #endregion
    }

    #endregion

    #region UpdateResults

    /// <summary />
    private void ThreadUpdateResults()
    {
      // Reads the alarm reason and the end reason as single SDO values through the raw connection,
      // using the definitions in SDO_AlarmReason and SDO_EndReason. It also stores the
      // connection's text form for display.
      try
      {
        mAlarmReason = mDevice.Connection.ReadSDO(SDO_AlarmReason);
        mStopReason = mDevice.Connection.ReadSDO(SDO_EndReason);
        mDeviceConnection = mDevice.Connection.ToString();
      }
      catch (SELDAVIK.Communication.Connection.TimeoutException thex)
      {
        // Only the first failure while mThreadNotAusSopIsAlive is false starts the stop thread.
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(thex, Name, "ThreadUpdateResults()");
          ExceptionOrigine = "ThreadUpdateResults()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      #region Exceptions Handling
      catch (MissingManifestResourceException mmre)
      {
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(mmre, Name, "ThreadUpdateResults()");
          ExceptionOrigine = "ThreadUpdateResults()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (Exception ex)
      {
        // Any other failure is logged, and the reason fields keep whatever they held before.
        MyLogging.MyLogging.LogMyState(ex, Name, "ThreadUpdateResults()");
      }
      finally
      {
        // Clears this worker's running flag on every exit path.
        mThreadUpdateResultsIsAlive = false;
      }
      #endregion
    }

    #endregion

    #region UpdateCurve

    /// <summary>
    /// Fetches curve points from the device with AppendCurve passed through to GetFromDevice. The
    /// return value is the number of triples received by this call, not the total held by the
    /// device.
    /// </summary>
    private void ThreadUpdateCurve()
    {
      try
      {
        TripleCountReceived = mDevice.Process.Curve.GetFromDevice(AppendCurve);
        // The length of VectorX after the fetch, read whether or not any new triples arrived.
        CountInTheDevice = mDevice.Process.Curve.VectorX.Length;

        // NotDisturbBit is cleared when a fetch brings no triples; this method never sets it back
        // to true.
        if (TripleCountReceived == 0)
          NotDisturbBit = false;

        // DataX and DataY are reassigned only when the fetch returned triples, so an empty fetch
        // leaves the previously shown curve data in place.
        if (TripleCountReceived > 0)
        {
          DataX = mDevice.Process.Curve.VectorX;
          DataY = mDevice.Process.Curve.VectorY;
        }

        // The point-count label comes from Curve.Length, and the device name is trimmed of
        // surrounding white space before display.
        mlabelCurvePointsValue2 = mDevice.Process.Curve.Length.ToString();
        mlabelDeviceName = mDevice.Name.Trim();
      }
      catch (SELDAVIK.Communication.Connection.TimeoutException thex)
      {
        // Same stop-and-reconnect path as the other workers; DataX and DataY keep their last
        // values.
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(thex, Name, "ThreadUpdateCurve()");
          ExceptionOrigine = "ThreadUpdateCurve()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      #region Exceptions Handling
      catch (MissingManifestResourceException mmre)
      {
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(mmre, Name, "ThreadUpdateCurve()");
          ExceptionOrigine = "ThreadUpdateCurve()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (Exception ex)
      {
        MyLogging.MyLogging.LogMyState(ex, Name, "ThreadUpdateCurve()");
      }
      finally
      {
        // Clears this worker's running flag on every exit path.
        mThreadUpdateCurveIsAlive = false;
      }
      #endregion

    }

    #endregion

    #region UpdateAxisScaling

    /// <summary />
    private void ThreadUpdateScaling()
    {
      // Reads the X offset of the process, the physical unit text of each channel's scaling for
      // the two axis labels, and both channel names.
      try
      {
        mOffsetX = mDevice.Process.OffsetX;

        mDiagramImplementationXAxisLabel = mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
        mDiagramImplementationYAxisLabel = mDevice.ChannelY.Scaling.PhysicalUnit.ToString();

        mlabelCHx = mDevice.ChannelX.Name;
        mlabelCHy = mDevice.ChannelY.Name;
      }
      #region Exceptions Handling
      catch (SELDAVIK.Communication.Connection.TimeoutException thex)
      {
        // Same stop-and-reconnect path as the other workers, tagged with this method's name.
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(thex, Name, "ThreadUpdateScaling()");
          ExceptionOrigine = "ThreadUpdateScaling()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (MissingManifestResourceException mmre)
      {
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(mmre, Name, "ThreadUpdateScaling()");
          ExceptionOrigine = "ThreadUpdateScaling()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (Exception ex)
      {
        MyLogging.MyLogging.LogMyState(ex, Name, "ThreadUpdateScaling()");
      }
      #endregion
      finally
      {
        // Clears the scaling worker's running flag on every exit path.
        mThreadUpdateScalingIsAlive = false;
      }
    }

    #endregion

    #region UpdateToleranceWindow

    /// <summary>
    /// Refreshes all nine tolerance window slots, indices 0 to 8, so mWindowType, mXRelatives,
    /// mToleranceWindows and mToleranceWindowsDontEvaluateExit each need at least nine entries.
    /// </summary>
    private void ThreadUpdateToleranceWindow()
    {
      try
      {
        #region Copy shared data in thread

        // Cleared first and raised only inside the loop, so after a complete pass it is true only
        // when at least one TOLERANCE window has XRelative set.
        mHasRelativeWindows = false;
        for (uint i = 0; i < 9; i++)
        {
          // The window type is stored for every slot. Geometry, names, side states and flags are
          // copied only for TOLERANCE windows; slots of any other type keep their earlier entries
          // in the other arrays.
          mWindowType[i] = ((Window)mDevice.Evaluation.ToleranceWindows[i]).WindowType;

          if (mWindowType[i] == WindowTypes.TOLERANCE)
          {
            mXRelatives[i] = mDevice.Evaluation.ToleranceWindows[i].XRelative;

            // The four corners are copied one by one into the existing slot object, which must
            // already exist, rather than replacing the slot.
            mToleranceWindows[i].BottomLeft = ((Window)mDevice.Evaluation.ToleranceWindows[i]).BottomLeft;
            mToleranceWindows[i].BottomRight = ((Window)mDevice.Evaluation.ToleranceWindows[i]).BottomRight;
            mToleranceWindows[i].TopLeft = ((Window)mDevice.Evaluation.ToleranceWindows[i]).TopLeft;
            mToleranceWindows[i].TopRight = ((Window)mDevice.Evaluation.ToleranceWindows[i]).TopRight;
            mToleranceWindows[i].Name = ((Window)mDevice.Evaluation.ToleranceWindows[i]).Name;
            // Entry and exit side states are read separately by passing the matching trespass kind
            // to GetSideStates.
            mToleranceWindows[i].Entry = mDevice.Evaluation.ToleranceWindows[i].GetSideStates(Window.enWindowTrespass.Entry);

            mToleranceWindows[i].Exit = mDevice.Evaluation.ToleranceWindows[i].GetSideStates(Window.enWindowTrespass.Exit);
            mToleranceWindowsDontEvaluateExit[i] = mDevice.Evaluation.ToleranceWindows[i].NoEvaluationForExit;

            if (mXRelatives[i])
              mHasRelativeWindows = true;
          }
        }
        #endregion
      }
      #region Exceptions Handling
      catch (SELDAVIK.Communication.Connection.TimeoutException thex)
      {
        // Same stop-and-reconnect path as the other workers, tagged with this method's name.
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(thex, Name, "ThreadUpdateToleranceWindow()");
          ExceptionOrigine = "ThreadUpdateToleranceWindow()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (MissingManifestResourceException mmre)
      {
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(mmre, Name, "ThreadUpdateToleranceWindow()");
          ExceptionOrigine = "ThreadUpdateToleranceWindow()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (Exception ex)
      {
        MyLogging.MyLogging.LogMyState(ex, Name, "ThreadUpdateToleranceWindow()");
      }
      finally
      {
        // Clears the tolerance window worker's running flag on every exit path.
        mThreadUpdateToleranceWindowsIsAlive = false;
      }
      #endregion
    }

    /// <summary>
    /// Refreshes a single slot chosen by mWindowListIndex, which is one-based: a list index of 3
    /// reads window 2. Unlike the full refresh, it does not update mWindowType or
    /// mToleranceWindowsDontEvaluateExit.
    /// </summary>
    private void ThreadUpdateJustOneToleranceWindow()
    {
      try
      {
        #region Copy shared data in thread

        uint index = (uint)(mWindowListIndex - 1);

        mXRelatives[index] = mDevice.Evaluation.ToleranceWindows[index].XRelative;

        mToleranceWindows[index].BottomLeft = ((Window)mDevice.Evaluation.ToleranceWindows[index]).BottomLeft;
        mToleranceWindows[index].BottomRight = ((Window)mDevice.Evaluation.ToleranceWindows[index]).BottomRight;
        mToleranceWindows[index].TopLeft = ((Window)mDevice.Evaluation.ToleranceWindows[index]).TopLeft;
        mToleranceWindows[index].TopRight = ((Window)mDevice.Evaluation.ToleranceWindows[index]).TopRight;
        mToleranceWindows[index].Name = ((Window)mDevice.Evaluation.ToleranceWindows[index]).Name;
        mToleranceWindows[index].Entry = mDevice.Evaluation.ToleranceWindows[index].GetSideStates(Window.enWindowTrespass.Entry);
        mToleranceWindows[index].Exit = mDevice.Evaluation.ToleranceWindows[index].GetSideStates(Window.enWindowTrespass.Exit);

        // This can only raise mHasRelativeWindows. A window that is no longer relative leaves the
        // flag set until ThreadUpdateToleranceWindow recomputes it from all slots.
        if (mXRelatives[index])
          mHasRelativeWindows = true;
        #endregion
      }
      #region Exceptions Handling
      catch (SELDAVIK.Communication.Connection.TimeoutException thex)
      {
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(thex, Name, "ThreadUpdateJustOneToleranceWindow()");
          ExceptionOrigine = "ThreadUpdateJustOneToleranceWindow()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (MissingManifestResourceException mmre)
      {
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(mmre, Name, "ThreadUpdateJustOneToleranceWindow()");
          ExceptionOrigine = "ThreadUpdateJustOneToleranceWindow()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (Exception ex)
      {
        MyLogging.MyLogging.LogMyState(ex, Name, "ThreadUpdateJustOneToleranceWindow()");
      }
      finally
      {
        // Clears the single-window worker's running flag on every exit path.
        mThreadUpdateJustOneToleranceWindowsIsAlive = false;
      }
      #endregion
    }
    #endregion

    #region DrawAllSwitchs

    /// <summary>
    /// Reads the decimal-point settings and the limit-switch activation flags for both channels.
    /// For each active switch it then builds a Rectangle that marks the switch level as a line
    /// across the extent of mAlarmWindow.
    /// </summary>
    private void ThreadDrawAllSwitchs()
    {
      try
      {
        #region ThreadCopySharedData

        // The X and Y settings share one SDO index and differ only in the subindex, 1 for X and 2
        // for Y. Every switch definition below follows the same pattern.
        SDO_DecimalPointX = new DefinitionUInt16(8480, 1, Access.readOnly);
        SDO_DecimalPointY = new DefinitionUInt16(8480, 2, Access.readOnly);

        // These decimal-point counts turn the raw integer levels read below into display values.
        DecimalPointX = mDevice.Connection.ReadSDO(SDO_DecimalPointX);
        DecimalPointY = mDevice.Connection.ReadSDO(SDO_DecimalPointY);

        // All eight activation flags, four switches per channel, are read before any level is
        // fetched.
        SDO_LimitSwitch1ActiveX = new DefinitionUInt16(8720, 1, Access.readOnly);
        LimitSwitch1ActiveX = mDevice.Connection.ReadSDO(SDO_LimitSwitch1ActiveX);

        SDO_LimitSwitch2ActiveX = new DefinitionUInt16(8736, 1, Access.readOnly);
        LimitSwitch2ActiveX = mDevice.Connection.ReadSDO(SDO_LimitSwitch2ActiveX);

        SDO_LimitSwitch3ActiveX = new DefinitionUInt16(8752, 1, Access.readOnly);
        LimitSwitch3ActiveX = mDevice.Connection.ReadSDO(SDO_LimitSwitch3ActiveX);

        SDO_LimitSwitch4ActiveX = new DefinitionUInt16(8768, 1, Access.readOnly);
        LimitSwitch4ActiveX = mDevice.Connection.ReadSDO(SDO_LimitSwitch4ActiveX);

        SDO_LimitSwitch1ActiveY = new DefinitionUInt16(8720, 2, Access.readOnly);
        LimitSwitch1ActiveY = mDevice.Connection.ReadSDO(SDO_LimitSwitch1ActiveY);

        SDO_LimitSwitch2ActiveY = new DefinitionUInt16(8736, 2, Access.readOnly);
        LimitSwitch2ActiveY = mDevice.Connection.ReadSDO(SDO_LimitSwitch2ActiveY);

        SDO_LimitSwitch3ActiveY = new DefinitionUInt16(8752, 2, Access.readOnly);
        LimitSwitch3ActiveY = mDevice.Connection.ReadSDO(SDO_LimitSwitch3ActiveY);

        SDO_LimitSwitch4ActiveY = new DefinitionUInt16(8768, 2, Access.readOnly);
        LimitSwitch4ActiveY = mDevice.Connection.ReadSDO(SDO_LimitSwitch4ActiveY);

        // A switch is drawn only when its flag equals exactly 1. For any other value its rectangle
        // is not rebuilt, so it keeps its earlier contents or stays unset if never built.
        if (LimitSwitch1ActiveX == 1)
        {
          // SDO_LimitSwitchLevel and LimitSwitchLevel are shared by every switch block, so each
          // block must finish reading and scaling before the next one reuses them.
          SDO_LimitSwitchLevel = new DefinitionInt32(8726, 1, Access.readOnly);
          LimitSwitchLevel = mDevice.Connection.ReadSDO(SDO_LimitSwitchLevel);
          // Divides the raw value by ten to the power of the decimal-point count: a raw 2500 with
          // DecimalPointX of 2 becomes 25.
          LimitSwitchLevel /= (float)Math.Pow(10, DecimalPointX);
          mLimitSwitchLevelX1 = new Rectangle();

          // Both X corners get the same level, giving a zero-width vertical line at that X. Its
          // height is taken from the Y range of mAlarmWindow.
          mLimitSwitchLevelX1.BottomRight.X = LimitSwitchLevel;
          mLimitSwitchLevelX1.TopLeft.X = LimitSwitchLevel;
          mLimitSwitchLevelX1.BottomRight.Y = mAlarmWindow.BottomRight.Y;
          mLimitSwitchLevelX1.TopLeft.Y = mAlarmWindow.TopLeft.Y;
          mLimitSwitchLevelX1.Name = "Level X1";
        }

        // Second X switch, built the same way from its own index with subindex 1.
        if (LimitSwitch2ActiveX == 1)
        {
          SDO_LimitSwitchLevel = new DefinitionInt32(8742, 1, Access.readOnly);
          LimitSwitchLevel = mDevice.Connection.ReadSDO(SDO_LimitSwitchLevel);
          LimitSwitchLevel /= (float)Math.Pow(10, DecimalPointX);
          mLimitSwitchLevelX2 = new Rectangle();

          mLimitSwitchLevelX2.BottomRight.X = LimitSwitchLevel;
          mLimitSwitchLevelX2.TopLeft.X = LimitSwitchLevel;
          mLimitSwitchLevelX2.BottomRight.Y = mAlarmWindow.BottomRight.Y;
          mLimitSwitchLevelX2.TopLeft.Y = mAlarmWindow.TopLeft.Y;
          mLimitSwitchLevelX2.Name = "Level X2";
        }

        if (LimitSwitch3ActiveX == 1)
        {
          SDO_LimitSwitchLevel = new DefinitionInt32(8758, 1, Access.readOnly);
          LimitSwitchLevel = mDevice.Connection.ReadSDO(SDO_LimitSwitchLevel);
          LimitSwitchLevel /= (float)Math.Pow(10, DecimalPointX);
          mLimitSwitchLevelX3 = new Rectangle();

          mLimitSwitchLevelX3.BottomRight.X = LimitSwitchLevel;
          mLimitSwitchLevelX3.TopLeft.X = LimitSwitchLevel;
          mLimitSwitchLevelX3.BottomRight.Y = mAlarmWindow.BottomRight.Y;
          mLimitSwitchLevelX3.TopLeft.Y = mAlarmWindow.TopLeft.Y;
          mLimitSwitchLevelX3.Name = "Level X3";
        }

        if (LimitSwitch4ActiveX == 1)
        {
          SDO_LimitSwitchLevel = new DefinitionInt32(8774, 1, Access.readOnly);
          LimitSwitchLevel = mDevice.Connection.ReadSDO(SDO_LimitSwitchLevel);
          LimitSwitchLevel /= (float)Math.Pow(10, DecimalPointX);
          mLimitSwitchLevelX4 = new Rectangle();

          mLimitSwitchLevelX4.BottomRight.X = LimitSwitchLevel;
          mLimitSwitchLevelX4.TopLeft.X = LimitSwitchLevel;
          mLimitSwitchLevelX4.BottomRight.Y = mAlarmWindow.BottomRight.Y;
          mLimitSwitchLevelX4.TopLeft.Y = mAlarmWindow.TopLeft.Y;
          mLimitSwitchLevelX4.Name = "Level X4";
        }

        // For Y switches the axes swap: both Y corners get the level, scaled with DecimalPointY,
        // and the X span comes from mAlarmWindow, giving a horizontal line.
        if (LimitSwitch1ActiveY == 1)
        {
          SDO_LimitSwitchLevel = new DefinitionInt32(8726, 2, Access.readOnly);
          LimitSwitchLevel = mDevice.Connection.ReadSDO(SDO_LimitSwitchLevel);
          LimitSwitchLevel /= (float)Math.Pow(10, DecimalPointY);
          mLimitSwitchLevelY1 = new Rectangle();

          mLimitSwitchLevelY1.BottomRight.Y = LimitSwitchLevel;
          mLimitSwitchLevelY1.TopLeft.Y = LimitSwitchLevel;
          mLimitSwitchLevelY1.BottomRight.X = mAlarmWindow.BottomRight.X;
          mLimitSwitchLevelY1.TopLeft.X = mAlarmWindow.TopLeft.X;
          mLimitSwitchLevelY1.Name = "Level Y1";
        }

        if (LimitSwitch2ActiveY == 1)
        {
          SDO_LimitSwitchLevel = new DefinitionInt32(8742, 2, Access.readOnly);
          LimitSwitchLevel = mDevice.Connection.ReadSDO(SDO_LimitSwitchLevel);
          LimitSwitchLevel /= (float)Math.Pow(10, DecimalPointY);
          mLimitSwitchLevelY2 = new Rectangle();

          mLimitSwitchLevelY2.BottomRight.Y = LimitSwitchLevel;
          mLimitSwitchLevelY2.TopLeft.Y = LimitSwitchLevel;
          mLimitSwitchLevelY2.BottomRight.X = mAlarmWindow.BottomRight.X;
          mLimitSwitchLevelY2.TopLeft.X = mAlarmWindow.TopLeft.X;
          mLimitSwitchLevelY2.Name = "Level Y2";
        }

        if (LimitSwitch3ActiveY == 1)
        {
          SDO_LimitSwitchLevel = new DefinitionInt32(8758, 2, Access.readOnly);
          LimitSwitchLevel = mDevice.Connection.ReadSDO(SDO_LimitSwitchLevel);
          LimitSwitchLevel /= (float)Math.Pow(10, DecimalPointY);
          mLimitSwitchLevelY3 = new Rectangle();

          mLimitSwitchLevelY3.BottomRight.Y = LimitSwitchLevel;
          mLimitSwitchLevelY3.TopLeft.Y = LimitSwitchLevel;
          mLimitSwitchLevelY3.BottomRight.X = mAlarmWindow.BottomRight.X;
          mLimitSwitchLevelY3.TopLeft.X = mAlarmWindow.TopLeft.X;
          mLimitSwitchLevelY3.Name = "Level Y3";
        }

        // Last Y switch, built the same way from its own index with subindex 2.
        if (LimitSwitch4ActiveY == 1)
        {
          SDO_LimitSwitchLevel = new DefinitionInt32(8774, 2, Access.readOnly);
          LimitSwitchLevel = mDevice.Connection.ReadSDO(SDO_LimitSwitchLevel);
          LimitSwitchLevel /= (float)Math.Pow(10, DecimalPointY);
          mLimitSwitchLevelY4 = new Rectangle();

          mLimitSwitchLevelY4.BottomRight.Y = LimitSwitchLevel;
          mLimitSwitchLevelY4.TopLeft.Y = LimitSwitchLevel;
          mLimitSwitchLevelY4.BottomRight.X = mAlarmWindow.BottomRight.X;
          mLimitSwitchLevelY4.TopLeft.X = mAlarmWindow.TopLeft.X;
          mLimitSwitchLevelY4.Name = "Level Y4";
        }

        #endregion
      }
      #region Exceptions Handling
      catch (SELDAVIK.Communication.Connection.TimeoutException thex)
      {
        // Same stop-and-reconnect path as the other workers. Rectangles already built in this pass
        // keep their new values; the rest keep their old ones.
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(thex, Name, "ThreadDrawAllSwitchs()");
          ExceptionOrigine = "ThreadDrawAllSwitchs()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (MissingManifestResourceException mmre)
      {
        if (!mThreadNotAusSopIsAlive)
        {
          mThreadNotAusSopIsAlive = true;
          TryToReconnect = true;
          MyLogging.MyLogging.LogMyState(mmre, Name, "ThreadDrawAllSwitchs()");
          ExceptionOrigine = "ThreadDrawAllSwitchs()";
          mThreadNotAusStop = new Thread(ThreadNotAusStop);
          mThreadNotAusStop.Name = "NotAus";
          mThreadNotAusStop.Start();
        }
      }
      catch (Exception ex)
      {
        // Other errors are logged only and can leave some switch rectangles updated and others
        // not.
        MyLogging.MyLogging.LogMyState(ex, Name, "ThreadDrawAllSwitchs()");
      }
      finally
      {
        // Clears the switch-drawing worker's running flag on every exit path.
        mThreadDrawAllSwitchIsAlive = false;
      }
      #endregion
    }
    #endregion
  }

  #endregion
}
