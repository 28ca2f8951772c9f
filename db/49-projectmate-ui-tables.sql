-- ProjectMate common UI (Garrotro.ProjectMate.UI): the project's manager, a user's frequently used projects (calendar and issue lists) and
-- calendar employees, currencies and their rates.

ALTER TABLE Project ADD ManagerID INT NULL;

CREATE TABLE FrequentProject (
	UserID INT NOT NULL,
	ProjectID INT NOT NULL,
	PRIMARY KEY (UserID, ProjectID)
);

CREATE TABLE IssueProject (
	UserID INT NOT NULL,
	ProjectID INT NOT NULL,
	PRIMARY KEY (UserID, ProjectID)
);

CREATE TABLE CalendarEmployee (
	UserID INT NOT NULL,
	EmployeeID INT NOT NULL,
	PRIMARY KEY (UserID, EmployeeID)
);

-- State 1: in use, 2: not in use.
CREATE TABLE Currency (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Code CHAR(3) NOT NULL UNIQUE,
	Name VARCHAR(100) NOT NULL,
	State INT NOT NULL DEFAULT 1
);

-- Rate: units of BaseCurrencyCode for one unit of CurrencyCode from Date on; Created: when the rate was published.
CREATE TABLE CurrencyRate (
	CurrencyCode CHAR(3) NOT NULL,
	BaseCurrencyCode CHAR(3) NOT NULL,
	Date DATETIME NOT NULL,
	Created DATETIME NULL,
	Rate DECIMAL(19,4) NOT NULL,
	PRIMARY KEY (CurrencyCode, BaseCurrencyCode, Date)
);

-- The activity type dictionary (Adf.ActivityType): its flags, project type, unit, VAT and colour, its prices per
-- currency and the journal entry text it proposes per language.
ALTER TABLE ActivityType ADD Code VARCHAR(50) NULL, ADD Comments TEXT NULL, ADD AddToNewProject TINYINT(1) NOT NULL DEFAULT 0,
	ADD PhoneCallAccessible TINYINT(1) NOT NULL DEFAULT 0, ADD ProjectTypeID INT NULL, ADD UOMID INT NULL, ADD VATRate DECIMAL(9,4) NULL,
	ADD VATIsIncluded TINYINT(1) NOT NULL DEFAULT 0, ADD Color INT NULL;

CREATE TABLE ActivityTypePrice (
	ActivityTypeID INT NOT NULL,
	CurrencyCode CHAR(3) NOT NULL,
	Price DECIMAL(19,4) NOT NULL,
	PRIMARY KEY (ActivityTypeID, CurrencyCode)
);

CREATE TABLE ActivityTypeDefaults (
	ActivityTypeID INT NOT NULL,
	LanguageCode VARCHAR(10) NOT NULL,
	Description TEXT NULL,
	PRIMARY KEY (ActivityTypeID, LanguageCode)
);
