-- TABLES : Settings --

CREATE TABLE DBUpdate (
	Id	uniqueidentifier NOT NULL,
	DBVersion	integer,
	Date	text,
	Comment	text,
	CONSTRAINT Pk_DBUpdate PRIMARY KEY (Id)
);

CREATE TABLE CollaborationSettings (
	Id	uniqueidentifier NOT NULL,
	ForceSaveFlowComment	boolean,
	CONSTRAINT Pk_CollaborationSettings PRIMARY KEY (Id)
);

CREATE TABLE CommonSettings (
	Id	uniqueidentifier NOT NULL,
	AreDefaultDashboardsCreated	boolean,
	AreDefaultReportsCreated	boolean,
	CONSTRAINT Pk_CommonSettings PRIMARY KEY (Id)
);

CREATE TABLE DefaultFlowSettings (
	Id	uniqueidentifier NOT NULL,
	TimeoutSeconds	integer,
	VideoQuality	integer,
	OcrEngineMode	integer,
	CONSTRAINT Pk_DefaultFlowSettings PRIMARY KEY (Id)
);

CREATE TABLE HttpProxySettings (
	Id	uniqueidentifier NOT NULL,
	Address	text,
	UserName	text,
	Domain	text,
	Password	text,
	BypassProxyInLocalConnection	boolean,
	CONSTRAINT Pk_HttpProxySettings PRIMARY KEY (Id)
);

CREATE TABLE RetentionSettings (
	Id	uniqueidentifier NOT NULL,
	RetentionPolicyType	integer,
	RetentionPolicyNumber	integer,
	ReruningRetentionPolicyInSecond	integer,
	IsRemoveRunVideo	boolean,
	RemovePassedVideoOlderThenInSeconds	integer,
	IsUseScheduledRunsSettings	boolean,
	PreviewRetentionPolicyType	integer,
	PreviewRetentionPolicyNumber	integer,
	IsRemovePreviewRunVideo	boolean,
	CONSTRAINT Pk_RetentionSettings PRIMARY KEY (Id)
);

CREATE TABLE SchedulerSettings (
	Id	uniqueidentifier NOT NULL,
	DebugMode	boolean,
	SchedulerMaxParallelExecutionsCount	integer,
	CountOfRangeResultKeyframes	integer,
	CONSTRAINT Pk_SchedulerSettings PRIMARY KEY (Id)
);

CREATE TABLE SmtpSettings (
	Id	uniqueidentifier NOT NULL,
	Server	text,
	Port	integer,
	Username	text,
	Password	text,
	FromMailbox	text,
	AcceptAnyCertificate	boolean,
	CONSTRAINT Pk_SmtpSettings PRIMARY KEY (Id)
);

CREATE TABLE WebCaseProxySettings (
	Id	uniqueidentifier NOT NULL,
	ProxyType	integer,
	HttpProxy	text,
	SslProxy	text,
	ProxyAutoConfigUrl	text,
	CONSTRAINT Pk_WebCaseProxySettings PRIMARY KEY (Id)
);
