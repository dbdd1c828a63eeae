using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities;
using PrineRo.Entities.LValues;
using PrineRo.Entities.RevisionHistory;

namespace PrineRo.DB.Manager.UnitsOfWork.RevisionHistory
{
    public static class RestorFlowchartFromRevisionExtension
    {
        /// <summary>
        /// Blocks are restored as-is. Flow properties are restored together with their values and
        /// outgoing connections.
        /// </summary>
        public static Flowchart Restore(this FlowchartFullRevision revision)
        {
            var flowchart = revision.Flowchart.Restore();
            flowchart.BuildingBlocks = revision.BuildingBlocks?.Select(e => e.Restore()).ToList();
            flowchart.FlowProperties = RestoreFlowProperties(revision);

            return flowchart;
        }

        private static List<FlowPropertyInfo> RestoreFlowProperties(FlowchartFullRevision revision)
        {
            var lValues = revision.RestoreLValues();
            var connectors = RestoreConnectorsAndGroupByOutput(revision.Connectors);

            var flowProperties = revision.FlowProperties?.Select(e => e.Restore()).ToList();

            foreach (var flowProperty in flowProperties ?? Enumerable.Empty<FlowPropertyInfo>())
            {
                if (flowProperty.ValueId.HasValue)
                {
                    // A ValueId that matches none of the restored values is skipped silently, so
                    // the property keeps a null Value rather than failing.
                    if (lValues.TryGetValue(flowProperty.ValueId.Value, out var value))
                    {
                        flowProperty.Value = value;
                    }
                }

                // Only the property on the output side of a connector gets ConnectedTo. A property
                // that is only ever an input keeps whatever ConnectedTo its constructor gave it.
                if (connectors != null && connectors.TryGetValue(flowProperty.Id, out var connectedTo)) 
                {
                    flowProperty.ConnectedTo = connectedTo;
                }
            }

            return flowProperties;
        }

        public static Dictionary<Guid, List<ConnectedPropertyInfo>> RestoreConnectorsAndGroupByOutput(List<ConnectedPropertyRevision> connectors)
        {
            var connectorList = RestoreConnectors(connectors);

            // Connectors are keyed by the output side. A property with two outgoing connectors
            // (A→B, A→C) gets both in one list under A's Id, while B and C get no entry for them.
            return connectorList?.GroupBy(e => e.OutputFlowPropertyId).ToDictionary(e => e.Key, e => e.ToList());
        }

        public static IEnumerable<ConnectedPropertyInfo> RestoreConnectors(List<ConnectedPropertyRevision> connectors)
        {
            // This returns a deferred query. It is run only once, by the GroupBy in
            // RestoreConnectorsAndGroupByOutput.
            return connectors?.Select(e => new ConnectedPropertyInfo()
            {
                Id = e.EntityId,
                InputFlowPropertyId = e.InputFlowPropertyId,
                OutputFlowPropertyId = e.OutputFlowPropertyId
            });
        }

        /// <summary>
        /// The chart is always restored as not deleted, whatever state it was in when the snapshot
        /// was taken.
        /// </summary>
        public static Flowchart Restore(this FlowchartRevision revision)
        {
            return new Flowchart()
            {
                Id = revision.EntityId,
                Hight = revision.Hight,
                Width = revision.Width,
                IsDeleted = false,
                Type = revision.Type,
                XPosition = revision.XPosition,
                YPosition = revision.YPosition,
                ZoomFactor = revision.ZoomFactor
            };
        }

        public static FlowPropertyInfo Restore(this FlowPropertyRevision revision)
        {
            return new FlowPropertyInfo()
            {
                Id = revision.EntityId,
                Type = revision.Type,
                Title = revision.Title,
                TemplateId = revision.TemplateId,
                ValueId = revision.ValueId,
                LType = revision.LType,
                ParentBuildingBlockId = revision.ParentBuildingBlockId,
                ParentFlowPropertyId = revision.ParentFlowPropertyId,
                Key = revision.Key,
                SortOrder = revision.SortOrder,
                IsExpanded = revision.IsExpanded
            };
        }

