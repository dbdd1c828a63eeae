using PrineRo.AutomationStudio.Common.ExportImport;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.Entities;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers
{
    class MainDBUpgraderWorkerV6 : IDbUpgrader
    {
        /// <summary>
        /// SQL expression that produces a random version-4 style GUID string, used as the column
        /// default for the new property ids.
        /// </summary>
        private string newGuid = "lower(hex(randomblob(4))) || '-' || lower(hex(randomblob(2))) || '-4' || substr(lower(hex(randomblob(2))),2) || '-' || substr('89ab',abs(random()) % 4 + 1, 1) || substr(lower(hex(randomblob(2))),2) || '-' || lower(hex(randomblob(6)))";

        #region - IDBUpdater Impl -

        public string UpgradeQuery()
        {
            // Every DragToDesktopElementBlock property gets a new parent property,
            // DragUIElementDropPositionBlock, in the same building block. The temp table holds the
            // generated parent id next to each child id, so the child can then be linked to it.
            return @"ALTER TABLE EnvironmentGrid ADD PixelRatio real;
                      ALTER TABLE EnvironmentGrid ADD UserAgent nvarchar(255);
                      ALTER TABLE EnvironmentBrowserStack ADD PixelRatio real;
                      ALTER TABLE EnvironmentBrowserStack ADD UserAgent nvarchar(255);
                      ALTER TABLE EnvironmentSauceLab ADD PixelRatio real;
                      ALTER TABLE EnvironmentSauceLab ADD UserAgent nvarchar(255);

                      CREATE TEMP TABLE TT_NewPropertyGuids (
                        parentFPid uniqueidentifier default (" + newGuid + @"),
                        parentBuildingBlockId uniqueidentifier,   
                        id uniqueidentifier, 
                        CONSTRAINT Pk_DBVersion primary key (parentFPid));
  
                      INSERT INTO TT_NewPropertyGuids (id, parentBuildingBlockId) 
                      SELECT Id, ParentBuildingBlockId 
                      FROM FlowPropertyInfo 
                      WHERE Key='DragToDesktopElementBlock';

                      INSERT INTO FlowPropertyInfo (Id, Type, Key, ParentBuildingBlockId, SortOrder, LType) 
                      SELECT parentFPid, 113, 'DragUIElementDropPositionBlock', parentBuildingBlockId, 2, 0  
                      FROM TT_NewPropertyGuids;

                      UPDATE FlowPropertyInfo 
                      SET ParentFlowPropertyId=(SELECT TT_NewPropertyGuids.parentFPid 
                                                FROM TT_NewPropertyGuids 
                                                WHERE FlowPropertyInfo.Id=TT_NewPropertyGuids.id)
                      WHERE Key='DragToDesktopElementBlock';

                      DROP TABLE TT_NewPropertyGuids;";
        }

        /// <summary>
        /// Mirrors UpgradeQuery on an exported workbook. Matching rows are collected first and the
        /// new rows inserted afterwards, so the scan loop never sees the rows it adds.
        /// </summary>
        public void UpgradeExcel(ExcelPackage excel)
        {
            // Update flowchart with adding new "DragUIElementDropPositionBlock" property.
            var flowPropertyInfoWorksheet = ImportExportHelper.GetSheet<FlowPropertyInfo>(excel);
            if (flowPropertyInfoWorksheet == null)
            {
                return;
            }

            var columnsDictionary = ImportExportHelper.GetColumnIndexesMap<FlowPropertyInfo>(excel);

            // Dimension is read once, before any inserts, so rowsCount is the original row count.
            var rowsCount = flowPropertyInfoWorksheet.Dimension.Rows;

            var idIndex = columnsDictionary[nameof(FlowPropertyInfo.Id)];
            var parentBlockIdIndex = columnsDictionary[nameof(FlowPropertyInfo.ParentBuildingBlockId)];
            var parentPropertyIdIndex = columnsDictionary[nameof(FlowPropertyInfo.ParentFlowPropertyId)];
            var typeIndex = columnsDictionary[nameof(FlowPropertyInfo.Type)];
            var sortOrderIndex = columnsDictionary[nameof(FlowPropertyInfo.SortOrder)];
            var lTypeIndex = columnsDictionary[nameof(FlowPropertyInfo.LType)];
            var isExpandedIndex = columnsDictionary[nameof(FlowPropertyInfo.IsExpanded)];
            var keyIndex = columnsDictionary[nameof(FlowPropertyInfo.Key)];

            using (var cells = flowPropertyInfoWorksheet.Cells)
            {
                var propertiesList = new List<(Guid,Guid)>();

                for (int i = 2; i <= rowsCount; i++)// 1 - header
                {
                    if (string.Equals(cells[i, keyIndex].GetValue<string>(), "DragToDesktopElementBlock", StringComparison.OrdinalIgnoreCase))
                    {
                        // Throws if a matching row has an empty or malformed
                        // ParentBuildingBlockId.
                        var parentPropertyId = Guid.Parse(cells[i, parentBlockIdIndex].GetValue<string>());
                        var newId = Guid.NewGuid();

                        propertiesList.Add((parentPropertyId, newId));

                        // The matching row is pointed at the new parent id before the parent row
                        // itself exists, which is written in the loop below.
                        cells[i, parentPropertyIdIndex].Value = newId;
                    }
                }

                foreach (var (parentId, newId) in propertiesList)
                {
                    // Each new row is inserted at position rowsCount, which pushes the existing
                    // row at that position down; the new row is then filled in at that same index.
                    flowPropertyInfoWorksheet.InsertRow(rowsCount, 1);
                    cells[rowsCount, idIndex].Value = newId;
                    cells[rowsCount, typeIndex].Value = "DictionaryContentBlock";
                    cells[rowsCount, keyIndex].Value = "DragUIElementDropPositionBlock";
                    cells[rowsCount, parentBlockIdIndex].Value = parentId;
                    cells[rowsCount, sortOrderIndex].Value = "2";
                    cells[rowsCount, lTypeIndex].Value = "LSignal";
                    cells[rowsCount, isExpandedIndex].Value = "False";
                }
            }
        }

        public int Version => 6;

        public bool IsExecuteVacuum => false;

        #endregion
    }
}
