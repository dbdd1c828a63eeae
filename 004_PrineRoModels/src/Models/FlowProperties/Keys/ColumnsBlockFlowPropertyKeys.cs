namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Single key for ColumnsBlockFlowProperty; its string equals the field name.
    /// </summary>
    public class ColumnsBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.ColumnsBlockFlowProperty>
    {
        public static ColumnsBlockFlowPropertyKeys Columns = new ColumnsBlockFlowPropertyKeys() { Key = "Columns" };
    }
}
