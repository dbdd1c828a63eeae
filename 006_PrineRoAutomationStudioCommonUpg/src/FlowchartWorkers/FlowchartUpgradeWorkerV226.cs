using System;
using System.Linq;
using PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Adds "NotFound", "Timeout" and "NoChanges" properties to each desktop window-details block,
    /// appended after the block's existing properties.
    /// </summary>
    internal class FlowchartUpgradeWorkerV226 : FlowchartUpgradeWorkerBase, IUpgradeWorker {

        private readonly string[] desktopUiBlocks = {
            "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetDetailsUIWindowBuildingBlockModel, PrineRo.Models"
        };

        public FlowchartUpgradeWorkerV226()
        {
            Version = new Version("2.26");
        }

        public void Upgrade(JToken rootToken)
        {
            // maxId is only read from the document when a matching block exists, sparing the id
            // scan for flowcharts with none.
            long maxId = 0;
            var desktopUIWindowBuildingBlockTokens = desktopUiBlocks.SelectMany(c => GetTokenObjectByPropertyValue(rootToken, "$type", c)).ToList();
            if (desktopUIWindowBuildingBlockTokens.Any())
            {
                maxId = GetMaxId(rootToken);
            }
            foreach (var desktopUIWindowBuildingBlockToken in desktopUIWindowBuildingBlockTokens)
            {
                Update(desktopUIWindowBuildingBlockToken, ref maxId);
            }
        }

        private void Update(JToken block, ref long maxId)
        {
            var blockId = block["$id"].ToString();
            var flowProperties = block["FlowProperties"] as JArray;
            // Blocks without a FlowProperties array are skipped, and maxId is not advanced for
            // them.
            if (flowProperties == null)
            {
                return;
            }
            // There is no check for existing keys here, so running this step twice on one document
            // adds the three properties again.
            flowProperties.Add(GetSignalExecutionFlowProperty(ref maxId, blockId, "NotFound"));
            flowProperties.Add(GetNumberFlowProperty(ref maxId, blockId, "Timeout"));
            flowProperties.Add(GetBooleanNumberBlockFlowProperty(ref maxId, blockId, "NoChanges", "NoChangesTimeout", "WaitNoChanges"));
        }

        /// <summary>
        /// Takes one id for the signal itself, then the output connector helper takes its own ids
        /// from maxId.
        /// </summary>
        private JToken GetSignalExecutionFlowProperty(ref long maxId, string foundBlockId, string key)
        {
            maxId++;
            var flowPropertyId = maxId.ToString();
            return
                new JObject
                {
                    new JProperty("$id", flowPropertyId),
                    new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty, PrineRo.Models"),
                    new JProperty("Key",key),
                    new JProperty("PropertyType", "Execution"),
                    new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref",foundBlockId) }),
                    new JProperty("OutputConnector",GetOutputConnectorValue(ref maxId, flowPropertyId)),
                    new JProperty("CanHaveValue",false),
                    new JProperty("Id",Guid.NewGuid())
                };
        }

        /// <summary>
        /// The wrapper id is taken first so the inner boolean and number properties can point back
        /// to it through ParentFlowProperty before the wrapper object is built.
        /// </summary>
        private JToken GetBooleanNumberBlockFlowProperty(ref long maxId, string foundBlockId, string booleanNumberBlockFlowPropertyKey, string numberPropertyKey, string booleanPropertyKey)
        {
            maxId++;
            var flowPropertyId = maxId.ToString();
            return
                new JObject
                {
                    new JProperty("$id", flowPropertyId),
                    new JProperty("$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanNumberBlockFlowProperty, PrineRo.Models"),
                    new JProperty("FlowProperties",new JArray
                    {
                        GetBooleanFlowProperty(ref maxId, foundBlockId, flowPropertyId, booleanPropertyKey),
                        GetNumberFlowProperty(ref maxId, foundBlockId, flowPropertyId, numberPropertyKey)
                    }),
                    new JProperty("NumberPropertyKey",numberPropertyKey),
                    new JProperty("BooleanPropertyKey",booleanPropertyKey),
                    new JProperty("Key",booleanNumberBlockFlowPropertyKey),
                    new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref",foundBlockId) }),
                    new JProperty("CanHaveValue",false),
                    new JProperty("Id",Guid.NewGuid())
                };
        }

        /// <summary>
        /// Nested number property with a default of 3, used inside the boolean-number wrapper; it
        /// also refers to its parent flow property.
        /// </summary>
        private JToken GetNumberFlowProperty(ref long maxId, string parentBlockId, string parentFlowPropertyId, string key)
        {
            maxId++;
            var flowPropertyId = maxId.ToString();
            return
                new JObject
                {
                    new JProperty("$id", flowPropertyId),
                    new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberFlowProperty, PrineRo.Models"),
                    new JProperty("Key",key),
                    new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref",parentBlockId) }),
                    new JProperty("ParentFlowProperty", new JObject { new JProperty("$ref",parentFlowPropertyId) }),
                    new JProperty("InputConnector",GetInputConnectorValue(ref maxId, flowPropertyId)),
                    new JProperty("OutputConnector",GetOutputConnectorValue(ref maxId, flowPropertyId)),
                    new JProperty("EditorValue",GetNumberEditorValue(ref maxId, 3)),
                    new JProperty("DefaultValue",new JObject { new JProperty("$ref",maxId.ToString()) }),
                    new JProperty("Id",Guid.NewGuid())
                };
        }
        /// <summary>
        /// Top-level number property with a default of 10, used for "Timeout"; it has no parent
        /// flow property.
        /// </summary>
        private JToken GetNumberFlowProperty(ref long maxId, string parentBlockId, string key)
        {
            maxId++;
            var flowPropertyId = maxId.ToString();
            return
                new JObject
                {
                    new JProperty("$id", flowPropertyId),
                    new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberFlowProperty, PrineRo.Models"),
                    new JProperty("Key",key),
                    new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref",parentBlockId) }),
                    new JProperty("InputConnector",GetInputConnectorValue(ref maxId, flowPropertyId)),
                    new JProperty("OutputConnector",GetOutputConnectorValue(ref maxId, flowPropertyId)),
                    new JProperty("EditorValue",GetNumberEditorValue(ref maxId, 10)),
                    new JProperty("DefaultValue",new JObject { new JProperty("$ref",maxId.ToString()) }),
                    new JProperty("Id",Guid.NewGuid())
                };
        }
        /// <summary>
        /// Boolean property defaulting to false; unlike the number properties it has no
        /// DefaultValue reference.
        /// </summary>
        private JToken GetBooleanFlowProperty(ref long maxId, string parentBlockId, string parentFlowPropertyId, string key)
        {
            maxId++;
            var flowPropertyId = maxId.ToString();
            return
                new JObject
                {
                    new JProperty("$id", flowPropertyId),
                    new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models"),
                    new JProperty("Key",key),
                    new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref",parentBlockId) }),
                    new JProperty("ParentFlowProperty", new JObject { new JProperty("$ref",parentFlowPropertyId) }),
                    new JProperty("InputConnector",GetInputConnectorValue(ref maxId, flowPropertyId)),
                    new JProperty("OutputConnector",GetOutputConnectorValue(ref maxId, flowPropertyId)),
                    new JProperty("EditorValue",GetBooleanEditorValue(ref maxId, false)),
                    new JProperty("Id",Guid.NewGuid())
                };
        }

        private JObject GetBooleanEditorValue(ref long maxId, bool value)
        {
            return GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LBoolean, PrineRo.Models");
        }

        private JObject GetNumberEditorValue(ref long maxId, double value)
        {
            return GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LNumber, PrineRo.Models");
        }

        public Version Version { get; }
    }
}
