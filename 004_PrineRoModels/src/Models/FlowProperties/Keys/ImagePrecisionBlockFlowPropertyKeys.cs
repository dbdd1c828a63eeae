namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class ImagePrecisionBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.ImagePrecisionBlockFlowProperty>
    {
        /// <summary>
        /// A block property key whose key text matches the field name.
        /// </summary>
        public static ImagePrecisionBlockFlowPropertyKeys ImagePrecision = new ImagePrecisionBlockFlowPropertyKeys() { Key = "ImagePrecision" };
    }
}
