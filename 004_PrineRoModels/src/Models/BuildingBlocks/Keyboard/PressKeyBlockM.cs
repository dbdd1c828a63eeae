using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.BuildingBlocks.Keyboard
{
    /// <summary>
    /// Presses and holds the captured keys until a release key block lets them go.
    /// </summary>
    public class PressKeyBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Press key";
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, true, true, false, isMain: true));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            // The type argument makes the copy a PressKeyBlockM. A subclass must override Copy
            // again to get copies of its own type.
            return CopyBB<PressKeyBlockM>(time);
        }
    }
}
