using System.Collections.Generic;
using PrineRo.Entities.RevisionHistory;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for revision info records, looked up by their time stamps.
    /// </summary>
    internal interface IRevisionHistoryInfoManager : IBaseEntityManager<RevisionInfo>, IBaseDBSessionManager
    {
        List<RevisionInfo> GetByTimeStamp(List<long> timeStamp);
    }
}
