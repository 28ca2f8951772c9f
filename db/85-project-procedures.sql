DELIMITER ;;

-- Projects, templates, tasks, task requests, issues and assignments (Garrotro.ProjectMate.UI): documents, lists, pickers and the five
-- wizards. An XML ID list is <Things><Thing><ID>n</ID></Thing>...</Things> (ID -1: none given).

CREATE FUNCTION pjm5InIDList(IDs LONGTEXT, ID INT) RETURNS BOOLEAN DETERMINISTIC
	RETURN IF(ID IS NULL, LOCATE('<ID>-1</ID>', COALESCE(IDs, '')) > 0, LOCATE(CONCAT('<ID>', ID, '</ID>'), COALESCE(IDs, '')) > 0);;

-- A value of the XML a data set writes (DataSet.GetXml): Path is the element, e.g. '/ProjectData/Project[1]/Name'.
CREATE FUNCTION pjm5XmlValue(Doc LONGTEXT, Path VARCHAR(255)) RETURNS LONGTEXT DETERMINISTIC
	RETURN IF(ExtractValue(Doc, CONCAT('count(', Path, ')')) = 0, NULL, ExtractValue(Doc, CONCAT(Path, '/text()')));;

CREATE FUNCTION pjm5XmlDate(Doc LONGTEXT, Path VARCHAR(255)) RETURNS DATETIME DETERMINISTIC
	RETURN STR_TO_DATE(LEFT(pjm5XmlValue(Doc, Path), 19), '%Y-%m-%dT%H:%i:%s');;

CREATE FUNCTION pjm5XmlBool(Doc LONGTEXT, Path VARCHAR(255)) RETURNS BOOLEAN DETERMINISTIC
	RETURN pjm5XmlValue(Doc, Path) = 'true';;

-- Combo lists.

CREATE PROCEDURE pjm5ProjectTypeList()
	SELECT t.ID, t.Name, t.State FROM ProjectType t ORDER BY t.Name;;

CREATE PROCEDURE pjm5PriorityList()
	SELECT 0 AS ID, 'Low' AS Name UNION ALL SELECT 500, 'Normal' UNION ALL SELECT 1000, 'High';;

CREATE PROCEDURE pjm5AssignmentList()
	SELECT a.ID, COALESCE(e.FileAs, q.FileAs, '') AS FileAs, COALESCE(e.FileAs, q.FileAs, '') AS Name, a.ProjectID, a.EmployeeID, a.State
	FROM Assignment a LEFT JOIN Contact e ON e.ID = a.EmployeeID LEFT JOIN Qualification q ON q.ID = a.QualificationID
	ORDER BY FileAs;;

CREATE PROCEDURE adfActivityTypeList()
	SELECT t.ID, t.Name, t.State, t.Billable FROM ActivityType t ORDER BY t.Name;;

CREATE PROCEDURE pjm5ExpenseCodeList()
	SELECT e.ID, e.Name, e.State, e.Billable FROM ExpenseCode e ORDER BY e.Name;;

-- SubProjectID: the subproject a task of its parent stands for, which Close project asks about; none, as a subproject
-- hangs on its parent by ParentProjectID.
CREATE PROCEDURE pjm5TaskList()
	SELECT t.ID, t.FileAs, t.FileAs AS Name, t.ProjectID, t.State, NULL AS SubProjectID FROM Task t ORDER BY t.FileAs;;

