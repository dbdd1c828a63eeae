using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using PrineRo.Entities;
using PrineRo.Entities.Collection;
using PrineRo.Entities.Enums;
using PrineRo.Common.Extensions;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities
{
    /// <summary>
    /// Result of queuing one hierarchy node for import, with its parent type and any dependent
    /// import data.
    /// </summary>
    internal class ProjectImportData
    {
        public List<ProjectImportData> DependencyImportData { get; internal set; }

        public FlowTreeHierarchyItem Hierarchy { get; internal set; }
        public EnumAssetHierarchyType ParentType { get; internal set; }

        public List<Task> ImportDataTasks { get; internal set; }

        /// <summary>
        /// Enqueues hierarchy before metadata. Both go into the first queue of each tuple in
        /// ProjectImportQueue. The queues are filled as a side effect, before the returned object
        /// exists.
        /// </summary>
        public static ProjectImportData Set(EnumAssetHierarchyType parentType, FlowTreeHierarchyItem hierarchy, HierarchyItemMetadata metadata, ProjectImportQueue projectImportQueue)
        {
            projectImportQueue.Hierarchy.Item1.Enqueue(hierarchy);
            projectImportQueue.Metadata.Item1.Enqueue(metadata);

            return new ProjectImportData
            {
                ParentType = parentType,
                Hierarchy = hierarchy
            };
        }

        /// <summary>
        /// Same as the overload above, but also queues the image collection info for this node.
        /// </summary>
        public static ProjectImportData Set(EnumAssetHierarchyType parentType, FlowTreeHierarchyItem hierarchy, HierarchyItemMetadata metadata, ImageCollectionInfo info, ProjectImportQueue projectImportQueue)
        {
            projectImportQueue.Hierarchy.Item1.Enqueue(hierarchy);
            projectImportQueue.Metadata.Item1.Enqueue(metadata);
            projectImportQueue.ImageCollectionInfo.Item1.Enqueue(info);

            return new ProjectImportData
            {
                ParentType = parentType,
                Hierarchy = hierarchy
            };
        }

        public static void Set(FlowTreeHierarchyItemSortOrder sortOrder, ProjectImportQueue projectImportQueue)
        {
            projectImportQueue.SortOrder.Item1.Enqueue(sortOrder);
        }

        /// <summary>
        /// Enqueues in list order, so the sort records keep their relative order in the queue.
        /// </summary>
        public static void Set(List<FlowTreeHierarchyItemSortOrder> sortObjects, ProjectImportQueue projectImportQueue)
        {
            sortObjects.ForEach(b => projectImportQueue.SortOrder.Item1.Enqueue(b));
        }
    }
}
