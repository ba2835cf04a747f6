namespace Autorun
{
    static class FlashDiskLauncher
    {
        static void Main()
        {
            System.Diagnostics.Process myNewProcess = new System.Diagnostics.Process();

            try
            {
                myNewProcess.StartInfo.FileName = @"\Flash Disk\EasyMonitorCE\SELDAVIK.EasyMonitor.exe";
                myNewProcess.StartInfo.WorkingDirectory = @"\Flash Disk\EasyMonitorCE";
                myNewProcess.Start();
            }
            catch { }
        }
    }
}
