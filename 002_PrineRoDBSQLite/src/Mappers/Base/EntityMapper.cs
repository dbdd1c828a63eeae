using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using PrineRo.Base.DB;
using PrineRo.Entities;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.RevisionHistory.Abstraction;

namespace PrineRo.DB.SQLite.Mappers.Base
{
	/// <summary>
	/// Builds SQL text for one record type from its public properties; the table name is always the
	/// type name, so renaming the class renames the table it targets.
	/// </summary>
	internal class EntityMapper<T> : BaseEntityMapper where T : BaseAsset
	{
		public override List<string> GetSaveParameters()
		{
			// Every public property becomes a column and a parameter, so each one must exist as a
			// column in the table.
			return typeof(T).GetProperties().Select(property => property.Name).ToList();
		}

		public override List<string> GetSaveRevisionHistoryParameters()
		{
			List<string> saveParameters = GetSaveParameters();
			List<string> revisionParameters = (from property in typeof(IRevisionHistory).GetProperties()
				select property.Name).ToList();
			// Union drops duplicate names, so a record property that also appears on the revision
			// interface is written only once.
			return saveParameters.Union(revisionParameters).ToList();
		}

		public override string GetSelectQuery()
		{
			return GetSelectQueryInternal();
		}

		protected virtual string GetSelectQueryInternal()
		{
			return "SELECT * FROM " + typeof(T).Name;
		}

		public override string GetSelectAllQuery()
		{
			// Appends nothing; the full select and the plain select are the same text.
			return GetSelectQueryInternal() + "";
		}

		public override string GetSelectOneQuery()
		{
			string tableName = typeof(T).Name;
			string selectQuery = GetSelectQueryInternal();
			StringBuilder whereBuilder = new StringBuilder();
			// Mappers whose select already filters must get their id condition joined with AND
			// rather than a second WHERE.
			if (selectQuery.Contains(" WHERE "))
			{
				whereBuilder.Append(" AND ");
			}
			else
			{
				whereBuilder.Append(" WHERE ");
			}
			whereBuilder.AppendFormat("\"{0}\".Id = @{1}", tableName, "Id");
			// Only reached when an override returns blank text; the fallback ends in a semicolon,
			// so the result then holds two statements.
			if (string.IsNullOrWhiteSpace(selectQuery))
			{
				selectQuery = "SELECT * FROM " + tableName + ";";
			}
			return string.Format("{0}{1};", selectQuery, whereBuilder);
		}

		public override string GetSelectRange()
		{
			string tableName = typeof(T).Name;
			string selectQuery = GetSelectQueryInternal();
			StringBuilder whereBuilder = new StringBuilder();
			if (selectQuery.Contains(" WHERE "))
			{
				whereBuilder.Append(" AND ");
			}
			else
			{
				whereBuilder.Append(" WHERE ");
			}
			// The @ColumnName and @Range markers are replaced as plain text by the adapter before
			// running, not bound as parameters.
			whereBuilder.AppendFormat("\"{0}\".@{1} IN ( @{2})", tableName, "ColumnName", "Range");
			if (string.IsNullOrWhiteSpace(selectQuery))
			{
				selectQuery = "SELECT * FROM " + tableName + ";";
			}
			return string.Format("{0}{1};", selectQuery, whereBuilder);
		}

		public override string GetInsertQuery(IQueryAdapter adapter)
		{
			string tableName = typeof(T).Name;
			(string columns, string values) insertParts = GetInsertQueryInternal(adapter);
			return "INSERT INTO " + tableName + " (" + insertParts.columns + ") VALUES (" + insertParts.values + ");";
		}

		public override string GetInsertOrReplaceQuery(IQueryAdapter adapter)
		{
			string tableName = typeof(T).Name;
			(string columns, string values) insertParts = GetInsertQueryInternal(adapter);
			return "INSERT OR REPLACE INTO " + tableName + " (" + insertParts.columns + ") VALUES (" + insertParts.values + ");";
		}

