using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// True or false value that connects in both directions.
    /// </summary>
    public class BooleanFlowProperty : DataTypeFlowProperty<LBoolean>
    {
        protected BooleanFlowProperty()
        {
            CanHaveValue = true;
        }

        /// <summary>
        /// isMain is always false here. The editor starts at defaultValue, which is unchecked
        /// unless true is passed.
        /// </summary>
        public BooleanFlowProperty(IBuildingBlockM parentBuildingBlock, BooleanFlowPropertyKeys key, bool defaultValue = false)
            : base(parentBuildingBlock, key, FlowPropertyType.Value, false)
        {
            CanHaveValue = true;
            EditorValue = new LBoolean(defaultValue);
        }

        /// <summary>
        /// Lets the caller give a connector direction and isMain; the other constructor fixes both.
        /// </summary>
        public BooleanFlowProperty(IBuildingBlockM parentBuildingBlock, ConnectorDirectionEnum connectorDirection, BooleanFlowPropertyKeys key, bool defaultValue = false, bool isMain = false)
            : base(parentBuildingBlock, key, connectorDirection, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
            // Only EditorValue is set here; DefaultValue is not.
            EditorValue = new LBoolean(defaultValue);
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Both; }
        }
    }
}
