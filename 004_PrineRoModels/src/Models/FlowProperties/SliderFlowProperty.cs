using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties
{
    /// <summary>
    /// Number chosen with a slider.
    /// </summary>
    public class SliderFlowProperty : DataTypeFlowProperty<LNumber>
    {
        protected SliderFlowProperty()
        {
            // Holds its own value, since with no connectors none can arrive from another block.
            CanHaveValue = true;
        }

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;
    }
}
