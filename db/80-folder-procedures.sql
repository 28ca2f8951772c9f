DELIMITER ;;

-- Document folders (Garrotro.ProjectMate.Folder): the folder store (FolderSchema), cards and their files with versions, access checks,
-- favourite and search folders. Rights are AccessRight bits: 0x1 CreateItem, 0x2 ReadItem, 0x4 FolderCreate,
-- 0x8 FolderOwner (every right), 0x10 FolderPublication, 0x20 FolderVisible, 0x40 AddFolderVersion, 0x100 EditOwn,
-- 0x200 EditAll, 0x1000 DeleteOwn, 0x2000 DeleteAll. A refused action raises 'AccessDenied'.

-- The user's rights on a folder: his own and his roles'.
CREATE FUNCTION pjm5FolderRights(FolderID INT) RETURNS INT READS SQL DATA
BEGIN
	DECLARE UserID INT DEFAULT adfGetCurrentUserID();
	RETURN (SELECT COALESCE(BIT_OR(a.AccessRights), 0) FROM FolderAccessControl a
		WHERE a.FolderID = FolderID AND (a.TrusteeID = UserID OR a.TrusteeID IN (SELECT m.RoleID FROM RoleMember m WHERE m.MemberID = UserID)));
END;;

CREATE FUNCTION pjm5FolderHasRight(FolderID INT, Rights INT) RETURNS BOOLEAN READS SQL DATA
	RETURN (pjm5FolderRights(FolderID) & (Rights | 0x8)) <> 0;;

-- The recycle bin (and any folder below 1) is everyone's; TakeOwnership sees every folder.
CREATE FUNCTION pjm5FolderVisible(FolderID INT) RETURNS BOOLEAN READS SQL DATA
	RETURN FolderID < 1 OR pjm5FolderHasRight(FolderID, 0x20) OR EXISTS (SELECT 1 FROM TrusteeRight g
		WHERE g.Name = 'TakeOwnership' AND (g.TrusteeID = adfGetCurrentUserID()
			OR g.TrusteeID IN (SELECT m.RoleID FROM RoleMember m WHERE m.MemberID = adfGetCurrentUserID())));;

CREATE PROCEDURE pjm5FolderCheckRight(IN FolderID INT, IN Rights INT)
	IF NOT pjm5FolderHasRight(FolderID, Rights) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'AccessDenied';
	END IF;;

CREATE FUNCTION pjm5FolderSubfolderCount(FolderID INT) RETURNS INT READS SQL DATA
	RETURN (SELECT COUNT(*) FROM Folder f WHERE f.FolderID = FolderID AND pjm5FolderVisible(f.ID));;

CREATE FUNCTION pjm5FolderCaseCount(FolderID INT) RETURNS INT READS SQL DATA
	RETURN (SELECT COUNT(*) FROM FolderCase c WHERE c.FolderID = FolderID);;

-- A folder as the folder store reads it (FolderEntity in Garrotro.ProjectMate.Folder), with its class for the Pjm5.Folder documents.
CREATE VIEW FolderView AS
	SELECT f.ID, f.FolderID, f.CompanyID, f.Code, f.FileAs, f.FileTemplate, pjm5FolderCaseCount(f.ID) AS CaseCount,
		pjm5FolderSubfolderCount(f.ID) AS SubfolderCount, f.Created, f.CreatedBy, f.Modified, f.ModifiedBy, f.VersionControl,
		f.PublicationControl, f.Timestamp, f.Parameters, c.Class, c.Guid, 1 AS State
	FROM Folder f JOIN Class c ON c.Code = 'Pjm5.Folder';;

-- The folder itself and every folder below it.
CREATE PROCEDURE pjm5FolderTree(IN FolderID INT)
BEGIN
	DROP TEMPORARY TABLE IF EXISTS FolderTree;
	CREATE TEMPORARY TABLE FolderTree (ID INT PRIMARY KEY);
	INSERT INTO FolderTree WITH RECURSIVE t AS (SELECT f.ID FROM Folder f WHERE f.ID = FolderID
		UNION ALL SELECT f.ID FROM Folder f JOIN t ON f.FolderID = t.ID) SELECT t.ID FROM t;
END;;