-- State: every qualification is active (the assignment's card lists those of State 1).
CREATE PROCEDURE pjm5QualificationList()
	SELECT q.ID, q.FileAs AS Name, 1 AS State FROM Qualification q ORDER BY q.FileAs;;

CREATE PROCEDURE adfCostCenterList()
	SELECT c.ID, c.Code, c.FileAs AS Name, c.State FROM CostCenter c ORDER BY c.Code;;

CREATE PROCEDURE pjm5ProjectStageList()
	SELECT 1 AS ID, 'Preparation' AS Name, 1 AS State UNION ALL SELECT 2, 'Execution', 1 UNION ALL SELECT 3, 'Completion', 1;;

CREATE PROCEDURE pjm5SeverityList()
	SELECT 1 AS ID, 'Minor' AS Name UNION ALL SELECT 2, 'Major' UNION ALL SELECT 3, 'Critical';;

CREATE PROCEDURE pjm5ResolutionList()
	SELECT 1 AS ID, 'Fixed' AS Name, 1 AS State UNION ALL SELECT 2, 'Won''t fix', 1 UNION ALL SELECT 3, 'Duplicate', 1;;

-- Dictionaries the wizards list (State: 1 those in use).

CREATE PROCEDURE adfActivityTypeBrowse(IN State INT)
	SELECT t.ID, t.Name AS FileAs, t.Billable FROM ActivityType t WHERE State IS NULL OR t.State = State ORDER BY t.Name;;

CREATE PROCEDURE pjm5ExpenseCodeBrowse(IN State INT)
	SELECT e.ID, e.Name AS FileAs, e.Billable FROM ExpenseCode e WHERE State IS NULL OR e.State = State ORDER BY e.Name;;

-- State 0: every cost centre.
CREATE PROCEDURE adfCostCenterBrowse(IN State INT)
	SELECT c.ID, c.Code, c.FileAs FROM CostCenter c WHERE COALESCE(State, 0) = 0 OR c.State = State ORDER BY c.Code;;

CREATE PROCEDURE adfCurrencyBrowse(IN State INT)
	SELECT c.ID, c.Code, c.Name FROM Currency c WHERE State IS NULL OR c.State = State ORDER BY c.Code;;

-- Subset 'All': the customers (companies not of the own group); 'AllWithOwn': every company.
CREATE PROCEDURE adfCustomerBrowse(IN Subset VARCHAR(20))
	SELECT c.ID, c.FileAs, COALESCE(c.LegalName, c.FileAs) AS LegalName FROM Company c
	WHERE c.State = 1 AND (Subset = 'AllWithOwn' OR NOT c.Own) ORDER BY c.FileAs;;

CREATE PROCEDURE adfProjectCategoryList()
	SELECT c.ID, c.Name, c.State FROM ProjectCategory c ORDER BY c.Name;;

-- The employees who manage projects or may (every active employee).
CREATE PROCEDURE adfProjectManagerEmployeeBrowse()
	SELECT c.ID, c.FileAs FROM Contact c WHERE c.IsEmployee AND c.State = 1 ORDER BY c.FileAs;;

-- The employees a manager (assistant, finance manager) is picked from: Own, those of the own group's companies.
CREATE PROCEDURE pjm5EmployeeProjectManagerBrowse(IN Own BOOLEAN)
	SELECT c.ID, k.Class, c.State, c.FileAs, k.Name AS ClassName, 1 AS ImageIndex
	FROM Contact c JOIN Class k ON k.Code = 'Adf.Employee' LEFT JOIN Company o ON o.ID = c.CompanyID
	WHERE c.IsEmployee AND c.State = 1 AND (NOT COALESCE(Own, 0) OR c.CompanyID IS NULL OR o.Own)
	ORDER BY c.FileAs;;

CREATE PROCEDURE pjm7EmployeeManagerAssistantBrowse(IN Own BOOLEAN)
	CALL pjm5EmployeeProjectManagerBrowse(Own);;

CREATE PROCEDURE pjm7EmployeeFinanceManagerBrowse(IN Own BOOLEAN)
	CALL pjm5EmployeeProjectManagerBrowse(Own);;

-- Employees to pick: all, those assigned to a project, those of a qualification.
CREATE PROCEDURE pjm5EmployeeSelectorBrowse(IN ProjectID INT, IN QualificationID INT)
	SELECT c.ID, k.Class, c.State, c.FileAs FROM Contact c JOIN Class k ON k.Code = 'Adf.Employee'
	WHERE c.IsEmployee AND c.State = 1 AND (QualificationID IS NULL OR c.QualificationID = QualificationID)
		AND (ProjectID IS NULL OR EXISTS (SELECT 1 FROM Assignment a WHERE a.ProjectID = ProjectID AND a.EmployeeID = c.ID AND a.State = 1))
	ORDER BY c.FileAs;;

-- A project's active assignments to pick (Name: the employee, or the qualification a template asks for).
CREATE PROCEDURE pjm5TaskAssignmentBrowseSelectorDialog(IN ProjectID INT)
	SELECT a.ID, k.Class, a.State, COALESCE(e.FileAs, q.FileAs, '') AS FileAs, COALESCE(e.FileAs, q.FileAs, '') AS Name, a.EmployeeID
	FROM Assignment a JOIN Class k ON k.Code = 'Pjm5.Assignment' LEFT JOIN Contact e ON e.ID = a.EmployeeID
		LEFT JOIN Qualification q ON q.ID = a.QualificationID
	WHERE a.ProjectID = ProjectID AND a.State = 1 ORDER BY FileAs;;

CREATE PROCEDURE pjm5AssignmentGetByEmployee(IN ProjectID INT, IN EmployeeID INT)
	SELECT a.ID FROM Assignment a WHERE a.ProjectID = ProjectID AND a.EmployeeID = EmployeeID ORDER BY a.State, a.ID LIMIT 1;;

-- A qualification (Pjm5.Qualification, read by the assignment card for its rates): then its rate per currency (db/84:
-- those the start-up master was given; the national currency's StandardRate where none is kept in it), standard and
-- overtime alike.
CREATE PROCEDURE pjm5QualificationGet(IN ID INT)
BEGIN
	SELECT q.ID, k.Guid, k.Class, 1 AS State, q.FileAs, q.StandardRate FROM Qualification q JOIN Class k ON k.Code = 'Pjm5.Qualification'
	WHERE q.ID = ID;
	SELECT r.CurrencyCode, r.Standard, r.Standard AS Overtime FROM QualificationRate r WHERE r.QualificationID = ID
	UNION ALL
	SELECT s.Value AS CurrencyCode, q.StandardRate AS Standard, q.StandardRate AS Overtime
	FROM Qualification q JOIN Parameter s ON s.GroupName = 'CommonBusiness' AND s.Name = 'NationalCurrency' WHERE q.ID = ID
		AND NOT EXISTS (SELECT 1 FROM QualificationRate r WHERE r.QualificationID = ID AND r.CurrencyCode = s.Value);
END;;

-- The next working day's period after Date: the first working day after it, from 9:00 for the working time
-- (parameter Pjm5.WorkTime, minutes).
CREATE PROCEDURE Pjm5GetNextWorkDayPeriod(IN Date DATETIME, OUT StartTime DATETIME, OUT EndTime DATETIME)
BEGIN
	DECLARE Day DATETIME DEFAULT DATE(Date) + INTERVAL 1 DAY;
	WHILE pjm5WorkingMinutes(Day) = 0 AND Day < DATE(Date) + INTERVAL 1 YEAR DO
		SET Day = Day + INTERVAL 1 DAY;
	END WHILE;
	SET StartTime = Day + INTERVAL 9 HOUR;
	SET EndTime = StartTime + INTERVAL pjm5CalendarGet('WorkTime') MINUTE;
END;;

-- Document numbers: the next number of the company's (or project's) series of the class in the date's year, used up
-- with Take; its formats are those of the numbering of the class (NumberFormat: {0} the number, {1} the date).
CREATE PROCEDURE pjm6DocumentNumberGet(IN CompanyID INT, IN ProjectID INT, IN ClassGuid CHAR(36), IN Date DATETIME, IN Take BOOLEAN)
BEGIN
	DECLARE Number INT DEFAULT 1 + COALESCE((SELECT n.LastNumber FROM DocumentNumberCounter n WHERE n.CompanyID = CompanyID
		AND n.ProjectID = COALESCE(ProjectID, 0) AND n.ClassGuid = ClassGuid AND n.Year = YEAR(Date)), 0);
	IF Take THEN
		INSERT INTO DocumentNumberCounter (CompanyID, ProjectID, ClassGuid, Year, LastNumber)
		VALUES (CompanyID, COALESCE(ProjectID, 0), ClassGuid, YEAR(Date), Number) ON DUPLICATE KEY UPDATE LastNumber = Number;
	END IF;
	SELECT Number, n.NumberFormat, n.NameFormat
	FROM (SELECT 1) x LEFT JOIN DocumentNumbering n ON n.ID = (SELECT d.ID FROM DocumentNumbering d WHERE d.CompanyID = CompanyID
		AND d.ClassGuid = ClassGuid AND (d.ProjectID IS NULL OR d.ProjectID = ProjectID) ORDER BY d.ProjectID IS NULL LIMIT 1);
END;;

-- Wizard: activity types and expense codes. The projects (not templates) of the chosen cost centres, managers,
-- customers and project types; a filter whose page was not shown takes every project.
CREATE PROCEDURE adfActivityExpenseWizardProjectsBrowse(IN CostCenters LONGTEXT, IN Managers LONGTEXT, IN Customers LONGTEXT,
	IN ProjectTypes LONGTEXT, IN ShowCostCenters BOOLEAN, IN ShowManagers BOOLEAN, IN ShowCustomers BOOLEAN,
	IN NoCostCenter INT, IN NoManager INT, IN NoCustomer INT)
	SELECT p.ID, p.Code AS Number, p.FileAs, p.State FROM Project p
	WHERE p.State IN (1, 2)
		AND (NOT ShowCostCenters OR pjm5InIDList(CostCenters, p.CostCenterID))
		AND (NOT ShowManagers OR pjm5InIDList(Managers, p.ManagerID))
		AND (NOT ShowCustomers OR pjm5InIDList(Customers, p.CustomerCompanyID))
		AND (COALESCE(ProjectTypes, '') = '' OR p.ProjectTypeID IS NULL OR pjm5InIDList(ProjectTypes, p.ProjectTypeID))
	ORDER BY p.Code;;

-- Wizard: employee rates. The employees assigned to the project, with their rates, whose assignment covers the period.
CREATE PROCEDURE pjm6AssignmentIntoPeriodBrowse(IN ProjectID INT, IN StartDate DATETIME, IN EndDate DATETIME)
	SELECT e.ID, e.FileAs, a.ProjectID, p.Code AS Number, a.StandardRate, a.OvertimeRate, COALESCE(p.CurrencyCode, '') AS CurrencyCode
	FROM Assignment a JOIN Contact e ON e.ID = a.EmployeeID JOIN Project p ON p.ID = a.ProjectID
	WHERE a.ProjectID = ProjectID AND a.State = 1 AND (a.StartDate IS NULL OR a.StartDate < EndDate)
		AND (a.EndDate IS NULL OR a.EndDate >= StartDate)
	ORDER BY e.FileAs;;

-- Saves the rates the wizard collected (<Employees><Employee><ID/><StandardRate/><OvertimeRate/><ProjectID/>...):
-- each employee's assignment to the project takes them; with UpdateEntries the time entries of the period are billed
-- at the new rate.
CREATE PROCEDURE pjm6AssignmentRatesUpdate(IN Employees LONGTEXT, IN StartDate DATETIME, IN EndDate DATETIME, IN UpdateEntries BOOLEAN)
BEGIN
	DECLARE i INT DEFAULT 1;
	DECLARE n INT DEFAULT ExtractValue(Employees, 'count(/Employees/Employee)');
	WHILE i <= n DO
		UPDATE Assignment a SET a.StandardRate = pjm5XmlValue(Employees, CONCAT('/Employees/Employee[', i, ']/StandardRate')),
			a.OvertimeRate = pjm5XmlValue(Employees, CONCAT('/Employees/Employee[', i, ']/OvertimeRate'))
		WHERE a.EmployeeID = pjm5XmlValue(Employees, CONCAT('/Employees/Employee[', i, ']/ID'))
			AND a.ProjectID = pjm5XmlValue(Employees, CONCAT('/Employees/Employee[', i, ']/ProjectID')) AND a.State = 1;
		IF UpdateEntries THEN
			UPDATE TimeEntry t SET t.Price = pjm5XmlValue(Employees, CONCAT('/Employees/Employee[', i, ']/StandardRate'))
			WHERE t.EmployeeID = pjm5XmlValue(Employees, CONCAT('/Employees/Employee[', i, ']/ID'))
				AND t.ProjectID = pjm5XmlValue(Employees, CONCAT('/Employees/Employee[', i, ']/ProjectID'))
				AND t.StartTime >= StartDate AND t.StartTime < EndDate;
		END IF;
		SET i = i + 1;
	END WHILE;
END;;

-- Project templates (states 3 draft, 4 template); StateSelector 1: only those ready (4). A parent project limits them
-- to those of its type.
CREATE PROCEDURE pjm5ProjectTemplateBrowse(IN StateSelector INT, IN ParentProjectID INT)
	SELECT p.ID, k.Class, p.State, p.FileAs, p.Code, p.Comments, p.Created, p.Modified, p.SupplierCompanyID,
		p.ManagerID AS ProjectManagerEmployeeID, p.ManagerAssistantEmployeeID, p.FinanceManagerEmployeeID, p.CustomerCompanyID,
		p.ResponsiblePersonEmployeeID, p.CustomerFinanceManagerID, p.ProjectTypeID, CAST(NULL AS INT) AS BudgetID
	FROM Project p JOIN Class k ON k.Code = 'Pjm5.ProjectTemplate'
	WHERE p.State IN (3, 4) AND (COALESCE(StateSelector, 0) <> 1 OR p.State = 4)
		AND (ParentProjectID IS NULL OR p.ProjectTypeID <=> (SELECT pp.ProjectTypeID FROM Project pp WHERE pp.ID = ParentProjectID))
	ORDER BY p.FileAs;;

-- A template's tasks moved to start on StartDate (its earliest task starts then), then their assignments.
CREATE PROCEDURE pjm5ProjectTemplateTasksBrowse(IN ID INT, IN StartDate DATETIME)
BEGIN
	DECLARE First DATETIME DEFAULT (SELECT MIN(t.StartDate) FROM Task t WHERE t.ProjectID = ID);
	SELECT t.ID, DATE(StartDate) + INTERVAL DATEDIFF(COALESCE(t.StartDate, First), COALESCE(First, StartDate)) DAY AS StartDate,
		t.Duration, t.ManHour FROM Task t WHERE t.ProjectID = ID ORDER BY t.TaskIndex, t.ID;
	SELECT ta.TaskID, ta.AssignmentID FROM TaskAssignment ta JOIN Task t ON t.ID = ta.TaskID WHERE t.ProjectID = ID;
END;;

-- The template's participants (its assignments) and the qualification each asks for.
CREATE PROCEDURE pjm7ProjectCreateByTemplateGetParticipantsList(IN StateSelector INT, IN ProjectID INT)
	SELECT a.ID AS AssignmentID, COALESCE(e.FileAs, q.FileAs, '') AS FileAs, a.EmployeeID, a.QualificationID,
		q.FileAs AS QualificationName
	FROM Assignment a LEFT JOIN Contact e ON e.ID = a.EmployeeID LEFT JOIN Qualification q ON q.ID = a.QualificationID
	WHERE a.ProjectID = ProjectID AND (COALESCE(StateSelector, 0) = 0 OR a.State = StateSelector)
	ORDER BY FileAs;;

-- The task requests of a template.
CREATE PROCEDURE Pjm7TaskRequestBrowseByProjectTemplate(IN ProjectID INT)
	SELECT r.ID, r.FileAs, r.AssignmentID FROM TaskRequest r WHERE r.ProjectID = ProjectID ORDER BY r.ID;;

-- Creates a project from a template: a copy of it (active with SetStateOpen, else new) with the sides and people the
-- wizard chose, its participants (the template's assignments, each given the employee mapped to it, deleted ones
-- left out, new ones added), its tasks moved to the start date with their assignments and planned work (BookingXml),
-- and with AssignTaskRequests its task requests asked of the participants. Returns the new project.
CREATE PROCEDURE pjm5CreateProjectByTemplate(IN ID INT, IN StartDate DATETIME, IN SupplierID INT, IN ManagerID INT,
	IN ManagerAssistantID INT, IN FinanceManagerID INT, IN CustomerID INT, IN CustomerResponsiblePersonID INT,
	IN CustomerFinanceManagerID INT, IN BookingXml LONGTEXT, IN EnabledTasks INT, IN CopyDataFromBudget BOOLEAN, IN Forced INT,
	IN ParticipantsXML LONGTEXT, IN SetStateOpen BOOLEAN, IN AssignTaskRequests BOOLEAN, IN SetBudgetForExecution BOOLEAN,
	IN ParentProjectID INT)
BEGIN
	DECLARE NewID INT;
	DECLARE First DATETIME DEFAULT (SELECT MIN(t.StartDate) FROM Task t WHERE t.ProjectID = ID);
	DECLARE Span INT DEFAULT DATEDIFF(DATE(StartDate), DATE(COALESCE(First, StartDate)));
	DECLARE i INT DEFAULT 1;
	DECLARE n INT DEFAULT ExtractValue(COALESCE(ParticipantsXML, ''), 'count(/ProjectParticipants/Participants)');
	DECLARE Path VARCHAR(100);
	INSERT INTO Project (Code, Name, State, ProjectTypeID, PriorityID, StartDate, EndDate, CurrencyCode, SupplierCompanyID,
		CustomerCompanyID, ApplyVAT, Comments, ManagerID, ManagerAssistantEmployeeID, FinanceManagerEmployeeID,
		ResponsiblePersonEmployeeID, CustomerFinanceManagerID, CostCenterID, ProjectCategoryID, ParentProjectID, TemplateID,
		CreatedBy, ModifiedBy)
	SELECT CONCAT(p.Code, '-', (SELECT COUNT(*) + 1 FROM Project c WHERE c.TemplateID = p.ID)), p.Name, IF(SetStateOpen, 2, 1),
		p.ProjectTypeID, p.PriorityID, DATE(StartDate), DATE(StartDate) + INTERVAL DATEDIFF(p.EndDate, p.StartDate) DAY,
		p.CurrencyCode, SupplierID, CustomerID, p.ApplyVAT, p.Comments, ManagerID, ManagerAssistantID, FinanceManagerID,
		CustomerResponsiblePersonID, CustomerFinanceManagerID, p.CostCenterID, p.ProjectCategoryID, ParentProjectID, p.ID,
		adfGetCurrentUserID(), adfGetCurrentUserID()
	FROM Project p WHERE p.ID = ID;
	SET NewID = LAST_INSERT_ID();
	INSERT INTO ProjectActivityType (ProjectID, ActivityTypeID, State, Billable)
		SELECT NewID, t.ActivityTypeID, t.State, t.Billable FROM ProjectActivityType t WHERE t.ProjectID = ID;
	INSERT INTO ProjectExpenseCode (ProjectID, ExpenseCodeID, State, Billable)
		SELECT NewID, e.ExpenseCodeID, e.State, e.Billable FROM ProjectExpenseCode e WHERE e.ProjectID = ID;
	DROP TEMPORARY TABLE IF EXISTS TemplateAssignment;
	CREATE TEMPORARY TABLE TemplateAssignment (OldID INT NULL, NewID INT NULL);
	INSERT INTO TemplateAssignment (OldID) SELECT a.ID FROM Assignment a WHERE a.ProjectID = ID AND a.State = 1;
	WHILE i <= n DO
		SET Path = CONCAT('/ProjectParticipants/Participants[', i, ']/');
		IF pjm5XmlValue(ParticipantsXML, CONCAT(Path, 'ToDelete')) = '1' THEN
			DELETE FROM TemplateAssignment WHERE OldID = pjm5XmlValue(ParticipantsXML, CONCAT(Path, 'AssignmentID'));
		ELSEIF pjm5XmlValue(ParticipantsXML, CONCAT(Path, 'AssignmentID')) IS NULL THEN
			INSERT INTO Assignment (ProjectID, EmployeeID, QualificationID)
			VALUES (NewID, pjm5XmlValue(ParticipantsXML, CONCAT(Path, 'EmployeeID')), pjm5XmlValue(ParticipantsXML, CONCAT(Path, 'QualificationID')));
		ELSE
			INSERT INTO Assignment (ProjectID, EmployeeID, QualificationID, StandardRate, OvertimeRate)
			SELECT NewID, COALESCE(pjm5XmlValue(ParticipantsXML, CONCAT(Path, 'MappedEmployeeID')), a.EmployeeID), a.QualificationID,
				a.StandardRate, a.OvertimeRate
			FROM Assignment a WHERE a.ID = pjm5XmlValue(ParticipantsXML, CONCAT(Path, 'AssignmentID'));
			UPDATE TemplateAssignment SET NewID = LAST_INSERT_ID() WHERE OldID = pjm5XmlValue(ParticipantsXML, CONCAT(Path, 'AssignmentID'));
		END IF;
		SET i = i + 1;
	END WHILE;
	INSERT INTO Assignment (ProjectID, EmployeeID, QualificationID, StandardRate, OvertimeRate)
		SELECT NewID, a.EmployeeID, a.QualificationID, a.StandardRate, a.OvertimeRate
		FROM TemplateAssignment m JOIN Assignment a ON a.ID = m.OldID WHERE m.NewID IS NULL;
	UPDATE TemplateAssignment m JOIN Assignment a ON a.ProjectID = NewID AND a.ID = (SELECT MAX(b.ID) FROM Assignment b
		WHERE b.ProjectID = NewID AND b.QualificationID <=> (SELECT o.QualificationID FROM Assignment o WHERE o.ID = m.OldID)
			AND b.EmployeeID <=> (SELECT o.EmployeeID FROM Assignment o WHERE o.ID = m.OldID))
		SET m.NewID = a.ID WHERE m.NewID IS NULL;
	DROP TEMPORARY TABLE IF EXISTS TemplateTask;
	CREATE TEMPORARY TABLE TemplateTask (OldID INT PRIMARY KEY, NewID INT NULL);
	INSERT INTO TemplateTask (OldID) SELECT t.ID FROM Task t WHERE t.ProjectID = ID;
	INSERT INTO Task (EmployeeID, Subject, Body, StartDate, DueDate, Importance, ProjectID, Duration, ManHour, Milestone, TaskIndex, Wbs)
		SELECT COALESCE(ManagerID, t.EmployeeID), t.Subject, t.Body, t.StartDate + INTERVAL Span DAY, t.DueDate + INTERVAL Span DAY,
			t.Importance, NewID, t.Duration, t.ManHour, t.Milestone, t.TaskIndex, t.Wbs
		FROM Task t WHERE t.ProjectID = ID ORDER BY t.ID;
	UPDATE TemplateTask m SET m.NewID = (SELECT n.ID FROM Task n JOIN Task o ON o.ID = m.OldID WHERE n.ProjectID = NewID
		AND n.TaskIndex = o.TaskIndex AND n.Subject = o.Subject ORDER BY n.ID LIMIT 1);
	INSERT INTO TaskAssignment (TaskID, AssignmentID, Units, Work, State)
		SELECT m.NewID, a.NewID, ta.Units, ta.Work, ta.State FROM TaskAssignment ta JOIN TemplateTask m ON m.OldID = ta.TaskID
			JOIN TemplateAssignment a ON a.OldID = ta.AssignmentID WHERE a.NewID IS NOT NULL;
	SET i = 1;
	SET n = ExtractValue(COALESCE(BookingXml, ''), 'count(/Booking/BusyEntry)');
	WHILE i <= n DO
		SET Path = CONCAT('/Booking/BusyEntry[', i, ']/');
		INSERT IGNORE INTO BusyEntry (TaskID, AssignmentID, Date, Planned)
			SELECT m.NewID, a.NewID, pjm5XmlDate(BookingXml, CONCAT(Path, 'Date')), pjm5XmlValue(BookingXml, CONCAT(Path, 'Planned'))
			FROM TemplateTask m JOIN TemplateAssignment a ON a.OldID = pjm5XmlValue(BookingXml, CONCAT(Path, 'AssignmentID'))
			WHERE m.OldID = pjm5XmlValue(BookingXml, CONCAT(Path, 'TaskID')) AND a.NewID IS NOT NULL;
		SET i = i + 1;
	END WHILE;
	IF AssignTaskRequests THEN
		INSERT INTO TaskRequest (FileAs, Comments, ProjectID, EmployeeID, SupervisorEmployeeID, PriorityID, StartTime, DueTime,
			ManHour, Budget, CreatedBy, ModifiedBy)
		SELECT r.FileAs, r.Comments, NewID, (SELECT a.EmployeeID FROM TemplateAssignment m JOIN Assignment a ON a.ID = m.NewID
			WHERE m.OldID = r.AssignmentID), ManagerID, r.PriorityID, r.StartTime + INTERVAL Span DAY, r.DueTime + INTERVAL Span DAY,
			r.ManHour, r.Budget, adfGetCurrentUserID(), adfGetCurrentUserID()
		FROM TaskRequest r WHERE r.ProjectID = ID;
		INSERT INTO TaskRequestAssignment (TaskRequestID, EmployeeID)
			SELECT r.ID, r.EmployeeID FROM TaskRequest r WHERE r.ProjectID = NewID AND r.EmployeeID IS NOT NULL;
	END IF;
	SELECT p.ID, k.Guid, p.State, p.FileAs FROM Project p JOIN Class k ON k.Code = 'Pjm5.Project' WHERE p.ID = NewID;
END;;

-- Task requests: the current employee's answer (1 accepted, 2 tentative, 3 declined) with its message. An accepted
-- request becomes the employee's task (once).
CREATE PROCEDURE pjm5TaskRequestResponse(IN ID INT, IN Response INT, IN Subject VARCHAR(255), IN Comments TEXT)
BEGIN
	DECLARE EmployeeID INT DEFAULT adfGetCurrentEmployeeID();
	IF NOT EXISTS (SELECT 1 FROM TaskRequestAssignment a WHERE a.TaskRequestID = ID AND a.EmployeeID = EmployeeID) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The task was not requested of you.';
	END IF;
	INSERT INTO TaskRequestAssignmentResponse (TaskRequestID, EmployeeID, Response, Subject, Comments)
		VALUES (ID, EmployeeID, Response, Subject, Comments);
	UPDATE TaskRequestAssignment a SET a.Accepted = (Response = 1) WHERE a.TaskRequestID = ID AND a.EmployeeID = EmployeeID;
	IF Response = 1 AND (SELECT a.TaskID FROM TaskRequestAssignment a WHERE a.TaskRequestID = ID AND a.EmployeeID = EmployeeID LIMIT 1) IS NULL THEN
		INSERT INTO Task (EmployeeID, Subject, Body, StartDate, DueDate, Importance, ProjectID, ManHour)
			SELECT EmployeeID, r.FileAs, r.Comments, r.StartTime, r.DueTime, r.PriorityID, r.ProjectID, r.ManHour
			FROM TaskRequest r WHERE r.ID = ID;
		UPDATE TaskRequestAssignment a SET a.TaskID = LAST_INSERT_ID() WHERE a.TaskRequestID = ID AND a.EmployeeID = EmployeeID;
	END IF;
END;;

CREATE PROCEDURE pjm6TaskRequestAcceptAssignment(IN ID INT)
	CALL pjm5TaskRequestResponse(ID, 1, NULL, NULL);;

CREATE PROCEDURE pjm6TaskRequestDeclineAssignment(IN ID INT)
	CALL pjm5TaskRequestResponse(ID, 3, NULL, NULL);;

-- Projects: the parents of a project (up its chain), whether it is frequently used, taking out a subproject.
CREATE PROCEDURE pjm6ProjectParentsGet(IN ID INT)
	WITH RECURSIVE p AS (SELECT x.ParentProjectID AS ID, 1 AS Level FROM Project x WHERE x.ID = ID
		UNION ALL SELECT y.ParentProjectID, p.Level + 1 FROM Project y JOIN p ON y.ID = p.ID WHERE p.Level < 20)
	SELECT q.ID, k.Class, q.State, q.FileAs FROM p JOIN Project q ON q.ID = p.ID JOIN Class k ON k.Code = 'Pjm5.Project'
	ORDER BY p.Level DESC;;

-- The project card (ProjectBase in Garrotro.ProjectMate.UI) takes the rows this touches: 3 when the project is one of the user's frequently used.
CREATE PROCEDURE pjm6CheckFrequentlyUsed(IN ProjectID INT)
BEGIN
	CREATE OR REPLACE TEMPORARY TABLE FrequentlyUsedCheck (n INT);
	INSERT INTO FrequentlyUsedCheck SELECT s.seq FROM seq_1_to_3 s WHERE pjm5IsFrequentProject(ProjectID);
END;;

-- A project's state (Pjm5.ProjectClose: 5, closed).
CREATE PROCEDURE pjm5ProjectSetState(IN ID INT, IN ToState INT)
	UPDATE Project p SET p.State = ToState WHERE p.ID = ID;;

CREATE PROCEDURE pjm6SubProjectRemove(IN ID INT)
	UPDATE Project p SET p.ParentProjectID = NULL WHERE p.ID = ID;;

CREATE PROCEDURE pjm6TaskIndexAndWbsUpdate(IN TaskID INT, IN TaskIndex INT, IN Wbs VARCHAR(50))
	UPDATE Task t SET t.TaskIndex = TaskIndex, t.Wbs = Wbs WHERE t.ID = TaskID;;

-- A project's facts an assignment shows: its currency, manager and whether the user may see its finances; its Date is the
-- contract's, else its start, else the day it was made (a finance document's first period starts then).
CREATE PROCEDURE pjm5ProjectGetInfo(IN ID INT)
	SELECT p.ID, p.Code, p.Code AS Number, p.FileAs, p.State, p.CurrencyCode, COALESCE(p.ProjectTypeID, 0) AS ProjectTypeID, p.ManagerID, p.ManagerID AS ProjectManagerEmployeeID,
		p.ManagerAssistantEmployeeID, p.CustomerCompanyID, p.SupplierCompanyID, p.StartDate, p.EndDate,
		p.ContractNumber, p.ContractDate, COALESCE(p.ContractDate, p.StartDate, p.Created) AS `Date`, p.ApplyVAT, p.RatesWithVAT,
		pjm5ProjectVATRate(p.ID) AS VATRate, p.InvoiceExpirationPeriod, p.InvoiceExpirationPeriodType, p.PaymentCurrencyPoint,
		p.StatementCurrencyPoint
	FROM Project p WHERE p.ID = ID;;

