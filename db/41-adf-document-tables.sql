-- What the framework keeps of every document. A document table (Class.TableName) has ID, State (a State of its
-- class), FileAs (the text that names the document) and Flag (a DocumentFlag, set by adf<TableName>FlagUpdate).

ALTER TABLE Contact ADD State INT NOT NULL DEFAULT 1, ADD FileAs VARCHAR(255) AS (CONCAT_WS(' ', FirstName, LastName)) VIRTUAL,
	ADD Flag TINYINT UNSIGNED NOT NULL DEFAULT 0;
ALTER TABLE Task ADD State INT NOT NULL DEFAULT 1, ADD FileAs VARCHAR(255) AS (Subject) VIRTUAL, ADD Flag TINYINT UNSIGNED NOT NULL DEFAULT 0;
ALTER TABLE Appointment ADD State INT NOT NULL DEFAULT 1, ADD FileAs VARCHAR(255) AS (Subject) VIRTUAL,
	ADD Flag TINYINT UNSIGNED NOT NULL DEFAULT 0;
ALTER TABLE TimeEntry ADD State INT NOT NULL DEFAULT 1, ADD Flag TINYINT UNSIGNED NOT NULL DEFAULT 0;
ALTER TABLE Issue ADD State INT NOT NULL DEFAULT 1, ADD FileAs VARCHAR(255) AS (CONCAT_WS(' ', Number, Subject)) VIRTUAL,
	ADD Flag TINYINT UNSIGNED NOT NULL DEFAULT 0;
ALTER TABLE Trustee ADD State INT NOT NULL DEFAULT 1, ADD FileAs VARCHAR(255) AS (DisplayName) VIRTUAL;

-- Notes one user leaves another (class Adf.Sticker); Settings holds the note window's look.
CREATE TABLE Sticker (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	RecipientUserID INT NOT NULL,
	FileAs VARCHAR(255) NULL,
	Comments TEXT NULL,
	Settings TEXT NULL,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0,
	Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	CreatedBy INT NOT NULL,
	Modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	ModifiedBy INT NOT NULL
);

-- The documents a user has read.
CREATE TABLE DocumentRead (
	UserID INT NOT NULL,
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	PRIMARY KEY (UserID, DocumentClass, DocumentID)
);

-- Labels: the colours (ARGB) a class offers with their texts, and the colour each document has.
CREATE TABLE Label (
	Class SMALLINT NOT NULL,
	Color INT NOT NULL,
	Text VARCHAR(255) NOT NULL,
	PRIMARY KEY (Class, Color)
);

CREATE TABLE DocumentLabel (
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	Color INT NOT NULL,
	PRIMARY KEY (DocumentClass, DocumentID)
);

-- The categories the documents of a class (within ReferenceID, its parent document) may have, and those they have.
CREATE TABLE Category (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	ClassGuid CHAR(36) NOT NULL,
	ReferenceID INT NULL,
	Name VARCHAR(255) NOT NULL
);

CREATE TABLE DocumentCategory (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	UNIQUE (DocumentClass, DocumentID, Name)
);

-- The documents a user opened last, in the order they were added, per class.
CREATE TABLE LastDocument (
	Position INT AUTO_INCREMENT PRIMARY KEY,
	UserID INT NOT NULL,
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	ProjectID INT NULL,
	UNIQUE (UserID, DocumentClass, DocumentID)
);

-- A user's reminders of documents: the event at EventTime, reminded OriginalInterval minutes before it (NextInterval
-- once postponed); State 1 active, 0 dismissed.
CREATE TABLE Reminder (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	UserID INT NOT NULL,
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	Subtype VARCHAR(10) NOT NULL,
	EventTime DATETIME NOT NULL,
	State INT NOT NULL,
	NextInterval INT NOT NULL,
	OriginalInterval INT NOT NULL,
	IsTimeFormat TINYINT(1) NOT NULL DEFAULT 0,
	Description TEXT NULL,
	Created DATETIME NOT NULL
);

-- Reminder defaults per reminder subtype (and class); a user's own rows come before the rows without a user.
CREATE TABLE ReminderSetting (
	UserID INT NULL,
	Class SMALLINT NULL,
	Subtype VARCHAR(10) NOT NULL,
	InitialState TINYINT(1) NOT NULL,
	InitialInterval INT NOT NULL
);

-- User fields: the fields a class's documents have (Type and Format are keys of the field types), and their values.
CREATE TABLE Property (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Class SMALLINT NOT NULL,
	Name VARCHAR(128) NOT NULL,
	Type VARCHAR(32) NOT NULL,
	Format VARCHAR(32) NOT NULL,
	BuiltIn TINYINT(1) NOT NULL DEFAULT 0,
	UNIQUE (Class, Name)
);

CREATE TABLE PropertyValue (
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	PropertyID INT NOT NULL,
	Value TEXT NOT NULL,
	PRIMARY KEY (DocumentClass, DocumentID, PropertyID)
);
