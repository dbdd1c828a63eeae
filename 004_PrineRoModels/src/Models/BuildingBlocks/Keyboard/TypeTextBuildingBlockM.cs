using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.BuildingBlocks.Keyboard
{
    /// <summary>
    /// Types text by emulating the keyboard; key tokens in the text are typed as hotkeys.
    /// </summary>
    public class TypeTextBuildingBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Type text";
            // The properties are, in order: the header, the text, a checkbox that starts false,
            // the key speed and the no-movement wait. Key speed starts at Fast in the KeySpeed
            // dictionary and has connector direction None. The no-movement timeout defaults to 3.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, true, false, true, true, true, false, null, true, false),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.CheckBox, false),
                new DictionaryFlowProperty(this, "KeySpeed", new LText("Fast"), DictionaryFlowPropertyKeys.KeySpeed, false, false, ConnectorDirectionEnum.None),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.NoMovement));
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<TypeTextBuildingBlockM>(time);
        }
    }
}
