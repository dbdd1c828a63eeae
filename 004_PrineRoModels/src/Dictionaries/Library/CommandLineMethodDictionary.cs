using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class CommandLineMethodDictionary
	{
		public const string GetAsText = "Get as text";
		public const string Iterate = "Iterate";

		/// <summary>
		/// Keys and labels are the same strings; renaming a constant changes both.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ GetAsText, new LText(GetAsText)},
			{ Iterate, new LText(Iterate) }
		});
	}
}
