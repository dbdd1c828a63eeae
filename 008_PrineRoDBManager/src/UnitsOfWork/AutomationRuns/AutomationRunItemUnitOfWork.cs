using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork.RevisionHistory;
using PrineRo.Entities;
using PrineRo.Entities.Abstraction;
using PrineRo.Entities.AutomationRuns;
using PrineRo.Entities.AutomationRuns.Keyframes;
using PrineRo.Entities.Constants;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.RunTime;
using RevisionInfoSnapshot = PrineRo.Entities.RevisionHistory.RevisionInfoSnapshot;

namespace PrineRo.DB.Manager.UnitsOfWork.AutomationRuns
{
    public static class AutomationRunItemUnitOfWork
    {
        /// <summary>
        /// Each access asks the container for a session; callers wrap it in using, so every read
        /// opens and disposes its own.
        /// </summary>
        private static IAutomationRunDBSession AutomationRunDbSession => DBContainer.Get<IAutomationRunDBSession>();
        private static IMainDBSession MainDbSession => DBContainer.Get<IMainDBSession>();
        private static IRevisionHistoryDBSession RevisionHistoryDbSession => DBContainer.Get<IRevisionHistoryDBSession>();

        public static void InsertBuildingBlockRuntimeEntities(IDBSession session, List<BuildingBlockRunTimeEntity> entities)
        {
            DBContainer.GetManager<IEntityOfAutomationRunItemManager<BuildingBlockRunTimeEntity>>(session)
                .Insert(entities);
        }

        public static List<AutomationRunItemModel> GetRunItems()
        {
            using var automationDbSession = AutomationRunDbSession;
            using var mainDbSession = MainDbSession;
            var environmentManager = DBContainer.GetManager<IEnvironmentInfoManager<Entities.Environments.EnvironmentInfo>>(
                mainDbSession);
            var manager = DBContainer.GetManager<IAutomationRunItemEntityManager<AutomationRunItem>>(automationDbSession);
            var flowInfoEntityManager =
                DBContainer.GetManager<IFlowInfoEntityManager>(mainDbSession);
            var entities = manager.Get();
            var result = new List<AutomationRunItemModel>();
            foreach (var entity in entities)
            {
                // Each item opens its own keyframe session, so reading N items makes N keyframe
                // queries on top of the flow and environment lookups.
                var keyframes = GetKeyframesByAutomationRunItemId(entity.Id);
                var flowInfo = flowInfoEntityManager.Get(entity.FlowId);

                // The environment is looked up even when its id is Guid.Empty, unlike GetRunItem.
                result.Add(new AutomationRunItemModel(entity, environmentManager.Get(entity.EnvironmentId), keyframes,
                    flowInfo?.Title));
            }

            return result;
        }

        public static (RevisionInfoSnapshot snapshot, List<BuildingBlockRunTimeEntity> buildingBlock)
            GetRuntimeBuildingBlockWithSnapshot(Guid runItemId, Guid flowId, long timestamp, bool isPreviewRun)
        {
            using var automationDbSession = AutomationRunDbSession;
            using var revisionHistoryDbSession = RevisionHistoryDbSession;
            var entityManager =
                DBContainer.GetManager<IEntityOfAutomationRunItemManager<BuildingBlockRunTimeEntity>>(
                    automationDbSession);
            // Passing true as the last argument is kept the same as in GetRunItem so both paths
            // restore the flow alike.
            var snapshot = RevisionHistoryRestoreFlowchartUnitOfWork.GetRestoredFlow<FlowInfoRevision>(revisionHistoryDbSession, flowId, timestamp, isPreviewRun, true);
            var result = entityManager.GetByAutomationRunItemId(runItemId);
            return (snapshot, result);
        }
        
