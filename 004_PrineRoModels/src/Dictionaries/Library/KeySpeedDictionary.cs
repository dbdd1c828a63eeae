using System.Collections.Generic;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class KeySpeedDictionary
	{
		public const string TypeAsHuman = "Type as human";
		public const string Fast = "Fast";
		public const string Medium = "Medium";
		public const string Slow = "Slow";
		public const string VerySlow = "VerySlow";

		/// <summary>
		/// Null, "Medium" or any unmatched key yields TypingTextSpeed.Medium, which has no case of
		/// its own.
		/// </summary>
		public static TypingTextSpeed GetWebSpeed(string key)
		{
			switch (key)
			{
				case Fast: return TypingTextSpeed.Fast;
				case Slow: return TypingTextSpeed.Slow;
				case VerySlow: return TypingTextSpeed.VerySlow;
				case TypeAsHuman: return TypingTextSpeed.AsHuman;
				default: return TypingTextSpeed.Medium;
			}
		}
		/// <summary>
		/// VerySlow and TypeAsHuman show as "Very slow" and "As human"; the stored values are the
		/// keys.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ VerySlow, new LText("Very slow") },
			{ Slow, new LText(Slow) },
			{ Medium, new LText(Medium) },
			{ Fast, new LText(Fast) },
			{ TypeAsHuman, new LText("As human") }
		});
	}
}
