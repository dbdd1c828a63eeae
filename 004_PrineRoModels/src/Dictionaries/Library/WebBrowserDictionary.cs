using System.Collections.Generic;
using PrineRo.Common.Global.Web;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class WebBrowserDictionary
	{
		public const string Chrome = "Chrome";
		public const string Edge = "Edge";
		public const string Firefox = "Firefox";
        public const string IE = "IE";
        public const string Opera = "Opera";
        public const string Safari = "Safari";

        /// <summary>
        /// Any value not matched below, including null and "Chrome" itself, falls to the default
        /// and yields GoogleChrome.
        /// </summary>
        public static BrowserType GetBrowserType(string value)
        {
            switch (value)
            {
                case Firefox: return BrowserType.Firefox;
                case Edge: return BrowserType.MicrosoftEdge;
                case IE: return BrowserType.InternetExplorer;
                case Safari: return BrowserType.Safari;
                case Opera: return BrowserType.Opera;
                default: return BrowserType.GoogleChrome;
            }
        }
        /// <summary>
        /// Each key is also its label, so renaming a constant changes the displayed text too.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ Chrome, new LText(Chrome) },
			{ Firefox, new LText(Firefox) },
			{ Edge, new LText(Edge) },
			{ IE, new LText(IE) }
		});
	}
}
