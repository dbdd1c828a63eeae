-- TABLES : Audit --

CREATE TABLE DBUpdate (
	Id	uniqueidentifier NOT NULL,
	DBVersion	integer,
	Date	text,
	Comment	text,
	CONSTRAINT Pk_DBUpdate PRIMARY KEY (Id)
);

CREATE TABLE AuditLogItem (
	Id	uniqueidentifier NOT NULL,
	AuditEventType	integer,
	Timestamp	integer,
	AssetId	uniqueidentifier,
	Asset	text,
	AuditorType	integer,
	EditorId	uniqueidentifier,
	EditorIP	text,
	EditorHost	text,
	Details	text,
	ScheduleFlowId	uniqueidentifier,
	ScheduleEnvironmentId	uniqueidentifier,
	CONSTRAINT Pk_AuditLogItem PRIMARY KEY (Id)
);

CREATE TABLE EnvironmentUsageInfo (
	Id	uniqueidentifier NOT NULL,
	EnvironmentId	uniqueidentifier,
	ScheduleId	uniqueidentifier,
	UserId	uniqueidentifier,
	UsageType	integer,
	DateUsage	datetimeoffset,
	CONSTRAINT Pk_EnvironmentUsageInfo PRIMARY KEY (Id)
);
