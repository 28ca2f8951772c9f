-- The reminder types of the reminder window, one per subtype of the reminder defaults (db/92-notification-rows.sql),
-- and a description each (two for the user's own reminder).

INSERT INTO ReminderType (Subtype, Class, Name, IsTimeFormat) VALUES
	('UR', NULL, 'Custom reminder', 1),
	('ES', 4, 'Before the time entry starts', 0),
	('ID', 5, 'Before the issue is due', 0),
	('RD', 22, 'Before the task request is due', 0),
	('TD', 2, 'On the due date of the task', 1),
	('SD', 23, 'Before the service request is due', 0),
	('VA', 24, 'On the planned invoice date', 1),
	('VP', 24, 'On the payment date of the invoice', 1),
	('MD', 25, 'On the return date of the statement', 1),
	('BC', 26, 'On the next budget calculation date', 1),
	('CB', 27, 'On the employee''s birthday', 1);

INSERT INTO ReminderDescription (Subtype, Class, Description) VALUES
	('UR', NULL, 'Follow up'),
	('UR', NULL, 'Call back'),
	('ES', NULL, 'The time entry starts'),
	('ID', NULL, 'The issue is due'),
	('RD', NULL, 'The task request is due'),
	('TD', NULL, 'The task is due'),
	('SD', NULL, 'The service request is due'),
	('VA', NULL, 'Issue the invoice'),
	('VP', NULL, 'The invoice is due for payment'),
	('MD', NULL, 'The statement is due back'),
	('BC', NULL, 'Calculate the budget'),
	('CB', NULL, 'Birthday');
