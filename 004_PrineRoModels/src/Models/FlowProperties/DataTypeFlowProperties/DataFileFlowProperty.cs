using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// File value with no connector. isMain defaults to true, unlike the date and time properties.
    /// </summary>
    public class DataFileFlowProperty : DataTypeFlowProperty<LFile>
    {
        protected DataFileFlowProperty()
        {
            CanHaveValue = true;
        }

        public DataFileFlowProperty(IBuildingBlockM parentBuildingBlock, DataFileFlowPropertyKeys key, bool isMain = true)
            : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.None; }
        }

    }
}
