using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Adds a "CurrentIndex" number result, with its output connector, to the dictionary content of
    /// read-tabular-data blocks that lack one.
    /// </summary>
    internal class FlowchartUpgradeWorkerV205 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public FlowchartUpgradeWorkerV205()
        {
            Version = new Version(2, 05);
        }

        #region IUpgradeWorker Implementation

        public Version Version { get; }

        public void Upgrade(JToken rootToken)
        {
            AddCurrentIndexProperties(rootToken);
        }

        #endregion

        #region Private Methods

        private static void AddCurrentIndexProperties(JToken rootToken)
        {
            var maxId = GetPropertyValue(rootToken, "$id").Select(c => long.Parse(c.ToString())).Max();

            foreach (var readTabularDataBlock in GetTokenObjectByPropertyValue(rootToken, "$type", "PrineRo.Models.Models.BuildingBlocks.DataDriven.ReadTabularDataBuildingBlockM, PrineRo.Models", true))
            {
                var tabularDataBlockFlowProperty = GetTokenObjectByPropertyValue(readTabularDataBlock, "$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TabularDataBlockFlowProperty, PrineRo.Models", true).FirstOrDefault();

                if (tabularDataBlockFlowProperty != null)
                {
                    var dictionaryContentBlockFlowProperty = GetTokenObjectByPropertyValue(tabularDataBlockFlowProperty, "$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty, PrineRo.Models", true).FirstOrDefault();

                    if (dictionaryContentBlockFlowProperty != null)
                    {
                        // Any existing number result under the dictionary content counts as
                        // already upgraded, which keeps the step repeatable.
                        if(GetTokenObjectByPropertyValue(dictionaryContentBlockFlowProperty, "$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberResultFlowProperty, PrineRo.Models", true).FirstOrDefault() == null)
                        {
                            AddCurrentIndexProperty(dictionaryContentBlockFlowProperty, ref maxId);
                        }
                    }
                }
            }
        }

        private static void AddCurrentIndexProperty(JToken blockProperty, ref long maxId)
        {
            if (blockProperty == null)
            {
                return;
            }

            // Uses two new ids: for example with maxId 40, the property gets 41 and its connector
            // 42, and maxId ends at 42.
            var currentIndexId = maxId + 1;
            maxId += 2;

            // The connector points back at its property through "$ref" to the property's new id.
            var connector = new JObject
            {
                new JProperty("$id", maxId),
                new JProperty("$type", "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models"),
                new JProperty("ParentFlowPropertyM", new JObject(new JProperty("$ref", currentIndexId.ToString()))),
                new JProperty("connectedIds", new JArray()),
            };

            var currentIndex = new JObject
            {
                new JProperty("$id", currentIndexId),
                new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberResultFlowProperty, PrineRo.Models"),
                new JProperty("Key", "CurrentIndex"),
                new JProperty("IsMain", true),
                new JProperty("ParentBuildingBlock", blockProperty["ParentBuildingBlock"]),
                new JProperty("ParentFlowProperty", new JObject(new JProperty("$ref", blockProperty["$id"]))),
                new JProperty("OutputConnector", connector)
            };

            (blockProperty["FlowProperties"] as JArray)?.Insert(2, currentIndex);
        }

        #endregion
    }
}
