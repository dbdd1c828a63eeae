using System;
using System.Data.SQLite;
using PrineRo.DB.Manager.Upgrader.Abstractions;

namespace PrineRo.DB.Manager.Upgrader.UsersDBUpgrader.Workers
{
    public class UsersDBUpgraderWorkerV13 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            // Only adds a new table; existing data is untouched.
            return @"
 CREATE TABLE ADUserShortInfo (
	Id				     uniqueidentifier NOT NULL  ,
	Name                text   ,
	FullName			text   ,
	CONSTRAINT Pk_ADUserShortInfo PRIMARY KEY ( Id )
 );
            ";
        }

        /// <summary>
        /// No spreadsheet changes for this version.
        /// </summary>
        public void UpgradeExcel(OfficeOpenXml.ExcelPackage excel)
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
