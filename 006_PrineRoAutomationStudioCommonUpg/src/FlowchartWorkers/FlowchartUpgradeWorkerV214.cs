using System;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Removes the CheckBox flow property from Start web browser
    /// and adds Wait DOM change and Wait for requests to Set web dropdown
    /// </summary>
    internal class FlowchartUpgradeWorkerV214 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public Version Version { get; } = new Version("2.14");

		private readonly string _startWebBrowserBlock = "PrineRo.Models.Models.BuildingBlocks.Web.StartWebBrowserBuildingBlockModel, PrineRo.Models";
        private readonly string _setWebDropDownBuildingBlockModel = "PrineRo.Models.Models.BuildingBlocks.Web.SetWebDropDownBuildingBlockModel, PrineRo.Models";

        public void Upgrade(JToken rootToken)
        {
            // Start web browser cleanup runs before Set web dropdown gets its new properties; the
            // two touch different block types.
            UpdateStartWebBrowserBlock(rootToken);
            UpdateSetWebDropDown(rootToken);
        }

        private void UpdateStartWebBrowserBlock(JToken rootToken)
        {

            DeleteFlowPropertyFromBlock(rootToken, _startWebBrowserBlock, "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models", "CheckBox");

        }

        private void UpdateSetWebDropDown(JToken rootToken)
        {
            var tokens = GetTokenObjectByPropertyValue(rootToken, "$type", _setWebDropDownBuildingBlockModel);

            // Every "$id" must parse as a long, and with no ids at all Max throws on the empty
            // sequence; this runs even when no dropdown block exists.
            var maxId = GetPropertyValue(rootToken, "$id").Select(c => long.Parse(c.ToString())).Max();

            if (tokens != null && tokens.Any())
            {
                foreach (var token in tokens)
                {
                    var blockId = token["$id"].ToString();

                    // Without a FlowProperties array the inserts go into a detached array and are
                    // dropped.
                    var flowProperties = token["FlowProperties"] as JArray ?? new JArray();

                    // Index 7 must exist; a list with fewer than 7 entries makes Insert throw.
                    flowProperties.Insert(7, GetBooleanNumberBlockFlowProperty(ref maxId, blockId, "DOMChange", "WaitDOMChangeTimeout", "WaitDOMChange"));
                    // Inserted after the DOMChange property, so it lands directly behind it at
                    // index 8.
                    flowProperties.Insert(8, GetBooleanNumberBlockFlowProperty(ref maxId, blockId, "Request", "WaitRequestsTimeout", "WaitRequests"));
                }
            }
        }

    }
}
