using System;

using PrineRo.Entities;
using PrineRo.Entities.Enums;
using PrineRo.Models;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities.Collection;
using PrineRo.Models.Models.Cases;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Folders
{
    static class ProjectImport
    {
        /// <summary>
        /// A project becomes a Project hierarchy item with its metadata. Nothing is read from disk
        /// here, unlike data files and screen elements.
        /// </summary>
        public static ProjectImportData GetImportData(System.Guid parentId, EnumAssetHierarchyType parentType, 
            ProjectM model, string jsonPath, ProjectImportQueue projectImportQueue)
        {
            var hierarchy = ProjectFolderMapper.Map(parentId, model, jsonPath);
            var metadata = FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItemMetadata(hierarchy);

            return ProjectImportData.Set(parentType, hierarchy, metadata, projectImportQueue);
        }
    }
}
