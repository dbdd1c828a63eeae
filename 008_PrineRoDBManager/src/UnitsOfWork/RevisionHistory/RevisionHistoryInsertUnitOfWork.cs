using PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.RevisionHistory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrineRo.DB.Manager.UnitsOfWork.RevisionHistory
{
    /// <summary>
    /// Writes a whole revision snapshot through one session. The header row goes first, then each
    /// entity list with its child items, then copies of flows and subflows reached through
    /// referenced flowcharts.
    /// </summary>
    public static class RevisionHistoryInsertUnitOfWork
    {
        /// <summary>
        /// A preview snapshot stores every row with version -1 and leaves the real version sequence
        /// untouched. isRestored only adds flowchart linking for flow and subflow rows.
        /// </summary>
        public static void Insert(RevisionFullInfoSnapshot snapshot, IDBSession session, bool isRestored = false)
        {
            DBContainer.GetManager<IRevisionHistoryInfoManager>(session)
                .Insert(snapshot.Info);

            var isPreview = snapshot.Info.IsPreview;

            InsertEntity(snapshot.DataFileInfo, session, isPreview);
            InsertFlowEntity(snapshot.FlowInfos, session, isPreview, isRestored);
            InsertEntity(snapshot.SubflowInfos, session, isPreview, isRestored);
            InsertEntity(snapshot.ImageInfo, session, isPreview);
            InsertEntity(snapshot.ImageCollectionInfo, session, isPreview);
            InsertEntity(snapshot.DesktopElementInfo, session, isPreview);
            InsertEntity(snapshot.WebElementInfo, session, isPreview);
            InsertEntity(snapshot.Flowcharts, session, isPreview);

            // These copies are read back from stored flowchart revisions, not taken from the
            // snapshot. They run after the snapshot's own entities are written.
            CreateFlowInfoRevisionsByRefs(session, snapshot, isPreview);
            CreateSubFlowInfoRevisionsByRefs(session, snapshot, isPreview);
        }

        #region RevisionHistoryEntity
        /// <summary>
        /// Subflows share the flow row handling, so restored subflows are also linked to flowchart
        /// revisions. Their properties and connectors are written with the ids already set on them.
        /// </summary>
        private static void InsertEntity(List<SubFlowFullRevision> parts, IDBSession session, bool isPreview, bool isRestored)
        {
            if (parts == null || !parts.Any())
            {
                return;
            }

            // InsertFlowEntity
            InsertFlowEntity(parts
                .Select(e => e.Element)
                .ToList(),
                session, isPreview, isRestored);

            // FlowProperty
            InsertEntityItem(parts
                .Where(e => e.FlowProperties != null)
                .SelectMany(e => e.FlowProperties)
                .ToList(),
                session);

            // ConnectedProperty
            InsertEntityItem(parts
                .Where(e => e.Connectors != null)
                .SelectMany(e => e.Connectors)
                .ToList(),
                session);
        }

        private static void InsertFlowEntity<T>(List<T> entities, IDBSession session, bool isPreview, bool isRestored)
            where T : BaseFlowRevision, new()
        {
            InsertEntity(entities, session, isPreview);

            // Linking happens only after the rows are inserted, because each linked row must
            // already exist.
            if (isRestored && entities != null)
            {
                var manager = DBContainer.GetManager<IRevisionHistoryDBBaseFlowRevisionManager<T>>(session);
                entities.ForEach(e => manager.LinkBrokenFlowToFlowchartRevision(e));
            }
        }

        private static void InsertEntity<T>(List<T> entities, IDBSession session, bool isPreview)
            where T : RevisionHistoryEntity, new()
        {
            if (entities == null || !entities.Any())
            {
                return;
            }

            var manager = DBContainer.GetManager<IRevisionHistoryDBEntityManager<T>>(session);

            // Versions must be set before the insert, because the stored rows keep whatever
            // Version holds at that moment.
            UpdateVersion(entities, manager, isPreview);

            manager.Insert(entities);
        }

        private static void UpdateVersion<T>(List<T> entities, IRevisionHistoryDBEntityManager<T> manager, bool isPreview)
            where T : RevisionHistoryEntity, new()
        {
            // Previews skip the version lookup entirely, so they never depend on or advance the
            // stored history.
            if (isPreview)
            {
                entities.ForEach(e => e.Version = -1);
                return;
            }

            // One lookup covers the whole batch. ToDictionary throws if the manager returns the
            // same EntityId twice. Two entities in the batch with the same EntityId both get the
            // same next version.
            var lastVersionDictionary = manager.GetLastVersions(entities.Select(e => e.EntityId).ToArray())
                .ToDictionary(e => e.EntityId, e => e.Version);

            foreach (var entity in entities)
            {
                // Each entity gets the next number after its stored last version, for example a
                // last version of 3 gives 4. An entity with no stored history starts at 1.
                if (lastVersionDictionary.TryGetValue(entity.EntityId, out var version))
                {
                    entity.Version = version + 1;
                }
                else
                {
                    entity.Version = 1;
                }
            }
        }
        #endregion

        #region RevisionHistoryEntityItem
        public static void InsertEntityItem<T>(List<T> parts, IDBSession session)
                    where T : RevisionHistoryEntityItem, new()
        {
            if (parts == null || !parts.Any())
            {
                return;
            }

            var manager = DBContainer.GetManager<IRevisionHistoryDBEntityItemManager<T>>(session);
            manager.Insert(parts);
        }

        /// <summary>
        /// Deleting first makes a repeated call replace the matching rows rather than add
        /// duplicates of them.
        /// </summary>
        public static void InsertOrReplaceEntityItem<T>(List<T> parts, IDBSession session)
                    where T : RevisionHistoryEntityItem, new()
        {
            if (parts == null || !parts.Any())
            {
                return;
            }

            var manager = DBContainer.GetManager<IRevisionHistoryDBEntityItemManager<T>>(session);

            // delete revision data if any
            manager.Delete(parts);

            // insert revision data
            manager.Insert(parts);
        }
        #endregion

        #region ImageCollection
        private static void InsertEntity(List<ImageCollectionFullRevision> parts, IDBSession session, bool isPreview)
        {
            if (parts == null || !parts.Any())
            {
                return;
            }

            InsertEntity(parts
                .Select(e => e.Element)
                .ToList(),
                session, isPreview);

            InsertEntityItem(parts
                .Where(e => e.Items != null)
                .SelectMany(e => e.Items)
                .ToList(),
                session);
        }
        #endregion

        #region Flowchart
        private static void InsertEntity(List<FlowchartFullRevision> parts, IDBSession session, bool isPreview)
        {
            if (parts == null || !parts.Any())
            {
                return;
            }

            InsertEntity(parts
                .Select(e => e.Flowchart)
                .ToList(),
                session, isPreview);

            // The flowchart rows are inserted before their building blocks, properties, connectors
            // and typed values.
            InsertFlowchartParts(parts, e => e.BuildingBlocks, session);
            InsertFlowchartParts(parts, e => e.FlowProperties, session);
            InsertFlowchartParts(parts, e => e.Connectors, session);

            InsertFlowchartParts(parts, e => e.LBooleanRevision, session);
            InsertFlowchartParts(parts, e => e.LNumberRevision, session);
            InsertFlowchartParts(parts, e => e.LDateRevision, session);
            InsertFlowchartParts(parts, e => e.LDateTimeRevision, session);
            InsertFlowchartParts(parts, e => e.LTextEntityRevision, session);
            InsertFlowchartParts(parts, e => e.LPositionRevision, session);
            InsertFlowchartParts(parts, e => e.LAreaRevision, session);
            InsertFlowchartParts(parts, e => e.LTimeRevision, session);
            InsertFlowchartParts(parts, e => e.LFileRevision, session);
            InsertFlowchartParts(parts, e => e.LImageCollectionRevision, session);
            InsertFlowchartParts(parts, e => e.LImageCollectionItemRevision, session);
            InsertFlowchartParts(parts, e => e.LImageRevision, session);
            InsertFlowchartParts(parts, e => e.LDesktopElementRevision, session);
            InsertFlowchartParts(parts, e => e.LWebElementRevision, session);
            InsertFlowchartParts(parts, e => e.LCodeCSharpRevision, session);
            InsertFlowchartParts(parts, e => e.AssemblyReferenceRevision, session);
        }

        /// <summary>
        /// A null part list on a flowchart counts as empty, so one flowchart without a given part
        /// does not stop the others. If every list is empty, nothing is written.
        /// </summary>
        private static void InsertFlowchartParts<T>(List<FlowchartFullRevision> flowcharts, Func<FlowchartFullRevision, List<T>> getParts, IDBSession session)
                where T : RevisionHistoryEntityItem, new()
        {
            InsertEntityItem(flowcharts
                .SelectMany(e => getParts(e) ?? new List<T>())
                .ToList(),
                session);
        }
        #endregion

        #region DesktopElement
        private static void InsertEntity(List<DesktopElementFullRevision> parts, IDBSession session, bool isPreview)
        {
            if (parts == null || !parts.Any())
            {
                return;
            }

            // Element
            InsertEntity(parts
                .Select(e => e.Element)
                .ToList(),
                session, isPreview);

            // Field
            InsertEntityItem(parts
                .Where(e => e.Fields != null)
                .SelectMany(e => e.Fields)
                .ToList(),
                session);

            // Method
            InsertEntityItem(parts
                .Where(e => e.Methods != null)
                .SelectMany(e => e.Methods)
                .ToList(),
                session);
        }
        #endregion

        #region WebElement
        private static void InsertEntity(List<WebElementFullRevision> parts, IDBSession session, bool isPreview)
        {
            if (parts == null || !parts.Any())
            {
                return;
            }

            // Element
            InsertEntity(parts
                .Select(e => e.Element)
                .ToList(),
                session, isPreview);

            // Field
            InsertEntityItem(parts
                .Where(e => e.Fields != null)
                .SelectMany(e => e.Fields)
                .ToList(),
                session);
        }
        #endregion


        #region CreateRevisionsByRefs
        /// <summary>
        /// Flow rows already stored under the referenced flowchart revisions are copied into this
        /// revision. A fresh Id keeps each copy separate from its source row. The revision id and
        /// timestamp tie it to this snapshot.
        /// </summary>
        private static void CreateFlowInfoRevisionsByRefs(IDBSession session, RevisionFullInfoSnapshot snapshot, bool isPreview)
        {
            var manager = DBContainer.GetManager<IRevisionHistoryDBBaseFlowRevisionManager<FlowInfoRevision>>(session);

            var flowInfos = manager.GetByFlowchartRevisionIds(snapshot.ReferencedFlowcharts);

            if (!flowInfos.Any())
            {
                return;
            }

            foreach (var flowInfo in flowInfos)
            {
                flowInfo.Id = Guid.NewGuid();
                flowInfo.RevisionInfoId = snapshot.Info.Id;
                flowInfo.TimeStamp = snapshot.Info.TimeStamp;
            }

            // The copies get versions the same way as the snapshot entities, so a preview copy is
            // stored as -1.
            UpdateVersion(flowInfos, manager, isPreview);

            manager.Insert(flowInfos);
        }

        /// <summary>
        /// Subflow copies take their properties and connectors from ReferencedSubflowInfos, matched
        /// by EntityId. ToDictionary throws if two referenced subflows share an EntityId.
        /// </summary>
        private static void CreateSubFlowInfoRevisionsByRefs(IDBSession session, RevisionFullInfoSnapshot snapshot, bool isPreview)
        {
            var manager = DBContainer.GetManager<IRevisionHistoryDBBaseFlowRevisionManager<SubFlowRevision>>(session);

            var subFlowInfos = manager.GetByFlowchartRevisionIds(snapshot.ReferencedFlowcharts);

            if (!subFlowInfos.Any())
            {
                return;
            }

            var subFlowInfoDictionary = snapshot.ReferencedSubflowInfos.ToDictionary(e => e.Element.EntityId, e => e);

            var flowPropertyList = new List<FlowPropertyRevision>();
            var connectorList = new List<ConnectedPropertyRevision>();

            foreach (var subFlowInfo in subFlowInfos)
            {
                subFlowInfo.Id = Guid.NewGuid();
                subFlowInfo.RevisionInfoId = snapshot.Info.Id;
                subFlowInfo.TimeStamp = snapshot.Info.TimeStamp;

                // A copied subflow with no matching referenced info is still inserted, but without
                // properties or connectors.
                if (!subFlowInfoDictionary.TryGetValue(subFlowInfo.EntityId, out var subFlowFullRevision))
                {
                    continue;
                }

                // Each item is moved onto the copy's new Id, so it belongs to the new row rather
                // than the source revision. FlowProperties and Connectors must not be null on a
                // matched entry, or the loop throws.
                foreach (var item in subFlowFullRevision.FlowProperties)
                {
                    item.RevisionHistoryId = subFlowInfo.Id;
                    flowPropertyList.Add(item);
                }

                foreach (var item in subFlowFullRevision.Connectors)
                {
                    item.RevisionHistoryId = subFlowInfo.Id;
                    connectorList.Add(item);
                }
            }

            if (flowPropertyList.Any())
            {
                InsertEntityItem(flowPropertyList, session);
            }

            if (connectorList.Any())
            {
                InsertEntityItem(connectorList, session);
            }

            UpdateVersion(subFlowInfos, manager, isPreview);

            manager.Insert(subFlowInfos);
        }
        #endregion


        #region Log
        /// <summary>
        /// Uses the runtime type, so a derived object shows all of its own properties. A null
        /// argument throws.
        /// </summary>
        public static void Display<T>(T o)
        {
            var sb = new StringBuilder();
            var type = o.GetType();
            sb.AppendLine("Revision for " + type.Name);
            var propertyInfos = type.GetProperties();
            foreach (var propertyInfo in propertyInfos)
            {
                sb.Append(string.Format(" {0}: {1} | ", propertyInfo.Name, propertyInfo.GetValue(o)));
            }
            Console.WriteLine(sb);
        }

        /// <summary>
        /// Uses the declared element type for the property list, so properties that exist only on
        /// derived types are not shown. Each element is printed on its own line.
        /// </summary>
        public static void Display<T>(List<T> os)
        {
            var sb = new StringBuilder();
            var type = typeof(T);
            var propertyInfos = type.GetProperties();

            sb.AppendLine("Revision for " + type.Name);

            foreach (var o in os)
            {
                foreach (var propertyInfo in propertyInfos)
                {
                    sb.Append(string.Format("{0}: {1} | ", propertyInfo.Name, propertyInfo.GetValue(o)));
                }
                sb.AppendLine();
            }
            Console.WriteLine(sb);
        }
        #endregion
    }
}
