DELIMITER ;;

-- The exclusions of the calendar the settings form edits (CalendarSettings in Garrotro.ProjectMate.UI); a recurrent one is in the year 1753.
CREATE PROCEDURE pjm5CalendarCreate(IN Date DATETIME, IN NonWorkingTime BOOLEAN, IN Recurrent BOOLEAN, IN Description VARCHAR(255))
	INSERT INTO CalendarExclusion (Date, NonWorkingTime, Recurrent, Description) VALUES (Date, NonWorkingTime, Recurrent, Description);;

CREATE PROCEDURE pjm5CalendarUpdate(IN Date DATETIME, IN NonWorkingTime BOOLEAN, IN Recurrent BOOLEAN, IN Description VARCHAR(255))
	UPDATE CalendarExclusion e SET e.NonWorkingTime = NonWorkingTime, e.Recurrent = Recurrent, e.Description = Description
	WHERE e.Date = Date;;

CREATE PROCEDURE pjm5CalendarDelete(IN Date DATETIME)
	DELETE FROM CalendarExclusion WHERE CalendarExclusion.Date = Date;;

-- The languages of names and texts (combo list LanguageCode), each in use (State 1).
CREATE PROCEDURE pjm5LanguageCodeList()
	SELECT 'en' AS Code, 'English' AS Name, 1 AS State UNION ALL SELECT 'ru', 'Russian', 1;;
