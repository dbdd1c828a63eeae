using System;

namespace Calvanix.Migration.PrineRo2Calvanix.Entities
{
    /// <summary>
    /// Pairs an id from the old model with the hierarchy id it maps to in the new model.
    /// </summary>
    internal abstract class BaseHierarchyMap
    {
        public Guid ModelId
        {
            get => _modelId;
            set => _modelId = value;
        }

        public Guid HierarchyId {
            get => _hierarchyId;
            set => _hierarchyId = value;
        }

        #region Private

        private Guid _modelId;
        private Guid _hierarchyId;

        protected BaseHierarchyMap(Guid modelId, Guid hierarchyId)
        {
            _hierarchyId = hierarchyId;
            _modelId = modelId;
        }
        #endregion
    }
}
