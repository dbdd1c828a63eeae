using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities;

namespace PrineRo.DB.SQLite.Mappers
{
	/// <summary>
	/// All column and query logic comes from the base hierarchy mapper, and the generic arguments
	/// pick the item, sort-order and metadata tables.
	/// </summary>
	internal sealed class FlowHierarchyItemMapper : BaseHierarchyItemMapper<FlowTreeHierarchyItem, FlowTreeHierarchyItemSortOrder, HierarchyItemMetadata>
	{
	}
}
