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
    /// Reads the clipboard text.
    /// </summary>
    public class GetClipboardBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Get clipboard";
            // The block takes no input besides the header; the clipboard text is returned through
            // TextResult.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TextResultFlowProperty(this, TextFlowPropertyKeys.TextResult, true));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<GetClipboardBuildingBlockModel>(time);
        }
    }
}
