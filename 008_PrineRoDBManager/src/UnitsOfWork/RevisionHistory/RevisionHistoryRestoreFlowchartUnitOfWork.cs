using Calvanix.Common.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory;
using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.AutomationStudio.Common.ExportImport;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Common.Extensions;

namespace PrineRo.DB.Manager.UnitsOfWork.RevisionHistory
{

    public static class RevisionHistoryRestoreFlowchartUnitOfWork
    {
        /// <summary>
        /// Builds the full snapshot and converts it to the shorter revision info form; a null
        /// snapshot from ignored missing data is passed on to the conversion.
        /// </summary>
        public static RevisionInfoSnapshot GetRestoredFlow<T>(IDBSession session, Guid id, long timespan, bool includePreview = false, bool isIgnoreNotFound = true) where T : BaseFlowRevision, new()
        {
            return RevisionToEntityHistoryExtension.GetRestorRevision(GetRestoredFlowRevisionFullInfoSnapshot<T>(session, id, timespan, includePreview, isIgnoreNotFound));
        }

        public static RevisionFullInfoSnapshot GetRestoredFlowRevisionFullInfoSnapshot<T>(IDBSession session, Guid id, long timespan, bool includePreview = false, bool isIgnoreNotFound = true) where T : BaseFlowRevision, new()
        {
            var restoreSnapshot = new RevisionFullInfoSnapshot();
            var mainFlow = session.GetManager<IRevisionHistoryDBEntityManager<T>>().GetRevisionEntity(id, timespan, includePreview);
            if (mainFlow == null)
            {
                // With isIgnoreNotFound a missing main flow or flowchart gives null instead of an
                // error; callers must handle a null snapshot.
                if (isIgnoreNotFound)
                {
                    return null;
                }

                throw new ControllerDbException(ControllerErrorCode.RevisionHistoryRestoreMainFlowIsNull);
            }

            try
            {
                var flowchartFull = GetFlowchartFullRevision(session, timespan, mainFlow.FlowchartRevisionId, isIgnoreNotFound, includePreview);
                if (flowchartFull == null)
                {
                    if (isIgnoreNotFound)
                    {
                        return null;
                    }
                    throw new ControllerDbException(ControllerErrorCode.RevisionHistoryFlowchartIsNull);
                }

                // Must run after the main flowchart is loaded because subflow ids come from its
                // building blocks.
                var nestedSubFlowsInfo = RestoreInnerSubFlows(session, timespan, flowchartFull, isIgnoreNotFound);
                var subFlows = nestedSubFlowsInfo.subFlows;
                var subFlowFlowchartsInfo = nestedSubFlowsInfo.subFlowFlowchartsInfo;
                restoreSnapshot.Flowcharts = new List<FlowchartFullRevision>() { flowchartFull };
                restoreSnapshot.SubflowInfos = subFlows;

                // A flow and a subflow are stored differently: a flow goes to FlowInfos, while a
                // subflow root is added to SubflowInfos next to its nested subflows.
                if (mainFlow is FlowInfoRevision flowInfoRevision)
                {
                    restoreSnapshot.FlowInfos = new List<FlowInfoRevision>() { flowInfoRevision };
                }
                else if (mainFlow is SubFlowRevision subFlow)
                {
                    // The root subflow's properties and connectors are looked up here because it
                    // was not part of the nested walk.
                    var subFlowFull = GetSubFlowFullRevision(session, new List<SubFlowRevision>() { subFlow });
                    restoreSnapshot.SubflowInfos.AddRange(subFlowFull);
                }

                if (subFlowFlowchartsInfo != null && subFlowFlowchartsInfo.Any())
                {
                    restoreSnapshot.Flowcharts.AddRange(subFlowFlowchartsInfo);
                }

                // Runs after all flowcharts are collected so that assets used only inside subflows
                // are restored too.
                RestoreDependedAssets(session, timespan, restoreSnapshot.Flowcharts, restoreSnapshot, isIgnoreNotFound);
                return restoreSnapshot;
            }
            catch (ControllerDbException e)
            {
                throw new ControllerDbRestoreFlowFailedException(string.Format("Could not get revision for flow - '{0}'" +
                                                                               "\nId - '{1}'", mainFlow.Title, mainFlow.EntityId), e);
            }
        }

