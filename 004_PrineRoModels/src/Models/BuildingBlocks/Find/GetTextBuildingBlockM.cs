using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.Find {
    /// <summary>
    /// Flow block that reads text by OCR from an area and returns it as a text result. It has a
    /// find format defaulting to "text" and an optional filter. Unlike Find text, it has no
    /// wait-not-found option.
    /// </summary>
    public class GetTextBuildingBlockM : BuildingBlockBase {
        #region Fields

        private List<string> searchBy;

        #endregion

        #region Constructor

        #endregion

        #region Methods

        /// <summary>
        /// Title comes first since the SearchBy list is built from it. This area block is the only
        /// one in these blocks built with its third flag set. Defaults are timeout 10 and
        /// no-movement wait 3.
        /// </summary>
        protected override void OnInitialize() {
            Title = "Get text";
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.AreaBlock, false, true, true, false),
                new DictionaryFlowProperty(this, "OcrLanguage", DictionaryFlowPropertyKeys.OcrLanguage, false, true),
                new SignalFlowProperty(this, Constants.FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, false),
                new TextResultFlowProperty(this, TextFlowPropertyKeys.TextResult, false),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, Constants.CaptureTypeEnum.Point, true),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),
                new TokenizedTextFlowProperty(this, TokenizedTextFlowPropertyKeys.FindFormat, false, "text", false, false),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsCaseSensitivity, false),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsDirtyEdgeMode, false),
                new DictionaryFlowProperty(this, "OcrConcurrency", DictionaryFlowPropertyKeys.OcrConcurrency, false, false),
                DictionaryContentBlockFlowProperty.CreateFilterTextBlock(this, false, "Filter"),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10, false),
                DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, 3, BooleanNumberBlockFlowPropertyKeys.NoMovement));
        }

        public override IEnumerable<string> SearchBy {
            get {
                // "Read" appears only here, so it singles this block out among the OCR blocks. The
                // list is cached after the first read.
                return searchBy ?? (searchBy = new List<string> { Title, "Read", "Recognize", "OCR" });
            }
        }

        /// <summary>
        /// The type argument must match this class so the copy keeps the Get text type.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time) =>
            CopyBB<GetTextBuildingBlockM>(time);
        #endregion Methods
    }

}
