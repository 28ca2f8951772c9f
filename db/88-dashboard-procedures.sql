DELIMITER ;;

-- The gadgets of the dashboard: announcements, issues, the to-do list.

-- Whether the user has read the document.
CREATE FUNCTION adfDocumentIsRead(DocumentClass SMALLINT, DocumentID INT) RETURNS BOOLEAN READS SQL DATA
	RETURN EXISTS (SELECT 1 FROM DocumentRead r WHERE r.UserID = adfGetCurrentUserID() AND r.DocumentClass = DocumentClass
		AND r.DocumentID = DocumentID);;

-- StateSelector: 0 every announcement, else those of that state.
CREATE PROCEDURE adfAnnouncementBrowse(IN StateSelector INT)
	SELECT a.ID, a.State, a.FileAs, adfDocumentIsRead(c.Class, a.ID) AS `Read`, a.PublicationTime
	FROM Announcement a JOIN Class c ON c.Code = 'Adf.Announcement'
	WHERE StateSelector = 0 OR a.State = StateSelector ORDER BY a.PublicationTime DESC;;

CREATE PROCEDURE adfAnnouncementGet(IN ID INT)
	SELECT a.ID, c.Guid, c.Class, a.State, a.FileAs, a.Comments, a.PublicationTime
	FROM Announcement a JOIN Class c ON c.Code = 'Adf.Announcement' WHERE a.ID = ID;;

CREATE PROCEDURE adfAnnouncementCreate(IN FileAs VARCHAR(255), IN Comments TEXT)
BEGIN
	INSERT INTO Announcement (FileAs, Comments) VALUES (FileAs, Comments);
	CALL adfAnnouncementGet(LAST_INSERT_ID());
END;;

CREATE PROCEDURE adfAnnouncementUpdate(IN ID INT, IN State INT, IN FileAs VARCHAR(255), IN Comments TEXT)
BEGIN
	UPDATE Announcement a SET a.State = State, a.FileAs = FileAs, a.Comments = Comments WHERE a.ID = ID;
	CALL adfAnnouncementGet(ID);
END;;

CREATE PROCEDURE adfAnnouncementDelete(IN ID INT)
	DELETE FROM Announcement WHERE Announcement.ID = ID;;

-- The users with their presence as their programs set it (online from the start, offline at the end, else as the user
-- picks it), the caller's seen now.
CREATE PROCEDURE adfUserPresenceBrowse()
BEGIN
	INSERT INTO UserPresence (UserID) VALUES (adfGetCurrentUserID()) ON DUPLICATE KEY UPDATE LastSeen = NOW();
	SELECT t.ID AS UserID, COALESCE(p.Status, 0) AS Status, t.DisplayName, e.Email,
		e.ID AS EmployeeID
	FROM Trustee t LEFT JOIN UserPresence p ON p.UserID = t.ID
		LEFT JOIN Contact e ON e.ID = (SELECT c.ID FROM Contact c WHERE c.IsEmployee AND c.Login = t.SQLLogin ORDER BY c.ID LIMIT 1)
	WHERE t.Type = 2 ORDER BY t.DisplayName;
END;;

CREATE PROCEDURE adfUserPresenceSet(IN Status INT)
	INSERT INTO UserPresence (UserID, Status) VALUES (adfGetCurrentUserID(), Status)
	ON DUPLICATE KEY UPDATE UserPresence.Status = Status, LastSeen = NOW();;

-- The projects with issues (ProjectID 0: every project), with the number of unread issues, then the issues; OnlyOpen:
-- the open ones (State 1) only.
CREATE FUNCTION pjm5UnreadIssueCount(ProjectID INT, OnlyOpen BOOLEAN) RETURNS INT READS SQL DATA
	RETURN (SELECT COUNT(*) FROM Issue i JOIN Class c ON c.Code = 'Pjm5.Issue' WHERE i.ProjectID = ProjectID
		AND (NOT OnlyOpen OR i.State = 1) AND NOT adfDocumentIsRead(c.Class, i.ID));;

CREATE PROCEDURE pjm5GadgetIssueBrowse(IN ProjectID INT, IN OnlyOpen BOOLEAN)
BEGIN
	DECLARE IssueClass SMALLINT DEFAULT (SELECT c.Class FROM Class c WHERE c.Code = 'Pjm5.Issue');
	SELECT DISTINCT i.ProjectID, pjm5UnreadIssueCount(i.ProjectID, OnlyOpen) AS Count
	FROM Issue i WHERE (ProjectID = 0 OR i.ProjectID = ProjectID) AND (NOT OnlyOpen OR i.State = 1);
	SELECT i.ProjectID, i.ID, i.FileAs, adfDocumentIsRead(IssueClass, i.ID) AS `Read`, i.DueDate
	FROM Issue i WHERE (ProjectID = 0 OR i.ProjectID = ProjectID) AND (NOT OnlyOpen OR i.State = 1)
	ORDER BY i.DueDate IS NULL, i.DueDate;
END;;

