using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.AutomationRunDBUpgrader.Workers
{
    /// <summary>
    /// Moves keyframes and their screenshot and metadata tables from the run database into the
    /// keyframe database, then drops them here.
    /// </summary>
    internal class AutomationRunDBUpgraderWorkerV3 : IDbUpgrader
    {
        private readonly string keyframeDBPath;

        public AutomationRunDBUpgraderWorkerV3(UpgraderV3Variables variables)
        {
            keyframeDBPath = variables.KeyframeDBPath;
        }

        public string UpgradeQuery()
        {
            // Foreign keys are switched off so tables can be dropped in any order; single quotes
            // in the path are doubled for the ATTACH string.
            return $@"
PRAGMA foreign_keys = 0;
PRAGMA cache_size=-1500000;

ATTACH DATABASE '{keyframeDBPath.Replace("'", "''")}' AS keyframesDB;

INSERT INTO keyframesDB.AutomationRunItemKeyframe
	SELECT Id, AutomationRunItemId, Timestamp, 3, Elapsed, Level, Status, ""Order"", BlockId, ParentBlockId, LogMessage, '' FROM AutomationRunItemKeyframe;

INSERT INTO keyframesDB.ScreenshotAutomationRunItemKeyframe
	SELECT * FROM ScreenshotAutomationRunItemKeyframe;

INSERT INTO keyframesDB.PointKeyframeMetaData
	SELECT * FROM PointKeyframeMetaData;

INSERT INTO keyframesDB.RectKeyframeMetaData
	SELECT * FROM RectKeyframeMetaData;

DROP TABLE AutomationRunItemKeyframe;
DROP TABLE ScreenshotAutomationRunItemKeyframe;
DROP TABLE PointKeyframeMetaData;
DROP TABLE RectKeyframeMetaData;
DROP TABLE RunItemFlowchart;
";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {

        }

        public int Version => 3;
        /// <summary>
        /// Vacuum reclaims the space left by the dropped tables.
        /// </summary>
        public bool IsExecuteVacuum => true;

        internal class UpgraderV3Variables
        {
            public UpgraderV3Variables(string keyframeDbPath)
            {
                KeyframeDBPath = keyframeDbPath;
            }

            internal string KeyframeDBPath { get; }
        }
    }
}
