using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Models.Constants;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Boolean block paired with a number field, with connectors in both directions.
    /// </summary>
    public class BooleanNumberBlockFlowProperty : BooleanBlockFlowProperty
    {
        private BooleanNumberBlockFlowProperty()
        {
        }

        /// <summary>
        /// The number field is always built with isMain false, whatever the parent's setting, and
        /// receives defaultNumberValue.
        /// </summary>
        public BooleanNumberBlockFlowProperty(IBuildingBlockM parentBuildingBlock,
            BooleanFlowPropertyKeys booleanKey,
            NumberFlowPropertyKeys numberKey,
            LNumber defaultNumberValue,
            BooleanNumberBlockFlowPropertyKeys key)
            : base(parentBuildingBlock,
                key,
                booleanKey,
                ConnectorDirectionEnum.Both,
                new NumberFlowProperty(parentBuildingBlock, numberKey, defaultNumberValue, false),
                (IFlowPropertyM)null,
                false,
                false)
        {
        }

    }
}
