using System;
using System.Collections.Generic;
using System.IO;
using PrineRo.Common.Global.Logging;
using Calvanix.Migration.PrineRo2Calvanix.Entities;
using PrineRo.AutomationStudio.Common.UpgradeTools;
using PrineRo.Entities.Enums;
using PrineRo.Logic.Helpers;
using PrineRo.Models.Models.AutomationRuns;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.Environments;
using Newtonsoft.Json.Linq;
using static PrineRo.Entities.Enums.EnumAssetHierarchyType;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    internal static class ImportDataLoader
    {
        #region Private fields, properties, constructor

        /// <summary>
        /// One upgrade tool instance is shared by every call.
        /// </summary>
        private static FlowchartUpgradeTool upgradeTool = new FlowchartUpgradeTool();
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        public static string AutomationRunItemFolderName => "AutomationRuns";

        /// <summary>
        /// Each asset type maps to its folder name and a ProcessedValue. Across both dictionaries
        /// the values step by 100000, from 100000 to 600000, and no two types share one.
        /// </summary>
        public static Dictionary<Type, (string Path, double ProcessedValue)> FlowFolders =
            new Dictionary<Type, (string Path, double ProcessedValue)>
            {
                {ImportDataTypes.SubFlowType, ("CustomBuildingBlocks", 200000)},
                {ImportDataTypes.FlowType, ("Cases", 100000)}
            };

        public static Dictionary<Type, (string Path, double ProcessedValue)> ProjectAssetFolders =
            new Dictionary<Type, (string Path, double ProcessedValue)>
            {
                {ImportDataTypes.DesktopElementType, ("DesktopElements", 300000)},
                {ImportDataTypes.WebElementType, ("WebElements", 400000)},
                {ImportDataTypes.InteractiveImageType, ("Images", 500000)},
                {ImportDataTypes.DataFileType, ("DataFiles", 600000)}
            };
        #endregion

        #region Idenges
        /// <summary>
        /// Is used only on import process!
        /// </summary>
        public static (JObject jsonObject, object model, (Guid? oldId, Guid? newId)) PrepareAsset(
            bool isUpgrade, Type type, string jsonPath, Guid? projectId = null, 
            Dictionary<string, Type> jsonMapTypes = null)
        {
            // Only .json and .ltf paths are handled. Any other path returns a null JObject, a null
            // model and (null, null) ids, without upgrading or reading the file.
            if (!ValidateFile(jsonPath))
                return (null, null, default((Guid?, Guid?)));

            // The upgrade must come before ReadAllText so the read sees the upgraded file.
            if (isUpgrade)
                Upgrade(type, jsonPath);

            string json = System.IO.File.ReadAllText(jsonPath);
            return PrepareAsset(json, type, projectId, jsonMapTypes);
        }

        public static (JObject jsonObject, object model, (Guid? oldId, Guid? newId)) PrepareAsset(
            string json, Type type, Guid? projectId = null, 
            Dictionary<string, Type> jsonMapTypes = null)
        {
            var jsonObject = JObject.Parse(json);
            // Ids are replaced in the JObject before deserializing. The tree is then
            // re-serialized, so the model carries the reassigned ids.
            var ids = ReassignIdsManager.ReplaceIds(type, jsonObject, projectId);
            var assetModel = JsonHelperMigration.Deserialize(jsonObject.ToString(), type, jsonMapTypes);
            return (jsonObject, assetModel, ids);
        }

        public static void Upgrade(Type type, string jsonPath)
        {
            // Only environments, flows and sub-flows are upgraded. Every other type is left as
            // read.
            if (type == ImportDataTypes.EnvironmentType)
            {
                upgradeTool?.Upgrade<EnvironmentM>(jsonPath);
            }
            else if ((type == ImportDataTypes.FlowType) || (type == ImportDataTypes.SubFlowType))
            {
                upgradeTool?.Upgrade<FlowchartM>(jsonPath);
            }
        }

        /// <summary>
        /// It is used for Import
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static bool ValidateFile(string filepath)
        {
            // EndsWith here is case-sensitive, so ".JSON" is rejected. Only the name is checked,
            // not whether the file exists.
            var isvalidFile = filepath.EndsWith(".json") || filepath.EndsWith(".ltf");
            return isvalidFile;
        }
        #endregion
    }
}
