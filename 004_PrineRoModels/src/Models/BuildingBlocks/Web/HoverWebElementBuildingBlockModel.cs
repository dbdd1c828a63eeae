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
    /// Hovers over an element located on the page, and also declares outputs for its position,
    /// area, visibility, index and match count.
    /// </summary>
    public class HoverWebElementBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Hover Web Element";
            AddFlowProperties
            (
                new HeaderFlowProperty(this),
                new WebElementBlockFlowProperty(this, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Found, ConnectorDirectionEnum.Output, true, false),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, ConnectorDirectionEnum.Output),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, CaptureTypeEnum.Point, true),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.ValueA, ConnectorDirectionEnum.Output, false, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.ValueB, ConnectorDirectionEnum.Output, false, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Visible, ConnectorDirectionEnum.Output, false, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Index, ConnectorDirectionEnum.Output, true, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Both, true, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true, false),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count, ConnectorDirectionEnum.Output, false, false),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10, false),
                DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.Validate, true),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitDOMChange, NumberFlowPropertyKeys.WaitDOMChangeTimeout, 3, BooleanNumberBlockFlowPropertyKeys.DOMChange),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitRequests, NumberFlowPropertyKeys.WaitRequestsTimeout, 3, BooleanNumberBlockFlowPropertyKeys.Request)

            );
        }

        /// <summary>
        /// Cached on first read, like the keyword lists of the other web blocks.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string> { Title, "Hover", "Web" });

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            // When this pattern is reused in a new block, keep the type argument in step with the
            // class name.
            return this.CopyBB<HoverWebElementBuildingBlockModel>(time);
        }
    }
}
