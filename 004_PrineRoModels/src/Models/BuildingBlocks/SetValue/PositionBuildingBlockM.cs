using PrineRo.Models.Constants;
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
	/// Block that sets a position; its one PositionBlock property captures with
	/// CaptureTypeEnum.Point, as the mouse blocks do.
	/// </summary>
	public class PositionBuildingBlockM : BuildingBlockBase
	{
        private List<string> searchBy = null;
        protected override void OnInitialize()
		{
			Title = "Set position";

			AddFlowProperties(
				new HeaderFlowProperty(this),
				new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.PositionBlock, false, true, true, CaptureTypeEnum.Point, true));
		}

        public override IEnumerable<string> SearchBy
        {
            // Only generic keywords besides Title; the list is built once, on first read.
            get => searchBy ?? (searchBy = new List<string> { Title, "Create", "Define", "Make", "Value" });
        }

        public override IBuildingBlockM Copy(DateTime time)
		{
			return CopyBB<PositionBuildingBlockM>(time);
		}
	}
}