-- (pjm5Bit: 85-finance-procedures.sql.) A project or template document: the project (its class by its state), its activity types and expense codes (those
-- in use: Actively) and its MS Project link; a NULL invoice expiration period comes as its default, 0.
CREATE PROCEDURE pjm5ProjectGet(IN ID INT)
BEGIN
	SELECT p.ID, k.Guid, k.Class, p.State, p.FileAs, p.Code AS Number, p.Comments, p.StartDate, p.EndDate, p.ActualEndDate,
		CAST(p.PercentComplete AS DECIMAL(9,2)) AS PercentComplete, p.PriorityID, p.ProjectTypeID, p.ProjectStageID, p.CostCenterID,
		p.ProjectCategoryID, p.CurrencyCode, p.SupplierCompanyID, p.CustomerCompanyID, p.ManagerID AS ProjectManagerEmployeeID,
		p.ManagerAssistantEmployeeID, p.FinanceManagerEmployeeID, p.ResponsiblePersonEmployeeID, p.CustomerFinanceManagerID,
		p.FolderID, pjm5Bit(p.FolderID IS NOT NULL) AS FolderVisible, p.ParentProjectID, p.ProjectLanguageCode, p.Color,
		p.EstimatedBudget, CAST(p.EstimatedManHour AS DECIMAL(19,4)) AS EstimatedManHour,
		pjm5Bit(EXISTS (SELECT 1 FROM Task t WHERE t.ProjectID = p.ID AND NOT t.Complete)) AS HasActiveTasks,
		pjm5Bit(p.ManagerID = adfGetCurrentEmployeeID()) AS ProjectPM, pjm5Bit(0) AS AddManagerToParticipants,
		pjm5Bit(0) AS AddManagerAssistantToParticipants, p.NotificationTemplateID, p.IssueSubjectTemplate, p.IssueSelected,
		p.SupportsRequestManagement, p.OpenIssue, p.ResolveIssue, p.PostponeIssue, p.CloseIssue, p.UseSubProjects,
		p.ApplyVAT, p.Created, p.Modified,
		p.ContractNumber, p.ContractDate, p.ContractSubject, p.ContractEndDate, COALESCE(p.InvoiceExpirationPeriod, 0) AS InvoiceExpirationPeriod,
		p.InvoiceExpirationPeriodType, p.PaymentCurrencyPoint, p.StatementCurrencyPoint, p.CurrencyCode AS StatementCurrencyCode, p.VATRate, p.RatesWithVAT,
		p.StatementPrintCurrency, p.InvoicePrintCurrency, p.FacturePrintCurrency,
		p.GroupAdvanceCalculation, p.NumericCode, p.Description, p.DiscountTypeByTime, p.DiscountViewByTime, p.DiscountByTime,
		p.DiscountPercentByTime, p.DiscountTypeByExpense, p.DiscountViewByExpense, p.DiscountByExpense,
		p.DiscountPercentByExpense, p.DiscountTypeByPhone, p.DiscountViewByPhone, p.DiscountByPhone, p.DiscountPercentByPhone,
		p.DiscountTypeByServiceRequest, p.DiscountViewByServiceRequest, p.DiscountByServiceRequest,
		p.DiscountPercentByServiceRequest, p.CalculationRecurrencePatternID, p.CalculationNextPaymentDate,
		p.StatementRecurrencePatternID, p.StatementNextPaymentDate, p.InvoiceRecurrencePatternID, p.InvoiceNextPaymentDate, p.BankAccountID,
		p.GroupCalculationLines, p.ShowRates, p.ShowReportActivityTypes, p.GroupByProjects
	FROM Project p JOIN Class k ON k.Code = IF(p.State IN (3, 4), 'Pjm5.ProjectTemplate', 'Pjm5.Project') WHERE p.ID = ID;
	SELECT a.ProjectID, t.ID, t.Name, a.Billable, pjm5Bit(a.State = 1) AS Actively
	FROM ProjectActivityType a JOIN ActivityType t ON t.ID = a.ActivityTypeID WHERE a.ProjectID = ID ORDER BY t.Name;
	SELECT e.ProjectID, c.ID, c.Name, e.Billable, pjm5Bit(e.State = 1) AS Actively
	FROM ProjectExpenseCode e JOIN ExpenseCode c ON c.ID = e.ExpenseCodeID WHERE e.ProjectID = ID ORDER BY c.Name;
	SELECT m.ProjectID, m.ID, m.DatabaseGuid, m.FileVersion, m.DocumentItemID, d.State AS DocumentItemState, m.FullName,
		m.Modified, m.ModifiedBy
	FROM MsProject m LEFT JOIN DocumentItem d ON d.ID = m.DocumentItemID WHERE m.ProjectID = ID;
