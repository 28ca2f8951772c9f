DELIMITER ;;

-- ProjectMate common UI (Garrotro.ProjectMate.UI): the project selector, frequently used projects, calendar employees, currencies and
-- exchange rates, the user activity monitor.

-- Projects to pick. Status: 1 those the employee (EmployeeID, else the current one) takes part in, 2 all (with
-- ProjectSelector only the user's frequently used ones), 3 those the employee manages, 10 the user's last opened
-- projects, 11 the projects of the user's last opened issues. Optional filters: only active (OnlyUndeleted), only
-- with a contract (OnlyInContract), only where the employee takes part (ProjectMemberID), only those that take support
-- requests (SupportsRequestManagement, as the issue card asks), the currency, VAT and type.
CREATE PROCEDURE pjm5ProjectBrowseSelectorDialog(IN EmployeeID INT, IN OnlyUndeleted BOOLEAN, IN OnlyInContract INT,
	IN ProjectMemberID BOOLEAN, IN Status INT, IN ProjectSelector BOOLEAN, IN SupportsRequestManagement BOOLEAN,
	IN CurrencyCode CHAR(3), IN ApplyVAT BOOLEAN, IN RatesWithVAT BOOLEAN, IN ParentProjectID INT, IN ProjectTypeID INT)
BEGIN
	DECLARE Employee INT DEFAULT COALESCE(EmployeeID, adfGetCurrentEmployeeID());
	DECLARE UserID INT DEFAULT adfGetCurrentUserID();
	SELECT p.ID, p.Code AS Number, p.FileAs, cu.FileAs AS Customer, m.FileAs AS Manager, p.State,
		(SELECT MAX(l.Position) FROM LastDocument l LEFT JOIN Issue i ON l.DocumentClass = 5 AND i.ID = l.DocumentID
			WHERE l.UserID = UserID AND ((Status = 10 AND l.DocumentClass = 20 AND l.DocumentID = p.ID)
				OR (Status = 11 AND i.ProjectID = p.ID))) AS LastUsed
	FROM Project p LEFT JOIN Company cu ON cu.ID = p.CustomerCompanyID LEFT JOIN Contact m ON m.ID = p.ManagerID
	WHERE (NOT COALESCE(OnlyUndeleted, 0) OR p.State >= 0)
		AND (COALESCE(OnlyInContract, 0) = 0 OR p.ContractNumber IS NOT NULL)
		AND (NOT COALESCE(ProjectMemberID, 0) OR EXISTS (SELECT 1 FROM Assignment a WHERE a.ProjectID = p.ID AND a.EmployeeID = Employee))
		AND (NOT COALESCE(SupportsRequestManagement, 0) OR p.SupportsRequestManagement)
		AND (CurrencyCode IS NULL OR p.CurrencyCode = CurrencyCode)
		AND (ApplyVAT IS NULL OR p.ApplyVAT = ApplyVAT)
		AND (ProjectTypeID IS NULL OR p.ProjectTypeID = ProjectTypeID)
		AND CASE Status
			WHEN 1 THEN EXISTS (SELECT 1 FROM Assignment a WHERE a.ProjectID = p.ID AND a.EmployeeID = Employee)
			WHEN 2 THEN NOT COALESCE(ProjectSelector, 0) OR pjm5IsFrequentProject(p.ID)
			WHEN 3 THEN p.ManagerID = Employee
			ELSE EXISTS (SELECT 1 FROM LastDocument l LEFT JOIN Issue i ON l.DocumentClass = 5 AND i.ID = l.DocumentID
				WHERE l.UserID = UserID AND ((Status = 10 AND l.DocumentClass = 20 AND l.DocumentID = p.ID)
					OR (Status = 11 AND i.ProjectID = p.ID)))
		END
	ORDER BY LastUsed DESC, p.Code;
END;;

CREATE PROCEDURE pjm6AddFrequentlyUsed(IN ProjectID INT)
	INSERT IGNORE INTO FrequentProject (UserID, ProjectID) VALUES (adfGetCurrentUserID(), ProjectID);;

CREATE PROCEDURE pjm6RemoveFrequentlyUsed(IN ProjectID INT)
	DELETE FROM FrequentProject WHERE UserID = adfGetCurrentUserID() AND FrequentProject.ProjectID = ProjectID;;

CREATE PROCEDURE pjm6AddIssuelyUsed(IN ProjectID INT)
	INSERT IGNORE INTO IssueProject (UserID, ProjectID) VALUES (adfGetCurrentUserID(), ProjectID);;

CREATE PROCEDURE pjm6RemoveIssuelyUsed(IN ProjectID INT)
	DELETE FROM IssueProject WHERE UserID = adfGetCurrentUserID() AND IssueProject.ProjectID = ProjectID;;

-- The user's frequently used projects become those of <Projects><ID>..</ID>...</Projects>.
CREATE PROCEDURE pjm5CalendarProjectUpdate(IN `Xml` TEXT)
BEGIN
	DECLARE UserID INT DEFAULT adfGetCurrentUserID();
	DECLARE i INT DEFAULT 1;
	DELETE FROM FrequentProject WHERE FrequentProject.UserID = UserID;
	WHILE i <= ExtractValue(`Xml`, 'count(/Projects/ID)') DO
		INSERT IGNORE INTO FrequentProject (UserID, ProjectID) VALUES (UserID, ExtractValue(`Xml`, '/Projects/ID[$i]'));
		SET i = i + 1;
	END WHILE;
END;;

CREATE PROCEDURE pjm5IssueProjectUpdate(IN `Xml` TEXT)
BEGIN
	DECLARE UserID INT DEFAULT adfGetCurrentUserID();
	DECLARE i INT DEFAULT 1;
	DELETE FROM IssueProject WHERE IssueProject.UserID = UserID;
	WHILE i <= ExtractValue(`Xml`, 'count(/Projects/ID)') DO
		INSERT IGNORE INTO IssueProject (UserID, ProjectID) VALUES (UserID, ExtractValue(`Xml`, '/Projects/ID[$i]'));
		SET i = i + 1;
	END WHILE;
END;;

-- The employees the user's calendar shows become those of <Employees><ID>..</ID>...</Employees>.
CREATE PROCEDURE pjm5CalendarEmployeeUpdate(IN `Xml` TEXT)
BEGIN
	DECLARE UserID INT DEFAULT adfGetCurrentUserID();
	DECLARE i INT DEFAULT 1;
	DELETE FROM CalendarEmployee WHERE CalendarEmployee.UserID = UserID;
	WHILE i <= ExtractValue(`Xml`, 'count(/Employees/ID)') DO
		INSERT IGNORE INTO CalendarEmployee (UserID, EmployeeID) VALUES (UserID, ExtractValue(`Xml`, '/Employees/ID[$i]'));
		SET i = i + 1;
	END WHILE;
END;;

-- Whether the project is one of the user's frequently used (issue) projects, the employee one of the user's calendar.
CREATE FUNCTION pjm5IsFrequentProject(ProjectID INT) RETURNS BOOLEAN READS SQL DATA
	RETURN EXISTS (SELECT 1 FROM FrequentProject f WHERE f.UserID = adfGetCurrentUserID() AND f.ProjectID = ProjectID);;

CREATE FUNCTION pjm5IsIssueProject(ProjectID INT) RETURNS BOOLEAN READS SQL DATA
	RETURN EXISTS (SELECT 1 FROM IssueProject f WHERE f.UserID = adfGetCurrentUserID() AND f.ProjectID = ProjectID);;

CREATE FUNCTION pjm5IsCalendarEmployee(EmployeeID INT) RETURNS BOOLEAN READS SQL DATA
	RETURN EXISTS (SELECT 1 FROM CalendarEmployee e WHERE e.UserID = adfGetCurrentUserID() AND e.EmployeeID = EmployeeID);;

-- Lists: projects with the user's frequently used ones (and issue ones) selected, employees with the calendar's
-- selected, employees with their user, projects, currencies.
CREATE PROCEDURE pjm5CalendarProjectList()
	SELECT p.ID, p.Code, COALESCE(p.Name, p.Code) AS Name, p.State, pjm5IsFrequentProject(p.ID) AS Selected
	FROM Project p ORDER BY p.Code;;

CREATE PROCEDURE pjm5IssueProjectList()
	SELECT p.ID, p.Code, COALESCE(p.Name, p.Code) AS Name, p.State, pjm5IsIssueProject(p.ID) AS Selected
	FROM Project p ORDER BY p.Code;;

CREATE PROCEDURE pjm5CalendarEmployeeList()
	SELECT c.ID, c.FileAs AS Name, pjm5IsCalendarEmployee(c.ID) AS Selected
	FROM Contact c WHERE c.IsEmployee AND c.State = 1 ORDER BY c.LastName, c.FirstName;;

CREATE PROCEDURE adfEmployeeList()
	SELECT c.ID, c.FileAs AS Name, t.ID AS UserID, c.CompanyID, c.State, co.Own
	FROM Contact c LEFT JOIN Trustee t ON t.Type = 2 AND t.SQLLogin = c.Login LEFT JOIN Company co ON co.ID = c.CompanyID
	WHERE c.IsEmployee ORDER BY c.LastName, c.FirstName;;

CREATE PROCEDURE pjm5ProjectList()
	SELECT p.ID, p.Code, p.FileAs AS Name, p.State, p.CustomerCompanyID, p.SupplierCompanyID, p.ManagerID, p.ProjectTypeID,
		p.CurrencyCode FROM Project p ORDER BY p.Code;;

CREATE PROCEDURE adfCurrencyList()
	SELECT c.ID, c.Code, c.Name, c.State FROM Currency c ORDER BY c.Code;;

-- The rate of CurrencyCode in BaseCurrencyCode from Date on (Created: the date it was published), replacing one of the
-- same date.
CREATE PROCEDURE adfCurrencyRateCreate(IN CurrencyCode CHAR(3), IN BaseCurrencyCode CHAR(3), IN Date DATETIME,
	IN Created DATETIME, IN Rate DECIMAL(19,4))
	REPLACE INTO CurrencyRate (CurrencyCode, BaseCurrencyCode, Date, Created, Rate)
	VALUES (CurrencyCode, BaseCurrencyCode, DATE(Date), Created, Rate);;

-- The user's activity on the day: per kind of document its count and minutes, then each entry.
CREATE PROCEDURE pjm6UserActivityBrowse(IN Date DATETIME, IN UserID INT)
	SELECT c.Name AS Type, COUNT(*) AS Count, SUM(TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime)) AS Duration
	FROM TimeEntry t JOIN Contact e ON e.ID = t.EmployeeID JOIN Trustee u ON u.Type = 2 AND u.SQLLogin = e.Login
		JOIN Class c ON c.Class = COALESCE(t.DocumentClass, 4)
	WHERE u.ID = UserID AND t.StartTime >= DATE(Date) AND t.StartTime < DATE(Date) + INTERVAL 1 DAY
	GROUP BY c.Name ORDER BY c.Name;;

