namespace PrineRo.Common.Global.Desktop
{
    /// <summary>
    /// Chooses whether a selection is returned as elements or as their text.
    /// </summary>
    public enum GetSelectionResultEnum
    {
        DesktopElements,
        ElementsText
    }
}
