/* Tests of the setup menu (FormParametre) and its device screens, each opened from the menu on a simulated device. */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using SELDAVIK.EASYMonitor;
using SELDAVIK.MP85AToolkit;
using Xunit;
using static EasyMonitor.Tests.Reflect;

namespace EasyMonitor.Tests
{
    [Collection("EasyMonitor settings")]
    public class SetupTests : IDisposable
    {
        MP85 mDevice = new MP85();
        readonly FormMain mMain;
        readonly FormParametre mMenu;

        public SetupTests()
        {
            ResourceManager.Instance.CallingAssembly = typeof(FormMain).Assembly;
            clControlFunction s = new clControlFunction();
            s.Password = "2468";
            s.LoginTime = "0";
            new clControlXML().SaveSetting("", s);
            mDevice.Connect("127.0.0.3");
            mMain = new FormMain(mDevice, null, null, false, false);
            typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mMain.Controls["buttonSetup"], new object[] { EventArgs.Empty });
            mMenu = Application.OpenForms.OfType<FormParametre>().Single();
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
            mDevice.Disconnect();
        }

        /// <summary>
        /// Runs action while a timer answers the modal dialogs it opens, in turn, with answers.
        /// </summary>
        static void Modal(Action action, params Func<Form, bool>[] answers)
        {
            int next = 0;
            using (Timer t = new Timer())
            {
                t.Interval = 50;
                t.Tick += delegate
                {
                    t.Stop();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                        if (next < answers.Length && f.Modal && f.Visible && answers[next](f))
                            next++;
                    t.Start();
                };
                t.Start();
                action();
            }
            Assert.Equal(answers.Length, next);
        }

