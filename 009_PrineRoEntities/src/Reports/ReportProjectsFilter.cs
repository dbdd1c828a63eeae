namespace PrineRo.Entities.Reports
{
    public class ReportProjectsFilter : ReportAssetFilter
    {
    }
}
