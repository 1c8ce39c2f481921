using System;
using Microsoft.VisualBasic.Devices;

namespace SystemSizingControl
{
    /// <summary>
    /// Rates this computer from its RAM, CPU speed and Windows version. FormNav uses PCL and OS
    /// to warn before large multi-module runs.
    /// </summary>
    public sealed class SysLevel : IDisposable
    {
        public PCLevel PCL { get; private set; } = PCLevel.realTimePlus;
        public OS OS { get; private set; } = OS.notSupported;

        public void GetSystemLevel()
        {
            Mem mem = Mem.Unknown;
            CPUSpeed cpu = CPUSpeed.Unknown;
            try
            {
                ulong mb = new ComputerInfo().TotalPhysicalMemory / (1024 * 1024);
                mem = mb >= 4096 ? Mem.Large : mb >= 2048 ? Mem.Medium : Mem.Small;
            }
            catch { }
            try
            {
                uint mhz = HardwareHelpers.MaxCpuSpeed;
                cpu = mhz >= 2500 ? CPUSpeed.Fast : mhz >= 1500 ? CPUSpeed.Medium : CPUSpeed.Slow;
            }
            catch { }
            // An unmeasured RAM or CPU gives realTimePlus, where the caller goes by the OS;
            // otherwise the weaker of the two sets the level.
            if (mem == Mem.Unknown || cpu == CPUSpeed.Unknown) PCL = PCLevel.realTimePlus;
            else if (mem == Mem.Small || cpu == CPUSpeed.Slow) PCL = PCLevel.attended;
            else if (mem == Mem.Medium || cpu == CPUSpeed.Medium) PCL = PCLevel.attendedPlus;
            else PCL = PCLevel.attendedPlusPlus;

            Version v = Environment.OSVersion.Version;
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || v.Major < 5) OS = OS.notSupported;
            else if (v.Major == 5) OS = v.Minor == 0 ? OS.coreStandard : v.Minor == 1 ? OS.WindowsXP : OS.WinXP64;
            else if (v.Major == 6) OS = v.Minor == 0 ? OS.WinVista : v.Minor == 1 ? OS.Windows7 : v.Minor == 2 ? OS.Windows8 : OS.Windows81;
            else OS = OS.Windows10;
        }

        public void Dispose()
        {
        }
    }
}
