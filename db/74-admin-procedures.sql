DELIMITER ;;

-- The admin module (Garrotro.Adf.Admin): users, their licences, localisation tables, the states of a class. Then the SQL Server
-- catalogue and system procedures of its security model (Garrotro.Adf.Data.Admin.SqlServer) on MariaDB: a login is a MariaDB account (one that
-- authenticates through unix_socket is a Windows login), a database user is an account with privileges on the
-- database, a database role is a MariaDB role with privileges on it. Accounts get the host localhost, as db/create's.

CREATE PROCEDURE adfUserGet(IN ID INT)
	SELECT t.ID, c.Class, c.Guid, t.State, t.Name, t.DisplayName, t.FileAs, t.Comments, t.SQLLogin, t.NTLogin, t.Locked,
		t.ProductKey, t.Permanent, t.Created, t.CreatedBy, t.Modified, t.ModifiedBy
	FROM Trustee t JOIN Class c ON c.Code = 'Adf.User' WHERE t.ID = ID AND t.Type = 2;;

CREATE PROCEDURE adfUserUpdate(IN ID INT, IN SQLLogin VARCHAR(128), IN NTLogin VARCHAR(128), IN Locked BOOLEAN)
BEGIN
	UPDATE Trustee t SET t.SQLLogin = SQLLogin, t.NTLogin = NTLogin, t.Locked = Locked, t.Modified = NOW(),
		t.ModifiedBy = IFNULL(adfGetCurrentUserID(), 0)
	WHERE t.ID = ID AND t.Type = 2;
	CALL adfUserGet(ID);
END;;

CREATE PROCEDURE adfUserLicenseDelete(IN ID INT)
	UPDATE Trustee t SET t.ProductKey = NULL, t.Permanent = FALSE WHERE t.ID = ID;;

CREATE PROCEDURE adfLocalizationObjectBrowse()
	SELECT o.ID, c.Class, c.Guid, o.State, o.Name AS FileAs, o.Name FROM LocalizationObject o JOIN Class c ON c.Code = 'Adf.LocalizationObject'
	ORDER BY o.Name;;

CREATE PROCEDURE adfLocalizationObjectGet(IN ID INT)
	SELECT o.ID, c.Class, c.Guid, o.State, o.Name AS FileAs, o.Name FROM LocalizationObject o JOIN Class c ON c.Code = 'Adf.LocalizationObject'
	WHERE o.ID = ID;;

-- Every row of the localisation table.
CREATE PROCEDURE adfLocalizationObjectGetData(IN TableName VARCHAR(128))
	EXECUTE IMMEDIATE CONCAT('SELECT * FROM `', REPLACE(TableName, '`', '``'), '`');;

CREATE PROCEDURE adfStateBrowse(IN Class SMALLINT)
	SELECT s.Class, s.State, s.Name, s.UIText, s.Image FROM State s WHERE s.Class = Class ORDER BY s.State;;

-- master: the server's databases and logins, which any login may read; its procedures run with the caller's rights.
CREATE DATABASE IF NOT EXISTS master;;

-- SQL Server's smallint, which a view column takes from a function's type.
CREATE OR REPLACE FUNCTION master.tosmallint(Value BIGINT) RETURNS SMALLINT DETERMINISTIC
	RETURN Value;;

CREATE OR REPLACE VIEW master.sysdatabases AS
	SELECT master.tosmallint(ROW_NUMBER() OVER (ORDER BY s.SCHEMA_NAME)) AS dbid, s.SCHEMA_NAME AS name
	FROM information_schema.SCHEMATA s;;

CREATE OR REPLACE VIEW master.syslogins AS
	SELECT UNHEX(MD5(p.User)) AS sid, p.User AS name, p.User AS loginname, CAST(NULL AS CHAR(128)) AS dbname,
		CAST(NULL AS CHAR(128)) AS language, CAST(MIN(IFNULL(JSON_VALUE(p.Priv, '$.account_locked'), 0) = 0) AS INT) AS hasaccess,
		MAX(JSON_SEARCH(p.Priv, 'one', 'unix_socket') IS NOT NULL) AS isntname, 0 AS isntgroup,
		MAX(JSON_SEARCH(p.Priv, 'one', 'unix_socket') IS NOT NULL) AS isntuser
	FROM mysql.global_priv p WHERE IFNULL(JSON_VALUE(p.Priv, '$.is_role'), 0) = 0
	GROUP BY p.User;;

GRANT SELECT ON master.sysdatabases TO PUBLIC;;
GRANT SELECT ON master.syslogins TO PUBLIC;;

CREATE OR REPLACE PROCEDURE master.sp_addlogin(IN loginame VARCHAR(128), IN passwd VARCHAR(128), IN defdb VARCHAR(128),
	IN deflanguage VARCHAR(128), IN sid VARBINARY(16), IN encryptopt VARCHAR(20)) SQL SECURITY INVOKER
	EXECUTE IMMEDIATE CONCAT('CREATE USER ', QUOTE(loginame), '@''localhost'' IDENTIFIED BY ', QUOTE(IFNULL(passwd, '')));;

