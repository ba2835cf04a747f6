/* Tests of data storage (010): FormDataStorage's settings, the files of finished cycles that
   FormMain stores (VolatileData2) from the simulated MP85A at 127.0.0.31, and "Saved data":
   FormCurveHistory, FormCardExplorer and FormCurveHistoryStat on the stored files. */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using SELDAVIK.Communication.SDO;
using SELDAVIK.EASYMonitor;
using SELDAVIK.MP85AToolkit;
using Xunit;
using static EasyMonitor.Tests.Reflect;

namespace EasyMonitor.Tests
{
    [Collection("EasyMonitor settings")]
    public class DataStorageTests : IDisposable
    {
        /// <summary>
        /// The data folder holding the files of three cycles, stored once for all tests.
        /// </summary>
        static string sFolder;
        MP85 mOffline = new MP85();
        FormMain mMain;

        public DataStorageTests()
        {
            ResourceManager.Instance.CallingAssembly = typeof(FormMain).Assembly;
            // the program's paths are Windows CE paths: it runs with MONO_IOMAP=all (README)
            Assert.True(Environment.GetEnvironmentVariable("MONO_IOMAP") == "all", "MONO_IOMAP=all is not set");
            if (sFolder == null)
            {
                sFolder = Store(3);
            }
            mMain = new FormMain(mOffline, null, null, false, true);
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
            mMain.Dispose();
        }

        static void Settings(string path, string network)
        {
            clControlFunction s = new clControlFunction();
            s.PanelType = "0";
            s.USBPath = "0";
            s.Path = path;
            s.PathIsNetwork = network;
            s.NetworkPath = path;
            new clControlXML().SaveSetting("", s);
        }

        /// <summary>
        /// Applies "all results, all curves, to the terminal" in FormDataStorage, then keeps a device
        /// screen open until count curves of finished cycles are in today's folder, where curves of
        /// an earlier run have the names this run's get.
        /// </summary>
        static string Store(int count)
        {
            string folder = Path.Combine(Path.GetTempPath(), "DataStorageTests-" + Guid.NewGuid().ToString("N"));
            Settings(folder, "1");
            MP85 device = new MP85();
            device.Connect("127.0.0.31");
            FormMain main = new FormMain(device, null, null, false, true);
            string day = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd"));
            Directory.CreateDirectory(day);
            for (int n = 1; n <= 60; n++)
                File.WriteAllText(Path.Combine(day, "01" + n.ToString("000000") + "_031.C85"), "old");
            Func<string[]> curves = () => Directory.GetFiles(day, "*.C85").Where(f => File.ReadAllText(f) != "old").ToArray();
            try
            {
                FormDataStorage form = new FormDataStorage(ref device, main, main);
                // the settings read back: nothing asks for a reboot before a change
                Assert.False((bool)Field(form, "NeedReset"));
                ((ComboBox)Field(form, "comboBoxStorageLocation")).SelectedIndex = 1;
                ((ComboBox)Field(form, "comboBoxStorageMethod")).SelectedIndex = 1;
                ((ComboBox)Field(form, "comboBoxSaveResults")).SelectedIndex = 1;
                ((ComboBox)Field(form, "comboBoxSaveCurves")).SelectedIndex = 1;
                Click(form, "buttonApply_Click_1");
                form.Dispose();
                Assert.Equal(6621, device.Connection.ReadSDO(new DefinitionUInt16(0x2115, 0, Access.RW)));
                Assert.Equal(6641, device.Connection.ReadSDO(new DefinitionUInt16(0x2812, 0, Access.RW)));
                form = new FormDataStorage(ref device, main, main);
                Assert.Equal(1, ((ComboBox)Field(form, "comboBoxStorageMethod")).SelectedIndex);
                Assert.Equal(1, ((ComboBox)Field(form, "comboBoxSaveResults")).SelectedIndex);
                Assert.Equal(folder, ((Control)Field(form, "textBoxSubDirectory")).Text);
                form.Dispose();

                for (int i = 0; i < 300 && curves().Length < count; i++)
                    System.Threading.Thread.Sleep(100);
                Assert.True(curves().Length >= count);
                Assert.Empty(Directory.GetFiles(day, "*.tmp"));
                foreach (string f in Directory.GetFiles(day, "*.C85").Except(curves()))
                    File.Delete(f);
            }
            finally
            {
                main.Dispose();
                device.Disconnect();
            }
            return folder;
        }

