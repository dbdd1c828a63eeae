namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Defines no key; the similarly named Methods class is a separate type.
    /// </summary>
    public class UseDesktopWindowMethodBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.UseDesktopWindowMethodBlockFlowProperty>
    {
    }
}
