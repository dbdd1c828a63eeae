namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Untyped view of a key, for code that does not know the property type.
    /// </summary>
    public interface IFlowPropertyKeys
    {
        string Key { get; }
    }
}
