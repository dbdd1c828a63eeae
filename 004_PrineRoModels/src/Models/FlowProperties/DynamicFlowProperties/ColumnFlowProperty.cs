using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DynamicFlowProperties
{
    /// <summary>
    /// One column of a table row read by a block; it outputs the cell value at ColumnIndex.
    /// </summary>
    public class ColumnFlowProperty : DataTypeFlowProperty<LSignal>
    {
        protected ColumnFlowProperty()
        {
            CanHaveValue = true;
        }

        public int ColumnIndex { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.Output;
    }
}
