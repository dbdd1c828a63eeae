using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrineRo.Common.Global.Logging;
using PrineRo.AutomationStudio.Common.UpgradeTools;
using PrineRo.Models.Models.AutomationRuns;
using Newtonsoft.Json.Linq;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    /// <summary>
    /// Turns the automation run file at a path into run items, stamping each item with the
    /// run-level fields read from the file header.
    /// </summary>
    internal static class AutomationRunUpgradeTool
    {
        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        public static IEnumerable<AutomationRunItemM> Upgrade(string filePath)
        {
            // The upgrade runs on the file path first and the read below comes after it, so that
            // order must stay.
            var tool = new FlowchartUpgradeTool();
            tool.Upgrade<AutomationRunItemM>(filePath);

            var jObject = JObject.Parse(File.ReadAllText(filePath));

            var elements = jObject.SelectTokens("$.AutomationRunItems[*]").ToList();
            // With no items, an empty array is returned and the header fields are never read.
            if (elements.Count <= 0)
                return new AutomationRunItemM[0];

            Guid automationRunId;
            Guid scheduleId;
            string scheduleTitle;
            Guid projectId;
            RunTypeEnum runType;
            var automationRunItems = new List<AutomationRunItemM>();
            // Id and ProjectId are required: if either is missing the cast throws, the whole file
            // is logged and an empty list is returned. A missing ScheduleId becomes Guid.Empty, a
            // missing ScheduleTitle becomes an empty string, and a missing RunType becomes
            // Automation. A RunType name that does not match the enum makes Enum.Parse throw.
            try
            {
                automationRunId = (Guid)jObject.SelectToken("$.Id");
                scheduleId = (Guid?)jObject.SelectToken("$.ScheduleId") ?? Guid.Empty;
                scheduleTitle = jObject.SelectToken("$.ScheduleTitle")?.Value<string>() ?? string.Empty;
                projectId = (Guid)jObject.SelectToken("$.ProjectId");
                var rt = jObject.SelectToken("$.RunType")?.Value<string>();
                runType = rt == null ? RunTypeEnum.Automation : (RunTypeEnum)Enum.Parse(typeof(RunTypeEnum), rt);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Failed upgarde AutomationRun '{filePath}'.");
                return automationRunItems;
            }

            foreach (var file in elements)
            {
                // An item that fails to convert is logged and skipped, and the remaining items are
                // still returned.
                try
                {
                    var model = file.ToObject<AutomationRunItemM>();

                    // Header values overwrite whatever these fields held in the item's own JSON.
                    model.AutomationRunId = automationRunId;
                    model.ScheduleId = scheduleId;
                    model.ScheduleTitle = scheduleTitle;
                    model.ProjectId = projectId;
                    model.RunType = runType;
                    automationRunItems.Add(model);
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"Failed upgarde AutomationRunItem in '{filePath}'.");
                }
            }

            return automationRunItems;
        }
    }
}
