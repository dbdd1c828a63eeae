using System;
using PrineRo.Common.Helpers;
using PrineRo.Models.Models.Dashboard.Enums;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.AutomationRuns.ReportAggregation
{
    public sealed class AutomationRunReportAggregation
    {
        public AutomationRunReportAggregation()
        {
        }
        public Guid CaseRunId { get; set; }

        public Guid CaseRunItemId { get; set; }

        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Converts Timestamp to local time before taking the date. A Timestamp of kind Unspecified
        /// is treated as UTC, so a run late in the UTC day can fall on the next local date.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return Timestamp.ToLocalTime().Date;
            }
        }

        /// <summary>
        /// 24-hour local clock time, for example 14:05:09.
        /// </summary>
        public string Time
        {
            get
            {
                return Timestamp.ToLocalTime().ToString("HH:mm:ss");
            }
        }

        public Guid ProjectId { get; set; }

        public string Project { get; set; }

        public Guid ScheduleId { get; set; }

        public string Schedule { get; set; }

        public Guid EnvironmentId { get; set; }

        public string Environment { get; set; }

        public Guid CaseId { get; set; }

        public string Case { get; set; }

        public TimeSpan RuntimeValue { get; set; }

        /// <summary>
        /// "hh" is the hours component only, so whole days are dropped: 1.02:03:04 shows as
        /// "02:03:04".
        /// </summary>
        public string Runtime { get { return string.Format("{0:hh}:{0:mm}:{0:ss}", this.RuntimeValue); }}

        public AggregationStatusEnum StatusResult { get; set; }

        /// <summary>
        /// Text comes from the description of StatusResult, not from its name.
        /// </summary>
        public string Result { get { return EnumerationHelper.GetDescription(this.StatusResult); } }

        /// <summary>
        /// Left out of JSON output.
        /// </summary>
        [JsonIgnore]
        public bool IsDeleting { get; set; }

        public string ToString(bool convertTimeToLocal)
        {
            var time = convertTimeToLocal ? this.Timestamp.ToLocalTime() : this.Timestamp;
            return $"Timestamp: {time}, Project: {Project}, Case: {Case}, Environment: {Environment}, Schedule: {Schedule}, Runtime: {RuntimeValue}, Result: {Result}";
        }

        /// <summary>
        /// Uses the stored Timestamp without converting it to local time.
        /// </summary>
        public override string ToString()
        {
            return this.ToString(false);
        }
    }
}
