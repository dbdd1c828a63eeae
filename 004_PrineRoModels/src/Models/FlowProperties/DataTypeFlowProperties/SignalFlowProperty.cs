using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Signal flag that carries no value by default and connects as an output.
    /// </summary>
    public class SignalFlowProperty : DataTypeFlowProperty<LSignal>
    {
        protected SignalFlowProperty()
        {
            CanHaveValue = false;
        }

        /// <summary>
        /// The caller chooses propertyType; the other data-type properties always pass
        /// FlowPropertyType.Value.
        /// </summary>
        public SignalFlowProperty(IBuildingBlockM parentBuildingBlock, FlowPropertyType propertyType, SignalFlowPropertyKeys key, bool isMain = false) 
            : base(parentBuildingBlock, key, propertyType, isMain)
        {
            CanHaveValue = false;
        }

        /// <summary>
        /// The only constructor here that can give a signal a value, through canHaveValue.
        /// </summary>
        public SignalFlowProperty(IBuildingBlockM parentBuildingBlock, FlowPropertyType propertyType, SignalFlowPropertyKeys key, ConnectorDirectionEnum connectorDirection,bool canHaveValue = false, bool isMain = false) 
            : base(parentBuildingBlock, key, connectorDirection, propertyType, isMain)
        {
            CanHaveValue = canHaveValue;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Output; }
        }


    }
}
