/* Tests of FormMain (010), the single-device screen, on simulated devices. */
using System;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using SELDAVIK.Common.GraphImp.ComponentOne;
using SELDAVIK.Communication.SDO;
using SELDAVIK.EASYMonitor;
using SELDAVIK.MP85AToolkit;
using Xunit;
using static EasyMonitor.Tests.Reflect;

namespace EasyMonitor.Tests
{
    [Collection("EasyMonitor settings")]
    public class FormMainTests : IDisposable
    {
        readonly System.Collections.Generic.List<MP85> mDevices = new System.Collections.Generic.List<MP85>();

        public FormMainTests()
        {
            ResourceManager.Instance.CallingAssembly = typeof(FormMain).Assembly;
        }

        public void Dispose()
        {
            // the screens' timers stop before their devices go
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
            foreach (MP85 device in mDevices)
                device.Disconnect();
        }

        static string Text(object o, string control)
        {
            return Field<Control>(o, control).Text;
        }

        /// <summary>
        /// Runs the message loop until done holds (or 20 s have passed).
        /// </summary>
        static bool Wait(Func<bool> done)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (!done() && w.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        FormMain Open(string address)
        {
            new clControlXML().SaveSetting("", new clControlFunction { Language = "0" });
            MP85 device = new MP85();
            device.Connect(address);
            mDevices.Add(device);
            FormMain main = new FormMain(device, null, null, false, false);
            main.Show();
            return main;
        }

        [Fact]
        public void ZoomShowsTheValuesCurveAndWindowResultsOfAFinishedCycleAndClosingGivesTheOverviewItsTimerBack()
        {
            new clControlXML().SaveSetting("", new clControlFunction
            {
                Language = "0", NBDevice = "1", IPAddress1 = "127.0.0.16", AutoConnect1 = "1", DisplayResult = "1",
                ResultTypeLeft = "3", ResultValueLeft = "1", ResultTypeRight = "1", ResultValueRight = "4"
            });
            FormMultiConnection overview = new FormMultiConnection();
            overview.Show();
            MP85 device = Field<MP85>(overview, "mDevice1");
            mDevices.Add(device);
            device.Process.Start();     // no cycle of its own for 30 s after this one
            Assert.True(Wait(() => (device.Process.State & Process.enState.Ready) != 0));

            Click(overview, "btn1Zoom_Click");
            FormMain main = Field<FormMain>(overview, "mDlgResults1");
            Assert.False(overview.timerUpdateDevice.Enabled);
            Assert.True(Wait(() => Field<Panel>(main, "panelleft").BackColor != System.Drawing.Color.Gray));
            Assert.Equal(device.Name, Text(main, "labelDeviceName"));
            Assert.Equal(device.Process.ProcessNumber.ToString(), Text(main, "labelProcessNumber"));
            Assert.StartsWith("1 - ", Text(main, "labelParameterSet"));
            Assert.EndsWith(" mm", Text(main, "labelSampleX"));
            bool ok = (device.Process.State & Process.enState.SuccessfulResult) != 0;
            Assert.Equal(ok ? "OK" : "NOK", Text(main, "labelResult"));
            Assert.Equal(device.Process.Curve.Length, (int)Field<Diagram>(main, "mDiagramImplementation").Plots[0].PointCount);
            // left: window 1 coloured by its result; right: the range window's greatest Y
            Window.enResult result = device.Evaluation.ToleranceWindows[0].Result;
            Assert.Equal(result == Window.enResult.OK ? System.Drawing.Color.Green : System.Drawing.Color.Red, Field<Panel>(main, "panelleft").BackColor);
            Assert.Equal(device.Evaluation.RangeWindow.MaxY.Y.ToString("0.0") + " N", Text(main, "labelResultRightValue"));

            main.Close();
            Assert.True(overview.timerUpdateDevice.Enabled);
            Click(overview, "btn1Zoom_Click");
            FormMain again = Field<FormMain>(overview, "mDlgResults1");
            Assert.NotSame(main, again);
            Assert.True(again.Visible);
        }

        [Fact]
        public void AWindowMovedOneStepChangesItsCornersInTheDeviceAndSaveKeepsItInTheParameterSet()
        {
            FormMain main = Open("127.0.0.17");
            MP85 device = Field<MP85>(main, "mDevice");
            ToleranceWindow w = device.Evaluation.ToleranceWindows[0];
            double left = w.TopLeft.X, right = w.BottomRight.X;
            Field<ComboBox>(main, "comboBoxTick").SelectedIndex = 2;    // 100 digits of 0.01 mm

            Click(main, "buttonRight_Click");
            Assert.Equal(left + 1, w.TopLeft.X, 3);
            Assert.Equal(right + 1, w.BottomRight.X, 3);
            Click(main, "buttonSave_Click");
            Click(main, "buttonRight_Click");
            device.Connection.WriteSDO(new DefinitionUInt16(0x2116, 0, Access.RW), 1);    // load set 1 again
            Assert.Equal(left + 1, w.TopLeft.X, 3);
        }

        [Fact]
        public void ResizingMovesTheChosenCornerAndItsPartnerOnAnExitSideAndDownMovesTheWindowDown()
        {
            FormMain main = Open("127.0.0.18");
            MP85 device = Field<MP85>(main, "mDevice");
            ToleranceWindow w = device.Evaluation.ToleranceWindows[0];    // entered left, left right
            double left = w.TopLeft.X, right = w.BottomRight.X, top = w.TopLeft.Y, bottom = w.BottomLeft.Y;
            Field<ComboBox>(main, "comboBoxTick").SelectedIndex = 2;    // 1 mm, 10 N

            Click(main, "buttonDown_Click");
            Assert.Equal(top - 10, w.TopLeft.Y, 3);
            Assert.Equal(bottom - 10, w.BottomRight.Y, 3);
            Click(main, "buttonMoveResize_Click");
            Click(main, "buttonWindowCorner_Click");    // bottom right
            Click(main, "buttonRight_Click");
            Assert.Equal(right + 1, w.BottomRight.X, 3);
            Assert.Equal(right + 1, w.TopRight.X, 3);
            Assert.Equal(left, w.TopLeft.X, 3);
        }

        [Fact]
        public void ADeviceLostDuringTheUpdatesIsConnectedAgain()
        {
            FormMain main = Open("127.0.0.19");
            MP85 device = Field<MP85>(main, "mDevice");
            MP85 other = new MP85();
            other.ConnectSupersede("127.0.0.19");    // this screen's connection is gone

            Assert.True(Wait(() => main.ExceptionOrigine != null));
            Assert.True(Wait(() => device.IsConnected && !main.mThreadNotAusSopIsAlive && Field<System.Windows.Forms.Timer>(main, "timerUpdateDevice").Enabled));
            Assert.False(main.TryToReconnect);
            other.Disconnect();
        }
    }
}
