using System;
using Calvanix.Common.Constants;
using PrineRo.Common.Constants;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Settings.Enums;

namespace PrineRo.Entities.RevisionHistory
{
    /// <summary>
    /// Adds the flow's run settings to the common flow revision fields.
    /// </summary>
    public class FlowInfoRevision : BaseFlowRevision
    {
        public int TimeoutSeconds { get; set; }

        public VideoRecordingEnum VideoRecording { get; set; }

        public bool IsFailedUnlessPassed { get; set; }

        public int LoggingLevel { get; set; }

        public Guid? EnvironmentId { get; set; }
    }

    public class SubFlowRevision : BaseFlowRevision
    {
    }

    public class FlowchartRevision : RevisionHistoryEntity
    {
        public FlowchartType Type { get; set; }

        public double Hight { get; set; }

        public double Width { get; set; }

        public double XPosition { get; set; }

        public double YPosition { get; set; }

        public double ZoomFactor { get; set; }
    }

    public class BuildingBlockRevision : RevisionHistoryEntityItem
    {
        public Guid? FlowchartId { get; set; }

        public BuildingBlockEnum Type { get; set; }

        public string Title { get; set; }

        public Guid? TemplateId { get; set; }

        public double XPosition { get; set; }

        public double YPosition { get; set; }

        public double Width { get; set; }

        public bool IsExpanded { get; set; }
    }

    public class FlowPropertyRevision : RevisionHistoryEntityItem
    {
        public Guid ParentBuildingBlockId { get; set; }

        /// <summary>
        /// Null when the property has no parent property; ParentBuildingBlockId is non-nullable.
        /// </summary>
        public Guid? ParentFlowPropertyId { get; set; }

        public Guid? TemplateId { get; set; }

        public string Title { get; set; }

        public FlowPropertyEnum Type { get; set; }

        public string Key { get; set; }

        public LValueEnum LType { get; set; }

        /// <summary>
        /// Nullable; LType gives the kind of value it refers to.
        /// </summary>
        public Guid? ValueId { get; set; }

        /// <summary>
        /// A plain index among siblings, unlike the PreviousSiblingId chains used by other items.
        /// </summary>
        public int SortOrder { get; set; }

        public bool IsExpanded { get; set; }
    }

    public class ConnectedPropertyRevision : RevisionHistoryEntityItem
    {
        /// <summary>
        /// Both ends are flow property ids; the pair is directed, so input and output cannot be
        /// swapped.
        /// </summary>
        public Guid InputFlowPropertyId { get; set; }

        public Guid OutputFlowPropertyId { get; set; }
    }

    public class LBooleanRevision : LValueRevision<bool>
    {
    }

    public class LNumberRevision : LValueRevision<double>
    {
    }

    /// <summary>
    /// Same value type as LDateTimeRevision; only the class tells a date from a date-time.
    /// </summary>
    public class LDateRevision : LValueRevision<DateTimeOffset>
    {
    }

    public class LDateTimeRevision : LValueRevision<DateTimeOffset>
    {
    }

    public class LTimeRevision : LValueRevision<long>
    {
    }

    public class LTextEntityRevision : LValueRevision<string>
    {
    }

    public class LFileRevision : LValueRevision<Guid>
    {
    }

    public class LWebElementRevision : LValueRevision<Guid>
    {
    }

    /// <summary>
    /// Adds a click offset to the value; LDesktopElementRevision and LImageCollectionItemRevision
    /// carry the same pair.
    /// </summary>
    public class LImageRevision : LValueRevision<Guid>
    {
        public double ClickPositionX { get; set; }

        public double ClickPositionY { get; set; }
    }

    public class LDesktopElementRevision : LValueRevision<Guid>
    {
        public double ClickPositionX { get; set; }

        public double ClickPositionY { get; set; }
    }

    public class LImageCollectionRevision : LValueRevision<Guid>
    {
    }

    public class LImageCollectionItemRevision : LValueRevision<Guid>
    {
        /// <summary>
        /// Held alongside Value, so the item stays tied to its collection.
        /// </summary>
        public Guid CollectionId { get; set; }

        public double ClickPositionX { get; set; }

        public double ClickPositionY { get; set; }
    }

    public class LCodeCSharpRevision : LValueRevision<string>
    {
    }

    public class AssemblyReferenceRevision : RevisionHistoryEntityItem
    {
        /// <summary>
        /// Ties the reference to the LCode value with this id.
        /// </summary>
        public Guid LCodeId { get; set; }

        public string Value { get; set; }
    }

    public class LPositionRevision : RevisionHistoryEntityItem
    {
        public double X { get; set; }

        public double Y { get; set; }
    }

    public class LAreaRevision : RevisionHistoryEntityItem
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    public class DataFileRevision : RevisionHistoryEntity
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public EnumAssetHierarchyType Type { get; set; }

        public Guid RawId { get; set; }
    }

    public class InteractiveImageRevision : RevisionHistoryEntity
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public EnumAssetHierarchyType Type { get; set; }

        public double ClickPointX { get; set; }

        public double ClickPointY { get; set; }

        public bool HasImage { get; set; }

        public Guid RawId { get; set; }
    }

    public class ImageCollectionRevision : RevisionHistoryEntity
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public EnumAssetHierarchyType Type { get; set; }
    }

    public class ImageCollectionItemRevision : RevisionHistoryEntityItem
    {
        public Guid CollectionId { get; set; }

        public Guid MetadataId { get; set; }

        /// <summary>
        /// Null for the first item; each item points at the one before it, as in SortOrder.
        /// </summary>
        public Guid? PreviousSiblingId { get; set; }
    }

    /// <summary>
    /// Field names match DesktopElementInfo, spelling included; keep both in step when either
    /// changes.
    /// </summary>
    public class DesktopElementRevision : RevisionHistoryEntity
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public EnumAssetHierarchyType Type { get; set; }

        public double ClickPointX { get; set; }

        public double ClickPointY { get; set; }

        public double InspectedHight { get; set; }

        public double InspectedWidth { get; set; }

        public bool HasImage { get; set; }

        public Guid RawId { get; set; }

        public DesktopElementPatternMethod DefaultMethod { get; set; }

        public byte[] StrategyListSource { get; set; }
    }

    /// <summary>
    /// Same shape as WebFieldRevision; ElementId ties the field to its element as in
    /// IElementItemEntity.
    /// </summary>
    public class DesktopFieldRevision : RevisionHistoryEntityItem
    {
        public Guid ElementId { get; set; }

        public string Title { get; set; }

        public string DefaultValue { get; set; }
    }

    public class DesktopPatternMethodRevision : RevisionHistoryEntityItem
    {
        public Guid ElementId { get; set; }

        public DesktopElementPatternMethod Method { get; set; }
    }

    /// <summary>
    /// Has Uri, but no click point, inspected size or default method like DesktopElementRevision.
    /// </summary>
    public class WebElementRevision : RevisionHistoryEntity
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public EnumAssetHierarchyType Type { get; set; }

        public string Uri { get; set; }

        public bool HasImage { get; set; }

        public Guid RawId { get; set; }

        public byte[] StrategyListSource { get; set; }
    }

    public class WebFieldRevision : RevisionHistoryEntityItem
    {
        public Guid ElementId { get; set; }

        public string Title { get; set; }

        public string DefaultValue { get; set; }
    }
}
