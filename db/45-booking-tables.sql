-- Booking: tasks belong to projects; an employee joins a project as an assignment, takes a share of its tasks
-- (TaskAssignment) and works on them day by day (BusyEntry). The calendar's working minutes a day and weekday mask
-- are the parameters Pjm5.WorkTime and Pjm5.WorkingDays (bit n: DAYOFWEEK n + 1, Sunday bit 0); its exclusions
-- are days worked or not worked whatever their weekday.

ALTER TABLE Task ADD ProjectID INT NULL, ADD FromMsProject TINYINT(1) NOT NULL DEFAULT 0;

-- An employee's membership of a project (document class Pjm5.Assignment); FileAs, its name, is set by the triggers
-- of 80-booking-procedures.sql.
CREATE TABLE Assignment (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	ProjectID INT NOT NULL,
	EmployeeID INT NOT NULL,
	FileAs VARCHAR(255) NULL
);

-- Units: the share of the working day (1 = all of it); Work and RemainingOvertimeWork in minutes; State 0 active,
-- -1 inactive (its work is kept, no longer planned); MsAvailable: the resource is available in MS Project.
CREATE TABLE TaskAssignment (
	TaskID INT NOT NULL,
	AssignmentID INT NOT NULL,
	Units DECIMAL(9,4) NOT NULL DEFAULT 1,
	Work INT NOT NULL DEFAULT 0,
	State INT NOT NULL DEFAULT 0,
	MsAvailable TINYINT(1) NOT NULL DEFAULT 1,
	RemainingOvertimeWork INT NOT NULL DEFAULT 0,
	PRIMARY KEY (TaskID, AssignmentID)
);

-- Planned: the minutes of the day; Committed work is fixed (approved), planning leaves it.
CREATE TABLE BusyEntry (
	TaskID INT NOT NULL,
	AssignmentID INT NOT NULL,
	Date DATETIME NOT NULL,
	Planned INT NOT NULL,
	Committed TINYINT(1) NOT NULL DEFAULT 0,
	ActivityTypeID INT NULL,
	Color INT NULL,
	Subject VARCHAR(255) NULL,
	Overtime TINYINT(1) NOT NULL DEFAULT 0,
	PRIMARY KEY (TaskID, AssignmentID, Date)
);

-- A recurrent exclusion is stored in year 1753 and holds every year on its month and day.
CREATE TABLE CalendarExclusion (
	Date DATETIME PRIMARY KEY,
	NonWorkingTime TINYINT(1) NOT NULL DEFAULT 1,
	Recurrent TINYINT(1) NOT NULL DEFAULT 0,
	Description VARCHAR(255) NULL
);
