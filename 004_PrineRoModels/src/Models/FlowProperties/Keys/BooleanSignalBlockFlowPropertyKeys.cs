namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Single key for BooleanSignalBlockFlowProperty; its string equals the field name.
    /// </summary>
    public class BooleanSignalBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.BooleanSignalBlockFlowProperty>
    {
        public static BooleanSignalBlockFlowPropertyKeys CloseAll = new BooleanSignalBlockFlowPropertyKeys() { Key = "CloseAll" };
    }
}
