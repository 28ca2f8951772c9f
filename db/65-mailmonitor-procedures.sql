DELIMITER ;;

-- Procedures of the mailbox monitor service (Garrotro.ProjectMate.Exchange): mail filed as issues, with their attachments.

-- An issue of the project with that code; its number is the project code and the issue ID.
CREATE PROCEDURE IssueImport(IN ProjectCode VARCHAR(50), IN PriorityID INT, IN DueDate DATETIME, IN Subject VARCHAR(255),
	IN Comments TEXT, IN `From` VARCHAR(200), OUT Number VARCHAR(50), OUT ID INT, OUT Class SMALLINT)
BEGIN
	DECLARE ProjectID INT DEFAULT (SELECT p.ID FROM Project p WHERE p.Code = ProjectCode);
	IF ProjectID IS NULL THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'No project has this code';
	END IF;
	INSERT INTO Issue (ProjectID, PriorityID, DueDate, Subject, Comments, EmailFrom)
		VALUES (ProjectID, PriorityID, DueDate, Subject, Comments, `From`);
	SET ID = LAST_INSERT_ID(), Class = 5, Number = CONCAT(ProjectCode, '-', ID);
	UPDATE Issue SET Issue.Number = Number WHERE Issue.ID = ID;
END;;

-- The mail parser: a subject that starts with a project's code in brackets ("[CODE] ...") files the mail under that
-- project; other mail gets no number, and the monitor takes the project from the recipients.
CREATE PROCEDURE MailParser(IN PriorityID INT, IN DueDate DATETIME, IN Subject VARCHAR(255), IN Comments TEXT,
	IN EmailFrom VARCHAR(200), OUT Number VARCHAR(50), OUT ID INT, OUT Class SMALLINT)
BEGIN
	DECLARE Code VARCHAR(50) DEFAULT (SELECT p.Code FROM Project p
		WHERE LEFT(Subject, CHAR_LENGTH(p.Code) + 2) = CONCAT('[', p.Code, ']') LIMIT 1);
	IF Code IS NOT NULL THEN
		CALL IssueImport(Code, PriorityID, DueDate, Subject, Comments, EmailFrom, Number, ID, Class);
	END IF;
END;;

-- The mailbox of each project that has one, and the project's code.
CREATE PROCEDURE ProjectMailboxes()
	SELECT p.Mailbox, p.Code FROM Project p WHERE p.Mailbox IS NOT NULL;;

CREATE PROCEDURE BlobCreate(IN Class SMALLINT, IN DocumentID INT, IN Name VARCHAR(255), OUT ID INT)
BEGIN
	INSERT INTO Attachment (DocumentClass, DocumentID, Name, Data) VALUES (Class, DocumentID, Name, '');
	SET ID = LAST_INSERT_ID();
END;;

CREATE PROCEDURE BlobWrite(IN ID INT, IN Data LONGBLOB)
	UPDATE Attachment SET Attachment.Data = CONCAT(Attachment.Data, Data) WHERE Attachment.ID = ID;;
