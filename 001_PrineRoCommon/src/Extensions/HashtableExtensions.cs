using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.Common.Extensions
{
	public static class HashtableExtensions
	{
		/// <summary>
		/// Every key and value must be castable to K and V, or an InvalidCastException is thrown.
		/// Hashtable keys are unique, so there are no duplicates.
		/// </summary>
		public static Dictionary<K, V> ToDictionary<K, V>(this Hashtable table)
		{
			return table
				.Cast<DictionaryEntry>()
				.ToDictionary(kvp => (K)kvp.Key,
					kvp => (V)kvp.Value);
		}
	}
}
