namespace PrineRo.Entities.Dashboards
{
    /// <summary>
    /// Adds nothing to BaseHierarchyItem; the type name gives the table.
    /// </summary>
    public class DashboardHierarchyItem : BaseHierarchyItem
    {
    }
}
