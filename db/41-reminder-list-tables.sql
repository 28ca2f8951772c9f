-- The reminder types a user picks in the reminder window (ReminderWindow in Garrotro.Adf): Subtype as the reminders store it,
-- the class whose documents offer it (NULL: every class), and whether its time is picked as a date and time
-- (IsTimeFormat) or as an interval before the document's date; and the descriptions offered per type (and class).

CREATE TABLE ReminderType (
	Subtype VARCHAR(10) PRIMARY KEY,
	Class SMALLINT NULL,
	Name VARCHAR(100) NOT NULL,
	IsTimeFormat TINYINT(1) NOT NULL
);

CREATE TABLE ReminderDescription (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Subtype VARCHAR(10) NOT NULL,
	Class SMALLINT NULL,
	Description VARCHAR(255) NOT NULL
);
