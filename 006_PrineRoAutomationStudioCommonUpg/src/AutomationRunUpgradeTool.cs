using PrineRo.Common.Global.Logging;
using PrineRo.Models.Models.AutomationRuns;
using PrineRo.Entities.AutomationRuns;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools
{
    /// <summary>
    /// Reads an automation run file into run items, copying the run-level fields onto each item.
    /// </summary>
    public static class AutomationRunUpgradeTool
    {
        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        public static IEnumerable<AutomationRunItemM> Upgrade(string filePath)
        {
            JObject jObject = JObject.Parse(File.ReadAllText(filePath));
            List<JToken> runItemTokens = jObject.SelectTokens("$.AutomationRunItems[*]").ToList();

            // A file with no items returns an empty array without reading the run-level fields.
            if (runItemTokens.Count <= 0)
            {
                return new AutomationRunItemM[0];
            }

            Guid runId;
            Guid scheduleId;
            string scheduleTitle;
            Guid projectId;
            RunTypeEnum runType;
            List<AutomationRunItemM> items = new List<AutomationRunItemM>();
            try
            {
                runId = (Guid)jObject.SelectToken("$.Id");
                // A missing ScheduleId or ScheduleTitle falls back to Guid.Empty or an empty
                // string, while a missing Id or ProjectId throws.
                scheduleId = (Guid)(jObject.SelectToken("$.ScheduleId") ?? Guid.Empty);
                scheduleTitle = jObject.SelectToken("$.ScheduleTitle")?.Value<string>() ?? String.Empty;
                projectId = (Guid)jObject.SelectToken("$.ProjectId");
                string runTypeString = jObject.SelectToken("$.RunType")?.Value<string>();
                // A missing RunType maps to the enum's zero value; an unknown name throws and
                // drops the whole file.
                runType = runTypeString == null ? 0 : (RunTypeEnum)Enum.Parse(typeof(RunTypeEnum), runTypeString);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Failed upgarde AutomationRun '{filePath}'.");
                // A bad run-level field returns the still-empty list, so no items are produced.
                return items;
            }

            foreach (var item in runItemTokens)
            {
                try
                {
                    AutomationRunItemM runItem = item.ToObject<AutomationRunItemM>();
                    runItem.AutomationRunId = runId;
                    runItem.ScheduleId = scheduleId;
                    runItem.ScheduleTitle = scheduleTitle;
                    runItem.ProjectId = projectId;
                    runItem.RunType = runType;
                    items.Add(runItem);
                }
                catch (Exception e)
                {
                    // A single bad item is logged and skipped; the rest are still returned.
                    Logger.Error(e, $"Failed upgarde AutomationRunItem in '{filePath}'.");
                }
            }
            return items;
        }
    }
}
