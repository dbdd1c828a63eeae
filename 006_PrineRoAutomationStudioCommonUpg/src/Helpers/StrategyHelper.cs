using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities.UIElements.Strategy;

namespace PrineRo.AutomationStudio.Common.Helpers
{
    public static class StrategyHelper
    {
        /// <summary>
        /// Wraps each strategy in a new holder of the element at its list position. The selected
        /// holder is the first strategy marked IsSelectedForExecute, else the first holder.
        /// </summary>
        public static List<THolder> ToHolders<THolder>(IEnumerable<IStrategy> strategies, Guid elementId, ref THolder selected)
            where THolder : class, IStrategyHolder, new()
        {
            var list = strategies.ToList();
            var holders = list.Select((e, i) =>
            {
                var holder = new THolder
                {
                    Id = Guid.NewGuid(),
                    ElementId = elementId,
                    ListIndex = i
                };
                holder.SetStrategyObject(e);
                return holder;
            }).ToList();

            var selectedIndex = list.FindIndex(e => e.IsSelectedForExecute);
            selected = selectedIndex >= 0 ? holders[selectedIndex] : holders.FirstOrDefault();
            return holders;
        }

        /// <summary>
        /// Gives the holders of a copied element their new ids through getNewId, points them at
        /// the element, and keeps the selection on the same holder.
        /// </summary>
        public static void UpdateHoldersIds<THolder>(IStrategyOwnerAssetExtended<THolder> owner, Func<Guid, Guid> getNewId)
            where THolder : IStrategyHolder
        {
            if (owner.SelectedStrategyId != Guid.Empty)
            {
                owner.SelectedStrategyId = getNewId(owner.SelectedStrategyId);
            }
            if (owner.StrategyHolders == null)
            {
                return;
            }
            foreach (var holder in owner.StrategyHolders)
            {
                holder.Id = getNewId(holder.Id);
                holder.ElementId = owner.Id;
            }
            owner.SelectedStrategyHolder = owner.StrategyHolders.FirstOrDefault(e => e.Id == owner.SelectedStrategyId);
        }
    }
}
