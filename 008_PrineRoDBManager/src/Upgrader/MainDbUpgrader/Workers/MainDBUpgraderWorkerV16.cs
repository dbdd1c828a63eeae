using System;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers
{
    /// <summary>
    /// Adds a table that extends EnvironmentInfo one to one: its Id is both primary key and a
    /// foreign key to EnvironmentInfo.
    /// </summary>
    public class MainDBUpgraderWorkerV16 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            return @"CREATE TABLE [EnvironmentGridlastic]
                    (
                       [Id] UNIQUEIDENTIFIER NOT NULL,
                       [IsDeleted] BOOLEAN NOT NULL,
                       [UserName] NVARCHAR(500),
                       [AccessKey] NVARCHAR(50),
                       [HostName] NVARCHAR(50),
                       [Port] INTEGER,
                       [OSType] INTEGER,
                       [OS] NVARCHAR(50),
                       [OSVersion] NVARCHAR(10),
                       [UserProfile] NVARCHAR(500),
                       [Browser] INTEGER,
                       [BrowserVersion] NVARCHAR(10),
                       [DisplayWidth] INTEGER,
                       [DisplayHeight] INTEGER,
                       [MobileDevice] NVARCHAR(500),
                       [MobileDeviceOrientation] INTEGER,
                       [PixelRatio] REAL,
                       [UserAgent] NVARCHAR(255),
                       CONSTRAINT PK_EnvironmentGridlastic PRIMARY KEY (Id),
                       FOREIGN KEY (Id) REFERENCES [EnvironmentInfo] (Id)
                    );";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version => 16;

        public bool IsExecuteVacuum => false;
    }
}
