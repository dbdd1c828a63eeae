using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    class FlowchartUpgradeWorkerV212 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        private readonly string _findBlock = "PrineRo.Models.Models.BuildingBlocks.Web.RunWebJavascriptBuildingBlockModel, PrineRo.Models";

        public FlowchartUpgradeWorkerV212()
        {
            Version = new System.Version("2.12");
        }

        public void Upgrade(JToken rootToken)
        {
            AddColumnsBlockFlowProperty(rootToken);
        }

        private void AddColumnsBlockFlowProperty(JToken rootToken)
        {
            var javascriptBlocks = GetTokenObjectByPropertyValue(rootToken, "$type", _findBlock, true);
            if (javascriptBlocks != null)
            {
                if (javascriptBlocks.Any())
                {
                    var allIds = GetPropertyValue(rootToken, "$id");
                    // New ids start after the largest numeric "$id" in the whole document; a
                    // non-numeric id makes long.Parse throw.
                    var maxId = allIds.Select(c => long.Parse(c.ToString())).Max();

                    foreach (var javascriptBlock in javascriptBlocks)
                    {
                        if (javascriptBlock["FlowProperties"] is JArray flowProperties)
                        {
                            // Skips blocks that already contain a Columns property, so running the
                            // upgrade twice adds nothing.
                            if (!flowProperties.Any(fp => GetTokenObjectByPropertyValue(fp, "$type", _newFlowPropertyType, true) is JToken))
                            {
                                var dictionaryCollection = GetColumnsBlockFlowProperty(javascriptBlock, ref maxId);
                                // Insert at index 2 expects at least two existing flow properties;
                                // a shorter array makes JArray.Insert throw.
                                flowProperties.Insert(2, dictionaryCollection);
                            }
                        }
                    }
                }
            }
        }

        private static JObject GetColumnsBlockFlowProperty(JToken blockProperty, ref long maxId)
        {
            // Each call takes one fresh id. With maxId 70, the Columns property gets 71 and maxId
            // stays 71 for the next block.
            maxId++;

            var dictionaryContent = new JObject
            {
                new JProperty("$id", maxId.ToString()),
                new JProperty("$type", _newFlowPropertyType),
                new JProperty("FlowProperties", new JArray()),
                new JProperty("Key", "Columns"),
                new JProperty("IsMain", true),
                new JProperty("ParentBuildingBlock", new JObject
                {
                    new JProperty("$ref", blockProperty["$id"])
                }),
                new JProperty("CanHaveValue", false),
                new JProperty("Id", System.Guid.NewGuid()),

            };

            return dictionaryContent;

        }

        public System.Version Version { get; }

        private static readonly string _newFlowPropertyType = "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ColumnsBlockFlowProperty, PrineRo.Models";
    }
}
