namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Single key for DatabaseBlockFlowProperty; its string equals the field name.
    /// </summary>
    public class DatabaseBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.DatabaseBlockFlowProperty>
    {
        public static DatabaseBlockFlowPropertyKeys DatabaseBlock = new DatabaseBlockFlowPropertyKeys() { Key = "DatabaseBlock" };
    }
}
