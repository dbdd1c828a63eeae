using System;

namespace Calvanix.Migration.PrineRo2Calvanix.Entities
{
    /// <summary>
    /// Maps an old case or project id to its hierarchy id.
    /// </summary>
    internal class ProjectHierarchyMap : BaseHierarchyMap
    {
        #region Con 

        public ProjectHierarchyMap(Guid modelId, Guid hierarchyId) : base(modelId, hierarchyId)
        {
        }

        #endregion
    }
}
