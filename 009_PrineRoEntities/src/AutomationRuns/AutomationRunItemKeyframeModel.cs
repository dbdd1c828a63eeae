using System;
using System.Collections.Generic;
using PrineRo.Entities.Abstraction;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Constants;

namespace PrineRo.Entities.AutomationRuns
{
    /// <summary>
    /// A keyframe with its point and area metadata.
    /// </summary>
    public class AutomationRunItemKeyframeModel
    {
        /// <summary>
        /// Leaves every field at its default, with MetaData null.
        /// </summary>
        public AutomationRunItemKeyframeModel()
        {
        }

        /// <summary>
        /// entity must not be null. The metaData list is held as passed, not copied, so later
        /// changes to it show here.
        /// </summary>
        public AutomationRunItemKeyframeModel(AutomationRunItemKeyframe entity, List<IKeyframeMetaData> metaData)
        {
            Id = entity.Id;
            AutomationRunItemId = entity.AutomationRunItemId;
            Timestamp = entity.Timestamp;
            UsingMetadataTypes = entity.UsingMetadataTypes;
            Elapsed = entity.Elapsed;
            Level = entity.Level;
            Status = entity.Status;
            BlockId = entity.BlockId;
            ParentBlockId = entity.ParentBlockId;
            LogMessage = entity.LogMessage;
            BlockTitle = entity.BlockTitle;
            MetaData = metaData;
        }

        public Guid Id { get; set; }

        public Guid AutomationRunItemId { get; set; }

        public DapperDateTimeOffset Timestamp { get; set; }

        public KeyframeMetadataTypeEnum UsingMetadataTypes { get; set; }

        public TimeSpan Elapsed { get; set; }

        public int Level { get; set; }

        public FlowStatusEnum Status { get; set; }

        public Guid? BlockId { get; set; }

        public Guid? ParentBlockId { get; set; }

        public string LogMessage { get; set; }

        public string BlockTitle { get; set; }

        public List<IKeyframeMetaData> MetaData { get; set; }

        /// <summary>
        /// MetaData is not carried over; metadata rows are saved apart from the keyframe.
        /// </summary>
        public AutomationRunItemKeyframe ToEntity()
        {
            return Fill(new AutomationRunItemKeyframe());
        }

        /// <summary>
        /// Shared by subclasses so their derived entity gets the same base fields before adding its
        /// own. A field added to the constructor must be added here too, or it is lost on save.
        /// </summary>
        protected T Fill<T>(T entity) where T : AutomationRunItemKeyframe
        {
            entity.Id = Id;
            entity.AutomationRunItemId = AutomationRunItemId;
            entity.Timestamp = Timestamp;
            entity.UsingMetadataTypes = UsingMetadataTypes;
            entity.Elapsed = Elapsed;
            entity.Level = Level;
            entity.Status = Status;
            entity.BlockId = BlockId;
            entity.ParentBlockId = ParentBlockId;
            entity.LogMessage = LogMessage;
            entity.BlockTitle = BlockTitle;
            return entity;
        }
    }
}
