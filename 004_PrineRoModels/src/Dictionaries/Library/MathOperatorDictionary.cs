using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class MathOperatorDictionary
{
		public const string Plus = "A + B";
		public const string Minus = "A - B";
		public const string Multiply = "A * B";
		public const string Devide = "A / B";
		public const string AbsDif = "Abs(A-B)";
		public const string Mod = "Mod(A/B)";
		public const string Div = "Div(A/B)";

		/// <summary>
		/// The last three keys differ from their labels in spacing: key "Abs(A-B)" shows as "Abs (A
		/// - B)", so look up by key.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ Plus, new LText("A + B")},
			{ Minus, new LText("A - B")},
			{ Multiply, new LText("A * B")},
			{ Devide, new LText("A / B")},
			{ AbsDif, new LText("Abs (A - B)") },
			{ Mod, new LText("Mod (A / B)")},
			{ Div, new LText("Div (A / B)")}
    });
	}
}
