DELIMITER ;;

-- Procedures of the device sync (PjmSync). A device keeps the items the exports give it linked to their documents
-- (ExternalLink). An export returns ID, Class, ItemID (the device item already linked, if any), the item's fields
-- named as the device names them, and the row versions; it gives a row whose document is new to the device, was
-- changed after the device's last row version, or all rows with CreateDeleted; a row with ID below 0 tells the
-- device to delete the linked item of a document that is gone.

-- Minus a document ID, typed INT as the ID column is (MariaDB makes -x a BIGINT).
CREATE FUNCTION PjmSyncDeletedID(ID INT) RETURNS INT DETERMINISTIC
	RETURN -ID;;

CREATE PROCEDURE PjmSyncCheckDeviceID(IN DeviceID VARCHAR(40))
BEGIN
	DECLARE Known BOOLEAN DEFAULT EXISTS (SELECT 1 FROM ExternalLink l WHERE l.DeviceID = DeviceID);
	SELECT Known;
END;;

CREATE PROCEDURE PjmSyncClearExternalLink(IN DeviceID VARCHAR(40))
	DELETE FROM ExternalLink WHERE ExternalLink.DeviceID = DeviceID;;

CREATE PROCEDURE PjmSyncClearItemsID(IN DeviceID VARCHAR(40), IN Contact BOOLEAN, IN Task BOOLEAN, IN Calendar BOOLEAN)
	SELECT l.ItemID FROM ExternalLink l
	WHERE l.DeviceID = DeviceID
		AND (Contact AND l.DocumentClass = 1 OR Task AND l.DocumentClass = 2 OR Calendar AND l.DocumentClass IN (3, 4));;

CREATE PROCEDURE PjmSyncSelectContactItemsID(IN DeviceID VARCHAR(40))
	SELECT l.ItemID FROM ExternalLink l WHERE l.DeviceID = DeviceID AND l.DocumentClass = 1;;

-- The device deleted the contact: it is no longer linked.
CREATE PROCEDURE PjmSyncResetDeletedContact(IN DeviceID VARCHAR(40), IN ItemID VARCHAR(32))
	DELETE FROM ExternalLink WHERE ExternalLink.DeviceID = DeviceID AND ExternalLink.ItemID = ItemID;;

-- Links the item to the document, in place of any other link of either; without a document it unlinks the item.
CREATE PROCEDURE PjmSyncUpdateExternalLink(IN DeviceID VARCHAR(40), IN ItemID VARCHAR(32), IN DocumentClass SMALLINT, IN DocumentID INT)
BEGIN
	DELETE FROM ExternalLink WHERE ExternalLink.DeviceID = DeviceID
		AND (ExternalLink.ItemID = ItemID OR ExternalLink.DocumentClass = DocumentClass AND ExternalLink.DocumentID = DocumentID);
	IF DocumentID IS NOT NULL THEN
		INSERT INTO ExternalLink (DeviceID, ItemID, DocumentClass, DocumentID) VALUES (DeviceID, ItemID, DocumentClass, DocumentID);
	END IF;
END;;

-- ContactSelector: 0 employees, 1 contacts of other companies, 2 both.
CREATE PROCEDURE PjmSyncExportContact(IN DeviceID VARCHAR(40), IN TimeStampEmployee BIGINT, IN TimeStampCompany BIGINT,
	IN ContactSelector INT, IN CreateDeleted BOOLEAN)
	SELECT c.ID, 1 AS Class, l.ItemID, c.FirstName, c.LastName, c.CompanyName, c.JobTitle, c.Email AS Email1Address,
		c.Phone AS BusinessTelephoneNumber, c.MobilePhone AS MobileTelephoneNumber,
		IF(c.IsEmployee, 0, c.TimeStamp) AS TimeStampCompany, IF(c.IsEmployee, c.TimeStamp, 0) AS TimeStampEmployee
	FROM Contact c LEFT JOIN ExternalLink l ON l.DeviceID = DeviceID AND l.DocumentClass = 1 AND l.DocumentID = c.ID
	WHERE (ContactSelector = 2 OR c.IsEmployee = (ContactSelector = 0))
		AND (l.ItemID IS NULL OR CreateDeleted OR c.TimeStamp > IF(c.IsEmployee, TimeStampEmployee, TimeStampCompany))
	UNION ALL
	SELECT PjmSyncDeletedID(l.DocumentID), l.DocumentClass, l.ItemID, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL
	FROM ExternalLink l LEFT JOIN Contact c ON c.ID = l.DocumentID
	WHERE l.DeviceID = DeviceID AND l.DocumentClass = 1 AND c.ID IS NULL;;

