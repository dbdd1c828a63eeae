using PrineRo.Common.Abstractions.UIElements;

namespace PrineRo.Common.Abstractions.DesktopUI
{
    /// <summary>
    /// The identity of a found desktop element: Id and Hash of IUIElement.
    /// </summary>
    public interface IDesktopElementShortInfo : IUIElement
    {
    }
}
