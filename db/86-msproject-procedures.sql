DELIMITER ;;

-- MS Project links (Garrotro.ProjectMate.MspIntegration, Garrotro.ProjectMate.MspIntegration.Data). The Ms*Update procedures take the XML that MsProject, MsTask, MsResource and
-- MsAssignment write; the import (MsImport) then deletes what the file no longer holds, the export and the check-out
-- (MsExport, MsCheckOut) read the project back. Work in minutes.

-- The text of the element at Path (ExtractValue leaves the entities XmlWriter writes).
CREATE FUNCTION pjm6MsXmlValue(`Xml` MEDIUMTEXT, Path VARCHAR(255)) RETURNS TEXT DETERMINISTIC
	RETURN REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(`Xml`, Path), '&lt;', '<'), '&gt;', '>'), '&#xD;', '\r'),
		'&#xA;', '\n'), '&amp;', '&');;

-- The minutes of the busy entries of a task: of one assignment (AssignmentID), or of all (NULL); Overtime and
-- Committed NULL take both kinds.
CREATE FUNCTION pjm6MsBusyWork(TaskID INT, AssignmentID INT, Overtime INT, Committed INT) RETURNS DOUBLE READS SQL DATA
	RETURN (SELECT IFNULL(SUM(b.Planned), 0) FROM BusyEntry b WHERE b.TaskID = TaskID
		AND (AssignmentID IS NULL OR b.AssignmentID = AssignmentID) AND (Overtime IS NULL OR b.Overtime = Overtime)
		AND (Committed IS NULL OR b.Committed = Committed));;

-- Links the project to the file (a new project when the file names none of this database) and returns the link with
-- the IDs of the resources and tasks linked so far.
CREATE PROCEDURE pjm6MsProjectUpdate(IN `Xml` MEDIUMTEXT)
BEGIN
	DECLARE Instance CHAR(36) DEFAULT (SELECT p.Value FROM Parameter p WHERE p.GroupName = 'Instance' AND p.Name = 'Instance');
	DECLARE ProjectID INT DEFAULT NULLIF(ExtractValue(`Xml`, '/Project/ProjectID'), '');
	DECLARE Name VARCHAR(255) DEFAULT pjm6MsXmlValue(`Xml`, '/Project/Name');
	DECLARE ID INT;
	IF ExtractValue(`Xml`, '/Project/DatabaseGuid') <> Instance OR NOT EXISTS (SELECT 1 FROM Project p WHERE p.ID = ProjectID) THEN
		SET ProjectID = NULL;
	END IF;
	IF ProjectID IS NULL THEN
		INSERT INTO Project (Code, Name) VALUES (UUID(), Name);
		SET ProjectID = LAST_INSERT_ID();
		UPDATE Project p SET p.Code = CONCAT('MSP-', ProjectID) WHERE p.ID = ProjectID;
	END IF;
	SET ID = (SELECT m.ID FROM MsProject m WHERE m.ProjectID = ProjectID);
	IF ID IS NULL THEN
		INSERT INTO MsProject (ProjectID, Guid, DatabaseGuid) VALUES (ProjectID, ExtractValue(`Xml`, '/Project/Guid'), Instance);
		SET ID = LAST_INSERT_ID();
	END IF;
	UPDATE MsProject m SET m.ParentID = NULLIF(ExtractValue(`Xml`, '/Project/ParentID'), ''),
		m.ParentSummaryGuid = NULLIF(ExtractValue(`Xml`, '/Project/ParentSummaryGuid'), ''), m.Guid = ExtractValue(`Xml`, '/Project/Guid'),
		m.DatabaseGuid = Instance, m.Name = Name, m.FullName = pjm6MsXmlValue(`Xml`, '/Project/FullName'),
		m.CurrencyCode = ExtractValue(`Xml`, '/Project/CurrencyCode'), m.PriorityID = ExtractValue(`Xml`, '/Project/PriorityID'),
		m.FileVersion = ExtractValue(`Xml`, '/Project/FileVersion'), m.Modified = NOW(), m.ModifiedBy = adfGetCurrentUserID()
	WHERE m.ID = ID;
	SELECT m.ProjectID, m.ID, m.DatabaseGuid AS Instance, p.Code AS Number, m.DocumentItemID
	FROM MsProject m JOIN Project p ON p.ID = m.ProjectID WHERE m.ID = ID;
	SELECT r.ID FROM MsResource r WHERE r.MsProjectID = ID;
	SELECT t.ID FROM MsTask t WHERE t.MsProjectID = ID;
