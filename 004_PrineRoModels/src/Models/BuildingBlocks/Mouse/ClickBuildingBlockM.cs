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
	/// Clicks at a position; its inputs match the hover block plus a button choice.
	/// </summary>
	public class ClickBuildingBlockM : BuildingBlockBase
	{
        private List<string> searchBy = null;
        protected override void OnInitialize()
		{
			Title = "Click position";

			// Buttons come from "MouseButtons", not the drag block's "OnlyOneMouseButtons";
			// defaults are Left, Medium and a NoMovementTimeout of 3.
			AddFlowProperties(
				new HeaderFlowProperty(this),
				new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.PositionBlock, false, true, true, CaptureTypeEnum.Point, true),
				new DictionaryFlowProperty(this, "MouseButtons", new LText("Left"), DictionaryFlowPropertyKeys.MouseButton, false, false),
				new DictionaryFlowProperty(this, "MouseSpeed", new LText("Medium"), DictionaryFlowPropertyKeys.MouseSpeed, false, false),
				new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.NoMovement));
		}

        public override IEnumerable<string> SearchBy
        {
            // Left, Right and Middle are keywords even though Left is the only default.
            get => searchBy ?? (searchBy = new List<string> { Title, "Mouse", "Left", "Right", "Middle" });
        }

        public override IBuildingBlockM Copy(DateTime time)
		{
			return CopyBB<ClickBuildingBlockM>(time);
		}
	}
}
