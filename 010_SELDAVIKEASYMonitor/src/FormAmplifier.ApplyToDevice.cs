/*
 * Copies the values held in the form's members (texts as strings, combo selections as integer
 * indexes) into mDevice's two channel objects, and writes the decimal-place settings straight to
 * the device as SDOs. It also guards the save button with a check that the device's current
 * parameter number still matches OriginalProgrammNumber. ThreadApplyAmplifier runs as a thread
 * body and clears mThreadApplyAmplifierIsAlive when it ends, so the next apply can start.
 * buttonSave_Click runs on the UI thread: it starts ThreadCurrentParameter and then
 * ThreadButtonSaveAmplifier, joining each before it goes on, so the comparison sees a fresh
 * parameter number and the buttons return only after saving ends. Both methods share frmParent's
 * Process_Bit, wait cursor and emergency-stop thread state.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using Renvaren.Controls.OutlookControls;

using SELDAVIK.Communication.SDO;
using SELDAVIK.MP85AToolkit;
using SELDAVIK.Communication.Connection;
using MyMessageBox;
using MyLogging;
using ClickableTextBox;


namespace SELDAVIK.EASYMonitor
{
    public partial class FormAmplifier : System.Windows.Forms.Form
    {
        /// <summary>
        /// Thread body for applying the edited settings. The finally block clears
        /// mThreadApplyAmplifierIsAlive on every exit path, so a flag raised before this thread
        /// starts always drops again, whether the method completes, times out or fails on a bad
        /// number.
        /// </summary>
        private void ThreadApplyAmplifier()
        {
            try
            {
                // Raised before any device access. This method never lowers it; buttonSave_Click
                // sets the same flag around its save and clears it afterwards.
                frmParent.Process_Bit = true;

                // float.Parse uses the current culture, so the decimal separator in the text must
                // match the regional settings. An empty or malformed string throws
                // FormatException, which falls through to the general catch, where it is logged
                // and shown to the user.
                // Every assignment made before the failing parse stays in mDevice, so a bad entry
                // late in the sequence leaves the earlier settings applied and the later ones
                // unchanged.
                mDevice.ChannelX.ZeroValue = float.Parse(mclickableTextZeroX);
                mDevice.ChannelY.ZeroValue = float.Parse(mclickableTextBoxZeroY);

                // Both calibration methods reuse the same four text fields. In two-point mode the
                // "formatted" text is a point's physical value (Y) and the "unformatted" text its
                // electrical value (X). Example: electrical 0 → physical 0 and electrical 2 →
                // physical 500 give X1=0, Y1=0, X2=2, Y2=500.
                if (CalibMethodeX_2points)
                {
                    mDevice.ChannelX.Scaling.Y1 = float.Parse(mclickableTextBoxPTX1formatted);
                    mDevice.ChannelX.Scaling.X1 = float.Parse(mclickableTextBoxPTX1unformatted);

                    mDevice.ChannelX.Scaling.Y2 = float.Parse(mclickableTextBoxPTX2formatted);
                    mDevice.ChannelX.Scaling.X2 = float.Parse(mclickableTextBoxPTX2unformatted);
                }
                else
                {
                    // In the other mode the same four texts fill NullPhysical/NullElectrical from
                    // the first pair and RangePhysical/RangeElectrical from the second pair. The
                    // X1/Y1/X2/Y2 properties are not assigned on this path.
                    mDevice.ChannelX.Scaling.NullPhysical = float.Parse(mclickableTextBoxPTX1formatted);
                    mDevice.ChannelX.Scaling.NullElectrical = float.Parse(mclickableTextBoxPTX1unformatted);

                    mDevice.ChannelX.Scaling.RangePhysical = float.Parse(mclickableTextBoxPTX2formatted);
                    mDevice.ChannelX.Scaling.RangeElectrical = float.Parse(mclickableTextBoxPTX2unformatted);
                }

                // Channel Y picks its method from its own flag, so the two channels may be
                // calibrated by different methods in one apply.
                if (CalibMethodeY_2points)
                {
                    mDevice.ChannelY.Scaling.Y1 = float.Parse(mclickableTextBoxPTY1formatted);
                    mDevice.ChannelY.Scaling.X1 = float.Parse(mclickableTextBoxPTY1unformatted);

                    mDevice.ChannelY.Scaling.Y2 = float.Parse(mclickableTextBoxPTY2formatted);
                    mDevice.ChannelY.Scaling.X2 = float.Parse(mclickableTextBoxPTY2unformatted);
                }
                else
                {
                    mDevice.ChannelY.Scaling.NullPhysical = float.Parse(mclickableTextBoxPTY1formatted);
                    mDevice.ChannelY.Scaling.NullElectrical = float.Parse(mclickableTextBoxPTY1unformatted);

                    mDevice.ChannelY.Scaling.RangePhysical = float.Parse(mclickableTextBoxPTY2formatted);
                    mDevice.ChannelY.Scaling.RangeElectrical = float.Parse(mclickableTextBoxPTY2unformatted);
                }

                #region transducer type

                // The raw indexes 0..7 are tied to this order of sensor types. The later blocks
                // test the same raw indexes: 5 for COUNTER, 6 for SSI and 0..3 for the bridge,
                // potentiometer and LVDT types. Reordering this switch therefore also means
                // changing those checks. An index outside 0..7, such as -1, matches no case and
                // leaves the channel's previous sensor type in place.
                switch (mcomboBoxTransducerTypeX)
                {
                    case 0:
                        mDevice.ChannelX.SensorType = SensorTypes.FULLBRIDGE;
                        break;
                    case 1:
                        mDevice.ChannelX.SensorType = SensorTypes.HALFBRIDGE;
                        break;
                    case 2:
                        mDevice.ChannelX.SensorType = SensorTypes.POTI;
                        break;
                    case 3:
                        mDevice.ChannelX.SensorType = SensorTypes.LVDT;
                        break;
                    case 4:
                        mDevice.ChannelX.SensorType = SensorTypes.DC10V;
                        break;
                    case 5:
                        mDevice.ChannelX.SensorType = SensorTypes.COUNTER;
                        break;
                    case 6:
                        mDevice.ChannelX.SensorType = SensorTypes.SSI;
                        break;
                    case 7:
                        mDevice.ChannelX.SensorType = SensorTypes.TIME;
                        break;
                }
                // Same index-to-sensor-type table for channel Y, kept entry for entry in step with
                // the X switch above.
                switch (mcomboBoxTransducerTypeY)
                {
                    case 0:
                        mDevice.ChannelY.SensorType = SensorTypes.FULLBRIDGE;
                        break;
                    case 1:
                        mDevice.ChannelY.SensorType = SensorTypes.HALFBRIDGE;
                        break;
                    case 2:
                        mDevice.ChannelY.SensorType = SensorTypes.POTI;
                        break;
                    case 3:
                        mDevice.ChannelY.SensorType = SensorTypes.LVDT;
                        break;
                    case 4:
                        mDevice.ChannelY.SensorType = SensorTypes.DC10V;
                        break;
                    case 5:
                        mDevice.ChannelY.SensorType = SensorTypes.COUNTER;
                        break;
                    case 6:
                        mDevice.ChannelY.SensorType = SensorTypes.SSI;
                        break;
                    case 7:
                        mDevice.ChannelY.SensorType = SensorTypes.TIME;
                        break;
                }

                #endregion

                #region turn direction, zero index

                // Turn direction and zero index are written only when the channel's type index is
                // 5 (COUNTER); for every other type the channel keeps whatever values it had. For
                // both settings index 0 maps to ON and 1 to OFF, and any other index changes
                // nothing.
                if (mcomboBoxTransducerTypeX == 5)
                {
                    switch (mcomboBoxTurnDirectionX)
                    {
                        case 0:
                            mDevice.ChannelX.TurnDirection = TurnDirection.ON;
                            break;
                        case 1:
                            mDevice.ChannelX.TurnDirection = TurnDirection.OFF;
                            break;
                    }

                    switch (mcomboBoxZeroIndexX)
                    {
                        case 0:
                            mDevice.ChannelX.ZeroIndex = ZeroIndex.ON;
                            break;
                        case 1:
                            mDevice.ChannelX.ZeroIndex = ZeroIndex.OFF;
                            break;
                    }
                }
                // Channel Y follows the same counter-only rule, checked against its own type
                // index, so X and Y are handled independently.
                if (mcomboBoxTransducerTypeY == 5)
                {
                    switch (mcomboBoxTurnDirectionY)
                    {
                        case 0:
                            mDevice.ChannelY.TurnDirection = TurnDirection.ON;
                            break;
                        case 1:
                            mDevice.ChannelY.TurnDirection = TurnDirection.OFF;
                            break;
                    }

                    switch (mcomboBoxZeroIndexY)
                    {
                        case 0:
                            mDevice.ChannelY.ZeroIndex = ZeroIndex.ON;
                            break;
                        case 1:
                            mDevice.ChannelY.ZeroIndex = ZeroIndex.OFF;
                            break;
                    }
                }

                #endregion

                #region measuring range

                // The electrical range is set only for type indexes 0..3 (FULLBRIDGE, HALFBRIDGE,
                // POTI, LVDT); DC10V, COUNTER, SSI and TIME channels leave ElectricalRange
                // untouched. Example: type index 4 with range index 2 writes nothing here, while
                // type index 1 with range index 2 selects R1VPV.
                if (mcomboBoxTransducerTypeX == 0 || mcomboBoxTransducerTypeX == 1 || mcomboBoxTransducerTypeX == 2 || mcomboBoxTransducerTypeX == 3)
                {
                    switch (mcomboBoxMeasuringRangeX)
                    {
                        case 0:
                            mDevice.ChannelX.ElectricalRange = ElectricalRanges.R0V004PV;
                            break;
                        case 1:
                            mDevice.ChannelX.ElectricalRange = ElectricalRanges.R0V1PV;
                            break;
                        case 2:
                            mDevice.ChannelX.ElectricalRange = ElectricalRanges.R1VPV;
                            break;
                    }
                }

                // Same rule for channel Y. The range combo index is ignored entirely when Y's type
                // index is 4 or higher.
                if (mcomboBoxTransducerTypeY == 0 || mcomboBoxTransducerTypeY == 1 || mcomboBoxTransducerTypeY == 2 || mcomboBoxTransducerTypeY == 3)
                {
                    switch (mcomboBoxMeasuringRangeY)
                    {
                        case 0:
                            mDevice.ChannelY.ElectricalRange = ElectricalRanges.R0V004PV;
                            break;
                        case 1:
                            mDevice.ChannelY.ElectricalRange = ElectricalRanges.R0V1PV;
                            break;
                        case 2:
                            mDevice.ChannelY.ElectricalRange = ElectricalRanges.R1VPV;
                            break;
                    }
                }

                #endregion

                #region unit X

                // Index 0..52 selects the physical unit stored in the channel's scaling; 52 is
                // NoUnit. Any other value matches no case and keeps the current unit. The Y switch
                // below repeats this table entry for entry, so adding or moving a unit means
                // changing both switches identically.
                switch (mcomboBoxUnitX)
                {
                    case 0:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.kg;
                        break;
                    case 1:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.g;
                        break;
                    case 2:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.t;
                        break;
                    case 3:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.kt;
                        break;
                    case 4:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.lb;
                        break;
                    case 5:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.oz;
                        break;
                    case 6:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.N;
                        break;
                    case 7:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.kN;
                        break;
                    case 8:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.MN;
                        break;
                    case 9:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.m;
                        break;
                    case 10:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.cm;
                        break;
                    case 11:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.mm;
                        break;
                    case 12:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.inch;
                        break;
                    case 13:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.s;
                        break;
                    case 14:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.Pa;
                        break;
                    case 15:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.hPa;
                        break;
                    case 16:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.kPa;
                        break;
                    case 17:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.MPa;
                        break;
                    case 18:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.bar;
                        break;
                    case 19:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.mbar;
                        break;
                    case 20:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.psi;
                        break;
                    case 21:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.rad;
                        break;
                    case 22:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.deg;
                        break;
                    case 23:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.Imp;
                        break;
                    case 24:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.kImp;
                        break;
                    case 25:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.percent;
                        break;
                    case 26:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.promille;
                        break;
                    case 27:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.ppm;
                        break;
                    case 28:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.A;
                        break;
                    case 29:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.mA;
                        break;
                    case 30:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.V;
                        break;
                    case 31:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.Nm;
                        break;
                    case 32:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.kNm;
                        break;
                    case 33:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.Ncm;
                        break;
                    case 34:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.ftlb;
                        break;
                    case 35:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.inlb;
                        break;
                    case 36:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.inoz;
                        break;
                    case 37:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.mps;
                        break;
                    case 38:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.Hz;
                        break;
                    case 39:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.kHz;
                        break;
                    case 40:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.ps;
                        break;
                    case 41:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.rpm;
                        break;
                    case 42:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.Upmin;
                        break;
                    case 43:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.radps;
                        break;
                    case 44:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.kmph;
                        break;
                    case 45:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.mph;
                        break;
                    case 46:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.ftps;
                        break;
                    case 47:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.lph;
                        break;
                    case 48:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.lpmin;
                        break;
                    case 49:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.S;
                        break;
                    case 50:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.W;
                        break;
                    case 51:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.kW;
                        break;
                    case 52:
                        mDevice.ChannelX.Scaling.PhysicalUnit = Units.NoUnit;
                        break;
                }

                #endregion

                #region unit Y

                // Same 53-entry unit table as channel X, applied to channel Y's scaling. The unit
                // is set regardless of sensor type.
                switch (mcomboBoxUnitY)
                {
                    case 0:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.kg;
                        break;
                    case 1:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.g;
                        break;
                    case 2:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.t;
                        break;
                    case 3:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.kt;
                        break;
                    case 4:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.lb;
                        break;
                    case 5:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.oz;
                        break;
                    case 6:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.N;
                        break;
                    case 7:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.kN;
                        break;
                    case 8:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.MN;
                        break;
                    case 9:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.m;
                        break;
                    case 10:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.cm;
                        break;
                    case 11:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.mm;
                        break;
                    case 12:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.inch;
                        break;
                    case 13:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.s;
                        break;
                    case 14:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.Pa;
                        break;
                    case 15:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.hPa;
                        break;
                    case 16:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.kPa;
                        break;
                    case 17:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.MPa;
                        break;
                    case 18:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.bar;
                        break;
                    case 19:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.mbar;
                        break;
                    case 20:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.psi;
                        break;
                    case 21:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.rad;
                        break;
                    case 22:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.deg;
                        break;
                    case 23:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.Imp;
                        break;
                    case 24:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.kImp;
                        break;
                    case 25:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.percent;
                        break;
                    case 26:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.promille;
                        break;
                    case 27:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.ppm;
                        break;
                    case 28:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.A;
                        break;
                    case 29:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.mA;
                        break;
                    case 30:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.V;
                        break;
                    case 31:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.Nm;
                        break;
                    case 32:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.kNm;
                        break;
                    case 33:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.Ncm;
                        break;
                    case 34:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.ftlb;
                        break;
                    case 35:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.inlb;
                        break;
                    case 36:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.inoz;
                        break;
                    case 37:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.mps;
                        break;
                    case 38:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.Hz;
                        break;
                    case 39:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.kHz;
                        break;
                    case 40:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.ps;
                        break;
                    case 41:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.rpm;
                        break;
                    case 42:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.Upmin;
                        break;
                    case 43:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.radps;
                        break;
                    case 44:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.kmph;
                        break;
                    case 45:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.mph;
                        break;
                    case 46:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.ftps;
                        break;
                    case 47:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.lph;
                        break;
                    case 48:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.lpmin;
                        break;
                    case 49:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.S;
                        break;
                    case 50:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.W;
                        break;
                    case 51:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.kW;
                        break;
                    case 52:
                        mDevice.ChannelY.Scaling.PhysicalUnit = Units.NoUnit;
                        break;
                }

                #endregion

                #region SSI transmitter encoding, SSI transmitter resolution, SSI baud rate

                // SSI coding and resolution belong to a single channel and are written only when
                // that channel's type index is 6 (SSI). Coding index 0 is GRAYCODE and 1 is
                // DUALCODE. Resolution indexes 0..3 select BIT12, BIT13, BIT24 and BIT25 in that
                // order, so index 2 gives BIT24.
                if (mcomboBoxTransducerTypeX == 6)
                {
                    switch (mcomboBoxSSITransmitterEncodingX)
                    {
                        case 0:
                            mDevice.ChannelX.SSICoding = SSICodings.GRAYCODE;
                            break;
                        case 1:
                            mDevice.ChannelX.SSICoding = SSICodings.DUALCODE;
                            break;
                    }

                    switch (mcomboBoxSSITransmitterResolutionX)
                    {
                        case 0:
                            mDevice.ChannelX.SSIResolution = SSIResolutions.BIT12;
                            break;
                        case 1:
                            mDevice.ChannelX.SSIResolution = SSIResolutions.BIT13;
                            break;
                        case 2:
                            mDevice.ChannelX.SSIResolution = SSIResolutions.BIT24;
                            break;
                        case 3:
                            mDevice.ChannelX.SSIResolution = SSIResolutions.BIT25;
                            break;
                    }
                }

                // Channel Y's SSI options come from its own combo fields and depend only on Y's
                // type index.
                if (mcomboBoxTransducerTypeY == 6)
                {
                    switch (mcomboBoxSSITransmitterEncodingY)
                    {
                        case 0:
                            mDevice.ChannelY.SSICoding = SSICodings.GRAYCODE;
                            break;
                        case 1:
                            mDevice.ChannelY.SSICoding = SSICodings.DUALCODE;
                            break;
                    }

                    switch (mcomboBoxSSITransmitterResolutionY)
                    {
                        case 0:
                            mDevice.ChannelY.SSIResolution = SSIResolutions.BIT12;
                            break;
                        case 1:
                            mDevice.ChannelY.SSIResolution = SSIResolutions.BIT13;
                            break;
                        case 2:
                            mDevice.ChannelY.SSIResolution = SSIResolutions.BIT24;
                            break;
                        case 3:
                            mDevice.ChannelY.SSIResolution = SSIResolutions.BIT25;
                            break;
                    }
                }

                // The SSI baud rate is set on the device, not on a channel, so one combo value
                // serves both channels. It is written if either channel is SSI. Example: X =
                // COUNTER (5) and Y = SSI (6) with baud index 1 sets KB200; with neither channel
                // at 6 the baud rate keeps its old value.
                if (mcomboBoxTransducerTypeX == 6 || mcomboBoxTransducerTypeY == 6)
                {
                    switch (mcomboBoxSSIBaudRate)
                    {
                        case 0:
                            mDevice.SSIBaudrate = SSIBaudrates.KB100;
                            break;
                        case 1:
                            mDevice.SSIBaudrate = SSIBaudrates.KB200;
                            break;
                        case 2:
                            mDevice.SSIBaudrate = SSIBaudrates.KB500;
                            break;
                        case 3:
                            mDevice.SSIBaudrate = SSIBaudrates.KB1000;
                            break;
                    }
                }

                #endregion

                // Channel names are copied as given; no length or empty-string check happens here.
                mDevice.ChannelX.Name = mclickableTextBoxChannelNameX;
                mDevice.ChannelY.Name = mclickableTextBoxChannelNameY;

                // Unlike the other settings, decimal places are not set on a channel object. The
                // combo index is cast to UInt16, kept in DecimalPointX, and sent straight to the
                // device with WriteSDO under SDO_DecimalPointX. These writes come last, so a
                // timeout in either one happens after all channel properties above have already
                // been assigned.
                DecimalPointX = (UInt16)mcomboBoxDecimalPointX;
                mDevice.Connection.WriteSDO(SDO_DecimalPointX, DecimalPointX);

                // Channel Y's decimal places are written only if the X write returned without
                // throwing.
                DecimalPointY = (UInt16)mcomboBoxDecimalPointY;
                mDevice.Connection.WriteSDO(SDO_DecimalPointY, DecimalPointY);

            }
            catch (SELDAVIK.Communication.Connection.TimeoutException toe)
            {
                // A connection timeout hands over to the parent form's emergency-stop handling.
                // mThreadNotAusSopIsAlive is the guard: the first worker that times out sets it
                // and starts ThreadNotAusStop. Any later timeout seen while it is set returns
                // without logging or starting another stop thread.
                if (!frmParent.mThreadNotAusSopIsAlive)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    // TryToReconnect and ExceptionOrigine are set before the stop thread starts,
                    // so both values are already in place when ThreadNotAusStop begins running.
                    frmParent.TryToReconnect = true;

                    MyLogging.MyLogging.LogMyState(toe, this.Name, "ThreadApplyAmplifier()");

                    frmParent.ExceptionOrigine = "ThreadApplyAmplifier()";

                    // A new Thread object is created for each stop. The parent's mThreadNotAusStop
                    // field is overwritten with it, and the thread is named "NotAus".
                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch(MissingManifestResourceException mmre)
            {
                // A missing localized resource is handled exactly like a timeout: the same guard
                // flag, reconnect request, logged origin and emergency-stop thread.
                if (!frmParent.mThreadNotAusSopIsAlive)
                {
                    frmParent.mThreadNotAusSopIsAlive = true;

                    frmParent.TryToReconnect = true;

                    MyLogging.MyLogging.LogMyState(mmre, this.Name, "ThreadApplyAmplifier()");

                    frmParent.ExceptionOrigine = "ThreadApplyAmplifier()";

                    frmParent.mThreadNotAusStop = new Thread(new ThreadStart(frmParent.ThreadNotAusStop));
                    frmParent.mThreadNotAusStop.Name = "NotAus";
                    frmParent.mThreadNotAusStop.Start();
                }
            }
            catch (Exception ex)
            {
                // Any other exception, including FormatException from float.Parse, is logged and
                // shown to the user in a maroon message box. No stop thread is started.
                MyLogging.MyLogging.LogMyState(ex, this.Name, "ThreadApplyAmplifier()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "ThreadApplyAmplifier()", false, Color.Maroon);
            }
            finally
            {
                // Runs on success and on every caught exception path, so the alive flag cannot
                // stay set once this method has ended.
                mThreadApplyAmplifierIsAlive = false;
            }
        }

        /// <summary>
        /// Reads the string with its first character as the lowest bit, weighting characters 1, 2,
        /// 4, ... from left to right. Example: "110" gives 1*1 + 1*2 + 0*4 = 3, while "011" gives
        /// 0*1 + 1*2 + 1*4 = 6. An empty string skips the loop and returns 0.
        /// </summary>
        private int BinToInteger(string InputBin)
        {
            int multiplicator = 1;

            int result = 0;
            for (int i = 0; i <= InputBin.Length - 1; i++)
            {
                // Each char is turned into a one-character string so Convert.ToInt16 parses its
                // digit value instead of using the character code ('1' yields 1, not 49). A
                // character that is not a digit makes it throw FormatException, which this method
                // does not catch.
                int akt = Convert.ToInt16(InputBin[i].ToString());
                result = result + (akt * multiplicator);
                // After position i has been added, the weight doubles, so position i always
                // carries weight 2^i.
                multiplicator = multiplicator * 2;
            }

            return result;
        }

        /// <summary>
        /// Saving happens only while the device is connected, and only if the device's parameter
        /// number still equals OriginalProgrammNumber; otherwise the user is told and nothing is
        /// saved. Both worker threads are started and joined at once, so this handler blocks the UI
        /// thread until each finishes. When not connected, the click does nothing at all, with no
        /// message.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (mDevice.IsConnected)
            {
                #region test if Programm Number has changed

                // Re-reads the device's current parameter number into CurrentParameter. The alive
                // flag is set before Start so that no second reader can be started meanwhile. If a
                // reader is already marked alive, no new read happens and the comparison below
                // uses whatever CurrentParameter already holds.
                if (!mThreadCurrentParameterIsAlive)
                {
                    mThreadCurrentParameter = new Thread(new ThreadStart(ThreadCurrentParameter));
                    mThreadCurrentParameter.Name = "ThreadCurrentParameter";
                    mThreadCurrentParameterIsAlive = true;
                    mThreadCurrentParameter.Start();
                    mThreadCurrentParameter.Join();
                }

                #endregion

                // If a different parameter set was selected on the device meanwhile, the edited
                // values belong to another set and are not saved. The mismatch branch below is
                // taken instead.
                if (CurrentParameter == OriginalProgrammNumber)
                {
                    frmParent.Process_Bit = true;
                    
                    // Connection is checked again, since it may have dropped while
                    // ThreadCurrentParameter ran; if it did, only Process_Bit is toggled and
                    // nothing is saved.
                    if (mDevice.IsConnected)
                    {
                        try
                        {
                            // Refresh makes the wait cursor paint now, because the UI thread is
                            // about to block in Join and will not handle paint messages until the
                            // save finishes.
                            frmParent.mWaitCursor.Show();
                            frmParent.mWaitCursor.Refresh();

                            // All four buttons are disabled during the save. Afterwards Close,
                            // Apply and Help are enabled again; this handler never re-enables
                            // buttonSaveC.
                            buttonSaveC.Enabled = false;
                            buttonApplyC.Enabled = false;
                            buttonCloseC.Enabled = false;
                            buttonHelp.Enabled = false;

                            // Same alive-flag pattern as the parameter read. Join blocks until
                            // ThreadButtonSaveAmplifier returns. Exceptions thrown inside that
                            // thread are not passed on by Join, so the catch below only sees
                            // errors raised by this handler's own steps.
                            if (!mThreadButtonSaveAmplifierIsAlive)
                            {
                                mThreadButtonSaveAmplifier = new Thread(new ThreadStart(ThreadButtonSaveAmplifier));
                                mThreadButtonSaveAmplifier.Name = "ThreadButtonSaveAmplifier";
                                mThreadButtonSaveAmplifierIsAlive = true;
                                mThreadButtonSaveAmplifier.Start();
                                mThreadButtonSaveAmplifier.Join();
                            }

                            buttonCloseC.Enabled = true;
                            buttonApplyC.Enabled = true;
                            buttonHelp.Enabled = true;
                        }
                        catch (Exception ex)
                        {
                            // Errors in this handler are logged and also shown to the user in a
                            // maroon message box, as ThreadApplyAmplifier does with its general
                            // exceptions.
                            MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonSave_Click()");
                            MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonSave_Click()", false, Color.Maroon);
                        }
                        finally
                        {
                            // Hidden in finally so the wait cursor never stays on screen after an
                            // exception in the save sequence.
                            frmParent.mWaitCursor.Hide();
                            frmParent.mWaitCursor.Refresh();
                        }
                    }
                    // Lowered whether or not the second connection check passed, ending the busy
                    // state raised before the save.
                    frmParent.Process_Bit = false;
                }
                else
                {
                    // Shown when the parameter numbers differ. The text comes from the localized
                    // resources under the key "ProgramNumberHasChanged", and Process_Bit is left
                    // untouched on this path.
                    MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("ProgramNumberHasChanged"), false, Color.Maroon);
                }
            }
        }
    }
}