-- The current employee's tasks, open or due within the last DaysBeforeThis days.
CREATE PROCEDURE PjmSyncExportTask(IN DeviceID VARCHAR(40), IN DaysBeforeThis INT, IN TimeStamp BIGINT, IN CreateDeleted BOOLEAN)
	SELECT t.ID, 2 AS Class, l.ItemID, t.Subject, t.Body, t.StartDate, t.DueDate, t.Importance, t.Complete,
		IF(t.ReminderTime IS NULL, 'False', 'True') AS ReminderSet, t.ReminderTime, t.TimeStamp
	FROM Task t LEFT JOIN ExternalLink l ON l.DeviceID = DeviceID AND l.DocumentClass = 2 AND l.DocumentID = t.ID
	WHERE t.EmployeeID = adfGetCurrentEmployeeID() AND (NOT t.Complete OR t.DueDate >= CURRENT_DATE - INTERVAL DaysBeforeThis DAY)
		AND (l.ItemID IS NULL OR CreateDeleted OR t.TimeStamp > TimeStamp)
	UNION ALL
	SELECT PjmSyncDeletedID(l.DocumentID), l.DocumentClass, l.ItemID, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL
	FROM ExternalLink l LEFT JOIN Task t ON t.ID = l.DocumentID AND t.EmployeeID = adfGetCurrentEmployeeID()
	WHERE l.DeviceID = DeviceID AND l.DocumentClass = 2 AND t.ID IS NULL;;

-- The current employee's appointments and time entries ending within the last DaysBeforeThis days or later, then
-- the contacts of those appointments (their recipients).
CREATE PROCEDURE PjmSyncExportAppointment(IN DeviceID VARCHAR(40), IN DaysBeforeThis INT, IN TimeStamp BIGINT, IN CreateDeleted BOOLEAN)
BEGIN
	SELECT a.ID, 3 AS Class, l.ItemID, a.Subject, a.Location, a.Body, a.StartTime AS Start, a.EndTime AS `End`, a.Categories,
		IF(a.ReminderMinutesBeforeStart IS NULL, 'False', 'True') AS ReminderIsSet, a.ReminderMinutesBeforeStart, a.TimeStamp
	FROM Appointment a LEFT JOIN ExternalLink l ON l.DeviceID = DeviceID AND l.DocumentClass = 3 AND l.DocumentID = a.ID
	WHERE a.EmployeeID = adfGetCurrentEmployeeID() AND a.EndTime >= CURRENT_DATE - INTERVAL DaysBeforeThis DAY
		AND (l.ItemID IS NULL OR CreateDeleted OR a.TimeStamp > TimeStamp)
	UNION ALL
	SELECT e.ID, 4, l.ItemID, e.FileAs, NULL, e.Comments, e.StartTime, e.EndTime, e.Categories, IF(e.Reminder, 'True', 'False'), NULL, e.TimeStamp
	FROM TimeEntry e LEFT JOIN ExternalLink l ON l.DeviceID = DeviceID AND l.DocumentClass = 4 AND l.DocumentID = e.ID
	WHERE e.EmployeeID = adfGetCurrentEmployeeID() AND e.EndTime >= CURRENT_DATE - INTERVAL DaysBeforeThis DAY
		AND (l.ItemID IS NULL OR CreateDeleted OR e.TimeStamp > TimeStamp)
	UNION ALL
	SELECT PjmSyncDeletedID(l.DocumentID), l.DocumentClass, l.ItemID, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL
	FROM ExternalLink l
	WHERE l.DeviceID = DeviceID
		AND (l.DocumentClass = 3 AND NOT EXISTS (SELECT 1 FROM Appointment a WHERE a.ID = l.DocumentID AND a.EmployeeID = adfGetCurrentEmployeeID())
			OR l.DocumentClass = 4 AND NOT EXISTS (SELECT 1 FROM TimeEntry e WHERE e.ID = l.DocumentID AND e.EmployeeID = adfGetCurrentEmployeeID()));
	SELECT a.ID, 3 AS Class, c.FirstName, c.LastName, c.Email
	FROM Appointment a JOIN Contact c ON c.ID = a.ContactID
		LEFT JOIN ExternalLink l ON l.DeviceID = DeviceID AND l.DocumentClass = 3 AND l.DocumentID = a.ID
	WHERE a.EmployeeID = adfGetCurrentEmployeeID() AND a.EndTime >= CURRENT_DATE - INTERVAL DaysBeforeThis DAY
		AND (l.ItemID IS NULL OR CreateDeleted OR a.TimeStamp > TimeStamp);
