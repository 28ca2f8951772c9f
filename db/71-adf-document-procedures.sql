DELIMITER ;;

-- Procedures the framework runs on any document: read by class and ID or by name, read marks, labels, flags,
-- categories, the last documents, stickers, reminders, user fields, conditions. Lists of changes come as
-- <List><Item><Name/><State/></Item></List> (State 1 added, 2 deleted).

-- The table of a class's documents, for dynamic statements.
CREATE FUNCTION adfClassTable(Class SMALLINT) RETURNS VARCHAR(130) READS SQL DATA
	RETURN (SELECT CONCAT('`', c.TableName, '`') FROM Class c WHERE c.Class = Class);;

CREATE PROCEDURE adfDocumentGet(IN Class SMALLINT, IN ID INT)
BEGIN
	SET @adfClass = Class, @adfID = ID,
		@adfSql = CONCAT('SELECT d.ID, c.Class, d.State, d.FileAs FROM ', adfClassTable(Class), ' d JOIN Class c ON c.Class = ? WHERE d.ID = ?');
	PREPARE s FROM @adfSql;
	EXECUTE s USING @adfClass, @adfID;
	DEALLOCATE PREPARE s;
END;;

-- The documents whose name is FileAs or starts with it, the same name first.
CREATE PROCEDURE adfDocumentGetByName(IN Class SMALLINT, IN FileAs VARCHAR(255))
BEGIN
	SET @adfClass = Class, @adfFileAs = FileAs, @adfSql = CONCAT('SELECT d.ID, c.Class, d.State, d.FileAs FROM ', adfClassTable(Class),
		' d JOIN Class c ON c.Class = ? WHERE d.FileAs LIKE CONCAT(?, ''%'') ORDER BY d.FileAs <> ?, d.FileAs');
	PREPARE s FROM @adfSql;
	EXECUTE s USING @adfClass, @adfFileAs, @adfFileAs;
	DEALLOCATE PREPARE s;
END;;

-- Whether the user may see the document (no document of a known class is confidential yet).
CREATE FUNCTION fnPjm5CanViewDocument(DocumentClass SMALLINT, DocumentID INT) RETURNS BOOLEAN READS SQL DATA
	RETURN EXISTS (SELECT 1 FROM Class c WHERE c.Class = DocumentClass);;

CREATE PROCEDURE adfDocumentSetRead(IN DocumentClass SMALLINT, IN DocumentID INT, IN `Read` BOOLEAN)
	IF `Read` THEN
		INSERT IGNORE INTO DocumentRead (UserID, DocumentClass, DocumentID) VALUES (adfGetCurrentUserID(), DocumentClass, DocumentID);
	ELSE
		DELETE FROM DocumentRead WHERE UserID = adfGetCurrentUserID() AND DocumentRead.DocumentClass = DocumentClass
			AND DocumentRead.DocumentID = DocumentID;
	END IF;;

