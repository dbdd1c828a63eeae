using PrineRo.Models.Models.Report.Enums;

namespace PrineRo.Models.Models.Report
{
    /// <summary>
    /// One grouping level of a report; Order sets its place among the levels.
    /// </summary>
    public class ReportGroupM
    {
        public int Order { get; set; }

        public ReportGroupEnum GroupBy { get; set; }
    }
}
