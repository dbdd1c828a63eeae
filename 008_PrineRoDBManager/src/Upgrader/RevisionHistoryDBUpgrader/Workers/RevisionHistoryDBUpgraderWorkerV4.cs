using System;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.RevisionHistoryDBUpgrader.Workers
{
    /// <summary>
    /// Revision-history schema step 4: adds lookup indexes, copies click positions and inspected
    /// widths from the main database, remaps desktop pattern method codes, and lifts old revision
    /// timestamps to the migration finish time.
    /// </summary>
    internal class RevisionHistoryDBUpgraderWorkerV4 : IDbUpgrader
    {
        /// <summary>
        /// Carries the inputs this step needs from outside the revision database, so they can be
        /// supplied at construction.
        /// </summary>
        internal class RevisionUpgraderV4Variables
        {
            public RevisionUpgraderV4Variables(
                string mainDbPath,
                long migrationFinishedTimeStamp)
            {
                MainDbPath = mainDbPath;
                MigrationFinishedTimeStamp = migrationFinishedTimeStamp;
            }

            internal string MainDbPath { get; }
            internal long MigrationFinishedTimeStamp { get; }
        }

        private readonly string mainDbPath;
        private readonly long migrationFinishedTimeStamp;

        /// <summary>
        /// Copies the values out so the query can be built later without keeping the variables
        /// object.
        /// </summary>
        public RevisionHistoryDBUpgraderWorkerV4(RevisionUpgraderV4Variables variables)
        {
            mainDbPath = variables.MainDbPath;
            migrationFinishedTimeStamp = variables.MigrationFinishedTimeStamp;
        }

        public string UpgradeQuery()
        {
            // Single quotes are doubled because the path is placed inside a quoted SQL string
            // literal in the ATTACH statement; a null path yields an empty literal.
            var escapedMainDbPath = mainDbPath?.Replace("'", "''");
            // The temporary index on LDesktopElementRevision.Value only serves the first UPDATE's
            // lookup and is dropped once the copies are done. The WHERE EXISTS guards keep rows
            // without a match in mainDB unchanged instead of setting them to NULL. The second
            // UPDATE runs after the first, so for rows whose EntityId matches
            // LDesktopElementEntity its click position replaces the one taken from
            // DesktopElementInfo. The method remap only touches revision groups whose largest
            // Method is below 36, so groups already holding any code of 36 or more are skipped;
            // the (NULL, NULL) row maps a NULL method to NULL, and any other code missing from the
            // map also becomes NULL. Every listed revision table then has timestamps earlier than
            // the migration finish time raised to that value, so older rows never sort before it.
            return $@"
{"PRAGMA cache_size=-1000000;"}

 CREATE INDEX idx_BuildingBlockRevision_RevisionHistoryId ON BuildingBlockRevision ( RevisionHistoryId );
 CREATE INDEX idx_BuildingBlockRevision_EntityId ON BuildingBlockRevision ( EntityId );
 CREATE INDEX idx_FlowPropertyRevision_RevisionHistoryId ON FlowPropertyRevision ( RevisionHistoryId );
 CREATE INDEX idx_FlowPropertyRevision_EntityId ON FlowPropertyRevision ( EntityId );
 CREATE INDEX idx_ConnectedPropertyRevision_RevisionHistoryId ON ConnectedPropertyRevision ( RevisionHistoryId );
 CREATE INDEX idx_ConnectedPropertyRevision_EntityId ON ConnectedPropertyRevision ( EntityId );
 CREATE INDEX idx_LBooleanRevision_RevisionHistoryId ON LBooleanRevision ( RevisionHistoryId );
 CREATE INDEX idx_LBooleanRevision_EntityId ON LBooleanRevision ( EntityId );
 CREATE INDEX idx_LNumberRevision_RevisionHistoryId ON LNumberRevision ( RevisionHistoryId );
 CREATE INDEX idx_LNumberRevision_EntityId ON LNumberRevision ( EntityId );
 CREATE INDEX idx_LDateRevision_RevisionHistoryId ON LDateRevision ( RevisionHistoryId );
 CREATE INDEX idx_LDateRevision_EntityId ON LDateRevision ( EntityId );
 CREATE INDEX idx_LDateTimeRevision_RevisionHistoryId ON LDateTimeRevision ( RevisionHistoryId );
 CREATE INDEX idx_LDateTimeRevision_EntityId ON LDateTimeRevision ( EntityId );
 CREATE INDEX idx_LTextEntityRevision_RevisionHistoryId ON LTextEntityRevision ( RevisionHistoryId );
 CREATE INDEX idx_LTextEntityRevision_EntityId ON LTextEntityRevision ( EntityId );
 CREATE INDEX idx_LPositionRevision_RevisionHistoryId ON LPositionRevision ( RevisionHistoryId );
 CREATE INDEX idx_LPositionRevision_EntityId ON LPositionRevision ( EntityId );
 CREATE INDEX idx_LAreaRevision_RevisionHistoryId ON LAreaRevision ( RevisionHistoryId );
 CREATE INDEX idx_LAreaRevision_EntityId ON LAreaRevision ( EntityId );
 CREATE INDEX idx_LTimeRevision_RevisionHistoryId ON LTimeRevision ( RevisionHistoryId );
 CREATE INDEX idx_LTimeRevision_EntityId ON LTimeRevision ( EntityId );
 CREATE INDEX idx_LFileRevision_RevisionHistoryId ON LFileRevision ( RevisionHistoryId );
 CREATE INDEX idx_LFileRevision_EntityId ON LFileRevision ( EntityId );
 CREATE INDEX idx_LImageCollectionRevision_RevisionHistoryId ON LImageCollectionRevision ( RevisionHistoryId );
 CREATE INDEX idx_LImageCollectionRevision_EntityId ON LImageCollectionRevision ( EntityId );
 CREATE INDEX idx_LImageRevision_RevisionHistoryId ON LImageRevision ( RevisionHistoryId );
 CREATE INDEX idx_LImageRevision_EntityId ON LImageRevision ( EntityId );
 CREATE INDEX idx_LImageCollectionItemRevision_RevisionHistoryId ON LImageCollectionItemRevision ( RevisionHistoryId );
 CREATE INDEX idx_LImageCollectionItemRevision_EntityId ON LImageCollectionItemRevision ( EntityId );
 CREATE INDEX idx_LDesktopElementRevision_RevisionHistoryId ON LDesktopElementRevision ( RevisionHistoryId );
 CREATE INDEX idx_LDesktopElementRevision_EntityId ON LDesktopElementRevision ( EntityId );
 CREATE INDEX idx_LWebElementRevision_RevisionHistoryId ON LWebElementRevision ( RevisionHistoryId );
 CREATE INDEX idx_LWebElementRevision_EntityId ON LWebElementRevision ( EntityId );
 CREATE INDEX idx_LCodeCSharpRevision_RevisionHistoryId ON LCodeCSharpRevision ( RevisionHistoryId );
 CREATE INDEX idx_LCodeCSharpRevision_EntityId ON LCodeCSharpRevision ( EntityId );
 CREATE INDEX idx_AssemblyReferenceRevision_RevisionHistoryId ON AssemblyReferenceRevision ( RevisionHistoryId );
 CREATE INDEX idx_AssemblyReferenceRevision_EntityId ON AssemblyReferenceRevision ( EntityId );

 CREATE INDEX idx_InteractiveImageRevision_EntityId ON InteractiveImageRevision ( EntityId );
 CREATE INDEX idx_InteractiveImageRevision_TimeStamp ON InteractiveImageRevision ( ""TimeStamp"" );

 CREATE INDEX idx_WebElementRevision_EntityId ON WebElementRevision ( EntityId );
 CREATE INDEX idx_WebElementRevision_TimeStamp ON WebElementRevision ( ""TimeStamp"" );

 CREATE INDEX idx_WebFieldRevision_RevisionHistoryId ON WebFieldRevision ( RevisionHistoryId );
 CREATE INDEX idx_WebFieldRevision_EntityId ON WebFieldRevision ( EntityId );
   
 CREATE INDEX idx_DesktopElementRevision_UserId ON DesktopElementRevision ( UserId );
 CREATE INDEX idx_DesktopElementRevision_TimeStamp ON DesktopElementRevision ( ""TimeStamp"" );

 CREATE INDEX idx_DesktopFieldRevision_RevisionHistoryId ON DesktopFieldRevision ( RevisionHistoryId );
 CREATE INDEX idx_DesktopFieldRevision_EntityId ON DesktopFieldRevision ( EntityId );

 CREATE INDEX idx_DesktopPatternMethodRevision_RevisionHistoryId ON DesktopPatternMethodRevision ( RevisionHistoryId );
 CREATE INDEX idx_DesktopPatternMethodRevision_EntityId ON DesktopPatternMethodRevision ( EntityId );
 
 CREATE INDEX idx_DataFileRevision_EntityId ON DataFileRevision ( EntityId );
 CREATE INDEX idx_DataFileRevision_TimeStamp ON DataFileRevision ( ""TimeStamp"" );

 CREATE INDEX idx_ImageCollectionRevision_EntityId ON ImageCollectionRevision ( EntityId );
 CREATE INDEX idx_ImageCollectionRevision_TimeStamp ON ImageCollectionRevision ( ""TimeStamp"" );

 CREATE INDEX idx_ImageCollectionItemRevision_RevisionHistoryId ON ImageCollectionItemRevision ( RevisionHistoryId );
 CREATE INDEX idx_ImageCollectionItemRevision_EntityId ON ImageCollectionItemRevision ( EntityId );


CREATE INDEX idx_LDesktopElementRevision_Value ON LDesktopElementRevision ( Value );

ATTACH DATABASE '{escapedMainDbPath}' AS mainDB;

UPDATE LDesktopElementRevision
	SET (ClickPositionX, ClickPositionY)=
    (SELECT desktop.ClickPointX, desktop.ClickPointY
        FROM mainDB.DesktopElementInfo desktop 
        WHERE desktop.Id=Value)
        WHERE EXISTS (
        	SELECT 1 FROM mainDB.DesktopElementInfo desktop 
        WHERE desktop.Id=Value);
        
UPDATE LDesktopElementRevision
	SET (ClickPositionX, ClickPositionY)=
    (SELECT lDesktop.ClickPositionX, lDesktop.ClickPositionY
        FROM mainDB.LDesktopElementEntity lDesktop
        WHERE lDesktop.Id=EntityId)
        WHERE EXISTS (
        	SELECT 1 FROM mainDB.LDesktopElementEntity lDesktop
        		WHERE lDesktop.Id=EntityId);

UPDATE DesktopElementRevision
	SET InspectedWidth=
    (SELECT desktop.InspectedWidth
        FROM mainDB.DesktopElementInfo desktop
        WHERE desktop.Id=EntityId)
        WHERE EXISTS (
        	SELECT 1 FROM mainDB.DesktopElementInfo desktop
            WHERE desktop.Id=EntityId);

DROP INDEX idx_LDesktopElementRevision_Value;

CREATE TEMP TABLE TT_PatternMessageMap (OldMethod int, NewMethod int);
INSERT INTO TT_PatternMessageMap VALUES
(NULL, NULL),
(0,310),
(1,410),
(2,360),
(3,361),
(4,362),
(5,271),
(6,281),
(7,282),
(8,320),
(9,321),
(10,340),
(11,341),
(12,342),
(13,343),
(14,350),
(15,420),
(16,421),
(17,422),
(18,431),
(19,440),
(20,441),
(21,900),
(22,901),
(23,902),
(24,1090),
(25,1100),
(26,1101),
(27,2),
(28,0),
(29,1),
(30,3),
(31,430),
(32,400),
(33,903),
(34,370),
(35,330);

Update DesktopPatternMethodRevision
SET Method = (Select tt.NewMethod FROM TT_PatternMessageMap as tt 
WHERE tt.OldMethod = Method)
where RevisionHistoryId in(
SELECT RevisionHistoryId FROM [DesktopPatternMethodRevision]  GROUP BY RevisionHistoryId HAVING MAX(Method)<36);

DROP TABLE TT_PatternMessageMap;

Update WebElementRevision
    SET TimeStamp = {migrationFinishedTimeStamp}
    WHERE TimeStamp < {migrationFinishedTimeStamp};
Update DataFileRevision
    SET TimeStamp = {migrationFinishedTimeStamp}
    WHERE TimeStamp < {migrationFinishedTimeStamp};
Update DesktopElementRevision
    SET TimeStamp = {migrationFinishedTimeStamp}
    WHERE TimeStamp < {migrationFinishedTimeStamp};
Update FlowchartRevision
    SET TimeStamp = {migrationFinishedTimeStamp}
    WHERE TimeStamp < {migrationFinishedTimeStamp};
Update ImageCollectionRevision
    SET TimeStamp = {migrationFinishedTimeStamp}
    WHERE TimeStamp < {migrationFinishedTimeStamp};
Update InteractiveImageRevision
    SET TimeStamp = {migrationFinishedTimeStamp}
    WHERE TimeStamp < {migrationFinishedTimeStamp};
Update FlowInfoRevision
    SET TimeStamp = {migrationFinishedTimeStamp}
    WHERE TimeStamp < {migrationFinishedTimeStamp};
Update SubFlowRevision
    SET TimeStamp = {migrationFinishedTimeStamp}
    WHERE TimeStamp < {migrationFinishedTimeStamp};
";
        }

        /// <summary>
        /// Nothing to correct in exported spreadsheets for this version.
        /// </summary>
        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version => 4;

        public bool IsExecuteVacuum => false;
    }
}
