namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Keys for plain position values, bound to PositionFlowProperty.
    /// </summary>
    public class PositionFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.PositionFlowProperty>
    {
        public static PositionFlowPropertyKeys Position = new PositionFlowPropertyKeys() { Key = "Position" };
        public static PositionFlowPropertyKeys Size = new PositionFlowPropertyKeys() { Key = "Size" };
    }
}
