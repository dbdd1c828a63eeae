using System.Collections.Concurrent;
using PrineRo.Entities;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities.Enums;
using PrineRo.Models.Models.Assets;
using PrineRo.Entities.Collection;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.InteractiveImages;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Folders
{
    static class FolderImport
    {
        /// <summary>
        /// model may be null, in which case a plain Project item is built. Only collection folders
        /// also get an image collection, built from the folder's metadata.
        /// </summary>
        public static ProjectImportData GetImportData(System.Guid parentId, EnumAssetHierarchyType parentType,
            FolderM model, string path, ProjectImportQueue projectImportQueue)
        {
            var hierarchy = ProjectFolderMapper.Map(parentId, model, path);
            var metadata = FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItemMetadata(hierarchy);

            // Null-safe because model may be null.
            if (model?.IsCollection == true)
            {
                ImageCollectionInfo collection = InteractiveImageCollectionMapper.Map(model, metadata);
                CollectionIds[hierarchy.Id] = collection.Id;
                return ProjectImportData.Set(parentType, hierarchy, metadata, collection, projectImportQueue);
            }

            return ProjectImportData.Set(parentType, hierarchy, metadata, projectImportQueue);
        }

        /// <summary>
        /// Collection ids by the hierarchy id of their folder; the images of a collection are
        /// nested under the collection's own id.
        /// </summary>
        public static ConcurrentDictionary<System.Guid, System.Guid> CollectionIds = new ConcurrentDictionary<System.Guid, System.Guid>();
    }
}
