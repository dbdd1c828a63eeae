using PrineRo.Models.Models.Assets;

namespace PrineRo.Models.Models.Report
{
    /// <summary>
    /// A stored report: its filter and its grouping levels.
    /// </summary>
    public class ReportM : AssetM
    {
        public ReportFilterM Filters { get; set; }

        public ReportGroupM[] Groups { get; set; }
    }
}
