using PrineRo.Base.DB;
using System.Collections.Generic;

namespace PrineRo.DB.SQLite.Mappers.Base
{
	/// <summary>
	/// The contract every mapper fulfils, giving the column lists and the SQL text for each store
	/// operation.
	/// </summary>
	internal abstract class BaseEntityMapper
	{
		public abstract List<string> GetSaveParameters();

		public abstract List<string> GetSaveRevisionHistoryParameters();

		public abstract string GetSelectQuery();

		public abstract string GetSelectAllQuery();

		public abstract string GetSelectRange();

		public abstract string GetSelectOneQuery();

		public abstract string GetInsertQuery(IQueryAdapter adapter);

		public abstract string GetInsertOrReplaceQuery(IQueryAdapter adapter);

		public abstract string GetInsertRevisionHistoryQuery(IQueryAdapter adapter);

		public abstract string GetDeleteQuery(IQueryAdapter adapter);

		public abstract string GetDeleteRangeQuery(IQueryAdapter adapter);

		/// <summary>
		/// A null properties argument leaves the choice of columns to the implementation.
		/// </summary>
		public abstract string GetUpdateQuery(IQueryAdapter adapter, List<string> properties = null);
	}
}