CREATE PROCEDURE pjm6UserActivityDetailBrowse(IN Date DATETIME, IN UserID INT)
	SELECT t.StartTime, t.EndTime, c.Name AS Type, t.FileAs AS Subject, p.FileAs AS Project,
		TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime) AS Duration
	FROM TimeEntry t JOIN Contact e ON e.ID = t.EmployeeID JOIN Trustee u ON u.Type = 2 AND u.SQLLogin = e.Login
		JOIN Class c ON c.Class = COALESCE(t.DocumentClass, 4) LEFT JOIN Project p ON p.ID = t.ProjectID
	WHERE u.ID = UserID AND t.StartTime >= DATE(Date) AND t.StartTime < DATE(Date) + INTERVAL 1 DAY
	ORDER BY t.StartTime;;

-- An activity type (Adf.ActivityType) with its prices and journal entry defaults; saved from the document's XML
-- (<ActivityTypeData><ActivityType>...</ActivityType><ActivityTypePrice>...</ActivityTypePrice>...).
CREATE PROCEDURE adfActivityTypeGet(IN ID INT)
BEGIN
	SELECT t.ID, c.Class, c.Guid, t.State, t.Code, t.Name AS FileAs, t.Comments, t.Billable, t.AddToNewProject, t.PhoneCallAccessible,
		t.ProjectTypeID, t.UOMID, t.VATRate, t.VATIsIncluded, t.Color
	FROM ActivityType t JOIN Class c ON c.Code = 'Adf.ActivityType' WHERE t.ID = ID;
	SELECT d.ActivityTypeID, d.LanguageCode, d.Description FROM ActivityTypeDefaults d WHERE d.ActivityTypeID = ID ORDER BY d.LanguageCode;
	SELECT p.ActivityTypeID, p.CurrencyCode, p.Price FROM ActivityTypePrice p WHERE p.ActivityTypeID = ID ORDER BY p.CurrencyCode;
