using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Common.Global.Web;

namespace PrineRo.Models.Dictionaries.Library
{
	public class WebNavigationModeDictionary
	{
		public const string GoToUrl = "Go to url";
		public const string GoBack = "Go back";
		public const string GoForward = "Go forward";
		public const string RefreshPage = "Refresh page";

        /// <summary>
        /// Null, differently cased or unmatched values fall to the default, so GoToUrl needs no
        /// case of its own.
        /// </summary>
        public static WebNavigationMode ToEnum(string value)
        {
            switch (value)
            {
                case GoBack: return WebNavigationMode.Back;
                case GoForward: return WebNavigationMode.Forward;
                case RefreshPage: return WebNavigationMode.Refresh;
                default: return WebNavigationMode.GoToUrl;
            }
        }
        /// <summary>
        /// A null LText passes null on, which takes the default branch and yields GoToUrl.
        /// </summary>
        public static WebNavigationMode ToEnum(LText lText)
        {
            return ToEnum(lText?.Value);
        }
        /// <summary>
        /// Keys double as labels, and ToEnum compares against these same constants.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ GoToUrl, new LText(GoToUrl) },
			{ GoBack, new LText(GoBack) },
			{ GoForward, new LText(GoForward) },
			{ RefreshPage, new LText(RefreshPage) }
		});
	}
}
