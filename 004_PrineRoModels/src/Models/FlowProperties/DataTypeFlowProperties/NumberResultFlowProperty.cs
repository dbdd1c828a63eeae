using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{

    /// <summary>
    /// Number result that overrides the base direction to output only.
    /// </summary>
    public class NumberResultFlowProperty : NumberFlowProperty
    {
        protected NumberResultFlowProperty()
        {
            CanHaveValue = true;
        }

        /// <summary>
        /// The cast selects the overload that takes a default value, so a result always starts with
        /// no default.
        /// </summary>
        public NumberResultFlowProperty(IBuildingBlockM parentBuildingBlock, NumberFlowPropertyKeys key, bool isMain = true) : base(parentBuildingBlock, key, (LNumber)null, isMain)
        {
            CanHaveValue = true;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Output; }
        }
    }
}