-- The user's to-do list on the day Day. Classes is a mask: 1 task requests, 2 issues of the user's projects, 4 tasks and
-- 32 service requests due by Day (or undated), 8 appointments of the day, 16 notes to the user, 128 contacts' birthdays
-- in the week from Day; 64 keeps completed items.
CREATE PROCEDURE pjm5ToDoBrowse(IN Classes INT, IN Day DATETIME)
BEGIN
	DECLARE EmployeeID INT DEFAULT adfGetCurrentEmployeeID();
	DECLARE Until DATETIME DEFAULT DATE(Day) + INTERVAL 1 DAY;
	SELECT * FROM (
		SELECT c.Class, i.ID, i.State, i.Flag, i.PriorityID AS Priority, i.DueDate, i.ProjectID, i.FileAs, i.Comments,
			i.Created, NULL AS CreatedBy, NULL AS Modified, NULL AS ModifiedBy, NULL AS Timestamp, CAST(i.State <> 1 AS INT) AS Completed
		FROM Issue i JOIN Class c ON c.Code = 'Pjm5.Issue'
		WHERE Classes & 2 AND i.ProjectID IN (SELECT a.ProjectID FROM Assignment a WHERE a.EmployeeID = EmployeeID)
			AND (i.DueDate IS NULL OR i.DueDate < Until)
		UNION ALL
		SELECT c.Class, r.ID, r.State, 0, r.PriorityID, r.DueTime, r.ProjectID, r.FileAs, r.Comments, r.Created, r.CreatedBy,
			r.Modified, r.ModifiedBy, NULL, r.State = 2
		FROM TaskRequest r JOIN Class c ON c.Code = 'Pjm5.TaskRequest'
		WHERE Classes & 1 AND r.EmployeeID = EmployeeID AND (r.DueTime IS NULL OR r.DueTime < Until)
		UNION ALL
		SELECT c.Class, s.ID, s.State, s.Flag, 500, s.EndDate, s.ProjectID, s.FileAs, s.Comments, NULL, NULL, NULL, NULL, NULL, s.State <> 1
		FROM ServiceRequest s JOIN Class c ON c.Code = 'Pjm5.ServiceRequest'
		WHERE Classes & 32 AND s.EmployeeID = EmployeeID AND (s.EndDate IS NULL OR s.EndDate < Until)
		UNION ALL
		SELECT c.Class, t.ID, t.State, t.Flag, t.Importance, t.DueDate, t.ProjectID, t.FileAs, t.Body, NULL, NULL, NULL, NULL, NULL, t.Complete
		FROM Task t JOIN Class c ON c.Code = 'Pjm5.Task'
		WHERE Classes & 4 AND t.EmployeeID = EmployeeID AND (t.DueDate IS NULL OR t.DueDate < Until)
		UNION ALL
		SELECT c.Class, p.ID, p.State, p.Flag, 500, p.StartTime, NULL, p.FileAs, p.Body, NULL, NULL, NULL, NULL, NULL, p.EndTime < NOW()
		FROM Appointment p JOIN Class c ON c.Code = 'Pjm5.Appointment'
		WHERE Classes & 8 AND p.EmployeeID = EmployeeID AND p.StartTime >= DATE(Day) AND p.StartTime < Until
		UNION ALL
		SELECT c.Class, s.ID, s.State, s.Flag, 500, NULL, NULL, s.FileAs, s.Comments, s.Created, s.CreatedBy, s.Modified,
			s.ModifiedBy, NULL, s.State <> 1
		FROM Sticker s JOIN Class c ON c.Code = 'Adf.Sticker' WHERE Classes & 16 AND s.RecipientUserID = adfGetCurrentUserID()
		UNION ALL
		SELECT c.Class, b.ID, b.State, 0, 500, b.Birthday, NULL, b.FileAs, NULL, NULL, NULL, NULL, NULL, NULL, 0
		FROM (SELECT p.ID, p.State, p.FileAs, p.Birthday + INTERVAL (YEAR(Day) - YEAR(p.Birthday)
			+ (p.Birthday + INTERVAL (YEAR(Day) - YEAR(p.Birthday)) YEAR < DATE(Day))) YEAR AS Birthday
			FROM Contact p WHERE p.Birthday IS NOT NULL) b JOIN Class c ON c.Code = 'Adf.Contact'
		WHERE Classes & 128 AND b.Birthday < DATE(Day) + INTERVAL 7 DAY
	) d
	WHERE Classes & 64 OR NOT d.Completed
	ORDER BY d.DueDate IS NULL, d.DueDate;
END;;

-- Task requests by Filter: ForMeNext7Days, the user's ones due within the next seven days or overdue and not done
-- (State 2 published: done ones stay the day they are due). The other arguments narrow them when given: ProjectID,
-- DueFrom and DueTo, EmployeeID (0: the user), State, CreatedFrom and CreatedTo, SupervisorEmployeeID.
CREATE PROCEDURE pjm5TaskRequestBrowse(IN Filter VARCHAR(50), IN ProjectID INT, IN DueFrom DATETIME, IN DueTo DATETIME,
	IN EmployeeID INT, IN CreatedFrom DATETIME, IN CreatedTo DATETIME, IN SupervisorEmployeeID INT)
	SELECT r.ID, r.FileAs, r.DueTime, r.State, r.ProjectID FROM TaskRequest r
	WHERE r.EmployeeID = IF(EmployeeID = 0, adfGetCurrentEmployeeID(), EmployeeID)
		AND (ProjectID = 0 OR r.ProjectID = ProjectID) AND (SupervisorEmployeeID = 0 OR r.SupervisorEmployeeID = SupervisorEmployeeID)
		AND (DueFrom IS NULL OR r.DueTime >= DueFrom) AND (DueTo IS NULL OR r.DueTime < DueTo)
		AND (CreatedFrom IS NULL OR r.Created >= CreatedFrom) AND (CreatedTo IS NULL OR r.Created < CreatedTo)
		AND (Filter <> 'ForMeNext7Days' OR (r.DueTime IS NULL OR r.DueTime < CURRENT_DATE + INTERVAL 8 DAY)
			AND (r.State <> 2 OR r.DueTime >= CURRENT_DATE))
	ORDER BY r.DueTime IS NULL, r.DueTime;;
