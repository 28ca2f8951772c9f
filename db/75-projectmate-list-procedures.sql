DELIMITER ;;

-- The lists of the navigator's presentations: a row per document with its ID, Class, Guid (its class's), State and
-- FileAs, then the fields the list shows.

CREATE PROCEDURE adfContactBrowse()
	SELECT p.ID, c.Class, c.Guid, p.State, p.FileAs, p.CompanyName, p.JobTitle, p.Email, p.Phone
	FROM Contact p JOIN Class c ON c.Code = IF(p.IsEmployee, 'Adf.Employee', 'Adf.Contact')
	ORDER BY p.LastName, p.FirstName;;

CREATE PROCEDURE pjm5TaskBrowse()
	SELECT t.ID, c.Class, c.Guid, t.State, t.FileAs, t.Subject, e.FileAs AS Employee, t.DueDate, t.Complete
	FROM Task t JOIN Class c ON c.Class = 2 LEFT JOIN Contact e ON e.ID = t.EmployeeID
	ORDER BY t.DueDate, t.ID;;

CREATE PROCEDURE pjm5AppointmentBrowse()
	SELECT a.ID, c.Class, c.Guid, a.State, a.FileAs, a.Subject, a.Location, a.StartTime, a.EndTime, e.FileAs AS Employee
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
