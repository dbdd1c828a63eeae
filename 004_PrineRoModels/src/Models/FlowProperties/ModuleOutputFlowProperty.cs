using System;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties
{
    /// <summary>
    /// Value port of a module: it has only an output connector and is matched to the template's
    /// port by TemplateId.
    /// </summary>
    public class ModuleOutputFlowProperty : DataTypeFlowProperty<LSignal>, ITemplateId
    {
        protected ModuleOutputFlowProperty()
        {
        }

        public ModuleOutputFlowProperty(IBuildingBlockM parentBuildingBlock, FlowPropertyType propertyType, string key, bool isMain = false)
        {
            ParentBuildingBlock = parentBuildingBlock;
            Key = key;
            PropertyType = propertyType;
            IsMain = isMain;
            CreateConnector();
        }

        public Guid TemplateId { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.Output;
    }
}
