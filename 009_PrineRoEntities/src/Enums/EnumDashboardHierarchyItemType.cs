namespace PrineRo.Entities.Enums
{
    /// <summary>
    /// Kind of a dashboard tree item; the values are those of EnumAssetHierarchyType.
    /// </summary>
    public enum EnumDashboardHierarchyItemType
    {
        Folder = EnumAssetHierarchyType.Folder,
        Dashboard = EnumAssetHierarchyType.Dashboard
    }
}
