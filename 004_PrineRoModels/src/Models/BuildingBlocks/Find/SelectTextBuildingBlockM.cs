using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using System.Collections.Generic;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Constants;

namespace PrineRo.Models.Models.BuildingBlocks.Find {

    /// <summary>
    /// Flow block that finds text by OCR and selects it with the mouse. It shares Find text's
    /// properties, adds a mouse speed defaulting to "Medium" with no connector direction, and has
    /// no wait-not-found option.
    /// </summary>
    public class SelectTextBuildingBlockM : BuildingBlockBase {
        #region Fields

        private List<string> searchBy;

        #endregion

        #region Constructors

        #endregion

        #region Methods

        /// <summary>
        /// Title is set before the properties because SearchBy caches a list built from it. Timeout
        /// defaults to 10 and the no-movement wait to 3.
        /// </summary>
        protected override void OnInitialize() {
            Title = "Select text";
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, false, false, true, false, true, false, null, true,false),
                new DictionaryFlowProperty(this, "OcrLanguage", DictionaryFlowPropertyKeys.OcrLanguage, false, true),
                new SignalFlowProperty(this, Constants.FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, false),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, Constants.CaptureTypeEnum.Point, true),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.AreaBlock, false, true, false, false),
                new DictionaryFlowProperty(this, "MouseSpeed", (LText)"Medium", DictionaryFlowPropertyKeys.MouseSpeed, false, false, ConnectorDirectionEnum.None),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsCaseSensitivity, false),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsDirtyEdgeMode, false),
                new DictionaryFlowProperty(this, "OcrConcurrency", DictionaryFlowPropertyKeys.OcrConcurrency, false, false),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10, false),
                DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, 3, BooleanNumberBlockFlowPropertyKeys.NoMovement));
        }

        public override IEnumerable<string> SearchBy {
            get {
                // Same keywords as Find text, so a search for either keyword lists both blocks.
                // The list is built once and kept.
                return searchBy ?? (searchBy = new List<string> { Title, "Recognize", "OCR" });
            }
        }

        /// <summary>
        /// The type argument has to name this class so the copy stays a Select text block.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time) =>
            CopyBB<SelectTextBuildingBlockM>(time);
        #endregion Methods
    }
}