        public static AutomationRunItemModel GetRunItem(Guid id)
        {
            using var automationDbSession = AutomationRunDbSession;
            using var mainDbSession = MainDbSession;
            using var revisionHistoryDbSession = RevisionHistoryDbSession;
            var manager = DBContainer.GetManager<IAutomationRunItemEntityManager<AutomationRunItem>>(automationDbSession);
            var environmentManager = DBContainer.GetManager<IEnvironmentInfoManager<Entities.Environments.EnvironmentInfo>>(
                mainDbSession);
            var entityOfAutomationRunItemManager =
                DBContainer.GetManager<IEntityOfAutomationRunItemManager<BuildingBlockRunTimeEntity>>(
                    automationDbSession);
            var entity = manager.Get(id);
            // A missing id returns null before any snapshot or building-block query runs.
            if (entity == null)
                return null;
            List<AutomationRunItemKeyframeModel> keyframes = new List<AutomationRunItemKeyframeModel>();
            // An empty environment id skips the lookup and leaves the environment null instead of
            // querying for Guid.Empty.
            var environmentInfo = entity.EnvironmentId == Guid.Empty ? null : environmentManager.Get(entity.EnvironmentId);
            // The restored flow is requested as a preview run exactly when the item has no
            // schedule, so unscheduled items read preview revisions.
            var snapshotInfo = RevisionHistoryRestoreFlowchartUnitOfWork.GetRestoredFlow<FlowInfoRevision>(revisionHistoryDbSession, entity.FlowId, entity.Timestamp, entity.ScheduleId == Guid.Empty,true);
            var buildingBlocks = entityOfAutomationRunItemManager.GetByAutomationRunItemId(entity.Id);
            // Keyframes stay an empty list here; this single-item read does not load them, unlike
            // GetRunItems and GetAutomationRunItemByRunId. The title comes from the first restored
            // flow info, and the null checks cover a snapshot without flow infos.
            var resultMoel = new AutomationRunItemModel(entity, environmentInfo, keyframes, snapshotInfo.FlowInfos?.FirstOrDefault()?.Title)
            {
                Snapshot = snapshotInfo,
                BuildingBlockRunTime = buildingBlocks.ToArray()
            };
            return resultMoel;
        }

        public static List<AutomationRunItemKeyframeModel> GetKeyframesByAutomationRunItemId(Guid automationRunItemId)
        {
            return DBSessionHelper.Keyframes.Execute((session) =>
            {
                var manager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<AutomationRunItemKeyframe>>(session);
                var screenshotManager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<ScreenshotAutomationRunItemKeyframe>>(session);
                var metaDataManager = DBContainer.GetManager<IKeyFrameMetadataEntityManager<PointKeyframeMetaData>>(session);
                var rectDataManager = DBContainer.GetManager<IKeyFrameMetadataEntityManager<RectKeyframeMetaData>>(session);

                List<AutomationRunItemKeyframeModel> returnModels = new List<AutomationRunItemKeyframeModel>();
                var entity = manager.GetByAutomationRunItemId(automationRunItemId);
                // ToDictionary throws if the manager returns two keyframes with the same id.
                var keyFrameDictionary = entity.ToDictionary(e => e.Id, e => e);
                // Only keyframes whose metadata type names points are queried for point metadata;
                // keyframes of other types get no point rows.
                var pointMetaDataKeyframeIds = keyFrameDictionary.Where(it => it.Value.UsingMetadataTypes == KeyframeMetadataTypeEnum.PointsMetadata || it.Value.UsingMetadataTypes == KeyframeMetadataTypeEnum.PointsAndScreenshot).Select(it => it.Key).ToList();
                var pointMetaData = metaDataManager.GetByAutomationRunKeyframeIds(pointMetaDataKeyframeIds).Cast<IAutomationRunItemKeyframeMetaData>();
                var rectMetaDataKeyframeIds = keyFrameDictionary.Where(it => it.Value.UsingMetadataTypes == KeyframeMetadataTypeEnum.RectMetadata || it.Value.UsingMetadataTypes == KeyframeMetadataTypeEnum.PointsAndScreenshot).Select(it => it.Key).ToList();
                var rectMetaData = rectDataManager.GetByAutomationRunKeyframeIds(rectMetaDataKeyframeIds).Cast<IAutomationRunItemKeyframeMetaData>();
                // Point and rect metadata are merged and grouped by keyframe id, so a
                // PointsAndScreenshot keyframe, which is in both id lists, gets both kinds in one
                // list.
                var metaDataDict = pointMetaData.Concat(rectMetaData).GroupBy(e => e.AutomationRunItemKeyframeId).ToDictionary(e => e.Key, e => e.ToList().OfType<IKeyframeMetaData>().ToList());
                var screenshotKeyframes = screenshotManager
                    .GetByAutomationRunItemIds(keyFrameDictionary.Keys);
                // One shared empty list serves every keyframe without metadata, so a caller that
                // adds to one model's metadata changes all of them.
                List<IKeyframeMetaData> emptyDatas = new List<IKeyframeMetaData>();
                // Models follow the order the manager returned the keyframes in, not dictionary
                // order.
                foreach (var keyframe in entity)
                {
                    // Screenshot rows share the keyframe's id; a keyframe with a matching row
                    // becomes a screenshot model, the others plain models.
                    var screenshot = screenshotKeyframes.FirstOrDefault(e => e.Id == keyframe.Id);
                    List<IKeyframeMetaData> metaData;
                    if (!metaDataDict.TryGetValue(keyframe.Id, out metaData))
                        metaData = emptyDatas;
                    if (screenshot != null)
                        returnModels.Add(new ScreenshotAutomationRunItemKeyframeModel(screenshot, keyframe, metaData));
                    else
                        returnModels.Add(new AutomationRunItemKeyframeModel(keyframe, metaData));
                }
                return returnModels;
            });
        }
        


