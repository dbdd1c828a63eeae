using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    internal class FlowchartUpgradeWorkerV206 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public FlowchartUpgradeWorkerV206()
        {
            Version = new System.Version("2.06");
        }

        public void Upgrade(JToken rootToken)
        {
            AddColorPrecisionProperty(rootToken);
        }

        /// <summary>
        /// Rekeys nested precision dictionaries under every image precision block; blocks without
        /// either old property are left unchanged.
        /// </summary>
        private static void AddColorPrecisionProperty(JToken rootToken)
        {
            foreach (var blockType in GetTokenObjectByPropertyValue(rootToken, "$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImagePrecisionBlockFlowProperty, PrineRo.Models", true))
            {
                // Only the first pixel-precision property found under each precision block is
                // rekeyed; further matches in the same block keep the old key.
                var oldPixelBlock = GetTokenObjectByPropertyValue(blockType, "$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImagePixelsPrecisionBlockFlowProperty, PrineRo.Models", true).FirstOrDefault();
                if (oldPixelBlock != null)
                {
                    // Both old property kinds shared the key "ImageRecognitionPrecisions"; after
                    // this step each points at its own dictionary, pixel or color.
                    var keyNode = GetTokenObjectByPropertyValue(oldPixelBlock, "DictionaryKey", "ImageRecognitionPrecisions", true).FirstOrDefault();
                    if (keyNode != null)
                    {
                        keyNode["DictionaryKey"] = "ImageRecognitionPixelPrecisions";
                    }
                }
                var oldColorBlock = GetTokenObjectByPropertyValue(blockType, "$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImageColorPrecisionBlockFlowProperty, PrineRo.Models", true).FirstOrDefault();
                if (oldColorBlock != null)
                {
                    var keyNode = GetTokenObjectByPropertyValue(oldColorBlock, "DictionaryKey", "ImageRecognitionPrecisions", true).FirstOrDefault();

                    if (keyNode != null)
                    {
                        keyNode["DictionaryKey"] = "ImageRecognitionColorPrecisions";
                    }
                }
            }
        }

        public System.Version Version { get; }
    }
}
