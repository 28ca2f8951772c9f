-- The dashboard: announcements (document class Adf.Announcement; State 1 published, 2 archived; read marks in
-- DocumentRead), the users' presence (Status: UserPresenceStatus; LastSeen: the user's last list of colleagues) and
-- the contacts' birthdays the to-do list shows.

CREATE TABLE Announcement (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	FileAs VARCHAR(255) NOT NULL,
	Comments TEXT NULL,
	State INT NOT NULL DEFAULT 1,
	PublicationTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE UserPresence (
	UserID INT PRIMARY KEY,
	Status INT NOT NULL DEFAULT 1,
	LastSeen DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

ALTER TABLE Contact ADD Birthday DATE NULL;
