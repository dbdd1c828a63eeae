-- TABLES : Revision history --

CREATE TABLE DBUpdate (
	Id	uniqueidentifier NOT NULL,
	DBVersion	integer,
	Date	text,
	Comment	text,
	CONSTRAINT Pk_DBUpdate PRIMARY KEY (Id)
);

CREATE TABLE AssemblyReferenceRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	LCodeId	uniqueidentifier,
	Value	text,
	CONSTRAINT Pk_AssemblyReferenceRevision PRIMARY KEY (Id)
);

CREATE TABLE BuildingBlockRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	FlowchartId	uniqueidentifier,
	Type	integer,
	Title	text,
	TemplateId	uniqueidentifier,
	XPosition	real,
	YPosition	real,
	Width	real,
	IsExpanded	boolean,
	CONSTRAINT Pk_BuildingBlockRevision PRIMARY KEY (Id)
);

CREATE TABLE ConnectedPropertyRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	InputFlowPropertyId	uniqueidentifier,
	OutputFlowPropertyId	uniqueidentifier,
	CONSTRAINT Pk_ConnectedPropertyRevision PRIMARY KEY (Id)
);

CREATE TABLE DataFileRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	Title	text,
	Description	text,
	Type	integer,
	RawId	uniqueidentifier,
	CONSTRAINT Pk_DataFileRevision PRIMARY KEY (Id)
);

CREATE TABLE DesktopElementRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	Title	text,
	Description	text,
	Type	integer,
	ClickPointX	real,
	ClickPointY	real,
	InspectedHight	real,
	InspectedWidth	real,
	HasImage	boolean,
	RawId	uniqueidentifier,
	DefaultMethod	integer,
	StrategyListSource	blob,
	CONSTRAINT Pk_DesktopElementRevision PRIMARY KEY (Id)
);

CREATE TABLE DesktopFieldRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	ElementId	uniqueidentifier,
	Title	text,
	DefaultValue	text,
	CONSTRAINT Pk_DesktopFieldRevision PRIMARY KEY (Id)
);

CREATE TABLE DesktopPatternMethodRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	ElementId	uniqueidentifier,
	Method	integer,
	CONSTRAINT Pk_DesktopPatternMethodRevision PRIMARY KEY (Id)
);

CREATE TABLE FlowchartRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	Type	integer,
	Hight	real,
	Width	real,
	XPosition	real,
	YPosition	real,
	ZoomFactor	real,
	CONSTRAINT Pk_FlowchartRevision PRIMARY KEY (Id)
);

CREATE TABLE FlowInfoRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	Title	text,
	Description	text,
	Type	integer,
	FlowchartId	uniqueidentifier,
	FlowchartRevisionId	uniqueidentifier,
	BlockCount	integer,
	TimeoutSeconds	integer,
	VideoRecording	integer,
	IsFailedUnlessPassed	boolean,
	LoggingLevel	integer,
	EnvironmentId	uniqueidentifier,
	CONSTRAINT Pk_FlowInfoRevision PRIMARY KEY (Id)
);

CREATE TABLE FlowPropertyRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	ParentBuildingBlockId	uniqueidentifier,
	ParentFlowPropertyId	uniqueidentifier,
	TemplateId	uniqueidentifier,
	Title	text,
	Type	integer,
	Key	text,
	LType	integer,
	ValueId	uniqueidentifier,
	SortOrder	integer,
	IsExpanded	boolean,
	CONSTRAINT Pk_FlowPropertyRevision PRIMARY KEY (Id)
);

CREATE TABLE ImageCollectionItemRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	CollectionId	uniqueidentifier,
	MetadataId	uniqueidentifier,
	CONSTRAINT Pk_ImageCollectionItemRevision PRIMARY KEY (Id)
);

CREATE TABLE ImageCollectionRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	Title	text,
	Description	text,
	Type	integer,
	CONSTRAINT Pk_ImageCollectionRevision PRIMARY KEY (Id)
);

CREATE TABLE InteractiveImageRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	Title	text,
	Description	text,
	Type	integer,
	ClickPointX	real,
	ClickPointY	real,
	HasImage	boolean,
	RawId	uniqueidentifier,
	CONSTRAINT Pk_InteractiveImageRevision PRIMARY KEY (Id)
);

