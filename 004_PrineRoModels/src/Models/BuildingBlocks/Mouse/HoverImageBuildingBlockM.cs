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
	/// Block that moves the mouse over an image found on screen; its settings are the flow
	/// properties added in OnInitialize.
	/// </summary>
	public class HoverImageBuildingBlockM : BuildingBlockBase
	{
		private List<string> searchBy;

		protected override void OnInitialize()
		{
			Title = "Hover image";
			// ResultAreaBlock is shown as an output, while the later
			// AreaBlock entry is not; both have the same type, so keep their keys apart.
			AddFlowProperties(
				new HeaderFlowProperty(this),
				//Properties
				new ImageFlowProperty(this),
				new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound),
				new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, isResult: true),
				new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, isResult: true),
				new ImagePrecisionBlockFlowProperty(this, ImagePrecisionBlockFlowPropertyKeys.ImagePrecision),
				new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.AreaBlock),
				//Options
				new DictionaryFlowProperty(this, "MouseSpeed", "Medium", DictionaryFlowPropertyKeys.MouseSpeed),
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
				// Built on first read and cached, so it keeps Title as it was at that moment.
				return searchBy ?? (searchBy = new List<string>()
				{
					Title,
					"Mouse"
				});
			}
		}

		public override IBuildingBlockM Copy(System.DateTime time)
		{
			return this.CopyBB<HoverImageBuildingBlockM>(time);
		}
	}
}
