namespace PrineRo.Entities.Reports
{
    public class ReportSchedulesFilter : ReportAssetFilter
    {
    }
}
