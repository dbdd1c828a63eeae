using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class HttpRequestMethodDictionary
	{
		public const string POST = "POST";
		public const string GET = "GET";
		public const string PUT = "PUT";
		public const string DELETE = "DELETE";

		/// <summary>
		/// Keys are upper-case HTTP method names and double as labels, so renaming one changes
		/// both.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ POST, new LText(POST) },
			{ GET, new LText(GET) },
			{ PUT, new LText(PUT) },
			{ DELETE, new LText(DELETE) }
		});
	}
}
