using System;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DynamicFlowProperties
{
    /// <summary>
    /// Text of a dynamic field of an element; TemplateId names the field it fills.
    /// </summary>
    public class TextFieldFlowProperty : DataTypeFlowProperty<LText>, ITemplateId
    {
        protected TextFieldFlowProperty()
        {
            CanHaveValue = true;
        }

        public Guid TemplateId { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.Both;
    }
}