END;;

-- A work resource; an employee of its name joins the project.
CREATE PROCEDURE pjm6MsResourceUpdate(IN `Xml` MEDIUMTEXT)
BEGIN
	DECLARE MsProjectID INT DEFAULT ExtractValue(`Xml`, '/Resource/ProjectID');
	DECLARE Guid CHAR(36) DEFAULT ExtractValue(`Xml`, '/Resource/Guid');
	DECLARE Name VARCHAR(255) DEFAULT pjm6MsXmlValue(`Xml`, '/Resource/Name');
	DECLARE ProjectID INT DEFAULT (SELECT m.ProjectID FROM MsProject m WHERE m.ID = MsProjectID);
	DECLARE EmployeeID INT DEFAULT (SELECT c.ID FROM Contact c WHERE c.IsEmployee AND c.FileAs = Name ORDER BY c.ID LIMIT 1);
	DECLARE AssignmentID INT DEFAULT (SELECT a.ID FROM Assignment a WHERE a.ProjectID = ProjectID AND a.EmployeeID = EmployeeID LIMIT 1);
	DECLARE ID INT DEFAULT (SELECT r.ID FROM MsResource r WHERE r.MsProjectID = MsProjectID AND r.Guid = Guid);
	IF EmployeeID IS NOT NULL AND AssignmentID IS NULL THEN
		INSERT INTO Assignment (ProjectID, EmployeeID) VALUES (ProjectID, EmployeeID);
		SET AssignmentID = LAST_INSERT_ID();
	END IF;
	IF ID IS NULL THEN
		INSERT INTO MsResource (MsProjectID, Guid, UniqueID) VALUES (MsProjectID, Guid, 0);
		SET ID = LAST_INSERT_ID();
	END IF;
	UPDATE MsResource r SET r.UniqueID = ExtractValue(`Xml`, '/Resource/UniqueID'), r.Name = Name,
		r.Type = ExtractValue(`Xml`, '/Resource/Type'), r.AssignmentID = AssignmentID WHERE r.ID = ID;
	SELECT r.ID FROM MsResource r WHERE r.ID = ID;
END;;

-- A task of the file as a task of the project; returns the link and the IDs of its assignments linked so far.
CREATE PROCEDURE pjm6MsTaskUpdate(IN `Xml` MEDIUMTEXT)
BEGIN
	DECLARE MsProjectID INT DEFAULT ExtractValue(`Xml`, '/Task/ProjectID');
	DECLARE Guid CHAR(36) DEFAULT ExtractValue(`Xml`, '/Task/Guid');
	DECLARE Name VARCHAR(255) DEFAULT pjm6MsXmlValue(`Xml`, '/Task/Name');
	DECLARE PercentComplete DECIMAL(5,2) DEFAULT ExtractValue(`Xml`, '/Task/PercentComplete');
	DECLARE ID INT DEFAULT (SELECT t.ID FROM MsTask t WHERE t.MsProjectID = MsProjectID AND t.Guid = Guid);
	DECLARE TaskID INT DEFAULT (SELECT t.TaskID FROM MsTask t WHERE t.ID = ID);
	IF ID IS NULL THEN
		INSERT INTO Task (EmployeeID, Subject, ProjectID, FromMsProject)
			VALUES (adfGetCurrentEmployeeID(), Name, (SELECT m.ProjectID FROM MsProject m WHERE m.ID = MsProjectID), 1);
		SET TaskID = LAST_INSERT_ID();
		INSERT INTO MsTask (MsProjectID, TaskID, Guid, UniqueID) VALUES (MsProjectID, TaskID, Guid, 0);
		SET ID = LAST_INSERT_ID();
	END IF;
	UPDATE Task k SET k.Subject = Name, k.Body = NULLIF(pjm6MsXmlValue(`Xml`, '/Task/Notes'), ''),
		k.StartDate = ExtractValue(`Xml`, '/Task/Start'), k.DueDate = ExtractValue(`Xml`, '/Task/Finish'),
		k.Importance = ExtractValue(`Xml`, '/Task/PriorityID'), k.Complete = PercentComplete >= 100 WHERE k.ID = TaskID;
	UPDATE MsTask t SET t.UniqueID = ExtractValue(`Xml`, '/Task/UniqueID'), t.ParentGuid = ExtractValue(`Xml`, '/Task/ParentGuid'),
		t.WBS = pjm6MsXmlValue(`Xml`, '/Task/WBS'), t.PercentComplete = PercentComplete WHERE t.ID = ID;
	SELECT t.ID FROM MsTask t WHERE t.ID = ID;
	SELECT a.ID FROM MsAssignment a WHERE a.MsTaskID = ID;