        /// <summary>
        /// Restores a single web or desktop element with its fields; any other T returns an empty
        /// snapshot whose lists are all initialised.
        /// </summary>
        public static RevisionFullInfoSnapshot GetRestoredElementRevisionFullInfoSnapshot<T>(IDBSession session, Guid id, long timespan, bool isIgnoreNotFound = true) where T : RevisionHistoryEntity, new()
        {
            var restoreSnapshot = new RevisionFullInfoSnapshot()
            {
                ImageInfo = new List<InteractiveImageRevision>(),
                DesktopElementInfo = new List<DesktopElementFullRevision>(),
                WebElementInfo = new List<WebElementFullRevision>(),
                DataFileInfo = new List<DataFileRevision>(),
                ImageCollectionInfo = new List<ImageCollectionFullRevision>(),
                SubflowInfos = new List<SubFlowFullRevision>(),
                FlowInfos = new List<FlowInfoRevision>(),
                Flowcharts = new List<FlowchartFullRevision>(),
                Info = new RevisionInfo()
            };

            if (typeof(T) == typeof(WebElementRevision))
            {
                // The id is wrapped as a reference so the same path used for flowchart references
                // can be reused.
                restoreSnapshot.WebElementInfo = RestoreWebElements(session, timespan, new List<LWebElementRevision> { new LWebElementRevision() { Value = id } }, isIgnoreNotFound);
            }

            if (typeof(T) == typeof(DesktopElementRevision))
            {
                restoreSnapshot.DesktopElementInfo = RestoreDesktopElements(session, timespan, new List<LDesktopElementRevision> { new LDesktopElementRevision() { Value = id } }, isIgnoreNotFound);
            }

            return restoreSnapshot;
        }

        private static (List<SubFlowFullRevision> subFlows, List<FlowchartFullRevision> subFlowFlowchartsInfo) RestoreInnerSubFlows(IDBSession session, long timespan,
            FlowchartFullRevision flowchartFull, bool isIgnoreNotFound)
        {
            var subFlowIds = GetSubFlowIds(flowchartFull);
            // A copy of the found ids, so the first round fetches the main flowchart's subflows
            // while subFlowIds keeps growing as the set of every id seen.
            var currentIds = subFlowIds.ToList();
            var subFlows = new List<SubFlowRevision>();
            var subFlowFlowcharts = new List<FlowchartFullRevision>();
            var manager = session.GetManager<IRevisionHistoryDBEntityManager<SubFlowRevision>>();

            // Walks the subflow graph breadth first: each round fetches the subflows of the
            // current ids, then their flowcharts, then the subflows those flowcharts run.
            while (currentIds.Any())
            {
                // Null results are dropped so the count check below compares found entities
                // against requested ids.
                var sFlow = manager.GetRevisionEntity(currentIds, timespan).Where(e => e != null).ToList();
                // When missing revisions are ignored, a round that finds none of its ids stops the
                // walk, so anything nested deeper is not restored; a round with only some found
                // carries on with those.
                if (isIgnoreNotFound && !sFlow.Any())
                {
                    break;
                }
                // In strict mode every requested id must resolve; one missing subflow fails the
                // whole restore.
                if (!isIgnoreNotFound && sFlow.Count() != currentIds.Count)
                {
                    throw new ControllerDbException(ControllerErrorCode.RevisionHistoryRestoreSubFlowsIsNull);
                }

                subFlows.AddRange(sFlow);

                var flowchartIds = sFlow.Select(e => e.FlowchartRevisionId).ToList();
                var retoredSubFlowFlowcharts = GetFlowchartFullRevisions(session, timespan, flowchartIds, isIgnoreNotFound);
                subFlowFlowcharts.AddRange(retoredSubFlowFlowcharts);
                // Next round fetches only subflow ids not yet collected, so a subflow referenced
                // from several flowcharts, or a cycle of subflows calling each other, is fetched
                // once and the loop ends when no new ids appear.
                currentIds = retoredSubFlowFlowcharts.SelectMany(GetSubFlowIds).Except(subFlowIds).ToList();
                subFlowIds.AddRange(currentIds);
            }

            return (GetSubFlowFullRevision(session, subFlows), subFlowFlowcharts);
        }

