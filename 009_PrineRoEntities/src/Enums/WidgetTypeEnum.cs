namespace PrineRo.Entities.Enums
{
    public enum WidgetTypeEnum
    {
        /// <summary>
        /// Time and Grid take 1 and 2 after Status; add new members at the end.
        /// </summary>
        Status = 0,
        Time,
        Grid
    }
}
