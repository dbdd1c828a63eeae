using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.BuildingBlocks.Logic
{
    /// <summary>
    /// Moves an area by an offset.
    /// </summary>
    public class OffsetAreaBuildingBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Offset area";
            // The offset is a position, not an area, so it moves the area without giving a new
            // size. The result area is built with four explicit flags, while the input area uses
            // the defaults.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.AreaBlock),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.OffsetPositionBlock),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<OffsetAreaBuildingBlockM>(time);
        }
    }
}
