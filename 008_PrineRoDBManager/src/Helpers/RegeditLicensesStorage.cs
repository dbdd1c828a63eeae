using System;
using System.Collections.Concurrent;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using Calvanix.Models.Models.Activation;

namespace PrineRo.DB.Manager.Helpers
{
    /// <summary>
    /// Registers license ids as value names in the shared registry key. The value data is always
    /// empty.
    /// </summary>
    internal static class RegeditLicensesStorage
    {
        /// <summary>
        /// An in-memory cache that is filled only by LoadLicenses. Add writes to the registry
        /// without updating it.
        /// </summary>
        public static ConcurrentDictionary<Guid, string> licenses = new ConcurrentDictionary<Guid, string>();
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        public static void LoadLicenses()
        {
            Microsoft.Win32.RegistryKey registryKey = null;
            try
            {
                registryKey = DBRegeditStorage.Load();
                var names = registryKey?.GetValueNames();
                if (names == null) return;
                names.ForEach(e =>
                {
                    try
                    {
                        // Value names that are not GUIDs, such as DB_KEY_SETUP, are skipped.
                        // TryAdd ignores duplicates.
                        if (Guid.TryParse(e, out var id))
                        {
                            licenses?.TryAdd(id, "");
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
               });
                registryKey?.Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Could not load REGEDIT STORAGE");
            }
            finally
            {
                registryKey?.Close();
            }
        }

        public static void Add(LicenseTokenInfo licenseToken)
        {
            Microsoft.Win32.RegistryKey registryKey = null;
            try
            {
                registryKey = DBRegeditStorage.Load();
                registryKey?.SetValue($"{licenseToken.Id}", "", Microsoft.Win32.RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Could not add id to REGEDIT STORAGE");
            }
            finally
            {
                registryKey?.Close();
            }
        }

        /// <summary>
        /// Checks only the cache loaded earlier, so ids added since the last LoadLicenses call are
        /// not found.
        /// </summary>
        public static bool IsExists(LicenseTokenInfo licenseToken)
        {
            try
            {
                if (licenseToken == null) return false;
                return licenses?.ContainsKey(licenseToken.Id) ?? false;
            }
            catch (Exception)
            {
                // ignored
            }

            return false;
        }

        public static bool IsAlive(LicenseTokenInfo licenseToken)
        {
            try
            {
                if (licenseToken == null) return false;
                // A license is alive only if it is registered and has not been marked removed.
                return IsExists(licenseToken) && !licenseToken.IsRemoved;
            }
            catch (Exception)
            {
                // ignored
            }

            return false;
        }
    }
}
