namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Four keys for BooleanNumberBlockFlowProperty. NoMovement is the one the use-window property
    /// passes for its no-movement wait.
    /// </summary>
    public class BooleanNumberBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.BooleanNumberBlockFlowProperty>
    {
        public static BooleanNumberBlockFlowPropertyKeys DOMChange = new BooleanNumberBlockFlowPropertyKeys() { Key = "DOMChange" };
        public static BooleanNumberBlockFlowPropertyKeys NoChanges = new BooleanNumberBlockFlowPropertyKeys() { Key = "NoChanges" };
        public static BooleanNumberBlockFlowPropertyKeys NoMovement = new BooleanNumberBlockFlowPropertyKeys() { Key = "NoMovement" };
        public static BooleanNumberBlockFlowPropertyKeys Request = new BooleanNumberBlockFlowPropertyKeys() { Key = "Request" };
    }
}
