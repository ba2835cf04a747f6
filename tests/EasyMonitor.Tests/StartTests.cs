/* Tests of the monitor program's start (010): the first-start wizard and the device overview. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using SELDAVIK.EASYMonitor;
using SELDAVIK.MP85AToolkit;
using Xunit;
using static EasyMonitor.Tests.Reflect;

namespace EasyMonitor.Tests
{
    /// <summary>
    /// Tests that write the program's settings file share this collection, so they never run at once.
    /// </summary>
    [CollectionDefinition("EasyMonitor settings")]
    public class EasyMonitorSettingsCollection
    {
    }

    [Collection("EasyMonitor settings")]
    public class StartTests : IDisposable
    {
        /// <summary>
        /// The wizard's language step sets the strings' culture for the whole process: back to the default.
        /// </summary>
        public void Dispose()
        {
            ResourceManager.Instance.Culture = null;
        }

        static void Call(object o, string name)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        static clControlFunction Settings()
        {
            clControlFunction s = new clControlFunction();
            new clControlXML().LoadSetting("", ref s);
            return s;
        }

        [Fact]
        public void WizardSavesLanguagePanelDeviceCountAndAutoConnect()
        {
            File.Delete(clControlXML.DefaultFile);
            using (FormFirstDeviceSetting form = new FormFirstDeviceSetting())
            {
                Renvaren.UIElements.Controls.UIRollerPanelControl roller = Field<Renvaren.UIElements.Controls.UIRollerPanelControl>(form, "uiRollerPanelControl");
                // German, Lilliput GK7000-Press, two devices, connect at start
                foreach (int choice in new int[] { 2, 3, 1, 1 })
                {
                    roller.Rollers[0].SelectedIndex = choice;
                    Call(form, "imageButtonNext_Click");
                }
                Call(form, "imageButtonStop_Click");
            }
            clControlFunction s = Settings();
            Assert.Equal("2", s.Language);
            Assert.Equal("3", s.PanelType);
            Assert.Equal("2", s.NBDevice);
            Assert.Equal("Enabled", s.AutoConnect);
        }

        [Fact]
        public void EachSatelliteHoldsEveryKeyAndFrancaisInTheWizardGivesItsNextStepInFrench()
        {
            Assembly program = typeof(FormFirstDeviceSetting).Assembly;
            System.Resources.ResourceManager strings = new System.Resources.ResourceManager("SELDAVIK.EASYMonitor.Strings", program);
            List<string> missing = new List<string>();
            foreach (string culture in new[] { "fr", "de", "cs" })
            {
                // the satellite's own set, without the fallback to English
                System.Resources.ResourceSet own = strings.GetResourceSet(new CultureInfo(culture), true, false);
                foreach (DictionaryEntry entry in strings.GetResourceSet(CultureInfo.InvariantCulture, true, false))
                    if (own == null || own.GetString((string)entry.Key) == null)
                        missing.Add(culture + ": " + entry.Key);
            }
            Assert.Empty(missing);

            File.Delete(clControlXML.DefaultFile);
            ResourceManager.Instance.CallingAssembly = program;
            using (FormFirstDeviceSetting form = new FormFirstDeviceSetting())
            {
                Field<Renvaren.UIElements.Controls.UIRollerPanelControl>(form, "uiRollerPanelControl").Rollers[0].SelectedIndex = 1;
                Call(form, "imageButtonNext_Click");
                Assert.Equal("Type de panneau", Field<Control>(form, "uiAnimatedLabelControl").Text);
            }
        }

        [Fact]
        public void OverviewConnectsDeviceOneAtStartAndItsTimerFillsSlotOne()
        {
            clControlFunction s = new clControlFunction();
            s.Language = "0";
            s.NBDevice = "2";
            s.IPAddress1 = "127.0.0.1";
            s.AutoConnect1 = "1";
            s.IPAddress2 = "127.0.0.2";
            new clControlXML().SaveSetting("", s);
            ResourceManager.Instance.CallingAssembly = typeof(FormMultiConnection).Assembly;

            FormMultiConnection form = new FormMultiConnection();
            try
            {
                form.Show();
                MP85 device1 = Field<MP85>(form, "mDevice1");
                Assert.True(device1.IsConnected);

                Call(form, "timerUpdateDevice_Tick");
                Assert.Equal(device1.Name.Trim(), Field<Control>(form, "labelDevice1Name").Text);
                Assert.NotEqual("", Field<Control>(form, "labelSampleX1").Text);
                Assert.NotEqual("", Field<Control>(form, "labelSampleY1").Text);
                Assert.NotEqual("", Field<Control>(form, "labelProcess1Number").Text);
                Assert.Contains(Field<Control>(form, "labelResult1").Text, new[] { "RUNNING", "OK", "NOK" });

                Call(form, "timerUpdateDevice_Tick");
                Assert.False(Field<MP85>(form, "mDevice2").IsConnected);
                Assert.Equal(ResourceManager.Instance.GetString("no_device"), Field<Control>(form, "labelDevice2Name").Text);
                Assert.Equal(ResourceManager.Instance.GetString("btnConnectMulti"), Field<Control>(form, "btn2Connect").Text);
            }
            finally
            {
                Field<Form>(form, "mDlgSplashScreenMulti").Dispose();
                form.Close();
                form.Dispose();
            }
        }
    }
}
