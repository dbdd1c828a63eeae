using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class ReadRowMethodDictionary
	{
		public const string First = "First";
		public const string RowIndex = "RowIndex";
		public const string IterateRow = "Iterate";
		/// <summary>
		/// Stored keys are compact ("RowIndex") while labels are spaced ("Row index"); keep the two
		/// apart.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{First, new LText("First row")},
			{RowIndex, new LText("Row index")},
			{IterateRow, new LText("Iterate")}
		});
	}
}