        FormCurveHistory History()
        {
            mMain.LastFolder = sFolder;
            FormCurveHistory history = new FormCurveHistory(ref mOffline, mMain, mMain);
            history.Show();
            Click(history, "buttonRead_Click");
            return history;
        }

        [Fact]
        public void SavedDataListsTheStoredRecordsAndOpensTheirCurve()
        {
            FormCurveHistory history = History();
            DataTable table = (DataTable)history.dataGridResult.DataSource;
            // the files the storing finished: a key line and a value line after [DATA]
            string[] results = Directory.GetFiles(sFolder, "*.R85", SearchOption.AllDirectories)
                .Where(f => File.ReadAllLines(f).SkipWhile(l => l != "[DATA]").Count() == 3).ToArray();
            Assert.Equal(results.Length, table.Rows.Count);
            Assert.Equal(results.Length, history.ResultFileInArray.Count);

            history.dataGridResult.CurrentRowIndex = 1;
            string file = (string)table.DefaultView[1]["File"];
            CurveFile curve = new CurveFile();
            curve.Open(Path.ChangeExtension(file, ".C85"));
            Assert.Equal(300, curve.X.Length);
            Assert.Equal(Path.GetFileNameWithoutExtension(file), history.FileName);
            Assert.Equal(300, ((C1.Win.C1Chart.C1Chart)Field(history, "c1ChartCurve")).ChartGroups[0].ChartData.SeriesList[0].X.Length);
            // CurveFile left no file open: it can be written again
            File.Copy(Path.ChangeExtension(file, ".C85"), file + ".copy");
            curve.Open(file + ".copy");
            File.AppendAllText(file + ".copy", "");
            File.Delete(file + ".copy");
        }

        [Fact]
        public void ATapOnTheListBeforeReadKeepsSavedDataRunningAndReadThenLists()
        {
            mMain.LastFolder = sFolder;
            FormCurveHistory history = new FormCurveHistory(ref mOffline, mMain, mMain);
            history.Show();
            history.dataGridResult.Focus();
            ((Control)Field(history, "buttonRead")).Focus(); // the tap on Read leaves the list
            Click(history, "buttonRead_Click");
            Assert.NotEqual(0, ((DataTable)history.dataGridResult.DataSource).Rows.Count);
        }

        [Fact]
        public void ATapOnTheListAfterReadOfAnEmptyFolderKeepsSavedDataRunning()
        {
            mMain.LastFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DataStorageTests-" + Guid.NewGuid().ToString("N"))).FullName;
            FormCurveHistory history = new FormCurveHistory(ref mOffline, mMain, mMain);
            history.Show();
            ((Control)Field(history, "buttonRead")).Focus();
            Click(history, "buttonRead_Click");
            Assert.Equal(4, ((DataTable)history.dataGridResult.DataSource).Columns.Count);
            history.dataGridResult.Focus(); // the tap on the empty list
            Assert.True(history.Visible);
            Directory.Delete(mMain.LastFolder);
        }

        [Fact]
        public void CardExplorerDeletesALocalFileWithoutADevice()
        {
            FormCurveHistory history = History();
            FormCardExplorer explorer = new FormCardExplorer(ref mOffline, mMain, history);
            explorer.Show();
            ListBox list = (ListBox)Field(explorer, "listBoxExplorer");
            string day = DateTime.Now.ToString("yyyyMMdd");
            Assert.Contains(day, list.Items.Cast<string>());
            list.SelectedItem = day;
            string entry = list.Items.Cast<string>().First(x => x.Contains(".R85"));
            string name = entry.Substring(0, entry.IndexOf(' '));
            Assert.True(File.Exists(Path.Combine(Path.Combine(sFolder, day), name)));
            list.SelectedItem = entry;
            Answer("Yes", () => Click(explorer, "buttonDelete_Click"));
            Assert.False(File.Exists(Path.Combine(Path.Combine(sFolder, day), name)));
            Assert.DoesNotContain(entry, list.Items.Cast<string>());
        }

