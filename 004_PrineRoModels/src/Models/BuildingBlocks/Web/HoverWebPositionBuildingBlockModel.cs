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
    /// Hovers over a fixed position rather than a located element, so it declares no timeout and no
    /// found or not-found outputs.
    /// </summary>
    public class HoverWebPositionBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Hover Web Position";
            AddFlowProperties
            (
                new HeaderFlowProperty(this),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.Position, false, true, true, CaptureTypeEnum.Point, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true, false)
            );
        }

        /// <summary>
        /// Cached on first read, so Title is captured when the list is first built.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string> { Title, "Hover", "Position" , "Web"});

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<HoverWebPositionBuildingBlockModel>(time);
        }
    }
}
