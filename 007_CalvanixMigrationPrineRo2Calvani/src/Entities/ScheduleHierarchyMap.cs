using System;

namespace Calvanix.Migration.PrineRo2Calvanix.Entities
{
    /// <summary>
    /// Maps an old run schedule id to its hierarchy id.
    /// </summary>
    internal class ScheduleHierarchyMap : BaseHierarchyMap
    {
        #region Con 

        public ScheduleHierarchyMap(Guid modelId, Guid hierarchyId)
            : base(modelId, hierarchyId)
        {
        }

        #endregion
    }
}
