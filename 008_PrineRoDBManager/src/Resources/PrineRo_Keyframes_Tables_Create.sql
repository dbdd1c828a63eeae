-- TABLES : Keyframes --

CREATE TABLE DBUpdate (
	Id	uniqueidentifier NOT NULL,
	DBVersion	integer,
	Date	text,
	Comment	text,
	CONSTRAINT Pk_DBUpdate PRIMARY KEY (Id)
);

CREATE TABLE AutomationRunItemKeyframe (
	Id	uniqueidentifier NOT NULL,
	AutomationRunItemId	uniqueidentifier,
	Timestamp	datetimeoffset,
	UsingMetadataTypes	integer,
	Elapsed	text,
	Level	integer,
	Status	integer,
	"Order"	integer,
	BlockId	uniqueidentifier,
	ParentBlockId	uniqueidentifier,
	LogMessage	text,
	BlockTitle	text,
	CONSTRAINT Pk_AutomationRunItemKeyframe PRIMARY KEY (Id)
);

CREATE TABLE PointKeyframeMetaData (
	Id	uniqueidentifier NOT NULL,
	AutomationRunItemKeyframeId	uniqueidentifier,
	X	real,
	Y	real,
	Type	integer,
	CONSTRAINT Pk_PointKeyframeMetaData PRIMARY KEY (Id),
	FOREIGN KEY (AutomationRunItemKeyframeId) REFERENCES AutomationRunItemKeyframe (Id) ON DELETE CASCADE
);

CREATE TABLE RectKeyframeMetaData (
	Id	uniqueidentifier NOT NULL,
	AutomationRunItemKeyframeId	uniqueidentifier,
	X	real,
	Y	real,
	Width	real,
	Height	real,
	MetaDataType	integer,
	CONSTRAINT Pk_RectKeyframeMetaData PRIMARY KEY (Id),
	FOREIGN KEY (AutomationRunItemKeyframeId) REFERENCES AutomationRunItemKeyframe (Id) ON DELETE CASCADE
);

CREATE TABLE ScreenshotAutomationRunItemKeyframe (
	Id	uniqueidentifier NOT NULL,
	ScreenshotId	uniqueidentifier,
	Thumbnail	blob,
	CONSTRAINT Pk_ScreenshotAutomationRunItemKeyframe PRIMARY KEY (Id),
	FOREIGN KEY (Id) REFERENCES AutomationRunItemKeyframe (Id) ON DELETE CASCADE
);
