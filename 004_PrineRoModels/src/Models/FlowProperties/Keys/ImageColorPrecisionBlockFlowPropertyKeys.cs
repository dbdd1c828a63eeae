namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class ImageColorPrecisionBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.ImageColorPrecisionBlockFlowProperty>
    {
        /// <summary>
        /// The key text matches the field name, as it does in every key class here.
        /// </summary>
        public static ImageColorPrecisionBlockFlowPropertyKeys ImageColorPrecision = new ImageColorPrecisionBlockFlowPropertyKeys() { Key = "ImageColorPrecision" };
    }
}
