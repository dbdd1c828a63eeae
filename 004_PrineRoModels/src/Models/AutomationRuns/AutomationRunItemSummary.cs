using PrineRo.Models.Constants;
using Newtonsoft.Json;
using System;

namespace PrineRo.Models.Models.AutomationRuns
{
    /// <summary>
    /// Flattened, serialisable view of one run item.
    /// </summary>
    public sealed class AutomationRunItemSummary
    {
        public AutomationRunItemSummary ()
        {
        }


        /// <summary>
        /// Throws NullReferenceException if the item's Case or Environment is null.
        /// </summary>
        public AutomationRunItemSummary ( AutomationRunItemM automationRunItem )
        {
            Id = automationRunItem.Id;
            CaseId = automationRunItem.Case.Id;
            EnvironmentId = automationRunItem.Environment.Id;
            TotalSeconds = automationRunItem.TotalSeconds;
            // Kept as stored, unlike the run summary, which converts to local time.
            TimeStamp = automationRunItem.FirstFrameTimeStamp;
            Status = automationRunItem.Status;
            CaseTitle = automationRunItem.Case.Title;
        }


        public Guid Id { get; set; }


        public Guid CaseId { get; set; }


        public string CaseTitle { get; set; }


        public Guid EnvironmentId { get; set; }


        public double TotalSeconds { get; set; }
        [JsonIgnore]
        public TimeSpan Elapsed => TimeSpan.FromSeconds(TotalSeconds);

        public DateTime TimeStamp { get; set; }
        public CaseStatusEnum Status { get; set; }
    }
}
