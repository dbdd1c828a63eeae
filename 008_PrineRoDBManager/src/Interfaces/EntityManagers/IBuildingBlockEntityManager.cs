using System;
using System.Collections.Generic;
using PrineRo.Base.DB;
using PrineRo.Entities;
using PrineRo.Entities.LValues;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    interface IBuildingBlockEntityManager : IBaseEntityManager<BuildingBlockInfo>, IBaseDBSessionManager
    {
        List<BuildingBlockInfo> GetByFlowchartId(List<Guid> flowchartIds);

        List<BuildingBlockInfo> GetByTemplateId(List<Guid> templateIds);

        List<BuildingBlockInfo> GetByLEntityValueId<T>(List<Guid> templateIds) where T : LInfoValueEntity;
        /// <summary>
        /// Returns the building blocks that reference the given value of entity type T.
        /// </summary>
        List<BuildingBlockInfo> GetByLEntityValueId<T>(Guid templateId) where T : LInfoValueEntity;

        /// <summary>
        /// Unlike the other methods, this takes the session explicitly and filters by the given
        /// locked flowcharts.
        /// </summary>
        List<BuildingBlockInfo> GetOcrBuildingBlockIds(IDBSession session, List<Guid> lockedFlowcharts);
        List<FlowPropertyInfo> GetOcrBlocksWithPropsByFlowchartId(IDBSession session, List<Guid> bbIds);
    }
}
