-- Document classes of ProjectMate that the notification agent and the reminder defaults look up by name (their links,
-- icons and tabs); the Project class is the container of issues.

INSERT INTO Class (Class, Code, Name, TableName, Guid) VALUES
	(20, 'Pjm5.Project', 'Project', 'Project', '0c7d2e41-6a3b-4f58-9e17-b2d4c8a6f305'),
	(21, 'Pjm5.Expense', 'Expense', NULL, '8e4a1f62-3c5d-4b79-a08e-5f2c7d9b1e46'),
	(22, 'Pjm5.TaskRequest', 'Task request', NULL, '2b9f6c13-7e4a-4d85-b1c0-9a3e5f7d2c68'),
	(23, 'Pjm5.ServiceRequest', 'Service request', NULL, 'f3a85d27-1b6c-4e90-8d4f-6c2a9e0b7d13'),
	(24, 'Pjm5.Invoice', 'Invoice', NULL, '5d1c8b74-9f2e-4a63-b7d5-0e8a4c6f3b29'),
	(25, 'Pjm5.Statement', 'Statement', NULL, 'a6e2f095-4d7b-4c18-9b3a-7f5d1e8c2a40'),
	(26, 'Pjm6.Budget', 'Budget', NULL, '7f3b9a58-2e6d-4b1c-85f4-3d9c0a7e6b52'),
	(27, 'Adf.Employee', 'Employee', 'Contact', 'c9d4e6a1-8b3f-4f27-a6e0-1b5d7c9f4e83');
