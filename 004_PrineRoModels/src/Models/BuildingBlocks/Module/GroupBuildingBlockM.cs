using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using System;

namespace PrineRo.Models.Models.BuildingBlocks.Module
{
	public sealed class GroupBuildingBlockM : ModuleBuildingBlockM
	{
		protected override void OnInitialize()
		{
			// Set before base.OnInitialize, so base initialisation already sees this title.
			Title = "Group";

			base.OnInitialize();
		}

		public override IBuildingBlockM Copy(DateTime time)
		{
			return CopyBB<GroupBuildingBlockM>(time);
		}
  }
}
