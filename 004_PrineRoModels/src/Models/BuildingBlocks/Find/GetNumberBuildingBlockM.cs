using System.Collections.Generic;
using System.Globalization;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.BuildingBlocks.Find
{
	/// <summary>
	/// Reads a number inside a screen area by OCR and gives it as Result, with its position and
	/// area as further outputs; NotFound is the signal for no match.
	/// </summary>
	public class GetNumberBuildingBlockM : BuildingBlockBase
	{
		private List<string> searchBy;

		protected override void OnInitialize()
		{
			Title = "Get number";
			// The separator defaults are read from the current culture when the block is
			// initialized: en-US gives "," for groups and "." for decimals, de-DE the reverse. The
			// same flow may therefore get different defaults on another machine. FindFormat
			// defaults to the "number" token.
			AddFlowProperties(
				new HeaderFlowProperty(this),
				new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.AreaBlock, false, true, true),
				new DictionaryFlowProperty(this, "OcrLanguage", DictionaryFlowPropertyKeys.OcrLanguage, false, true),
				new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound),
				new NumberResultFlowProperty(this, NumberFlowPropertyKeys.Result, true),
				new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, isResult: true),
				new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, isResult: true),
				new TokenizedTextFlowProperty(this, TokenizedTextFlowPropertyKeys.FindFormat, false, "number", false, false),
				new TextFlowProperty(this, TextFlowPropertyKeys.GroupSeparator){DefaultValue = new LText(NumberFormatInfo.CurrentInfo.NumberGroupSeparator), IsInSingleLine = true},
				new TextFlowProperty(this, TextFlowPropertyKeys.DecimalSeparator){DefaultValue = new LText(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), IsInSingleLine = true},
				new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsCaseSensitivity),
				new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsDirtyEdgeMode),
				new DictionaryFlowProperty(this, "OcrConcurrency", DictionaryFlowPropertyKeys.OcrConcurrency, false, false),
				DictionaryContentBlockFlowProperty.CreateFilterNumberBlock(this),
				DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
				new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10,false),
				DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
				new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, 3, BooleanNumberBlockFlowPropertyKeys.NoMovement)
			);
		}

		public override IEnumerable<string> SearchBy
		{
			get
			{
				// Cached on first read, so it keeps Title as it was then; "OCR" and "Recognize"
				// find it by method.
				return searchBy ?? (searchBy = new List<string>()
				{
					Title,
					"Read",
					"Recognize",
					"OCR"
				});
			}
		}

		public override IBuildingBlockM Copy(System.DateTime time)
		{
			return this.CopyBB<GetNumberBuildingBlockM>(time);
		}
	}
}