        private static List<Guid> GetSubFlowIds(FlowchartFullRevision flowchartFull)
        {
            // Only sub-flow blocks with a TemplateId count; a flowchart with null BuildingBlocks
            // yields an empty list rather than failing.
            return flowchartFull.BuildingBlocks
                ?.Where(e => e.TemplateId.HasValue && e.Type == BuildingBlockEnum.SubFlow)
                .Select(e => e.TemplateId.Value).Distinct().ToList() ?? new List<Guid>();
        }

        private static List<SubFlowFullRevision> GetSubFlowFullRevision(IDBSession session, List<SubFlowRevision> subflows)
        {
            // Child rows are grouped by subflow revision id; subflows without rows get empty lists
            // rather than null.
            var subflowGuids = subflows.Select(e => e.Id).ToList();
            var revisionEntityFlowProperties = GetGroupedRevisionItems<FlowPropertyRevision>(session, subflowGuids);
            var revisionEntityConnectors = GetGroupedRevisionItems<ConnectedPropertyRevision>(session, subflowGuids);

            var fullInfo = subflows.Select(e => new SubFlowFullRevision() { Element = e }).ToList();
            foreach (var subFlowFull in fullInfo)
            {
                subFlowFull.FlowProperties = revisionEntityFlowProperties.TryGetValue(subFlowFull.Element.Id, out var flowProp) ? flowProp : new List<FlowPropertyRevision>(0);
                subFlowFull.Connectors = revisionEntityConnectors.TryGetValue(subFlowFull.Element.Id, out var connectors) ? connectors : new List<ConnectedPropertyRevision>(0);
            }

            return fullInfo;
        }

        private static void RestoreDependedAssets(IDBSession session, long timespan, List<FlowchartFullRevision> flowcharts, RevisionFullInfoSnapshot snapshot, bool isIgnoreNotFound)
        {
            // Each asset list is merged across the main flowchart and all subflow flowcharts and
            // made unique by referenced id, so a file or element shared by several flowcharts is
            // restored once.
            snapshot.DataFileInfo = RestoreInfoEntity<LFileRevision, DataFileRevision>(session, timespan, flowcharts.SelectMany(e => e.LFileRevision).DistinctBy(e => e.Value).ToList(), isIgnoreNotFound);
            snapshot.DesktopElementInfo = RestoreDesktopElements(session, timespan, flowcharts.SelectMany(e => e.LDesktopElementRevision).DistinctBy(e => e.Value).ToList(), isIgnoreNotFound);
            snapshot.WebElementInfo = RestoreWebElements(session, timespan, flowcharts.SelectMany(e => e.LWebElementRevision).DistinctBy(e => e.Value).ToList(), isIgnoreNotFound);
            snapshot.ImageCollectionInfo = RestoreCollectionElements(session, timespan, flowcharts.SelectMany(e => e.LImageCollectionRevision).DistinctBy(e => e.Value).ToList(), isIgnoreNotFound);
            // Images inside restored collections are looked up as well, so image collections must
            // be restored before images.
            var collectionImageIds = snapshot.ImageCollectionInfo?.SelectMany(e => e.Items).Select(e => e.MetadataId).ToList() ?? new List<Guid>();
            // Image ids from flowcharts and from collections are joined without removing
            // duplicates, so an image used in both is requested twice.
            snapshot.ImageInfo = RestoreImagesElements(session, timespan, flowcharts.SelectMany(e => e.LImageRevision).DistinctBy(e => e.Value).ToList(), collectionImageIds, isIgnoreNotFound);
        }

