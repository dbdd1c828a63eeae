using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;

namespace PrineRo.Models.Models.BuildingBlocks.Miscellaneous
{
	/// <summary>
	/// Value connector of a group. Although it is titled Output, it carries a
	/// ModuleInputFlowProperty; GroupValueInputBuildingBlockM pairs the other way round.
	/// </summary>
	public sealed class GroupValueOutputBuildingBlockM : BuildingBlockBase, IGroupInputOutputM
	{
		protected override void OnInitialize()
		{
			Title = "Value Output";
			AddFlowProperties(
				new HeaderFlowProperty(this),
				new ModuleInputFlowProperty(this, FlowPropertyType.Value, "Output", true)
			);
		}

		public override IBuildingBlockM Copy(System.DateTime time)
		{
			return this.CopyBB<GroupValueOutputBuildingBlockM>(time);
		}
	}
}
