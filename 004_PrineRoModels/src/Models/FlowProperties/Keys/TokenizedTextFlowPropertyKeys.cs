namespace PrineRo.Models.Models.FlowProperties.Keys
{
    public class TokenizedTextFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.TokenizedTextFlowProperty>
    {
        public static TokenizedTextFlowPropertyKeys TokenizedText = new TokenizedTextFlowPropertyKeys() { Key = "TokenizedText" };
        /// <summary>
        /// Same type as TokenizedText; only its Key string tells it apart.
        /// </summary>
        public static TokenizedTextFlowPropertyKeys FindFormat = new TokenizedTextFlowPropertyKeys() { Key = "FindFormat" };
    }
}
