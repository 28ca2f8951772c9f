DELIMITER ;;

-- Attachments of documents (001 UI/Attachment.cs, the comments' attachment strip of a card): files kept with the
-- document in Attachment (Type 0, a file).

CREATE PROCEDURE adfAttachmentGet(IN ID INT)
	SELECT a.ID, a.Name, 0 AS Type, a.DocumentClass AS Class, a.DocumentID FROM Attachment a WHERE a.ID = ID;;

CREATE PROCEDURE adfAttachmentDataGet(IN ID INT)
	SELECT a.Data FROM Attachment a WHERE a.ID = ID;;

CREATE PROCEDURE adfAttachmentDataUpdate(IN ID INT, IN Data LONGBLOB)
	UPDATE Attachment a SET a.Data = Data WHERE a.ID = ID;;

-- The attachments of the document DocumentID of the class DocumentClass.
CREATE PROCEDURE adfAttachmentBrowse(IN DocumentClass SMALLINT, IN DocumentID INT)
	SELECT a.ID, a.Name, 0 AS Type, a.DocumentClass AS Class, a.DocumentID FROM Attachment a
	WHERE a.DocumentClass = DocumentClass AND a.DocumentID = DocumentID ORDER BY a.ID;;

-- A new, still empty attachment named Name of the document; its data follows with adfAttachmentDataUpdate.
CREATE PROCEDURE adfAttachmentCreate(IN DocumentClass SMALLINT, IN DocumentID INT, IN Name VARCHAR(255), OUT ID INT)
BEGIN
	INSERT INTO Attachment (DocumentClass, DocumentID, Name, Data) VALUES (DocumentClass, DocumentID, Name, '');
	SET ID = LAST_INSERT_ID();
END;;

DELIMITER ;
