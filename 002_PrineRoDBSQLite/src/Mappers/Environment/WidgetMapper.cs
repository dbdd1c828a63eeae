using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities;
using PrineRo.Entities.Dashboards;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.SQLite.Mappers.Environment
{
	/// <summary>
	/// Widgets are not soft-deleted through SoftDeletableEntityMapper, so the IsDeleted filter is
	/// written into the select itself.
	/// </summary>
	internal class WidgetMapper : EntityMapper<WidgetFullInfo>
	{
		public override List<string> GetSaveParameters()
		{
			// These properties come from the sort-order join or are filters that are not stored as
			// Widget columns.
			return base.GetSaveParameters().Except(new[] { "PreviousSiblingId", "EnvironmentFilter", "FlowFilter", "ScheduleFilter" }).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			var sortOrderTable = typeof(DashboardWidgetSortOrder).Name ?? "";
			// The query already ends in a WHERE clause, so callers can only append AND conditions
			// to it.
			return $"SELECT *, {sortOrderTable}.PreviousSiblingId FROM {typeof(Widget).Name} LEFT JOIN {sortOrderTable} ON {typeof(Widget).Name}.Id={sortOrderTable}.Id WHERE {typeof(Widget).Name}.{nameof(Widget.IsDeleted)} = 0";
		}

		public override string GetSelectOneQuery()
		{
			var sql = GetSelectQueryInternal();
			// The query starts with AND because GetSelectQueryInternal always ends with WHERE
			// IsDeleted = 0.
			var whereClause = $" AND {nameof(Widget)}.Id = @Id";
			return $"{sql} {whereClause};";
		}
	}
}
