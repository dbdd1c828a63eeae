using PrineRo.Common.Helpers;
using System;
using System.Linq;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using Calvanix.Common.Helpers;
using Microsoft.Win32;

namespace PrineRo.DB.Manager.Helpers
{
    /// <summary>
    /// Holds the database access key. It is stored encrypted under DB_KEY_SETUP in the registry and
    /// generated on first use.
    /// </summary>
    public static class RegeditDBAccess
    {
        private static readonly ILog logger;
        private static string newValueName = "DB_KEY_SETUP";
        private static int defaultAccessKeyLenght = 16;

        static RegeditDBAccess()
        {
            logger = AppLogger.GetForCurrentClass();
            // Key is set to empty first so it has a defined value while Load runs.
            Key = "";
            // Any failure inside Load leaves Key as "" rather than throwing from the type
            // initializer.
            Key = Load();
        }

        public static string Key = "";

        private static string Load()
        {
            var key = "";
            RegistryKey registryKey = null;
            try
            {
                registryKey = DBRegeditStorage.Load();
                key = LoadNewAccessKey(registryKey) ?? "";
                // Only a missing or empty stored value causes a new 16-character key to be
                // generated and saved.
                if (key.IsNullOrWhiteSpace() && registryKey != null && (registryKey.GetValue(newValueName)?.ToString()).IsNullOrWhiteSpace())
                {
                    key = PasswordGenerator.Generate(defaultAccessKeyLenght, true, true, true, false);
                    Set(key);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Could not set REGEDIT DB access token");
            }
            finally
            {
                registryKey?.Close();
                // The registry key is opened again inside Set, so this handle is released
                // independently of that one.
                registryKey?.Dispose();
            }

            return key;
        }

        private static string LoadNewAccessKey(RegistryKey registryKey)
        {
            // A failed decrypt or registry read yields the fallback result rather than throwing.
            return TaskHelper.ExecutionSafe(() =>
            {
                if (registryKey?.GetValueNames().Any(e => e.Equals(newValueName)) == true)
                {
                    var key = registryKey.GetValue(newValueName)?.ToString();
                    if (key.NotIsNullOrWhiteSpace())
                    {
                        return Crypto.Decrypt(key);
                    }
                }

                return "";
            }, "Could not get new REGEDIT DB access token");
        }

        private static void Set(RegistryKey registryKey, string pass)
        {
            registryKey?.SetValue(newValueName, Crypto.Encrypt(pass), RegistryValueKind.String);
        }

        public static void Set(string pass)
        {
            RegistryKey registryKey = null;
            try
            {
                registryKey = DBRegeditStorage.Load();
                Set(registryKey, pass);
                // Key is updated only after the write succeeds, so the cached value and the
                // registry value stay in step.
                Key = pass;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Could not set REGEDIT DB access token");
            }
            finally
            {
                registryKey?.Close();
            }
        }
    }
}
