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
	/// Drags from FromPositionBlock to ToPositionBlock; both positions take the same flags and
	/// capture a point.
	/// </summary>
	public sealed class DragBuildingBlockM : BuildingBlockBase
	{
        private List<string> searchBy = null;
        protected override void OnInitialize()
		{
			Title = "Drag mouse";

			// Button choices come from "OnlyOneMouseButtons", not the "MouseButtons" list the
			// click blocks use; defaults are Left, Medium speed and a NoMovementTimeout of 3.
			AddFlowProperties(
				new HeaderFlowProperty(this),
				new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.FromPositionBlock, false, true, true, CaptureTypeEnum.Point, true),
				new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ToPositionBlock, false, true, true, CaptureTypeEnum.Point, true),
				new DictionaryFlowProperty(this, "OnlyOneMouseButtons", new LText("Left"), DictionaryFlowPropertyKeys.MouseButton, false, false),
				new DictionaryFlowProperty(this, "MouseSpeed", new LText("Medium"), DictionaryFlowPropertyKeys.MouseSpeed, false, false),
				new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.NoMovement));
		}

        public override IEnumerable<string> SearchBy
        {
            // Button names are keywords, so searching for any button finds this block.
            get => searchBy ?? (searchBy = new List<string> { Title, "Mouse", "Position", "Left", "Right", "Middle" });
        }

        public override IBuildingBlockM Copy(DateTime time)
		{
			return CopyBB<DragBuildingBlockM>(time);
		}
	}
}
