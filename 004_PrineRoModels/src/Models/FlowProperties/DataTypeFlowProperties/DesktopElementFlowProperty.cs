using PrineRo.Common;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    public class DesktopElementFlowProperty : Abstractions.FlowProperties.DataTypeFlowProperty<LList>
    {
        public string HeaderTitle { get; set; }
        /// <summary>
        /// Leaves HeaderTitle null.
        /// </summary>
        public DesktopElementFlowProperty()
        {
            CanHaveValue = true;
        }
        /// <summary>
        /// Uses the DesktopElement key, which has no header title, so HeaderTitle stays null.
        /// </summary>
        public DesktopElementFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain = true)
            : this(parentBuildingBlock, DesktopElementFlowPropertyKeys.DesktopElement, isMain)
        {
        }
        public DesktopElementFlowProperty(IBuildingBlockM parentBuildingBlock, DesktopElementFlowPropertyKeys key, bool isMain = true) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
            HeaderTitle = GetHeaderTitle(key);
        }

        /// <summary>
        /// Only the drag start and drag end keys get a title. Every other key gives null.
        /// </summary>
        private string GetHeaderTitle(DesktopElementFlowPropertyKeys key)
        {
            if (key == DesktopElementFlowPropertyKeys.DragFromDesktopElement)
            {
                return "Start Element";
            }
            else if (key == DesktopElementFlowPropertyKeys.DragToDesktopElement)
            {
                return "End Element";
            }
            else
                return null;
        }

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.Both;
    }
}
