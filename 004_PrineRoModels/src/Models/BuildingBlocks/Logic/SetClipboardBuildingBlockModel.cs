using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.BuildingBlocks.Logic
{
    /// <summary>
    /// Puts text on the clipboard.
    /// </summary>
    public class SetClipboardBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Set clipboard";
            // The text to put on the clipboard is the only setting besides the header.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TextFlowProperty(this, TextFlowPropertyKeys.Text, true));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<SetClipboardBuildingBlockModel>(time);
        }
    }
}
