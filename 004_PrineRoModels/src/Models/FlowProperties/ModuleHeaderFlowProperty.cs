using PrineRo.Models.Models.Abstractions;

namespace PrineRo.Models.Models.FlowProperties
{
    /// <summary>
    /// Header of a group or custom block.
    /// </summary>
    public class ModuleHeaderFlowProperty : HeaderFlowProperty
    {
        protected ModuleHeaderFlowProperty()
        {
        }

        public ModuleHeaderFlowProperty(IBuildingBlockM parentBuildingBlock)
            : base(parentBuildingBlock)
        {
        }
    }
}
