DELIMITER ;;

-- Procedures of the Exchange sync service (pjm2mse). A hearing travels as the <CourtMeeting> element the service
-- reads (ExchangeSyncCourtMeetingXml); the hearings of an employee as <CourtMeetings>, no row when there is none.

-- ' Name="Value"' (escaped), or nothing for a null value.
CREATE FUNCTION ExchangeSyncXmlAttribute(Name VARCHAR(64), Value TEXT) RETURNS TEXT DETERMINISTIC
	RETURN IF(Value IS NULL, '', CONCAT(' ', Name, '="', REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(Value,
		'&', '&amp;'), '<', '&lt;'), '>', '&gt;'), '"', '&quot;'), '\n', '&#10;'), '\r', '&#13;'), '"'));;

CREATE FUNCTION ExchangeSyncXmlDate(Value DATETIME) RETURNS VARCHAR(19) DETERMINISTIC
	RETURN DATE_FORMAT(Value, '%Y-%m-%dT%H:%i:%s');;

CREATE FUNCTION ExchangeSyncCourtMeetingXml(ID INT) RETURNS TEXT READS SQL DATA
	RETURN (SELECT CONCAT('<CourtMeeting',
		ExchangeSyncXmlAttribute('ID', m.ID),
		ExchangeSyncXmlAttribute('State', m.State),
		ExchangeSyncXmlAttribute('FileAs', m.Subject),
		ExchangeSyncXmlAttribute('Start', ExchangeSyncXmlDate(m.StartTime)),
		ExchangeSyncXmlAttribute('End', ExchangeSyncXmlDate(m.EndTime)),
		ExchangeSyncXmlAttribute('Comments', m.Comments),
		ExchangeSyncXmlAttribute('Created', ExchangeSyncXmlDate(m.Created)),
		ExchangeSyncXmlAttribute('Modified', ExchangeSyncXmlDate(m.Modified)),
		ExchangeSyncXmlAttribute('RowVersion', m.TimeStamp),
		ExchangeSyncXmlAttribute('InstanceType', m.InstanceType),
		ExchangeSyncXmlAttribute('CourtInstitution', c.Name),
		ExchangeSyncXmlAttribute('Code', c.Code),
		ExchangeSyncXmlAttribute('CourtInstitutionShortName', c.ShortName),
		ExchangeSyncXmlAttribute('VideoconferencingCourtInstitution', v.Name),
		ExchangeSyncXmlAttribute('Room', m.Room),
		ExchangeSyncXmlAttribute('Judge', m.Judge),
		ExchangeSyncXmlAttribute('Secretary', m.Secretary),
		ExchangeSyncXmlAttribute('SecretaryPhone', m.SecretaryPhone),
		ExchangeSyncXmlAttribute('CourtMeetingResultID', m.CourtMeetingResultID),
		ExchangeSyncXmlAttribute('Result', r.Name),
		ExchangeSyncXmlAttribute('NextCourtMeetingDate', ExchangeSyncXmlDate(m.NextCourtMeetingDate)),
		ExchangeSyncXmlAttribute('TermOfAppeal', ExchangeSyncXmlDate(m.TermOfAppeal)),
		ExchangeSyncXmlAttribute('LegalCaseSubject', lc.Subject),
		ExchangeSyncXmlAttribute('LegalCaseNumber', lc.Number),
		ExchangeSyncXmlAttribute('LegalCaseSide', lc.Side),
		ExchangeSyncXmlAttribute('LegalCaseWebPageLink', lc.WebPageLink),
		ExchangeSyncXmlAttribute('ProjectNumber', p.Code),
		ExchangeSyncXmlAttribute('IsSynchronizedWithKadArbitr', m.IsSynchronizedWithKadArbitr), '>',
		IF(m.ReminderTime IS NULL, '', CONCAT('<Reminder', ExchangeSyncXmlAttribute('EventTime', ExchangeSyncXmlDate(m.ReminderTime)),
			ExchangeSyncXmlAttribute('NextInterval', m.ReminderMinutesBeforeStart), '/>')),
		IF(lc.Participants IS NULL, '', CONCAT('<LegalCaseParticipants', ExchangeSyncXmlAttribute('Companies', lc.Participants), '/>')),
		'</CourtMeeting>')
	FROM CourtMeeting m
		JOIN LegalCase lc ON lc.ID = m.LegalCaseID
		JOIN Project p ON p.ID = lc.ProjectID
		LEFT JOIN CourtInstitution c ON c.ID = m.CourtInstitutionID
		LEFT JOIN CourtInstitution v ON v.ID = m.VideoconferencingCourtInstitutionID
		LEFT JOIN CourtMeetingResult r ON r.ID = m.CourtMeetingResultID
	WHERE m.ID = ID);;