END;;

-- An assignment; when its resource is an employee, the employee gets the task and the file's work day by day (days
-- whose work is committed keep it).
CREATE PROCEDURE pjm6MsAssignmentUpdate(IN `Xml` MEDIUMTEXT)
BEGIN
	DECLARE MsProjectID INT DEFAULT ExtractValue(`Xml`, '/Assignment/ProjectID');
	DECLARE Guid CHAR(36) DEFAULT ExtractValue(`Xml`, '/Assignment/Guid');
	DECLARE Units DOUBLE DEFAULT ExtractValue(`Xml`, '/Assignment/Units');
	DECLARE Work DOUBLE DEFAULT ExtractValue(`Xml`, '/Assignment/Work');
	DECLARE MsTaskID INT DEFAULT (SELECT t.ID FROM MsTask t WHERE t.MsProjectID = MsProjectID AND t.Guid = ExtractValue(`Xml`, '/Assignment/TaskGuid'));
	DECLARE MsResourceID INT DEFAULT (SELECT r.ID FROM MsResource r WHERE r.MsProjectID = MsProjectID AND r.Guid = ExtractValue(`Xml`, '/Assignment/ResourceGuid'));
	DECLARE TaskID INT DEFAULT (SELECT t.TaskID FROM MsTask t WHERE t.ID = MsTaskID);
	DECLARE AssignmentID INT DEFAULT (SELECT r.AssignmentID FROM MsResource r WHERE r.ID = MsResourceID);
	DECLARE ID INT DEFAULT (SELECT a.ID FROM MsAssignment a WHERE a.MsTaskID = MsTaskID AND a.Guid = Guid);
	DECLARE I INT DEFAULT 1;
	DECLARE N INT DEFAULT ExtractValue(`Xml`, 'count(/Assignment/TimephasedData/MsTimeScaleValue)');
	DECLARE V VARCHAR(100);
	IF ID IS NULL THEN
		INSERT INTO MsAssignment (MsTaskID, MsResourceID, Guid, UniqueID) VALUES (MsTaskID, MsResourceID, Guid, 0);
		SET ID = LAST_INSERT_ID();
	END IF;
	UPDATE MsAssignment a SET a.MsResourceID = MsResourceID, a.UniqueID = ExtractValue(`Xml`, '/Assignment/UniqueID'), a.Units = Units,
		a.Work = Work WHERE a.ID = ID;
	IF AssignmentID IS NOT NULL THEN
		INSERT INTO TaskAssignment (TaskID, AssignmentID, Units, Work) VALUES (TaskID, AssignmentID, Units, Work)
			ON DUPLICATE KEY UPDATE Units = VALUES(Units), Work = VALUES(Work), State = 0, MsAvailable = 1;
		DELETE FROM BusyEntry WHERE BusyEntry.TaskID = TaskID AND BusyEntry.AssignmentID = AssignmentID AND NOT BusyEntry.Committed;
		WHILE I <= N DO
			SET V = CONCAT('/Assignment/TimephasedData/MsTimeScaleValue[', I, ']/');
			INSERT INTO BusyEntry (TaskID, AssignmentID, Date, Planned, Overtime)
				VALUES (TaskID, AssignmentID, DATE(ExtractValue(`Xml`, CONCAT(V, 'StartDate'))), ExtractValue(`Xml`, CONCAT(V, 'Value')),
					ExtractValue(`Xml`, CONCAT(V, 'Type')) = '1')
				ON DUPLICATE KEY UPDATE Planned = IF(BusyEntry.Committed, BusyEntry.Planned, BusyEntry.Planned + VALUES(Planned));
			SET I = I + 1;
		END WHILE;
	END IF;
	SELECT a.ID FROM MsAssignment a WHERE a.ID = ID;
