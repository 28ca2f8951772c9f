DELIMITER ;;

-- The lists of the navigator's presentations: a row per document with its ID, Class, Guid (its class's), State and
-- FileAs, then the fields the list shows.

-- The Contacts list: the people (employees and persons of companies; the presence of an employee who is a user, as
-- adfUserPresenceBrowse gives it; the birth date, which the reminder window's birthday type reads) and the companies.
CREATE PROCEDURE adfContactBrowse()
	SELECT p.ID, c.Class, c.Guid, p.State, p.FileAs, p.CompanyName, p.JobTitle, p.Email, p.Phone,
		(SELECT COALESCE(u.Status, 0) FROM Trustee t LEFT JOIN UserPresence u ON u.UserID = t.ID
		WHERE t.Type = 2 AND t.SQLLogin = p.Login ORDER BY t.ID LIMIT 1) AS Presence, p.BirthDate
	FROM Contact p JOIN Class c ON c.Code = IF(p.IsEmployee, 'Adf.Employee', 'Adf.Contact')
	UNION ALL SELECT o.ID, c.Class, c.Guid, o.State, o.FileAs, NULL, NULL, NULL, NULL, NULL, NULL
	FROM Company o JOIN Class c ON c.Code = 'Adf.Company'
	ORDER BY FileAs;;

CREATE PROCEDURE pjm5TaskBrowse()
	SELECT t.ID, c.Class, c.Guid, t.State, t.FileAs, t.Subject, e.FileAs AS Employee, t.DueDate, t.Complete
	FROM Task t JOIN Class c ON c.Class = 2 LEFT JOIN Contact e ON e.ID = t.EmployeeID
	ORDER BY t.DueDate, t.ID;;

CREATE PROCEDURE pjm5AppointmentBrowse()
	SELECT a.ID, c.Class, c.Guid, a.State, a.FileAs, a.Subject, a.Location, a.StartTime, a.EndTime, e.FileAs AS Employee, a.EmployeeID
	FROM Appointment a JOIN Class c ON c.Class = 3 LEFT JOIN Contact e ON e.ID = a.EmployeeID
	ORDER BY a.StartTime;;

CREATE PROCEDURE pjm5TimeEntryBrowse()
	SELECT t.ID, c.Class, c.Guid, t.State, t.FileAs, t.StartTime, t.EndTime, e.FileAs AS Employee
	FROM TimeEntry t JOIN Class c ON c.Class = 4 LEFT JOIN Contact e ON e.ID = t.EmployeeID
	ORDER BY t.StartTime;;

CREATE PROCEDURE pjm5IssueBrowse()
	SELECT i.ID, c.Class, c.Guid, i.State, i.FileAs, i.Number, i.Subject, p.Name AS Project, i.DueDate, i.EmailFrom
	FROM Issue i JOIN Class c ON c.Class = 5 JOIN Project p ON p.ID = i.ProjectID
	ORDER BY i.ID;;