-- With CheckAccess a folder the user may not see gives no row.
CREATE PROCEDURE pjm5FolderGet(IN ID INT, IN CheckAccess BOOLEAN)
	SELECT v.* FROM FolderView v WHERE v.ID = ID AND (NOT COALESCE(CheckAccess, 0) OR pjm5FolderVisible(v.ID));;

-- The subfolders the user may see; the root folders (not the recycle bin) for no owner.
CREATE PROCEDURE pjm5FolderBrowse(IN OwnerID INT)
	SELECT v.* FROM FolderView v WHERE v.FolderID <=> OwnerID AND v.ID > 0 AND pjm5FolderVisible(v.ID) ORDER BY v.FileAs;;

-- A subfolder takes its parent's access rights; its creator owns it.
CREATE PROCEDURE pjm5FolderCreate(IN OwnerID INT, IN FileAs VARCHAR(255))
BEGIN
	DECLARE UserID INT DEFAULT adfGetCurrentUserID();
	DECLARE NewID INT;
	IF OwnerID IS NOT NULL THEN
		CALL pjm5FolderCheckRight(OwnerID, 0x4);
	END IF;
	INSERT INTO Folder (FolderID, FileAs, CreatedBy, ModifiedBy) VALUES (OwnerID, FileAs, UserID, UserID);
	SET NewID = LAST_INSERT_ID();
	INSERT INTO FolderAccessControl (FolderID, TrusteeID, AccessRights)
		SELECT NewID, a.TrusteeID, a.AccessRights FROM FolderAccessControl a WHERE a.FolderID = OwnerID;
	INSERT INTO FolderAccessControl (FolderID, TrusteeID, AccessRights) VALUES (NewID, UserID, 0x227F)
		ON DUPLICATE KEY UPDATE AccessRights = AccessRights | 0x227F;
	CALL pjm5FolderGet(NewID, 0);
END;;

CREATE PROCEDURE pjm5FolderUpdate(IN ID INT, IN FileAs VARCHAR(255))
BEGIN
	CALL pjm5FolderCheckRight(ID, 0x8);
	UPDATE Folder f SET f.FileAs = FileAs, f.Modified = NOW(), f.ModifiedBy = adfGetCurrentUserID() WHERE f.ID = ID;
	CALL pjm5FolderGet(ID, 0);
END;;

-- A folder cannot go below itself.
CREATE PROCEDURE pjm5FolderMoveTo(IN ID INT, IN FolderID INT)
BEGIN
	CALL pjm5FolderCheckRight(ID, 0x8);
	CALL pjm5FolderCheckRight(FolderID, 0x4);
	CALL pjm5FolderTree(ID);
	IF EXISTS (SELECT 1 FROM FolderTree t WHERE t.ID = FolderID) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'FolderCannotBeMovedIntoItself';
	END IF;
	UPDATE Folder f SET f.FolderID = FolderID, f.Modified = NOW(), f.ModifiedBy = adfGetCurrentUserID() WHERE f.ID = ID;
	CALL pjm5FolderGet(ID, 0);
END;;

-- The folder alone, with its settings, access rights and cases; the caller copies its cards and subfolders.
CREATE PROCEDURE pjm5FolderCopyTo(IN ID INT, IN FolderID INT)
BEGIN
	DECLARE UserID INT DEFAULT adfGetCurrentUserID();
	DECLARE NewID INT;
	CALL pjm5FolderCheckRight(FolderID, 0x4);
	INSERT INTO Folder (FolderID, CompanyID, Code, FileAs, FileTemplate, VersionControl, PublicationControl, Parameters, CreatedBy,
		ModifiedBy)
		SELECT FolderID, f.CompanyID, f.Code, f.FileAs, f.FileTemplate, f.VersionControl, f.PublicationControl, f.Parameters, UserID, UserID
		FROM Folder f WHERE f.ID = ID;
	SET NewID = LAST_INSERT_ID();
	INSERT INTO FolderAccessControl (FolderID, TrusteeID, AccessRights)
		SELECT NewID, a.TrusteeID, a.AccessRights FROM FolderAccessControl a WHERE a.FolderID = ID;
	INSERT INTO FolderCase (FolderID, CaseID) SELECT NewID, c.CaseID FROM FolderCase c WHERE c.FolderID = ID;
	CALL pjm5FolderGet(NewID, 0);
