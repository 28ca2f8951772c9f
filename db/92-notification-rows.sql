-- Notifications of a new installation: the ways, the template tokens, the subscription types of tasks (class 2) and
-- issues (class 5) with their general templates, and the reminder defaults of all users (an interval in minutes
-- before the event, or a time of day as minus the minutes since midnight: -540 is 9:00).

INSERT INTO NotificationWay (ID, FileAs) VALUES (1, 'Рабочий стол'), (2, 'Электронная почта');

INSERT INTO NotificationMessageToken (Code, TokenText, FileAs) VALUES
	('FileAs', '<Название>', 'Название документа'),
	('Number', '<Номер>', 'Номер документа'),
	('Count', '<Количество>', 'Количество событий');

INSERT INTO SubscriptionType (ID, DocumentClass, Operation, FileAs) VALUES
	(1, 2, 1, 'Новая задача'),
	(2, 2, 2, 'Изменение задачи'),
	(3, 5, 1, 'Новый инцидент'),
	(4, 5, 2, 'Изменение инцидента');

INSERT INTO NotificationMessageTemplate (SubscriptionTypeID, NotificationWayID, SimpleMessageTheme, SimpleMessageBody,
	AggregatedMessageTheme, AggregatedMessageBody)
SELECT t.ID, w.ID, CONCAT(t.FileAs, ' "<Название>"'), IF(w.ID = 2, CONCAT(t.FileAs, ': "<Название>".'), NULL),
	CONCAT(t.FileAs, ': <Количество>'), IF(w.ID = 2, CONCAT(t.FileAs, ': <Количество>.'), NULL)
FROM SubscriptionType t JOIN NotificationWay w ORDER BY t.ID, w.ID;

INSERT INTO ReminderSetting (UserID, Class, Subtype, InitialState, InitialInterval) VALUES
	(NULL, 0, 'UR', 1, -540),
	(NULL, 4, 'ES', 1, 15),
	(NULL, 5, 'ID', 1, 60),
	(NULL, 22, 'RD', 1, 60),
	(NULL, 2, 'TD', 1, -540),
	(NULL, 23, 'SD', 1, 60),
	(NULL, 24, 'VA', 0, -540),
	(NULL, 24, 'VP', 0, -540),
	(NULL, 25, 'MD', 0, -540),
	(NULL, 26, 'BC', 0, -540),
	(NULL, 27, 'CB', 0, -540);
