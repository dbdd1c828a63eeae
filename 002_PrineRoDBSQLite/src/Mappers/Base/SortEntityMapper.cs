using PrineRo.Entities;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.SQLite.Mappers.Base
{
	/// <summary>
	/// Sort-order rows save every property, PreviousSiblingId included, because that column is
	/// their content.
	/// </summary>
	internal class SortEntityMapper<T> : EntityMapper<T> where T : BaseAsset
	{
		public override List<string> GetSaveParameters()
		{
			return typeof(T).GetProperties().Select(property => property.Name).ToList();
		}
	}
}
