namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// A key string bound to the flow property type that carries it.
    /// </summary>
    public abstract class FlowPropertyKeys<TModel> : IFlowPropertyKeys
    {
        public string Key { get; protected set; }
    }
}
