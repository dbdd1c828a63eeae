namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Single key for DesktopElementExecutePattenBlockFlowProperty; its string equals the field
    /// name.
    /// </summary>
    public class DesktopElementExecutePattenBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.DesktopElementExecutePattenBlockFlowProperty>
    {
        public static DesktopElementExecutePattenBlockFlowPropertyKeys ExecutePatternMethodBlock = new DesktopElementExecutePattenBlockFlowPropertyKeys() { Key = "ExecutePatternMethodBlock" };
    }
}
