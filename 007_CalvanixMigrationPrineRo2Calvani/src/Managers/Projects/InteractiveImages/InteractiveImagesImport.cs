using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Folders;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Models.Models.Cases;
using Newtonsoft.Json;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.InteractiveImages
{
    /// <summary>
    /// Imports a single interactive image and later writes it to the database.
    /// </summary>
    internal class InteractiveImagesImport
    {
        /// <summary>
        /// Queues the image info and its hierarchy item at once, then returns tasks that fill the
        /// metadata, nesting and picture queues; the caller has to wait on those tasks before it
        /// reads those queues.
        /// </summary>
        public static ProjectImportData GetImportData(string jsonPath, Guid parentId, EnumAssetHierarchyType parentType, InteractiveImageM model, ProjectImportQueue projectImportQueue)
        {
            var info = InteractiveImagesMapper.Map(model, jsonPath);
            projectImportQueue.InteractiveImageInfo.Item1.Enqueue(info);

            // The hierarchy item must exist before the tasks start, since the metadata task reads
            // it.
            var hierarchy = FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(info, parentId);
            projectImportQueue.Hierarchy.Item1.Enqueue(hierarchy);

            var importDataTasks = new List<Task>
            {
                Task.Run(() =>
                {
                    var metadata = FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItemMetadata(hierarchy);
                    projectImportQueue.Metadata.Item1.Enqueue(metadata);
                }),
                Task.Run(() =>
                {
                    // A nesting link is queued only when the parent is an image collection; other
                    // parents rely on the hierarchy item alone.
                    if (parentType == EnumAssetHierarchyType.InteractiveImagesCollection)
                    {
                        var nested = new ImageCollectionNestingItem
                        {
                            MetadataId = info.Id,
                            CollectionId = FolderImport.CollectionIds[parentId]
                        };
                        projectImportQueue.ImageCollectionNestingItem.Item1.Enqueue(nested);
                    }
                }),
                Task.Run(() =>
                {
                    // The picture is expected next to the JSON file under the same name with a
                    // .png extension, e.g. shot.json gives shot.png. Replace changes every ".json"
                    // in the path, including one in a folder name.
                    var imagePath = jsonPath.Replace(".json", ".png");
                    // If the picture is missing, an empty array still goes through, so the preview
                    // and original records are always queued.
                    var imageData = new byte[0];
                    if (File.Exists(imagePath))
                    {
                        imageData = File.ReadAllBytes(imagePath);
                    }

                    // The preview and the original both use the image RawId as their key, which
                    // ties them to the image record.
                    var previewImageSource = PreviewImageSourceHepler.GetPreview(imageData, info.RawId, 126);
                    projectImportQueue.PreviewImageSource.Item1.Enqueue(previewImageSource);

                    var originalImageSource = new OriginalImageSource(info.RawId, imageData);
                    projectImportQueue.OriginalImageSource.Item1.Enqueue(originalImageSource);
                }),
            };
            
            return new ProjectImportData
            {
                ParentType = parentType,
                Hierarchy = hierarchy,
                ImportDataTasks = importDataTasks
            };
        }

        /// <summary>
        /// Writes the image, both picture sources and the hierarchy placement. The picture sources
        /// go through the media session, apart from the given context.
        /// </summary>
        public static FlowTreeHierarchyItem Insert((EnumAssetHierarchyType, InteractiveImageInfo, FlowTreeHierarchyItem, OriginalImageSource OriginalImageSource, PreviewImageSource PreviewImageSource) jsonImportData, IDBWorkContext context)
        {
            DBSessionHelper.Media.Execute(b => CommonUnitOfWork.Insert(jsonImportData.Item4, b));
            DBSessionHelper.Media.Execute(b => CommonUnitOfWork.Insert(jsonImportData.Item5, b));

            // The same parent-type rule as the import applies: inside a collection the image goes
            // in as a collection item, which needs ParentId to hold a value.
            if (jsonImportData.Item1 == EnumAssetHierarchyType.InteractiveImagesCollection)
            {
                CollectionUnitOfWork.InsertItem<InteractiveImageInfo, ImageCollectionNestingItem>(context, jsonImportData.Item2, jsonImportData.Item3.ParentId.Value);
            }
            else
            {
                InteractiveImageUnitOfWork.Insert(context, jsonImportData.Item2, jsonImportData.Item3);
            }
            return jsonImportData.Item3;
        }
    }
}