END;;

-- A calendar item made on the device becomes a time entry of the current employee, linked to the item.
CREATE PROCEDURE PjmSyncTimeEntryExport(IN DeviceID VARCHAR(40), IN ItemID VARCHAR(32), IN FileAs VARCHAR(1024),
	IN StartTime DATETIME, IN EndTime DATETIME, IN Reminder BOOLEAN, IN Categories TEXT, IN Comments TEXT, OUT TimeStamp BIGINT)
BEGIN
	DECLARE ID INT;
	INSERT INTO TimeEntry (EmployeeID, FileAs, StartTime, EndTime, Reminder, Categories, Comments)
		VALUES (adfGetCurrentEmployeeID(), FileAs, StartTime, EndTime, Reminder, Categories, Comments);
	SET ID = LAST_INSERT_ID();
	SELECT e.TimeStamp INTO TimeStamp FROM TimeEntry e WHERE e.ID = ID;
	CALL PjmSyncUpdateExternalLink(DeviceID, ItemID, 4, ID);
END;;

-- Flags of the kinds changed after the device's row versions: 1 calendar, 2 tasks, 4 contacts.
CREATE PROCEDURE PjmSyncCheckAutoImport(IN DeviceID VARCHAR(40), IN TimeStampCalendar BIGINT, IN TimeStampTask BIGINT,
	IN TimeStampCompany BIGINT, IN TimeStampEmployee BIGINT, IN DaysBeforeThis INT, IN DaysBeforeThisTask INT,
	IN ContactSelector INT, INOUT RequiredImport INT)
	SET RequiredImport =
		IF(EXISTS (SELECT 1 FROM Appointment a WHERE a.EmployeeID = adfGetCurrentEmployeeID()
				AND a.EndTime >= CURRENT_DATE - INTERVAL DaysBeforeThis DAY AND a.TimeStamp > TimeStampCalendar)
			OR EXISTS (SELECT 1 FROM TimeEntry e WHERE e.EmployeeID = adfGetCurrentEmployeeID()
				AND e.EndTime >= CURRENT_DATE - INTERVAL DaysBeforeThis DAY AND e.TimeStamp > TimeStampCalendar), 1, 0)
		| IF(EXISTS (SELECT 1 FROM Task t WHERE t.EmployeeID = adfGetCurrentEmployeeID()
				AND (NOT t.Complete OR t.DueDate >= CURRENT_DATE - INTERVAL DaysBeforeThisTask DAY) AND t.TimeStamp > TimeStampTask), 2, 0)
		| IF(EXISTS (SELECT 1 FROM Contact c WHERE (ContactSelector = 2 OR c.IsEmployee = (ContactSelector = 0))
				AND c.TimeStamp > IF(c.IsEmployee, TimeStampEmployee, TimeStampCompany)), 4, 0);;
