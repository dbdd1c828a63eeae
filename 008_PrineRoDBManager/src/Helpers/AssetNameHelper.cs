using PrineRo.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanix.Common.Helpers;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.Enums;

namespace PrineRo.DB.Manager.Helpers
{
    /// <summary>
    /// Keeps asset titles unique among siblings; comparisons ignore case using ordinal rules, so
    /// "Report" and "REPORT" collide.
    /// </summary>
    public class AssetNameHelper
    {
        private static Func<T, bool> TitleMatchCondition<T>(string titleToCheck)
            where T : IAssetEntity
        {
            return p => p.Title.Equals(titleToCheck, StringComparison.OrdinalIgnoreCase);
        }

        public static bool CheckTitleExists<T>(IEnumerable<T> siblings, string title)
            where T: IAssetEntity
        {
            var matchCondition = TitleMatchCondition<T>(title);
            return siblings.Any(matchCondition);
        }

        public static bool CheckTitleExists<T>(IDBSession session, T asset)
            where T: IBaseAssetHierarchy, IAssetTypedEntity, new()
        {
            // An asset without a parent has no siblings to clash with, so it counts as unique.
            if (!asset.ParentId.HasValue)
            {
                return false;
            }
            var managerInterface = DBContainer.GetManager<IHierarchyEntityManager<T>>(session);
            var siblings = managerInterface.GetByParentId(asset.ParentId.Value);
            return siblings.FirstOrDefault(TitleMatchCondition<T>(asset.Title)) != null;
        }

        public static void UpdateTitle<T>(IDBSession session, T asset, string suffix = "")
            where T : IBaseAssetHierarchy, IAssetTypedEntity, new()
        {
            var managerInterface = DBContainer.GetManager<IHierarchyEntityManager<T>>(session);
            // Unlike CheckTitleExists this reads ParentId.Value directly, so a root asset with no
            // parent throws here.
            var siblings = managerInterface.GetByParentId(asset.ParentId.Value);
            asset.Title = GetOriginalTitle(siblings, asset.Title, suffix, asset.Type == EnumAssetHierarchyType.File);
        }

        private static string GetOriginalTitle<T>(IEnumerable<T> items, string defaultTitle, string suffix, bool titleHasExtension)
            where T : IBaseAssetHierarchy, IAssetTypedEntity
        {
            // Only File assets keep their extension, so a number or suffix lands before it and not
            // after it.
            if (!titleHasExtension)
            {
                return NameHelper.GetOriginalTitle(items?.Select(e => e.Title), defaultTitle, suffix) ?? "";
            }
            else
            {
                var fileName = GetFileNameAndExtensionWithoutExtension(defaultTitle);
                // Only siblings with the same extension compete. For "a.txt" with siblings "a.txt"
                // and "a.csv", only "a" from "a.txt" is passed on, and the extension ".txt" is
                // appended again afterwards.
                return NameHelper.GetOriginalTitle(items?.Select(e => GetFileNameAndExtensionWithoutExtension(e.Title)).Where( e => e.Item2 == fileName.Item2).Select(e => e.Item1), fileName.Item1, suffix) + fileName.Item2;
            }
        }

        /// <summary>
        /// Splits at the last dot, so "x.tar.gz" gives ("x.tar", ".gz") and "noext" gives ("noext",
        /// ""). The extension keeps its dot.
        /// </summary>
        private static (string, string) GetFileNameAndExtensionWithoutExtension(string title)
        {
            var index = title.LastIndexOf('.');
            if (index == -1)
            {
                return (title, "");
            }
            return (title.Substring(0, index), title.Substring(index));
        }
    }
}
