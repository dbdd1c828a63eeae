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
	/// Clicks on an image. Besides button and speed it declares a NotFound signal, result position
	/// and area, precision, search area, occurrence, timeout and scroll settings.
	/// </summary>
	public class ClickImageBuildingBlockM : BuildingBlockBase
	{
        private List<string> searchBy = null;
        protected override void OnInitialize()
		{
			Title = "Click image";

			// NotFound is an execution-type signal. The result position and area pass true as
			// first flag, the search AreaBlock false. Timeout defaults to 10, separate from
			// NoMovementTimeout at 3.
			AddFlowProperties(
				new HeaderFlowProperty(this),
				new ImageFlowProperty(this, true),
				new DictionaryFlowProperty(this, "MouseButtons", new LText("Left"), DictionaryFlowPropertyKeys.MouseButton, false, false),
				new DictionaryFlowProperty(this, "MouseSpeed", new LText("Medium"), DictionaryFlowPropertyKeys.MouseSpeed, false, false),
				new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound),
				new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, CaptureTypeEnum.Point, true),
				new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),
				new ImagePrecisionBlockFlowProperty(this, ImagePrecisionBlockFlowPropertyKeys.ImagePrecision),
				new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.AreaBlock, false, true, false, false),
				DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
				new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, new LNumber(10), false),
				DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
				new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.NoMovement));
		}

        public override IEnumerable<string> SearchBy
        {
            // Built once on first read; button names are included as keywords.
            get => searchBy ?? (searchBy = new List<string> { Title, "Mouse", "Left", "Right", "Middle" });
        }

        public override IBuildingBlockM Copy(DateTime time)
		{
			return CopyBB<ClickImageBuildingBlockM>(time);
		}
	}
}
