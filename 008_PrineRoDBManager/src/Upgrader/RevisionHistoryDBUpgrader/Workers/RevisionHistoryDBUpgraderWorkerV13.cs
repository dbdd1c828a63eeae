using System;
using System.Data.SQLite;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.RevisionHistoryDBUpgrader.Workers
{
    class RevisionHistoryDBUpgraderWorkerV13 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            // NOT NULL needs a default when adding a column, so the all-zero Guid is used until
            // the updates below fill it.
            return @"ALTER TABLE FlowInfoRevision ADD FlowchartRevisionId  uniqueidentifier NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000';
                     ALTER TABLE SubFlowRevision ADD FlowchartRevisionId  uniqueidentifier NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000';
                     CREATE INDEX idx_FlowInfoRevision_FlowchartRevisionId ON FlowInfoRevision ( FlowchartRevisionId );
                     CREATE INDEX idx_SubFlowRevision_FlowchartRevisionId ON SubFlowRevision ( FlowchartRevisionId );

                     UPDATE FlowInfoRevision
                     SET FlowchartRevisionId=ifnull((SELECT FlowchartRevision.Id
	 		 				                                FROM FlowchartRevision
	 						                                WHERE FlowInfoRevision.Version=FlowchartRevision.Version
		 					                                AND FlowInfoRevision.TimeStamp=FlowchartRevision.TimeStamp
		 					                                AND FlowInfoRevision.FlowchartId=FlowchartRevision.EntityId), 
                                                    '00000000-0000-0000-0000-000000000000');
						                     
                     UPDATE SubFlowRevision
                     SET FlowchartRevisionId=ifnull((SELECT FlowchartRevision.Id
						                                FROM FlowchartRevision
						                                WHERE SubFlowRevision.Version=FlowchartRevision.Version
						                                AND SubFlowRevision.TimeStamp=FlowchartRevision.TimeStamp
						                                AND SubFlowRevision.FlowchartId=FlowchartRevision.EntityId),
                                                    '00000000-0000-0000-0000-000000000000');

                    UPDATE LTextEntityRevision SET Value = 'OCR 2.0'
                    WHERE Value = 'Default (new)';";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version
        {
            get { return 13; }
        }

        public bool IsExecuteVacuum
        {
            get { return false; }
        }
    }
}