END;;

-- Saves a project or template document (the XML of its data set, root ProjectData) and returns it as pjm5ProjectGet.
-- A new document of the template class starts as a template (4), a project as active (1); a new project without a
-- number is numbered by its ID. The manager and assistant join the participants when asked.
CREATE PROCEDURE pjm5ProjectUpdate(IN `Xml` LONGTEXT)
BEGIN
	DECLARE ID INT DEFAULT NULLIF(pjm5XmlValue(`Xml`, '/ProjectData/Project[1]/ID'), '-1');
	DECLARE Number VARCHAR(50) DEFAULT NULLIF(pjm5XmlValue(`Xml`, '/ProjectData/Project[1]/Number'), '');
	DECLARE P VARCHAR(40) DEFAULT '/ProjectData/Project[1]/';
	DECLARE i INT DEFAULT 1;
	DECLARE n INT;
	IF ID IS NULL THEN
		INSERT INTO Project (Code, State, CreatedBy) VALUES (COALESCE(Number, CAST(UUID() AS CHAR)),
			IF(pjm5XmlValue(`Xml`, CONCAT(P, 'Guid')) = (SELECT k.Guid FROM Class k WHERE k.Code = 'Pjm5.ProjectTemplate'), 4, 1),
			adfGetCurrentUserID());
		SET ID = LAST_INSERT_ID();
		IF Number IS NULL THEN
			SET Number = CONCAT('P-', ID);
		END IF;
	END IF;
	UPDATE Project p SET p.Code = COALESCE(Number, p.Code), p.Name = pjm5XmlValue(`Xml`, CONCAT(P, 'FileAs')),
		p.Comments = pjm5XmlValue(`Xml`, CONCAT(P, 'Comments')), p.StartDate = pjm5XmlDate(`Xml`, CONCAT(P, 'StartDate')),
		p.EndDate = pjm5XmlDate(`Xml`, CONCAT(P, 'EndDate')), p.ActualEndDate = pjm5XmlDate(`Xml`, CONCAT(P, 'ActualEndDate')),
		p.PercentComplete = COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'PercentComplete')), 0),
		p.PriorityID = COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'PriorityID')), 500),
		p.ProjectTypeID = pjm5XmlValue(`Xml`, CONCAT(P, 'ProjectTypeID')), p.ProjectStageID = pjm5XmlValue(`Xml`, CONCAT(P, 'ProjectStageID')),
		p.CostCenterID = pjm5XmlValue(`Xml`, CONCAT(P, 'CostCenterID')), p.ProjectCategoryID = pjm5XmlValue(`Xml`, CONCAT(P, 'ProjectCategoryID')),
		p.CurrencyCode = pjm5XmlValue(`Xml`, CONCAT(P, 'CurrencyCode')), p.SupplierCompanyID = pjm5XmlValue(`Xml`, CONCAT(P, 'SupplierCompanyID')),
		p.CustomerCompanyID = pjm5XmlValue(`Xml`, CONCAT(P, 'CustomerCompanyID')),
		p.ManagerID = pjm5XmlValue(`Xml`, CONCAT(P, 'ProjectManagerEmployeeID')),
		p.ManagerAssistantEmployeeID = pjm5XmlValue(`Xml`, CONCAT(P, 'ManagerAssistantEmployeeID')),
		p.FinanceManagerEmployeeID = pjm5XmlValue(`Xml`, CONCAT(P, 'FinanceManagerEmployeeID')),
		p.ResponsiblePersonEmployeeID = pjm5XmlValue(`Xml`, CONCAT(P, 'ResponsiblePersonEmployeeID')),
		p.CustomerFinanceManagerID = pjm5XmlValue(`Xml`, CONCAT(P, 'CustomerFinanceManagerID')),
		p.FolderID = pjm5XmlValue(`Xml`, CONCAT(P, 'FolderID')), p.ParentProjectID = pjm5XmlValue(`Xml`, CONCAT(P, 'ParentProjectID')),
		p.ProjectLanguageCode = pjm5XmlValue(`Xml`, CONCAT(P, 'ProjectLanguageCode')), p.Color = pjm5XmlValue(`Xml`, CONCAT(P, 'Color')),
		p.EstimatedBudget = pjm5XmlValue(`Xml`, CONCAT(P, 'EstimatedBudget')),
		p.EstimatedManHour = ROUND(pjm5XmlValue(`Xml`, CONCAT(P, 'EstimatedManHour'))),
		p.NotificationTemplateID = pjm5XmlValue(`Xml`, CONCAT(P, 'NotificationTemplateID')),
		p.IssueSubjectTemplate = pjm5XmlValue(`Xml`, CONCAT(P, 'IssueSubjectTemplate')),
		p.IssueSelected = COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'IssueSelected')), 1),
		p.SupportsRequestManagement = COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'SupportsRequestManagement')), p.SupportsRequestManagement),
		p.OpenIssue = COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'OpenIssue')), p.OpenIssue),
		p.ResolveIssue = COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'ResolveIssue')), p.ResolveIssue),
		p.PostponeIssue = COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'PostponeIssue')), p.PostponeIssue),
		p.CloseIssue = COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'CloseIssue')), p.CloseIssue),
		p.UseSubProjects = COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'UseSubProjects')), p.UseSubProjects),
		p.ApplyVAT = COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'ApplyVAT')), 0),
		p.Modified = CURRENT_TIMESTAMP, p.ModifiedBy = adfGetCurrentUserID()
	WHERE p.ID = ID;
	SET n = ExtractValue(`Xml`, 'count(/ProjectData/ProjectActivityType)');
	WHILE i <= n DO
		REPLACE INTO ProjectActivityType (ProjectID, ActivityTypeID, State, Billable) VALUES (ID,
			pjm5XmlValue(`Xml`, CONCAT('/ProjectData/ProjectActivityType[', i, ']/ID')),
			IF(pjm5XmlBool(`Xml`, CONCAT('/ProjectData/ProjectActivityType[', i, ']/Actively')), 1, 0),
			COALESCE(pjm5XmlBool(`Xml`, CONCAT('/ProjectData/ProjectActivityType[', i, ']/Billable')), 0));
		SET i = i + 1;
	END WHILE;
	SET i = 1, n = ExtractValue(`Xml`, 'count(/ProjectData/ProjectExpenseCode)');
	WHILE i <= n DO
		REPLACE INTO ProjectExpenseCode (ProjectID, ExpenseCodeID, State, Billable) VALUES (ID,
			pjm5XmlValue(`Xml`, CONCAT('/ProjectData/ProjectExpenseCode[', i, ']/ID')),
			IF(pjm5XmlBool(`Xml`, CONCAT('/ProjectData/ProjectExpenseCode[', i, ']/Actively')), 1, 0),
			COALESCE(pjm5XmlBool(`Xml`, CONCAT('/ProjectData/ProjectExpenseCode[', i, ']/Billable')), 0));
		SET i = i + 1;
	END WHILE;
	IF pjm5XmlBool(`Xml`, CONCAT(P, 'AddManagerToParticipants')) THEN
		INSERT INTO Assignment (ProjectID, EmployeeID) SELECT p.ID, p.ManagerID FROM Project p WHERE p.ID = ID AND p.ManagerID IS NOT NULL
			AND NOT EXISTS (SELECT 1 FROM Assignment a WHERE a.ProjectID = ID AND a.EmployeeID = p.ManagerID AND a.State = 1);
	END IF;
	IF pjm5XmlBool(`Xml`, CONCAT(P, 'AddManagerAssistantToParticipants')) THEN
		INSERT INTO Assignment (ProjectID, EmployeeID) SELECT p.ID, p.ManagerAssistantEmployeeID FROM Project p
		WHERE p.ID = ID AND p.ManagerAssistantEmployeeID IS NOT NULL
			AND NOT EXISTS (SELECT 1 FROM Assignment a WHERE a.ProjectID = ID AND a.EmployeeID = p.ManagerAssistantEmployeeID AND a.State = 1);
	END IF;
	CALL pjm5ProjectFinanceUpdate(ID, `Xml`);
	CALL pjm5ProjectGet(ID);
