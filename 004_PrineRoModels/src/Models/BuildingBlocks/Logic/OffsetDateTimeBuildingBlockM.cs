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
    /// Adds an offset to a date and time.
    /// </summary>
    public class OffsetDateTimeBuildingBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Offset date";
            // The offset is a date-time block of its own, not a plain number. Both inputs pass
            // true, while the result uses the default.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new DateTimeBlockFlowProperty(this, DateTimeBlockFlowPropertyKeys.DateTimeBlock, true),
                new DateTimeBlockFlowProperty(this, DateTimeBlockFlowPropertyKeys.OffsetDateTimeBlock, true),
                new DateTimeBlockFlowProperty(this, DateTimeBlockFlowPropertyKeys.ResultDateTimeBlock));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<OffsetDateTimeBuildingBlockM>(time);
        }
    }
}
