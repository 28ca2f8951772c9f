-- Document folders (Garrotro.ProjectMate.Folder): the folder tree with its access rights and allowed cases, the document cards in the folders,
-- their files (document items) with the versions of each file kept as data, read protocol, favourite and search folders.
-- Folder -1 is the recycle bin. AccessRights is a mask of AccessRight (FolderEnums.cs in Garrotro.ProjectMate.Folder). Card and item states:
-- 1 New, 2 InEditing (checked in), 3 LockedForEdit (checked out by CheckedOutBy). CreatedBy/ModifiedBy/UserID are
-- Trustee IDs.

CREATE TABLE Folder (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	FolderID INT NULL,
	CompanyID INT NULL,
	Code VARCHAR(50) NULL,
	FileAs VARCHAR(255) NOT NULL,
	FileTemplate VARCHAR(255) NULL,
	VersionControl TINYINT(1) NOT NULL DEFAULT 0,
	PublicationControl TINYINT(1) NOT NULL DEFAULT 0,
	Parameters TEXT NULL,
	Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	CreatedBy INT NOT NULL DEFAULT 0,
	Modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	ModifiedBy INT NOT NULL DEFAULT 0,
	Timestamp BIGINT NOT NULL DEFAULT (NEXT VALUE FOR RowVersion),
	KEY (FolderID)
);

CREATE TRIGGER FolderVersion BEFORE UPDATE ON Folder FOR EACH ROW SET NEW.Timestamp = NEXT VALUE FOR RowVersion;

CREATE TABLE FolderAccessControl (
	FolderID INT NOT NULL,
	TrusteeID INT NOT NULL,
	AccessRights INT NOT NULL,
	PRIMARY KEY (FolderID, TrusteeID)
);

-- The cases (files of the records nomenclature) a card can be filed in: State 0 holds plain files, 1 cards of the
-- directions it allows.
CREATE TABLE DocumentCase (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Code VARCHAR(50) NULL,
	Name VARCHAR(255) NOT NULL,
	State INT NOT NULL DEFAULT 1,
	AllowInternal INT NOT NULL DEFAULT 0,
	AllowIncoming INT NOT NULL DEFAULT 0,
	AllowOutgoing INT NOT NULL DEFAULT 0
);

CREATE TABLE FolderCase (
	FolderID INT NOT NULL,
	CaseID INT NOT NULL,
	PRIMARY KEY (FolderID, CaseID)
);

-- A card without a case only carries its file(s).
CREATE TABLE DocumentCard (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	FolderID INT NOT NULL,
	State INT NOT NULL DEFAULT 1,
	FileAs VARCHAR(255) NOT NULL,
	CaseID INT NULL,
	DocumentCardID INT NULL,
	DocumentCardClassID INT NULL,
	CustodyPlaceID INT NULL,
	DocumentSendTypeID INT NULL,
	DocumentSendBackTypeID INT NULL,
	SentTime DATETIME NULL,
	SentBackTime DATETIME NULL,
	CompanyID INT NULL,
	CorrespondentCompanyID INT NULL,
	DivisionID INT NULL,
	ContactID INT NULL,
	CorrespondentContactID INT NULL,
	CardOwnerID INT NULL,
	Number VARCHAR(50) NULL,
	`Date` DATETIME NULL,
	NumberIn VARCHAR(50) NULL,
	DateIn DATETIME NULL,
	NumberOut VARCHAR(50) NULL,
	DateOut DATETIME NULL,
	Package VARCHAR(100) NULL,
	`Copy` INT NULL,
	AppendixCount INT NULL,
	PageCount INT NULL,
	StorePeriod VARCHAR(50) NULL,
	`Internal` TINYINT(1) NOT NULL DEFAULT 0,
	Incoming TINYINT(1) NOT NULL DEFAULT 0,
	Outgoing TINYINT(1) NOT NULL DEFAULT 0,
	Comments TEXT NULL,
	Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	CreatedBy INT NOT NULL DEFAULT 0,
	Modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	ModifiedBy INT NOT NULL DEFAULT 0,
	KEY (FolderID)
);

CREATE TABLE DocumentItem (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	DocumentCardID INT NOT NULL,
	State INT NOT NULL,
	FileAs VARCHAR(255) NOT NULL,
	FileName VARCHAR(255) NOT NULL,
	Extension VARCHAR(50) NULL,
	LatestVersion INT NOT NULL DEFAULT 1,
	CheckedOutBy INT NULL,
	Comments TEXT NULL,
	Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	CreatedBy INT NOT NULL DEFAULT 0,
	Modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	ModifiedBy INT NOT NULL DEFAULT 0,
	KEY (DocumentCardID)
);

-- A version without Data (or DataLength) is a working version not saved yet.
CREATE TABLE DocumentVersion (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	DocumentItemID INT NOT NULL,
	Version INT NOT NULL,
	Data LONGBLOB NULL,
	DataLength INT NULL,
	Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	CreatedBy INT NOT NULL DEFAULT 0,
	UNIQUE (DocumentItemID, Version)
);

CREATE TABLE DocumentItemReadProtocol (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	DocumentItemID INT NOT NULL,
	Version INT NOT NULL,
	UserID INT NOT NULL,
	`Read` DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE FavoriteFolder (
	UserID INT NOT NULL,
	FolderID INT NOT NULL,
	FileAs VARCHAR(255) NOT NULL,
	ShowSubfoldersFlag INT NOT NULL DEFAULT 0,
	PRIMARY KEY (UserID, FolderID)
);

CREATE TABLE SearchFolder (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	UserID INT NOT NULL,
	FileAs VARCHAR(255) NOT NULL,
	Criteria TEXT NULL
);