END;;

CREATE FUNCTION adfActivityTypeXmlValue(`Xml` LONGTEXT, Path VARCHAR(255)) RETURNS TEXT DETERMINISTIC
	RETURN NULLIF(ExtractValue(`Xml`, CONCAT('/ActivityTypeData/', Path)), '');;

CREATE PROCEDURE adfActivityTypeSave(IN `Xml` LONGTEXT, IN ID INT)
BEGIN
	DECLARE i INT DEFAULT 1;
	UPDATE ActivityType t SET t.Code = adfActivityTypeXmlValue(`Xml`, 'ActivityType/Code'),
		t.Name = COALESCE(adfActivityTypeXmlValue(`Xml`, 'ActivityType/FileAs'), ''),
		t.Comments = adfActivityTypeXmlValue(`Xml`, 'ActivityType/Comments'),
		t.Billable = COALESCE(adfActivityTypeXmlValue(`Xml`, 'ActivityType/Billable'), 'false') = 'true',
		t.AddToNewProject = COALESCE(adfActivityTypeXmlValue(`Xml`, 'ActivityType/AddToNewProject'), 'false') = 'true',
		t.PhoneCallAccessible = COALESCE(adfActivityTypeXmlValue(`Xml`, 'ActivityType/PhoneCallAccessible'), 'false') = 'true',
		t.ProjectTypeID = adfActivityTypeXmlValue(`Xml`, 'ActivityType/ProjectTypeID'),
		t.UOMID = adfActivityTypeXmlValue(`Xml`, 'ActivityType/UOMID'),
		t.VATRate = adfActivityTypeXmlValue(`Xml`, 'ActivityType/VATRate'),
		t.VATIsIncluded = COALESCE(adfActivityTypeXmlValue(`Xml`, 'ActivityType/VATIsIncluded'), 'false') = 'true',
		t.Color = adfActivityTypeXmlValue(`Xml`, 'ActivityType/Color'),
		t.State = IF(COALESCE(adfActivityTypeXmlValue(`Xml`, 'ActivityType/State'), 0) = 0, 1, adfActivityTypeXmlValue(`Xml`, 'ActivityType/State'))
	WHERE t.ID = ID;
	DELETE FROM ActivityTypePrice WHERE ActivityTypeID = ID;
	WHILE i <= ExtractValue(`Xml`, 'count(/ActivityTypeData/ActivityTypePrice)') DO
		INSERT INTO ActivityTypePrice (ActivityTypeID, CurrencyCode, Price) VALUES (ID,
			adfActivityTypeXmlValue(`Xml`, CONCAT('ActivityTypePrice[', i, ']/CurrencyCode')),
			COALESCE(adfActivityTypeXmlValue(`Xml`, CONCAT('ActivityTypePrice[', i, ']/Price')), 0));
		SET i = i + 1;
	END WHILE;
	CALL adfActivityTypeGet(ID);
