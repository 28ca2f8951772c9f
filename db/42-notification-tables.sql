-- Notifications (Garrotro.ProjectMate.Notification): the subscription types of document classes, the users' subscription rules, the message
-- templates per type and way (a project's own ones carry its DocumentClass/DocumentID), the events raised for the
-- users (db/82 raises them when a document is saved), and the lists of the ways and of the template tokens.

CREATE TABLE NotificationWay (
	ID INT PRIMARY KEY,
	FileAs VARCHAR(100) NOT NULL
);

-- Code: the field the token stands for (FileAs, Number, Count); TokenText: what a template holds in its place.
CREATE TABLE NotificationMessageToken (
	Code VARCHAR(32) PRIMARY KEY,
	TokenText VARCHAR(50) NOT NULL,
	FileAs VARCHAR(100) NOT NULL
);

-- Operation: 1 a document of the class is created, 2 it is changed.
CREATE TABLE SubscriptionType (
	ID INT PRIMARY KEY,
	DocumentClass SMALLINT NOT NULL,
	Operation TINYINT UNSIGNED NOT NULL,
	FileAs VARCHAR(255) NOT NULL,
	Aggregatable TINYINT(1) NOT NULL DEFAULT 1
);

-- UserID: the Trustee the rule belongs to. A rule without documents holds for all documents.
CREATE TABLE SubscriptionRule (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	UserID INT NOT NULL,
	FileAs VARCHAR(255) NOT NULL,
	State TINYINT(1) NOT NULL
);

CREATE TABLE SubscriptionRuleType (
	SubscriptionRuleID INT NOT NULL,
	SubscriptionTypeID INT NOT NULL,
	PRIMARY KEY (SubscriptionRuleID, SubscriptionTypeID)
);

CREATE TABLE SubscriptionRuleDocument (
	SubscriptionRuleID INT NOT NULL,
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	PRIMARY KEY (SubscriptionRuleID, DocumentClass, DocumentID)
);

CREATE TABLE SubscriptionRuleWay (
	SubscriptionRuleID INT NOT NULL,
	NotificationWayID INT NOT NULL,
	RecurrencePatternID INT NULL,
	PRIMARY KEY (SubscriptionRuleID, NotificationWayID)
);

CREATE TABLE NotificationMessageTemplate (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	SubscriptionTypeID INT NOT NULL,
	NotificationWayID INT NOT NULL,
	DocumentClass SMALLINT NULL,
	DocumentID INT NULL,
	SimpleMessageTheme VARCHAR(255) NULL,
	SimpleMessageBody TEXT NULL,
	AggregatedMessageTheme VARCHAR(255) NULL,
	AggregatedMessageBody TEXT NULL
);

-- A desktop event of a user's subscription: the document, its container (the project of an issue), its name and
-- number when the event was raised.
CREATE TABLE SubscriptionEvent (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	UserID INT NOT NULL,
	SubscriptionTypeID INT NOT NULL,
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	ContainerClass SMALLINT NULL,
	ContainerID INT NULL,
	DocumentFileAs VARCHAR(1024) NULL,
	DocumentNumber VARCHAR(50) NULL,
	Created DATETIME NOT NULL,
	Alerted TINYINT(1) NOT NULL DEFAULT 0,
	Dismissed TINYINT(1) NOT NULL DEFAULT 0,
	KEY (UserID, Dismissed)
);
