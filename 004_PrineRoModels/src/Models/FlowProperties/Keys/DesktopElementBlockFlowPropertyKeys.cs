namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Three keys: the element itself, and the start and the end of a drag. Each string equals its
    /// field name.
    /// </summary>
    public class DesktopElementBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.DesktopElementBlockFlowProperty>
    {
        public static DesktopElementBlockFlowPropertyKeys DesktopElementBlock = new DesktopElementBlockFlowPropertyKeys() { Key = "DesktopElementBlock" };
        public static DesktopElementBlockFlowPropertyKeys DragFromDesktopElementBlock = new DesktopElementBlockFlowPropertyKeys() { Key = "DragFromDesktopElementBlock" };
        public static DesktopElementBlockFlowPropertyKeys DragToDesktopElementBlock = new DesktopElementBlockFlowPropertyKeys() { Key = "DragToDesktopElementBlock" };
    }
}
