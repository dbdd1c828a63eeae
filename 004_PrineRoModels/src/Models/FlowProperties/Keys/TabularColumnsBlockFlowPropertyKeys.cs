namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class TabularColumnsBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.TabularColumnsBlockFlowProperty>
    {
        /// <summary>
        /// Only key of this type; the key text matches the field name.
        /// </summary>
        public static TabularColumnsBlockFlowPropertyKeys TabularColumnsBlock = new TabularColumnsBlockFlowPropertyKeys() { Key = "TabularColumnsBlock" };
    }
}
