using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
	public class CompareOperatorDictionary
	{
		/// <summary>
		/// Values are explicit, so reordering members does not change their integer values.
		/// </summary>
		public enum WebNumberFilterEnum
		{
			NoFilter = 0,
			Equal = 1,
			NotEqual = 2,
			Greater = 3,
			GreaterOrEqual = 4,
			Less = 5,
			LessOrEqual = 6
		}

		public const string Equal = "Equal";
		public const string NotEqual = "Not equal";
		public const string Greater = "Greater than";
		public const string GreaterOrEqual = "Greater than or equal";
		public const string Less = "Less than";
		public const string LessOrEqual = "Less than or equal";
		public const string NoFilter = "No Filter";
		public const string Contains = "Contains";

		/// <summary>
		/// Null and any string not listed, including NoFilter and Contains, yield NoFilter.
		/// </summary>
		public static WebNumberFilterEnum GetEnumValue(string filterMethodString)
		{
			switch (filterMethodString)
			{
				case Equal: return WebNumberFilterEnum.Equal;
				case NotEqual: return WebNumberFilterEnum.NotEqual;
				case Greater: return WebNumberFilterEnum.Greater;
				case GreaterOrEqual: return WebNumberFilterEnum.GreaterOrEqual;
				case Less: return WebNumberFilterEnum.Less;
				case LessOrEqual: return WebNumberFilterEnum.LessOrEqual;
				default: return WebNumberFilterEnum.NoFilter;
			}
		}

		/// <summary>
		/// Offers Contains but has no NoFilter entry.
		/// </summary>
		public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ Equal, new LText(Equal) },
			{ NotEqual, new LText(NotEqual) },
			{ Greater, new LText(Greater) },
			{ GreaterOrEqual, new LText(GreaterOrEqual) },
			{ Less, new LText(Less) },
			{ LessOrEqual, new LText(LessOrEqual) },
			{ Contains, new LText(Contains) }
		});

		/// <summary>
		/// Offers NoFilter and omits Contains, so its entries match the enum's members one to one.
		/// </summary>
		public static readonly LDictionary ExtendedDictionary = new LDictionary(new Dictionary<string, LSignal>
		{
			{ NoFilter, new LText(NoFilter) },
			{ Equal, new LText(Equal) },
			{ NotEqual, new LText(NotEqual) },
			{ Greater, new LText(Greater) },
			{ GreaterOrEqual, new LText(GreaterOrEqual) },
			{ Less, new LText(Less) },
			{ LessOrEqual, new LText(LessOrEqual) }
		});
	}
}
