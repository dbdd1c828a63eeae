using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Number value that connects in both directions.
    /// </summary>
    public class NumberFlowProperty : DataTypeFlowProperty<LNumber>
    {
        protected NumberFlowProperty()
        {
            CanHaveValue = true;
        }

        public NumberFlowProperty(IBuildingBlockM parentBuildingBlock, NumberFlowPropertyKeys key, LNumber defaultValue = null, bool isMain = false) : base(parentBuildingBlock, key,
            FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
            // A null defaultValue is stored as is, so the property may have no default.
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// Lets the caller choose the connector direction. This overload never sets DefaultValue.
        /// </summary>
        public NumberFlowProperty(IBuildingBlockM parentBuildingBlock, NumberFlowPropertyKeys key, ConnectorDirectionEnum connectorDirection, bool isMain = false) : base(parentBuildingBlock, key,
            connectorDirection, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Both; }
        }
    }
}
