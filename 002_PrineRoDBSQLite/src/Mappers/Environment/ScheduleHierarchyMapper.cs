using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities;
using PrineRo.Entities.Schedules;

namespace PrineRo.DB.SQLite.Mappers.Environment
{
	/// <summary>
	/// Schedules use the shared hierarchy mapping over their own item, sort-order and metadata
	/// tables.
	/// </summary>
	internal class ScheduleHierarchyMapper : BaseHierarchyItemMapper<ScheduleHierarchy, ScheduleHierarchySortOrder, ScheduleHierarchyItemMetadata>
	{
	}
}
