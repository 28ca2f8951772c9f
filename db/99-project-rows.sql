-- Document classes of the project screens (Garrotro.ProjectMate.UI): assignments, qualifications (read by the assignment card) and
-- templates (Project rows in states 3 and 4), the states of projects (1 new, 2 active, as the windows' project lists
-- filter them, 5 closed), templates, assignments and task requests; a project is created active and edited as the others.

INSERT INTO Class (Class, Code, Name, TableName, Guid) VALUES
	(60, 'Pjm5.Assignment', 'Assignment', 'Assignment', 'd635a585-bebb-49b2-9244-f2c57c0e94fd'),
	(61, 'Pjm5.ProjectTemplate', 'Project template', 'Project', '7e171619-4844-4fa7-8049-5556cc2bf187'),
	(62, 'Pjm5.Qualification', 'Qualification', 'Qualification', '446edc8e-1e54-43e3-a25d-732fa62321da');
UPDATE Class SET TableName = 'TaskRequest' WHERE Code = 'Pjm5.TaskRequest';

INSERT INTO State (Class, State, Name, UIText) VALUES
	(20, 1, 'New', 'New'), (20, 2, 'Active', 'Active'), (20, 5, 'Closed', 'Closed'), (60, 1, 'Active', 'Active'), (60, 2, 'Deactivated', 'Deactivated'),
	(61, 3, 'Draft', 'Draft'), (61, 4, 'Template', 'Template');
INSERT IGNORE INTO State (Class, State, Name, UIText) VALUES (22, 1, 'Active', 'Active'), (22, 2, 'Completed', 'Completed');
-- A task request is created and edited (its window is read only without a transition from its state to itself).
INSERT INTO Transition (Class, FromState, ToState, ActionID, `Right`) VALUES (22, 0, 1, 1, ''), (22, 1, 1, 2, '');
INSERT INTO Transition (Class, FromState, ToState, ActionID, `Right`) VALUES
	(20, 0, 2, 1, ''), (20, 1, 1, 2, ''), (20, 2, 2, 2, ''), (20, 1, 2, 0, ''), (20, 2, 5, 0, ''), (60, 0, 1, 1, ''), (60, 1, 1, 2, ''), (60, 1, 2, 0, ''), (60, 1, 0, 5, ''),
	(61, 0, 4, 1, ''), (61, 3, 3, 2, ''), (61, 4, 4, 2, ''), (61, 3, 4, 0, ''), (61, 3, 0, 5, ''), (61, 4, 0, 5, '');

-- Tasks are completed (3) and issues closed (5) by their state commands, and both are deleted, by the holders of the
-- rights ManageTask and ManageIssue; an active project is closed (5) by Close project, by the holders of ManageProject.
INSERT INTO State (Class, State, Name, UIText) VALUES (2, 3, 'Completed', 'Completed'), (5, 5, 'Closed', 'Closed');
UPDATE Transition SET Command = 'Pjm5.ProjectClose', `Right` = 'ManageProject' WHERE Class = 20 AND FromState = 2 AND ToState = 5;
UPDATE Transition SET `Right` = 'ManageTask' WHERE Class = 2 AND ToState = 0;
UPDATE Transition SET `Right` = 'ManageIssue' WHERE Class = 5 AND ToState = 0;
INSERT INTO Transition (Class, FromState, ToState, Command, ActionID, `Right`) VALUES
	(2, 1, 3, 'Pjm5.CompleteTask', 0, 'ManageTask'), (2, 3, 0, NULL, 5, 'ManageTask'),
	(5, 1, 5, 'Pjm5.CloseIssue', 0, 'ManageIssue'), (5, 5, 0, NULL, 5, 'ManageIssue');
INSERT INTO Command (Class, ID, ActionID, Name, Text) VALUES (2, 2, 0, 'Pjm5.CompleteTask', 'Complete'), (5, 2, 0, 'Pjm5.CloseIssue', 'Close');
-- The projects list's links (ProjectExtension in Garrotro.ProjectMate.UI) create a project, and import one from MS Project, with this command.
INSERT INTO Command (Class, ID, ActionID, Name, Text, AlternateText, Position, BeginGroup) VALUES (20, 1, 6, 'Pjm5.CreateProject', 'Project', 'Project', 20, 1);

INSERT INTO ProjectType (ID, Name) VALUES (1, 'Work by contract'), (2, 'Internal');
UPDATE Parameter SET Value = '1' WHERE GroupName = 'Pjm5' AND Name = 'DefaultProjectType' AND Value IS NULL;

-- The project screens' rights, held by the administrators.
INSERT IGNORE INTO TrusteeRight (TrusteeID, Name)
	SELECT t.ID, r.Name FROM Trustee t JOIN (SELECT 'ManageProject' AS Name UNION ALL SELECT 'ViewAllProjects' UNION ALL SELECT 'EditProject'
		UNION ALL SELECT 'EditAllProjects' UNION ALL SELECT 'EditAssignment' UNION ALL SELECT 'AssignProjectManager'
		UNION ALL SELECT 'ViewAllFinance' UNION ALL SELECT 'ViewFinance' UNION ALL SELECT 'ManageAllTaskRequest'
		UNION ALL SELECT 'MsProjectSync' UNION ALL SELECT 'AccessToPublicFolders' UNION ALL SELECT 'ManageTask' UNION ALL SELECT 'ManageIssue') r
	WHERE t.Name = 'Administrators';

-- Their icons (blank).
UPDATE Class SET SmallImage = 0x89504e470d0a1a0a0000000d49484452000000100000001008060000001ff3ff61000000124944415478da63601805a360148c0208000004100001af45882c0000000049454e44ae426082,
	LargeImage = 0x89504e470d0a1a0a0000000d49484452000000100000001008060000001ff3ff61000000124944415478da63601805a360148c0208000004100001af45882c0000000049454e44ae426082
WHERE Code IN ('Pjm5.Project', 'Pjm5.ProjectTemplate', 'Pjm5.Assignment', 'Pjm5.TaskRequest') AND LargeImage IS NULL;
