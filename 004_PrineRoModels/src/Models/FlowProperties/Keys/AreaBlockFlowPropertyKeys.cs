namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Each Key string equals its field name. The generic argument ties these keys to
    /// AreaBlockFlowProperty.
    /// </summary>
    public class AreaBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.AreaBlockFlowProperty>
    {
        public static AreaBlockFlowPropertyKeys AreaBlock = new AreaBlockFlowPropertyKeys() { Key = "AreaBlock" };
        public static AreaBlockFlowPropertyKeys ResultAreaBlock = new AreaBlockFlowPropertyKeys() { Key = "ResultAreaBlock" };
    }
}
