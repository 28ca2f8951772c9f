DELIMITER ;;

-- Notifications (Garrotro.ProjectMate.Notification): the events of the notification agent, the subscription rules, the message templates, the
-- reminders the agent shows and the reminder defaults. A NULL UserID stands for the session's user.

-- Raises a desktop event of a created (Operation 1) or changed (2) document for each user whose enabled rule subscribes
-- to that, for all documents or for the document itself or its container.
CREATE PROCEDURE pjm5SubscriptionEventRaise(IN DocumentClass SMALLINT, IN DocumentID INT, IN Operation TINYINT UNSIGNED,
	IN ContainerClass SMALLINT, IN ContainerID INT, IN FileAs VARCHAR(1024), IN Number VARCHAR(50))
	INSERT INTO SubscriptionEvent (UserID, SubscriptionTypeID, DocumentClass, DocumentID, ContainerClass, ContainerID, DocumentFileAs,
		DocumentNumber, Created)
	SELECT DISTINCT r.UserID, t.ID, DocumentClass, DocumentID, ContainerClass, ContainerID, FileAs, Number, NOW()
	FROM SubscriptionType t
	JOIN SubscriptionRuleType rt ON rt.SubscriptionTypeID = t.ID
	JOIN SubscriptionRule r ON r.ID = rt.SubscriptionRuleID AND r.State
	JOIN SubscriptionRuleWay w ON w.SubscriptionRuleID = r.ID AND w.NotificationWayID = 1
	WHERE t.DocumentClass = DocumentClass AND t.Operation = Operation
		AND (NOT EXISTS (SELECT 1 FROM SubscriptionRuleDocument d WHERE d.SubscriptionRuleID = r.ID)
			OR EXISTS (SELECT 1 FROM SubscriptionRuleDocument d WHERE d.SubscriptionRuleID = r.ID
				AND (d.DocumentClass = DocumentClass AND d.DocumentID = DocumentID
					OR d.DocumentClass = ContainerClass AND d.DocumentID = ContainerID)));;

-- Tasks (class 2) and issues (class 5, in their project: class 20) raise their events when saved.
CREATE TRIGGER TaskSubscriptionCreated AFTER INSERT ON Task FOR EACH ROW
	CALL pjm5SubscriptionEventRaise(2, NEW.ID, 1, NULL, NULL, NEW.FileAs, NULL);;
CREATE TRIGGER TaskSubscriptionChanged AFTER UPDATE ON Task FOR EACH ROW
	CALL pjm5SubscriptionEventRaise(2, NEW.ID, 2, NULL, NULL, NEW.FileAs, NULL);;
CREATE TRIGGER IssueSubscriptionCreated AFTER INSERT ON Issue FOR EACH ROW
	CALL pjm5SubscriptionEventRaise(5, NEW.ID, 1, 20, NEW.ProjectID, NEW.FileAs, NEW.Number);;
CREATE TRIGGER IssueSubscriptionChanged AFTER UPDATE ON Issue FOR EACH ROW
	CALL pjm5SubscriptionEventRaise(5, NEW.ID, 2, 20, NEW.ProjectID, NEW.FileAs, NEW.Number);;

