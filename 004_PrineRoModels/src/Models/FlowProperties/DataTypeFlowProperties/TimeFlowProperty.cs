using System.ComponentModel;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Time value with no connector. IsResult marks whether it is a step result.
    /// </summary>
    public class TimeFlowProperty : DataTypeFlowProperty<LTime>
    {
        protected TimeFlowProperty()
        {
            CanHaveValue = true;
        }

        public TimeFlowProperty(IBuildingBlockM parentBuildingBlock, TimeFlowPropertyKeys key, bool isResult = false, bool isMain = false)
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
        /// Metadata only. The actual default comes from the bool's default or from the isResult
        /// argument.
        /// </summary>
        [DefaultValue(false)]
        public bool IsResult { get; set; }
    }
}
