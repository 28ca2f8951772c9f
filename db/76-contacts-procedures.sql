DELIMITER ;;

-- The documents of the Contacts list (a company Adf.Company, a company's person Adf.Contact), of the Appointments
-- schedule (Pjm5.Appointment) and of Administration (a new user Adf.User, a role Adf.Role). A Save procedure inserts
-- the document while its ID is none yet (-1), else updates it, and returns it as its Get procedure does.

CREATE PROCEDURE adfCompanySave(IN ID INT, IN FileAs VARCHAR(255), IN LegalName VARCHAR(255), IN LegalCode VARCHAR(20),
	IN KPP VARCHAR(20), IN Own BOOLEAN, IN Comments TEXT)
BEGIN
	IF ID > 0 THEN
		UPDATE Company c SET c.FileAs = FileAs, c.LegalName = LegalName, c.LegalCode = LegalCode, c.KPP = KPP,
			c.Own = IFNULL(Own, 0), c.Comments = Comments WHERE c.ID = ID;
	ELSE
		INSERT INTO Company (FileAs, LegalName, LegalCode, KPP, Own, Comments)
			VALUES (FileAs, LegalName, LegalCode, KPP, IFNULL(Own, 0), Comments);
		SET ID = LAST_INSERT_ID();
	END IF;
	CALL adfCompanyGet(ID);
END;;

CREATE PROCEDURE adfContactGet(IN ID INT)
	SELECT p.ID, c.Class, c.Guid, p.State, p.Flag, p.FileAs, p.FirstName, p.LastName, p.CompanyID, p.JobTitle, p.Email,
		p.Phone, p.Comments
	FROM Contact p JOIN Class c ON c.Code = 'Adf.Contact' WHERE p.ID = ID;;

CREATE PROCEDURE adfContactSave(IN ID INT, IN FirstName VARCHAR(100), IN LastName VARCHAR(100), IN CompanyID INT,
	IN JobTitle VARCHAR(100), IN Email VARCHAR(200), IN Phone VARCHAR(50), IN Comments TEXT)
BEGIN
	IF IFNULL(ID, 0) <= 0 THEN
		INSERT INTO Contact (IsEmployee) VALUES (0);
		SET ID = LAST_INSERT_ID();
	END IF;
	UPDATE Contact p SET p.FirstName = FirstName, p.LastName = LastName, p.CompanyID = CompanyID,
		p.CompanyName = (SELECT c.FileAs FROM Company c WHERE c.ID = CompanyID), p.JobTitle = JobTitle, p.Email = Email,
		p.Phone = Phone, p.Comments = Comments
	WHERE p.ID = ID;
	CALL adfContactGet(ID);
END;;

-- An appointment's subject and text are its FileAs and Comments; one made without an employee is the user's own.
CREATE PROCEDURE pjm5AppointmentGet(IN ID INT)
	SELECT a.ID, c.Class, c.Guid, a.State, a.Flag, a.Subject AS FileAs, a.Location, a.Body AS Comments, a.StartTime, a.EndTime,
		a.EmployeeID
	FROM Appointment a JOIN Class c ON c.Code = 'Pjm5.Appointment' WHERE a.ID = ID;;

CREATE PROCEDURE pjm5AppointmentSave(IN ID INT, IN FileAs VARCHAR(255), IN Location VARCHAR(255), IN Comments TEXT,
	IN StartTime DATETIME, IN EndTime DATETIME, IN EmployeeID INT)
BEGIN
	IF ID > 0 THEN
		UPDATE Appointment a SET a.Subject = FileAs, a.Location = Location, a.Body = Comments, a.StartTime = StartTime,
			a.EndTime = EndTime, a.EmployeeID = IFNULL(EmployeeID, a.EmployeeID) WHERE a.ID = ID;
	ELSE
		INSERT INTO Appointment (Subject, Location, Body, StartTime, EndTime, EmployeeID)
			VALUES (FileAs, Location, Comments, StartTime, EndTime, IFNULL(EmployeeID, adfGetCurrentEmployeeID()));
		SET ID = LAST_INSERT_ID();
	END IF;
	CALL pjm5AppointmentGet(ID);
END;;

-- A new user: its name is the SQL login (else the Windows login) chosen in the user editor when none is given.
CREATE PROCEDURE adfUserCreate(IN Name VARCHAR(128), IN DisplayName VARCHAR(255), IN SQLLogin VARCHAR(128),
	IN NTLogin VARCHAR(128), IN Locked BOOLEAN)
BEGIN
	SET Name = COALESCE(NULLIF(Name, ''), SQLLogin, NTLogin);
	INSERT INTO Trustee (Type, Name, DisplayName, SQLLogin, NTLogin, Locked, CreatedBy, ModifiedBy)
		VALUES (2, Name, COALESCE(NULLIF(DisplayName, ''), Name), SQLLogin, NTLogin, IFNULL(Locked, 0),
			IFNULL(adfGetCurrentUserID(), 0), IFNULL(adfGetCurrentUserID(), 0));
	CALL adfUserGet(LAST_INSERT_ID());
END;;

CREATE PROCEDURE adfRoleBrowse()
	SELECT t.ID, c.Class, c.Guid, t.State, t.FileAs, t.Name, t.DisplayName, t.Comments
	FROM Trustee t JOIN Class c ON c.Code = 'Adf.Role' WHERE t.Type = 1 ORDER BY t.DisplayName;;

CREATE PROCEDURE adfRoleGet(IN ID INT)
	SELECT t.ID, c.Class, c.Guid, t.State, t.FileAs, t.Name, t.DisplayName, t.Comments, NOT t.Locked AS Active, t.Standard
	FROM Trustee t JOIN Class c ON c.Code = 'Adf.Role' WHERE t.ID = ID AND t.Type = 1;;

CREATE PROCEDURE adfRoleUpdate(IN ID INT, IN Name VARCHAR(128), IN DisplayName VARCHAR(255), IN Comments TEXT,
	IN Active BOOLEAN, IN Standard BOOLEAN)
BEGIN
	UPDATE Trustee t SET t.Name = Name, t.DisplayName = DisplayName, t.Comments = Comments, t.Locked = NOT IFNULL(Active, 1),
		t.Standard = IFNULL(Standard, 0), t.Modified = NOW(), t.ModifiedBy = IFNULL(adfGetCurrentUserID(), 0)
	WHERE t.ID = ID AND t.Type = 1;
	CALL adfRoleGet(ID);
END;;

CREATE PROCEDURE adfRoleCreate(IN Name VARCHAR(128), IN DisplayName VARCHAR(255), IN Comments TEXT, IN Active BOOLEAN, IN Standard BOOLEAN)
BEGIN
	INSERT INTO Trustee (Type, Name, DisplayName, Comments, Locked, Standard, CreatedBy, ModifiedBy)
		VALUES (1, Name, COALESCE(NULLIF(DisplayName, ''), Name), Comments, NOT IFNULL(Active, 1), IFNULL(Standard, 0),
			IFNULL(adfGetCurrentUserID(), 0), IFNULL(adfGetCurrentUserID(), 0));
	CALL adfRoleGet(LAST_INSERT_ID());
END;;
