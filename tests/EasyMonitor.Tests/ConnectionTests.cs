/* Tests of connecting devices (010): the overview's Connect buttons, FormConnection, FormOption and FormAddressIP. */
using System;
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
    public class ConnectionTests
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static void Call(object o, string name)
        {
            o.GetType().GetMethod(name, All).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        /// <summary>
        /// Runs action; when a modal form of type T shows meanwhile, answer is done on it. Modal
        /// forms still open after 10 s are closed, so that a test fails rather than hangs.
        /// </summary>
        static void WhenShown<T>(Action<T> answer, Action action) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            int ticks = 0;
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    answer(form);
                }
                else if (++ticks == 200)
                {
                    foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        modal.Close();
                }
            };
            timer.Start();
            try { action(); } finally { timer.Dispose(); }
        }

        /// <summary>
        /// Runs action, presses the button named answer in the message box it shows and returns the box's text.
        /// </summary>
        static string AnswerBox(string answer, Action action)
        {
            string text = null;
            WhenShown<MyMessageBox.MyMessageBox>(box =>
            {
                text = box.Controls.OfType<Label>().First().Text;
                box.Controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
            }, action);
            return text;
        }

        static clControlFunction Settings()
        {
            clControlFunction s = new clControlFunction();
            new clControlXML().LoadSetting("", ref s);
            return s;
        }

        /// <summary>
        /// Two slots, the first at 127.0.0.1, none connected at start.
        /// </summary>
        static void SaveSettings()
        {
            clControlFunction s = new clControlFunction();
            s.Language = "0";
            s.PanelType = "0";
            s.NBDevice = "2";
            s.IPAddress1 = "127.0.0.1";
            new clControlXML().SaveSetting("", s);
            ResourceManager.Instance.CallingAssembly = typeof(FormMultiConnection).Assembly;
        }

        /// <summary>
        /// The overview of those settings, its timer stopped (the tests tick it).
        /// </summary>
        static FormMultiConnection Overview()
        {
            SaveSettings();
            FormMultiConnection form = new FormMultiConnection();
            form.timerUpdateDevice.Enabled = false;
            form.Show();
            return form;
        }

        static void Close(FormMultiConnection form)
        {
            Field<Form>(form, "mDlgSplashScreenMulti")?.Dispose();
            form.Close();
            form.Dispose();
        }

        static void TickSlot(FormMultiConnection form, int slot)
        {
            form.GetType().GetField("mDeviceToBeUpdated", All).SetValue(form, slot);
            Call(form, "timerUpdateDevice_Tick");
            form.timerUpdateDevice.Enabled = false;
        }

        static FormConnection PressConnect(FormMultiConnection form, int slot)
        {
            Call(form, "btn" + slot + "Connect_Click");
            return Field<FormConnection>(form, "mDlgConnection");
        }

        [Fact]
        public void ConnectOnAnEmptySlotConnectsTheChosenDeviceOnTheNextTickAndConnectAgainDisconnects()
        {
            FormMultiConnection form = Overview();
            try
            {
                FormConnection dialog = PressConnect(form, 2);
                Assert.True(dialog.Visible);
                DataGrid grid = Field<DataGrid>(dialog, "dataGridHost");
                System.Data.DataTable hosts = (System.Data.DataTable)grid.DataSource;
                Assert.Equal(2, hosts.Rows.Count);
                Assert.Equal(ResourceManager.Instance.GetString("present"), hosts.Rows[0][2]);

                Field<TextBox>(dialog, "textBoxIPAddress").Text = "127.0.0.2";
                Call(dialog, "buttonConnect_Click");
                Assert.True(dialog.IsDisposed);
                Assert.Equal("127.0.0.2", Settings().IPAddress2);

                TickSlot(form, 2);
                MP85 device2 = Field<MP85>(form, "mDevice2");
                Assert.True(device2.IsConnected);
                Assert.Equal(device2.Name.Trim(), Field<Control>(form, "labelDevice2Name").Text);
                Assert.Equal(ResourceManager.Instance.GetString("btnUnConnectMulti"), Field<Control>(form, "btn2Connect").Text);

                Assert.Same(dialog, PressConnect(form, 2));
                Assert.False(device2.IsConnected);

                // The closed dialog is not reused: the next Connect opens a new one.
                FormConnection again = PressConnect(form, 1);
                Assert.NotSame(dialog, again);
                Assert.True(again.Visible);
                Assert.Equal("127.0.0.1", Field<TextBox>(again, "textBoxIPAddress").Text);
                again.Close();
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void AMistypedAddressIsRefusedAndAnAddressOfNoDeviceShowsTheConnectionErrorOfItsSlot()
        {
            FormMultiConnection form = Overview();
            try
            {
                FormConnection dialog = PressConnect(form, 2);
                Field<TextBox>(dialog, "textBoxIPAddress").Text = "127.0.0.a";
                Assert.NotNull(AnswerBox("OK", () => Call(dialog, "buttonConnect_Click")));
                Assert.False(dialog.IsDisposed);
                Assert.False(form.mDevice2TryToConnect);

                Field<TextBox>(dialog, "textBoxIPAddress").Text = "10.255.255.1";
                Call(dialog, "buttonConnect_Click");
                Assert.True(form.mDevice2TryToConnect);

                string error = AnswerBox("OK", () => TickSlot(form, 2));
                Assert.Contains("@ 10.255.255.1", error);
                Assert.False(form.mDevice2TryToConnect);
                Assert.False(Field<MP85>(form, "mDevice2").IsConnected);
                Assert.Equal(ResourceManager.Instance.GetString("no_device"), Field<Control>(form, "labelDevice2Name").Text);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void OptionsAreSavedAndTheOverviewConnectsTheSlotsMarkedToConnectAtStart()
        {
            SaveSettings();
            using (FormOption options = new FormOption())
            {
                Field<ComboBox>(options, "comboBoxNBDevice").SelectedIndex = 2;
                Field<TextBox[]>(options, "textBoxIPAddress")[2].Text = "127.0.0.3";
                Field<CheckBox[]>(options, "checkBoxAutoConnect")[2].Checked = true;
                Field<ComboBox>(options, "comboBoxResultTypeLeft").SelectedIndex = 2;
                Field<ComboBox>(options, "comboBoxResultValueLeft").SelectedIndex = 2;
                Field<ComboBox>(options, "comboBoxLoginTime").SelectedIndex = 3;
                Call(options, "buttonSave_Click");
            }
            clControlFunction s = Settings();
            Assert.Equal(new[] { "3", "127.0.0.1", "127.0.0.3", "1", "2", "2", "3" },
                new[] { s.NBDevice, s.IPAddress1, s.IPAddress3, s.AutoConnect3, s.ResultTypeLeft, s.ResultValueLeft, s.LoginTime });

            FormMultiConnection form = new FormMultiConnection();
            try
            {
                form.timerUpdateDevice.Enabled = false;
                Assert.True(Field<MP85>(form, "mDevice3").IsConnected);
                Assert.False(Field<MP85>(form, "mDevice1").IsConnected);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void DeleteInAnAddressBoxRemovesTheCharacterAfterTheCaret()
        {
            SaveSettings();
            using (FormAddressIP address = new FormAddressIP(null, null, null))
            {
                TextBox box = Field<TextBox>(address, "textBoxIPAddr1");
                box.Text = "127";
                box.SelectionStart = 1;
                // the key as it reaches the box: its KeyDown handlers, then the box's own handling
                box.GetType().GetMethod("WndProc", All).Invoke(box, new object[] { Message.Create(box.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero) });
                Assert.Equal("17", box.Text);
                // a paste of letters goes back, as a value over 255 does
                Clipboard.SetText("ab");
                address.GetType().GetMethod("textBox_KeyDown", All).Invoke(address, new object[] { box, new KeyEventArgs(Keys.Control | Keys.V) });
                Assert.Equal("17", box.Text);
            }
        }

        [Fact]
        public void TheTerminalAddressIsChangedBehindThePasscodeAndKeptWhenTheFormReopens()
        {
            SaveSettings();
            MP85 device = null;
            // As the press station opens it: one slot, one row.
            using (FormConnection dialog = new FormConnection(null, 1, ref device, null, null, true))
            {
                dialog.Show();
                string text = null;
                // FormAddressIP covers the dialog until it is closed
                WhenShown<FormPassword>(password =>
                {
                    Field<TextBox>(password, "textBox_password").Text = "1111";
                    Call(password, "button_OK_Click");
                }, () => WhenShown<FormAddressIP>(address =>
                {
                    string[] boxes = { "textBoxIPAddr", "textBoxSubnet", "textBoxGateway" };
                    string[][] values = { new[] { "127", "0", "0", "5" }, new[] { "255", "0", "0", "0" }, new[] { "127", "0", "0", "254" } };
                    for (int b = 0; b < 3; b++)
                        for (int i = 0; i < 4; i++)
                            Field<TextBox>(address, boxes[b] + (i + 1)).Text = values[b][i];
                    Field<CheckBox>(address, "checkBoxDHCP").Checked = false;
                    text = AnswerBox("No", () => Call(address, "buttonApplyIP_Click"));
                }, () => Call(dialog, "buttonAddressIP_Click")));
                Assert.True(dialog.PasswordIsOK);
                Assert.Equal(ResourceManager.Instance.GetString("MSGResetMonitorText"), text);
                Assert.False(Field<FormAddressIP>(dialog, "mDlgAddressIP").Visible);
            }
            using (FormAddressIP reopened = new FormAddressIP(null, null, null))
            {
                Assert.Equal("127.0.0.5", string.Join(".", Enumerable.Range(1, 4).Select(i => Field<TextBox>(reopened, "textBoxIPAddr" + i).Text)));
                Assert.Equal("127.0.0.254", string.Join(".", Enumerable.Range(1, 4).Select(i => Field<TextBox>(reopened, "textBoxGateway" + i).Text)));
                // with an octet left empty apply writes nothing and offers no restart
                Field<TextBox>(reopened, "textBoxIPAddr3").Text = "";
                Assert.Null(AnswerBox("No", () => Call(reopened, "buttonApplyIP_Click")));
                Assert.Equal("127.0.0.5", Field<Utility.ModifyRegistry.ModifyRegistry>(reopened, "Myreg").Read("IpAddress"));
            }
        }
    }
}
