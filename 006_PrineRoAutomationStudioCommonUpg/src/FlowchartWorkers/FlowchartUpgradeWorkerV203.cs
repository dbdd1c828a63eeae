using System;
using System.Linq;
using PrineRo.Common.Helpers;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Replaces the boolean close-windows setting on start blocks with a "StartAction" dictionary
    /// property.
    /// </summary>
    internal class FlowchartUpgradeWorkerV203 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public FlowchartUpgradeWorkerV203()
        {
            Version = new Version(2, 03);
        }

        #region IUpgradeWorker Implementation

        public Version Version { get; }

        public void Upgrade(JToken rootToken)
        {
            UpdateStartBuildingBlock(rootToken);
        }

        #endregion

        #region Private Methods

        private static void UpdateStartBuildingBlock(JToken rootToken)
        {
            foreach (var block in GetTokenObjectByPropertyValue(rootToken, "$type", "PrineRo.Models.Models.BuildingBlocks.Miscellaneous.StartBuildingBlockM, PrineRo.Models", true))
            {
                var properties = GetTokenObjectByPropertyValue(block, "$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models", true).ToList();

                // Only the first boolean property found under each start block is replaced; any
                // others are left alone.
                if (properties.Any())
                {
                    ReplaceCloseAddWindowsProperty(properties.First());
                }
            }
        }

        private static void ReplaceCloseAddWindowsProperty(JToken property)
        {
            if (property == null)
            {
                return;
            }

            var value = GetCloseAllWindowsPropertyValue(property);
            // true maps to "Close", false or unreadable to "NoAction"; the default is always
            // "NoAction".
            var editor = new JObject
            {
                new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"),
                new JProperty("Value", value?"Close":"NoAction")
            };

            var defaultv = new JObject
            {
                new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"),
                new JProperty("Value", "NoAction")
            };

            var flowProp = new JObject
            {
                new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models"),
                new JProperty("DictionaryKey", "StartAction"),
                new JProperty("Key", "StartAction"),
                new JProperty("IsMain", true),
                new JProperty("Id", Guid.NewGuid()),
                new JProperty("ParentBuildingBlock", property["ParentBuildingBlock"]),
                new JProperty("EditorValue", editor),
                new JProperty("DefaultValue", defaultv)
            };

            // Replaces the whole object in place, so its position in the parent array is kept.
            property.Replace(flowProp);
        }

        /// <summary>
        /// Reads the old flag, accepting a JSON bool or a string convertible to bool; missing,
        /// empty or unparsable values count as false.
        /// </summary>
        private static bool GetCloseAllWindowsPropertyValue(JToken property)
        {
            var token = property["EditorValue"];
            if (token == null)
            {
                return false;
            }
            var val = (token["Value"] as JValue)?.Value;
            if (val is bool valBool)
            {
                return valBool;
            }

            var text = val?.ToString();
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            if (!ConversionHelper.TryConvertValue(text, out bool close))
            {
                close = false;
            }

            return close;
        }

        #endregion
    }
}
