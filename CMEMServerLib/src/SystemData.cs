using System;
using System.Diagnostics;
using System.Threading;

namespace CMEMServerLib
{
    /// <summary>
    /// Readings of this machine's processor and memory use, for SystemInfoRequestEx.
    /// </summary>
    public class SystemData
    {
        /// <summary>
        /// Processor use over all cores, in percent, sampled over half a second.
        /// </summary>
        public int GetCPUUsagePercentage()
        {
            using (PerformanceCounter counter = new PerformanceCounter("Processor", "% Processor Time", "_Total"))
            {
                // The first sample of a rate counter is always 0.
                counter.NextValue();
                Thread.Sleep(500);
                return Convert.ToInt32(counter.NextValue());
            }
        }

        /// <summary>
        /// Physical memory in use, in percent.
        /// </summary>
        public int GetUsedMemoryPercentage()
        {
            Microsoft.VisualBasic.Devices.ComputerInfo info = new Microsoft.VisualBasic.Devices.ComputerInfo();
            return Convert.ToInt32(100.0 * (info.TotalPhysicalMemory - info.AvailablePhysicalMemory) / info.TotalPhysicalMemory);
        }
    }
}
