-- The dashboard of a new installation: the class of announcements (states 1 Published, 2 Archived) and the rights
-- its gadgets ask for, held by the Administrators.

INSERT INTO Class (Class, Code, Name, TableName, Guid) VALUES
	(8, 'Adf.Announcement', 'Announcement', 'Announcement', '2f6c1e84-9a3d-4b57-8e20-c5d94a7b3f16');

INSERT INTO State (Class, State, Name, UIText) VALUES (8, 1, 'Published', 'Published'), (8, 2, 'Archived', 'Archived');

INSERT INTO Transition (Class, FromState, ToState, ActionID, `Right`) VALUES
	(8, 0, 1, 1, 'ManageAnnouncements'), (8, 1, 1, 2, 'ManageAnnouncements'), (8, 1, 2, 0, 'ManageAnnouncements'),
	(8, 2, 1, 0, 'ManageAnnouncements'), (8, 1, 0, 5, 'ManageAnnouncements'), (8, 2, 0, 5, 'ManageAnnouncements');

INSERT IGNORE INTO TrusteeRight (TrusteeID, Name)
	SELECT t.ID, r.Name FROM Trustee t JOIN (SELECT 'ManageAnnouncements' AS Name UNION ALL SELECT 'EditIssue' UNION ALL SELECT 'ViewTaskRequest') r
	WHERE t.Name = 'Administrators';
