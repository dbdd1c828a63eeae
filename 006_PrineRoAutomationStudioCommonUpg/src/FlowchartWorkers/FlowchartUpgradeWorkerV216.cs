using System;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Apply Set web dropdown by value
    /// </summary>
    internal class FlowchartUpgradeWorkerV216 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public Version Version { get; } = new Version("2.16");

        private readonly string _setWebDropDownBuildingBlockModel = "PrineRo.Models.Models.BuildingBlocks.Web.SetWebDropDownBuildingBlockModel, PrineRo.Models";
       
        public void Upgrade(JToken rootToken)
        {
            UpdateSetWebDropDownBlock(rootToken);
        }

        private void UpdateSetWebDropDownBlock(JToken rootToken)
        {
            var tokens = GetTokenObjectByPropertyValue(rootToken, "$type", _setWebDropDownBuildingBlockModel);

            if (tokens != null && tokens.Any())
            {
                // Read once before the loop so ids stay unique across all matching blocks.
                var maxId = GetMaxId(rootToken);

                foreach (var token in tokens)
                {
                    var blockId = token["$id"].ToString();

                    var flowProperties = token["FlowProperties"] as JArray;

                    if (flowProperties != null)
                    {
                        // Only the old "Method" dictionary property is replaced; blocks without
                        // one are left as they are.
                        var oldFlowProperty = FindFlowProperty(flowProperties,
                            "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models", "Method");

                        if (oldFlowProperty != null)
                        {
                            // Removed before inserting so the new wrapper takes position 2 in the
                            // remaining list.
                            flowProperties.Remove(oldFlowProperty);

                            flowProperties.Insert(2, GetNewBlockFlowProperty(ref maxId, blockId, oldFlowProperty));
                        }
                    }
                }
            }
        }

        private JToken GetNewBlockFlowProperty(ref long maxId, string foundBlockId, JToken oldFlowProperty)
        {
            maxId++;
            var id = maxId.ToString();
            // Carries over the old editor value; a missing EditorValue or Value becomes an empty
            // string.
            var editorValue = (oldFlowProperty["EditorValue"] as JObject)?["Value"]?.Value<object>() ?? string.Empty;

            return new JObject
            {
                new JProperty("$id", id),
                new JProperty("$type",
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty, PrineRo.Models"),
                new JProperty("DictionaryKey", "Method"),
                new JProperty("FlowProperties", new JArray
                {
                    GetDictionaryFlowProperty(ref maxId, foundBlockId, id, "Method", "SetWebDropdown", editorValue + "", "Set by value"),
                    GetDictionaryFlowProperty(ref maxId, foundBlockId, id, "Filter", "WebDropdownFilter", "Equals",
                        null),
                }),
                new JProperty("Key", "WebDropdownFilterBlock"),
                new JProperty("ParentBuildingBlock",
                    new JObject
                    {
                        new JProperty("$ref", foundBlockId)
                    }),
                new JProperty("CanHaveValue", false),
                new JProperty("Id", Guid.NewGuid())
            };
        }

        /// <summary>
        /// Builds a DictionaryFlowProperty linked both to its block and to its wrapping flow
        /// property; a null or empty editor value yields an empty text value, and a null or empty
        /// default value yields a "$ref" to the latest id rather than a new value object.
        /// </summary>
        private JToken GetDictionaryFlowProperty(ref long maxId, string parentBlockId, string parentFlowPropertyId, string key, string dictionaryKey, string editorValue = null, string defaultValue = null)
        {
            maxId++;
            var id = maxId.ToString();

            return new JObject
            {
                new JProperty("$id", id),
                new JProperty("$type",
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models"),
                new JProperty("DictionaryKey", dictionaryKey),
                new JProperty("Key", key),
                new JProperty("ParentBuildingBlock",
                    new JObject
                    {
                        new JProperty("$ref", parentBlockId)
                    }),
                new JProperty("ParentFlowProperty", new JObject
                {
                    new JProperty("$ref", parentFlowPropertyId)
                }),
                new JProperty("EditorValue", GetTextEditorValue(ref maxId, editorValue ?? string.Empty)),
                new JProperty("DefaultValue", !string.IsNullOrEmpty(defaultValue) ?
                    GetTextEditorValue(ref maxId, defaultValue) : new JObject
                    {
                        new JProperty("$ref", maxId.ToString())
                    }),
                new JProperty("Id", Guid.NewGuid())
            };
        }

        private JObject GetTextEditorValue(ref long maxId, string value)
        {
            return GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models");
        }
    }
}
