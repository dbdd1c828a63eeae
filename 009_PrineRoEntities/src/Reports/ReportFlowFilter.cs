namespace PrineRo.Entities.Reports
{
    public class ReportFlowFilter : ReportAssetFilter
    {
    }
}
