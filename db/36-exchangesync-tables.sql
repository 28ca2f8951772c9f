-- The Exchange sync service (pjm2mse): the link of each synced item to its Exchange item, per employee, with the
-- item's XML as it was at its last sync (Data) and the Exchange item's modification time then (SyncTime); the sync
-- state of each mailbox folder. ClassName: the item's class (Pjm10.CourtMeeting). Settings: the Parameter group
-- ExchangeSync (95-exchangesync-rows.sql); a user's own court hearing mode: UserParameter CourtMeetingsSyncMode.

CREATE TABLE ExchangeLink (
	EmployeeID INT NOT NULL,
	ClassName VARCHAR(50) NOT NULL,
	DocumentID INT NOT NULL,
	ExchangeID VARCHAR(255) NOT NULL,
	SyncTime DATETIME NOT NULL,
	Data TEXT NOT NULL,
	PRIMARY KEY (EmployeeID, ClassName, DocumentID)
);

CREATE TABLE ExchangeSyncState (
	EmployeeID INT NOT NULL,
	ObjectType VARCHAR(20) NOT NULL,
	MseSyncState TEXT NULL,
	PjmSyncState BIGINT NOT NULL,
	PRIMARY KEY (EmployeeID, ObjectType)
);
