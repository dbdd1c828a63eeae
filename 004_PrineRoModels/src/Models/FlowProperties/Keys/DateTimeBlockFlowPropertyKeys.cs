namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Three keys: the input date-time block, its offset, and the result. Each string equals its
    /// field name.
    /// </summary>
    public class DateTimeBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.DateTimeBlockFlowProperty>
    {
        public static DateTimeBlockFlowPropertyKeys DateTimeBlock = new DateTimeBlockFlowPropertyKeys() { Key = "DateTimeBlock" };
        public static DateTimeBlockFlowPropertyKeys OffsetDateTimeBlock = new DateTimeBlockFlowPropertyKeys() { Key = "OffsetDateTimeBlock" };
        public static DateTimeBlockFlowPropertyKeys ResultDateTimeBlock = new DateTimeBlockFlowPropertyKeys() { Key = "ResultDateTimeBlock" };
    }
}
