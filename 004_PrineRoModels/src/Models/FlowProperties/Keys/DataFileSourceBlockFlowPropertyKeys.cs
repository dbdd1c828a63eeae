namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Single key for DataFileSourceBlockFlowProperty; its string equals the field name.
    /// </summary>
    public class DataFileSourceBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.DataFileSourceBlockFlowProperty>
    {
        public static DataFileSourceBlockFlowPropertyKeys UploadSourceBlock = new DataFileSourceBlockFlowPropertyKeys() { Key = "UploadSourceBlock" };
    }
}
