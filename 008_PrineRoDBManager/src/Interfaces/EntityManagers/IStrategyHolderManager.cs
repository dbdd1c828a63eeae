using System;
using System.Collections.Generic;
using PrineRo.Entities;
using PrineRo.Entities.UIElements.Strategy;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for strategy holders that belong to UI elements.
    /// </summary>
    public interface IStrategyHolderManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager
        where T : IStrategyHolder, IBaseAsset, new()
    {
        List<T> GetByElementIds(IEnumerable<Guid> elementIds);
        /// <summary>
        /// Returns the holders of the element whose ids are not in loadedIds, so only the missing
        /// ones are read.
        /// </summary>
        List<T> GetUnloaded(Guid elementId, Guid[] loadedIds);
        List<T> DeleteByElementIds(IEnumerable<Guid> elementIds);
    }
}
