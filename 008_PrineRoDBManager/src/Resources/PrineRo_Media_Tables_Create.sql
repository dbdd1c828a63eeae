-- TABLES : Media --

CREATE TABLE DBUpdate (
	Id	uniqueidentifier NOT NULL,
	DBVersion	integer,
	Date	text,
	Comment	text,
	CONSTRAINT Pk_DBUpdate PRIMARY KEY (Id)
);

CREATE TABLE DataFileSource (
	Id	uniqueidentifier NOT NULL,
	Raw	blob,
	CONSTRAINT Pk_DataFileSource PRIMARY KEY (Id)
);

CREATE TABLE OriginalImageSource (
	Id	uniqueidentifier NOT NULL,
	Raw	blob,
	CONSTRAINT Pk_OriginalImageSource PRIMARY KEY (Id)
);

CREATE TABLE PreviewImageSource (
	Id	uniqueidentifier NOT NULL,
	Raw	blob,
	CONSTRAINT Pk_PreviewImageSource PRIMARY KEY (Id)
);
