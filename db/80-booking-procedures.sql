DELIMITER ;;

-- Booking: the calendar, the booking of a task (its assignments and their work by day), the time grids of an
-- employee's and of a task's assignments, an employee's free/busy days. Minutes throughout; the grids show hours.

-- A calendar parameter (WorkTime, WorkingDays).
CREATE FUNCTION pjm5CalendarGet(Name VARCHAR(128)) RETURNS INT READS SQL DATA
	RETURN (SELECT CAST(p.Value AS INT) FROM Parameter p WHERE p.GroupName = 'Pjm5' AND p.Name = Name);;

-- The working minutes of a day: an exclusion of the date, else a recurrent one of its month and day, else the mask.
CREATE FUNCTION pjm5WorkingMinutes(Day DATETIME) RETURNS INT READS SQL DATA
BEGIN
	DECLARE NonWorking TINYINT(1) DEFAULT (SELECT e.NonWorkingTime FROM CalendarExclusion e
		WHERE e.Date = DATE(Day) OR e.Recurrent AND MONTH(e.Date) = MONTH(Day) AND DAY(e.Date) = DAY(Day)
		ORDER BY e.Recurrent LIMIT 1);
	RETURN IF(COALESCE(NOT NonWorking, pjm5CalendarGet('WorkingDays') & (1 << (DAYOFWEEK(Day) - 1)) <> 0),
		pjm5CalendarGet('WorkTime'), 0);
END;;

-- An employee's booked minutes of a day, committed or not.
CREATE FUNCTION pjm5BusyMinutes(EmployeeID INT, Day DATETIME, Committed BOOLEAN) RETURNS INT READS SQL DATA
	RETURN (SELECT COALESCE(SUM(b.Planned), 0) FROM BusyEntry b JOIN Assignment a ON a.ID = b.AssignmentID
		WHERE a.EmployeeID = EmployeeID AND b.Date = Day AND b.Committed = Committed);;

-- The minutes of an employee's time entries that start on a day.
CREATE FUNCTION pjm5ActualMinutes(EmployeeID INT, Day DATETIME) RETURNS INT READS SQL DATA
	RETURN (SELECT COALESCE(SUM(TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime)), 0) FROM TimeEntry t
		WHERE t.EmployeeID = EmployeeID AND DATE(t.StartTime) = Day);;

-- The exclusions of the calendar.
CREATE PROCEDURE pjm5CalendarBrowse()
	SELECT e.Date, e.NonWorkingTime, e.Recurrent, e.Description FROM CalendarExclusion e ORDER BY e.Date;;

-- An employee's calendar, its exclusions, then a row per day with bookings or time entries.
CREATE PROCEDURE EmployeeCalendarBrowse(IN EmployeeID INT)
BEGIN
	SELECT pjm5CalendarGet('WorkTime') AS WorkTime, pjm5CalendarGet('WorkingDays') AS WorkingDays;
	CALL pjm5CalendarBrowse();
	SELECT d.Date, pjm5BusyMinutes(EmployeeID, d.Date, FALSE) AS Planned, pjm5BusyMinutes(EmployeeID, d.Date, TRUE) AS Approved,
		pjm5ActualMinutes(EmployeeID, d.Date) AS Actual, pjm5WorkingMinutes(d.Date) AS Working
	FROM (SELECT b.Date FROM BusyEntry b JOIN Assignment a ON a.ID = b.AssignmentID WHERE a.EmployeeID = EmployeeID
		UNION SELECT DATE(t.StartTime) FROM TimeEntry t WHERE t.EmployeeID = EmployeeID) d
	ORDER BY d.Date;
END;;

-- The booking of a task (or, for a new one, of a task of the project): the calendar, its exclusions, the task,
-- its assignments, their work entries.
CREATE PROCEDURE pjm5TaskBookingBrowse(IN TaskID INT, IN ProjectID INT)
BEGIN
	SELECT pjm5CalendarGet('WorkTime') AS WorkTime, pjm5CalendarGet('WorkingDays') AS WorkingDays;
	CALL pjm5CalendarBrowse();
	SELECT t.ID, t.ProjectID, DATE(COALESCE(t.StartDate, CURRENT_DATE)) AS StartDate,
		DATE(COALESCE(t.DueDate, t.StartDate, CURRENT_DATE)) AS DueDate, t.State, t.FromMsProject
	FROM Task t WHERE t.ID = TaskID;
	SELECT ta.AssignmentID, ta.Units, ta.Work, ta.State, ta.MsAvailable, ta.RemainingOvertimeWork
	FROM TaskAssignment ta WHERE ta.TaskID = TaskID ORDER BY ta.AssignmentID;
	SELECT b.AssignmentID, b.Date, b.Planned AS WorkMinutes, b.Committed
	FROM BusyEntry b WHERE b.TaskID = TaskID ORDER BY b.AssignmentID, b.Date;
END;;

