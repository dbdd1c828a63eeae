using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Models.Web.Platform;
using PrineRo.Entities.Enums;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.EnvironmentWorkers
{
    /// <summary>
    /// Splits an old cloud-grid platform label held in "Version" into an OS "Name" and a structured
    /// version object.
    /// </summary>
    internal class EnvironmentUpgradeWorkerV218 : IUpgradeWorker
    {
        public EnvironmentUpgradeWorkerV218()
        {
            Version = new Version("2.18");
        }

        public Version Version { get; }

        public void Upgrade(JToken rootToken)
        {
            // New $id values start after the highest one in the whole document; throws if none
            // exists or one is not numeric.
            var maxId = GetPropertyValue(rootToken, "$id").Select(c => long.Parse(c.ToString())).Max();
            var environment = rootToken["Environment"];
            // Without a top-level "Environment", each run item's environment is upgraded; if there
            // are none, the root itself is treated as the environment.
            if (environment == null)
            {
                var runItems = rootToken["AutomationRunItems"] as JArray;
                if (runItems != null && runItems.Count > 0)
                {
                    foreach (var item in runItems)
                    {
                        UpgradeEnvironment(item["Environment"], ref maxId);
                    }
                    return;
                }
            }
            
            UpgradeEnvironment(environment ?? rootToken, ref maxId);
        }

        public static void UpgradeEnvironment(JToken rootToken, ref long maxId)
        {
            var environmentConnectionTypeToken = rootToken?["ConnectionType"];
            if (environmentConnectionTypeToken == null)
            {
                return;
            }
            // An unparsable connection type leaves the enum's default value, which is not upgraded
            // unless that default is SauceLabs.
            Enum.TryParse(environmentConnectionTypeToken.ToString(), out EnvironmentConnectionType environmentConnectionType);
            
            if (environmentConnectionType == EnvironmentConnectionType.SauceLabs)
            {
                var webPlatform = rootToken["SeleniumPlatform"];
                if (webPlatform == null)
                {
                    return;
                }

                var platformNameToken = webPlatform["Name"];
                var platformVersionToken = webPlatform["Version"];
                // Only the old shape is converted: no "Name" yet and a "Version" present. An
                // already upgraded platform is skipped, so the upgrade can run again safely.
                if (platformNameToken != null || platformVersionToken == null)
                {
                    return;
                }

                GetSauceLabsPlatformName(platformVersionToken.ToString(), out var seleniumGridVersion, out var platformName);
                // The version object gets its own fresh $id, e.g. 57 becomes 58.
                maxId++;
                webPlatform["Version"] = new JObject
                                         {
                                             { "$id", maxId.ToString()},
                                             {"Name", seleniumGridVersion.Name },
                                             {"Number", seleniumGridVersion.Number },
                                         };
                (webPlatform as JObject)?.Add("Name", platformName);
                
            }
        }

        /// <summary>
        /// Maps an old label to OS name and version, e.g. "Yosemite 10.10" becomes "OS X" with
        /// Number "10.10" and Name "Yosemite". An empty label maps to Linux; an unknown one falls
        /// back to Windows "10".
        /// </summary>
        private static void GetSauceLabsPlatformName(string oldVersion, out SeleniumGridVersion seleniumGridVersion, out string platformName)
        {
            switch (oldVersion)
            {
                case "10":
                case "8.1":
                case "8":
                case "7":
                case "XP":
                {
                    seleniumGridVersion = new SeleniumGridVersion(oldVersion);
                    platformName = "Windows";
                    break;
                }
                case "Sierra 10.12":
                {
                    seleniumGridVersion = new SeleniumGridVersion {Number = "10.12", Name = "Sierra"};
                    platformName = "macOS";
                    break;
                }
                case "El Capitan 10.11":
                {
                    seleniumGridVersion = new SeleniumGridVersion {Number = "10.11", Name = "El Capitan"};
                    platformName = "OS X";
                    break;
                }
                case "Yosemite 10.10":
                {
                    seleniumGridVersion = new SeleniumGridVersion {Number = "10.10", Name = "Yosemite"};
                    platformName = "OS X";
                    break;
                }
                case "Mavericks 10.9":
                {
                    seleniumGridVersion = new SeleniumGridVersion {Number = "10.9", Name = "Mavericks"};
                    platformName = "OS X";
                    break;
                }
                case "Mountain Lion 10.8":
                {
                    seleniumGridVersion = new SeleniumGridVersion {Number = "10.8", Name = "Mountain Lion"};
                    platformName = "OS X";
                    break;
                }
                case "":
                {
                    seleniumGridVersion = new SeleniumGridVersion {Number = "", Name = ""};
                    platformName = "Linux";
                    break;
                }
                default:
                {
                    seleniumGridVersion = new SeleniumGridVersion("10");
                    platformName = "Windows";
                    break;
                }
            }
        }
        
        /// <summary>
        /// Collects the values of every property with this name at any depth; values that are not
        /// JValue become null.
        /// </summary>
        protected static IEnumerable<object> GetPropertyValue(JToken rootToken, string property)
        {
            return rootToken.SelectTokens("$.." + property).Select(c => (c as JValue)?.Value);
        }
        
    }

}