        public static void DeleteRunItem(AutomationRunItemModel model, IDBSession session)
        {
            DeleteRunItems(new List<Guid>() { model.Id }, session);
        }

        public static void DeleteRunItems(List<Guid> ids, IDBSession session)
        {
            var automationRunItemEntityManager =
                DBContainer.GetManager<IAutomationRunItemEntityManager<AutomationRunItem>>(session);
            var buildingBlockRunTimeEntityManager =
                DBContainer.GetManager<IEntityOfAutomationRunItemManager<BuildingBlockRunTimeEntity>>(session);
            foreach(var it in ids)
            {
                // The run item is deleted before its building blocks; both use the same session,
                // so the caller's transaction decides whether the pair is atomic.
                automationRunItemEntityManager.DeleteRunItemAndRunIfEmpty(it);
                buildingBlockRunTimeEntityManager.DeleteByRunItemIds(it);
            }
        }

        public static List<object> UpdateRunItem(AutomationRunItemModel model, IDBSession session)
        {
            DBContainer.GetManager<IAutomationRunItemEntityManager<AutomationRunItem>>(session)
                .Update(model.ToEntity());
            // The same model is handed back in a list so callers can treat it as the set of
            // changed objects.
            return new List<object>() { model };
        }

        public static IEnumerable<BaseAsset> UpdateRunItemStatus(Guid id, FlowStatusEnum status, IDBSession session)
        {
            var automationRunItemManager = DBContainer.GetManager<IAutomationRunItemEntityManager<AutomationRunItem>>(session);
            var entity = automationRunItemManager.Get(id);
            // An unknown id yields an empty sequence rather than null.
            if (entity == null)
                return new BaseAsset[] { };
            // The status write is skipped when the status is unchanged; the returned entity
            // already carries the new status either way.
            if (entity.Status != status)
            {
                entity.Status = status;
                automationRunItemManager.UpdateStatus(entity.Id, status);
            }

            return new[] { entity };
        }

        /// <summary>
        /// The flags report what differed before the write; status and resolution are written even
        /// when neither changed.
        /// </summary>
        public static (bool isStatueChanged, bool isResulutionChanged) TryUpdateRunItemStatusAndResolution(Guid id, FlowStatusEnum status, PrineRo.Common.BusinessEntities.Resolution resolution , IDBSession session)
        {
            var automationRunItemManager = DBContainer.GetManager<IAutomationRunItemEntityManager<AutomationRunItem>>(session);
            var entity = automationRunItemManager.Get(id);
            if (entity == null)
                return (false, false);
            bool isStatusChanged = false, isResolutionChanged = false;
            if (entity.Status != status)
            {
                isStatusChanged = true;
            }
            // Resolution counts as changed if either the width or the height differs.
            if (entity.ResolutionWidth != resolution.Width
                || entity.ResolutionHeight != resolution.Height)
            {
                isResolutionChanged = true;
            }
            // Written unconditionally, so every call costs one update once the item exists.
            automationRunItemManager.UpdateStatusAndResolution(entity.Id, status,
                resolution.Width, resolution.Height);

            return (isStatusChanged, isResolutionChanged);
        }


