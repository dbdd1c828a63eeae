using System;
using PrineRo.Common.Global.Logging;
using Microsoft.Win32;

namespace PrineRo.DB.Manager.Helpers
{
    /// <summary>
    /// Opens the shared machine-wide registry key under LocalMachine. Callers own the returned key
    /// and must close it.
    /// </summary>
    internal static class DBRegeditStorage
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();
        public static string PersonalRegeditKey = @"SOFTWARE\CALVANIX";

        public static void Init()
        {
           Load()?.Close();
        }

        public static RegistryKey Load()
        {
            RegistryKey registryKey = null;
            try
            {
                // The view is chosen by OS bitness, not process bitness, so 32-bit and 64-bit
                // processes on the same machine read the same key.
                var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, (Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32));
                // Opens the key writable because callers store values in it.
                var subKey = baseKey?.OpenSubKey(PersonalRegeditKey, true);
                if (subKey == null)
                {
                    subKey = baseKey?.CreateSubKey(PersonalRegeditKey);
                }
                registryKey = subKey;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Could not open or create REGEDIT DB STORAGE");
                // A second attempt in case the first failure came from opening. The result may
                // still be null, so callers must handle null.
                try
                {
                    registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, (Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))?.CreateSubKey(PersonalRegeditKey);
                }
                catch (Exception e)
                {
                    logger.Error(e, "Could not create REGEDIT DB STORAGE");
                }
            }

            return registryKey;
        }
    }
}
