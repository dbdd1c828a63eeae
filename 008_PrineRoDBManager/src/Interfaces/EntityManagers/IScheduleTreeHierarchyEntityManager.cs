using System.Collections.Generic;
using PrineRo.Entities;
using PrineRo.Entities.Schedules;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Schedule tree data access, adding a list of asset titles.
    /// </summary>
    public interface IScheduleTreeHierarchyEntityManager : IHierarchyEntityManager<ScheduleHierarchy>
    {
        List<AssetTitleInfo> GetAssetsTitleInfos();
    }
}
