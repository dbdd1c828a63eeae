using System;

namespace PrineRo.Entities.Enums
{
    /// <summary>
    /// Grouping of report rows; a report keeps its groups as a list of these flag values.
    /// </summary>
    [Flags]
    public enum ReportGroupEnum
    {
        TestSet = 1
    }
}
