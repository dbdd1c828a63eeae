using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;

namespace PrineRo.Models.Models.BuildingBlocks.Miscellaneous
{
	/// <summary>
	/// Execution connector of a group, tagged by IGroupInputOutputM; it has only a header and keeps
	/// the base SearchBy.
	/// </summary>
	public sealed class GroupExecutionInputBuildingBlockM : BuildingBlockBase, IGroupInputOutputM
	{
		protected override void OnInitialize()
		{
			Title = "Execution Input";
			AddFlowProperties(
				new HeaderFlowProperty(this)
			);
		}

		public override IBuildingBlockM Copy(System.DateTime time)
		{
			return this.CopyBB<GroupExecutionInputBuildingBlockM>(time);
		}
	}
}
