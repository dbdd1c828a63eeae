using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Enums;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.BuildingBlocks;
using PrineRo.Models.Models.Cases;

using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Folders
{
    internal static class ProjectFolderMapper
    {
        /// <summary>
        /// Keeps the source id, so the item keeps its exported identity.
        /// </summary>
        public static FlowTreeHierarchyItem Map(System.Guid parentId, ProjectM model, string jsonPath)
        {
            return FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(
                id: model.Id, 
                title: TitleHelper.Get(model.Title,jsonPath), 
                description: null, 
                parentId: parentId, 
                type: EnumAssetHierarchyType.Project);
        }
        public static FlowTreeHierarchyItem Map(System.Guid parentId, FolderM model,string jsonPath)
        {
            string title = "";
            // With no folder model, the title comes from the directory name in the path. The id is
            // a new Guid on every run, so repeated imports create distinct items.
            if (model == null)
            {
                title = PrineRo.Logic.Helpers.FileHelper.GetDirectoryNameFromFolderPath(jsonPath);
                // Both replace-word passes run in this order for both branches, so titles are
                // cleaned the same way.
                title = TitleHelper.Get(title, jsonPath, CustomBBsMapper.ReplaceWords, true);
                title = TitleHelper.Get(title, jsonPath, CasesMapper.ReplaceWords, true);
                return FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(
                    id: System.Guid.NewGuid(), 
                    title: title, 
                    description: null, 
                    parentId: parentId, 
                    type: EnumAssetHierarchyType.Project);
            }
            title = TitleHelper.Get(model.Title,jsonPath);
            title = TitleHelper.Get(title, jsonPath, CustomBBsMapper.ReplaceWords, true);
            title = TitleHelper.Get(title, jsonPath, CasesMapper.ReplaceWords, true);
            // IsCollection decides between Collection and Project; FolderImport checks the same
            // flag.
            var hierarchyType = model.IsCollection ? EnumAssetHierarchyType.Collection : EnumAssetHierarchyType.Project;
            return FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(
                id: model.Id, 
                title: title,
                description: null,
                parentId: parentId,
                type: hierarchyType);
        }
    }
}
