using PrineRo.Entities;
using PrineRo.Entities.UIElements.Strategy;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork.Helpers
{
    internal static partial class StrategyOwnerUnitOfWorkHelper
    {
        /// <summary>
        /// Extended owners get all their holders in ListIndex order plus the selected one; plain
        /// owners get only the selected holder.
        /// </summary>
        private static Action<TOwner> GetStrategySelectorMethod<TOwner, THolder>(
            Dictionary<Guid, Dictionary<Guid, THolder>> elementStrategies,
            Dictionary<Guid, THolder> selectedStrategies,
            bool getExtended)
            where TOwner : IStrategyOwnerAsset<THolder>
            where THolder : class, IStrategyHolder, IBaseAsset, new()
        {
            if (getExtended)
            {
                // getExtended must be true only when TOwner implements
                // IStrategyOwnerAssetExtended, or the cast below throws.
                return owner =>
                {
                    if (!elementStrategies.TryGetValue(owner.Id, out var holders))
                    {
                        // An owner with no holders keeps its current holder members.
                        return;
                    }
                    var extended = (IStrategyOwnerAssetExtended<THolder>)owner;
                    extended.StrategyHolders = holders.Values.OrderBy(e => e.ListIndex).ToList();
                    // Null when the selected id is not one of this owner's holders.
                    extended.SelectedStrategyHolder = holders.TryGetValue(owner.SelectedStrategyId, out var selected) ? selected : null;
                };
            }

            return owner =>
            {
                // Owners without a selected entry keep their current holder.
                if (selectedStrategies.TryGetValue(owner.Id, out var selected))
                {
                    owner.SelectedStrategyHolder = selected;
                }
            };
        }
    }
}
