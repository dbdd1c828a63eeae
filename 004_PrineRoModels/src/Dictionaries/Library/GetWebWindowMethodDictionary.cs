namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// Ways to find a browser window: by page title, URL or content. Each value is text equal to
    /// its key.
    /// </summary>
    public class GetWebWindowMethodDictionary
    {
        public const string ByPageTitle = "By page title";

        public const string ByPageURL = "By page URL";

        public const string ByPageContent = "By page content";

        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { ByPageTitle, new LText(ByPageTitle)},
                { ByPageURL, new LText(ByPageURL) },
                { ByPageContent, new LText(ByPageContent) }
            });
    }
}
