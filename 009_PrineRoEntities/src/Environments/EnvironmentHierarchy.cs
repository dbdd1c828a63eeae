using PrineRo.Entities.Enums;

namespace PrineRo.Entities.Environments
{
    /// <summary>
    /// ConnectionType comes from the metadata row and IsDisabled from EnvironmentInfo; neither is stored with the node.
    /// </summary>
    public class EnvironmentHierarchy : BaseHierarchyItem
    {
        public EnvironmentConnectionType ConnectionType { get; set; }

        public bool IsDisabled { get; set; }
    }
}
