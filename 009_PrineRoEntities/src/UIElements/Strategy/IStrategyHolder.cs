namespace PrineRo.Entities.UIElements.Strategy
{
    /// <summary>
    /// One stored strategy of an element, at its ListIndex in the element's strategy list.
    /// </summary>
    public interface IStrategyHolder : IBaseAsset, IElementItemEntity
    {
        int ListIndex { get; set; }

        void SetStrategyObject(IStrategy strategy);
    }
}
