namespace PrineRo.Entities.Reports
{
    public class ReportHierarchyItemMetadata : HierarchyItemMetadata
    {
    }
}
