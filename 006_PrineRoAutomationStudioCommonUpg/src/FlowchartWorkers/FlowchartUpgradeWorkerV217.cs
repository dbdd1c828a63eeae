using System;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Adds a CheckBox flow property to TypeWebText
    /// </summary>
    internal class FlowchartUpgradeWorkerV217 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public Version Version { get; } = new Version("2.17");

        private readonly string _typeWebTextBuildingBlockModel = "PrineRo.Models.Models.BuildingBlocks.Web.TypeWebTextBuildingBlockModel, PrineRo.Models";

        public void Upgrade(JToken rootToken)
        {
            UpdateTypeWebTextBlock(rootToken);
        }

        private void UpdateTypeWebTextBlock(JToken rootToken)
        {
            var tokens = GetTokenObjectByPropertyValue(rootToken, "$type", _typeWebTextBuildingBlockModel);

            if (tokens.Any())
            {
                // Ids are computed once and advanced by ref, so every new element in every block
                // gets a distinct "$id" above all existing ones.
                var maxId = GetMaxId(rootToken);

                foreach (var token in tokens)
                {
                    // The block's "$id" becomes the "$ref" target for the new property's
                    // ParentBuildingBlock.
                    var blockId = token["$id"].ToString();

                    (token["FlowProperties"] as JArray)?.Insert(2, GetNewFlowProperty(ref maxId, blockId));
                }
            }
        }

        private JToken GetNewFlowProperty(ref long maxId, string foundBlockId)
        {
            // The property claims the next id first, so its connectors can point back at it; e.g.
            // with a max id of 40 the property gets 41 and helpers continue from 42.
            maxId++;
            var id = maxId.ToString();

            return new JObject
            {
                new JProperty("$id", id),
                new JProperty("$type",
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models"),
                new JProperty("Key", "CheckBox"),
                new JProperty("ParentBuildingBlock",
                    new JObject
                    {
                        new JProperty("$ref", foundBlockId)
                    }),
                new JProperty("InputConnector", GetInputConnectorValue(ref maxId, id)),
                new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, id)),
                new JProperty("EditorValue", GetBooleanEditorValue(ref maxId)),
                new JProperty("DefaultValue", new JObject
                {
                    new JProperty("$ref", maxId.ToString())
                }),
                new JProperty("Id", Guid.NewGuid())
            };
        }

        private JObject GetBooleanEditorValue(ref long maxId)
        {
            return GetEditorValue(ref maxId, false, "PrineRo.Models.Models.LDataTypes.LBoolean, PrineRo.Models");
        }
    }
}
