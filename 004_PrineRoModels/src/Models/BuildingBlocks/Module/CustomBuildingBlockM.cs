using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using System;

namespace PrineRo.Models.Models.BuildingBlocks.Module
{
	public sealed class CustomBuildingBlockM : ModuleBuildingBlockM
	{
		public CustomBuildingBlockM() { }

		public CustomBuildingBlockM(string title)
            : base(title) { }

		protected override void OnInitialize()
		{
			// Title is set before base initialisation runs, so the base already sees this title.
			Title = "New Custom Block";

			base.OnInitialize();
		}

		public Guid? TemplateId
		{
			get;
			set;
		}

		public override IBuildingBlockM Copy(DateTime time)
		{
			var temp = CopyBB<CustomBuildingBlockM>(time);
			// The copy keeps the same TemplateId, including null.
			temp.TemplateId = TemplateId;

			return temp;
		}
	}
}
