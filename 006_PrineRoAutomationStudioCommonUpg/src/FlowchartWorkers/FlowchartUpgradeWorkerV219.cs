using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Model upgrade worker for 2.19 - adding a count output to web element blocks
    /// </summary>
    internal class FlowchartUpgradeWorkerV219 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        private readonly string[] blocks = {
            "PrineRo.Models.Models.BuildingBlocks.Web.ClickWebElementBuildingBlockModel, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.Web.HoverWebElementBuildingBlockModel, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.Web.FindWebElementBuildingBlockModel, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.Web.GetWebTextBuildingBlockModel, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.Web.GetWebNumberBuildingBlockModel, PrineRo.Models"
        };
        private readonly string findFlowPropertyType = "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty, PrineRo.Models";
        private readonly string findFlowPropertyKey = "UseOccurrence";

        public FlowchartUpgradeWorkerV219()
        {
            Version = new Version("2.19");
        }

        public void Upgrade(JToken rootToken)
        {
            // Collects matches for all five web element block types before any changes, so
            // inserted properties are never revisited.
            var foundBlocks = blocks.SelectMany(c => GetTokenObjectByPropertyValue(rootToken, "$type", c, true)).ToList();
            if (!foundBlocks.Any())
            {
                return;
            }

            // Ids for new properties continue from the chart's largest existing id.
            var maxId = GetMaxId(rootToken);

            foreach (var foundBlock in foundBlocks)
            {
                UpdateBlock(foundBlock, ref maxId);
            }
        }

        private void UpdateBlock(JToken foundBlock, ref long maxId)
        {
            var foundBlockId = foundBlock["$id"].ToString();

            if (!(foundBlock["FlowProperties"] is JArray blockFlowProperties))
            {
                return;
            }

            // Defaults to 0, so a block without a matching occurrence dictionary gets Count as its
            // first flow property.
            var insertionCandidateIndex = 0;
            for (var i = 0; i < blockFlowProperties.Count; i++)
            {
                var currentToken = blockFlowProperties[i];

                var tokenType = currentToken["$type"] as JValue;
                var dictionaryKey = currentToken["DictionaryKey"] as JValue;

                if (tokenType?.Value != null && tokenType.Value.Equals(findFlowPropertyType) && 
                    dictionaryKey?.Value != null && dictionaryKey.Value.Equals(findFlowPropertyKey))
                {
                    // Keeps updating, so with several matches Count goes right after the last one.
                    insertionCandidateIndex = i + 1;
                }
            }

            // Count is always added, even if the block already has one; running the worker twice
            // duplicates it.
            blockFlowProperties.Insert(insertionCandidateIndex, GetNewFlowProperty(ref maxId, foundBlockId, "Count"));
        }

        private JToken GetNewFlowProperty(ref long maxId, string foundBlockId, string key)
        {
            maxId++;
            var id = maxId.ToString();

            var result = new JObject();
            result.Add(new JProperty("$id", id));
            result.Add(new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty, PrineRo.Models"));
            result.Add(new JProperty("Key", key));
            result.Add(new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref", foundBlockId) }));
            // The output connector takes a further id, so each Count property consumes at least
            // two ids.
            result.Add(new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, id)));
            result.Add(new JProperty("Id", Guid.NewGuid()));
            return result;
        }

        public Version Version { get; }
    }
}
