using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.Find {
    /// <summary>
    /// Flow block that searches the screen for an image. It takes an image and a precision setting
    /// where the text blocks take text and OCR options.
    /// </summary>
    public sealed class FindImageBuildingBlockM : BuildingBlockBase {
        #region Fields

        private List<string> searchBy;

        #endregion

        #region Constructor

        #endregion

        #region Methods

        /// <summary>
        /// Title is set first because SearchBy builds its keyword list from it. A SearchBy read
        /// before this runs would cache the earlier Title. Timeout defaults to 10 and the
        /// no-movement wait to 3.
        /// </summary>
        protected override void OnInitialize() {
            Title = "Find image";
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new ImageFlowProperty(this, true),
                new SignalFlowProperty(this, Constants.FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, false),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, Constants.CaptureTypeEnum.Point, true),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),
                new ImagePrecisionBlockFlowProperty(this, ImagePrecisionBlockFlowPropertyKeys.ImagePrecision),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.AreaBlock, false, true, false, false),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10, false),
                DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, 3, BooleanNumberBlockFlowPropertyKeys.NoMovement),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.WaitNotFound, false));
        }

        public override IEnumerable<string> SearchBy {
            get {
                // Built on first read and then cached, so later Title changes are not picked up.
                // "Recognize" is shared with the text blocks, so one search for it lists them all.
                return searchBy ?? (searchBy = new List<string> { Title, "Recognize" });
            }
        }

        /// <summary>
        /// The type argument must name this class so the copy comes back as the same block type.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time) =>
            CopyBB<FindImageBuildingBlockM>(time);
        #endregion Methods
    }
}
