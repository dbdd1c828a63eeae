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
    /// Compares two values and continues on the true or false branch.
    /// </summary>
    public class CompareBuildingBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Compare";
            // Both operands are text properties that can also hold a value (CanHaveValue). The
            // Incorrect execution signal is the second branch. The comparison type selector starts
            // at ValueA.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TextFlowProperty(this, TextFlowPropertyKeys.ValueA, true) { CanHaveValue = true },
                new DictionaryFlowProperty(this, "ExtendedCompareOperators", DictionaryFlowPropertyKeys.CompareOperator, true),
                new TextFlowProperty(this, TextFlowPropertyKeys.ValueB, true) { CanHaveValue = true },
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.Incorrect),
                new TypeSelectorFlowProperty(this, new LText("ValueA"), DictionaryFlowPropertyKeys.ComparationType));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<CompareBuildingBlockM>(time);
        }
    }
}
