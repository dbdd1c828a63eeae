using System;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools
{
    /// <summary>
    /// Upgrades a saved JSON document in place to the format of Version.
    /// </summary>
    public interface IUpgradeWorker
    {
        Version Version { get; }
        void Upgrade(JToken rootToken);
    }
}
