using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class BreakIterationTypeDictionary
	{
		public const string Current = "Current";
		/// <summary>
		/// The stored key "AllLevels" differs from both the member name and the shown label.
		/// </summary>
		public const string AllIterations = "AllLevels";

		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ Current, new LText(Current) },
			{ AllIterations, new LText("All iterations") }
		});
	}
}
