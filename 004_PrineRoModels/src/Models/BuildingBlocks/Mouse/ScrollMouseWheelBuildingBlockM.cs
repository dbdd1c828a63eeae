using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.Mouse
{
	/// <summary>
	/// Block that turns the mouse wheel, by default downward one step, optionally at a given point.
	/// </summary>
	public sealed class ScrollMouseWheelBuildingBlockM : BuildingBlockBase
	{
		private List<string> searchBy;

		protected override void OnInitialize()
		{
			Title = "Scroll wheel";
			// The direction default is an LText, unlike the plain string used for speed. Position
			// is captured as a point; amount defaults to 1 and delay to 0.5.
			AddFlowProperties(
				new HeaderFlowProperty(this),
				new DictionaryFlowProperty(this, "DirectionVertical", new LDataTypes.LText("Down"), DictionaryFlowPropertyKeys.Type),
				new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.PositionBlock, captureType: CaptureTypeEnum.Point),
				new NumberFlowProperty(this, NumberFlowPropertyKeys.Amount, 1, false),
				new NumberFlowProperty(this, NumberFlowPropertyKeys.Delay, 0.5, false),
				new DictionaryFlowProperty(this, "MouseSpeed", "Medium", DictionaryFlowPropertyKeys.MouseSpeed),
				new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, 3, BooleanNumberBlockFlowPropertyKeys.NoMovement)
			);
		}

		public override IEnumerable<string> SearchBy
		{
			get
			{
				// "Down" and "Up" let a search by direction find this block.
				return searchBy ?? (searchBy = new List<string>()
				{
					Title,
					"Mouse",
					"Down",
					"Up"
				});
			}
		}

		public override IBuildingBlockM Copy(System.DateTime time)
		{
			return this.CopyBB<ScrollMouseWheelBuildingBlockM>(time);
		}
	}
}
