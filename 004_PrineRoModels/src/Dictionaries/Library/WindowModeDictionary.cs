using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class WindowModeDictionary
	{
		public const string Normal = "Normal";
		public const string Maximized = "Maximized";
		public const string Minimized = "Minimized";

		/// <summary>
		/// Each key is also its label, so the stored option and the displayed text match.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ Normal, new LText(Normal) },
			{ Maximized, new LText(Maximized) },
			{ Minimized, new LText(Minimized) }
		});
	}
}
