namespace PrineRo.SapController.Common.Messages
{
    /// <summary>
    /// The cached SAP element a request is about.
    /// </summary>
    public class SapElementCacheInfo
    {
    }
}
