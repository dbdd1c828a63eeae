namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Two keys for DataFileFlowProperty, each string equal to its field name.
    /// </summary>
    public class DataFileFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.DataFileFlowProperty>
    {
        public static DataFileFlowPropertyKeys TabularData = new DataFileFlowPropertyKeys() { Key = "TabularData" };
        public static DataFileFlowPropertyKeys UploadDataFile = new DataFileFlowPropertyKeys() { Key = "UploadDataFile" };
    }
}