        private static List<InteractiveImageRevision> RestoreImagesElements(IDBSession session, long timespan,
            List<LImageRevision> lRevision, List<Guid> collectionImageIds, bool isIgnoreNotFound)
        {
            var ids = lRevision?.Select(e => e.Value).ToList() ?? new List<Guid>();
            // Any id that appears in both lists stays twice in the request.
            ids.AddRange(collectionImageIds);
            // An empty id list returns an empty list without asking the manager.
            return ids.Any() ? RestoreInfoEntity<InteractiveImageRevision>(session, timespan, ids, isIgnoreNotFound) : new List<InteractiveImageRevision>(0);
        }

        private static List<DesktopElementFullRevision> RestoreDesktopElements(IDBSession session, long timespan,
            List<LDesktopElementRevision> lDesktopElements, bool isIgnoreNotFound)
        {
            var elementInfo
                = RestoreInfoEntity<LDesktopElementRevision, DesktopElementRevision>(session, timespan, lDesktopElements, isIgnoreNotFound);

            if (!elementInfo.Any())
            {
                return new List<DesktopElementFullRevision>(0);
            }

            var revisionIds = elementInfo.Select(e => e.Id).ToList();
            var fullElementInfos = elementInfo.Select(e => new DesktopElementFullRevision() { Element = e }).ToList();
            var fields = GetGroupedRevisionItems<DesktopFieldRevision>(session, revisionIds);
            var methods = GetGroupedRevisionItems<DesktopPatternMethodRevision>(session, revisionIds);

            foreach (var element in fullElementInfos)
            {
                if (fields.TryGetValue(element.Element.Id, out var fieldInfos))
                {
                    // Field rows are re-pointed to the element's entity id rather than its
                    // revision id, which the restored snapshot expects.
                    fieldInfos.ForEach(e => e.ElementId = element.Element.EntityId);
                    element.Fields = fieldInfos;
                }
                else
                {
                    element.Fields = new List<DesktopFieldRevision>(0);
                }

                // Elements without method rows keep Methods unset, unlike Fields, which always
                // gets a list.
                if (methods.TryGetValue(element.Element.Id, out var methodInfos))
                {
                    // Method rows are re-pointed to the element's entity id as well.
                    methodInfos.ForEach(e => e.ElementId = element.Element.EntityId);
                    element.Methods = methodInfos;
                }
            }

            return fullElementInfos;
        }

        private static List<WebElementFullRevision> RestoreWebElements(IDBSession session, long timespan,
            List<LWebElementRevision> lWebElements, bool isIgnoreNotFound)
        {
            var elementInfo
                = RestoreInfoEntity<LWebElementRevision, WebElementRevision>(session, timespan, lWebElements, isIgnoreNotFound);

            if (!elementInfo.Any())
            {
                return new List<WebElementFullRevision>(0);
            }

            var revisionIds = elementInfo.Select(e => e.Id).ToList();
            var fullElementInfos = elementInfo.Select(e => new WebElementFullRevision() { Element = e }).ToList();
            var fields = GetGroupedRevisionItems<WebFieldRevision>(session, revisionIds);

            foreach (var element in fullElementInfos)
            {
                if (fields.TryGetValue(element.Element.Id, out var fieldInfos))
                {
                    // Field rows are re-pointed to the element's entity id as well.
                    fieldInfos.ForEach(e => e.ElementId = element.Element.EntityId);
                    element.Fields = fieldInfos;
                }
                else
                {
                    element.Fields = new List<WebFieldRevision>(0);
                }
            }

            return fullElementInfos;
        }

