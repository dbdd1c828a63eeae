using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Text result that overrides the base direction to output only.
    /// </summary>
    public class TextResultFlowProperty : TextFlowProperty
    {
        protected TextResultFlowProperty()
        {
            CanHaveValue = true;
        }

        public TextResultFlowProperty(IBuildingBlockM parentBuildingBlock, TextFlowPropertyKeys key, bool isMain = false) 
            : base(parentBuildingBlock, key, isMain)
        {

            CanHaveValue = true;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Output; }
        }
    }
}
