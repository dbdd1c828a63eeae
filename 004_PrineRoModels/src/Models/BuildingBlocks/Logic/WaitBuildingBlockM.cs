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
    /// Pauses the flow for the given delay.
    /// </summary>
    public class WaitBuildingBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Wait";
            // Delay is the only setting and starts with no number.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Delay, (LNumber)null, true));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<WaitBuildingBlockM>(time);
        }
    }
}
