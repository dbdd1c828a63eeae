namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Bound to a data type property rather than a block property.
    /// </summary>
    public class ImageFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.ImageFlowProperty>
    {
        public static ImageFlowPropertyKeys Image = new ImageFlowPropertyKeys() { Key = "Image" };
    }
}
