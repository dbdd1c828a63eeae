namespace PrineRo.Common.Abstractions
{
    /// <summary>
    /// Manages the tabs of a browser under a web inspector.
    /// </summary>
    public interface IBrowserTabsManager
    {
    }
}