-- The value of the first row of a condition's query (SELECT [column] FROM [table] WHERE filter, ^ for quotes).
CREATE PROCEDURE adfGetValueForCommands(IN RequestString TEXT, OUT Output TEXT)
BEGIN
	SET @adfOutput = NULL,
		@adfSql = CONCAT(REPLACE(REPLACE(REPLACE(RequestString, '[', '`'), ']', '`'), '^', ''''), ' LIMIT 1 INTO @adfOutput');
	PREPARE s FROM @adfSql;
	EXECUTE s;
	DEALLOCATE PREPARE s;
	SET Output = @adfOutput;
END;;

CREATE PROCEDURE adfLabelBrowse(IN Class SMALLINT)
	SELECT l.Color, l.Text FROM Label l WHERE l.Class = Class ORDER BY l.Color;;

CREATE PROCEDURE adfLabelUpdate(IN Class SMALLINT, IN Color INT, IN Text VARCHAR(255))
	REPLACE INTO Label (Class, Color, Text) VALUES (Class, Color, Text);;

-- No colour takes the label off.
CREATE PROCEDURE adfSetLabel(IN Class SMALLINT, IN ID INT, IN Color INT)
	IF Color IS NULL THEN
		DELETE FROM DocumentLabel WHERE DocumentLabel.DocumentClass = Class AND DocumentLabel.DocumentID = ID;
	ELSE
		REPLACE INTO DocumentLabel (DocumentClass, DocumentID, Color) VALUES (Class, ID, Color);
	END IF;;

CREATE PROCEDURE adfContactFlagUpdate(IN ID INT, IN Flag TINYINT UNSIGNED)
	UPDATE Contact d SET d.Flag = Flag WHERE d.ID = ID;;
CREATE PROCEDURE adfTaskFlagUpdate(IN ID INT, IN Flag TINYINT UNSIGNED)
	UPDATE Task d SET d.Flag = Flag WHERE d.ID = ID;;
CREATE PROCEDURE adfAppointmentFlagUpdate(IN ID INT, IN Flag TINYINT UNSIGNED)
	UPDATE Appointment d SET d.Flag = Flag WHERE d.ID = ID;;
CREATE PROCEDURE adfTimeEntryFlagUpdate(IN ID INT, IN Flag TINYINT UNSIGNED)
	UPDATE TimeEntry d SET d.Flag = Flag WHERE d.ID = ID;;
CREATE PROCEDURE adfIssueFlagUpdate(IN ID INT, IN Flag TINYINT UNSIGNED)
	UPDATE Issue d SET d.Flag = Flag WHERE d.ID = ID;;
CREATE PROCEDURE adfStickerFlagUpdate(IN ID INT, IN Flag TINYINT UNSIGNED)
	UPDATE Sticker d SET d.Flag = Flag WHERE d.ID = ID;;

-- The categories the class offers within the parent document ReferenceID; the changed ones.
CREATE PROCEDURE adfCategoryBrowse(IN DocumentGuid CHAR(36), IN ReferenceID INT)
	SELECT c.ID, c.Name FROM Category c WHERE c.ClassGuid = DocumentGuid AND c.ReferenceID <=> ReferenceID ORDER BY c.Name;;

CREATE PROCEDURE adfCategoryUpdate(IN DocumentGuid CHAR(36), IN ReferenceID INT, IN `Xml` TEXT)
BEGIN
	DECLARE i INT DEFAULT 1;
	DECLARE Name VARCHAR(255);
	WHILE i <= ExtractValue(`Xml`, 'count(/List/Item)') DO
		SET Name = ExtractValue(`Xml`, CONCAT('/List/Item[', i, ']/Name'));
		DELETE FROM Category WHERE Category.ClassGuid = DocumentGuid AND Category.ReferenceID <=> ReferenceID AND Category.Name = Name;
		IF ExtractValue(`Xml`, CONCAT('/List/Item[', i, ']/State')) <> '2' THEN
			INSERT INTO Category (ClassGuid, ReferenceID, Name) VALUES (DocumentGuid, ReferenceID, Name);
		END IF;
		SET i = i + 1;
	END WHILE;
END;;

CREATE PROCEDURE adfDocumentCategoryBrowse(IN DocumentID INT, IN DocumentClass SMALLINT)
	SELECT c.ID, c.Name FROM DocumentCategory c WHERE c.DocumentClass = DocumentClass AND c.DocumentID = DocumentID ORDER BY c.Name;;

CREATE PROCEDURE adfDocumentCategoryUpdate(IN DocumentID INT, IN DocumentClass SMALLINT, IN `Xml` TEXT)
BEGIN
	DECLARE i INT DEFAULT 1;
	DECLARE Name VARCHAR(255);
	WHILE i <= ExtractValue(`Xml`, 'count(/List/Item)') DO
		SET Name = ExtractValue(`Xml`, CONCAT('/List/Item[', i, ']/Name'));
		IF ExtractValue(`Xml`, CONCAT('/List/Item[', i, ']/State')) = '2' THEN
			DELETE FROM DocumentCategory WHERE DocumentCategory.DocumentClass = DocumentClass
				AND DocumentCategory.DocumentID = DocumentID AND DocumentCategory.Name = Name;
		ELSE
			INSERT IGNORE INTO DocumentCategory (DocumentClass, DocumentID, Name) VALUES (DocumentClass, DocumentID, Name);
		END IF;
		SET i = i + 1;
	END WHILE;
END;;

-- The user's last documents of the class in the order added; an added document goes last and the list keeps nine.
CREATE PROCEDURE pjm6LastDocumentGet(IN DocumentClass SMALLINT)
	SELECT l.DocumentClass, c.Code AS DocumentClassName, l.DocumentID, l.ProjectID
	FROM LastDocument l JOIN Class c ON c.Class = l.DocumentClass
	WHERE l.UserID = adfGetCurrentUserID() AND l.DocumentClass = DocumentClass ORDER BY l.Position;;

CREATE PROCEDURE pjm6LastDocumentAdd(IN DocumentClass SMALLINT, IN DocumentID INT, IN ProjectID INT)
BEGIN
	CALL pjm6LastDocumentRemove(DocumentClass, DocumentID);
	INSERT INTO LastDocument (UserID, DocumentClass, DocumentID, ProjectID)
		VALUES (adfGetCurrentUserID(), DocumentClass, DocumentID, NULLIF(ProjectID, -1));
	DELETE FROM LastDocument WHERE LastDocument.UserID = adfGetCurrentUserID() AND LastDocument.DocumentClass = DocumentClass
		AND LastDocument.Position <= (SELECT l.Position FROM (SELECT * FROM LastDocument) l WHERE l.UserID = adfGetCurrentUserID()
			AND l.DocumentClass = DocumentClass ORDER BY l.Position DESC LIMIT 9, 1);
END;;

CREATE PROCEDURE pjm6LastDocumentRemove(IN DocumentClass SMALLINT, IN DocumentID INT)
	DELETE FROM LastDocument WHERE LastDocument.UserID = adfGetCurrentUserID() AND LastDocument.DocumentClass = DocumentClass
		AND LastDocument.DocumentID = DocumentID;;

-- Stickers the current user received (StateSelector 1: those not read yet).
CREATE PROCEDURE adfStickerGet(IN ID INT)
	SELECT s.ID, s.State, s.Flag, s.Comments, s.Settings, s.Created, s.CreatedBy, s.Modified, s.ModifiedBy FROM Sticker s WHERE s.ID = ID;;

CREATE PROCEDURE adfStickerBrowse(IN StateSelector INT)
	SELECT s.ID, s.State, s.Flag, s.Comments, s.Settings, s.Created, s.CreatedBy, s.Modified, s.ModifiedBy
	FROM Sticker s JOIN Class c ON c.Code = 'Adf.Sticker'
	WHERE s.RecipientUserID = adfGetCurrentUserID() AND (StateSelector = 0 OR NOT EXISTS (SELECT 1 FROM DocumentRead r
		WHERE r.UserID = s.RecipientUserID AND r.DocumentClass = c.Class AND r.DocumentID = s.ID))
	ORDER BY s.Created;;

CREATE PROCEDURE adfStickerCreate(IN FileAs VARCHAR(255), IN RecipientUserID INT, IN Comments TEXT, IN Settings TEXT)
BEGIN
	INSERT INTO Sticker (RecipientUserID, FileAs, Comments, Settings, CreatedBy, ModifiedBy)
		VALUES (RecipientUserID, FileAs, Comments, Settings, adfGetCurrentUserID(), adfGetCurrentUserID());
	CALL adfStickerGet(LAST_INSERT_ID());
END;;

CREATE PROCEDURE adfStickerUpdate(IN ID INT, IN FileAs VARCHAR(255), IN RecipientUserID INT, IN Comments TEXT, IN Settings TEXT)
BEGIN
	UPDATE Sticker s SET s.FileAs = FileAs, s.RecipientUserID = RecipientUserID, s.Comments = Comments, s.Settings = Settings,
		s.Modified = NOW(), s.ModifiedBy = adfGetCurrentUserID() WHERE s.ID = ID;
	CALL adfStickerGet(ID);
END;;

CREATE PROCEDURE adfStickerDelete(IN ID INT)
	DELETE FROM Sticker WHERE Sticker.ID = ID;;

-- Reminders.
CREATE PROCEDURE pjm7ReminderForUserGet(IN ReminderID INT, IN UserID INT)
	SELECT r.* FROM Reminder r WHERE r.ID = ReminderID AND r.UserID = UserID;;

CREATE PROCEDURE pjm7ReminderForUserCreate(IN DocumentClass SMALLINT, IN DocumentID INT, IN ReminderSubtype VARCHAR(10),
	IN ReminderEventTime DATETIME, IN ReminderState INT, IN ReminderInterval INT, IN ReminderDescription TEXT, IN UserID INT, IN Now DATETIME)
	INSERT INTO Reminder (UserID, DocumentClass, DocumentID, Subtype, EventTime, State, NextInterval, OriginalInterval, IsTimeFormat, Description, Created)
	VALUES (UserID, DocumentClass, DocumentID, ReminderSubtype, ReminderEventTime, ReminderState, ReminderInterval, ReminderInterval,
		(SELECT t.IsTimeFormat FROM ReminderType t WHERE t.Subtype = ReminderSubtype), ReminderDescription, Now);;

CREATE PROCEDURE pjm7ReminderForUserUpdate(IN ReminderID INT, IN ReminderEventTime DATETIME, IN ReminderState INT, IN ReminderInterval INT,
	IN ReminderDescription TEXT, IN UserID INT, IN Now DATETIME)
	UPDATE Reminder r SET r.EventTime = ReminderEventTime, r.State = ReminderState, r.NextInterval = ReminderInterval,
		r.OriginalInterval = ReminderInterval, r.Description = ReminderDescription
	WHERE r.ID = ReminderID AND r.UserID = UserID;;

CREATE PROCEDURE pjm7ReminderForUserDismiss(IN ReminderID INT)
	UPDATE Reminder r SET r.State = 0 WHERE r.ID = ReminderID;;

-- The user's active reminders of the document, the first due first.
CREATE PROCEDURE pjm7ReminderForUserByDocumentBrowse(IN DocumentID INT, IN DocumentClass SMALLINT, IN UserID INT)
	SELECT r.* FROM Reminder r
	WHERE r.DocumentClass = DocumentClass AND r.DocumentID = DocumentID AND r.UserID = UserID AND r.State = 1
	ORDER BY r.EventTime - INTERVAL r.NextInterval MINUTE;;

CREATE PROCEDURE pjm7ActiveReminderForDocumentGet(IN DocumentID INT, IN DocumentClass SMALLINT, IN UserID INT)
	SELECT r.* FROM Reminder r
	WHERE r.DocumentClass = DocumentClass AND r.DocumentID = DocumentID AND r.UserID = UserID AND r.State = 1
	ORDER BY r.EventTime - INTERVAL r.NextInterval MINUTE LIMIT 1;;

CREATE PROCEDURE pjm7ReminderForUserDismissFirstActive(IN DocumentID INT, IN DocumentClass SMALLINT, IN UserID INT)
	UPDATE Reminder r SET r.State = 0
	WHERE r.DocumentClass = DocumentClass AND r.DocumentID = DocumentID AND r.UserID = UserID AND r.State = 1
	ORDER BY r.EventTime - INTERVAL r.NextInterval MINUTE LIMIT 1;;

-- A reminder (subtype UR) at the start of the working day: QuickReminderType 0 today, 1 tomorrow, 2 Friday, 3 next Monday;
-- its description the first one the reminder window offers a UR reminder of the class.
CREATE PROCEDURE pjm7QuickReminderForUserCreate(IN DocumentID INT, IN DocumentClass SMALLINT, IN UserID INT, IN QuickReminderType INT)
	INSERT INTO Reminder (UserID, DocumentClass, DocumentID, Subtype, EventTime, State, NextInterval, OriginalInterval, IsTimeFormat, Description, Created)
	VALUES (UserID, DocumentClass, DocumentID, 'UR', CASE QuickReminderType
		WHEN 0 THEN CURRENT_DATE + INTERVAL 9 HOUR
		WHEN 1 THEN CURRENT_DATE + INTERVAL 1 DAY + INTERVAL 9 HOUR
		WHEN 2 THEN CURRENT_DATE + INTERVAL 4 - WEEKDAY(CURRENT_DATE) DAY + INTERVAL 9 HOUR
		ELSE CURRENT_DATE + INTERVAL 7 - WEEKDAY(CURRENT_DATE) DAY + INTERVAL 9 HOUR END, 1, 0, 0, 1,
		(SELECT d.Description FROM ReminderDescription d WHERE d.Subtype = 'UR' AND (d.Class IS NULL OR d.Class = DocumentClass) ORDER BY d.ID LIMIT 1), NOW());;

-- The reminder defaults of the current user (its own rows first); InitialState as int, as the readers cast it.
CREATE PROCEDURE pjm7ReminderUserSettingsGet()
	SELECT s.Class, s.Subtype, CAST(s.InitialState AS INT) AS InitialState, s.InitialInterval FROM ReminderSetting s
	WHERE s.UserID = adfGetCurrentUserID() OR s.UserID IS NULL ORDER BY s.UserID IS NULL;;

-- User fields of a class and their values.
CREATE PROCEDURE adfPropertyBrowse(IN Class SMALLINT)
	SELECT p.ID, p.Name, p.Type, p.Format, p.BuiltIn FROM Property p WHERE p.Class = Class ORDER BY p.ID;;

CREATE PROCEDURE adfPropertyCreate(IN Class SMALLINT, IN Name VARCHAR(128), IN Type VARCHAR(32), IN Format VARCHAR(32))
BEGIN
	INSERT INTO Property (Class, Name, Type, Format) VALUES (Class, Name, Type, Format);
	SELECT LAST_INSERT_ID();
END;;

CREATE PROCEDURE adfPropertyUpdate(IN ID INT, IN Format VARCHAR(32))
	UPDATE Property p SET p.Format = Format WHERE p.ID = ID;;

CREATE PROCEDURE adfPropertyDelete(IN ID INT)
BEGIN
	DELETE FROM PropertyValue WHERE PropertyValue.PropertyID = ID;
	DELETE FROM Property WHERE Property.ID = ID;
END;;

CREATE PROCEDURE adfPropertyValueBrowse(IN Class SMALLINT, IN ID INT)
	SELECT v.PropertyID, v.Value FROM PropertyValue v WHERE v.DocumentClass = Class AND v.DocumentID = ID;;

-- No value takes the field's value off.
CREATE PROCEDURE adfPropertyValueUpdate(IN DocumentClass SMALLINT, IN DocumentID INT, IN PropertyID INT, IN Value TEXT)
	IF Value IS NULL THEN
		DELETE FROM PropertyValue WHERE PropertyValue.DocumentClass = DocumentClass AND PropertyValue.DocumentID = DocumentID
			AND PropertyValue.PropertyID = PropertyID;
	ELSE
		REPLACE INTO PropertyValue (DocumentClass, DocumentID, PropertyID, Value) VALUES (DocumentClass, DocumentID, PropertyID, Value);
	END IF;;

-- The value of the user field Name of a document of the class Class (its code).
CREATE PROCEDURE pjm5UDFGet(IN Class VARCHAR(100), IN ID INT, IN Name VARCHAR(128), OUT Value TEXT)
	SET Value = (SELECT v.Value FROM PropertyValue v JOIN Property p ON p.ID = v.PropertyID JOIN Class c ON c.Class = p.Class
		WHERE c.Code = Class AND p.Name = Name AND v.DocumentID = ID);;
