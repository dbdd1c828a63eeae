namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Keys for position block properties. "Position" and "Size" are the same strings
    /// PositionFlowPropertyKeys uses, but these keys are bound to PositionBlockFlowProperty instead
    /// of PositionFlowProperty.
    /// </summary>
    public class PositionBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.PositionBlockFlowProperty>
    {
        public static PositionBlockFlowPropertyKeys PositionBlock = new PositionBlockFlowPropertyKeys() { Key = "PositionBlock" };
        public static PositionBlockFlowPropertyKeys FromPositionBlock = new PositionBlockFlowPropertyKeys() { Key = "FromPositionBlock" };
        public static PositionBlockFlowPropertyKeys ToPositionBlock = new PositionBlockFlowPropertyKeys() { Key = "ToPositionBlock" };
        public static PositionBlockFlowPropertyKeys OffsetPositionBlock = new PositionBlockFlowPropertyKeys() { Key = "OffsetPositionBlock" };
        public static PositionBlockFlowPropertyKeys ResultPositionBlock = new PositionBlockFlowPropertyKeys() { Key = "ResultPositionBlock" };
        public static PositionBlockFlowPropertyKeys Position = new PositionBlockFlowPropertyKeys() { Key = "Position" };
        public static PositionBlockFlowPropertyKeys Size = new PositionBlockFlowPropertyKeys() { Key = "Size" };
    }
}