END;;

CREATE PROCEDURE adfActivityTypeCreate(IN `Xml` LONGTEXT)
BEGIN
	INSERT INTO ActivityType (Name) VALUES ('');
	CALL adfActivityTypeSave(`Xml`, LAST_INSERT_ID());
END;;

CREATE PROCEDURE adfActivityTypeUpdate(IN `Xml` LONGTEXT)
	CALL adfActivityTypeSave(`Xml`, adfActivityTypeXmlValue(`Xml`, 'ActivityType/ID'));;

CREATE PROCEDURE adfActivityTypeDelete(IN ID INT)
BEGIN
	DELETE FROM ActivityTypePrice WHERE ActivityTypeID = ID;
	DELETE FROM ActivityTypeDefaults WHERE ActivityTypeID = ID;
	DELETE FROM ActivityType WHERE ActivityType.ID = ID;
END;;

CREATE PROCEDURE adfActivityTypeDefaultsUpdate(IN ID INT, IN LanguageCode VARCHAR(10), IN Description TEXT)
	REPLACE INTO ActivityTypeDefaults (ActivityTypeID, LanguageCode, Description) VALUES (ID, LanguageCode, Description);;

CREATE PROCEDURE adfActivityTypeDefaultsDelete(IN ID INT, IN LanguageCode VARCHAR(10))
	DELETE FROM ActivityTypeDefaults WHERE ActivityTypeID = ID AND ActivityTypeDefaults.LanguageCode = LanguageCode;;

