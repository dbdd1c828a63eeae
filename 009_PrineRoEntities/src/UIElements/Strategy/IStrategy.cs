namespace PrineRo.Entities.UIElements.Strategy
{
    /// <summary>
    /// A way to locate a UI element; one of an element's strategies is selected for execution.
    /// </summary>
    public interface IStrategy
    {
        bool IsSelectedForExecute { get; set; }
    }
}
