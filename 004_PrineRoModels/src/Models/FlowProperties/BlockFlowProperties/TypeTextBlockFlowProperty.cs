using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Typed-text setting: a tokenized text field, optionally followed by an input-method choice.
    /// </summary>
    public class TypeTextBlockFlowProperty : BaseTypeTextBlockFlowProperty
    {
        private TypeTextBlockFlowProperty()
        {
        }

        public TypeTextBlockFlowProperty(IBuildingBlockM parentBuildingBlock, TypeTextBlockFlowPropertyKeys key, bool canCaptureKeystrokes = false, bool filterCaptureKeystrokes = false, bool canHaveOutput = true, bool isCanChangedInputMethod = false, bool isAddFieldVisible = true, bool isInsertTokenHide = false, string undeletedText = null, bool isMain = false, bool isMainInputMethod = false)           
            : base(parentBuildingBlock, key, isInsertTokenHide, isAddFieldVisible, isMain, filterCaptureKeystrokes)
        {
            // FlowProperties is not assigned in this class, so the base constructor must create it
            // before this line.
            TokenizedTextFlowProperty tokenizedTextFlowProperty = new TokenizedTextFlowProperty(parentBuildingBlock, TokenizedTextFlowPropertyKeys.TokenizedText, canCaptureKeystrokes, undeletedText, isMain, filterCaptureKeystrokes);
            // Without canHaveOutput, the typed text gets no output connector and cannot feed other
            // blocks.
            if(canHaveOutput)
            {
                tokenizedTextFlowProperty.CreateOutputConnector<LText>();
            }
            FlowProperties.AddFlowProperty(this, tokenizedTextFlowProperty);

            // The input-method dictionary defaults to "Text". Its IsMain comes from
            // isMainInputMethod, not from isMain.
            if (isCanChangedInputMethod)
            {
                DictionaryFlowProperty dictinaryFlowProperty = new DictionaryFlowProperty(parentBuildingBlock, "InputTextMethod", new LText("Text"), DictionaryFlowPropertyKeys.InputType, false, false, ConnectorDirectionEnum.None)
                {
                    IsMain = isMainInputMethod
                };
                FlowProperties.AddFlowProperty(this, dictinaryFlowProperty);
            }
        }
    }
}
