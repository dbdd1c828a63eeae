using PrineRo.Entities.Enums;

namespace PrineRo.Entities.Schedules
{
    /// <summary>
    /// Schedule kinds as stored in the metadata Type column.
    /// </summary>
    public enum ScheduleItemType
    {
        Schedule = EnumAssetHierarchyType.Schedule
    }
}
