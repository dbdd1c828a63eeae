namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// Which cookies to read. Each value is text equal to its key, so the stored choice is the
    /// shown name itself.
    /// </summary>
    public class GetWebCookieModeDictionary
    {
        public const string GetAllCookie = "All cookies";

        public const string GetNamedCookie = "Named cookie";

        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { GetAllCookie, new LText(GetAllCookie)},
                { GetNamedCookie, new LText(GetNamedCookie) }
            });
    }
}
