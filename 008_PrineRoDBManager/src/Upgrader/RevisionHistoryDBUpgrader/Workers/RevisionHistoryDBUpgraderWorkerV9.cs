using System;
using System.Collections.Generic;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.Entities;
using PrineRo.Entities.RevisionHistory;
using Calvanix.Common.Constants;
using PrineRo.Common.Global.Logging;
using Calvanix.Common.Helpers;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using OfficeOpenXml;
using System.Linq;
using PrineRo.Common.Extensions;

namespace PrineRo.DB.Manager.Upgrader.RevisionHistoryDBUpgrader.Workers
{
    /// <summary>
    /// Revision-history schema step 9: encrypts saved password values in LTextEntityRevision for
    /// the building block types listed below, working directly through a session instead of
    /// returning SQL.
    /// </summary>
    internal class RevisionHistoryDBUpgraderWorkerV9 : IDbUpgrader
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        /// <summary>
        /// The {0} placeholder receives the integer value of a BuildingBlockEnum, selecting the
        /// entity ids of building blocks of that type.
        /// </summary>
        private static string getBBsQueryFormat = "SELECT bb.EntityId FROM BuildingBlockRevision as bb WHERE Type = {0}";

        /// <summary>
        /// FtpConnect keeps its password in a Password flow property; the other types store it in a
        /// tokenized text property that only counts as a password when the block's InputType
        /// property equals the Password key.
        /// </summary>
        private static Dictionary<BuildingBlockEnum, string> revisionDBQueries = new Dictionary<BuildingBlockEnum, string>
        {
            {
                BuildingBlockEnum.FtpConnect,
                BuildCommandLineRevisionQuery(BuildingBlockEnum.FtpConnect)
            },
            {
                BuildingBlockEnum.PDFSecurity,
                BuildTokenizedRevisionQuery(BuildingBlockEnum.PDFSecurity)
            },
            {
                BuildingBlockEnum.DBOpen,
                BuildTokenizedRevisionQuery(BuildingBlockEnum.DBOpen)
            },
            {
                BuildingBlockEnum.SFTPConnect,
                BuildTokenizedRevisionQuery(BuildingBlockEnum.SFTPConnect)
            },
            {
                BuildingBlockEnum.WebSocket,
                BuildTokenizedRevisionQuery(BuildingBlockEnum.WebSocket)
            }
        };

        /// <summary>
        /// All updates run inside one revision session. The empty string return means the caller
        /// has no further SQL to run for this step.
        /// </summary>
        public string UpgradeQuery()
        {
            DBSessionHelper.Revision.Execute(session =>
                revisionDBQueries.ForEach(query =>
                {
                    var TextLValues = GetRevisionLValues(session, query.Value);
                    // Encrypted values come back in the same order as the selected rows, so index
                    // i pairs each row Id with its encrypted value.
                    var hashedPasswordList = CryptoUnicode.EncryptMany(TextLValues.Select(e => e.Value).ToArray());
                    session.Query.Execute(session.Connection, "PRAGMA cache_size=-1000000;",
                        null, session.Transaction);
                    for (int i = 0; i < hashedPasswordList.Length; i++)
                    {
                        session.Query.Execute(session.Connection,
                            BuildQueryWithPass(TextLValues[i].Id, hashedPasswordList[i]), null, session.Transaction);
                    }
                }));
            return "";
        }

        /// <summary>
        /// Builds one UPDATE for a single row. Double quotes in the value are doubled because it
        /// sits inside a double-quoted SQL token.
        /// </summary>
        private string BuildQueryWithPass(Guid id, string pass)
        {
            return string.Format(" UPDATE {0} SET ({1}) = (\"{2}\") WHERE {3} = '{4}';",
                    nameof(LTextEntityRevision),
                    nameof(LValueRevision<string>.Value),
                    pass?.Replace("\"", "\"\""),
                    nameof(BaseAsset.Id),
                    id
                    );
        }

        private static string BuildCommandLineRevisionQuery(BuildingBlockEnum type)
        {
            // Joining on RevisionHistoryId keeps the property and its text value within the same
            // revision. Empty and NULL values are excluded, so they are never encrypted.
            var query = "SELECT te.Id,te.Value FROM FlowPropertyRevision as fp JOIN LTextEntityRevision as te\r\n" +
                             " ON te.EntityId = fp.ValueId  \r\n" +
                             " WHERE te.RevisionHistoryId = fp.RevisionHistoryId \r\n" +
                             " AND fp.ParentBuildingBlockId in (" +
                            string.Format(getBBsQueryFormat, (int)type) + ")\r\n" +
                             " AND fp.Key = \"" + TextFlowPropertyKeys.Password.Key + "\" \r\n" +
                             " AND te.Value != \"\"\r\n" +
                             " AND te.Value IS NOT NULL";
            return query;
        }

        private static string BuildTokenizedRevisionQuery(BuildingBlockEnum type)
        {
            // The inner select finds, per revision, the blocks of this type whose input type is
            // Password; the outer part then takes those blocks' tokenized text values from the
            // same revision.
            var query = $@"SELECT te.Id,te.Value 
FROM FlowPropertyRevision as fp JOIN LTextEntityRevision as te ON te.EntityId = fp.ValueId AND te.RevisionHistoryId = fp.RevisionHistoryId
JOIN 
(SELECT fp.ParentBuildingBlockId as bbId, fp.RevisionHistoryId as rId FROM FlowPropertyRevision as fp JOIN LTextEntityRevision as te
            ON te.EntityId = fp.ValueId AND te.RevisionHistoryId = fp.RevisionHistoryId
            WHERE fp.Key = ""{DictionaryFlowPropertyKeys.InputType.Key}""
            AND te.Value = ""{TextFlowPropertyKeys.Password.Key}""
            AND fp.ParentBuildingBlockId in ({string.Format(getBBsQueryFormat, (int)type)})) as blocks
ON blocks.rId = fp.RevisionHistoryId 
            WHERE 
blocks.bbId = fp.ParentBuildingBlockId
AND fp.Key = ""{TokenizedTextFlowPropertyKeys.TokenizedText.Key}""
 AND te.Value != """"
 AND te.Value IS NOT NULL";
            return query;
        }

        public LTextEntityRevision[] GetRevisionLValues(IRevisionHistoryDBSession session, string query)
        {
            var value = session.Query.Get<LTextEntityRevision>(session.Connection, query);
            return value.ToArray();
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version => 9;

        public bool IsExecuteVacuum => false;
    }
}
