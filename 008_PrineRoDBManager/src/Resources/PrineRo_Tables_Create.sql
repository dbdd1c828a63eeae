-- TABLES : Main --

CREATE TABLE DBUpdate (
	Id	uniqueidentifier NOT NULL,
	DBVersion	integer,
	Date	text,
	Comment	text,
	CONSTRAINT Pk_DBUpdate PRIMARY KEY (Id)
);

CREATE TABLE AssemblyReferenceEntity (
	Id	uniqueidentifier NOT NULL,
	LCodeId	uniqueidentifier,
	Value	text,
	CONSTRAINT Pk_AssemblyReferenceEntity PRIMARY KEY (Id)
);

CREATE TABLE BuildingBlockInfo (
	Id	uniqueidentifier NOT NULL,
	FlowchartId	uniqueidentifier,
	Type	integer,
	Title	text,
	TemplateId	uniqueidentifier,
	XPosition	real,
	YPosition	real,
	Width	real,
	IsExpanded	boolean,
	CONSTRAINT Pk_BuildingBlockInfo PRIMARY KEY (Id)
);

CREATE TABLE CaseHierarchy (
	Id	uniqueidentifier NOT NULL,
	CONSTRAINT Pk_CaseHierarchy PRIMARY KEY (Id)
);

CREATE TABLE ConnectedPropertyInfo (
	Id	uniqueidentifier NOT NULL,
	InputFlowPropertyId	uniqueidentifier,
	OutputFlowPropertyId	uniqueidentifier,
	CONSTRAINT Pk_ConnectedPropertyInfo PRIMARY KEY (Id)
);

CREATE TABLE CustomBlockHierarchy (
	Id	uniqueidentifier NOT NULL,
	CONSTRAINT Pk_CustomBlockHierarchy PRIMARY KEY (Id)
);

CREATE TABLE DashboardHierarchyItem (
	Id	uniqueidentifier NOT NULL,
	ParentId	uniqueidentifier,
	MetadataId	uniqueidentifier,
	IsReferenced	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	CONSTRAINT Pk_DashboardHierarchyItem PRIMARY KEY (Id)
);

CREATE TABLE DashboardHierarchyItemMetadata (
	Id	uniqueidentifier NOT NULL,
	Title	text,
	Description	text,
	Type	integer,
	CONSTRAINT Pk_DashboardHierarchyItemMetadata PRIMARY KEY (Id)
);

CREATE TABLE DashboardHierarchyItemSortOrder (
	Id	uniqueidentifier NOT NULL,
	PreviousSiblingId	uniqueidentifier,
	CONSTRAINT Pk_DashboardHierarchyItemSortOrder PRIMARY KEY (Id)
);

CREATE TABLE DashboardWidgetSortOrder (
	Id	uniqueidentifier NOT NULL,
	PreviousSiblingId	uniqueidentifier,
	CONSTRAINT Pk_DashboardWidgetSortOrder PRIMARY KEY (Id)
);

CREATE TABLE DataFileInfo (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	RawId	uniqueidentifier,
	CONSTRAINT Pk_DataFileInfo PRIMARY KEY (Id)
);

CREATE TABLE DesktopDynamicFieldEntity (
	Id	uniqueidentifier NOT NULL,
	ElementId	uniqueidentifier,
	Title	text,
	DefaultValue	text,
	CONSTRAINT Pk_DesktopDynamicFieldEntity PRIMARY KEY (Id)
);

CREATE TABLE DesktopElementHierarchy (
	Id	uniqueidentifier NOT NULL,
	CONSTRAINT Pk_DesktopElementHierarchy PRIMARY KEY (Id)
);

CREATE TABLE DesktopElementInfo (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	SelectedStrategyId	uniqueidentifier,
	ClickPointX	real,
	ClickPointY	real,
	InspectedHight	real,
	InspectedWidth	real,
	HasImage	boolean,
	RawId	uniqueidentifier,
	DefaultMethod	integer,
	CONSTRAINT Pk_DesktopElementInfo PRIMARY KEY (Id)
);