END;;

-- A folder holding cards asks first (Forced 0); Forced 1 moves its cards to the recycle bin, 2 deletes them.
CREATE PROCEDURE pjm5FolderDelete(IN ID INT, IN Forced INT)
BEGIN
	CALL pjm5FolderCheckRight(ID, 0x8);
	IF EXISTS (SELECT 1 FROM DocumentCard c WHERE c.FolderID = ID) THEN
		IF COALESCE(Forced, 0) = 0 THEN
			SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '??The folder holds documents. Move them to the recycle bin (Yes) or delete them (No)?';
		ELSEIF Forced = 1 THEN
			UPDATE DocumentCard c SET c.FolderID = -1, c.Modified = NOW(), c.ModifiedBy = adfGetCurrentUserID() WHERE c.FolderID = ID;
		ELSE
			DELETE v FROM DocumentVersion v JOIN DocumentItem i ON i.ID = v.DocumentItemID JOIN DocumentCard c ON c.ID = i.DocumentCardID
				WHERE c.FolderID = ID;
			DELETE i FROM DocumentItem i JOIN DocumentCard c ON c.ID = i.DocumentCardID WHERE c.FolderID = ID;
			DELETE c FROM DocumentCard c WHERE c.FolderID = ID;
		END IF;
	END IF;
	DELETE FROM FolderAccessControl WHERE FolderAccessControl.FolderID = ID;
	DELETE FROM FolderCase WHERE FolderCase.FolderID = ID;
	DELETE FROM FavoriteFolder WHERE FavoriteFolder.FolderID = ID;
	DELETE f FROM Folder f WHERE f.ID = ID;
END;;

CREATE PROCEDURE pjm5FolderUpdateFileNameTemplate(IN ID INT, IN FileTemplate VARCHAR(255), IN ApplyToSubfolders BOOLEAN)
BEGIN
	CALL pjm5FolderCheckRight(ID, 0x8);
	CALL pjm5FolderTree(ID);
	UPDATE Folder f SET f.FileTemplate = FileTemplate, f.Modified = NOW(), f.ModifiedBy = adfGetCurrentUserID()
		WHERE f.ID = ID OR (ApplyToSubfolders AND f.ID IN (SELECT t.ID FROM FolderTree t));
END;;

CREATE PROCEDURE pjm5FolderUpdateProperties(IN ID INT, IN Code VARCHAR(50), IN FileAs VARCHAR(255), IN VersionControl BOOLEAN,
	IN PublicationControl BOOLEAN, IN Parameters TEXT)
BEGIN
	CALL pjm5FolderCheckRight(ID, 0x8);
	UPDATE Folder f SET f.Code = Code, f.FileAs = FileAs, f.VersionControl = VersionControl, f.PublicationControl = PublicationControl,
		f.Parameters = Parameters, f.Modified = NOW(), f.ModifiedBy = adfGetCurrentUserID() WHERE f.ID = ID;
	CALL pjm5FolderGet(ID, 0);
END;;

CREATE PROCEDURE pjm5FolderAccessControlBrowse(IN ID INT)
	SELECT a.TrusteeID, a.FolderID, a.AccessRights, t.DisplayName AS TrusteeFileAs, t.Name AS TrusteeName
	FROM FolderAccessControl a JOIN Trustee t ON t.ID = a.TrusteeID WHERE a.FolderID = ID ORDER BY t.DisplayName;;

CREATE PROCEDURE pjm5FolderAccessControlDelete(IN ID INT, IN TrusteeID INT)
BEGIN
	CALL pjm5FolderCheckRight(ID, 0x8);
	DELETE FROM FolderAccessControl WHERE FolderAccessControl.FolderID = ID AND FolderAccessControl.TrusteeID = TrusteeID;
END;;

CREATE PROCEDURE pjm5FolderAccessControlUpdate(IN ID INT, IN TrusteeID INT, IN AccessRights INT)
BEGIN
	CALL pjm5FolderCheckRight(ID, 0x8);
	REPLACE INTO FolderAccessControl (FolderID, TrusteeID, AccessRights) VALUES (ID, TrusteeID, AccessRights);
END;;

