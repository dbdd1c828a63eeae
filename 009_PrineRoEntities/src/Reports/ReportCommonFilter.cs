using System;
using PrineRo.Entities.Enums;

namespace PrineRo.Entities.Reports
{
    /// <summary>
    /// The time, run-time and result filter of a report; it shares the report's Id.
    /// </summary>
    public class ReportCommonFilter : BaseAsset
    {
        public bool IsTimespan { get; set; }

        public ReportFilterTimespanEnum? TimespanRange { get; set; }

        public DateTimeOffset? CustomRangeFrom { get; set; }

        public DateTimeOffset? CustomRangeTo { get; set; }

        public bool IsRuntime { get; set; }

        public TimeSpan? RuntimeGreaterThan { get; set; }

        public TimeSpan? RuntimeLowerThan { get; set; }

        public AggregationStatusEnum ResultStatus { get; set; }

        /// <summary>
        /// Feeds ReportFullInfo's hash, so every filter field must be mixed in here. Id is left
        /// out, so equal filters hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // Lets the multiply wrap on overflow instead of throwing in a checked build.
            unchecked
            {
                var hash = IsTimespan.GetHashCode();
                // An unset nullable hashes to 0.
                hash = hash * 397 ^ TimespanRange.GetHashCode();
                hash = hash * 397 ^ CustomRangeFrom.GetHashCode();
                hash = hash * 397 ^ CustomRangeTo.GetHashCode();
                hash = hash * 397 ^ IsRuntime.GetHashCode();
                hash = hash * 397 ^ RuntimeGreaterThan.GetHashCode();
                hash = hash * 397 ^ RuntimeLowerThan.GetHashCode();
                return hash * 397 ^ ResultStatus.GetHashCode();
            }
        }
    }
}
