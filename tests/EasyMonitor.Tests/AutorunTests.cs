/* Tests of 004_Autorun: the launcher starts the monitor program from the flash disk, from any folder. */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace EasyMonitor.Tests
{
    public class AutorunTests
    {
        const string TargetFolder = "/Flash Disk/EasyMonitorCE";
        static readonly string Launcher = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Autorun.exe");

        static int RunLauncher()
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Launcher + "\"");
            info.UseShellExecute = false;
            info.WorkingDirectory = Path.GetTempPath(); // not the monitor's folder
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(info))
            {
                Assert.True(p.WaitForExit(30000));
                return p.ExitCode;
            }
        }

        /* The monitor that the launcher started, found by the path it was given (its full path). */
        static Process Monitor()
        {
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                try
                {
                    if (File.ReadAllText(dir + "/cmdline").Contains(TargetFolder + "/SELDAVIK.EasyMonitor.exe"))
                        return Process.GetProcessById(int.Parse(Path.GetFileName(dir)));
                }
                catch (Exception) { }
            }
            return null;
        }

        [Fact]
        public void LauncherStartsTheMonitorOnTheFlashDiskWithItsSettings()
        {
            bool created = !Directory.Exists(TargetFolder);
            // the monitor's output folder: tests/EasyMonitor.Tests/bin/... becomes 010_SELDAVIKEASYMonitor/bin/...
            string monitor = AppDomain.CurrentDomain.BaseDirectory.Replace(Path.Combine("tests", "EasyMonitor.Tests"), "010_SELDAVIKEASYMonitor");
            Directory.CreateDirectory(TargetFolder);
            Process.Start("cp", "-r \"" + Path.Combine(monitor, ".") + "\" \"" + TargetFolder + "\"").WaitForExit();
            // set up but with no device count: the overview (not the wizard) writes "1" into them
            string settings = Path.Combine(TargetFolder, "EasyMonitor.xml");
            File.WriteAllText(settings, "<Settings><Language>0</Language><PanelType>1</PanelType></Settings>");
            Process started = null;
            try
            {
                Assert.Equal(0, RunLauncher());
                System.Threading.Thread.Sleep(5000);
                started = Monitor();
                Assert.NotNull(started); // one that misses the libraries beside it has ended by now
                for (int i = 0; i < 100 && !File.ReadAllText(settings).Contains("<NBDevice>1</NBDevice>"); i++)
                    System.Threading.Thread.Sleep(200);
                Assert.Contains("<NBDevice>1</NBDevice>", File.ReadAllText(settings));
            }
            finally
            {
                if (started != null) started.Kill();
                if (created) Directory.Delete(TargetFolder, true);
            }
        }

        [Fact]
        public void MissingTargetEndsTheLauncherQuietly()
        {
            if (File.Exists(Path.Combine(TargetFolder, "SELDAVIK.EasyMonitor.exe")))
                return;
            Assert.Equal(0, RunLauncher());
        }
    }
}
