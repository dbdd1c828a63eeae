using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Free text value that connects in both directions. It has display flags for single-line and
    /// password input.
    /// </summary>
    public class TextFlowProperty : DataTypeFlowProperty<LText>
    {
        protected TextFlowProperty()
        {
            CanHaveValue = true;
        }

        public TextFlowProperty(IBuildingBlockM parentBuildingBlock, TextFlowPropertyKeys key, bool isMain = false) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
        }
        /// <summary>
        /// Accepts any IFlowPropertyKeys so subclasses with other key types can reuse it. isMain is
        /// fixed to false.
        /// </summary>
        protected TextFlowProperty(IBuildingBlockM parentBuildingBlock, IFlowPropertyKeys key,ConnectorDirectionEnum connectorDirection)
            : base(parentBuildingBlock, key, connectorDirection, FlowPropertyType.Value, false)
        {
            CanHaveValue = true;
        }
        /// <summary>
        /// Public form limited to TextFlowPropertyKeys. isMain is also fixed to false here.
        /// </summary>
        public TextFlowProperty(IBuildingBlockM parentBuildingBlock, TextFlowPropertyKeys key, ConnectorDirectionEnum connectorDirection)
            : base(parentBuildingBlock, key, connectorDirection, FlowPropertyType.Value, false)
        {
            CanHaveValue = true;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Both; }
        }

        /// <summary>
        /// No constructor sets this or IsPasswordInputMode, so both start false.
        /// </summary>
        public bool IsInSingleLine { get; set; }
        
        public bool IsPasswordInputMode { get; set; }
    }
}
