namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Single key for DatabaseConnectionFlowProperty; its string equals the field name.
    /// </summary>
    public class DatabaseConnectionFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.DatabaseConnectionFlowProperty>
    {
        public static DatabaseConnectionFlowPropertyKeys DatabaseConnection = new DatabaseConnectionFlowPropertyKeys() { Key = "DatabaseConnection" };
    }
}
