using PrineRo.DB.Manager;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Collection;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;
using PrineRo.Models.Models.DesktopUI.Elements;
using PrineRo.Models.Models.Web.Elements;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;

using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.DesktopElements
{
    /// <summary>
    /// Turns one exported desktop element into its element info, hierarchy item, metadata, preview
    /// and original image, all queued for insertion.
    /// </summary>
    static class DesktopElementsImport
    {
        public static ProjectImportData GetImportData(string jsonPath, JObject jObject, Guid parentId, EnumAssetHierarchyType parentType, DesktopElementM model, ProjectImportQueue projectImportQueue)
        {
            // The JSON must contain FindCondition. If it is missing, the indexer yields null and
            // the next lookup throws NullReferenceException.
            string jsonStrategyList = DesktopElementsMapper.MapStrategyList(jObject["FindCondition"]["Strategies"]);
            var info = DesktopElementsMapper.Map(model, jsonStrategyList, jsonPath);
            // Info and hierarchy are enqueued synchronously. Metadata and images arrive later from
            // the tasks, so callers must wait on ImportDataTasks.
            projectImportQueue.DesktopElementInfo.Item1.Enqueue(info);
            var hierarchy = FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(info, parentId);
            projectImportQueue.Hierarchy.Item1.Enqueue(hierarchy);
            var tasks = new List<Task>
            {
                Task.Run(() =>
                {
                    var metadata = FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItemMetadata(hierarchy);
                    projectImportQueue.Metadata.Item1.Enqueue(metadata);
                }),
                Task.Run(() =>
                {
                    // Unlike the web import, jsonPath must be non-null here. The image is the
                    // sibling PNG, for example "Button.json" → "Button.png".
                    var jsonPathImages = jsonPath.Replace(".json", ".png");
                    // A missing PNG leaves an empty array, which is used for both the preview and
                    // the original image.
                    byte[] raw = new byte[0];
                    if (File.Exists(jsonPathImages))
                    {
                        raw = File.ReadAllBytes(jsonPathImages);
                    }

                    var preview = PreviewImageSourceHepler.GetPreview(raw,info.RawId,126);
                    projectImportQueue.PreviewImageSource.Item1.Enqueue(preview);
                    // Stores the full image bytes under the same RawId as the preview.
                    var originalImageSource = new OriginalImageSource(info.RawId, raw);
                    projectImportQueue.OriginalImageSource.Item1.Enqueue(originalImageSource);
                })
            };
            // Returned without waiting. The tasks may still be running.
            return new ProjectImportData
            {
                ParentType = parentType,
                Hierarchy = hierarchy,
                ImportDataTasks = tasks
            };
        }
    }
}