        public static BuildingBlockInfo Restore(this BuildingBlockRevision revision)
        {
            return new BuildingBlockInfo()
            {
                Id = revision.EntityId,
                Width = revision.Width,
                Type = revision.Type,
                XPosition = revision.XPosition,
                YPosition = revision.YPosition,
                Title = revision.Title,
                FlowchartId = revision.FlowchartId,
                IsExpanded = revision.IsExpanded,
                TemplateId = revision.TemplateId
            };
        }

        /// <summary>
        /// Every typed value stored in the snapshot is rebuilt and indexed by Id so that flow
        /// properties can look up their value through ValueId.
        /// </summary>
        public static Dictionary<Guid, LValueEntity> RestoreLValues(this FlowchartFullRevision revision)
        {
            var collection = new List<LValueEntity>();
            collection.AddRange(Restore<LBooleanRevision, LBooleanEntity, bool>(revision.LBooleanRevision));
            collection.AddRange(Restore<LNumberRevision, LNumberEntity, double>(revision.LNumberRevision));
            collection.AddRange(Restore<LDateTimeRevision, LDateTimeEntity, DateTimeOffset>(revision.LDateTimeRevision));
            collection.AddRange(Restore<LDateRevision, LDateEntity, DateTimeOffset>(revision.LDateRevision));
            collection.AddRange(Restore<LTimeRevision, LTimeEntity, long>(revision.LTimeRevision));
            collection.AddRange(Restore<LTextEntityRevision, LTextEntity, string>(revision.LTextEntityRevision));
            
            collection.AddRange(Restore(revision.LPositionRevision));
            collection.AddRange(Restore(revision.LAreaRevision));

            collection.AddRange(Restore<LFileRevision, LFileEntity, Guid>(revision.LFileRevision));
            collection.AddRange(Restore(revision.LDesktopElementRevision));
            collection.AddRange(Restore<LWebElementRevision, LWebElementEntity, Guid>(revision.LWebElementRevision));
            collection.AddRange(Restore(revision.LImageRevision));

            // Collections need their items attached, so they go through a two-list overload
            // instead of the generic one.
            collection.AddRange(Restore(revision.LImageCollectionRevision, revision.LImageCollectionItemRevision));

            // Code values need their assembly references attached, so they also use a two-list
            // overload.
            collection.AddRange(Restore(revision.LCodeCSharpRevision, revision.AssemblyReferenceRevision));

            // Every value kind goes into one dictionary keyed by Id, so Ids must be unique across
            // all kinds; a repeated Id makes ToDictionary throw and aborts the whole restore.
            return collection.ToDictionary(e => e.Id, e => e);
        }

        static IEnumerable<LValueEntity> Restore(List<LCodeCSharpRevision> lCodeCSharpRevision, List<AssemblyReferenceRevision> assemblyReferenceRevision)
        {
            var lCSharpEntities = Restore<LCodeCSharpRevision, LCodeCSharpEntity, string>(lCodeCSharpRevision);

            var dictAssemblyReference = Restore(assemblyReferenceRevision);

            // With no references there is nothing to attach, so the code values are returned
            // unchanged.
            if (dictAssemblyReference != null && dictAssemblyReference.Any())
            {
                foreach (var lCodeCSharpEntity in lCSharpEntities)
                {
                    // Reference lists are matched to code values by LCodeId. Code values with no
                    // references keep their default References.
                    if (dictAssemblyReference.TryGetValue(lCodeCSharpEntity.Id, out var collection))
                    {
                        lCodeCSharpEntity.References = collection;
                    }
                }
            }

            return lCSharpEntities.OfType<LValueEntity>().ToList();
        }

        static List<LValueEntity> Restore(List<LImageCollectionRevision> lImageCollectionRevision, List<LImageCollectionItemRevision> lImageCollectionItemRevision)
        {
            var lImageCollectionEntities = Restore<LImageCollectionRevision, LImageCollectionEntity, Guid>(lImageCollectionRevision);

            var dictImageCollectionItems = Restore(lImageCollectionItemRevision);

            // With no items there is nothing to attach, so the collections are returned unchanged.
            if (dictImageCollectionItems != null && dictImageCollectionItems.Any())
            {
                foreach (var lImageCollectionEntity in lImageCollectionEntities)
                {
                    // Items are matched to collections by CollectionId. A collection with no items
                    // keeps its default Items, and items whose CollectionId matches no collection
                    // are dropped.
                    if (dictImageCollectionItems.TryGetValue(lImageCollectionEntity.Id, out var collection))
                    {
                        lImageCollectionEntity.Items = collection;
                    }
                }
            }

            return lImageCollectionEntities.OfType<LValueEntity>().ToList();
        }

