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
	/// Block that sets an area value; the header and one AreaBlock property are its only inputs.
	/// </summary>
	public class AreaBuildingBlockM : BuildingBlockBase
	{
        private List<string> searchBy = null;
        protected override void OnInitialize()
		{
			Title = "Set area";

			AddFlowProperties(
				new HeaderFlowProperty(this),
				new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.AreaBlock, false, true, true, false));
		}

        public override IEnumerable<string> SearchBy
        {
            // Cached on first read, so later Title changes do not reach the search keywords.
            get => searchBy ?? (searchBy = new List<string> { Title, "Create", "Define", "Make", "Size", "Value" });
        }

        public override IBuildingBlockM Copy(DateTime time)
		{
			return CopyBB<AreaBuildingBlockM>(time);
		}
	}
}
