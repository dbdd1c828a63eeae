using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Adds an image colour-precision child, defaulting to "PixelPerfect", to every image-precision
    /// property that lacks one.
    /// </summary>
    internal class FlowchartUpgradeWorkerV204 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public FlowchartUpgradeWorkerV204()
        {
            Version = new Version(2, 04);
        }

        #region IUpgradeWorker Implementation

        public Version Version { get; }

        public void Upgrade(JToken rootToken)
        {
            AddColorPrecisionProperty(rootToken);
        }

        #endregion

        #region Private Methods

        private static void AddColorPrecisionProperty(JToken rootToken)
        {
            // New "$id" values must not collide with existing ones, so numbering continues from
            // the largest id in the document. Max throws when the document has no "$id" at all,
            // and long.Parse throws on a non-numeric id.
            var maxId = GetPropertyValue(rootToken, "$id").Select(c => long.Parse(c.ToString())).Max();

            foreach (var precisionBlockProperty in GetTokenObjectByPropertyValue(rootToken, "$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImagePrecisionBlockFlowProperty, PrineRo.Models", true))
            {
                var imageColorPrecision = GetTokenObjectByPropertyValue(precisionBlockProperty, "$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImageColorPrecisionBlockFlowProperty, PrineRo.Models", true).ToList();

                if (!imageColorPrecision.Any())
                {
                    // maxId is passed by ref so each added object takes the next free id across
                    // the whole document.
                    AddColorPrecisionProperty(precisionBlockProperty, ref maxId);
                }
            }
        }

        private static void AddColorPrecisionProperty(JToken precisionBlockProperty, ref long maxId)
        {
            if (precisionBlockProperty == null)
            {
                return;
            }

            // The new colour-precision object takes maxId, and its inner dictionary property
            // refers back to it via "$ref" with the same number as text.
            maxId++;
            var dictionaryId = maxId.ToString();

            var defaultv = new JObject
            {
                new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"),
                new JProperty("Value", "PixelPerfect")
            };

            var flowProperty = new JObject
            {
                new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models"),
                new JProperty("DictionaryKey", "ImageRecognitionPrecisions"),
                new JProperty("Key", "ColorPrecision"),
                new JProperty("Id", Guid.NewGuid()),
                new JProperty("ParentBuildingBlock", precisionBlockProperty["ParentBuildingBlock"]),
                new JProperty("ParentFlowProperty", new JObject(new JProperty("$ref", dictionaryId))),
                new JProperty("EditorValue", defaultv),
                new JProperty("DefaultValue", defaultv),
            };

            // Links to its parent through "$ref" to the parent's "$id", so the parent must already
            // carry an "$id".
            var imageColorPrecision = new JObject
            {
                new JProperty("$id", maxId),
                new JProperty("$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImageColorPrecisionBlockFlowProperty, PrineRo.Models"),
                new JProperty("Key", "ImageColorPrecision"),
                new JProperty("ParentBuildingBlock", precisionBlockProperty["ParentBuildingBlock"]),
                new JProperty("ParentFlowProperty", new JObject(new JProperty("$ref", precisionBlockProperty["$id"]))),
                new JProperty("Id", Guid.NewGuid()),
                new JProperty("FlowProperties", new JArray(flowProperty))
            };

            (precisionBlockProperty["FlowProperties"] as JArray)?.Add(imageColorPrecision);
        }

        #endregion
    }
}