-- The activity types of the dictionary's list, with the project type they are grouped by.
CREATE PROCEDURE adfActivityTypeDictionaryBrowse()
	SELECT t.ID, c.Class, c.Guid, t.State, t.Name AS FileAs, t.Code, t.Billable, pt.Name AS ProjectType
	FROM ActivityType t JOIN Class c ON c.Code = 'Adf.ActivityType' LEFT JOIN ProjectType pt ON pt.ID = t.ProjectTypeID ORDER BY t.Name;;

-- Currencies (Adf.Currency) and their exchange rates.
CREATE PROCEDURE adfCurrencyDictionaryBrowse()
	SELECT c.ID, k.Class, k.Guid, c.State, c.Name AS FileAs, c.Code FROM Currency c JOIN Class k ON k.Code = 'Adf.Currency' ORDER BY c.Code;;

CREATE PROCEDURE adfCurrencyGet(IN ID INT)
	SELECT c.ID, k.Class, k.Guid, c.State, c.Code, c.Name AS FileAs FROM Currency c JOIN Class k ON k.Code = 'Adf.Currency' WHERE c.ID = ID;;

-- Saves a currency (a new one when ID is not a stored one's): its code and name.
CREATE PROCEDURE adfCurrencyUpdate(IN ID INT, IN Code CHAR(3), IN FileAs VARCHAR(100))
BEGIN
	IF ID IS NULL OR ID < 0 THEN
		INSERT INTO Currency (Code, Name) VALUES (Code, FileAs);
		SET ID = LAST_INSERT_ID();
	ELSE
		UPDATE Currency c SET c.Code = Code, c.Name = FileAs WHERE c.ID = ID;
	END IF;
	CALL adfCurrencyGet(ID);
END;;

-- A rate is no document: its rows carry the empty Guid, which opens nothing.
CREATE FUNCTION adfNoDocumentGuid() RETURNS CHAR(36) DETERMINISTIC
	RETURN '00000000-0000-0000-0000-000000000000';;

CREATE PROCEDURE adfCurrencyRateBrowse(IN ID INT)
	SELECT ROW_NUMBER() OVER (ORDER BY r.Date DESC, r.BaseCurrencyCode) AS ID, adfNoDocumentGuid() AS Guid, r.Date, r.BaseCurrencyCode, r.Rate
	FROM CurrencyRate r JOIN Currency c ON c.Code = r.CurrencyCode WHERE c.ID = ID ORDER BY r.Date DESC, r.BaseCurrencyCode;;
