DELIMITER ;;

-- The contacts a contact selector offers: employees (Adf.Employee), other people (Adf.Contact) and companies
-- (Adf.Company), with the name of their class, a person's company and whether a company is one of the own group.
CREATE PROCEDURE adfContactSelectorBrowse()
	SELECT p.ID, c.Class, p.State, p.FileAs, c.Name AS ClassName, p.CompanyID, CAST(0 AS INT) AS Own
	FROM Contact p JOIN Class c ON c.Code = IF(p.IsEmployee, 'Adf.Employee', 'Adf.Contact')
	UNION ALL
	SELECT o.ID, c.Class, o.State, o.FileAs, c.Name, NULL, CAST(o.Own AS INT) FROM Company o JOIN Class c ON c.Code = 'Adf.Company'
	ORDER BY FileAs;;
