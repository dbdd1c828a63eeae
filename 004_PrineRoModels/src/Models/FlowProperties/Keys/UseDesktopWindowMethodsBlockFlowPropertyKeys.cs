namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class UseDesktopWindowMethodsBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.UseDesktopWindowMethodsBlockFlowProperty>
    {
        /// <summary>
        /// Only key of the Methods type; the key text matches the field name.
        /// </summary>
        public static UseDesktopWindowMethodsBlockFlowPropertyKeys UseDesktopWindowMethodsBlock = new UseDesktopWindowMethodsBlockFlowPropertyKeys() { Key = "UseDesktopWindowMethodsBlock" };
    }
}
