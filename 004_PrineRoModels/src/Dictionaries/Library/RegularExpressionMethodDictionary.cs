using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class RegularExpressionMethodDictionary
	{
		public const string Match = "Match";
		public const string Replace = "Replace";
		public const string Split = "Split";

		/// <summary>
		/// Keys equal their labels, so changing a constant also changes the text shown for it.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ Match, new LText(Match) },
			{ Split, new LText(Split) },
			{ Replace, new LText(Replace) }
		});
	}
}
