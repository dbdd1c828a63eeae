using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Model upgrade worker for 2.18 - adding browser name and version to the web browser details block
    /// </summary>
    internal class FlowchartUpgradeWorkerV218 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        private readonly string _getWebBrowserDetailsBuildingBlockModel = "PrineRo.Models.Models.BuildingBlocks.Web.GetWebBrowserDetailsBuildingBlockModel, PrineRo.Models";

        public FlowchartUpgradeWorkerV218()
        {
            Version = new Version("2.18");
        }

        public void Upgrade(JToken rootToken)
        {
            // Blocks without a FlowProperties array are skipped; the rest are changed in place.
            UpdateBlock(rootToken);
        }

        private void UpdateBlock(JToken rootToken)
        {
            var foundBlocks = GetTokenObjectByPropertyValue(rootToken, "$type", _getWebBrowserDetailsBuildingBlockModel, true);
            if (!foundBlocks.Any())
            {
                return;
            }

            var maxId = GetMaxId(rootToken);
            foreach (var foundBlock in foundBlocks)
            {
                var foundBlockId = foundBlock["$id"].ToString();
                if (!(foundBlock["FlowProperties"] is JArray blockFlowProperties))
                {
                    continue;
                }

                // Name goes at index 1 and Version at index 2, after the first existing property;
                // a block with an empty FlowProperties array makes Insert(1) throw.
                blockFlowProperties.Insert(1, GetNewFlowProperty(ref maxId, foundBlockId, "Name"));
                // Inserted after Name so the two outputs stay in Name, Version order.
                blockFlowProperties.Insert(2, GetNewFlowProperty(ref maxId, foundBlockId, "Version"));
            }
        }

        private JToken GetNewFlowProperty(ref long maxId, string foundBlockId, string key)
        {
            maxId++;
            var id = maxId.ToString();

            var result = new JObject();
            result.Add(new JProperty("$id", id));
            result.Add(new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty, PrineRo.Models"));
            result.Add(new JProperty("Key", key));
            // Unlike the V219 Count property, these outputs are marked IsMain.
            result.Add(new JProperty("IsMain", true));
            result.Add(new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref", foundBlockId) }));            
            // The connector takes a further id after the property's own, so each output consumes
            // at least two ids.
            result.Add(new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, id)));
            result.Add(new JProperty("Id", Guid.NewGuid()));
            return result;
        }

        public Version Version { get; }
    }
}
