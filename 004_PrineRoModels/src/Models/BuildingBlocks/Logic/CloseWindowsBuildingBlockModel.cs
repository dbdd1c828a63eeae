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
    /// Closes the windows chosen by the action.
    /// </summary>
    public class CloseWindowsBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Close windows";
            // The only setting is the StartAction choice from the CloseWindows dictionary; which
            // windows get closed depends on the entry chosen there.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new DictionaryFlowProperty(this, "CloseWindows", DictionaryFlowPropertyKeys.StartAction, true));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<CloseWindowsBuildingBlockModel>(time);
        }
    }
}
