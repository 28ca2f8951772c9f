-- Projects, templates, tasks, task requests, issues and assignments as the project screens (Garrotro.ProjectMate.UI) keep them.
-- A project template is a Project row in state 3 (draft) or 4 (template); its tasks, assignments and task requests
-- are those of any project. Project states: 1 active, 2 closed, 3 draft, 4 template. Employees' rates are those of
-- their assignment; money in the project's currency. The project manager is Project.ManagerID (49-projectmate-ui-tables.sql).
-- The Parameters tab's flags: the project takes support requests (SupportsRequestManagement: the issue card's project
-- selector lists only such projects), the issue events it marks (OpenIssue...CloseIssue) and whether it has subprojects.

ALTER TABLE Project ADD Comments TEXT NULL,
	ADD ManagerAssistantEmployeeID INT NULL, ADD FinanceManagerEmployeeID INT NULL, ADD ResponsiblePersonEmployeeID INT NULL,
	ADD CustomerFinanceManagerID INT NULL, ADD CostCenterID INT NULL, ADD ProjectCategoryID INT NULL, ADD ProjectStageID INT NULL,
	ADD ParentProjectID INT NULL, ADD FolderID INT NULL, ADD NotificationTemplateID INT NULL, ADD Color INT NULL,
	ADD ProjectLanguageCode VARCHAR(10) NULL, ADD PercentComplete INT NOT NULL DEFAULT 0, ADD ActualEndDate DATETIME NULL,
	ADD EstimatedBudget DECIMAL(19,4) NULL, ADD EstimatedManHour INT NULL, ADD TemplateID INT NULL,
	ADD IssueSubjectTemplate VARCHAR(255) NULL, ADD IssueSelected TINYINT(1) NOT NULL DEFAULT 1,
	ADD SupportsRequestManagement TINYINT(1) NOT NULL DEFAULT 1, ADD OpenIssue TINYINT(1) NOT NULL DEFAULT 0,
	ADD ResolveIssue TINYINT(1) NOT NULL DEFAULT 0, ADD PostponeIssue TINYINT(1) NOT NULL DEFAULT 0,
	ADD CloseIssue TINYINT(1) NOT NULL DEFAULT 0, ADD UseSubProjects TINYINT(1) NOT NULL DEFAULT 0,
	ADD Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, ADD CreatedBy INT NOT NULL DEFAULT 0,
	ADD Modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, ADD ModifiedBy INT NOT NULL DEFAULT 0;

-- Task: Duration in working days, Work (man-hours) in minutes; a milestone has no duration; TaskIndex and Wbs order it
-- in its project.
ALTER TABLE Task ADD Duration DECIMAL(9,2) NOT NULL DEFAULT 1, ADD ManHour INT NOT NULL DEFAULT 0, ADD Milestone TINYINT(1) NOT NULL DEFAULT 0,
	ADD PercentComplete INT NOT NULL DEFAULT 0, ADD TaskIndex INT NOT NULL DEFAULT 0, ADD Wbs VARCHAR(50) NULL,
	ADD Budget DECIMAL(19,4) NULL, ADD EndDate DATETIME NULL;

-- An assignment: the employee's rate and overtime rate on the project, the qualification it asks for (a template's
-- assignment may have no employee yet); State 1 active, 2 deactivated; the flags of its card (Assignment in Garrotro.ProjectMate.UI).
ALTER TABLE Assignment MODIFY EmployeeID INT NULL, ADD State INT NOT NULL DEFAULT 1, ADD QualificationID INT NULL,
	ADD StandardRate DECIMAL(19,4) NOT NULL DEFAULT 0, ADD OvertimeRate DECIMAL(19,4) NOT NULL DEFAULT 0,
	ADD StartDate DATETIME NULL, ADD EndDate DATETIME NULL, ADD Comments TEXT NULL,
	ADD Manager TINYINT(1) NOT NULL DEFAULT 0, ADD Approver TINYINT(1) NOT NULL DEFAULT 0, ADD Administrator TINYINT(1) NOT NULL DEFAULT 0,
	ADD FinanceManager TINYINT(1) NOT NULL DEFAULT 0, ADD RateVisible TINYINT(1) NOT NULL DEFAULT 0, ADD AlwaysUseRate TINYINT(1) NOT NULL DEFAULT 0;

ALTER TABLE Contact ADD QualificationID INT NULL;

