/* Tests of the tolerance window editor (FormTolWindow with its type and option dialogs), the
   tolerance band builder (FormBandeDeTol) and the fixed zoom (FormZoom), on simulated devices
   at 127.0.19.x. */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using SELDAVIK.Communication.SDO;
using SELDAVIK.EASYMonitor;
using SELDAVIK.MP85AToolkit;
using Xunit;
using Point = SELDAVIK.Common.Types.Point;
using static EasyMonitor.Tests.Reflect;

namespace EasyMonitor.Tests
{
    [Collection("EasyMonitor settings")]
    public class ToleranceTests : IDisposable
    {
        MP85 mDevice = new MP85();
        FormMain mMain;
        readonly System.Collections.Generic.List<Form> mForms = new System.Collections.Generic.List<Form>();

        public ToleranceTests()
        {
            ResourceManager.Instance.CallingAssembly = typeof(FormMain).Assembly;
            new clControlXML().SaveSetting("", new clControlFunction());
        }

        public void Dispose()
        {
            // closing stops the forms' timers, which Dispose alone leaves running
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().Concat(mForms).ToArray())
            {
                f.Close();
                f.Dispose();
            }
            mDevice.Disconnect();
            new clControlXML().SaveSetting("", new clControlFunction());
        }

        void Connect(string ip)
        {
            mDevice.Connect(ip);
            mMain = NewMain();
        }

        FormMain NewMain()
        {
            FormMain main = new FormMain(mDevice, null, null, false, true);
            mForms.Add(main);
            return main;
        }

