-- TABLES : Users --

CREATE TABLE DBUpdate (
	Id	uniqueidentifier NOT NULL,
	DBVersion	integer,
	Date	text,
	Comment	text,
	CONSTRAINT Pk_DBUpdate PRIMARY KEY (Id)
);

CREATE TABLE AccessToken (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	Key	text,
	Hash	uniqueidentifier,
	Title	text,
	OwnerId	uniqueidentifier,
	CONSTRAINT Pk_AccessToken PRIMARY KEY (Id)
);

CREATE TABLE ActiveDirectoryGroupRole (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	Role	integer,
	CONSTRAINT Pk_ActiveDirectoryGroupRole PRIMARY KEY (Id)
);

CREATE TABLE ActiveDirectoryUserRole (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	Role	integer,
	CONSTRAINT Pk_ActiveDirectoryUserRole PRIMARY KEY (Id)
);

CREATE TABLE ADUserShortInfo (
	Id	uniqueidentifier NOT NULL,
	Name	text,
	FullName	text,
	CONSTRAINT Pk_ADUserShortInfo PRIMARY KEY (Id)
);

CREATE TABLE LicenseToken (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	Key	text,
	Hash	uniqueidentifier,
	LicenseType	integer,
	LicenseKeyType	integer,
	IsDeactivated	boolean,
	CONSTRAINT Pk_LicenseToken PRIMARY KEY (Id)
);

CREATE TABLE User (
	Id	uniqueidentifier NOT NULL,
	IsDeleted	boolean,
	DateCreation	datetimeoffset,
	DateModify	datetimeoffset,
	Title	text,
	Description	text,
	Pass	text,
	PassHash	uniqueidentifier,
	SessionId	uniqueidentifier,
	Role	integer,
	IsDefault	boolean,
	CONSTRAINT Pk_User PRIMARY KEY (Id)
);

CREATE TABLE UserActivityInfo (
	Id	uniqueidentifier NOT NULL,
	UserId	uniqueidentifier,
	DateLastActive	datetimeoffset,
	CONSTRAINT Pk_UserActivityInfo PRIMARY KEY (Id)
);
