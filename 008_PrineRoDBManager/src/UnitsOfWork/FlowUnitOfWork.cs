using PrineRo.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanix.Models.BusinessModels.FlowchartBuilder.Convertors;
using Calvanix.Models.Models.Cases;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using Calvanix.Common.Helpers;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Common.Exceptions;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class FlowUnitOfWork
    {
        public static List<object> Insert(FlowInfo flowInfo, FlowTreeHierarchyItem hierarchyItem,IDBWorkContext context)
        {
            // Builds a new chart holding only a start block, keyed by the FlowchartId the caller
            // already chose.
            var flowChart = new FlowchartM()
            {
                Id          = flowInfo.FlowchartId
            };
            
            flowChart.InitializeStartBlock();
            Flowchart flowchart = FlowchartEntityHelper.Convert(flowChart);
            
            return Insert(context, flowInfo, hierarchyItem, flowchart);
        }

        public static List<object> Insert(IDBWorkContext context, FlowInfo flowInfo, FlowTreeHierarchyItem hierarchyItem, Flowchart flowchart)
        {
            var hierarchyItemMetaDataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(context.DBSession);
            var treeHierarchyItemManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
            var flowInfoManager = DBContainer.GetManager<IFlowInfoEntityManager>(context.DBSession);
            
            // Default settings are read through the container rather than the context session,
            // unlike the other managers here.
            var defaultFlowSettingsManager = DBContainer.Get<IBaseEntityManager<PrineRo.Entities.Settings.DefaultFlowSettings>>();
            
            if (hierarchyItem.ParentId != null)
            {
                var siblings = treeHierarchyItemManager.GetByParentId(hierarchyItem.ParentId.Value);
                if (AssetNameHelper.CheckTitleExists(siblings, hierarchyItem.Title))
                {
                    // On a case-insensitive title clash among siblings, a free variant of the
                    // title is generated. Root items (no ParentId) skip this check entirely.
                    hierarchyItem.Title = NameHelper.GetOriginalName(name => siblings.Any(e => name.Equals(e.Title, StringComparison.OrdinalIgnoreCase)), hierarchyItem.Title, "");
                }
            }
            

            var sortOrderManager = DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(context.DBSession);
            // Computed before the new item is inserted, so the sibling lookup sees only the
            // existing children and places the new item after the current last one.
            var flowTreeHierarchyItemSortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy<FlowTreeHierarchyItem, FlowTreeHierarchyItemSortOrder>(hierarchyItem, treeHierarchyItemManager.GetByParentId);
   
            var hierarchyItemMetaData = new HierarchyItemMetadata
            {
                Id          = flowInfo.Id,
                Type        = hierarchyItem.Type,
                Title       = hierarchyItem.Title,
                Description = hierarchyItem.Description
            };

            // Metadata, flow info and tree item all carry the title chosen after the clash check,
            // so this assignment must stay below the renaming step.
            flowInfo.Title      = hierarchyItem.Title;  // The title is the same always

            // Only the first default-settings row is used. With no row, the timeout and video
            // values already set on the flow info are kept.
            var flowSetting = defaultFlowSettingsManager.Get().FirstOrDefault();
            if (flowSetting != null)
            {
                flowInfo.TimeoutSeconds = flowSetting.TimeoutSeconds;
                flowInfo.VideoRecording = flowSetting.VideoQuality;
            }

            flowInfo.FlowchartId            = flowchart.Id;
            hierarchyItem.IsReferenced      = false;
            hierarchyItem.MetadataId        = hierarchyItemMetaData.Id;
            hierarchyItem.PreviousSiblingId = flowTreeHierarchyItemSortOrder.PreviousSiblingId;
            
            flowInfo.FlowchartId            = flowchart.Id;
            
            // Insert
            hierarchyItemMetaDataManager.Insert(hierarchyItemMetaData);
            // The flowchart row goes in before the flow info that references it through
            // FlowchartId.
            FlowchartUnitOfWork.Insert(flowchart,context);
            flowInfoManager.Insert(flowInfo);
            
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Flowchart,flowInfo.FlowchartId);
            
            treeHierarchyItemManager.Insert(hierarchyItem);
            // Must run after the tree item is inserted. It shifts the former follower to point at
            // the new item and returns that follower's sort order, or null if there is none.
            var updatedSortOrder = sortOrderManager.InsertAndMoveNext(flowTreeHierarchyItemSortOrder, hierarchyItem, treeHierarchyItemManager.GetByParentId);

            context.GenerateLogItem(AuditEventType.StartFlowchart_Insert, flowInfo.Id);

            // A next sibling is returned as a third element so callers can refresh its changed
            // PreviousSiblingId.
            var nextSibling = updatedSortOrder == null ? null : treeHierarchyItemManager.Get(updatedSortOrder.Id);
            if (nextSibling != null)
            {
                return new List<object>()
                {
                    flowInfo,
                    hierarchyItem,
                    nextSibling
                };
            }

            return new List<object>()
            {
                flowInfo,
                hierarchyItem
            };
        }
        
        /// <summary>
        /// Wraps the tree-item insert with a fresh flow info and a new flowchart id. It reports at
        /// most one sort-order change, (next sibling id, its new previous sibling id).
        /// </summary>
        public static NotificationModel<FlowTreeHierarchyItem> Insert(FlowTreeHierarchyItem hierarchyItem, IDBWorkContext session)
        {
            var flowInfo = new FlowInfo
            {
                DateModify      = hierarchyItem.DateModify,
                DateCreation    = hierarchyItem.DateCreation,
                Title           = hierarchyItem.Title,
                Description     = hierarchyItem.Description,
                FlowchartId = Guid.NewGuid(),
            };

            // Picks the first returned hierarchy item whose Id differs from the inserted one,
            // which can only be the next sibling whose previous-sibling link was moved. It is null
            // when the item went in last.
            dynamic result = Insert(flowInfo, hierarchyItem, session).FirstOrDefault(it => it is FlowTreeHierarchyItem t && t.Id != hierarchyItem.Id);
            return new NotificationModel<FlowTreeHierarchyItem>()
            {
                SortOrderUpdatedList = result != null ? new List<(Guid, Guid?)>()
                {
                    (result.Id, result.PreviousSiblingId)
                } : null
            };
        }

        public static List<FlowInfo> GetFlowsByEnvironment(IDBSession session, Guid environmentHierarchyId)
        {
            return DBContainer.GetManager<IFlowInfoEntityManager>(session).GetByEnvironmentId(environmentHierarchyId);
        }

        /// <summary>
        /// Bulk insert that writes one insert audit entry per flow, and no revision entry.
        /// </summary>
        public static void InsertFlowInfoList(IDBWorkContext context,List<FlowInfo> flowInfoList)
        {
            DBContainer.GetManager<IFlowInfoEntityManager>(context.DBSession).Insert(flowInfoList);
            flowInfoList.ForEach(it=>context.GenerateLogItem(AuditEventType.StartFlowchart_Insert, it.Id));
        }
        
        /// <summary>
        /// Each flow's flowcharts are deleted before the flow rows themselves. Ids that match no
        /// flow are simply not found and skipped.
        /// </summary>
        public static void Delete(IDBSession session, List<Guid> assetIds)
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<FlowInfo>>(session);
            var flows = manager.Get(assetIds).ToList();
            
            var flowchartIds = flows.Select(e => e.FlowchartId).ToList();
            FlowchartUnitOfWork.Delete(session, flowchartIds);
            
            manager.Delete(flows);
        }

        public static List<object> Update(FlowInfo entity, IDBWorkContext context)
        {
            // The stored state is read before the update so the audit entry can describe the diff
            // between old and new.
            var currentFlowInfo = DBContainer.GetManager<IBaseEntityManager<Entities.Cases.FlowInfo>>(context.DBSession).Get(entity.Id);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.FlowInfo,entity.Id);
            
            var result = FlowTreeHierarchyItemUnitOfWork.UpdateHierarchyInfo(entity, context.DBSession);
            context.GenerateLogItem(AuditEventType.StartFlowchart_Update, entity.Id, PrineRo.Entities.Helpers.ObjectDiffHelper.GetObjectDiffDescription(currentFlowInfo, entity));
            return result;
        }
    }
}
