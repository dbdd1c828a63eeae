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
	/// Clicks on recognised text. It declares the same result, search area, occurrence, timeout,
	/// scroll and no-movement properties as the click-image block, plus OCR settings.
	/// </summary>
	public class ClickTextBuildingBlockM : BuildingBlockBase
	{
        private List<string> searchBy = null;
        protected override void OnInitialize()
		{
			Title = "Click text";

			// OcrLanguage and OcrConcurrency get no default value, unlike button (Left) and speed
			// (Medium). Case sensitivity and dirty-edge mode start off. Timeout defaults to 10,
			// NoMovementTimeout to 3.
			AddFlowProperties(
				new HeaderFlowProperty(this),
				new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, false, false, true, false, true, false, null, true, false),
				new DictionaryFlowProperty(this, "OcrLanguage", DictionaryFlowPropertyKeys.OcrLanguage, false, true),
				new DictionaryFlowProperty(this, "MouseButtons", new LText("Left"), DictionaryFlowPropertyKeys.MouseButton, false, false),
				new DictionaryFlowProperty(this, "MouseSpeed", new LText("Medium"), DictionaryFlowPropertyKeys.MouseSpeed, false, false),
				new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound),
				new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, CaptureTypeEnum.Point, true),
				new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),
				new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.AreaBlock, false, true, false, false),
				new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsCaseSensitivity, false),
				new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsDirtyEdgeMode, false),
				new DictionaryFlowProperty(this, "OcrConcurrency", DictionaryFlowPropertyKeys.OcrConcurrency, false, false),
				DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
				new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, new LNumber(10), false),
				DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
				new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.NoMovement));
		}

        public override IEnumerable<string> SearchBy
        {
            // Built once on first read, so it holds Title as it was then.
            get => searchBy ?? (searchBy = new List<string> { Title, "Mouse", "Left", "Right", "Middle" });
        }

        public override IBuildingBlockM Copy(DateTime time)
		{
			return CopyBB<ClickTextBuildingBlockM>(time);
		}
	}
}
