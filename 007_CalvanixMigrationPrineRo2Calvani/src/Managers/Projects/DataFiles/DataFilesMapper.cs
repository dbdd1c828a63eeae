using PrineRo.Entities.DataFiles;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.DataFiles;
using PrineRo.Entities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Common.Extensions;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.DataFiles
{
    internal static class DataFilesMapper
    {
        /// <summary>
        /// Id and RawId are both the source id. DataFilesImport keys the DataFileSource by RawId.
        /// </summary>
        public static DataFileInfo Map(DataFileM model,string jsonPath)
        {
            return new DataFileInfo
            {
                Id = model.Id,
                RawId = model.Id,
                Type = EnumAssetHierarchyType.DataFile,
                Title = TitleHelper.Get(model.Title,jsonPath),
                Description = model.Description,
                DateCreation = new DapperDateTimeOffset(model.CreatedAt.UtcDateTimeAsUtcOffset()),
                DateModify = new DapperDateTimeOffset(model.ModifiedAt.UtcDateTimeAsUtcOffset()),
            };
        }
    }
}
