using System;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Converts DictionaryContentBlockFlowProperty with a WebElementFlowProperty inside
    /// into WebElementBlockFlowProperty with the WebElementFlowProperty inside.
    /// Simply wraps the WebElementFlowProperty in WebElementBlockFlowProperty.
    /// </summary>
    internal class FlowchartUpgradeWorkerV213 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public Version Version { get; } = new Version("2.13");

        private static readonly string _newFlowPropertyType = "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.WebElementBlockFlowProperty, PrineRo.Models";
        private static readonly string _oldFlowPropertyType = "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.WebElementFlowProperty, PrineRo.Models";

        private readonly List<string> _findBlocks = new List<string>
        {
            "PrineRo.Models.Models.BuildingBlocks.Web.FindWebElementBuildingBlockModel, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.Web.ClickWebElementBuildingBlockModel, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.Web.HoverWebElementBuildingBlockModel, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.Web.DragWebElementBuildingBlockModel, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.Web.SetWebDropDownBuildingBlockModel, PrineRo.Models"
        };

        public void Upgrade(JToken rootToken)
        {
            // Each block type is processed separately, and ids are re-read from the document on
            // every pass, so ids added by an earlier pass are taken into account.
            foreach (var findBlock in _findBlocks)
            {
                InsertWebElementBlockFlowProperty(rootToken, findBlock);
            }
        }

        private void InsertWebElementBlockFlowProperty(JToken rootToken, string blockType)
        {
            var tokens = GetTokenObjectByPropertyValue(rootToken, "$type", blockType);

            if (tokens != null && tokens.Any())
            {
                // Read only when matching blocks exist; each "$id" must parse as a long.
                var maxId = GetPropertyValue(rootToken, "$id").Select(c => long.Parse(c.ToString())).Max();

                foreach (var token in tokens)
                {
                    var flowProperties = token["FlowProperties"] as JArray;

                    if (flowProperties != null)
                    {

                        // Blocks that already hold a WebElementBlockFlowProperty are skipped, so
                        // running the step again does not wrap twice.
                        if (!flowProperties.Any(fp => GetTokenObjectByPropertyValue(fp, "$type", _newFlowPropertyType) is JToken))
                        {
                            // ToList copies the matches first, since the loop removes and inserts
                            // items in the same array it is filtering.
                            foreach (var flowProperty in flowProperties.Where(fp =>
                                fp["$type"].Value<string>() == _oldFlowPropertyType).ToList())
                            {
                                // The index is taken before removal so the wrapper goes back into
                                // the same slot and property order is kept.
                                var currentIndex = flowProperties.IndexOf(flowProperty);
                                flowProperties.Remove(flowProperty);
                                var webElementBlockFlowProperty = GetWebElementBlockFlowProperty(token, flowProperty, ref maxId);
                                flowProperties.Insert(currentIndex, webElementBlockFlowProperty);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Wraps one WebElementFlowProperty in a new block flow property with the next id; e.g. an
        /// inner Key of "Element" gives the wrapper Key "ElementBlock".
        /// </summary>
        private static JObject GetWebElementBlockFlowProperty(JToken blockProperty, JToken innerFlowProperty, ref long maxId)
        {
            maxId++;
            var key = $"{innerFlowProperty["Key"]}Block";
            (innerFlowProperty as JObject).Add("ParentFlowProperty", new JObject { new JProperty("$ref", maxId.ToString()) });

            return new JObject
            {
                new JProperty("$id", maxId.ToString()),
                new JProperty("$type", _newFlowPropertyType),
                new JProperty("FlowProperties", new JArray { innerFlowProperty }),
                new JProperty("Key", key),
                new JProperty("IsMain", true),
                new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref", blockProperty["$id"]) }),
                new JProperty("CanHaveValue", false),
                new JProperty("Id", Guid.NewGuid())
            };
        }
    }
}
