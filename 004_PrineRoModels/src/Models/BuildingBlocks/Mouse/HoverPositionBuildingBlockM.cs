using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.Mouse
{
	/// <summary>
	/// Moves to a position with no button property; its speed and no-movement wait match the click
	/// and drag blocks.
	/// </summary>
	public class HoverPositionBuildingBlockM : BuildingBlockBase
	{
        private List<string> searchBy = null;
        protected override void OnInitialize()
		{
			Title = "Hover position";

			// Speed defaults to Medium from the "MouseSpeed" dictionary; NoMovementTimeout
			// defaults to 3 alongside the WaitNoMovement flag.
			AddFlowProperties(
				new HeaderFlowProperty(this),
				new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.PositionBlock, false, true, true, CaptureTypeEnum.Point, true),
				new DictionaryFlowProperty(this, "MouseSpeed", new LText("Medium"), DictionaryFlowPropertyKeys.MouseSpeed, false, false),
				new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.NoMovement));
		}

        public override IEnumerable<string> SearchBy
        {
            // No button keywords, since this block has no button to choose.
            get => searchBy ?? (searchBy = new List<string> { Title, "Mouse" });
        }

        public override IBuildingBlockM Copy(DateTime time)
		{
			return CopyBB<HoverPositionBuildingBlockM>(time);
		}
	}
}
