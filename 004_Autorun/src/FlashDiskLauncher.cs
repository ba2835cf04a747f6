namespace Autorun
{
    static class FlashDiskLauncher
    {
        static void Main()
        {
            System.Diagnostics.Process myNewProcess = new System.Diagnostics.Process();

            try
            {
                // the full path: under Mono, a path that starts with a backslash gave the monitor a
                // location below its working folder, where it looked for its own files
                myNewProcess.StartInfo.FileName = System.IO.Path.GetFullPath(@"\Flash Disk\EasyMonitorCE\SELDAVIK.EasyMonitor.exe");
                myNewProcess.StartInfo.WorkingDirectory = @"\Flash Disk\EasyMonitorCE";
                myNewProcess.Start();
            }
            catch { }
        }
    }
}
