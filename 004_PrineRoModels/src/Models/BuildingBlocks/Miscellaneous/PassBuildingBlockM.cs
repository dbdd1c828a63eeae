using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;

namespace PrineRo.Models.Models.BuildingBlocks.Miscellaneous
{
	/// <summary>
	/// End-of-flow block for success, built like Done and Fail: an input-only header and a text
	/// block.
	/// </summary>
	public sealed class PassBuildingBlockM : BuildingBlockBase
	{
		private List<string> searchBy;

		protected override void OnInitialize()
		{
			Title = "Pass";
			AddFlowProperties(
				new HeaderFlowProperty(this, ConnectorDirectionEnum.Input),
				new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text)
			);
		}

		public override IEnumerable<string> SearchBy
		{
			get
			{
				// "Success" is added to the "End" and "Stop" terms that Fail and Done also use.
				return searchBy ?? (searchBy = new List<string>()
				{
					Title,
					"Success",
					"End",
					"Stop"
				});
			}
		}

		public override IBuildingBlockM Copy(System.DateTime time)
		{
			return this.CopyBB<PassBuildingBlockM>(time);
		}
	}
}
