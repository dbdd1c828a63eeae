using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using System.ComponentModel;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Screen area value. It connects only as an output, and IsResult marks whether it is a result
    /// of the step.
    /// </summary>
    public class AreaFlowProperty : DataTypeFlowProperty<LArea>
    {
        protected AreaFlowProperty()
        {
            CanHaveValue = true;
        }

        /// <summary>
        /// Unlike the web element and database properties, isMain defaults to false here.
        /// </summary>
        public AreaFlowProperty(IBuildingBlockM parentBuildingBlock, AreaFlowPropertyKeys key, bool isResult = false, bool isMain = false) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            IsResult = isResult;

            CanHaveValue = true;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Output; }
        }

        /// <summary>
        /// The attribute only describes the default; the false value comes from the bool itself or
        /// the constructor.
        /// </summary>
        [DefaultValue(false)]
        public bool IsResult { get; set; }
    }
}
