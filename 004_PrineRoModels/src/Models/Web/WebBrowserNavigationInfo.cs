namespace PrineRo.Models.Models.Web
{
    /// <summary>
    /// Represents web browser navigation info.
    /// </summary>
    public sealed class WebBrowserNavigationInfo
    {
        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets the URL.
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// Gets the page source.
        /// </summary>
        public string PageSource { get; }

        /// <summary>
        /// Immutable snapshot of one page load. All three values are stored exactly as passed, with
        /// no null checks.
        /// </summary>
        public WebBrowserNavigationInfo(string title, string url, string pageSource)
        {
            Title = title;
            Url = url;
            PageSource = pageSource;
        }
    }
}
