using System;
using PrineRo.Entities.Enums;

namespace PrineRo.Entities.Cases
{
    /// <summary>
    /// A used tree item and the flow that uses it.
    /// </summary>
    public class FlowItemDependency
    {
        public Guid TreeItemId { get; set; }

        public string TreeItemTitle { get; set; }

        public EnumAssetHierarchyType Type { get; set; }

        public Guid UserTreeItemId { get; set; }

        public string UserTreeItemTitle { get; set; }

        public EnumAssetHierarchyType UserType { get; set; }
    }
}
