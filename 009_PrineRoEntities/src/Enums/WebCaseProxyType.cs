namespace PrineRo.Entities.Enums
{
    /// <summary>
    /// The proxy a web flow's browser uses; the values follow the old preference values (no proxy, auto-detect, from URL, manual).
    /// </summary>
    public enum WebCaseProxyType
    {
        None = 0,
        Auto = 1,
        System = 2,
        Manual = 3
    }
}
