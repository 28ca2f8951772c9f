DELIMITER ;;

-- The combo lists ReminderType and ReminderDescription of the reminder window.
CREATE PROCEDURE pjm7ReminderTypeList()
	SELECT t.Subtype, t.Class, t.Name, t.IsTimeFormat FROM ReminderType t ORDER BY t.Subtype;;

CREATE PROCEDURE pjm7ReminderDescriptionList()
	SELECT d.Subtype, d.Class, d.Description FROM ReminderDescription d ORDER BY d.ID;;
