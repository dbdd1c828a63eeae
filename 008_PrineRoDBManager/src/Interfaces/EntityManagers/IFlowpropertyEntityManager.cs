using System;
using System.Collections.Generic;
using PrineRo.Entities;
using PrineRo.Entities.LValues;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for flow property records, looked up by block, value info, template or parent
    /// property.
    /// </summary>
    internal interface IFlowpropertyEntityManager : IBaseEntityManager<FlowPropertyInfo>, IBaseDBSessionManager
    {
        List<FlowPropertyInfo> GetByBlockIds(List<Guid> blockIds);
        /// <summary>
        /// The single-id and list overloads differ only in how many ids they take; T fixes the
        /// value info type being matched.
        /// </summary>
        List<FlowPropertyInfo> GetBlockPropertyByLValueInfo<T>(Guid desktopElementId) where T : LInfoValueEntity;
        List<FlowPropertyInfo> GetBlockPropertyByLValueInfos<T>(List<Guid> desktopElementId) where T : LInfoValueEntity;
        List<FlowPropertyInfo> GetPropertyByLValueInfo<T>(Guid desktopElementId) where T : LInfoValueEntity;
        List<FlowPropertyInfo> GetPropertyByLValueInfos<T>(List<Guid> desktopElementId) where T : LInfoValueEntity;
        List<FlowPropertyInfo> GetByTemplateIds(List<Guid> templateIds);
        /// <summary>
        /// Returns properties whose parent property is in the list, so nested properties can be
        /// walked one level at a time.
        /// </summary>
        List<FlowPropertyInfo> GetByParentFlowPropertyIds(List<Guid> parentFlowptopertyIds);
    }
}
