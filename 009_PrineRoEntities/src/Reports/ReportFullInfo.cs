using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.Entities.Reports
{
    /// <summary>
    /// A report with its filters; Environment, Flow and Schedule filters hold hierarchy ids.
    /// </summary>
    public class ReportFullInfo : ReportInfo
    {
        public ReportCommonFilter CommonFilter { get; set; }

        public List<Guid> EnvironmentFilter { get; set; }

        public List<Guid> FlowFilter { get; set; }

        public List<Guid> ScheduleFilter { get; set; }

        /// <summary>
        /// Taken over the report's settings and position, so equal settings give an equal Hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hash = (Title ?? string.Empty).GetHashCode();
                hash = hash * 397 ^ (Description ?? string.Empty).GetHashCode();
                hash = hash * 397 ^ (GroupBy ?? string.Empty).GetHashCode();
                hash = hash * 397 ^ ParentId.GetHashCode();
                hash = hash * 397 ^ PreviousSiblingId.GetHashCode();
                hash = hash * 397 ^ (CommonFilter?.GetHashCode() ?? 0);
                foreach (var filter in new[] { EnvironmentFilter, FlowFilter, ScheduleFilter })
                {
                    hash = hash * 397 ^ (filter ?? new List<Guid>()).Aggregate(0, (h, id) => h ^ id.GetHashCode());
                }

                return hash;
            }
        }
    }
}
