using System;

namespace Calvanix.Migration.PrineRo2Calvanix.Entities
{
    /// <summary>
    /// Maps an old environment id to its hierarchy id.
    /// </summary>
    internal class EnvironmentHierarchyMap : BaseHierarchyMap
    {
        #region Con 

        public EnvironmentHierarchyMap(Guid modelId, Guid hierarchyId) : base(modelId, hierarchyId)
        {
        }

        #endregion
    }
}
