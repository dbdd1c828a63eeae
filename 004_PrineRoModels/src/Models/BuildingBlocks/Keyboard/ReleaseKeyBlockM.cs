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
    /// Releases keys held by a press key block.
    /// </summary>
    public class ReleaseKeyBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Release key";
            // The only setting is the text property, marked isMain. It uses the same Text key as
            // Type text, but with its own positional flags.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, true, true, false, isMain: true));
        }

        /// <summary>
        /// The type argument names this class, so a subclass has to override Copy with its own
        /// type.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<ReleaseKeyBlockM>(time);
        }
    }
}
