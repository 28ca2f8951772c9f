-- Contacts, tasks, appointments, time entries and the links of device items to them.
-- Document classes (ExternalLink.DocumentClass): 1 contact, 2 task, 3 appointment, 4 time entry.
-- TimeStamp is a row version: every insert and update takes the next number of RowVersion.

CREATE SEQUENCE RowVersion;

-- People of the own company (IsEmployee; Login is the employee's SQL login) and of other companies.
CREATE TABLE Contact (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	FirstName VARCHAR(100) NULL,
	LastName VARCHAR(100) NULL,
	CompanyName VARCHAR(200) NULL,
	JobTitle VARCHAR(100) NULL,
	Email VARCHAR(200) NULL,
	Phone VARCHAR(50) NULL,
	MobilePhone VARCHAR(50) NULL,
	IsEmployee TINYINT(1) NOT NULL DEFAULT 0,
	Login VARCHAR(128) NULL,
	TimeStamp BIGINT NOT NULL DEFAULT (NEXT VALUE FOR RowVersion)
);

-- EmployeeID: the Contact the task is assigned to. Importance: 0 low, 500 normal, 1000 high.
CREATE TABLE Task (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	EmployeeID INT NOT NULL,
	Subject VARCHAR(255) NOT NULL,
	Body TEXT NULL,
	StartDate DATETIME NULL,
	DueDate DATETIME NULL,
	Importance INT NOT NULL DEFAULT 500,
	Complete TINYINT(1) NOT NULL DEFAULT 0,
	ReminderTime DATETIME NULL,
	TimeStamp BIGINT NOT NULL DEFAULT (NEXT VALUE FOR RowVersion)
);

-- EmployeeID: the Contact whose calendar holds it; ContactID: the contact the meeting is with.
CREATE TABLE Appointment (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	EmployeeID INT NOT NULL,
	ContactID INT NULL,
	Subject VARCHAR(255) NOT NULL,
	Location VARCHAR(255) NULL,
	Body TEXT NULL,
	StartTime DATETIME NOT NULL,
	EndTime DATETIME NOT NULL,
	Categories VARCHAR(255) NULL,
	ReminderMinutesBeforeStart INT NULL,
	TimeStamp BIGINT NOT NULL DEFAULT (NEXT VALUE FOR RowVersion)
);

CREATE TABLE TimeEntry (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	EmployeeID INT NOT NULL,
	FileAs VARCHAR(1024) NULL,
	StartTime DATETIME NOT NULL,
	EndTime DATETIME NOT NULL,
	Reminder TINYINT(1) NOT NULL DEFAULT 0,
	Categories TEXT NULL,
	Comments TEXT NULL,
	TimeStamp BIGINT NOT NULL DEFAULT (NEXT VALUE FOR RowVersion)
);

-- The item ItemID of device DeviceID stands for document DocumentClass/DocumentID.
CREATE TABLE ExternalLink (
	DeviceID VARCHAR(40) NOT NULL,
	ItemID VARCHAR(32) NOT NULL,
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	PRIMARY KEY (DeviceID, ItemID),
	KEY (DocumentClass, DocumentID)
);

CREATE TRIGGER ContactVersion BEFORE UPDATE ON Contact FOR EACH ROW SET NEW.TimeStamp = NEXT VALUE FOR RowVersion;
CREATE TRIGGER TaskVersion BEFORE UPDATE ON Task FOR EACH ROW SET NEW.TimeStamp = NEXT VALUE FOR RowVersion;
CREATE TRIGGER AppointmentVersion BEFORE UPDATE ON Appointment FOR EACH ROW SET NEW.TimeStamp = NEXT VALUE FOR RowVersion;
CREATE TRIGGER TimeEntryVersion BEFORE UPDATE ON TimeEntry FOR EACH ROW SET NEW.TimeStamp = NEXT VALUE FOR RowVersion;
