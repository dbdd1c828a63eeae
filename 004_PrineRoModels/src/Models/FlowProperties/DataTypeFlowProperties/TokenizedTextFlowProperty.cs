using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Text input that can record keystrokes and can have a protected default. Only input
    /// connections are allowed.
    /// </summary>
    public class TokenizedTextFlowProperty: DataTypeFlowProperty<LText>
    {
        protected TokenizedTextFlowProperty()
        {
            CanHaveValue = true;
        }

        public TokenizedTextFlowProperty(IBuildingBlockM parentBuildingBlock, TokenizedTextFlowPropertyKeys key, bool canCaptureKeystrokes = false, string undeletedText = null, bool isMain = false,bool filterCaptureKeystrokes=false) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            
            
            CanHaveValue = true;
            CanCaptureKeystrokes = canCaptureKeystrokes;
            FilterCaptureKeystrokes = filterCaptureKeystrokes;
            // Null or empty undeletedText keeps the current DefaultValue. Otherwise "Name" becomes
            // "@@Name@@".
            if (!string.IsNullOrEmpty(undeletedText))
            {
                DefaultValue=new LText("@@" + undeletedText + "@@");
            }
        }

        public bool CanCaptureKeystrokes { get; set; }

        /// <summary>
        /// Set only from the constructor flag; false unless requested.
        /// </summary>
        public bool FilterCaptureKeystrokes { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Input; }
        }
    }
}