CREATE PROCEDURE ExchangeSyncGetParameters()
	SELECT p.Name, p.Value FROM Parameter p WHERE p.GroupName = 'ExchangeSync';;

-- The users whose employee has a mailbox (Email), with their own court hearing mode (default: both ways).
CREATE PROCEDURE ExchangeSyncGetUsers()
	SELECT c.ID AS EmployeeID, t.Name AS Login, c.Email, IFNULL(up.Value, 2) AS CourtMeetingsSyncMode
	FROM Trustee t
		JOIN Contact c ON c.IsEmployee AND c.Login = t.Name
		LEFT JOIN UserParameter up ON up.UserID = t.ID AND up.Name = 'CourtMeetingsSyncMode'
	WHERE t.Type = 2 AND NOT t.Locked AND c.Email IS NOT NULL
	ORDER BY c.ID;;

CREATE PROCEDURE ExchangeSyncGetCourtMeetings(IN EmployeeID INT)
	SELECT CONCAT('<CourtMeetings>', GROUP_CONCAT(ExchangeSyncCourtMeetingXml(m.ID) ORDER BY m.StartTime, m.ID SEPARATOR ''), '</CourtMeetings>')
	FROM CourtMeeting m WHERE m.EmployeeID = EmployeeID HAVING COUNT(*) > 0;;

-- Takes what Exchange may change of a hearing; returns the hearing as it is now (NULL when there is no such hearing).
CREATE PROCEDURE ExchangeSyncUpdateCourtMeeting(IN ID INT, IN StartTime DATETIME, IN EndTime DATETIME, IN Comments TEXT,
	IN ReminderTime DATETIME, IN ReminderMinutesBeforeStart INT)
BEGIN
	UPDATE CourtMeeting m SET m.StartTime = StartTime, m.EndTime = EndTime, m.Comments = Comments, m.ReminderTime = ReminderTime,
		m.ReminderMinutesBeforeStart = ReminderMinutesBeforeStart
	WHERE m.ID = ID;
	SELECT ExchangeSyncCourtMeetingXml(ID);
END;;

CREATE PROCEDURE ExchangeSyncGetLinks(IN EmployeeID INT, IN ClassName VARCHAR(50))
	SELECT l.DocumentID, l.ExchangeID, l.SyncTime, l.Data FROM ExchangeLink l
	WHERE l.EmployeeID = EmployeeID AND l.ClassName = ClassName;;

CREATE PROCEDURE ExchangeSyncUpdateLink(IN EmployeeID INT, IN ClassName VARCHAR(50), IN DocumentID INT, IN ExchangeID VARCHAR(255),
	IN SyncTime DATETIME, IN Data TEXT)
	REPLACE INTO ExchangeLink (EmployeeID, ClassName, DocumentID, ExchangeID, SyncTime, Data)
	VALUES (EmployeeID, ClassName, DocumentID, ExchangeID, SyncTime, Data);;

CREATE PROCEDURE ExchangeSyncDeleteLink(IN EmployeeID INT, IN ClassName VARCHAR(50), IN DocumentID INT)
	DELETE FROM ExchangeLink WHERE ExchangeLink.EmployeeID = EmployeeID AND ExchangeLink.ClassName = ClassName
		AND ExchangeLink.DocumentID = DocumentID;;

CREATE PROCEDURE ExchangeSyncUpdateSyncState(IN EmployeeID INT, IN ObjectType VARCHAR(20), IN MseSyncState TEXT, IN PjmSyncState BIGINT)
	REPLACE INTO ExchangeSyncState (EmployeeID, ObjectType, MseSyncState, PjmSyncState)
	VALUES (EmployeeID, ObjectType, MseSyncState, PjmSyncState);;
