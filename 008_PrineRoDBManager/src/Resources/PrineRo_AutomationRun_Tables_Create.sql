-- TABLES : AutomationRun --

CREATE TABLE DBUpdate (
	Id	uniqueidentifier NOT NULL,
	DBVersion	integer,
	Date	text,
	Comment	text,
	CONSTRAINT Pk_DBUpdate PRIMARY KEY (Id)
);

CREATE TABLE AutomationRun (
	Id	uniqueidentifier NOT NULL,
	ScheduleId	uniqueidentifier,
	CreatedAt	datetimeoffset,
	RunType	integer,
	CONSTRAINT Pk_AutomationRun PRIMARY KEY (Id)
);

CREATE TABLE AutomationRunItem (
	Id	uniqueidentifier NOT NULL,
	AutomationRunId	uniqueidentifier,
	FlowId	uniqueidentifier,
	Timestamp	integer,
	EnvironmentId	uniqueidentifier,
	Status	integer,
	Elapsed	text,
	FirstFrameTimeStamp	datetimeoffset,
	ResolutionWidth	integer,
	ResolutionHeight	integer,
	CONSTRAINT Pk_AutomationRunItem PRIMARY KEY (Id)
);

CREATE TABLE BuildingBlockRunTimeEntity (
	Id	uniqueidentifier NOT NULL,
	AutomationRunItemId	uniqueidentifier,
	OriginalBlockId	uniqueidentifier,
	RunTimeBlockId	uniqueidentifier,
	RunTimeParentBlockId	uniqueidentifier,
	CONSTRAINT Pk_BuildingBlockRunTimeEntity PRIMARY KEY (Id)
);
