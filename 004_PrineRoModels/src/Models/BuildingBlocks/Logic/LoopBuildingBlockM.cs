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
    /// Repeats its branch a number of times, giving the current index.
    /// </summary>
    public class LoopBuildingBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Loop";
            // Count starts with no number. CurrentIndex is an output that the repeated branch can
            // read. Completed is the execution signal that follows the loop.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Count, (LNumber)null, true),
                new NumberResultFlowProperty(this, NumberFlowPropertyKeys.CurrentIndex),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.Completed));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<LoopBuildingBlockM>(time);
        }
    }
}
