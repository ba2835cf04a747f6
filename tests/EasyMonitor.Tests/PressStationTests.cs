/* Tests of the press station (010, panel type 3): FormConnectionServoAndPLC with its soft PLC on the
   simulated MP85A at 127.0.0.21 and DriveSim on a socat pty linked as /dev/ttyUSB<n> (so that the
   station finds it among the serial ports; the link needs root), the PLC editor and the servo screen. */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using SELDAVIK.EASYMonitor;
using SELDAVIK.MP85AToolkit;
using Xunit;
using Process = System.Diagnostics.Process;
using static EasyMonitor.Tests.Reflect;

namespace EasyMonitor.Tests
{
    [Collection("EasyMonitor settings")]
    public class PressStationTests : IClassFixture<PressStationTests.StationFixture>
    {
        public class StationFixture : IDisposable
        {
            public readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
            public readonly int TcpPort = ZenveTroTests.DriveFixture.FreePort();
            readonly string mPort, mDrive = "/tmp/press-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            readonly Process mSocat, mSim;

            public StationFixture()
            {
                // the station's data files are found by Windows CE paths: it runs with MONO_IOMAP=all (README)
                Assert.True(Environment.GetEnvironmentVariable("MONO_IOMAP") == "all", "MONO_IOMAP=all is not set");
                int n = 21;
                while (File.Exists("/dev/ttyUSB" + n)) n++;
                mPort = "/dev/ttyUSB" + n;
                mSocat = Run("socat", "pty,raw,echo=0,link=" + mPort + " pty,raw,echo=0,link=" + mDrive);
                for (int i = 0; i < 100 && !(File.Exists(mPort) && File.Exists(mDrive)); i++)
                    System.Threading.Thread.Sleep(50);
                mSim = Run("mono", "\"" + Path.Combine(Dir, "DriveSim.exe") + "\" " + mDrive + " -tcp " + TcpPort);
                Task<string> ready = mSim.StandardOutput.ReadLineAsync();
                if (!ready.Wait(20000) || ready.Result == null || !ready.Result.EndsWith("ready"))
                {
                    Dispose();
                    throw new InvalidOperationException("DriveSim did not start");
                }
                int index = Array.IndexOf(SerialPort.GetPortNames(), mPort);
                File.WriteAllText(Path.Combine(Dir, "drive.xml"), "<DocumentElement><DRIVE><BaudRate>2</BaudRate><ComPort>" + index
                    + "</ComPort><Parity>0</Parity><Protocol>0</Protocol><Retries>0</Retries><Stopbits>0</Stopbits><Timeout>1000</Timeout>"
                    + "<Databits>0</Databits><Pollrelay>0</Pollrelay></DRIVE></DocumentElement>");
                ResourceManager.Instance.CallingAssembly = typeof(FormConnectionServoAndPLC).Assembly;
            }

            static Process Run(string file, string args)
            {
                ProcessStartInfo info = new ProcessStartInfo(file, args);
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                return Process.Start(info);
            }

            public void Dispose()
            {
                if (!mSim.HasExited) mSim.Kill();
                Process.Start("kill", mSocat.Id.ToString()).WaitForExit(); // TERM, so socat removes its links
                mSocat.WaitForExit(5000);
            }
        }

        readonly StationFixture mStation;

