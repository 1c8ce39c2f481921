using System;

using Microsoft.Win32;

namespace SystemSizingControl
{
    public enum OS
    {
        // Defines OS-specific control sizing
        notSupported,
        coreStandard,
        WindowsXP,
        WinXP64,
        WinVista,
        Windows7,
        Windows8,
        Windows81,
        Windows10
    }

    // Defines different levels of computer performance, 
    // based on RAM and CPU measurements
    public enum PCLevel
    {
        /// <summary>
        /// Order matters where levels are compared numerically.
        /// </summary>
        attended,
        attendedPlus,
        attendedPlusPlus,
        /// <summary>
        /// realTimePlus (unknown) is set to 4 explicitly, leaving 3 unassigned, so casts from stored numbers must
        /// account for the gap.
        /// </summary>
        realTimePlus=4
    }

    public enum Mem
    {   // These enums represent large, medium and small quantities of RAM.
        Large,
        Medium,
        Small,
        Unknown // unknown system memory
    }

    public enum MenuStateAction
    {
        get,
        set
    }

    public enum ControlSizesAction
    {
        GET,
        SET,
        Standard,
        SizeToDetailSize
    }


    public enum CPUSpeed
    {
        // These enums represent slow, medium and fast CPU speeds.
        Slow,
        Medium,
        Fast,
        Unknown  // unknown system CPU speed
    }

    public class HardwareHelpers
    {
        private static uint? maxCpuSpeed = null;

        public static uint MaxCpuSpeed
        {
            get
            {
                // The first read goes to the registry and the result is cached for the process;
                // later calls never touch the registry again. Two threads reading at once may both
                // query it.
                if (!maxCpuSpeed.HasValue)
                    return (uint)(maxCpuSpeed = GetMaxCpuSpeed());
                
                return maxCpuSpeed.Value;
            }
        }

        private static uint GetMaxCpuSpeed()
        {
            RegistryKey localMachine = Registry.LocalMachine;
            string path = "HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0";
            RegistryKey processorKey = localMachine.OpenSubKey(path, false);
            // Only processor 0 is read, so the value describes the first core; its "~MHz" value is
            // the number of megahertz, e.g. 3400 for a 3.4 GHz part.
            String mhz = processorKey.GetValue("~MHz").ToString();
            String name = (string)processorKey.GetValue("ProcessorNameString");
            processorKey.Close();
            localMachine.Close();
            Console.WriteLine("{0} MHz for {1}", mhz, name);
            return Convert.ToUInt32(mhz);
        }
    }
}