END;;

-- The navigator's lists: projects (not templates) and templates.
CREATE PROCEDURE pjm5ProjectBrowse()
	SELECT p.ID, k.Class, k.Guid, p.State, p.FileAs, p.Code AS Number, c.FileAs AS Customer, m.FileAs AS Manager, p.StartDate, p.EndDate
	FROM Project p JOIN Class k ON k.Code = 'Pjm5.Project' LEFT JOIN Company c ON c.ID = p.CustomerCompanyID
		LEFT JOIN Contact m ON m.ID = p.ManagerID
	WHERE p.State IN (1, 2) ORDER BY p.Code;;

CREATE PROCEDURE pjm5ProjectTemplateList()
	SELECT p.ID, k.Class, k.Guid, p.State, p.FileAs, p.Code AS Number, p.Modified
	FROM Project p JOIN Class k ON k.Code = 'Pjm5.ProjectTemplate' WHERE p.State IN (3, 4) ORDER BY p.FileAs;;

-- A project's tasks in their order, and its subprojects after them.
CREATE PROCEDURE pjm5ProjectTaskBrowse(IN ID INT)
	SELECT t.ID, k.Class, k.Guid, t.State, t.FileAs, t.ID AS TaskID, t.TaskIndex, t.Wbs, e.FileAs AS Employee, t.StartDate, t.DueDate
	FROM Task t JOIN Class k ON k.Code = 'Pjm5.Task' LEFT JOIN Contact e ON e.ID = t.EmployeeID WHERE t.ProjectID = ID
	UNION ALL
	SELECT p.ID, k.Class, k.Guid, p.State, p.FileAs, NULL, 0, NULL, m.FileAs, p.StartDate, p.EndDate
	FROM Project p JOIN Class k ON k.Code = 'Pjm5.Project' LEFT JOIN Contact m ON m.ID = p.ManagerID WHERE p.ParentProjectID = ID
	ORDER BY TaskIndex, ID;;

-- Wizard: service price. The service's assignments in the projects of the chosen cost centres, managers and customers
-- (a filter marked none-given or not shown takes every project).
CREATE PROCEDURE adfServicePWProjectsBrowse(IN ServiceID INT, IN CostCenters LONGTEXT, IN Managers LONGTEXT, IN Customers LONGTEXT,
	IN AnyCostCenter INT, IN AnyManager INT, IN AnyCustomer INT)
	SELECT p.ID, p.Code AS Number, p.FileAs, a.ID AS AssignmentID, a.Price, a.FileAs AS ServiceName, COALESCE(a.CurrencyCode, '') AS CurrencyCode,
		COALESCE(s.Code, s.FileAs) AS ServiceCode
	FROM ServiceAssignment a JOIN Project p ON p.ID = a.ProjectID JOIN Service s ON s.ID = a.ServiceID
	WHERE a.ServiceID = ServiceID AND a.State = 1 AND p.State IN (1, 2)
		AND (AnyCostCenter OR pjm5InIDList(CostCenters, p.CostCenterID))
		AND (AnyManager OR pjm5InIDList(Managers, p.ManagerID))
		AND (AnyCustomer OR pjm5InIDList(Customers, p.CustomerCompanyID))
	ORDER BY p.Code;;

-- Wizard: change prices. The assignments of a service in the currency, in the projects of the chosen customers,
-- managers, cost centres and categories (ID -1: those without).
CREATE PROCEDURE pjm5ChangePricesServiceAssignmentsBrowse(IN ServiceID INT, IN CurrencyCode CHAR(3), IN Customers LONGTEXT,
	IN Managers LONGTEXT, IN CostCenters LONGTEXT, IN Categories LONGTEXT)
	SELECT a.ID, a.ProjectID, p.Code AS ProjectCode, p.FileAs AS ProjectName, a.ServiceID, s.FileAs AS ServiceName,
		COALESCE(s.Code, s.FileAs) AS ServiceCode, a.FileAs, a.Price
	FROM ServiceAssignment a JOIN Project p ON p.ID = a.ProjectID JOIN Service s ON s.ID = a.ServiceID
	WHERE a.ServiceID = ServiceID AND a.CurrencyCode = CurrencyCode AND a.State = 1 AND p.State IN (1, 2)
		AND (COALESCE(Customers, '') = '' OR pjm5InIDList(Customers, p.CustomerCompanyID))
		AND (COALESCE(Managers, '') = '' OR pjm5InIDList(Managers, p.ManagerID))
		AND (COALESCE(CostCenters, '') = '' OR pjm5InIDList(CostCenters, p.CostCenterID))
		AND (COALESCE(Categories, '') = '' OR pjm5InIDList(Categories, p.ProjectCategoryID))
	ORDER BY p.Code;;

CREATE PROCEDURE pjm5ServiceList()
	SELECT s.ID, s.FileAs AS Name, s.State FROM Service s ORDER BY s.FileAs;;

-- A task document: the task (planned and actual man-hours from its busy entries, in hours; its budget), its MS Project
-- link, its assignments (BusinessCard: ID the assignment, Work in minutes) and their work by day.
CREATE PROCEDURE pjm5TaskDocumentGet(IN ID INT)
BEGIN
	SELECT t.ID, k.Guid, k.Class, t.State, t.Subject AS FileAs, t.Body AS Comments, t.ProjectID, t.EmployeeID, t.StartDate, t.DueDate,
		CAST(t.Duration AS DECIMAL(19,4)) AS Duration, CAST(t.ManHour / 60 AS DECIMAL(19,4)) AS ManHour,
		CAST(COALESCE((SELECT SUM(b.Planned) FROM BusyEntry b WHERE b.TaskID = t.ID), 0) / 60 AS DECIMAL(19,4)) AS PlannedManHour,
		t.Budget, CAST(0 AS DECIMAL(19,4)) AS PlannedBudget,
		CAST(COALESCE((SELECT SUM(b.Planned) FROM BusyEntry b WHERE b.TaskID = t.ID AND b.Committed), 0) / 60 AS DECIMAL(19,4)) AS ActualManHour,
		CAST(0 AS DECIMAL(19,4)) AS ActualBudget, t.Milestone, CAST(t.PercentComplete AS DECIMAL(19,4)) AS PercentComplete,
		t.Importance AS PriorityID, pjm5Bit(t.ReminderTime IS NOT NULL) AS Reminder, t.ReminderTime, t.Complete, t.EndDate, t.TaskIndex,
		t.Wbs, t.FromMsProject
	FROM Task t JOIN Class k ON k.Code = 'Pjm5.Task' WHERE t.ID = ID;
	SELECT m.ID, m.TaskID FROM MsTask m WHERE m.TaskID = ID;
	SELECT a.AssignmentID AS ID, a.Units, a.Work, a.State AS TaskAssignmentState FROM TaskAssignment a WHERE a.TaskID = ID;
	SELECT b.AssignmentID AS ID, b.Date, b.Planned AS WorkMinutes, b.Committed FROM BusyEntry b WHERE b.TaskID = ID ORDER BY b.AssignmentID, b.Date;
END;;

-- A task's state (Pjm5.CompleteTask: 3, completed) and its deletion with its assignments, planned work and reminders.
CREATE PROCEDURE pjm5TaskSetState(IN ID INT, IN ToState INT)
	UPDATE Task t SET t.State = ToState, t.Complete = (ToState = 3) WHERE t.ID = ID;;

CREATE PROCEDURE pjm5TaskDelete(IN ID INT)
BEGIN
	DELETE FROM Reminder WHERE Reminder.DocumentClass = pjm5ClassOf('Pjm5.Task') AND Reminder.DocumentID = ID;
	DELETE FROM BusyEntry WHERE BusyEntry.TaskID = ID;
	DELETE FROM TaskAssignment WHERE TaskAssignment.TaskID = ID;
	DELETE FROM Task WHERE Task.ID = ID;
END;;