CREATE TABLE DesktopElementPatternMethodEntity (
	Id	uniqueidentifier NOT NULL,
	ElementId	uniqueidentifier,
	Method	integer,
	CONSTRAINT Pk_DesktopElementPatternMethodEntity PRIMARY KEY (Id)
);

CREATE TABLE DesktopStrategyHolder (
	Id	uniqueidentifier NOT NULL,
	StrategySource	blob,
	ElementId	uniqueidentifier,
	ListIndex	integer,
	CONSTRAINT Pk_DesktopStrategyHolder PRIMARY KEY (Id)
);

CREATE TABLE EnvironmentAgent (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	HostName	text,
	Password	text,
	PasswordHash	uniqueidentifier,
	CONSTRAINT Pk_EnvironmentAgent PRIMARY KEY (Id)
);

CREATE TABLE EnvironmentBrowserStack (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	UserName	text,
	AccessKey	text,
	HostName	text,
	Port	integer,
	OSType	integer,
	OS	text,
	OSVersion	text,
	UserProfile	text,
	Browser	integer,
	BrowserVersion	text,
	DisplayWidth	integer,
	DisplayHeight	integer,
	MobileDevice	text,
	MobileDeviceOrientation	integer,
	PixelRatio	real,
	UserAgent	text,
	CONSTRAINT Pk_EnvironmentBrowserStack PRIMARY KEY (Id)
);

CREATE TABLE EnvironmentGrid (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	UserName	text,
	AccessKey	text,
	HostName	text,
	Port	integer,
	OSType	integer,
	OS	text,
	OSVersion	text,
	UserProfile	text,
	Browser	integer,
	BrowserVersion	text,
	DisplayWidth	integer,
	DisplayHeight	integer,
	MobileDevice	text,
	MobileDeviceOrientation	integer,
	PixelRatio	real,
	UserAgent	text,
	CONSTRAINT Pk_EnvironmentGrid PRIMARY KEY (Id)
);

CREATE TABLE EnvironmentGridlastic (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	UserName	text,
	AccessKey	text,
	HostName	text,
	Port	integer,
	OSType	integer,
	OS	text,
	OSVersion	text,
	UserProfile	text,
	Browser	integer,
	BrowserVersion	text,
	DisplayWidth	integer,
	DisplayHeight	integer,
	MobileDevice	text,
	MobileDeviceOrientation	integer,
	PixelRatio	real,
	UserAgent	text,
	CONSTRAINT Pk_EnvironmentGridlastic PRIMARY KEY (Id)
);

CREATE TABLE EnvironmentHierarchy (
	Id	uniqueidentifier NOT NULL,
	ParentId	uniqueidentifier,
	MetadataId	uniqueidentifier,
	IsReferenced	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	CONSTRAINT Pk_EnvironmentHierarchy PRIMARY KEY (Id)
);

CREATE TABLE EnvironmentHierarchyItemMetadata (
	Id	uniqueidentifier NOT NULL,
	Title	text,
	Description	text,
	Type	integer,
	ConnectionType	integer,
	CONSTRAINT Pk_EnvironmentHierarchyItemMetadata PRIMARY KEY (Id)
);

CREATE TABLE EnvironmentHierarchySortOrder (
	Id	uniqueidentifier NOT NULL,
	PreviousSiblingId	uniqueidentifier,
	CONSTRAINT Pk_EnvironmentHierarchySortOrder PRIMARY KEY (Id)
);

CREATE TABLE EnvironmentInfo (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	IsDisabled	boolean,
	CONSTRAINT Pk_EnvironmentInfo PRIMARY KEY (Id)
);

