DELIMITER ;;

-- Attachments of documents (UI/Attachment.cs in Garrotro.Adf, the comments' attachment strip of a card): files kept with the
-- document in Attachment (Type 0, a file), or links to another document (Type 1: LinkClass and LinkID, given as Class
-- and DocumentID).

CREATE PROCEDURE adfAttachmentGet(IN ID INT)
	SELECT a.ID, a.Name, IF(a.LinkID IS NULL, 0, 1) AS Type, IFNULL(a.LinkClass, a.DocumentClass) AS Class,
		IFNULL(a.LinkID, a.DocumentID) AS DocumentID FROM Attachment a WHERE a.ID = ID;;

CREATE PROCEDURE adfAttachmentDataGet(IN ID INT)
	SELECT a.Data FROM Attachment a WHERE a.ID = ID;;

CREATE PROCEDURE adfAttachmentDataUpdate(IN ID INT, IN Data LONGBLOB)
	UPDATE Attachment a SET a.Data = Data WHERE a.ID = ID;;

-- The attachments of the document DocumentID of the class DocumentClass.
CREATE PROCEDURE adfAttachmentBrowse(IN DocumentClass SMALLINT, IN DocumentID INT)
	SELECT a.ID, a.Name, IF(a.LinkID IS NULL, 0, 1) AS Type, IFNULL(a.LinkClass, a.DocumentClass) AS Class,
		IFNULL(a.LinkID, a.DocumentID) AS DocumentID FROM Attachment a
	WHERE a.DocumentClass = DocumentClass AND a.DocumentID = DocumentID ORDER BY a.ID;;

-- A new, still empty attachment named Name of the document; its data follows with adfAttachmentDataUpdate. With
-- LinkClass and LinkID it is a link to that document.
CREATE PROCEDURE adfAttachmentCreate(IN DocumentClass SMALLINT, IN DocumentID INT, IN Name VARCHAR(255),
	IN LinkClass SMALLINT, IN LinkID INT, OUT ID INT)
BEGIN
	INSERT INTO Attachment (DocumentClass, DocumentID, Name, Data, LinkClass, LinkID)
	VALUES (DocumentClass, DocumentID, Name, '', LinkClass, LinkID);
	SET ID = LAST_INSERT_ID();
END;;

DELIMITER ;