-- Every folder below gets the folder's access rights.
CREATE PROCEDURE pjm5FolderApplyAccessToSubfolders(IN ID INT)
BEGIN
	CALL pjm5FolderCheckRight(ID, 0x8);
	CALL pjm5FolderTree(ID);
	DELETE a FROM FolderAccessControl a JOIN FolderTree t ON t.ID = a.FolderID WHERE a.FolderID <> ID;
	INSERT INTO FolderAccessControl (FolderID, TrusteeID, AccessRights)
		SELECT t.ID, a.TrusteeID, a.AccessRights FROM FolderTree t JOIN FolderAccessControl a ON a.FolderID = ID WHERE t.ID <> ID;
END;;

-- Every case, with whether the folder allows it.
CREATE PROCEDURE pjm5FolderCaseBrowse(IN FolderID INT)
	SELECT c.ID, c.Code, c.Name AS FileAs, c.State, c.AllowInternal, c.AllowIncoming, c.AllowOutgoing,
		(SELECT COUNT(*) FROM FolderCase f WHERE f.FolderID = FolderID AND f.CaseID = c.ID) > 0 AS Allowed
	FROM DocumentCase c ORDER BY c.Name;;

CREATE PROCEDURE pjm5FolderCaseUpdate(IN FolderID INT, IN CaseID INT, IN Allowed BOOLEAN)
BEGIN
	CALL pjm5FolderCheckRight(FolderID, 0x8);
	IF Allowed THEN
		INSERT IGNORE INTO FolderCase (FolderID, CaseID) VALUES (FolderID, CaseID);
	ELSE
		DELETE FROM FolderCase WHERE FolderCase.FolderID = FolderID AND FolderCase.CaseID = CaseID;
	END IF;
	UPDATE Folder f SET f.Modified = NOW(), f.ModifiedBy = adfGetCurrentUserID() WHERE f.ID = FolderID;
END;;

-- Cards and files

CREATE FUNCTION pjm5DocumentItemDataLength(ID INT) RETURNS INT READS SQL DATA
	RETURN (SELECT v.DataLength FROM DocumentItem i JOIN DocumentVersion v ON v.DocumentItemID = i.ID AND v.Version = i.LatestVersion
		WHERE i.ID = ID);;

CREATE FUNCTION pjm5DocumentCardDataLength(ID INT) RETURNS INT READS SQL DATA
	RETURN (SELECT SUM(pjm5DocumentItemDataLength(i.ID)) FROM DocumentItem i WHERE i.DocumentCardID = ID);;

-- A card with a case is listed as the card, the files of a card without one each as the file.
CREATE PROCEDURE pjm5DocumentCardBrowseByFolder(IN FolderID INT)
	SELECT k.Class, c.ID, k.Guid, c.FileAs, c.State, c.Number, c.`Date`, c.Created, c.CreatedBy, c.Modified, c.ModifiedBy,
		pjm5DocumentCardDataLength(c.ID) AS DataLength
	FROM DocumentCard c JOIN Class k ON k.Code = 'Pjm5.DocumentCard' WHERE c.FolderID = FolderID AND c.CaseID IS NOT NULL
	UNION ALL
	SELECT k.Class, i.ID, k.Guid, i.FileAs, i.State, c.Number, c.`Date`, i.Created, i.CreatedBy, c.Modified, c.ModifiedBy,
		pjm5DocumentItemDataLength(i.ID)
	FROM DocumentItem i JOIN DocumentCard c ON c.ID = i.DocumentCardID JOIN Class k ON k.Code = 'Pjm5.DocumentItem'
	WHERE c.FolderID = FolderID AND c.CaseID IS NULL
	ORDER BY FileAs;;

-- The cards and files of the folder of a folder window (Pjm5.Folder ID).
CREATE PROCEDURE pjm5FolderCardBrowse(IN ID INT)
	CALL pjm5DocumentCardBrowseByFolder(ID);;

CREATE PROCEDURE pjm5DocumentCardGet(IN ID INT)
	SELECT c.*, k.Class, k.Guid, (SELECT MAX(i.LatestVersion) FROM DocumentItem i WHERE i.DocumentCardID = c.ID) AS LatestVersion,
		(SELECT MIN(i.ID) FROM DocumentItem i WHERE i.DocumentCardID = c.ID) AS DocumentItemID
	FROM DocumentCard c JOIN Class k ON k.Code = 'Pjm5.DocumentCard' WHERE c.ID = ID;;

