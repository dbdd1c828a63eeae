using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.SetValue
{
	/// <summary>
	/// Block that sets a date/time value through a single DateTimeBlock property under the header.
	/// </summary>
	public class DateTimeBuildingBlockM : BuildingBlockBase
	{
        private List<string> searchBy = null;
        protected override void OnInitialize()
		{
			Title = "Set date/time";

			AddFlowProperties(
				new HeaderFlowProperty(this),
				new DateTimeBlockFlowProperty(this, DateTimeBlockFlowPropertyKeys.DateTimeBlock, true));
		}

        public override IEnumerable<string> SearchBy
        {
            // Built on first read and then kept, so it holds Title as it was at that moment.
            get => searchBy ?? (searchBy = new List<string> { Title, "Create", "Define", "Make", "Date", "Value" });
        }

        public override IBuildingBlockM Copy(DateTime time)
		{
			return CopyBB<DateTimeBuildingBlockM>(time);
		}
	}
}
