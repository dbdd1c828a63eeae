using PrineRo.Models.Models.FlowProperties.Keys;
using Newtonsoft.Json.Linq;

using System;
using System.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    class FlowchartUpgradeWorkerV222 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {

        private readonly string blockType = "PrineRo.Models.Models.BuildingBlocks.DataDriven.HttpRequestBuildingBlockM" +
            ", PrineRo.Models";

        public FlowchartUpgradeWorkerV222()
        {
            Version = new Version("2.22");
        }

        public void Upgrade(JToken rootToken)
        {
            // Matches every object anywhere in the document whose "$type" equals the HTTP request
            // block type exactly, not just top-level blocks.
            var foundBlocks = GetTokenObjectByPropertyValue(rootToken, "$type", blockType).ToList();

            if (foundBlocks.Any())
            {
                // New "$id" values must not collide with existing ones, so numbering continues
                // from the largest id in the document. long.Parse throws if any "$id" is not a
                // whole number.
                var maxId = GetPropertyValue(rootToken, "$id")
                    .Select(c => long.Parse(c.ToString()))
                    .Max();

                foreach (var foundBlock in foundBlocks)
                {
                    // maxId is passed by reference so ids keep rising across all blocks and never
                    // repeat.
                    UpgradeBlock(foundBlock, ref maxId);
                }
            }
        }

        private void UpgradeBlock(JToken foundBlock, ref long maxId)
        {
            // Read before the FlowProperties check because the new property refers back to this
            // block through this id.
            string foundBlockId = foundBlock["$id"].ToString();

            var flowPropertiesToken = foundBlock["FlowProperties"] as JArray;

            // A block without a FlowProperties array is left as it is and uses no new id.
            if (flowPropertiesToken == null)
                return;

            var failedProperty = GetFailedFlowProperty(ref maxId, foundBlockId);

            flowPropertiesToken.Add(failedProperty);
        }

        private JToken GetFailedFlowProperty(ref long maxId, string foundBlockId)
        {
            // Incremented before use, so with a largest existing id of 40 the new signal property
            // gets "41".
            maxId++;

            string propertyId = maxId.ToString();

            return new JObject
            {
                new JProperty("$id", propertyId),
                new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty, PrineRo.Models"),
                new JProperty("Key", "Failed"),
                new JProperty("PropertyType", "Execution"),
                new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, propertyId)),
                new JProperty("ParentBuildingBlock", new JObject
                {
                    new JProperty("$ref", foundBlockId)
                }),
                new JProperty("Id", Guid.NewGuid())
            };
        }

        public Version Version { get; }
    }
}
