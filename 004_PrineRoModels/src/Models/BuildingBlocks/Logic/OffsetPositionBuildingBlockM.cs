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
    /// Moves a position by an offset.
    /// </summary>
    public class OffsetPositionBuildingBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Offset position";
            // The offset is added to the position. For example, a position of 100,50 with an
            // offset of -10,20 gives 90,70 in ResultPositionBlock.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.PositionBlock),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.OffsetPositionBlock),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<OffsetPositionBuildingBlockM>(time);
        }
    }
}
