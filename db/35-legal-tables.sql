-- The legal module: courts, the legal cases of projects and their court hearings.
-- A hearing is in the calendar of its employee (EmployeeID, a Contact); IsSynchronizedWithKadArbitr: it came from the
-- arbitration case register (КАД Арбитр). TimeStamp is the row version (as in 20-projectmate-tables.sql).

CREATE TABLE CourtInstitution (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	ShortName VARCHAR(100) NULL,
	Code VARCHAR(20) NULL
);

-- Side: the side of the case the company is on; Participants: the other parties.
CREATE TABLE LegalCase (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	ProjectID INT NOT NULL,
	Number VARCHAR(50) NOT NULL,
	Subject VARCHAR(1024) NULL,
	Side VARCHAR(100) NULL,
	Participants TEXT NULL,
	WebPageLink VARCHAR(255) NULL,
	FOREIGN KEY (ProjectID) REFERENCES Project (ID)
);

-- How a hearing ended (1, 2: a next hearing is set; 6: a decision that can be appealed).
CREATE TABLE CourtMeetingResult (
	ID INT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL
);

CREATE TABLE CourtMeeting (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	LegalCaseID INT NOT NULL,
	EmployeeID INT NOT NULL,
	State INT NOT NULL DEFAULT 0,
	Subject VARCHAR(1024) NULL,
	StartTime DATETIME NOT NULL,
	EndTime DATETIME NOT NULL,
	Comments TEXT NULL,
	InstanceType VARCHAR(100) NULL,
	CourtInstitutionID INT NULL,
	VideoconferencingCourtInstitutionID INT NULL,
	Room VARCHAR(50) NULL,
	Judge VARCHAR(200) NULL,
	Secretary VARCHAR(200) NULL,
	SecretaryPhone VARCHAR(50) NULL,
	CourtMeetingResultID INT NULL,
	NextCourtMeetingDate DATETIME NULL,
	TermOfAppeal DATETIME NULL,
	ReminderTime DATETIME NULL,
	ReminderMinutesBeforeStart INT NOT NULL DEFAULT 0,
	IsSynchronizedWithKadArbitr TINYINT(1) NOT NULL DEFAULT 0,
	Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	Modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
	TimeStamp BIGINT NOT NULL DEFAULT (NEXT VALUE FOR RowVersion),
	FOREIGN KEY (LegalCaseID) REFERENCES LegalCase (ID),
	FOREIGN KEY (CourtInstitutionID) REFERENCES CourtInstitution (ID),
	FOREIGN KEY (VideoconferencingCourtInstitutionID) REFERENCES CourtInstitution (ID),
	FOREIGN KEY (CourtMeetingResultID) REFERENCES CourtMeetingResult (ID),
	KEY (EmployeeID)
);

CREATE TRIGGER CourtMeetingVersion BEFORE UPDATE ON CourtMeeting FOR EACH ROW SET NEW.TimeStamp = NEXT VALUE FOR RowVersion;
