namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Defines no key instance of its own; it only binds the type.
    /// </summary>
    public class ImageScalePrecisionBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.ImageScalePrecisionBlockFlowProperty>
    {
    }
}
