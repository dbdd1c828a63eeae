using System;
using PrineRo.Common.Global;

namespace PrineRo.Common.Helpers
{
    /// <summary>
    /// Identity of the machine the program runs on.
    /// </summary>
    public static class DesktopHelper
    {
        public static string MachineName
        {
            get { return Environment.MachineName; }
        }

        /// <summary>
        /// Windows client versions by their kernel version, macOS as OSX; anything else is not
        /// supported.
        /// </summary>
        public static SystemType SystemType
        {
            get
            {
                var os = Environment.OSVersion;
                if (os.Platform == PlatformID.MacOSX)
                {
                    return SystemType.OSX;
                }
                if (os.Platform != PlatformID.Win32NT)
                {
                    return SystemType.NotSupported;
                }
                if (os.Version.Major >= 10)
                {
                    return SystemType.Windows10;
                }
                switch (os.Version.Minor)
                {
                    case 1:
                        return SystemType.Windows7;
                    case 2:
                        return SystemType.Windows8;
                    case 3:
                        return SystemType.Windows8_1;
                    default:
                        return SystemType.NotSupported;
                }
            }
        }

        /// <summary>
        /// The MAC address of the preferred network interface, or null when there is none.
        /// </summary>
        public static string GetMachineCode()
        {
            return NetworkHelper.GetMACAddress()?.ToString();
        }
    }
}
