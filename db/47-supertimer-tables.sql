-- The timers of the SuperTimer extension (Garrotro.Adf.SuperTimer), each a user's: State 0 new, 1 started, 2 paused, 3 stopped; the
-- document and the contact (business card) it runs for; its runs, the open one without EndTime.
CREATE TABLE SuperTimer (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	UserID INT NOT NULL,
	State INT NOT NULL,
	FileAs VARCHAR(1024) NULL,
	Comments TEXT NULL,
	DocumentClass SMALLINT NULL,
	DocumentID INT NULL,
	BusinessCardClass SMALLINT NULL,
	BusinessCardID INT NULL,
	Persistent TINYINT(1) NOT NULL DEFAULT 0,
	ActivityTypeID INT NULL,
	KEY (UserID)
);

CREATE TABLE SuperTimerEntry (
	SuperTimerID INT NOT NULL,
	StartTime DATETIME NOT NULL,
	EndTime DATETIME NULL,
	KEY (SuperTimerID)
);

-- What a time entry was spent on: the project, the document (of the project or the project itself), the contact and
-- the activity type.
ALTER TABLE TimeEntry ADD ProjectID INT NULL, ADD DocumentClass SMALLINT NULL, ADD DocumentID INT NULL,
	ADD ContactClass SMALLINT NULL, ADD ContactID INT NULL, ADD ActivityTypeID INT NULL;

-- Activity types, and those a project uses (State 1 in use).
CREATE TABLE ActivityType (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL
);

CREATE TABLE ProjectActivityType (
	ProjectID INT NOT NULL,
	ActivityTypeID INT NOT NULL,
	State INT NOT NULL DEFAULT 1,
	PRIMARY KEY (ProjectID, ActivityTypeID)
);
