using System.ComponentModel;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Date value with no connector, so it is edited in place rather than wired. IsResult marks
    /// whether it is a step result.
    /// </summary>
    public class DateFlowProperty : DataTypeFlowProperty<LDate>
    {
        protected DateFlowProperty()
        {
            CanHaveValue = true;
        }

        public DateFlowProperty(IBuildingBlockM parentBuildingBlock, DateFlowPropertyKeys key, bool isResult = false, bool isMain = false)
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
        /// The attribute is metadata only. IsResult starts false because bool does, unless the
        /// constructor sets it.
        /// </summary>
        [DefaultValue(false)]
        public bool IsResult { get; set; }
    }
}
