using System;
using System.Collections.Generic;
using System.Linq;
using OfficeOpenXml;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Images;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.AutomationStudio.Common.ExportImport
{
    /// <summary>
    /// Reads exported workbooks: one sheet per record type, named after the type, with the column
    /// names in the first row.
    /// </summary>
    public static class ImportExportHelper
    {
        /// <summary>
        /// The main-database record types imported through their own managers, with their table
        /// names. Media sources and collection items are imported along other paths.
        /// </summary>
        public static readonly Dictionary<Type, string> TypesEnumDictionary = new[]
        {
            typeof(FlowTreeHierarchyItem), typeof(HierarchyItemMetadata), typeof(FlowTreeHierarchyItemSortOrder),
            typeof(FlowInfo), typeof(SubFlowInfo), typeof(Flowchart), typeof(DesktopElementInfo), typeof(WebElementInfo),
            typeof(InteractiveImageInfo), typeof(ImageCollectionInfo), typeof(DataFileInfo)
        }.ToDictionary(e => e, e => e.Name);

        /// <summary>
        /// Siblings in title order, ignoring case.
        /// </summary>
        public static IEnumerable<FlowTreeHierarchyItem> Sort(List<FlowTreeHierarchyItem> siblings)
        {
            return siblings.OrderBy(e => e.Title, StringComparer.OrdinalIgnoreCase);
        }

        public static void AddIfNotContains<T>(ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.Where(e => !collection.Contains(e)))
            {
                collection.Add(item);
            }
        }

        public static HierarchyItemMetadata CreateMetadata(FlowTreeHierarchyItem item)
        {
            return new HierarchyItemMetadata
            {
                Id = item.MetadataId,
                Title = item.Title,
                Description = item.Description,
                Type = item.Type
            };
        }

        public static FlowTreeHierarchyItemSortOrder CreateSortOrder(FlowTreeHierarchyItem item)
        {
            return new FlowTreeHierarchyItemSortOrder
            {
                Id = item.Id,
                PreviousSiblingId = item.PreviousSiblingId
            };
        }

        public static ExcelWorksheet GetSheet<T>(ExcelPackage excel)
        {
            return excel.Workbook.Worksheets.FirstOrDefault(e => e.Name == typeof(T).Name);
        }

        /// <summary>
        /// Maps each header to its 1-based column index; a missing sheet gives an empty map.
        /// </summary>
        public static Dictionary<string, int> GetColumnIndexesMap<T>(ExcelPackage excel)
        {
            var result = new Dictionary<string, int>();
            var sheet = GetSheet<T>(excel);
            if (sheet?.Dimension == null)
            {
                return result;
            }
            for (var column = 1; column <= sheet.Dimension.End.Column; column++)
            {
                var header = sheet.Cells[1, column].GetValue<string>();
                if (!string.IsNullOrEmpty(header) && !result.ContainsKey(header))
                {
                    result.Add(header, column);
                }
            }
            return result;
        }

        /// <summary>
        /// The last row with a value in any of the first columnsCount columns, or 0 when the sheet
        /// is empty.
        /// </summary>
        public static int GetLastUsedRowOrElse(ExcelWorksheet sheet, int columnsCount, int orElse = 0)
        {
            if (sheet?.Dimension == null)
            {
                return orElse;
            }
            for (var row = sheet.Dimension.End.Row; row >= 1; row--)
            {
                for (var column = 1; column <= columnsCount; column++)
                {
                    if (!string.IsNullOrEmpty(sheet.Cells[row, column].GetValue<string>()))
                    {
                        return row;
                    }
                }
            }
            return orElse;
        }
    }
}
