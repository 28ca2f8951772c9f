DELIMITER ;;

-- SuperTimer (Garrotro.Adf.SuperTimer): saving and loading a user's timers, the time entries a stopped timer makes, the project of a
-- document, the lists of its edit dialog.

-- The project a document belongs to (the project itself for a project), or NULL.
CREATE FUNCTION fnPjm5GetDocumentProject(DocumentClass SMALLINT, DocumentID INT) RETURNS INT READS SQL DATA
	RETURN CASE (SELECT c.Code FROM Class c WHERE c.Class = DocumentClass)
		WHEN 'Pjm5.Project' THEN DocumentID
		WHEN 'Pjm5.Issue' THEN (SELECT i.ProjectID FROM Issue i WHERE i.ID = DocumentID)
		WHEN 'Pjm5.Task' THEN (SELECT t.ProjectID FROM Task t WHERE t.ID = DocumentID)
		WHEN 'Pjm5.ServiceRequest' THEN (SELECT r.ProjectID FROM ServiceRequest r WHERE r.ID = DocumentID)
		WHEN 'Pjm5.ServiceAssignment' THEN (SELECT a.ProjectID FROM ServiceAssignment a WHERE a.ID = DocumentID)
	END;;

-- Whether the document is assigned to the employee (the current one when NULL); documents that are assigned to no one
-- may be used by everyone.
CREATE FUNCTION fnPjm5IsDocumentAssignedTo(DocumentClass SMALLINT, DocumentID INT, EmployeeID INT) RETURNS BOOLEAN READS SQL DATA
	RETURN CASE (SELECT c.Code FROM Class c WHERE c.Class = DocumentClass)
		WHEN 'Pjm5.Task' THEN EXISTS (SELECT 1 FROM Task t WHERE t.ID = DocumentID
			AND t.EmployeeID = COALESCE(EmployeeID, adfGetCurrentEmployeeID()))
		WHEN 'Pjm5.Appointment' THEN EXISTS (SELECT 1 FROM Appointment a WHERE a.ID = DocumentID
			AND a.EmployeeID = COALESCE(EmployeeID, adfGetCurrentEmployeeID()))
		ELSE TRUE
	END;;