-- Issue: the employee it is assigned to, its resolution and four user-defined fields (their captions and code lists
-- are the project's named lists), its reminder (interval in minutes) and its planned work (minutes) and budget.
ALTER TABLE Issue ADD AssignedEmployeeID INT NULL, ADD SeverityID INT NULL, ADD ResolutionID INT NULL, ADD Resolution TEXT NULL,
	ADD Closed DATETIME NULL, ADD UDF1 VARCHAR(255) NULL, ADD UDF2 VARCHAR(255) NULL, ADD UDF3 VARCHAR(255) NULL,
	ADD UDF4 VARCHAR(255) NULL, ADD Reminder TINYINT(1) NOT NULL DEFAULT 0, ADD ReminderInterval INT NULL,
	ADD ManHour INT NOT NULL DEFAULT 0, ADD Budget DECIMAL(19,4) NOT NULL DEFAULT 0, ADD Modified DATETIME NULL;

CREATE TABLE CostCenter (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Code VARCHAR(50) NOT NULL,
	FileAs VARCHAR(255) NOT NULL,
	State INT NOT NULL DEFAULT 1
);

CREATE TABLE ProjectType (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	State INT NOT NULL DEFAULT 1
);

CREATE TABLE ProjectCategory (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	State INT NOT NULL DEFAULT 1
);

CREATE TABLE Qualification (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	FileAs VARCHAR(255) NOT NULL,
	StandardRate DECIMAL(19,4) NOT NULL DEFAULT 0
);

-- A qualification's standard rate in each currency the start-up master was given it in.
CREATE TABLE QualificationRate (
	QualificationID INT NOT NULL,
	CurrencyCode CHAR(3) NOT NULL,
	Standard DECIMAL(19,4) NOT NULL DEFAULT 0,
	PRIMARY KEY (QualificationID, CurrencyCode)
);

-- Activity types (ActivityType, 47-supertimer-tables.sql) and expense codes a project uses: State 1 in use (Actively).
ALTER TABLE ActivityType ADD Billable TINYINT(1) NOT NULL DEFAULT 1, ADD State INT NOT NULL DEFAULT 1;
ALTER TABLE ProjectActivityType ADD Billable TINYINT(1) NOT NULL DEFAULT 1;

CREATE TABLE ExpenseCode (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	Billable TINYINT(1) NOT NULL DEFAULT 1,
	State INT NOT NULL DEFAULT 1
);

CREATE TABLE ProjectExpenseCode (
	ProjectID INT NOT NULL,
	ExpenseCodeID INT NOT NULL,
	State INT NOT NULL DEFAULT 1,
	Billable TINYINT(1) NOT NULL DEFAULT 1,
	PRIMARY KEY (ProjectID, ExpenseCodeID)
);

-- A project's named code lists, their codes and the user-defined issue fields (UDFIndex 1-4) they feed.
CREATE TABLE NamedList (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	ProjectID INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	SortOrderAscending TINYINT(1) NOT NULL DEFAULT 1,
	KEY (ProjectID)
);

CREATE TABLE NamedListEntry (
	NamedListID INT NOT NULL,
	Code VARCHAR(255) NOT NULL,
	PRIMARY KEY (NamedListID, Code)
);

CREATE TABLE NamedListBinding (
	ProjectID INT NOT NULL,
	UDFIndex INT NOT NULL,
	NamedListID INT NOT NULL,
	UDFCaption VARCHAR(255) NULL,
	PRIMARY KEY (ProjectID, UDFIndex)
);

-- A task request (class Pjm5.TaskRequest): the employees asked (TaskRequestAssignment; in a template the project's
-- assignments instead) and their answers (Response 1 accepted, 2 tentative, 3 declined); an accepted request becomes
-- the employee's task (TaskID).
CREATE TABLE TaskRequest (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	FileAs VARCHAR(255) NOT NULL,
	Comments TEXT NULL,
	ProjectID INT NULL,
	EmployeeID INT NULL,
	AssignmentID INT NULL,
	SupervisorEmployeeID INT NULL,
	SupervisorAssignmentID INT NULL,
	DocumentCardID INT NULL,
	DocumentEditAccess TINYINT(1) NOT NULL DEFAULT 0,
	PriorityID INT NOT NULL DEFAULT 500,
	StartTime DATETIME NULL,
	DueTime DATETIME NULL,
	EndTime DATETIME NULL,
	PercentComplete INT NOT NULL DEFAULT 0,
	Resolution TEXT NULL,
	ManHour INT NOT NULL DEFAULT 0,
	Budget DECIMAL(19,4) NOT NULL DEFAULT 0,
	Reminder TINYINT(1) NOT NULL DEFAULT 0,
	ReminderInterval INT NULL,
	State INT NOT NULL DEFAULT 1,
	Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	CreatedBy INT NOT NULL DEFAULT 0,
	Modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	ModifiedBy INT NOT NULL DEFAULT 0
);

CREATE TABLE TaskRequestAssignment (
	TaskRequestID INT NOT NULL,
	EmployeeID INT NULL,
	AssignmentID INT NULL,
	Accepted TINYINT(1) NOT NULL DEFAULT 0,
	TaskID INT NULL,
	KEY (TaskRequestID)
);

CREATE TABLE TaskRequestAssignmentResponse (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	TaskRequestID INT NOT NULL,
	EmployeeID INT NOT NULL,
	Response INT NOT NULL,
	Subject VARCHAR(255) NULL,
	Comments TEXT NULL,
	Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	KEY (TaskRequestID)
);

-- A company's document number series of a class in a year (DocumentNumbering gives its formats).
ALTER TABLE DocumentNumbering ADD NumberFormat VARCHAR(255) NULL;

CREATE TABLE DocumentNumberCounter (
	CompanyID INT NOT NULL,
	ProjectID INT NOT NULL DEFAULT 0,
	ClassGuid CHAR(36) NOT NULL,
	Year INT NOT NULL,
	LastNumber INT NOT NULL DEFAULT 0,
	PRIMARY KEY (CompanyID, ProjectID, ClassGuid, Year)
);
