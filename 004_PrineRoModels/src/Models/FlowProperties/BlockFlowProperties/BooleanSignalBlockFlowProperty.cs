using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using static PrineRo.Models.Extensions.ModelsExtensions;
namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Boolean block that can also include signal flow
    /// </summary>
    public class BooleanSignalBlockFlowProperty : BooleanBlockFlowProperty
    {

        /// <summary>
        /// Runs the base parameterless constructor, so CanHaveValue is false and FlowProperties
        /// null.
        /// </summary>
        private BooleanSignalBlockFlowProperty()
        {

        }
        /// <summary>
        /// There is no true child. The signal flow becomes the false child, so FalsePropertyKey
        /// takes its key. Both default value and isMain are false.
        /// </summary>
        public BooleanSignalBlockFlowProperty(IBuildingBlockM parentBuildingBlock, BooleanFlowPropertyKeys booleanKey, SignalFlowPropertyKeys signalKey, BooleanSignalBlockFlowPropertyKeys key) : base(parentBuildingBlock, key, booleanKey, ConnectorDirectionEnum.Both, null, 
            new SignalFlowProperty(
        parentBuildingBlock, FlowPropertyType.Value, signalKey, ConnectorDirectionEnum.Both, true, false), false, false) {   }
    }
}
