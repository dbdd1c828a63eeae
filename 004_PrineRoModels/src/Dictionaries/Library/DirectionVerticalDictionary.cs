using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class DirectionVerticalDictionary
	{
		public const string NoScrolling = "None";
		public const string Down = "Down";
		public const string Up = "Up";

		/// <summary>
		/// Offers only Down and Up; ExtendedDictionary adds NoScrolling, whose stored key is "None"
		/// rather than its member name.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ Down, new LText(Down) },
			{ Up, new LText(Up) }
		});

		public static readonly LDictionary ExtendedDictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ NoScrolling, new LText(NoScrolling) },
			{ Down, new LText(Down) },
			{ Up, new LText(Up) }
		});
	}
}
