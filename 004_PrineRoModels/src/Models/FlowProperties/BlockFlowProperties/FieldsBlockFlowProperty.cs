using System.Collections.Generic;
using System.ComponentModel;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{

    /// <summary>
    /// Text fields block
    /// </summary>
    public class FieldsBlockFlowProperty : DataTypeFlowProperty<LText>, IBlockFlowPropertyM
    {
        /// <summary>
        /// The parameterless path keeps CanHaveValue false, matching the public constructor's
        /// default for canHaveValue.
        /// </summary>
        private FieldsBlockFlowProperty() // NOSONAR
        {
            CanHaveValue = false;
        }

        /// <summary>
        /// Block that can contain fields with token
        /// </summary>
        /// <param name="parentBuildingBlock"></param>
        /// <param name="propertyType"></param>
        /// <param name="key"></param>
        /// <param name="connectorDirection"></param>
        /// <param name="canHaveValue"></param>
        /// <param name="isMain"></param>
        /// <param name="isVisibleRefresh"></param>
        /// <param name="title"></param>
        public FieldsBlockFlowProperty(IBuildingBlockM parentBuildingBlock, FlowPropertyType propertyType, TypeTextBlockFlowPropertyKeys key, ConnectorDirectionEnum connectorDirection,  bool canHaveValue = false, bool isMain = false, bool isVisibleRefresh = true, string title = "Text fields") : base(parentBuildingBlock, key, connectorDirection, FlowPropertyType.Value, isMain)
        {
            IsVisibleRefresh = isVisibleRefresh;
            // The child list starts empty because this constructor adds no fields itself.
            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = canHaveValue;
            Title = title;
        }

        /// <summary>
        /// Each flows on fields level
        /// </summary>
        public List<IFlowPropertyM> FlowProperties { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// The attribute does not assign the value. Only the public constructor sets it, defaulting
        /// to true, so the parameterless path leaves it false.
        /// </summary>
        [DefaultValue(true)]
        public bool IsVisibleRefresh { get; set; }

        /// <summary>
        /// Reported as None whatever connectorDirection the constructor handed to the base.
        /// </summary>
        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;
    }
}