CREATE TABLE EnvironmentSauceLab (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	UserName	text,
	AccessKey	text,
	HostName	text,
	Port	integer,
	OSType	integer,
	OS	text,
	OSVersion	text,
	UserProfile	text,
	Browser	integer,
	BrowserVersion	text,
	DisplayWidth	integer,
	DisplayHeight	integer,
	MobileDevice	text,
	MobileDeviceOrientation	integer,
	PixelRatio	real,
	UserAgent	text,
	CONSTRAINT Pk_EnvironmentSauceLab PRIMARY KEY (Id)
);

CREATE TABLE Flowchart (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	Type	integer,
	Hight	real,
	Width	real,
	XPosition	real,
	YPosition	real,
	ZoomFactor	real,
	CONSTRAINT Pk_Flowchart PRIMARY KEY (Id)
);

CREATE TABLE FlowInfo (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	FlowchartId	uniqueidentifier,
	TimeoutSeconds	integer,
	VideoRecording	integer,
	IsFailedUnlessPassed	boolean,
	LoggingLevel	integer,
	EnvironmentId	uniqueidentifier,
	CONSTRAINT Pk_FlowInfo PRIMARY KEY (Id)
);

CREATE TABLE FlowPropertyInfo (
	Id	uniqueidentifier NOT NULL,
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
	CONSTRAINT Pk_FlowPropertyInfo PRIMARY KEY (Id)
);

CREATE TABLE FlowTreeHierarchyItem (
	Id	uniqueidentifier NOT NULL,
	ParentId	uniqueidentifier,
	MetadataId	uniqueidentifier,
	IsReferenced	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	CONSTRAINT Pk_FlowTreeHierarchyItem PRIMARY KEY (Id)
);

CREATE TABLE FlowTreeHierarchyItemSortOrder (
	Id	uniqueidentifier NOT NULL,
	PreviousSiblingId	uniqueidentifier,
	CONSTRAINT Pk_FlowTreeHierarchyItemSortOrder PRIMARY KEY (Id)
);

CREATE TABLE FlowTreeItemUsageInfo (
	Id	uniqueidentifier NOT NULL,
	CONSTRAINT Pk_FlowTreeItemUsageInfo PRIMARY KEY (Id)
);

CREATE TABLE HierarchyItemMetadata (
	Id	uniqueidentifier NOT NULL,
	Title	text,
	Description	text,
	Type	integer,
	CONSTRAINT Pk_HierarchyItemMetadata PRIMARY KEY (Id)
);

CREATE TABLE ImageCollectionInfo (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	CONSTRAINT Pk_ImageCollectionInfo PRIMARY KEY (Id)
);

CREATE TABLE ImageCollectionNestingItem (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	CollectionId	uniqueidentifier,
	MetadataId	uniqueidentifier,
	CONSTRAINT Pk_ImageCollectionNestingItem PRIMARY KEY (Id)
);

CREATE TABLE InteractiveImageInfo (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	ClickPointX	real,
	ClickPointY	real,
	HasImage	boolean,
	RawId	uniqueidentifier,
	CONSTRAINT Pk_InteractiveImageInfo PRIMARY KEY (Id)
);

CREATE TABLE LAreaEntity (
	Id	uniqueidentifier NOT NULL,
	X	real,
	Y	real,
	Width	real,
	Height	real,
	CONSTRAINT Pk_LAreaEntity PRIMARY KEY (Id)
);

CREATE TABLE LBooleanEntity (
	Id	uniqueidentifier NOT NULL,
	Value	boolean,
	CONSTRAINT Pk_LBooleanEntity PRIMARY KEY (Id)
);

CREATE TABLE LCodeCSharpEntity (
	Id	uniqueidentifier NOT NULL,
	Value	text,
	CONSTRAINT Pk_LCodeCSharpEntity PRIMARY KEY (Id)
);

CREATE TABLE LDateEntity (
	Id	uniqueidentifier NOT NULL,
	Value	datetimeoffset,
	CONSTRAINT Pk_LDateEntity PRIMARY KEY (Id)
);

