using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.SetValue
{
	/// <summary>
	/// Block that sets a number; its keywords let searches for integer, float or decimal all find
	/// it.
	/// </summary>
	public class NumberBuildingBlockM : BuildingBlockBase
	{
        private List<string> searchBy = null;
        protected override void OnInitialize()
		{
			Title = "Set number";

			AddFlowProperties(
				new HeaderFlowProperty(this),
				new NumberFlowProperty(this, NumberFlowPropertyKeys.ValueA, ConnectorDirectionEnum.Both, true));
		}

        public override IEnumerable<string> SearchBy
        {
            // Title is the first keyword, read once when the list is first built.
            get => searchBy ?? (searchBy = new List<string> { Title, "Create", "Define", "Make", "Integer", "Float", "Decimal", "Value" });
        }

        public override IBuildingBlockM Copy(DateTime time)
		{
			return CopyBB<NumberBuildingBlockM>(time);
		}
	}
}
