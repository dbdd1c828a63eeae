using System;
using System.Collections.Generic;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    interface IConnectedPropertyInfoEntityManager : IBaseEntityManager<ConnectedPropertyInfo>, IBaseDBSessionManager
    {
        /// <summary>
        /// Returns the connections whose output side is one of the given properties.
        /// </summary>
        List<ConnectedPropertyInfo> GetByOutputPropertyIds(List<Guid> propertyIds);

        List<ConnectedPropertyInfo> GetByInputPropertyIds(List<Guid> propertyIds);
    }
}
