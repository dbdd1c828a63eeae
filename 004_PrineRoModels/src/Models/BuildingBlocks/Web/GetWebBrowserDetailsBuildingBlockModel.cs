namespace PrineRo.Models.Models.BuildingBlocks.Web
{
    using System.Collections.Generic;
    using Abstractions.BuildingBlocks;
    using Abstractions;
    using LDataTypes;
    using FlowProperties;
    using Constants;
    using FlowProperties.Keys;
    using FlowProperties.DataTypeFlowProperties;
    using FlowProperties.BlockFlowProperties;

    /// <summary>
    /// The five detail signals are outputs only. BrowserWindow is the one connector declared with
    /// direction Both.
    /// </summary>
    public class GetWebBrowserDetailsBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Get Browser Details";
            AddFlowProperties
            (
                new HeaderFlowProperty(this),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Name, ConnectorDirectionEnum.Output, true, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Version, ConnectorDirectionEnum.Output, true, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.PageTitle, ConnectorDirectionEnum.Output, true, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.PageUrl, ConnectorDirectionEnum.Output, true, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.PageHtmlSource, ConnectorDirectionEnum.Output, true, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true, false)
            );
        }
        /// <summary>
        /// Keywords cover the page outputs (title, url, html source), so a search for any of them
        /// finds this block.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string> { Title, "Title", "Url", "Web", "Html", "Body", "Page", "Source", "Get" });

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<GetWebBrowserDetailsBuildingBlockModel>(time);
        }
    }
}