END;;

-- The employee leaves the task: its planned days go; with committed work the task assignment stays, inactive.
CREATE PROCEDURE pjm6MsAssignmentDelete(IN ID INT)
BEGIN
	DECLARE TaskID INT DEFAULT (SELECT t.TaskID FROM MsAssignment a JOIN MsTask t ON t.ID = a.MsTaskID WHERE a.ID = ID);
	DECLARE AssignmentID INT DEFAULT (SELECT r.AssignmentID FROM MsAssignment a JOIN MsResource r ON r.ID = a.MsResourceID WHERE a.ID = ID);
	DELETE FROM BusyEntry WHERE BusyEntry.TaskID = TaskID AND BusyEntry.AssignmentID = AssignmentID AND NOT BusyEntry.Committed;
	IF EXISTS (SELECT 1 FROM BusyEntry b WHERE b.TaskID = TaskID AND b.AssignmentID = AssignmentID) THEN
		UPDATE TaskAssignment a SET a.State = -1, a.MsAvailable = 0 WHERE a.TaskID = TaskID AND a.AssignmentID = AssignmentID;
	ELSE
		DELETE FROM TaskAssignment WHERE TaskAssignment.TaskID = TaskID AND TaskAssignment.AssignmentID = AssignmentID;
	END IF;
	DELETE FROM MsAssignment WHERE MsAssignment.ID = ID;
END;;

-- The task goes with its assignments; a task still holding committed work stays as the project's own.
CREATE PROCEDURE pjm6MsTaskDelete(IN ID INT)
BEGIN
	DECLARE TaskID INT DEFAULT (SELECT t.TaskID FROM MsTask t WHERE t.ID = ID);
	WHILE EXISTS (SELECT 1 FROM MsAssignment a WHERE a.MsTaskID = ID) DO
		CALL pjm6MsAssignmentDelete((SELECT MIN(a.ID) FROM MsAssignment a WHERE a.MsTaskID = ID));
	END WHILE;
	DELETE FROM MsTask WHERE MsTask.ID = ID;
	IF EXISTS (SELECT 1 FROM TaskAssignment a WHERE a.TaskID = TaskID) THEN
		UPDATE Task k SET k.FromMsProject = 0 WHERE k.ID = TaskID;
	ELSE
		DELETE FROM Task WHERE Task.ID = TaskID;
	END IF;
END;;

CREATE PROCEDURE pjm6MsResourceDelete(IN ID INT)
BEGIN
	WHILE EXISTS (SELECT 1 FROM MsAssignment a WHERE a.MsResourceID = ID) DO
		CALL pjm6MsAssignmentDelete((SELECT MIN(a.ID) FROM MsAssignment a WHERE a.MsResourceID = ID));
	END WHILE;
	DELETE FROM MsResource WHERE MsResource.ID = ID;
END;;

