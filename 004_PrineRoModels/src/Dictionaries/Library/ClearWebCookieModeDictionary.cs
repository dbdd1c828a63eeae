namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// Which cookies to clear. The texts equal those in GetWebCookieModeDictionary, so a stored
    /// choice reads the same in both.
    /// </summary>
    public class ClearWebCookieModeDictionary
    {
        public const string ClearAllCookie = "All cookies";

        public const string ClearNamedCookie = "Named cookie";

        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { ClearAllCookie, new LText(ClearAllCookie)},
                { ClearNamedCookie, new LText(ClearNamedCookie) }
            });
    }
}
