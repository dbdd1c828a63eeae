using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties {
    /// <summary>
    /// Tabular range stored as text, with no connector.
    /// </summary>
    public class TabularRangeFlowProperty : DataTypeFlowProperty<LText> {
        protected TabularRangeFlowProperty() {
            CanHaveValue = false;
        }

        /// <summary>
        /// No constructor sets this, so it starts false until assigned.
        /// </summary>
        public bool IsFirstRowHeader { get; set; }

        /// <summary>
        /// The key is fixed to TabularRange. isMain defaults to true.
        /// </summary>
        public TabularRangeFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain = true) : base(
            parentBuildingBlock, TabularRangeFlowPropertyKeys.TabularRange, FlowPropertyType.Value, isMain) {
            CanHaveValue = true;
        }

        protected override ConnectorDirectionEnum ConnectorDirection {
            get { return ConnectorDirectionEnum.None; }
        }
    }
}
