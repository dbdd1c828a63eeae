using System;
using System.Collections.Generic;
using PrineRo.Entities;
using PrineRo.Entities.AutomationRuns;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface IEntityOfAutomationRunItemManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : BaseAsset, new()
    {
        List<T> GetByAutomationRunItemId(Guid automationRunItemId);

        /// <summary>
        /// Despite the plural name, this takes a single run item id.
        /// </summary>
        void DeleteByRunItemIds(Guid runItemId);

        List<T> GetByAutomationRunItemIds(ICollection<Guid> automationRunKeyframeId);
    }
}
