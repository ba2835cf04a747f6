/*
 * Runs a small soft PLC on a worker thread and draws the measuring device's curves on the form's
 * diagram. InitPLC loads the step table from plc.xml beside the executable, creates the delegates
 * and starts PLCSteper. DoAction then runs each step's semicolon-separated commands through
 * WorkingStep. Outputs are staged as '1'/'0' characters in mInputOutputStateBIN, and WriteOutput
 * sends the first eight to the device. Servo moves and homing are requested through shared flags,
 * NewWriteBlock and a separate Modbus homing thread. Work that touches controls is passed back to
 * the UI thread with base.Invoke.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using NetAssert = System.Diagnostics.Debug;
using System.Windows.Forms;
using System.Security.Permissions; 
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Resources;
using System.Net.Sockets;
using System.Data;
using SELDAVIK;
using SELDAVIK.Common.GraphImp;
using SELDAVIK.Communication.SDO;
using SELDAVIK.Common.Types;
using SELDAVIK.MP85AToolkit;

namespace SELDAVIK.EASYMonitor
{
/// <summary>
/// Summary description for FormConnectionServoAndPLC.
/// </summary>
public partial class FormConnectionServoAndPLC : System.Windows.Forms.Form

{
    #region Methods
    /// <summary>
    /// Methode zum Zeichnen der aktuellen Toleranzfenster.
    /// </summary>
    private void DrawAllToleranceWindows()
    {
      uint i;
      System.Drawing.Color color = System.Drawing.Color.Black;
      float Offset;

      // Relative windows are shifted by the process X offset. With no relative windows the offset
      // is zero and the coordinates are used unchanged.
      if (mHasRelativeWindows)
      {
        Offset = mDevice1.Process.OffsetX;
      }
      else
      {
        Offset = 0.0f;
      }

      // Fixed at nine windows, so mWindowType, mXRelatives and mToleranceWindows must each hold at
      // least nine entries.
      for (i = 0; i < 9; i++)
      {
        if (mWindowType[i] == WindowTypes.TOLERANCE)
        {
          // copy the points, because the point is a reference
          Quadrangle copy = (Quadrangle)mToleranceWindows[i].Clone();

          // Relative windows are drawn green and absolute ones black. For example, a relative
          // window spanning X 2..5 with offset 10 is drawn at 12..15.
          if (mXRelatives[i])
          {
            if (color != System.Drawing.Color.Green)
            {
              color = System.Drawing.Color.Green;
            }
            copy.BottomLeft.X += Offset;
            copy.BottomRight.X += Offset;
            copy.TopLeft.X += Offset;
            copy.TopRight.X += Offset;
          }
          else
          {
            if (color != System.Drawing.Color.Black)
            {
              color = System.Drawing.Color.Black;
            }
          }

          // draw tolerance window
          mDiagramImplementation2.DrawQuadrangle(copy.TopLeft, copy.TopRight, copy.BottomLeft, copy.BottomRight,
            color, (i + 1) + " - " + copy.Name, copy.Entry, copy.Exit, 0,
            MinX, MaxX, MinY, MaxY);
        }
      }

      // The axis range is shifted back by the offset and the axis is labelled relative. Relative
      // windows then read in their own coordinates while the curve keeps its absolute data.
      if (mHasRelativeWindows)
      {
        mDiagramImplementation2.SetTXAxis(mDiagramImplementation2.XRangeMin - Offset, mDiagramImplementation2.XRangeMax - Offset,
                                          mDevice1.ChannelX.Scaling.PhysicalUnit + "(" + SELDAVIK.EASYMonitor.Properties.Resources.RELATIVE + ")");
      }
    }
    #endregion

    #region PLC

    private void buttonStartPLC_Click(object sender, System.EventArgs e)
        {
            InitPLC();
        }

    private void ReadInput()
    {
        // Reads the current digital I/O word. IntegerToBin turns it into the character string that
        // SetOutput, ResetOutput and WriteOutput edit position by position.
        DIOstate = mDevice1.DigitalIO.DIOState;
        mInputOutputStateBIN = IntegerToBin(DIOstate,13);
    } 

    private void WriteOutput()
    {
        try
        {
            if (!ReadOnly)
            {
                // Only the first eight characters are outputs. For example, "10100000" is
                // converted back by BinToInteger and sent as one value.
                int OutputToSend = BinToInteger(mInputOutputStateBIN.Substring(0, 8));
                mDevice1.Connection.WriteSDO(SDO_WriteOutput, (ushort)OutputToSend);
            }
        }
        catch (Exception ex)
        {
            // LOGGING
            MyLogging.MyLogging.LogMyState(ex, Name, "WriteOutput()");
            // Errors are logged and shown instead of being rethrown, so one failed write does not
            // end the caller.
            MyMessageBox.MyMessageBox.ShowBox(ex.Message, "WriteOutput()", false, Color.Maroon);            
        }
    }

    private bool InitPLC()
    {
        try{
            // Without a connected device, or while a step thread still runs, nothing is loaded and
            // no thread starts. The caller gets false.
            if (!mDevice1.IsConnected)
                return false;
            if (PLCThread != null && PLCThread.IsAlive)
                return false;
      
            // plc.xml is looked for in the directory of the running module, not the current
            // directory.
            string filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName );
            if (File.Exists(filePath + "\\plc.xml"))
            {
                // The table is cleared first so that reading the file again replaces earlier steps
                // instead of appending to them.
                StepData.Clear();
                StepData.ReadXml(filePath + "\\plc.xml");
            }
            else
            {
                MyMessageBox.MyMessageBox.ShowBox("No PLC.XML file found", false, Color.Maroon);
                return false;
            }

            // All delegates must exist before the thread starts, because the worker calls
            // base.Invoke with them to run UI work and to stop auto mode.
            m_UpdateInputData = new UpdateInputData(ReadInput);
            m_UpdateOutpoutData = new UpdateOutputData(WriteOutput);
            m_UpdatePLCinfo = new UpdatePLCinfo(UpdateDataTablePLCinfo);
            m_StopAutoMode = new StopAutoModeDelegate(StopAutoMode2);
            m_UpdateCurveDelegate = new UpdateCurveDelegate(UpdateCurve);
            m_UpdateCurveTimeDelegate = new UpdateCurveTimeDelegate(UpdateCurveTime);
            m_ClearDynValueDelegate = new ClearDynValueDelegate(ClearDynValue);
            m_UpdateZoomDelegate = new UpdateZoomDelegate(UpdateZoom);
            m_UpdateValueDelegate = new UpdateValueDelegate(UpdateValue);
            m_DebugInLine = new DebugInLine(DebugInLineVoid);

            // The step program runs on its own thread so the form stays responsive. Every control
            // update from it goes through Invoke.
            PLCThread = new OpenNETCF.Threading.Thread2(new ThreadStart(PLCSteper));
            PLCThread.Name = "Soft PLC Thread";
            ReadOnly = false;
            PLCThread.Start();
            return true;
        }
        catch (Exception ex)
        {
            // LOGGING
            MyLogging.MyLogging.LogMyState(ex, Name, "InitPLC()");
            MyMessageBox.MyMessageBox.ShowBox(ex.Message, "InitPLC()", false, Color.Maroon);     
            return false;
        }
    }          

    private void UpdateZoom()
    {
        if (mDevice1.IsConnected)
        {
          // In normal mode the limits come from the device's range window. In time mode X comes
          // from the first and last time stamps, so DataX must already hold a time curve.
          if (GraphIsNormel)
          {
            mclickableTextBoxMaxX = mDevice1.Evaluation.RangeWindow.MaxX.X;
            mclickableTextBoxMinX = mDevice1.Evaluation.RangeWindow.MinX.X;
            mclickableTextBoxMaxY = mDevice1.Evaluation.RangeWindow.MaxY.Y;
            mclickableTextBoxMinY = mDevice1.Evaluation.RangeWindow.MinY.Y;
          }
          else if (GraphIsTime)
          {
            mclickableTextBoxMaxX = DataX[DataX.Length - 1];
            mclickableTextBoxMinX = DataX[0];
            mclickableTextBoxMaxY = mDevice1.Evaluation.RangeWindow.MaxY.Y;
            mclickableTextBoxMinY = mDevice1.Evaluation.RangeWindow.MinY.Y;
          }

          TopLeft2 = new SELDAVIK.Common.Types.Point();
          BottomRight2 = new SELDAVIK.Common.Types.Point();

          // 10% of the span is added on each side. For example, X 0..10 and Y -1..1 give corners
          // (-1, 1.2) and (11, -1.2).
          TopLeft2.X = mclickableTextBoxMinX - 0.1 * (mclickableTextBoxMaxX - mclickableTextBoxMinX);
          TopLeft2.Y = mclickableTextBoxMaxY + 0.1 * (mclickableTextBoxMaxY - mclickableTextBoxMinY);
          BottomRight2.X = mclickableTextBoxMaxX + 0.1 * (mclickableTextBoxMaxX - mclickableTextBoxMinX);
          BottomRight2.Y = mclickableTextBoxMinY - 0.1 * (mclickableTextBoxMaxY - mclickableTextBoxMinY);
          mDiagramImplementation2.Zoom(TopLeft2, BottomRight2);
          
          // The unzoom button is shown only once a zoom has been applied.
          buttonUnzoom.Visible = true;
        }
    }

    private void ClearDynValue()
    {
      // Placeholder text shown in place of a sample value.
      labelSampleX1.Text = "----";
      labelSampleY1.Text = "----";
    }

    private void Homing()
    {
        try
        {
            int res1 = 0; int res2 = 0;
            bool Condition = false;
            // If a condition was given, the thread polls it every 100 ms until it holds. Homing
            // starts only after that.
            if (HomeCondition[0] != "")
            {
                do
                {
                    Condition = CheckEquation(HomeCondition[0]);
                    if (!Condition) OpenNETCF.Threading.Thread2.Sleep(100);
                }
                while (!Condition);
            }

            if (myProtocol == null)
                return;
            // The home coil is written false and then true, so the drive sees a rising edge. The
            // second write happens only if the first returned 0.
            res1 = myProtocol.writeCoil(1, int.Parse("40B", System.Globalization.NumberStyles.AllowHexSpecifier) + 1, false);
            if (res1 == 0)
            {
                res2 = myProtocol.writeCoil(1, int.Parse("40B", System.Globalization.NumberStyles.AllowHexSpecifier) + 1, true);
                if (res2 == 0)
                {
                    // wait Drive
                    do
                    {
                        // Polls every 100 ms until element 11 of the drive status is no longer
                        // "0".
                        OpenNETCF.Threading.Thread2.Sleep(100);
                    }
                    while (DSS1splited[11] == "0");
                }
            }

        }
        catch (Exception ex)
        {
            // LOGGING
            MyLogging.MyLogging.LogMyState(ex, Name, "Homing()");
        }
        finally
        {
            // Runs in finally, so the alive flag is cleared on success, on a failed coil write,
            // and on an exception.
            mHomeThreadIsAlive = false;
        }
    }

    private void DoAction(int StepNumber, int StepType)
    {
        try
        {
            int Nummer = StepNumber;
            int Type = StepType;
            switch (Type)
            {
                // Type 0 runs once: the names in the first eight OutputData rows are reset, and
                // InitPhase is then cleared.
                case 0: // Init Phase
                    if (InitPhase)
                    {
                        string[] OutputToReset = new string[8];
                        for (int i = 0; i < OutputToReset.Length; i++)
                        {
                            OutputToReset[i] = OutputData.Rows[i][1].ToString() ;
                        }
                        ResetOutput(OutputToReset);
                        InitPhase = false;
                    }
                    break;
                case 1: // Working Steps
                    // The step's command list is split on ';' and each part runs in order. For
                    // example, "Output[Q1][I1];START_Timer[T1]" sets Q1 when I1 holds, then starts
                    // timer T1.
                    string[] StepFormula2 = StepData.Rows[Nummer][3].ToString().Split(";".ToCharArray());
                    for (int i = 0; i < StepFormula2.Length; i++)
                    {                        
                        WorkingStep(StepFormula2, i);
                    }
                    break;
            }                 
        }
        catch(Exception ex)
        {
            // LOGGING
            MyLogging.MyLogging.LogMyState(ex, Name, "DoAction()");
            // The step number is added to the message so the failing step can be identified. Auto
            // mode is not stopped while the restart thread is running.
            PLCSteperErrorText = ex.Message + " STEP " + StepNumber.ToString();
            if (!mRestartThreadIsAlive) base.Invoke(m_StopAutoMode);            
        }
    }

    private void WorkingStep(string[] StepFormula2, int i)
    {
        string Command = "";
        if (StepFormula2[i] != "")
        {
            // A command has the form Name[args][condition]. "SET_Output[Q1*Q2][I1+I2]" gives
            // command SET_Output, args {Q1, Q2} split on '*', and condition "I1+I2".
            Command = StepFormula2[i].Substring(0, StepFormula2[i].IndexOf("["));
            string[] OutputToSet;
            int Pos1 = StepFormula2[i].IndexOf("[") + 1;
            int Pos2 = StepFormula2[i].IndexOf("]");
            OutputToSet = StepFormula2[i].Substring(Pos1, Pos2 - Pos1).Split("*".ToCharArray());
            string Condition = StepFormula2[i].Substring(Pos2 + 1);
            int t1 = Condition.IndexOf("[") + 1;
            int t2 = Condition.IndexOf("]");
            string[] EquationToCheck;
            // When the text after the first ']' has no closing bracket, IndexOf gives -1. The
            // condition is then empty and the command runs unconditionally.
            if (t1 >= 0 && t2 > 0) EquationToCheck = new string[1] { Condition.Substring(t1, t2 - t1) };
            else EquationToCheck = new string[1] { "" };
            switch (Command)
            {
                // Output is monostable: it is set while the condition holds and reset otherwise.
                // The name is also stored in OutputToReset.
                case "Output":
                    if (EquationToCheck[0] != "")
                    {
                        if (CheckEquation(EquationToCheck[0]))
                        {
                            SetOutput(OutputToSet, true);
                        }
                        else
                            ResetOutput(OutputToSet);
                    }
                    else
                        SetOutput(OutputToSet, true);
                    break;

                case "START_Timer":
                    string[] TimersToStart = OutputToSet;
                    for (int j = 0; j < TimersToStart.Length; j++)
                    {
                        // The primary key is set before Find, because DataRowCollection.Find needs
                        // one. Timers are looked up by name in column 1.
                        TimerData.PrimaryKey = new DataColumn[1] { TimerData.Columns[1] };
                        System.Data.DataRow foundRow2 = TimerData.Rows.Find(TimersToStart[j].ToString());
                        if (foundRow2 != null)
                        {
                            // Column 0 holds the 1-based timer number, so subtracting 1 selects
                            // one of five slots. Other numbers do nothing.
                            switch (int.Parse(foundRow2[0].ToString()) - 1)
                            {
                                case 0:
                                    TimerClass.Timer1Ended = false;
                                    int TimeValue1 = int.Parse(TimerData.Rows[0][2].ToString());
                                    // A period of -1 makes the timer fire once, after the due time
                                    // in milliseconds. The due time is read from column 2 of the
                                    // found row.
                                    PLCTimer1 = new System.Threading.Timer(new System.Threading.TimerCallback(Tick1), "", int.Parse(foundRow2[2].ToString()), -1);
                                    DoItOneTimeOnly = true;
                                    break;
                                case 1:
                                    TimerClass.Timer2Ended = false;
                                    PLCTimer2 = new System.Threading.Timer(new System.Threading.TimerCallback(Tick2), "", int.Parse(foundRow2[2].ToString()), -1);
                                    DoItOneTimeOnly = true;
                                    break;
                                case 2:
                                    TimerClass.Timer3Ended = false;
                                    PLCTimer3 = new System.Threading.Timer(new System.Threading.TimerCallback(Tick3), "", int.Parse(foundRow2[2].ToString()), -1);
                                    DoItOneTimeOnly = true;
                                    break;
                                case 3:
                                    TimerClass.Timer4Ended = false;
                                    PLCTimer4 = new System.Threading.Timer(new System.Threading.TimerCallback(Tick4), "", int.Parse(foundRow2[2].ToString()), -1);
                                    DoItOneTimeOnly = true;
                                    break;
                                case 4:
                                    TimerClass.Timer5Ended = false;
                                    PLCTimer5 = new System.Threading.Timer(new System.Threading.TimerCallback(Tick5), "", int.Parse(foundRow2[2].ToString()), -1);
                                    DoItOneTimeOnly = true;
                                    break;
                            }                            
                        }
                    }
                    break;

                // SET_Output and RESET_Output latch. A conditional one acts only while its
                // condition holds and leaves the output unchanged otherwise.
                case "SET_Output":
                    if (EquationToCheck[0] != "")
                    {
                        if (CheckEquation(EquationToCheck[0]))
                        {
                            SetOutput(OutputToSet, false);
                            DoItOneTimeOnly = true;
                        }
                    }
                    else
                        SetOutput(OutputToSet, false);                    
                    break;

                case "RESET_Output":
                    if (EquationToCheck[0] != "")
                    {
                        if (CheckEquation(EquationToCheck[0]))
                        {
                            ResetOutput(OutputToSet);
                            DoItOneTimeOnly = true;
                        }
                    }
                    else
                        ResetOutput(OutputToSet);                    
                    break;                

                case "START_Normal_Movement":
                    // Ignored while MoveDrive is set, so a later step cannot overwrite
                    // NewWriteBlock while a move request is pending.
                    if (!MoveDrive)
                    {

                        string[] PositionToStart = OutputToSet;

                        ActualPosNumber = GivePositionBlockNumber(PositionToStart[0]);
                        NewWriteBlock[0] =  0;                              
                        // Table values are multiplied by 100 and cast to short. For example, a
                        // position of 12.34 becomes 1234, so values must stay within ±327.67.
                        NewWriteBlock[1] = (short)(double.Parse(PositionData.Rows[ActualPosNumber -1 ][3].ToString())*100);   // Position Low                                                          
                        NewWriteBlock[2] = 0;                            
                        NewWriteBlock[3] = (short)(double.Parse(PositionData.Rows[ActualPosNumber - 1][4].ToString()) * 100);   // Positioning Band Low                            
                        NewWriteBlock[4] = 0;                            
                        NewWriteBlock[5] = (short)(double.Parse(PositionData.Rows[ActualPosNumber - 1][2].ToString()) * 100);   // Speed
                        NewWriteBlock[6] = (short)(double.Parse(PositionData.Rows[ActualPosNumber - 1][7].ToString()) * 100);   // Acceleration
                        NewWriteBlock[7] = (short)(double.Parse(PositionData.Rows[ActualPosNumber - 1][6].ToString()));   //  Driven Current
                        NewWriteBlock[8] = 0;
                        
                        // The block is filled before the request flags are raised, so the new
                        // values are in place when the request is seen.
                        WriteToDriveMovingParameter = true;
                        MoveDrive = true;
                    }                    
                    break;

                case "START_Push-motion_Movement":

                    if (!MoveDrive)
                    {
                        string[] PositionToStart = OutputToSet;

                        ActualPosNumber = GivePositionBlockNumber(PositionToStart[0]);
                        NewWriteBlock[0] = 0;
                        NewWriteBlock[1] = (short)(double.Parse(PositionData.Rows[ActualPosNumber - 1][3].ToString()) * 100);   // Position Low                                                          
                        NewWriteBlock[2] = 0;
                        NewWriteBlock[3] = (short)(double.Parse(PositionData.Rows[ActualPosNumber - 1][4].ToString()) * 100);   // Positioning Band Low                            
                        NewWriteBlock[4] = 0;
                        NewWriteBlock[5] = (short)(double.Parse(PositionData.Rows[ActualPosNumber - 1][2].ToString()) * 100);   // Speed
                        NewWriteBlock[6] = (short)(double.Parse(PositionData.Rows[ActualPosNumber - 1][7].ToString()) * 100);   // Acceleration
                        NewWriteBlock[7] = (short)(double.Parse(PositionData.Rows[ActualPosNumber - 1][6].ToString()));   //  Driven Current
                        // Push motion differs from a normal move by the moving force in slot 8 and
                        // by saving the start position.
                        NewWriteBlock[8] = (short)(double.Parse(PositionData.Rows[ActualPosNumber - 1][5].ToString()));   //  Moving Force

                        OriginalDrivePos = ActualDrivePos;
                        WriteToDriveMovingParameter = true;
                        MoveDrive = true;
                    }
                    break;

                case "START_Measuring_Curve":
                    if (mDevice1 != null)
                    {
                        if (mDevice1.IsConnected)
                        {
                            // A non-empty ID is attached to the measurement before it starts.
                            if (ActualIDValue != "") mDevice1.Process.PartID = ActualIDValue;
                            if (OutputToSet[0] != "")
                            {
                                // With an argument such as "3", the device reloads parameter set 3
                                // before starting, but only if it is not already active. Without
                                // an argument the current set is used.
                                if (mDevice1.CurrentParameterset != ushort.Parse(OutputToSet[0]))
                                {
                                    mDevice1.Connection.WriteSDO(SDO_LoadParameterSet, ushort.Parse(OutputToSet[0]));
                                    mDevice1.Process.Start();
                                }
                                else mDevice1.Process.Start();
                            }
                            else mDevice1.Process.Start();
                        }
                    }
                    break;

                case "STOP_Measuring_Curve":
                    if (mDevice1 != null)
                    {
                        if (mDevice1.IsConnected)
                        {
                            mDevice1.Process.Stop();
                        }
                    }
                    break;

                case "UPDATE_Curve":
                    if (mDevice1.IsConnected)
                    {
                        // Redrawing touches controls, so it is marshalled to the UI thread. Invoke
                        // blocks this step until the redraw finishes.
                        base.Invoke(m_UpdateCurveDelegate);
                    }
                    break;

                case "UPDATE_Curve_Time":
                    if (mDevice1.IsConnected)
                    {
                        base.Invoke(m_UpdateCurveTimeDelegate);
                    }
                    break;                

                case "START_Force_Controled_Movement":
                    // Both flags are cleared before a new ForceRegulation thread is started for
                    // this step.
                    StopForceRegulation = false;
                    ForceRegulationDone = false;
                    DoItOneTimeOnly = true;
                    ForceRegulationThread = new OpenNETCF.Threading.Thread2(new ThreadStart(ForceRegulation));
                    ForceRegulationThread.Name = "PID Force regulatioon";
                    if (!ForceRegulationThread.IsAlive) ForceRegulationThread.Start();
                    break;

                case "HOME_Drive":                    
                    // The condition is stored in a field for the homing thread, because
                    // ThreadStart passes no arguments.
                    HomeCondition = EquationToCheck;
                    HomeThread = new OpenNETCF.Threading.Thread2(new ThreadStart(Homing));
                    HomeThread.Name = "Homing";
                    if (!HomeThread.IsAlive)
                    {
                        mHomeThreadIsAlive = true;
                        HomeThread.Start();
                    }
                    break;

                case "ZERO_x":
                    bool res = false;
                    if (EquationToCheck[0] != "") res = CheckEquation(EquationToCheck[0]);
                    else res = true;

                    if (res)
                    {
                        // ZERO_x writes 1 to subindex 1 of object 0x2600, and ZERO_y writes it to
                        // subindex 2. Either runs only when its optional condition holds.
                        SELDAVIK.Communication.SDO.DefinitionUInt8 cw0 = new SELDAVIK.Communication.SDO.DefinitionUInt8(0x2600, 1, SELDAVIK.Communication.SDO.Access.PASSWORD);
                        mDevice1.Connection.WriteSDO(cw0, 1);
                        DoItOneTimeOnly = true;
                    }
                    break;

                case "ZERO_y":

                    bool res2 = false;
                    if (EquationToCheck[0] != "") res2 = CheckEquation(EquationToCheck[0]);
                    else res2 = true;

                    if (res2)
                    {
                        SELDAVIK.Communication.SDO.DefinitionUInt8 cw0 = new SELDAVIK.Communication.SDO.DefinitionUInt8(0x2600, 2, SELDAVIK.Communication.SDO.Access.PASSWORD);
                        mDevice1.Connection.WriteSDO(cw0, 1);
                        DoItOneTimeOnly = true;
                    }
                    break;

                case "AUTOZOOM":
                    if (mDevice1.IsConnected)
                    {
                        base.Invoke(m_UpdateZoomDelegate);
                    }
                    break;

                default:
                    break;
            }
        }
    }

    private void UpdateCurve()
    {
        try
        {
            if (mDevice1.IsConnected)
            {
                GraphIsNormel = true;
                GraphIsTime = false;
                // Old annotations are removed first so repeated updates don't stack windows. The
                // windows are read before they are drawn.
                mDiagramImplementation2.RemoveAllAnnotations();
                GetAlarmWindow();
                GetRangeWindow();
                GetAllToleranceWindows();
                UpdateScaling();
                DrawAlarmWindow();
                DrawRangeWindow();
                DrawAllToleranceWindows();
                // The parameter set is recorded so that a later time-curve update can see whether
                // it changed.
                ActualProgramNumberMP85 = mDevice1.CurrentParameterset;
                RefreshAllDiagram = false;

                // Only a non-zero point count replaces the plot data. An empty read keeps the last
                // curve on screen.
                TripleCountReceived = mDevice1.Process.Curve.GetFromDevice(false);
                if (TripleCountReceived > 0)
                {
                    DataX = mDevice1.Process.Curve.VectorX;
                    DataY = mDevice1.Process.Curve.VectorY;
                    ((SELDAVIK.Common.GraphImp.ComponentOne.BaseGraph)mDiagramImplementation2).Plots[0].SetData(ref DataX, ref DataY);
                }
                UpdateResultPanel();
            }
            else
            {
                mDiagramImplementation2.RemoveAllAnnotations();
            }
        }
        catch (Exception ex)
        {
            // LOGGING
            MyLogging.MyLogging.LogMyState(ex, Name, "UpdateCurve()");
            MyMessageBox.MyMessageBox.ShowBox(ex.Message, "UpdateCurve()", false, Color.Maroon);
        }
    }

    private void UpdateCurveTime()
    {
        try
        {
            GraphIsNormel = false;
            GraphIsTime = true;
            if (mDevice1.IsConnected)
            {
                // Annotations are cleared only when the parameter set changed or a refresh was
                // requested, so the time view doesn't redraw every call.
                if (ActualProgramNumberMP85 != mDevice1.CurrentParameterset || RefreshAllDiagram)
                {
                    mDiagramImplementation2.RemoveAllAnnotations();                    
                    ActualProgramNumberMP85 = mDevice1.CurrentParameterset;
                    RefreshAllDiagram = false;
                }

                // read curve from MP85A
                TripleCountReceived = mDevice1.Process.Curve.GetFromDevice(false);
                if (TripleCountReceived > 0)
                {
                    // copy the curve data to a local matrix so that no other curve process can overwrite the data
                    uint[] Transpose = mDevice1.Process.Curve.VectorTimeStamp;
                    DataX = new float[Transpose.Length];
                    for (int i = 0; i < Transpose.Length; i++)
                    {
                        // Time stamps are divided by 1000 for the X axis. For example, 2500
                        // becomes 2.5.
                        DataX[i] = (float)Transpose[i] / 1000.0f; 
                    } 
                    DataY = mDevice1.Process.Curve.VectorY;

                    UpdateScalingTime();

                    // use the vector data to draw the curve
                    ((SELDAVIK.Common.GraphImp.ComponentOne.BaseGraph)mDiagramImplementation2).Plots[0].SetData(ref DataX, ref DataY);
                }
                UpdateResultPanel();
            }
            else
            {
                mDiagramImplementation2.RemoveAllAnnotations();
            }
        }
        catch (Exception ex)
        {
            // LOGGING
            MyLogging.MyLogging.LogMyState(ex, Name, "UpdateCurveTime()");
            MyMessageBox.MyMessageBox.ShowBox(ex.Message, "UpdateCurveTime()", false, Color.Maroon);
        }
    }

    private void SetOutput(string[] OutputToSet, bool Monostable)
    {
        string[] StringSpliter = OutputToSet;
        for (int j = 0; j < StringSpliter.Length; j++)
        {
            // Outputs are found by name in column 1. Column 0 is the 1-based bit position, so
            // output number 3 edits character index 2 of mInputOutputStateBIN.
            OutputData.PrimaryKey = new DataColumn[1] { OutputData.Columns[1] };
            System.Data.DataRow foundRow2 = OutputData.Rows.Find(StringSpliter[j].ToString());
            if (foundRow2 != null)
            {
                int tt = int.Parse(foundRow2[0].ToString());
                mInputOutputStateBIN = mInputOutputStateBIN.Remove(int.Parse(foundRow2[0].ToString()) - 1, 1);
                mInputOutputStateBIN = mInputOutputStateBIN.Insert(int.Parse(foundRow2[0].ToString()) - 1, "1");
                // A monostable output's name is kept at its position so it can be reset later,
                // including by the init-phase reset.
                if (Monostable) OutputToReset[int.Parse(foundRow2[0].ToString()) - 1] = StringSpliter[j].ToString();
            }
            else
            {
                // Names that are not digital outputs are tried as drive signals. Names found in
                // neither table are ignored.
                OutputIAI.PrimaryKey = new DataColumn[1] { OutputIAI.Columns[1] };
                System.Data.DataRow foundRow3 = OutputIAI.Rows.Find(StringSpliter[j].ToString());
                if (foundRow3 != null)
                {
                    switch (StringSpliter[j])
                    {
                        case "OUT_SON":
                            // A drive request is raised only if the same one is not already
                            // pending in its WriteToDrive flag.
                            if (!WriteToDriveServoON)
                            {
                                SetSerovON = true;
                                WriteToDriveServoON = true;
                            }
                            break;
                        case "OUT_HOME":
                            if (!WriteToDriveServoToHome)
                            {
                                SetServoToHome = true;
                                WriteToDriveServoToHome = true;
                            }
                            break;
                        case "OUT_ALRS":
                            if (!WriteToDriveResetAlarm)
                            {
                                SetServoResetAlarm = true;
                                WriteToDriveResetAlarm = true;
                            }
                            break;
                    }
                } 
            }
        }
    }

    private int GivePositionBlockNumber(string PositionName)
    {
        int PositionBlockNumber = 0;
        // Position names are looked up in column 1, and the block number is taken from column 0.
        PositionData.PrimaryKey = new DataColumn[1] { PositionData.Columns[1] };
        System.Data.DataRow foundRow = PositionData.Rows.Find(PositionName.ToString());
        if (foundRow != null)
        {
            PositionBlockNumber = int.Parse(foundRow[0].ToString());
        }
        // Returns 0 when no row matches the name.
        return PositionBlockNumber;
    }
    private void ResetOutput(string[] OutputToReset)
    {
        string[] StringSpliter = OutputToReset;
        for (int j = 0; j < StringSpliter.Length; j++)
        {
            // Null entries are skipped because OutputToReset holds null for positions never set
            // monostable.
            if (StringSpliter[j] != null)
            {
                OutputData.PrimaryKey = new DataColumn[1] { OutputData.Columns[1] };
                System.Data.DataRow foundRow2 = OutputData.Rows.Find(StringSpliter[j].ToString());
                if (foundRow2 != null)
                {
                    // The character at the output's 1-based position minus one is replaced with
                    // "0". This mirrors SetOutput.
                    mInputOutputStateBIN = mInputOutputStateBIN.Remove(int.Parse(foundRow2[0].ToString()) - 1, 1);
                    mInputOutputStateBIN = mInputOutputStateBIN.Insert(int.Parse(foundRow2[0].ToString()) - 1, "0");
                }                
            }
        }
    }

    private bool CheckEquation(string Equation)
    {
        try
        {
            // Every rising edge in this equation is measured against the snapshots as they stood
            // before it, not as its own lookups renew them.
            mInputOutputStateBINEdge = mInputOutputStateBINOld;
            mInputOutputStateBINEdge2 = mInputOutputStateBINOld2;
            string[] EquationOR = new string[1] { "" };
            string[] EquationANDSplited = new string[1] { "" }; 
            string[] EquationANDSplitedInput;
            if (Equation != null)
            {
                // '+' separates OR terms and '*' separates AND factors inside a term. For example,
                // in "I1*I2+I3", the first term needs both I1 and I2.
                EquationOR = Equation.Split("+".ToCharArray());
                EquationANDSplited = new string[EquationOR.Length];
            }           

            if ((EquationOR[0] != "") && (EquationOR[0] != null))
            {
                for (int x = 0; x < EquationOR.Length; x++)
                {
                    EquationANDSplitedInput = EquationOR[x].Split("*".ToCharArray());
                    string[] EquationSolved = new string[EquationANDSplitedInput.Length];
                    EquationSolved = FoundInputToTransition(EquationANDSplitedInput);

                    int VarToCheckSum = 0;
                    for (int i = 0; i < EquationSolved.Length; i++)
                    {
                        // FoundInputToTransition turns each factor into a number. A term counts as
                        // true only when these numbers sum to the factor count.
                        VarToCheckSum += int.Parse(EquationSolved[i]);
                    }
                    if (VarToCheckSum == EquationSolved.Length)
                        EquationANDSplited[x] = "1";
                    else
                        EquationANDSplited[x] = "0";
                }
            }
            else
            {
                // A null or empty equation is treated as true.
                EquationANDSplited[0] = "1";
            }
            int VarToCheckSum2 = 0;
            for (int i = 0; i < EquationANDSplited.Length; i++)
            {
                VarToCheckSum2 += int.Parse(EquationANDSplited[i]);
            }
            // One true term is enough. For example, with I1=1, I2=0 and I3=1, the terms give "0"
            // and "1", so the result is true.
            if (VarToCheckSum2 >= 1)
                return true;
            else
                return false;
        }
        catch (Exception ex)
        {
            // LOGGING
            MyLogging.MyLogging.LogMyState(ex, Name, "CheckEquation()");
            // A malformed equation or a failed lookup stops auto mode when the delegate exists,
            // and returns false rather than throwing.
            PLCSteperErrorText = ex.Message + " IN : " + Equation;
            if (m_StopAutoMode != null) base.Invoke(m_StopAutoMode);            
            return false;
        }
    }
    #endregion
}
}
