using System;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Constants;

namespace PrineRo.Entities.AutomationRuns
{
    /// <summary>
    /// One log entry of a flow run; UsingMetadataTypes tells which metadata tables hold rows for it.
    /// </summary>
    public class AutomationRunItemKeyframe : BaseAutomationRunItemKeyframe
    {
        public DapperDateTimeOffset Timestamp { get; set; }

        public KeyframeMetadataTypeEnum UsingMetadataTypes { get; set; }

        public TimeSpan Elapsed { get; set; }

        public int Level { get; set; }

        public FlowStatusEnum Status { get; set; }

        public Guid? BlockId { get; set; }

        public Guid? ParentBlockId { get; set; }

        public string LogMessage { get; set; }

        public string BlockTitle { get; set; }
    }
}
