/*
 * Shows two chosen measurement results from the connected device on a left and a right value
 * label, each with a caption, a unit and, for tolerance windows, a pass/fail background colour.
 * DrawResultPanel writes the captions and refreshes the cached window type of each chosen
 * tolerance window. UpdateResultPanel fetches the decimal formats on first use, lets
 * UpdateResultPanel2 read and format the figures into string and state fields, then copies those
 * strings and the colour into the labels. Each side is chosen by a result type (1 range window, 2
 * channels, 3 and up tolerance window number type minus 3) and a result value (0 none, 1–4 which
 * figure). The file also holds shared SDO definitions for file transfer and several parameterless
 * delegates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using CompactFramework.Utilities.Localization;

using SELDAVIK.MP85AToolkit;

using SELDAVIK.Common.Types;
using SELDAVIK.Communication;
using SELDAVIK.Communication.SDO;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormConnectionServoAndPLC : Form
    {
        #region SeriveControl

        #region labelResult

        /// <summary>
        /// Update ResultPanel for SERVO.
        /// </summary>
        private void UpdateResultPanel()
        {
                // While disconnected nothing is read or redrawn, so both labels keep their last
                // text, visibility and colour.
                if (mDevice1.IsConnected)
                {
                    // The X format string marks first use. Once UpdateDecimalPoint maps a count of
                    // 1–5 it is no longer null, and the device is not asked again. If the device
                    // reports another count it stays null, and the read repeats on every update.
                    if (mDecimalPointX2 == null)
                    {
                        UpdateDecimalPoint();
                    }

                    // The figures must be formatted before the labels are set, because the
                    // branches below only copy mlabelResultLeftValue/RightValue and the evaluation
                    // type and result fields that UpdateResultPanel2 fills.
                    UpdateResultPanel2();

                    #region LEFT_VALUE

                    // A result value of 0 or below means nothing is chosen for this side, so both
                    // the value label and its caption label are hidden.
                    if (mResultValueLeft >= 1)
                    {
                        ((Control)labelForceMax).Visible = true;
                        ((Control)labelForceMaxTxt).Visible = true;

                        // Range window: values 1–4 all copy the same prepared string, which
                        // UpdateResultPanel2 has already chosen as min X, max X, min Y or max Y.
                        // Other values leave the text as it was. Result type 2 matches neither
                        // branch here, so its label stays visible with the text it had before.
                        if (mResultTypeLeft == 1)
                        {
                            if (mResultValueLeft == 1)
                            {
                                ((Control)labelForceMax).Text = mlabelResultLeftValue;
                            }
                            if (mResultValueLeft == 2)
                            {
                                ((Control)labelForceMax).Text = mlabelResultLeftValue;
                            }
                            if (mResultValueLeft == 3)
                            {
                                ((Control)labelForceMax).Text = mlabelResultLeftValue;
                            }
                            if (mResultValueLeft == 4)
                            {
                                ((Control)labelForceMax).Text = mlabelResultLeftValue;
                            }
                        }
                        else if (mResultTypeLeft >= 3 && mWindowType[mResultTypeLeft - 3] == WindowTypes.TOLERANCE)
                        {
                            // The window type is read from the mWindowType cache that
                            // DrawResultPanel fills, at index type minus 3 (type 3 is window 0,
                            // type 4 is window 1). The result is tested as flags: any state
                            // containing the OK bit turns green, exactly None is white, and every
                            // other state is red.
                            if ((mResultStateResultPanelLeft & SELDAVIK.MP85AToolkit.Window.enResult.OK) == SELDAVIK.MP85AToolkit.Window.enResult.OK)
                            {
                                labelForceMax.BackColor = Color.Green;
                            }
                            else if (mResultStateResultPanelLeft == SELDAVIK.MP85AToolkit.Window.enResult.None)
                            {
                                labelForceMax.BackColor = Color.White;
                            }
                            else
                            {
                                labelForceMax.BackColor = Color.Red;
                            }
                            // TRACKED windows offer two figures, 1 for mean X and 2 for mean Y,
                            // and other values keep the old text. An evaluation type that is
                            // neither TRACKED nor XY changes only the colour.
                            if (mEvaluationTypeResultPanelLeft == SELDAVIK.MP85AToolkit.Window.enEvaluationType.TRACKED)
                            {
                                if (mResultValueLeft == 1)
                                {
                                    ((Control)labelForceMax).Text = mlabelResultLeftValue;
                                }
                                if (mResultValueLeft == 2)
                                {
                                    ((Control)labelForceMax).Text = mlabelResultLeftValue;
                                }
                            }
                            else if (mEvaluationTypeResultPanelLeft == SELDAVIK.MP85AToolkit.Window.enEvaluationType.XY)
                            {
                                // XY windows use the range window's numbering: 1 min X, 2 max X, 3
                                // min Y, 4 max Y.
                                if (mResultValueLeft == 1)
                                {
                                    ((Control)labelForceMax).Text = mlabelResultLeftValue;
                                }
                                if (mResultValueLeft == 2)
                                {
                                    ((Control)labelForceMax).Text = mlabelResultLeftValue;
                                }
                                if (mResultValueLeft == 3)
                                {
                                    ((Control)labelForceMax).Text = mlabelResultLeftValue;
                                }
                                if (mResultValueLeft == 4)
                                {
                                    ((Control)labelForceMax).Text = mlabelResultLeftValue;
                                }
                            }

                        }

                        // Text of 14 or more characters is replaced by the localized "no_point"
                        // string. For example, "12.35 N" (7 characters) stays, while "123456789.00
                        // kN" (15) is replaced. The check also applies to text kept from an
                        // earlier update.
                        if (((Control)labelForceMax).Text.Length >= 14)
                        {
                            ((Control)labelForceMax).Text = ResourceManager.Instance.GetString("no_point");
                        }
                    }
                    else
                    {
                        ((Control)labelForceMax).Visible = false;
                        ((Control)labelForceMaxTxt).Visible = false;
                    }
                    #endregion LEFT_VALUE


                    #region RIGHT_VALUE

                    // Same rules as the left side, applied to labelForceMin and its caption with
                    // the right-side fields. The two sides are independent, so both may show the
                    // same figure.
                    if (mResultValueRight >= 1)
                    {
                        ((Control)labelForceMin).Visible = true;
                        ((Control)labelForceMinTxt).Visible = true;

                        if (mResultTypeRight == 1)
                        {
                            if (mResultValueRight == 1)
                            {
                                ((Control)labelForceMin).Text = mlabelResultRightValue;
                            }
                            if (mResultValueRight == 2)
                            {
                                ((Control)labelForceMin).Text = mlabelResultRightValue;
                            }
                            if (mResultValueRight == 3)
                            {
                                ((Control)labelForceMin).Text = mlabelResultRightValue;
                            }
                            if (mResultValueRight == 4)
                            {
                                ((Control)labelForceMin).Text = mlabelResultRightValue;
                            }
                        }
                        else if (mResultTypeRight >= 3 && mWindowType[mResultTypeRight - 3] == WindowTypes.TOLERANCE)
                        {
                            // Same colouring as the left: OK bit present gives green, None gives
                            // white, anything else red.
                            if ((mResultStateResultPanelRight & SELDAVIK.MP85AToolkit.Window.enResult.OK) == SELDAVIK.MP85AToolkit.Window.enResult.OK)
                            {
                                labelForceMin.BackColor = Color.Green;
                            }
                            else if (mResultStateResultPanelRight == SELDAVIK.MP85AToolkit.Window.enResult.None)
                            {
                                labelForceMin.BackColor = Color.White;
                            }
                            else
                            {
                                labelForceMin.BackColor = Color.Red;
                            }
                            // TRACKED again allows only values 1 and 2 (mean X, mean Y).
                            if (mEvaluationTypeResultPanelRight == SELDAVIK.MP85AToolkit.Window.enEvaluationType.TRACKED)
                            {
                                if (mResultValueRight == 1)
                                {
                                    ((Control)labelForceMin).Text = mlabelResultRightValue;
                                }
                                if (mResultValueRight == 2)
                                {
                                    ((Control)labelForceMin).Text = mlabelResultRightValue;
                                }
                            }
                            else if (mEvaluationTypeResultPanelRight == SELDAVIK.MP85AToolkit.Window.enEvaluationType.XY)
                            {
                                if (mResultValueRight == 1)
                                {
                                    ((Control)labelForceMin).Text = mlabelResultRightValue;
                                }
                                if (mResultValueRight == 2)
                                {
                                    ((Control)labelForceMin).Text = mlabelResultRightValue;
                                }
                                if (mResultValueRight == 3)
                                {
                                    ((Control)labelForceMin).Text = mlabelResultRightValue;
                                }
                                if (mResultValueRight == 4)
                                {
                                    ((Control)labelForceMin).Text = mlabelResultRightValue;
                                }
                            }

                        }
                        // Same 14-character limit as the left value label.
                        if (((Control)labelForceMin).Text.Length >= 14)
                        {
                            ((Control)labelForceMin).Text = ResourceManager.Instance.GetString("no_point");
                        }
                    }
                    else
                    {
                        ((Control)labelForceMin).Visible = false;
                        ((Control)labelForceMinTxt).Visible = false;
                    }

                    #endregion RIGHT_VALUE
                }
        }
                /// <summary>
        /// Update ResultPanel2.
        /// </summary>
        private void UpdateResultPanel2()
        {
            // Any failure while reading from the device is caught below. Fields assigned before
            // the failing read keep their new values and the rest keep their earlier ones, so the
            // labels show the last figures that were read.
            try
            {
                #region LEFT_VALUE

                // Same selection as in UpdateResultPanel, but here the figures are read from the
                // device's evaluation and formatted into strings.
                if (mResultValueLeft >= 1)
                {
                    if (mResultTypeLeft == 1)
                    {
                        if (mResultValueLeft == 1)
                        {
                            // MinX is a point, and only its X coordinate is shown. X figures use
                            // the X decimal format and the X channel unit, joined by one space.
                            // Example: an X of 2.5 with format "0.000" and unit "mm" gives "2.500
                            // mm".
                            mlabelResultLeftValue = mDevice1.Evaluation.RangeWindow.MinX.X.ToString(mDecimalPointX2) + " " + mDevice1.ChannelX.Scaling.PhysicalUnit.ToString();
                        }
                        else if (mResultValueLeft == 2)
                        {
                            mlabelResultLeftValue = mDevice1.Evaluation.RangeWindow.MaxX.X.ToString(mDecimalPointX2) + " " + mDevice1.ChannelX.Scaling.PhysicalUnit.ToString();
                        }
                        else if (mResultValueLeft == 3)
                        {
                            // Y figures use the Y format and the Y channel unit. Example: 12.3456
                            // with "0.00" rounds to "12.35", followed by a space and the unit.
                            mlabelResultLeftValue = mDevice1.Evaluation.RangeWindow.MinY.Y.ToString(mDecimalPointY2) + " " + mDevice1.ChannelY.Scaling.PhysicalUnit.ToString();
                        }
                        else if (mResultValueLeft == 4)
                        {
                            mlabelResultLeftValue = mDevice1.Evaluation.RangeWindow.MaxY.Y.ToString(mDecimalPointY2) + " " + mDevice1.ChannelY.Scaling.PhysicalUnit.ToString();
                        }

                    }
                    else if (mResultTypeLeft >= 3 && mWindowType[mResultTypeLeft - 3] == WindowTypes.TOLERANCE)
                    {

                        // The evaluation type and result are kept in fields because
                        // UpdateResultPanel uses them after this method returns, to choose the
                        // text branch and the background colour.
                        mEvaluationTypeResultPanelLeft = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].EvaluationType;
                        mResultStateResultPanelLeft = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].Result;


                        if (mEvaluationTypeResultPanelLeft == SELDAVIK.MP85AToolkit.Window.enEvaluationType.TRACKED)
                        {
                            if (mResultValueLeft == 1)
                            {
                                // Tracked windows give mean values as plain numbers rather than
                                // points, formatted with the X or Y precision.
                                mlabelResultLeftValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].MeanX.ToString(mDecimalPointX2) + " " + mDevice1.ChannelX.Scaling.PhysicalUnit.ToString();
                            }
                            else if (mResultValueLeft == 2)
                            {
                                mlabelResultLeftValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].MeanY.ToString(mDecimalPointY2) + " " + mDevice1.ChannelY.Scaling.PhysicalUnit.ToString();
                            }
                        }
                        else if (mEvaluationTypeResultPanelLeft == SELDAVIK.MP85AToolkit.Window.enEvaluationType.XY)
                        {
                            if (mResultValueLeft == 1)
                            {
                                // For XY windows the min and max entries are points, read the same
                                // way as the range window's.
                                mlabelResultLeftValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].MinX.X.ToString(mDecimalPointX2) + " " + mDevice1.ChannelX.Scaling.PhysicalUnit.ToString();
                            }
                            else if (mResultValueLeft == 2)
                            {
                                mlabelResultLeftValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].MaxX.X.ToString(mDecimalPointX2) + " " + mDevice1.ChannelX.Scaling.PhysicalUnit.ToString();
                            }
                            else if (mResultValueLeft == 3)
                            {
                                mlabelResultLeftValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].MinY.Y.ToString(mDecimalPointY2) + " " + mDevice1.ChannelY.Scaling.PhysicalUnit.ToString();
                            }
                            else if (mResultValueLeft == 4)
                            {
                                mlabelResultLeftValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].MaxY.Y.ToString(mDecimalPointY2) + " " + mDevice1.ChannelY.Scaling.PhysicalUnit.ToString();
                            }
                        }
                    }
                }

                #endregion LEFT_VALUE

                #region RIGHT_VALUE

                // Mirrors the left side, filling mlabelResultRightValue and the right-side
                // evaluation type and result from the same device sources.
                if (mResultValueRight >= 1)
                {
                    if (mResultTypeRight == 1)
                    {
                        if (mResultValueRight == 1)
                        {
                            mlabelResultRightValue = mDevice1.Evaluation.RangeWindow.MinX.X.ToString(mDecimalPointX2) + " " + mDevice1.ChannelX.Scaling.PhysicalUnit.ToString();
                        }
                        else if (mResultValueRight == 2)
                        {
                            mlabelResultRightValue = mDevice1.Evaluation.RangeWindow.MaxX.X.ToString(mDecimalPointX2) + " " + mDevice1.ChannelX.Scaling.PhysicalUnit.ToString();
                        }
                        else if (mResultValueRight == 3)
                        {
                            mlabelResultRightValue = mDevice1.Evaluation.RangeWindow.MinY.Y.ToString(mDecimalPointY2) + " " + mDevice1.ChannelY.Scaling.PhysicalUnit.ToString();
                        }
                        else if (mResultValueRight == 4)
                        {
                            mlabelResultRightValue = mDevice1.Evaluation.RangeWindow.MaxY.Y.ToString(mDecimalPointY2) + " " + mDevice1.ChannelY.Scaling.PhysicalUnit.ToString();
                        }

                    }
                    else if (mResultTypeRight >= 3 && mWindowType[mResultTypeRight - 3] == WindowTypes.TOLERANCE)
                    {
                        // Stored for the right label's text branch and colour in
                        // UpdateResultPanel.
                        mEvaluationTypeResultPanelRight = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].EvaluationType;
                        mResultStateResultPanelRight = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].Result;

                        if (mEvaluationTypeResultPanelRight == SELDAVIK.MP85AToolkit.Window.enEvaluationType.TRACKED)
                        {
                            if (mResultValueRight == 1)
                            {
                                mlabelResultRightValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].MeanX.ToString(mDecimalPointX2) + " " + mDevice1.ChannelX.Scaling.PhysicalUnit.ToString();
                            }
                            else if (mResultValueRight == 2)
                            {
                                mlabelResultRightValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].MeanY.ToString(mDecimalPointY2) + " " + mDevice1.ChannelY.Scaling.PhysicalUnit.ToString();
                            }
                        }
                        else if (mEvaluationTypeResultPanelRight == SELDAVIK.MP85AToolkit.Window.enEvaluationType.XY)
                        {
                            if (mResultValueRight == 1)
                            {
                                mlabelResultRightValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].MinX.X.ToString(mDecimalPointX2) + " " + mDevice1.ChannelX.Scaling.PhysicalUnit.ToString();
                            }
                            else if (mResultValueRight == 2)
                            {
                                mlabelResultRightValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].MaxX.X.ToString(mDecimalPointX2) + " " + mDevice1.ChannelX.Scaling.PhysicalUnit.ToString();
                            }
                            else if (mResultValueRight == 3)
                            {
                                mlabelResultRightValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].MinY.Y.ToString(mDecimalPointY2) + " " + mDevice1.ChannelY.Scaling.PhysicalUnit.ToString();
                            }
                            else if (mResultValueRight == 4)
                            {
                                mlabelResultRightValue = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].MaxY.Y.ToString(mDecimalPointY2) + " " + mDevice1.ChannelY.Scaling.PhysicalUnit.ToString();
                            }
                        }
                    }
                }

                #endregion RIGHT_VALUE
            }
            catch (Exception ex)
            {
                // The exception is logged with the form's name and a method label, then the method
                // ends without rethrowing, so UpdateResultPanel still copies whatever strings are
                // present.
                MyLogging.MyLogging.LogMyState(ex, ((Control)this).Name, "UpdateResultPanel()");
                return;
            }
        }
        /// <summary>
        /// Draw result panel.
        /// </summary>
        private void DrawResultPanel()
        {
            // Sets only the caption labels; value text and colours are left to UpdateResultPanel.
            // Because it also refreshes mWindowType, it has to run before UpdateResultPanel
            // whenever the chosen window or its type may have changed.
            try
            {
                SELDAVIK.MP85AToolkit.Window.enEvaluationType enEvaluationTypeLEFT;
                SELDAVIK.MP85AToolkit.Window.enEvaluationType enEvaluationTypeRIGHT;

                #region LEFT

                // Types 3 and up select tolerance window number type minus 3. Its window type is
                // read from the device and cached in mWindowType for UpdateResultPanel.
                if (mResultTypeLeft >= 3)
                {
                    mWindowType[mResultTypeLeft - 3] = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].WindowType;


                    // Captions take the form "Name (figure) :", with the window's own name and a
                    // localized figure name. Value 0 gives "(none)".
                    if (mWindowType[mResultTypeLeft - 3] == WindowTypes.TOLERANCE)
                    {
                        enEvaluationTypeLEFT = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].EvaluationType;
                        if (enEvaluationTypeLEFT == SELDAVIK.MP85AToolkit.Window.enEvaluationType.TRACKED)
                        {
                            // Tracked captions name the mean figures, numbered as in
                            // UpdateResultPanel2 (1 mean X, 2 mean Y).
                            if (mResultValueLeft == 0)
                            {
                                labelForceMaxTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].Name + " (" + ResourceManager.Instance.GetString("none") + ") :";
                            }
                            else if (mResultValueLeft == 1)
                            {
                                labelForceMaxTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].Name + " (" + ResourceManager.Instance.GetString("MeanX") + ") :";
                            }
                            else if (mResultValueLeft == 2)
                            {
                                labelForceMaxTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].Name + " (" + ResourceManager.Instance.GetString("MeanY") + ") :";
                            }
                        }
                        else if (enEvaluationTypeLEFT == SELDAVIK.MP85AToolkit.Window.enEvaluationType.XY)
                        {
                            // XY captions follow the 1–4 numbering min X, max X, min Y, max Y.
                            if (mResultValueLeft == 0)
                            {
                                labelForceMaxTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].Name + " (" + ResourceManager.Instance.GetString("none") + ") :";
                            }
                            else if (mResultValueLeft == 1)
                            {
                                labelForceMaxTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].Name + " (" + ResourceManager.Instance.GetString("MinX") + ") :";
                            }
                            else if (mResultValueLeft == 2)
                            {
                                labelForceMaxTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].Name + " (" + ResourceManager.Instance.GetString("MaxX") + ") :";
                            }
                            else if (mResultValueLeft == 3)
                            {
                                labelForceMaxTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].Name + " (" + ResourceManager.Instance.GetString("MinY") + ") :";
                            }
                            else if (mResultValueLeft == 4)
                            {
                                labelForceMaxTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeLeft - 3].Name + " (" + ResourceManager.Instance.GetString("MaxY") + ") :";
                            }
                        }
                    }
                    else
                    {
                        // A window that is not a tolerance window gets an empty caption, and
                        // UpdateResultPanel gives its value label neither text nor colour.
                        labelForceMaxTxt.Text = "";
                    }
                }
                else
                {
                    // Type 2 shows a channel: 1 captions with the X channel's name and 2 with the
                    // Y channel's name. Value 0 gives the plain "none" text without a colon.
                    if (mResultTypeLeft == 2)
                    {
                        if (mResultValueLeft == 0)
                        {
                            labelForceMaxTxt.Text = ResourceManager.Instance.GetString("none");
                        }
                        else if (mResultValueLeft == 1)
                        {
                            labelForceMaxTxt.Text = mDevice1.ChannelX.Name + " :";
                        }
                        else if (mResultValueLeft == 2)
                        {
                            labelForceMaxTxt.Text = mDevice1.ChannelY.Name + " :";
                        }
                    }
                    else if (mResultTypeLeft == 1)
                    {
                        // Type 1 uses the localized "RangeWindow" label with the same 0–4
                        // numbering as XY windows.
                        if (mResultValueLeft == 0)
                        {
                            labelForceMaxTxt.Text = ResourceManager.Instance.GetString("RangeWindow") + " (" + ResourceManager.Instance.GetString("none") + ") :";
                        }
                        else if (mResultValueLeft == 1)
                        {
                            labelForceMaxTxt.Text = ResourceManager.Instance.GetString("RangeWindow") + " (" + ResourceManager.Instance.GetString("MinX") + ") :";
                        }
                        else if (mResultValueLeft == 2)
                        {
                            labelForceMaxTxt.Text = ResourceManager.Instance.GetString("RangeWindow") + " (" + ResourceManager.Instance.GetString("MaxX") + ") :";
                        }
                        else if (mResultValueLeft == 3)
                        {
                            labelForceMaxTxt.Text = ResourceManager.Instance.GetString("RangeWindow") + " (" + ResourceManager.Instance.GetString("MinY") + ") :";
                        }
                        else if (mResultValueLeft == 4)
                        {
                            labelForceMaxTxt.Text = ResourceManager.Instance.GetString("RangeWindow") + " (" + ResourceManager.Instance.GetString("MaxY") + ") :";
                        }
                    }
                    else
                    {
                        // Any other type, including 0, means nothing is chosen.
                        labelForceMaxTxt.Text = ResourceManager.Instance.GetString("none");
                    }
                }
                #endregion LEFT

                #region RIGHT

                // Mirrors the left caption logic for labelForceMinTxt, including the refresh of
                // the cached window type.
                if (mResultTypeRight >= 3)
                {
                    mWindowType[mResultTypeRight - 3] = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].WindowType;


                    if (mWindowType[mResultTypeRight - 3] == WindowTypes.TOLERANCE)
                    {
                        enEvaluationTypeRIGHT = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].EvaluationType;
                        if (enEvaluationTypeRIGHT == SELDAVIK.MP85AToolkit.Window.enEvaluationType.TRACKED)
                        {
                            if (mResultValueRight == 0)
                            {
                                labelForceMinTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].Name + " (" + ResourceManager.Instance.GetString("none") + ") :";
                            }
                            else if (mResultValueRight == 1)
                            {
                                labelForceMinTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].Name + " (" + ResourceManager.Instance.GetString("MeanX") + ") :";
                            }
                            else if (mResultValueRight == 2)
                            {
                                labelForceMinTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].Name + " (" + ResourceManager.Instance.GetString("MeanY") + ") :";
                            }
                        }
                        else if (enEvaluationTypeRIGHT == SELDAVIK.MP85AToolkit.Window.enEvaluationType.XY)
                        {
                            if (mResultValueRight == 0)
                            {
                                labelForceMinTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].Name + " (" + ResourceManager.Instance.GetString("none") + ") :";
                            }
                            else if (mResultValueRight == 1)
                            {
                                labelForceMinTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].Name + " (" + ResourceManager.Instance.GetString("MinX") + ") :";
                            }
                            else if (mResultValueRight == 2)
                            {
                                labelForceMinTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].Name + " (" + ResourceManager.Instance.GetString("MaxX") + ") :";
                            }
                            else if (mResultValueRight == 3)
                            {
                                labelForceMinTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].Name + " (" + ResourceManager.Instance.GetString("MinY") + ") :";
                            }
                            else if (mResultValueRight == 4)
                            {
                                labelForceMinTxt.Text = mDevice1.Evaluation.ToleranceWindows[mResultTypeRight - 3].Name + " (" + ResourceManager.Instance.GetString("MaxY") + ") :";
                            }
                        }
                    }
                    else
                    {
                        labelForceMinTxt.Text = "";
                    }
                }
                else
                {
                    // Channel captions for the right side, as on the left.
                    if (mResultTypeRight == 2)
                    {
                        if (mResultValueRight == 0)
                        {
                            labelForceMinTxt.Text = ResourceManager.Instance.GetString("none");
                        }
                        else if (mResultValueRight == 1)
                        {
                            labelForceMinTxt.Text = mDevice1.ChannelX.Name + " :";
                        }
                        else if (mResultValueRight == 2)
                        {
                            labelForceMinTxt.Text = mDevice1.ChannelY.Name + " :";
                        }
                    }
                    else if (mResultTypeRight == 1)
                    {
                        // Range window captions for the right side, as on the left.
                        if (mResultValueRight == 0)
                        {
                            labelForceMinTxt.Text = ResourceManager.Instance.GetString("RangeWindow") + " (" + ResourceManager.Instance.GetString("none") + ") :";
                        }
                        else if (mResultValueRight == 1)
                        {
                            labelForceMinTxt.Text = ResourceManager.Instance.GetString("RangeWindow") + " (" + ResourceManager.Instance.GetString("MinX") + ") :";
                        }
                        else if (mResultValueRight == 2)
                        {
                            labelForceMinTxt.Text = ResourceManager.Instance.GetString("RangeWindow") + " (" + ResourceManager.Instance.GetString("MaxX") + ") :";
                        }
                        else if (mResultValueRight == 3)
                        {
                            labelForceMinTxt.Text = ResourceManager.Instance.GetString("RangeWindow") + " (" + ResourceManager.Instance.GetString("MinY") + ") :";
                        }
                        else if (mResultValueRight == 4)
                        {
                            labelForceMinTxt.Text = ResourceManager.Instance.GetString("RangeWindow") + " (" + ResourceManager.Instance.GetString("MaxY") + ") :";
                        }
                    }
                    else
                    {
                        labelForceMinTxt.Text = ResourceManager.Instance.GetString("none");
                    }
                }
                #endregion RIGHT

            }
            catch (Exception ex)
            {
                // Captions written before the failure stay, and the rest keep their previous text.
                MyLogging.MyLogging.LogMyState(ex, ((Control)this).Name, "DrawResultPanel()");
            }
        }
#endregion labelResult

        #region DecimalPoint

        /// <summary>
        /// Update Decimal Point.
        /// </summary>
        private void UpdateDecimalPoint()
        {
            // While disconnected the format strings stay as they are.
            if (mDevice1.IsConnected)
            {
                // The counts DecimalPointX2/Y2 are refreshed first. If that read fails, the counts
                // from the previous read are mapped again.
                UpdateDecimalPoint2();

                // Maps a count of decimal places to a custom numeric format with that many fixed
                // digits after the point. For example, 3 gives "0.000", so 2.5 prints as "2.500"
                // and 0.04 as "0.040". Counts outside 1–5 leave the format unchanged, which is
                // still null on first use.
                if (DecimalPointX2 == 1)
                {
                    mDecimalPointX2 = "0.0";
                }
                if (DecimalPointX2 == 2)
                {
                    mDecimalPointX2 = "0.00";
                }
                if (DecimalPointX2 == 3)
                {
                    mDecimalPointX2 = "0.000";
                }
                if (DecimalPointX2 == 4)
                {
                    mDecimalPointX2 = "0.0000";
                }
                if (DecimalPointX2 == 5)
                {
                    mDecimalPointX2 = "0.00000";
                }

                // Y uses the same mapping independently, so X and Y figures may show different
                // precision.
                if (DecimalPointY2 == 1)
                {
                    mDecimalPointY2 = "0.0";
                }
                if (DecimalPointY2 == 2)
                {
                    mDecimalPointY2 = "0.00";
                }
                if (DecimalPointY2 == 3)
                {
                    mDecimalPointY2 = "0.000";
                }
                if (DecimalPointY2 == 4)
                {
                    mDecimalPointY2 = "0.0000";
                }
                if (DecimalPointY2 == 5)
                {
                    mDecimalPointY2 = "0.00000";
                }

            }
        }

        /// <summary>
        /// Update Decimal Point2.
        /// </summary>
        private void UpdateDecimalPoint2()
        {
            // Reads the two decimal-place settings from the device. A failure is logged, and the
            // old DecimalPointX2/Y2 values remain.
            try
            {
                // The definitions are rebuilt on every call. X and Y share the first argument and
                // differ in the second: 1 for X, 2 for Y.
                SDO_DecimalPointX2 = new DefinitionUInt16(8480, 1, Access.RW);
                SDO_DecimalPointY2 = new DefinitionUInt16(8480, 2, Access.RW);

                // Each ReadSDO is a separate request over mDevice1's connection. If the second
                // read throws, X is already updated while Y keeps its old count.
                DecimalPointX2 = mDevice1.Connection.ReadSDO(SDO_DecimalPointX2);
                DecimalPointY2 = mDevice1.Connection.ReadSDO(SDO_DecimalPointY2);
            }
            catch (Exception ex)
            {
                MyLogging.MyLogging.LogMyState(ex, ((Control)this).Name, "UpdateDecimalPoint2()");
                return;
            }
        }
        #endregion DecimalPoint

        /// <summary>
        /// Shared transfer definitions, all built on the same first argument except
        /// SDO_TRANSFER_INIT. The access flag of each marks it as read-only, write-only or
        /// read/write.
        /// </summary>
        public static readonly SELDAVIK.Communication.SDO.DefinitionString SDO_TRANSFER_FILENAME = new SELDAVIK.Communication.SDO.DefinitionString(10266, 4, Access.R, 31);

        public static readonly SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_TRANSFER_LENGTH = new SELDAVIK.Communication.SDO.DefinitionUInt16(10266, 1, Access.RW);

        public static readonly SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_TRANSFER_FILEACTION = new SELDAVIK.Communication.SDO.DefinitionUInt16(10266, 3, Access.R);

        public static readonly SELDAVIK.Communication.SDO.DefinitionString SDO_DATASUBDIR = new SELDAVIK.Communication.SDO.DefinitionString(10266, 6, Access.R, 31);

        /// <summary>
        /// SDO_PARTID and SDO_PARTID_V1 address the same entry and differ only in the last
        /// argument, 59 against 30.
        /// </summary>
        public static readonly SELDAVIK.Communication.SDO.DefinitionString SDO_PARTID = new SELDAVIK.Communication.SDO.DefinitionString(10266, 5, Access.R, 59);

        public static readonly SELDAVIK.Communication.SDO.DefinitionString SDO_PARTID_V1 = new SELDAVIK.Communication.SDO.DefinitionString(10266, 5, Access.R, 30);

        public static readonly SELDAVIK.Communication.SDO.DefinitionString SDO_TRANSFER_DATA = new SELDAVIK.Communication.SDO.DefinitionString(10266, 2, Access.R, 0);

        /// <summary>
        /// The only write-only definition here, with its own first argument and a second argument
        /// of 0.
        /// </summary>
        public static readonly SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_TRANSFER_INIT = new SELDAVIK.Communication.SDO.DefinitionUInt16(10246, 0, Access.W);

        /// <summary>
        /// These parameterless delegate types fit Control.Invoke, which runs a method on the thread
        /// that owns the form's controls.
        /// </summary>
        private delegate void ClearDynValueDelegate();

        private delegate void DebugInLine();

        private delegate void StopAutoModeDelegate();

        private delegate void UpdateCurveDelegate();

        private delegate void UpdateCurveTimeDelegate();

        private delegate void UpdateInputData();

        private delegate void UpdateOutputData();

        private delegate void UpdatePLCinfo();

        private delegate void UpdateValueDelegate();

        private delegate void UpdateZoomDelegate();
        #endregion SeriveControl
    }
}
