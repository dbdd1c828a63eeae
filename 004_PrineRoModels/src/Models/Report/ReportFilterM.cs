using PrineRo.Entities.Enums;
using System;
using System.Collections.Generic;
using AggregationStatusEnum = PrineRo.Models.Models.Dashboard.Enums.AggregationStatusEnum;

namespace PrineRo.Models.Models.Report
{
    /// <summary>
    /// Which runs a report takes: by project, case, environment and schedule, by time span (or
    /// from CustomRangeFrom), by run time and by result.
    /// </summary>
    public class ReportFilterM
    {
        public List<Guid> ProjectIdList { get; set; }

        public List<Guid> CaseIdList { get; set; }

        public List<Guid> EnvironmentIdList { get; set; }

        public List<Guid> ScheduleIdList { get; set; }

        public ReportFilterTimespanEnum? TimespanRange { get; set; }

        public DateTime? CustomRangeFrom { get; set; }

        public TimeSpan? RuntimeGreaterThan { get; set; }

        public TimeSpan? RuntimeLowerThan { get; set; }

        public List<AggregationStatusEnum> ResultStatus { get; set; }
    }
}
