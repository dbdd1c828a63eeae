namespace PrineRo.Common.Global.Desktop
{
    /// <summary>
    /// Chooses whether a text search looks at the title, the children, or both.
    /// </summary>
    public enum SearchUITextPatternEnum
    {
        Title,
        Childs,
        TitleAndChilds,
        Children = Childs,
        TitleAndChildren = TitleAndChilds
    }
}
