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
    /// Applies a math operator to two numbers.
    /// </summary>
    public class CalculateBuildingBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Calculate";
            // Both operands start with no number; casting null to LNumber selects the constructor
            // that takes an LNumber. The operator from MathOperators sits between ValueA and
            // ValueB, so the block reads as A, operator, B.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.ValueA, (LNumber)null, true),
                new DictionaryFlowProperty(this, "MathOperators", DictionaryFlowPropertyKeys.Type, true),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.ValueB, (LNumber)null, true),
                new NumberResultFlowProperty(this, NumberFlowPropertyKeys.Result));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<CalculateBuildingBlockM>(time);
        }
    }
}
