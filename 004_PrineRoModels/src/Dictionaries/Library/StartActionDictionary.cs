using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class StartActionDictionary
	{
		public const string NoAction = "NoAction";
		public const string Close = "Close";
		public const string Minimize = "Minimize";

		/// <summary>
		/// Full list, including NoAction; its labels repeat the literals in ActionsDictionary.
		/// </summary>
		public static readonly LDictionary FullDictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ NoAction, new LText("No action") },
			{ Close, new LText("Close all windows") },
			{ Minimize, new LText("Minimize all windows") }
		});

		/// <summary>
		/// Same entries as FullDictionary without NoAction; label text is duplicated, so edit both
		/// together.
		/// </summary>
		public static readonly LDictionary ActionsDictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ Close, new LText("Close all windows") },
			{ Minimize, new LText("Minimize all windows") },
		});
	}
}