CREATE TABLE LDateTimeEntity (
	Id	uniqueidentifier NOT NULL,
	Value	datetimeoffset,
	CONSTRAINT Pk_LDateTimeEntity PRIMARY KEY (Id)
);

CREATE TABLE LDesktopElementEntity (
	Id	uniqueidentifier NOT NULL,
	Value	uniqueidentifier,
	ClickPositionX	real,
	ClickPositionY	real,
	CONSTRAINT Pk_LDesktopElementEntity PRIMARY KEY (Id)
);

CREATE TABLE LFileEntity (
	Id	uniqueidentifier NOT NULL,
	Value	uniqueidentifier,
	CONSTRAINT Pk_LFileEntity PRIMARY KEY (Id)
);

CREATE TABLE LImageCollectionEntity (
	Id	uniqueidentifier NOT NULL,
	Value	uniqueidentifier,
	CONSTRAINT Pk_LImageCollectionEntity PRIMARY KEY (Id)
);

CREATE TABLE LImageCollectionItemEntity (
	Id	uniqueidentifier NOT NULL,
	Value	uniqueidentifier,
	CollectionId	uniqueidentifier,
	ClickPositionX	real,
	ClickPositionY	real,
	CONSTRAINT Pk_LImageCollectionItemEntity PRIMARY KEY (Id)
);

CREATE TABLE LImageEntity (
	Id	uniqueidentifier NOT NULL,
	Value	uniqueidentifier,
	ClickPositionX	real,
	ClickPositionY	real,
	CONSTRAINT Pk_LImageEntity PRIMARY KEY (Id)
);

CREATE TABLE LNumberEntity (
	Id	uniqueidentifier NOT NULL,
	Value	real,
	CONSTRAINT Pk_LNumberEntity PRIMARY KEY (Id)
);

CREATE TABLE LPositionEntity (
	Id	uniqueidentifier NOT NULL,
	X	real,
	Y	real,
	CONSTRAINT Pk_LPositionEntity PRIMARY KEY (Id)
);

CREATE TABLE LTextEntity (
	Id	uniqueidentifier NOT NULL,
	Value	text,
	CONSTRAINT Pk_LTextEntity PRIMARY KEY (Id)
);

CREATE TABLE LTimeEntity (
	Id	uniqueidentifier NOT NULL,
	Value	integer,
	CONSTRAINT Pk_LTimeEntity PRIMARY KEY (Id)
);

CREATE TABLE LWebElementEntity (
	Id	uniqueidentifier NOT NULL,
	Value	uniqueidentifier,
	CONSTRAINT Pk_LWebElementEntity PRIMARY KEY (Id)
);

CREATE TABLE PermanentVariable (
	Id	uniqueidentifier NOT NULL,
	Name	text,
	ValueType	integer,
	ValueId	uniqueidentifier,
	CONSTRAINT Pk_PermanentVariable PRIMARY KEY (Id)
);

CREATE TABLE ReportAssetFilter (
	Id	uniqueidentifier NOT NULL,
	AssetId	uniqueidentifier,
	HierarchyId	uniqueidentifier,
	CONSTRAINT Pk_ReportAssetFilter PRIMARY KEY (Id)
);

CREATE TABLE ReportCommonFilter (
	Id	uniqueidentifier NOT NULL,
	IsTimespan	boolean,
	TimespanRange	integer,
	CustomRangeFrom	datetimeoffset,
	CustomRangeTo	datetimeoffset,
	IsRuntime	boolean,
	RuntimeGreaterThan	text,
	RuntimeLowerThan	text,
	ResultStatus	integer,
	CONSTRAINT Pk_ReportCommonFilter PRIMARY KEY (Id)
);

CREATE TABLE ReportEnvironmentFilter (
	Id	uniqueidentifier NOT NULL,
	AssetId	uniqueidentifier,
	HierarchyId	uniqueidentifier,
	CONSTRAINT Pk_ReportEnvironmentFilter PRIMARY KEY (Id)
);

