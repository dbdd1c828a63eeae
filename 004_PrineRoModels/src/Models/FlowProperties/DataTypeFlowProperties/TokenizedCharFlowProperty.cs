using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Single text value with no connector direction, so it can be neither wired in nor read out.
    /// </summary>
    public class TokenizedCharFlowProperty : Abstractions.FlowProperties.DataTypeFlowProperty<LText>
    {
        protected TokenizedCharFlowProperty()
        {
            CanHaveValue = true;
        }
        #region Constructor
        public TokenizedCharFlowProperty(IBuildingBlockM parentBuildingBlock, TokenizedCharFlowPropertyKeys key, string undeletedText = null, bool isMain = false)
            : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
            // A null or empty undeletedText leaves DefaultValue unset.
            if (!string.IsNullOrEmpty(undeletedText))
            {
                // Wraps the text in "@@" markers, so "x" becomes "@@x@@".
                DefaultValue = new LText($"@@{undeletedText}@@");
            }
        }

        #endregion

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;
    }
}
