/* Tests of 004_Autorun: the launcher starts the monitor program from the flash disk. */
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
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(info))
            {
                Assert.True(p.WaitForExit(30000));
                return p.ExitCode;
            }
        }

        [Fact]
        public void LauncherStartsTheMonitorOnTheFlashDisk()
        {
            bool created = !Directory.Exists(TargetFolder);
            string target = Path.Combine(TargetFolder, "SELDAVIK.EasyMonitor.exe");
            string mark = Path.Combine(Path.GetTempPath(), "autorun-mark-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(TargetFolder);
            File.WriteAllText(target, "#!/bin/sh\ntouch '" + mark + "'\n");
            Process.Start("chmod", "+x \"" + target + "\"").WaitForExit();
            try
            {
                Assert.Equal(0, RunLauncher());
                DateTime until = DateTime.Now.AddSeconds(10);
                while (!File.Exists(mark) && DateTime.Now < until)
                    System.Threading.Thread.Sleep(100);
                Assert.True(File.Exists(mark));
            }
            finally
            {
                File.Delete(target);
                File.Delete(mark);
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
