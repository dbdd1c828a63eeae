using System;
using System.Data;
using PrineRo.Common.Extensions;
using PrineRo.AutomationStudio.Common.ExportImport;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.Entities.LValues;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers
{
    public class MainDBUpgraderWorkerV13 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            return @"UPDATE LTextEntity SET Value = 'OCR 2.0'
             WHERE Value = 'Default (new)';";
        }

        /// <summary>
        /// Applies the same rename as the SQL to spreadsheets exported before this version. The
        /// match ignores case here, while the SQL comparison is exact.
        /// </summary>
        public void UpgradeExcel(ExcelPackage excel)
        {
            // LTextEntity table
            var lTextEntitySheet = ImportExportHelper.GetSheet<LTextEntity>(excel);
            // A workbook without an LTextEntity sheet has nothing to correct.
            if (lTextEntitySheet == null)
                return;
            var lTextEntityColumnIndexMap =
                ImportExportHelper.GetColumnIndexesMap<LTextEntity>(excel);
            var lTextEntityColCount = lTextEntityColumnIndexMap.Count;
            int lTextEntityLastUsedRow = ImportExportHelper.GetLastUsedRowOrElse(lTextEntitySheet, lTextEntityColCount);
            int lTextEntityValueColIndex = lTextEntityColumnIndexMap.GetOrElse("Value", 0);
            // A row count or column index of 0 means there is no data or no Value column, so the
            // sheet is left unchanged.
            if (lTextEntityLastUsedRow > 0 && lTextEntityValueColIndex > 0)
            {
                using (var cells = lTextEntitySheet.Cells)
                {
                    // Skip header row
                    for (int row = 2; row <= lTextEntityLastUsedRow; row++)
                    {
                        if (string.Equals(cells[row, lTextEntityValueColIndex].GetValue<string>(), "Default (new)", StringComparison.OrdinalIgnoreCase))
                        {
                            cells[row, lTextEntityValueColIndex].Value = "OCR 2.0";
                        }
                    }
                }
            }
        }

        public int Version => 13;

        public bool IsExecuteVacuum => false;
    }
}