-- Stores a task's booking (Task.WriteXml): its dates, its assignments and their work entries; assignments and
-- entries the XML no longer holds are deleted.
CREATE PROCEDURE pjm5TaskBookingUpdate(IN `Xml` TEXT)
BEGIN
	DECLARE TaskID INT DEFAULT ExtractValue(`Xml`, '/Task/ID');
	DECLARE i INT DEFAULT 1;
	DECLARE j INT;
	DECLARE a VARCHAR(50);
	DECLARE Member INT;
	DECLARE Day VARCHAR(10);
	DECLARE Members TEXT DEFAULT '';
	DECLARE Days TEXT DEFAULT '';
	UPDATE Task t SET t.StartDate = ExtractValue(`Xml`, '/Task/StartDate'), t.DueDate = ExtractValue(`Xml`, '/Task/DueDate')
		WHERE t.ID = TaskID;
	WHILE i <= ExtractValue(`Xml`, 'count(/Task/Assignment)') DO
		SET a = CONCAT('/Task/Assignment[', i, ']'), j = 1, Member = ExtractValue(`Xml`, CONCAT(a, '/ID')),
			Members = CONCAT(Members, ',', Member);
		INSERT INTO TaskAssignment (TaskID, AssignmentID, Units, Work, State, RemainingOvertimeWork)
		VALUES (TaskID, Member, ExtractValue(`Xml`, CONCAT(a, '/Units')), ExtractValue(`Xml`, CONCAT(a, '/Work')),
			ExtractValue(`Xml`, CONCAT(a, '/State')), ExtractValue(`Xml`, CONCAT(a, '/RemainingOvertimeWork')))
		ON DUPLICATE KEY UPDATE Units = VALUES(Units), Work = VALUES(Work), State = VALUES(State),
			RemainingOvertimeWork = VALUES(RemainingOvertimeWork);
		WHILE j <= ExtractValue(`Xml`, CONCAT('count(', a, '/WorkEntry)')) DO
			SET Day = ExtractValue(`Xml`, CONCAT(a, '/WorkEntry[', j, ']/Date')), Days = CONCAT(Days, ',', Member, ':', Day);
			INSERT INTO BusyEntry (TaskID, AssignmentID, Date, Planned, Committed)
			VALUES (TaskID, Member, Day, ExtractValue(`Xml`, CONCAT(a, '/WorkEntry[', j, ']/WorkMinutes')),
				ExtractValue(`Xml`, CONCAT(a, '/WorkEntry[', j, ']/Committed')) = 'true')
			ON DUPLICATE KEY UPDATE Planned = VALUES(Planned), Committed = VALUES(Committed);
			SET j = j + 1;
		END WHILE;
		SET i = i + 1;
	END WHILE;
	DELETE FROM TaskAssignment WHERE TaskAssignment.TaskID = TaskID AND NOT FIND_IN_SET(TaskAssignment.AssignmentID, Members);
	DELETE FROM BusyEntry WHERE BusyEntry.TaskID = TaskID
		AND NOT FIND_IN_SET(CONCAT(BusyEntry.AssignmentID, ':', DATE_FORMAT(BusyEntry.Date, '%Y-%m-%d')), Days);
END;;

-- The busy-entry form's booking of an assignment on a task for each day from Date to EndDate, Date at least
-- (<BusyEntry> of TaskID, AssignmentID, Date, EndDate, Planned and the optional ActivityTypeID, Color, Subject, then
-- Overtime).
CREATE PROCEDURE pjm5BusyEntryUpdate(IN `Xml` TEXT)
BEGIN
	DECLARE Day DATE DEFAULT LEFT(ExtractValue(`Xml`, '/BusyEntry/Date'), 10);
	REPEAT
		INSERT INTO BusyEntry (TaskID, AssignmentID, Date, Planned, ActivityTypeID, Color, Subject, Overtime)
		VALUES (ExtractValue(`Xml`, '/BusyEntry/TaskID'), ExtractValue(`Xml`, '/BusyEntry/AssignmentID'),
			Day, ExtractValue(`Xml`, '/BusyEntry/Planned'),
			NULLIF(ExtractValue(`Xml`, '/BusyEntry/ActivityTypeID'), ''), NULLIF(ExtractValue(`Xml`, '/BusyEntry/Color'), ''),
			NULLIF(REPLACE(REPLACE(REPLACE(ExtractValue(`Xml`, '/BusyEntry/Subject'), '&lt;', '<'), '&gt;', '>'), '&amp;', '&'), ''),
			ExtractValue(`Xml`, '/BusyEntry/Overtime') = 'true')
		ON DUPLICATE KEY UPDATE Planned = VALUES(Planned), ActivityTypeID = VALUES(ActivityTypeID), Color = VALUES(Color),
			Subject = VALUES(Subject), Overtime = VALUES(Overtime);
		SET Day = Day + INTERVAL 1 DAY;
	UNTIL Day > LEFT(ExtractValue(`Xml`, '/BusyEntry/EndDate'), 10) END REPEAT;
