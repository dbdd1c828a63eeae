using PrineRo.Common.Extensions;
using PrineRo.Models.Constants;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.Models.Models.AutomationRuns
{
    /// <summary>
    /// Totals for one run built from its items.
    /// </summary>
    public sealed class AutomationRunSummary
    {
        public AutomationRunSummary ()
        {
        }


        /// <summary>
        /// The items are enumerated several times, so a lazy sequence is re-evaluated on each pass.
        /// Every item needs Case and Environment set.
        /// </summary>
        public AutomationRunSummary ( IEnumerable<AutomationRunItemM> automationRunItems )
        {
            if ( !automationRunItems.Any () )
                throw new ArgumentException(nameof(automationRunItems));

            // Run-level fields come from the item whose first keyframe is earliest.
            var firstAutomationItem = automationRunItems.OrderBy (run => run.FirstFrameTimeStamp).First ();

            Id = firstAutomationItem.AutomationRunId;
            ScheduleId = firstAutomationItem.ScheduleId;
            ScheduleTitle = firstAutomationItem.ScheduleTitle;
            RunType = firstAutomationItem.RunType;
            Timestamp = firstAutomationItem.FirstFrameTimeStamp.ToLocalTime ();
            ProjectId = firstAutomationItem.ProjectId;

            // A sum of per-item durations, not wall-clock time. Two overlapping 30-second items
            // give 60 seconds.
            ExecutionTotalTime = automationRunItems.Sum ( item => item.Elapsed );
            // Items with any other status are not counted, so the three counts can total less than
            // the item count.
            FailedCount = automationRunItems.Count ( item => item.Status == CaseStatusEnum.Failed );
            PassedCount = automationRunItems.Count ( item => item.Status == CaseStatusEnum.Passed );
            DoneCount = automationRunItems.Count ( item => item.Status == CaseStatusEnum.Done );

            CaseRunItems = automationRunItems.Select ( x => new AutomationRunItemSummary (x) ).ToList ();
        }

        public Guid    Id   { get; set; }
        public Guid    ScheduleId   { get; set; }
        public string ScheduleTitle   { get; set; }
        public RunTypeEnum RunType { get; set; }


        public DateTime Timestamp { get; set; }


        public Guid ProjectId { get; set; }


        public TimeSpan ExecutionTotalTime { get; set; }


        public int FailedCount { get; set; }
        public int PassedCount { get; set; }
        public int DoneCount { get; set; }


        public IEnumerable <AutomationRunItemSummary> CaseRunItems { get; set; }
    }
}
