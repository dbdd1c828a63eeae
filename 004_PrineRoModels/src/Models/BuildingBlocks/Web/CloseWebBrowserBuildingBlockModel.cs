using System;
using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.BuildingBlocks.Web
{
    /// <summary>
    /// The building block allows to close the web browser window.
    /// </summary>
    public class CloseWebBrowserBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Close Web Browser";

            // The check box and the BrowserWindow signal are registered together as one paired
            // property under CloseAll. No timeout or NotFound output is registered.
            AddFlowProperties(new HeaderFlowProperty(this),
                new BooleanSignalBlockFlowProperty(this, BooleanFlowPropertyKeys.CheckBox,
                    SignalFlowPropertyKeys.BrowserWindow, BooleanSignalBlockFlowPropertyKeys.CloseAll)
            );
        }

        /// <summary>
        /// Cached on first read with the Title current at that moment; "Stop" lets a search for
        /// stopping find this block.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ??
                                                        (_searchBy = new List<string> { Title, "Stop", "Web" });

        public override IBuildingBlockM Copy(DateTime time)
        {
            return this.CopyBB<CloseWebBrowserBuildingBlockModel>(time);
        }
    }
}
