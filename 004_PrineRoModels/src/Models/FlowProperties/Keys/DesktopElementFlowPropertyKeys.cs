namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Value-level counterparts of the element block keys: the element, drag start and drag end.
    /// </summary>
    public class DesktopElementFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.DesktopElementFlowProperty>
    {
        public static DesktopElementFlowPropertyKeys DesktopElement = new DesktopElementFlowPropertyKeys() { Key = "DesktopElement" };
        public static DesktopElementFlowPropertyKeys DragFromDesktopElement = new DesktopElementFlowPropertyKeys() { Key = "DragFromDesktopElement" };
        public static DesktopElementFlowPropertyKeys DragToDesktopElement = new DesktopElementFlowPropertyKeys() { Key = "DragToDesktopElement" };
    }
}
