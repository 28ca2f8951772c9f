DELIMITER ;;

-- Time entries (Pjm5.TimeEntry) and expenses (Pjm5.Expense, or Pjm5.PhoneCall when PhoneCall is set): their cards,
-- made by the current employee (in the project of the document they are made from when they name none), and the
-- Expenses list.

CREATE PROCEDURE pjm5TimeEntryGet(IN ID INT)
	SELECT t.ID, c.Class, c.Guid, t.State, t.FileAs, t.Comments, t.EmployeeID, t.ProjectID, t.StartTime, t.EndTime,
		t.DocumentClass, t.DocumentID
	FROM TimeEntry t JOIN Class c ON c.Code = 'Pjm5.TimeEntry' WHERE t.ID = ID;;

CREATE PROCEDURE pjm5TimeEntryCreate(IN FileAs VARCHAR(1024), IN Comments TEXT, IN ProjectID INT, IN StartTime DATETIME,
	IN EndTime DATETIME, IN DocumentClass SMALLINT, IN DocumentID INT)
BEGIN
	INSERT INTO TimeEntry (EmployeeID, FileAs, Comments, ProjectID, StartTime, EndTime, DocumentClass, DocumentID)
	VALUES (adfGetCurrentEmployeeID(), FileAs, Comments, IFNULL(ProjectID, fnPjm5GetDocumentProject(DocumentClass, DocumentID)),
		StartTime, EndTime, DocumentClass, DocumentID);
	CALL pjm5TimeEntryGet(LAST_INSERT_ID());
END;;

CREATE PROCEDURE pjm5TimeEntryUpdate(IN ID INT, IN FileAs VARCHAR(1024), IN Comments TEXT, IN ProjectID INT,
	IN StartTime DATETIME, IN EndTime DATETIME)
BEGIN
	UPDATE TimeEntry t SET t.FileAs = FileAs, t.Comments = Comments, t.ProjectID = ProjectID, t.StartTime = StartTime,
		t.EndTime = EndTime
	WHERE t.ID = ID;
	CALL pjm5TimeEntryGet(ID);
END;;

CREATE PROCEDURE pjm5ExpenseGet(IN ID INT)
	SELECT x.ID, c.Class, c.Guid, x.State, x.FileAs, x.Comments, x.EmployeeID, x.ProjectID, x.Date, x.Amount, x.Price,
		x.PhoneCall
	FROM Expense x JOIN Class c ON c.Code = IF(x.PhoneCall, 'Pjm5.PhoneCall', 'Pjm5.Expense') WHERE x.ID = ID;;

CREATE PROCEDURE pjm5ExpenseCreate(IN FileAs VARCHAR(1024), IN Comments TEXT, IN ProjectID INT, IN `Date` DATETIME,
	IN Amount DECIMAL(19,4), IN Price DECIMAL(19,4), IN PhoneCall TINYINT(1), IN DocumentClass SMALLINT, IN DocumentID INT)
BEGIN
	INSERT INTO Expense (EmployeeID, FileAs, Comments, ProjectID, `Date`, Amount, Price, PhoneCall)
	VALUES (adfGetCurrentEmployeeID(), FileAs, Comments, IFNULL(ProjectID, fnPjm5GetDocumentProject(DocumentClass, DocumentID)),
		`Date`, Amount, Price, PhoneCall);
	CALL pjm5ExpenseGet(LAST_INSERT_ID());
END;;

CREATE PROCEDURE pjm5ExpenseUpdate(IN ID INT, IN FileAs VARCHAR(1024), IN Comments TEXT, IN ProjectID INT,
	IN `Date` DATETIME, IN Amount DECIMAL(19,4), IN Price DECIMAL(19,4), IN PhoneCall TINYINT(1))
BEGIN
	UPDATE Expense x SET x.FileAs = FileAs, x.Comments = Comments, x.ProjectID = ProjectID, x.`Date` = `Date`,
		x.Amount = Amount, x.Price = Price, x.PhoneCall = PhoneCall
	WHERE x.ID = ID;
	CALL pjm5ExpenseGet(ID);
END;;

CREATE PROCEDURE pjm5ExpenseBrowse()
	SELECT x.ID, c.Class, c.Guid, x.State, x.FileAs, x.Date, p.FileAs AS Project, x.Amount, x.Price, e.FileAs AS Employee
	FROM Expense x JOIN Class c ON c.Code = IF(x.PhoneCall, 'Pjm5.PhoneCall', 'Pjm5.Expense')
		LEFT JOIN Project p ON p.ID = x.ProjectID LEFT JOIN Contact e ON e.ID = x.EmployeeID
	ORDER BY x.Date;;
