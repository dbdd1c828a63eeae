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
    }
}
