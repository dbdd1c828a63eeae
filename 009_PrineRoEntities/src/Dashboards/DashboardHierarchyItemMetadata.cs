namespace PrineRo.Entities.Dashboards
{
    /// <summary>
    /// Adds nothing to its base; the type name gives the table.
    /// </summary>
    public class DashboardHierarchyItemMetadata : HierarchyItemMetadata
    {
    }
}