-- The user's events: its undismissed subscription events (EventType 1) with the desktop template of the event's
-- project, else the general one, and its active reminders that are due at Now (EventType 2, AlertTime the reminded
-- event's time, the document's FileAs from its class's table).
CREATE PROCEDURE pjm5NotificationEventGet(IN UserID INT, IN Now DATETIME)
BEGIN
	DECLARE CurrentUser INT DEFAULT COALESCE(UserID, adfGetCurrentUserID());
	CREATE OR REPLACE TEMPORARY TABLE NotificationEventList (
		EventType INT NOT NULL,
		ID INT NOT NULL,
		DocumentClass SMALLINT NOT NULL,
		DocumentID INT NOT NULL,
		AlertTime DATETIME NOT NULL,
		DocumentFileAs VARCHAR(1024) NULL,
		DocumentNumber VARCHAR(50) NULL,
		Description TEXT NULL,
		TypeName VARCHAR(255) NULL,
		SubscriptionTypeID INT NULL,
		Aggregatable TINYINT(1) NULL,
		Alerted TINYINT(1) NULL,
		ContainerClass SMALLINT NULL,
		ContainerID INT NULL,
		SimpleMessageTheme VARCHAR(255) NULL,
		AggregatedMessageTheme VARCHAR(255) NULL
	);
	INSERT INTO NotificationEventList
	SELECT 1, e.ID, e.DocumentClass, e.DocumentID, e.Created, e.DocumentFileAs, e.DocumentNumber, t.FileAs, t.FileAs, t.ID,
		t.Aggregatable, e.Alerted, e.ContainerClass, e.ContainerID, IF(p.ID IS NULL, g.SimpleMessageTheme, p.SimpleMessageTheme),
		IF(p.ID IS NULL, g.AggregatedMessageTheme, p.AggregatedMessageTheme)
	FROM SubscriptionEvent e
	JOIN SubscriptionType t ON t.ID = e.SubscriptionTypeID
	LEFT JOIN NotificationMessageTemplate p ON p.SubscriptionTypeID = t.ID AND p.NotificationWayID = 1
		AND p.DocumentClass = e.ContainerClass AND p.DocumentID = e.ContainerID
	LEFT JOIN NotificationMessageTemplate g ON g.SubscriptionTypeID = t.ID AND g.NotificationWayID = 1 AND g.DocumentClass IS NULL
	WHERE e.UserID = CurrentUser AND NOT e.Dismissed;
	INSERT INTO NotificationEventList (EventType, ID, DocumentClass, DocumentID, AlertTime, Description, TypeName)
	SELECT 2, r.ID, r.DocumentClass, r.DocumentID, r.EventTime, r.Description, c.Name
	FROM Reminder r LEFT JOIN Class c ON c.Class = r.DocumentClass
	WHERE r.UserID = CurrentUser AND r.State = 1 AND r.EventTime - INTERVAL r.NextInterval MINUTE <= Now;
	FOR d IN (SELECT DISTINCT l.DocumentClass, c.TableName FROM NotificationEventList l JOIN Class c ON c.Class = l.DocumentClass
		JOIN information_schema.COLUMNS f ON f.TABLE_SCHEMA = DATABASE() AND f.TABLE_NAME = c.TableName AND f.COLUMN_NAME = 'FileAs'
		WHERE l.EventType = 2) DO
		EXECUTE IMMEDIATE CONCAT('UPDATE NotificationEventList l JOIN `', d.TableName, '` x ON x.ID = l.DocumentID',
			' SET l.DocumentFileAs = x.FileAs WHERE l.EventType = 2 AND l.DocumentClass = ?') USING d.DocumentClass;
	END FOR;
	SELECT * FROM NotificationEventList ORDER BY EventType, ID;
	DROP TEMPORARY TABLE NotificationEventList;
END;;

CREATE PROCEDURE pjm5MakeEventAlerted(IN EventID INT)
	UPDATE SubscriptionEvent e SET e.Alerted = 1 WHERE e.ID = EventID;;

CREATE PROCEDURE pjm5EventDismiss(IN EventID INT)
	UPDATE SubscriptionEvent e SET e.Dismissed = 1 WHERE e.ID = EventID;;

-- Postpones the reminder: it is due again Interval minutes before its event (a negative Interval: after it).
CREATE PROCEDURE pjm7ReminderForUserSnooze(IN ReminderID INT, IN `Interval` INT)
	UPDATE Reminder r SET r.NextInterval = `Interval` WHERE r.ID = ReminderID;;

-- The reminder's event time while it is active and due; no row once it is dismissed or postponed.
CREATE PROCEDURE pjm7ReminderForUserStatusGet(IN ReminderID INT)
	SELECT r.EventTime FROM Reminder r
	WHERE r.ID = ReminderID AND r.State = 1 AND r.EventTime - INTERVAL r.NextInterval MINUTE <= NOW();;

-- The user's rules, the subscription types, the documents a rule may name (projects), then what each rule holds.
CREATE PROCEDURE pjm5SubscriptionRuleGet(IN UserID INT)
BEGIN
	DECLARE CurrentUser INT DEFAULT COALESCE(UserID, adfGetCurrentUserID());
	SELECT r.ID, r.FileAs, r.State FROM SubscriptionRule r WHERE r.UserID = CurrentUser ORDER BY r.ID;
	SELECT t.ID, t.FileAs, t.DocumentClass FROM SubscriptionType t ORDER BY t.DocumentClass, t.ID;
	SELECT c.Class, p.ID, COALESCE(p.Name, p.Code) AS FileAs, p.Code AS Number FROM Project p JOIN Class c ON c.Class = 20
	ORDER BY FileAs;
	SELECT t.SubscriptionRuleID, t.SubscriptionTypeID FROM SubscriptionRuleType t
	JOIN SubscriptionRule r ON r.ID = t.SubscriptionRuleID WHERE r.UserID = CurrentUser;
	SELECT d.SubscriptionRuleID, d.DocumentClass, d.DocumentID FROM SubscriptionRuleDocument d
	JOIN SubscriptionRule r ON r.ID = d.SubscriptionRuleID WHERE r.UserID = CurrentUser;
	SELECT w.SubscriptionRuleID, w.NotificationWayID, w.RecurrencePatternID FROM SubscriptionRuleWay w
	JOIN SubscriptionRule r ON r.ID = w.SubscriptionRuleID WHERE r.UserID = CurrentUser;
END;;

-- Replaces the user's rules with those of Xml: <pjm5SubscriptionRuleUpdate><SubscriptionRule State Name>
-- <Subscription Type/> <Document Class ID/> <NotificationWay ID/></SubscriptionRule>...</pjm5SubscriptionRuleUpdate>.
CREATE PROCEDURE pjm5SubscriptionRuleUpdate(IN UserID INT, IN Xml LONGTEXT)
BEGIN
	DECLARE CurrentUser INT DEFAULT COALESCE(UserID, adfGetCurrentUserID());
	DECLARE i INT DEFAULT 1;
	DECLARE j INT;
	DECLARE RuleID INT;
	DELETE t FROM SubscriptionRuleType t JOIN SubscriptionRule r ON r.ID = t.SubscriptionRuleID WHERE r.UserID = CurrentUser;
	DELETE d FROM SubscriptionRuleDocument d JOIN SubscriptionRule r ON r.ID = d.SubscriptionRuleID WHERE r.UserID = CurrentUser;
	DELETE w FROM SubscriptionRuleWay w JOIN SubscriptionRule r ON r.ID = w.SubscriptionRuleID WHERE r.UserID = CurrentUser;
	DELETE FROM SubscriptionRule WHERE SubscriptionRule.UserID = CurrentUser;
	WHILE i <= ExtractValue(Xml, 'count(/pjm5SubscriptionRuleUpdate/SubscriptionRule)') DO
		-- ExtractValue leaves the attribute's entities as they are.
		INSERT INTO SubscriptionRule (UserID, FileAs, State) VALUES (CurrentUser,
			REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(Xml, '/pjm5SubscriptionRuleUpdate/SubscriptionRule[$i]/@Name'),
				'&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&apos;', ''''), '&amp;', '&'),
			ExtractValue(Xml, '/pjm5SubscriptionRuleUpdate/SubscriptionRule[$i]/@State'));
		SET RuleID = LAST_INSERT_ID(), j = 1;
		WHILE j <= ExtractValue(Xml, 'count(/pjm5SubscriptionRuleUpdate/SubscriptionRule[$i]/Subscription)') DO
			INSERT IGNORE INTO SubscriptionRuleType (SubscriptionRuleID, SubscriptionTypeID)
			VALUES (RuleID, ExtractValue(Xml, '/pjm5SubscriptionRuleUpdate/SubscriptionRule[$i]/Subscription[$j]/@Type'));
			SET j = j + 1;
		END WHILE;
		SET j = 1;
		WHILE j <= ExtractValue(Xml, 'count(/pjm5SubscriptionRuleUpdate/SubscriptionRule[$i]/Document)') DO
			INSERT IGNORE INTO SubscriptionRuleDocument (SubscriptionRuleID, DocumentClass, DocumentID)
			VALUES (RuleID, ExtractValue(Xml, '/pjm5SubscriptionRuleUpdate/SubscriptionRule[$i]/Document[$j]/@Class'),
				ExtractValue(Xml, '/pjm5SubscriptionRuleUpdate/SubscriptionRule[$i]/Document[$j]/@ID'));
			SET j = j + 1;
		END WHILE;
		SET j = 1;
		WHILE j <= ExtractValue(Xml, 'count(/pjm5SubscriptionRuleUpdate/SubscriptionRule[$i]/NotificationWay)') DO
			INSERT IGNORE INTO SubscriptionRuleWay (SubscriptionRuleID, NotificationWayID)
			VALUES (RuleID, ExtractValue(Xml, '/pjm5SubscriptionRuleUpdate/SubscriptionRule[$i]/NotificationWay[$j]/@ID'));
			SET j = j + 1;
		END WHILE;
		SET i = i + 1;
	END WHILE;
END;;

-- The subscription types and the templates: the general ones, or those of a document (a project), which start as
-- copies of the general ones.
CREATE PROCEDURE pjm5NotificationTemplateGet(IN DocumentClass SMALLINT, IN DocumentID INT)
BEGIN
	IF DocumentID IS NOT NULL THEN
		INSERT INTO NotificationMessageTemplate (SubscriptionTypeID, NotificationWayID, DocumentClass, DocumentID, SimpleMessageTheme,
			SimpleMessageBody, AggregatedMessageTheme, AggregatedMessageBody)
		SELECT g.SubscriptionTypeID, g.NotificationWayID, DocumentClass, DocumentID, g.SimpleMessageTheme, g.SimpleMessageBody,
			g.AggregatedMessageTheme, g.AggregatedMessageBody
		FROM NotificationMessageTemplate g
		WHERE g.DocumentClass IS NULL AND NOT EXISTS (SELECT 1 FROM NotificationMessageTemplate m
			WHERE m.SubscriptionTypeID = g.SubscriptionTypeID AND m.NotificationWayID = g.NotificationWayID
				AND m.DocumentClass = DocumentClass AND m.DocumentID = DocumentID);
	END IF;
	SELECT t.ID, t.FileAs, t.DocumentClass FROM SubscriptionType t ORDER BY t.DocumentClass, t.ID;
	SELECT m.ID, m.SubscriptionTypeID, m.NotificationWayID, m.SimpleMessageTheme, m.SimpleMessageBody, m.AggregatedMessageTheme,
		m.AggregatedMessageBody
	FROM NotificationMessageTemplate m WHERE m.DocumentClass <=> DocumentClass AND m.DocumentID <=> DocumentID ORDER BY m.ID;
END;;

CREATE PROCEDURE pjm5NotificationTemplateUpdate(IN ID INT, IN SimpleMessageTheme VARCHAR(255), IN SimpleMessageBody TEXT,
	IN AggregatedMessageTheme VARCHAR(255), IN AggregatedMessageBody TEXT)
	UPDATE NotificationMessageTemplate m SET m.SimpleMessageTheme = SimpleMessageTheme, m.SimpleMessageBody = SimpleMessageBody,
		m.AggregatedMessageTheme = AggregatedMessageTheme, m.AggregatedMessageBody = AggregatedMessageBody
	WHERE m.ID = ID;;

-- The user's own reminder defaults, then the defaults of all users (the reminders the user may set).
CREATE PROCEDURE pjm7ReminderSettingsGet()
BEGIN
	SELECT s.Class, s.Subtype, CAST(s.InitialState AS INT) AS InitialState, s.InitialInterval FROM ReminderSetting s
	WHERE s.UserID = adfGetCurrentUserID();
	SELECT s.Class, s.Subtype, CAST(s.InitialState AS INT) AS DefaultState, s.InitialInterval AS DefaultInterval
	FROM ReminderSetting s WHERE s.UserID IS NULL ORDER BY s.Class, s.Subtype;
END;;

-- Saves the user's own default of the subtype (of the class of the general default).
CREATE PROCEDURE pjm7ReminderSettingsUpdate(IN Subtype VARCHAR(10), IN InitialState INT, IN InitialInterval INT)
	IF EXISTS (SELECT 1 FROM ReminderSetting s WHERE s.UserID = adfGetCurrentUserID() AND s.Subtype = Subtype) THEN
		UPDATE ReminderSetting s SET s.InitialState = InitialState, s.InitialInterval = InitialInterval
		WHERE s.UserID = adfGetCurrentUserID() AND s.Subtype = Subtype;
	ELSE
		INSERT INTO ReminderSetting (UserID, Class, Subtype, InitialState, InitialInterval)
		SELECT adfGetCurrentUserID(), s.Class, Subtype, InitialState, InitialInterval FROM ReminderSetting s
		WHERE s.UserID IS NULL AND s.Subtype = Subtype;
	END IF;;

-- The combo lists of the ways and of the template tokens.
CREATE PROCEDURE pjm5NotificationWayList()
	SELECT w.ID, w.FileAs FROM NotificationWay w ORDER BY w.ID;;

CREATE PROCEDURE pjm5NotificationMessageTokenList()
	SELECT t.Code, t.TokenText, t.FileAs FROM NotificationMessageToken t ORDER BY t.FileAs;;

-- The user's reminder of a task (subtype TD, shown by the notification agent when due) as the task's card sets it
-- (ReminderTime): a new time makes a new active reminder due at that time, no time leaves none; a reminder dismissed or
-- postponed stays so while the time stays.
CREATE PROCEDURE pjm5TaskReminderUpdate(IN TaskID INT)
BEGIN
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf('Pjm5.Task');
	DECLARE At DATETIME;
	SELECT t.ReminderTime INTO At FROM Task t WHERE t.ID = TaskID;
	DELETE FROM Reminder WHERE Reminder.DocumentClass = cls AND Reminder.DocumentID = TaskID AND Reminder.Subtype = 'TD'
		AND Reminder.UserID = adfGetCurrentUserID() AND NOT (Reminder.EventTime <=> At);
	IF At IS NOT NULL AND NOT EXISTS (SELECT 1 FROM Reminder r WHERE r.DocumentClass = cls AND r.DocumentID = TaskID
		AND r.Subtype = 'TD' AND r.UserID = adfGetCurrentUserID()) THEN
		INSERT INTO Reminder (UserID, DocumentClass, DocumentID, Subtype, EventTime, State, NextInterval, OriginalInterval, IsTimeFormat, Created)
		VALUES (adfGetCurrentUserID(), cls, TaskID, 'TD', At, 1, 0, 0, 1, NOW());
	END IF;
END;;
