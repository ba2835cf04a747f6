/*
 * Stand-ins for OpenNETCF.WindowsCE.MemoryManagement and PowerManagement. MemoryLoad is the
 * percentage of this machine's physical memory in use (from /proc/meminfo on Linux). SoftReset
 * would reboot the device; this machine is not rebooted: the request is logged on stderr.
 */
using System;
using System.IO;

namespace OpenNETCF.WindowsCE
{
    public static class MemoryManagement
    {
        /// <summary>
        /// Physical memory in use, 0 to 100 percent.
        /// </summary>
        public static int MemoryLoad
        {
            get
            {
                long total = 0, available = -1, free = 0, buffers = 0, cached = 0;
                foreach (string line in File.ReadAllLines("/proc/meminfo"))
                {
                    string[] parts = line.Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length < 2)
                        continue;
                    long kb = long.Parse(parts[1]);
                    switch (parts[0])
                    {
                        case "MemTotal": total = kb; break;
                        case "MemAvailable": available = kb; break;
                        case "MemFree": free = kb; break;
                        case "Buffers": buffers = kb; break;
                        case "Cached": cached = kb; break;
                    }
                }
                if (available < 0)
                    available = free + buffers + cached;
                if (total <= 0)
                    return 0;
                return (int)((total - available) * 100 / total);
            }
        }
    }

    public static class PowerManagement
    {
        public static void SoftReset()
        {
            Console.Error.WriteLine(DateTime.Now.ToString("s") + " SoftReset requested: the device would reboot now; this machine is not rebooted.");
        }
    }
}
