namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Value-level counterparts of the date-time block keys: input, offset and result.
    /// </summary>
    public class DateTimeFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.DateTimeFlowProperty>
    {
        public static DateTimeFlowPropertyKeys DateTime = new DateTimeFlowPropertyKeys() { Key = "DateTime" };
        public static DateTimeFlowPropertyKeys OffsetDateTime = new DateTimeFlowPropertyKeys() { Key = "OffsetDateTime" };
        public static DateTimeFlowPropertyKeys ResultDateTime = new DateTimeFlowPropertyKeys() { Key = "ResultDateTime" };
    }
}