-- Saves a task document (root TaskData): the task (assigned to the employee of its first active assignment, else kept,
-- else the user's), its assignments as listed (others leave it), their planned work (committed days stay) and the user's
-- reminder of it.
CREATE PROCEDURE pjm5TaskUpdate(IN `Xml` LONGTEXT)
BEGIN
	DECLARE ID INT DEFAULT NULLIF(pjm5XmlValue(`Xml`, '/TaskData/Task[1]/ID'), '-1');
	DECLARE T VARCHAR(40) DEFAULT '/TaskData/Task[1]/';
	DECLARE i INT DEFAULT 1;
	DECLARE n INT DEFAULT ExtractValue(`Xml`, 'count(/TaskData/BusinessCard)');
	DECLARE Path VARCHAR(60);
	IF ID IS NULL THEN
		INSERT INTO Task (EmployeeID, Subject) VALUES (COALESCE(pjm5XmlValue(`Xml`, CONCAT(T, 'EmployeeID')), adfGetCurrentEmployeeID()),
			COALESCE(pjm5XmlValue(`Xml`, CONCAT(T, 'FileAs')), ''));
		SET ID = LAST_INSERT_ID();
	END IF;
	DROP TEMPORARY TABLE IF EXISTS TaskCard;
	CREATE TEMPORARY TABLE TaskCard (AssignmentID INT PRIMARY KEY, Units DECIMAL(9,4), Work INT, State INT);
	WHILE i <= n DO
		SET Path = CONCAT('/TaskData/BusinessCard[', i, ']/');
		INSERT IGNORE INTO TaskCard VALUES (pjm5XmlValue(`Xml`, CONCAT(Path, 'ID')), COALESCE(pjm5XmlValue(`Xml`, CONCAT(Path, 'Units')), 1),
			COALESCE(pjm5XmlValue(`Xml`, CONCAT(Path, 'Work')), 0), COALESCE(pjm5XmlValue(`Xml`, CONCAT(Path, 'TaskAssignmentState')), 0));
		SET i = i + 1;
	END WHILE;
	DELETE FROM TaskAssignment WHERE TaskAssignment.TaskID = ID AND TaskAssignment.AssignmentID NOT IN (SELECT c.AssignmentID FROM TaskCard c);
	INSERT INTO TaskAssignment (TaskID, AssignmentID, Units, Work, State) SELECT ID, c.AssignmentID, c.Units, c.Work, c.State FROM TaskCard c
		ON DUPLICATE KEY UPDATE Units = VALUES(Units), Work = VALUES(Work), State = VALUES(State);
	DELETE FROM BusyEntry WHERE BusyEntry.TaskID = ID AND NOT BusyEntry.Committed;
	SET i = 1, n = ExtractValue(`Xml`, 'count(/TaskData/TaskAssignmentBooking)');
	WHILE i <= n DO
		SET Path = CONCAT('/TaskData/TaskAssignmentBooking[', i, ']/');
		INSERT IGNORE INTO BusyEntry (TaskID, AssignmentID, Date, Planned, Committed) VALUES (ID, pjm5XmlValue(`Xml`, CONCAT(Path, 'ID')),
			pjm5XmlDate(`Xml`, CONCAT(Path, 'Date')), COALESCE(pjm5XmlValue(`Xml`, CONCAT(Path, 'WorkMinutes')), 0),
			COALESCE(pjm5XmlBool(`Xml`, CONCAT(Path, 'Committed')), 0));
		SET i = i + 1;
	END WHILE;
	UPDATE Task t SET t.Subject = COALESCE(pjm5XmlValue(`Xml`, CONCAT(T, 'FileAs')), ''), t.Body = pjm5XmlValue(`Xml`, CONCAT(T, 'Comments')),
		t.ProjectID = pjm5XmlValue(`Xml`, CONCAT(T, 'ProjectID')), t.StartDate = pjm5XmlDate(`Xml`, CONCAT(T, 'StartDate')),
		t.DueDate = pjm5XmlDate(`Xml`, CONCAT(T, 'DueDate')), t.Duration = COALESCE(pjm5XmlValue(`Xml`, CONCAT(T, 'Duration')), 1),
		t.ManHour = ROUND(COALESCE(pjm5XmlValue(`Xml`, CONCAT(T, 'ManHour')), 0) * 60), t.Budget = pjm5XmlValue(`Xml`, CONCAT(T, 'Budget')),
		t.Milestone = COALESCE(pjm5XmlBool(`Xml`, CONCAT(T, 'Milestone')), 0),
		t.PercentComplete = ROUND(COALESCE(pjm5XmlValue(`Xml`, CONCAT(T, 'PercentComplete')), 0)),
		t.Importance = COALESCE(pjm5XmlValue(`Xml`, CONCAT(T, 'PriorityID')), 500),
		t.ReminderTime = IF(pjm5XmlBool(`Xml`, CONCAT(T, 'Reminder')), pjm5XmlDate(`Xml`, CONCAT(T, 'ReminderTime')), NULL),
		t.Complete = COALESCE(pjm5XmlBool(`Xml`, CONCAT(T, 'Complete')), 0), t.EndDate = pjm5XmlDate(`Xml`, CONCAT(T, 'EndDate')),
		t.TaskIndex = COALESCE(pjm5XmlValue(`Xml`, CONCAT(T, 'TaskIndex')), 0), t.Wbs = pjm5XmlValue(`Xml`, CONCAT(T, 'Wbs')),
		t.EmployeeID = COALESCE((SELECT a.EmployeeID FROM TaskAssignment ta JOIN Assignment a ON a.ID = ta.AssignmentID
		WHERE ta.TaskID = ID AND ta.State = 0 AND a.EmployeeID IS NOT NULL ORDER BY ta.AssignmentID LIMIT 1), t.EmployeeID)
	WHERE t.ID = ID;
	CALL pjm5TaskReminderUpdate(ID);
	CALL pjm5TaskDocumentGet(ID);
END;;

-- Task request documents (root TaskRequestData): the request (its man-hours in minutes; the actual ones and budget from
-- the time entries on it), the employees asked (in a template: the project's assignments) and its recurrence.
CREATE FUNCTION pjm5UserHasRight(Name VARCHAR(100)) RETURNS BOOLEAN READS SQL DATA
	RETURN EXISTS (SELECT 1 FROM TrusteeRight g WHERE g.Name = Name AND (g.TrusteeID = adfGetCurrentUserID()
		OR g.TrusteeID IN (SELECT m.RoleID FROM RoleMember m WHERE m.MemberID = adfGetCurrentUserID())));;

CREATE PROCEDURE pjm5TaskRequestGet(IN ID INT)
BEGIN
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf('Pjm5.TaskRequest');
	SELECT r.ID, pjm5ClassGuid('Pjm5.TaskRequest') AS Guid, cls AS Class, r.State, r.FileAs, r.Comments, r.ProjectID, r.EmployeeID,
		r.AssignmentID, r.SupervisorEmployeeID, r.SupervisorAssignmentID, r.DocumentCardID, r.DocumentEditAccess, r.PriorityID,
		r.StartTime, r.DueTime, r.EndTime, r.PercentComplete, r.Resolution, r.ManHour, r.Budget,
		(SELECT CAST(IFNULL(SUM(TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime)), 0) AS SIGNED) FROM TimeEntry t
			WHERE t.DocumentClass = cls AND t.DocumentID = r.ID) AS ActualManHour,
		(SELECT CAST(IFNULL(SUM(TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime) * IFNULL(t.Price, 0) / 60), 0) AS DECIMAL(19,4)) FROM TimeEntry t
			WHERE t.DocumentClass = cls AND t.DocumentID = r.ID) AS ActualBudget,
		r.Reminder, r.ReminderInterval, pjm5Bit(pjm5UserHasRight('ViewFinance') OR pjm5UserHasRight('ViewAllFinance')) AS HasFinanceAccess,
		p.CurrencyCode, r.Created, r.CreatedBy, r.Modified, r.ModifiedBy
	FROM TaskRequest r LEFT JOIN Project p ON p.ID = r.ProjectID WHERE r.ID = ID;
	SELECT a.EmployeeID, a.AssignmentID, a.Accepted, a.TaskID FROM TaskRequestAssignment a WHERE a.TaskRequestID = ID;
	CALL pjm5RecurrencePatternGet(cls, ID);
END;;

CREATE PROCEDURE pjm5TaskRequestUpdate(IN `Xml` LONGTEXT)
BEGIN
	DECLARE R VARCHAR(40) DEFAULT '/TaskRequestData/TaskRequest[1]/';
	DECLARE ID INT DEFAULT NULLIF(pjm5XmlValue(`Xml`, '/TaskRequestData/TaskRequest[1]/ID'), '-1');
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf('Pjm5.TaskRequest');
	DECLARE i INT DEFAULT 1;
	DECLARE n INT DEFAULT ExtractValue(`Xml`, 'count(/TaskRequestData/TaskRequestAssignment)');
	DECLARE Path VARCHAR(60);
	DECLARE P VARCHAR(60) DEFAULT '/TaskRequestData/RecurrencePattern[1]/';
	IF ID IS NULL THEN
		INSERT INTO TaskRequest (FileAs, CreatedBy, ModifiedBy) VALUES ('', adfGetCurrentUserID(), adfGetCurrentUserID());
		SET ID = LAST_INSERT_ID();
	END IF;
	UPDATE TaskRequest r SET r.FileAs = COALESCE(pjm5XmlValue(`Xml`, CONCAT(R, 'FileAs')), ''),
		r.Comments = pjm5XmlValue(`Xml`, CONCAT(R, 'Comments')), r.ProjectID = pjm5XmlValue(`Xml`, CONCAT(R, 'ProjectID')),
		r.EmployeeID = pjm5XmlValue(`Xml`, CONCAT(R, 'EmployeeID')), r.AssignmentID = pjm5XmlValue(`Xml`, CONCAT(R, 'AssignmentID')),
		r.SupervisorEmployeeID = pjm5XmlValue(`Xml`, CONCAT(R, 'SupervisorEmployeeID')),
		r.SupervisorAssignmentID = pjm5XmlValue(`Xml`, CONCAT(R, 'SupervisorAssignmentID')),
		r.DocumentCardID = pjm5XmlValue(`Xml`, CONCAT(R, 'DocumentCardID')),
		r.DocumentEditAccess = COALESCE(pjm5XmlBool(`Xml`, CONCAT(R, 'DocumentEditAccess')), 0),
		r.PriorityID = COALESCE(pjm5XmlValue(`Xml`, CONCAT(R, 'PriorityID')), 500),
		r.StartTime = pjm5XmlDate(`Xml`, CONCAT(R, 'StartTime')), r.DueTime = pjm5XmlDate(`Xml`, CONCAT(R, 'DueTime')),
		r.EndTime = pjm5XmlDate(`Xml`, CONCAT(R, 'EndTime')),
		r.PercentComplete = ROUND(COALESCE(pjm5XmlValue(`Xml`, CONCAT(R, 'PercentComplete')), 0)),
		r.Resolution = pjm5XmlValue(`Xml`, CONCAT(R, 'Resolution')), r.ManHour = ROUND(COALESCE(pjm5XmlValue(`Xml`, CONCAT(R, 'ManHour')), 0)),
		r.Budget = COALESCE(pjm5XmlValue(`Xml`, CONCAT(R, 'Budget')), 0), r.Reminder = COALESCE(pjm5XmlBool(`Xml`, CONCAT(R, 'Reminder')), 0),
		r.ReminderInterval = pjm5XmlValue(`Xml`, CONCAT(R, 'ReminderInterval')), r.Modified = NOW(), r.ModifiedBy = adfGetCurrentUserID()
	WHERE r.ID = ID;
	-- The employees asked: new ones are added, those left out leave it (their answers and tasks stay with those kept).
	DROP TEMPORARY TABLE IF EXISTS TaskRequestCard;
	CREATE TEMPORARY TABLE TaskRequestCard (EmployeeID INT NULL, AssignmentID INT NULL);
	WHILE i <= n DO
		SET Path = CONCAT('/TaskRequestData/TaskRequestAssignment[', i, ']/');
		INSERT INTO TaskRequestCard VALUES (pjm5XmlValue(`Xml`, CONCAT(Path, 'EmployeeID')), pjm5XmlValue(`Xml`, CONCAT(Path, 'AssignmentID')));
		SET i = i + 1;
	END WHILE;
	DELETE FROM TaskRequestAssignment WHERE TaskRequestAssignment.TaskRequestID = ID AND NOT EXISTS (SELECT 1 FROM TaskRequestCard c
		WHERE c.EmployeeID <=> TaskRequestAssignment.EmployeeID AND c.AssignmentID <=> TaskRequestAssignment.AssignmentID);
	INSERT INTO TaskRequestAssignment (TaskRequestID, EmployeeID, AssignmentID) SELECT DISTINCT ID, c.EmployeeID, c.AssignmentID
	FROM TaskRequestCard c WHERE NOT EXISTS (SELECT 1 FROM TaskRequestAssignment a WHERE a.TaskRequestID = ID
		AND a.EmployeeID <=> c.EmployeeID AND a.AssignmentID <=> c.AssignmentID);
	DROP TEMPORARY TABLE TaskRequestCard;
	-- In a template the owner and the supervisor picked are assignments (the card binds them to the employee columns).
	UPDATE TaskRequest r SET r.AssignmentID = COALESCE(r.EmployeeID, r.AssignmentID), r.EmployeeID = NULL,
		r.SupervisorAssignmentID = COALESCE(r.SupervisorAssignmentID, r.SupervisorEmployeeID), r.SupervisorEmployeeID = NULL
	WHERE r.ID = ID AND (SELECT p.State FROM Project p WHERE p.ID = r.ProjectID) IN (3, 4);
	-- Elsewhere its owner is the one asked when only one is.
	UPDATE TaskRequest r SET r.EmployeeID = COALESCE(r.EmployeeID, (SELECT MIN(a.EmployeeID) FROM TaskRequestAssignment a WHERE a.TaskRequestID = ID))
	WHERE r.ID = ID AND r.AssignmentID IS NULL;
	DELETE FROM RecurrencePattern WHERE RecurrencePattern.DocumentClass = cls AND RecurrencePattern.DocumentID = ID;
	IF ExtractValue(`Xml`, 'count(/TaskRequestData/RecurrencePattern)') > 0 THEN
		INSERT INTO RecurrencePattern (DocumentClass, DocumentID, RecurrenceType, StartDate, EndDate, Occurrences, `Interval`, DayOfWeekMask,
			Instance, MonthOfYear, DayOfMonth)
		VALUES (cls, ID, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'RecurrenceType')), 0), COALESCE(pjm5XmlDate(`Xml`, CONCAT(P, 'StartDate')), CURRENT_DATE),
			pjm5XmlDate(`Xml`, CONCAT(P, 'EndDate')), pjm5XmlValue(`Xml`, CONCAT(P, 'Occurrences')), COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'Interval')), 1),
			COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DayOfWeekMask')), 0), COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'Instance')), 1),
			COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'MonthOfYear')), 0), COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DayOfMonth')), 1));
	END IF;
	CALL pjm5TaskRequestGet(ID);
