using System;

namespace PrineRo.Entities
{
    /// <summary>
    /// Position of a tree item among its siblings: the row shares the item's Id and points at the sibling before it.
    /// </summary>
    public class SortOrder : BaseAsset
    {
        public Guid? PreviousSiblingId { get; set; }
    }

    public class FlowTreeHierarchyItemSortOrder : SortOrder
    {
    }

    public class EnvironmentHierarchySortOrder : SortOrder
    {
    }

    public class ScheduleHierarchySortOrder : SortOrder
    {
    }

    public class ReportHierarchySortOrder : SortOrder
    {
    }

    public class DashboardHierarchyItemSortOrder : SortOrder
    {
    }

    public class DashboardWidgetSortOrder : SortOrder
    {
    }
}