CREATE PROCEDURE pjm5DocumentCardCheckDelete(IN ID INT)
BEGIN
	DECLARE FolderID INT;
	DECLARE CreatedBy INT;
	SELECT c.FolderID, c.CreatedBy INTO FolderID, CreatedBy FROM DocumentCard c WHERE c.ID = ID;
	IF FolderID <> -1 AND NOT (pjm5FolderHasRight(FolderID, 0x2000)
		OR (pjm5FolderHasRight(FolderID, 0x1000) AND CreatedBy = adfGetCurrentUserID())) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'AccessDenied';
	END IF;
END;;

-- A card out of the recycle bin goes into it; in the bin it is deleted with its files.
CREATE PROCEDURE pjm5DocumentCardDelete(IN ID INT, IN Forced INT)
BEGIN
	CALL pjm5DocumentCardCheckDelete(ID);
	IF (SELECT c.FolderID FROM DocumentCard c WHERE c.ID = ID) <> -1 THEN
		UPDATE DocumentCard c SET c.FolderID = -1, c.Modified = NOW(), c.ModifiedBy = adfGetCurrentUserID() WHERE c.ID = ID;
	ELSE
		DELETE v FROM DocumentVersion v JOIN DocumentItem i ON i.ID = v.DocumentItemID WHERE i.DocumentCardID = ID;
		DELETE i FROM DocumentItem i WHERE i.DocumentCardID = ID;
		DELETE c FROM DocumentCard c WHERE c.ID = ID;
	END IF;
END;;

-- The card with its files and their saved versions; checked-out files are copied checked in.
CREATE PROCEDURE pjm5DocumentCardCopy(IN ID INT, IN FolderID INT)
BEGIN
	DECLARE UserID INT DEFAULT adfGetCurrentUserID();
	DECLARE NewCard INT;
	DECLARE NewItem INT;
	DECLARE ItemID INT DEFAULT 0;
	CALL pjm5FolderCheckRight(FolderID, 0x1);
	DROP TEMPORARY TABLE IF EXISTS CardCopy;
	CREATE TEMPORARY TABLE CardCopy SELECT * FROM DocumentCard c WHERE c.ID = ID;
	ALTER TABLE CardCopy MODIFY ID INT NULL;
	UPDATE CardCopy c SET c.ID = NULL, c.FolderID = FolderID, c.Created = NOW(), c.CreatedBy = UserID, c.Modified = NOW(),
		c.ModifiedBy = UserID;
	INSERT INTO DocumentCard SELECT * FROM CardCopy;
	SET NewCard = LAST_INSERT_ID();
	DROP TEMPORARY TABLE CardCopy;
	items: LOOP
		SET ItemID = (SELECT MIN(i.ID) FROM DocumentItem i WHERE i.DocumentCardID = ID AND i.ID > ItemID);
		IF ItemID IS NULL THEN
			LEAVE items;
		END IF;
		INSERT INTO DocumentItem (DocumentCardID, State, FileAs, FileName, Extension, LatestVersion, Comments, CreatedBy, ModifiedBy)
			SELECT NewCard, IF(i.State = 3, 2, i.State), i.FileAs, i.FileName, i.Extension, i.LatestVersion, i.Comments, UserID, UserID
			FROM DocumentItem i WHERE i.ID = ItemID;
		SET NewItem = LAST_INSERT_ID();
		INSERT INTO DocumentVersion (DocumentItemID, Version, Data, DataLength, Created, CreatedBy)
			SELECT NewItem, v.Version, v.Data, v.DataLength, v.Created, v.CreatedBy FROM DocumentVersion v
			WHERE v.DocumentItemID = ItemID AND v.DataLength IS NOT NULL;
	END LOOP;
END;;

CREATE PROCEDURE pjm5DocumentCardMoveTo(IN ID INT, IN FolderID INT)
BEGIN
	CALL pjm5FolderCheckRight(FolderID, 0x1);
	UPDATE DocumentCard c SET c.FolderID = FolderID, c.Modified = NOW(), c.ModifiedBy = adfGetCurrentUserID() WHERE c.ID = ID;
END;;