END;;

-- The task requests list: those the user made, was asked or supervises (all with ManageAllTaskRequest).
CREATE PROCEDURE pjm5TaskRequestList()
	SELECT r.ID, pjm5ClassOf('Pjm5.TaskRequest') AS Class, pjm5ClassGuid('Pjm5.TaskRequest') AS Guid, r.State, r.FileAs,
		p.FileAs AS Project, e.FileAs AS Employee, r.StartTime, r.DueTime, r.PercentComplete
	FROM TaskRequest r LEFT JOIN Project p ON p.ID = r.ProjectID LEFT JOIN Contact e ON e.ID = r.EmployeeID
	WHERE pjm5UserHasRight('ManageAllTaskRequest') OR r.CreatedBy = adfGetCurrentUserID()
		OR r.SupervisorEmployeeID = adfGetCurrentEmployeeID()
		OR EXISTS (SELECT 1 FROM TaskRequestAssignment a WHERE a.TaskRequestID = r.ID AND a.EmployeeID = adfGetCurrentEmployeeID())
	ORDER BY r.DueTime IS NULL, r.DueTime, r.ID;;

-- Issue documents (root IssueData): the issue (FileAs its subject; its number the project code and its ID), with the
-- user-defined fields' captions and lists filled in by the card (IssueUDFListBrowse), and the codes of those lists.
CREATE PROCEDURE pjm5IssueGet(IN ID INT)
BEGIN
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf('Pjm5.Issue');
	SELECT i.ID, pjm5ClassGuid('Pjm5.Issue') AS Guid, cls AS Class, i.State, i.Flag, i.Number, i.Created AS `Date`, i.Subject AS FileAs,
		i.Comments, i.ProjectID, i.AssignedEmployeeID, i.PriorityID, i.SeverityID, i.DueDate, i.Reminder, i.ReminderInterval, i.ManHour,
		i.Budget,
		(SELECT CAST(IFNULL(SUM(TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime)), 0) AS SIGNED) FROM TimeEntry t
			WHERE t.DocumentClass = cls AND t.DocumentID = i.ID) AS ActualManHour,
		(SELECT CAST(IFNULL(SUM(TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime) * IFNULL(t.Price, 0) / 60), 0) AS DECIMAL(19,4)) FROM TimeEntry t
			WHERE t.DocumentClass = cls AND t.DocumentID = i.ID) AS ActualBudget,
		pjm5Bit(pjm5UserHasRight('ViewFinance') OR pjm5UserHasRight('ViewAllFinance')) AS HasFinanceAccess, p.CurrencyCode,
		i.ResolutionID, i.Resolution, i.Closed, i.UDF1, i.UDF2, i.UDF3, i.UDF4, i.EmailFrom, i.Created, i.Modified
	FROM Issue i LEFT JOIN Project p ON p.ID = i.ProjectID WHERE i.ID = ID;
	SELECT e.NamedListID, e.Code FROM NamedListEntry e WHERE FALSE;
END;;

CREATE PROCEDURE pjm5IssueUpdate(IN `Xml` LONGTEXT)
BEGIN
	DECLARE I VARCHAR(40) DEFAULT '/IssueData/Issue[1]/';
	DECLARE ID INT DEFAULT NULLIF(pjm5XmlValue(`Xml`, '/IssueData/Issue[1]/ID'), '-1');
	DECLARE ProjectID INT DEFAULT pjm5XmlValue(`Xml`, '/IssueData/Issue[1]/ProjectID');
	IF ProjectID IS NULL THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'An issue needs a project.';
	END IF;
	IF ID IS NULL THEN
		INSERT INTO Issue (ProjectID, Subject) VALUES (ProjectID, COALESCE(pjm5XmlValue(`Xml`, CONCAT(I, 'FileAs')), ''));
		SET ID = LAST_INSERT_ID();
	END IF;
	UPDATE Issue i SET i.ProjectID = ProjectID, i.Subject = COALESCE(pjm5XmlValue(`Xml`, CONCAT(I, 'FileAs')), ''),
		i.Number = COALESCE(NULLIF(pjm5XmlValue(`Xml`, CONCAT(I, 'Number')), ''), i.Number,
			CONCAT((SELECT p.Code FROM Project p WHERE p.ID = ProjectID), '-', ID)),
		i.Comments = pjm5XmlValue(`Xml`, CONCAT(I, 'Comments')), i.AssignedEmployeeID = pjm5XmlValue(`Xml`, CONCAT(I, 'AssignedEmployeeID')),
		i.PriorityID = COALESCE(pjm5XmlValue(`Xml`, CONCAT(I, 'PriorityID')), 500), i.SeverityID = pjm5XmlValue(`Xml`, CONCAT(I, 'SeverityID')),
		i.DueDate = pjm5XmlDate(`Xml`, CONCAT(I, 'DueDate')), i.Reminder = COALESCE(pjm5XmlBool(`Xml`, CONCAT(I, 'Reminder')), 0),
		i.ReminderInterval = pjm5XmlValue(`Xml`, CONCAT(I, 'ReminderInterval')),
		i.ManHour = ROUND(COALESCE(pjm5XmlValue(`Xml`, CONCAT(I, 'ManHour')), 0)), i.Budget = COALESCE(pjm5XmlValue(`Xml`, CONCAT(I, 'Budget')), 0),
		i.ResolutionID = pjm5XmlValue(`Xml`, CONCAT(I, 'ResolutionID')), i.Resolution = pjm5XmlValue(`Xml`, CONCAT(I, 'Resolution')),
		i.Closed = IF(pjm5XmlValue(`Xml`, CONCAT(I, 'ResolutionID')) IS NULL, NULL, COALESCE(i.Closed, NOW())),
		i.UDF1 = NULLIF(pjm5XmlValue(`Xml`, CONCAT(I, 'UDF1')), ''), i.UDF2 = NULLIF(pjm5XmlValue(`Xml`, CONCAT(I, 'UDF2')), ''),
		i.UDF3 = NULLIF(pjm5XmlValue(`Xml`, CONCAT(I, 'UDF3')), ''), i.UDF4 = NULLIF(pjm5XmlValue(`Xml`, CONCAT(I, 'UDF4')), ''),
		i.Modified = NOW()
	WHERE i.ID = ID;
	CALL pjm5IssueGet(ID);
END;;

-- An issue's state (Pjm5.CloseIssue: 5, closed) and its deletion with its reminders.
CREATE PROCEDURE pjm5IssueSetState(IN ID INT, IN ToState INT)
	UPDATE Issue i SET i.State = ToState WHERE i.ID = ID;;

CREATE PROCEDURE pjm5IssueDelete(IN ID INT)
BEGIN
	DELETE FROM Reminder WHERE Reminder.DocumentClass = pjm5ClassOf('Pjm5.Issue') AND Reminder.DocumentID = ID;
	DELETE FROM Issue WHERE Issue.ID = ID;
END;;

