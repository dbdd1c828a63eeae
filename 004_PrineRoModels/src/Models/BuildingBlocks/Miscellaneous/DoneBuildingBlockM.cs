using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.Miscellaneous
{
	/// <summary>
	/// End-of-flow block: its header gets only an input connector, followed by a text block.
	/// </summary>
	public sealed class DoneBuildingBlockM : BuildingBlockBase, IBuildingBlockM
	{
		private List<string> searchBy;

		protected override void OnInitialize()
		{
			Title = "Done";
			AddFlowProperties(
				new HeaderFlowProperty(this, ConnectorDirectionEnum.Input),
				new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text)
			);
		}

		public override IEnumerable<string> SearchBy
		{
			get
			{
				// "End" and "Stop" are shared with Pass and Fail, so those searches list all
				// three.
				return searchBy ?? (searchBy = new List<string>()
				{
					Title,
					"End",
					"Stop"
				});
			}
		}

		public override IBuildingBlockM Copy(System.DateTime time)
		{
			return this.CopyBB<DoneBuildingBlockM>(time);
		}
	}
}
