DELIMITER ;;

-- The employee (Contact) whose SQL login runs the session.
CREATE FUNCTION adfGetCurrentEmployeeID() RETURNS INT READS SQL DATA
	RETURN (SELECT c.ID FROM Contact c WHERE c.IsEmployee AND c.Login = SUBSTRING_INDEX(USER(), '@', 1) ORDER BY c.ID LIMIT 1);;
