using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.Mouse
{
	/// <summary>
	/// Counterpart of HoverImageBuildingBlockM that looks for text by OCR instead of an image and
	/// has no image precision entry.
	/// </summary>
	public class HoverTextBuildingBlockM : BuildingBlockBase
	{
		private List<string> searchBy;

		protected override void OnInitialize()
		{
			Title = "Hover text";
			// Timeout defaults to 10 and the no-movement timeout to 3.
			AddFlowProperties(
				new HeaderFlowProperty(this),
				//Properties
				new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text),
				new DictionaryFlowProperty(this, "OcrLanguage", DictionaryFlowPropertyKeys.OcrLanguage, false, true),
				new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound),
				new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, isResult: true),
				new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, isResult: true),
				new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.AreaBlock),
				//Options
				new DictionaryFlowProperty(this, "MouseSpeed", "Medium", DictionaryFlowPropertyKeys.MouseSpeed),
				new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsCaseSensitivity),
				new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsDirtyEdgeMode),
				new DictionaryFlowProperty(this, "OcrConcurrency", DictionaryFlowPropertyKeys.OcrConcurrency, false, false),
				DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
				new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10, false),
				DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
				new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, 3, BooleanNumberBlockFlowPropertyKeys.NoMovement)
			);
		}

		public override IEnumerable<string> SearchBy
		{
			get
			{
				// Cached on first read; Title is captured then, so a later change of title does
				// not reach search.
				return searchBy ?? (searchBy = new List<string>()
				{
					Title,
					"Mouse"
				});
			}
		}

		public override IBuildingBlockM Copy(System.DateTime time)
		{
			// The type argument must name this class, or copies come out as a different block.
			return this.CopyBB<HoverTextBuildingBlockM>(time);
		}
	}
}
