using System;
using System.Collections.Generic;

namespace PrineRo.Entities.UIElements.Strategy
{
    /// <summary>
    /// An element that points at its selected strategy holder.
    /// </summary>
    public interface IStrategyOwnerAsset<THolder> : IBaseAsset where THolder : IStrategyHolder
    {
        Guid SelectedStrategyId { get; set; }

        THolder SelectedStrategyHolder { get; set; }
    }

    /// <summary>
    /// An element loaded with all of its strategy holders.
    /// </summary>
    public interface IStrategyOwnerAssetExtended<THolder> : IStrategyOwnerAsset<THolder> where THolder : IStrategyHolder
    {
        List<THolder> StrategyHolders { get; set; }
    }
}