        #region LValues

        /// <summary>
        /// This is the shared mapping for value kinds that carry only an Id and a single Value. A
        /// null list gives an empty list, so callers can AddRange without a null check.
        /// </summary>
        public static List<TEntity> Restore<TRevision, TEntity, TValue>(List<TRevision> values)
            where TRevision : LValueRevision<TValue>
            where TEntity : LValueEntity<TValue>, new()
        {
            return values?.Select(e =>
            {
                var entity = new TEntity
                {
                    Id = e.EntityId,
                    Value = e.Value
                };

                return entity;
            }).ToList() ?? new List<TEntity>();
        }

        /// <summary>
        /// Images also keep their click position, so they cannot use the generic mapping.
        /// </summary>
        public static List<LImageEntity> Restore(List<LImageRevision> values)
        {
            return values?.Select(e =>
            {
                var entity = new LImageEntity
                {
                    Id = e.EntityId,
                    Value = e.Value,
                    ClickPositionX = e.ClickPositionX,
                    ClickPositionY = e.ClickPositionY
                };

                return entity;
            }).ToList() ?? new List<LImageEntity>();
        }

        /// <summary>
        /// Desktop elements keep a click position besides the value, so they need their own
        /// mapping.
        /// </summary>
        public static List<LDesktopElementEntity> Restore(List<LDesktopElementRevision> values)
        {
            return values?.Select(e =>
            {
                var entity = new LDesktopElementEntity
                {
                    Id = e.EntityId,
                    Value = e.Value,
                    ClickPositionX = e.ClickPositionX,
                    ClickPositionY = e.ClickPositionY
                };

                return entity;
            }).ToList() ?? new List<LDesktopElementEntity>();
        }

        /// <summary>
        /// A position has X and Y instead of a single Value, so the generic mapping does not fit.
        /// </summary>
        public static List<LPositionEntity> Restore(List<LPositionRevision> values)
        {
            return values?.Select(e =>
            {
                var entity = new LPositionEntity
                {
                    Id = e.EntityId,
                    X = e.X,
                    Y = e.Y,
                };

                return entity;
            }).ToList() ?? new List<LPositionEntity>();
        }

        /// <summary>
        /// An area has X, Y, Width and Height instead of a single Value.
        /// </summary>
        public static List<LAreaEntity> Restore(List<LAreaRevision> values)
        {
            return values?.Select(e =>
            {
                var entity = new LAreaEntity
                {
                    Id = e.EntityId,
                    X = e.X,
                    Y = e.Y,
                    Width = e.Width,
                    Height = e.Height
                };

                return entity;
            }).ToList() ?? new List<LAreaEntity>();
        }

        /// <summary>
        /// Items are grouped by their owning collection. A null list gives an empty dictionary.
        /// </summary>
        public static Dictionary<Guid, List<LImageCollectionItemEntity>> Restore(List<LImageCollectionItemRevision> items)
        {
            return items?.Select(e =>
                new LImageCollectionItemEntity()
                {
                    Id = e.EntityId,
                    CollectionId = e.CollectionId,
                    ClickPositionX = e.ClickPositionX,
                    ClickPositionY = e.ClickPositionY,
                    Value = e.Value
                }).GroupBy(e => e.CollectionId).ToDictionary(e => e.Key, e => e.ToList())
                   ?? new Dictionary<Guid, List<LImageCollectionItemEntity>>();
        }

        /// <summary>
        /// References are grouped by the code value they belong to. A null list gives an empty
        /// dictionary.
        /// </summary>
        public static Dictionary<Guid, List<AssemblyReferenceEntity>> Restore(List<AssemblyReferenceRevision> items)
        {
            return items?.Select(e =>
                new AssemblyReferenceEntity
                {
                    Id = e.EntityId,
                    LCodeId = e.LCodeId,
                    Value = e.Value
                }).GroupBy(e => e.LCodeId).ToDictionary(e => e.Key, e => e.ToList())
                   ?? new Dictionary<Guid, List<AssemblyReferenceEntity>>();
        }

        #endregion
    }
}
