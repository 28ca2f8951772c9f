-- A new installation: the user pjm (the SQL login db/create makes) with its employee, the role Administrators,
-- the parameters, the settings, the database version (the program's, Config/config.xml), the document classes,
-- each with the state Active and the transitions that create (0 to 1), edit (1 to 1) and delete (1 to 0) it.

INSERT INTO Contact (FirstName, LastName, IsEmployee, Login) VALUES ('ProjectMate', 'Administrator', 1, 'pjm');
INSERT INTO Trustee (Type, Name, DisplayName) VALUES (1, 'Administrators', 'Administrators'), (2, 'pjm', 'ProjectMate Administrator');
INSERT INTO RoleMember (RoleID, MemberID) VALUES (1, 2);
INSERT INTO TrusteeRight (TrusteeID, Name) VALUES (1, 'ManageUDF');

INSERT INTO Parameter (GroupName, Name, Value, ValueBaseType) VALUES
	('Instance', 'Instance', UUID(), 'uniqueidentifier'),
	('Pjm5', 'UsePhoneCalls', '1', 'bit'),
	('Pjm5', 'AdvancedTimeExpensesForm', '0', 'bit'),
	('Pjm6', 'EnabledTasks', '1', 'bit'),
	('Pjm6', 'EnabledServiceRequest', '1', 'bit'),
	('Pjm6', 'MaxPoolSize', '0', 'int'),
	('Pjm7', 'ShowFacture', '1', 'bit'),
	('Pjm7', 'UseNorms', '0', 'bit'),
	('Pjm7', 'UseCompanyRelationships', '0', 'bit'),
	('CommonBusiness', 'NationalCurrency', 'RUB', 'nvarchar'),
	('CommonBusiness', 'BaseCurrency', 'RUB', 'nvarchar'),
	('CommonBusiness', 'VATRate', '0.18', 'decimal');

INSERT INTO DatabaseProperty (Name, Value) VALUES ('Version', '3.0.3656.0');
INSERT INTO ApplicationSettings (Settings) VALUES ('<settings />');

INSERT INTO Class (Class, Code, Name, TableName, Guid) VALUES
	(1, 'Adf.Contact', 'Contact', 'Contact', 'b5e3c0a2-2f1d-4c8e-9a61-3d7f0e5b9c41'),
	(2, 'Pjm5.Task', 'Task', 'Task', '1b62b9f6-1e1c-4f4d-95bc-41484b45741c'),
	(3, 'Pjm5.Appointment', 'Appointment', 'Appointment', '6f0a9d3e-8b2c-4e71-a5d4-c19e7b3f2a68'),
	(4, 'Pjm5.TimeEntry', 'Time entry', 'TimeEntry', '3c8e1f7a-5d4b-4a92-b6e0-8f2d9c1a7e53'),
	(5, 'Pjm5.Issue', 'Issue', 'Issue', 'd94b2e6c-1a7f-4c3d-8e5b-2f6a0c9d4b17'),
	(6, 'Adf.Sticker', 'Sticker', 'Sticker', '5a1e7c93-4b2d-4f6a-9c8e-0d3b7a2f1e64'),
	(7, 'Adf.User', 'User', 'Trustee', '6d96adfa-fd7b-11d7-bf9f-0020ed2caab6');

INSERT INTO State (Class, State, Name, UIText) SELECT c.Class, 1, 'Active', 'Active' FROM Class c;
INSERT INTO Transition (Class, FromState, ToState, ActionID, `Right`)
	SELECT c.Class, t.FromState, t.ToState, t.ActionID, '' FROM Class c
	JOIN (SELECT 0 AS FromState, 1 AS ToState, 1 AS ActionID UNION ALL SELECT 1, 1, 2 UNION ALL SELECT 1, 0, 5) t
	ORDER BY c.Class, t.ActionID;
