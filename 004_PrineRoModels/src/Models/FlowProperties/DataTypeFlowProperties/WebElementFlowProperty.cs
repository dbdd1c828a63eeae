using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Web element value held as an LList. It can be connected in both directions, and it carries a
    /// header title that depends on the key.
    /// </summary>
    public class WebElementFlowProperty : DataTypeFlowProperty<LList>
    {
        protected WebElementFlowProperty()
        {
            CanHaveValue = true;
        }

        /// <summary>
        /// Uses the plain WebElement key, so HeaderTitle ends up null.
        /// </summary>
        public WebElementFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain = true) : this(parentBuildingBlock, WebElementFlowPropertyKeys.WebElement, isMain)
        {
        }
        public WebElementFlowProperty(IBuildingBlockM parentBuildingBlock, WebElementFlowPropertyKeys key, bool isMain = true) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
            HeaderTitle = GetHeaderTitle(key);
        }

        public string HeaderTitle { get; set; }

        /// <summary>
        /// Only the two drag keys get a title, "Start Element" and "End Element". Every other key
        /// returns null.
        /// </summary>
        private string GetHeaderTitle(WebElementFlowPropertyKeys key)
        {
            if (key == WebElementFlowPropertyKeys.DragFromWebElement)
            {
                return "Start Element";
            }
            if (key == WebElementFlowPropertyKeys.DragToWebElement)
            {
                return "End Element";
            }
            return null;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Both; }
        }
    }
}
