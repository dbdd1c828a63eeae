namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class TokenizedCharFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.TokenizedCharFlowProperty>
    {
        /// <summary>
        /// Bound to TokenizedCharFlowProperty, so the separator is a tokenized character value.
        /// </summary>
        public static TokenizedCharFlowPropertyKeys CSVSeparator = new TokenizedCharFlowPropertyKeys() { Key = "CSVSeparator" };
    }
}