        private static List<ImageCollectionFullRevision> RestoreCollectionElements(IDBSession session, long timespan,
            List<LImageCollectionRevision> lCollectionElements, bool isIgnoreNotFound)
        {
            var elementInfo
                = RestoreInfoEntity<LImageCollectionRevision, ImageCollectionRevision>(session, timespan, lCollectionElements, isIgnoreNotFound);

            if (!elementInfo.Any())
            {
                return new List<ImageCollectionFullRevision>(0);
            }

            var revisionIds = elementInfo.Select(e => e.Id).ToList();
            var fullElementInfos = elementInfo.Select(e => new ImageCollectionFullRevision() { Element = e }).ToList();
            var collectionItems = GetGroupedRevisionItems<ImageCollectionItemRevision>(session, revisionIds);

            foreach (var element in fullElementInfos)
            {
                // Items are made unique by MetadataId, so two entries for the same image leave one
                // in the collection.
                element.Items = collectionItems.TryGetValue(element.Element.Id, out var collectionItem)
                    ? collectionItem.DistinctBy(e => e.MetadataId).ToList()
                    : new List<ImageCollectionItemRevision>(0);
            }

            return fullElementInfos;

        }

        private static FlowchartFullRevision GetFlowchartFullRevision(IDBSession session, long timespan, Guid flowchartRevisionId, bool isIgnoreNotFound, bool includePreview = false)
        {
            return GetFlowchartFullRevisions(session, timespan, new List<Guid>() { flowchartRevisionId }, isIgnoreNotFound, includePreview).FirstOrDefault();
        }

