using System;
using System.Collections.Generic;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{

    /// <summary>
    /// Moves an asset among its siblings and returns each changed id with its new previous id.
    /// </summary>
    public interface ISortManager : IBaseDBSessionManager
    {
        /// <summary>
        /// A null siblingBeforeId places the asset first; oldPreviousId is the link it held before
        /// the move.
        /// </summary>
        List<(Guid Id, Guid? PreviousId)> Sort<T>(T asset, Guid? siblingBeforeId, Guid? oldPreviousId) where T : IBaseAssetHierarchy, new();
    }
}
