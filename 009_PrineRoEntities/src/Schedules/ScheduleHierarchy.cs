namespace PrineRo.Entities.Schedules
{
    /// <summary>
    /// Tree node of the schedule hierarchy; ScheduleInfo takes its dates from it.
    /// </summary>
    public class ScheduleHierarchy : BaseHierarchyItem
    {
    }
}
