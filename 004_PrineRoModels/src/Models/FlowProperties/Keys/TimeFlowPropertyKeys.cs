namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class TimeFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.TimeFlowProperty>
    {
        /// <summary>
        /// Data type counterparts of TimeBlock, OffsetTimeBlock and ResultTimeBlock, without the
        /// Block suffix.
        /// </summary>
        public static TimeFlowPropertyKeys Time = new TimeFlowPropertyKeys() { Key = "Time" };
        public static TimeFlowPropertyKeys OffsetTime = new TimeFlowPropertyKeys() { Key = "OffsetTime" };
        public static TimeFlowPropertyKeys ResultTime = new TimeFlowPropertyKeys() { Key = "ResultTime" };
    }
}
