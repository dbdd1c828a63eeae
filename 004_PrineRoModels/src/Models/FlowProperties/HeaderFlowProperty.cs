using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties
{
    /// <summary>
    /// Execution header of a block: the main property that carries the block's incoming and
    /// outgoing execution connectors.
    /// </summary>
    public class HeaderFlowProperty : DataTypeFlowProperty<LSignal>
    {
        /// <summary>
        /// Protected and empty, for derived types or reflection-based creation.
        /// </summary>
        protected HeaderFlowProperty()
        {
        }

        /// <summary>
        /// Key Header and type Execution are fixed. The connector direction is left to the base
        /// default.
        /// </summary>
        public HeaderFlowProperty(IBuildingBlockM parentBuildingBlock)
            : base(parentBuildingBlock, SignalFlowPropertyKeys.Header, FlowPropertyType.Execution, true)
        {
        }

        /// <summary>
        /// Same key and type, but with an explicit connector direction handed to the base.
        /// </summary>
        public HeaderFlowProperty(IBuildingBlockM parentBuildingBlock, ConnectorDirectionEnum connectorDirection)
            : base(parentBuildingBlock, SignalFlowPropertyKeys.Header, connectorDirection, FlowPropertyType.Execution, true)
        {
        }

        public string Title { get; set; }

        /// <summary>
        /// Returns Both whatever direction the second constructor was given.
        /// </summary>
        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.Both;
    }
}
