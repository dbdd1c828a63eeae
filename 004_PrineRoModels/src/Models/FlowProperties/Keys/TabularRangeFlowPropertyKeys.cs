namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class TabularRangeFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.TabularRangeFlowProperty>
    {
        /// <summary>
        /// Bound to a data type property; the key text matches the field name.
        /// </summary>
        public static TabularRangeFlowPropertyKeys TabularRange = new TabularRangeFlowPropertyKeys() { Key = "TabularRange" };
    }
}
