using PrineRo.Common.Extensions;
using PrineRo.Common.Helpers;
using PrineRo.Models.Versioning;
using PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools
{
    /// <summary>
    /// Upgrades flowchart files by running only the workers newer than the file's version.
    /// </summary>
    public class FlowchartUpgradeTool : BaseUpgradeTool
    {
        public static bool IsUpdateVersionNumber = true;
        private JToken flowChart;
        private Version fileVersion = new Version();
        protected override void UpdateVersion()
        {           
            // Takes only the flowchart's own Version, never a nested one.
            var versionElement = flowChart.SelectToken("Version");
            if (versionElement == null)
            {
                // Adds Version as the first property; this assumes the flowchart has at least one
                // property.
                flowChart.First.AddBeforeSelf(new JProperty("Version", FlowchartVersion.CurrentString));
            }
            else
            {
                if (versionElement is JValue jValue)
                {
                    jValue.Value = FlowchartVersion.CurrentString;
                }
            }
        }

        protected override void SaveJobject(JObject jObject, string filePath)
        {
            DiskHelper.Write(jObject.ToString(), filePath);
        }

        protected override bool ValidateObject<TModel>(JObject jObject)
        {
            try
            {
                // Validates only the flowchart part, not the whole file object.
                JsonHelper.Deserialize<TModel>(flowChart.ToString());
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Flowchart json cannot be restored after upgrade.");
                return false;
            }
        }

        protected override IEnumerable<IUpgradeWorker> GetWorkers()
        {
            var workers = new List<IUpgradeWorker>
                          {
                              new FlowchartUpgradeWorkerV001(),
                              new FlowchartUpgradeWorkerV201(),
                              new FlowchartUpgradeWorkerV202(),
                              new FlowchartUpgradeWorkerV203(),
                              new FlowchartUpgradeWorkerV204(),
                              new FlowchartUpgradeWorkerV205(),
                              new FlowchartUpgradeWorkerV206(),
                              new FlowchartUpgradeWorkerV207(),
                              new FlowchartUpgradeWorkerV208(),
                              new FlowchartUpgradeWorkerV209(),
                              new FlowchartUpgradeWorkerV210(),
                              new FlowchartUpgradeWorkerV211(),
                              new FlowchartUpgradeWorkerV212(),
                              new FlowchartUpgradeWorkerV213(),
                              new FlowchartUpgradeWorkerV214(),
                              new FlowchartUpgradeWorkerV215(),
                              new FlowchartUpgradeWorkerV216(),
                              new FlowchartUpgradeWorkerV217(),
                              new FlowchartUpgradeWorkerV218(),
                              new FlowchartUpgradeWorkerV219(),
                              new FlowchartUpgradeWorkerV220(),
                              new FlowchartUpgradeWorkerV221(),
                              new FlowchartUpgradeWorkerV222(),
                              new FlowchartUpgradeWorkerV223(),
                              new FlowchartUpgradeWorkerV224(),
                              new FlowchartUpgradeWorkerV225(),
                              new FlowchartUpgradeWorkerV226(),
                              new FlowchartUpgradeWorkerV227(),
                              new FlowchartUpgradeWorkerV228(),
                              new FlowchartUpgradeWorkerV229(),
                          }.Where(c => c.Version > fileVersion);
            // Workers run in ascending version order whatever order the list is written in; a file
            // at 2.10 gets only the workers above 2.10.
            return workers.OrderBy(c => c.Version).ToList();
        }

        protected override JObject LoadJobject(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }

            string json = File.ReadAllText(filePath);
            if (json.IsNullOrWhiteSpace())
            {
                return null;
            }

            var root = JObject.Parse(json);
            // The version must be read here, before GetWorkers, because it picks which workers
            // run.
            fileVersion = ParseVersion(root.SelectTokens($"$..Flowchart").FirstOrDefault()?.SelectToken("Version")?.Value<string>());

            // flowChart is the first Flowchart found at any depth; if there is none,
            // ShouldBeUpgraded stops the upgrade.
            flowChart = root.SelectTokens($"$..Flowchart").FirstOrDefault();
            return root;
        }

        private Version ParseVersion(string version)
        {
            if (version.IsNullOrWhiteSpace())
            {
                // An empty or unparsable version counts as 0.0, so every worker runs.
                return new Version("0.0");
            }

            if (!Version.TryParse(version, out Version parsedVersion))
            {
                return new Version("0.0");
            }

            return parsedVersion;
        }

        protected override bool ShouldBeUpgraded()
        {
            // A file already at or above the current version is left unchanged.
            return flowChart != null && fileVersion < FlowchartVersion.Current;
        }
    }
}
