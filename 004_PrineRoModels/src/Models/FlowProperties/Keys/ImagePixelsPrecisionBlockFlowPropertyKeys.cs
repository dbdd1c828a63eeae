namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class ImagePixelsPrecisionBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.ImagePixelsPrecisionBlockFlowProperty>
    {
        /// <summary>
        /// A block property key; the key text matches the field name.
        /// </summary>
        public static ImagePixelsPrecisionBlockFlowPropertyKeys ImagePixelsPrecision = new ImagePixelsPrecisionBlockFlowPropertyKeys() { Key = "ImagePixelsPrecision" };
    }
}