-- Saves a timer from its XML (SuperTimer.WriteXml); ID 0 makes a new one and returns its ID. A stopped timer turns its
-- runs into time entries of the current employee, which come back as document records (ID, Class, State, FileAs);
-- a stopped timer that is not persistent, and a deleted one, is removed.
CREATE PROCEDURE adfSuperTimerSave(INOUT ID INT, IN `Xml` TEXT)
BEGIN
	DECLARE State INT DEFAULT ExtractValue(`Xml`, '/SuperTimer/State');
	DECLARE Persistent BOOLEAN DEFAULT ExtractValue(`Xml`, '/SuperTimer/Persistent') = 'true';
	DECLARE FileAs VARCHAR(1024) DEFAULT REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(`Xml`, '/SuperTimer/FileAs'),
		'&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&apos;', ''''), '&amp;', '&');
	DECLARE Comments TEXT DEFAULT REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(`Xml`, '/SuperTimer/Comments'),
		'&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&apos;', ''''), '&amp;', '&');
	DECLARE ActivityTypeID INT DEFAULT NULLIF(ExtractValue(`Xml`, '/SuperTimer/ActivityTypeID'), '');
	DECLARE DocumentClass SMALLINT DEFAULT NULLIF(ExtractValue(`Xml`, '/SuperTimer/DocumentClass'), '');
	DECLARE DocumentID INT DEFAULT NULLIF(ExtractValue(`Xml`, '/SuperTimer/DocumentID'), '');
	DECLARE BusinessCardClass SMALLINT DEFAULT NULLIF(ExtractValue(`Xml`, '/SuperTimer/BusinessCardClass'), '');
	DECLARE BusinessCardID INT DEFAULT NULLIF(ExtractValue(`Xml`, '/SuperTimer/BusinessCardID'), '');
	DECLARE Entries INT DEFAULT ExtractValue(`Xml`, 'count(/SuperTimer/Entries/Entry)');
	DECLARE EntryFileAs VARCHAR(1024) DEFAULT NULLIF(FileAs, '');
	DECLARE i INT DEFAULT 1;
	DECLARE Own BOOLEAN;
	DECLARE StartTime, EndTime DATETIME;

	IF ID = 0 THEN
		INSERT INTO SuperTimer (UserID, State) VALUES (adfGetCurrentUserID(), State);
		SET ID = LAST_INSERT_ID();
	END IF;
	SET Own = EXISTS (SELECT 1 FROM SuperTimer t WHERE t.ID = ID AND t.UserID = adfGetCurrentUserID());
	DROP TEMPORARY TABLE IF EXISTS SuperTimerTimeEntry;
	CREATE TEMPORARY TABLE SuperTimerTimeEntry (ID INT NOT NULL);
	IF Own THEN
		UPDATE SuperTimer t SET t.State = State, t.FileAs = NULLIF(FileAs, ''), t.Comments = NULLIF(Comments, ''),
			t.DocumentClass = DocumentClass, t.DocumentID = DocumentID, t.BusinessCardClass = BusinessCardClass,
			t.BusinessCardID = BusinessCardID, t.Persistent = Persistent, t.ActivityTypeID = ActivityTypeID
		WHERE t.ID = ID;
		DELETE FROM SuperTimerEntry WHERE SuperTimerID = ID;
		IF State = 3 AND EntryFileAs IS NULL AND DocumentClass IS NOT NULL THEN
			SET @adfID = DocumentID, @adfFileAs = NULL,
				@adfSql = CONCAT('SELECT d.FileAs INTO @adfFileAs FROM ', adfClassTable(DocumentClass), ' d WHERE d.ID = ?');
			PREPARE s FROM @adfSql;
			EXECUTE s USING @adfID;
			DEALLOCATE PREPARE s;
			SET EntryFileAs = @adfFileAs;
		END IF;
		WHILE i <= Entries DO
			SET StartTime = STR_TO_DATE(LEFT(ExtractValue(`Xml`, CONCAT('/SuperTimer/Entries/Entry[', i, ']/Start')), 19), '%Y-%m-%dT%H:%i:%s'),
				EndTime = STR_TO_DATE(LEFT(NULLIF(ExtractValue(`Xml`, CONCAT('/SuperTimer/Entries/Entry[', i, ']/End')), ''), 19), '%Y-%m-%dT%H:%i:%s');
			IF State = 3 AND EndTime IS NOT NULL THEN
				INSERT INTO TimeEntry (EmployeeID, FileAs, StartTime, EndTime, Comments, ProjectID, DocumentClass, DocumentID,
					ContactClass, ContactID, ActivityTypeID)
				VALUES (adfGetCurrentEmployeeID(), EntryFileAs, StartTime, EndTime, NULLIF(Comments, ''),
					fnPjm5GetDocumentProject(DocumentClass, DocumentID), DocumentClass, DocumentID, BusinessCardClass,
					BusinessCardID, ActivityTypeID);
				INSERT INTO SuperTimerTimeEntry VALUES (LAST_INSERT_ID());
			ELSEIF State IN (1, 2) THEN
				INSERT INTO SuperTimerEntry (SuperTimerID, StartTime, EndTime) VALUES (ID, StartTime, EndTime);
			END IF;
			SET i = i + 1;
		END WHILE;
		IF State = 4 OR State = 3 AND NOT Persistent THEN
			DELETE FROM SuperTimer WHERE SuperTimer.ID = ID;
		END IF;
	END IF;
	SELECT e.ID, c.Class, e.State, e.FileAs FROM SuperTimerTimeEntry n JOIN TimeEntry e ON e.ID = n.ID
		JOIN Class c ON c.Code = 'Pjm5.TimeEntry' ORDER BY e.StartTime;
	DROP TEMPORARY TABLE SuperTimerTimeEntry;
END;;

-- The current user's timers, then their runs.
CREATE PROCEDURE adfSuperTimerBrowse()
BEGIN
	SELECT t.ID, t.State, t.FileAs, t.Comments, t.DocumentClass, t.DocumentID, t.BusinessCardClass, t.BusinessCardID,
		t.Persistent, t.ActivityTypeID
	FROM SuperTimer t WHERE t.UserID = adfGetCurrentUserID() ORDER BY t.ID;
	SELECT e.SuperTimerID, e.StartTime, e.EndTime
	FROM SuperTimerEntry e JOIN SuperTimer t ON t.ID = e.SuperTimerID
	WHERE t.UserID = adfGetCurrentUserID() ORDER BY e.SuperTimerID, e.StartTime;
END;;

-- The activity types a timer may have: every type with State 0 (when it has no project), and each project's types
-- with their State in the project.
CREATE PROCEDURE pjm5ProjectActivityTypeList()
	SELECT a.ID, a.Name, NULL AS ProjectID, 0 AS State FROM ActivityType a
	UNION ALL
	SELECT a.ID, a.Name, p.ProjectID, p.State FROM ProjectActivityType p JOIN ActivityType a ON a.ID = p.ActivityTypeID;;

-- The projects a user picks from by name, with their state.
CREATE PROCEDURE pjm5OwnProjectsList()
	SELECT p.ID, p.FileAs, p.State FROM Project p ORDER BY p.FileAs;;
