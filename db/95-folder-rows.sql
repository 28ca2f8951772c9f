-- Document folders (Garrotro.ProjectMate.Folder) of a new installation: the classes of folders, cards and files with their states (cards and
-- files: 1 New, 2 InEditing, 3 LockedForEdit) and transitions (files are deleted, into the recycle bin, with the right
-- AccessToPublicFolders), the recycle bin (-1) and the root folder Documents, both owned by the Administrators.

INSERT INTO Class (Class, Code, Name, TableName, Guid) VALUES
	(170, 'Pjm5.Folder', 'Folder', 'Folder', 'aa6a0902-c055-4b0e-a8e1-55b56f2413aa'),
	(171, 'Pjm5.DocumentCard', 'Document card', 'DocumentCard', '707578a3-f994-4dda-be50-1baa36f8de3b'),
	(172, 'Pjm5.DocumentItem', 'File', 'DocumentItem', 'ab0b2037-ba56-458d-9270-323d039d5c18');

INSERT INTO State (Class, State, Name, UIText) VALUES
	(170, 1, 'Active', 'Active'),
	(171, 1, 'New', 'Draft'), (171, 2, 'InEditing', 'Red line'), (171, 3, 'LockedForEdit', 'Final'),
	(172, 1, 'New', 'New'), (172, 2, 'InEditing', 'Checked in'), (172, 3, 'LockedForEdit', 'Checked out');

INSERT INTO Transition (Class, FromState, ToState, ActionID, `Right`) VALUES
	(170, 0, 1, 1, ''), (170, 1, 1, 2, ''), (170, 1, 0, 5, ''),
	(171, 0, 1, 1, ''), (171, 1, 1, 2, ''), (171, 1, 2, 0, ''), (171, 2, 2, 2, ''), (171, 2, 3, 0, ''), (171, 1, 0, 5, ''),
	(171, 2, 0, 5, ''), (171, 3, 0, 5, ''),
	(172, 0, 1, 1, ''), (172, 0, 2, 1, ''), (172, 1, 1, 2, ''), (172, 1, 2, 0, ''), (172, 2, 3, 0, ''), (172, 3, 3, 2, ''),
	(172, 3, 2, 0, ''), (172, 1, 0, 5, 'AccessToPublicFolders'), (172, 2, 0, 5, 'AccessToPublicFolders');

INSERT INTO Folder (ID, FileAs) VALUES (-1, 'Recycle bin'), (1, 'Documents');
INSERT INTO FolderAccessControl (FolderID, TrusteeID, AccessRights)
	SELECT f.ID, t.ID, 0x227F FROM Folder f JOIN Trustee t ON t.Name = 'Administrators';
