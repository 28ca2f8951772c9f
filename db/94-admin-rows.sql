-- The admin module (Garrotro.Adf.Admin): each user starts with the SQL login of its name; the localisation table class and its table
-- of state texts; the stored procedures of the classes the framework ships (and the sticker's blank large icon, the small
-- one comes from 99-class-image-rows.sql); the rights of the installation's login (pjm) to manage logins and this
-- database's users.

UPDATE Trustee SET SQLLogin = Name WHERE Type = 2;

INSERT INTO Class (Class, Code, Name, TableName, Guid, SPGet, SPBrowse) VALUES
	(100, 'Adf.LocalizationObject', 'Localization table', 'LocalizationObject', 'a8b147dc-f1ac-4424-99f9-1cb255a0dd86', 'adfLocalizationObjectGet',
		'adfLocalizationObjectBrowse');
INSERT INTO State (Class, State, Name, UIText) VALUES (100, 1, 'Active', 'Active');
INSERT INTO Transition (Class, FromState, ToState, ActionID, `Right`) VALUES (100, 1, 1, 2, '');

UPDATE Class SET SPGet = 'adfStickerGet', SPCreate = 'adfStickerCreate', SPUpdate = 'adfStickerUpdate',
	SPDelete = 'adfStickerDelete', SPBrowse = 'adfStickerBrowse',
	LargeImage = FROM_BASE64('iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAYAAABzenr0AAAAGklEQVR42u3BAQEAAACCIP+vbkhAAQAAAO8GECAAAcm1w7EAAAAASUVORK5CYII=')
	WHERE Code = 'Adf.Sticker';
UPDATE Class SET SPGet = 'adfUserGet', SPUpdate = 'adfUserUpdate', SPBrowse = 'adfUserBrowse' WHERE Code = 'Adf.User';

INSERT INTO LocalizationObject (Name) VALUES ('StateGlobal');
INSERT INTO StateGlobal (Class, State, Language, UIText) SELECT s.Class, s.State, 'en', s.UIText FROM State s;

GRANT CREATE USER ON *.* TO 'pjm'@'localhost';
GRANT ALL PRIVILEGES ON * TO 'pjm'@'localhost' WITH GRANT OPTION;
