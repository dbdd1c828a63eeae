using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;

namespace PrineRo.Models.Models.BuildingBlocks.Miscellaneous
{
	/// <summary>
	/// Value connector of a group. Although it is titled Input, it carries a
	/// ModuleOutputFlowProperty; GroupValueOutputBuildingBlockM pairs the other way round.
	/// </summary>
	public sealed class GroupValueInputBuildingBlockM : BuildingBlockBase, IGroupInputOutputM
	{
		protected override void OnInitialize()
		{
			Title = "Value Input";
			AddFlowProperties(
				new HeaderFlowProperty(this),
				new ModuleOutputFlowProperty(this, FlowPropertyType.Value, "Input", true)
			);
		}

		public override IBuildingBlockM Copy(System.DateTime time)
		{
			return this.CopyBB<GroupValueInputBuildingBlockM>(time);
		}
	}
}
