using System.Collections.Generic;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class CoordinateOperatorDictionary
	{
		public const string Add = "Add";
		public const string Multiply = "Multiply";
		/// <summary>
		/// Keys double as labels; Add shares its text with DateTimeOperatorDictionary.Add but is a
		/// separate constant.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ Add, new LText(Add) },
			{ Multiply, new LText(Multiply) }
		});
	}
}