        /// <summary>
        /// Runs action while a timer hands the modal dialog it opens to answer.
        /// </summary>
        static void Modal<T>(Action action, Action<T> answer) where T : Form
        {
            bool answered = false;
            string error = "";
            using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer())
            {
                t.Interval = 50;
                t.Tick += delegate
                {
                    T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Modal && x.Visible);
                    if (f != null && !answered)
                    {
                        answered = true;
                        answer(f);
                    }
                    // an error box instead of the dialog fails the test rather than waiting for ever
                    foreach (Form box in Application.OpenForms.OfType<MyMessageBox.MyMessageBox>().ToArray())
                    {
                        error += box.Controls[0].Text;
                        box.Close();
                    }
                };
                t.Start();
                action();
            }
            Assert.True(answered, error);
        }

        Window.enResult Cycle(int window)
        {
            mDevice.Process.Start();
            Thread.Sleep(2300);   // a cycle takes two seconds
            return mDevice.Evaluation.ToleranceWindows[window].Result;
        }

        FormTolWindow OpenTolWindow()
        {
            FormTolWindow f = new FormTolWindow(ref mDevice, mMain, mMain);
            f.Show();
            return f;
        }

        [Fact]
        public void CornersAndSidesOfTheChosenWindowAreEvaluatedByTheNextCycle()
        {
            Connect("127.0.19.1");
            // slots 1 and 3 are tolerance windows: the combo lists 1 and 3
            mDevice.Connection.WriteSDO(new DefinitionUInt16(0x2945, 1, Access.RW), (ushort)WindowTypes.TOLERANCE);
            mDevice.Evaluation.ToleranceWindows[2].Name = "Third";
            FormTolWindow f = OpenTolWindow();
            Click(f, "buttonToleranceWindowUp_Click");
            Assert.Equal("Third", Field<TextBox>(f, "labelWindowName").Text);

            // X 4..6 mm, Y 0..1000 N: the curve enters by the left side and leaves by the right
            f.clickableTextBoxTLX.Text = f.clickableTextBoxBLX.Text = "4";
            f.clickableTextBoxTRX.Text = f.clickableTextBoxBRX.Text = "6";
            f.clickableTextBoxTLY.Text = f.clickableTextBoxTRY.Text = "1000";
            f.clickableTextBoxBLY.Text = f.clickableTextBoxBRY.Text = "0";
            f.checkBoxActive.Checked = true;
            Click(f, "imageButtonLeft_Click");   // left: entry
            Click(f, "imageButtonRight_Click");  // right: exit
            Click(f, "buttonApply_Click_1");
            Assert.Equal(Window.enResult.OK, Cycle(2));

            Click(f, "imageButtonLeft_Click");   // left: exit only
            Click(f, "imageButtonUp_Click");     // top: entry
            Click(f, "buttonApply_Click_1");
            Assert.Equal(SELDAVIK.Common.Types.enSides.Top, mDevice.Evaluation.ToleranceWindows[2].EntrySides);
            Assert.Equal(Window.enResult.NOK, Cycle(2));
        }

        [Fact]
        public void TypeAndRelativeOptionsSetInTheDialogsAreReadBack()
        {
            Connect("127.0.19.2");
            FormTolWindow f = OpenTolWindow();
            Modal<FormTolWindowType>(() => Click(f, "buttonWindowType_Click"), d =>
            {
                Field<RadioButton>(d, "radioButtonMean").Checked = true;
                Field<CheckBox>(d, "checkBoxXRelative").Checked = true;
                Click(d, "buttonOK_Click");
            });
            Modal<FormTolWindowOption>(() => Click(f, "buttonOption_Click"), d =>
            {
                d.clickableTextBoxXOffset.Text = "1.5";
                d.clickableTextBoxYTrigger.Text = "100";
                Click(d, "buttonOK_Click");
            });
            f.Close();

            FormTolWindow g = OpenTolWindow();
            Assert.True(g.IsMeanWindow);
            Assert.True(g.isXrelative);
            Assert.False(g.isYrelative);
            Assert.True(g.mXRELTOPOSITION);
            Assert.Equal(1.5f, g.mXRelativeOffset);
            Assert.Equal(100f, g.mYTriggerLevel);
            Assert.Equal(Window.enEvaluationType.DYNAMICS, g.mEvaluationType);
            Assert.Equal("relative", g.label_rel_abs.Text);
        }

        [Fact]
        public void BandBuiltFromTheLastCurveAndSavedIsWhatFormMainDraws()
        {
            Connect("127.0.19.3");
            Cycle(0);
            mDevice.Process.Curve.GetFromDevice();
            FormBandeDeTol b = new FormBandeDeTol(ref mDevice, null, mMain);
            b.Show();
            // offsets typed without Enter
            Field<TextBox>(b, "clickableTextBoxXoffset").Text = "0.5";
            Field<TextBox>(b, "clickableTextBoxYoffset").Text = "50";
            Field<ComboBox>(b, "comboBoxToleranceBand").SelectedIndex = 2;   // 8 support points
            Click(b, "buttonBuild_Click");
            Click(b, "buttonSave_Click");
            Point[] built = Field<Point[]>(b, "mToleranceband3");
            Assert.Equal(16, built.Length);

            FormMain main = NewMain();
            Point[] drawn = Field<Point[]>(main, "ToleranceBand");
            Assert.Equal(built.Select(p => p.X + ";" + p.Y), drawn.Select(p => p.X + ";" + p.Y));
        }

        [Fact]
        public void FixedZoomSavedFromTheActualViewIsAppliedWhenFormMainOpens()
        {
            Connect("127.0.19.4");
            FormZoom z = new FormZoom(ref mDevice, mMain, mMain, 1, 9, 100, 900);
            Click(z, "buttonFromActual_Click");
            Assert.Equal(1, double.Parse(z.clickableTextBoxTLX.Text));
            Assert.Equal(9, double.Parse(z.clickableTextBoxBRX.Text));
            Assert.Equal(900, double.Parse(z.clickableTextBoxTLY.Text));
            Assert.Equal(100, double.Parse(z.clickableTextBoxBRY.Text));
            Field<CheckBox>(z, "checkBoxForceZoomOnStartup").Checked = true;
            Click(z, "buttonSaveZoom_Click");

            // opening again with the flag on is no change
            Assert.False(Field<bool>(new FormZoom(ref mDevice, mMain, mMain, 0, 1, 0, 1), "ValueHasChanged"));

            FormMain main = NewMain();
            Assert.True(main.imageButtonZoom2.Checked);
            C1.Win.C1Chart.C1Chart chart = Field<C1.Win.C1Chart.C1Chart>(main, "DiagramCurve");
            Assert.Equal(new double[] { 1, 9, 100, 900 }, new double[] { chart.ChartArea.AxisX.Min, chart.ChartArea.AxisX.Max, chart.ChartArea.AxisY.Min, chart.ChartArea.AxisY.Max });
        }
    }
}
