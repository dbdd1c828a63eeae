using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.SQLite.Mappers.Base
{
	/// <summary>
	/// The default mapper for assets whose delete sets IsDeleted instead of removing the row.
	/// </summary>
	internal class SoftDeletableEntityMapper<T> : EntityMapper<T> where T : BaseAsset
	{
		public override List<string> GetSaveParameters()
		{
			return typeof(T).GetProperties().Select(property => property.Name).Except(new[] { "PreviousSiblingId" }).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			return $"SELECT * FROM {typeof(T).Name}";
		}

		public override string GetDeleteQuery(IQueryAdapter adapter)
		{
			// Deleting is an update of only Id and IsDeleted, so the caller must pass an entity
			// whose IsDeleted is already set.
			return GetUpdateQuery(adapter, new List<string>
			{
				"Id",
				"IsDeleted"
			});
		}

		public override string GetDeleteRangeQuery(IQueryAdapter adapter)
		{
			var tableName = typeof(T).Name;
			var whereBuilder = new StringBuilder();
			whereBuilder.Append(" WHERE ");
			// The whole list is bound to one @Range parameter. The IN list only expands if the
			// caller passes a collection that the data layer expands, as Dapper does.
			whereBuilder.AppendFormat("\"{0}\".Id IN (@{1})", tableName, "Range");
			return string.Format("UPDATE {0} SET IsDeleted = 'true' {1};", tableName, whereBuilder);
		}

		public override string GetSelectQuery()
		{
			var tableName = typeof(T).Name;
			var sql = GetSelectQueryInternal();
			var whereBuilder = new StringBuilder();
			// The check looks for " WHERE " with surrounding spaces, so a WHERE written at a line
			// break is not detected, and a second WHERE is then appended.
			whereBuilder.Append(sql.Contains(" WHERE ") ? " AND " : " WHERE ");
			whereBuilder.AppendFormat($"{tableName}.{nameof(SoftDeletableAsset.IsDeleted)} = 0");
			// This check runs after the WHERE fragment is built. A subclass returning blank SQL
			// falls back to a plain select, and that fallback already ends in ';'.
			if (string.IsNullOrWhiteSpace(sql))
			{
				sql = $"SELECT * FROM {tableName};";
			}
			return string.Format("{0}{1};", sql, whereBuilder);
		}
	}
}
