namespace PrineRo.Entities.Reports
{
    public class ReportEnvironmentFilter : ReportAssetFilter
    {
    }
}
