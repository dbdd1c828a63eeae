using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.UIElements.Strategy;
using Force.DeepCloner.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork.Helpers
{
    internal static partial class StrategyOwnerUnitOfWorkHelper
    {
        /// <summary>
        /// Returns entities ready for strategy selection. Extended mode copies each entity into a
        /// TOwnerExtended and loads all strategies per element; plain mode loads only the selected
        /// strategy per element.
        /// </summary>
        public static (List<TOwner> castedEntities, Action<TOwner> strategySelector)
            GetCastEntitiesAndStrategySelector<TOwner, TOwnerExtended, THolder>(
                IStrategyHolderManager<THolder> strategyManager,
                bool getExtended,
                List<Guid> entitiesIds,
                List<TOwner> entities
            )
            where TOwner : IStrategyOwnerAsset<THolder>
            where TOwnerExtended : class, TOwner, IStrategyOwnerAssetExtended<THolder>, new()
            where THolder : class, IStrategyHolder, IBaseAsset, new()
        {
            //Strategies
            Dictionary<Guid, Dictionary<Guid, THolder>> elementStrategies = null;
            Dictionary<Guid, THolder> selectedStrategies = null;

            var castedEntities = entities;

            if(getExtended)
            {
                // The shallow copy fills a new TOwnerExtended, so returned entities are new
                // objects, not the ones passed in.
                castedEntities = (from e in entities select (TOwner)e.DuckShallowCopyProperties<TOwner, TOwnerExtended>(new TOwnerExtended())).ToList();

                // Grouped by element then by strategy id; a duplicate strategy id within one
                // element would make ToDictionary throw.
                elementStrategies = strategyManager.GetByElementIds(entitiesIds)
                    .GroupBy(e => e.ElementId)
                    .ToDictionary(
                        e => e.Key,
                        e => e.ToDictionary(__ => __.Id, __ => __)
                    );
            }

            // Exactly one of the two dictionaries is filled, and the selector is chosen by
            // getExtended to match. A duplicate ElementId here throws.
            selectedStrategies = getExtended
                ? null
                : strategyManager.Get(castedEntities.Select(e => e.SelectedStrategyId).ToList())
                    .ToDictionary(
                        e => e.ElementId,
                        e => e
                    );

            var strategySelector = GetStrategySelectorMethod<TOwner, THolder>(elementStrategies, selectedStrategies, getExtended);

            return (castedEntities, strategySelector);
        }
    }
}