CREATE TABLE LAreaRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	X	real,
	Y	real,
	Width	real,
	Height	real,
	CONSTRAINT Pk_LAreaRevision PRIMARY KEY (Id)
);

CREATE TABLE LBooleanRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	boolean,
	CONSTRAINT Pk_LBooleanRevision PRIMARY KEY (Id)
);

CREATE TABLE LCodeCSharpRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	text,
	CONSTRAINT Pk_LCodeCSharpRevision PRIMARY KEY (Id)
);

CREATE TABLE LDateRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	datetimeoffset,
	CONSTRAINT Pk_LDateRevision PRIMARY KEY (Id)
);

CREATE TABLE LDateTimeRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	datetimeoffset,
	CONSTRAINT Pk_LDateTimeRevision PRIMARY KEY (Id)
);

CREATE TABLE LDesktopElementRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	uniqueidentifier,
	ClickPositionX	real,
	ClickPositionY	real,
	CONSTRAINT Pk_LDesktopElementRevision PRIMARY KEY (Id)
);

CREATE TABLE LFileRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	uniqueidentifier,
	CONSTRAINT Pk_LFileRevision PRIMARY KEY (Id)
);

CREATE TABLE LImageCollectionItemRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	uniqueidentifier,
	CollectionId	uniqueidentifier,
	ClickPositionX	real,
	ClickPositionY	real,
	CONSTRAINT Pk_LImageCollectionItemRevision PRIMARY KEY (Id)
);

CREATE TABLE LImageCollectionRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	uniqueidentifier,
	CONSTRAINT Pk_LImageCollectionRevision PRIMARY KEY (Id)
);

CREATE TABLE LImageRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	uniqueidentifier,
	ClickPositionX	real,
	ClickPositionY	real,
	CONSTRAINT Pk_LImageRevision PRIMARY KEY (Id)
);

CREATE TABLE LNumberRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	real,
	CONSTRAINT Pk_LNumberRevision PRIMARY KEY (Id)
);

CREATE TABLE LPositionRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	X	real,
	Y	real,
	CONSTRAINT Pk_LPositionRevision PRIMARY KEY (Id)
);

CREATE TABLE LTextEntityRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	text,
	CONSTRAINT Pk_LTextEntityRevision PRIMARY KEY (Id)
);

CREATE TABLE LTimeRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	integer,
	CONSTRAINT Pk_LTimeRevision PRIMARY KEY (Id)
);

CREATE TABLE LWebElementRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	Value	uniqueidentifier,
	CONSTRAINT Pk_LWebElementRevision PRIMARY KEY (Id)
);

CREATE TABLE RevisionInfo (
	Id	uniqueidentifier NOT NULL,
	TimeStamp	integer,
	UserId	uniqueidentifier,
	Comment	text,
	IsPreview	boolean,
	CONSTRAINT Pk_RevisionInfo PRIMARY KEY (Id)
);

CREATE TABLE SubFlowRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	Title	text,
	Description	text,
	Type	integer,
	FlowchartId	uniqueidentifier,
	FlowchartRevisionId	uniqueidentifier,
	BlockCount	integer,
	CONSTRAINT Pk_SubFlowRevision PRIMARY KEY (Id)
);

CREATE TABLE WebElementRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	Title	text,
	Description	text,
	Type	integer,
	Uri	text,
	HasImage	boolean,
	RawId	uniqueidentifier,
	StrategyListSource	blob,
	CONSTRAINT Pk_WebElementRevision PRIMARY KEY (Id)
);

CREATE TABLE WebFieldRevision (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	EntityId	uniqueidentifier,
	Version	integer,
	TimeStamp	integer,
	RevisionInfoId	uniqueidentifier,
	UserId	uniqueidentifier,
	RevisionHistoryId	uniqueidentifier,
	ElementId	uniqueidentifier,
	Title	text,
	DefaultValue	text,
	CONSTRAINT Pk_WebFieldRevision PRIMARY KEY (Id)
);