END;;

-- What the current user may change of an assignment's work on a task: 1 it is the user's own, 2 the user is an
-- administrator (manager).
CREATE PROCEDURE pjm6TaskBookingAccessRoleGet(IN AssignmentID INT, IN TaskID INT)
	SELECT CASE WHEN EXISTS (SELECT 1 FROM RoleMember m JOIN Trustee r ON r.ID = m.RoleID
			WHERE r.Name = 'Administrators' AND m.MemberID = adfGetCurrentUserID())
		THEN 2 ELSE 0 END
		+ CASE WHEN EXISTS (SELECT 1 FROM Assignment a JOIN TaskAssignment ta ON ta.AssignmentID = a.ID
			WHERE a.ID = AssignmentID AND ta.TaskID = TaskID AND a.EmployeeID = adfGetCurrentEmployeeID()) THEN 1 ELSE 0 END
		AS Role;;

-- The rows of the time grids: a task assignment with its task and employee, then its work by day in hours.
CREATE PROCEDURE pjm5TimeSeriesBrowse(IN TaskID INT, IN EmployeeID INT)
BEGIN
	SELECT ta.TaskID, t.Subject AS TaskName, ta.AssignmentID, e.FileAs AS AssignmentName,
		DATE(COALESCE(t.StartDate, CURRENT_DATE)) AS StartDate, DATE(COALESCE(t.DueDate, t.StartDate, CURRENT_DATE)) AS DueDate,
		t.FromMsProject, ta.MsAvailable, ta.Work / 60 AS Work,
		(ta.Work - (SELECT COALESCE(SUM(b.Planned), 0) FROM BusyEntry b
			WHERE b.TaskID = ta.TaskID AND b.AssignmentID = ta.AssignmentID AND b.Committed)) / 60 AS RemainingWork,
		ta.RemainingOvertimeWork / 60 AS RemainingOvertimeWork
	FROM TaskAssignment ta JOIN Task t ON t.ID = ta.TaskID JOIN Assignment a ON a.ID = ta.AssignmentID
		JOIN Contact e ON e.ID = a.EmployeeID
	WHERE ta.TaskID = TaskID OR a.EmployeeID = EmployeeID
	ORDER BY t.StartDate, t.ID, e.FileAs;
	SELECT b.TaskID, b.AssignmentID, b.Date, b.Planned / 60 AS Value, b.Committed
	FROM BusyEntry b JOIN TaskAssignment ta ON ta.TaskID = b.TaskID AND ta.AssignmentID = b.AssignmentID
		JOIN Assignment a ON a.ID = b.AssignmentID
	WHERE b.TaskID = TaskID OR a.EmployeeID = EmployeeID;
END;;

-- The time grid of a task's assignments.
CREATE PROCEDURE pjm5TaskAssignmentBookingBrowse(IN ID INT)
	CALL pjm5TimeSeriesBrowse(ID, NULL);;

-- The time grid of an employee's task assignments; without an employee, the current user's.
CREATE PROCEDURE pjm5EmployeeTaskBookingBrowse(IN ID INT)
	CALL pjm5TimeSeriesBrowse(NULL, COALESCE(ID, adfGetCurrentEmployeeID()));;

-- The task and employee documents, whose windows show the booking.
CREATE PROCEDURE pjm5TaskGet(IN ID INT)
	SELECT t.ID, c.Guid, t.State, t.FileAs, t.Subject, t.ProjectID, DATE(COALESCE(t.StartDate, CURRENT_DATE)) AS StartDate,
		DATE(COALESCE(t.DueDate, t.StartDate, CURRENT_DATE)) AS DueDate
	FROM Task t JOIN Class c ON c.Code = 'Pjm5.Task' WHERE t.ID = ID;;

-- An assignment is named after its employee, else the qualification a template's assignment asks for, unless its card
-- gives it a name.
CREATE TRIGGER AssignmentName BEFORE INSERT ON Assignment FOR EACH ROW
	SET NEW.FileAs = COALESCE(NULLIF(NEW.FileAs, ''), (SELECT c.FileAs FROM Contact c WHERE c.ID = NEW.EmployeeID),
		(SELECT q.FileAs FROM Qualification q WHERE q.ID = NEW.QualificationID), '');;
CREATE TRIGGER AssignmentRename BEFORE UPDATE ON Assignment FOR EACH ROW
	SET NEW.FileAs = COALESCE(NULLIF(NEW.FileAs, ''), (SELECT c.FileAs FROM Contact c WHERE c.ID = NEW.EmployeeID),
		(SELECT q.FileAs FROM Qualification q WHERE q.ID = NEW.QualificationID), '');;

CREATE PROCEDURE adfEmployeeGet(IN ID INT)
	SELECT p.ID, c.Class, c.Guid, p.State, p.FileAs FROM Contact p JOIN Class c ON c.Code = 'Adf.Employee'
	WHERE p.ID = ID AND p.IsEmployee;;
