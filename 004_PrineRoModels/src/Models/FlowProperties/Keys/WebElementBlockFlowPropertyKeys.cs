namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class WebElementBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.WebElementBlockFlowProperty>
    {
        /// <summary>
        /// Block counterparts of the WebElement, DragFromWebElement and DragToWebElement data type
        /// keys; the drag pair names both ends.
        /// </summary>
        public static WebElementBlockFlowPropertyKeys WebElementBlock = new WebElementBlockFlowPropertyKeys() { Key = "WebElementBlock" };
        public static WebElementBlockFlowPropertyKeys DragFromWebElementBlock = new WebElementBlockFlowPropertyKeys() { Key = "DragFromWebElementBlock" };
        public static WebElementBlockFlowPropertyKeys DragToWebElementBlock = new WebElementBlockFlowPropertyKeys() { Key = "DragToWebElementBlock" };
    }
}
