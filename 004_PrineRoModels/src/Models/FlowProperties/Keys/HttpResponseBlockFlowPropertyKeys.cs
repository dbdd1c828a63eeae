namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Keys for HttpResponseBlockFlowProperty; the generic argument ties each key to that type.
    /// </summary>
    public class HttpResponseBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.HttpResponseBlockFlowProperty>
    {
        public static HttpResponseBlockFlowPropertyKeys HttpResponseBlock = new HttpResponseBlockFlowPropertyKeys() { Key = "HttpResponseBlock" };
    }
}
