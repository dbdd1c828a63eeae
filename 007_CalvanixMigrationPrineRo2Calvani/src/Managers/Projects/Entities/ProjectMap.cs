using System;
using Calvanix.Migration.PrineRo2Calvanix.Entities;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities
{
    /// <summary>
    /// Records where one migrated item sits: its title, type, parent, project, sort position and
    /// model-to-hierarchy id pair.
    /// </summary>
    internal class ProjectMap
    {
        private double _sortOrder;
        private Guid _projectId;
        private Guid _parentId;
        private Type _type;
        private string _title;
        private ProjectHierarchyMap _hierarchyMap;

        public string Title
        {
            get => _title;
            set => _title = value;
        }

        public Type Type
        {
            get => _type;
            set => _type = value;
        }

        public Guid ParentId
        {
            get => _parentId;
            set => _parentId = value;
        }

        public Guid ProjectId
        {
            get => _projectId;
            set => _projectId = value;
        }

        public double SortOrder
        {
            get => _sortOrder;
            set => _sortOrder = value;
        }

        public ProjectHierarchyMap HierarchyMap
        {
            get => _hierarchyMap;
            set => _hierarchyMap = value;
        }

        /// <summary>
        /// The model id and hierarchy id are only kept inside the ProjectHierarchyMap built here.
        /// </summary>
        public ProjectMap(Guid modelId, Guid hierarchyId, string title, Type type, Guid parentId, Guid projectId, double sortOrder)
        {
            _hierarchyMap = new ProjectHierarchyMap(modelId, hierarchyId);
            _title = title;
            _type = type;
            _parentId = parentId;
            _projectId = projectId;
            _sortOrder = sortOrder;
        }
    }
}
