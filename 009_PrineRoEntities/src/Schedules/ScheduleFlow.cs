using PrineRo.Entities.Abstraction.Filters;

namespace PrineRo.Entities.Schedules
{
    /// <summary>
    /// Filter row: AssetId is the schedule, HierarchyId a flow node.
    /// </summary>
    public class ScheduleFlow : HierarchyFilter
    {
    }
}
