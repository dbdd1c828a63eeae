namespace PrineRo.Entities.Schedules
{
    /// <summary>
    /// Metadata row of a schedule node, holding the Title, Description and Type that ScheduleInfo
    /// reads.
    /// </summary>
    public class ScheduleHierarchyItemMetadata : HierarchyItemMetadata
    {
    }
}
