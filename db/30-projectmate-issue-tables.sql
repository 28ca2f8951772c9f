-- Projects, their issues and the files attached to documents.
-- Document class of an issue (Attachment.DocumentClass): 5.

-- Mailbox: the address whose mail the mailbox monitor (Garrotro.ProjectMate.Exchange) files as issues of the project.
CREATE TABLE Project (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Code VARCHAR(50) NOT NULL UNIQUE,
	Name VARCHAR(255) NULL,
	Mailbox VARCHAR(200) NULL
);

-- PriorityID: 0 low, 500 normal, 1000 high. EmailFrom: the sender of the mail the issue came from.
CREATE TABLE Issue (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Number VARCHAR(50) NULL,
	ProjectID INT NOT NULL,
	PriorityID INT NOT NULL DEFAULT 500,
	DueDate DATETIME NULL,
	Subject VARCHAR(255) NOT NULL,
	Comments TEXT NULL,
	EmailFrom VARCHAR(200) NULL,
	Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	FOREIGN KEY (ProjectID) REFERENCES Project (ID)
);

CREATE TABLE Attachment (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	Data LONGBLOB NOT NULL,
	LinkClass SMALLINT NULL,
	LinkID INT NULL,
	KEY (DocumentClass, DocumentID)
);
