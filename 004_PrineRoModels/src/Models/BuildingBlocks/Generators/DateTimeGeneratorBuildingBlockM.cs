using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.BuildingBlocks.Generators
{
    /// <summary>
    /// Besides the header, the only setting is the date/time block that holds the result.
    /// </summary>
    public class DateTimeGeneratorBuildingBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Generate date/time";

            AddFlowProperties(
                new HeaderFlowProperty(this),
                new DateTimeBlockFlowProperty(this, DateTimeBlockFlowPropertyKeys.ResultDateTimeBlock,true));
        }

        /// <summary>
        /// The type argument keeps the copy's concrete type.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<DateTimeGeneratorBuildingBlockM>(time);
        }
    }
}
