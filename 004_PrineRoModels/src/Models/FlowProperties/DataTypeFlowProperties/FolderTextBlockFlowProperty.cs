using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Text block for a folder path. It holds a FolderTextFlowProperty and, if requested, an
    /// input-method choice list.
    /// </summary>
    public class FolderTextBlockFlowProperty : BaseTypeTextBlockFlowProperty
    {
        private FolderTextBlockFlowProperty()
        {

        }

        public FolderTextBlockFlowProperty(IBuildingBlockM parentBuildingBlock, TypeTextBlockFlowPropertyKeys key, bool canHaveOutput = true, bool isCanChangedInputMethod = false, bool isAddFieldVisible = true, string undeletedText = null, bool isMain = false, bool isMainInputMethod = false)
            : base(parentBuildingBlock, key, false, isAddFieldVisible, isMain, false)
        {
            // undeletedText and isMain go to the inner text property. The block gets its own
            // isMain through the base call.
            var tokenizedTextFlowProperty = new FolderTextFlowProperty(parentBuildingBlock, TokenizedTextFlowPropertyKeys.TokenizedText, undeletedText, isMain);
            // The output connector is created before the property is added, so it is already there
            // once it is part of the block.
            if (canHaveOutput)
                tokenizedTextFlowProperty.CreateOutputConnector<LText>();
            FlowProperties.AddFlowProperty(this, tokenizedTextFlowProperty);
            if (isCanChangedInputMethod)
            {
                // The "Text" default is passed in directly, so the first key from the dictionary
                // repository is not looked up.
                var inputTextMethod = new DictionaryFlowProperty(parentBuildingBlock, "InputTextMethod", new LText("Text"), DictionaryFlowPropertyKeys.InputType)
                {
                    IsMain = isMainInputMethod
                };

                FlowProperties.AddFlowProperty(this, inputTextMethod);
            }

        }
    }
}
