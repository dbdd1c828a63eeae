using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class DateTimeOperatorDictionary
	{
		public const string Add = "Add";
		public const string Subtract = "Subtract";
		public const string Set = "Set";

		/// <summary>
		/// Each key doubles as its label, so renaming a constant changes the displayed text too.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ Add, new LText(Add) },
			{ Subtract, new LText(Subtract) },
			{ Set, new LText(Set) }
		});
	}
}
