namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class SwitchBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.SwitchBlockFlowProperty>
    {
        /// <summary>
        /// Only key of this type; the key text matches the field name.
        /// </summary>
        public static SwitchBlockFlowPropertyKeys SwitchBlock = new SwitchBlockFlowPropertyKeys() { Key = "SwitchBlock" };
    }
}
