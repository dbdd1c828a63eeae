namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Three keys: the input date block, its offset, and the result. Each string equals its field
    /// name.
    /// </summary>
    public class DateBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.DateBlockFlowProperty>
    {
        public static DateBlockFlowPropertyKeys DateBlock = new DateBlockFlowPropertyKeys() { Key = "DateBlock" };
        public static DateBlockFlowPropertyKeys OffsetDateBlock = new DateBlockFlowPropertyKeys() { Key = "OffsetDateBlock" };
        public static DateBlockFlowPropertyKeys ResultDateBlock = new DateBlockFlowPropertyKeys() { Key = "ResultDateBlock" };
    }
}
