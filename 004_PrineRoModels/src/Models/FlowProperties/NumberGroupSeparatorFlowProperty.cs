using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;

namespace PrineRo.Models.Models.FlowProperties
{
    /// <summary>
    /// Text of the digit group separator used when a number is read from text.
    /// </summary>
    public class NumberGroupSeparatorFlowProperty : TextFlowProperty
    {
        protected NumberGroupSeparatorFlowProperty()
        {
        }

        public NumberGroupSeparatorFlowProperty(IBuildingBlockM parentBuildingBlock, TextFlowPropertyKeys key, bool isMain = false)
            : base(parentBuildingBlock, key, isMain)
        {
        }
    }
}
