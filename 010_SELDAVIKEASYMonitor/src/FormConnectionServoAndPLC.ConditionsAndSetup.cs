/*
 * Evaluates the conditions of a step program and sets up the screen that runs it.
 * FoundInputToTransition takes each condition name and strips an optional '!' (invert) and '#'
 * (rising edge) prefix. It then searches the lookup tables in a fixed order (I/O inputs, I/O
 * outputs, timers, servo inputs, positions, module process status) and returns "1", "0" or null
 * for each condition. The Init methods build those tables and the curve. The Load handler pings
 * the measuring module, connects to it when auto-connect is enabled, and then calls the Init
 * methods, so the tables exist before any condition is evaluated. The bit string
 * mInputOutputStateBIN and its two earlier snapshots are shared state that the lookup reads and
 * updates.
 */
#region Using directives

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SELDAVIK.Communication.Connection;
using CompactFramework.Utilities.Localization;
using SELDAVIK.MP85AToolkit;
using SELDAVIK.Common.Types;
using System.Net; 
using MyMessageBox;
using System.Text;

#endregion

namespace SELDAVIK.EASYMonitor
{
	public partial class FormConnectionServoAndPLC : Form
	{

        #region private members

        /// <summary>
        /// Returns one string per entry of Transition, in the same order. A slot stays null when
        /// the name matches no table, when the timer number is outside 1–5, when DSS1splited is
        /// null, when the position flag is not 0, 2 or 6, or when a status number has no case.
        /// Callers therefore get null, not "0", for those conditions.
        /// </summary>
        private string[] FoundInputToTransition(string[] Transition)
        {
            string[] stateOutputs = new string[Transition.Length];
            for (int i = 0; i < Transition.Length; i++)
            {
                bool Invered = false;
                bool Rising = false;
              
                // An empty entry makes Substring(0, 1) throw ArgumentOutOfRangeException, and a
                // null entry throws NullReferenceException; neither is caught here.
                string test = Transition[i].ToString();
                // '!' is checked before '#', so a combined prefix has to be written "!#name". With
                // "#!name" the '!' stays in the lookup key and the name matches no table.
                if (test.Substring(0, 1) == "!")
                {
                    Invered = true;
                    test = test.Substring(1);
                }
                else
                {
                    Invered = false;
                }
                
                if (test.Substring(0, 1) == "#")
                {
                    Rising = true;
                    test = test.Substring(1);
                }
                else
                {
                    Rising = false;
                }
                
                // Each table gets its primary key on column 1 (the name) so Rows.Find can search
                // by condition text. Column 1 is reached by index because the header text is
                // localized. Setting the key throws if two rows in that table share a name.
                DataTable dt;
                //Inputs des Modul IM145
                dt = InputData;
                dt.PrimaryKey = new DataColumn[] { InputData.Columns[1] };              
                // Find returns null when no row has this name, and the search then falls through
                // to the next table.
                DataRow foundrow = InputData.Rows.Find(test);
                if (foundrow != null)
                {  //***IM145 Inputs                    
                    string val = "";
                    if (Rising)
                    {
                        // For an input row numbered 3, this reads character 3 + 7 = 10 of the
                        // state string. The rising edge holds when that character is "1" now and
                        // "0" in the snapshot as it stood when the equation began. The string must
                        // be long enough for number + 8 characters, or Substring throws.
                        if (mInputOutputStateBIN.Substring(int.Parse(foundrow[0].ToString()) + 7, 1) == "1" && mInputOutputStateBINEdge.Substring(int.Parse(foundrow[0].ToString()) + 7, 1) == "0")
                            val = "1";
                        else
                            val = "0";
                    }
                    else
                        val = mInputOutputStateBIN.Substring(int.Parse(foundrow[0].ToString()) +7, 1);

                    stateOutputs[i] = val;
                    // The snapshot is replaced right after each matched input. The next
                    // equation's rising-edge tests are therefore measured against the string as it
                    // stood at the last input lookup. A second evaluation with an unchanged string
                    // gives "0".
                    mInputOutputStateBINOld = mInputOutputStateBIN;
                }
                else
                {   //***IM145 Outputs
                    // Outputs keep their own snapshot in mInputOutputStateBINOld2, so input and
                    // output edge tests do not overwrite each other's baseline.
                    dt = OutputData;
                    dt.PrimaryKey = new DataColumn[] { OutputData.Columns[1] };
                    DataRow foundrow1 = OutputData.Rows.Find(test.ToString());
                    if (foundrow1 != null)
                    {
                        string val="";
                        if (Rising)
                        {
                            // Output positions are the row number minus 1: output 1 reads
                            // character 0. Inputs are read at number + 7, so both live in the same
                            // string at different offsets.
                            if (mInputOutputStateBIN.Substring(int.Parse(foundrow1[0].ToString()) - 1, 1) == "1" && mInputOutputStateBINEdge2.Substring(int.Parse(foundrow1[0].ToString()) - 1, 1) == "0")
                                val = "1";
                            else
                                val = "0";
                        }
                        else
                            val = mInputOutputStateBIN.Substring(int.Parse(foundrow1[0].ToString()) - 1, 1);

                        stateOutputs[i] = val;
                        mInputOutputStateBINOld2 = mInputOutputStateBIN;
                    }
                    else
                    {
                        dt = TimerData;
                        dt.PrimaryKey = new DataColumn[] { TimerData.Columns[1] };
                        DataRow foundrow2 = TimerData.Rows.Find(test.ToString());
                        if (foundrow2 != null)
                        {
                            //***Timer 
                            int j;
                            // The row number minus 1 selects the timer: numbers 1–5 map to cases
                            // 0–4 and to PLCTimer1–PLCTimer5.
                            j = int.Parse((foundrow2[0]).ToString())-1;
                           
                            switch (j)
                            {
                                case 0:
                                    // While the ended flag stays set, every evaluation disposes
                                    // the matching PLCTimer again and reports "1".
                                    if (TimerClass.Timer1Ended)
                                    {
                                        PLCTimer1.Dispose();
                                        stateOutputs[i] = "1";
                                    }
                                    else
                                        stateOutputs[i] = "0";
                                    break;

                                case 1:
                                    if (TimerClass.Timer2Ended)
                                    {
                                        PLCTimer2.Dispose();
                                        stateOutputs[i] = "1";
                                    }
                                    else
                                        stateOutputs[i] = "0";
                                    break;

                                case 2:
                                    if (TimerClass.Timer3Ended)
                                    {
                                        PLCTimer3.Dispose();
                                        stateOutputs[i] = "1";
                                    }
                                    else
                                        stateOutputs[i] = "0";
                                    break;

                                case 3:
                                    if (TimerClass.Timer4Ended)
                                    {
                                        PLCTimer4.Dispose();
                                        stateOutputs[i] = "1";
                                    }
                                    else
                                        stateOutputs[i] = "0";
                                    break;

                                case 4:
                                    if (TimerClass.Timer5Ended)
                                    {
                                        PLCTimer5.Dispose();
                                        stateOutputs[i] = "1";
                                    }
                                    else
                                        stateOutputs[i] = "0";
                                    break;
                            }
                        }
                        else
                        {
                            //IAI Inputs
                            dt = InputIAI;
                            dt.PrimaryKey = new DataColumn[] { InputIAI.Columns[1] };
                            DataRow foundrow3 = InputIAI.Rows.Find(test.ToString());
                            if (foundrow3 != null)
                            {
                                int j;
                                // Servo input numbers are used as stored, with no minus 1.
                                // InitDataTableInputIAI numbers its rows from 0, so row number and
                                // case number are equal.
                                j = int.Parse((foundrow3[0]).ToString());
                                // Without a split drive status, none of the cases below run and
                                // the slot stays null.
                                if (DSS1splited != null)
                                {
                                    switch (j)
                                    {
                                        case 0:
                                            // Cases 0–8 read the DSS1splited element with the same
                                            // index as the case number.
                                            if (DSS1splited[0] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 1:
                                            if (DSS1splited[1] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 2:
                                            if (DSS1splited[2] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 3:
                                            if (DSS1splited[3] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 4:
                                            if (DSS1splited[4] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 5:
                                            if (DSS1splited[5] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 6:
                                            if (DSS1splited[6] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;
                                        case 7:
                                            if (DSS1splited[7] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 8:
                                            if (DSS1splited[8] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 9:
                                            // Cases 9–11 read elements 10–12, so element 9 is not
                                            // read here. DSS1splited needs at least 13 elements
                                            // for these cases, or indexing throws.
                                            if (DSS1splited[10] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 10:
                                            if (DSS1splited[11] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 11:
                                            if (DSS1splited[12] == "1")
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 12:
                                            // Cases 12 and 13 come from the fields
                                            // DriveIsInHomePosition and ForceRegulationDone, not
                                            // from DSS1splited.
                                            if (DriveIsInHomePosition == true)
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;

                                        case 13:
                                            if (ForceRegulationDone == true)
                                                stateOutputs[i] = "1";
                                            else
                                                stateOutputs[i] = "0";
                                            break;
                                    }
                                }
                            }
                            else
                            {

                                dt = PositionData;
                                dt.PrimaryKey = new DataColumn[] { PositionData.Columns[1] };
                                DataRow foundrow4 = PositionData.Rows.Find(test.ToString());
                                if (foundrow4 != null)
                                {
                                    //IAI position control
                                    int j;
                                    int Case;
                                    // The row number minus 1 is used directly as a row index.
                                    // PositionData rows must therefore be stored in order and
                                    // numbered from 1. Column 5 is the flag, following the column
                                    // order in InitDataTablePositionIAI.
                                    j = int.Parse(foundrow4[0].ToString()) - 1;
                                    Case = int.Parse(PositionData.Rows[j][5].ToString());
                                    switch (Case)
                                    {
                                        case 0: //Flag=0 position mm
                                            //Check if drive reached position +/- PositionTolerance
                                            ActualDrivePosPlus = (double.Parse(PositionData.Rows[j][3].ToString()) + double.Parse(PositionData.Rows[j][4].ToString()));
                                            ActualDrivePosMinus = (double.Parse(PositionData.Rows[j][3].ToString()) - double.Parse(PositionData.Rows[j][4].ToString()));
                                            if (ActualDrivePos <= ActualDrivePosPlus && ActualDrivePos >= ActualDrivePosMinus)
                                            {
                                                stateOutputs[i] = "1";
                                                // Reaching the window also clears MoveDrive, so
                                                // evaluating a condition has this side effect on the
                                                // drive state.
                                                MoveDrive = false;
                                            }
                                            else
                                                stateOutputs[i] = "0";
                                            break;
                                        // Flags 2 and 6 count as done once ActualSpeed is exactly
                                        // 0 and ActualDrivePos differs from OriginalDrivePos. The
                                        // position comparison is exact; the band is not used here.
                                        case 2:     //Flag=2         
                                        case 6:     //Flag=6
                                            //Check if drive has stopped and position has changed
                                            if (ActualSpeed == 0 && OriginalDrivePos != ActualDrivePos)
                                            {
                                                stateOutputs[i] = "1";
                                                MoveDrive = false;
                                            }
                                            else
                                                stateOutputs[i] = "0";
                                            break;
                                        // Any other flag value leaves the slot null.
                                        default:
                                            break;
                                    }                                    
                                }
                                else
                                {
                                    dt = MP85Status;
                                    dt.PrimaryKey = new DataColumn[] { MP85Status.Columns[1] };
                                    DataRow foundrow5 = MP85Status.Rows.Find(test.ToString());
                                    if (foundrow5 != null)
                                    {
                                        //MP85 Process step status
                                        int i2;
                                        // Status numbers come from the row index in MP85StateList,
                                        // as built in InitDataTableMP85Status. Each case tests one
                                        // ModuleProcessState flag with a bitwise AND, so other
                                        // flags set at the same time do not change the result.
                                        i2 = int.Parse((foundrow5[0]).ToString());

                                        switch (i2)
                                        {
                                            case 0:
                                                if ((uint)(mProcessState & ModuleProcessState.Started) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;

                                            case 1:
                                                if ((uint)(mProcessState & ModuleProcessState.Canceled) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;

                                            case 2:
                                                if ((uint)(mProcessState & ModuleProcessState.HardwareError) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;

                                            case 3:
                                                if ((uint)(mProcessState & ModuleProcessState.Ready) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;

                                            case 4:
                                                if ((uint)(mProcessState & ModuleProcessState.ProcessRun) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;

                                            case 5:
                                                if ((uint)(mProcessState & ModuleProcessState.RangeWindowPassed) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;

                                            case 6:
                                                if ((uint)(mProcessState & ModuleProcessState.ToleranceWindowPassed) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;
                                            case 7:
                                                if ((uint)(mProcessState & ModuleProcessState.CurveDataAvailable) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;

                                            case 8:
                                                if ((uint)(mProcessState & ModuleProcessState.MachineStateLimit) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;
                                            case 9:
                                                if ((uint)(mProcessState & ModuleProcessState.EvaluationStateLimit) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;
                                            case 10:
                                                if ((uint)(mProcessState & ModuleProcessState.AlarmWindowFailed) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;
                                            case 11:
                                                if ((uint)(mProcessState & ModuleProcessState.SoftwareError) != 0)
                                                    stateOutputs[i] = "1";
                                                else
                                                    stateOutputs[i] = "0";
                                                break;

                                        }
                                    }
                                }
                            }
                                
                    }
                    }
                    
                }
                // Inversion swaps "0" and "1" only. A null slot stays null, so an unknown name
                // stays null even with a '!' prefix.
                if (Invered)
                {
                    if (stateOutputs[i] == "0")
                        stateOutputs[i] = "1";
                    else if (stateOutputs[i] == "1")
                        stateOutputs[i] = "0";
                }
            }
            return stateOutputs;

            
            
        }
        
        /// <summary>
        /// Builds a string of BinOutputLength digits. Bits are filled from the end of the array,
        /// and the string is then written from the end back to the start. Example with length 4: 1
        /// gives array [0,0,0,1] and string "1000"; 6 gives [0,1,1,0] and "0110". Character k of
        /// the result is therefore bit k.
        /// </summary>
        private string IntegerToBin(int InputInteger, int BinOutputLength)
        {
            string OutputString = "";
            int[] binary_Number = new int[BinOutputLength];
            int i2 = BinOutputLength;
            int i1;
            // Zero or a negative input skips the loop and yields all zeros. A value needing more
            // than BinOutputLength bits drives i2 below 0 and throws IndexOutOfRangeException.
            while (InputInteger > 0) 
            {
                i1 = InputInteger % 2;
                binary_Number[--i2] = i1;
                InputInteger /= 2;
            }
            /* Write the array in reverse order*/
            for (int i = binary_Number.Length; i != 0; i--)
            {
                if ((int)binary_Number.GetValue(i - 1) >= 10)
                    OutputString = OutputString + cHexa[(int)binary_Number.GetValue(i) % 10];
                else
                    OutputString = OutputString + binary_Number.GetValue(i - 1);
            }
            
            // The least significant bit comes first, which lets callers index a bit by its number
            // with Substring(bit, 1).
            return OutputString; 
        }

        /// <summary>
        /// Step table with number, type, name, action and transition columns, all strings under
        /// localized headers. The table name "PLC" gives it a fixed identity whatever the language
        /// of the headers.
        /// </summary>
        private void InitDataTablePLC()
        {
            StepData = new DataTable();
            StepNumber = new DataColumn(ResourceManager.Instance.GetString("Num"), typeof(string));
            StepType = new DataColumn(ResourceManager.Instance.GetString("Type"), typeof(string));
            StepName  = new DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            StepAction = new DataColumn(ResourceManager.Instance.GetString("Action"), typeof(string));
            StepTransition = new DataColumn(ResourceManager.Instance.GetString("Transition"), typeof(string));
            StepData.Columns.Add(StepNumber);
            StepData.Columns.Add(StepType);
            StepData.Columns.Add(StepName);
            StepData.Columns.Add(StepAction);
            StepData.Columns.Add(StepTransition);
            StepData.TableName = "PLC";
        }

        /// <summary>
        /// Rows are numbered 0 to n-1 in MP85StateList order. That number is the switch key in
        /// FoundInputToTransition, so the list order must match cases 0–11 there.
        /// </summary>
        private void InitDataTableMP85Status()
        {
            MP85Status = new DataTable();
            MP85StatusNumber = new DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            MP85StatusName = new DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            MP85Status.Columns.Add(MP85StatusNumber);
            MP85Status.Columns.Add(MP85StatusName);
            MP85Status.TableName = "MP85 Status";
            // Row is a shared field, reused for each new row before it is added.
            for (int iRows = 0; iRows < MP85StateList.Length; iRows++)
            {
                Row = MP85Status.NewRow();
                Row[0] = iRows.ToString();
                Row[1] = MP85StateList[iRows];
                MP85Status.Rows.Add(Row);
            }
        }
        /// <summary>
        /// Reads the POM.xml file next to the running assembly. Only the first row is used, and its
        /// ActionOK and ActionNOK texts are kept. A missing or empty file disables buttonPOM. Any
        /// exception is logged and shown in a message box instead of propagating.
        /// </summary>
        private void InitDataTablePOM()
        {
            try
            {
                //Define a new DataTable with all columns and assign
                SpeFunctionPOMData = new DataTable();
                SpeFunctionPOMAction = new DataColumn("Action", typeof(string));
                SpeFunctionPOMActionOK = new DataColumn("ActionOK", typeof(string));
                SpeFunctionPOMActionNOK = new DataColumn("ActionNOK", typeof(string));
                SpeFunctionPOMData.Columns.Add(SpeFunctionPOMAction);
                SpeFunctionPOMData.Columns.Add(SpeFunctionPOMActionOK);
                SpeFunctionPOMData.Columns.Add(SpeFunctionPOMActionNOK);
                SpeFunctionPOMData.TableName = "POM";
                //Fill the POM data with data from the POM.xml file
                string oldpath = (System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));
                if (System.IO.File.Exists(oldpath + "\\POM.xml"))
                {
                    // The table is cleared before ReadXml so rows from an earlier call are not
                    // kept alongside the file's rows.
                    SpeFunctionPOMData.Clear();
                    SpeFunctionPOMData.ReadXml(oldpath + "\\POM.xml");
                    if (SpeFunctionPOMData.Rows.Count > 0)
                    {
                        //Read all lines in DataTable
                        SpeFunctionPOMRow = SpeFunctionPOMData.Rows[0];
                        SpeFunctionPOMEquationActionOK = SpeFunctionPOMRow[SpeFunctionPOMActionOK].ToString();
                        SpeFunctionPOMEquationActionNOK = SpeFunctionPOMRow[SpeFunctionPOMActionNOK].ToString();
                    }
                    else
                    {
                        //Disable POM button
                        buttonPOM.Enabled = false;
                    }
                }
                else
                {
                    //Disable POM button
                    buttonPOM.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                MyLogging.MyLogging.LogMyState(Ex, this.Name, "InitDataTablePOM()");
                MyMessageBox.MyMessageBox.ShowBox(Ex.Message, "InitDataTablePOM()", false, Color.Maroon);
            }
        }
        /// <summary>
        /// Same pattern as InitDataTablePOM for Reset.xml. Only the first row's ActionOK and
        /// ActionNOK texts are kept, buttonReset is disabled when the file is missing or empty, and
        /// errors are logged and shown.
        /// </summary>
        private void InitDataTableReset()
        {
            try
            {
                //Define a new DataTable with all columns and assign
                SpeFunctionResetData = new DataTable();
                SpeFunctionResetAction = new DataColumn("Action", typeof(string));
                SpeFunctionResetActionOK = new DataColumn("ActionOK", typeof(string));
                SpeFunctionResetActionNOK = new DataColumn("ActionNOK", typeof(string));
                SpeFunctionResetData.Columns.Add(SpeFunctionResetAction);
                SpeFunctionResetData.Columns.Add(SpeFunctionResetActionOK);
                SpeFunctionResetData.Columns.Add(SpeFunctionResetActionNOK);
                SpeFunctionResetData.TableName = "Reset";
                //Fill the Reset data with data from the Reset.xml file
                string oldpath = (System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));
                if (System.IO.File.Exists(oldpath + "\\Reset.xml"))
                {
                    SpeFunctionResetData.Clear();
                    SpeFunctionResetData.ReadXml(oldpath + "\\Reset.xml");
                    if (SpeFunctionResetData.Rows.Count > 0)
                    {
                        //Read all lines in DataTable
                        SpeFunctionResetRow = SpeFunctionResetData.Rows[0];
                        SpeFunctionResetEquationActionOK = SpeFunctionResetRow[SpeFunctionResetActionOK].ToString();
                        SpeFunctionResetEquationActionNOK = SpeFunctionResetRow[SpeFunctionResetActionNOK].ToString();
                    }
                    else
                    {
                        //Disable Reset button
                        buttonReset.Enabled = false;
                    }
                }
                else
                {
                    //Disable Reset button
                    buttonReset.Enabled = false;
                }
            }
            catch(Exception Ex)
            {
                MyLogging.MyLogging.LogMyState(Ex, this.Name, "InitDataTableReset()");
                MyMessageBox.MyMessageBox.ShowBox(Ex.Message, "InitDataTableReset()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Builds the PID table with ten string columns and, when pid.xml exists, loads it and
        /// shows the first row's force and stabilisation time. Unlike the POM and Reset loaders,
        /// this method has no try/catch. It also has none around its call in the Load handler, so
        /// parse or read errors propagate from Load.
        /// </summary>
        private void InitDataTablePID()
        {
            //Initialisation of Datatable...
            PIDTable = new DataTable();
            PID_P = new DataColumn("P", typeof(string));
            PID_I = new DataColumn("I", typeof(string));
            PID_D = new DataColumn("D", typeof(string));
            PID_Type = new DataColumn("Type", typeof(string));
            PID_Speed = new DataColumn("Speed", typeof(string));
            PID_Force = new DataColumn("Force", typeof(string));
            PID_TolForce = new DataColumn("Tolerance", typeof(string));
            PID_Time = new DataColumn("Time", typeof(string));
            PID_Loop = new DataColumn("Loop", typeof(string));
            PID_Active = new DataColumn("Active", typeof(string));

            PIDTable.Columns.Add(PID_P);
            PIDTable.Columns.Add(PID_I);
            PIDTable.Columns.Add(PID_D);
            PIDTable.Columns.Add(PID_Type);
            PIDTable.Columns.Add(PID_Speed);
            PIDTable.Columns.Add(PID_Force);
            PIDTable.Columns.Add(PID_TolForce);
            PIDTable.Columns.Add(PID_Time);
            PIDTable.Columns.Add(PID_Loop);
            PIDTable.Columns.Add(PID_Active);

            PIDTable.TableName = "PID";

            string oldpath = (System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));
            if (System.IO.File.Exists(oldpath + "\\pid.xml"))
            {
                PIDTable.Clear();
                PIDTable.ReadXml(oldpath + "\\pid.xml");                
                // A pid.xml with no rows makes Rows[0] throw IndexOutOfRangeException.
                PIDRow = PIDTable.Rows[0];

                //Setting PID values Max
                MaxForce = float.Parse(PIDRow[PID_Force].ToString());
                // float.Parse uses the current culture, so the decimal separator in pid.xml must
                // match the device's culture settings.
                this.clickableTextBoxConsigne.Text = MaxForce.ToString();
                //Stability time                
                StabTime = float.Parse(PIDRow[PID_Time].ToString());
                this.clickableTextBoxConsigneTemps.Text = StabTime.ToString();
            }
        }

        /// <summary>
        /// Input lookup table created with no rows. Until rows are added, Find in
        /// FoundInputToTransition returns null and the search moves on to outputs.
        /// </summary>
        private void InitDataTableInput()
        {
            InputData = new DataTable();
            InputNumber = new DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            InputName = new DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            InputData.Columns.Add(InputNumber);
            InputData.Columns.Add(InputName);
            InputData.TableName = "InputPLC";

        }

        /// <summary>
        /// Besides number and name, outputs carry a boolean System column. FoundInputToTransition
        /// only uses columns 0 and 1.
        /// </summary>
        private void InitDataTableOutput()
        {
            OutputData = new DataTable();
            OutputNumber = new DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            OutputName = new DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            OutputSystem = new DataColumn(ResourceManager.Instance.GetString("System"), typeof(bool));
            OutputData.Columns.Add(OutputNumber);
            OutputData.Columns.Add(OutputName);
            OutputData.Columns.Add(OutputSystem);
            OutputData.TableName = "OutputPLC";



        }
        /// <summary>
        /// Timer table with number, name and time columns. FoundInputToTransition maps numbers 1–5
        /// to PLCTimer1–PLCTimer5 and ignores the time column.
        /// </summary>
        private void InitDataTableTimer()
        {
            TimerData = new DataTable();
            TimerNumber = new DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            TimerName = new DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            TimerTime = new DataColumn(ResourceManager.Instance.GetString("Time"), typeof(string));
            TimerData.Columns.Add(TimerNumber);
            TimerData.Columns.Add(TimerName);
            TimerData.Columns.Add(TimerTime);
            TimerData.TableName = "TimerPLC";
        }

        /// <summary>
        /// Rows are numbered from 0 in IAIInputList order. These numbers drive cases 0–13 in
        /// FoundInputToTransition, so reordering the list changes which drive bit each name reads.
        /// </summary>
        private void InitDataTableInputIAI()
        {
            InputIAI = new DataTable();
            InputIAINumber = new DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            InputIAIName = new DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            InputIAI.Columns.Add(InputIAINumber);
            InputIAI.Columns.Add(InputIAIName);
            InputIAI.TableName = "InputIAI";
       
            for (int iRows = 0; iRows < IAIInputList.Length; iRows++)
            {
                InputIAIRow = InputIAI.NewRow();
                InputIAIRow[0] = iRows.ToString();
                InputIAIRow[1] = IAIInputList[iRows];
                InputIAI.Rows.Add(InputIAIRow);
            }    
        }

        /// <summary>
        /// Servo output table filled the same way as the input table, numbered from 0 in
        /// IAIOutputList order.
        /// </summary>
        private void InitDataTableOutputIAI()
        {
            OutputIAI = new DataTable();
            OutputIAINumber = new DataColumn(ResourceManager.Instance.GetString("Number"), typeof(string));
            OutputIAIName = new DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));
            OutputIAI.Columns.Add(OutputIAINumber);
            OutputIAI.Columns.Add(OutputIAIName);
            OutputIAI.TableName = "OutputIAI";


            for (int iRows = 0; iRows < IAIOutputList.Length; iRows++)
            {
                OutputIAIRow = OutputIAI.NewRow();
                OutputIAIRow[0] = iRows.ToString();
                OutputIAIRow[1] = IAIOutputList[iRows];
                OutputIAI.Rows.Add(OutputIAIRow);
            }
        }

        /// <summary>
        /// Creates empty alarm and range rectangles and nine tolerance windows. Each window has a
        /// WindowTypes entry and an X-relative flag at the same index. It then binds the diagram
        /// wrapper to DiagramCurvePLC. DrawRangeWindow and DrawAlarmWindow depend on the wrapper
        /// created here.
        /// </summary>
        private void InitCurve()
        {
            this.mAlarmWindow = new SELDAVIK.Common.Types.Rectangle();
			this.mRangeWindow = new SELDAVIK.Common.Types.Rectangle();
			this.mToleranceWindows = new Quadrangle[9];
			this.mWindowType = new WindowTypes[9];
			this.mXRelatives = new bool[9];
			
			// Every tolerance window is created up front, so code indexing 0–8 never meets a null
			// entry.
			for (int i = 0; i < 9; i++)
			{
				this.mToleranceWindows[i] = new Quadrangle();
			}

            // The chart control is passed by ref to the diagram wrapper, and init is called with
            // the arguments 1 and 4000 as given.
            this.mDiagramImplementation2 = new SELDAVIK.Common.GraphImp.ComponentOne.Diagram(ref this.DiagramCurvePLC);
            this.mDiagramImplementation2.init(1, 4000);
            this.mDiagramImplementation2.Plots[0].LineColor = System.Drawing.Color.Red;
            // data2 and series2 refer to the chart's own series list, so changes through them
            // affect the chart directly. Index 1 must exist after init for the thickness line to
            // succeed.
            this.data2 = this.DiagramCurvePLC.ChartGroups[0].ChartData;
            this.series2 = this.data2.SeriesList;

            this.series2[1].LineStyle.Thickness = 2;
            this.mDiagramImplementation2.Plots[0].LineColor = System.Drawing.Color.Red;        
        }

        /// <summary>
        /// Position table with eight string columns under localized headers. The add order differs
        /// from the declaration order.
        /// </summary>
        private void InitDataTablePositionIAI()
        {
            PositionData = new DataTable();
            PositionNumber = new DataColumn(ResourceManager.Instance.GetString("Nummer"), typeof(string));	//Position Nummer 
            PositionName = new DataColumn(ResourceManager.Instance.GetString("Name"), typeof(string));			//Position name
            PositionSpeed = new DataColumn(ResourceManager.Instance.GetString("Speed_(mm/s)"), typeof(string));	// Speed (mm/s)

			PositionTarget = new DataColumn(ResourceManager.Instance.GetString("Position_(mm)"), typeof(string));	//Target position (mm)
            PositionFlag = new DataColumn(ResourceManager.Instance.GetString("Flag_(0,_2,_6)"), typeof(string));		//Flag (0/2/6)
            PositionBand = new DataColumn(ResourceManager.Instance.GetString("Band_(mm)"), typeof(string));		//Allowable positioning band width /1~9999mm
            PositionCurrent = new DataColumn(ResourceManager.Instance.GetString("Current_(%)"), typeof(string));		//Control current (%) (Factory setting value)
            PositionAccel = new DataColumn(ResourceManager.Instance.GetString("Accel_(g)"), typeof(string));		//Accelearation (g) (Factory setting value)


            PositionData.Columns.Add(PositionNumber);
            PositionData.Columns.Add(PositionName);
            PositionData.Columns.Add(PositionSpeed);
            PositionData.Columns.Add(PositionTarget);
            // Band is added before Flag, making Band column 4 and Flag column 5.
            // FoundInputToTransition reads target, band and flag at indices 3, 4 and 5, so
            // changing this order breaks the position check.
            PositionData.Columns.Add(PositionBand);            
            PositionData.Columns.Add(PositionFlag);
            PositionData.Columns.Add(PositionCurrent);
            PositionData.Columns.Add(PositionAccel);
            PositionData.TableName = "Position";
        }
        #endregion

        #region event handling
        /// <summary>
        /// When AutoConnect is "Enabled", pings the module and connects. A failed ping or
        /// connection is logged and shown, and loading continues. After that, the curve and every
        /// lookup table are built regardless of the connection result.
        /// </summary>
        private void FormConnectionServoAndPLC_Load(object sender, EventArgs e)
		{
            // The setting is compared as text, so any value other than exactly "Enabled" skips the
            // connection attempt.
            if (obj.AutoConnect.ToString() == "Enabled")
            {
                try
                {
                    //Ping the device before connecting
                    ICMP_ECHO_REPLY echoReply = new ICMP_ECHO_REPLY(255);
                    echoReply.DataSize = 255;
                    IntPtr replyBuffer = LocalAlloc(LMEM_ZEROINIT, echoReply.DataSize);
                    echoReply.Data = replyBuffer;
                    IntPtr icmpHandle = IcmpCreateFile();
                    IPAddress address = null;
                    // The echo carries 64 zero bytes and waits at most 100 ms for a reply.
                    byte[] sendData = Encoding.ASCII.GetBytes(new string('\0', 64));
                    address = IPAddress.Parse(obj.IPAddress1);
                    // IPAddress.Address gives the IPv4 address in network byte order, the form
                    // IcmpSendEcho takes. This parse only accepts IPv4 text.
                    uint destination = (uint)address.Address;
                    uint replies = IcmpSendEcho(icmpHandle, destination, sendData, (short)sendData.Length, IntPtr.Zero, echoReply._Data, echoReply._Data.Length, 100);
                    LocalFree(replyBuffer);

                    // The current timeouts are saved so the finally block can restore them after
                    // the short connect timeouts.
                    uint readTimeout = mDevice1.Connection.ReadTimeout;
                    uint writeTimeout = mDevice1.Connection.WriteTimeout;
                    // Exactly one reply counts as reachable. Otherwise OpenFailedException goes
                    // straight to the outer catch without any connect attempt.
                    if (replies == 1)
                    {
                        try
                        {
                            mDevice1.Connection.ReadTimeout = (uint)500;
                            mDevice1.Connection.WriteTimeout = (uint)500;

                            try
                            {
                                // Connects on fixed port 4020 with the 500 ms timeouts set above.
                                mDevice1.Connect(obj.IPAddress1, (UInt16)4020);
                                MyLogging.MyLogging.LogMyInformation(this.Name, "Connection successful", null);
                            }
                            catch (System.Net.Sockets.SocketException)
                            {
                                //try superseding 1
                                try
                                {
                                    // On a socket error the code calls ConnectSupersede,
                                    // disconnects, and connects again on port 4020.
                                    mDevice1.ConnectSupersede(obj.IPAddress1);
                                    mDevice1.Disconnect();
                                    mDevice1.Connect(obj.IPAddress1, (UInt16)4020);
                                    MyLogging.MyLogging.LogMyInformation(this.Name, "Connection Superseded successful", null);
                                }
                                catch (System.Net.Sockets.SocketException)
                                {
                                    // This exception is thrown inside a catch clause, so the
                                    // sibling OpenFailedException clause does not handle it. It
                                    // goes to the outer catch.
                                    throw new SELDAVIK.Communication.Connection.OpenFailedException();
                                }
                            }
                            catch (OpenFailedException)
                            {
                                //try superseding 2
                                try
                                {
                                    // Same supersede-and-reconnect sequence, used when the first
                                    // Connect fails with OpenFailedException instead of a socket
                                    // error.
                                    mDevice1.ConnectSupersede(obj.IPAddress1);
                                    mDevice1.Disconnect();
                                    mDevice1.Connect(obj.IPAddress1, (UInt16)4020);
                                    MyLogging.MyLogging.LogMyInformation(this.Name, "Connection Superseded successful", null);
                                }
                                catch (System.Net.Sockets.SocketException)
                                {
                                    throw new SELDAVIK.Communication.Connection.OpenFailedException();
                                }
                            }                        
                        }
                        finally
                        {
                            // Runs whether or not connecting worked, so the device keeps its
                            // original timeouts after the attempt.
                            mDevice1.Connection.ReadTimeout = readTimeout;
                            mDevice1.Connection.WriteTimeout = writeTimeout;
                            // Reading the part ID also runs after a failed connect attempt. It
                            // only fills an empty box, so an ID already entered is kept.
                            if (clickableTextBoxID.Text == "")
                            {
                                clickableTextBoxID.Text = mDevice1.Process.PartID;
                            }
                        }
                    }
                    else
                    {
                        throw new SELDAVIK.Communication.Connection.OpenFailedException();
                    }
                }
                catch (Exception Ex)
                {
                    // Catches every failure from the ping and connect path, logs it as
                    // "Connect()", and shows the message with the module address; the form then
                    // continues loading.
                    MyLogging.MyLogging.LogMyState(Ex, this.Name, "Connect()");
                    MyMessageBox.MyMessageBox.ShowBox(Ex.Message + " @ " + obj.IPAddress1.ToString(), "FormConnectionServoAndPLC_Load()", false, Color.Maroon);
                }
            }


            //Initialize Curve
            InitCurve();

            //Initialize datatable PLC elements
            InitDataTablePLC();

            //Initialize datatable Elements
			InitDataTableInput();

            //Initialize datatable Output
            InitDataTableOutput();

            //Initialize datatable Timer
            InitDataTableTimer();

            //Initilisation sof IAI input 
            InitDataTableInputIAI();         

            //Initilisation sof IAI Output 
            InitDataTableOutputIAI();         
   
            //Initialisation of datatable for IAI position control
            InitDataTablePositionIAI();

            //Initialize datatable Elements
            InitDataTableInfoPLC();
            
            //Initialize Infopanel MP85 status
            InitDataTableMP85Status();

            //Initiliase PID data
            InitDataTablePID();
        }

        /// <summary>
        /// Draws the range rectangle in blue, labelled with the RANGEWINDOW resource. If InitCurve
        /// has not run, the wrapper is null, and the resulting exception is caught, logged and
        /// shown instead of propagating.
        /// </summary>
        public void DrawRangeWindow()
		{
		    try
			{
				this.mDiagramImplementation2.DrawRectangle(this.mRangeWindow.TopLeft, 
					this.mRangeWindow.BottomRight, 
					Color.Blue,
                    EASYMonitor.Properties.Resources.RANGEWINDOW); 
			}
		    catch (Exception Ex)
			{
                MyLogging.MyLogging.LogMyState(Ex, this.Name, "DrawRangeWindow()");
				MyMessageBox.MyMessageBox.ShowBox(Ex.Message, "DrawRangeWindow()", false, Color.Maroon);
			}
		}

        /// <summary>
        /// Draws the alarm rectangle in dark red, labelled with the ALARMWINDOW resource. Unlike
        /// the range window, it also passes the side arguments top, none and none to DrawRectangle.
        /// Failures are logged and shown the same way.
        /// </summary>
        public void DrawAlarmWindow()
		{
			try
			{
				mDiagramImplementation2.DrawRectangle(mAlarmWindow.TopLeft,
					mAlarmWindow.BottomRight, 
					Color.DarkRed,
                    EASYMonitor.Properties.Resources.ALARMWINDOW,
					enSides.Top,
					enSides.None,
					enSides.None);
			}
			catch (Exception Ex)
			{
                MyLogging.MyLogging.LogMyState(Ex, this.Name, "DrawAlarmWindow()");
				MyMessageBox.MyMessageBox.ShowBox(Ex.Message, "DrawAlarmWindow()", false, Color.Maroon);
			}
		}
        #endregion

        private void panelin1_Click(object sender, EventArgs e)
        {

        }

        private void panelin2_Click(object sender, EventArgs e)
        {

        }

        private void panelin3_Click(object sender, EventArgs e)
        {

        }

        private void panelin4_Click(object sender, EventArgs e)
        {

        }

        private void panelin5_Click(object sender, EventArgs e)
        {

        }
	}
}
