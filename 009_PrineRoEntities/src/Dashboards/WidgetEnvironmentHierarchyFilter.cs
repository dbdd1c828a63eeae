using PrineRo.Entities.Abstraction.Filters;

namespace PrineRo.Entities.Dashboards
{
    /// <summary>
    /// Same shape as the other widget filters; the type picks the table.
    /// </summary>
    public class WidgetEnvironmentHierarchyFilter : HierarchyFilter
    {
    }
}
