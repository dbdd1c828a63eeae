using System;
using System.Data.SQLite;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.UnitsOfWork;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.RevisionHistoryDBUpgrader.Workers
{
    class RevisionHistoryDBUpgraderWorkerV14 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            // Runs after V13 and only touches rows it left unmatched, linking each to the latest
            // flowchart revision at or before its timestamp.
            return @"UPDATE FlowInfoRevision
	                     SET FlowchartRevisionId=ifnull(
			                    (SELECT Id
				                    FROM FlowchartRevision
				                    WHERE FlowInfoRevision.FlowchartId=FlowchartRevision.EntityId
				                    AND FlowchartRevision.TimeStamp<=FlowInfoRevision.TimeStamp
				                    ORDER BY FlowchartRevision.TimeStamp DESC LIMIT 1),
			                    '00000000-0000-0000-0000-000000000000')
	                      WHERE FlowchartRevisionId='00000000-0000-0000-0000-000000000000';

                      UPDATE SubFlowRevision
	                     SET FlowchartRevisionId=ifnull(
			                    (SELECT Id
				                    FROM FlowchartRevision
				                    WHERE SubFlowRevision.FlowchartId=FlowchartRevision.EntityId
				                    AND FlowchartRevision.TimeStamp<=SubFlowRevision.TimeStamp
				                    ORDER BY FlowchartRevision.TimeStamp DESC LIMIT 1),
			                    '00000000-0000-0000-0000-000000000000')
	                      WHERE FlowchartRevisionId='00000000-0000-0000-0000-000000000000';
";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version
        {
            get { return 14; }
        }

        public bool IsExecuteVacuum
        {
            get { return false; }
        }
    }
}
