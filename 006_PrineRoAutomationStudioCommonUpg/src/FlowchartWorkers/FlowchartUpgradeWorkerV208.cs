using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    internal class FlowchartUpgradeWorkerV208 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public FlowchartUpgradeWorkerV208()
        {
            Version = new System.Version("2.08");
        }

        public void Upgrade(JToken rootToken)
        {
            AddNotFoundFlowProperty(rootToken);
        }

        private static void AddNotFoundFlowProperty(JToken rootToken)
        {

            var allIds = GetPropertyValue(rootToken, "$id");
            // New ids continue from the highest existing numeric "$id", so added objects never
            // collide with existing references. A document with no "$id" makes Max throw, and a
            // non-numeric id makes long.Parse throw.
            var maxId = allIds.Select(c => long.Parse(c.ToString())).Max();

            foreach (var blockProperty in GetTokenObjectByPropertyValue(rootToken, "$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty, PrineRo.Models", true))
            {
                var readRowMethod = GetTokenObjectByPropertyValue(blockProperty, "DictionaryKey", "ReadRowMethod", true).FirstOrDefault();
                if (readRowMethod != null)
                {
                    var rowIndex = GetTokenObjectByPropertyValue(readRowMethod, "Key", "RowIndex", true).FirstOrDefault();
                    // The id counter advances even when no "RowIndex" entry exists and nothing is
                    // inserted, which leaves gaps in the numbering but never duplicates.
                    var notFoundProperty = GetNotFoundProperty(readRowMethod, ref maxId);
                    // The new property sits directly after "RowIndex", so its position among
                    // siblings is fixed by that entry.
                    rowIndex?.AddAfterSelf(notFoundProperty);
                }
            } 
        }

        private static JObject GetNotFoundProperty(JToken blockProperty, ref long maxId)
        {
            // Two ids are reserved: the first for the signal property, the second for its
            // connector. With maxId 40, the property gets 41 and the connector 42, and the
            // connector's parent "$ref" points back to 41.
            maxId++;
            var notFoundPropertyId = maxId;
            maxId++;

            var outputConnector = new JObject
            {
                new JProperty("$id", maxId.ToString()),
                new JProperty("$type", "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models"),
                new JProperty("ParentFlowPropertyM", new JObject()
                {
                    new JProperty("$ref", notFoundPropertyId.ToString())
                }),
                new JProperty("connectedIds", new JArray()),
                new JProperty("Id", Guid.NewGuid()),

            };
            var notFoundProperty = new JObject()
            {
                new JProperty("$id", notFoundPropertyId.ToString()),
                new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty, PrineRo.Models"),
                new JProperty("Key", "NotFound"),
                new JProperty("IsMain", true),
                new JProperty("PropertyType", "Execution"),
                new JProperty("ParentBuildingBlock", blockProperty["ParentBuildingBlock"]),
                new JProperty("ParentFlowProperty", new JObject()
                {
                    new JProperty("$ref", blockProperty["$id"])
                }),
                new JProperty("OutputConnector", outputConnector),
                new JProperty("CanHaveValue", false),
                new JProperty("Id", Guid.NewGuid()),

            };

            return notFoundProperty;
        }

        public System.Version Version { get; }
    }
}