-- The linked project (ProjectID: the project) with its resources, tasks and inserted subprojects.
CREATE PROCEDURE pjm6MsProjectGet(IN ProjectID INT)
BEGIN
	DECLARE ID INT DEFAULT (SELECT m.ID FROM MsProject m WHERE m.ProjectID = ProjectID);
	SELECT m.ID, m.Guid, m.Name, m.FullName, m.FileCreateDate, m.PriorityID, m.DatabaseGuid, m.CurrencyCode, m.DocumentItemID
	FROM MsProject m WHERE m.ID = ID;
	SELECT r.ID, r.UniqueID, r.Guid, COALESCE(c.FileAs, r.Name) AS FileAs
	FROM MsResource r LEFT JOIN Assignment a ON a.ID = r.AssignmentID LEFT JOIN Contact c ON c.ID = a.EmployeeID WHERE r.MsProjectID = ID;
	SELECT t.ID, t.UniqueID, t.Guid, k.Importance AS PriorityID,
		CAST(CAST((SELECT COUNT(*) FROM BusyEntry b WHERE b.TaskID = t.TaskID AND b.Committed) AS CHAR(9)) AS INT) AS TimeEntriesCount
	FROM MsTask t JOIN Task k ON k.ID = t.TaskID WHERE t.MsProjectID = ID;
	SELECT s.ProjectID AS SubprojectID, s.ID AS MsProjectID, s.DatabaseGuid, s.ParentSummaryGuid AS InsertedProjectSummaryGuid,
		s.DocumentItemID, s.FullName
	FROM MsProject s WHERE s.ParentID = ID;
END;;

-- ProjectMate's work of the task's assignments: planned, overtime, committed (actual) and the task's completion.
CREATE PROCEDURE pjm6MsAssignmentsGet(IN MsTaskID INT)
	SELECT a.ID, a.UniqueID, a.Guid, CAST(COALESCE(x.Work, a.Work) AS DOUBLE) AS Work,
		pjm6MsBusyWork(t.TaskID, IFNULL(r.AssignmentID, 0), 1, NULL) AS OvertimeWork,
		GREATEST(COALESCE(x.Work, a.Work) - pjm6MsBusyWork(t.TaskID, IFNULL(r.AssignmentID, 0), 0, 1), 0) AS RemainingWork,
		IFNULL(x.RemainingOvertimeWork, 0) AS RemainingOvertimeWork,
		pjm6MsBusyWork(t.TaskID, IFNULL(r.AssignmentID, 0), 0, 1) AS ActualWork,
		pjm6MsBusyWork(t.TaskID, IFNULL(r.AssignmentID, 0), 1, 1) AS ActualOvertimeWork,
		IF(k.Complete, 1, 0) AS TaskState,
		CAST(IF(k.Complete, 100, LEAST(100, IFNULL(100 * pjm6MsBusyWork(t.TaskID, NULL, NULL, 1)
			/ NULLIF((SELECT SUM(y.Work) FROM TaskAssignment y WHERE y.TaskID = t.TaskID), 0), 0))) AS DECIMAL(5,2)) AS PercentComplete
	FROM MsAssignment a JOIN MsTask t ON t.ID = a.MsTaskID JOIN Task k ON k.ID = t.TaskID JOIN MsResource r ON r.ID = a.MsResourceID
	LEFT JOIN TaskAssignment x ON x.TaskID = t.TaskID AND x.AssignmentID = r.AssignmentID
	WHERE a.MsTaskID = MsTaskID;;

-- The assignment's busy entries as day values (Type 1: overtime).
CREATE PROCEDURE pjm6MsTimeScaleValuesGet(IN MsAssignmentID INT)
	SELECT b.Date, b.Planned AS Value, IF(b.Overtime, 1, 0) AS Type
	FROM MsAssignment a JOIN MsTask t ON t.ID = a.MsTaskID JOIN MsResource r ON r.ID = a.MsResourceID
	JOIN BusyEntry b ON b.TaskID = t.TaskID AND b.AssignmentID = r.AssignmentID
	WHERE a.ID = MsAssignmentID ORDER BY b.Date;;

