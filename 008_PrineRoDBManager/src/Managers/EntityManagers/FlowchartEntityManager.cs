using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.LValues;
using PrineRo.Entities.CustomBlocks;
using Calvanix.Models.Models.UsingConfirmation;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Soft-deletable flowchart manager that also answers dependency questions: which flows use
    /// given element values or subflows, and which flow tree items those are.
    /// </summary>
    internal class FlowchartEntityManager : MainDBSoftDeletableEntityManager<Entities.Flowchart>,
                                            IFlowchartEntityManager
    {
        #region QueryFlowWithLValues
        
        /// <summary>
        /// Table and column names for the queries below, taken from entity and property names.
        /// </summary>
        private static string FlowTreeHierarchyTable = nameof(FlowTreeHierarchyItem);
        private static string FlowTreeHierarchyItemId = nameof(FlowTreeHierarchyItem.Id);
        private static string FlowTreeHierarchyItemMetadataId = nameof(FlowTreeHierarchyItem.MetadataId);

        private static string FlowTreeHierarchyItemSortOrderTable = nameof(FlowTreeHierarchyItemSortOrder);
        private static string FlowTreeHierarchyItemSortOrderId = nameof(FlowTreeHierarchyItemSortOrder.Id);
        private static string PreviousSiblingId = nameof(FlowTreeHierarchyItemSortOrder.PreviousSiblingId);


        private static string HierarchyItemMetadataTable = nameof(HierarchyItemMetadata);
        private static string HierarchyItemMetadataId = nameof(HierarchyItemMetadata.Id);
        private static string HierarchyItemMetadataTitle = nameof(HierarchyItemMetadata.Title);
        private static string HierarchyItemMetadataType = nameof(HierarchyItemMetadata.Type);

        private static string FlowchartTable = nameof(PrineRo.Entities.Flowchart);
        private static string FlowchartId = nameof(PrineRo.Entities.Flowchart.Id);
        private static string FlowPropertyTable = nameof(FlowPropertyInfo);
        private static string FlowPropertyParentBlockId = nameof(FlowPropertyInfo.ParentBuildingBlockId);
        private static string FlowPropertyValueId = nameof(FlowPropertyInfo.ValueId);
        private static string BuildingBlockTable = nameof(BuildingBlockInfo);
        private static string BuildingBlockId = nameof(BuildingBlockInfo.Id);
        private static string BuildingBlockFlowchartId = nameof(BuildingBlockInfo.FlowchartId);
        private static string BuildingBlockTemplateId = nameof(BuildingBlockInfo.TemplateId);

        private static string LInfoEntityId = nameof(LInfoValueEntity.Id);
        private static string LInfoEntityValue = nameof(LInfoValueEntity.Value);

        /// <summary>
        /// The flowchart handler table is chosen per call from TFlowchartHandler's type name. Only
        /// its Id and FlowchartId columns are used.
        /// </summary>
        private static string FlowchartHandlerId = nameof(IFlowchartHandler.Id);
        private static string FlowchartHandlerFlowchartId = nameof(IFlowchartHandler.FlowchartId);

        private static string SubflowTable = nameof(SubFlowInfo);
        private static string SubflowId = nameof(SubFlowInfo.Id);

        private static string LDesktopElement = typeof(LDesktopElementEntity).Name;
        private static string LWebElement = typeof(LWebElementEntity).Name;
        private static string LImage = typeof(LImageEntity).Name;
        private static string LImageCollection = typeof(LImageCollectionEntity).Name;
        private static string LFile = typeof(LFileEntity).Name;

        #endregion        
        public FlowchartEntityManager(IMainDBSession session) : base(session)
        {
        }

        /// <summary>
        /// Lists each pair of a used item and the flow that uses it, for LValue entities of type T
        /// whose Value is one of valueIds. A value used by several flows, or several times in one
        /// flow, gives one row per match.
        /// </summary>
        public List<FlowItemDependency> GetFlowsWithLValueInfos<T, TFlowchartHandler>(List<Guid> valueIds)
            where T : LInfoValueEntity
            where TFlowchartHandler : IFlowchartHandler
        {
            var script = GetSelectQueryByElemetIds<T, TFlowchartHandler>(valueIds);
            var res = Session.Query.Get<FlowItemDependency>(Session.Connection, script);
            return res?.ToList();
        }
        
        /// <summary>
        /// Lists pairs of a subflow and the flow that uses it, where a building block's TemplateId
        /// is one of valueIds.
        /// </summary>
        public List<FlowItemDependency> GetFlowsWithUsageSubflow<TFlowchartHandler>(List<Guid> valueIds)
            where TFlowchartHandler : IFlowchartHandler
        {
            var script = GetSelectQueryBySubflow<TFlowchartHandler>(valueIds);
            var res = Session.Query.Get<FlowItemDependency>(Session.Connection, script);
            return res?.ToList();
        }

        /// <summary>
        /// The joins are written without ON clauses, and one ON after the last join holds every
        /// link condition. SQLite treats these as inner joins, so all the conditions filter the
        /// combined rows together. The path is LValue to property, to block, to handler, with
        /// metadata joined twice: "elmd" for the used item and "flmd" for the using flow.
        /// </summary>
        private string GetSelectQueryByElemetIds<T, TFlowchartHandler>(List<Guid> ids) 
            where T : LInfoValueEntity
            where TFlowchartHandler : IFlowchartHandler
        {
            var handlerTable = typeof(TFlowchartHandler).Name;
            var lInfoTable = typeof(T).Name;
            // Column aliases match FlowItemDependency property names so the query layer can map
            // rows by name.
            return $@"Select elmd.{ HierarchyItemMetadataId } as { nameof(FlowItemDependency.TreeItemId) }, 
                             elmd.{ HierarchyItemMetadataTitle } as { nameof(FlowItemDependency.TreeItemTitle) }, 
                             elmd.{ HierarchyItemMetadataType } as { nameof(FlowItemDependency.Type) }, 

                             flmd.{ HierarchyItemMetadataId } as { nameof(FlowItemDependency.UserTreeItemId) } ,
                             flmd.{ HierarchyItemMetadataTitle } as { nameof(FlowItemDependency.UserTreeItemTitle) } ,
                             flmd.{ HierarchyItemMetadataType } as { nameof(FlowItemDependency.UserType) } 

                    From {lInfoTable} as lv 
                    join {FlowPropertyTable} as fpi 
                    join {BuildingBlockTable} as bbi 
                    join { handlerTable } as fl
                    join {HierarchyItemMetadataTable} as flmd 
                    join {HierarchyItemMetadataTable} as elmd

                    on lv.{ LInfoEntityId } = fpi.{ FlowPropertyValueId }  
                    and fpi.{ FlowPropertyParentBlockId } = bbi.{ BuildingBlockId }  
                    and bbi.{ BuildingBlockFlowchartId } = fl.{ FlowchartHandlerFlowchartId } 
                
                    and lv.{ LInfoEntityValue } = elmd.{ HierarchyItemMetadataId }                  
                    and fl.{ FlowchartHandlerId }  = flmd.{ HierarchyItemMetadataId }    

                    where lv.{ LInfoEntityValue } in ({string.Join(",", ids.Select(e => $"'{e}'"))})";
        }

        /// <summary>
        /// Same layout as the LValue query, but the used item is the block's template, named
        /// through "sfmd" metadata.
        /// </summary>
        private string GetSelectQueryBySubflow<TFlowchartHandler>(List<Guid> ids)
            where TFlowchartHandler : IFlowchartHandler
        {
            var handlerTable = typeof(TFlowchartHandler).Name;
            return $@"Select sfmd.{ HierarchyItemMetadataId } as { nameof(FlowItemDependency.TreeItemId) } ,
                             sfmd.{ HierarchyItemMetadataTitle } as { nameof(FlowItemDependency.TreeItemTitle) }, 
                             sfmd.{ HierarchyItemMetadataType } as { nameof(FlowItemDependency.Type) } ,

                             flmd.{ HierarchyItemMetadataId } as { nameof(FlowItemDependency.UserTreeItemId) }, 
                             flmd.{ HierarchyItemMetadataTitle } as { nameof(FlowItemDependency.UserTreeItemTitle) }, 
                             flmd.{ HierarchyItemMetadataType } as { nameof(FlowItemDependency.UserType) } 

                    From {BuildingBlockTable} as bbi 
                    join {handlerTable} as fl
                    join {HierarchyItemMetadataTable} as flmd 
                    join {HierarchyItemMetadataTable} as sfmd

                    on  bbi.{ BuildingBlockFlowchartId } = fl.{ FlowchartHandlerFlowchartId } 
                    and bbi.{ BuildingBlockTemplateId } = sfmd.{ HierarchyItemMetadataId }                  
                    and fl.{ FlowchartHandlerId }  = flmd.{ HierarchyItemMetadataId }    

                    where bbi.{ BuildingBlockTemplateId } in ({string.Join(",", ids.Select(e => $"'{e}'"))})";
        }

        /// <summary>
        /// Returns the flow tree hierarchy items of the elements that are used, through LValues of
        /// type T, by the given flowcharts.
        /// </summary>
        public List<FlowTreeHierarchyItem> GetInfoHierarchiesByFlowchartIdAndType<T, TFlowchartHandler>(List<Guid> flowchartIds)
            where T : LInfoValueEntity
            where TFlowchartHandler : IFlowchartHandler
        {
            var script = GetSelectQueryAssetsHierarchyByTypeAndFlowchartIds<T, TFlowchartHandler>(flowchartIds);
            var res = Session.Query.Get<FlowTreeHierarchyItem>(Session.Connection, script);
            return res?.ToList();
        }

        /// <summary>
        /// Returns the flow tree hierarchy items of the subflows used as block templates in the
        /// given flowcharts.
        /// </summary>
        public List<FlowTreeHierarchyItem> GetSubflowHierarchyByFlowchartIds<TFlowchartHandler>(List<Guid> flowchartIds)
            where TFlowchartHandler : IFlowchartHandler
        {
            var script = GetSelectQuerySubflowsByByFlowchartIds<TFlowchartHandler>(flowchartIds);
            var res = Session.Query.Get<FlowTreeHierarchyItem>(Session.Connection, script);
            return res?.ToList();
        }

        /// <summary>
        /// Each row holds the hierarchy item, its PreviousSiblingId for ordering among siblings,
        /// and the element title and type. The item Id is also given the "hierarchyId" alias.
        /// </summary>
        private string GetSelectQueryAssetsHierarchyByTypeAndFlowchartIds<T, TFlowchartHandler>(List<Guid> flowchartIds)
            where T : LInfoValueEntity
            where TFlowchartHandler : IFlowchartHandler
        {
            var handlerTable = typeof(TFlowchartHandler).Name;
            var lInfoTable = typeof(T).Name;
            // The WHERE clause names the Flowchart table by its plain name, not by the "Flowchart"
            // alias. A change to FlowchartTable must keep that name valid in this query.
            return $@"SELECT {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemId} AS hierarchyId, {FlowTreeHierarchyTable}.*, 
                {FlowTreeHierarchyItemSortOrderTable}.{PreviousSiblingId},
                ElementMetadata.{HierarchyItemMetadataTitle}, 
                ElementMetadata.{HierarchyItemMetadataType} 
                FROM [{FlowTreeHierarchyTable}]

                JOIN {FlowTreeHierarchyItemSortOrderTable} ON {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemId} = {FlowTreeHierarchyItemSortOrderTable}.{FlowTreeHierarchyItemSortOrderId}
	            JOIN {handlerTable} AS FlowInfo
	            JOIN {FlowchartTable} AS Flowchart
	            JOIN {BuildingBlockTable} AS Block
                JOIN {FlowPropertyTable} AS FlowProperty
                JOIN {lInfoTable} AS LInfo
                JOIN {HierarchyItemMetadataTable} AS ElementMetadata 
                JOIN {HierarchyItemMetadataTable} AS FlowMetadata 
                
                ON
                
                FlowInfo.{ FlowchartHandlerId } = FlowMetadata.{ HierarchyItemMetadataId } AND
                FlowInfo.{ FlowchartHandlerFlowchartId } = Flowchart.{ FlowchartId } AND
                Flowchart.{ FlowchartId } = Block.{ BuildingBlockFlowchartId } AND
                Block.{ BuildingBlockId } = FlowProperty.{ FlowPropertyParentBlockId } AND
                FlowProperty.{ FlowPropertyValueId } = LInfo.{ LInfoEntityId } AND
                ElementMetadata.{ HierarchyItemMetadataId } = LInfo.{ LInfoEntityValue } AND
                {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemMetadataId} = ElementMetadata.{ HierarchyItemMetadataId }
                

                WHERE {FlowchartTable}.{FlowchartId} in ({string.Join(",", flowchartIds.Select(e => $"'{e}'"))})";
        }

        /// <summary>
        /// Same shape as the asset hierarchy query, with the path going through SubFlowInfo matched
        /// to the block's TemplateId instead of through properties and LValues.
        /// </summary>
        private string GetSelectQuerySubflowsByByFlowchartIds<TFlowchartHandler>(List<Guid> flowchartIds)
            where TFlowchartHandler : IFlowchartHandler
        {
            var handlerTable = typeof(TFlowchartHandler).Name;
            return $@"SELECT {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemId} AS hierarchyId, {FlowTreeHierarchyTable}.*, 
                {FlowTreeHierarchyItemSortOrderTable}.{PreviousSiblingId},
                ElementMetadata.{HierarchyItemMetadataTitle}, 
                ElementMetadata.{HierarchyItemMetadataType} 
                FROM [{FlowTreeHierarchyTable}]

                JOIN {FlowTreeHierarchyItemSortOrderTable} ON {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemId} = {FlowTreeHierarchyItemSortOrderTable}.{FlowTreeHierarchyItemSortOrderId}
	            JOIN {handlerTable} AS FlowInfo
                JOIN {SubflowTable} AS SubflowInfo
	            JOIN {FlowchartTable} AS Flowchart
	            JOIN {BuildingBlockTable} AS Block
                JOIN {HierarchyItemMetadataTable} AS ElementMetadata 
                JOIN {HierarchyItemMetadataTable} AS FlowMetadata 
                
                ON
                
                FlowInfo.{ FlowchartHandlerId } = FlowMetadata.{ HierarchyItemMetadataId } AND
                FlowInfo.{ FlowchartHandlerFlowchartId } = Flowchart.{ FlowchartId } AND
                Flowchart.{ FlowchartId } = Block.{ BuildingBlockFlowchartId } AND
                SubflowInfo.{ SubflowId } = Block.{ BuildingBlockTemplateId } AND
                ElementMetadata.{ HierarchyItemMetadataId } = SubflowInfo.{ SubflowId } AND
                {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemMetadataId} = ElementMetadata.{ HierarchyItemMetadataId }
                

                WHERE {FlowchartTable}.{FlowchartId} in ({string.Join(",", flowchartIds.Select(e => $"'{e}'"))})";
        }
    }
}