-- The issues of a project (the Issues list's project strip; none chosen: all).
CREATE PROCEDURE pjm5IssueBrowseByProject(IN ProjectID INT)
	SELECT i.ID, c.Class, c.Guid, i.State, i.FileAs, i.Number, i.Subject, p.Name AS Project, i.DueDate, i.EmailFrom
	FROM Issue i JOIN Class c ON c.Code = 'Pjm5.Issue' JOIN Project p ON p.ID = i.ProjectID
	WHERE ProjectID IS NULL OR ProjectID <= 0 OR i.ProjectID = ProjectID
	ORDER BY i.ID;;

-- The user-defined issue fields of a project: one row of their captions, sort orders and lists (none: no row), and the
-- codes of those lists (NamedListID, Code: the columns of the issue data set's second table).
CREATE PROCEDURE IssueUDFListBrowse(IN ProjectID INT)
BEGIN
	SELECT MAX(IF(b.UDFIndex = 1, b.UDFCaption, NULL)) AS UDF1Caption, MAX(IF(b.UDFIndex = 2, b.UDFCaption, NULL)) AS UDF2Caption,
		MAX(IF(b.UDFIndex = 3, b.UDFCaption, NULL)) AS UDF3Caption, MAX(IF(b.UDFIndex = 4, b.UDFCaption, NULL)) AS UDF4Caption,
		pjm5Bit(MAX(IF(b.UDFIndex = 1, l.SortOrderAscending, NULL))) AS UDF1SortOrder,
		pjm5Bit(MAX(IF(b.UDFIndex = 2, l.SortOrderAscending, NULL))) AS UDF2SortOrder,
		pjm5Bit(MAX(IF(b.UDFIndex = 3, l.SortOrderAscending, NULL))) AS UDF3SortOrder,
		pjm5Bit(MAX(IF(b.UDFIndex = 4, l.SortOrderAscending, NULL))) AS UDF4SortOrder,
		CAST(MAX(IF(b.UDFIndex = 1, b.NamedListID, NULL)) AS INT) AS UDF1List, CAST(MAX(IF(b.UDFIndex = 2, b.NamedListID, NULL)) AS INT) AS UDF2List,
		CAST(MAX(IF(b.UDFIndex = 3, b.NamedListID, NULL)) AS INT) AS UDF3List, CAST(MAX(IF(b.UDFIndex = 4, b.NamedListID, NULL)) AS INT) AS UDF4List
	FROM NamedListBinding b JOIN NamedList l ON l.ID = b.NamedListID WHERE b.ProjectID = ProjectID GROUP BY b.ProjectID;
	SELECT e.NamedListID, e.Code FROM NamedListEntry e JOIN NamedList l ON l.ID = e.NamedListID WHERE l.ProjectID = ProjectID
	ORDER BY e.NamedListID, e.Code;
END;;

-- A project's named lists (the NamedListDataSet: lists, their codes, the issue fields they feed).
CREATE PROCEDURE NamedListBrowse(IN ProjectID INT)
BEGIN
	SELECT l.ID, l.Name, l.SortOrderAscending FROM NamedList l WHERE l.ProjectID = ProjectID ORDER BY l.ID;
	SELECT e.NamedListID, e.Code FROM NamedListEntry e JOIN NamedList l ON l.ID = e.NamedListID WHERE l.ProjectID = ProjectID
	ORDER BY e.NamedListID, e.Code;
	SELECT b.UDFIndex, b.NamedListID, b.UDFCaption FROM NamedListBinding b WHERE b.ProjectID = ProjectID ORDER BY b.UDFIndex;
END;;

-- Saves a project's named lists from the NamedListDataSet XML (all its current rows; new lists have negative IDs):
-- lists left out are deleted, the codes and bindings are replaced.
CREATE PROCEDURE NamedListUpdate(IN ProjectID INT, IN `Xml` LONGTEXT)
BEGIN
	DECLARE i INT DEFAULT 1;
	DECLARE n INT DEFAULT ExtractValue(`Xml`, 'count(/NamedListDataSet/NamedList)');
	DECLARE Path VARCHAR(80);
	DECLARE OldID INT;
	DROP TEMPORARY TABLE IF EXISTS NamedListMap;
	CREATE TEMPORARY TABLE NamedListMap (OldID INT PRIMARY KEY, NewID INT);
	WHILE i <= n DO
		SET Path = CONCAT('/NamedListDataSet/NamedList[', i, ']/');
		SET OldID = pjm5XmlValue(`Xml`, CONCAT(Path, 'ID'));
		IF EXISTS (SELECT 1 FROM NamedList l WHERE l.ID = OldID AND l.ProjectID = ProjectID) THEN
			UPDATE NamedList l SET l.Name = COALESCE(pjm5XmlValue(`Xml`, CONCAT(Path, 'Name')), ''),
				l.SortOrderAscending = COALESCE(pjm5XmlBool(`Xml`, CONCAT(Path, 'SortOrderAscending')), 1)
			WHERE l.ID = OldID;
			INSERT INTO NamedListMap VALUES (OldID, OldID);
		ELSE
			INSERT INTO NamedList (ProjectID, Name, SortOrderAscending) VALUES (ProjectID, COALESCE(pjm5XmlValue(`Xml`, CONCAT(Path, 'Name')), ''),
				COALESCE(pjm5XmlBool(`Xml`, CONCAT(Path, 'SortOrderAscending')), 1));
			INSERT INTO NamedListMap VALUES (OldID, LAST_INSERT_ID());
		END IF;
		SET i = i + 1;
	END WHILE;
	DELETE e FROM NamedListEntry e JOIN NamedList l ON l.ID = e.NamedListID WHERE l.ProjectID = ProjectID;
	DELETE FROM NamedList WHERE NamedList.ProjectID = ProjectID AND NamedList.ID NOT IN (SELECT m.NewID FROM NamedListMap m);
	DELETE FROM NamedListBinding WHERE NamedListBinding.ProjectID = ProjectID;
	SET i = 1, n = ExtractValue(`Xml`, 'count(/NamedListDataSet/NamedListEntry)');
	WHILE i <= n DO
		SET Path = CONCAT('/NamedListDataSet/NamedListEntry[', i, ']/');
		INSERT IGNORE INTO NamedListEntry (NamedListID, Code) SELECT m.NewID, pjm5XmlValue(`Xml`, CONCAT(Path, 'Code'))
		FROM NamedListMap m WHERE m.OldID = pjm5XmlValue(`Xml`, CONCAT(Path, 'NamedListID')) AND pjm5XmlValue(`Xml`, CONCAT(Path, 'Code')) IS NOT NULL;
		SET i = i + 1;
	END WHILE;
	SET i = 1, n = ExtractValue(`Xml`, 'count(/NamedListDataSet/NamedListBinding)');
	WHILE i <= n DO
		SET Path = CONCAT('/NamedListDataSet/NamedListBinding[', i, ']/');
		INSERT IGNORE INTO NamedListBinding (ProjectID, UDFIndex, NamedListID, UDFCaption)
		SELECT ProjectID, pjm5XmlValue(`Xml`, CONCAT(Path, 'UDFIndex')), m.NewID, pjm5XmlValue(`Xml`, CONCAT(Path, 'UDFCaption'))
		FROM NamedListMap m WHERE m.OldID = pjm5XmlValue(`Xml`, CONCAT(Path, 'NamedListID'));
		SET i = i + 1;
	END WHILE;
	DROP TEMPORARY TABLE NamedListMap;
END;;

-- The document card of a task request (its Documents tab) and the files of a card (the card's window).
CREATE PROCEDURE pjm5TaskRequestDocumentBrowse(IN ID INT)
	SELECT c.ID, k.Class, k.Guid, c.State, c.FileAs, c.Number, c.Modified
	FROM TaskRequest r JOIN DocumentCard c ON c.ID = r.DocumentCardID JOIN Class k ON k.Code = 'Pjm5.DocumentCard' WHERE r.ID = ID;;

CREATE PROCEDURE pjm5DocumentCardItemBrowse(IN ID INT)
	SELECT i.ID, k.Class, k.Guid, i.State, i.FileAs, i.Modified, pjm5DocumentItemDataLength(i.ID) AS DataLength
	FROM DocumentItem i JOIN Class k ON k.Code = 'Pjm5.DocumentItem' WHERE i.DocumentCardID = ID ORDER BY i.FileAs;;

-- The projects an employee is assigned to (the employee's Projects tab; IsProjectMember: the user's employee is
-- assigned too), and an assignment's state (2: deactivated).
CREATE PROCEDURE pjm5EmployeeProjectBrowse(IN ID INT)
	SELECT p.ID, k.Class, k.Guid, p.State, p.FileAs, p.Code AS Number,
		pjm5Bit(EXISTS (SELECT 1 FROM Assignment m WHERE m.ProjectID = p.ID AND m.EmployeeID = adfGetCurrentEmployeeID() AND m.State = 1)) AS IsProjectMember
	FROM Project p JOIN Class k ON k.Code = 'Pjm5.Project'
	WHERE EXISTS (SELECT 1 FROM Assignment a WHERE a.ProjectID = p.ID AND a.EmployeeID = ID AND a.State = 1) ORDER BY p.Code;;

CREATE PROCEDURE pjm5AssignmentSetState(IN ID INT, IN ToState INT)
	UPDATE Assignment a SET a.State = ToState WHERE a.ID = ID;;

-- An assignment's card (Assignment in Garrotro.ProjectMate.UI): EqualFileAs, it is named after its employee; ManagerAssistant, its employee is
-- the project's manager assistant; CanManageFinance, the user has the right ManageFinance; then the MS Project
-- resources it stands for.
CREATE PROCEDURE pjm5AssignmentGet(IN ID INT)
BEGIN
	SELECT a.ID, k.Guid, k.Class, a.State, a.FileAs, a.ProjectID, a.EmployeeID, a.QualificationID, a.StandardRate, a.OvertimeRate,
		a.Comments, a.Manager, a.Approver, a.Administrator, a.FinanceManager, a.RateVisible, a.AlwaysUseRate,
		pjm5Bit(e.ID IS NULL OR a.FileAs = e.FileAs) AS EqualFileAs, pjm5Bit(p.ManagerAssistantEmployeeID = a.EmployeeID) AS ManagerAssistant,
		pjm5Bit(pjm5UserHasRight('ManageFinance')) AS CanManageFinance
	FROM Assignment a JOIN Class k ON k.Code = 'Pjm5.Assignment' LEFT JOIN Contact e ON e.ID = a.EmployeeID
		LEFT JOIN Project p ON p.ID = a.ProjectID
	WHERE a.ID = ID;
	SELECT r.ID, r.Name FROM MsResource r WHERE r.AssignmentID = ID;
END;;

-- Stores the card (an ID below 0: a new assignment) and gives it again.
CREATE PROCEDURE pjm5AssignmentUpdate(IN ID INT, IN FileAs VARCHAR(255), IN ProjectID INT, IN EmployeeID INT, IN QualificationID INT,
	IN StandardRate DECIMAL(19,4), IN OvertimeRate DECIMAL(19,4), IN Comments TEXT, IN Manager BOOLEAN, IN Approver BOOLEAN,
	IN Administrator BOOLEAN, IN FinanceManager BOOLEAN, IN RateVisible BOOLEAN, IN AlwaysUseRate BOOLEAN)
BEGIN
	IF ID IS NULL OR ID < 0 THEN
		INSERT INTO Assignment (ProjectID, EmployeeID, FileAs) VALUES (ProjectID, EmployeeID, FileAs);
		SET ID = LAST_INSERT_ID();
	END IF;
	UPDATE Assignment a SET a.FileAs = FileAs, a.ProjectID = ProjectID, a.EmployeeID = EmployeeID, a.QualificationID = QualificationID,
		a.StandardRate = IFNULL(StandardRate, 0), a.OvertimeRate = IFNULL(OvertimeRate, 0), a.Comments = Comments,
		a.Manager = IFNULL(Manager, 0), a.Approver = IFNULL(Approver, 0), a.Administrator = IFNULL(Administrator, 0),
		a.FinanceManager = IFNULL(FinanceManager, 0), a.RateVisible = IFNULL(RateVisible, 0), a.AlwaysUseRate = IFNULL(AlwaysUseRate, 0)
	WHERE a.ID = ID;
	CALL pjm5AssignmentGet(ID);
END;;
