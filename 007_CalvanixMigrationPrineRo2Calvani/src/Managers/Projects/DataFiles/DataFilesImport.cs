using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities.DataFiles;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.DataFiles;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using PrineRo.DB.Manager;
using PrineRo.Entities.Enums;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.DataFiles
{
    internal class DataFilesImport
    {
        public static ProjectImportData GetImportData(string jsonPath, Guid parentId,
            EnumAssetHierarchyType parentType, DataFileM model, ProjectImportQueue projectImportQueue)
        {
            var dataFile = DataFilesMapper.Map(model, jsonPath);
            // Info and hierarchy are queued before the background tasks start.
            projectImportQueue.DataFileInfo.Item1.Enqueue(dataFile);
            var hierarchy = FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(dataFile, parentId);
            projectImportQueue.Hierarchy.Item1.Enqueue(hierarchy);

            var tasks = new List<Task>
            {
                Task.Run(()=>
                {
                    var dataFileMetadata = FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItemMetadata(hierarchy);
                    projectImportQueue.Metadata.Item1.Enqueue(dataFileMetadata);
                }),
                Task.Run(() =>
                {
                    // A missing content file leaves Raw null, not an empty array.
                    byte[] raw = null;
                    // Drops the last 5 characters, the ".json" suffix, to reach the content file,
                    // for example "data.csv.json" → "data.csv". The path must end in ".json"; a
                    // path shorter than 5 characters throws.
                    var contentFilePath = jsonPath.Substring(0, jsonPath.Length - 5);
                    if (File.Exists(contentFilePath))
                    {
                        raw = File.ReadAllBytes(contentFilePath);
                    }
                    
                    var dataFileSource = new DataFileSource {Id = dataFile.RawId, Raw = raw};
                    projectImportQueue.DataFileSource.Item1.Enqueue(dataFileSource);
                })
            };
            return new ProjectImportData
            {
                ParentType = parentType,
                Hierarchy = hierarchy,
                ImportDataTasks = tasks
            };
        }
    }
}
