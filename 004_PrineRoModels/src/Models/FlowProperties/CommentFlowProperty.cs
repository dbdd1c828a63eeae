using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;

namespace PrineRo.Models.Models.FlowProperties
{
    /// <summary>
    /// Free comment text of a block. It has no connector.
    /// </summary>
    public class CommentFlowProperty : TextFlowProperty
    {
        /// <summary>
        /// Protected and empty, for derived types or reflection-based creation.
        /// </summary>
        protected CommentFlowProperty()
        {
        }

        /// <summary>
        /// isMain defaults to false, so a comment stays a secondary property unless the caller says
        /// otherwise.
        /// </summary>
        public CommentFlowProperty(IBuildingBlockM parentBuildingBlock, TextFlowPropertyKeys key, bool isMain = false)
            : base(parentBuildingBlock, key, isMain)
        {
        }

        /// <summary>
        /// None means no connector is offered, so the text cannot be wired to or from other blocks.
        /// </summary>
        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;
    }
}
