using System;
using System.Linq;
using PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Adds the "Text" type-text property to every web-browser start block that lacks one; blocks
    /// that already have it are left alone, so running it twice adds nothing.
    /// </summary>
    internal class FlowchartUpgradeWorkerV225 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
       
        private readonly string _startWebBrowserBlock = "PrineRo.Models.Models.BuildingBlocks.Web.StartWebBrowserBuildingBlockModel, PrineRo.Models";
        private string flowPropertyType = "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TypeTextBlockFlowProperty, PrineRo.Models";
        private string flowPropertyKey = "Text";


        public FlowchartUpgradeWorkerV225()
        {
            Version = new Version("2.25");
        }

        public void Upgrade(JToken rootToken)
        {
            UpdateStartWebBrowserBlock(rootToken);
        }

        private void UpdateStartWebBrowserBlock(JToken rootToken)
        {
            var startWebBrowserTokens = GetTokenObjectByPropertyValue(rootToken, "$type", _startWebBrowserBlock)?.ToList();
            // Parses every "$id" as a long, so a non-numeric id throws; new ids start above the
            // largest one so "$ref" links stay unique.
            long maxId = GetPropertyValue(rootToken, "$id").Select(c => long.Parse(c.ToString())).Max();
            if (startWebBrowserTokens != null && startWebBrowserTokens.Any())
            {
                foreach (var startWebBrowserToken in startWebBrowserTokens)
                {
                    var blockId = startWebBrowserToken["$id"].ToString();
                    // A block without a FlowProperties array gets a detached empty array, so
                    // nothing is written back for that block.
                    var flowProperties = startWebBrowserToken["FlowProperties"] as JArray ?? new JArray();

                    if (FindFlowProperty(flowProperties, flowPropertyType, flowPropertyKey) == null)
                    {
                        // Inserting at index 4 needs at least four existing properties; a shorter
                        // array throws ArgumentOutOfRangeException.
                        flowProperties.Insert(4, GetTypeTextBlockFlowProperty(ref maxId, blockId, flowPropertyKey, true));
                    }
                }
            }
        }

        public Version Version { get; }
    }
}
