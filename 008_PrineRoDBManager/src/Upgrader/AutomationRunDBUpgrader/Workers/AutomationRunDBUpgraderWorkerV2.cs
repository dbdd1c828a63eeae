using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.AutomationRunDBUpgrader.Workers
{
    /// <summary>
    /// Adds a table that maps each original block to its run time block and parent for a run item,
    /// indexed by run item for lookups.
    /// </summary>
    internal class AutomationRunDBUpgraderWorkerV2 : IDbUpgrader
    {
        //Extra table that indexes blockId and runTimeBlockId
        public string UpgradeQuery()
        {
            // The primary key constraint reuses the keyframe table's key name; renaming it matters
            // if that name is referenced elsewhere.
            return @"CREATE TABLE BuildingBlockRunTimeEntity ( 
	                        Id                  uniqueidentifier NOT NULL  ,
	                        AutomationRunItemId uniqueidentifier NOT NULL  ,
                            OriginalBlockId uniqueidentifier NOT NULL  ,
                            RunTimeBlockId uniqueidentifier NOT NULL  ,
	                        RunTimeParentBlockId       uniqueidentifier,

	                        CONSTRAINT PK_AutomationRunItemKeyframe PRIMARY KEY ( Id ),
	                        FOREIGN KEY ( AutomationRunItemId ) REFERENCES AutomationRunItem( Id )

                            );
                            CREATE INDEX idx_BuildingBlockRunTimeEntity_AutomationRunItemId ON BuildingBlockRunTimeEntity ( AutomationRunItemId );
                            ";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version => 2;
        public bool IsExecuteVacuum => false;
    }
}
