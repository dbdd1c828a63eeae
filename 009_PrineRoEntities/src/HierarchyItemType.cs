using PrineRo.Entities.Enums;

namespace PrineRo.Entities
{
    /// <summary>
    /// Metadata kinds of the environment and schedule trees; the values are those of EnumAssetHierarchyType.
    /// </summary>
    public enum HierarchyItemType
    {
        EnvironmentInfo = EnumAssetHierarchyType.Environment,
        Schedule = EnumAssetHierarchyType.Schedule,
        SchedulePackage = EnumAssetHierarchyType.Schedule
    }
}
