namespace PrineRo.Common.Global.Web
{
    /// <summary>
    /// ByIndex, ByValue and ByText select options by different keys.
    /// </summary>
    public enum WebDropdownSelectionType
    {
        ByValue,
        ByIndex,
        ByText,
        Value = ByValue,
        Index = ByIndex,
        Text = ByText
    }
}
