-- The admin module (Garrotro.Adf.Admin): the SQL login of each user (the session of that login is the user's) and the product key
-- registered for it (Permanent: a full licence, not a trial one), the stored procedures of each document class (the XML
-- definition generator reads them) and the localisation tables (<Class>Global), listed in LocalizationObject.

ALTER TABLE Trustee ADD SQLLogin VARCHAR(128) NULL UNIQUE, ADD ProductKey VARCHAR(29) NULL, ADD Permanent TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE Class ADD SPGet VARCHAR(128) NULL, ADD SPCreate VARCHAR(128) NULL, ADD SPUpdate VARCHAR(128) NULL,
	ADD SPDelete VARCHAR(128) NULL, ADD SPChangeState VARCHAR(128) NULL, ADD SPBrowse VARCHAR(128) NULL;

-- The documents of class Adf.LocalizationObject: Name is the localisation table.
CREATE TABLE LocalizationObject (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(128) NOT NULL UNIQUE,
	State INT NOT NULL DEFAULT 1
);

-- The text of each state of a document class in each language.
CREATE TABLE StateGlobal (
	Class SMALLINT NOT NULL,
	State INT NOT NULL,
	Language VARCHAR(10) NOT NULL,
	UIText VARCHAR(255) NULL,
	PRIMARY KEY (Class, State, Language)
);
