using Calvanix.Common.Constants;
using Calvanix.Common.Helpers;
using PrineRo.AutomationStudio.Common.ExportImport;
using PrineRo.Base.DB;
using PrineRo.Common.Extensions;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrineRo.Common.Global.Logging;
using PrineRo.Entities;
using PrineRo.Entities.LValues;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers
{
    using Models = PrineRo.Models;
    /// <summary>
    /// Encrypts the password values of command line blocks and of tokenized blocks whose input type
    /// is password, both in the live main database and in exported workbooks.
    /// </summary>
    public class MainDBUpgraderWorkerV9: IDbUpgrader
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        private static string getBBsQueryFormat = "SELECT bb.Id FROM BuildingBlockInfo as bb WHERE Type = {0}";

        /// <summary>
        /// One select per block type; command line blocks keep the password under its own key, the
        /// other four store it as tokenized text gated by an input type property.
        /// </summary>
        private static Dictionary<BuildingBlockEnum, string> mainDBqueries = new Dictionary<BuildingBlockEnum, string>
        {
            [BuildingBlockEnum.CmdLine] = BuildCommandLineQuery(BuildingBlockEnum.CmdLine),
            [BuildingBlockEnum.HTTP] = BuildTokenizedQuery(BuildingBlockEnum.HTTP),
            [BuildingBlockEnum.CreateTable] = BuildTokenizedQuery(BuildingBlockEnum.CreateTable),
            [BuildingBlockEnum.GoTo] = BuildTokenizedQuery(BuildingBlockEnum.GoTo),
            [BuildingBlockEnum.PopUpWindow] = BuildTokenizedQuery(BuildingBlockEnum.PopUpWindow),
        };

        public string UpgradeQuery()
        {
            StringBuilder updateQuery = new StringBuilder();

            // Selects run inside the session but the updates are only collected here; the caller
            // runs the returned script, so nothing is written until then.
            DBSessionHelper.Main.Execute((session) => mainDBqueries.ForEach((query) => GetLValues(session, query.Value)?.ForEach((lValue) =>
            {
                // Empty values are left untouched so they stay empty instead of becoming an
                // encrypted empty string.
                if (lValue.Value.NotIsNullOrEmpty())
                {
                    var update = BuildQuery(lValue.Id, lValue.Value);
                    // A failed encryption yields an empty string, which is skipped so one bad row
                    // does not break the script.
                    if (update.NotIsNullOrWhiteSpace())
                    {
                        updateQuery.Append(update);
                    }
                }
            })));

            return updateQuery.ToString();
        }

        private string BuildQuery(Guid id, string value)
        {
            try
            {
                var encrypted = CryptoUnicode.Encrypt(value ?? string.Empty);
                // The encrypted text is wrapped in double quotes inside the statement, so it must
                // not itself contain a double quote.
                return string.Format(" UPDATE {0} SET ({1}) = (\"{2}\") WHERE {3} = '{4}';", "LTextEntity", "Value", encrypted, "Id", id);
            }
            catch (Exception e)
            {
                // The failure is logged and swallowed; that row keeps its plain value.
                logger.Error(e, $"Could not encrypt value from {"LTextEntity"} {id}");
            }
            return string.Empty;
        }

        /// <summary>
        /// Matches password properties whose parent block is of the given type, through the block
        /// type subquery.
        /// </summary>
        private static string BuildCommandLineQuery(BuildingBlockEnum type) => $@"SELECT te.Id,te.Value FROM FlowPropertyInfo as fp JOIN LTextEntity as te
 ON te.Id = fp.ValueId
 WHERE fp.ParentBuildingBlockId in ({string.Format(getBBsQueryFormat, (int)type)})
 AND fp.Key = ""{Models.Models.FlowProperties.Keys.TextFlowPropertyKeys.Password.Key}"" ";

        /// <summary>
        /// Picks the tokenized text of blocks that also carry an input type property whose text
        /// equals the password key; a block without both properties is not touched.
        /// </summary>
        private static string BuildTokenizedQuery(BuildingBlockEnum type) => $@"SELECT te.Id,te.Value FROM FlowPropertyInfo as fp JOIN LTextEntity as te ON te.Id = fp.ValueId
            WHERE fp.Key = ""{Models.Models.FlowProperties.Keys.TokenizedTextFlowPropertyKeys.TokenizedText.Key}""
            AND fp.ParentBuildingBlockId in 

(SELECT fp.ParentBuildingBlockId FROM FlowPropertyInfo as fp JOIN LTextEntity as te
            ON te.Id = fp.ValueId
            WHERE fp.Key = ""{Models.Models.FlowProperties.Keys.DictionaryFlowPropertyKeys.InputType.Key}""
            AND te.Value = ""{Models.Models.FlowProperties.Keys.TextFlowPropertyKeys.Password.Key}""
            AND fp.ParentBuildingBlockId in ({string.Format(getBBsQueryFormat, (int)type)}))";


        public List<LTextEntity> GetLValues(IMainDBSession session, string query)
            => session.Query.Get<LTextEntity>(session.Connection, query).ToList();

        public int Version => 9;

        public bool IsExecuteVacuum => false;

        /// <summary>
        /// Mirrors the database upgrade on an exported workbook: collect block ids by type, find
        /// the password text ids through flow properties, then encrypt those text rows in place.
        /// </summary>
        public void UpgradeExcel(ExcelPackage excel)
        {
            var bbsIds = new Dictionary<BuildingBlockEnum, List<Guid>>
            {
                [BuildingBlockEnum.CmdLine] = new List<Guid>(),
                [BuildingBlockEnum.HTTP] = new List<Guid>(),
                [BuildingBlockEnum.CreateTable] = new List<Guid>(),
                [BuildingBlockEnum.GoTo] = new List<Guid>(),
                [BuildingBlockEnum.PopUpWindow] = new List<Guid>()
            };
            var bbsSheet = ImportExportHelper.GetSheet<BuildingBlockInfo>(excel);
            var fpsSheet = ImportExportHelper.GetSheet<FlowPropertyInfo>(excel);
            var tesSheet = ImportExportHelper.GetSheet<LTextEntity>(excel);
            // A workbook missing any of the three sheets is left unchanged.
            if (fpsSheet == null || bbsSheet == null || tesSheet == null)
            {
                return;
            }
            var bbsIdHeaderMap = ImportExportHelper.GetColumnIndexesMap<BuildingBlockInfo>(excel);
            var bbsIdRowCount = bbsSheet.Dimension.Rows;
            var idColIndex = bbsIdHeaderMap["Id"];
            var typeColIndex = bbsIdHeaderMap["Type"];

            using (var s = bbsSheet.Cells)
            {
                // Row 1 holds the headers, so data starts at row 2.
                for (var row = 2; row <= bbsIdRowCount; row++)
                {
                    // Rows with an unknown type, a type outside the five handled ones, or an
                    // unparsable id are skipped.
                    if (Enum.TryParse(s[row, typeColIndex].GetValue<string>(), out BuildingBlockEnum type) && bbsIds.ContainsKey(type) && Guid.TryParse(s[row, idColIndex].GetValue<string>(), out Guid id))
                    {
                        bbsIds[type].Add(id);
                    }
                }
            }
            var lTextEntityIds = new HashSet<Guid>();

            var fpsHeaderMap = ImportExportHelper.GetColumnIndexesMap<FlowPropertyInfo>(excel);
            var parentBlockColIndex = fpsHeaderMap["ParentBuildingBlockId"];
            var valueIDcolIndex = fpsHeaderMap["ValueId"];
            var keyColIndex = fpsHeaderMap["Key"];
            var fpsRowCount = fpsSheet.Dimension.Rows;

            // Per block, the text id of its input type property and of its tokenized text; they
            // may arrive in separate rows in any order, so each slot is filled as it is seen.
            var tokenizableWithPasswordBbs = new Dictionary<Guid, (Guid? inputTypeVal, Guid? tokenizedVal)>();
            using (var cells = fpsSheet.Cells)
            {
                for (var row = 2; row <= fpsRowCount; row++)
                {
                    if (Guid.TryParse(cells[row, parentBlockColIndex].GetValue<string>(), out Guid parentId))
                    {
                        foreach (var blocksById in bbsIds)
                        {
                            if (blocksById.Value.Contains(parentId))
                            {
                                var fpKey = cells[row, keyColIndex].GetValue<string>();
                                if (blocksById.Key == BuildingBlockEnum.CmdLine)
                                {
                                    if (fpKey.Equals(Models.Models.FlowProperties.Keys.TextFlowPropertyKeys.Password.Key) && Guid.TryParse(cells[row, valueIDcolIndex].GetValue<string>(), out var tesId))
                                        lTextEntityIds.Add(tesId);
                                }
                                else
                                {
                                    Guid? tokKey = null;
                                    Guid? textTypeKey = null;

                                    if (fpKey.Equals(Models.Models.FlowProperties.Keys.DictionaryFlowPropertyKeys.InputType.Key))
                                    {
                                        if (Guid.TryParse(cells[row, valueIDcolIndex].GetValue<string>(), out Guid result))
                                            textTypeKey = result;
                                    }
                                    else if (fpKey.Equals(Models.Models.FlowProperties.Keys.TokenizedTextFlowPropertyKeys.TokenizedText.Key))
                                    {
                                        if (Guid.TryParse(cells[row, valueIDcolIndex].GetValue<string>(), out Guid result))
                                            tokKey = result;
                                    }

                                    if ((textTypeKey.HasValue || tokKey.HasValue))
                                    {
                                        // Merges a later row into the existing pair without
                                        // overwriting the other slot.
                                        if (tokenizableWithPasswordBbs.ContainsKey(parentId))
                                        {
                                            if (textTypeKey.HasValue)
                                                tokenizableWithPasswordBbs[parentId] = (textTypeKey, tokenizableWithPasswordBbs[parentId].tokenizedVal);
                                            if (tokKey.HasValue)
                                                tokenizableWithPasswordBbs[parentId] = (tokenizableWithPasswordBbs[parentId].inputTypeVal, tokKey);
                                        }
                                        else
                                        {
                                            tokenizableWithPasswordBbs.Add(parentId, (textTypeKey, tokKey));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }


            var tesHeaderMap = ImportExportHelper.GetColumnIndexesMap<LTextEntity>(excel);
            var idColTesIndex = tesHeaderMap["Id"];
            var valueColTesIndex = tesHeaderMap["Value"];
            var tesRowCount = tesSheet.Dimension.Rows;

            //find tesValues in tokenizable bbs and compere text typs
            using (var passValue = tesSheet.Cells)
            {
                for (var row = 2; row <= tesRowCount; row++)
                {
                    if (Guid.TryParse(passValue[row, idColTesIndex].GetValue<string>(), out Guid tesId))
                    {
                        foreach (var item in tokenizableWithPasswordBbs)
                        {
                            // Only blocks that have both properties can qualify, matching the
                            // database query.
                            if (item.Value.tokenizedVal.HasValue && item.Value.inputTypeVal.HasValue)
                            {
                                // The input type text row is found here; its value decides whether
                                // the block's tokenized text is a password.
                                if (item.Value.inputTypeVal.Value.Equals(tesId))
                                {
                                    var currentVal = passValue[row, valueColTesIndex].GetValue<string>();
                                    if (currentVal.NotIsNullOrWhiteSpace() && currentVal.Equals(Models.Models.FlowProperties.Keys.TextFlowPropertyKeys.Password.Key))
                                    {
                                        lTextEntityIds.Add(item.Value.tokenizedVal.Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs after every password id is collected, because the qualifying ids come from
            // other rows of this same sheet.
            using (var cells = tesSheet.Cells)
            {
                for (var row = 2; row <= tesRowCount; row++)
                {
                    if (Guid.TryParse(cells[row, idColTesIndex].GetValue<string>(), out Guid tesId) && lTextEntityIds.Contains(tesId))
                    {
                        var decodedSaucePassword = cells[row, valueColTesIndex].GetValue<string>();
                        // Empty cells stay empty rather than being encrypted.
                        if (decodedSaucePassword.NotIsNullOrEmpty())
                        {
                            var encodedSaucePAssword = CryptoUnicode.Encrypt(decodedSaucePassword);
                            cells[row, valueColTesIndex].Value = encodedSaucePAssword;
                        }
                    }
                }
            }
        }
    }
}
