using System.Collections.Generic;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Block property that wraps one app-name text input. It can add an input method selector and
    /// any extra child properties.
    /// </summary>
    public class AppNameTextBlockFlowProperty : BaseTypeTextBlockFlowProperty
    {
        private AppNameTextBlockFlowProperty()
        {
        }

        public AppNameTextBlockFlowProperty(IBuildingBlockM parentBuildingBlock,
            TypeTextBlockFlowPropertyKeys key,
            bool filterCaptureKeystrokes = false,
            bool canHaveOutput = true,
            bool isCanChangedInputMethod = false,
            bool isAddFieldVisible = true,
            bool isInsertTokenHide = false,
            string undeletedText = null,
            bool isMain = false,
            bool isMainInputMethod = false,
            params IFlowPropertyM[] childs) : base(parentBuildingBlock, key, isInsertTokenHide,
            isAddFieldVisible, isMain, filterCaptureKeystrokes)
        {
            // The inner text property always uses the TokenizedText key, whatever key this block
            // is given.
            var tokenizedTextFlowProperty = new AppNameTextFlowProperty(parentBuildingBlock,
                TokenizedTextFlowPropertyKeys.TokenizedText, undeletedText, isMain);
            // An output connector for the text is added only when canHaveOutput is true, which is
            // the default.
            if (canHaveOutput)
            {
                tokenizedTextFlowProperty.CreateOutputConnector<LText>();
            }

            // Children are added in a fixed order: the text field first, then the optional input
            // method, then the caller's children.
            FlowProperties.AddFlowProperty(this, tokenizedTextFlowProperty);
            if (isCanChangedInputMethod)
            {
                // The selector is stored under "InputTextMethod" with a default of "Text" and has
                // no connector.
                var inputTextMethodDictionaryFlowProperty = new DictionaryFlowProperty(parentBuildingBlock,
                    "InputTextMethod", new LText("Text"),
                    DictionaryFlowPropertyKeys.InputType, false, false,
                    Constants.ConnectorDirectionEnum.None) { IsMain = isMainInputMethod };
                FlowProperties.AddFlowProperty(this, inputTextMethodDictionaryFlowProperty);
            }

            // A null children list adds nothing.
            if (childs != null)
            {
                foreach (var child in childs)
                {
                    FlowProperties.AddFlowProperty(this, child);
                }
            }
        }
    }

    public class AppNameTextFlowProperty : Abstractions.FlowProperties.DataTypeFlowProperty<LText>
    {
        protected AppNameTextFlowProperty()
        {
            CanHaveValue = true;
        }
        public AppNameTextFlowProperty(IBuildingBlockM parentBuildingBlock, TokenizedTextFlowPropertyKeys key,
            string undeletedText = null,
            bool isMain = false) : base(parentBuildingBlock, key, Constants.FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
            // A null or empty undeletedText leaves DefaultValue unset.
            if (!string.IsNullOrEmpty(undeletedText))
            {
                // Wraps the text in "@@" markers, so "abc" becomes "@@abc@@".
                DefaultValue = new LText($"@@{undeletedText}@@");
            }
        }

        protected override Constants.ConnectorDirectionEnum ConnectorDirection => Constants.ConnectorDirectionEnum.Input;
    }
}