-- The file, then its versions (their data apart).
CREATE PROCEDURE pjm5DocumentItemGet(IN ID INT)
BEGIN
	SELECT i.ID, c.FolderID, i.DocumentCardID, i.State, i.FileAs, i.FileName, i.Extension, i.LatestVersion, i.CheckedOutBy, i.Comments,
		i.Created, i.CreatedBy, i.Modified, i.ModifiedBy, pjm5DocumentItemDataLength(i.ID) AS DataLength, k.Class, k.Guid, c.CardOwnerID
	FROM DocumentItem i JOIN DocumentCard c ON c.ID = i.DocumentCardID JOIN Class k ON k.Code = 'Pjm5.DocumentItem' WHERE i.ID = ID;
	SELECT v.ID, v.DocumentItemID, v.Version, v.DataLength, v.Created, v.CreatedBy, t.Name AS UserName
	FROM DocumentVersion v LEFT JOIN Trustee t ON t.ID = v.CreatedBy WHERE v.DocumentItemID = ID ORDER BY v.Version;
END;;

-- A file without a card gets a card of its own. Its first version waits for its data; in a folder with publication
-- control the file is New (not published, LatestVersion 0) until published.
CREATE PROCEDURE pjm5DocumentItemInsert(IN FolderID INT, IN DocumentCardID INT, IN FileAs VARCHAR(255), IN FileName VARCHAR(255),
	IN Extension VARCHAR(50))
BEGIN
	DECLARE UserID INT DEFAULT adfGetCurrentUserID();
	DECLARE CardID INT DEFAULT DocumentCardID;
	DECLARE Draft BOOLEAN DEFAULT (SELECT f.PublicationControl FROM Folder f WHERE f.ID = FolderID);
	DECLARE NewID INT;
	CALL pjm5FolderCheckRight(FolderID, 0x1);
	IF CardID IS NULL THEN
		INSERT INTO DocumentCard (FolderID, FileAs, CreatedBy, ModifiedBy) VALUES (FolderID, FileAs, UserID, UserID);
		SET CardID = LAST_INSERT_ID();
	END IF;
	INSERT INTO DocumentItem (DocumentCardID, State, FileAs, FileName, Extension, LatestVersion, CreatedBy, ModifiedBy)
		VALUES (CardID, IF(Draft, 1, 2), FileAs, FileName, Extension, IF(Draft, 0, 1), UserID, UserID);
	SET NewID = LAST_INSERT_ID();
	INSERT INTO DocumentVersion (DocumentItemID, Version, CreatedBy) VALUES (NewID, 1, UserID);
	CALL pjm5DocumentItemGet(NewID);
END;;

CREATE PROCEDURE pjm5DocumentItemUpdate(IN ID INT, IN FileAs VARCHAR(255), IN FileName VARCHAR(255), IN Comments TEXT)
BEGIN
	CALL pjm5DocumentItemCheckEditAccess(ID);
	UPDATE DocumentItem i SET i.FileAs = FileAs, i.FileName = FileName, i.Comments = Comments, i.Modified = NOW(),
		i.ModifiedBy = adfGetCurrentUserID() WHERE i.ID = ID;
	CALL pjm5DocumentItemGet(ID);
END;;