        [Fact]
        public void CardExplorerDeleteWithNothingSelectedLeavesTheListAsItIs()
        {
            FormCardExplorer explorer = new FormCardExplorer(ref mOffline, mMain, History());
            explorer.Show();
            ListBox list = (ListBox)Field(explorer, "listBoxExplorer");
            list.SelectedIndex = -1;
            int count = list.Items.Count;
            Assert.True(count > 0);
            Click(explorer, "buttonDelete_Click");
            Assert.Equal(count, list.Items.Count);
        }

        [Fact]
        public void ApplyThatCannotWriteTheDeviceOffersNoSaveAndKeepsTheChange()
        {
            Settings(sFolder, "1");
            MP85 device = new MP85();
            device.Connect("127.0.0.33");
            // a save-results code that the screen doesn't list leaves its box without a selection
            device.Connection.WriteSDO(new DefinitionUInt16(0x2811, 0, Access.RW), (ushort)1234);
            FormMain main = new FormMain(device, null, null, false, true);
            try
            {
                FormDataStorage storage = new FormDataStorage(ref device, main, main);
                storage.ValueHasChanged = true;
                Answer("OK", () => Click(storage, "buttonApply_Click_1"));
                Assert.False(((Control)Field(storage, "buttonSaveO")).Enabled);
                Assert.True(storage.ValueHasChanged);
                storage.Dispose();
            }
            finally
            {
                main.Dispose();
                device.Disconnect();
            }
        }

        [Fact]
        public void CardExplorerListsTheCardsResultFilesWithTheirDateAndDeletesOne()
        {
            Settings(sFolder, "1");
            MP85 device = new MP85();
            device.Connect("127.0.0.32");
            FormMain main = new FormMain(device, null, null, false, true);
            try
            {
                FormDataStorage storage = new FormDataStorage(ref device, main, main);
                ((ComboBox)Field(storage, "comboBoxStorageLocation")).SelectedIndex = 0; // SD card
                Click(storage, "buttonApply_Click_1");
                storage.Dispose();
                string card = Path.Combine(Path.Combine(Path.GetTempPath(), "MP85A_127.0.0.32"), "MP85");
                DateTime start = DateTime.Now.AddSeconds(-1);
                Func<string[]> results = () => (Directory.Exists(card) ? Directory.GetFiles(card, "*.R85") : new string[0])
                    .Where(f => File.GetLastWriteTime(f) >= start).ToArray();
                for (int i = 0; i < 300 && results().Length < 2; i++)
                    System.Threading.Thread.Sleep(100);

                FormCurveHistory history = new FormCurveHistory(ref device, main, main);
                history.Show();
                history.comboBoxReadSource.SelectedIndex = 0;
                Click(history, "buttonExplorer_Click");
                FormCardExplorer explorer = (FormCardExplorer)Field(history, "mDlgCardExplorer");
                ListBox list = (ListBox)Field(explorer, "listBoxExplorer");
                string[] entries = results().Select(f => Path.GetFileName(f) + " - " + DateTime.Now.ToString("yyyy'/'MM'/'dd") + " - " + new FileInfo(f).Length / 1024 + " Kb").ToArray();
                Assert.True(entries.Length >= 2);
                Assert.All(entries, x => Assert.Contains(x, list.Items.Cast<string>()));
                list.SelectedItem = entries[0];
                Answer("Yes", () => Click(explorer, "buttonDelete_Click"));
                Assert.False(File.Exists(Path.Combine(card, entries[0].Substring(0, entries[0].IndexOf(' ')))));
                Assert.DoesNotContain(entries[0], list.Items.Cast<string>());
            }
            finally
            {
                main.Dispose();
                device.Disconnect();
            }
        }

