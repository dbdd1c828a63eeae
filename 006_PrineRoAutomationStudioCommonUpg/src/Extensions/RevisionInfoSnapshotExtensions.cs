using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Images;
using PrineRo.Entities.LValues;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.AutomationStudio.Common.Extensions
{
    /// <summary>
    /// Turns a snapshot of entities into the revision rows stored for it: every row gets a new Id,
    /// keeps the entity's Id as EntityId and carries the revision's id, time and user; child rows
    /// point at their parent row through RevisionHistoryId. Versions are left to the insert, and
    /// referenced flowcharts, whose stored revision ids only the database knows, are not carried.
    /// </summary>
    public static class RevisionInfoSnapshotExtensions
    {
        public static RevisionFullInfoSnapshot GetFullRevision(this RevisionInfoSnapshot snapshot)
        {
            var info = snapshot.RevisionInfo;
            // Flowcharts are converted first because flow and sub-flow rows need the new flowchart
            // row Ids.
            var flowcharts = Convert(snapshot.Flowcharts, e => ToRevision(e, info));
            // Keyed by entity Id, the id flows hold in FlowchartId. A flowchart listed twice
            // yields two rows, but only the first is linked from flows.
            var flowchartsById = flowcharts.GroupBy(e => e.Flowchart.EntityId).ToDictionary(e => e.Key, e => e.First());

            // ReferencedFlowcharts is always an empty list, never null.
            return new RevisionFullInfoSnapshot
            {
                Info = info,
                Flowcharts = flowcharts,
                FlowInfos = Convert(snapshot.FlowInfos, e => ToRevision(e, info, flowchartsById)),
                SubflowInfos = Convert(snapshot.SubflowInfos, e => ToRevision(e, info, flowchartsById)),
                ReferencedFlowcharts = new List<Guid>(),
                ReferencedSubflowInfos = Convert(snapshot.ReferencedSubflowInfos, e => ToRevision(e, info, flowchartsById)),
                DataFileInfo = Convert(snapshot.DataFileInfo, e => ToRevision(e, info)),
                DesktopElementInfo = Convert(snapshot.DesktopElementInfo, e => ToRevision(e, info)),
                WebElementInfo = Convert(snapshot.WebElementInfo, e => ToRevision(e, info)),
                ImageCollectionInfo = Convert(snapshot.ImageCollectionInfo, e => ToRevision(e, info)),
                ImageInfo = Convert(snapshot.ImageInfo, e => ToRevision(e, info))
            };
        }

        /// <summary>
        /// A null source gives an empty list, so every list in the result is non-null and Count is
        /// safe to read.
        /// </summary>
        private static List<TResult> Convert<TSource, TResult>(List<TSource> source, Func<TSource, TResult> convert)
        {
            return source?.Select(convert).ToList() ?? new List<TResult>();
        }

        /// <summary>
        /// Every call draws a new Id, so converting the same snapshot twice gives rows that share
        /// EntityId but not Id.
        /// </summary>
        private static T New<T>(RevisionInfo info, Guid entityId) where T : RevisionHistoryEntity, new()
        {
            return new T
            {
                Id = Guid.NewGuid(),
                EntityId = entityId,
                TimeStamp = info.TimeStamp,
                RevisionInfoId = info.Id,
                UserId = info.UserId
            };
        }

        private static T NewItem<T>(RevisionInfo info, Guid entityId, Guid parentId) where T : RevisionHistoryEntityItem, new()
        {
            var item = New<T>(info, entityId);
            // The parent is the parent revision row's Id, not the parent entity's Id, so children
            // link only to rows of the same revision.
            item.RevisionHistoryId = parentId;
            return item;
        }

        private static FlowchartFullRevision ToRevision(Flowchart flowchart, RevisionInfo info)
        {
            var revision = New<FlowchartRevision>(info, flowchart.Id);
            revision.Type = flowchart.Type;
            revision.Hight = flowchart.Hight;
            revision.Width = flowchart.Width;
            revision.XPosition = flowchart.XPosition;
            revision.YPosition = flowchart.YPosition;
            revision.ZoomFactor = flowchart.ZoomFactor;

            // Null FlowProperties counts as none. Properties with no Value still get a
            // FlowPropertyRevision; only the value rows leave them out.
            var properties = flowchart.FlowProperties ?? new List<FlowPropertyInfo>();
            var values = properties.Where(e => e.Value != null).Select(e => e.Value).ToList();
            // Every child row here, values, connectors, image collection items and assembly
            // references included, takes the flowchart row revision.Id as parent, not the block,
            // property or value it belongs to. Image collection items and references are flattened
            // from all values of their kind. Value rows keep the value's Id as EntityId.
            var full = new FlowchartFullRevision
            {
                Flowchart = revision,
                BuildingBlocks = Convert(flowchart.BuildingBlocks, e => ToRevision(e, info, revision.Id)),
                FlowProperties = properties.Select(e => ToRevision(e, info, revision.Id)).ToList(),
                Connectors = ToConnectors(properties, info, revision.Id),
                LBooleanRevision = ToValues<LBooleanEntity, LBooleanRevision, bool>(values, info, revision.Id),
                LNumberRevision = ToValues<LNumberEntity, LNumberRevision, double>(values, info, revision.Id),
                LDateTimeRevision = ToValues<LDateTimeEntity, LDateTimeRevision, DateTimeOffset>(values, info, revision.Id),
                LDateRevision = ToValues<LDateEntity, LDateRevision, DateTimeOffset>(values, info, revision.Id),
                LTimeRevision = ToValues<LTimeEntity, LTimeRevision, long>(values, info, revision.Id),
                LTextEntityRevision = ToValues<LTextEntity, LTextEntityRevision, string>(values, info, revision.Id),
                LFileRevision = ToValues<LFileEntity, LFileRevision, Guid>(values, info, revision.Id),
                LWebElementRevision = ToValues<LWebElementEntity, LWebElementRevision, Guid>(values, info, revision.Id),
                LImageCollectionRevision = ToValues<LImageCollectionEntity, LImageCollectionRevision, Guid>(values, info, revision.Id),
                LCodeCSharpRevision = ToValues<LCodeCSharpEntity, LCodeCSharpRevision, string>(values, info, revision.Id),
                LPositionRevision = values.OfType<LPositionEntity>().Select(e =>
                {
                    var item = NewItem<LPositionRevision>(info, e.Id, revision.Id);
                    item.X = e.X;
                    item.Y = e.Y;
                    return item;
                }).ToList(),
                LAreaRevision = values.OfType<LAreaEntity>().Select(e =>
                {
                    var item = NewItem<LAreaRevision>(info, e.Id, revision.Id);
                    item.X = e.X;
                    item.Y = e.Y;
                    item.Width = e.Width;
                    item.Height = e.Height;
                    return item;
                }).ToList(),
                LImageRevision = values.OfType<LImageEntity>().Select(e =>
                {
                    var item = NewItem<LImageRevision>(info, e.Id, revision.Id);
                    item.Value = e.Value;
                    item.ClickPositionX = e.ClickPositionX;
                    item.ClickPositionY = e.ClickPositionY;
                    return item;
                }).ToList(),
                LDesktopElementRevision = values.OfType<LDesktopElementEntity>().Select(e =>
                {
                    var item = NewItem<LDesktopElementRevision>(info, e.Id, revision.Id);
                    item.Value = e.Value;
                    item.ClickPositionX = e.ClickPositionX;
                    item.ClickPositionY = e.ClickPositionY;
                    return item;
                }).ToList(),
                LImageCollectionItemRevision = values.OfType<LImageCollectionEntity>().Where(e => e.Items != null).SelectMany(e => e.Items).Select(e =>
                {
                    var item = NewItem<LImageCollectionItemRevision>(info, e.Id, revision.Id);
                    item.Value = e.Value;
                    item.CollectionId = e.CollectionId;
                    item.ClickPositionX = e.ClickPositionX;
                    item.ClickPositionY = e.ClickPositionY;
                    return item;
                }).ToList(),
                AssemblyReferenceRevision = values.OfType<LCodeCSharpEntity>().Where(e => e.References != null).SelectMany(e => e.References).Select(e =>
                {
                    var item = NewItem<AssemblyReferenceRevision>(info, e.Id, revision.Id);
                    item.LCodeId = e.LCodeId;
                    item.Value = e.Value;
                    return item;
                }).ToList()
            };
            return full;
        }

        /// <summary>
        /// Matches the exact runtime type, so instances of a class derived from TEntity are skipped
        /// here, unlike the OfType lists in ToRevision.
        /// </summary>
        private static List<TRevision> ToValues<TEntity, TRevision, TValue>(List<LValueEntity> values, RevisionInfo info, Guid parentId)
            where TEntity : LValueEntity<TValue>
            where TRevision : LValueRevision<TValue>, new()
        {
            return values.Where(e => e.GetType() == typeof(TEntity)).Cast<TEntity>().Select(e =>
            {
                var item = NewItem<TRevision>(info, e.Id, parentId);
                item.Value = e.Value;
                return item;
            }).ToList();
        }

        private static BuildingBlockRevision ToRevision(BuildingBlockInfo block, RevisionInfo info, Guid parentId)
        {
            var item = NewItem<BuildingBlockRevision>(info, block.Id, parentId);
            item.FlowchartId = block.FlowchartId;
            item.Type = block.Type;
            item.Title = block.Title;
            item.TemplateId = block.TemplateId;
            item.XPosition = block.XPosition;
            item.YPosition = block.YPosition;
            item.Width = block.Width;
            item.IsExpanded = block.IsExpanded;
            return item;
        }

        private static FlowPropertyRevision ToRevision(FlowPropertyInfo property, RevisionInfo info, Guid parentId)
        {
            var item = NewItem<FlowPropertyRevision>(info, property.Id, parentId);
            item.ParentBuildingBlockId = property.ParentBuildingBlockId;
            item.ParentFlowPropertyId = property.ParentFlowPropertyId;
            item.TemplateId = property.TemplateId;
            item.Title = property.Title;
            item.Type = property.Type;
            item.Key = property.Key;
            item.LType = property.LType;
            item.ValueId = property.ValueId;
            item.SortOrder = property.SortOrder;
            item.IsExpanded = property.IsExpanded;
            return item;
        }

        /// <summary>
        /// Properties with a null ConnectedTo add nothing. A connection object listed under two
        /// properties gives two rows with the same EntityId.
        /// </summary>
        private static List<ConnectedPropertyRevision> ToConnectors(List<FlowPropertyInfo> properties, RevisionInfo info, Guid parentId)
        {
            return properties.Where(e => e.ConnectedTo != null).SelectMany(e => e.ConnectedTo).Select(e =>
            {
                var item = NewItem<ConnectedPropertyRevision>(info, e.Id, parentId);
                item.InputFlowPropertyId = e.InputFlowPropertyId;
                item.OutputFlowPropertyId = e.OutputFlowPropertyId;
                return item;
            }).ToList();
        }

        /// <summary>
        /// When the flowchart is not in this snapshot, FlowchartRevisionId and BlockCount keep
        /// their defaults. Example: a flow on flowchart F, converted as row R with 3 blocks, gets
        /// FlowchartRevisionId R.Id and BlockCount 3.
        /// </summary>
        private static T ToFlowRevision<T>(T revision, Guid flowchartId, Dictionary<Guid, FlowchartFullRevision> flowcharts) where T : BaseFlowRevision
        {
            if (flowcharts.TryGetValue(flowchartId, out var flowchart))
            {
                revision.FlowchartRevisionId = flowchart.Flowchart.Id;
                // BuildingBlocks comes from Convert, so it is never null, and a flowchart without
                // blocks counts 0.
                revision.BlockCount = flowchart.BuildingBlocks.Count;
            }
            return revision;
        }

        private static FlowInfoRevision ToRevision(FlowInfo flow, RevisionInfo info, Dictionary<Guid, FlowchartFullRevision> flowcharts)
        {
            var item = New<FlowInfoRevision>(info, flow.Id);
            item.Title = flow.Title;
            item.Description = flow.Description;
            item.Type = flow.Type;
            item.FlowchartId = flow.FlowchartId;
            item.TimeoutSeconds = flow.TimeoutSeconds;
            item.VideoRecording = flow.VideoRecording;
            item.IsFailedUnlessPassed = flow.IsFailedUnlessPassed;
            item.LoggingLevel = flow.LoggingLevel;
            item.EnvironmentId = flow.EnvironmentId;
            // FlowchartId stays the entity id; the link to the revision row is set separately.
            return ToFlowRevision(item, flow.FlowchartId, flowcharts);
        }

        private static SubFlowFullRevision ToRevision(SubFlowInfo subFlow, RevisionInfo info, Dictionary<Guid, FlowchartFullRevision> flowcharts)
        {
            var item = New<SubFlowRevision>(info, subFlow.Id);
            item.Title = subFlow.Title;
            item.Description = subFlow.Description;
            item.Type = subFlow.Type;
            item.FlowchartId = subFlow.FlowchartId;
            var properties = subFlow.FlowProperties ?? new List<FlowPropertyInfo>();
            // Sub-flow properties and connectors take the sub-flow row item.Id as parent, not a
            // flowchart row.
            return new SubFlowFullRevision
            {
                Element = ToFlowRevision(item, subFlow.FlowchartId, flowcharts),
                FlowProperties = properties.Select(e => ToRevision(e, info, item.Id)).ToList(),
                Connectors = ToConnectors(properties, info, item.Id)
            };
        }

        private static DataFileRevision ToRevision(DataFileInfo dataFile, RevisionInfo info)
        {
            var item = New<DataFileRevision>(info, dataFile.Id);
            item.Title = dataFile.Title;
            item.Description = dataFile.Description;
            item.Type = dataFile.Type;
            item.RawId = dataFile.RawId;
            return item;
        }

        private static InteractiveImageRevision ToRevision(InteractiveImageInfo image, RevisionInfo info)
        {
            var item = New<InteractiveImageRevision>(info, image.Id);
            item.Title = image.Title;
            item.Description = image.Description;
            item.Type = image.Type;
            item.ClickPointX = image.ClickPointX;
            item.ClickPointY = image.ClickPointY;
            item.HasImage = image.HasImage;
            item.RawId = image.RawId;
            return item;
        }

        private static ImageCollectionFullRevision ToRevision(ImageCollectionInfo collection, RevisionInfo info)
        {
            var item = New<ImageCollectionRevision>(info, collection.Id);
            item.Title = collection.Title;
            item.Description = collection.Description;
            item.Type = collection.Type;
            // Items take the collection row as parent, and a null Items gives none.
            return new ImageCollectionFullRevision
            {
                Element = item,
                Items = Convert(collection.Items, e =>
                {
                    var nested = NewItem<ImageCollectionItemRevision>(info, e.Id, item.Id);
                    nested.CollectionId = e.CollectionId;
                    nested.MetadataId = e.MetadataId;
                    return nested;
                })
            };
        }

        private static DesktopElementFullRevision ToRevision(DesktopElementInfo element, RevisionInfo info)
        {
            var item = New<DesktopElementRevision>(info, element.Id);
            item.Title = element.Title;
            item.Description = element.Description;
            item.Type = element.Type;
            item.ClickPointX = element.ClickPointX;
            item.ClickPointY = element.ClickPointY;
            item.InspectedHight = element.InspectedHight;
            item.InspectedWidth = element.InspectedWidth;
            item.HasImage = element.HasImage;
            item.RawId = element.RawId;
            item.DefaultMethod = element.DefaultMethod;
            item.StrategyListSource = element.StrategyListSource;
            // Methods and Fields take the element row item.Id as parent; null lists give none.
            return new DesktopElementFullRevision
            {
                Element = item,
                Methods = Convert(element.SupportedMethods, e =>
                {
                    var method = NewItem<DesktopPatternMethodRevision>(info, e.Id, item.Id);
                    method.ElementId = e.ElementId;
                    method.Method = e.Method;
                    return method;
                }),
                Fields = Convert(element.Fields, e =>
                {
                    var field = NewItem<DesktopFieldRevision>(info, e.Id, item.Id);
                    field.ElementId = e.ElementId;
                    field.Title = e.Title;
                    field.DefaultValue = e.DefaultValue;
                    return field;
                })
            };
        }

        private static WebElementFullRevision ToRevision(WebElementInfo element, RevisionInfo info)
        {
            var item = New<WebElementRevision>(info, element.Id);
            item.Title = element.Title;
            item.Description = element.Description;
            item.Type = element.Type;
            item.Uri = element.Uri;
            item.HasImage = element.HasImage;
            item.RawId = element.RawId;
            item.StrategyListSource = element.StrategyListSource;
            // Fields take the element row item.Id as parent; a null list gives none.
            return new WebElementFullRevision
            {
                Element = item,
                Fields = Convert(element.Fields, e =>
                {
                    var field = NewItem<WebFieldRevision>(info, e.Id, item.Id);
                    field.ElementId = e.ElementId;
                    field.Title = e.Title;
                    field.DefaultValue = e.DefaultValue;
                    return field;
                })
            };
        }
    }
}