		private (string columns, string values) GetInsertQueryInternal(IQueryAdapter adapter)
		{
			List<string> parameters = GetSaveParameters();
			// Both lists are built in the same order in one pass, so column i always matches value
			// i.
			StringBuilder columnsBuilder = new StringBuilder();
			StringBuilder valuesBuilder = new StringBuilder();
			for (int i = 0; i < parameters.Count; i++)
			{
				string parameter = parameters[i];
				bool isNotLast = i < parameters.Count - 1;
				adapter.AppendColumnName(columnsBuilder, parameter);
				if (isNotLast)
				{
					columnsBuilder.Append(", ");
				}
				valuesBuilder.AppendFormat("@{0}", parameter);
				if (isNotLast)
				{
					valuesBuilder.Append(", ");
				}
			}
			return (columnsBuilder.ToString(), valuesBuilder.ToString());
		}

		public override string GetInsertRevisionHistoryQuery(IQueryAdapter adapter)
		{
			string tableName = typeof(T).Name;
			List<string> parameters = GetSaveRevisionHistoryParameters();
			StringBuilder columnsBuilder = new StringBuilder();
			StringBuilder valuesBuilder = new StringBuilder();
			for (int i = 0; i < parameters.Count; i++)
			{
				string parameter = parameters[i];
				adapter.AppendColumnName(columnsBuilder, parameter);
				if (i < parameters.Count - 1)
				{
					columnsBuilder.Append(", ");
				}
				valuesBuilder.AppendFormat("@{0}", parameter);
				if (i < parameters.Count - 1)
				{
					valuesBuilder.Append(", ");
				}
			}
			// Same shape as the plain insert, but over the record columns plus the revision
			// columns.
			return $"INSERT INTO {tableName} ({columnsBuilder}) VALUES ({valuesBuilder});";
		}

		public override string GetDeleteQuery(IQueryAdapter adapter)
		{
			string tableName = typeof(T).Name;
			StringBuilder whereBuilder = new StringBuilder();
			whereBuilder.Append(" WHERE ");
			adapter.AppendColumnNameEqualsValue(whereBuilder, "Id");
			return $"DELETE FROM {tableName}{whereBuilder};";
		}

		public override string GetDeleteRangeQuery(IQueryAdapter adapter)
		{
			string tableName = typeof(T).Name;
			StringBuilder whereBuilder = new StringBuilder();
			whereBuilder.Append(" WHERE ");
			// Ids are inlined by the adapter in place of @Range, giving for example Id IN ('a',
			// 'b').
			whereBuilder.AppendFormat("\"{0}\".Id IN (@{1})", tableName, "Range");
			return $"DELETE FROM {tableName}{whereBuilder};";
		}

		/// <summary>
		/// With no property list, every property is set; Id is always left out of SET and used only
		/// in WHERE.
		/// </summary>
		public override string GetUpdateQuery(IQueryAdapter adapter, List<string> properties = null)
		{
			string tableName = typeof(T).Name;
			if (properties == null)
			{
				properties = GetSaveParameters();
			}
			StringBuilder setBuilder = new StringBuilder();
			StringBuilder whereBuilder = new StringBuilder();
			string separator = ", ";
			whereBuilder.Append(" WHERE ");
			for (int i = 0; i < properties.Count; i++)
			{
				string property = properties[i];
				if (!property.Equals("Id"))
				{
					adapter.AppendColumnNameEqualsValue(setBuilder, property);
					setBuilder.AppendFormat(separator);
				}
			}
			adapter.AppendColumnNameEqualsValue(whereBuilder, "Id");
			// TrimEnd removes any trailing commas and spaces, so the last separator is dropped;
			// for A and B this gives "A" = @A, "B" = @B.
			string set = setBuilder.ToString().TrimEnd(separator.ToCharArray());
			return $"UPDATE {tableName} SET {set}{whereBuilder};";
		}
	}
}
