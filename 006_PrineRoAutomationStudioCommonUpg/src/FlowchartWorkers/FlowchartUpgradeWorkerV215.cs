using System;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Adds Certificate flow property to HttpRequest
    /// </summary>
    internal class FlowchartUpgradeWorkerV215 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public Version Version { get; } = new Version("2.15");

        public void Upgrade(JToken rootToken)
        {
            UpdateHttpRequestBlock(rootToken);
        }

        private void UpdateHttpRequestBlock(JToken rootToken)
        {
            // Unlike the other steps, ids here are only read when at least one HttpRequest block
            // exists.
            var tokens = GetTokenObjectByPropertyValue(rootToken, "$type", "PrineRo.Models.Models.BuildingBlocks.DataDriven.HttpRequestBuildingBlockM, PrineRo.Models");

            if (tokens.Any())
            {
                var maxId = GetMaxId(rootToken);

                foreach (var token in tokens)
                {
                    // A block that already contains any CheckBox key is skipped, which keeps the
                    // step from adding a second one on rerun.
                    if (GetTokenObjectByPropertyValue(token, "Key", "CheckBox").Any())
                        continue;
                    // The certificate property is placed right after the first
                    // DictionaryContentBlockFlowProperty found at any depth in the block; with
                    // none, nothing is added.
                    var property = GetTokenObjectByPropertyValue(token, "$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty, PrineRo.Models").FirstOrDefault();

                    property?.AddAfterSelf(CreateCertificateProperty(property, ref maxId));
                }


            }
        }

        private JObject CreateCertificateProperty(JToken property, ref long maxId)
        {
            // Both connectors reference this id as their parent, so it is advanced before they are
            // built.
            maxId++;
            var editorValue = new JObject
            {
                new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LBoolean, PrineRo.Models")
            };
            var inputConnector = new JObject
            {
                new JProperty("$type", "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models"),
                new JProperty("ParentFlowPropertyM", new JObject(new JProperty("$ref", maxId.ToString()))),
                new JProperty("connectedIds", new JArray()),
                new JProperty("Direction", "Input"),
                new JProperty("Id", Guid.NewGuid())
            };
            var outputConnector = new JObject
            {
                new JProperty("$type", "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models"),
                new JProperty("ParentFlowPropertyM", new JObject(new JProperty("$ref", maxId.ToString()))),
                new JProperty("connectedIds", new JArray()),
                new JProperty("Id", Guid.NewGuid())
            };
            return new JObject
            {
                new JProperty("$id", maxId),
                new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models"),
                new JProperty("Key", "CheckBox"),
                new JProperty("Id", Guid.NewGuid()),
                new JProperty("ParentBuildingBlock", property["ParentBuildingBlock"]),
                new JProperty("EditorValue", editorValue),
                new JProperty("InputConnector", inputConnector),
                new JProperty("OutputConnector", outputConnector)
            };
        }
    }
}