        [Fact]
        public void LocalExplorerWalksIntoTheDayOfTheDefaultDataFolderAndBackUp()
        {
            // the folder a device screen stores to when no Path is set (VolatileData2.StoreFor)
            mMain.LastFolder = SELDAVIK.Common.Types.Common.GetDefaultDataPath();
            string day = DateTime.Now.ToString("yyyyMMdd");
            string file = mMain.LastFolder + "\\" + day + "\\" + Guid.NewGuid().ToString("N") + ".R85";
            Directory.CreateDirectory(mMain.LastFolder + "\\" + day);
            File.Copy(Directory.GetFiles(sFolder, "*.R85", SearchOption.AllDirectories)[0], file);
            try
            {
                FormCurveHistory history = new FormCurveHistory(ref mOffline, mMain, mMain);
                history.Show();
                Click(history, "buttonExplorer_Click");
                ListBox list = (ListBox)Field(Field(history, "mDlgCardExplorer"), "listBoxExplorer");
                list.SelectedItem = day;
                Assert.Contains(list.Items.Cast<string>(), x => x.StartsWith(Path.GetFileName(file) + " - "));
                list.SelectedItem = "..";
                Assert.Equal("..", list.Items[0]);
                Assert.Contains(day, list.Items.Cast<string>());
                Assert.DoesNotContain(list.Items.Cast<string>(), x => x.StartsWith(Path.GetFileName(file)));
                // and on up to the home folder, which holds the data folder
                list.SelectedItem = "..";
                Assert.Contains(Path.GetFileName(mMain.LastFolder), list.Items.Cast<string>());
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Runs action while a timer answers its message box with the button named answer.
        /// </summary>
        static void Answer(string answer, Action action)
        {
            bool answered = false;
            using (Timer t = new Timer())
            {
                t.Interval = 50;
                t.Tick += delegate
                {
                    foreach (MyMessageBox.MyMessageBox f in Application.OpenForms.OfType<MyMessageBox.MyMessageBox>().ToArray())
                    {
                        Button yes = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text == answer);
                        if (f.Visible && yes != null && !answered)
                        {
                            answered = true;
                            yes.PerformClick();
                        }
                    }
                };
                t.Start();
                action();
            }
            Assert.True(answered);
        }

        [Fact]
        public void NetworkShareIsTestedAndHandedToTheStorageSettingsAndItsScreenOpensAgain()
        {
            Settings(sFolder, "1");
            FormDataStorage storage = new FormDataStorage(ref mOffline, mMain, mMain);
            Click(storage, "buttonNetworkFolder_Click");
            FormDataStorageNetwork network = (FormDataStorageNetwork)Field(storage, "mDlgNetwork");
            string day = Path.Combine(sFolder, DateTime.Now.ToString("yyyyMMdd"));
            ((Control)Field(network, "textBoxEnterNetworkName")).Text = day;
            Answer("OK", () => Click(network, "buttonSearchNetworkName_Click"));
            Assert.Contains(Directory.GetFiles(day)[0], ((OpenNETCF.Windows.Forms.ListBox2)Field(network, "listBoxResultNetworkName")).Items.Cast<object>().Select(x => x.ToString()));
            Click(network, "buttonOKStorageNetwork_Click");
            Assert.Equal(day, storage.mNetworkPath);
            Assert.True(storage.ValueHasChanged);
            Click(storage, "buttonNetworkFolder_Click");
            Assert.True(((Form)Field(storage, "mDlgNetwork")).Visible);
        }

        [Fact]
        public void StatisticsShowMinMaxAndMeanOfAWindowValueOverTheRecords()
        {
            FormCurveHistory history = History();
            FormCurveHistoryStat stat = new FormCurveHistoryStat(mMain, history);
            stat.Show();
            ComboBox window = (ComboBox)Field(stat, "comboBoxWindowSource");
            window.SelectedIndex = window.Items.Cast<string>().ToList().FindIndex(x => x.StartsWith("1-"));
            ((ComboBox)Field(stat, "comboBoxValueType")).SelectedIndex = 1; // MinY of window 1
            Click(stat, "buttonBuild_Click");

            int at = history.IndexFromCAN(history.CanBaseLine, "692256769") + 17;
            double[] values = history.ResultFileInArray.Select(r => double.Parse(r[at], System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            DataTable table = (DataTable)((DataGrid)Field(stat, "dataGridResultStat")).DataSource;
            Assert.Equal(values.Max().ToString("0.000"), table.Rows[0][1]);
            Assert.Equal(values.Min().ToString("0.000"), table.Rows[1][1]);
            Assert.Equal(values.Average().ToString("0.000"), table.Rows[2][1]);
            Assert.Equal(values.Length.ToString(), table.Rows[3][1]);
            Assert.Equal("N", table.Rows[1][2]);
        }
    }
}
