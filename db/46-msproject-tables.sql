-- MS Project links (Garrotro.ProjectMate.MspIntegration, Garrotro.ProjectMate.MspIntegration.Data): a project linked to an MS Project file (ParentID: the MsProject of the master project a
-- subproject is inserted in; DocumentItemID: the file kept in the folder store), the file's resources (AssignmentID:
-- the project's assignment of the employee of the same name, none when there is no such employee), tasks (TaskID: the
-- project's task) and assignments (their task assignments and daily busy entries). Work in minutes.

CREATE TABLE MsProject (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	ProjectID INT NOT NULL,
	ParentID INT NULL,
	ParentSummaryGuid CHAR(36) NULL,
	Guid CHAR(36) NOT NULL,
	DatabaseGuid CHAR(36) NOT NULL,
	Name VARCHAR(255) NULL,
	FullName VARCHAR(1024) NULL,
	CurrencyCode VARCHAR(3) NULL,
	PriorityID INT NOT NULL DEFAULT 500,
	FileVersion VARCHAR(10) NOT NULL DEFAULT '12.0',
	FileCreateDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	DocumentItemID INT NULL,
	Modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	ModifiedBy INT NOT NULL DEFAULT 0,
	KEY (ProjectID)
);

CREATE TABLE MsResource (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	MsProjectID INT NOT NULL,
	Guid CHAR(36) NOT NULL,
	UniqueID INT NOT NULL,
	Name VARCHAR(255) NULL,
	Type INT NOT NULL DEFAULT 0,
	AssignmentID INT NULL,
	KEY (MsProjectID)
);

CREATE TABLE MsTask (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	MsProjectID INT NOT NULL,
	TaskID INT NOT NULL,
	Guid CHAR(36) NOT NULL,
	UniqueID INT NOT NULL,
	ParentGuid CHAR(36) NULL,
	WBS VARCHAR(50) NULL,
	PercentComplete DECIMAL(5,2) NOT NULL DEFAULT 0,
	KEY (MsProjectID),
	KEY (TaskID)
);

CREATE TABLE MsAssignment (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	MsTaskID INT NOT NULL,
	MsResourceID INT NOT NULL,
	Guid CHAR(36) NOT NULL,
	UniqueID INT NOT NULL,
	Units DOUBLE NOT NULL DEFAULT 1,
	Work DOUBLE NOT NULL DEFAULT 0,
	KEY (MsTaskID)
);