CREATE TABLE ReportFlowFilter (
	Id	uniqueidentifier NOT NULL,
	AssetId	uniqueidentifier,
	HierarchyId	uniqueidentifier,
	CONSTRAINT Pk_ReportFlowFilter PRIMARY KEY (Id)
);

CREATE TABLE ReportHierarchy (
	Id	uniqueidentifier NOT NULL,
	ParentId	uniqueidentifier,
	MetadataId	uniqueidentifier,
	IsReferenced	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	CONSTRAINT Pk_ReportHierarchy PRIMARY KEY (Id)
);

CREATE TABLE ReportHierarchyItemMetadata (
	Id	uniqueidentifier NOT NULL,
	Title	text,
	Description	text,
	Type	integer,
	CONSTRAINT Pk_ReportHierarchyItemMetadata PRIMARY KEY (Id)
);

CREATE TABLE ReportHierarchySortOrder (
	Id	uniqueidentifier NOT NULL,
	PreviousSiblingId	uniqueidentifier,
	CONSTRAINT Pk_ReportHierarchySortOrder PRIMARY KEY (Id)
);

CREATE TABLE ReportInfo (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	GroupBy	text,
	Hash	integer,
	CONSTRAINT Pk_ReportInfo PRIMARY KEY (Id)
);

CREATE TABLE ReportProjectsFilter (
	Id	uniqueidentifier NOT NULL,
	AssetId	uniqueidentifier,
	HierarchyId	uniqueidentifier,
	CONSTRAINT Pk_ReportProjectsFilter PRIMARY KEY (Id)
);

CREATE TABLE ReportSchedulesFilter (
	Id	uniqueidentifier NOT NULL,
	AssetId	uniqueidentifier,
	HierarchyId	uniqueidentifier,
	CONSTRAINT Pk_ReportSchedulesFilter PRIMARY KEY (Id)
);

CREATE TABLE ScheduleAction (
	Id	uniqueidentifier NOT NULL,
	ScheduleId	uniqueidentifier,
	Action	text,
	Condition	text,
	Quantity	integer,
	EmailTo	text,
	EmailSubject	text,
	EmailBody	text,
	HttpRequestUrl	text,
	HttpRequestHeaders	text,
	HttpRequestPost	text,
	PowershellScript	text,
	PowershellUser	text,
	PowershellPassword	text,
	AutomationRunFolder	text,
	CONSTRAINT Pk_ScheduleAction PRIMARY KEY (Id)
);

CREATE TABLE ScheduleEnvironment (
	Id	uniqueidentifier NOT NULL,
	AssetId	uniqueidentifier,
	HierarchyId	uniqueidentifier,
	CONSTRAINT Pk_ScheduleEnvironment PRIMARY KEY (Id)
);

CREATE TABLE ScheduleFlow (
	Id	uniqueidentifier NOT NULL,
	AssetId	uniqueidentifier,
	HierarchyId	uniqueidentifier,
	CONSTRAINT Pk_ScheduleFlow PRIMARY KEY (Id)
);

CREATE TABLE ScheduleHierarchy (
	Id	uniqueidentifier NOT NULL,
	ParentId	uniqueidentifier,
	MetadataId	uniqueidentifier,
	IsReferenced	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	CONSTRAINT Pk_ScheduleHierarchy PRIMARY KEY (Id)
);

CREATE TABLE ScheduleHierarchyItemMetadata (
	Id	uniqueidentifier NOT NULL,
	Title	text,
	Description	text,
	Type	integer,
	CONSTRAINT Pk_ScheduleHierarchyItemMetadata PRIMARY KEY (Id)
);

CREATE TABLE ScheduleHierarchySortOrder (
	Id	uniqueidentifier NOT NULL,
	PreviousSiblingId	uniqueidentifier,
	CONSTRAINT Pk_ScheduleHierarchySortOrder PRIMARY KEY (Id)
);

