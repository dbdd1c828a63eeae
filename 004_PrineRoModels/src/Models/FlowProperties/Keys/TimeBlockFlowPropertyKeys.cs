namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class TimeBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.TimeBlockFlowProperty>
    {
        /// <summary>
        /// Three keys share one type, so only their Key strings tell them apart.
        /// </summary>
        public static TimeBlockFlowPropertyKeys TimeBlock = new TimeBlockFlowPropertyKeys() { Key = "TimeBlock" };
        public static TimeBlockFlowPropertyKeys OffsetTimeBlock = new TimeBlockFlowPropertyKeys() { Key = "OffsetTimeBlock" };
        public static TimeBlockFlowPropertyKeys ResultTimeBlock = new TimeBlockFlowPropertyKeys() { Key = "ResultTimeBlock" };
    }
}
