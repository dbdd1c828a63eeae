using PrineRo.Entities.Abstraction.Filters;

namespace PrineRo.Entities.Reports
{
    /// <summary>
    /// A report filter row: AssetId is the report, HierarchyId the filtered item.
    /// </summary>
    public class ReportAssetFilter : HierarchyFilter
    {
    }
}