CREATE TABLE ScheduleHistory (
	Id	uniqueidentifier NOT NULL,
	ScheduleId	uniqueidentifier,
	DateTime	datetimeoffset,
	Event	text,
	CONSTRAINT Pk_ScheduleHistory PRIMARY KEY (Id)
);

CREATE TABLE ScheduleInfo (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	IsEnabled	boolean,
	IsScheduled	boolean,
	LastRunTime	datetimeoffset,
	Repeat	integer,
	RepeatMinutes	real,
	DayOfWeek	integer,
	DailyWindowPeriodStart	text,
	DailyWindowPeriodEnd	text,
	EnvironmentParallelization	integer,
	IsStopAfterElapsedInterval	boolean,
	StopIntervalMinutes	real,
	CONSTRAINT Pk_ScheduleInfo PRIMARY KEY (Id)
);

CREATE TABLE ScheduleVariable (
	Id	uniqueidentifier NOT NULL,
	ScheduleId	uniqueidentifier,
	Name	text,
	Value	text,
	CONSTRAINT Pk_ScheduleVariable PRIMARY KEY (Id)
);

CREATE TABLE SubFlowInfo (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	FlowchartId	uniqueidentifier,
	CONSTRAINT Pk_SubFlowInfo PRIMARY KEY (Id)
);

CREATE TABLE WebDynamicFieldEntity (
	Id	uniqueidentifier NOT NULL,
	ElementId	uniqueidentifier,
	Title	text,
	DefaultValue	text,
	CONSTRAINT Pk_WebDynamicFieldEntity PRIMARY KEY (Id)
);

CREATE TABLE WebElementHierarchy (
	Id	uniqueidentifier NOT NULL,
	CONSTRAINT Pk_WebElementHierarchy PRIMARY KEY (Id)
);

CREATE TABLE WebElementInfo (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	SelectedStrategyId	uniqueidentifier,
	Uri	text,
	HasImage	boolean,
	RawId	uniqueidentifier,
	CONSTRAINT Pk_WebElementInfo PRIMARY KEY (Id)
);

CREATE TABLE WebStrategyHolder (
	Id	uniqueidentifier NOT NULL,
	StrategySource	blob,
	ElementId	uniqueidentifier,
	ListIndex	integer,
	CONSTRAINT Pk_WebStrategyHolder PRIMARY KEY (Id)
);

CREATE TABLE Widget (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	ParentId	uniqueidentifier,
	Title	text,
	Description	text,
	WidgetType	integer,
	AggregationType	integer,
	AggregationPeriod	integer,
	Timespan	integer,
	TileSize	integer,
	IsTimetaken	boolean,
	NumberOfCases	integer,
	CONSTRAINT Pk_Widget PRIMARY KEY (Id)
);

CREATE VIEW WidgetFullInfo AS SELECT * FROM Widget;

CREATE TABLE WidgetEnvironmentHierarchyFilter (
	Id	uniqueidentifier NOT NULL,
	AssetId	uniqueidentifier,
	HierarchyId	uniqueidentifier,
	CONSTRAINT Pk_WidgetEnvironmentHierarchyFilter PRIMARY KEY (Id)
);

CREATE TABLE WidgetFlowHierarchyFilter (
	Id	uniqueidentifier NOT NULL,
	AssetId	uniqueidentifier,
	HierarchyId	uniqueidentifier,
	CONSTRAINT Pk_WidgetFlowHierarchyFilter PRIMARY KEY (Id)
);

CREATE TABLE WidgetScheduleHierarchyFilter (
	Id	uniqueidentifier NOT NULL,
	AssetId	uniqueidentifier,
	HierarchyId	uniqueidentifier,
	CONSTRAINT Pk_WidgetScheduleHierarchyFilter PRIMARY KEY (Id)
);
