namespace PrineRo.Models.Models.FlowProperties.Keys
{
    using PrineRo.Models.Models.FlowProperties.DynamicFlowProperties;
    /// <summary>
    /// Key for a text field setting; the generic argument ties this key to TextFieldFlowProperty
    /// values.
    /// </summary>
    public class TextFieldFlowPropertyKeys : FlowPropertyKeys<TextFieldFlowProperty>
    {
        public TextFieldFlowPropertyKeys(string token)
        {
            this.Key = token;
        }
    }
}
