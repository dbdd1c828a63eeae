using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.RevisionHistoryDBUpgrader.Workers
{
    /// <summary>
    /// Revision-history schema step 5: removes duplicate image collection revisions that share
    /// EntityId and TimeStamp, keeping only the highest Version.
    /// </summary>
    internal class RevisionHistoryDBUpgraderWorkerV5 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            // Duplicate Ids are collected into a temp table first, so the same set drives the
            // deletion of both the revisions and their items. For an entity with versions 1, 2 and
            // 3 at one timestamp, versions 1 and 2 are deleted. Rows with a NULL TimeStamp never
            // match the join, so they stay.
            return
            " \r\n" +
            "            CREATE TEMPORARY TABLE TT_FILTER_ImageCollectionRevision (\tId uniqueidentifier NOT NULL);\r\n" +
            "\r\n" +
            "\t        INSERT INTO TT_FILTER_ImageCollectionRevision  \r\n" +
            "            SELECT t1.Id FROM ImageCollectionRevision t1 \r\n" +
            "            JOIN ( SELECT EntityId, TimeStamp, MAX(Version) as Version FROM ImageCollectionRevision\r\n" +
            "                   GROUP BY  EntityId, TimeStamp HAVING Count(TimeStamp)>1 ) AS t2 \r\n" +
            "            ON t1.EntityId = t2.EntityId AND t1.TimeStamp = t2.TimeStamp AND t1.Version< t2.Version;\r\n" +
            "\r\n" +
            "\r\n" +
            "            DELETE FROM ImageCollectionRevision where Id in (SELECT Id FROM TT_FILTER_ImageCollectionRevision);\r\n" +
            "\r\n" +
            "            DELETE FROM ImageCollectionItemRevision where RevisionHistoryId in (SELECT Id FROM TT_FILTER_ImageCollectionRevision);\r\n" +
            "\r\n" +
            "\r\n" +
            "            DROP TABLE TT_FILTER_ImageCollectionRevision;\r\n" +
            "            ";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version => 5;

        public bool IsExecuteVacuum => false;
    }
}