-- Check out (to 3): the user holds the file; with version control a new working version waits for its data. Check in
-- (3 to 2) and publication (1 to 2): the newest version with data becomes the latest, working versions without data go.
CREATE PROCEDURE pjm5DocumentItemSetState(IN ID INT, IN ToState INT, IN Forced INT)
BEGIN
	DECLARE UserID INT DEFAULT adfGetCurrentUserID();
	DECLARE FromState INT;
	DECLARE FolderID INT;
	SELECT i.State, c.FolderID INTO FromState, FolderID FROM DocumentItem i JOIN DocumentCard c ON c.ID = i.DocumentCardID WHERE i.ID = ID;
	IF ToState = 3 THEN
		IF FromState = 3 THEN
			SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'FileIsCheckedOut';
		END IF;
		CALL pjm5DocumentItemCheckEditAccess(ID);
		UPDATE DocumentItem i SET i.CheckedOutBy = UserID WHERE i.ID = ID;
		IF (SELECT f.VersionControl FROM Folder f WHERE f.ID = FolderID) THEN
			INSERT INTO DocumentVersion (DocumentItemID, Version, CreatedBy)
				SELECT ID, MAX(v.Version) + 1, UserID FROM DocumentVersion v WHERE v.DocumentItemID = ID;
		END IF;
	ELSE
		IF FromState = 1 AND ToState = 2 THEN
			CALL pjm5FolderCheckRight(FolderID, 0x10);
		ELSEIF FromState = 3 AND (SELECT i.CheckedOutBy FROM DocumentItem i WHERE i.ID = ID) <> UserID THEN
			CALL pjm5FolderCheckRight(FolderID, 0x8);
		END IF;
		DELETE v FROM DocumentVersion v WHERE v.DocumentItemID = ID AND v.DataLength IS NULL
			AND v.Version > (SELECT i.LatestVersion FROM DocumentItem i WHERE i.ID = ID);
		UPDATE DocumentItem i SET i.CheckedOutBy = NULL, i.LatestVersion = COALESCE((SELECT MAX(v.Version) FROM DocumentVersion v
			WHERE v.DocumentItemID = ID AND v.DataLength IS NOT NULL), i.LatestVersion) WHERE i.ID = ID;
	END IF;
	UPDATE DocumentItem i SET i.State = ToState, i.Modified = NOW(), i.ModifiedBy = UserID WHERE i.ID = ID;
END;;

-- A file of a card without a case is deleted as its card (into the recycle bin, or from it); of a card with a case at once.
CREATE PROCEDURE pjm5DocumentItemDelete(IN ID INT, IN Forced INT)
BEGIN
	DECLARE CardID INT DEFAULT (SELECT i.DocumentCardID FROM DocumentItem i WHERE i.ID = ID);
	IF (SELECT c.CaseID FROM DocumentCard c WHERE c.ID = CardID) IS NULL THEN
		CALL pjm5DocumentCardDelete(CardID, Forced);
	ELSE
		CALL pjm5DocumentCardCheckDelete(CardID);
		DELETE v FROM DocumentVersion v WHERE v.DocumentItemID = ID;
		DELETE i FROM DocumentItem i WHERE i.ID = ID;
	END IF;
END;;

CREATE PROCEDURE pjm5DocumentItemCheckReadAccess(IN ID INT)
	IF NOT pjm5FolderHasRight((SELECT c.FolderID FROM DocumentItem i JOIN DocumentCard c ON c.ID = i.DocumentCardID WHERE i.ID = ID), 0x2)
	THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'AccessDenied';
	END IF;;

-- EditAll, or EditOwn on the user's own file.
CREATE PROCEDURE pjm5DocumentItemCheckEditAccess(IN ID INT)
BEGIN
	DECLARE FolderID INT;
	DECLARE CreatedBy INT;
	SELECT c.FolderID, i.CreatedBy INTO FolderID, CreatedBy FROM DocumentItem i JOIN DocumentCard c ON c.ID = i.DocumentCardID WHERE i.ID = ID;
	IF NOT (pjm5FolderHasRight(FolderID, 0x200) OR (pjm5FolderHasRight(FolderID, 0x100) AND CreatedBy = adfGetCurrentUserID())) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'AccessDenied';
	END IF;
END;;

-- The file of that name in the folder.
CREATE PROCEDURE pjm5DocumentItemCheckExisting(IN FolderID INT, IN FileName VARCHAR(255), INOUT ID INT)
	SET ID = (SELECT MIN(i.ID) FROM DocumentItem i JOIN DocumentCard c ON c.ID = i.DocumentCardID
		WHERE c.FolderID = FolderID AND i.FileName = FileName);;

-- The files the user has checked out.
CREATE PROCEDURE pjm5DocumentItemCheckedOutBrowse()
	SELECT i.ID, i.FileAs, i.FileName FROM DocumentItem i WHERE i.State = 3 AND i.CheckedOutBy = adfGetCurrentUserID();;

CREATE PROCEDURE pjm5DocumentItemReadProtocol(IN ID INT, IN Version INT)
	INSERT INTO DocumentItemReadProtocol (DocumentItemID, Version, UserID) VALUES (ID, Version, adfGetCurrentUserID());;

