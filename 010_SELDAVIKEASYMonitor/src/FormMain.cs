/*
 * Worker bodies for the operator screen, each talking to the instrument through mDevice. Three of
 * them nudge the selected tolerance window, either moving it whole or resizing chosen corners by
 * mTickX or mTickY, and then call AlarmWindow.Apply. The others save the current parameter set
 * under longer timeouts, cache the selected window's entry and exit sides, or reread the curve
 * into DataX and DataY. They share mWindowListIndex (1-based, with the window at index minus one),
 * the mode flags, and mEntryStatus and mExitStatus. Every body ends the same way: timeouts or
 * missing resources start at most one ThreadNotAusStop thread and set TryToReconnect, any other
 * exception is only logged, and finally clears that body's own IsAlive flag.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using Renvaren.Controls.OutlookControls;

using SELDAVIK.Communication;
using SELDAVIK.Common.Types;
using SELDAVIK.MP85AToolkit;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        #region Threads

        /// <summary>
        /// Shifts the selected tolerance window left by mTickX. In move mode it shifts all four
        /// corners. In grow mode it shifts only the corners picked by the WindowSize flags,
        /// carrying a neighbour corner along where the entry or exit sides require it. Y values are
        /// copied unchanged.
        /// </summary>
        private void ThreadButtonLeft()
        {
            try
            {
                // mWindowListIndex is 1-based, so 0 means no window is selected. This guard keeps
                // the index mWindowListIndex - 1 from going to -1.
                if (WindowMove && mWindowListIndex > 0)
                {
                    // One point value is reused for all four corners. Each corner's new value is
                    // taken from the matching corner in mToleranceWindows and written into
                    // mDevice.Evaluation.ToleranceWindows.
                    MP85Point tmpPoint = new MP85Point();

                    // Linie A - links/oben
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopLeft.Y;
                    // Example: with TopLeft.X = 120 and mTickX = 5, the new TopLeft.X is 115.
                    // Every corner moves by the same 5, so the window keeps its width and height.
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopLeft.X - mTickX;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft = tmpPoint;

                    // Linie A - rechts/oben
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopRight.Y;
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopRight.X - mTickX;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight = tmpPoint;

                    // Linie B - links/unten
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomLeft.Y;
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomLeft.X - mTickX;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft = tmpPoint;

                    // Linie B - rechts/unten
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomRight.Y;
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomRight.X - mTickX;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight = tmpPoint;

                }
                else
                {

                    // The grow branch has the same index guard as move mode. It refreshes the
                    // entry and exit side text here, as ThreadButtonRight and ThreadButtonUp do.
                    if (WindowGrow && mWindowListIndex > 0)
                    {
                        // The enum values are kept as upper-case text so the steps below can search
                        // them for side names (LEFT, RIGHT, TOP, BOTTOM) with IndexOf.
                        mEntryStatus = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].EntrySides.ToString().ToUpper();
                        mExitStatus = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].ExitSides.ToString().ToUpper();

                        // The WindowSize flags are tested one after another rather than as
                        // alternatives. If several are set, each selected corner moves in this
                        // same call.
                        if (WindowSizeBl)
                        {
                            // Linie B - links/unten
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomLeft.Y;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomLeft.X - mTickX;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft = tmpPoint;

                            // This is a substring search, so "LEFT" is found anywhere in the
                            // ToString text of either side value. When the left side is an entry
                            // or exit side, the top-left corner is pulled along so both left
                            // corners share one X.
                            if (mEntryStatus.IndexOf("LEFT") != -1 ||
                                mExitStatus.IndexOf("LEFT") != -1)
                            {
                                // Linie A - links/oben
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft;
                                // The partner corner is read back from the device's window, not
                                // from mToleranceWindows. Only its X is replaced and its Y is
                                // kept. Example: BottomLeft.X goes from 50 to 45 with mTickX = 5,
                                // and TopLeft.X is then set to 45.
                                tmpPointX.X = tmpPoint.X;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft = tmpPointX;
                            }
                        }

                        // Bottom-right corner: it moves left by mTickX. If "RIGHT" appears in
                        // either side text, TopRight takes the same X.
                        if (WindowSizeBr)
                        {
                            // Linie B - rechts/unten
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomRight.Y;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomRight.X - mTickX;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight = tmpPoint;

                            if (mEntryStatus.IndexOf("RIGHT") != -1 ||
                                mExitStatus.IndexOf("RIGHT") != -1)
                            {
                                // Linie A - rechts/oben
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight;
                                tmpPointX.X = tmpPoint.X;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight = tmpPointX;
                            }
                        }

                        // Top-left corner: it moves left by mTickX. If "LEFT" appears in either
                        // side text, BottomLeft takes the same X, which is the mirror of the
                        // bottom-left case above.
                        if (WindowSizeUl)
                        {
                            // Linie A - links/oben
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopLeft.Y;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopLeft.X - mTickX;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft = tmpPoint;

                            // If both WindowSizeBl and WindowSizeUl are set, the top-left corner
                            // is written twice. This later step recomputes it from
                            // mToleranceWindows and overwrites the value copied from the
                            // bottom-left corner.
                            if (mEntryStatus.IndexOf("LEFT") != -1 ||
                                mExitStatus.IndexOf("LEFT") != -1)
                            {
                                // Linie B - links/unten
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft;
                                tmpPointX.X = tmpPoint.X;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft = tmpPointX;
                            }
                        }


                        // Top-right corner: it moves left by mTickX. If "RIGHT" appears in either
                        // side text, BottomRight takes the same X.
                        if (WindowSizeUr)
                        {
                            // Linie A - rechts/oben
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopRight.Y;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopRight.X - mTickX;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight = tmpPoint;

                            if (mEntryStatus.IndexOf("RIGHT") != -1 ||
                                mExitStatus.IndexOf("RIGHT") != -1)
                            {
                                // Linie B - rechts/unten
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight;
                                tmpPointX.X = tmpPoint.X;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight = tmpPointX;
                            }
                        }


                    }
                }

                // Apply is called once, after all corner writes, so the whole shift is passed on
                // in one step. It also runs when neither WindowMove nor WindowGrow is set, and
                // then no corner has changed.
                mDevice.Evaluation.AlarmWindow.Apply();

            }

            catch (SELDAVIK.Communication.Connection.TimeoutException exe)
            {
                // Only the first failing worker starts the ThreadNotAusStop thread. The flag is
                // set before the thread starts, so later failures from this or any other worker
                // see true and just skip. These methods never reset it.
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    // ExceptionOrigine records which worker triggered the stop, next to the log
                    // entry written just above.
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadButtonLeft()");
                    ExceptionOrigine = "ThreadButtonLeft()";
                    // The worker is created fresh on each trigger and stored in mThreadNotAusStop,
                    // replacing any earlier reference.
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException exe)
            {
                // A missing resource gets exactly the same stop and reconnect handling as a
                // communication timeout.
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadButtonLeft()");
                    ExceptionOrigine = "ThreadButtonLeft()";
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Any other exception is logged but starts no stop thread and does not set
                // TryToReconnect.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadButtonLeft()");
            }

            finally
            {
                // This runs on every exit path, including after a caught exception, so the running
                // flag for this worker never stays set.
                mThreadButtonLeftIsAlive = false;
            }
        }

        /// <summary>
        /// Mirror of ThreadButtonLeft that adds mTickX to X instead of subtracting it. The corner
        /// choices and the partner rules are the same.
        /// </summary>
        private void ThreadButtonRight()
        {
            try
            {
                // Both branches have ThreadButtonLeft's guard against an unselected window.
                if (WindowMove && mWindowListIndex > 0)
                {
                    MP85Point tmpPoint = new MP85Point();

                    // Linie A - links/oben
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopLeft.Y;
                    // Example: with TopLeft.X = 120 and mTickX = 5, the new TopLeft.X is 125. All
                    // four corners move right by the same amount.
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopLeft.X + mTickX;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft = tmpPoint;

                    // Linie A - rechts/oben
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopRight.Y;
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopRight.X + mTickX;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight = tmpPoint;

                    // Linie B - links/unten
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomLeft.Y;
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomLeft.X + mTickX;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft = tmpPoint;

                    // Linie B - rechts/unten
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomRight.Y;
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomRight.X + mTickX;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight = tmpPoint;

                }
                else
                {

                    // The grow branch refreshes the side text of the selected window first.
                    if (WindowGrow && mWindowListIndex > 0)
                    {
                        mEntryStatus = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].EntrySides.ToString().ToUpper();
                        mExitStatus = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].ExitSides.ToString().ToUpper();

                        if (WindowSizeBl)
                        {
                            // Linie B - links/unten
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomLeft.Y;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomLeft.X + mTickX;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft = tmpPoint;

                            // The bottom-left corner moves right. When "LEFT" appears in either
                            // side text, TopLeft takes its new X so the left corners stay aligned.
                            if (mEntryStatus.IndexOf("LEFT") != -1 ||
                                mExitStatus.IndexOf("LEFT") != -1)
                            {
                                // Linie A - links/oben
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft;
                                tmpPointX.X = tmpPoint.X;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft = tmpPointX;
                            }
                        }

                        if (WindowSizeBr)
                        {
                            // Linie B - rechts/unten
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomRight.Y;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomRight.X + mTickX;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight = tmpPoint;

                            // The bottom-right corner moves right. When "RIGHT" appears in either
                            // side text, TopRight takes its new X.
                            if (mEntryStatus.IndexOf("RIGHT") != -1 ||
                                mExitStatus.IndexOf("RIGHT") != -1)
                            {
                                // Linie A - rechts/oben
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight;
                                tmpPointX.X = tmpPoint.X;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight = tmpPointX;
                            }
                        }

                        if (WindowSizeUl)
                        {
                            // Linie A - links/oben
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopLeft.Y;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopLeft.X + mTickX;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft = tmpPoint;

                            // The top-left corner moves right. When "LEFT" appears in either side
                            // text, BottomLeft takes its new X.
                            if (mEntryStatus.IndexOf("LEFT") != -1 ||
                                mExitStatus.IndexOf("LEFT") != -1)
                            {
                                // Linie B - links/unten
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft;
                                tmpPointX.X = tmpPoint.X;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft = tmpPointX;
                            }
                        }


                        if (WindowSizeUr)
                        {
                            // Linie A - rechts/oben
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopRight.Y;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopRight.X + mTickX;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight = tmpPoint;

                            // The top-right corner moves right. When "RIGHT" appears in either
                            // side text, BottomRight takes its new X.
                            if (mEntryStatus.IndexOf("RIGHT") != -1 ||
                                mExitStatus.IndexOf("RIGHT") != -1)
                            {
                                // Linie B - rechts/unten
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight;
                                tmpPointX.X = tmpPoint.X;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight = tmpPointX;
                            }
                        }


                    }
                }

                // The corner edits are passed on together here, as in ThreadButtonLeft.
                mDevice.Evaluation.AlarmWindow.Apply();
            }

            catch (SELDAVIK.Communication.Connection.TimeoutException exe)
            {
                // Same single stop-thread start as in the other workers, tagged with this method's
                // name.
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadButtonRight()");
                    ExceptionOrigine = "ThreadButtonRight()";
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException exe)
            {
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadButtonRight()");
                    ExceptionOrigine = "ThreadButtonRight()";
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadButtonRight()");
            }

            finally
            {
                // Clears this worker's running flag whatever the outcome.
                mThreadButtonRightIsAlive = false;
            }
        }

        /// <summary>
        /// Adds mTickY to Y instead of changing X. In move mode it shifts all four corners by the
        /// same amount. In grow mode the partner rule works on horizontal edges: a corner carries
        /// its neighbour on the same top or bottom edge when that side is an entry or exit side.
        /// </summary>
        private void ThreadButtonUp()
        {
            try
            {
                if (WindowMove && mWindowListIndex > 0)
                {
                    MP85Point tmpPoint = new MP85Point();

                    // Linie A - links/oben
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopLeft.Y + mTickY;
                    // X is copied unchanged. Example: with TopLeft.Y = 200 and mTickY = 10, the
                    // new TopLeft.Y is 210, and every corner moves by the same 10.
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopLeft.X;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft = tmpPoint;

                    // Linie A - rechts/oben
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopRight.Y + mTickY;
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopRight.X;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight = tmpPoint;

                    // Linie B - links/unten
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomLeft.Y + mTickY;
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomLeft.X;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft = tmpPoint;

                    // Linie B - rechts/unten
                    tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomRight.Y + mTickY;
                    tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomRight.X;
                    mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight = tmpPoint;

                }
                else
                {

                    // Like ThreadButtonRight, this refreshes the side text of the selected window.
                    if (WindowGrow && mWindowListIndex > 0)
                    {
                        mEntryStatus = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].EntrySides.ToString().ToUpper();
                        mExitStatus = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].ExitSides.ToString().ToUpper();

                        if (WindowSizeBl)
                        {
                            // Linie B - links/unten
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomLeft.Y + mTickY;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomLeft.X;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft = tmpPoint;

                            // When "BOTTOM" appears in either side text, the bottom-right corner
                            // takes the new Y of the bottom-left corner so both bottom corners
                            // stay level. Only Y is replaced.
                            if (mEntryStatus.IndexOf("BOTTOM") != -1 ||
                                mExitStatus.IndexOf("BOTTOM") != -1)
                            {
                                // Linie B - rechts/unten
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight;
                                // Example: BottomLeft.Y goes from 40 to 50 with mTickY = 10, and
                                // BottomRight.Y is then set to 50 while its X is kept.
                                tmpPointX.Y = tmpPoint.Y;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight = tmpPointX;
                            }
                        }

                        if (WindowSizeBr)
                        {
                            // Linie B - rechts/unten
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].BottomRight.Y + mTickY;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].BottomRight.X;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomRight = tmpPoint;

                            // This is the mirror for the bottom-right corner: BottomLeft takes its
                            // new Y.
                            if (mEntryStatus.IndexOf("BOTTOM") != -1 ||
                                mExitStatus.IndexOf("BOTTOM") != -1)
                            {
                                // Linie B - links/unten
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft;
                                tmpPointX.Y = tmpPoint.Y;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].BottomLeft = tmpPointX;
                            }
                        }

                        if (WindowSizeUl)
                        {
                            // Linie A - links/oben
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopLeft.Y + mTickY;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopLeft.X;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft = tmpPoint;

                            // "TOP" is matched as a substring, and "BOTTOM" does not contain it,
                            // so only the top side's name triggers this partner move of TopRight.
                            if (mEntryStatus.IndexOf("TOP") != -1 ||
                                mExitStatus.IndexOf("TOP") != -1)
                            {
                                // Linie A - rechts/oben
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight;
                                tmpPointX.Y = tmpPoint.Y;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight = tmpPointX;
                            }
                        }


                        if (WindowSizeUr)
                        {
                            // Linie A - rechts/oben
                            MP85Point tmpPoint = new MP85Point();
                            tmpPoint.Y = mToleranceWindows[mWindowListIndex - 1].TopRight.Y + mTickY;
                            tmpPoint.X = mToleranceWindows[mWindowListIndex - 1].TopRight.X;
                            mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopRight = tmpPoint;

                            // The top-right corner moves up by mTickY. When "TOP" appears in
                            // either side text, TopLeft takes its new Y.
                            if (mEntryStatus.IndexOf("TOP") != -1 ||
                                mExitStatus.IndexOf("TOP") != -1)
                            {
                                // Linie A - links/oben
                                MP85Point tmpPointX = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft;
                                tmpPointX.Y = tmpPoint.Y;
                                mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].TopLeft = tmpPointX;
                            }
                        }


                    }
                }

                // The vertical corner edits are passed on in one step.
                mDevice.Evaluation.AlarmWindow.Apply();
            }

            catch (SELDAVIK.Communication.Connection.TimeoutException exe)
            {
                // Same single stop-thread start, tagged with this method's name.
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadButtonUp()");
                    ExceptionOrigine = "ThreadButtonUp()";
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException exe)
            {
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadButtonUp()");
                    ExceptionOrigine = "ThreadButtonUp()";
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Other failures are logged without starting the stop thread.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadButtonUp()");
            }

            finally
            {
                // Clears this worker's running flag on every path.
                mThreadButtonUpIsAlive = false;
            }
        }

        /// <summary>
        /// Saves the device's current parameter set. Both connection timeouts are raised around the
        /// save and set back to their earlier values afterwards.
        /// </summary>
        private void ThreadButtonSave()
        {
            try
            {
                // The old values are read first so they can be restored once the save returns.
                uint readTimeout = mDevice.Connection.ReadTimeout;
                uint writeTimeout = mDevice.Connection.WriteTimeout;

                try
                {
                    // Both directions are set to 10000 before the save call, so the save runs under
                    // these limits and not the usual ones.
                    mDevice.Connection.ReadTimeout = (uint)10000;
                    mDevice.Connection.WriteTimeout = (uint)10000;

                    // The set number is read from the device just before saving, so the set active at
                    // that moment is the one stored.
                    ushort setN = mDevice.CurrentParameterset;
                    mDevice.SaveParameterSet(setN);
                }
                finally
                {
                    // The restore is in finally, so both timeouts go back to their earlier values
                    // even if SaveParameterSet throws.
                    mDevice.Connection.ReadTimeout = readTimeout;
                    mDevice.Connection.WriteTimeout = writeTimeout;
                }

            }

            catch (SELDAVIK.Communication.Connection.TimeoutException exe)
            {
                // A timeout during the save starts the stop thread once, like the other workers.
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadButtonSave()");
                    ExceptionOrigine = "ThreadButtonSave()";
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException exe)
            {
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadButtonSave()");
                    ExceptionOrigine = "ThreadButtonSave()";
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Other failures are logged.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadButtonSave()");
            }

            finally
            {
                // Clears the save worker's running flag on every path.
                mThreadButtonSaveIsAlive = false;
            }
        }

        /// <summary>
        /// Caches the selected window's entry and exit sides as text. The grow steps in
        /// ThreadButtonRight and ThreadButtonUp read this cache.
        /// </summary>
        private void ThreadWindowListIndex()
        {
            try
            {

                // When the device is not connected, the earlier cached text is kept unchanged, and
                // it may belong to a previously selected window.
                if (mDevice.IsConnected)
                {
                    // Its callers make sure mWindowListIndex is at least 1.
                    mEntryStatus = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].EntrySides.ToString().ToUpper();
                    mExitStatus = mDevice.Evaluation.ToleranceWindows[mWindowListIndex - 1].ExitSides.ToString().ToUpper();
                }

            }

            catch (SELDAVIK.Communication.Connection.TimeoutException exe)
            {
                // A timeout while reading the sides starts the stop thread once.
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadWindowListIndex()");
                    ExceptionOrigine = "ThreadWindowListIndex()";
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException exe)
            {
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadWindowListIndex()");
                    ExceptionOrigine = "ThreadWindowListIndex()";
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Other failures are logged, and the cache may then hold a new entry text together
                // with an old exit text.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadWindowListIndex()");
            }

            finally
            {
                // Clears this worker's running flag on every path.
                mThreadmWindowListIndexIsAlive = false;
            }
        }

        /// <summary>
        /// Rereads the measured curve from the device and copies its X and Y vectors into DataX and
        /// DataY.
        /// </summary>
        private void ThreadReReadCurve()
        {
            try
            {
                // When the device is not connected, DataX and DataY keep their previous contents.
                if (mDevice.IsConnected)
                {
                    // The read must come first so the vectors below reflect the new curve. If it
                    // throws, neither field is assigned.
                    mDevice.Process.Curve.GetFromDevice();

                    // DataX and DataY are assigned one after the other, so code reading them
                    // between these two lines can see a new X vector beside the old Y vector.
                    DataX = mDevice.Process.Curve.VectorX;
                    DataY = mDevice.Process.Curve.VectorY;
                }
            }

            catch (SELDAVIK.Communication.Connection.TimeoutException exe)
            {
                // A timeout during the curve read starts the stop thread once and sets
                // TryToReconnect.
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadReReadCurve()");
                    ExceptionOrigine = "ThreadReReadCurve()";
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (System.Resources.MissingManifestResourceException exe)
            {
                if (mThreadNotAusSopIsAlive == false)
                {
                    mThreadNotAusSopIsAlive = true;
                    TryToReconnect = true;
                    MyLogging.MyLogging.LogMyState(exe, this.Name, "ThreadReReadCurve()");
                    ExceptionOrigine = "ThreadReReadCurve()";
                    mThreadNotAusStop = new System.Threading.Thread(new ThreadStart(ThreadNotAusStop));
                    mThreadNotAusStop.Name = "NotAus";
                    mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Other failures are logged, and the previous curve data stays in place.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadReReadCurve()");
            }

            finally
            {
                // Clears the curve worker's running flag whatever happened above.
                mThreadReReadCurveIsAlive = false;
            }
        }
        #endregion
    }

}
