namespace PrineRo.Entities
{
    /// <summary>
    /// A node of the flow tree.
    /// </summary>
    public class FlowTreeHierarchyItem : BaseHierarchyItem
    {
    }
}
