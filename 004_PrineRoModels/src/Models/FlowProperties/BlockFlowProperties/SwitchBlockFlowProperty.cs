using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using static PrineRo.Models.Extensions.ModelsExtensions;
namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Typed Unasigned rather than Value, and this class adds no children itself.
    /// </summary>
    public class SwitchBlockFlowProperty: FlowPropertyBase, IBlockFlowPropertyM
    {
        /// <summary>
        /// Created at declaration and get-only, so it is never null and never replaced, even on the
        /// parameterless path.
        /// </summary>
        public List<IFlowPropertyM> FlowProperties { get; } = new List<IFlowPropertyM>();

        private SwitchBlockFlowProperty()
        {
            
        }

        public SwitchBlockFlowProperty(IBuildingBlockM parentBuildingBlock, SwitchBlockFlowPropertyKeys key, bool isMain = false) : base(parentBuildingBlock, key, FlowPropertyType.Unasigned, isMain)
        {

        }
    }
}