-- Makes the version's data writable: Created tells whether it had none.
CREATE PROCEDURE pjm5DocumentVersionGetPointer(IN VersionID INT, INOUT Created BOOLEAN)
BEGIN
	SET Created = (SELECT v.Data IS NULL FROM DocumentVersion v WHERE v.ID = VersionID);
	UPDATE DocumentVersion v SET v.Data = '' WHERE v.ID = VersionID AND v.Data IS NULL;
END;;

CREATE PROCEDURE pjm5DocumentVersionClearPointer(IN VersionID INT)
	UPDATE DocumentVersion v SET v.Data = NULL, v.DataLength = NULL WHERE v.ID = VersionID;;

CREATE PROCEDURE pjm6DocumentVersionSetDataLength(IN VersionID INT, IN Length BIGINT)
	UPDATE DocumentVersion v SET v.DataLength = Length, v.Created = NOW(), v.CreatedBy = adfGetCurrentUserID() WHERE v.ID = VersionID;;

-- The latest saved version stays.
CREATE PROCEDURE pjm5DocumentVersionDelete(IN VersionID INT)
BEGIN
	IF EXISTS (SELECT 1 FROM DocumentVersion v JOIN DocumentItem i ON i.ID = v.DocumentItemID
		WHERE v.ID = VersionID AND v.Version = i.LatestVersion) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'LatestVersionCannotBeDeleted';
	END IF;
	CALL pjm5DocumentItemCheckEditAccess((SELECT v.DocumentItemID FROM DocumentVersion v WHERE v.ID = VersionID));
	DELETE v FROM DocumentVersion v WHERE v.ID = VersionID;
END;;

-- 1 when the two versions hold the same data.
CREATE PROCEDURE pjm6DocumentVersionCompare(IN ID INT, IN OriginVersion INT, IN ComparedVersion INT)
	SELECT IF(a.Data <=> b.Data, 1, 0) AS Equal FROM DocumentVersion a JOIN DocumentVersion b ON b.DocumentItemID = a.DocumentItemID
	WHERE a.DocumentItemID = ID AND a.Version = OriginVersion AND b.Version = ComparedVersion;;

-- The user's favourite and search folders

CREATE PROCEDURE pjm5FavoriteFolderBrowse()
	SELECT f.FolderID, f.FileAs, f.ShowSubfoldersFlag FROM FavoriteFolder f WHERE f.UserID = adfGetCurrentUserID() ORDER BY f.FileAs;;

CREATE PROCEDURE pjm5FavoriteFolderAppend(IN ID INT, IN FileAs VARCHAR(255), IN Flag INT)
	REPLACE INTO FavoriteFolder (UserID, FolderID, FileAs, ShowSubfoldersFlag) VALUES (adfGetCurrentUserID(), ID, FileAs, Flag);;

CREATE PROCEDURE pjm5FavoriteFolderUpdate(IN ID INT, IN FileAs VARCHAR(255))
	UPDATE FavoriteFolder f SET f.FileAs = FileAs WHERE f.UserID = adfGetCurrentUserID() AND f.FolderID = ID;;

CREATE PROCEDURE pjm5FavoriteFolderRemove(IN ID INT)
	DELETE FROM FavoriteFolder WHERE FavoriteFolder.UserID = adfGetCurrentUserID() AND FavoriteFolder.FolderID = ID;;

CREATE PROCEDURE pjm5SearchFolderBrowse()
	SELECT s.ID, s.FileAs, s.Criteria FROM SearchFolder s WHERE s.UserID = adfGetCurrentUserID() ORDER BY s.FileAs;;

-- A new search folder (no ID) gets its ID.
CREATE PROCEDURE pjm5SearchFolderUpdate(INOUT ID INT, IN FileAs VARCHAR(255), IN Criteria TEXT)
	IF ID IS NULL THEN
		INSERT INTO SearchFolder (UserID, FileAs, Criteria) VALUES (adfGetCurrentUserID(), FileAs, Criteria);
		SET ID = LAST_INSERT_ID();
	ELSE
		UPDATE SearchFolder s SET s.FileAs = FileAs, s.Criteria = Criteria WHERE s.ID = ID AND s.UserID = adfGetCurrentUserID();
	END IF;;

CREATE PROCEDURE pjm5SearchFolderDelete(IN ID INT)
	DELETE FROM SearchFolder WHERE SearchFolder.ID = ID AND SearchFolder.UserID = adfGetCurrentUserID();;
