using System;
using PrineRo.Entities.Enums;
using PrineRo.Entities.RevisionHistory.Abstraction;

namespace PrineRo.Entities.RevisionHistory
{
    /// <summary>
    /// One stored version of an entity: EntityId is the entity's own id, Version counts up per entity (-1 marks a preview).
    /// </summary>
    public class RevisionHistoryEntity : SoftDeletableAsset, IRevisionHistory
    {
        public Guid EntityId { get; set; }

        public int Version { get; set; }

        public long TimeStamp { get; set; }

        public Guid RevisionInfoId { get; set; }

        public Guid? UserId { get; set; }
    }

    /// <summary>
    /// A revision row that belongs to the revision row RevisionHistoryId of its owner.
    /// </summary>
    public class RevisionHistoryEntityItem : RevisionHistoryEntity
    {
        public Guid RevisionHistoryId { get; set; }
    }

    /// <summary>
    /// Revision of a flow or sub-flow, linked to the revision of its flowchart.
    /// </summary>
    public class BaseFlowRevision : RevisionHistoryEntity
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public EnumAssetHierarchyType Type { get; set; }

        public Guid FlowchartId { get; set; }

        public Guid FlowchartRevisionId { get; set; }

        public int BlockCount { get; set; }
    }

    public class LValueRevision<T> : RevisionHistoryEntityItem
    {
        public T Value { get; set; }
    }

    /// <summary>
    /// The header of one revision: when, by whom and why.
    /// </summary>
    public class RevisionInfo : BaseAsset
    {
        public long TimeStamp { get; set; }

        public Guid? UserId { get; set; }

        public string Comment { get; set; }

        public bool IsPreview { get; set; }
    }
}
