/*
 * Fills the amplifier settings form for the two channels X and Y and, when a device is connected,
 * selects the entries that match the values held in the form's fields. InitUI starts the worker
 * thread ThreadUpdateUIAmplifier and joins it, so the UI thread blocks until that thread ends.
 * Only then are DecimalPointX/Y, Filter, the tmp* fields and the m* label strings turned into list
 * positions and label texts. In offline mode the same lists are filled, but nothing is selected
 * except the fixed excitation entry, and the apply button stays disabled. The wait cursor of
 * frmParent is shown on entry and hidden on both paths before returning.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;

using SELDAVIK.Communication;
using SELDAVIK.Communication.SDO;
using SELDAVIK.MP85AToolkit;
using SELDAVIK.Common.Types;

namespace SELDAVIK.EASYMonitor
{
	/// <summary>
	/// A form with parameters from the MP85A.
	/// </summary>
	public partial class FormAmplifier : System.Windows.Forms.Form
	{
		#region Private methods

		/// <summary>
		/// Builds every choice list and, online, selects an entry in each. Each value-to-position
		/// mapping below assumes the matching m* array lists its entries in the same order. A value
		/// that matches no branch leaves that combo box with no selection, because online its items
		/// were just cleared and a cleared ComboBox has SelectedIndex -1.
		/// </summary>
		private void InitUI()
		{
			// The cursor is shown first because the thread Join below blocks the UI thread for the
			// whole read.
			frmParent.mWaitCursor.Show();
			// Refresh makes the cursor paint now; once Join blocks the message loop, nothing would
			// redraw it until InitUI returns.
			frmParent.mWaitCursor.Refresh();

			// Deactivate save button
			buttonSaveC.Enabled = false;
			// Offline mode: Deactivate actual button
			if (!frmParent.OfflineMode)
			{
				// Apply is enabled only when frmParent is not in offline mode, while save starts
				// disabled in both modes.
				buttonApplyC.Enabled = true;
			}
			else
			{
				buttonApplyC.Enabled = false;
			}
			// Activate close button
			buttonCloseC.Enabled = true;

			// All steps that depend on a connected device sit inside these online-only blocks.
			// Offline they are skipped, and the lists are filled without any selection.
			if (!frmParent.OfflineMode)
			{
				// Start the update thread and wait for it
				if (!mThreadUpdateUIAmplifierIsAlive)
				{
					// A new thread is created only when the flag is clear. If the flag is already
					// set, no thread runs here, and the selections below use whatever values the
					// fields already hold.
					mThreadUpdateUIAmplifier = new System.Threading.Thread(new ThreadStart(ThreadUpdateUIAmplifier));
					mThreadUpdateUIAmplifier.Name = "ThreadUpdateUIAmplifier";
					// The flag is set before Start, so a second call to InitUI cannot start
					// another thread. This method never clears the flag.
					mThreadUpdateUIAmplifierIsAlive = true;
					mThreadUpdateUIAmplifier.Start();
					// Join blocks until the thread has finished. Anything it stores in
					// DecimalPointX/Y, Filter, the tmp* fields or the m* strings is therefore
					// complete before those fields are read below. The form does not repaint while
					// it waits.
					mThreadUpdateUIAmplifier.Join();
				}

				// SDO Definitions
				SDO_MakeZeroX = new DefinitionUInt8(0x2600, 1, Access.WriteOnly);
				// The two write-only 8-bit definitions share one index, with sub-index 1 for
				// channel X and 2 for channel Y. They are built only online; offline these fields
				// keep whatever they held before.
				SDO_MakeZeroY = new DefinitionUInt8(0x2600, 2, Access.WriteOnly);

				// Online the list is emptied first, so the refill below starts at position 0 and
				// lines up with mDecimalPoint.
				comboBoxDecimalPointX.Items.Clear();
				comboBoxDecimalPointY.Items.Clear();
			}
			// Decimal Points
			for (int i = 0; i < mDecimalPoint.Length; i++)
			{
				// X and Y get the same entries in the same order, so a decimal place count is also
				// the list position for either channel.
				comboBoxDecimalPointX.Items.Add(mDecimalPoint[i]);
				comboBoxDecimalPointY.Items.Add(mDecimalPoint[i]);
			}
			if (!frmParent.OfflineMode)
			{
				// The mV/V pattern always uses five places, whatever the channel settings are.
				mDecimalPointmVV = "0.00000";
				// DecimalPointX is a count of decimal places from 0 to 5. It picks both the
				// pattern, which has that many zeros after the point, and the list position; for
				// example, 3 gives "0.000" and index 3. Any other value leaves mDecimalPointX
				// unchanged and nothing selected.
				if (DecimalPointX == 0)
				{
					mDecimalPointX = "0.";
					comboBoxDecimalPointX.SelectedIndex = 0;
				}
				else if (DecimalPointX == 1)
				{
					mDecimalPointX = "0.0";
					comboBoxDecimalPointX.SelectedIndex = 1;
				}
				else if (DecimalPointX == 2)
				{
					mDecimalPointX = "0.00";
					comboBoxDecimalPointX.SelectedIndex = 2;
				}
				else if (DecimalPointX == 3)
				{
					mDecimalPointX = "0.000";
					comboBoxDecimalPointX.SelectedIndex = 3;
				}
				else if (DecimalPointX == 4)
				{
					mDecimalPointX = "0.0000";
					comboBoxDecimalPointX.SelectedIndex = 4;
				}
				else if (DecimalPointX == 5)
				{
					mDecimalPointX = "0.00000";
					comboBoxDecimalPointX.SelectedIndex = 5;
				}
				// Channel Y uses the same mapping: 0 gives "0." and index 0, and 5 gives "0.00000"
				// and index 5.
				if (DecimalPointY == 0)
				{
					mDecimalPointY = "0.";
					comboBoxDecimalPointY.SelectedIndex = 0;
				}
				else if (DecimalPointY == 1)
				{
					mDecimalPointY = "0.0";
					comboBoxDecimalPointY.SelectedIndex = 1;
				}
				else if (DecimalPointY == 2)
				{
					mDecimalPointY = "0.00";
					comboBoxDecimalPointY.SelectedIndex = 2;
				}
				else if (DecimalPointY == 3)
				{
					mDecimalPointY = "0.000";
					comboBoxDecimalPointY.SelectedIndex = 3;
				}
				else if (DecimalPointY == 4)
				{
					mDecimalPointY = "0.0000";
					comboBoxDecimalPointY.SelectedIndex = 4;
				}
				else if (DecimalPointY == 5)
				{
					mDecimalPointY = "0.00000";
					comboBoxDecimalPointY.SelectedIndex = 5;
				}

				// Steps
				labeldim2.Text = mlabeldim2;
				// Each copy reads the Text just set on its source label, so the source assignment
				// must come first. labeldim4 and labeldim11 mirror labeldim2, and labeldim8 and
				// labeldim12 mirror labeldim6.
				labeldim4.Text = labeldim2.Text;
				labeldim6.Text = mlabeldim6;
				labeldim8.Text = labeldim6.Text;

				// labeldim3 mirrors labeldim1 and labeldim7 mirrors labeldim5; again, each source
				// is set before it is copied.
				labeldim1.Text = mlabeldim1;
				labeldim3.Text = labeldim1.Text;
				labeldim11.Text = labeldim2.Text;

				labeldim5.Text = mlabeldim5;
				labeldim7.Text = labeldim5.Text;
				labeldim12.Text = labeldim6.Text;

				// Zero, Calibration and Nominal Range
				UpdateCalibX();
				UpdateCalibY();
				// The zero texts come straight from the stored strings, not from any label set
				// above.
				clickableTextZeroX.Text = mclickableTextZeroX;
				clickableTextBoxZeroY.Text = mclickableTextBoxZeroY;

				// Parameter Set name
				OriginalProgrammNumber = mOriginalProgrammNumber;
                // The property is set from the stored value before it is displayed, so after this
                // call the label and OriginalProgrammNumber agree.
                LabelActualParameterNumber.Text = OriginalProgrammNumber.ToString();

				// Channel names
				labelChannelX.Text = mlabelChannelX;
				// The editable box starts with the same name as the label, read back from the
				// label after the label is set; the same holds for channel Y.
				clickableTextBoxChannelNameX.Text = labelChannelX.Text;
				labelChannelY.Text = mlabelChannelY;
				clickableTextBoxChannelNameY.Text = labelChannelY.Text;

				// Clear Filter
				comboBoxFiltre.Items.Clear();
			}
			// Filters
			for (int i = 0; i < 14; i++)
			{
				// Only the first 14 entries of mFilter are added, one for each code handled in the
				// switch below. mFilter therefore needs at least 14 entries, or this line throws
				// IndexOutOfRangeException.
				comboBoxFiltre.Items.Add(mFilter[i]);
			}
			if (!frmParent.OfflineMode)
			{
				// Filter holds a code, not a position. The 14 codes map to positions 0 to 13 in
				// ascending order; for example, 921 selects index 3. Any other code leaves the
				// filter list without a selection.
				switch (Filter)
				{
					case 908: comboBoxFiltre.SelectedIndex = 0; break;
					case 914: comboBoxFiltre.SelectedIndex = 1; break;
					case 917: comboBoxFiltre.SelectedIndex = 2; break;
					case 921: comboBoxFiltre.SelectedIndex = 3; break;
					case 927: comboBoxFiltre.SelectedIndex = 4; break;
					case 931: comboBoxFiltre.SelectedIndex = 5; break;
					case 935: comboBoxFiltre.SelectedIndex = 6; break;
					case 941: comboBoxFiltre.SelectedIndex = 7; break;
					case 945: comboBoxFiltre.SelectedIndex = 8; break;
					case 949: comboBoxFiltre.SelectedIndex = 9; break;
					case 955: comboBoxFiltre.SelectedIndex = 10; break;
					case 958: comboBoxFiltre.SelectedIndex = 11; break;
					case 962: comboBoxFiltre.SelectedIndex = 12; break;
					case 969: comboBoxFiltre.SelectedIndex = 13; break;
				}
			}
			// Transducer type
			comboBoxTransducerTypeX.Items.Clear();
			// From here on each list is cleared before filling in both modes, so calling InitUI
			// again leaves each of these lists with exactly one copy of its array.
			comboBoxTransducerTypeY.Items.Clear();
			for (int i = 0; i < mSensorType.Length; i++)
			{
				comboBoxTransducerTypeX.Items.Add(mSensorType[i]);
				comboBoxTransducerTypeY.Items.Add(mSensorType[i]);
			}
			// Excitation
			comboBoxBridgeExcitationX.Items.Clear();
			comboBoxBridgeExcitationY.Items.Clear();
			for (int i = 0; i < mBridgeExcitation.Length; i++)
			{
				comboBoxBridgeExcitationX.Items.Add(mBridgeExcitation[i]);
				comboBoxBridgeExcitationY.Items.Add(mBridgeExcitation[i]);
			}
			// Turn direction
			comboBoxTurnDirectionX.Items.Clear();
			comboBoxTurnDirectionY.Items.Clear();
			for (int i = 0; i < mTurnDirection.Length; i++)
			{
				comboBoxTurnDirectionX.Items.Add(mTurnDirection[i]);
				comboBoxTurnDirectionY.Items.Add(mTurnDirection[i]);
			}
			// Zero index
			comboBoxZeroIndexX.Items.Clear();
			comboBoxZeroIndexY.Items.Clear();
			for (int i = 0; i < mZeroIndex.Length; i++)
			{
				comboBoxZeroIndexX.Items.Add(mZeroIndex[i]);
				comboBoxZeroIndexY.Items.Add(mZeroIndex[i]);
			}
			// Measuring range
			comboBoxMeasuringRangeX.Items.Clear();
			comboBoxMeasuringRangeY.Items.Clear();
			// The X and Y range lists are filled from the same array, so the range positions set
			// later mean the same range on both channels.
			for (int i = 0; i < mMeasuringRange.Length; i++)
			{
				comboBoxMeasuringRangeX.Items.Add(mMeasuringRange[i]);
				comboBoxMeasuringRangeY.Items.Add(mMeasuringRange[i]);
			}
			// Physical unit
			comboBoxUnitX.Items.Clear();
			comboBoxUnitY.Items.Clear();
			for (int i = 0; i < mUnit.Length; i++)
			{
				comboBoxUnitX.Items.Add(mUnit[i]);
				comboBoxUnitY.Items.Add(mUnit[i]);
			}
			// SSI Resolution
			comboBoxSSITransmitterResolutionX.Items.Clear();
			comboBoxSSITransmitterResolutionY.Items.Clear();
			for (int i = 0; i < mSSIResolution.Length; i++)
			{
				comboBoxSSITransmitterResolutionX.Items.Add(mSSIResolution[i]);
				comboBoxSSITransmitterResolutionY.Items.Add(mSSIResolution[i]);
			}
			// SSI Encoding
			comboBoxSSITransmitterEncodingX.Items.Clear();
			comboBoxSSITransmitterEncodingY.Items.Clear();
			for (int i = 0; i < mSSIEncoding.Length; i++)
			{
				comboBoxSSITransmitterEncodingX.Items.Add(mSSIEncoding[i]);
				comboBoxSSITransmitterEncodingY.Items.Add(mSSIEncoding[i]);
			}
			// SSI Baud rate
			comboBoxSSIBaudRate.Items.Clear();
			for (int i = 0; i < mSSIRate.Length; i++)
			{
				comboBoxSSIBaudRate.Items.Add(mSSIRate[i]);
			}

			// Excitation is fixed to its first entry and locked for both channels in either mode.
			// This must come after the fill above, because setting SelectedIndex 0 on an empty
			// ComboBox throws ArgumentOutOfRangeException.
			comboBoxBridgeExcitationX.SelectedIndex = 0;
			comboBoxBridgeExcitationY.SelectedIndex = 0;

			comboBoxBridgeExcitationX.Enabled = false;
			comboBoxBridgeExcitationY.Enabled = false;

			// Online only. The positions do not follow the order of the checks: FULLBRIDGE is 0,
			// HALFBRIDGE 1, POTI 2, LVDT 3, DC10V 4, COUNTER 5, SSI 6 and TIME 7, so mSensorType
			// must hold its entries in that order. Every SelectedIndex assignment below also
			// raises that combo box's SelectedIndexChanged event, so any attached handler runs
			// during this setup.
			if (!frmParent.OfflineMode)
			{
				// Transducer type
				if (tmpTypeX == SensorTypes.DC10V)
					comboBoxTransducerTypeX.SelectedIndex = 4;
				else if (tmpTypeX == SensorTypes.FULLBRIDGE)
					comboBoxTransducerTypeX.SelectedIndex = 0;
				else if (tmpTypeX == SensorTypes.HALFBRIDGE)
					comboBoxTransducerTypeX.SelectedIndex = 1;
				else if (tmpTypeX == SensorTypes.POTI)
					comboBoxTransducerTypeX.SelectedIndex = 2;
				else if (tmpTypeX == SensorTypes.LVDT)
					comboBoxTransducerTypeX.SelectedIndex = 3;
				else if (tmpTypeX == SensorTypes.COUNTER)
					comboBoxTransducerTypeX.SelectedIndex = 5;
				else if (tmpTypeX == SensorTypes.SSI)
					comboBoxTransducerTypeX.SelectedIndex = 6;
				else if (tmpTypeX == SensorTypes.TIME)
					comboBoxTransducerTypeX.SelectedIndex = 7;

				// Channel Y uses the same table as X; for example, SensorTypes.SSI selects index 6
				// on both channels.
				if (tmpTypeY == SensorTypes.DC10V)
					comboBoxTransducerTypeY.SelectedIndex = 4;
				else if (tmpTypeY == SensorTypes.FULLBRIDGE)
					comboBoxTransducerTypeY.SelectedIndex = 0;
				else if (tmpTypeY == SensorTypes.HALFBRIDGE)
					comboBoxTransducerTypeY.SelectedIndex = 1;
				else if (tmpTypeY == SensorTypes.POTI)
					comboBoxTransducerTypeY.SelectedIndex = 2;
				else if (tmpTypeY == SensorTypes.LVDT)
					comboBoxTransducerTypeY.SelectedIndex = 3;
				else if (tmpTypeY == SensorTypes.COUNTER)
					comboBoxTransducerTypeY.SelectedIndex = 5;
				else if (tmpTypeY == SensorTypes.SSI)
					comboBoxTransducerTypeY.SelectedIndex = 6;
				else if (tmpTypeY == SensorTypes.TIME)
					comboBoxTransducerTypeY.SelectedIndex = 7;

				// Turn direction
				if (tmpTurnX == TurnDirection.OFF)
					comboBoxTurnDirectionX.SelectedIndex = 1;
				else if (tmpTurnX == TurnDirection.ON)
					comboBoxTurnDirectionX.SelectedIndex = 0;

				// For turn direction, ON is the first list entry and OFF the second, so
				// mTurnDirection must be ordered that way.
				if (tmpTurnY == TurnDirection.OFF)
					comboBoxTurnDirectionY.SelectedIndex = 1;
				else if (tmpTurnY == TurnDirection.ON)
					comboBoxTurnDirectionY.SelectedIndex = 0;

				// Zero index
				if (tmpZeroX == ZeroIndex.OFF)
					comboBoxZeroIndexX.SelectedIndex = 1;
				else if (tmpZeroX == ZeroIndex.ON)
					comboBoxZeroIndexX.SelectedIndex = 0;

				// Zero index follows the same pattern for both channels: OFF selects 1 and ON
				// selects 0, so mZeroIndex lists ON first.
				if (tmpZeroY == ZeroIndex.OFF)
					comboBoxZeroIndexY.SelectedIndex = 1;
				else if (tmpZeroY == ZeroIndex.ON)
					comboBoxZeroIndexY.SelectedIndex = 0;

				// Measuring range
				if (tmpRangeX == ElectricalRanges.R0V004PV)
					comboBoxMeasuringRangeX.SelectedIndex = 0;
				// The range checks are separate ifs rather than an else chain. Since tmpRangeX can
				// equal only one value, at most one assignment happens; R0V004PV, R0V1PV and R1VPV
				// take positions 0, 1 and 2.
				if (tmpRangeX == ElectricalRanges.R0V1PV)
					comboBoxMeasuringRangeX.SelectedIndex = 1;
				if (tmpRangeX == ElectricalRanges.R1VPV)
					comboBoxMeasuringRangeX.SelectedIndex = 2;

				// Channel Y uses the same three positions, and a range matching none of them
				// leaves no selection.
				if (tmpRangeY == ElectricalRanges.R0V004PV)
					comboBoxMeasuringRangeY.SelectedIndex = 0;
				if (tmpRangeY == ElectricalRanges.R0V1PV)
					comboBoxMeasuringRangeY.SelectedIndex = 1;
				if (tmpRangeY == ElectricalRanges.R1VPV)
					comboBoxMeasuringRangeY.SelectedIndex = 2;

				// Physical unit
				if (tmpUnitX == Units.kg)
					comboBoxUnitX.SelectedIndex = 0;
				else if (tmpUnitX == Units.g)
					comboBoxUnitX.SelectedIndex = 1;
				else if (tmpUnitX == Units.t)
					comboBoxUnitX.SelectedIndex = 2;
				else if (tmpUnitX == Units.kt)
					comboBoxUnitX.SelectedIndex = 3;
				else if (tmpUnitX == Units.lb)
					comboBoxUnitX.SelectedIndex = 4;
				else if (tmpUnitX == Units.oz)
					comboBoxUnitX.SelectedIndex = 5;
				else if (tmpUnitX == Units.N)
					comboBoxUnitX.SelectedIndex = 6;
				else if (tmpUnitX == Units.kN)
					comboBoxUnitX.SelectedIndex = 7;
				else if (tmpUnitX == Units.MN)
					comboBoxUnitX.SelectedIndex = 8;
				else if (tmpUnitX == Units.m)
					comboBoxUnitX.SelectedIndex = 9;
				else if (tmpUnitX == Units.cm)
					comboBoxUnitX.SelectedIndex = 10;
				else if (tmpUnitX == Units.mm)
					comboBoxUnitX.SelectedIndex = 11;
				else if (tmpUnitX == Units.inch)
					comboBoxUnitX.SelectedIndex = 12;
				else if (tmpUnitX == Units.s)
					comboBoxUnitX.SelectedIndex = 13;
				else if (tmpUnitX == Units.Pa)
					comboBoxUnitX.SelectedIndex = 14;
				else if (tmpUnitX == Units.hPa)
					comboBoxUnitX.SelectedIndex = 15;
				else if (tmpUnitX == Units.kPa)
					comboBoxUnitX.SelectedIndex = 16;
				else if (tmpUnitX == Units.MPa)
					comboBoxUnitX.SelectedIndex = 17;
				else if (tmpUnitX == Units.bar)
					comboBoxUnitX.SelectedIndex = 18;
				else if (tmpUnitX == Units.mbar)
					comboBoxUnitX.SelectedIndex = 19;
				else if (tmpUnitX == Units.psi)
					comboBoxUnitX.SelectedIndex = 20;
				else if (tmpUnitX == Units.rad)
					comboBoxUnitX.SelectedIndex = 21;
				else if (tmpUnitX == Units.deg)
					comboBoxUnitX.SelectedIndex = 22;
				else if (tmpUnitX == Units.Imp)
					comboBoxUnitX.SelectedIndex = 23;
				else if (tmpUnitX == Units.kImp)
					comboBoxUnitX.SelectedIndex = 24;
				else if (tmpUnitX == Units.percent)
					comboBoxUnitX.SelectedIndex = 25;
				else if (tmpUnitX == Units.promille)
					comboBoxUnitX.SelectedIndex = 26;
				else if (tmpUnitX == Units.ppm)
					comboBoxUnitX.SelectedIndex = 27;
				else if (tmpUnitX == Units.A)
					comboBoxUnitX.SelectedIndex = 28;
				else if (tmpUnitX == Units.mA)
					comboBoxUnitX.SelectedIndex = 29;
				else if (tmpUnitX == Units.V)
					comboBoxUnitX.SelectedIndex = 30;
				else if (tmpUnitX == Units.Nm)
					comboBoxUnitX.SelectedIndex = 31;
				else if (tmpUnitX == Units.kNm)
					comboBoxUnitX.SelectedIndex = 32;
				else if (tmpUnitX == Units.Ncm)
					comboBoxUnitX.SelectedIndex = 33;
				else if (tmpUnitX == Units.ftlb)
					comboBoxUnitX.SelectedIndex = 34;
				else if (tmpUnitX == Units.inlb)
					comboBoxUnitX.SelectedIndex = 35;
				else if (tmpUnitX == Units.inoz)
					comboBoxUnitX.SelectedIndex = 36;
				else if (tmpUnitX == Units.mps)
					comboBoxUnitX.SelectedIndex = 37;
				else if (tmpUnitX == Units.Hz)
					comboBoxUnitX.SelectedIndex = 38;
				else if (tmpUnitX == Units.kHz)
					comboBoxUnitX.SelectedIndex = 39;
				else if (tmpUnitX == Units.ps)
					comboBoxUnitX.SelectedIndex = 40;
				else if (tmpUnitX == Units.rpm)
					comboBoxUnitX.SelectedIndex = 41;
				else if (tmpUnitX == Units.Upmin)
					comboBoxUnitX.SelectedIndex = 42;
				else if (tmpUnitX == Units.radps)
					comboBoxUnitX.SelectedIndex = 43;
				else if (tmpUnitX == Units.kmph)
					comboBoxUnitX.SelectedIndex = 44;
				else if (tmpUnitX == Units.mph)
					comboBoxUnitX.SelectedIndex = 45;
				else if (tmpUnitX == Units.ftps)
					comboBoxUnitX.SelectedIndex = 46;
				else if (tmpUnitX == Units.lph)
					comboBoxUnitX.SelectedIndex = 47;
				else if (tmpUnitX == Units.lpmin)
					comboBoxUnitX.SelectedIndex = 48;
				else if (tmpUnitX == Units.S)
					comboBoxUnitX.SelectedIndex = 49;
				else if (tmpUnitX == Units.W)
					comboBoxUnitX.SelectedIndex = 50;
				else if (tmpUnitX == Units.kW)
					comboBoxUnitX.SelectedIndex = 51;
				else if (tmpUnitX == Units.NoUnit)
					comboBoxUnitX.SelectedIndex = 52;

				// Units map to positions 0 through 52 in the order of this chain, and the table is
				// identical for X and Y. mUnit must therefore list its 53 entries in that order;
				// for example, Units.bar is 18 and Units.NoUnit is 52.
				if (tmpUnitY == Units.kg)
					comboBoxUnitY.SelectedIndex = 0;
				else if (tmpUnitY == Units.g)
					comboBoxUnitY.SelectedIndex = 1;
				else if (tmpUnitY == Units.t)
					comboBoxUnitY.SelectedIndex = 2;
				else if (tmpUnitY == Units.kt)
					comboBoxUnitY.SelectedIndex = 3;
				else if (tmpUnitY == Units.lb)
					comboBoxUnitY.SelectedIndex = 4;
				else if (tmpUnitY == Units.oz)
					comboBoxUnitY.SelectedIndex = 5;
				else if (tmpUnitY == Units.N)
					comboBoxUnitY.SelectedIndex = 6;
				else if (tmpUnitY == Units.kN)
					comboBoxUnitY.SelectedIndex = 7;
				else if (tmpUnitY == Units.MN)
					comboBoxUnitY.SelectedIndex = 8;
				else if (tmpUnitY == Units.m)
					comboBoxUnitY.SelectedIndex = 9;
				else if (tmpUnitY == Units.cm)
					comboBoxUnitY.SelectedIndex = 10;
				else if (tmpUnitY == Units.mm)
					comboBoxUnitY.SelectedIndex = 11;
				else if (tmpUnitY == Units.inch)
					comboBoxUnitY.SelectedIndex = 12;
				else if (tmpUnitY == Units.s)
					comboBoxUnitY.SelectedIndex = 13;
				else if (tmpUnitY == Units.Pa)
					comboBoxUnitY.SelectedIndex = 14;
				else if (tmpUnitY == Units.hPa)
					comboBoxUnitY.SelectedIndex = 15;
				else if (tmpUnitY == Units.kPa)
					comboBoxUnitY.SelectedIndex = 16;
				else if (tmpUnitY == Units.MPa)
					comboBoxUnitY.SelectedIndex = 17;
				else if (tmpUnitY == Units.bar)
					comboBoxUnitY.SelectedIndex = 18;
				else if (tmpUnitY == Units.mbar)
					comboBoxUnitY.SelectedIndex = 19;
				else if (tmpUnitY == Units.psi)
					comboBoxUnitY.SelectedIndex = 20;
				else if (tmpUnitY == Units.rad)
					comboBoxUnitY.SelectedIndex = 21;
				else if (tmpUnitY == Units.deg)
					comboBoxUnitY.SelectedIndex = 22;
				else if (tmpUnitY == Units.Imp)
					comboBoxUnitY.SelectedIndex = 23;
				else if (tmpUnitY == Units.kImp)
					comboBoxUnitY.SelectedIndex = 24;
				else if (tmpUnitY == Units.percent)
					comboBoxUnitY.SelectedIndex = 25;
				else if (tmpUnitY == Units.promille)
					comboBoxUnitY.SelectedIndex = 26;
				else if (tmpUnitY == Units.ppm)
					comboBoxUnitY.SelectedIndex = 27;
				else if (tmpUnitY == Units.A)
					comboBoxUnitY.SelectedIndex = 28;
				else if (tmpUnitY == Units.mA)
					comboBoxUnitY.SelectedIndex = 29;
				else if (tmpUnitY == Units.V)
					comboBoxUnitY.SelectedIndex = 30;
				else if (tmpUnitY == Units.Nm)
					comboBoxUnitY.SelectedIndex = 31;
				else if (tmpUnitY == Units.kNm)
					comboBoxUnitY.SelectedIndex = 32;
				else if (tmpUnitY == Units.Ncm)
					comboBoxUnitY.SelectedIndex = 33;
				else if (tmpUnitY == Units.ftlb)
					comboBoxUnitY.SelectedIndex = 34;
				else if (tmpUnitY == Units.inlb)
					comboBoxUnitY.SelectedIndex = 35;
				else if (tmpUnitY == Units.inoz)
					comboBoxUnitY.SelectedIndex = 36;
				else if (tmpUnitY == Units.mps)
					comboBoxUnitY.SelectedIndex = 37;
				else if (tmpUnitY == Units.Hz)
					comboBoxUnitY.SelectedIndex = 38;
				else if (tmpUnitY == Units.kHz)
					comboBoxUnitY.SelectedIndex = 39;
				else if (tmpUnitY == Units.ps)
					comboBoxUnitY.SelectedIndex = 40;
				else if (tmpUnitY == Units.rpm)
					comboBoxUnitY.SelectedIndex = 41;
				else if (tmpUnitY == Units.Upmin)
					comboBoxUnitY.SelectedIndex = 42;
				else if (tmpUnitY == Units.radps)
					comboBoxUnitY.SelectedIndex = 43;
				else if (tmpUnitY == Units.kmph)
					comboBoxUnitY.SelectedIndex = 44;
				else if (tmpUnitY == Units.mph)
					comboBoxUnitY.SelectedIndex = 45;
				else if (tmpUnitY == Units.ftps)
					comboBoxUnitY.SelectedIndex = 46;
				else if (tmpUnitY == Units.lph)
					comboBoxUnitY.SelectedIndex = 47;
				else if (tmpUnitY == Units.lpmin)
					comboBoxUnitY.SelectedIndex = 48;
				else if (tmpUnitY == Units.S)
					comboBoxUnitY.SelectedIndex = 49;
				else if (tmpUnitY == Units.W)
					comboBoxUnitY.SelectedIndex = 50;
				else if (tmpUnitY == Units.kW)
					comboBoxUnitY.SelectedIndex = 51;
				else if (tmpUnitY == Units.NoUnit)
					comboBoxUnitY.SelectedIndex = 52;

				// SSI Resolution
				if (tmpSSIResolX == SSIResolutions.BIT12)
					comboBoxSSITransmitterResolutionX.SelectedIndex = 0;
				else if (tmpSSIResolX == SSIResolutions.BIT13)
					comboBoxSSITransmitterResolutionX.SelectedIndex = 1;
				else if (tmpSSIResolX == SSIResolutions.BIT24)
					comboBoxSSITransmitterResolutionX.SelectedIndex = 2;
				else if (tmpSSIResolX == SSIResolutions.BIT25)
					comboBoxSSITransmitterResolutionX.SelectedIndex = 3;

				// SSI resolution positions follow the bit widths in ascending order: BIT12 is 0,
				// BIT13 1, BIT24 2 and BIT25 3, and Y uses the same table as X.
				if (tmpSSIResolY == SSIResolutions.BIT12)
					comboBoxSSITransmitterResolutionY.SelectedIndex = 0;
				else if (tmpSSIResolY == SSIResolutions.BIT13)
					comboBoxSSITransmitterResolutionY.SelectedIndex = 1;
				else if (tmpSSIResolY == SSIResolutions.BIT24)
					comboBoxSSITransmitterResolutionY.SelectedIndex = 2;
				else if (tmpSSIResolY == SSIResolutions.BIT25)
					comboBoxSSITransmitterResolutionY.SelectedIndex = 3;

				// SSI Encoding
				if (tmpSSICodingsX == SSICodings.GRAYCODE)
					comboBoxSSITransmitterEncodingX.SelectedIndex = 0;
				else if (tmpSSICodingsX == SSICodings.DUALCODE)
					comboBoxSSITransmitterEncodingX.SelectedIndex = 1;

				// Gray code is the first encoding entry and dual code the second, for both
				// channels. The baud rate that follows has a single list shared by both channels,
				// with KB100 to KB1000 at positions 0 to 3.
				if (tmpSSICodingsY == SSICodings.GRAYCODE)
					comboBoxSSITransmitterEncodingY.SelectedIndex = 0;
				else if (tmpSSICodingsY == SSICodings.DUALCODE)
					comboBoxSSITransmitterEncodingY.SelectedIndex = 1;

				// SSI Baud rate
				if (tmpSSIBaud == SSIBaudrates.KB100)
					comboBoxSSIBaudRate.SelectedIndex = 0;
				else if (tmpSSIBaud == SSIBaudrates.KB200)
					comboBoxSSIBaudRate.SelectedIndex = 1;
				else if (tmpSSIBaud == SSIBaudrates.KB500)
					comboBoxSSIBaudRate.SelectedIndex = 2;
				else if (tmpSSIBaud == SSIBaudrates.KB1000)
					comboBoxSSIBaudRate.SelectedIndex = 3;

				// Turn off the wait cursor
				frmParent.mWaitCursor.Hide();
				// Refresh repaints at once, so the cursor is gone before Update_Choice runs.
				frmParent.mWaitCursor.Refresh();

				// Update_Choice runs only online and only after every selection above has been
				// made, so it sees the final state of all lists.
				Update_Choice();
			}
			else
			{
				// Turn off the wait cursor
				frmParent.mWaitCursor.Hide();
				// Offline the cursor is hidden here with no selection made and no call to
				// Update_Choice.
				frmParent.mWaitCursor.Refresh();
			}
		}
		#endregion
	}
}
