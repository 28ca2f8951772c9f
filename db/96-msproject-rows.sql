-- The folder keeping the MS Project files linked to projects (GarbageCollection), the Administrators'.
INSERT INTO Folder (FileAs) VALUES ('MS Project');
INSERT INTO Parameter (GroupName, Name, Value, ValueBaseType) VALUES ('Pjm6', 'MsProjectFolder', LAST_INSERT_ID(), 'int');
INSERT INTO FolderAccessControl (FolderID, TrusteeID, AccessRights)
	SELECT p.Value, t.ID, 0x227F FROM Parameter p JOIN Trustee t ON t.Name = 'Administrators' WHERE p.Name = 'MsProjectFolder';
