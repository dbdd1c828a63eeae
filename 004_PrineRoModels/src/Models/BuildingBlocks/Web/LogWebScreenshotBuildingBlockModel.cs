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
    /// Declares only a browser window and two optional waits, with no timeout of its own, unlike
    /// the hover-element and navigate blocks.
    /// </summary>
    public class LogWebScreenshotBuildingBlockModel : BuildingBlockBase
    {
        private List<string> searchBy;

        protected override void OnInitialize()
        {
            Title = "Log web screenshot";
            AddFlowProperties
            (
                new HeaderFlowProperty(this),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true, false),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitDOMChange, NumberFlowPropertyKeys.WaitDOMChangeTimeout, 3, BooleanNumberBlockFlowPropertyKeys.DOMChange),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitRequests, NumberFlowPropertyKeys.WaitRequestsTimeout, 3, BooleanNumberBlockFlowPropertyKeys.Request)
            );
        }

        /// <summary>
        /// Only Title and "Web" are listed. The list is cached on first read.
        /// </summary>
        public override IEnumerable<string> SearchBy => searchBy ?? (searchBy = new List<string> { Title, "Web" });

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<LogWebScreenshotBuildingBlockModel>(time);
        }
    }
}
