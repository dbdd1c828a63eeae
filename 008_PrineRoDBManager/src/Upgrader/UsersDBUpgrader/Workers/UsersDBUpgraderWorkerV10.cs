using System;
using System.Data.SQLite;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.Entities.Users;
using PrineRo.Base.DB;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.UsersDBUpgrader.Workers
{
    public class UsersDBUpgraderWorkerV10 : IDbUpgrader
    {
        /// <summary>
        /// Rebuilds User without DateLastActive, moving that value into UserActivityInfo keyed by
        /// the user's own Id.
        /// </summary>
        public string UpgradeQuery()
        {
            // Both copies must read User_old before it is dropped; moving DROP TABLE earlier would
            // lose the activity data.
            return @"
CREATE TABLE ActiveDirectoryGroupRole (
	Id					 uniqueidentifier NOT NULL  ,
	Role				 integer   ,
	DateCreation         datetimeoffset   ,
	DateModify           datetimeoffset   ,
	IsDeleted            boolean NOT NULL ,
	CONSTRAINT Pk_ActiveDirectoryGroupRole PRIMARY KEY ( Id )
);

CREATE TABLE ActiveDirectoryUserRole (
	Id					 uniqueidentifier NOT NULL  ,
	Role				 integer   ,
	DateCreation         datetimeoffset   ,
	DateModify           datetimeoffset   ,
	IsDeleted            boolean NOT NULL ,
	CONSTRAINT Pk_ActiveDirectoryUserRole PRIMARY KEY ( Id )
);
CREATE TABLE UserActivityInfo (
	Id				     uniqueidentifier NOT NULL,
    UserId				 uniqueidentifier NOT NULL,
	DateLastActive	     datetimeoffset,
	CONSTRAINT Pk_DBUserActivityInfo PRIMARY KEY ( Id )
);
CREATE INDEX idx_UserActivityInfo_UserId ON UserActivityInfo ( UserId );

ALTER TABLE ""User"" RENAME TO User_old;
CREATE TABLE ""User"" (
    Id uniqueidentifier NOT NULL,
    Pass				nvarchar(2000),
    PassHash			uniqueidentifier,
    SessionId			uniqueidentifier,
    ""Role""			integer,
    Title				nvarchar(100),
    Description			nvarchar(1000),
    DateCreation		datetimeoffset,
    DateModify			datetimeoffset,
    IsDeleted			boolean NOT NULL,
    IsDefault			boolean NOT NULL,
    CONSTRAINT Pk_DBUser PRIMARY KEY(Id )
);
INSERT INTO ""User"" (Id, Pass, PassHash, SessionId, ""Role"", Title, Description, DateCreation, DateModify, IsDeleted, IsDefault)
    SELECT Id, Pass, PassHash, SessionId, ""Role"", Title, Description, DateCreation, DateModify, IsDeleted, IsDefault
    FROM User_old;

INSERT INTO UserActivityInfo (Id, UserId, DateLastActive)
    SELECT Id, Id, DateLastActive
    FROM User_old;

DROP TABLE User_old;

";
        }

        /// <summary>
        /// No spreadsheet changes for this version.
        /// </summary>
        public void UpgradeExcel(ExcelPackage excel)
        {
            
        }

        public int Version
        {
            get { return 10; }
        }

        public bool IsExecuteVacuum
        {
            get
            {
                return false;
            }
        }
    }
}
