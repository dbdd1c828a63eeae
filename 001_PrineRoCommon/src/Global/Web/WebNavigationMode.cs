namespace PrineRo.Common.Global.Web
{
    /// <summary>
    /// Only GoToUrl needs a URL; the other modes act on the current page.
    /// </summary>
    public enum WebNavigationMode
    {
        GoToUrl,
        GoBack,
        GoForward,
        RefreshPage,
        Back = GoBack,
        Forward = GoForward,
        Refresh = RefreshPage
    }
}
