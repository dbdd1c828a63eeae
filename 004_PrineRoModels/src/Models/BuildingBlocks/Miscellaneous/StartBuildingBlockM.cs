using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;

namespace PrineRo.Models.Models.BuildingBlocks.Miscellaneous
{
	/// <summary>
	/// Entry block of a flow: its header gets only an output connector, the mirror of Pass, Fail
	/// and Done.
	/// </summary>
	public class StartBuildingBlockM : BuildingBlockBase
	{
		private List<string> searchBy;

		protected override void OnInitialize()
		{
			Title = "Start";
			// StartAction defaults to "NoAction".
			AddFlowProperties(
				new HeaderFlowProperty(this, ConnectorDirectionEnum.Output),
				new DictionaryFlowProperty(this, "StartAction", "NoAction", DictionaryFlowPropertyKeys.StartAction)
			);
		}

		public override IEnumerable<string> SearchBy
		{
			get
			{
				return searchBy ?? (searchBy = new List<string>()
				{
					Title,
					"Begin",
					"Run",
					"Execute"
				});
			}
		}

		public override IBuildingBlockM Copy(System.DateTime time)
		{
			return this.CopyBB<StartBuildingBlockM>(time);
		}
	}
}