CREATE OR REPLACE PROCEDURE master.sp_grantlogin(IN loginame VARCHAR(128)) SQL SECURITY INVOKER
	EXECUTE IMMEDIATE CONCAT('CREATE USER ', QUOTE(loginame), '@''localhost'' IDENTIFIED VIA unix_socket');;

CREATE OR REPLACE PROCEDURE master.sp_denylogin(IN loginame VARCHAR(128)) SQL SECURITY INVOKER
	EXECUTE IMMEDIATE CONCAT('ALTER USER ', QUOTE(loginame), '@''localhost'' ACCOUNT LOCK');;

CREATE OR REPLACE PROCEDURE master.sp_droplogin(IN loginame VARCHAR(128)) SQL SECURITY INVOKER
	EXECUTE IMMEDIATE CONCAT('DROP USER ', QUOTE(loginame), '@''localhost''');;

-- Without a login, the caller's own password.
CREATE OR REPLACE PROCEDURE master.sp_password(IN old VARCHAR(128), IN new VARCHAR(128), IN loginame VARCHAR(128)) SQL SECURITY INVOKER
	EXECUTE IMMEDIATE CONCAT('ALTER USER ', QUOTE(IFNULL(loginame, SUBSTRING_INDEX(USER(), '@', 1))), '@''localhost'' IDENTIFIED BY ',
		QUOTE(IFNULL(new, '')));;

GRANT EXECUTE ON master.* TO PUBLIC;;

-- This database's users (uid above 4) and roles (uid = gid, from 16384); the database's name is put into the view.
SET @view = CONCAT('CREATE OR REPLACE VIEW sysusers AS
	SELECT master.tosmallint(4 + ROW_NUMBER() OVER (ORDER BY a.User)) AS uid, master.tosmallint(0) AS gid, a.User AS name,
		UNHEX(MD5(a.User)) AS sid, 0 AS issqlrole, 0 AS isapprole
	FROM (SELECT DISTINCT d.User FROM mysql.db d JOIN mysql.global_priv p ON p.User = d.User AND p.Host = d.Host
		WHERE ', QUOTE(DATABASE()), ' LIKE d.Db AND IFNULL(JSON_VALUE(p.Priv, ''$.is_role''), 0) = 0) a
	UNION ALL
	SELECT master.tosmallint(16383 + ROW_NUMBER() OVER (ORDER BY a.User)), master.tosmallint(16383 + ROW_NUMBER() OVER (ORDER BY a.User)),
		a.User, UNHEX(MD5(a.User)), 1, 0
	FROM (SELECT DISTINCT d.User FROM mysql.db d JOIN mysql.global_priv p ON p.User = d.User AND p.Host = d.Host
		WHERE ', QUOTE(DATABASE()), ' LIKE d.Db AND JSON_VALUE(p.Priv, ''$.is_role'') = 1) a');;
PREPARE createView FROM @view;;
EXECUTE createView;;
DEALLOCATE PREPARE createView;;

CREATE VIEW sysmembers AS
	SELECT u.uid AS memberuid, g.uid AS groupuid
	FROM mysql.roles_mapping m JOIN sysusers u ON u.name = m.User AND u.issqlrole = 0 JOIN sysusers g ON g.name = m.Role AND g.issqlrole = 1;;

-- Access to this database: all its privileges (as db/create grants them), and back.
CREATE PROCEDURE sp_grantdbaccess(IN loginame VARCHAR(128), IN name_in_db VARCHAR(128)) SQL SECURITY INVOKER
	EXECUTE IMMEDIATE CONCAT('GRANT ALL PRIVILEGES ON `', REPLACE(REPLACE(REPLACE(DATABASE(), '`', '``'), '_', '\\_'), '%', '\\%'),
		'`.* TO ', QUOTE(loginame), '@''localhost''');;

CREATE PROCEDURE sp_revokedbaccess(IN name_in_db VARCHAR(128)) SQL SECURITY INVOKER
	EXECUTE IMMEDIATE CONCAT('REVOKE ALL PRIVILEGES ON `', REPLACE(REPLACE(REPLACE(DATABASE(), '`', '``'), '_', '\\_'), '%', '\\%'),
		'`.* FROM ', QUOTE(name_in_db), '@''localhost''');;

CREATE PROCEDURE sp_addrolemember(IN rolename VARCHAR(128), IN membername VARCHAR(128)) SQL SECURITY INVOKER
	EXECUTE IMMEDIATE CONCAT('GRANT `', REPLACE(rolename, '`', '``'), '` TO ', QUOTE(membername), '@''localhost''');;

CREATE PROCEDURE sp_droprolemember(IN rolename VARCHAR(128), IN membername VARCHAR(128)) SQL SECURITY INVOKER
	EXECUTE IMMEDIATE CONCAT('REVOKE `', REPLACE(rolename, '`', '``'), '` FROM ', QUOTE(membername), '@''localhost''');;
