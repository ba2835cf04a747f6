/*
 * Edits which digital inputs trigger each amplifier control function and which function and logic
 * drive each of eight digital outputs, and shows the live on/off state of five inputs and eight
 * outputs. Every device access runs on a short-lived worker thread, while the UI thread polls that
 * thread's alive flag in 100 ms sleeps, so each call blocks the form until its worker finishes.
 * The constructor reads the amplifier type, builds the name tables and SDO definitions and fills
 * the combo boxes; then UpdateInputOutputbits reads the current mapping into mInputBits,
 * mOutputBits and mOutputBitsLogic and turns it into combo selections. Apply converts the
 * selections back into those arrays, writes them with ThreadUpdateMP85 and reads them back, Save
 * stores the active parameter set, and timer1 refreshes the lamps and the parameter-set number. A
 * timeout in any worker hands control to the parent form's ThreadNotAusStop.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using CompactFramework.Utilities.Localization;
using SELDAVIK.Communication;
using Utility.ScreenShot;
using MyLogging;
using MyMessageBox;
namespace SELDAVIK.EASYMonitor
{
	/// <summary>
	/// Holds state that the UI thread and its worker threads share through plain fields. Each
	/// worker fills fields and then clears its alive flag, and the UI thread reads those fields
	/// only after it sees that flag drop.
	/// </summary>
	public class FormInputOutput : System.Windows.Forms.Form
	{
		#region Input, Output
		/// <summary>
		/// Function-to-input assignments, one per control function, in the order
		/// ThreadUpdateInputOutputbits reads them. Each holds 100 plus an input combo index, so 100
		/// to 105. Every UpdateInputOutputbits call reallocates it with 15 entries.
		/// </summary>
		public ushort[] mInputBits;
		/// <summary>
		/// Function code for each of the eight outputs, matched as decimal text against column 0 of
		/// OutputName.
		/// </summary>
		public ushort[] mOutputBits;
		/// <summary>
		/// Logic setting per output, stored as 135 plus the logic combo index, so 135 or 136.
		/// </summary>
		public ushort[] mOutputBitsLogic;
		/// <summary>
		/// SDO definitions for the function and logic of outputs 2 to 8 and for the second set of
		/// input assignments. They are built in the constructor and must exist before the first
		/// UpdateInputOutputbits, which reads through them. Output 1 and the first eleven input
		/// slots use the toolkit's own static definitions instead.
		/// </summary>
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_FUNCTION_2;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_FUNCTION_3;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_FUNCTION_4;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_FUNCTION_5;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_FUNCTION_6;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_FUNCTION_7;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_FUNCTION_8;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_LOGIC_2;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_LOGIC_3;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_LOGIC_4;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_LOGIC_5;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_LOGIC_6;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_LOGIC_7;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_LOGIC_8;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_DELSTATISTICALL;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_SENSORTEST_2;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_SHUNTCALIBRATION_2;
		private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_ZEROBALANCE_2;
		/// <summary>
		/// Loop counters shared by UpdateInputOutputbits and UpdateMP85. Both use them only on the
		/// UI thread, and only one of them runs its loops at a time.
		/// </summary>
		private uint InputBitIndex; //index for input    ("for"-cycle),
		private uint OutputBitIndex; //and output bits for "for"-cycles

		/// <summary>
		/// Device handle passed in by the constructor; all SDO reads and writes, the connection
		/// state and the current parameter set go through it.
		/// </summary>
		private SELDAVIK.MP85AToolkit.MP85 mDevice;  
		/// <summary>
		/// Digit limit and letter table that IntegerToBin uses for digits of ten or more.
		/// </summary>
		private const int base10 = 10;
		private char[] cHexa= { 'A', 'B', 'C', 'D', 'E', 'F' };
		/// <summary>
		/// Written by ThreadTimerUpdateValue from the device's DIOState. DIOstateBin is its
		/// 13-digit form read by the timer tick, where character k holds bit k.
		/// </summary>
		private ushort DIOstate; //value of actual DIO-state (common base10 index)
		private string DIOstateBin = new string('0', 13); //value of actual DIO-state (13 bits binary)
		/// <summary>
		/// Read once by ThreadDeviceType; three type values shrink the status page to one input and
		/// four outputs.
		/// </summary>
		private ushort MP85type; //value of actual MP85 type
		/// <summary>
		/// Owner form whose wait cursor, offline flag, Process_Bit and emergency-stop thread fields
		/// this form drives directly.
		/// </summary>
		private FormMain frmParent; //parent form of the form class

		/// <summary>
		/// Brought to the front and activated after this form closes.
		/// </summary>
		private System.Windows.Forms.Form frmParent2; //parent form of the parent form of the form class
		/// <summary>
		/// Display names of the 15 control functions, indexed like mInputBits.
		/// </summary>
		private string[] InputName     = new string[15]; //name of inputs
		/// <summary>
		/// Output function table: column 0 holds the device code as decimal text and column 1 its
		/// display name. Row i is also item i of every output combo box.
		/// </summary>
		private string[,] OutputName   = new string[47, 2]; //name of outputs
		private string[] OutputValue   = new string[48]; //value of outputs
		/// <summary>
		/// Six choices for each input combo; item k stands for the stored value 100 + k.
		/// </summary>
		private string[] InputValue    = new string[6]; //value of inputs
		/// <summary>
		/// Two logic choices; item k stands for the stored value 135 + k.
		/// </summary>
		private string[] OutputLogic   = new string[2]; //value of logic
		/// <summary>
		/// Set by any combo selection change, including changes made in code, and cleared by the
		/// constructor and after Apply. It makes the timer enable Apply and makes Close ask before
		/// discarding.
		/// </summary>
		private bool ValueHasChanged; //used to know that a value has been changed
		/// <summary>
		/// Parameter-set number read when the form opened; Apply and Save refuse to run once the
		/// device reports a different set.
		/// </summary>
		private int OriginalProgrammNumber; //number of original parameter set
		/// <summary>
		/// Each worker thread is paired with a flag that the UI thread sets before Start and the
		/// worker clears in its finally block. While the flag is true, no second thread is started
		/// and the UI waiting loop keeps running.
		/// </summary>
		private System.Threading.Thread mThreadDeviceType;    //ThreadDeviceType to read the MP85 type
		private bool mThreadDeviceTypeIsAlive;  //is thread ThreadDeviceType alive
		private System.Threading.Thread mThreadUpdateInputOutputbits;    //ThreadUpdateInputOutputbits to read the I/O configuration
		private bool mThreadUpdateInputOutputbitsIsAlive;  //is thread ThreadUpdateInputOutputbits alive
		private System.Threading.Thread mThreadUpdateMP85;    //ThreadUpdateMP85 to update MP85
		private bool mThreadUpdateMP85IsAlive;  //is thread ThreadUpdateMP85  alive
		private System.Threading.Thread mThreadTimerUpdateValue;    //ThreadTimerUpdateValue to read the actual values
		private bool mThreadTimerUpdateValueIsAlive;  //is thread ThreadTimerUpdateValue  alive
		/// <summary>
		/// Parameter-set number as text and as a number, both written by ThreadTimerUpdateValue.
		/// The text is copied to LabelActualParameterNumber on the UI thread, and Apply compares
		/// the number.
		/// </summary>
		private string mLabelActualParameterNumber;  //value of LabelActualParameterNumber
		private int mCurrentParameter; 
		private System.Threading.Thread mThreadSave;    //ThreadSave
		private bool mThreadSaveIsAlive;  //is thread ThreadSave  alive
		/// <summary>
		/// Last help window opened by buttonHelp_Click.
		/// </summary>
		private FormHelp mDlgHelp;
		/// <summary>
		/// Worker that reads the amplifier type into MP85type for the constructor. A connection
		/// timeout or a missing resource hands control to the parent, but only if no emergency-stop
		/// thread is already flagged. In that case it marks one as running, requests a reconnect,
		/// logs, records this method as the origin and starts the parent's ThreadNotAusStop on a
		/// thread named NotAus. Any other failure is only logged, and MP85type keeps its previous
		/// value. The finally block always clears the alive flag, which ends the constructor's wait
		/// loop.
		/// </summary>
		private void ThreadDeviceType()
		{
			try
			{
				MP85type = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.MP85.SDO_AMPLIFIERTYPE);
			}
			catch (SELDAVIK.Communication.Connection.TimeoutException e)
			{
				// The parent's flag is checked and then set, so repeated failures do not start
				// another stop thread while one is flagged.
				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
					MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadDeviceType()");
					frmParent.ExceptionOrigine = "ThreadDeviceType()";
					frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
					frmParent.mThreadNotAusStop.Name = "NotAus";
					frmParent.mThreadNotAusStop.Start();
				}
			}
			catch (System.Resources.MissingManifestResourceException e)
			{
				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
					MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadDeviceType()");
					frmParent.ExceptionOrigine = "ThreadDeviceType()";
					frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
					frmParent.mThreadNotAusStop.Name = "NotAus";
					frmParent.mThreadNotAusStop.Start();
				}
			}
			catch (Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadDeviceType()");
			}
			finally
			{
				mThreadDeviceTypeIsAlive = false;
			}
		}
		/// <summary>
		/// Stops timer1 first, so no tick starts a device read while the form closes. With unsaved
		/// selections and a live connection the user is asked: only the answer "1" closes the form,
		/// and any other answer keeps it open with the timer running again. In offline mode, changes
		/// are dropped without asking.
		/// </summary>
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			timer1.Enabled = false;
			if (ValueHasChanged==true && frmParent.OfflineMode == false)
			{
				String myReturn = MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MSGValueHasChangedText"),ResourceManager.Instance.GetString("MSGValueHasChangedTitle"));


				if (myReturn == "1")
				{
					this.Close();
					// Hands focus back to frmParent2 once this form is closed.
					frmParent2.BringToFront();
					frmParent2.Activate();
				}      
				else
					timer1.Enabled = true;
			}

			else
			{
				this.Close();
				frmParent2.BringToFront();
				frmParent2.Activate();
			}
		}
		/// <summary>
		/// Reads the device's current I/O mapping and mirrors it into the status labels and every
		/// combo box. Fresh arrays are allocated before the worker starts, because the worker only
		/// fills existing slots. The UI thread then blocks in 100 ms sleeps until
		/// ThreadUpdateInputOutputbits clears its flag; if that worker failed, the unread entries
		/// stay zero. Selecting combo items here raises SelectedIndexChanged, so callers that want
		/// a clean state reset ValueHasChanged afterwards.
		/// </summary>
		private void UpdateInputOutputbits()
		{
			try
			{
				frmParent.mWaitCursor.Show();
				frmParent.mWaitCursor.Refresh();


				mOutputBits = new ushort[8];
				mInputBits = new ushort[15];
				mOutputBitsLogic = new ushort[8];
				// If a previous read worker is still flagged alive, no new one starts, and this
				// call waits for that one instead.
				if (mThreadUpdateInputOutputbitsIsAlive == false)
				{
					mThreadUpdateInputOutputbits = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadUpdateInputOutputbits));
					mThreadUpdateInputOutputbits.Name = "ThreadUpdateInputOutputbits";
					mThreadUpdateInputOutputbitsIsAlive = true;
					mThreadUpdateInputOutputbits.Start();
				}
				do
				{
					System.Threading.Thread.Sleep(100);
				} while (mThreadUpdateInputOutputbitsIsAlive == true);





				// Every input label starts as not assigned; the loop below overwrites only labels
				// that at least one function points to.
				labelInput1.Text=ResourceManager.Instance.GetString("labelInputNotAssigned");
				labelInput2.Text=ResourceManager.Instance.GetString("labelInputNotAssigned");
				labelInput3.Text=ResourceManager.Instance.GetString("labelInputNotAssigned");
				labelInput4.Text=ResourceManager.Instance.GetString("labelInputNotAssigned");
				labelInput5.Text=ResourceManager.Instance.GetString("labelInputNotAssigned");

				//set actual state of input preselection
				bool M1InputFound = false;
				bool M2InputFound = false;
				bool M3InputFound = false;
				bool M4InputFound = false;
				bool M5InputFound = false;
				InputBitIndex = 0;
				while (InputBitIndex <= 14)
				{
					// Values 101 to 105 name physical inputs 1 to 5; 100 and any other value
					// assign no label. Example: if slots 8 and 13 both hold 102, labelInput2 reads
					// InputName[8] + " + " + InputName[13].
					switch (mInputBits[InputBitIndex]) //sort
					{
						case 101: //M1
							if (M1InputFound == false)
							{
								labelInput1.Text = this.InputName[InputBitIndex];
								M1InputFound = true;
							}      
							else
							{
								labelInput1.Text = labelInput1.Text + " + " + InputName[InputBitIndex];
							}   
							break;
						case 102: //M2
							if (M2InputFound == false)
							{
								labelInput2.Text = this.InputName[InputBitIndex];
								M2InputFound = true;
							}      
							else
							{
								labelInput2.Text = labelInput2.Text + " + " + InputName[InputBitIndex];
							}   
							break;
						case 103: //M3
							if (M3InputFound == false)
							{
								labelInput3.Text = this.InputName[InputBitIndex];
								M3InputFound = true;
							}      
							else
							{
								labelInput3.Text = labelInput3.Text + " + " + InputName[InputBitIndex];
							}   
							break;
						case 104: //M4
							if (M4InputFound == false)
							{
								labelInput4.Text = this.InputName[InputBitIndex];
								M4InputFound = true;
							}      
							else
							{
								labelInput4.Text = labelInput4.Text + " + " + InputName[InputBitIndex];
							}   
							break;
						case 105: //M5
							if (M5InputFound == false)
							{
								labelInput5.Text = this.InputName[InputBitIndex];
								M5InputFound = true;
							}      
							else
							{
								labelInput5.Text = labelInput5.Text + " + " + InputName[InputBitIndex];
							}   
							break;
						default:
							break;
					}
					// Converts the stored value back to a combo index by subtracting 100, so 103
					// selects item 3. The case numbers fix which function each mInputBits slot
					// belongs to, and they must match the read order in
					// ThreadUpdateInputOutputbits and the write order in ThreadUpdateMP85.
					switch (InputBitIndex)
					{
						case 0:
							comboBoxClearstatX.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 1:
							comboBoxParamSetBit0X.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 2:
							comboBoxParamSetBit1X.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 3:
							comboBoxParamSetBit2X.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 4:
							comboBoxParamSetBit3X.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 5:
							comboBoxParamSetBit4X.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 6:
							comboBoxStartProcessX.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 7:
							comboBoxSaveStatX.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 8:
							comboBoxStartTransducerTestX.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 9:
							comboBoxShuntCalibrationX.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 10:
							comboBoxZeroBalanceX.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 11:
							comboBoxClearTotalStatX.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 12:
							comboBoxStartTransducerTestY.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 13:
							comboBoxShuntCalibrationY.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
						case 14:
							comboBoxZeroBalanceY.SelectedIndex = mInputBits[InputBitIndex] - 100;
							break;
					}
					InputBitIndex++;

				}
				//set actual state of output preselection
				labelOutput1.Text = "";
				labelOutput2.Text = "";
				labelOutput3.Text = "";
				labelOutput4.Text = "";
				labelOutput5.Text = "";
				labelOutput6.Text = "";
				labelOutput7.Text = "";
				labelOutput8.Text = "";
				OutputBitIndex = 0;
				// For each output, scans all 47 table rows for the code read from the device; the
				// matching row index becomes the combo selection and its name becomes the status
				// label. The logic value is mapped back by subtracting 135, so 136 selects item 1.
				// An output whose code is in no row keeps an empty label and falls back below.
				while (OutputBitIndex <=7)
				{
					// search for configurated output
					for (int i = 0; i <= 46; i++)
						if (OutputName[i, 0] == mOutputBits[OutputBitIndex].ToString())
						{
							switch (OutputBitIndex)
							{
								case 0:
									labelOutput1.Text = OutputName[i, 1];
									comboBoxOutput1.SelectedIndex = i;
									comboBoxLogic1.SelectedIndex=mOutputBitsLogic[OutputBitIndex]-135;
									break;
								case 1:
									labelOutput2.Text = OutputName[i, 1];
									comboBoxOutput2.SelectedIndex = i;
									comboBoxLogic2.SelectedIndex=mOutputBitsLogic[OutputBitIndex]-135;
									break;
								case 2:
									labelOutput3.Text = OutputName[i, 1];
									comboBoxOutput3.SelectedIndex = i;
									comboBoxLogic3.SelectedIndex=mOutputBitsLogic[OutputBitIndex]-135;
									break;
								case 3:
									labelOutput4.Text = OutputName[i, 1];
									comboBoxOutput4.SelectedIndex = i;
									comboBoxLogic4.SelectedIndex=mOutputBitsLogic[OutputBitIndex]-135;
									break;
								case 4:
									labelOutput5.Text = OutputName[i, 1];
									comboBoxOutput5.SelectedIndex = i;
									comboBoxLogic5.SelectedIndex=mOutputBitsLogic[OutputBitIndex]-135;
									break;
								case 5:
									labelOutput6.Text = OutputName[i, 1];
									comboBoxOutput6.SelectedIndex = i;
									comboBoxLogic6.SelectedIndex=mOutputBitsLogic[OutputBitIndex]-135;
									break;
								case 6:
									labelOutput7.Text = OutputName[i, 1];
									comboBoxOutput7.SelectedIndex = i;
									comboBoxLogic7.SelectedIndex=mOutputBitsLogic[OutputBitIndex]-135;
									break;
								case 7:
									labelOutput8.Text = OutputName[i, 1];
									comboBoxOutput8.SelectedIndex = i;
									comboBoxLogic8.SelectedIndex=mOutputBitsLogic[OutputBitIndex]-135;
									break;
							default:
									break;
							}
						}
					OutputBitIndex++;
				}
				// A status label with empty text falls back to table row 0 with logic item 0.
				if (labelOutput1.Text == "")
				{
					labelOutput1.Text = OutputName[0, 1];
					comboBoxOutput1.SelectedIndex = 0;
					comboBoxLogic1.SelectedIndex = 0;
				}
				if (labelOutput2.Text == "")
				{
					labelOutput2.Text = OutputName[0, 1];
					comboBoxOutput2.SelectedIndex = 0;
					comboBoxLogic2.SelectedIndex = 0;
				}
				if (labelOutput3.Text == "")
				{
					labelOutput3.Text = OutputName[0, 1];
					comboBoxOutput3.SelectedIndex = 0;
					comboBoxLogic3.SelectedIndex = 0;
				}
				if (labelOutput4.Text == "")
				{
					labelOutput4.Text = OutputName[0, 1];
					comboBoxOutput4.SelectedIndex = 0;
					comboBoxLogic4.SelectedIndex = 0;
				}
				if (labelOutput5.Text == "")
				{
					labelOutput5.Text = OutputName[0, 1];
					comboBoxOutput5.SelectedIndex = 0;
					comboBoxLogic5.SelectedIndex = 0;
				}
				if (labelOutput6.Text == "")
				{
					labelOutput6.Text = OutputName[0, 1];
					comboBoxOutput6.SelectedIndex = 0;
					comboBoxLogic6.SelectedIndex = 0;
				}
				if (labelOutput7.Text == "")
				{
					labelOutput7.Text = OutputName[0, 1];
					comboBoxOutput7.SelectedIndex = 0;
					comboBoxLogic7.SelectedIndex = 0;
				}
				if (labelOutput8.Text == "")
				{
					labelOutput8.Text = OutputName[0, 1];
					comboBoxOutput8.SelectedIndex = 0;
					comboBoxLogic8.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				// Any failure, such as a stored value that gives an index outside a combo's items,
				// is logged and shown; the wait cursor is hidden either way.
				MyLogging.MyLogging.LogMyState(ex, this.Name, "UpdateInputOutputbits()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "UpdateInputOutputbits()",false,System.Drawing.Color.Maroon);
			} 
			finally
			{
				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
			}
		}
		/// <summary>
		/// Worker that reads 15 input assignments, 8 output functions and 8 output logic values in
		/// a fixed order; the UI loops rely on the array slot of each read. The reads stop at the
		/// first exception, so later slots keep whatever the caller allocated. Error handling and
		/// the final flag clear follow the same pattern as ThreadDeviceType.
		/// </summary>
		private void ThreadUpdateInputOutputbits()
		{
			try
			{
				mInputBits[0] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_DELSTATISTIC); //read input bits
				mInputBits[1] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_LOADPARASET_BIT0); //read input bits
				mInputBits[2] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_LOADPARASET_BIT1); //read input bits
				mInputBits[3] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_LOADPARASET_BIT2); //read input bits
				mInputBits[4] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_LOADPARASET_BIT3); //read input bits
				mInputBits[5] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_LOADPARASET_BIT4); //read input bits
				mInputBits[6] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_PROCESS); //read input bits
				mInputBits[7] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_SAVESTATISTIC); //read input bits
				mInputBits[8] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_SENSORTEST_1); //read input bits
				mInputBits[9] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_SHUNTCALIBRATION_1); //read input bits
				mInputBits[10] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_ZEROBALANCE_1); //read input bits

				// Slots 0 to 10 use toolkit definitions; slots 11 to 14 use the ones built in the
				// constructor.
				mInputBits[11] = mDevice.Connection.ReadSDO(SDO_DELSTATISTICALL); //read input bits
				mInputBits[12] = mDevice.Connection.ReadSDO(SDO_SENSORTEST_2); //read input bits
				mInputBits[13] = mDevice.Connection.ReadSDO(SDO_SHUNTCALIBRATION_2); //read input bits
				mInputBits[14] = mDevice.Connection.ReadSDO(SDO_ZEROBALANCE_2); //read input bits

				mOutputBits[0] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalOutputBit.SDO_FUNCTION_1); //read output bits
				mOutputBits[1] = mDevice.Connection.ReadSDO(SDO_FUNCTION_2); //read output bits
				mOutputBits[2] = mDevice.Connection.ReadSDO(SDO_FUNCTION_3); //read output bits
				mOutputBits[3] = mDevice.Connection.ReadSDO(SDO_FUNCTION_4); //read output bits
				mOutputBits[4] = mDevice.Connection.ReadSDO(SDO_FUNCTION_5); //read output bits
				mOutputBits[5] = mDevice.Connection.ReadSDO(SDO_FUNCTION_6); //read output bits
				mOutputBits[6] = mDevice.Connection.ReadSDO(SDO_FUNCTION_7); //read output bits
				mOutputBits[7] = mDevice.Connection.ReadSDO(SDO_FUNCTION_8); //read output bits

				mOutputBitsLogic[0] = mDevice.Connection.ReadSDO(SELDAVIK.MP85AToolkit.DigitalOutputBit.SDO_LOGIC_1); //read output bits
				mOutputBitsLogic[1] = mDevice.Connection.ReadSDO(SDO_LOGIC_2); //read output bits
				mOutputBitsLogic[2] = mDevice.Connection.ReadSDO(SDO_LOGIC_3); //read output bits
				mOutputBitsLogic[3] = mDevice.Connection.ReadSDO(SDO_LOGIC_4); //read output bits
				mOutputBitsLogic[4] = mDevice.Connection.ReadSDO(SDO_LOGIC_5); //read output bits
				mOutputBitsLogic[5] = mDevice.Connection.ReadSDO(SDO_LOGIC_6); //read output bits
				mOutputBitsLogic[6] = mDevice.Connection.ReadSDO(SDO_LOGIC_7); //read output bits
				mOutputBitsLogic[7] = mDevice.Connection.ReadSDO(SDO_LOGIC_8); //read output bits

			}
			catch (SELDAVIK.Communication.Connection.TimeoutException e)
			{
				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
					MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateInputOutputbits()");
					frmParent.ExceptionOrigine = "ThreadUpdateInputOutputbits()";
					frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
					frmParent.mThreadNotAusStop.Name = "NotAus";
					frmParent.mThreadNotAusStop.Start();
				}
			}
			catch (System.Resources.MissingManifestResourceException e)
			{
				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
					MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateInputOutputbits()");
					frmParent.ExceptionOrigine = "ThreadUpdateInputOutputbits()";
					frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
					frmParent.mThreadNotAusStop.Name = "NotAus";
					frmParent.mThreadNotAusStop.Start();
				}
			}
			catch (Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateInputOutputbits()");
			}
			finally
			{
				mThreadUpdateInputOutputbitsIsAlive = false;
			}
		}
		/// <summary>
		/// Turns the current combo selections back into device values, writes them, then reads the
		/// device again so the form shows what the device actually holds. Save, Apply, Close and
		/// Help are disabled during the write so no second action can start. Afterwards Save, Close
		/// and Help come back, while Apply stays disabled until the timer sees ValueHasChanged
		/// again. The arrays written here are the ones allocated by the last UpdateInputOutputbits,
		/// so that call must have run first.
		/// </summary>
		private void UpdateMP85()
		{
			try
			{
				frmParent.mWaitCursor.Show();
				frmParent.mWaitCursor.Refresh();
				buttonSaveIO.Enabled=false;
				buttonApplyIO.Enabled=false;
				buttonCloseIO.Enabled=false;
				buttonHelp.Enabled=false;
				InputBitIndex = 0;
				while (InputBitIndex <=14)
				{
					switch (InputBitIndex)
					{
						case 0:
							// Inverse of the read mapping: combo index k is stored as 100 + k, so
							// item 2 writes 102.
							mInputBits[InputBitIndex] =(ushort)(comboBoxClearstatX.SelectedIndex + 100);
							break;
						case 1:
							mInputBits[InputBitIndex] =(ushort)(comboBoxParamSetBit0X.SelectedIndex + 100);
							break;
						case 2:
							mInputBits[InputBitIndex] =(ushort)(comboBoxParamSetBit1X.SelectedIndex + 100);
							break;
						case 3:
							mInputBits[InputBitIndex] =(ushort)(comboBoxParamSetBit2X.SelectedIndex + 100);
							break;
						case 4:
							mInputBits[InputBitIndex] =(ushort)(comboBoxParamSetBit3X.SelectedIndex + 100);
							break;
						case 5:
							mInputBits[InputBitIndex] =(ushort)(comboBoxParamSetBit4X.SelectedIndex + 100);
							break;
						case 6:
							mInputBits[InputBitIndex] =(ushort)(comboBoxStartProcessX.SelectedIndex + 100);
							break;
						case 7:
							mInputBits[InputBitIndex] =(ushort)(comboBoxSaveStatX.SelectedIndex + 100);
							break;
						case 8:
							mInputBits[InputBitIndex] =(ushort)(comboBoxStartTransducerTestX.SelectedIndex + 100);
							break;
						case 9:
							mInputBits[InputBitIndex] =(ushort)(comboBoxShuntCalibrationX.SelectedIndex + 100);
							break;
						case 10:
							mInputBits[InputBitIndex] =(ushort)(comboBoxZeroBalanceX.SelectedIndex + 100);
							break;
						case 11:
							mInputBits[InputBitIndex] = (ushort)(comboBoxClearTotalStatX.SelectedIndex + 100);
							break;
						case 12:
							mInputBits[InputBitIndex] = (ushort)(comboBoxStartTransducerTestY.SelectedIndex + 100);
							break;
						case 13:
							mInputBits[InputBitIndex] = (ushort)(comboBoxShuntCalibrationY.SelectedIndex + 100);
							break;
						case 14:
							mInputBits[InputBitIndex] = (ushort)(comboBoxZeroBalanceY.SelectedIndex + 100);
							break;
						default:
							break;
					}
					InputBitIndex++;
				}
				OutputBitIndex = 0;
				while (OutputBitIndex <= 7)
				{
					switch (OutputBitIndex)
					{
						case 0:
							// The selected row's code text is parsed back to a number; the largest
							// code in the table, 22100, still fits in a ushort. Logic item k is
							// stored as 135 + k.
							mOutputBits[OutputBitIndex] = ushort.Parse(OutputName[comboBoxOutput1.SelectedIndex, 0]);
							mOutputBitsLogic[OutputBitIndex] = (ushort)(comboBoxLogic1.SelectedIndex + 135);
							break;
						case 1:
							mOutputBits[OutputBitIndex] = ushort.Parse(OutputName[comboBoxOutput2.SelectedIndex, 0]);
							mOutputBitsLogic[OutputBitIndex] = (ushort)(comboBoxLogic2.SelectedIndex + 135);
							break;
						case 2:
							mOutputBits[OutputBitIndex] = ushort.Parse(OutputName[comboBoxOutput3.SelectedIndex, 0]);
							mOutputBitsLogic[OutputBitIndex] = (ushort)(comboBoxLogic3.SelectedIndex + 135);
							break;
						case 3:
							mOutputBits[OutputBitIndex] = ushort.Parse(OutputName[comboBoxOutput4.SelectedIndex, 0]);
							mOutputBitsLogic[OutputBitIndex] = (ushort)(comboBoxLogic4.SelectedIndex + 135);
							break;
						case 4:
							mOutputBits[OutputBitIndex] = ushort.Parse(OutputName[comboBoxOutput5.SelectedIndex, 0]);
							mOutputBitsLogic[OutputBitIndex] = (ushort)(comboBoxLogic5.SelectedIndex + 135);
							break;
						case 5:
							mOutputBits[OutputBitIndex] = ushort.Parse(OutputName[comboBoxOutput6.SelectedIndex, 0]);
							mOutputBitsLogic[OutputBitIndex] = (ushort)(comboBoxLogic6.SelectedIndex + 135);
							break;
						case 6:
							mOutputBits[OutputBitIndex] = ushort.Parse(OutputName[comboBoxOutput7.SelectedIndex, 0]);
							mOutputBitsLogic[OutputBitIndex] = (ushort)(comboBoxLogic7.SelectedIndex + 135);
							break;
						case 7:
							mOutputBits[OutputBitIndex] = ushort.Parse(OutputName[comboBoxOutput8.SelectedIndex, 0]);
							mOutputBitsLogic[OutputBitIndex] = (ushort)(comboBoxLogic8.SelectedIndex + 135);
							break;
						default:
							break;
					}
					OutputBitIndex++;
				}
				// Same start-and-wait handshake as the read: the UI thread sleeps in 100 ms steps
				// until ThreadUpdateMP85 clears its flag.
				if (mThreadUpdateMP85IsAlive == false)
				{
					mThreadUpdateMP85 = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadUpdateMP85));
					mThreadUpdateMP85.Name = "ThreadUpdateMP85";
					mThreadUpdateMP85IsAlive = true;
					mThreadUpdateMP85.Start();
				}
				do
				{
					System.Threading.Thread.Sleep(100);
				} while (mThreadUpdateMP85IsAlive == true);

				// The read-back replaces the arrays and reselects every combo, so the form
				// reflects what the device accepted.
				UpdateInputOutputbits();
				buttonSaveIO.Enabled=true;
				buttonCloseIO.Enabled=true;
				buttonHelp.Enabled=true;
			}
			catch (Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex, this.Name, "UpdateMP85()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "UpdateMP85()",false,System.Drawing.Color.Maroon);
				buttonCloseIO.Enabled=true;
				buttonHelp.Enabled=true;
			}
			finally
			{
				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
			}
		}
		/// <summary>
		/// Worker that writes every slot to the same SDO it was read from in
		/// ThreadUpdateInputOutputbits: inputs first, then output functions, then output logic. A
		/// failure stops the sequence, so the device keeps only the earlier writes, and the
		/// read-back in UpdateMP85 then shows that mixed state. Exceptions are handled as in
		/// ThreadDeviceType.
		/// </summary>
		private void ThreadUpdateMP85()
		{
			try
			{
				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_DELSTATISTIC, mInputBits[0]);
				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_LOADPARASET_BIT0, mInputBits[1]);
				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_LOADPARASET_BIT1, mInputBits[2]);
				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_LOADPARASET_BIT2, mInputBits[3]);
				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_LOADPARASET_BIT3, mInputBits[4]);
				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_LOADPARASET_BIT4, mInputBits[5]);
				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_PROCESS, mInputBits[6]);
				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_SAVESTATISTIC, mInputBits[7]);
				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_SENSORTEST_1, mInputBits[8]);
				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_SHUNTCALIBRATION_1, mInputBits[9]);
				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalInputBit.SDO_ZEROBALANCE_1, mInputBits[10]);

				mDevice.Connection.WriteSDO(SDO_DELSTATISTICALL, mInputBits[11]);
				mDevice.Connection.WriteSDO(SDO_SENSORTEST_2, mInputBits[12]);
				mDevice.Connection.WriteSDO(SDO_SHUNTCALIBRATION_2, mInputBits[13]);
				mDevice.Connection.WriteSDO(SDO_ZEROBALANCE_2, mInputBits[14]);

				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalOutputBit.SDO_FUNCTION_1, mOutputBits[0]);
				mDevice.Connection.WriteSDO(SDO_FUNCTION_2, mOutputBits[1]);
				mDevice.Connection.WriteSDO(SDO_FUNCTION_3, mOutputBits[2]);
				mDevice.Connection.WriteSDO(SDO_FUNCTION_4, mOutputBits[3]);
				mDevice.Connection.WriteSDO(SDO_FUNCTION_5, mOutputBits[4]);
				mDevice.Connection.WriteSDO(SDO_FUNCTION_6, mOutputBits[5]);
				mDevice.Connection.WriteSDO(SDO_FUNCTION_7, mOutputBits[6]);
				mDevice.Connection.WriteSDO(SDO_FUNCTION_8, mOutputBits[7]);

				mDevice.Connection.WriteSDO(SELDAVIK.MP85AToolkit.DigitalOutputBit.SDO_LOGIC_1, mOutputBitsLogic[0]);
				mDevice.Connection.WriteSDO(SDO_LOGIC_2, mOutputBitsLogic[1]);
				mDevice.Connection.WriteSDO(SDO_LOGIC_3, mOutputBitsLogic[2]);
				mDevice.Connection.WriteSDO(SDO_LOGIC_4, mOutputBitsLogic[3]);
				mDevice.Connection.WriteSDO(SDO_LOGIC_5, mOutputBitsLogic[4]);
				mDevice.Connection.WriteSDO(SDO_LOGIC_6, mOutputBitsLogic[5]);
				mDevice.Connection.WriteSDO(SDO_LOGIC_7, mOutputBitsLogic[6]);
				mDevice.Connection.WriteSDO(SDO_LOGIC_8, mOutputBitsLogic[7]);
			}
			catch (SELDAVIK.Communication.Connection.TimeoutException e)
			{
				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
					MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateMP85()");
					frmParent.ExceptionOrigine = "ThreadUpdateMP85()";
					frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
					frmParent.mThreadNotAusStop.Name = "NotAus";
					frmParent.mThreadNotAusStop.Start();
				}
			}
			catch (System.Resources.MissingManifestResourceException e)
			{
				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
					MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateMP85()");
					frmParent.ExceptionOrigine = "ThreadUpdateMP85()";
					frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
					frmParent.mThreadNotAusStop.Name = "NotAus";
					frmParent.mThreadNotAusStop.Start();
				}
			}
			catch (Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadUpdateMP85()");
			}
			finally
			{
				mThreadUpdateMP85IsAlive = false;
			}
		}

		/// <summary>
		/// Reads the device configuration again, with the parent's Process_Bit raised for the
		/// duration of the call.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			frmParent.Process_Bit = true;
			UpdateInputOutputbits();
			frmParent.Process_Bit = false;
		}

		/// <summary>
		/// On each tick while connected, runs ThreadTimerUpdateValue and waits for it, then copies
		/// its results to the UI: the parameter-set number, Apply when selections have changed, and
		/// the lamp colours. Red means the bit is 1 and gray means 0. DIOstateBin lists bit 0
		/// first, so characters 0 to 7 drive outputs 1 to 8 and characters 8 to 12 drive inputs 1
		/// to 5. The device work runs on the worker, but the tick still blocks the UI until it
		/// ends.
		/// </summary>
		private void timerUpdateValue_Tick(object sender, System.EventArgs e)
		{
			// When disconnected, the tick does nothing, so the lamps keep their last colours.
			if (mDevice.IsConnected==true)
			{
				if (mThreadTimerUpdateValueIsAlive == false)
				{
					mThreadTimerUpdateValue = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadTimerUpdateValue));
					mThreadTimerUpdateValue.Name = "ThreadTimerUpdateValue";
					mThreadTimerUpdateValueIsAlive = true;
					mThreadTimerUpdateValue.Start();
				}
				do
				{
					System.Threading.Thread.Sleep(100);
				} while (mThreadTimerUpdateValueIsAlive == true);
				// Worker results are applied here because controls are only touched from the UI
				// thread.
				LabelActualParameterNumber.Text = mLabelActualParameterNumber;
				if (ValueHasChanged==true)
				{
					buttonApplyIO.Enabled=true;
				}
				// Example: DIOstate 257 (bits 0 and 8 set) turns output 1 and input 1 red and
				// leaves every other lamp gray.
				if (DIOstateBin.Substring(8,1)=="1")
				{
					panelInput1.BackColor=Color.Red;
				}
				else
				{
					panelInput1.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(9,1)=="1")
				{
					panelInput2.BackColor=Color.Red;
				}
				else
				{
					panelInput2.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(10,1)=="1")
				{
					panelInput3.BackColor=Color.Red;
				}
				else
				{
					panelInput3.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(11,1)=="1")
				{
					panelInput4.BackColor=Color.Red;
				}
				else
				{
					panelInput4.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(12,1)=="1")
				{
					panelInput5.BackColor=Color.Red;
				}
				else
				{
					panelInput5.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(0,1)=="1")
				{
					panelOutput1.BackColor=Color.Red;
				}
				else
				{
					panelOutput1.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(1,1)=="1")
				{
					panelOutput2.BackColor=Color.Red;
				}
				else
				{
					panelOutput2.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(2,1)=="1")
				{
					panelOutput3.BackColor=Color.Red;
				}
				else
				{
					panelOutput3.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(3,1)=="1")
				{
					panelOutput4.BackColor=Color.Red;
				}
				else
				{
					panelOutput4.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(4,1)=="1")
				{
					panelOutput5.BackColor=Color.Red;
				}
				else
				{
					panelOutput5.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(5,1)=="1")
				{
					panelOutput6.BackColor=Color.Red;
				}
				else
				{
					panelOutput6.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(6,1)=="1")
				{
					panelOutput7.BackColor=Color.Red;
				}
				else
				{
					panelOutput7.BackColor=Color.Gray;
				}
				if (DIOstateBin.Substring(7,1)=="1")
				{
					panelOutput8.BackColor=Color.Red;
				}
				else
				{
					panelOutput8.BackColor=Color.Gray;
				}
			}
		}
		/// <summary>
		/// Worker that reads the current parameter set and the packed digital I/O state for the
		/// timer tick. DIOState is converted to a 13-character bit string here, so the tick only
		/// compares characters. The parameter set is read twice: once for the label text and once
		/// for mCurrentParameter, which Apply checks. Failures are handled as in ThreadDeviceType.
		/// </summary>
		private void ThreadTimerUpdateValue()
		{
			try
			{
				mLabelActualParameterNumber = mDevice.CurrentParameterset.ToString();
				DIOstate = mDevice.DigitalIO.DIOState;
				DIOstateBin = IntegerToBin(DIOstate, 13);
				mCurrentParameter=mDevice.CurrentParameterset;
			}
			catch (SELDAVIK.Communication.Connection.TimeoutException e)
			{
				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
					MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadTimerUpdateValue()");
					frmParent.ExceptionOrigine = "ThreadTimerUpdateValue()";
					frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
					frmParent.mThreadNotAusStop.Name = "NotAus";
					frmParent.mThreadNotAusStop.Start();
				}
			}
			catch (System.Resources.MissingManifestResourceException e)
			{
				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
					MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadTimerUpdateValue()");
					frmParent.ExceptionOrigine = "ThreadTimerUpdateValue()";
					frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
					frmParent.mThreadNotAusStop.Name = "NotAus";
					frmParent.mThreadNotAusStop.Start();
				}
			}
			catch (Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadTimerUpdateValue()");
			}
			finally
			{
				mThreadTimerUpdateValueIsAlive = false;
			}
		}
		/// <summary>
		/// Returns the BinOutputLength lowest binary digits of InputInteger, least significant bit
		/// first. The first loop stores remainders from the end of the array backwards, and the
		/// output loop walks the array from the end. Example with length 13: 5 stores 1, 0, 1 at
		/// positions 12, 11, 10, and the result is 1010000000000, so character k equals bit k. Zero
		/// or negative input gives all zeros. The value must be below 2 to the power
		/// BinOutputLength (8192 for 13 digits), or the array index runs below zero.
		/// </summary>
		private string IntegerToBin(int InputInteger, int BinOutputLength)
		{
			string BinOutput = "";
			int[] ConvertedInput = new int[BinOutputLength];
			int index = BinOutputLength;
			while (InputInteger > 0)
			{
				int remainder = InputInteger % 2;
				ConvertedInput[--index] = remainder;
				InputInteger = InputInteger / 2;
			}
			for (int i = ConvertedInput.Length; i != 0; i--)
			{
				if (Convert.ToInt32(ConvertedInput.GetValue(i-1)) >= base10)
				{
					BinOutput = BinOutput + cHexa[Convert.ToInt32(ConvertedInput.GetValue(i)) % base10];
				}
				else
				{
					BinOutput = BinOutput + ConvertedInput.GetValue(i-1);
				}
			}
			return BinOutput;
		}
		/// <summary>
		/// Writes the selections only if the parameter set from the last timer read still equals
		/// the one the form opened with; otherwise it shows a message and changes nothing.
		/// ValueHasChanged is cleared after the write and read-back, because the read-back's
		/// reselection would otherwise leave it set.
		/// </summary>
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			if (mCurrentParameter==OriginalProgrammNumber)
			{
				frmParent.Process_Bit = true;
				UpdateMP85();
				ValueHasChanged=false;
				frmParent.Process_Bit = false;
			}
			else
			{
				MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("ProgramNumberHasChanged"),false,System.Drawing.Color.Maroon);
			}
		}
		/// <summary>
		/// Stores the device's active parameter set, guarded by the same set-number check as Apply,
		/// but reading the number from the device directly. Only UpdateMP85 enables Save, so in
		/// this form a save always follows an Apply. When not connected, only Process_Bit is
		/// toggled. After the save, Help and Close come back, while Save and Apply stay disabled.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			if (mDevice.CurrentParameterset == OriginalProgrammNumber)
			{
				frmParent.Process_Bit = true;
				if (mDevice.IsConnected == true)
				{
					try
					{
						frmParent.mWaitCursor.Show();
						frmParent.mWaitCursor.Refresh();
						buttonSaveIO.Enabled=false;
						buttonApplyIO.Enabled=false;
						buttonCloseIO.Enabled=false;
						buttonHelp.Enabled=false;
						// If a save worker is still flagged, this call waits for it instead of
						// starting another.
						if (mThreadSaveIsAlive == false)
						{
							mThreadSave = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadSave));
							mThreadSave.Name = "ThreadSave";
							mThreadSaveIsAlive = true;
							mThreadSave.Start();
						}
						do
						{
							System.Threading.Thread.Sleep(100);
						} while (mThreadSaveIsAlive == true);
						buttonHelp.Enabled=true;
						buttonCloseIO.Enabled=true;
					}
					catch (Exception ex)
					{
						MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonSave_Click()");
						MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonSave_Click()",false,System.Drawing.Color.Maroon);
					}
					finally
					{
						frmParent.mWaitCursor.Hide();
						frmParent.mWaitCursor.Refresh();
					}
				}
				frmParent.Process_Bit = false;
			} else  
			{
				MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("ProgramNumberHasChanged"),false,System.Drawing.Color.Maroon);
			}
		}
		/// <summary>
		/// Worker that saves the current parameter set on the device. The connection's read and
		/// write timeouts are raised to 10000 for the save and then set back to the values read
		/// before it. The set number is read again here rather than taken from the caller. Failures
		/// are handled as in ThreadDeviceType.
		/// </summary>
		private void ThreadSave()
		{
			// The old timeouts are kept first so they can be restored after the save.
			uint oldTOut = mDevice.Connection.ReadTimeout;
			uint oldTIn = mDevice.Connection.WriteTimeout;
			try
			{
				mDevice.Connection.ReadTimeout = 10000;
				mDevice.Connection.WriteTimeout = 10000;
				ushort myParameterSet = mDevice.CurrentParameterset;
				mDevice.SaveParameterSet(myParameterSet);
			}
			catch (SELDAVIK.Communication.Connection.TimeoutException e)
			{
				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
					MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadSave()");
					frmParent.ExceptionOrigine = "ThreadSave()";
					frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
					frmParent.mThreadNotAusStop.Name = "NotAus";
					frmParent.mThreadNotAusStop.Start();
				}
			}
			catch (System.Resources.MissingManifestResourceException e)
			{
				if (frmParent.mThreadNotAusSopIsAlive == false)
				{
					frmParent.mThreadNotAusSopIsAlive = true;
					frmParent.TryToReconnect = true;
					MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadSave()");
					frmParent.ExceptionOrigine = "ThreadSave()";
					frmParent.mThreadNotAusStop = new System.Threading.Thread(new System.Threading.ThreadStart(frmParent.ThreadNotAusStop));
					frmParent.mThreadNotAusStop.Name = "NotAus";
					frmParent.mThreadNotAusStop.Start();
				}
			}
			catch (Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "ThreadSave()");
			}
			finally
			{
				mDevice.Connection.ReadTimeout = oldTOut;
				mDevice.Connection.WriteTimeout = oldTIn;
				mThreadSaveIsAlive = false;
			}
		}

		/// <summary>
		/// Shared handler for every combo box. It only marks the form as changed, so selections
		/// made in code count as changes too.
		/// </summary>
		private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValueHasChanged=true;
		}

		/// <summary>
		/// Ctrl+E saves a screenshot named after the form; KeyPreview lets the form see the key
		/// even when a combo box has focus.
		/// </summary>
		private void FormInputOutput_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.E)
			{
				Utility.ScreenShot.ScreenShot shot = new Utility.ScreenShot.ScreenShot();
				shot.Snapshot(this.Name.ToString() + ".bmp");
			}
		}

		/// <summary>
		/// Opens the help window for this form without waiting for it to close. The form is
		/// disabled only while the window is created and shown, and the finally block re-enables it
		/// even if that fails.
		/// </summary>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Enabled=false;
				mDlgHelp = new EASYMonitor.FormHelp(this.Name, this, frmParent);
				mDlgHelp.Show();
				this.Enabled=true;
			}
			catch (Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonHelp_Click()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonHelp_Click()", false, System.Drawing.Color.Maroon);
			}
			finally
			{
				this.Enabled=true;
			}
		}
		#endregion
		#region alt
		/// <summary>
		/// Builds the form around a device handle and the two owner forms. The device type is read
		/// before the SDO definitions and combo items are set up, and UpdateInputOutputbits needs
		/// both, so it runs last. In offline mode there is no device access, the timer stays off
		/// and the parameter-set label is blank. Any exception is logged and shown, and the form
		/// stays partly set up.
		/// </summary>
		public FormInputOutput(ref SELDAVIK.MP85AToolkit.MP85 Device, FormMain frm, System.Windows.Forms.Form frm2)
		{
			try
			{
				mDevice = Device;
				frmParent = frm;
				frmParent2 =frm2;
				// The wait cursor stays up while the resources load and the type is read.
				frmParent.mWaitCursor.Show();
				frmParent.mWaitCursor.Refresh();
				InitializeComponent();
				//Set language strings
				labelProgramNumberIO.Text=ResourceManager.Instance.GetString("labelProgramNumberIO");
				tabPage1IO.Text=ResourceManager.Instance.GetString("tabPage1IO");
				tabPage2IO.Text=ResourceManager.Instance.GetString("tabPage2IO");
				tabPage3IO.Text=ResourceManager.Instance.GetString("tabPage3IO");
				tabPage4IO.Text=ResourceManager.Instance.GetString("tabPage4IO");
				labelInputs.Text=ResourceManager.Instance.GetString("labelInputs");
				labelOutputs.Text=ResourceManager.Instance.GetString("labelOutputs");
				labelChannelX1.Text=ResourceManager.Instance.GetString("labelChannelX1");
				// The X and Y captions on the second input tab reuse the first tab's resource
				// keys, so both tabs show the same channel titles.
				labelChannelX2.Text=ResourceManager.Instance.GetString("labelChannelX1");
				labelChannelY1.Text=ResourceManager.Instance.GetString("labelChannelY1");
				labelChannelY2.Text=ResourceManager.Instance.GetString("labelChannelY1");
				labelInputZeroBalance.Text=ResourceManager.Instance.GetString("labelInputZeroBalance");
				labelInputShuntCalibration.Text=ResourceManager.Instance.GetString("labelInputShuntCalibration");
				labelInputLoadPara0.Text=ResourceManager.Instance.GetString("labelInputLoadPara0");
				labelInputLoadPara1.Text=ResourceManager.Instance.GetString("labelInputLoadPara1");
				labelInputLoadPara2.Text=ResourceManager.Instance.GetString("labelInputLoadPara2");
				labelInputLoadPara3.Text=ResourceManager.Instance.GetString("labelInputLoadPara3");
				labelInputLoadPara4.Text=ResourceManager.Instance.GetString("labelInputLoadPara4");
				labelInputSetStartEnd.Text=ResourceManager.Instance.GetString("labelInputSetStartEnd");
				labelInputTransTest.Text=ResourceManager.Instance.GetString("labelInputTransTest");
				labelInputSetClearStat.Text=ResourceManager.Instance.GetString("labelInputSetClearStat");
				labelInputSetClearTTStat.Text=ResourceManager.Instance.GetString("labelInputSetClearTTStat");
				labelInputSetSaveStats.Text=ResourceManager.Instance.GetString("labelInputSetSaveStats");
				labelFunction.Text=ResourceManager.Instance.GetString("labelFunction");
				labelLogic.Text=ResourceManager.Instance.GetString("labelLogic");
				labelOut1.Text=ResourceManager.Instance.GetString("labelOut1");
				labelOut2.Text=ResourceManager.Instance.GetString("labelOut2");
				labelOut3.Text=ResourceManager.Instance.GetString("labelOut3");
				labelOut4.Text=ResourceManager.Instance.GetString("labelOut4");
				labelOut5.Text=ResourceManager.Instance.GetString("labelOut5");
				labelOut6.Text=ResourceManager.Instance.GetString("labelOut6");
				labelOut7.Text=ResourceManager.Instance.GetString("labelOut7");
				labelOut8.Text=ResourceManager.Instance.GetString("labelOut8");

				//Set input names
				InputName[0]  = ResourceManager.Instance.GetString("InputName1");
				InputName[1]  = ResourceManager.Instance.GetString("InputName2");
				InputName[2]  = ResourceManager.Instance.GetString("InputName3");
				InputName[3]  = ResourceManager.Instance.GetString("InputName4");
				InputName[4]  = ResourceManager.Instance.GetString("InputName5");
				InputName[5]  = ResourceManager.Instance.GetString("InputName6");
				InputName[6]  = ResourceManager.Instance.GetString("InputName7");
				InputName[7]  = ResourceManager.Instance.GetString("InputName8");
				InputName[8]  = ResourceManager.Instance.GetString("InputName9");
				InputName[9]  = ResourceManager.Instance.GetString("InputName10");
				InputName[10]  = ResourceManager.Instance.GetString("InputName11");
				InputName[11] = ResourceManager.Instance.GetString("InputName12");
				InputName[12] = ResourceManager.Instance.GetString("InputName13");
				InputName[13] = ResourceManager.Instance.GetString("InputName14");
				InputName[14] = ResourceManager.Instance.GetString("InputName15");

				//Set output names
				OutputName[0, 0] = "200";
				OutputName[0, 1] = ResourceManager.Instance.GetString("OutputName1");

				OutputName[1, 0] = "221";
				OutputName[1, 1] = ResourceManager.Instance.GetString("OutputName2");

				OutputName[2, 0] = "222";
				OutputName[2, 1] = ResourceManager.Instance.GetString("OutputName3");

				OutputName[3, 0] = "223";
				OutputName[3, 1] = ResourceManager.Instance.GetString("OutputName4");

				OutputName[4, 0] = "224";
				OutputName[4, 1] = ResourceManager.Instance.GetString("OutputName5");

				OutputName[5, 0] = "241";
				OutputName[5, 1] = ResourceManager.Instance.GetString("OutputName6");

				OutputName[6, 0] = "242";
				OutputName[6, 1] = ResourceManager.Instance.GetString("OutputName7");

				OutputName[7, 0] = "247";
				OutputName[7, 1] = ResourceManager.Instance.GetString("OutputName8");

				OutputName[8, 0] = "248";
				OutputName[8, 1] = ResourceManager.Instance.GetString("OutputName9");

				OutputName[9, 0] = "230";
				OutputName[9, 1] = ResourceManager.Instance.GetString("OutputName10");

				OutputName[10, 0] = "240";
				OutputName[10, 1] = ResourceManager.Instance.GetString("OutputName11");

				OutputName[11, 0] = "249";
				OutputName[11, 1] = ResourceManager.Instance.GetString("OutputName12");

				OutputName[12, 0] = "250";
				OutputName[12, 1] = ResourceManager.Instance.GetString("OutputName13");

				OutputName[13, 0] = "251";
				OutputName[13, 1] = ResourceManager.Instance.GetString("OutputName14");

				OutputName[14, 0] = "252";
				OutputName[14, 1] = ResourceManager.Instance.GetString("OutputName15");

				OutputName[15, 0] = "253";
				OutputName[15, 1] = ResourceManager.Instance.GetString("OutputName16");

				OutputName[16, 0] = "254";
				OutputName[16, 1] = ResourceManager.Instance.GetString("OutputName17");

				OutputName[17, 0] = "255";
				OutputName[17, 1] = ResourceManager.Instance.GetString("OutputName18");

				OutputName[18, 0] = "256";
				OutputName[18, 1] = ResourceManager.Instance.GetString("OutputName19");

				OutputName[19, 0] = "257";
				OutputName[19, 1] = ResourceManager.Instance.GetString("OutputName20");

				OutputName[20, 0] = "258";
				OutputName[20, 1] = ResourceManager.Instance.GetString("OutputName21");

				OutputName[21, 0] = "290";
				OutputName[21, 1] = ResourceManager.Instance.GetString("OutputName22");

				OutputName[22, 0] = "2001";
				OutputName[22, 1] = ResourceManager.Instance.GetString("OutputName23");

				OutputName[23, 0] = "2002";
				OutputName[23, 1] = ResourceManager.Instance.GetString("OutputName24");

				OutputName[24, 0] = "2003";
				OutputName[24, 1] = ResourceManager.Instance.GetString("OutputName25");

				OutputName[25, 0] = "2004";
				OutputName[25, 1] = ResourceManager.Instance.GetString("OutputName26");

				OutputName[26, 0] = "2005";
				OutputName[26, 1] = ResourceManager.Instance.GetString("OutputName27");

				OutputName[27, 0] = "2006";
				OutputName[27, 1] = ResourceManager.Instance.GetString("OutputName28");

				OutputName[28, 0] = "2007";
				OutputName[28, 1] = ResourceManager.Instance.GetString("OutputName29");

				OutputName[29, 0] = "2008";
				OutputName[29, 1] = ResourceManager.Instance.GetString("OutputName30");

				OutputName[30, 0] = "2009";
				OutputName[30, 1] = ResourceManager.Instance.GetString("OutputName31");

				OutputName[31, 0] = "2010";
				OutputName[31, 1] = ResourceManager.Instance.GetString("OutputName32");

				OutputName[32, 0] = "2011";
				OutputName[32, 1] = ResourceManager.Instance.GetString("OutputName33");

				OutputName[33, 0] = "2012";
				OutputName[33, 1] = ResourceManager.Instance.GetString("OutputName34");

				OutputName[34, 0] = "2013";
				OutputName[34, 1] = ResourceManager.Instance.GetString("OutputName35");

				OutputName[35, 0] = "2014";
				OutputName[35, 1] = ResourceManager.Instance.GetString("OutputName36");

				OutputName[36, 0] = "2015";
				OutputName[36, 1] = ResourceManager.Instance.GetString("OutputName37");

				OutputName[37, 0] = "2016";
				OutputName[37, 1] = ResourceManager.Instance.GetString("OutputName38");

				OutputName[38, 0] = "2017";
				OutputName[38, 1] = ResourceManager.Instance.GetString("OutputName39");

				OutputName[39, 0] = "2018";
				OutputName[39, 1] = ResourceManager.Instance.GetString("OutputName40");

				OutputName[40, 0] = "2019";
				OutputName[40, 1] = ResourceManager.Instance.GetString("OutputName41");

				OutputName[41, 0] = "22000";
				OutputName[41, 1] = ResourceManager.Instance.GetString("OutputName42");

				OutputName[42, 0] = "22001";
				OutputName[42, 1] = ResourceManager.Instance.GetString("OutputName43");

				OutputName[43, 0] = "22002";
				OutputName[43, 1] = ResourceManager.Instance.GetString("OutputName44");

				OutputName[44, 0] = "22003";
				OutputName[44, 1] = ResourceManager.Instance.GetString("OutputName45");

				OutputName[45, 0] = "22004";
				OutputName[45, 1] = ResourceManager.Instance.GetString("OutputName46");

				OutputName[46, 0] = "22100";
				OutputName[46, 1] = ResourceManager.Instance.GetString("OutputName47");

				//Set output values
				OutputValue[0] = ResourceManager.Instance.GetString("OutputValue1");
				OutputValue[1] = ResourceManager.Instance.GetString("OutputValue2");
				OutputValue[2] = ResourceManager.Instance.GetString("OutputValue3");
				OutputValue[3] = ResourceManager.Instance.GetString("OutputValue4");
				OutputValue[4] = ResourceManager.Instance.GetString("OutputValue5");
				OutputValue[5] = ResourceManager.Instance.GetString("OutputValue6");
				OutputValue[6] = ResourceManager.Instance.GetString("OutputValue7");
				OutputValue[7] = ResourceManager.Instance.GetString("OutputValue8");
				OutputValue[8] = ResourceManager.Instance.GetString("OutputValue9");
				OutputValue[9] = ResourceManager.Instance.GetString("OutputValue10");
				OutputValue[10] = ResourceManager.Instance.GetString("OutputValue11");
				OutputValue[11] = ResourceManager.Instance.GetString("OutputValue12");
				OutputValue[12] = ResourceManager.Instance.GetString("OutputValue13");
				OutputValue[13] = ResourceManager.Instance.GetString("OutputValue14");
				OutputValue[14] = ResourceManager.Instance.GetString("OutputValue15");
				OutputValue[15] = ResourceManager.Instance.GetString("OutputValue16");
				OutputValue[16] = ResourceManager.Instance.GetString("OutputValue17");
				OutputValue[17] = ResourceManager.Instance.GetString("OutputValue18");
				OutputValue[18] = ResourceManager.Instance.GetString("OutputValue19");
				OutputValue[19] = ResourceManager.Instance.GetString("OutputValue20");
				OutputValue[20] = ResourceManager.Instance.GetString("OutputValue21");
				OutputValue[21] = ResourceManager.Instance.GetString("OutputValue22");
				OutputValue[22] = ResourceManager.Instance.GetString("OutputValue23");
				OutputValue[23] = ResourceManager.Instance.GetString("OutputValue24");
				OutputValue[24] = ResourceManager.Instance.GetString("OutputValue25");
				OutputValue[25] = ResourceManager.Instance.GetString("OutputValue26");
				OutputValue[26] = ResourceManager.Instance.GetString("OutputValue27");
				OutputValue[27] = ResourceManager.Instance.GetString("OutputValue28");
				OutputValue[28] = ResourceManager.Instance.GetString("OutputValue29");
				OutputValue[29] = ResourceManager.Instance.GetString("OutputValue30");
				OutputValue[30] = ResourceManager.Instance.GetString("OutputValue31");
				OutputValue[31] = ResourceManager.Instance.GetString("OutputValue32");
				OutputValue[32] = ResourceManager.Instance.GetString("OutputValue33");
				OutputValue[33] = ResourceManager.Instance.GetString("OutputValue34");
				OutputValue[34] = ResourceManager.Instance.GetString("OutputValue35");
				OutputValue[35] = ResourceManager.Instance.GetString("OutputValue36");
				OutputValue[36] = ResourceManager.Instance.GetString("OutputValue37");
				OutputValue[37] = ResourceManager.Instance.GetString("OutputValue38");
				OutputValue[38] = ResourceManager.Instance.GetString("OutputValue39");
				OutputValue[39] = ResourceManager.Instance.GetString("OutputValue40");
				OutputValue[40] = ResourceManager.Instance.GetString("OutputValue41");
				OutputValue[41] = ResourceManager.Instance.GetString("OutputValue42");
				OutputValue[42] = ResourceManager.Instance.GetString("OutputValue43");
				OutputValue[43] = ResourceManager.Instance.GetString("OutputValue44");
				OutputValue[44] = ResourceManager.Instance.GetString("OutputValue45");
				OutputValue[45] = ResourceManager.Instance.GetString("OutputValue46");
				OutputValue[46] = ResourceManager.Instance.GetString("OutputValue47");

				//Set input values
				InputValue[0] = ResourceManager.Instance.GetString("InputValue1");
				InputValue[1] = ResourceManager.Instance.GetString("InputValue2");
				InputValue[2] = ResourceManager.Instance.GetString("InputValue3");
				InputValue[3] = ResourceManager.Instance.GetString("InputValue4");
				InputValue[4] = ResourceManager.Instance.GetString("InputValue5");
				InputValue[5] = ResourceManager.Instance.GetString("InputValue6");

				//Set Logic values
				OutputLogic[0] = ResourceManager.Instance.GetString("OutputLogic1");
				OutputLogic[1] = ResourceManager.Instance.GetString("OutputLogic2");

				//Set title
				this.Text=ResourceManager.Instance.GetString("FormInputOutput");
				// Online only: starts the type-reading worker, waits for it, then hides the lamps
				// and labels that the three listed type values do not have.
				if (frmParent.OfflineMode == false)
				{
					// read out MP85 type
					if (mThreadDeviceTypeIsAlive == false)
					{
						mThreadDeviceType = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadDeviceType));
						mThreadDeviceType.Name = "ThreadDeviceType";
						mThreadDeviceTypeIsAlive = true;
						mThreadDeviceType.Start();
					}
					do
					{
						System.Threading.Thread.Sleep(100);
					} while (mThreadDeviceTypeIsAlive == true);
					// For these type values, only output lamps 1 to 4 and input lamp 1 stay
					// visible.
					if (MP85type == 5085 || MP85type == 5089 || MP85type == 5091)
					{
						panelOutput5.Visible=false;
						panelOutput6.Visible=false;
						panelOutput7.Visible=false;
						panelOutput8.Visible=false;
						labelOutput5.Visible=false;
						labelOutput6.Visible=false;
						labelOutput7.Visible=false;
						labelOutput8.Visible=false;
						panelInput2.Visible=false;
						panelInput3.Visible=false;
						panelInput4.Visible=false;
						panelInput5.Visible=false;
						labelInput2.Visible=false;
						labelInput3.Visible=false;
						labelInput4.Visible=false;
						labelInput5.Visible=false;
					}
					// Save and Apply start disabled in both modes; the timer enables Apply after a
					// change, and UpdateMP85 enables Save.
					buttonSaveIO.Enabled=false;
					buttonApplyIO.Enabled=false;
					buttonCloseIO.Enabled = true;
				} else
				{
					buttonSaveIO.Enabled=false;
					buttonApplyIO.Enabled=false;
					buttonCloseIO.Enabled = true;
				}
				// Each output's function and logic use consecutive object indices, with the
				// function on the even index and the logic on the odd one just above it; the last
				// four definitions use subindex 2.
				SDO_FUNCTION_2 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8978, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_FUNCTION_3 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8980, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_FUNCTION_4 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8982, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_FUNCTION_5 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8984, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_FUNCTION_6 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8986, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_FUNCTION_7 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8988, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_FUNCTION_8 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8990, 0, SELDAVIK.Communication.SDO.Access.R);

				SDO_LOGIC_2 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8979, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_LOGIC_3 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8981, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_LOGIC_4 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8983, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_LOGIC_5 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8985, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_LOGIC_6 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8987, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_LOGIC_7 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8989, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_LOGIC_8 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8991, 0, SELDAVIK.Communication.SDO.Access.R);

				SDO_DELSTATISTICALL = new SELDAVIK.Communication.SDO.DefinitionUInt16(9006, 0, SELDAVIK.Communication.SDO.Access.R);
				SDO_SENSORTEST_2 = new SELDAVIK.Communication.SDO.DefinitionUInt16(9003, 2, SELDAVIK.Communication.SDO.Access.R);
				SDO_SHUNTCALIBRATION_2 = new SELDAVIK.Communication.SDO.DefinitionUInt16(9001, 2, SELDAVIK.Communication.SDO.Access.R);
				SDO_ZEROBALANCE_2 = new SELDAVIK.Communication.SDO.DefinitionUInt16(8998, 2, SELDAVIK.Communication.SDO.Access.R);

				// Every input combo gets the same six items, so index k always stands for 100 + k,
				// whichever function the combo belongs to.
				for (int i = 0; i <= 5; i++)
				{
					comboBoxZeroBalanceX.Items.Add(InputValue[i]);
					comboBoxZeroBalanceY.Items.Add(InputValue[i]);
					comboBoxShuntCalibrationX.Items.Add(InputValue[i]);
					comboBoxShuntCalibrationY.Items.Add(InputValue[i]);
					comboBoxParamSetBit0X.Items.Add(InputValue[i]);
					comboBoxParamSetBit1X.Items.Add(InputValue[i]);
					comboBoxParamSetBit2X.Items.Add(InputValue[i]);
					comboBoxParamSetBit3X.Items.Add(InputValue[i]);
					comboBoxParamSetBit4X.Items.Add(InputValue[i]);
					comboBoxStartProcessX.Items.Add(InputValue[i]);
					comboBoxStartTransducerTestX.Items.Add(InputValue[i]);
					comboBoxStartTransducerTestY.Items.Add(InputValue[i]);
					comboBoxClearstatX.Items.Add(InputValue[i]);
					comboBoxClearTotalStatX.Items.Add(InputValue[i]);
					comboBoxSaveStatX.Items.Add(InputValue[i]);
				}
				// Output combos get all 47 names in table order, and logic combos get the two
				// logic names.
				for (int i = 0; i <= 46; i++)
				{
					comboBoxOutput1.Items.Add(OutputName[i, 1]);
					comboBoxOutput2.Items.Add(OutputName[i, 1]);
					comboBoxOutput3.Items.Add(OutputName[i, 1]);
					comboBoxOutput4.Items.Add(OutputName[i, 1]);
					comboBoxOutput5.Items.Add(OutputName[i, 1]);
					comboBoxOutput6.Items.Add(OutputName[i, 1]);
					comboBoxOutput7.Items.Add(OutputName[i, 1]);
					comboBoxOutput8.Items.Add(OutputName[i, 1]);
				}
				for (int i = 0; i <= 1; i++)
				{
					comboBoxLogic1.Items.Add(OutputLogic[i]);
					comboBoxLogic2.Items.Add(OutputLogic[i]);
					comboBoxLogic3.Items.Add(OutputLogic[i]);
					comboBoxLogic4.Items.Add(OutputLogic[i]);
					comboBoxLogic5.Items.Add(OutputLogic[i]);
					comboBoxLogic6.Items.Add(OutputLogic[i]);
					comboBoxLogic7.Items.Add(OutputLogic[i]);
					comboBoxLogic8.Items.Add(OutputLogic[i]);
				}
				// The wait cursor is hidden here because UpdateInputOutputbits shows and hides its
				// own.
				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
				if (frmParent.OfflineMode == false)
				{
					// Must follow the SDO definitions and combo filling above, because the read
					// uses those definitions and selects items by index.
					UpdateInputOutputbits(); // get actual configuration of DI/O
					// The timer starts only after the first configuration read has filled the
					// controls.
					timer1.Enabled = true;
					// The set number captured here is what Apply and Save compare against for the
					// rest of the form's life.
					OriginalProgrammNumber = mDevice.CurrentParameterset;
					LabelActualParameterNumber.Text = OriginalProgrammNumber.ToString();
				} else
				{
					LabelActualParameterNumber.Text = "";
				}
				// Cleared last because the selections made by UpdateInputOutputbits raised
				// SelectedIndexChanged.
				ValueHasChanged=false;
			}
			catch (Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "FormInputOutput()");
				MyMessageBox.MyMessageBox.ShowBox(e.Message, "FormInputOutput()", false, System.Drawing.Color.Maroon);
			}
			finally
			{
				frmParent.mWaitCursor.Hide();
				frmParent.mWaitCursor.Refresh();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit dispose; the base call runs in both
			// cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Members
		/// <summary>
		/// Designer-created controls. panelInput1 to 5 and panelOutput1 to 8 act as lamps that the
		/// timer tick colours, and labelInput and labelOutput show what each one is assigned to.
		/// </summary>
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1IO;
		private System.Windows.Forms.TabPage tabPage2IO;
		private System.Windows.Forms.TabPage tabPage3IO;
		private System.Windows.Forms.Label labelProgramNumberIO;
		private System.Windows.Forms.Label LabelActualParameterNumber;
		/// <summary>
		/// Drives timerUpdateValue_Tick. Only the constructor enables it, and only when online;
		/// Close disables it.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Panel panelInput1;
		private System.Windows.Forms.Panel panelInput5;
		private System.Windows.Forms.Panel panelInput4;
		private System.Windows.Forms.Panel panelInput3;
		private System.Windows.Forms.Panel panelInput2;
		private System.Windows.Forms.Panel panelOutput1;
		private System.Windows.Forms.Label labelInput1;
		private System.Windows.Forms.Panel panelOutput6;
		private System.Windows.Forms.Panel panelOutput5;
		private System.Windows.Forms.Panel panelOutput4;
		private System.Windows.Forms.Panel panelOutput3;
		private System.Windows.Forms.Panel panelOutput2;
		private System.Windows.Forms.Label labelInput5;
		private System.Windows.Forms.Label labelInput4;
		private System.Windows.Forms.Label labelInput3;
		private System.Windows.Forms.Label labelInput2;
		private System.Windows.Forms.Label labelOutput1;
		private System.Windows.Forms.Panel panelOutput8;
		private System.Windows.Forms.Panel panelOutput7;
		private System.Windows.Forms.Label labelOutput8;
		private System.Windows.Forms.Label labelOutput7;
		private System.Windows.Forms.Label labelOutput6;
		private System.Windows.Forms.Label labelOutput5;
		private System.Windows.Forms.Label labelOutput4;
		private System.Windows.Forms.Label labelOutput3;
		private System.Windows.Forms.Label labelOutput2;
		private System.Windows.Forms.Label labelOutputs;
		private System.Windows.Forms.Label labelInputs;
		private System.Windows.Forms.Label labelInputLoadPara4;
		private System.Windows.Forms.Label labelInputLoadPara3;
		private System.Windows.Forms.Label labelInputLoadPara2;
		private System.Windows.Forms.Label labelInputLoadPara1;
		private System.Windows.Forms.Label labelInputLoadPara0;
		private System.Windows.Forms.Label labelInputShuntCalibration;
		private System.Windows.Forms.Label labelInputZeroBalance;
		private System.Windows.Forms.Label labelChannelY1;
		private System.Windows.Forms.Label labelChannelX1;
		private System.Windows.Forms.ComboBox comboBoxParamSetBit3X;
		private System.Windows.Forms.ComboBox comboBoxParamSetBit2X;
		private System.Windows.Forms.ComboBox comboBoxParamSetBit1X;
		private System.Windows.Forms.ComboBox comboBoxParamSetBit0X;
		private System.Windows.Forms.ComboBox comboBoxShuntCalibrationX;
		private System.Windows.Forms.ComboBox comboBoxZeroBalanceX;
		private System.Windows.Forms.TabPage tabPage4IO;
		private System.Windows.Forms.Label labelInputSetSaveStats;
		private System.Windows.Forms.Label labelInputSetClearTTStat;
		private System.Windows.Forms.Label labelInputSetClearStat;
		private System.Windows.Forms.Label labelInputTransTest;
		private System.Windows.Forms.ComboBox comboBoxShuntCalibrationY;
		private System.Windows.Forms.ComboBox comboBoxZeroBalanceY;
		private System.Windows.Forms.ComboBox comboBoxParamSetBit4X;
		private System.Windows.Forms.Label labelInputSetStartEnd;
		private System.Windows.Forms.ComboBox comboBoxStartTransducerTestY;
		private System.Windows.Forms.ComboBox comboBoxSaveStatX;
		private System.Windows.Forms.ComboBox comboBoxClearTotalStatX;
		private System.Windows.Forms.ComboBox comboBoxClearstatX;
		private System.Windows.Forms.ComboBox comboBoxStartTransducerTestX;
		private System.Windows.Forms.ComboBox comboBoxStartProcessX;
		private System.Windows.Forms.Label labelChannelY2;
		private System.Windows.Forms.Label labelChannelX2;
		private System.Windows.Forms.ComboBox comboBoxLogic8;
		private System.Windows.Forms.ComboBox comboBoxOutput8;
		private System.Windows.Forms.Label labelOut8;
		private System.Windows.Forms.ComboBox comboBoxLogic7;
		private System.Windows.Forms.ComboBox comboBoxLogic6;
		private System.Windows.Forms.ComboBox comboBoxLogic5;
		private System.Windows.Forms.ComboBox comboBoxLogic4;
		private System.Windows.Forms.ComboBox comboBoxLogic3;
		private System.Windows.Forms.ComboBox comboBoxLogic2;
		private System.Windows.Forms.ComboBox comboBoxLogic1;
		private System.Windows.Forms.ComboBox comboBoxOutput7;
		private System.Windows.Forms.ComboBox comboBoxOutput6;
		private System.Windows.Forms.ComboBox comboBoxOutput5;
		private System.Windows.Forms.ComboBox comboBoxOutput4;
		private System.Windows.Forms.ComboBox comboBoxOutput3;
		private System.Windows.Forms.ComboBox comboBoxOutput2;
		private System.Windows.Forms.ComboBox comboBoxOutput1;
		private System.Windows.Forms.Label labelLogic;
		private System.Windows.Forms.Label labelFunction;
		private System.Windows.Forms.Label labelOut7;
		private System.Windows.Forms.Label labelOut6;
		private System.Windows.Forms.Label labelOut5;
		private System.Windows.Forms.Label labelOut4;
		private System.Windows.Forms.Label labelOut3;
		private System.Windows.Forms.Label labelOut2;
		private System.Windows.Forms.Label labelOut1;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Image buttons for close, save, apply and help; the code toggles their Enabled state
		/// around every device operation.
		/// </summary>
		private Renvaren.Controls.OutlookControls.ImageButton buttonCloseIO;
		private Renvaren.Controls.OutlookControls.ImageButton buttonSaveIO;
		private Renvaren.Controls.OutlookControls.ImageButton buttonApplyIO;
		private Renvaren.Controls.OutlookControls.ImageButton buttonHelp;
		private System.ComponentModel.IContainer components;
		#endregion
		#region Initialisation
		/// <summary>
		/// Designer layout with four tab pages: the status page with the lamps first, then the two
		/// input tabs, then the output function tab. It wires every combo box to
		/// comboBox_SelectedIndexChanged, the buttons to their click handlers, timer1 to the tick
		/// handler and the form's KeyDown to the screenshot handler.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInputOutput));
			Renvaren.Controls.OutlookControls.ImageMargin marginImageButtonResource1 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin marginImageButtonResource2 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin marginImageButtonResource3 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin marginImageButtonResource4 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage3IO = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelOutputs = new System.Windows.Forms.Label();
			this.labelInputs = new System.Windows.Forms.Label();
			this.labelOutput8 = new System.Windows.Forms.Label();
			this.labelOutput7 = new System.Windows.Forms.Label();
			this.labelOutput6 = new System.Windows.Forms.Label();
			this.labelOutput5 = new System.Windows.Forms.Label();
			this.labelOutput4 = new System.Windows.Forms.Label();
			this.labelOutput3 = new System.Windows.Forms.Label();
			this.labelOutput2 = new System.Windows.Forms.Label();
			this.labelInput5 = new System.Windows.Forms.Label();
			this.labelInput4 = new System.Windows.Forms.Label();
			this.labelInput3 = new System.Windows.Forms.Label();
			this.labelInput2 = new System.Windows.Forms.Label();
			this.labelOutput1 = new System.Windows.Forms.Label();
			this.panelOutput1 = new System.Windows.Forms.Panel();
			this.labelInput1 = new System.Windows.Forms.Label();
			this.panelInput1 = new System.Windows.Forms.Panel();
			this.panelOutput8 = new System.Windows.Forms.Panel();
			this.panelOutput7 = new System.Windows.Forms.Panel();
			this.panelOutput6 = new System.Windows.Forms.Panel();
			this.panelOutput5 = new System.Windows.Forms.Panel();
			this.panelOutput4 = new System.Windows.Forms.Panel();
			this.panelInput5 = new System.Windows.Forms.Panel();
			this.panelOutput3 = new System.Windows.Forms.Panel();
			this.panelInput4 = new System.Windows.Forms.Panel();
			this.panelOutput2 = new System.Windows.Forms.Panel();
			this.panelInput3 = new System.Windows.Forms.Panel();
			this.panelInput2 = new System.Windows.Forms.Panel();
			this.tabPage1IO = new System.Windows.Forms.TabPage();
			this.comboBoxShuntCalibrationY = new System.Windows.Forms.ComboBox();
			this.comboBoxZeroBalanceY = new System.Windows.Forms.ComboBox();
			this.comboBoxParamSetBit4X = new System.Windows.Forms.ComboBox();
			this.comboBoxParamSetBit3X = new System.Windows.Forms.ComboBox();
			this.comboBoxParamSetBit2X = new System.Windows.Forms.ComboBox();
			this.comboBoxParamSetBit1X = new System.Windows.Forms.ComboBox();
			this.comboBoxParamSetBit0X = new System.Windows.Forms.ComboBox();
			this.comboBoxShuntCalibrationX = new System.Windows.Forms.ComboBox();
			this.comboBoxZeroBalanceX = new System.Windows.Forms.ComboBox();
			this.labelChannelY1 = new System.Windows.Forms.Label();
			this.labelChannelX1 = new System.Windows.Forms.Label();
			this.labelInputLoadPara4 = new System.Windows.Forms.Label();
			this.labelInputLoadPara3 = new System.Windows.Forms.Label();
			this.labelInputLoadPara2 = new System.Windows.Forms.Label();
			this.labelInputLoadPara1 = new System.Windows.Forms.Label();
			this.labelInputLoadPara0 = new System.Windows.Forms.Label();
			this.labelInputShuntCalibration = new System.Windows.Forms.Label();
			this.labelInputZeroBalance = new System.Windows.Forms.Label();
			this.tabPage4IO = new System.Windows.Forms.TabPage();
			this.comboBoxStartTransducerTestY = new System.Windows.Forms.ComboBox();
			this.comboBoxSaveStatX = new System.Windows.Forms.ComboBox();
			this.comboBoxClearTotalStatX = new System.Windows.Forms.ComboBox();
			this.comboBoxClearstatX = new System.Windows.Forms.ComboBox();
			this.comboBoxStartTransducerTestX = new System.Windows.Forms.ComboBox();
			this.comboBoxStartProcessX = new System.Windows.Forms.ComboBox();
			this.labelChannelY2 = new System.Windows.Forms.Label();
			this.labelChannelX2 = new System.Windows.Forms.Label();
			this.labelInputSetStartEnd = new System.Windows.Forms.Label();
			this.labelInputSetSaveStats = new System.Windows.Forms.Label();
			this.labelInputSetClearTTStat = new System.Windows.Forms.Label();
			this.labelInputSetClearStat = new System.Windows.Forms.Label();
			this.labelInputTransTest = new System.Windows.Forms.Label();
			this.tabPage2IO = new System.Windows.Forms.TabPage();
			this.comboBoxLogic8 = new System.Windows.Forms.ComboBox();
			this.comboBoxOutput8 = new System.Windows.Forms.ComboBox();
			this.labelOut8 = new System.Windows.Forms.Label();
			this.comboBoxLogic7 = new System.Windows.Forms.ComboBox();
			this.comboBoxLogic6 = new System.Windows.Forms.ComboBox();
			this.comboBoxLogic5 = new System.Windows.Forms.ComboBox();
			this.comboBoxLogic4 = new System.Windows.Forms.ComboBox();
			this.comboBoxLogic3 = new System.Windows.Forms.ComboBox();
			this.comboBoxLogic2 = new System.Windows.Forms.ComboBox();
			this.comboBoxLogic1 = new System.Windows.Forms.ComboBox();
			this.comboBoxOutput7 = new System.Windows.Forms.ComboBox();
			this.comboBoxOutput6 = new System.Windows.Forms.ComboBox();
			this.comboBoxOutput5 = new System.Windows.Forms.ComboBox();
			this.comboBoxOutput4 = new System.Windows.Forms.ComboBox();
			this.comboBoxOutput3 = new System.Windows.Forms.ComboBox();
			this.comboBoxOutput2 = new System.Windows.Forms.ComboBox();
			this.comboBoxOutput1 = new System.Windows.Forms.ComboBox();
			this.labelLogic = new System.Windows.Forms.Label();
			this.labelFunction = new System.Windows.Forms.Label();
			this.labelOut7 = new System.Windows.Forms.Label();
			this.labelOut6 = new System.Windows.Forms.Label();
			this.labelOut5 = new System.Windows.Forms.Label();
			this.labelOut4 = new System.Windows.Forms.Label();
			this.labelOut3 = new System.Windows.Forms.Label();
			this.labelOut2 = new System.Windows.Forms.Label();
			this.labelOut1 = new System.Windows.Forms.Label();
			this.labelProgramNumberIO = new System.Windows.Forms.Label();
			this.LabelActualParameterNumber = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer();
			this.buttonCloseIO = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonSaveIO = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonApplyIO = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonHelp = new Renvaren.Controls.OutlookControls.ImageButton();
			this.tabControl1.SuspendLayout();
			this.tabPage3IO.SuspendLayout();
			this.tabPage1IO.SuspendLayout();
			this.tabPage4IO.SuspendLayout();
			this.tabPage2IO.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonCloseIO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonSaveIO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonApplyIO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage3IO);
			this.tabControl1.Controls.Add(this.tabPage1IO);
			this.tabControl1.Controls.Add(this.tabPage4IO);
			this.tabControl1.Controls.Add(this.tabPage2IO);
			this.tabControl1.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
			this.tabControl1.Location = new System.Drawing.Point(0, 44);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(732, 433);
			this.tabControl1.TabIndex = 82;
			// 
			// tabPage3IO
			// 
			this.tabPage3IO.BackColor = System.Drawing.SystemColors.Desktop;
			this.tabPage3IO.Controls.Add(this.panel1);
			this.tabPage3IO.Controls.Add(this.labelOutputs);
			this.tabPage3IO.Controls.Add(this.labelInputs);
			this.tabPage3IO.Controls.Add(this.labelOutput8);
			this.tabPage3IO.Controls.Add(this.labelOutput7);
			this.tabPage3IO.Controls.Add(this.labelOutput6);
			this.tabPage3IO.Controls.Add(this.labelOutput5);
			this.tabPage3IO.Controls.Add(this.labelOutput4);
			this.tabPage3IO.Controls.Add(this.labelOutput3);
			this.tabPage3IO.Controls.Add(this.labelOutput2);
			this.tabPage3IO.Controls.Add(this.labelInput5);
			this.tabPage3IO.Controls.Add(this.labelInput4);
			this.tabPage3IO.Controls.Add(this.labelInput3);
			this.tabPage3IO.Controls.Add(this.labelInput2);
			this.tabPage3IO.Controls.Add(this.labelOutput1);
			this.tabPage3IO.Controls.Add(this.panelOutput1);
			this.tabPage3IO.Controls.Add(this.labelInput1);
			this.tabPage3IO.Controls.Add(this.panelInput1);
			this.tabPage3IO.Controls.Add(this.panelOutput8);
			this.tabPage3IO.Controls.Add(this.panelOutput7);
			this.tabPage3IO.Controls.Add(this.panelOutput6);
			this.tabPage3IO.Controls.Add(this.panelOutput5);
			this.tabPage3IO.Controls.Add(this.panelOutput4);
			this.tabPage3IO.Controls.Add(this.panelInput5);
			this.tabPage3IO.Controls.Add(this.panelOutput3);
			this.tabPage3IO.Controls.Add(this.panelInput4);
			this.tabPage3IO.Controls.Add(this.panelOutput2);
			this.tabPage3IO.Controls.Add(this.panelInput3);
			this.tabPage3IO.Controls.Add(this.panelInput2);
			this.tabPage3IO.Location = new System.Drawing.Point(4, 44);
			this.tabPage3IO.Name = "tabPage3IO";
			this.tabPage3IO.Size = new System.Drawing.Size(661, 385);
			this.tabPage3IO.Text = "_tabPage3IO";
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(357, 39);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(3, 319);
			// 
			// labelOutputs
			// 
			this.labelOutputs.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelOutputs.Location = new System.Drawing.Point(460, 18);
			this.labelOutputs.Name = "labelOutputs";
			this.labelOutputs.Size = new System.Drawing.Size(105, 25);
			this.labelOutputs.Text = "_labelOutputs";
			// 
			// labelInputs
			// 
			this.labelInputs.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelInputs.Location = new System.Drawing.Point(119, 105);
			this.labelInputs.Name = "labelInputs";
			this.labelInputs.Size = new System.Drawing.Size(118, 25);
			this.labelInputs.Text = "_labelInputs";
			this.labelInputs.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelOutput8
			// 
			this.labelOutput8.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOutput8.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOutput8.Location = new System.Drawing.Point(410, 318);
			this.labelOutput8.Name = "labelOutput8";
			this.labelOutput8.Size = new System.Drawing.Size(209, 32);
			this.labelOutput8.Text = "Output 8";
			// 
			// labelOutput7
			// 
			this.labelOutput7.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOutput7.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOutput7.Location = new System.Drawing.Point(410, 280);
			this.labelOutput7.Name = "labelOutput7";
			this.labelOutput7.Size = new System.Drawing.Size(209, 32);
			this.labelOutput7.Text = "Output 7";
			// 
			// labelOutput6
			// 
			this.labelOutput6.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOutput6.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOutput6.Location = new System.Drawing.Point(410, 242);
			this.labelOutput6.Name = "labelOutput6";
			this.labelOutput6.Size = new System.Drawing.Size(209, 32);
			this.labelOutput6.Text = "Output 6";
			// 
			// labelOutput5
			// 
			this.labelOutput5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOutput5.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOutput5.Location = new System.Drawing.Point(410, 206);
			this.labelOutput5.Name = "labelOutput5";
			this.labelOutput5.Size = new System.Drawing.Size(209, 30);
			this.labelOutput5.Text = "Output 5";
			// 
			// labelOutput4
			// 
			this.labelOutput4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOutput4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOutput4.Location = new System.Drawing.Point(410, 165);
			this.labelOutput4.Name = "labelOutput4";
			this.labelOutput4.Size = new System.Drawing.Size(209, 32);
			this.labelOutput4.Text = "Output 4";
			// 
			// labelOutput3
			// 
			this.labelOutput3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOutput3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOutput3.Location = new System.Drawing.Point(410, 127);
			this.labelOutput3.Name = "labelOutput3";
			this.labelOutput3.Size = new System.Drawing.Size(209, 32);
			this.labelOutput3.Text = "Output 3";
			// 
			// labelOutput2
			// 
			this.labelOutput2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOutput2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOutput2.Location = new System.Drawing.Point(410, 89);
			this.labelOutput2.Name = "labelOutput2";
			this.labelOutput2.Size = new System.Drawing.Size(209, 32);
			this.labelOutput2.Text = "Output 2";
			// 
			// labelInput5
			// 
			this.labelInput5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInput5.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInput5.Location = new System.Drawing.Point(6, 318);
			this.labelInput5.Name = "labelInput5";
			this.labelInput5.Size = new System.Drawing.Size(300, 32);
			this.labelInput5.Text = "Input 5";
			this.labelInput5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInput4
			// 
			this.labelInput4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInput4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInput4.Location = new System.Drawing.Point(6, 280);
			this.labelInput4.Name = "labelInput4";
			this.labelInput4.Size = new System.Drawing.Size(300, 32);
			this.labelInput4.Text = "Input 4";
			this.labelInput4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInput3
			// 
			this.labelInput3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInput3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInput3.Location = new System.Drawing.Point(6, 242);
			this.labelInput3.Name = "labelInput3";
			this.labelInput3.Size = new System.Drawing.Size(300, 32);
			this.labelInput3.Text = "Input 3";
			this.labelInput3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInput2
			// 
			this.labelInput2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInput2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInput2.Location = new System.Drawing.Point(6, 206);
			this.labelInput2.Name = "labelInput2";
			this.labelInput2.Size = new System.Drawing.Size(300, 30);
			this.labelInput2.Text = "Input 2";
			this.labelInput2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelOutput1
			// 
			this.labelOutput1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOutput1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOutput1.Location = new System.Drawing.Point(410, 51);
			this.labelOutput1.Name = "labelOutput1";
			this.labelOutput1.Size = new System.Drawing.Size(209, 32);
			this.labelOutput1.Text = "Output 1";
			// 
			// panelOutput1
			// 
			this.panelOutput1.Location = new System.Drawing.Point(372, 51);
			this.panelOutput1.Name = "panelOutput1";
			this.panelOutput1.Size = new System.Drawing.Size(32, 32);
			// 
			// labelInput1
			// 
			this.labelInput1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInput1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInput1.Location = new System.Drawing.Point(6, 165);
			this.labelInput1.Name = "labelInput1";
			this.labelInput1.Size = new System.Drawing.Size(300, 32);
			this.labelInput1.Text = "Input 1";
			this.labelInput1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panelInput1
			// 
			this.panelInput1.Location = new System.Drawing.Point(312, 165);
			this.panelInput1.Name = "panelInput1";
			this.panelInput1.Size = new System.Drawing.Size(32, 32);
			// 
			// panelOutput8
			// 
			this.panelOutput8.Location = new System.Drawing.Point(372, 318);
			this.panelOutput8.Name = "panelOutput8";
			this.panelOutput8.Size = new System.Drawing.Size(32, 32);
			// 
			// panelOutput7
			// 
			this.panelOutput7.Location = new System.Drawing.Point(372, 280);
			this.panelOutput7.Name = "panelOutput7";
			this.panelOutput7.Size = new System.Drawing.Size(32, 32);
			// 
			// panelOutput6
			// 
			this.panelOutput6.Location = new System.Drawing.Point(372, 242);
			this.panelOutput6.Name = "panelOutput6";
			this.panelOutput6.Size = new System.Drawing.Size(32, 32);
			// 
			// panelOutput5
			// 
			this.panelOutput5.Location = new System.Drawing.Point(372, 204);
			this.panelOutput5.Name = "panelOutput5";
			this.panelOutput5.Size = new System.Drawing.Size(32, 32);
			// 
			// panelOutput4
			// 
			this.panelOutput4.Location = new System.Drawing.Point(372, 165);
			this.panelOutput4.Name = "panelOutput4";
			this.panelOutput4.Size = new System.Drawing.Size(32, 32);
			// 
			// panelInput5
			// 
			this.panelInput5.Location = new System.Drawing.Point(312, 318);
			this.panelInput5.Name = "panelInput5";
			this.panelInput5.Size = new System.Drawing.Size(32, 32);
			// 
			// panelOutput3
			// 
			this.panelOutput3.Location = new System.Drawing.Point(372, 127);
			this.panelOutput3.Name = "panelOutput3";
			this.panelOutput3.Size = new System.Drawing.Size(32, 32);
			// 
			// panelInput4
			// 
			this.panelInput4.Location = new System.Drawing.Point(312, 280);
			this.panelInput4.Name = "panelInput4";
			this.panelInput4.Size = new System.Drawing.Size(32, 32);
			// 
			// panelOutput2
			// 
			this.panelOutput2.Location = new System.Drawing.Point(372, 89);
			this.panelOutput2.Name = "panelOutput2";
			this.panelOutput2.Size = new System.Drawing.Size(32, 32);
			// 
			// panelInput3
			// 
			this.panelInput3.Location = new System.Drawing.Point(312, 242);
			this.panelInput3.Name = "panelInput3";
			this.panelInput3.Size = new System.Drawing.Size(32, 32);
			// 
			// panelInput2
			// 
			this.panelInput2.Location = new System.Drawing.Point(312, 204);
			this.panelInput2.Name = "panelInput2";
			this.panelInput2.Size = new System.Drawing.Size(32, 32);
			// 
			// tabPage1IO
			// 
			this.tabPage1IO.BackColor = System.Drawing.SystemColors.Desktop;
			this.tabPage1IO.Controls.Add(this.comboBoxShuntCalibrationY);
			this.tabPage1IO.Controls.Add(this.comboBoxZeroBalanceY);
			this.tabPage1IO.Controls.Add(this.comboBoxParamSetBit4X);
			this.tabPage1IO.Controls.Add(this.comboBoxParamSetBit3X);
			this.tabPage1IO.Controls.Add(this.comboBoxParamSetBit2X);
			this.tabPage1IO.Controls.Add(this.comboBoxParamSetBit1X);
			this.tabPage1IO.Controls.Add(this.comboBoxParamSetBit0X);
			this.tabPage1IO.Controls.Add(this.comboBoxShuntCalibrationX);
			this.tabPage1IO.Controls.Add(this.comboBoxZeroBalanceX);
			this.tabPage1IO.Controls.Add(this.labelChannelY1);
			this.tabPage1IO.Controls.Add(this.labelChannelX1);
			this.tabPage1IO.Controls.Add(this.labelInputLoadPara4);
			this.tabPage1IO.Controls.Add(this.labelInputLoadPara3);
			this.tabPage1IO.Controls.Add(this.labelInputLoadPara2);
			this.tabPage1IO.Controls.Add(this.labelInputLoadPara1);
			this.tabPage1IO.Controls.Add(this.labelInputLoadPara0);
			this.tabPage1IO.Controls.Add(this.labelInputShuntCalibration);
			this.tabPage1IO.Controls.Add(this.labelInputZeroBalance);
			this.tabPage1IO.Location = new System.Drawing.Point(4, 44);
			this.tabPage1IO.Name = "tabPage1IO";
			this.tabPage1IO.Size = new System.Drawing.Size(724, 385);
			this.tabPage1IO.Text = "_tabPage1IO";
			// 
			// comboBoxShuntCalibrationY
			// 
			this.comboBoxShuntCalibrationY.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxShuntCalibrationY.Location = new System.Drawing.Point(393, 156);
			this.comboBoxShuntCalibrationY.Name = "comboBoxShuntCalibrationY";
			this.comboBoxShuntCalibrationY.Size = new System.Drawing.Size(265, 32);
			this.comboBoxShuntCalibrationY.TabIndex = 36;
			this.comboBoxShuntCalibrationY.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxZeroBalanceY
			// 
			this.comboBoxZeroBalanceY.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxZeroBalanceY.Location = new System.Drawing.Point(393, 89);
			this.comboBoxZeroBalanceY.Name = "comboBoxZeroBalanceY";
			this.comboBoxZeroBalanceY.Size = new System.Drawing.Size(265, 32);
			this.comboBoxZeroBalanceY.TabIndex = 35;
			this.comboBoxZeroBalanceY.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxParamSetBit4X
			// 
			this.comboBoxParamSetBit4X.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxParamSetBit4X.Location = new System.Drawing.Point(298, 346);
			this.comboBoxParamSetBit4X.Name = "comboBoxParamSetBit4X";
			this.comboBoxParamSetBit4X.Size = new System.Drawing.Size(265, 32);
			this.comboBoxParamSetBit4X.TabIndex = 34;
			this.comboBoxParamSetBit4X.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxParamSetBit3X
			// 
			this.comboBoxParamSetBit3X.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxParamSetBit3X.Location = new System.Drawing.Point(298, 308);
			this.comboBoxParamSetBit3X.Name = "comboBoxParamSetBit3X";
			this.comboBoxParamSetBit3X.Size = new System.Drawing.Size(265, 32);
			this.comboBoxParamSetBit3X.TabIndex = 33;
			this.comboBoxParamSetBit3X.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxParamSetBit2X
			// 
			this.comboBoxParamSetBit2X.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxParamSetBit2X.Location = new System.Drawing.Point(298, 270);
			this.comboBoxParamSetBit2X.Name = "comboBoxParamSetBit2X";
			this.comboBoxParamSetBit2X.Size = new System.Drawing.Size(265, 32);
			this.comboBoxParamSetBit2X.TabIndex = 32;
			this.comboBoxParamSetBit2X.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxParamSetBit1X
			// 
			this.comboBoxParamSetBit1X.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxParamSetBit1X.Location = new System.Drawing.Point(298, 232);
			this.comboBoxParamSetBit1X.Name = "comboBoxParamSetBit1X";
			this.comboBoxParamSetBit1X.Size = new System.Drawing.Size(265, 32);
			this.comboBoxParamSetBit1X.TabIndex = 31;
			this.comboBoxParamSetBit1X.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxParamSetBit0X
			// 
			this.comboBoxParamSetBit0X.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxParamSetBit0X.Location = new System.Drawing.Point(298, 194);
			this.comboBoxParamSetBit0X.Name = "comboBoxParamSetBit0X";
			this.comboBoxParamSetBit0X.Size = new System.Drawing.Size(265, 32);
			this.comboBoxParamSetBit0X.TabIndex = 30;
			this.comboBoxParamSetBit0X.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxShuntCalibrationX
			// 
			this.comboBoxShuntCalibrationX.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxShuntCalibrationX.Location = new System.Drawing.Point(120, 156);
			this.comboBoxShuntCalibrationX.Name = "comboBoxShuntCalibrationX";
			this.comboBoxShuntCalibrationX.Size = new System.Drawing.Size(265, 32);
			this.comboBoxShuntCalibrationX.TabIndex = 29;
			this.comboBoxShuntCalibrationX.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxZeroBalanceX
			// 
			this.comboBoxZeroBalanceX.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxZeroBalanceX.Location = new System.Drawing.Point(120, 89);
			this.comboBoxZeroBalanceX.Name = "comboBoxZeroBalanceX";
			this.comboBoxZeroBalanceX.Size = new System.Drawing.Size(265, 32);
			this.comboBoxZeroBalanceX.TabIndex = 28;
			this.comboBoxZeroBalanceX.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// labelChannelY1
			// 
			this.labelChannelY1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelChannelY1.Location = new System.Drawing.Point(431, 22);
			this.labelChannelY1.Name = "labelChannelY1";
			this.labelChannelY1.Size = new System.Drawing.Size(190, 20);
			this.labelChannelY1.Text = "_labelChannelY1";
			this.labelChannelY1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelChannelX1
			// 
			this.labelChannelX1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelChannelX1.Location = new System.Drawing.Point(158, 22);
			this.labelChannelX1.Name = "labelChannelX1";
			this.labelChannelX1.Size = new System.Drawing.Size(190, 20);
			this.labelChannelX1.Text = "_labelChannelX1";
			this.labelChannelX1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelInputLoadPara4
			// 
			this.labelInputLoadPara4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputLoadPara4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputLoadPara4.Location = new System.Drawing.Point(3, 350);
			this.labelInputLoadPara4.Name = "labelInputLoadPara4";
			this.labelInputLoadPara4.Size = new System.Drawing.Size(289, 28);
			this.labelInputLoadPara4.Text = "_labelInputLoadPara4";
			this.labelInputLoadPara4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInputLoadPara3
			// 
			this.labelInputLoadPara3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputLoadPara3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputLoadPara3.Location = new System.Drawing.Point(3, 311);
			this.labelInputLoadPara3.Name = "labelInputLoadPara3";
			this.labelInputLoadPara3.Size = new System.Drawing.Size(289, 29);
			this.labelInputLoadPara3.Text = "_labelInputLoadPara3";
			this.labelInputLoadPara3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInputLoadPara2
			// 
			this.labelInputLoadPara2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputLoadPara2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputLoadPara2.Location = new System.Drawing.Point(3, 273);
			this.labelInputLoadPara2.Name = "labelInputLoadPara2";
			this.labelInputLoadPara2.Size = new System.Drawing.Size(289, 29);
			this.labelInputLoadPara2.Text = "_labelInputLoadPara2";
			this.labelInputLoadPara2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInputLoadPara1
			// 
			this.labelInputLoadPara1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputLoadPara1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputLoadPara1.Location = new System.Drawing.Point(3, 235);
			this.labelInputLoadPara1.Name = "labelInputLoadPara1";
			this.labelInputLoadPara1.Size = new System.Drawing.Size(289, 29);
			this.labelInputLoadPara1.Text = "_labelInputLoadPara1";
			this.labelInputLoadPara1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInputLoadPara0
			// 
			this.labelInputLoadPara0.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputLoadPara0.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputLoadPara0.Location = new System.Drawing.Point(3, 197);
			this.labelInputLoadPara0.Name = "labelInputLoadPara0";
			this.labelInputLoadPara0.Size = new System.Drawing.Size(289, 29);
			this.labelInputLoadPara0.Text = "_labelInputLoadPara0";
			this.labelInputLoadPara0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInputShuntCalibration
			// 
			this.labelInputShuntCalibration.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputShuntCalibration.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputShuntCalibration.Location = new System.Drawing.Point(3, 133);
			this.labelInputShuntCalibration.Name = "labelInputShuntCalibration";
			this.labelInputShuntCalibration.Size = new System.Drawing.Size(252, 20);
			this.labelInputShuntCalibration.Text = "_labelInputShuntCalibration";
			// 
			// labelInputZeroBalance
			// 
			this.labelInputZeroBalance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputZeroBalance.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputZeroBalance.Location = new System.Drawing.Point(3, 66);
			this.labelInputZeroBalance.Name = "labelInputZeroBalance";
			this.labelInputZeroBalance.Size = new System.Drawing.Size(252, 20);
			this.labelInputZeroBalance.Text = "_labelInputZeroBalance";
			// 
			// tabPage4IO
			// 
			this.tabPage4IO.BackColor = System.Drawing.SystemColors.Desktop;
			this.tabPage4IO.Controls.Add(this.comboBoxStartTransducerTestY);
			this.tabPage4IO.Controls.Add(this.comboBoxSaveStatX);
			this.tabPage4IO.Controls.Add(this.comboBoxClearTotalStatX);
			this.tabPage4IO.Controls.Add(this.comboBoxClearstatX);
			this.tabPage4IO.Controls.Add(this.comboBoxStartTransducerTestX);
			this.tabPage4IO.Controls.Add(this.comboBoxStartProcessX);
			this.tabPage4IO.Controls.Add(this.labelChannelY2);
			this.tabPage4IO.Controls.Add(this.labelChannelX2);
			this.tabPage4IO.Controls.Add(this.labelInputSetStartEnd);
			this.tabPage4IO.Controls.Add(this.labelInputSetSaveStats);
			this.tabPage4IO.Controls.Add(this.labelInputSetClearTTStat);
			this.tabPage4IO.Controls.Add(this.labelInputSetClearStat);
			this.tabPage4IO.Controls.Add(this.labelInputTransTest);
			this.tabPage4IO.Location = new System.Drawing.Point(4, 44);
			this.tabPage4IO.Name = "tabPage4IO";
			this.tabPage4IO.Size = new System.Drawing.Size(724, 385);
			this.tabPage4IO.Text = "_tabPage4IO";
			// 
			// comboBoxStartTransducerTestY
			// 
			this.comboBoxStartTransducerTestY.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxStartTransducerTestY.Location = new System.Drawing.Point(393, 122);
			this.comboBoxStartTransducerTestY.Name = "comboBoxStartTransducerTestY";
			this.comboBoxStartTransducerTestY.Size = new System.Drawing.Size(265, 32);
			this.comboBoxStartTransducerTestY.TabIndex = 60;
			this.comboBoxStartTransducerTestY.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxSaveStatX
			// 
			this.comboBoxSaveStatX.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxSaveStatX.Location = new System.Drawing.Point(298, 236);
			this.comboBoxSaveStatX.Name = "comboBoxSaveStatX";
			this.comboBoxSaveStatX.Size = new System.Drawing.Size(265, 32);
			this.comboBoxSaveStatX.TabIndex = 58;
			this.comboBoxSaveStatX.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxClearTotalStatX
			// 
			this.comboBoxClearTotalStatX.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxClearTotalStatX.Location = new System.Drawing.Point(298, 198);
			this.comboBoxClearTotalStatX.Name = "comboBoxClearTotalStatX";
			this.comboBoxClearTotalStatX.Size = new System.Drawing.Size(265, 32);
			this.comboBoxClearTotalStatX.TabIndex = 57;
			this.comboBoxClearTotalStatX.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxClearstatX
			// 
			this.comboBoxClearstatX.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxClearstatX.Location = new System.Drawing.Point(298, 160);
			this.comboBoxClearstatX.Name = "comboBoxClearstatX";
			this.comboBoxClearstatX.Size = new System.Drawing.Size(265, 32);
			this.comboBoxClearstatX.TabIndex = 56;
			this.comboBoxClearstatX.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxStartTransducerTestX
			// 
			this.comboBoxStartTransducerTestX.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxStartTransducerTestX.Location = new System.Drawing.Point(122, 122);
			this.comboBoxStartTransducerTestX.Name = "comboBoxStartTransducerTestX";
			this.comboBoxStartTransducerTestX.Size = new System.Drawing.Size(265, 32);
			this.comboBoxStartTransducerTestX.TabIndex = 55;
			this.comboBoxStartTransducerTestX.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxStartProcessX
			// 
			this.comboBoxStartProcessX.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxStartProcessX.Location = new System.Drawing.Point(298, 55);
			this.comboBoxStartProcessX.Name = "comboBoxStartProcessX";
			this.comboBoxStartProcessX.Size = new System.Drawing.Size(265, 32);
			this.comboBoxStartProcessX.TabIndex = 54;
			this.comboBoxStartProcessX.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// labelChannelY2
			// 
			this.labelChannelY2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelChannelY2.Location = new System.Drawing.Point(431, 22);
			this.labelChannelY2.Name = "labelChannelY2";
			this.labelChannelY2.Size = new System.Drawing.Size(190, 20);
			this.labelChannelY2.Text = "_labelChannelY2";
			this.labelChannelY2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelChannelX2
			// 
			this.labelChannelX2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelChannelX2.Location = new System.Drawing.Point(158, 22);
			this.labelChannelX2.Name = "labelChannelX2";
			this.labelChannelX2.Size = new System.Drawing.Size(190, 20);
			this.labelChannelX2.Text = "_labelChannelX2";
			this.labelChannelX2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelInputSetStartEnd
			// 
			this.labelInputSetStartEnd.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputSetStartEnd.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputSetStartEnd.Location = new System.Drawing.Point(3, 58);
			this.labelInputSetStartEnd.Name = "labelInputSetStartEnd";
			this.labelInputSetStartEnd.Size = new System.Drawing.Size(289, 29);
			this.labelInputSetStartEnd.Text = "_labelInputSetStartEnd";
			this.labelInputSetStartEnd.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInputSetSaveStats
			// 
			this.labelInputSetSaveStats.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputSetSaveStats.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputSetSaveStats.Location = new System.Drawing.Point(-7, 239);
			this.labelInputSetSaveStats.Name = "labelInputSetSaveStats";
			this.labelInputSetSaveStats.Size = new System.Drawing.Size(299, 29);
			this.labelInputSetSaveStats.Text = "_labelInputSetSaveStats";
			this.labelInputSetSaveStats.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInputSetClearTTStat
			// 
			this.labelInputSetClearTTStat.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputSetClearTTStat.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputSetClearTTStat.Location = new System.Drawing.Point(-4, 201);
			this.labelInputSetClearTTStat.Name = "labelInputSetClearTTStat";
			this.labelInputSetClearTTStat.Size = new System.Drawing.Size(296, 29);
			this.labelInputSetClearTTStat.Text = "_labelInputSetClearTTStat";
			this.labelInputSetClearTTStat.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInputSetClearStat
			// 
			this.labelInputSetClearStat.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputSetClearStat.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputSetClearStat.Location = new System.Drawing.Point(0, 163);
			this.labelInputSetClearStat.Name = "labelInputSetClearStat";
			this.labelInputSetClearStat.Size = new System.Drawing.Size(292, 29);
			this.labelInputSetClearStat.Text = "_labelInputSetClearStat";
			this.labelInputSetClearStat.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelInputTransTest
			// 
			this.labelInputTransTest.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInputTransTest.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelInputTransTest.Location = new System.Drawing.Point(3, 99);
			this.labelInputTransTest.Name = "labelInputTransTest";
			this.labelInputTransTest.Size = new System.Drawing.Size(289, 20);
			this.labelInputTransTest.Text = "_labelInputTransTest";
			// 
			// tabPage2IO
			// 
			this.tabPage2IO.BackColor = System.Drawing.SystemColors.Desktop;
			this.tabPage2IO.Controls.Add(this.comboBoxLogic8);
			this.tabPage2IO.Controls.Add(this.comboBoxOutput8);
			this.tabPage2IO.Controls.Add(this.labelOut8);
			this.tabPage2IO.Controls.Add(this.comboBoxLogic7);
			this.tabPage2IO.Controls.Add(this.comboBoxLogic6);
			this.tabPage2IO.Controls.Add(this.comboBoxLogic5);
			this.tabPage2IO.Controls.Add(this.comboBoxLogic4);
			this.tabPage2IO.Controls.Add(this.comboBoxLogic3);
			this.tabPage2IO.Controls.Add(this.comboBoxLogic2);
			this.tabPage2IO.Controls.Add(this.comboBoxLogic1);
			this.tabPage2IO.Controls.Add(this.comboBoxOutput7);
			this.tabPage2IO.Controls.Add(this.comboBoxOutput6);
			this.tabPage2IO.Controls.Add(this.comboBoxOutput5);
			this.tabPage2IO.Controls.Add(this.comboBoxOutput4);
			this.tabPage2IO.Controls.Add(this.comboBoxOutput3);
			this.tabPage2IO.Controls.Add(this.comboBoxOutput2);
			this.tabPage2IO.Controls.Add(this.comboBoxOutput1);
			this.tabPage2IO.Controls.Add(this.labelLogic);
			this.tabPage2IO.Controls.Add(this.labelFunction);
			this.tabPage2IO.Controls.Add(this.labelOut7);
			this.tabPage2IO.Controls.Add(this.labelOut6);
			this.tabPage2IO.Controls.Add(this.labelOut5);
			this.tabPage2IO.Controls.Add(this.labelOut4);
			this.tabPage2IO.Controls.Add(this.labelOut3);
			this.tabPage2IO.Controls.Add(this.labelOut2);
			this.tabPage2IO.Controls.Add(this.labelOut1);
			this.tabPage2IO.Location = new System.Drawing.Point(4, 44);
			this.tabPage2IO.Name = "tabPage2IO";
			this.tabPage2IO.Size = new System.Drawing.Size(724, 385);
			this.tabPage2IO.Text = "_tabPage2IO";
			// 
			// comboBoxLogic8
			// 
			this.comboBoxLogic8.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxLogic8.Location = new System.Drawing.Point(456, 308);
			this.comboBoxLogic8.Name = "comboBoxLogic8";
			this.comboBoxLogic8.Size = new System.Drawing.Size(190, 32);
			this.comboBoxLogic8.TabIndex = 76;
			this.comboBoxLogic8.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxOutput8
			// 
			this.comboBoxOutput8.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxOutput8.Location = new System.Drawing.Point(100, 308);
			this.comboBoxOutput8.Name = "comboBoxOutput8";
			this.comboBoxOutput8.Size = new System.Drawing.Size(340, 32);
			this.comboBoxOutput8.TabIndex = 75;
			this.comboBoxOutput8.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// labelOut8
			// 
			this.labelOut8.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOut8.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOut8.Location = new System.Drawing.Point(9, 312);
			this.labelOut8.Name = "labelOut8";
			this.labelOut8.Size = new System.Drawing.Size(85, 28);
			this.labelOut8.Text = "_labelOut8";
			this.labelOut8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// comboBoxLogic7
			// 
			this.comboBoxLogic7.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxLogic7.Location = new System.Drawing.Point(456, 270);
			this.comboBoxLogic7.Name = "comboBoxLogic7";
			this.comboBoxLogic7.Size = new System.Drawing.Size(190, 32);
			this.comboBoxLogic7.TabIndex = 64;
			this.comboBoxLogic7.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxLogic6
			// 
			this.comboBoxLogic6.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxLogic6.Location = new System.Drawing.Point(456, 232);
			this.comboBoxLogic6.Name = "comboBoxLogic6";
			this.comboBoxLogic6.Size = new System.Drawing.Size(190, 32);
			this.comboBoxLogic6.TabIndex = 63;
			this.comboBoxLogic6.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxLogic5
			// 
			this.comboBoxLogic5.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxLogic5.Location = new System.Drawing.Point(456, 194);
			this.comboBoxLogic5.Name = "comboBoxLogic5";
			this.comboBoxLogic5.Size = new System.Drawing.Size(190, 32);
			this.comboBoxLogic5.TabIndex = 62;
			this.comboBoxLogic5.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxLogic4
			// 
			this.comboBoxLogic4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxLogic4.Location = new System.Drawing.Point(456, 156);
			this.comboBoxLogic4.Name = "comboBoxLogic4";
			this.comboBoxLogic4.Size = new System.Drawing.Size(190, 32);
			this.comboBoxLogic4.TabIndex = 61;
			this.comboBoxLogic4.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxLogic3
			// 
			this.comboBoxLogic3.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxLogic3.Location = new System.Drawing.Point(456, 118);
			this.comboBoxLogic3.Name = "comboBoxLogic3";
			this.comboBoxLogic3.Size = new System.Drawing.Size(190, 32);
			this.comboBoxLogic3.TabIndex = 60;
			this.comboBoxLogic3.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxLogic2
			// 
			this.comboBoxLogic2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxLogic2.Location = new System.Drawing.Point(456, 80);
			this.comboBoxLogic2.Name = "comboBoxLogic2";
			this.comboBoxLogic2.Size = new System.Drawing.Size(190, 32);
			this.comboBoxLogic2.TabIndex = 59;
			this.comboBoxLogic2.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxLogic1
			// 
			this.comboBoxLogic1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxLogic1.Location = new System.Drawing.Point(456, 42);
			this.comboBoxLogic1.Name = "comboBoxLogic1";
			this.comboBoxLogic1.Size = new System.Drawing.Size(190, 32);
			this.comboBoxLogic1.TabIndex = 58;
			this.comboBoxLogic1.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxOutput7
			// 
			this.comboBoxOutput7.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxOutput7.Location = new System.Drawing.Point(100, 270);
			this.comboBoxOutput7.Name = "comboBoxOutput7";
			this.comboBoxOutput7.Size = new System.Drawing.Size(340, 32);
			this.comboBoxOutput7.TabIndex = 57;
			this.comboBoxOutput7.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxOutput6
			// 
			this.comboBoxOutput6.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxOutput6.Location = new System.Drawing.Point(100, 232);
			this.comboBoxOutput6.Name = "comboBoxOutput6";
			this.comboBoxOutput6.Size = new System.Drawing.Size(340, 32);
			this.comboBoxOutput6.TabIndex = 56;
			this.comboBoxOutput6.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxOutput5
			// 
			this.comboBoxOutput5.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxOutput5.Location = new System.Drawing.Point(100, 194);
			this.comboBoxOutput5.Name = "comboBoxOutput5";
			this.comboBoxOutput5.Size = new System.Drawing.Size(340, 32);
			this.comboBoxOutput5.TabIndex = 55;
			this.comboBoxOutput5.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxOutput4
			// 
			this.comboBoxOutput4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxOutput4.Location = new System.Drawing.Point(100, 156);
			this.comboBoxOutput4.Name = "comboBoxOutput4";
			this.comboBoxOutput4.Size = new System.Drawing.Size(340, 32);
			this.comboBoxOutput4.TabIndex = 54;
			this.comboBoxOutput4.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxOutput3
			// 
			this.comboBoxOutput3.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxOutput3.Location = new System.Drawing.Point(100, 118);
			this.comboBoxOutput3.Name = "comboBoxOutput3";
			this.comboBoxOutput3.Size = new System.Drawing.Size(340, 32);
			this.comboBoxOutput3.TabIndex = 53;
			this.comboBoxOutput3.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxOutput2
			// 
			this.comboBoxOutput2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxOutput2.Location = new System.Drawing.Point(100, 80);
			this.comboBoxOutput2.Name = "comboBoxOutput2";
			this.comboBoxOutput2.Size = new System.Drawing.Size(340, 32);
			this.comboBoxOutput2.TabIndex = 52;
			this.comboBoxOutput2.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxOutput1
			// 
			this.comboBoxOutput1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.comboBoxOutput1.Location = new System.Drawing.Point(100, 42);
			this.comboBoxOutput1.Name = "comboBoxOutput1";
			this.comboBoxOutput1.Size = new System.Drawing.Size(340, 32);
			this.comboBoxOutput1.TabIndex = 51;
			this.comboBoxOutput1.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// labelLogic
			// 
			this.labelLogic.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelLogic.Location = new System.Drawing.Point(456, 8);
			this.labelLogic.Name = "labelLogic";
			this.labelLogic.Size = new System.Drawing.Size(169, 20);
			this.labelLogic.Text = "_labelLogic";
			this.labelLogic.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelFunction
			// 
			this.labelFunction.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelFunction.Location = new System.Drawing.Point(100, 8);
			this.labelFunction.Name = "labelFunction";
			this.labelFunction.Size = new System.Drawing.Size(321, 20);
			this.labelFunction.Text = "_labelFunction";
			this.labelFunction.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelOut7
			// 
			this.labelOut7.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOut7.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOut7.Location = new System.Drawing.Point(9, 275);
			this.labelOut7.Name = "labelOut7";
			this.labelOut7.Size = new System.Drawing.Size(85, 27);
			this.labelOut7.Text = "_labelOut7";
			this.labelOut7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelOut6
			// 
			this.labelOut6.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOut6.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOut6.Location = new System.Drawing.Point(9, 235);
			this.labelOut6.Name = "labelOut6";
			this.labelOut6.Size = new System.Drawing.Size(85, 29);
			this.labelOut6.Text = "_labelOut6";
			this.labelOut6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelOut5
			// 
			this.labelOut5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOut5.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOut5.Location = new System.Drawing.Point(9, 197);
			this.labelOut5.Name = "labelOut5";
			this.labelOut5.Size = new System.Drawing.Size(85, 29);
			this.labelOut5.Text = "_labelOut5";
			this.labelOut5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelOut4
			// 
			this.labelOut4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOut4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOut4.Location = new System.Drawing.Point(9, 159);
			this.labelOut4.Name = "labelOut4";
			this.labelOut4.Size = new System.Drawing.Size(85, 29);
			this.labelOut4.Text = "_labelOut4";
			this.labelOut4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelOut3
			// 
			this.labelOut3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOut3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOut3.Location = new System.Drawing.Point(9, 121);
			this.labelOut3.Name = "labelOut3";
			this.labelOut3.Size = new System.Drawing.Size(85, 29);
			this.labelOut3.Text = "_labelOut3";
			this.labelOut3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelOut2
			// 
			this.labelOut2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOut2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOut2.Location = new System.Drawing.Point(9, 83);
			this.labelOut2.Name = "labelOut2";
			this.labelOut2.Size = new System.Drawing.Size(85, 29);
			this.labelOut2.Text = "_labelOut2";
			this.labelOut2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelOut1
			// 
			this.labelOut1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelOut1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelOut1.Location = new System.Drawing.Point(9, 45);
			this.labelOut1.Name = "labelOut1";
			this.labelOut1.Size = new System.Drawing.Size(85, 29);
			this.labelOut1.Text = "_labelOut1";
			this.labelOut1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelProgramNumberIO
			// 
			this.labelProgramNumberIO.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.labelProgramNumberIO.Location = new System.Drawing.Point(469, 15);
			this.labelProgramNumberIO.Name = "labelProgramNumberIO";
			this.labelProgramNumberIO.Size = new System.Drawing.Size(141, 20);
			this.labelProgramNumberIO.Text = "_labelProgramNumberIO";
			this.labelProgramNumberIO.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LabelActualParameterNumber
			// 
			this.LabelActualParameterNumber.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.LabelActualParameterNumber.Location = new System.Drawing.Point(604, 6);
			this.LabelActualParameterNumber.Name = "LabelActualParameterNumber";
			this.LabelActualParameterNumber.Size = new System.Drawing.Size(65, 35);
			this.LabelActualParameterNumber.Text = "label1";
			this.LabelActualParameterNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timerUpdateValue_Tick);
			// 
			// buttonCloseIO
			// 
			this.buttonCloseIO.AutoTransparent = false;
			this.buttonCloseIO.BorderColor = System.Drawing.Color.DimGray;
			this.buttonCloseIO.BorderCornerSize = 0;
			this.buttonCloseIO.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCloseIO.ImageDefault")));
			this.buttonCloseIO.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonCloseIO.ImageDisabled")));
			this.buttonCloseIO.ImageMargin = marginImageButtonResource1;
			this.buttonCloseIO.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCloseIO.ImagePressed")));
			this.buttonCloseIO.Location = new System.Drawing.Point(736, 421);
			this.buttonCloseIO.Name = "buttonCloseIO";
			this.buttonCloseIO.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonCloseIO.Size = new System.Drawing.Size(59, 59);
			this.buttonCloseIO.StretchImage = true;
			this.buttonCloseIO.TabIndex = 224;
			this.buttonCloseIO.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonSaveIO
			// 
			this.buttonSaveIO.AutoTransparent = false;
			this.buttonSaveIO.BorderColor = System.Drawing.Color.DimGray;
			this.buttonSaveIO.BorderCornerSize = 0;
			this.buttonSaveIO.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonSaveIO.ImageDefault")));
			this.buttonSaveIO.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonSaveIO.ImageDisabled")));
			this.buttonSaveIO.ImageMargin = marginImageButtonResource2;
			this.buttonSaveIO.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonSaveIO.ImagePressed")));
			this.buttonSaveIO.Location = new System.Drawing.Point(736, 356);
			this.buttonSaveIO.Name = "buttonSaveIO";
			this.buttonSaveIO.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonSaveIO.Size = new System.Drawing.Size(59, 59);
			this.buttonSaveIO.StretchImage = true;
			this.buttonSaveIO.TabIndex = 223;
			this.buttonSaveIO.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonApplyIO
			// 
			this.buttonApplyIO.AutoTransparent = false;
			this.buttonApplyIO.BorderColor = System.Drawing.Color.DimGray;
			this.buttonApplyIO.BorderCornerSize = 0;
			this.buttonApplyIO.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonApplyIO.ImageDefault")));
			this.buttonApplyIO.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonApplyIO.ImageDisabled")));
			this.buttonApplyIO.ImageMargin = marginImageButtonResource3;
			this.buttonApplyIO.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonApplyIO.ImagePressed")));
			this.buttonApplyIO.Location = new System.Drawing.Point(736, 291);
			this.buttonApplyIO.Name = "buttonApplyIO";
			this.buttonApplyIO.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonApplyIO.Size = new System.Drawing.Size(59, 59);
			this.buttonApplyIO.StretchImage = true;
			this.buttonApplyIO.TabIndex = 222;
			this.buttonApplyIO.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.AutoTransparent = false;
			this.buttonHelp.BorderColor = System.Drawing.Color.DimGray;
			this.buttonHelp.BorderCornerSize = 0;
			this.buttonHelp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDefault")));
			this.buttonHelp.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImageDisabled")));
			this.buttonHelp.ImageMargin = marginImageButtonResource4;
			this.buttonHelp.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonHelp.ImagePressed")));
			this.buttonHelp.Location = new System.Drawing.Point(736, 226);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonHelp.Size = new System.Drawing.Size(59, 59);
			this.buttonHelp.StretchImage = true;
			this.buttonHelp.TabIndex = 221;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// FormInputOutput
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.ControlDark;
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCloseIO);
			this.Controls.Add(this.buttonSaveIO);
			this.Controls.Add(this.labelProgramNumberIO);
			this.Controls.Add(this.LabelActualParameterNumber);
			this.Controls.Add(this.buttonApplyIO);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.buttonHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormInputOutput";
			this.Text = "oui ça va, tant que personne ne me voit, rigollelo";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormInputOutput_KeyDown);
			this.tabControl1.ResumeLayout(false);
			this.tabPage3IO.ResumeLayout(false);
			this.tabPage1IO.ResumeLayout(false);
			this.tabPage4IO.ResumeLayout(false);
			this.tabPage2IO.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonCloseIO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonSaveIO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonApplyIO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion alt
		#endregion
	}
}