        public static List<AutomationRunModel> GetAutomationRuns()
        {
            return DBSessionHelper.AutomationRun.Execute(session =>
            {
                var manager = DBContainer.GetManager<IBaseEntityManager<AutomationRun>>(session);
                var entities = manager.Get();
                var result = new List<AutomationRunModel>();
                foreach (var entity in entities)
                {
                    // Runs listed here carry no items; GetAutomationRun loads them.
                    result.Add(new AutomationRunModel(entity, null));
                }

                return result;
            });
        }

        public static AutomationRunModel GetAutomationRun(Guid id)
        {
            using var automationDBSession = AutomationRunDbSession;
            using var mainDBSession = MainDbSession;
            var manager = DBContainer.GetManager<IBaseEntityManager<AutomationRun>>(automationDBSession);
            // If the run does not exist, null is returned before any item query runs.
            var entity = manager.Get(id);
            if (entity == null)
                return null;
            // Items are read on the caller's automation session, while their keyframes open
            // separate keyframe sessions.
            var items = GetAutomationRunItemByRunId(automationDBSession, mainDBSession, entity.Id);
            return new AutomationRunModel(entity, items);
        }

        private static List<AutomationRunItemModel> GetAutomationRunItemByRunId(IDBSession session, IMainDBSession mainDBSession, Guid automationRunId)
        {
            var manager = DBContainer.GetManager<IAutomationRunItemEntityManager<AutomationRunItem>>(session);
            var environmentManager = DBContainer.GetManager<IEnvironmentInfoManager<Entities.Environments.EnvironmentInfo>>(
                mainDBSession);
            var flowInfoEntityManager =
                DBContainer.GetManager<IFlowInfoEntityManager>(mainDBSession);
            var entities = manager.GetByAutomationRunId(automationRunId);
            var result = new List<AutomationRunItemModel>();
            foreach (var entity in entities)
            {
                var keyframes = GetKeyframesByAutomationRunItemId(entity.Id);
                var flowInfo = flowInfoEntityManager.Get(entity.FlowId);
                result.Add(new AutomationRunItemModel(entity, environmentManager.Get(entity.EnvironmentId), keyframes,
                    flowInfo?.Title));
            }

            return result;
        }

        public static void InsertRun(AutomationRunModel model, IDBSession session)
        {
            // A null model is ignored rather than raising.
            if (model == null)
                return;
            var runManager = DBContainer.GetManager<IBaseEntityManager<AutomationRun>>(session);
            // The run row is inserted only if absent, so re-inserting a run still appends its
            // items.
            if (runManager.Get(model.Id)==null)
                runManager.Insert(model.ToEntity());
            // Items are inserted whether or not the run already existed; items with ids already
            // stored depend on the manager's Insert behaviour.
            InsertRunItems(session, model.AutomationRunItems);
        }

        public static void InsertRunItemModel(AutomationRunItemModel model, IDBSession session)
        {
            InsertRunItems(session, new[] { model });
        }

        public static void InsertRunItems(IDBSession session, AutomationRunItemModel[] automationRunItems)
        {
            // A null array is ignored; null elements inside it are not.
            if (automationRunItems == null)
                return;
            var runItemManager = DBContainer.GetManager<IAutomationRunItemEntityManager<AutomationRunItem>>(session);
            foreach (var it in automationRunItems)
            {
                runItemManager.Insert(it.ToEntity());
                // Building blocks are stored only when the item's keyframes are non-null, although
                // keyframes themselves are not written here.
                if (it.Keyframes != null)
                {
                    // An empty or null building-block set inserts nothing.
                    if (it.BuildingBlockRunTime?.Any() == true)
                        InsertBuildingBlockRuntimeEntities(session, it.BuildingBlockRunTime.ToList());
                }
            }
        }

        public static void DeleteRun(AutomationRunModel model, IDBSession session)
        {
            // Only the run row is deleted here; its items and their building blocks are left to
            // the manager or to DeleteRunItems.
            DBContainer.GetManager<IBaseEntityManager<AutomationRun>>(session).Delete(model.ToEntity());
        }

        public static List<object> UpdateRun(AutomationRunModel model, IDBSession session)
        {
            DBContainer.GetManager<IBaseEntityManager<AutomationRun>>(session).Update(model.ToEntity());
            return new List<object>() { model };
        }
    }
}
