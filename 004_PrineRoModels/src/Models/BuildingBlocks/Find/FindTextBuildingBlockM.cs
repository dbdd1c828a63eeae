using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.Find {
    /// <summary>
    /// Flow block that locates text on screen by OCR. It mirrors Find image, but text, OCR
    /// language, case sensitivity, dirty edge mode and OCR concurrency take the place of image and
    /// precision.
    /// </summary>
    public class FindTextBuildingBlockM : BuildingBlockBase {
        #region Fields

        private List<string> searchBy;

        #endregion

        #region Constructors

        #endregion

        #region Methods

        /// <summary>
        /// Title is assigned first because SearchBy's cached list is built from it. The defaults
        /// are timeout 10 and no-movement wait 3, with case sensitivity, dirty edge mode and
        /// wait-not-found all off.
        /// </summary>
        protected override void OnInitialize() {
            Title = "Find text";
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, false, false, true, false, true, false, null, true,false),
                new DictionaryFlowProperty(this, "OcrLanguage", DictionaryFlowPropertyKeys.OcrLanguage, false, true),
                new SignalFlowProperty(this, Constants.FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, false),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, Constants.CaptureTypeEnum.Point, true),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.AreaBlock, false, true, false, false),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsCaseSensitivity, false),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsDirtyEdgeMode, false),
                new DictionaryFlowProperty(this, "OcrConcurrency", DictionaryFlowPropertyKeys.OcrConcurrency, false, false),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10, false),
                DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, 3, BooleanNumberBlockFlowPropertyKeys.NoMovement),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.WaitNotFound, false));
        }

        public override IEnumerable<string> SearchBy {
            get {
                // Cached on first read, keeping the Title of that moment. "OCR" is listed here but
                // not on Find image, so searching for it leaves the image block out.
                return searchBy ?? (searchBy = new List<string> { Title, "Recognize", "OCR" });
            }
        }

        /// <summary>
        /// Keep the type argument equal to this class, or the copy becomes another block type.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time) =>
            CopyBB<FindTextBuildingBlockM>(time);
        #endregion Methods
    }
}
