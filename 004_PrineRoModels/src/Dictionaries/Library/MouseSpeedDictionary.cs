using PrineRo.Common.Constants;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class MouseSpeedDictionary
	{
		public const string Slow = "Slow";
		public const string Medium = "Medium";
		public const string Fast = "Fast";
		public const string Instantaneous = "Instantaneous";
		/// <summary>
		/// Null or unmatched input falls back to MouseSpeed.Medium, so Medium is both a choice and
		/// the default.
		/// </summary>
		public static MouseSpeed ToEnum(string speed)
		{
			switch (speed)
			{
				case Slow: return MouseSpeed.Slow;
				case Medium: return MouseSpeed.Medium;
				case Fast: return MouseSpeed.Fast;
				case Instantaneous: return MouseSpeed.Instantaneous;
				default: return MouseSpeed.Medium;
			}
		}


		/// <summary>
		/// A collection initializer calls LDictionary's own Add for each entry instead of wrapping
		/// a Dictionary.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary
		{
			{ Slow, new LText(Slow) },
			{ Medium, new LText(Medium) },
			{ Fast, new LText(Fast) },
			{ Instantaneous, new LText(Instantaneous) }
		};
	}
}