        public PressStationTests(StationFixture station)
        {
            mStation = station;
        }

        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args.Length == 0 ? new object[] { o, EventArgs.Empty } : args);
        }

        /* Pumps the form's messages (timers, Invoke from the PLC thread) until the condition holds. */
        static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        void Write(string file, string table, params string[][] rows)
        {
            string xml = "<DocumentElement>";
            foreach (string[] row in rows)
            {
                xml += "<" + table + ">";
                for (int i = 0; i < row.Length; i += 2) xml += "<" + row[i] + ">" + row[i + 1] + "</" + row[i] + ">";
                xml += "</" + table + ">";
            }
            File.WriteAllText(Path.Combine(mStation.Dir, file), xml + "</DocumentElement>");
        }

        string[] Step(string number, string action, string transition)
        {
            return new[] { "Number", number, "Type", "1", "Name", "S" + number, "Action", action, "Transition", transition };
        }

        /* Runs the station form in Auto mode (connected to the simulated device) and ends it again. */
        void InAuto(Action<FormConnectionServoAndPLC> job)
        {
            clControlFunction s = new clControlFunction();
            s.Language = "0";
            s.PanelType = "3";
            s.AutoConnect = "Enabled";
            s.IPAddress1 = "127.0.0.21";
            new clControlXML().SaveSetting("", s);
            FormConnectionServoAndPLC form = new FormConnectionServoAndPLC();
            try
            {
                form.Show();
                Assert.True(((MP85)Field(form, "mDevice1")).IsConnected);
                Call(form, "buttonAutoManu_Click");
                Assert.True((bool)Field(form, "ModeAUTO"));
                job(form);
            }
            finally
            {
                if ((bool)Field(form, "CycleAUTO")) Call(form, "StopAutoMode", true, "");
                if ((bool)Field(form, "ModeAUTO")) Call(form, "buttonAutoManu_Click");
                form.Close();
                form.Dispose();
            }
        }

        [Fact]
        public void StartRunsTheStepSequenceAndShowsTheCurve()
        {
            Write("plc.xml", "PLC",
                Step("0", "SET_Output[Q_READY];START_Measuring_Curve[]", ""),
                Step("1", "START_Timer[T_CURVE]", "T_CURVE*MP85_STOPPED"),
                Step("2", "UPDATE_Curve[]", ""));
            // the timer is found by name: its row is not the row of its number
            Write("plc_timer.xml", "TimerPLC", new[] { "Number", "2", "Name", "T2", "Time", "60000" },
                new[] { "Number", "1", "Name", "T_CURVE", "Time", "2500" });
            InAuto(form =>
            {
                MP85 device = (MP85)Field(form, "mDevice1");
                uint process = device.Process.ProcessNumber;
                Call(form, "buttonStart_Click");
                Assert.True((bool)Field(form, "CycleAUTO"));
                Assert.True(WaitFor(() => Field(form, "DataX") != null, 15000));
                Assert.Equal(300, ((float[])Field(form, "DataX")).Length);
                Assert.True(device.Process.ProcessNumber > process);
                Assert.NotEqual(0, device.DigitalIO.DIOState & 4); // Q_READY is output 3
                Assert.True(WaitFor(() => (int)Field(form, "ActualStep") == 0, 5000)); // back to the first step
            });
        }

        [Fact]
        public void TransitionsInvertAndTakeRisingEdgesAsWritten()
        {
            InAuto(form =>
            {
                Func<string, bool> check = eq => (bool)Call(form, "CheckEquation", eq);
                FieldInfo state = form.GetType().GetField("mInputOutputStateBIN");
                state.SetValue(form, "0000000010000"); // input I1 (character 8) on
                form.GetType().GetField("mInputOutputStateBINOld", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, "0000000000000");
                Assert.True(check("#I1"));
                Assert.False(check("#I1"));      // the snapshot now holds I1 on
                Assert.True(check("!#I1"));      // no edge, inverted
                Assert.True(check("!I2*I1"));
                Assert.False(check("I2+!I1"));
                Assert.False(check("#!I1"));     // '!' after '#' stays in the name, which names nothing
                state.SetValue(form, "1100000011100"); // I2, I3, Q_OK and Q_NOK come on
                Assert.True(check("I1*#I2*#I3*#Q_OK*#Q_NOK")); // each edge against the state before the equation
            });
        }

        [Fact]
        public void MoveAndHomingReachTheDriveAndItsStatusComesBack()
        {
            InAuto(form =>
            {
                Func<string, Control> label = name => (Control)Field(form, name);
                Action<string> run = command => Call(form, "WorkingStep", new[] { command }, 0);
                Func<double> position = () => (double)Field(form, "ActualDrivePos");
                Assert.True(WaitFor(() => label("buttonIAI").ForeColor == Color.Green, 10000)); // Modbus open
                run("SET_Output[OUT_SON]");
                Assert.True(WaitFor(() => label("labelSV").ForeColor == Color.White, 5000));
                run("START_Normal_Movement[P_DOWN]");
                Assert.True(WaitFor(() => Math.Abs(position() - 50) < 0.01, 5000));
                Assert.True((bool)Call(form, "CheckEquation", "P_DOWN"));
                run("HOME_Drive[]");
                Assert.True(WaitFor(() => label("labelHEND").ForeColor == Color.White && position() == 0, 10000));
                Assert.True((bool)Call(form, "CheckEquation", "IN_HEND*IN_HENDNOW"));
            });
        }

        [Fact]
        public void ADrivePortMissingFromTheListShowsABusErrorAndPollingGoesOn()
        {
            string drive = Path.Combine(mStation.Dir, "drive.xml"), saved = File.ReadAllText(drive);
            File.WriteAllText(drive, System.Text.RegularExpressions.Regex.Replace(saved, "<ComPort>[0-9]+", "<ComPort>" + SerialPort.GetPortNames().Length));
            int boxes = 0;
            using (Timer closer = new Timer { Interval = 100 })
            {
                closer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.OfType<MyMessageBox.MyMessageBox>().ToArray())
                    {
                        box.Close();
                        boxes++;
                    }
                };
                closer.Start();
                try
                {
                    InAuto(form =>
                    {
                        Timer poll = (Timer)Field(form, "timerUpdateDevice");
                        Assert.True(WaitFor(() => ((Control)Field(form, "labelStatusServo")).Text.StartsWith("Error") || !poll.Enabled, 10000));
                        Assert.True(poll.Enabled);
                        // a tick that ends in an error: the system outputs written to a lost device
                        ((MP85)Field(form, "mDevice1")).Disconnect();
                        form.SystemOuputAreSet = false;
                        boxes = 0;
                        Assert.True(WaitFor(() => boxes > 0 && poll.Enabled, 10000));
                    });
                }
                finally
                {
                    File.WriteAllText(drive, saved);
                }
            }
        }

        [Fact]
        public void ForceRegulationDrivesUntilTheForceHolds()
        {
            // the simulated force follows the drive: 100 N per mm beyond 10 mm (stubs/MP85AToolkit)
            Environment.SetEnvironmentVariable("MP85A_FORCE_DRIVE", "127.0.0.1:" + mStation.TcpPort);
            Write("plc.xml", "PLC", Step("0", "SET_Output[OUT_SON]", "IN_SV"), Step("1", "START_Force_Controled_Movement[]", "IN_FREGDONE"));
            try
            {
                InAuto(form =>
                {
                    Assert.True(WaitFor(() => ((Control)Field(form, "buttonIAI")).ForeColor == Color.Green, 10000));
                    Call(form, "buttonStart_Click");
                    Assert.True(WaitFor(() => (bool)Field(form, "ForceRegulationDone"), 20000));
                    // pid.xml: 500 N within 5 %
                    Assert.InRange(((MP85)Field(form, "mDevice1")).ChannelY.Sample, 475f, 525f);
                    Assert.InRange((double)Field(form, "ActualDrivePos"), 14.75, 15.25);
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("MP85A_FORCE_DRIVE", null);
            }
        }

        [Fact]
        public void SetpointEntryKeepsTheRegulatorType()
        {
            string pid = Path.Combine(mStation.Dir, "pid.xml"), shipped = File.ReadAllText(pid);
            Write("pid.xml", "PID", new[] { "P", "0.5", "I", "1", "D", "0", "Type", "PI", "Speed", "20", "Force", "500", "Tolerance", "5", "Time", "500", "Loop", "50", "Active", "20" });
            try
            {
                InAuto(form =>
                {
                    Control setpoint = (Control)Field(form, "clickableTextBoxConsigne");
                    setpoint.Text = "400";
                    Call(form, "textBox_KeyDown_PID", setpoint, new KeyEventArgs(Keys.Enter));
                    setpoint.Text = "";
                    Call(form, "textBox_KeyDown_PID", setpoint, new KeyEventArgs(Keys.Enter)); // taken as no entry
                });
                DataSet saved = new DataSet();
                saved.ReadXml(pid);
                Assert.Equal("400", saved.Tables["PID"].Rows[0]["Force"]);
                Assert.Equal("PI", saved.Tables["PID"].Rows[0]["Type"]);
            }
            finally
            {
                File.WriteAllText(pid, shipped);
            }
        }

        [Fact]
        public void PlcEditorAddsAStepSavesAndLoadsIt()
        {
            Write("plc.xml", "PLC", Step("0", "SET_Output[Q_READY]", ""), Step("1", "RESET_Output[Q_READY]", ""));
            using (FormMainPLC editor = new FormMainPLC())
            {
                editor.Show();
                Call(editor, "buttonAddStep_Click");
                Call(editor, "buttonSave_Click");
            }
            using (FormMainPLC editor = new FormMainPLC())
            {
                editor.Show();
                DataTable steps = (DataTable)Field(editor, "StepData");
                Assert.Equal(3, steps.Rows.Count);
                Assert.Equal("New Step", steps.Rows[1][2]);
                Assert.Equal("RESET_Output[Q_READY]", steps.Rows[2][3]);
                Assert.Equal("2", steps.Rows[2][0]);
            }
        }

        [Fact]
        public void PlcEditorSavesTheProgramWhenEveryStepIsDeleted()
        {
            Write("plc.xml", "PLC", Step("0", "SET_Output[Q_READY]", ""));
            using (FormMainPLC editor = new FormMainPLC())
            {
                editor.Show();
                Call(editor, "buttonDeleteStep_Click");
                Call(editor, "buttonSave_Click");
            }
            using (FormMainPLC editor = new FormMainPLC())
            {
                editor.Show();
                Assert.Equal(0, ((DataTable)Field(editor, "StepData")).Rows.Count);
            }
        }

        [Fact]
        public void DeleteInAPositionRemovesOnlyTheCharacterAfterTheCaret()
        {
            using (FormPositionEditor editor = new FormPositionEditor(1, "P1", 10, 125.5, 0.1, 0, 50, 0.3))
            {
                editor.Show();
                TextBox box = editor.clickableTextBoxPosition;
                box.Text = "125.5";
                box.SelectionStart = 1;
                // the key as it reaches the box: its KeyDown handlers, then the box's own handling
                box.GetType().GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { Message.Create(box.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero) });
                Assert.Equal("15.5", box.Text);
            }
        }

        [Fact]
        public void PlcEditorShowsNoRowUnderItsSteps()
        {
            Write("plc.xml", "PLC", Step("0", "SET_Output[Q_READY]", ""), Step("1", "RESET_Output[Q_READY]", ""));
            using (FormMainPLC editor = new FormMainPLC())
            {
                editor.Show();
                DataGrid grid = (DataGrid)Field(editor, "dataGridPLC");
                Rectangle last = grid.GetCellBounds(1, 0);
                Action<int> tap = y =>
                {
                    MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, last.X + 5, y, 0);
                    typeof(DataGrid).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { e });
                    typeof(DataGrid).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { e });
                    Call(editor, "dataGridPLC_Click");
                };
                tap(last.Bottom + last.Height / 2); // where Mono's grid drew an empty new row
                Assert.Equal(DataGrid.HitTestType.None, grid.HitTest(last.X + 5, last.Bottom + last.Height / 2).Type);
                tap(last.Y + last.Height / 2);
                Assert.Equal(1, grid.CurrentCell.RowNumber);
                Assert.True(editor.Visible);
            }
        }

        [Fact]
        public void PlcEditorDeletesStepsFromTheLastOne()
        {
            Write("plc.xml", "PLC", Step("0", "", ""), Step("1", "", ""), Step("2", "", ""), Step("3", "", ""), Step("4", "", ""));
            using (FormMainPLC editor = new FormMainPLC())
            {
                editor.Show();
                DataGrid grid = (DataGrid)Field(editor, "dataGridPLC");
                DataTable steps = (DataTable)Field(editor, "StepData");
                grid.CurrentCell = new DataGridCell(4, 0);
                for (int left = 4; left >= 2; left--)
                {
                    Call(editor, "buttonDeleteStep_Click");
                    Assert.Equal(left, steps.Rows.Count);
                    Assert.Equal(left - 1, grid.CurrentCell.RowNumber); // the last step that is there
                }
            }
        }

        [Fact]
        public void ServoScreenSavesAnEditedPosition()
        {
            using (FormMainServo servo = new FormMainServo(new MP85()))
            {
                servo.Show();
                Timer answer = new Timer();
                answer.Interval = 200;
                answer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        FormPositionEditor editor = open as FormPositionEditor;
                        if (editor == null) continue;
                        answer.Stop();
                        editor.clickableTextBoxPosition.Text = "12.5";
                        ((Button)Field(editor, "buttonPositionOK")).PerformClick();
                        return;
                    }
                };
                answer.Start();
                Call(servo, "dataGridPosition_Click"); // the first block, modal editor
                Call(servo, "buttonSavePosition_Click");
            }
            DataSet saved = new DataSet();
            saved.ReadXml(Path.Combine(mStation.Dir, "position.xml"));
            Assert.Equal("12.5", saved.Tables["Position"].Rows[0][3]); // Position (mm)
        }
    }
}
