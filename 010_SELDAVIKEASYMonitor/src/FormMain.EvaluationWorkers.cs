/*
 * Background worker methods of the main form: each one reads part of the measuring device's
 * evaluation state through mDevice and stores it in form fields. The stored values are label
 * texts, formatted values, decimal-point settings, tolerance-band points, lower/upper bands and
 * alarm/range window corners. Each method runs on its own thread and clears its own IsAlive flag
 * in finally, whether it succeeds or fails. ThreadDrawResultPanel caches the window types in
 * mWindowType, which ThreadUpdateResultPanel reads, so a new left/right selection needs a draw
 * pass before its values can be updated. A timeout or missing resource logs the error, sets
 * TryToReconnect and starts the "NotAus" emergency-stop thread, unless mThreadNotAusSopIsAlive
 * shows one is already running.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using OpenNETCF.Net.NetworkInformation;
using SELDAVIK.MP85AToolkit;
using OpenNETCF.Windows.Forms;


namespace SELDAVIK.EASYMonitor
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the caption strings mlabelResultLeft and mlabelResultRight from the selected
        /// result type (mResultTypeLeft/Right) and result value (mResultValueLeft/Right). Type 1 is
        /// the range window, type 2 the X/Y channels, and types of 3 and above select tolerance
        /// window number type minus 3. A value outside the handled cases leaves the previous
        /// caption in place. The left and right blocks have the same structure and differ only in
        /// which fields they read and write.
        /// </summary>
        private void ThreadDrawResultPanel()
        {
            // this method is invoked from within a thread
            try
            {
                #region ResultPanel
                #region LabesCallin
                //******************************************************************
                //callin the labelnames form ressource:
                    #region LeftSide
                if (mResultTypeLeft >= 3)
                {
                    // Type 3 maps to ToleranceWindows[0], type 4 to [1], and so on. The element is
                    // cast to Window to reach WindowType and Name, and the type is cached in
                    // mWindowType because ThreadUpdateResultPanel relies on it instead of reading
                    // it again from the device.
                    mWindowType[mResultTypeLeft - 3] = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).WindowType;
                    // Only TOLERANCE windows get a caption built from the window name. Any other
                    // window type falls to the else branch and blanks the caption.
                    if (mWindowType[mResultTypeLeft - 3] == WindowTypes.TOLERANCE)
                    {
                        // mEvaluationTypeResultPanel is one field shared by both sides, so the
                        // right-side block overwrites whatever the left side stored here.
                        mEvaluationTypeResultPanel = mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3].EvaluationType;
                        // STATICS windows offer four selectable values (MinX, MaxX, MinY, MaxY)
                        // plus "none". For example, type 4 with value 2 gives
                        // ToleranceWindows[1].Name + " (MaxX) :".
                        if (mEvaluationTypeResultPanel == Window.enEvaluationType.STATICS)
                        {
                            // Value 0 still shows the window name with the localized "none"
                            // suffix, unlike the channel case, where 0 gives a bare "none".
                            if (mResultValueLeft == 0)
                            {
                                mlabelResultLeft = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("none") + ") :";
                            }
                            else if (mResultValueLeft == 1)
                            {
                                mlabelResultLeft = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MinX") + ") :";
                            }
                            else if (mResultValueLeft == 2)
                            {
                                mlabelResultLeft = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MaxX") + ") :";
                            }
                            else if (mResultValueLeft == 3)
                            {
                                mlabelResultLeft = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MinY") + ") :";
                            }
                            else if (mResultValueLeft == 4)
                            {
                                mlabelResultLeft = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MaxY") + ") :";
                            }
                        }
                        else if (mEvaluationTypeResultPanel == Window.enEvaluationType.DYNAMICS)
                        {
                            // DYNAMICS windows offer only MeanX (1) and MeanY (2). Values 3 and 4
                            // match nothing here, so the caption keeps its previous text.
                            if (mResultValueLeft == 0)
                            {
                                mlabelResultLeft = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("none") + ") :";
                            }
                            else if (mResultValueLeft == 1)
                            {
                                mlabelResultLeft = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MeanX") + ") :";
                            }
                            else if (mResultValueLeft == 2)
                            {
                                mlabelResultLeft = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MeanY") + ") :";
                            }
                        }
                    }
                    else
                    {
                        // Non-tolerance windows get an empty caption rather than "none".
                        mlabelResultLeft = "";
                    }
                }
                else if (mResultTypeLeft == 2)
                {
                    // Type 2 selects a channel. Value 1 is channel X and value 2 is channel Y, and
                    // the caption is the channel's own name with no "(...)" suffix.
                    if (mResultValueLeft == 0)
                    {
                        mlabelResultLeft = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("none");
                    }
                    else if (mResultValueLeft == 1)
                    {
                        // The channel name is read from the device on every draw, so a channel
                        // renamed on the device shows up on the next pass.
                        mlabelResultLeft = mDevice.ChannelX.Name + " :";
                    }
                    else if (mResultValueLeft == 2)
                    {
                        mlabelResultLeft = mDevice.ChannelY.Name + " :";
                    }
                }
                else if (mResultTypeLeft == 1)
                {
                    // Type 1 is the range window. Its caption uses the localized "RangeWindow"
                    // text in place of a window name, with the same four Min/Max suffixes as a
                    // STATICS tolerance window.
                    if (mResultValueLeft == 0)
                    {
                        mlabelResultLeft = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("RangeWindow") + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("none") + ") :";
                    }
                    else if (mResultValueLeft == 1)
                    {
                        mlabelResultLeft = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("RangeWindow") + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MinX") + ") :";
                    }
                    else if (mResultValueLeft == 2)
                    {
                        mlabelResultLeft = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("RangeWindow") + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MaxX") + ") :";
                    }
                    else if (mResultValueLeft == 3)
                    {
                        mlabelResultLeft = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("RangeWindow") + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MinY") + ") :";
                    }
                    else if (mResultValueLeft == 4)
                    {
                        mlabelResultLeft = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("RangeWindow") + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MaxY") + ") :";
                    }
                }
                else
                {
                    // Any other type, for instance 0 or a negative value, shows just the localized
                    // "none".
                    mlabelResultLeft = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("none");

                }
                #endregion LeftSide

                    #region RightSide
                // Mirror of the left-side logic for mResultTypeRight and mResultValueRight. It
                // uses the same index mapping (type minus 3) and the same shared mWindowType
                // array, so both sides pointing at the same window write the same slot.
                if (mResultTypeRight >= 3)
                {
                    mWindowType[mResultTypeRight - 3] = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).WindowType;
                    if (mWindowType[mResultTypeRight - 3] == WindowTypes.TOLERANCE)
                    {
                        // This overwrites the evaluation type that the left side may have just
                        // stored.
                        mEvaluationTypeResultPanel = mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3].EvaluationType;
                        if (mEvaluationTypeResultPanel == Window.enEvaluationType.STATICS)
                        {
                            if (mResultValueRight == 0)
                            {
                                mlabelResultRight = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("none") + ") :";
                            }
                            else if (mResultValueRight == 1)
                            {
                                mlabelResultRight = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MinX") + ") :";
                            }
                            else if (mResultValueRight == 2)
                            {
                                mlabelResultRight = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MaxX") + ") :";
                            }
                            else if (mResultValueRight == 3)
                            {
                                mlabelResultRight = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MinY") + ") :";
                            }
                            else if (mResultValueRight == 4)
                            {
                                mlabelResultRight = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MaxY") + ") :";
                            }
                        }
                        else if (mEvaluationTypeResultPanel == Window.enEvaluationType.DYNAMICS)
                        {
                            if (mResultValueRight == 0)
                            {
                                mlabelResultRight = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("none") + ") :";
                            }
                            else if (mResultValueRight == 1)
                            {
                                mlabelResultRight = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MeanX") + ") :";
                            }
                            else if (mResultValueRight == 2)
                            {
                                mlabelResultRight = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).Name + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MeanY") + ") :";
                            }
                        }
                    }
                    else
                    {
                        // A non-tolerance window blanks the right caption, just as on the left.
                        mlabelResultRight = "";
                    }
                }
                else if (mResultTypeRight == 2)
                {
                    // Channel selection on the right: 0 gives "none", 1 gives ChannelX's name and
                    // 2 gives ChannelY's name.
                    if (mResultValueRight == 0)
                    {
                        mlabelResultRight = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("none");
                    }
                    else if (mResultValueRight == 1)
                    {
                        mlabelResultRight = mDevice.ChannelX.Name + " :";
                    }
                    else if (mResultValueRight == 2)
                    {
                        mlabelResultRight = mDevice.ChannelY.Name + " :";
                    }
                }
                else if (mResultTypeRight == 1)
                {
                    // Range-window captions on the right, built the same way as the left side's
                    // type 1 branch.
                    if (mResultValueRight == 0)
                    {
                        mlabelResultRight = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("RangeWindow") + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("none") + ") :";
                    }
                    else if (mResultValueRight == 1)
                    {
                        mlabelResultRight = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("RangeWindow") + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MinX") + ") :";
                    }
                    else if (mResultValueRight == 2)
                    {
                        mlabelResultRight = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("RangeWindow") + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MaxX") + ") :";
                    }
                    else if (mResultValueRight == 3)
                    {
                        mlabelResultRight = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("RangeWindow") + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MinY") + ") :";
                    }
                    else if (mResultValueRight == 4)
                    {
                        mlabelResultRight = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("RangeWindow") + " (" + CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MaxY") + ") :";
                    }
                }
                else
                {
                    // Any unhandled right-side type falls back to the localized "none".
                    mlabelResultRight = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("none");

                }
                    #endregion RightSide
                //******************************************************************
                #endregion LabelsCallin
                #endregion ResultPanel

            }
            catch (SELDAVIK.Communication.Connection.TimeoutException TEx)
            {
                // The flag allows only one emergency-stop thread to be started. A second worker
                // failing while it is still set only returns, without logging.
                if (mThreadNotAusSopIsAlive == false)
                {
                    // The flag is set before the thread starts, so a later failure sees it as set
                    // and skips starting another "NotAus" thread.
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    // The method name passed here, and stored in ExceptionOrigine, records which
                    // worker triggered the stop.
                    MyLogging.MyLogging.LogMyState(TEx, this.Name, "ThreadDrawResultPanel()");
                    ExceptionOrigine = "ThreadDrawResultPanel()";
                    // A new Thread object is created each time, because a thread that has finished
                    // cannot be restarted.
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException MEx)
            {
                // A missing localization resource is handled like a lost connection. GetString is
                // called for every caption in this method, so this is the branch most likely to be
                // reached here.
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(MEx, this.Name, "ThreadDrawResultPanel()");
                    ExceptionOrigine = "ThreadDrawResultPanel()";
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Any other error is only logged. No reconnect or stop is triggered, and the
                // captions keep whatever had been assigned before the failure.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadDrawResultPanel()");
            }
            finally
            {
                // This runs on success and on every exception path, so the caller sees the worker
                // as finished and can start it again.
                mThreadDrawResultPanelIsAlive = false;
            }                        
        }

        /// <summary>
        /// Fills mlabelResultLeftValue and mlabelResultRightValue with the current number,
        /// formatted with the decimal-point format and followed by the physical unit. It reads the
        /// same selection fields as ThreadDrawResultPanel, but for tolerance windows it takes the
        /// window type from the cached mWindowType. Channel selections (type 2) have no branch
        /// here, so their value text is never set by this method.
        /// </summary>
        private void ThreadUpdateResultPanel()
        {
            // this method is invoked from within a thread
            try
            {
                #region ResultPanel
                //******************************************************************
                //callin the channelvalues form the device:

                #region LeftSide
                if (mResultValueLeft >= 1)
                {
                    // Range-window values: 1 is the X of MinX, 2 the X of MaxX, 3 the Y of MinY
                    // and 4 the Y of MaxY. X values use mDecimalPointX2 and channel X's unit, Y
                    // values use mDecimalPointY2 and channel Y's unit.
                    if (mResultTypeLeft == 1)
                    {
                        if (mResultValueLeft == 1)
                        {
                            // mDecimalPointX2 is used as the format argument. For example, with
                            // the format "F2", an X of 3.14159 and a unit of "mm", the text is
                            // "3.14 mm".
                            mlabelResultLeftValue = mDevice.Evaluation.RangeWindow.MinX.X.ToString(mDecimalPointX2) + " " + mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                              
                        }
                        else if (mResultValueLeft == 2)
                        {
                            mlabelResultLeftValue = mDevice.Evaluation.RangeWindow.MaxX.X.ToString(mDecimalPointX2) + " " + mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                        }
                        else if (mResultValueLeft == 3)
                        {
                            // Y values are formatted with the Y format and take their unit from
                            // ChannelY, so the two axes can have different precision and units.
                            mlabelResultLeftValue = mDevice.Evaluation.RangeWindow.MinY.Y.ToString(mDecimalPointY2) + " " + mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                        }
                        else if (mResultValueLeft == 4)
                        {
                            mlabelResultLeftValue = mDevice.Evaluation.RangeWindow.MaxY.Y.ToString(mDecimalPointY2) + " " + mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                        }
                    }
                    else if (mResultTypeLeft >= 3)
                    {
                        // This reads the type cached by ThreadDrawResultPanel. If that pass has
                        // not run for this selection, the slot holds whatever it held before, and
                        // a non-TOLERANCE type leaves the value text unchanged.
                        if (mWindowType[mResultTypeLeft - 3] == WindowTypes.TOLERANCE)
                        {
                            mEvaluationTypeResultPanel = (Window.enEvaluationType)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3].EvaluationType;
                            // The window's Result is stored in mResultStateResultPanel, another
                            // field shared by both sides. When both sides show tolerance windows,
                            // the right side's result is the one that remains.
                            mResultStateResultPanel = mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3].Result;
                            // Unlike in the draw pass, the evaluation type is read again here, so
                            // the value branch follows the device's current setting even if the
                            // caption was built under the other type.
                            if (mEvaluationTypeResultPanel == Window.enEvaluationType.DYNAMICS)
                            {
                                if (mResultValueLeft == 1)
                                {
                                    mlabelResultLeftValue = mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3].MeanX.ToString(mDecimalPointX2) + " " + mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                                }
                                else if (mResultValueLeft == 2)
                                {
                                    mlabelResultLeftValue = mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3].MeanY.ToString(mDecimalPointY2) + " " + mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                                }
                            }
                            else if (mEvaluationTypeResultPanel == Window.enEvaluationType.STATICS)
                            {
                                if (mResultValueLeft == 1)
                                {
                                    // STATICS values come from the window's corner points through
                                    // the Window cast. Value 1 reads MinX.X, 2 MaxX.X, 3 MinY.Y
                                    // and 4 MaxY.Y, matching the caption suffixes built in
                                    // ThreadDrawResultPanel.
                                    mlabelResultLeftValue = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).MinX.X.ToString(mDecimalPointX2) + " " + mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                                }
                                else if (mResultValueLeft == 2)
                                {
                                    mlabelResultLeftValue = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).MaxX.X.ToString(mDecimalPointX2) + " " + mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                                }
                                else if (mResultValueLeft == 3)
                                {
                                    mlabelResultLeftValue = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).MinY.Y.ToString(mDecimalPointY2) + " " + mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                                }
                                else if (mResultValueLeft == 4)
                                {
                                    mlabelResultLeftValue = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeLeft - 3]).MaxY.Y.ToString(mDecimalPointY2) + " " + mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                                }
                            }
                        }
                    }
                }
                #endregion LeftSide

                #region RightSide
                // Right-side mirror: a value of 0 skips the update, 1–4 select range-window
                // corners, and for types of 3 and above the cached window type and current
                // evaluation type decide the branch.
                if (mResultValueRight >= 1)
                {
                    if (mResultTypeRight == 1)
                    {
                        if (mResultValueRight == 1)
                        {
                            mlabelResultRightValue = mDevice.Evaluation.RangeWindow.MinX.X.ToString(mDecimalPointX2) + " " + mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                              
                        }
                        else if (mResultValueRight == 2)
                        {
                            mlabelResultRightValue = mDevice.Evaluation.RangeWindow.MaxX.X.ToString(mDecimalPointX2) + " " + mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                        }
                        else if (mResultValueRight == 3)
                        {
                            mlabelResultRightValue = mDevice.Evaluation.RangeWindow.MinY.Y.ToString(mDecimalPointY2) + " " + mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                        }
                        else if (mResultValueRight == 4)
                        {
                            mlabelResultRightValue = mDevice.Evaluation.RangeWindow.MaxY.Y.ToString(mDecimalPointY2) + " " + mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                        }
                    }
                    else if (mResultTypeRight >= 3)
                    {
                        // The right side uses the same cached type array, indexed by
                        // mResultTypeRight minus 3.
                        if (mWindowType[mResultTypeRight - 3] == WindowTypes.TOLERANCE)
                        {
                            mEvaluationTypeResultPanel = (Window.enEvaluationType)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3].EvaluationType;
                            // This overwrites the result state stored by the left side in the same
                            // pass.
                            mResultStateResultPanel = mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3].Result;

                            if (mEvaluationTypeResultPanel == Window.enEvaluationType.DYNAMICS)
                            {
                                if (mResultValueRight == 1)
                                {
                                    mlabelResultRightValue = mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3].MeanX.ToString(mDecimalPointX2) + " " + mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                                }
                                else if (mResultValueRight == 2)
                                {
                                    mlabelResultRightValue = mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3].MeanY.ToString(mDecimalPointY2) + " " + mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                                }
                            }
                            else if (mEvaluationTypeResultPanel == Window.enEvaluationType.STATICS)
                            {
                                if (mResultValueRight == 1)
                                {
                                    mlabelResultRightValue = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).MinX.X.ToString(mDecimalPointX2) + " " + mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                                }
                                else if (mResultValueRight == 2)
                                {
                                    mlabelResultRightValue = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).MaxX.X.ToString(mDecimalPointX2) + " " + mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                                }
                                else if (mResultValueRight == 3)
                                {
                                    mlabelResultRightValue = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).MinY.Y.ToString(mDecimalPointY2) + " " + mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                                }
                                else if (mResultValueRight == 4)
                                {
                                    mlabelResultRightValue = ((SELDAVIK.MP85AToolkit.Window)mDevice.Evaluation.ToleranceWindows[mResultTypeRight - 3]).MaxY.Y.ToString(mDecimalPointY2) + " " + mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                                }
                            }
                        }
                    }

                }

                #endregion RightSide

                //End callin the channelvalues form the device
                //****************************************************************** 
                #endregion ResultPanel
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException TEx)
            {
                // These are the same reconnect and emergency-stop steps as in
                // ThreadDrawResultPanel, tagged with this method's name.
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(TEx, this.Name, "ThreadUpdateResultPanel()");
                    ExceptionOrigine = "ThreadUpdateResultPanel()";
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException MEx)
            {
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(MEx, this.Name, "ThreadUpdateResultPanel()");
                    ExceptionOrigine = "ThreadUpdateResultPanel()";
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Other failures, such as an index beyond ToleranceWindows or a null point, are
                // only logged. The value texts may then be partly updated, for example left new
                // and right old.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateResultPanel()");
            }
            finally
            {
                // The flag is cleared on every path, so the next update can be started.
                mThreadUpdateResultPanelIsAlive = false;
            }            
        }

        /// <summary>
        /// Reads the X and Y decimal-point settings from the device as unsigned 16-bit SDO values
        /// and stores them in DecimalPointX2 and DecimalPointY2.
        /// </summary>
        private void ThreadUpdateDecimalPoint()
        {
            // this method is invoked from within a thread
            try
            {

                // Both definitions use the same index with subindex 1 for X and 2 for Y, and are
                // marked read-only. They are created again on every run.
                SDO_DecimalPointX2 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8480, 1, SELDAVIK.Communication.SDO.Access.ReadOnly);
                SDO_DecimalPointY2 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8480, 2, SELDAVIK.Communication.SDO.Access.ReadOnly);
                // This is a blocking read over the device connection. If it times out,
                // DecimalPointY2 is not read in this pass and keeps its previous value.
                DecimalPointX2 = mDevice.Connection.ReadSDO<UInt16>(SDO_DecimalPointX2);
                // This read runs only after the X read succeeded.
                DecimalPointY2 = mDevice.Connection.ReadSDO<UInt16>(SDO_DecimalPointY2);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException TEx)
            {
                // A timeout on either read triggers the reconnect and emergency-stop steps, which
                // run at most once while the stop flag is set.
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(TEx, this.Name, "ThreadUpdateDecimalPoint()");
                    ExceptionOrigine = "ThreadUpdateDecimalPoint()";
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException MEx)
            {
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(MEx, this.Name, "ThreadUpdateDecimalPoint()");
                    ExceptionOrigine = "ThreadUpdateDecimalPoint()";
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Other errors are logged only, and the decimal-point fields keep their previous
                // values.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateDecimalPoint()");
            }
            finally
            {
                // This clears the worker's own alive flag so the decimal points can be read again
                // on a later pass.
                mThreadUpdateDecimalPointIsAlive = false;
            }            
        }

        /// <summary>
        /// Reads the closed tolerance band's point set from the device in a single call and stores
        /// it in ToleranceBand. If the call throws, ToleranceBand keeps its previous points.
        /// </summary>
        private void ThreadUpdateClosedToleranceBandIsAlive()
        {
            // this method is invoked from within a thread
            try
            {
                // The whole point set is replaced in one assignment, so code reading ToleranceBand
                // sees either the previous set or the complete new one.
                ToleranceBand = mDevice.Evaluation.ClosedToleranceBand.GetPoints();
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException TEx)
            {
                // This uses the shared handling: only the first failure while no emergency stop is
                // running logs it, flags the reconnect and starts "NotAus".
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(TEx, this.Name, "ThreadUpdateClosedToleranceBandIsAlive()");
                    ExceptionOrigine = "ThreadUpdateClosedToleranceBandIsAlive()";
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException MEx)
            {
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(MEx, this.Name, "ThreadUpdateClosedToleranceBandIsAlive()");
                    ExceptionOrigine = "ThreadUpdateClosedToleranceBandIsAlive()";
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateClosedToleranceBandIsAlive()");
            }
            finally
            {
                // Although its name matches the method name, this is the field that marks this
                // worker as running, and it is cleared here on every path.
                mThreadUpdateClosedToleranceBandIsAlive = false;
            }            
        }

        /// <summary>
        /// Reads the lower and upper band of the tolerance band from the device in one call,
        /// writing them through out parameters into the LowerBand and UpperBand fields.
        /// </summary>
        private void ThreadUpdateToleranceBand()
        {
            // this method is invoked from within a thread
            try
            {
                // Both bands come from one call, so on success they are read together rather than
                // in two separate requests.
                mDevice.Evaluation.ToleranceBand.GetBands(out LowerBand, out UpperBand);
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException TEx)
            {
                // A timeout here leads to the same reconnect and emergency-stop handling as in the
                // other workers, logged under "ThreadUpdateToleranceBand()".
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(TEx, this.Name, "ThreadUpdateToleranceBand()");
                    ExceptionOrigine = "ThreadUpdateToleranceBand()";
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException MEx)
            {
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(MEx, this.Name, "ThreadUpdateToleranceBand()");
                    ExceptionOrigine = "ThreadUpdateToleranceBand()";
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateToleranceBand()");
            }
            finally
            {
                // Clears this worker's flag on success and on failure, so the band refresh can be
                // started again.
                mThreadUpdateToleranceBandIsAlive = false;
            }            
        }

        /// <summary>
        /// Copies the alarm window's and range window's corner points from the device into the
        /// local mAlarmWindow and mRangeWindow. Each assignment is a separate read, so an exception
        /// partway through leaves the later corners at their previous values.
        /// </summary>
        private void ThreadUpdateAlarmRangewindow()
        {
            // this method is invoked from within a thread
            try
            {
                // The alarm window is read as BottomRight then TopLeft, while the range window
                // below is read as TopLeft then BottomRight. After a failure, the corner still
                // holding its old value differs between the two windows.
                mAlarmWindow.BottomRight = mDevice.Evaluation.AlarmWindow.BottomRight;
                mAlarmWindow.TopLeft = mDevice.Evaluation.AlarmWindow.TopLeft;
                // The range-window corners are read only after both alarm-window corners were read
                // without an exception.
                mRangeWindow.TopLeft = mDevice.Evaluation.RangeWindow.TopLeft;
                mRangeWindow.BottomRight = mDevice.Evaluation.RangeWindow.BottomRight;
            }
            catch (SELDAVIK.Communication.Connection.TimeoutException TEx)
            {
                // A timeout on any corner read starts the emergency stop and sets the reconnect
                // flag, provided no stop thread is marked alive yet.
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(TEx, this.Name, "ThreadUpdateAlarmRangewindow()");
                    ExceptionOrigine = "ThreadUpdateAlarmRangewindow()";
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException MEx)
            {
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(MEx, this.Name, "ThreadUpdateAlarmRangewindow()");
                    ExceptionOrigine = "ThreadUpdateAlarmRangewindow()";
                    this.mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    this.mThreadNotAusStop.Name = "NotAus";
                    this.mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Any other exception is only logged, and corners that were already copied stay
                // updated.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadUpdateAlarmRangewindow()");
            }
            finally
            {
                // Clears this worker's alive flag on every path, so the window refresh can run
                // again.
                mThreadUpdateAlarmRangewindowIsAlive = false;
            }            
        }         
    }
}
