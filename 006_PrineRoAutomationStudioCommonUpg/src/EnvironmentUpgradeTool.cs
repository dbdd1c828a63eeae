using PrineRo.Common.Helpers;
using PrineRo.AutomationStudio.Common.UpgradeTools.EnvironmentWorkers;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;

namespace PrineRo.AutomationStudio.Common.UpgradeTools
{
    /// <summary>
    /// Upgrades environment settings files; always attempts an upgrade whenever the file exists.
    /// </summary>
    public class EnvironmentUpgradeTool : BaseUpgradeTool
    {
        protected override JObject LoadJobject(string filePath)
        {
            if (!File.Exists(filePath))
            {
                // A missing file returns null, which the base class treats as nothing to upgrade.
                return null;
            }

            return JObject.Parse(File.ReadAllText(filePath));
        }

        protected override void SaveJobject(JObject jObject, string filePath)
        {
            DiskHelper.Write(jObject.ToString(), filePath);
        }

        protected override IEnumerable<IUpgradeWorker> GetWorkers()
        {
            return new List<IUpgradeWorker>
                   {
                       new EnvironmentUpgradeWorkerV218(),
                   };
        }

        protected override bool ValidateObject<TModel>(JObject jObject)
        {
            try
            {
                // No model check is made here, so every upgraded environment object is saved.
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Environment json cannot be restored after upgrade.");
                return false;
            }
        }

        protected override void UpdateVersion()
        {
        }

        protected override bool ShouldBeUpgraded()
        {
            return true;
        }
    }
}
