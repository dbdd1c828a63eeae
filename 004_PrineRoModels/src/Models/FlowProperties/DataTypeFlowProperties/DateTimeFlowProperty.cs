using System.ComponentModel;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Combined date and time value with no connector. IsResult marks whether it is a step result.
    /// </summary>
    public class DateTimeFlowProperty : DataTypeFlowProperty<LDateTime>
    {
        protected DateTimeFlowProperty()
        {
            CanHaveValue = true;
        }

        public DateTimeFlowProperty(IBuildingBlockM parentBuildingBlock, DateTimeFlowPropertyKeys key,  bool isResult = false, bool isMain = false)
            : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
            IsResult = isResult;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.None; }
        }

        /// <summary>
        /// Metadata only. The value itself starts false unless the constructor sets it.
        /// </summary>
        [DefaultValue(false)]
        public bool IsResult { get; set; }
    }
}
