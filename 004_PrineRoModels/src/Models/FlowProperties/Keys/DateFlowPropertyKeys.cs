namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Value-level counterparts of the date block keys: input, offset and result.
    /// </summary>
    public class DateFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.DateFlowProperty>
    {
        public static DateFlowPropertyKeys Date = new DateFlowPropertyKeys() { Key = "Date" };
        public static DateFlowPropertyKeys OffsetDate = new DateFlowPropertyKeys() { Key = "OffsetDate" };
        public static DateFlowPropertyKeys ResultDate = new DateFlowPropertyKeys() { Key = "ResultDate" };
    }
}
