using System;
using System.Collections.Generic;
using System.Drawing;
using PrineRo.Entities.Constants;
using PrineRo.Entities.Environments;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.RunTime;

namespace PrineRo.Entities.AutomationRuns
{
    /// <summary>
    /// A flow run with its keyframes, the environment it ran on and the title of the flow.
    /// </summary>
    public class AutomationRunItemModel
    {
        public AutomationRunItemModel()
        {
        }

        /// <summary>
        /// entity must not be null. Snapshot and BuildingBlockRunTime stay null here and are set
        /// separately.
        /// </summary>
        public AutomationRunItemModel(AutomationRunItem entity, EnvironmentInfo environment, List<AutomationRunItemKeyframeModel> keyframes, string flowTitle)
        {
            Id = entity.Id;
            AutomationRunId = entity.AutomationRunId;
            ScheduleId = entity.ScheduleId;
            EnvironmentId = entity.EnvironmentId;
            FlowId = entity.FlowId;
            Status = entity.Status;
            Elapsed = entity.Elapsed;
            FirstFrameTimeStamp = entity.FirstFrameTimeStamp;
            Timestamp = entity.Timestamp;
            ResolutionWidth = entity.ResolutionWidth;
            ResolutionHeight = entity.ResolutionHeight;
            // Derived once here: width 1920 and height 1080 give Size(1920, 1080). It does not
            // follow later changes to ResolutionWidth or ResolutionHeight.
            Resolution = new Size(entity.ResolutionWidth, entity.ResolutionHeight);
            Environment = environment;
            Keyframes = keyframes;
            FlowTitle = flowTitle;
        }

        public Guid Id { get; set; }

        public Guid AutomationRunId { get; set; }

        public Guid ScheduleId { get; set; }

        public Guid EnvironmentId { get; set; }

        public Guid FlowId { get; set; }

        public string FlowTitle { get; set; }

        public EnvironmentInfo Environment { get; set; }

        public FlowStatusEnum Status { get; set; }

        public TimeSpan Elapsed { get; set; }

        /// <summary>
        /// Derived on each read: an Elapsed of 1 min 30.5 s gives 90.5.
        /// </summary>
        public double TotalSeconds => Elapsed.TotalSeconds;

        public DateTimeOffset FirstFrameTimeStamp { get; set; }

        /// <summary>
        /// Ticks of the first frame, copied from the entity.
        /// </summary>
        public long Timestamp { get; set; }

        public int ResolutionWidth { get; set; }

        public int ResolutionHeight { get; set; }

        public Size Resolution { get; set; }

        public List<AutomationRunItemKeyframeModel> Keyframes { get; set; }

        public RevisionInfoSnapshot Snapshot { get; set; }

        public BuildingBlockRunTimeEntity[] BuildingBlockRunTime { get; set; }

        /// <summary>
        /// Only stored columns go back. FlowTitle, Environment, Keyframes, Snapshot,
        /// BuildingBlockRunTime and Resolution are dropped, so width and height must be set through
        /// their own properties.
        /// </summary>
        public AutomationRunItem ToEntity()
        {
            return new AutomationRunItem
            {
                Id = Id,
                AutomationRunId = AutomationRunId,
                ScheduleId = ScheduleId,
                EnvironmentId = EnvironmentId,
                FlowId = FlowId,
                Status = Status,
                Elapsed = Elapsed,
                FirstFrameTimeStamp = FirstFrameTimeStamp,
                Timestamp = Timestamp,
                ResolutionWidth = ResolutionWidth,
                ResolutionHeight = ResolutionHeight
            };
        }
    }
}
