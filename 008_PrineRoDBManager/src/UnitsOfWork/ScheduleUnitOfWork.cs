using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.Schedules;
using SortOrder = PrineRo.Entities.SortOrder;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class ScheduleUnitOfWork
    {
        public static ScheduleFullInfo Get(Guid id)
        {
            return DBSessionHelper.Main.Execute(
                session => GetInternal<ScheduleFullInfo>(session, new List<Guid> { id }).FirstOrDefault());
        }

        public static ScheduleVariable GetVariable(Guid scheduleId, string name)
        {
            return DBSessionHelper.Main.Execute(session =>
                DBContainer
                    .GetManager<IScheduleEntityManager<ScheduleVariable>>(session)
                    .GetByScheduleId(scheduleId)
                    .FirstOrDefault(it => it.Name == name));
        }

        public static IEnumerable<T> GetScheduleEnvironments<T>(Guid id)
        {
            return DBSessionHelper.Main.Execute(session =>
                   (IEnumerable<T>)DBContainer
                       .GetManager<IScheduleEntityManager<ScheduleEnvironment>>(session)
                       .GetByScheduleAssetId(id));
        }

        public static IEnumerable<T> GetScheduleCases<T>(Guid id)
        {
            return DBSessionHelper.Main.Execute(session =>
                   (IEnumerable<T>)DBContainer
                       .GetManager<IScheduleEntityManager<ScheduleFlow>>(session)
                       .GetByScheduleAssetId(id));
        }

        public static IEnumerable<T> GetScheduleActions<T>(Guid id)
        {
            return DBSessionHelper.Main.Execute(session =>
                   (IEnumerable<T>)DBContainer
                       .GetManager<IScheduleEntityManager<ScheduleAction>>(session)
                       .GetByScheduleId(id));
        }

        public static IEnumerable<T> GetScheduleVariables<T>(Guid id)
        {
            return DBSessionHelper.Main.Execute(session =>
                   (IEnumerable<T>)DBContainer
                       .GetManager<IScheduleEntityManager<ScheduleVariable>>(session)
                       .GetByScheduleId(id));
        }

        public static ScheduleInfo[] GetScheduleInfosByEnvironmentInfoId(Guid environmentInfoId, bool includeTempSchedules, bool includeDeleted = false)
        {
            return DBSessionHelper.Main.Execute(session =>
                DBContainer.GetManager<IScheduleInfoEntityManager>(session).GetScheduleInfosByEnvironmentInfoId(environmentInfoId, includeTempSchedules, includeDeleted));
        }

        public static ScheduleInfo[] GetNonTemporaryScheduleInfos(bool includeDeleted = false)
        {
            return DBSessionHelper.Main.Execute(session =>
                DBContainer.GetManager<IScheduleInfoEntityManager>(session).GetNonTemporaryScheduleInfos(includeDeleted));
        }

        public static IEnumerable<T> Get<T>()
        {
            return DBSessionHelper.Main.Execute(session => GetInternal<T>(session));
        }

        public static IEnumerable<T> Get<T>(IMainDBSession session, List<Guid> ids)
        {
            return GetInternal<T>(session, ids);
        }

        /// <summary>
        /// Passing null ids loads every schedule. Each result gets its actions, flow and
        /// environment hierarchy ids, and variables attached. History is left as an empty list
        /// rather than loaded. The final cast to IEnumerable&lt;T&gt; only succeeds when T is
        /// ScheduleFullInfo or a type it converts to by reference, otherwise it throws
        /// InvalidCastException.
        /// </summary>
        private static IEnumerable<T> GetInternal<T>(IDBSession session, List<Guid> ids = null)
        {
            var environmentManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleEnvironment>>(session);
            var variablesManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleVariable>>(session);
            var scheduleInfoManager = DBContainer.GetManager<IBaseEntityManager<ScheduleInfo>>(session);
            var actionEntityManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleAction>>(session);
            var flowsManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleFlow>>(session);

            // A null from the manager propagates as null rather than as an empty list.
            var result = (ids == null ? scheduleInfoManager.Get() : scheduleInfoManager.Get(ids))?.Select(ScheduleFullInfo.FromInfo).ToList();
            if (result == null)
            {
                return null;
            }

            foreach (var item in result)
            {
                item.Actions = actionEntityManager.GetByScheduleId(item.Id);
                item.Flows = flowsManager.GetByScheduleAssetId(item.Id).Select(it => it.HierarchyId).ToList();
                item.Environments = environmentManager.GetByScheduleAssetId(item.Id).Select(it => it.HierarchyId).ToList();
                item.Variables = variablesManager.GetByScheduleId(item.Id);
                item.History = new List<ScheduleHistory>();
            }

            return (IEnumerable<T>)result;
        }

        public static List<ScheduleHistory> GetHistory(Guid scheduleId, int? limit)
        {
            return DBSessionHelper.Main.Execute(session =>
                    DBContainer.GetManager<IScheduleEntityManager<ScheduleHistory>>(session).GetLimited(scheduleId, limit));
        }

        public static List<object> Insert(ScheduleFullInfo entity, Guid? parentId, IDBWorkContext context)
        {
            var scheduleHierarchy = CreateHierarchyItem(entity, parentId);

            return Insert(context, entity, scheduleHierarchy);
        }

        /// <summary>
        /// The schedule is inserted before its tree node, so a title conflict throws before any
        /// hierarchy rows are written.
        /// </summary>
        public static List<object> Insert(IDBWorkContext context,
            ScheduleFullInfo entity,
            ScheduleHierarchy scheduleHierarchy)
        {
            Insert(entity, context);

            Insert(scheduleHierarchy, context.DBSession);

            return new List<object>
            {
                entity,
                scheduleHierarchy
            };
        }

        /// <summary>
        /// Each clone passes through the same title check and disabling rules as a normal insert. A
        /// duplicate title partway through throws after earlier clones were already inserted in
        /// this context.
        /// </summary>
        public static void InsertCloned(IDBWorkContext context, List<ScheduleFullInfo> scheduleFullInfos)
        {
            foreach (var scheduleFullInfo in scheduleFullInfos)
            {
                Insert(scheduleFullInfo, context);
            }
        }

        private static void Insert(ScheduleFullInfo entity, IDBWorkContext context)
        {
            var session = context.DBSession;
            var environmentEntityManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleEnvironment>>(session);
            var scheduleInfoManager = DBContainer.GetManager<IBaseEntityManager<ScheduleInfo>>(session);
            var variablesManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleVariable>>(session);
            var actionEntityManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleAction>>(session);
            var flowsManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleFlow>>(session);
            var scheduleHistoryManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleHistory>>(session);

            // The title check scans every schedule except this one by Id, so re-saving a schedule
            // under its own title does not conflict with itself. A duplicate throws
            // ControllerDbException(TitleAlreadyExists) before anything is written.
            CheckTitle(entity, scheduleInfoManager);
            // Disabling happens before the insert so that a schedule saved without flows or
            // environments is never stored as enabled.
            UpdateSchedule(entity);

            scheduleInfoManager.Insert(entity);
            actionEntityManager.Insert(entity.Actions);
            variablesManager.Insert(entity.Variables);
            flowsManager.Insert(entity.GetScheduleFlows());
            environmentEntityManager.Insert(entity.GetScheduleEnvironments());
            scheduleHistoryManager.Insert(entity.History);
            context.GenerateLogItem(AuditEventType.ScheduleCreate, entity.Id);
        }

        public static NotificationModel<ScheduleHierarchy> Insert(ScheduleHierarchy entity, IDBSession session)
        {
            var scheduleHierarchyItemMetadataEntityManager = DBContainer.GetManager<IBaseEntityManager<ScheduleHierarchyItemMetadata>>(session);
            var scheduleTreeHierarchyEntityManager = DBContainer.GetManager<IScheduleTreeHierarchyEntityManager>(session);
            var sortEntityManager = DBContainer.GetManager<ISortEntityManager<ScheduleHierarchySortOrder>>(session);

            // The new node is placed last among its siblings under the same parent. This reads the
            // current siblings before the insert, so the node itself is not counted among them.
            var siblingsSortInfo = SortOrderHelper.CreateLastSortOrderByHierarchy<ScheduleHierarchy, ScheduleHierarchySortOrder>(entity, scheduleTreeHierarchyEntityManager.GetByParentId);
            var entityMetadata = new ScheduleHierarchyItemMetadata
            {
                Type = entity.Type,
                Id = entity.MetadataId,
                Title = entity.Title,
                Description = entity.Description
            };

            // Missing metadata gets a fresh Guid, and that Guid is written back to the entity so
            // the tree row references the metadata row inserted below.
            if (entityMetadata.Id == Guid.Empty)
            {
                entityMetadata.Id = Guid.NewGuid();
                entity.MetadataId = entityMetadata.Id;
            }

            entity.IsReferenced = false;
            entity.PreviousSiblingId = siblingsSortInfo.PreviousSiblingId;

            scheduleHierarchyItemMetadataEntityManager.Insert(entityMetadata);
            scheduleTreeHierarchyEntityManager.Insert(entity);

            // This inserts the sort row and may relink a following sibling. When one is relinked,
            // its new previous-sibling pair is reported so clients can resort.
            var nextSortInfo = sortEntityManager.InsertAndMoveNext(siblingsSortInfo, entity, scheduleTreeHierarchyEntityManager.GetByParentId);

            return new NotificationModel<ScheduleHierarchy>
            {
                SortOrderUpdatedList = nextSortInfo == null
                    ? null : new List<(Guid scheduleHierarchyId, Guid? previousScheduleHierarchyId)>
                    {
                        (nextSortInfo.Id, nextSortInfo.PreviousSiblingId)
                    }
            };
        }

        /// <summary>
        /// The last run time is written only when the schedule exists. The schedule is reloaded in
        /// either case, so the method returns null when the id is unknown.
        /// </summary>
        public static ScheduleFullInfo UpdateLastRun(IDBSession session, Guid id, DateTimeOffset lastRun)
        {
            var managerEntity = DBContainer.GetManager<IBaseEntityManager<ScheduleInfo>>(session);
            var entity = managerEntity.Get(id);

            if (entity != null)
            {
                entity.LastRunTime = lastRun;
                managerEntity.Update(entity);
            }

            // The full info is reread inside the same session so the returned object reflects the
            // updated run time.
            return GetInternal<ScheduleFullInfo>(session, new List<Guid> { id }).FirstOrDefault();
        }

        public static List<object> Update(ScheduleFullInfo entity, IDBWorkContext context)
        {
            var session = context.DBSession;
            var scheduleHierarchyItemMetadataEntityManager = DBContainer.GetManager<IBaseEntityManager<ScheduleHierarchyItemMetadata>>(session);
            var scheduleTreeHierarchyEntityManager = DBContainer.GetManager<IScheduleTreeHierarchyEntityManager>(session);
            var environmentEntityManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleEnvironment>>(session);
            var scheduleInfoManager = DBContainer.GetManager<IBaseEntityManager<ScheduleInfo>>(session);
            var variablesManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleVariable>>(session);
            var actionEntityManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleAction>>(session);
            var flowsManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleFlow>>(session);

            CheckTitle(entity, scheduleInfoManager);

            // Metadata is looked up by the schedule Id, which relies on
            // CreateHierarchyItem-created items sharing MetadataId with the schedule Id.
            var oldHierarchyEntityMetadata = scheduleHierarchyItemMetadataEntityManager.Get(entity.Id);

            if (oldHierarchyEntityMetadata.Title != entity.Title ||
                oldHierarchyEntityMetadata.Description != entity.Description)
            {
                oldHierarchyEntityMetadata.Title = entity.Title;
                oldHierarchyEntityMetadata.Description = entity.Description;
                scheduleHierarchyItemMetadataEntityManager.Update(oldHierarchyEntityMetadata);
            }

            entity.DateModify = new DapperDateTimeOffset();

            // This runs after DateModify is set and before history is computed. A schedule forced
            // to disabled here is therefore recorded as a Disabled event when it was enabled
            // before.
            UpdateSchedule(entity);

            // The stored state is read before any overwrite because it serves both as the baseline
            // for the history event and as the "before" side of the audit diff. Moving this after
            // the update would make both compare the entity with itself.
            var getScheduleInfo = GetInternal<ScheduleFullInfo>(session, new List<Guid> { entity.Id }).FirstOrDefault();

            // History is written before the schedule row is updated. Only one event is recorded
            // per update, in this priority: enable state change, then no flows, then no
            // environments, and otherwise "Edited". It is also appended to entity.History so the
            // returned object carries it.
            UpdateHistory(entity, getScheduleInfo, session);

            scheduleInfoManager.Update(entity);
            actionEntityManager.DeleteByScheduleId(entity.Id);
            variablesManager.DeleteByScheduleId(entity.Id);
            flowsManager.DeleteByScheduleAssetId(entity.Id);
            environmentEntityManager.DeleteByScheduleAssetId(entity.Id);
            entity.Actions?.ForEach(actionEntityManager.Insert);
            entity.Variables?.ForEach(variablesManager.Insert);
            // Children are rebuilt by delete-then-insert rather than diffed, so rows for this
            // schedule end up as exactly what the entity holds now. Null lists are skipped, so a
            // null list leaves that kind of child empty.
            entity.GetScheduleFlows()?.ForEach(flowsManager.Insert);
            entity.GetScheduleEnvironments()?.ForEach(environmentEntityManager.Insert);
            context.GenerateLogItem(AuditEventType.ScheduleUpdate, entity.Id, ObjectDiffHelper.GetObjectDiffDescription(getScheduleInfo, entity));

            var scheduleHierarchy = scheduleTreeHierarchyEntityManager.GetFirstByMetadataId(entity.Id);

            return new List<object>
            {
                entity,
                scheduleHierarchy
            };
        }

        /// <summary>
        /// Only the tree node, schedule row, actions and variables are removed here. The audit
        /// entry and the notification use MetadataId, which is the schedule Id, rather than the
        /// node Id.
        /// </summary>
        public static NotificationModel<ScheduleHierarchy> Delete(ScheduleHierarchy entity, IDBWorkContext context)
        {
            var session = context.DBSession;
            var treeEntityManager = DBContainer.GetManager<IScheduleTreeHierarchyEntityManager>(session);
            var scheduleInfoManager = DBContainer.GetManager<IBaseEntityManager<ScheduleInfo>>(session);
            var variablesManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleVariable>>(session);
            var actionEntityManager = DBContainer.GetManager<IScheduleEntityManager<ScheduleAction>>(session);

            treeEntityManager.Delete(entity);
            scheduleInfoManager.Delete(new ScheduleInfo { Id = entity.MetadataId });
            actionEntityManager.DeleteByScheduleId(entity.MetadataId);
            variablesManager.DeleteByScheduleId(entity.MetadataId);

            context.GenerateLogItem(AuditEventType.ScheduleDelete, entity.MetadataId);

            return new NotificationModel<ScheduleHierarchy>
            {
                DeletedInfos = new List<(Guid id, EnumAssetHierarchyType type)>
                {
                    (entity.MetadataId, EnumAssetHierarchyType.Schedule),
                }
            };
        }

        /// <summary>
        /// Flows and environments are both needed to run a schedule, so missing either one forces
        /// IsEnabled to false. This never turns a schedule on.
        /// </summary>
        private static void UpdateSchedule(ScheduleFullInfo entity)
        {
            if (entity == null)
            {
                return;
            }

            // If we don't have Flows or Environments, schedule should be disabled
            if (entity.Flows == null || entity.Flows.Count == 0
                || entity.Environments == null || entity.Environments.Count == 0)
            {
                entity.IsEnabled = false;
            }
        }

        /// <summary>
        /// The method returns without writing history when there is no stored version to compare
        /// with, which includes a schedule that does not exist yet.
        /// </summary>
        private static void UpdateHistory(ScheduleFullInfo entity, ScheduleFullInfo oldSchedule, IDBSession session, bool isCreate = false)
        {
            if (entity == null || oldSchedule == null)
            {
                return;
            }

            ScheduleHistory history = null;
            if (isCreate)
            {
                history = new ScheduleHistory(entity.Id, RunScheduleEventEnum.CreateTime, entity.DateCreation);
            }
            else if (entity.IsEnabled != oldSchedule?.IsEnabled)
            {
                history = entity.IsEnabled
                    ? new ScheduleHistory(entity.Id, RunScheduleEventEnum.Enabled, entity.DateModify)
                    : new ScheduleHistory(entity.Id, RunScheduleEventEnum.Disabled, entity.DateModify);
            }
            else if (entity.Flows == null || entity.Flows.Count == 0)
            {
                history = new ScheduleHistory(entity.Id, RunScheduleEventEnum.FlowsHasBeenRemoved, entity.DateModify);
            }
            else if (entity.Environments == null || entity.Environments.Count == 0)
            {
                history = new ScheduleHistory(entity.Id, RunScheduleEventEnum.EnvironmentsHasBeenRemoved, entity.DateModify);
            }

            if (history == null)
            {
                history = new ScheduleHistory(entity.Id, RunScheduleEventEnum.Edited, entity.DateModify);
            }

            DBContainer.GetManager<IScheduleEntityManager<ScheduleHistory>>(session).Insert(history);

            if (entity.History == null)
            {
                entity.History = new List<ScheduleHistory>();
            }

            entity.History.Add(history);
        }

        /// <summary>
        /// The node Id and MetadataId both equal the schedule Id. Update and Delete depend on this
        /// equality to find metadata and schedule rows by the same Guid.
        /// </summary>
        public static ScheduleHierarchy CreateHierarchyItem(ScheduleFullInfo fullInfo, Guid? parentId)
        {
            return new ScheduleHierarchy
            {
                Id = fullInfo.Id,
                MetadataId = fullInfo.Id,
                DateModify = fullInfo.DateModify,
                DateCreation = fullInfo.DateCreation,
                Title = fullInfo.Title,
                Description = fullInfo.Description,
                ParentId = parentId,
                Type = fullInfo.Type,
            };
        }

        /// <summary>
        /// An empty id list returns an empty result without querying. Several environment rows for
        /// one asset collapse into a single entry. Assets that have no hierarchy row are skipped.
        /// </summary>
        public static List<(Guid id, string title)> GetSchedulesByEnvironment(IDBSession session, Guid environmentId, List<Guid> hierarchyIds)
        {
            var response = new List<(Guid id, string title)>();
            if (!hierarchyIds.Any())
            {
                return response;
            }

            var environmentManager = DBContainer.GetManager<IHierarchyFilterEntityManager<ScheduleEnvironment>>(session);
            var scheduleHierarchyEntityManager = DBContainer.GetManager<IBaseEntityManager<ScheduleHierarchy>>(session);
            // Grouping by AssetId removes duplicates when a schedule references several of the
            // given environments, e.g. three matching rows for one schedule yield one entry.
            var schedules = environmentManager.GetByHierarchyIds(hierarchyIds).GroupBy(p => p.AssetId).Select(g => g.First());
            foreach (var schedule in schedules)
            {
                var entity = scheduleHierarchyEntityManager.Get(schedule.AssetId);
                if (entity != null)
                {
                    response.Add((entity.Id, entity.Title));
                }
            }

            return response;
        }

        private static void CheckTitle(IAssetEntity entity, IBaseEntityManager<ScheduleInfo> scheduleInfoManager)
        {
            var isTitleExists = AssetNameHelper.CheckTitleExists(scheduleInfoManager.Get().Where(e => e.Id != entity.Id), entity.Title);
            if (isTitleExists)
            {
                throw new ControllerDbException(ControllerErrorCode.TitleAlreadyExists);
            }
        }

        public static void Insert(IDBSession session, List<ScheduleHierarchySortOrder> sortObjects)
        {
            var sortEntityManager = DBContainer.GetManager<ISortEntityManager<ScheduleHierarchySortOrder>>(session);

            sortEntityManager.Insert(sortObjects);
        }
    }
}
