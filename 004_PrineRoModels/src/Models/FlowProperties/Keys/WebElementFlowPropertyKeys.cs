namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class WebElementFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.WebElementFlowProperty>
    {
        /// <summary>
        /// Three keys share one type: one for a single element, and one for each end of a drag.
        /// </summary>
        public static WebElementFlowPropertyKeys WebElement = new WebElementFlowPropertyKeys() { Key = "WebElement" };
        public static WebElementFlowPropertyKeys DragFromWebElement = new WebElementFlowPropertyKeys() { Key = "DragFromWebElement" };
        public static WebElementFlowPropertyKeys DragToWebElement = new WebElementFlowPropertyKeys() { Key = "DragToWebElement" };
    }
}
