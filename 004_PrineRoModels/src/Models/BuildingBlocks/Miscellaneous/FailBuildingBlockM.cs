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
	/// End-of-flow block for failure, built like Done and Pass: an input-only header and a text
	/// block.
	/// </summary>
	public sealed class FailBuildingBlockM : BuildingBlockBase
	{
		private List<string> searchBy;

		protected override void OnInitialize()
		{
			Title = "Fail";
			AddFlowProperties(
				new HeaderFlowProperty(this, ConnectorDirectionEnum.Input),
				new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text)
			);
		}

		public override IEnumerable<string> SearchBy
		{
			get
			{
				// "Error" is added to the "End" and "Stop" terms that Pass and Done also use.
				return searchBy ?? (searchBy = new List<string>()
				{
					Title,
					"Error",
					"End",
					"Stop"
				});
			}
		}

		public override IBuildingBlockM Copy(System.DateTime time)
		{
			return this.CopyBB<FailBuildingBlockM>(time);
		}
	}
}
