DELIMITER ;;

-- Procedures of the framework's start: the user and its rights, the parameter store, settings, the database version,
-- document classes, their states and transitions, commands.

-- T-SQL's clock, for SELECT GETUTCDATE().
CREATE FUNCTION GETUTCDATE() RETURNS DATETIME NOT DETERMINISTIC
	RETURN UTC_TIMESTAMP();;

-- The user whose SQL login runs the session.
CREATE FUNCTION adfGetCurrentUserID() RETURNS INT READS SQL DATA
	RETURN (SELECT t.ID FROM Trustee t WHERE t.Type = 2 AND t.SQLLogin = SUBSTRING_INDEX(USER(), '@', 1));;

-- The user and its employee, its roles, its rights (its own and its roles').
CREATE PROCEDURE adfUserInfoGet()
BEGIN
	DECLARE UserID INT DEFAULT adfGetCurrentUserID();
	DECLARE EmployeeID INT DEFAULT adfGetCurrentEmployeeID();
	SELECT t.ID, t.Name, EmployeeID, CONCAT_WS(' ', c.FirstName, c.LastName) AS EmployeeName, c.CompanyName
	FROM Trustee t LEFT JOIN Contact c ON c.ID = EmployeeID
	WHERE t.ID = UserID AND NOT t.Locked;
	SELECT r.ID, r.Name FROM RoleMember m JOIN Trustee r ON r.ID = m.RoleID WHERE m.MemberID = UserID;
	SELECT DISTINCT g.Name FROM TrusteeRight g
	WHERE g.TrusteeID = UserID OR g.TrusteeID IN (SELECT m.RoleID FROM RoleMember m WHERE m.MemberID = UserID);
END;;

CREATE PROCEDURE adfDatabasePropertyGet(IN Name VARCHAR(128), OUT Value VARCHAR(255))
	SET Value = (SELECT p.Value FROM DatabaseProperty p WHERE p.Name = Name);;

CREATE PROCEDURE adfApplicationSettingsRead()
	SELECT s.Settings FROM ApplicationSettings s;;

-- Value is a sql_variant of the type ValueBaseType names; NULL for a parameter that does not exist.
CREATE PROCEDURE adfParameterGet(IN `Group` VARCHAR(128), IN Name VARCHAR(128), OUT Value TEXT, OUT ValueBaseType VARCHAR(32))
	SELECT p.Value, p.ValueBaseType INTO Value, ValueBaseType FROM Parameter p WHERE p.GroupName = `Group` AND p.Name = Name;;

-- Returns 1 when the parameter does not exist; the value keeps the parameter's type.
CREATE PROCEDURE adfParameterSet(IN `Group` VARCHAR(128), IN Name VARCHAR(128), IN Value TEXT, IN ValueBaseType VARCHAR(32), OUT RETURN_VALUE INT)
BEGIN
	UPDATE Parameter p SET p.Value = Value WHERE p.GroupName = `Group` AND p.Name = Name;
	SET RETURN_VALUE = NOT EXISTS (SELECT 1 FROM Parameter p WHERE p.GroupName = `Group` AND p.Name = Name);
END;;

CREATE PROCEDURE adfuiClassBrowse()
	SELECT c.Class, c.Code, c.Name, c.TableName, c.Guid, c.Comments, c.SmallImage, c.LargeImage FROM Class c ORDER BY c.Class;;

-- The states of the class, then its transitions.
CREATE PROCEDURE adfuiStateTransitionBrowse(IN Guid CHAR(36))
BEGIN
	DECLARE Class SMALLINT DEFAULT (SELECT c.Class FROM Class c WHERE c.Guid = Guid);
	SELECT s.Class, s.State, s.Name, s.UIText, s.Image FROM State s WHERE s.Class = Class ORDER BY s.State;
	SELECT t.Class, t.ID, t.FromState, t.ToState, t.Command, t.ActionID, t.`Right`, t.ConfirmationMessage, t.PreProcessMethod,
		t.PostProcessMethod
	FROM Transition t WHERE t.Class = Class ORDER BY t.ID;
END;;

-- The commands of the document classes that the user may see.
CREATE PROCEDURE adfuiUserCommandsGet()
	SELECT c.Guid, m.ID, m.ActionID, m.Name, m.Text, m.AlternateText, m.Picture, c.SmallImage, m.Position, m.BeginGroup
	FROM Command m JOIN Class c ON c.Class = m.Class
	WHERE m.`Right` IS NULL OR m.`Right` IN (SELECT g.Name FROM TrusteeRight g WHERE g.TrusteeID = adfGetCurrentUserID()
		OR g.TrusteeID IN (SELECT r.RoleID FROM RoleMember r WHERE r.MemberID = adfGetCurrentUserID()))
	ORDER BY m.Position, m.Name;;

-- The commands that create documents, for the New menu.
CREATE PROCEDURE adfuiUserCreateCommandsGet()
	SELECT m.Name, m.BeginGroup FROM Command m WHERE m.ActionID = 6 ORDER BY m.Position, m.Name;;

CREATE PROCEDURE adfUserParameterBrowse()
	SELECT p.Name, p.Value FROM UserParameter p WHERE p.UserID = adfGetCurrentUserID();;

CREATE PROCEDURE adfUserParameterSet(IN Name VARCHAR(128), IN Value INT)
	REPLACE INTO UserParameter (UserID, Name, Value) VALUES (adfGetCurrentUserID(), Name, Value);;

-- Users and roles.
CREATE PROCEDURE adfUserBrowse(IN OnlyActive BOOLEAN)
	SELECT t.ID, c.Class, c.Guid, t.State, t.FileAs, t.Name, t.DisplayName, t.Created, t.CreatedBy, t.Modified, t.ModifiedBy, t.Comments,
		t.SQLLogin, t.NTLogin, t.Locked
	FROM Trustee t JOIN Class c ON c.Code = 'Adf.User'
	WHERE t.Type = 2 AND NOT (IFNULL(OnlyActive, FALSE) AND t.Locked)
	ORDER BY t.DisplayName;;

CREATE PROCEDURE adfUserList()
	SELECT t.ID, t.Name, t.DisplayName FROM Trustee t WHERE t.Type = 2 ORDER BY t.DisplayName;;

-- The e-mail address of the user's employee.
CREATE PROCEDURE adfUserEmailGet(IN UserID INT)
	SELECT c.Email FROM Trustee t JOIN Contact c ON c.IsEmployee AND c.Login = t.Name WHERE t.ID = UserID
	ORDER BY c.ID LIMIT 1;;

-- Users (Type 2) and roles (Type 1).
CREATE PROCEDURE adfTrusteeBrowse()
	SELECT t.ID, t.Type, t.Name, t.DisplayName, t.Comments, t.Locked FROM Trustee t;;

CREATE PROCEDURE adfRoleUsersGet(IN Name VARCHAR(128))
	SELECT u.Name, u.DisplayName
	FROM Trustee r JOIN RoleMember m ON m.RoleID = r.ID JOIN Trustee u ON u.ID = m.MemberID
	WHERE r.Type = 1 AND r.Name = Name ORDER BY u.DisplayName;;

CREATE PROCEDURE adfRoleMemberCreate(IN RoleName VARCHAR(128), IN UserName VARCHAR(128))
	INSERT IGNORE INTO RoleMember (RoleID, MemberID)
	SELECT r.ID, u.ID FROM Trustee r JOIN Trustee u ON u.Type = 2 AND u.Name = UserName WHERE r.Type = 1 AND r.Name = RoleName;;

CREATE PROCEDURE adfRoleMemberDelete(IN RoleName VARCHAR(128), IN UserName VARCHAR(128))
	DELETE m FROM RoleMember m JOIN Trustee r ON r.ID = m.RoleID JOIN Trustee u ON u.ID = m.MemberID
	WHERE r.Name = RoleName AND u.Name = UserName;;

-- The country settings (CountryAttributes.xml) follow the national currency.
CREATE PROCEDURE adfCountryCurrency()
	SELECT p.Value FROM Parameter p WHERE p.GroupName = 'CommonBusiness' AND p.Name = 'NationalCurrency';;

-- When each list the user's lookup lists come from was reset last ('' for all of them, which ListName NULL resets).
CREATE PROCEDURE lmReset(IN ListName VARCHAR(128))
BEGIN
	IF ListName IS NULL THEN
		DELETE FROM ListReset WHERE ListReset.UserID = adfGetCurrentUserID();
	END IF;
	REPLACE INTO ListReset (UserID, ListName, Reset) VALUES (adfGetCurrentUserID(), IFNULL(ListName, ''), NOW());
END;;
