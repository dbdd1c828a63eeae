namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Only key for CodeCSharpFlowProperty; its string equals the field name.
    /// </summary>
    public class CodeFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.CodeCSharpFlowProperty>
    {
        public static CodeFlowPropertyKeys CodeCSharp = new CodeFlowPropertyKeys() { Key = "CodeCSharp" };
    }
}