        static Func<Form, bool> Press(string text)
        {
            return f =>
            {
                Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text == text);
                if (!(f is MyMessageBox.MyMessageBox) || b == null)
                    return false;
                b.PerformClick();
                return true;
            };
        }

        static Func<Form, bool> PickFile(string path)
        {
            return f =>
            {
                MyLoadSaveExplorer.MyLoadSaveExplorer x = f as MyLoadSaveExplorer.MyLoadSaveExplorer;
                if (x == null)
                    return false;
                x.SelectedFileWithPath = path;
                x.DialogResult = DialogResult.OK;
                return true;
            };
        }

        static Func<Form, bool> Passcode(string code, params Func<Form, bool>[] then)
        {
            return f =>
            {
                if (!(f is FormPassword))
                    return false;
                foreach (char c in code)
                    Click(f, "button_char" + c + "_Click");
                Modal(() => Click(f, "button_OK_Click"), then);
                Click(f, "buttonClose_Click_1");
                return true;
            };
        }

        T Open<T>(string button, string dialog) where T : Form
        {
            Click(mMenu, button);
            return (T)Field(mMenu, dialog);
        }

        [Fact]
        public void AmplifierChangeAppliedIsReadBackFromTheDevice()
        {
            mMain.Password_Valid = true;
            FormAmplifier form = Open<FormAmplifier>("buttonAmplifier_Click", "mDlgAmplifier");
            ((ComboBox)Field(form, "comboBoxDecimalPointX")).SelectedIndex = 3;
            ((ComboBox)Field(form, "comboBoxUnitX")).SelectedIndex = 6;
            ((Control)Field(form, "clickableTextBoxPTX2formatted")).Text = "250";
            Click(form, "buttonApply_Click");

            MP85 check = new MP85();
            check.Connect("127.0.0.3");
            Assert.Equal(3, check.Connection.ReadSDO(new SELDAVIK.Communication.SDO.DefinitionUInt16(0x2120, 1, SELDAVIK.Communication.SDO.Access.READ)));
            Assert.Equal(Units.N, check.ChannelX.Scaling.PhysicalUnit);
            Assert.Equal(250f, check.ChannelX.Scaling.RangePhysical);
            Assert.Equal("250.000", ((Control)Field(form, "clickableTextBoxPTX2formatted")).Text);
            check.Disconnect();
        }

        [Fact]
        public void AmplifierNumberBoxesRefuseLettersAndDeleteOneCharacter()
        {
            mMain.Password_Valid = true;
            FormAmplifier form = Open<FormAmplifier>("buttonAmplifier_Click", "mDlgAmplifier");
            MethodInfo keyPressY = typeof(FormAmplifier).GetMethod("labelWindowName_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo keyPressX = typeof(FormAmplifier).GetMethod("labelWindowName_KeyPress_origin", BindingFlags.Instance | BindingFlags.NonPublic);
            TextBox zeroY = (TextBox)Field(form, "clickableTextBoxZeroY");
            KeyPressEventArgs letter = new KeyPressEventArgs('a'), back = new KeyPressEventArgs('\b');
            keyPressY.Invoke(form, new object[] { zeroY, letter });
            keyPressX.Invoke(form, new object[] { Field(form, "clickableTextZeroX"), back });
            Assert.True(letter.Handled && back.Handled);

            zeroY.Text = "12345";
            zeroY.SelectionStart = 1;
            KeyEventArgs delete = new KeyEventArgs(Keys.Delete);
            typeof(FormAmplifier).GetMethod("textBox_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { zeroY, delete });
            Assert.Equal("1345", zeroY.Text);
            Assert.Equal(1, zeroY.SelectionStart);
            Assert.True(delete.Handled);
        }

        [Fact]
        public void ParameterSetIsRenamedSavedSwitchedExportedAndImported()
        {
            mMain.Password_Valid = true;
            FormParameterSet form = Open<FormParameterSet>("buttonParameterSet_Click", "mDlgParameterSet");
            ComboBox sets = (ComboBox)Field(form, "comboBoxParameterSelection");
            Control name = (Control)Field(form, "clickableTextBoxParameterSetName");
            Assert.Equal(mDevice.CurrentParametersetName, name.Text);
            name.Text = "Renamed";
            sets.SelectedIndex = 2;
            Modal(() => Click(form, "buttonSave_Click"), Press("Yes"));
            Assert.Equal(3, mDevice.CurrentParameterset);
            Assert.Equal("Renamed", mDevice.CurrentParametersetName);

            string file = Path.Combine(Path.GetTempPath(), "SetupTests-set3");
            File.Delete(file + ".xml");
            Modal(() => Click(form, "buttonParaSetSaveUSB_Click"), Press("Yes"), PickFile(file));
            Assert.True(File.Exists(file + ".xml"));

            sets.SelectedIndex = 0;
            Click(form, "buttonLoad_Click");
            Assert.Equal(1, mDevice.CurrentParameterset);
            Assert.NotEqual("Renamed", name.Text);

            Modal(() => Click(form, "buttonParaSetLoadUSB_Click"), PickFile(file + ".xml"));
            Assert.Equal("Renamed", name.Text);
            sets.SelectedIndex = 1;
            Click(form, "buttonLoad_Click");
            sets.SelectedIndex = 0;
            Click(form, "buttonLoad_Click");
            Assert.Equal("Renamed", mDevice.CurrentParametersetName);
            // with no set chosen Load keeps the set: 0 would restore the factory values
            sets.SelectedIndex = -1;
            Click(form, "buttonLoad_Click");
            Assert.Equal(1, mDevice.CurrentParameterset);
        }

        [Fact]
        public void InputMappedToTheSensorTestIsWrittenToTheDevice()
        {
            mMain.Password_Valid = true;
            FormInputOutput form = Open<FormInputOutput>("buttonInputOutput_Click", "mDlgInputOutput");
            Click(form, "timerUpdateValue_Tick");
            ((ComboBox)Field(form, "comboBoxStartTransducerTestX")).SelectedIndex = 2;
            Click(form, "buttonApply_Click");
            Assert.Equal(102, mDevice.Connection.ReadSDO(DigitalInputBit.SDO_SENSORTEST_1));
            Assert.Equal(100, mDevice.Connection.ReadSDO(DigitalInputBit.SDO_SHUNTCALIBRATION_1));
        }

        [Fact]
        public void PasscodeIsRefusedThenAcceptedBeforeAProtectedScreenOpens()
        {
            Modal(() => Click(mMenu, "buttonAmplifier_Click"), Passcode("1111", Press("OK")));
            Assert.False(mMain.Password_Valid);
            Assert.Null(Field(mMenu, "mDlgAmplifier"));

            Modal(() => Click(mMenu, "buttonAmplifier_Click"), Passcode("2468"));
            Assert.True(mMain.Password_Valid);
            Assert.IsType<FormAmplifier>(Field(mMenu, "mDlgAmplifier"));

            FormLog log = Open<FormLog>("buttonLog_Click", "mDlgLog");
            Assert.Contains(((ListBox)Field(log, "listBoxLogData")).Items.Cast<string>(), line => line.Contains("Password successful"));
        }

        [Theory]
        [InlineData("2468", "2468")]
        [InlineData("", "1111")] // settings without a passcode, as on a fresh install
        public void PasscodeIsChangedInThreeSteps(string stored, string current)
        {
            clControlFunction s = new clControlFunction();
            s.Password = stored;
            new clControlXML().SaveSetting("", s);
            FormChangePassword form = Open<FormChangePassword>("buttonChangePassword_Click", "mDlgChangePassword");
            foreach (string step in new[] { current + ":buttonOKPassword_Click", "1357:buttonOKNewPassword_Click", "1357:buttonOKNewPassword2_Click" })
            {
                foreach (char c in step.Split(':')[0])
                    Click(form, "button_char" + c + "_Click");
                Click(form, step.Split(':')[1]);
            }
            new clControlXML().LoadSetting("", ref s);
            Assert.Equal("1357", s.Password);
        }

        [Fact]
        public void AboutTableShowsTheDevicesData()
        {
            FormAbout form = Open<FormAbout>("buttonAbout_Click", "mDlgAbout");
            DataTable table = (DataTable)((DataGrid)Field(form, "dataGridMP85")).DataSource;
            string[] values = table.Rows.Cast<DataRow>().Select(r => r[1].ToString()).ToArray();
            Assert.Contains("MP85A", values);
            Assert.Contains(mDevice.FirmWareVersion, values);
            Assert.Contains("127.0.0.3", values);
        }
    }
}