        private static List<FlowchartFullRevision> GetFlowchartFullRevisions(IDBSession session, long timespan, List<Guid> flowchartRevisionIds, bool isIgnoreNotFound, bool includePreview = false)
        {
            var manager = session.GetManager<IRevisionHistoryDBEntityManager<FlowchartRevision>>();
            // Flowcharts are read by revision id directly, not by the timespan, because the caller
            // already holds the exact revision id.
            var flowchartRevisions = manager.Get(flowchartRevisionIds).Where(e => e != null).ToArray();
            // In strict mode every requested flowchart revision must exist.
            if (!isIgnoreNotFound && flowchartRevisions.Length != flowchartRevisionIds.Count)
            {
                throw new ControllerDbException(ControllerErrorCode.RevisionHistoryFlowchartIsNull);
            }

            // Keyed by revision id, so every child item list below can be matched to its flowchart
            // by RevisionHistoryId.
            var fullFlowchartInfos = flowchartRevisions.ToDictionary(e => e.Id, e => new FlowchartFullRevision() { Flowchart = e });
            var restoredRevisionIds = fullFlowchartInfos.Keys.ToList();
            // Each call fills one child collection on every flowchart, with an empty list when a
            // flowchart has no items of that kind, so callers never see null collections.
            RestoreRevisionHistoryEntityItemToFlowchart<BuildingBlockRevision>((r, items) => r.BuildingBlocks = items);
            RestoreRevisionHistoryEntityItemToFlowchart<FlowPropertyRevision>((r, items) => r.FlowProperties = items);
            RestoreRevisionHistoryEntityItemToFlowchart<ConnectedPropertyRevision>((r, items) => r.Connectors = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LBooleanRevision>((r, items) => r.LBooleanRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LNumberRevision>((r, items) => r.LNumberRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LDateRevision>((r, items) => r.LDateRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LDateTimeRevision>((r, items) => r.LDateTimeRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LTimeRevision>((r, items) => r.LTimeRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LTextEntityRevision>((r, items) => r.LTextEntityRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LPositionRevision>((r, items) => r.LPositionRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LAreaRevision>((r, items) => r.LAreaRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LFileRevision>((r, items) => r.LFileRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LImageCollectionRevision>((r, items) => r.LImageCollectionRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LImageCollectionItemRevision>((r, items) => r.LImageCollectionItemRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LImageRevision>((r, items) => r.LImageRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LDesktopElementRevision>((r, items) => r.LDesktopElementRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LWebElementRevision>((r, items) => r.LWebElementRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<LCodeCSharpRevision>((r, items) => r.LCodeCSharpRevision = items);
            RestoreRevisionHistoryEntityItemToFlowchart<AssemblyReferenceRevision>((r, items) => r.AssemblyReferenceRevision = items);

            return fullFlowchartInfos.Values.ToList();

            // Fetches one item type for all restored flowcharts in a single query and groups it by
            // owning revision.
            void RestoreRevisionHistoryEntityItemToFlowchart<TInfoRevision>(Action<FlowchartFullRevision, List<TInfoRevision>> setItems) where TInfoRevision : RevisionHistoryEntityItem, new()
            {
                var revisionItems = GetByRevisionIds<TInfoRevision>(session, restoredRevisionIds).GroupBy(e => e.RevisionHistoryId)
                    .ToDictionary(e => e.Key, e => e.ToList());

                foreach (var pair in fullFlowchartInfos)
                {
                    setItems(pair.Value, revisionItems.TryGetValue(pair.Key, out var items) ? items : new List<TInfoRevision>(0));
                }
            }
        }

        public static List<T> GetByRevisionIds<T>(IDBSession session, List<Guid> revisionIds) where T : RevisionHistoryEntityItem, new()
        {
            return session.GetManager<IRevisionHistoryDBEntityItemManager<T>>().GetRevisionEntity(revisionIds) ?? new List<T>(0);
        }

        private static List<TInfoRevision> RestoreInfoEntity<TLInfoRevision, TInfoRevision>(IDBSession session,
            long timespan, List<TLInfoRevision> lRevision, bool isIgnoreNotFound)
            where TLInfoRevision : LValueRevision<Guid>
            where TInfoRevision : RevisionHistoryEntity, new()
        {
            // A null or empty reference list returns an empty result without a database call.
            if (lRevision == null || !lRevision.Any())
            {
                return new List<TInfoRevision>(0);
            }

            var ids = lRevision.Select(e => e.Value).ToList();
            return RestoreInfoEntity<TInfoRevision>(session, timespan, ids, isIgnoreNotFound);
        }

        private static List<TInfoRevision> RestoreInfoEntity<TInfoRevision>(IDBSession session,
            long timespan, List<Guid> ids, bool isIgnoreNotFound)
            where TInfoRevision : RevisionHistoryEntity, new()
        {
            var datafileRevisions = session.GetManager<IRevisionHistoryDBEntityManager<TInfoRevision>>().GetRevisionEntity(ids, timespan);

            // The check compares counts only: a result with as many entries as ids passes even if
            // some ids repeat and others are missing.
            if (!isIgnoreNotFound && ids.Count != datafileRevisions.Count)
            {
                throw new ControllerDbException(ControllerErrorCode.RevisionHistoryElementIsNull);
            }

            return datafileRevisions;
            
        }

        private static Dictionary<Guid, List<T>> GetGroupedRevisionItems<T>(IDBSession session, List<Guid> revisionIds) where T : RevisionHistoryEntityItem, new()
        {
            return GetRevisionItems<T>(session, revisionIds).GroupBy(e => e.RevisionHistoryId).ToDictionary(e => e.Key, e => e.ToList());
        }

        private static List<T> GetRevisionItems<T>(IDBSession session, List<Guid> revisionIds) where T : RevisionHistoryEntityItem, new()
        {
            // A null answer from the item manager becomes an empty list, so grouping never fails.
            return session.GetManager<IRevisionHistoryDBEntityItemManager<T>>()
                .GetRevisionEntity(revisionIds) ?? new List<T>();
        }
    }
}
