namespace PrineRo.Common.Abstractions.UIElements
{
    /// <summary>
    /// Marker for the conditions that find a UI element.
    /// </summary>
    public interface IUIElementFindCondition
    {
    }
}
