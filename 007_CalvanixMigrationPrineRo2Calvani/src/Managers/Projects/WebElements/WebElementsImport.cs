using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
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
using PrineRo.Common.Extensions;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.WebElements
{
    /// <summary>
    /// Turns one exported web element into its element info, hierarchy item, metadata and preview
    /// image, all queued for insertion.
    /// </summary>
    class WebElementsImport
    {


        public static ProjectImportData GetImportData(string jsonPath, JObject jObject, Guid parentId,
            EnumAssetHierarchyType parentType, WebElementM model, ProjectImportQueue projectImportQueue)
        {
            // The JSON must contain FindCondition. If it is missing, the indexer yields null and
            // the next lookup throws NullReferenceException.
            string jsonStrategyList = WebElementsMapper.MapStrategies(jObject["FindCondition"]["Strategies"]);
            var info = WebElementsMapper.Map(model, jsonStrategyList, jsonPath);
            // Info and hierarchy are enqueued synchronously, before the background tasks start.
            // Metadata and preview arrive later, so callers must wait on ImportDataTasks.
            projectImportQueue.WebElementInfo.Item1.Enqueue(info);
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
                    // The preview image is expected beside the JSON, for example "Login.json" →
                    // "Login.png".
                    var jsonPathImages = jsonPath?.Replace(".json", ".png");
                    // A null path or a missing PNG leaves an empty array, which is still passed to
                    // GetPreview.
                    byte[] raw = new byte[0];
                    if (jsonPathImages != null && File.Exists(jsonPathImages))
                    {
                        raw = File.ReadAllBytes(jsonPathImages);
                    }

                    var preview = PreviewImageSourceHepler.GetPreview(raw,info.RawId,126);
                    projectImportQueue.PreviewImageSource.Item1.Enqueue(preview);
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
