-- The framework's own tables: users and roles, the parameter store, settings, the database version, the document
-- classes with their states, transitions and commands.

-- Users (Type 2; the employee of a user is the Contact whose Login is its Name; its SQL login: 44-admin-tables.sql) and roles (Type 1).
CREATE TABLE Trustee (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Type INT NOT NULL,
	Name VARCHAR(128) NOT NULL UNIQUE,
	DisplayName VARCHAR(255) NOT NULL,
	NTLogin VARCHAR(128) NULL,
	Locked TINYINT(1) NOT NULL DEFAULT 0,
	Comments TEXT NULL,
	Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	CreatedBy INT NOT NULL DEFAULT 0,
	Modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	ModifiedBy INT NOT NULL DEFAULT 0
);

CREATE TABLE RoleMember (
	RoleID INT NOT NULL,
	MemberID INT NOT NULL,
	PRIMARY KEY (RoleID, MemberID)
);

-- The rights a trustee (a role or a user) holds.
CREATE TABLE TrusteeRight (
	TrusteeID INT NOT NULL,
	Name VARCHAR(128) NOT NULL,
	PRIMARY KEY (TrusteeID, Name)
);

-- Value as text; ValueBaseType is its SQL type (bit, int, uniqueidentifier, nvarchar...), see adfParameterGet.
CREATE TABLE Parameter (
	GroupName VARCHAR(128) NOT NULL,
	Name VARCHAR(128) NOT NULL,
	Value TEXT NULL,
	ValueBaseType VARCHAR(32) NOT NULL,
	PRIMARY KEY (GroupName, Name)
);

-- Properties of the database (Version: the program version it belongs to).
CREATE TABLE DatabaseProperty (
	Name VARCHAR(128) PRIMARY KEY,
	Value VARCHAR(255) NULL
);

-- The application settings all users share (<settings><setting name type>value</setting></settings>).
CREATE TABLE ApplicationSettings (
	Settings LONGTEXT NULL
);

-- Document classes: Code is the class name (Pjm5.Task), TableName the table of its documents.
CREATE TABLE Class (
	Class SMALLINT PRIMARY KEY,
	Code VARCHAR(100) NOT NULL UNIQUE,
	Name VARCHAR(255) NOT NULL,
	TableName VARCHAR(128) NULL,
	Guid CHAR(36) NOT NULL UNIQUE,
	Comments TEXT NULL,
	SmallImage BLOB NULL,
	LargeImage BLOB NULL
);

CREATE TABLE State (
	Class SMALLINT NOT NULL,
	State INT NOT NULL,
	Name VARCHAR(100) NOT NULL,
	UIText VARCHAR(255) NULL,
	Image BLOB NULL,
	PRIMARY KEY (Class, State)
);

-- A change of a document from one state to another, offered as Command to holders of Right.
CREATE TABLE Transition (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Class SMALLINT NOT NULL,
	FromState INT NULL,
	ToState INT NULL,
	Command VARCHAR(100) NULL,
	ActionID INT NOT NULL,
	`Right` VARCHAR(128) NOT NULL,
	ConfirmationMessage VARCHAR(255) NULL,
	PreProcessMethod VARCHAR(255) NULL,
	PostProcessMethod VARCHAR(255) NULL
);

-- Commands of document classes (ID within the class's Guid, ActionID an Operation: 6 creates a document); Right,
-- when given, is needed to see the command.
CREATE TABLE Command (
	Class SMALLINT NOT NULL,
	ID INT NOT NULL,
	ActionID INT NOT NULL,
	Name VARCHAR(100) NOT NULL UNIQUE,
	Text VARCHAR(255) NOT NULL,
	AlternateText VARCHAR(255) NULL,
	Picture BLOB NULL,
	Position INT NULL,
	BeginGroup TINYINT(1) NOT NULL DEFAULT 0,
	`Right` VARCHAR(128) NULL,
	PRIMARY KEY (Class, ID)
);

-- A user's own parameters (accelerators, synchronization frequency...).
CREATE TABLE UserParameter (
	UserID INT NOT NULL,
	Name VARCHAR(128) NOT NULL,
	Value INT NULL,
	PRIMARY KEY (UserID, Name)
);

-- When the user's lookup lists were reset (lmReset).
CREATE TABLE ListReset (
	UserID INT NOT NULL,
	ListName VARCHAR(128) NOT NULL,
	Reset DATETIME NOT NULL,
	PRIMARY KEY (UserID, ListName)
);
