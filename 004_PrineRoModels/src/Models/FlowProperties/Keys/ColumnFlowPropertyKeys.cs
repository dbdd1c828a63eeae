using PrineRo.Models.Models.FlowProperties.DynamicFlowProperties;

namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Key for a column setting; the generic argument ties this key to ColumnFlowProperty values.
    /// </summary>
    public class ColumnFlowPropertyKeys : FlowPropertyKeys<ColumnFlowProperty>
    {
        public ColumnFlowPropertyKeys(string token)
        {
            Key = token;
        }
    }
}
