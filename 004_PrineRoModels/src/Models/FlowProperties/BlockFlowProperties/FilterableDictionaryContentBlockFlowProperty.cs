using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Block made of a desktop element picker followed by the given pattern methods. It has no
    /// connector.
    /// </summary>
    public class FilterableDictionaryContentBlockFlowProperty : DesktopElementExecutePattenBlockFlowProperty
    {
        protected FilterableDictionaryContentBlockFlowProperty()
        {
        }

        public FilterableDictionaryContentBlockFlowProperty(IBuildingBlockM parentBuildingBlock, DictionaryContentBlockFlowProperty patternMethods, bool isMain = true)
        {
            var desktopElementBlock = new DesktopElementBlockFlowProperty(parentBuildingBlock, isMain);

            // A new list is assigned before adding, so any list already held is replaced rather
            // than appended to.
            FlowProperties = new List<IFlowPropertyM>();

            // The element block and the pattern methods are added in one call, with this block as
            // the owner.
            FlowProperties.AddFlowProperty(this, desktopElementBlock, patternMethods);
        }

        protected override ConnectorDirectionEnum ConnectorDirection { get { return ConnectorDirectionEnum.None; } }
    }
}