-- Assignments whose resource is no employee.
CREATE PROCEDURE pjm6MsUnavailableAssignmentGet(IN ProjectID INT)
	SELECT r.Name AS AssignmentFileAs, k.Subject AS TaskFileAs
	FROM MsProject m JOIN MsTask t ON t.MsProjectID = m.ID JOIN Task k ON k.ID = t.TaskID JOIN MsAssignment a ON a.MsTaskID = t.ID
	JOIN MsResource r ON r.ID = a.MsResourceID
	WHERE m.ProjectID = ProjectID AND r.AssignmentID IS NULL ORDER BY k.Subject;;

-- The project's tasks and work stay, as the project's own; its subprojects become projects of their own.
CREATE PROCEDURE pjm6MsProjectUnlink(IN ProjectID INT)
BEGIN
	DECLARE ID INT DEFAULT (SELECT m.ID FROM MsProject m WHERE m.ProjectID = ProjectID);
	UPDATE Task k JOIN MsTask t ON t.TaskID = k.ID SET k.FromMsProject = 0 WHERE t.MsProjectID = ID;
	DELETE a FROM MsAssignment a JOIN MsTask t ON t.ID = a.MsTaskID WHERE t.MsProjectID = ID;
	DELETE FROM MsTask WHERE MsTask.MsProjectID = ID;
	DELETE FROM MsResource WHERE MsResource.MsProjectID = ID;
	UPDATE MsProject m SET m.ParentID = NULL WHERE m.ParentID = ID;
	DELETE FROM MsProject WHERE MsProject.ID = ID;
END;;

CREATE PROCEDURE pjm6MsProjectGetFullName(IN ProjectID INT)
	SELECT m.FullName FROM MsProject m WHERE m.ProjectID = ProjectID;;

CREATE PROCEDURE pjm6GetDocumentItemByProjectId(IN ProjectID INT)
	SELECT m.DocumentItemID FROM MsProject m WHERE m.ProjectID = ProjectID;;

-- ID: the MsProject.
CREATE PROCEDURE pjm6UpdateDocumentItemID(IN ID INT, IN DocumentItemID INT)
	UPDATE MsProject m SET m.DocumentItemID = DocumentItemID WHERE m.ID = ID;;

CREATE PROCEDURE pjm6MsProjectFileVersionUpdate(IN ID INT, IN FileVersion VARCHAR(10))
	UPDATE MsProject m SET m.FileVersion = FileVersion, m.Modified = NOW(), m.ModifiedBy = adfGetCurrentUserID() WHERE m.ID = ID;;

-- The busy entries of the project's MS Project tasks an export would touch: committed ahead of their day (an export is
-- refused), planned from today on, planned but not committed in the past, committed since the last exchange.
CREATE PROCEDURE pjm6TimeEntryCountGet(IN ProjectID INT)
BEGIN
	DROP TEMPORARY TABLE IF EXISTS MsBusyEntry;
	CREATE TEMPORARY TABLE MsBusyEntry AS SELECT b.*, m.Modified AS Exchanged
		FROM MsProject m JOIN MsTask t ON t.MsProjectID = m.ID JOIN BusyEntry b ON b.TaskID = t.TaskID WHERE m.ProjectID = ProjectID;
	SELECT b.TaskID, b.AssignmentID, b.Date FROM MsBusyEntry b WHERE b.Committed AND b.Date > CURRENT_DATE;
	SELECT b.TaskID, b.AssignmentID, b.Date FROM MsBusyEntry b WHERE NOT b.Committed AND b.Date >= CURRENT_DATE;
	SELECT b.TaskID, b.AssignmentID, b.Date FROM MsBusyEntry b WHERE NOT b.Committed AND b.Date < CURRENT_DATE;
	SELECT b.TaskID, b.AssignmentID, b.Date FROM MsBusyEntry b WHERE b.Committed AND b.Date > b.Exchanged;
	DROP TEMPORARY TABLE MsBusyEntry;
END;;
