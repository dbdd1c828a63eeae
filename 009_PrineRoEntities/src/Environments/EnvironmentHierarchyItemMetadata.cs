using PrineRo.Entities.Enums;

namespace PrineRo.Entities.Environments
{
    public class EnvironmentHierarchyItemMetadata : HierarchyItemMetadata
    {
        /// <summary>
        /// The row EnvironmentHierarchy.ConnectionType is read from.
        /// </summary>
        public EnvironmentConnectionType ConnectionType { get; set; }
    }
}
