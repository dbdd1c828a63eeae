namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Single key; its string equals the field name.
    /// </summary>
    public class AreaFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.AreaFlowProperty>
    {
        public static AreaFlowPropertyKeys Area = new AreaFlowPropertyKeys() { Key = "Area" };
    }
}
