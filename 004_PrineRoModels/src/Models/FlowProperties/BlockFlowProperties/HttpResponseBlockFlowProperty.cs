using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Response text value with four result children: code, headers, body and response time.
    /// </summary>
    public class HttpResponseBlockFlowProperty : DataTypeFlowProperty<LText>, IBlockFlowPropertyM, IExpandable
    {
        private HttpResponseBlockFlowProperty()
        {
        }

        public HttpResponseBlockFlowProperty(IBuildingBlockM parentBuildingBlock, IFlowPropertyKeys key, FlowPropertyType propertyType = FlowPropertyType.Value, bool isMain = false)
            : base(parentBuildingBlock, key, propertyType, isMain)
        {
            FlowProperties = new List<IFlowPropertyM>();
            // Children are added in this order. Each is created with isMain true, whatever isMain
            // argument this property received.
            FlowProperties.AddFlowProperty(this,
                                     new TextResultFlowProperty(parentBuildingBlock, TextFlowPropertyKeys.ResponseCode, true));
            FlowProperties.AddFlowProperty(this,
                new TextResultFlowProperty(parentBuildingBlock, TextFlowPropertyKeys.ResponseHeaders, true));
            FlowProperties.AddFlowProperty(this,
                new TextResultFlowProperty(parentBuildingBlock, TextFlowPropertyKeys.ResponseBody, true));
            FlowProperties.AddFlowProperty(this,
                new NumberResultFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.ResponseTime, true));
        }

        public List<IFlowPropertyM> FlowProperties { get; set; }

        /// <summary>
        /// Only an output connector, so the response can be passed on but not supplied from
        /// outside.
        /// </summary>
        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.Output;

        [DefaultValue(false)]
        public bool IsExpanded { get; set; }
    }
}
