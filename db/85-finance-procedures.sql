DELIMITER ;;

-- Finance documents (Garrotro.ProjectMate.UI). Values computed here go back typed as the screens read them: pjm5Bit (bit), pjm5Int
-- (int),
-- CAST(... AS DECIMAL(19,4)) (money).

CREATE FUNCTION pjm5Bit(Value INT) RETURNS TINYINT(1) DETERMINISTIC
	RETURN IFNULL(Value, 0) <> 0;;

CREATE FUNCTION pjm5Int(Value BIGINT) RETURNS INT DETERMINISTIC
	RETURN Value;;

CREATE FUNCTION pjm5ClassGuid(Code VARCHAR(100)) RETURNS CHAR(36) READS SQL DATA
	RETURN (SELECT c.Guid FROM Class c WHERE c.Code = Code);;

CREATE FUNCTION pjm5ClassOf(Code VARCHAR(100)) RETURNS SMALLINT READS SQL DATA
	RETURN (SELECT c.Class FROM Class c WHERE c.Code = Code);;

-- The VAT rate of a project: its rate when it applies VAT, else 0.
CREATE FUNCTION pjm5ProjectVATRate(ProjectID INT) RETURNS DECIMAL(9,4) READS SQL DATA
	RETURN IFNULL((SELECT IF(p.ApplyVAT, p.VATRate, 0) FROM Project p WHERE p.ID = ProjectID), 0);;

-- Units of ToCode for one unit of FromCode on Date: the latest rate published up to then, directly, the other way round
-- or through a third currency both are quoted in; NULL when there is none.
CREATE FUNCTION pjm5CurrencyRate(FromCode CHAR(3), ToCode CHAR(3), `Date` DATETIME) RETURNS DECIMAL(38,10) READS SQL DATA
BEGIN
	DECLARE r DECIMAL(38,10);
	IF FromCode = ToCode THEN
		RETURN 1;
	END IF;
	SET r = (SELECT c.Rate FROM CurrencyRate c WHERE c.CurrencyCode = FromCode AND c.BaseCurrencyCode = ToCode AND c.Date <= `Date`
		ORDER BY c.Date DESC LIMIT 1);
	IF r IS NULL THEN
		SET r = (SELECT 1 / c.Rate FROM CurrencyRate c WHERE c.CurrencyCode = ToCode AND c.BaseCurrencyCode = FromCode
			AND c.Date <= `Date` AND c.Rate <> 0 ORDER BY c.Date DESC LIMIT 1);
	END IF;
	IF r IS NULL THEN
		SET r = (SELECT a.Rate / b.Rate FROM CurrencyRate a JOIN CurrencyRate b ON b.BaseCurrencyCode = a.BaseCurrencyCode
			WHERE a.CurrencyCode = FromCode AND b.CurrencyCode = ToCode AND a.Date <= `Date` AND b.Date <= `Date` AND b.Rate <> 0
			ORDER BY a.Date DESC, b.Date DESC LIMIT 1);
	END IF;
	RETURN r;
END;;

CREATE PROCEDURE adfCurrencyRateGet(IN FromCode CHAR(3), IN ToCode CHAR(3), IN `Date` DATETIME)
	SELECT CAST(pjm5CurrencyRate(FromCode, ToCode, `Date`) AS DECIMAL(19,6)) AS Rate;;

-- Locked finance periods: a document of the supplier dated up to the locked date cannot change.
CREATE FUNCTION pjm6IsFinancePeriodLocked(SupplierID INT, `Date` DATETIME) RETURNS TINYINT(1) READS SQL DATA
	RETURN EXISTS (SELECT 1 FROM FinancePeriodLock l WHERE l.SupplierID = SupplierID AND DATE(`Date`) <= DATE(l.EndDate)
		AND (l.StartDate IS NULL OR DATE(`Date`) >= DATE(l.StartDate)));;

CREATE PROCEDURE pjm6CheckFinancePeriod(IN SupplierID INT, IN `Date` DATETIME)
BEGIN
	IF pjm6IsFinancePeriodLocked(SupplierID, `Date`) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The finance period of the document is locked.';
	END IF;
END;;

-- Locks (Locked 1) or unlocks the supplier's finance period.
CREATE PROCEDURE pjm6LockFinancePeriod(IN SupplierID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN Locked TINYINT(1))
BEGIN
	IF Locked THEN
		INSERT INTO FinancePeriodLock (SupplierID, StartDate, EndDate) VALUES (SupplierID, StartDate, EndDate)
			ON DUPLICATE KEY UPDATE StartDate = VALUES(StartDate), EndDate = VALUES(EndDate);
	ELSE
		DELETE FROM FinancePeriodLock WHERE FinancePeriodLock.SupplierID = SupplierID;
	END IF;
END;;

-- The default bank account of a company in its project's currency (the first when there are several).
CREATE FUNCTION fnPjm6GetDefaultBankAccount(CompanyID INT) RETURNS INT READS SQL DATA
	RETURN (SELECT b.ID FROM BankAccount b WHERE b.CompanyID = CompanyID ORDER BY b.ID LIMIT 1);;

-- The contacts of a document and their update from the list's XML (List/Item ID, Class).
CREATE PROCEDURE adfDocumentContactBrowse(IN DocumentID INT, IN DocumentClass SMALLINT)
	SELECT d.ContactID AS ID, d.ContactClass AS Class, IFNULL(p.State, 1) AS State, IFNULL(p.FileAs, o.FileAs) AS FileAs
	FROM DocumentContact d LEFT JOIN Contact p ON d.ContactClass IN (1, 27) AND p.ID = d.ContactID
		LEFT JOIN Company o ON d.ContactClass = pjm5ClassOf('Adf.Company') AND o.ID = d.ContactID
	WHERE d.DocumentID = DocumentID AND d.DocumentClass = DocumentClass;;

CREATE PROCEDURE adfDocumentContactUpdate(IN DocumentID INT, IN DocumentClass SMALLINT, IN `Xml` LONGTEXT)
BEGIN
	DECLARE i INT DEFAULT 1;
	DELETE FROM DocumentContact WHERE DocumentContact.DocumentID = DocumentID AND DocumentContact.DocumentClass = DocumentClass;
	WHILE i <= ExtractValue(`Xml`, 'count(/List/Item)') DO
		INSERT IGNORE INTO DocumentContact (DocumentClass, DocumentID, ContactClass, ContactID)
			VALUES (DocumentClass, DocumentID, ExtractValue(`Xml`, CONCAT('/List/Item[', i, ']/Class')),
				ExtractValue(`Xml`, CONCAT('/List/Item[', i, ']/ID')));
		SET i = i + 1;
	END WHILE;
END;;


CREATE PROCEDURE pjm7ProjectGetInfoForServiceSelectorDialog(IN ID INT)
	SELECT p.ID, p.FileAs, p.CurrencyCode, p.ApplyVAT, p.RatesWithVAT, pjm5ProjectVATRate(p.ID) AS VATRate
	FROM Project p WHERE p.ID = ID;;

-- Projects offered for a calculation: the active ones with a contract currency.
CREATE PROCEDURE pjm7ProjectBrowseSelectorDialogForCalculation(IN EmployeeID INT)
	SELECT p.ID, pjm5ClassOf('Pjm5.Project') AS Class, p.State, p.FileAs, p.Code AS Number, c.FileAs AS Customer, p.CurrencyCode
	FROM Project p LEFT JOIN Company c ON c.ID = p.CustomerCompanyID
	WHERE p.State = 2 AND p.CurrencyCode IS NOT NULL ORDER BY p.FileAs;;



-- Employees assigned to the project (all employees without a project), for the employee of a service request.
CREATE PROCEDURE pjm5JournalEmployeeBrowse(IN ProjectID INT)
	SELECT e.ID, pjm5ClassOf('Adf.Employee') AS Class, e.State, e.FileAs FROM Contact e
	WHERE e.IsEmployee AND (ProjectID IS NULL OR EXISTS (SELECT 1 FROM Assignment a WHERE a.ProjectID = ProjectID AND a.EmployeeID = e.ID))
	ORDER BY e.FileAs;;

CREATE PROCEDURE pjm5TaskBrowseSelectorDialog(IN ProjectID INT, IN State INT)
	SELECT t.ID, pjm5ClassOf('Pjm5.Task') AS Class, t.State, t.FileAs, p.FileAs AS ProjectName FROM Task t LEFT JOIN Project p ON p.ID = t.ProjectID
	WHERE (ProjectID IS NULL OR t.ProjectID = ProjectID) AND (State IS NULL OR t.State = State) ORDER BY t.FileAs;;

CREATE PROCEDURE pjm5ServiceBrowseSelectorDialog(IN ProjectID INT)
	SELECT s.ID, pjm5ClassOf('Pjm5.Service') AS Class, s.State, s.FileAs, s.Code FROM Service s
	WHERE s.State = 1 AND (ProjectID IS NULL OR EXISTS (SELECT 1 FROM ServiceAssignment a WHERE a.ProjectID = ProjectID AND a.ServiceID = s.ID))
	ORDER BY s.FileAs;;

-- The price of an hour of an employee's time on a project: the time entry's own, the service's in the project
-- currency, else the employee's assignment rate.
CREATE FUNCTION pjm5TimeEntryPrice(TimeEntryID INT) RETURNS DECIMAL(19,4) READS SQL DATA
	RETURN (SELECT COALESCE(t.Price,
		(SELECT sp.Price FROM ServicePrice sp JOIN Project p ON p.ID = t.ProjectID WHERE sp.ServiceID = t.ServiceID AND sp.CurrencyCode = p.CurrencyCode LIMIT 1),
		(SELECT a.StandardRate FROM Assignment a WHERE a.ProjectID = t.ProjectID AND a.EmployeeID = t.EmployeeID LIMIT 1), 0)
	FROM TimeEntry t WHERE t.ID = TimeEntryID);;

-- The entries of a kind (time entries, expenses, phone calls, service requests; approved calculations for an invoice
-- or a statement) of the project in the period, not yet in a calculation (a calculation: not yet in another invoice or
-- statement than this one, DocumentID), priced in the project's currency.
CREATE PROCEDURE pjm5DocumentLinesSelect(IN ProjectID INT, IN DocumentClass SMALLINT, IN PeriodStart DATETIME, IN PeriodEnd DATETIME,
	IN Employee INT, IN Category VARCHAR(255), IN CurrencyCode CHAR(3), IN Class SMALLINT, IN SentToApprove TINYINT(1), IN Task INT,
	IN Service INT, IN Contact INT, IN ContactClass SMALLINT, IN Flag INT, IN UseVariousCurrency TINYINT(1),
	IN IncludingRecordsOfSubprojects TINYINT(1), IN ParentDocumentClass SMALLINT, IN JobID INT, IN JobClass SMALLINT, IN DocumentID INT)
BEGIN
	DECLARE rate DECIMAL(9,4) DEFAULT pjm5ProjectVATRate(ProjectID);
	DECLARE endDay DATETIME DEFAULT DATE_ADD(DATE(PeriodEnd), INTERVAL 1 DAY);
	IF DocumentClass = pjm5ClassOf('Pjm5.Calculation') THEN
		SELECT pjm5Bit(0) AS Selected, c.State, DocumentClass AS Class, c.ID, c.Date, c.Number, c.FileAs, c.FileAs AS Description,
			cls.Name AS CalculationType, p.Code AS ProjectCode, c.CurrencyCode,
			CAST(SUM(l.Amount * l.Price) AS DECIMAL(19,4)) AS Total,
			CAST(SUM(l.Amount * l.Price) * (1 + IFNULL(c.VATRate, rate)) AS DECIMAL(19,4)) AS TotalWithVAT,
			CAST(SUM(l.Amount * l.PricePC) AS DECIMAL(19,4)) AS TotalSumProjectCurrency
		FROM Calculation c JOIN Project p ON p.ID = c.ProjectID LEFT JOIN Class cls ON cls.Class = c.DocumentClass
			LEFT JOIN CalculationLine l ON l.CalculationID = c.ID
		WHERE c.ProjectID = ProjectID AND c.State = 2 AND c.Date >= DATE(PeriodStart) AND c.Date < endDay
			AND NOT EXISTS (SELECT 1 FROM FinanceLine f WHERE f.DocumentClass = DocumentClass AND f.DocumentID = c.ID
				AND f.OwnerClass = ParentDocumentClass AND f.OwnerID <> IFNULL(DocumentID, 0))
		GROUP BY c.ID ORDER BY c.Date;
	ELSEIF DocumentClass = pjm5ClassOf('Pjm5.TimeEntry') THEN
		SELECT pjm5Bit(0) AS Selected, t.State, DocumentClass AS Class, t.ID, t.StartTime AS `Date`, t.EmployeeID, e.FileAs AS Employee,
			t.FileAs AS Description, v.Amount, v.Price, CAST(v.Price * (1 + rate) AS DECIMAL(19,4)) AS PriceWithVAT,
			CAST(v.Amount * v.Price AS DECIMAL(19,4)) AS `Sum`, pjm5Bit(0) AS VATIsIncluded,
			CAST(v.Amount * v.Price * rate AS DECIMAL(19,4)) AS VAT, CAST(v.Amount * v.Price AS DECIMAL(19,4)) AS SumWithoutVAT,
			CAST(v.Amount * v.Price * (1 + rate) AS DECIMAL(19,4)) AS SumWithVAT, p.Code AS ProjectCode, t.FileAs, p.CurrencyCode
		FROM TimeEntry t JOIN Project p ON p.ID = t.ProjectID LEFT JOIN Contact e ON e.ID = t.EmployeeID
			JOIN (SELECT x.ID, CAST(TIMESTAMPDIFF(MINUTE, x.StartTime, x.EndTime) / 60 AS DECIMAL(19,4)) AS Amount,
				pjm5TimeEntryPrice(x.ID) AS Price FROM TimeEntry x) v ON v.ID = t.ID
		WHERE (t.ProjectID = ProjectID OR (IncludingRecordsOfSubprojects AND p.ParentProjectID = ProjectID))
			AND t.Billable AND t.StartTime >= DATE(PeriodStart) AND t.StartTime < endDay
			AND (Employee IS NULL OR t.EmployeeID = Employee) AND (NOT SentToApprove OR t.SentToApprove)
			AND (Task IS NULL OR (t.DocumentClass = pjm5ClassOf('Pjm5.Task') AND t.DocumentID = Task))
			AND (Service IS NULL OR t.ServiceID = Service) AND (Contact IS NULL OR t.ContactID = Contact)
			AND (JobID IS NULL OR (t.DocumentClass = JobClass AND t.DocumentID = JobID))
			AND (Category IS NULL OR t.Categories LIKE Category) AND (Flag IS NULL OR t.Flag = Flag)
			AND NOT EXISTS (SELECT 1 FROM CalculationLine l WHERE l.DocumentClass = DocumentClass AND l.DocumentID = t.ID)
		ORDER BY t.StartTime;
	ELSEIF DocumentClass IN (pjm5ClassOf('Pjm5.Expense'), pjm5ClassOf('Pjm5.PhoneCall')) THEN
		SELECT pjm5Bit(0) AS Selected, x.State, DocumentClass AS Class, x.ID, x.Date, x.EmployeeID, e.FileAs AS Employee,
			x.FileAs AS Description, x.Amount, x.Price, CAST(IF(x.VATIsIncluded, x.Price, x.Price * (1 + rate)) AS DECIMAL(19,4)) AS PriceWithVAT,
			CAST(x.Amount * x.Price AS DECIMAL(19,4)) AS `Sum`, x.VATIsIncluded,
			CAST(IF(x.VATIsIncluded, x.Amount * x.Price * rate / (1 + rate), x.Amount * x.Price * rate) AS DECIMAL(19,4)) AS VAT,
			CAST(IF(x.VATIsIncluded, x.Amount * x.Price / (1 + rate), x.Amount * x.Price) AS DECIMAL(19,4)) AS SumWithoutVAT,
			CAST(IF(x.VATIsIncluded, x.Amount * x.Price, x.Amount * x.Price * (1 + rate)) AS DECIMAL(19,4)) AS SumWithVAT,
			p.Code AS ProjectCode, x.FileAs, IFNULL(x.CurrencyCode, p.CurrencyCode) AS CurrencyCode
		FROM Expense x JOIN Project p ON p.ID = x.ProjectID LEFT JOIN Contact e ON e.ID = x.EmployeeID
		WHERE (x.ProjectID = ProjectID OR (IncludingRecordsOfSubprojects AND p.ParentProjectID = ProjectID))
			AND x.PhoneCall = (DocumentClass = pjm5ClassOf('Pjm5.PhoneCall')) AND x.Billable
			AND x.Date >= DATE(PeriodStart) AND x.Date < endDay AND (Employee IS NULL OR x.EmployeeID = Employee)
			AND (UseVariousCurrency OR CurrencyCode IS NULL OR IFNULL(x.CurrencyCode, p.CurrencyCode) = CurrencyCode)
			AND NOT EXISTS (SELECT 1 FROM CalculationLine l WHERE l.DocumentClass = DocumentClass AND l.DocumentID = x.ID)
		ORDER BY x.Date;
	ELSE
		SELECT pjm5Bit(0) AS Selected, r.State, DocumentClass AS Class, r.ID, r.Date, r.EmployeeID, e.FileAs AS Employee,
			r.FileAs AS Description, CAST(1 AS DECIMAL(19,4)) AS Amount, v.Total AS Price,
			CAST(v.Total * (1 + rate) AS DECIMAL(19,4)) AS PriceWithVAT, v.Total AS `Sum`, pjm5Bit(0) AS VATIsIncluded,
			CAST(v.Total * rate AS DECIMAL(19,4)) AS VAT, v.Total AS SumWithoutVAT, CAST(v.Total * (1 + rate) AS DECIMAL(19,4)) AS SumWithVAT,
			p.Code AS ProjectCode, r.FileAs, p.CurrencyCode
		FROM ServiceRequest r JOIN Project p ON p.ID = r.ProjectID LEFT JOIN Contact e ON e.ID = r.EmployeeID
			JOIN (SELECT s.ServiceRequestID, CAST(SUM(s.FactAmount * s.Price) AS DECIMAL(19,4)) AS Total FROM ServiceRequestLine s
				GROUP BY s.ServiceRequestID) v ON v.ServiceRequestID = r.ID
		WHERE r.ProjectID = ProjectID AND r.FinanceEnable AND r.Date >= DATE(PeriodStart) AND r.Date < endDay
			AND NOT EXISTS (SELECT 1 FROM CalculationLine l WHERE l.DocumentClass = DocumentClass AND l.DocumentID = r.ID)
		ORDER BY r.Date;
	END IF;
END;;

-- The entries of the kind in the period that a calculation leaves out: Flag 2 not billable (Count, Time in hours).
CREATE PROCEDURE pjm7CalculationLinesNotIncludedRecords(IN ProjectID INT, IN DocumentClass SMALLINT, IN PeriodStart DATETIME,
	IN PeriodEnd DATETIME, IN IncludingRecordsOfSubprojects TINYINT(1))
	SELECT pjm5Int(2) AS Flag, pjm5Int(COUNT(*)) AS `Count`, CAST(IFNULL(SUM(e.Hours), 0) AS DECIMAL(19,4)) AS `Time` FROM (
		SELECT t.ProjectID, t.StartTime AS `Date`, pjm5ClassOf('Pjm5.TimeEntry') AS Kind, TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime) / 60 AS Hours
		FROM TimeEntry t WHERE NOT t.Billable
		UNION ALL SELECT x.ProjectID, x.Date, IF(x.PhoneCall, pjm5ClassOf('Pjm5.PhoneCall'), pjm5ClassOf('Pjm5.Expense')), 0
		FROM Expense x WHERE NOT x.Billable) e
	JOIN Project p ON p.ID = e.ProjectID
	WHERE e.Kind = DocumentClass AND (e.ProjectID = ProjectID OR (IncludingRecordsOfSubprojects AND p.ParentProjectID = ProjectID))
		AND e.Date >= DATE(PeriodStart) AND e.Date < DATE_ADD(DATE(PeriodEnd), INTERVAL 1 DAY)
	HAVING COUNT(*) > 0;;

-- Calculations. A line's sum is Amount * Price; with rates that include VAT (the line's or the calculation's) the VAT
-- is inside it, else added at the rate (the calculation's, else the project's).
CREATE PROCEDURE pjm5CalculationLinesGet(IN ID INT)
	SELECT l.ID, cd.State, l.DocumentClass, l.DocumentID, l.Date, l.EmployeeID, e.FileAs AS Employee, l.Description, l.Amount,
		l.Price, CAST(IF(l.VATIsIncluded OR c.RatesWithVAT, l.Price, l.Price * (1 + v.Rate)) AS DECIMAL(19,4)) AS PriceWithVAT,
		CAST(l.Amount * l.Price AS DECIMAL(19,4)) AS `Sum`, l.VATIsIncluded,
		CAST(IF(l.VATIsIncluded OR c.RatesWithVAT, l.Amount * l.Price * v.Rate / (1 + v.Rate), l.Amount * l.Price * v.Rate) AS DECIMAL(19,4)) AS VAT,
		CAST(IF(l.VATIsIncluded OR c.RatesWithVAT, l.Amount * l.Price / (1 + v.Rate), l.Amount * l.Price) AS DECIMAL(19,4)) AS SumWithoutVAT,
		CAST(IF(l.VATIsIncluded OR c.RatesWithVAT, l.Amount * l.Price, l.Amount * l.Price * (1 + v.Rate)) AS DECIMAL(19,4)) AS SumWithVAT,
		p.Code AS ProjectCode, l.DocumentClass AS Class, p.Code AS ProjectNumber, l.CalculationID, l.PricePC, CAST(l.Amount * l.PricePC AS DECIMAL(19,4)) AS SumPC,
		CAST(CEILING(l.Amount * 4) / 4 AS DECIMAL(19,4)) AS RoundedDurationHour, c.Number, p.ProjectLanguageCode, k.Guid
	FROM CalculationLine l JOIN Calculation c ON c.ID = l.CalculationID LEFT JOIN Project p ON p.ID = c.ProjectID
		JOIN Class k ON k.Class = l.DocumentClass
		LEFT JOIN Contact e ON e.ID = l.EmployeeID
		LEFT JOIN (SELECT t.ID, t.State FROM TimeEntry t) cd ON l.DocumentClass = pjm5ClassOf('Pjm5.TimeEntry') AND cd.ID = l.DocumentID
		JOIN (SELECT x.ID, IFNULL(x.VATRate, pjm5ProjectVATRate(x.ProjectID)) AS Rate FROM Calculation x) v ON v.ID = c.ID
	WHERE l.CalculationID = ID ORDER BY l.Date, l.ID;;

-- The total of a calculation's cost after its discount (DiscountType 0 none, 1 discount, 2 mark-up, 3 cap, 4 fixed).
CREATE FUNCTION pjm5CalculationDiscounted(Cost DECIMAL(38,10), DiscountType INT, Discount DECIMAL(19,4)) RETURNS DECIMAL(19,4) DETERMINISTIC
	RETURN CASE DiscountType WHEN 1 THEN GREATEST(Cost - Discount, 0) WHEN 2 THEN Cost + Discount WHEN 3 THEN LEAST(Cost, Discount)
		WHEN 4 THEN Discount ELSE Cost END;;

-- A calculation, its totals (before the discount; after it, less the advance: Total, VAT, TotalWithVAT and the same in
-- the project's currency) and its lines.
CREATE PROCEDURE pjm5CalculationGet(IN ID INT)
BEGIN
	SELECT h.*, CAST(h.TotalNet AS DECIMAL(19,4)) AS Total, CAST(h.TotalGross - h.TotalNet AS DECIMAL(19,4)) AS VAT,
		CAST(h.TotalGross AS DECIMAL(19,4)) AS TotalWithVAT, CAST(h.TotalNetPC AS DECIMAL(19,4)) AS TotalPC,
		CAST(h.TotalGrossPC - h.TotalNetPC AS DECIMAL(19,4)) AS VATPC, CAST(h.TotalGrossPC AS DECIMAL(19,4)) AS TotalWithVATPC
	FROM (SELECT g.*,
			CAST(IF(g.RatesWithVAT, (pjm5CalculationDiscounted(g.TotalWithVATWithoutDiscount - g.AdvanceValue, g.DiscountType, g.DiscountTotal) + g.AdvanceValue) / (1 + g.Rate),
				pjm5CalculationDiscounted(g.TotalWithoutDiscount - (g.AdvanceValue - g.AdvanceVAT), g.DiscountType, g.DiscountTotal) + g.AdvanceValue - g.AdvanceVAT) AS DECIMAL(19,4)) AS TotalNet,
			CAST(IF(g.RatesWithVAT, pjm5CalculationDiscounted(g.TotalWithVATWithoutDiscount - g.AdvanceValue, g.DiscountType, g.DiscountTotal) + g.AdvanceValue,
				(pjm5CalculationDiscounted(g.TotalWithoutDiscount - (g.AdvanceValue - g.AdvanceVAT), g.DiscountType, g.DiscountTotal) + g.AdvanceValue - g.AdvanceVAT) * (1 + g.Rate)) AS DECIMAL(19,4)) AS TotalGross,
			CAST(IF(g.RatesWithVAT, (pjm5CalculationDiscounted(g.TotalWithVATWithoutDiscountPC - g.AdvanceValue, g.DiscountType, g.DiscountTotalPC) + g.AdvanceValue) / (1 + g.Rate),
				pjm5CalculationDiscounted(g.TotalWithoutDiscountPC - (g.AdvanceValue - g.AdvanceVAT), g.DiscountType, g.DiscountTotalPC) + g.AdvanceValue - g.AdvanceVAT) AS DECIMAL(19,4)) AS TotalNetPC,
			CAST(IF(g.RatesWithVAT, pjm5CalculationDiscounted(g.TotalWithVATWithoutDiscountPC - g.AdvanceValue, g.DiscountType, g.DiscountTotalPC) + g.AdvanceValue,
				(pjm5CalculationDiscounted(g.TotalWithoutDiscountPC - (g.AdvanceValue - g.AdvanceVAT), g.DiscountType, g.DiscountTotalPC) + g.AdvanceValue - g.AdvanceVAT) * (1 + g.Rate)) AS DECIMAL(19,4)) AS TotalGrossPC
		FROM (SELECT c.ID, pjm5ClassGuid('Pjm5.Calculation') AS Guid, pjm5ClassOf('Pjm5.Calculation') AS Class, c.State, c.Flag, c.Number,
				c.Date, c.FileAs, c.Description, c.Comments, c.ProjectID, c.SupplierCompanyID, c.CustomerCompanyID, c.CurrencyCode,
				c.CurrencyRate, c.BaseCurrencyRate, c.DocumentClass, c.PeriodStart, c.PeriodEnd, c.ServiceTypeID, c.RatesWithVAT,
				c.RatesWithVAT AS VATIsIncluded, IFNULL(c.VATRate, pjm5ProjectVATRate(c.ProjectID)) AS VATRate, c.EditedInProjectCurrency, c.Scale, c.DiscountType, c.DiscountView,
				c.DiscountTotal, c.DiscountTotalPC, c.DiscountPercent, c.AdvanceFlag, c.AdvanceValue, c.AdvanceVAT,
				COALESCE(p.CurrencyCode, c.CurrencyCode, '') AS ProjectCurrencyCode, pjm5Bit(p.ApplyVAT) AS ProjectApplyVAT,
				pjm5Bit(p.RatesWithVAT) AS ProjectRatesWithVAT, IFNULL(c.VATRate, pjm5ProjectVATRate(c.ProjectID)) AS Rate,
				CAST(IFNULL(t.Net, 0) AS DECIMAL(19,4)) AS TotalWithoutDiscount, CAST(IFNULL(t.Gross, 0) AS DECIMAL(19,4)) AS TotalWithVATWithoutDiscount,
				CAST(IFNULL(t.NetPC, 0) AS DECIMAL(19,4)) AS TotalWithoutDiscountPC,
				CAST(IFNULL(t.GrossPC, 0) AS DECIMAL(19,4)) AS TotalWithVATWithoutDiscountPC,
				pjm5Bit(EXISTS (SELECT 1 FROM FinanceLine f JOIN Invoice i ON i.ID = f.OwnerID WHERE f.OwnerClass = pjm5ClassOf('Pjm5.Invoice')
					AND f.DocumentClass = pjm5ClassOf('Pjm5.Calculation') AND f.DocumentID = c.ID AND i.State >= 2)) AS InvoiceApproved,
				pjm5Bit(EXISTS (SELECT 1 FROM FinanceLine f JOIN Statement s ON s.ID = f.OwnerID WHERE f.OwnerClass = pjm5ClassOf('Pjm5.Statement')
					AND f.DocumentClass = pjm5ClassOf('Pjm5.Calculation') AND f.DocumentID = c.ID AND s.State >= 2)) AS StatementApproved
			FROM Calculation c LEFT JOIN Project p ON p.ID = c.ProjectID
				LEFT JOIN (SELECT l.CalculationID,
						SUM(IF(l.VATIsIncluded OR x.RatesWithVAT, l.Amount * l.Price / (1 + IFNULL(x.VATRate, pjm5ProjectVATRate(x.ProjectID))), l.Amount * l.Price)) AS Net,
						SUM(IF(l.VATIsIncluded OR x.RatesWithVAT, l.Amount * l.Price, l.Amount * l.Price * (1 + IFNULL(x.VATRate, pjm5ProjectVATRate(x.ProjectID))))) AS Gross,
						SUM(IF(l.VATIsIncluded OR x.RatesWithVAT, l.Amount * l.PricePC / (1 + IFNULL(x.VATRate, pjm5ProjectVATRate(x.ProjectID))), l.Amount * l.PricePC)) AS NetPC,
						SUM(IF(l.VATIsIncluded OR x.RatesWithVAT, l.Amount * l.PricePC, l.Amount * l.PricePC * (1 + IFNULL(x.VATRate, pjm5ProjectVATRate(x.ProjectID))))) AS GrossPC
					FROM CalculationLine l JOIN Calculation x ON x.ID = l.CalculationID GROUP BY l.CalculationID) t ON t.CalculationID = c.ID
			WHERE c.ID = ID) g) h;
	CALL pjm5CalculationLinesGet(ID);
END;;

CREATE PROCEDURE pjm5CalculationCreate(IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255), IN Description TEXT, IN Comments TEXT,
	IN ProjectID INT, IN SupplierCompanyID INT, IN CustomerCompanyID INT, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4),
	IN BaseCurrencyRate DECIMAL(19,4), IN DocumentClass SMALLINT, IN PeriodStart DATETIME, IN PeriodEnd DATETIME, IN ServiceTypeID INT,
	IN RatesWithVAT TINYINT(1), IN VATRate DECIMAL(9,4), IN EditedInProjectCurrency TINYINT(1), IN DiscountType INT, IN DiscountView TINYINT(1),
	IN DiscountTotal DECIMAL(19,4), IN DiscountTotalPC DECIMAL(19,4), IN DiscountPercent DECIMAL(9,4), IN AdvanceFlag TINYINT(1), IN Flag INT)
BEGIN
	CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
	INSERT INTO Calculation (Number, Date, FileAs, Description, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode,
		CurrencyRate, BaseCurrencyRate, DocumentClass, PeriodStart, PeriodEnd, ServiceTypeID, RatesWithVAT, VATRate, EditedInProjectCurrency,
		DiscountType, DiscountView, DiscountTotal, DiscountTotalPC, DiscountPercent, AdvanceFlag, Flag)
	VALUES (Number, IFNULL(`Date`, CURRENT_DATE), FileAs, Description, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode,
		CurrencyRate, BaseCurrencyRate, DocumentClass, PeriodStart, PeriodEnd, ServiceTypeID, IFNULL(RatesWithVAT, 0), VATRate,
		IFNULL(EditedInProjectCurrency, 0), IFNULL(DiscountType, 0), IFNULL(DiscountView, 0), IFNULL(DiscountTotal, 0), IFNULL(DiscountTotalPC, 0),
		IFNULL(DiscountPercent, 0), IFNULL(AdvanceFlag, 0), IFNULL(Flag, 0));
	CALL pjm5CalculationGet(LAST_INSERT_ID());
END;;

CREATE PROCEDURE pjm5CalculationUpdate(IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255), IN Description TEXT,
	IN Comments TEXT, IN ProjectID INT, IN SupplierCompanyID INT, IN CustomerCompanyID INT, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4),
	IN BaseCurrencyRate DECIMAL(19,4), IN DocumentClass SMALLINT, IN PeriodStart DATETIME, IN PeriodEnd DATETIME, IN ServiceTypeID INT,
	IN RatesWithVAT TINYINT(1), IN VATRate DECIMAL(9,4), IN EditedInProjectCurrency TINYINT(1), IN DiscountType INT, IN DiscountView TINYINT(1),
	IN DiscountTotal DECIMAL(19,4), IN DiscountTotalPC DECIMAL(19,4), IN DiscountPercent DECIMAL(9,4), IN AdvanceFlag TINYINT(1), IN Flag INT)
BEGIN
	DECLARE oldSupplier INT;
	DECLARE oldDate DATETIME;
	SELECT c.SupplierCompanyID, c.Date INTO oldSupplier, oldDate FROM Calculation c WHERE c.ID = ID;
	CALL pjm6CheckFinancePeriod(oldSupplier, oldDate);
	CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
	UPDATE Calculation c SET c.Number = Number, c.Date = `Date`, c.FileAs = FileAs, c.Description = Description, c.Comments = Comments,
		c.ProjectID = ProjectID, c.SupplierCompanyID = SupplierCompanyID, c.CustomerCompanyID = CustomerCompanyID, c.CurrencyCode = CurrencyCode,
		c.CurrencyRate = CurrencyRate, c.BaseCurrencyRate = BaseCurrencyRate, c.DocumentClass = DocumentClass, c.PeriodStart = PeriodStart,
		c.PeriodEnd = PeriodEnd, c.ServiceTypeID = ServiceTypeID, c.RatesWithVAT = IFNULL(RatesWithVAT, 0), c.VATRate = VATRate,
		c.EditedInProjectCurrency = IFNULL(EditedInProjectCurrency, 0), c.DiscountType = IFNULL(DiscountType, 0),
		c.DiscountView = IFNULL(DiscountView, 0), c.DiscountTotal = IFNULL(DiscountTotal, 0), c.DiscountTotalPC = IFNULL(DiscountTotalPC, 0),
		c.DiscountPercent = IFNULL(DiscountPercent, 0), c.AdvanceFlag = IFNULL(AdvanceFlag, 0), c.Flag = IFNULL(Flag, 0)
	WHERE c.ID = ID;
	CALL pjm5CalculationGet(ID);
END;;

CREATE PROCEDURE pjm5CalculationDelete(IN ID INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT c.SupplierCompanyID, c.Date INTO supplier, d FROM Calculation c WHERE c.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	DELETE FROM CalculationLine WHERE CalculationLine.CalculationID = ID;
	DELETE FROM Calculation WHERE Calculation.ID = ID;
END;;

CREATE PROCEDURE pjm5CalculationBrowse()
	SELECT c.ID, pjm5ClassGuid('Pjm5.Calculation') AS Guid, pjm5ClassOf('Pjm5.Calculation') AS Class, c.State, c.Flag, c.Number, c.Date, c.FileAs, p.FileAs AS Project,
		cls.Name AS CalculationType, c.PeriodStart, c.PeriodEnd, c.CurrencyCode
	FROM Calculation c LEFT JOIN Project p ON p.ID = c.ProjectID LEFT JOIN Class cls ON cls.Class = c.DocumentClass
	ORDER BY c.Date DESC, c.ID DESC;;

-- The calculations of a project (the other arguments are the state, paging and period of the list; all are listed).
CREATE PROCEDURE pjm5CalculationBrowseByProject(IN ProjectID INT, IN State INT, IN `Top` INT, IN Flag INT, IN StartDate DATETIME, IN EndDate DATETIME)
	SELECT c.ID, c.State, c.Number, c.Date, c.FileAs, c.PeriodStart, c.PeriodEnd, cls.Name AS CalculationType
	FROM Calculation c LEFT JOIN Class cls ON cls.Class = c.DocumentClass WHERE c.ProjectID = ProjectID ORDER BY c.Date DESC;;

-- Adds the entries of the XML (pjm5CalculationGet/CalculationLine: DocumentID, Description) to the calculation, priced.
CREATE PROCEDURE pjm5CalculationAddLines(IN CalculationID INT, IN `Xml` LONGTEXT, IN Kind VARCHAR(100))
BEGIN
	DECLARE i INT DEFAULT 1;
	DECLARE docID INT;
	DECLARE descr TEXT;
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf(Kind);
	DECLARE supplier INT;
	DECLARE d DATETIME;
	DECLARE rate DECIMAL(38,10);
	SELECT c.SupplierCompanyID, c.Date, IFNULL(pjm5CurrencyRate(p.CurrencyCode, IFNULL(c.CurrencyCode, p.CurrencyCode), c.Date), 1)
		INTO supplier, d, rate FROM Calculation c LEFT JOIN Project p ON p.ID = c.ProjectID WHERE c.ID = CalculationID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	WHILE i <= ExtractValue(`Xml`, 'count(/pjm5CalculationGet/CalculationLine)') DO
		SET docID = ExtractValue(`Xml`, CONCAT('/pjm5CalculationGet/CalculationLine[', i, ']/DocumentID')),
			descr = pjmXmlValue(`Xml`, CONCAT('/pjm5CalculationGet/CalculationLine[', i, ']/Description')), i = i + 1;
		IF Kind = 'Pjm5.TimeEntry' THEN
			INSERT INTO CalculationLine (CalculationID, DocumentClass, DocumentID, Date, EmployeeID, Description, Amount, Price, PricePC)
			SELECT CalculationID, cls, t.ID, t.StartTime, t.EmployeeID, IFNULL(descr, t.FileAs), TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime) / 60,
				pjm5TimeEntryPrice(t.ID) * rate, pjm5TimeEntryPrice(t.ID) FROM TimeEntry t WHERE t.ID = docID;
		ELSEIF Kind IN ('Pjm5.Expense', 'Pjm5.PhoneCall') THEN
			INSERT INTO CalculationLine (CalculationID, DocumentClass, DocumentID, Date, EmployeeID, Description, Amount, Price, PricePC, VATIsIncluded)
			SELECT CalculationID, cls, x.ID, x.Date, x.EmployeeID, IFNULL(descr, x.FileAs), x.Amount, x.Price * rate, x.Price, x.VATIsIncluded
			FROM Expense x WHERE x.ID = docID;
		ELSE
			INSERT INTO CalculationLine (CalculationID, DocumentClass, DocumentID, Date, EmployeeID, Description, Amount, Price, PricePC)
			SELECT CalculationID, cls, r.ID, r.Date, r.EmployeeID, IFNULL(descr, r.FileAs), 1,
				IFNULL((SELECT SUM(s.FactAmount * s.Price) FROM ServiceRequestLine s WHERE s.ServiceRequestID = r.ID), 0) * rate,
				IFNULL((SELECT SUM(s.FactAmount * s.Price) FROM ServiceRequestLine s WHERE s.ServiceRequestID = r.ID), 0)
			FROM ServiceRequest r WHERE r.ID = docID;
		END IF;
	END WHILE;
END;;

CREATE PROCEDURE pjm5CalculationAddTimeEntryLines(IN CalculationID INT, IN `Xml` LONGTEXT)
	CALL pjm5CalculationAddLines(CalculationID, `Xml`, 'Pjm5.TimeEntry');;

CREATE PROCEDURE pjm5CalculationAddExpenseLines(IN CalculationID INT, IN `Xml` LONGTEXT, IN UseVariousCurrency TINYINT(1))
	CALL pjm5CalculationAddLines(CalculationID, `Xml`, 'Pjm5.Expense');;

CREATE PROCEDURE pjm5CalculationAddPhoneCallLines(IN CalculationID INT, IN `Xml` LONGTEXT)
	CALL pjm5CalculationAddLines(CalculationID, `Xml`, 'Pjm5.PhoneCall');;

CREATE PROCEDURE pjm5CalculationAddServiceRequestLines(IN CalculationID INT, IN `Xml` LONGTEXT)
	CALL pjm5CalculationAddLines(CalculationID, `Xml`, 'Pjm5.ServiceRequest');;

CREATE PROCEDURE pjm5CalculationUpdateLine(IN ID INT, IN Amount DECIMAL(19,4), IN Price DECIMAL(19,4), IN Description TEXT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT c.SupplierCompanyID, c.Date INTO supplier, d FROM CalculationLine l JOIN Calculation c ON c.ID = l.CalculationID WHERE l.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	UPDATE CalculationLine l SET l.PricePC = IF(l.Price = 0, Price, l.PricePC * Price / l.Price), l.Amount = Amount, l.Price = Price,
		l.Description = Description WHERE l.ID = ID;
END;;

-- Removes a line; RemoveBillableFlag also marks its entry not billable.
CREATE PROCEDURE pjm5CalculationDeleteLine(IN ID INT, IN RemoveBillableFlag TINYINT(1))
BEGIN
	DECLARE cls SMALLINT;
	DECLARE docID INT;
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT l.DocumentClass, l.DocumentID, c.SupplierCompanyID, c.Date INTO cls, docID, supplier, d
	FROM CalculationLine l JOIN Calculation c ON c.ID = l.CalculationID WHERE l.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	IF RemoveBillableFlag THEN
		UPDATE TimeEntry t SET t.Billable = 0 WHERE cls = pjm5ClassOf('Pjm5.TimeEntry') AND t.ID = docID;
		UPDATE Expense x SET x.Billable = 0 WHERE cls IN (pjm5ClassOf('Pjm5.Expense'), pjm5ClassOf('Pjm5.PhoneCall')) AND x.ID = docID;
	END IF;
	DELETE FROM CalculationLine WHERE CalculationLine.ID = ID;
END;;

-- Raises the prices of every line of the calculation by Percent (0.1 = 10 %).
CREATE PROCEDURE pjm6CalculationMarkUp(IN CalculationID INT, IN Percent DECIMAL(19,6))
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT c.SupplierCompanyID, c.Date INTO supplier, d FROM Calculation c WHERE c.ID = CalculationID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	UPDATE CalculationLine l SET l.Price = ROUND(l.Price * (1 + Percent), 2), l.PricePC = ROUND(l.PricePC * (1 + Percent), 2)
	WHERE l.CalculationID = CalculationID;
END;;

-- The billable entries of an approved calculation, then their kind: the first set lists the records whose billable
-- mark approval would clear.
CREATE PROCEDURE pjm7GetDocumentsForChangeBillableFlagOnCalculationApprove(IN ID INT)
	SELECT l.DocumentID AS ID, l.DocumentClass, l.Description FROM CalculationLine l
	LEFT JOIN TimeEntry t ON l.DocumentClass = pjm5ClassOf('Pjm5.TimeEntry') AND t.ID = l.DocumentID
	LEFT JOIN Expense x ON l.DocumentClass IN (pjm5ClassOf('Pjm5.Expense'), pjm5ClassOf('Pjm5.PhoneCall')) AND x.ID = l.DocumentID
	WHERE l.CalculationID = ID AND (t.Billable OR x.Billable);;

-- Sets the billable mark of the records (RecordIDs: XML of the records' IDs) of the class.
CREATE PROCEDURE pjm7DocumentChangeBillableFlagOnCalculationApprove(IN DocumentClass SMALLINT, IN RecordIDs LONGTEXT, IN BillableFlagNewValue TINYINT(1))
BEGIN
	DECLARE i INT DEFAULT 1;
	DECLARE n INT DEFAULT ExtractValue(RecordIDs, 'count(//ID)');
	DECLARE docID INT;
	WHILE i <= n DO
		SET docID = ExtractValue(RecordIDs, CONCAT('/*/*[', i, ']/ID')), i = i + 1;
		IF DocumentClass = pjm5ClassOf('Pjm5.TimeEntry') THEN
			UPDATE TimeEntry t SET t.Billable = BillableFlagNewValue WHERE t.ID = docID;
		ELSE
			UPDATE Expense x SET x.Billable = BillableFlagNewValue WHERE x.ID = docID;
		END IF;
	END WHILE;
END;;

-- The lines of an invoice, a statement or a facture (OwnerClass/OwnerID): the source document, amounts and prices
-- in the document's currency and in the project's (PC; SumPC is the line's total with VAT); a facture's line reads its prices
-- as OriginalPrice and OriginalPricePC.
CREATE PROCEDURE pjm5FinanceLinesGet(IN OwnerClass SMALLINT, IN OwnerID INT)
	SELECT l.ID, l.DocumentClass, l.DocumentID, cls.Name AS DocumentClassName, l.Description, l.Description AS FileAs, l.Amount, l.UOMID,
		l.VATIsIncluded, l.VATRate, l.Price, l.VAT, l.PricePC, l.VATPC, CAST(IF(l.VATIsIncluded, l.Price, l.Price * (1 + l.VATRate)) AS DECIMAL(19,4)) AS PriceWithVAT,
		CAST(IF(l.VATIsIncluded, l.PricePC, l.PricePC * (1 + l.VATRate)) AS DECIMAL(19,4)) AS PriceWithVATPC,
		CAST(IF(l.VATIsIncluded, l.Amount * l.Price - IFNULL(l.VAT, 0), l.Amount * l.Price) AS DECIMAL(19,4)) AS `Sum`,
		CAST(IF(l.VATIsIncluded, l.Amount * l.Price, l.Amount * l.Price + IFNULL(l.VAT, 0)) AS DECIMAL(19,4)) AS SumWithVAT,
		CAST(IF(l.VATIsIncluded, l.Amount * l.PricePC, l.Amount * l.PricePC + IFNULL(l.VATPC, 0)) AS DECIMAL(19,4)) AS SumPC,
		CAST(IF(l.VATIsIncluded, l.Amount * l.PricePC, l.Amount * l.PricePC + IFNULL(l.VATPC, 0)) AS DECIMAL(19,4)) AS SumWithVATPC,
		l.Total, l.TotalWithVAT, l.TotalPC, l.TotalWithVATPC, l.Excise, l.ExcisePC, l.Country, l.CustomDeclaration, l.ServiceTypeID,
		l.BasePrice, l.SortKey, l.EditedInPaymentCurrency, l.Price AS OriginalPrice, l.PricePC AS OriginalPricePC
	FROM FinanceLine l LEFT JOIN Class cls ON cls.Class = l.DocumentClass
	WHERE l.OwnerClass = OwnerClass AND l.OwnerID = OwnerID ORDER BY l.SortKey, l.ID;;

-- Sums of the lines into the document (Value = total with VAT, VAT; the same in the project's currency).
CREATE PROCEDURE pjm5FinanceLinesTotal(IN OwnerClass SMALLINT, IN OwnerID INT, OUT Total DECIMAL(19,4), OUT VAT DECIMAL(19,4),
	OUT TotalPC DECIMAL(19,4), OUT VATPC DECIMAL(19,4))
	SELECT IFNULL(SUM(IF(l.VATIsIncluded, l.Amount * l.Price, l.Amount * l.Price + IFNULL(l.VAT, 0))), 0), IFNULL(SUM(l.VAT), 0),
		IFNULL(SUM(IF(l.VATIsIncluded, l.Amount * l.PricePC, l.Amount * l.PricePC + IFNULL(l.VATPC, 0))), 0), IFNULL(SUM(l.VATPC), 0)
	INTO Total, VAT, TotalPC, VATPC FROM FinanceLine l WHERE l.OwnerClass = OwnerClass AND l.OwnerID = OwnerID;;

-- The recurrence of a document (one row, or none).
CREATE PROCEDURE pjm5RecurrencePatternGet(IN DocumentClass SMALLINT, IN DocumentID INT)
	SELECT r.ID, r.DocumentClass, r.DocumentID, r.RecurrenceType, r.StartDate, r.EndDate, r.Occurrences, r.`Interval`, r.DayOfWeekMask,
		r.Instance, r.MonthOfYear, r.DayOfMonth
	FROM RecurrencePattern r WHERE r.DocumentClass = DocumentClass AND r.DocumentID = DocumentID;;

-- Invoices: Value is the total with VAT of the lines; the advances taken off (InvoiceAdvance), the payments
-- (PaymentLine, in the invoice's currency) and the part of an advance invoice's payments statements took.
CREATE VIEW pjm5InvoiceTotals AS
	SELECT i.ID,
		CAST(IFNULL((SELECT SUM(pl.Sum) FROM PaymentLine pl WHERE pl.InvoiceID = i.ID), 0) AS DECIMAL(19,4)) AS PaymentValue,
		CAST(IFNULL((SELECT SUM(pl.VAT) FROM PaymentLine pl WHERE pl.InvoiceID = i.ID), 0) AS DECIMAL(19,4)) AS PaymentVAT,
		CAST(IFNULL((SELECT SUM(s.StatementPaymentValue) FROM StatementAdvanceInvoice s WHERE s.InvoiceID = i.ID), 0) AS DECIMAL(19,4)) AS StatementPaymentValue,
		CAST(IFNULL((SELECT SUM(s.StatementPaymentVAT) FROM StatementAdvanceInvoice s WHERE s.InvoiceID = i.ID), 0) AS DECIMAL(19,4)) AS StatementPaymentVAT,
		CAST(IFNULL((SELECT SUM(s.StatementPaymentValuePC) FROM StatementAdvanceInvoice s WHERE s.InvoiceID = i.ID), 0) AS DECIMAL(19,4)) AS StatementPaymentValuePC,
		CAST(IFNULL((SELECT SUM(s.StatementPaymentVATPC) FROM StatementAdvanceInvoice s WHERE s.InvoiceID = i.ID), 0) AS DECIMAL(19,4)) AS StatementPaymentVATPC,
		CAST(IFNULL((SELECT SUM(pl.Sum) FROM InvoiceAdvance a JOIN PaymentLine pl ON pl.InvoiceID = a.AdvanceInvoiceID WHERE a.InvoiceID = i.ID), 0) AS DECIMAL(19,4)) AS AdvanceValue,
		CAST(IFNULL((SELECT SUM(pl.VAT) FROM InvoiceAdvance a JOIN PaymentLine pl ON pl.InvoiceID = a.AdvanceInvoiceID WHERE a.InvoiceID = i.ID), 0) AS DECIMAL(19,4)) AS AdvanceVAT,
		(SELECT COUNT(*) FROM InvoiceAdvance a WHERE a.InvoiceID = i.ID) AS AdvanceCount
	FROM Invoice i;;

CREATE PROCEDURE pjm5InvoiceGet(IN ID INT)
BEGIN
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf('Pjm5.Invoice');
	SELECT i.ID, pjm5ClassGuid('Pjm5.Invoice') AS Guid, cls AS Class, i.State, i.Flag, i.Code AS Number, i.Date, i.FileAs, i.Description,
		i.Comments, i.ProjectID, i.SupplierCompanyID, i.CustomerCompanyID, i.CurrencyCode, i.CurrencyRate, i.BaseCurrencyRate, IFNULL(i.DueDate, i.Date) AS DueDate,
		i.InvoiceExpirationPeriodType, i.PeriodStart, i.PeriodEnd, i.SupplierBankAccountID, i.SupplierBankAccountID AS BankAccountID,
		i.Advance, i.ServiceTypeID, i.Scale, p.CurrencyCode AS ProjectCurrencyCode, p.ApplyVAT, p.PaymentCurrencyPoint,
		i.Value AS TotalWithVAT, i.VAT, CAST(i.Value * IFNULL(i.CurrencyRate, 1) AS DECIMAL(19,4)) AS TotalWithVATPC,
		CAST(i.VAT * IFNULL(i.CurrencyRate, 1) AS DECIMAL(19,4)) AS VATPC,
		t.PaymentValue, t.PaymentVAT, CAST(t.PaymentValue * IFNULL(i.CurrencyRate, 1) AS DECIMAL(19,4)) AS PaymentValuePC,
		CAST(t.PaymentVAT * IFNULL(i.CurrencyRate, 1) AS DECIMAL(19,4)) AS PaymentVATPC,
		t.StatementPaymentValue, t.StatementPaymentVAT, t.StatementPaymentValuePC, t.StatementPaymentVATPC,
		t.AdvanceValue, t.AdvanceVAT, CAST(t.AdvanceValue * IFNULL(i.CurrencyRate, 1) AS DECIMAL(19,4)) AS AdvanceValuePC,
		CAST(t.AdvanceVAT * IFNULL(i.CurrencyRate, 1) AS DECIMAL(19,4)) AS AdvanceVATPC,
		CAST(t.PaymentValue - t.StatementPaymentValue AS DECIMAL(19,4)) AS AdvancePaymentValue,
		CAST(t.PaymentVAT - t.StatementPaymentVAT AS DECIMAL(19,4)) AS AdvancePaymentVAT,
		CAST((t.PaymentValue - t.StatementPaymentValue) * IFNULL(i.CurrencyRate, 1) AS DECIMAL(19,4)) AS AdvancePaymentValuePC,
		CAST((t.PaymentVAT - t.StatementPaymentVAT) * IFNULL(i.CurrencyRate, 1) AS DECIMAL(19,4)) AS AdvancePaymentVATPC,
		pjm5Int(t.AdvanceCount) AS AdvanceCount, (SELECT a.InvoiceID FROM InvoiceAdvance a WHERE a.AdvanceInvoiceID = i.ID LIMIT 1) AS InvoiceID
	FROM Invoice i JOIN pjm5InvoiceTotals t ON t.ID = i.ID LEFT JOIN Project p ON p.ID = i.ProjectID WHERE i.ID = ID;
	CALL pjm5FinanceLinesGet(cls, ID);
	CALL pjm5RecurrencePatternGet(cls, ID);
	SELECT s.StatementID, s.InvoiceID, s.StatementPaymentValue, s.StatementPaymentVAT, s.StatementPaymentValuePC, s.StatementPaymentVATPC
	FROM StatementAdvanceInvoice s WHERE s.InvoiceID = ID;
END;;

-- A new invoice; without a period it covers the month of its date.
CREATE PROCEDURE pjm5InvoiceCreate(IN Number VARCHAR(50), IN `Date` DATETIME, IN Description TEXT, IN Comments TEXT, IN ProjectID INT,
	IN SupplierCompanyID INT, IN CustomerCompanyID INT, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4), IN BaseCurrencyRate DECIMAL(19,4),
	IN DueDate DATETIME, IN InvoiceExpirationPeriodType INT, IN PeriodStart DATETIME, IN PeriodEnd DATETIME, IN SupplierBankAccountID INT,
	IN Advance TINYINT(1), IN ServiceTypeID INT, IN Flag INT)
BEGIN
	CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
	INSERT INTO Invoice (Code, Date, Description, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode, CurrencyRate,
		BaseCurrencyRate, Value, VAT, DueDate, InvoiceExpirationPeriodType, PeriodStart, PeriodEnd, SupplierBankAccountID, Advance, ServiceTypeID, Flag)
	VALUES (IFNULL(Number, ''), IFNULL(`Date`, CURRENT_DATE), Description, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID,
		CurrencyCode, CurrencyRate, BaseCurrencyRate, 0, 0, DueDate, IFNULL(InvoiceExpirationPeriodType, 0),
		IFNULL(PeriodStart, DATE_FORMAT(IFNULL(`Date`, CURRENT_DATE), '%Y-%m-01')), IFNULL(PeriodEnd, LAST_DAY(IFNULL(`Date`, CURRENT_DATE))),
		SupplierBankAccountID, IFNULL(Advance, 0), ServiceTypeID, IFNULL(Flag, 0));
	CALL pjm5InvoiceGet(LAST_INSERT_ID());
END;;

CREATE PROCEDURE pjm5InvoiceUpdate(IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN Description TEXT, IN Comments TEXT, IN ProjectID INT,
	IN SupplierCompanyID INT, IN CustomerCompanyID INT, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4), IN BaseCurrencyRate DECIMAL(19,4),
	IN DueDate DATETIME, IN InvoiceExpirationPeriodType INT, IN PeriodStart DATETIME, IN PeriodEnd DATETIME, IN SupplierBankAccountID INT,
	IN Advance TINYINT(1), IN ServiceTypeID INT, IN Flag INT)
BEGIN
	DECLARE oldSupplier INT;
	DECLARE oldDate DATETIME;
	SELECT i.SupplierCompanyID, i.Date INTO oldSupplier, oldDate FROM Invoice i WHERE i.ID = ID;
	CALL pjm6CheckFinancePeriod(oldSupplier, oldDate);
	CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
	UPDATE Invoice i SET i.Code = IFNULL(Number, ''), i.Date = `Date`, i.Description = Description, i.Comments = Comments, i.ProjectID = ProjectID,
		i.SupplierCompanyID = SupplierCompanyID, i.CustomerCompanyID = CustomerCompanyID, i.CurrencyCode = CurrencyCode,
		i.CurrencyRate = CurrencyRate, i.BaseCurrencyRate = BaseCurrencyRate, i.DueDate = DueDate,
		i.InvoiceExpirationPeriodType = IFNULL(InvoiceExpirationPeriodType, 0), i.PeriodStart = PeriodStart, i.PeriodEnd = PeriodEnd,
		i.SupplierBankAccountID = SupplierBankAccountID, i.Advance = IFNULL(Advance, 0), i.ServiceTypeID = ServiceTypeID, i.Flag = IFNULL(Flag, 0)
	WHERE i.ID = ID;
	CALL pjm5InvoiceGet(ID);
END;;

CREATE PROCEDURE pjm5InvoiceDelete(IN ID INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT i.SupplierCompanyID, i.Date INTO supplier, d FROM Invoice i WHERE i.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	DELETE FROM FinanceLine WHERE FinanceLine.OwnerClass = pjm5ClassOf('Pjm5.Invoice') AND FinanceLine.OwnerID = ID;
	DELETE FROM InvoiceAdvance WHERE InvoiceAdvance.InvoiceID = ID;
	DELETE FROM Reminder WHERE Reminder.DocumentClass = pjm5ClassOf('Pjm5.Invoice') AND Reminder.DocumentID = ID;
	DELETE FROM Invoice WHERE Invoice.ID = ID;
END;;

CREATE PROCEDURE pjm5InvoiceBrowse()
	SELECT i.ID, pjm5ClassGuid('Pjm5.Invoice') AS Guid, pjm5ClassOf('Pjm5.Invoice') AS Class, i.State, i.Flag, i.Code AS Number, i.Date, i.FileAs, c.FileAs AS Customer,
		p.FileAs AS Project, i.Value AS TotalWithVAT, i.CurrencyCode, i.Advance, i.DueDate
	FROM Invoice i LEFT JOIN Company c ON c.ID = i.CustomerCompanyID LEFT JOIN Project p ON p.ID = i.ProjectID ORDER BY i.Date DESC, i.ID DESC;;

-- Recomputes an invoice's or a statement's totals from its lines.
CREATE PROCEDURE pjm5FinanceDocumentTotal(IN OwnerClass SMALLINT, IN OwnerID INT)
BEGIN
	DECLARE t, v, tpc, vpc DECIMAL(19,4);
	CALL pjm5FinanceLinesTotal(OwnerClass, OwnerID, t, v, tpc, vpc);
	UPDATE Invoice i SET i.Value = t, i.VAT = v WHERE OwnerClass = pjm5ClassOf('Pjm5.Invoice') AND i.ID = OwnerID;
END;;

-- Saves a line (ID NULL adds it) of an invoice, a statement or a facture.
CREATE PROCEDURE pjm5FinanceLineSave(IN ID INT, IN OwnerClass SMALLINT, IN OwnerID INT, IN DocumentClass SMALLINT, IN DocumentID INT,
	IN Amount DECIMAL(19,4), IN UOMID INT, IN VATIsIncluded TINYINT(1), IN VATRate DECIMAL(9,4), IN Price DECIMAL(19,4), IN VAT DECIMAL(19,4),
	IN PricePC DECIMAL(19,4), IN VATPC DECIMAL(19,4), IN Description TEXT, IN ServiceTypeID INT, IN BasePrice INT, IN SortKey VARCHAR(50),
	IN EditedInPaymentCurrency TINYINT(1))
BEGIN
	IF ID IS NULL OR ID < 0 THEN
		INSERT INTO FinanceLine (OwnerClass, OwnerID, DocumentClass, DocumentID, Amount, UOMID, VATIsIncluded, VATRate, Price, VAT, PricePC, VATPC,
			Description, ServiceTypeID, BasePrice, SortKey, EditedInPaymentCurrency)
		VALUES (OwnerClass, OwnerID, DocumentClass, DocumentID, IFNULL(Amount, 1), UOMID, IFNULL(VATIsIncluded, 0), IFNULL(VATRate, 0), Price,
			VAT, PricePC, VATPC, Description, ServiceTypeID, IFNULL(BasePrice, 1), SortKey, IFNULL(EditedInPaymentCurrency, 0));
	ELSE
		UPDATE FinanceLine l SET l.DocumentClass = DocumentClass, l.DocumentID = DocumentID, l.Amount = IFNULL(Amount, 1), l.UOMID = UOMID,
			l.VATIsIncluded = IFNULL(VATIsIncluded, 0), l.VATRate = IFNULL(VATRate, 0), l.Price = Price, l.VAT = VAT, l.PricePC = PricePC,
			l.VATPC = VATPC, l.Description = Description, l.ServiceTypeID = ServiceTypeID, l.BasePrice = IFNULL(BasePrice, 1),
			l.SortKey = SortKey, l.EditedInPaymentCurrency = IFNULL(EditedInPaymentCurrency, 0)
		WHERE l.ID = ID;
	END IF;
	CALL pjm5FinanceDocumentTotal(OwnerClass, OwnerID);
END;;

CREATE PROCEDURE pjm5InvoiceLineUpdate(IN ID INT, IN InvoiceID INT, IN DocumentClass SMALLINT, IN DocumentID INT, IN Amount DECIMAL(19,4),
	IN UOMID INT, IN VATIsIncluded TINYINT(1), IN VATRate DECIMAL(9,4), IN Price DECIMAL(19,4), IN VAT DECIMAL(19,4), IN PricePC DECIMAL(19,4),
	IN VATPC DECIMAL(19,4), IN Description TEXT, IN ServiceTypeID INT, IN BasePrice INT, IN SortKey VARCHAR(50), IN EditedInPaymentCurrency TINYINT(1))
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT i.SupplierCompanyID, i.Date INTO supplier, d FROM Invoice i WHERE i.ID = InvoiceID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	CALL pjm5FinanceLineSave(ID, pjm5ClassOf('Pjm5.Invoice'), InvoiceID, DocumentClass, DocumentID, Amount, UOMID, VATIsIncluded, VATRate,
		Price, VAT, PricePC, VATPC, Description, ServiceTypeID, BasePrice, SortKey, EditedInPaymentCurrency);
END;;

CREATE PROCEDURE pjm5FinanceLineDelete(IN ID INT)
BEGIN
	DECLARE cls SMALLINT;
	DECLARE owner INT;
	SELECT l.OwnerClass, l.OwnerID INTO cls, owner FROM FinanceLine l WHERE l.ID = ID;
	DELETE FROM FinanceLine WHERE FinanceLine.ID = ID;
	CALL pjm5FinanceDocumentTotal(cls, owner);
END;;

CREATE PROCEDURE pjm5InvoiceLineDelete(IN ID INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT i.SupplierCompanyID, i.Date INTO supplier, d FROM FinanceLine l JOIN Invoice i ON i.ID = l.OwnerID WHERE l.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	CALL pjm5FinanceLineDelete(ID);
END;;

-- Advance invoices of an invoice; the invoices and statements an advance invoice is taken off.
CREATE PROCEDURE pjm5InvoiceAdvanceBrowse(IN ID INT)
	SELECT a.AdvanceInvoiceID AS ID, pjm5ClassOf('Pjm5.Invoice') AS Class, i.State, i.FileAs, i.Code AS Number, i.Date,
		i.Value AS TotalWithVAT, i.VAT, t.PaymentValue, t.PaymentVAT
	FROM InvoiceAdvance a JOIN Invoice i ON i.ID = a.AdvanceInvoiceID JOIN pjm5InvoiceTotals t ON t.ID = i.ID
	WHERE a.InvoiceID = ID ORDER BY i.Date;;

CREATE PROCEDURE pjm5InvoiceAndStatementBrowse(IN ID INT)
	SELECT i.ID, pjm5ClassOf('Pjm5.Invoice') AS Class, i.State, i.FileAs, i.Code AS Number, i.Date, i.Value AS TotalWithVAT, i.VAT,
		t.AdvanceValue AS PaymentValue, t.AdvanceVAT AS PaymentVAT
	FROM InvoiceAdvance a JOIN Invoice i ON i.ID = a.InvoiceID JOIN pjm5InvoiceTotals t ON t.ID = i.ID WHERE a.AdvanceInvoiceID = ID
	UNION ALL
	SELECT s.ID, pjm5ClassOf('Pjm5.Statement'), s.State, s.FileAs, s.Number, s.Date, NULL, NULL, a.StatementPaymentValue, a.StatementPaymentVAT
	FROM StatementAdvanceInvoice a JOIN Statement s ON s.ID = a.StatementID WHERE a.InvoiceID = ID;;

CREATE PROCEDURE pjm5InvoiceAdvanceAppend(IN ID INT, IN AdvanceInvoiceID INT)
	INSERT IGNORE INTO InvoiceAdvance (InvoiceID, AdvanceInvoiceID) VALUES (ID, AdvanceInvoiceID);;

CREATE PROCEDURE pjm5InvoiceAdvanceRemove(IN ID INT, IN AdvanceInvoiceID INT)
	DELETE FROM InvoiceAdvance WHERE InvoiceAdvance.InvoiceID = ID AND InvoiceAdvance.AdvanceInvoiceID = AdvanceInvoiceID;;

-- Makes an invoice from a record (Xml: the record's data set, its first table's ID; DocumentClass its class): a line for
-- each line of a calculation or statement (and its period; else the month of the date), one line for any other record (a service
-- assignment's at its Sum and VAT, in the contract's currency at its CurrencyRate). Returns the new invoice (ID, Class, State, FileAs).
CREATE PROCEDURE pjm5GenerateInvoiceFromRecord(IN `Xml` LONGTEXT, IN DocumentClass SMALLINT, IN Number VARCHAR(50), IN `Date` DATETIME,
	IN FileAs VARCHAR(255), IN BankAccountID INT, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4), IN Advance TINYINT(1),
	IN ServiceTypeID INT, IN Description TEXT)
BEGIN
	DECLARE sourceID INT DEFAULT ExtractValue(`Xml`, '/*/*[1]/ID');
	DECLARE projectID, supplier, customer, invoiceID INT;
	DECLARE periodStart, periodEnd DATETIME;
	DECLARE rate DECIMAL(9,4);
	DECLARE invoiceClass SMALLINT DEFAULT pjm5ClassOf('Pjm5.Invoice');
	DECLARE r DECIMAL(19,4) DEFAULT IFNULL(NULLIF(CurrencyRate, 0), 1);
	IF DocumentClass = pjm5ClassOf('Pjm5.Calculation') THEN
		SELECT c.ProjectID, c.SupplierCompanyID, c.CustomerCompanyID, c.PeriodStart, c.PeriodEnd INTO projectID, supplier, customer, periodStart, periodEnd
		FROM Calculation c WHERE c.ID = sourceID;
	ELSEIF DocumentClass = pjm5ClassOf('Pjm5.Statement') THEN
		SELECT s.ProjectID, s.SupplierCompanyID, s.CustomerCompanyID, s.PeriodStart, s.PeriodEnd INTO projectID, supplier, customer, periodStart, periodEnd
		FROM Statement s WHERE s.ID = sourceID;
	ELSEIF DocumentClass = pjm5ClassOf('Pjm5.ServiceRequest') THEN
		SELECT s.ProjectID, s.SupplierCompanyID, s.CustomerCompanyID INTO projectID, supplier, customer FROM ServiceRequest s WHERE s.ID = sourceID;
	ELSEIF DocumentClass = pjm5ClassOf('Pjm5.ServiceAssignment') THEN
		SELECT s.ProjectID INTO projectID FROM ServiceAssignment s WHERE s.ID = sourceID;
	ELSEIF DocumentClass = pjm5ClassOf('Pjm5.TimeEntry') THEN
		SELECT t.ProjectID INTO projectID FROM TimeEntry t WHERE t.ID = sourceID;
	ELSE
		SELECT x.ProjectID INTO projectID FROM Expense x WHERE x.ID = sourceID;
	END IF;
	SELECT IFNULL(supplier, p.SupplierCompanyID), IFNULL(customer, p.CustomerCompanyID), pjm5ProjectVATRate(p.ID)
		INTO supplier, customer, rate FROM Project p WHERE p.ID = projectID;
	CALL pjm6CheckFinancePeriod(supplier, `Date`);
	INSERT INTO Invoice (Code, Date, Description, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode, CurrencyRate, Value, VAT,
		PeriodStart, PeriodEnd, SupplierBankAccountID, Advance, ServiceTypeID)
	VALUES (IFNULL(Number, ''), IFNULL(`Date`, CURRENT_DATE), IFNULL(Description, FileAs), projectID, supplier, customer, CurrencyCode, r, 0, 0,
		IFNULL(periodStart, DATE_FORMAT(IFNULL(`Date`, CURRENT_DATE), '%Y-%m-01')), IFNULL(periodEnd, LAST_DAY(IFNULL(`Date`, CURRENT_DATE))),
		BankAccountID, IFNULL(Advance, 0), ServiceTypeID);
	SET invoiceID = LAST_INSERT_ID();
	IF DocumentClass = pjm5ClassOf('Pjm5.Calculation') THEN
		INSERT INTO FinanceLine (OwnerClass, OwnerID, DocumentClass, DocumentID, Description, Amount, VATIsIncluded, VATRate, Price, VAT, PricePC, VATPC,
			ServiceTypeID, SortKey)
		SELECT invoiceClass, invoiceID, DocumentClass, sourceID, l.Description, l.Amount, 0, IFNULL(c.VATRate, rate),
			ROUND(IF(l.VATIsIncluded OR c.RatesWithVAT, l.PricePC / (1 + IFNULL(c.VATRate, rate)), l.PricePC) / r, 2),
			ROUND(l.Amount * IF(l.VATIsIncluded OR c.RatesWithVAT, l.PricePC / (1 + IFNULL(c.VATRate, rate)), l.PricePC) * IFNULL(c.VATRate, rate) / r, 2),
			ROUND(IF(l.VATIsIncluded OR c.RatesWithVAT, l.PricePC / (1 + IFNULL(c.VATRate, rate)), l.PricePC), 2),
			ROUND(l.Amount * IF(l.VATIsIncluded OR c.RatesWithVAT, l.PricePC / (1 + IFNULL(c.VATRate, rate)), l.PricePC) * IFNULL(c.VATRate, rate), 2),
			c.ServiceTypeID, LPAD(l.ID, 10, '0')
		FROM CalculationLine l JOIN Calculation c ON c.ID = l.CalculationID WHERE l.CalculationID = sourceID;
	ELSEIF DocumentClass = pjm5ClassOf('Pjm5.Statement') THEN
		INSERT INTO FinanceLine (OwnerClass, OwnerID, DocumentClass, DocumentID, Description, Amount, UOMID, VATIsIncluded, VATRate, Price, VAT,
			PricePC, VATPC, ServiceTypeID, SortKey)
		SELECT invoiceClass, invoiceID, DocumentClass, sourceID, l.Description, l.Amount, l.UOMID, l.VATIsIncluded, l.VATRate,
			ROUND(l.PricePC / r, 2), ROUND(l.VATPC / r, 2), l.PricePC, l.VATPC, l.ServiceTypeID, l.SortKey
		FROM FinanceLine l WHERE l.OwnerClass = DocumentClass AND l.OwnerID = sourceID;
	ELSEIF DocumentClass = pjm5ClassOf('Pjm5.ServiceAssignment') THEN
		INSERT INTO FinanceLine (OwnerClass, OwnerID, DocumentClass, DocumentID, Description, Amount, VATIsIncluded, VATRate, Price, VAT, PricePC, VATPC,
			ServiceTypeID)
		SELECT invoiceClass, invoiceID, DocumentClass, sourceID, IFNULL(Description, FileAs), 1, 0, rate, ROUND(x.s / r, 2), ROUND(x.v / r, 2), x.s, x.v, ServiceTypeID
		FROM (SELECT CAST(ExtractValue(`Xml`, '/*/*[1]/Sum') * y.a AS DECIMAL(19,4)) AS s, CAST(ExtractValue(`Xml`, '/*/*[1]/VAT') * y.a AS DECIMAL(19,4)) AS v
			FROM (SELECT IFNULL(NULLIF(ExtractValue(`Xml`, '/*/*[1]/CurrencyRate'), ''), 1) AS a) y) x;
	ELSE
		INSERT INTO FinanceLine (OwnerClass, OwnerID, DocumentClass, DocumentID, Description, Amount, VATIsIncluded, VATRate, Price, VAT, PricePC, VATPC,
			ServiceTypeID)
		SELECT invoiceClass, invoiceID, DocumentClass, sourceID, IFNULL(Description, FileAs), 1, 0, rate, 0, 0, 0, 0, ServiceTypeID;
	END IF;
	CALL pjm5FinanceDocumentTotal(invoiceClass, invoiceID);
	SELECT i.ID, invoiceClass AS Class, i.State, i.FileAs FROM Invoice i WHERE i.ID = invoiceID;
END;;

-- Statements: their totals from their lines, the advance invoices' payments they take and what was paid.
CREATE PROCEDURE pjm5StatementGet(IN ID INT)
BEGIN
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf('Pjm5.Statement');
	DECLARE t, v, tpc, vpc DECIMAL(19,4);
	CALL pjm5FinanceLinesTotal(cls, ID, t, v, tpc, vpc);
	SELECT s.ID, pjm5ClassGuid('Pjm5.Statement') AS Guid, cls AS Class, s.State, s.Flag, s.Number, s.Date, s.FileAs, s.Description, s.Comments,
		s.ProjectID, s.SupplierCompanyID, s.CustomerCompanyID, s.CurrencyCode, s.CurrencyRate, s.BaseCurrencyRate, s.InvoiceID, s.PeriodStart,
		s.PeriodEnd, s.Closed, s.Scale, s.ReturnDate, p.CurrencyCode AS ProjectCurrencyCode, p.ApplyVAT, IFNULL(s.CurrencyCode, p.CurrencyCode) AS StatementCurrencyCode,
		t AS TotalWithVAT, v AS VAT, tpc AS TotalWithVATPC, vpc AS VATPC,
		CAST(IFNULL(a.Value, 0) AS DECIMAL(19,4)) AS AdvanceValue, CAST(IFNULL(a.VAT, 0) AS DECIMAL(19,4)) AS AdvanceVAT,
		CAST(IFNULL(a.ValuePC, 0) AS DECIMAL(19,4)) AS AdvanceValuePC, CAST(IFNULL(a.VATPC, 0) AS DECIMAL(19,4)) AS AdvanceVATPC,
		CAST(IFNULL(a.Value, 0) AS DECIMAL(19,4)) AS PaymentValue, CAST(IFNULL(a.VAT, 0) AS DECIMAL(19,4)) AS PaymentVAT,
		CAST(IFNULL(a.ValuePC, 0) AS DECIMAL(19,4)) AS PaymentValuePC, CAST(IFNULL(a.VATPC, 0) AS DECIMAL(19,4)) AS PaymentVATPC,
		CAST(IFNULL(a.Value, 0) AS DECIMAL(19,4)) AS StatementPaymentValue, CAST(IFNULL(a.VAT, 0) AS DECIMAL(19,4)) AS StatementPaymentVAT,
		CAST(IFNULL(a.ValuePC, 0) AS DECIMAL(19,4)) AS StatementPaymentValuePC, CAST(IFNULL(a.VATPC, 0) AS DECIMAL(19,4)) AS StatementPaymentVATPC,
		CAST(IFNULL(a.Value, 0) AS DECIMAL(19,4)) AS Paid, CAST(IFNULL(a.VAT, 0) AS DECIMAL(19,4)) AS PaidVAT,
		CAST(IFNULL(a.Value, 0) AS DECIMAL(19,4)) AS PaidWithVAT
	FROM Statement s LEFT JOIN Project p ON p.ID = s.ProjectID
		LEFT JOIN (SELECT x.StatementID, SUM(x.StatementPaymentValue) AS Value, SUM(x.StatementPaymentVAT) AS VAT,
			SUM(x.StatementPaymentValuePC) AS ValuePC, SUM(x.StatementPaymentVATPC) AS VATPC FROM StatementAdvanceInvoice x GROUP BY x.StatementID) a
			ON a.StatementID = s.ID
	WHERE s.ID = ID;
	CALL pjm5FinanceLinesGet(cls, ID);
	CALL pjm5RecurrencePatternGet(cls, ID);
END;;

CREATE PROCEDURE pjm5StatementCreate(IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255), IN Description TEXT, IN Comments TEXT,
	IN ProjectID INT, IN SupplierCompanyID INT, IN CustomerCompanyID INT, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4),
	IN BaseCurrencyRate DECIMAL(19,4), IN InvoiceID INT, IN PeriodStart DATETIME, IN PeriodEnd DATETIME, IN Closed TINYINT(1), IN Flag INT,
	IN ReturnDate DATETIME)
BEGIN
	CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
	INSERT INTO Statement (Number, Date, FileAs, Description, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode, CurrencyRate,
		BaseCurrencyRate, InvoiceID, PeriodStart, PeriodEnd, Closed, Flag, ReturnDate)
	VALUES (Number, IFNULL(`Date`, CURRENT_DATE), FileAs, Description, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode,
		CurrencyRate, BaseCurrencyRate, InvoiceID, PeriodStart, PeriodEnd, IFNULL(Closed, 0), IFNULL(Flag, 0), ReturnDate);
	CALL pjm5StatementGet(LAST_INSERT_ID());
END;;

CREATE PROCEDURE pjm5StatementUpdate(IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255), IN Description TEXT,
	IN Comments TEXT, IN ProjectID INT, IN SupplierCompanyID INT, IN CustomerCompanyID INT, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4),
	IN BaseCurrencyRate DECIMAL(19,4), IN InvoiceID INT, IN PeriodStart DATETIME, IN PeriodEnd DATETIME, IN Closed TINYINT(1), IN Flag INT,
	IN ReturnDate DATETIME)
BEGIN
	DECLARE oldSupplier INT;
	DECLARE oldDate DATETIME;
	SELECT s.SupplierCompanyID, s.Date INTO oldSupplier, oldDate FROM Statement s WHERE s.ID = ID;
	CALL pjm6CheckFinancePeriod(oldSupplier, oldDate);
	CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
	UPDATE Statement s SET s.Number = Number, s.Date = `Date`, s.FileAs = FileAs, s.Description = Description, s.Comments = Comments,
		s.ProjectID = ProjectID, s.SupplierCompanyID = SupplierCompanyID, s.CustomerCompanyID = CustomerCompanyID, s.CurrencyCode = CurrencyCode,
		s.CurrencyRate = CurrencyRate, s.BaseCurrencyRate = BaseCurrencyRate, s.InvoiceID = InvoiceID, s.PeriodStart = PeriodStart,
		s.PeriodEnd = PeriodEnd, s.Closed = IFNULL(Closed, 0), s.Flag = IFNULL(Flag, 0), s.ReturnDate = ReturnDate
	WHERE s.ID = ID;
	CALL pjm5StatementGet(ID);
END;;

CREATE PROCEDURE pjm5StatementDelete(IN ID INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT s.SupplierCompanyID, s.Date INTO supplier, d FROM Statement s WHERE s.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	DELETE FROM FinanceLine WHERE FinanceLine.OwnerClass = pjm5ClassOf('Pjm5.Statement') AND FinanceLine.OwnerID = ID;
	DELETE FROM StatementAdvanceInvoice WHERE StatementAdvanceInvoice.StatementID = ID;
	DELETE FROM Reminder WHERE Reminder.DocumentClass = pjm5ClassOf('Pjm5.Statement') AND Reminder.DocumentID = ID;
	DELETE FROM Statement WHERE Statement.ID = ID;
END;;

CREATE PROCEDURE pjm5StatementBrowse()
	SELECT s.ID, pjm5ClassGuid('Pjm5.Statement') AS Guid, pjm5ClassOf('Pjm5.Statement') AS Class, s.State, s.Flag, s.Number, s.Date, s.FileAs, c.FileAs AS Customer,
		p.FileAs AS Project, s.CurrencyCode, s.ReturnDate
	FROM Statement s LEFT JOIN Company c ON c.ID = s.CustomerCompanyID LEFT JOIN Project p ON p.ID = s.ProjectID ORDER BY s.Date DESC, s.ID DESC;;

CREATE PROCEDURE pjm5StatementLineUpdate(IN ID INT, IN StatementID INT, IN DocumentClass SMALLINT, IN DocumentID INT, IN Amount DECIMAL(19,4),
	IN UOMID INT, IN VATIsIncluded TINYINT(1), IN VATRate DECIMAL(9,4), IN Price DECIMAL(19,4), IN VAT DECIMAL(19,4), IN PricePC DECIMAL(19,4),
	IN VATPC DECIMAL(19,4), IN Description TEXT, IN ServiceTypeID INT, IN BasePrice INT, IN SortKey VARCHAR(50), IN EditedInPaymentCurrency TINYINT(1))
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT s.SupplierCompanyID, s.Date INTO supplier, d FROM Statement s WHERE s.ID = StatementID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	CALL pjm5FinanceLineSave(ID, pjm5ClassOf('Pjm5.Statement'), StatementID, DocumentClass, DocumentID, Amount, UOMID, VATIsIncluded, VATRate,
		Price, VAT, PricePC, VATPC, Description, ServiceTypeID, BasePrice, SortKey, EditedInPaymentCurrency);
END;;

CREATE PROCEDURE pjm5StatementLineDelete(IN ID INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT s.SupplierCompanyID, s.Date INTO supplier, d FROM FinanceLine l JOIN Statement s ON s.ID = l.OwnerID WHERE l.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	CALL pjm5FinanceLineDelete(ID);
END;;

-- The advance invoices whose payments a statement takes, and their allocation.
CREATE PROCEDURE pjm5StatementAdvanceBrowse(IN ID INT)
	SELECT i.ID, pjm5ClassOf('Pjm5.Invoice') AS Class, i.State, i.FileAs, i.Code AS Number, i.Date, i.Value AS TotalWithVAT, i.VAT,
		a.StatementPaymentValue, a.StatementPaymentVAT, a.StatementPaymentValuePC, a.StatementPaymentVATPC, t.PaymentValue, t.PaymentVAT,
		i.CurrencyCode, i.DueDate AS ReturnDate
	FROM StatementAdvanceInvoice a JOIN Invoice i ON i.ID = a.InvoiceID JOIN pjm5InvoiceTotals t ON t.ID = i.ID
	WHERE a.StatementID = ID ORDER BY i.Date;;

CREATE PROCEDURE pjm5StatementAdvanceAppend(IN ID INT, IN AdvanceInvoiceID INT, IN StatementPaymentValue DECIMAL(19,4),
	IN StatementPaymentVAT DECIMAL(19,4), IN StatementPaymentValuePC DECIMAL(19,4), IN StatementPaymentVATPC DECIMAL(19,4))
	INSERT INTO StatementAdvanceInvoice (StatementID, InvoiceID, StatementPaymentValue, StatementPaymentVAT, StatementPaymentValuePC, StatementPaymentVATPC)
	VALUES (ID, AdvanceInvoiceID, IFNULL(StatementPaymentValue, 0), IFNULL(StatementPaymentVAT, 0), IFNULL(StatementPaymentValuePC, 0),
		IFNULL(StatementPaymentVATPC, 0));;

CREATE PROCEDURE pjm5StatementAdvanceEdit(IN ID INT, IN AdvanceInvoiceID INT, IN StatementPaymentValue DECIMAL(19,4),
	IN StatementPaymentVAT DECIMAL(19,4), IN StatementPaymentValuePC DECIMAL(19,4), IN StatementPaymentVATPC DECIMAL(19,4))
	UPDATE StatementAdvanceInvoice a SET a.StatementPaymentValue = IFNULL(StatementPaymentValue, 0), a.StatementPaymentVAT = IFNULL(StatementPaymentVAT, 0),
		a.StatementPaymentValuePC = IFNULL(StatementPaymentValuePC, 0), a.StatementPaymentVATPC = IFNULL(StatementPaymentVATPC, 0)
	WHERE a.StatementID = ID AND a.InvoiceID = AdvanceInvoiceID;;

CREATE PROCEDURE pjm5StatementAdvanceRemove(IN ID INT, IN AdvanceInvoiceID INT)
	DELETE FROM StatementAdvanceInvoice WHERE StatementAdvanceInvoice.StatementID = ID AND StatementAdvanceInvoice.InvoiceID = AdvanceInvoiceID;;

-- Makes a statement of an invoice's or a calculation's lines in the period; returns it (ID, Class, State, FileAs).
CREATE PROCEDURE pjm5GenerateStatement(IN SourceClass SMALLINT, IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255),
	IN PeriodStart DATETIME, IN PeriodEnd DATETIME, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4))
BEGIN
	DECLARE statementID INT;
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf('Pjm5.Statement');
	DECLARE r DECIMAL(19,4) DEFAULT IFNULL(NULLIF(CurrencyRate, 0), 1);
	IF SourceClass = pjm5ClassOf('Pjm5.Invoice') THEN
		INSERT INTO Statement (Number, Date, FileAs, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode, CurrencyRate, InvoiceID,
			PeriodStart, PeriodEnd)
		SELECT Number, IFNULL(`Date`, CURRENT_DATE), FileAs, i.ProjectID, i.SupplierCompanyID, i.CustomerCompanyID, CurrencyCode, r, i.ID,
			PeriodStart, PeriodEnd FROM Invoice i WHERE i.ID = ID;
		SET statementID = LAST_INSERT_ID();
		INSERT INTO FinanceLine (OwnerClass, OwnerID, DocumentClass, DocumentID, Description, Amount, UOMID, VATIsIncluded, VATRate, Price, VAT,
			PricePC, VATPC, ServiceTypeID, SortKey)
		SELECT cls, statementID, SourceClass, ID, l.Description, l.Amount, l.UOMID, l.VATIsIncluded, l.VATRate, ROUND(l.PricePC / r, 2),
			ROUND(l.VATPC / r, 2), l.PricePC, l.VATPC, l.ServiceTypeID, l.SortKey
		FROM FinanceLine l WHERE l.OwnerClass = SourceClass AND l.OwnerID = ID;
	ELSE
		INSERT INTO Statement (Number, Date, FileAs, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode, CurrencyRate, PeriodStart, PeriodEnd)
		SELECT Number, IFNULL(`Date`, CURRENT_DATE), FileAs, c.ProjectID, c.SupplierCompanyID, c.CustomerCompanyID, CurrencyCode, r,
			PeriodStart, PeriodEnd FROM Calculation c WHERE c.ID = ID;
		SET statementID = LAST_INSERT_ID();
		INSERT INTO FinanceLine (OwnerClass, OwnerID, DocumentClass, DocumentID, Description, Amount, VATIsIncluded, VATRate, Price, VAT, PricePC,
			VATPC, ServiceTypeID, SortKey)
		SELECT cls, statementID, SourceClass, ID, l.Description, l.Amount, 0, IFNULL(c.VATRate, pjm5ProjectVATRate(c.ProjectID)),
			ROUND(l.PricePC / r, 2), ROUND(l.Amount * l.PricePC * IFNULL(c.VATRate, pjm5ProjectVATRate(c.ProjectID)) / r, 2), l.PricePC,
			ROUND(l.Amount * l.PricePC * IFNULL(c.VATRate, pjm5ProjectVATRate(c.ProjectID)), 2), c.ServiceTypeID, LPAD(l.ID, 10, '0')
		FROM CalculationLine l JOIN Calculation c ON c.ID = l.CalculationID WHERE l.CalculationID = ID;
	END IF;
	SELECT s.ID, cls AS Class, s.State, s.FileAs FROM Statement s WHERE s.ID = statementID;
END;;

CREATE PROCEDURE pjm5GenerateStatementFromInvoice(IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255),
	IN PeriodStart DATETIME, IN PeriodEnd DATETIME, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4))
	CALL pjm5GenerateStatement(pjm5ClassOf('Pjm5.Invoice'), ID, Number, `Date`, FileAs, PeriodStart, PeriodEnd, CurrencyCode, CurrencyRate);;

CREATE PROCEDURE pjm5GenerateStatementFromCalculation(IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255),
	IN PeriodStart DATETIME, IN PeriodEnd DATETIME, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4))
	CALL pjm5GenerateStatement(pjm5ClassOf('Pjm5.Calculation'), ID, Number, `Date`, FileAs, PeriodStart, PeriodEnd, CurrencyCode, CurrencyRate);;

-- A statement of the service assignment's price for the period, in its CurrencyCode: the price in the assignment's currency
-- times the CurrencyRate the dialog gives (units of the national currency for one of the other, as Currency.GetRate gives
-- it: times it into the national currency, else divided by it), and in the contract's currency at the day's rate.
CREATE PROCEDURE pjm6GenerateStatementFromServiceAssignment(IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255),
	IN PeriodStart DATETIME, IN PeriodEnd DATETIME, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4))
BEGIN
	DECLARE statementID INT;
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf('Pjm5.Statement');
	DECLARE r DECIMAL(19,4) DEFAULT IFNULL(NULLIF(CurrencyRate, 0), 1);
	DECLARE k DECIMAL(38,10) DEFAULT IF(CurrencyCode = (SELECT x.Value FROM Parameter x WHERE x.GroupName = 'CommonBusiness' AND x.Name = 'NationalCurrency'), r, 1 / r);
	DECLARE pc DECIMAL(38,10) DEFAULT IFNULL((SELECT pjm5CurrencyRate(CurrencyCode, p.CurrencyCode, IFNULL(`Date`, CURRENT_DATE))
		FROM ServiceAssignment a JOIN Project p ON p.ID = a.ProjectID WHERE a.ID = ID), 1);
	INSERT INTO Statement (Number, Date, FileAs, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode, CurrencyRate, PeriodStart, PeriodEnd)
	SELECT Number, IFNULL(`Date`, CURRENT_DATE), FileAs, a.ProjectID, p.SupplierCompanyID, p.CustomerCompanyID, CurrencyCode, pc, PeriodStart, PeriodEnd
	FROM ServiceAssignment a LEFT JOIN Project p ON p.ID = a.ProjectID WHERE a.ID = ID;
	SET statementID = LAST_INSERT_ID();
	INSERT INTO FinanceLine (OwnerClass, OwnerID, DocumentClass, DocumentID, Description, Amount, VATIsIncluded, VATRate, Price, VAT, PricePC, VATPC,
		ServiceTypeID)
	SELECT cls, statementID, pjm5ClassOf('Pjm5.ServiceAssignment'), a.ID, a.FileAs, 1, a.VATIsIncluded, pjm5ProjectVATRate(a.ProjectID),
		ROUND(a.Price * a.RateMultiplier * k, 2), ROUND(a.Price * a.RateMultiplier * k * pjm5ProjectVATRate(a.ProjectID) / IF(a.VATIsIncluded, 1 + pjm5ProjectVATRate(a.ProjectID), 1), 2),
		ROUND(a.Price * a.RateMultiplier * k * pc, 2), ROUND(a.Price * a.RateMultiplier * k * pc * pjm5ProjectVATRate(a.ProjectID) / IF(a.VATIsIncluded, 1 + pjm5ProjectVATRate(a.ProjectID), 1), 2), a.ServiceTypeID
	FROM ServiceAssignment a WHERE a.ID = ID;
	SELECT s.ID, cls AS Class, s.State, s.FileAs FROM Statement s WHERE s.ID = statementID;
END;;

CREATE PROCEDURE pjm6GetProjectStatementCurrency(IN ProjectID INT)
	SELECT p.CurrencyCode FROM Project p WHERE p.ID = ProjectID;;

-- Factures: lines (their own totals) and the payments (advances) they stand for.
CREATE PROCEDURE pjm5FactureGet(IN ID INT)
BEGIN
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf('Pjm5.Facture');
	SELECT f.ID, pjm5ClassGuid('Pjm5.Facture') AS Guid, cls AS Class, f.State, f.Flag, f.Number, f.Date, f.FileAs, f.Comments, f.ProjectID,
		f.SupplierCompanyID, f.CustomerCompanyID, f.CurrencyCode, f.CurrencyRate, f.BaseCurrencyRate, f.PaymentID, f.Scale,
		p.CurrencyCode AS ProjectCurrencyCode, p.ApplyVAT,
		CAST(IFNULL(SUM(l.Total), 0) AS DECIMAL(19,4)) AS Total, CAST(IFNULL(SUM(l.VAT), 0) AS DECIMAL(19,4)) AS VAT,
		CAST(IFNULL(SUM(l.TotalWithVAT), 0) AS DECIMAL(19,4)) AS TotalWithVAT,
		CAST(IFNULL(SUM(l.TotalPC), 0) AS DECIMAL(19,4)) AS TotalPC, CAST(IFNULL(SUM(l.VATPC), 0) AS DECIMAL(19,4)) AS VATPC,
		CAST(IFNULL(SUM(l.TotalWithVATPC), 0) AS DECIMAL(19,4)) AS TotalWithVATPC
	FROM Facture f LEFT JOIN Project p ON p.ID = f.ProjectID LEFT JOIN FinanceLine l ON l.OwnerClass = cls AND l.OwnerID = f.ID
	WHERE f.ID = ID GROUP BY f.ID;
	CALL pjm5FinanceLinesGet(cls, ID);
	SELECT f.ID AS FactureID, f.PaymentID FROM Facture f WHERE f.ID = ID AND f.PaymentID IS NOT NULL;
END;;

CREATE PROCEDURE pjm5FactureCreate(IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255), IN Comments TEXT, IN ProjectID INT,
	IN SupplierCompanyID INT, IN CustomerCompanyID INT, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4), IN BaseCurrencyRate DECIMAL(19,4),
	IN Flag INT)
BEGIN
	CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
	INSERT INTO Facture (Number, Date, FileAs, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode, CurrencyRate,
		BaseCurrencyRate, Flag)
	VALUES (Number, IFNULL(`Date`, CURRENT_DATE), FileAs, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode, CurrencyRate,
		BaseCurrencyRate, IFNULL(Flag, 0));
	CALL pjm5FactureGet(LAST_INSERT_ID());
END;;

CREATE PROCEDURE pjm5FactureUpdate(IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255), IN Comments TEXT,
	IN ProjectID INT, IN SupplierCompanyID INT, IN CustomerCompanyID INT, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4),
	IN BaseCurrencyRate DECIMAL(19,4), IN Flag INT)
BEGIN
	DECLARE oldSupplier INT;
	DECLARE oldDate DATETIME;
	SELECT f.SupplierCompanyID, f.Date INTO oldSupplier, oldDate FROM Facture f WHERE f.ID = ID;
	CALL pjm6CheckFinancePeriod(oldSupplier, oldDate);
	CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
	UPDATE Facture f SET f.Number = Number, f.Date = `Date`, f.FileAs = FileAs, f.Comments = Comments, f.ProjectID = ProjectID,
		f.SupplierCompanyID = SupplierCompanyID, f.CustomerCompanyID = CustomerCompanyID, f.CurrencyCode = CurrencyCode,
		f.CurrencyRate = CurrencyRate, f.BaseCurrencyRate = BaseCurrencyRate, f.Flag = IFNULL(Flag, 0)
	WHERE f.ID = ID;
	CALL pjm5FactureGet(ID);
END;;

-- Saves a facture from its data set's XML (FactureData: Facture and the Payment it stands for) and returns it as pjm5FactureGet.
CREATE PROCEDURE pjm5FactureSave(IN `Xml` LONGTEXT)
BEGIN
	DECLARE fid INT DEFAULT pjmXmlValue(`Xml`, '/*/Facture/ID');
	DECLARE supplier INT DEFAULT pjmXmlValue(`Xml`, '/*/Facture/SupplierCompanyID');
	DECLARE d DATETIME DEFAULT IFNULL(pjmXmlDate(`Xml`, '/*/Facture/Date'), CURRENT_DATE);
	DECLARE oldSupplier INT;
	DECLARE oldDate DATETIME;
	CALL pjm6CheckFinancePeriod(supplier, d);
	IF fid IS NULL OR fid < 0 THEN
		INSERT INTO Facture (Date, SupplierCompanyID) VALUES (d, supplier);
		SET fid = LAST_INSERT_ID();
	ELSE
		SELECT f.SupplierCompanyID, f.Date INTO oldSupplier, oldDate FROM Facture f WHERE f.ID = fid;
		CALL pjm6CheckFinancePeriod(oldSupplier, oldDate);
	END IF;
	UPDATE Facture f SET f.Number = pjmXmlValue(`Xml`, '/*/Facture/Number'), f.Date = d, f.FileAs = pjmXmlValue(`Xml`, '/*/Facture/FileAs'),
		f.Comments = pjmXmlValue(`Xml`, '/*/Facture/Comments'), f.ProjectID = pjmXmlValue(`Xml`, '/*/Facture/ProjectID'),
		f.SupplierCompanyID = supplier, f.CustomerCompanyID = pjmXmlValue(`Xml`, '/*/Facture/CustomerCompanyID'),
		f.CurrencyCode = pjmXmlValue(`Xml`, '/*/Facture/CurrencyCode'), f.CurrencyRate = pjmXmlValue(`Xml`, '/*/Facture/CurrencyRate'),
		f.BaseCurrencyRate = pjmXmlValue(`Xml`, '/*/Facture/BaseCurrencyRate'), f.Flag = IFNULL(pjmXmlValue(`Xml`, '/*/Facture/Flag'), 0),
		f.PaymentID = pjmXmlValue(`Xml`, '/*/Payment[1]/PaymentID')
	WHERE f.ID = fid;
	CALL pjm5FactureGet(fid);
END;;

CREATE PROCEDURE pjm5FactureBrowse()
	SELECT f.ID, pjm5ClassGuid('Pjm5.Facture') AS Guid, pjm5ClassOf('Pjm5.Facture') AS Class, f.State, f.Flag, f.Number, f.Date, f.FileAs, c.FileAs AS Customer, f.CurrencyCode
	FROM Facture f LEFT JOIN Company c ON c.ID = f.CustomerCompanyID ORDER BY f.Date DESC, f.ID DESC;;

CREATE PROCEDURE pjm5FactureLineUpdate(IN ID INT, IN FactureID INT, IN DocumentClass SMALLINT, IN DocumentID INT, IN UOMID INT,
	IN Amount DECIMAL(19,4), IN VATIsIncluded TINYINT(1), IN VATRate DECIMAL(9,4), IN OriginalPrice DECIMAL(19,4), IN Price DECIMAL(19,4),
	IN Total DECIMAL(19,4), IN Excise DECIMAL(19,4), IN VAT DECIMAL(19,4), IN TotalWithVAT DECIMAL(19,4), IN OriginalPricePC DECIMAL(19,4),
	IN PricePC DECIMAL(19,4), IN TotalPC DECIMAL(19,4), IN ExcisePC DECIMAL(19,4), IN VATPC DECIMAL(19,4), IN TotalWithVATPC DECIMAL(19,4),
	IN Country VARCHAR(100), IN CustomDeclaration VARCHAR(100), IN Description TEXT, IN BasePrice INT, IN SortKey VARCHAR(50),
	IN EditedInPaymentCurrency TINYINT(1))
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf('Pjm5.Facture');
	SELECT f.SupplierCompanyID, f.Date INTO supplier, d FROM Facture f WHERE f.ID = FactureID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	IF ID IS NULL OR ID < 0 THEN
		INSERT INTO FinanceLine (OwnerClass, OwnerID) VALUES (cls, FactureID);
		SET ID = LAST_INSERT_ID();
	END IF;
	UPDATE FinanceLine l SET l.DocumentClass = DocumentClass, l.DocumentID = DocumentID, l.UOMID = UOMID, l.Amount = IFNULL(Amount, 1),
		l.VATIsIncluded = IFNULL(VATIsIncluded, 0), l.VATRate = IFNULL(VATRate, 0), l.Price = OriginalPrice, l.Total = Total, l.Excise = Excise,
		l.VAT = VAT, l.TotalWithVAT = TotalWithVAT, l.PricePC = OriginalPricePC, l.TotalPC = TotalPC, l.ExcisePC = ExcisePC, l.VATPC = VATPC,
		l.TotalWithVATPC = TotalWithVATPC, l.Country = Country, l.CustomDeclaration = CustomDeclaration, l.Description = Description,
		l.BasePrice = IFNULL(BasePrice, 1), l.SortKey = SortKey, l.EditedInPaymentCurrency = IFNULL(EditedInPaymentCurrency, 0)
	WHERE l.ID = ID;
END;;

CREATE PROCEDURE pjm5FactureLineDelete(IN ID INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT f.SupplierCompanyID, f.Date INTO supplier, d FROM FinanceLine l JOIN Facture f ON f.ID = l.OwnerID WHERE l.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	DELETE FROM FinanceLine WHERE FinanceLine.ID = ID;
END;;

-- Credit memos.
CREATE PROCEDURE pjm5CreditMemoGet(IN ID INT)
	SELECT m.ID, pjm5ClassGuid('Pjm5.CreditMemo') AS Guid, pjm5ClassOf('Pjm5.CreditMemo') AS Class, m.State, m.Flag, m.Number, m.Date, m.FileAs,
		m.Comments, m.ProjectID, m.SupplierCompanyID, m.CustomerCompanyID, m.CurrencyCode, m.CurrencyRate, m.BaseCurrencyRate, m.PaymentTypeID,
		m.PayeeBankAccountID, m.PayeeBankAccountID AS BankAccountID, m.InvoiceID, m.Value, m.VAT, p.CurrencyCode AS ProjectCurrencyCode
	FROM CreditMemo m LEFT JOIN Project p ON p.ID = m.ProjectID WHERE m.ID = ID;;

CREATE PROCEDURE pjm5CreditMemoCreate(IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255), IN Comments TEXT, IN ProjectID INT,
	IN SupplierCompanyID INT, IN CustomerCompanyID INT, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4), IN BaseCurrencyRate DECIMAL(19,4),
	IN PaymentTypeID INT, IN PayeeBankAccountID INT, IN InvoiceID INT, IN Value DECIMAL(19,4), IN VAT DECIMAL(19,4), IN Flag INT)
BEGIN
	CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
	INSERT INTO CreditMemo (Number, Date, FileAs, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode, CurrencyRate,
		BaseCurrencyRate, PaymentTypeID, PayeeBankAccountID, InvoiceID, Value, VAT, Flag)
	VALUES (Number, IFNULL(`Date`, CURRENT_DATE), FileAs, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode, CurrencyRate,
		BaseCurrencyRate, PaymentTypeID, PayeeBankAccountID, InvoiceID, IFNULL(Value, 0), IFNULL(VAT, 0), IFNULL(Flag, 0));
	CALL pjm5CreditMemoGet(LAST_INSERT_ID());
END;;

CREATE PROCEDURE pjm5CreditMemoUpdate(IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255), IN Comments TEXT,
	IN ProjectID INT, IN SupplierCompanyID INT, IN CustomerCompanyID INT, IN CurrencyCode CHAR(3), IN CurrencyRate DECIMAL(19,4),
	IN BaseCurrencyRate DECIMAL(19,4), IN PaymentTypeID INT, IN PayeeBankAccountID INT, IN InvoiceID INT, IN Value DECIMAL(19,4),
	IN VAT DECIMAL(19,4), IN Flag INT)
BEGIN
	DECLARE oldSupplier INT;
	DECLARE oldDate DATETIME;
	SELECT m.SupplierCompanyID, m.Date INTO oldSupplier, oldDate FROM CreditMemo m WHERE m.ID = ID;
	CALL pjm6CheckFinancePeriod(oldSupplier, oldDate);
	CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
	UPDATE CreditMemo m SET m.Number = Number, m.Date = `Date`, m.FileAs = FileAs, m.Comments = Comments, m.ProjectID = ProjectID,
		m.SupplierCompanyID = SupplierCompanyID, m.CustomerCompanyID = CustomerCompanyID, m.CurrencyCode = CurrencyCode,
		m.CurrencyRate = CurrencyRate, m.BaseCurrencyRate = BaseCurrencyRate, m.PaymentTypeID = PaymentTypeID,
		m.PayeeBankAccountID = PayeeBankAccountID, m.InvoiceID = InvoiceID, m.Value = IFNULL(Value, 0), m.VAT = IFNULL(VAT, 0),
		m.Flag = IFNULL(Flag, 0)
	WHERE m.ID = ID;
	CALL pjm5CreditMemoGet(ID);
END;;

CREATE PROCEDURE pjm5CreditMemoBrowse()
	SELECT m.ID, pjm5ClassGuid('Pjm5.CreditMemo') AS Guid, pjm5ClassOf('Pjm5.CreditMemo') AS Class, m.State, m.Flag, m.Number, m.Date, m.FileAs, c.FileAs AS Customer, m.Value, m.CurrencyCode
	FROM CreditMemo m LEFT JOIN Company c ON c.ID = m.CustomerCompanyID ORDER BY m.Date DESC, m.ID DESC;;

-- Payments and their lines against invoices (Sum, VAT in the invoice's currency; PaymentValue, PaymentVAT in the
-- payment's). A payment whose lines take all of it is distributed (State 3); an invoice paid in full is paid (State 3).
CREATE PROCEDURE adfPaymentGet(IN ID INT)
BEGIN
	SELECT y.ID, pjm5ClassGuid('Adf.Payment') AS Guid, pjm5ClassOf('Adf.Payment') AS Class, y.State, y.Flag, y.Number, y.Date, y.FileAs,
		y.IncomingDate, y.IncomingNumber, y.PaymentTypeID, y.CurrencyCode, y.SupplierCompanyID, y.CustomerCompanyID, y.PayeeBankAccountID,
		y.PayeeBankAccountID AS BankAccountID, y.Value, y.VAT, y.Reason, y.Payer, y.ProjectID, y.BaseCurrencyRate, y.Comments,
		p.CurrencyCode AS ProjectCurrencyCode, p.ApplyVAT
	FROM Payment y LEFT JOIN Project p ON p.ID = y.ProjectID WHERE y.ID = ID;
	SELECT l.ID, l.PaymentID, l.InvoiceID, i.FileAs AS Invoice, i.Code AS Number, i.Date AS InvoiceDate, l.Sum AS Value, l.VAT, l.Sum, l.VAT AS VATSum,
		l.PaymentValue, l.PaymentVAT, l.CurrencyRate, l.Description, i.CurrencyCode
	FROM PaymentLine l JOIN Invoice i ON i.ID = l.InvoiceID WHERE l.PaymentID = ID ORDER BY l.ID;
END;;

CREATE PROCEDURE adfPaymentUpdate(IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255), IN IncomingDate DATETIME,
	IN IncomingNumber VARCHAR(50), IN PaymentTypeID INT, IN CurrencyCode CHAR(3), IN SupplierCompanyID INT, IN CustomerCompanyID INT,
	IN PayeeBankAccountID INT, IN Value DECIMAL(19,4), IN VAT DECIMAL(19,4), IN Reason TEXT, IN ProjectID INT, IN BaseCurrencyRate DECIMAL(19,4),
	IN Comments TEXT, IN Flag INT, IN Payer VARCHAR(255))
BEGIN
	IF ID IS NULL OR ID < 0 THEN
		CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
		INSERT INTO Payment (Number, Date, FileAs, IncomingDate, IncomingNumber, PaymentTypeID, CurrencyCode, SupplierCompanyID, CustomerCompanyID,
			PayeeBankAccountID, Value, VAT, Reason, Payer, ProjectID, BaseCurrencyRate, Comments, Flag)
		VALUES (IFNULL(Number, ''), IFNULL(`Date`, CURRENT_DATE), IFNULL(FileAs, IFNULL(Number, '')), IncomingDate, IncomingNumber,
			IFNULL(PaymentTypeID, 1), CurrencyCode, SupplierCompanyID, CustomerCompanyID, PayeeBankAccountID, IFNULL(Value, 0), IFNULL(VAT, 0),
			Reason, Payer, ProjectID, BaseCurrencyRate, Comments, IFNULL(Flag, 0));
		SET ID = LAST_INSERT_ID();
	ELSE
		CALL pjm6CheckFinancePeriod((SELECT y.SupplierCompanyID FROM Payment y WHERE y.ID = ID), (SELECT y.Date FROM Payment y WHERE y.ID = ID));
		CALL pjm6CheckFinancePeriod(SupplierCompanyID, `Date`);
		UPDATE Payment y SET y.Number = IFNULL(Number, ''), y.Date = `Date`, y.FileAs = IFNULL(FileAs, IFNULL(Number, '')), y.IncomingDate = IncomingDate,
			y.IncomingNumber = IncomingNumber, y.PaymentTypeID = IFNULL(PaymentTypeID, 1), y.CurrencyCode = CurrencyCode,
			y.SupplierCompanyID = SupplierCompanyID, y.CustomerCompanyID = CustomerCompanyID, y.PayeeBankAccountID = PayeeBankAccountID,
			y.Value = IFNULL(Value, 0), y.VAT = IFNULL(VAT, 0), y.Reason = Reason, y.Payer = Payer, y.ProjectID = ProjectID,
			y.BaseCurrencyRate = BaseCurrencyRate, y.Comments = Comments, y.Flag = IFNULL(Flag, 0)
		WHERE y.ID = ID;
	END IF;
	CALL adfPaymentGet(ID);
END;;

CREATE PROCEDURE adfPaymentBrowse()
	SELECT y.ID, pjm5ClassGuid('Adf.Payment') AS Guid, pjm5ClassOf('Adf.Payment') AS Class, y.State, y.Flag, y.Number, y.Date, y.FileAs, c.FileAs AS Payer, y.Value, y.CurrencyCode
	FROM Payment y LEFT JOIN Company c ON c.ID = y.CustomerCompanyID ORDER BY y.Date DESC, y.ID DESC;;

-- After a change of a payment's lines: the payment's and the invoices' states.
CREATE PROCEDURE pjm5PaymentSettle(IN PaymentID INT, IN InvoiceID INT)
BEGIN
	UPDATE Payment y SET y.State = IF(IFNULL((SELECT SUM(l.PaymentValue) FROM PaymentLine l WHERE l.PaymentID = y.ID), 0) >= y.Value, 3,
		IF(y.State = 3, 2, y.State)) WHERE y.ID = PaymentID AND y.State IN (1, 2, 3);
	UPDATE Invoice i JOIN pjm5InvoiceTotals t ON t.ID = i.ID
	SET i.State = IF(t.PaymentValue >= i.Value AND i.Value > 0, 3, IF(i.State = 3, 2, i.State))
	WHERE i.ID = InvoiceID AND i.State IN (2, 3);
END;;

CREATE PROCEDURE pjm5PaymentLineAppend(IN PaymentID INT, IN InvoiceID INT, IN PaymentValue DECIMAL(19,4), IN PaymentVAT DECIMAL(19,4),
	IN CurrencyRate DECIMAL(19,4), IN Value DECIMAL(19,4), IN VAT DECIMAL(19,4), IN Description TEXT)
BEGIN
	CALL pjm6CheckFinancePeriod((SELECT y.SupplierCompanyID FROM Payment y WHERE y.ID = PaymentID), (SELECT y.Date FROM Payment y WHERE y.ID = PaymentID));
	INSERT INTO PaymentLine (PaymentID, InvoiceID, Sum, VAT, PaymentValue, PaymentVAT, CurrencyRate, Description)
	VALUES (PaymentID, InvoiceID, IFNULL(Value, 0), IFNULL(VAT, 0), IFNULL(PaymentValue, 0), IFNULL(PaymentVAT, 0), IFNULL(CurrencyRate, 1), Description);
	CALL pjm5PaymentSettle(PaymentID, InvoiceID);
END;;

CREATE PROCEDURE pjm5PaymentLineUpdate(IN ID INT, IN PaymentID INT, IN InvoiceID INT, IN PaymentValue DECIMAL(19,4), IN PaymentVAT DECIMAL(19,4),
	IN CurrencyRate DECIMAL(19,4), IN Value DECIMAL(19,4), IN VAT DECIMAL(19,4), IN Description TEXT)
BEGIN
	DECLARE oldInvoice INT DEFAULT (SELECT l.InvoiceID FROM PaymentLine l WHERE l.ID = ID);
	CALL pjm6CheckFinancePeriod((SELECT y.SupplierCompanyID FROM Payment y WHERE y.ID = PaymentID), (SELECT y.Date FROM Payment y WHERE y.ID = PaymentID));
	UPDATE PaymentLine l SET l.InvoiceID = InvoiceID, l.Sum = IFNULL(Value, 0), l.VAT = IFNULL(VAT, 0), l.PaymentValue = IFNULL(PaymentValue, 0),
		l.PaymentVAT = IFNULL(PaymentVAT, 0), l.CurrencyRate = IFNULL(CurrencyRate, 1), l.Description = Description
	WHERE l.ID = ID;
	CALL pjm5PaymentSettle(PaymentID, oldInvoice);
	CALL pjm5PaymentSettle(PaymentID, InvoiceID);
END;;

CREATE PROCEDURE pjm5PaymentLineDelete(IN ID INT)
BEGIN
	DECLARE paymentID, invoiceID INT;
	SELECT l.PaymentID, l.InvoiceID INTO paymentID, invoiceID FROM PaymentLine l WHERE l.ID = ID;
	CALL pjm6CheckFinancePeriod((SELECT y.SupplierCompanyID FROM Payment y WHERE y.ID = paymentID), (SELECT y.Date FROM Payment y WHERE y.ID = paymentID));
	DELETE FROM PaymentLine WHERE PaymentLine.ID = ID;
	CALL pjm5PaymentSettle(paymentID, invoiceID);
END;;

-- Services, their types and prices, and their assignments to projects.
CREATE PROCEDURE pjm5ServiceTypeGet(IN ID INT)
	SELECT t.ID, pjm5ClassGuid('Pjm5.ServiceType') AS Guid, pjm5ClassOf('Pjm5.ServiceType') AS Class, t.State, t.Flag, t.Code, t.FileAs, t.Comments,
		t.Rates
	FROM ServiceType t WHERE t.ID = ID;;

CREATE PROCEDURE pjm5ServiceTypeUpdate(IN ID INT, IN Code VARCHAR(50), IN FileAs VARCHAR(255), IN Comments TEXT, IN Flag INT, IN Rates TINYINT(1))
BEGIN
	IF ID IS NULL OR ID < 0 THEN
		INSERT INTO ServiceType (Code, FileAs, Comments, Flag, Rates) VALUES (Code, FileAs, Comments, IFNULL(Flag, 0), IFNULL(Rates, 0));
		SET ID = LAST_INSERT_ID();
	ELSE
		UPDATE ServiceType t SET t.Code = Code, t.FileAs = FileAs, t.Comments = Comments, t.Flag = IFNULL(Flag, 0), t.Rates = IFNULL(Rates, 0)
		WHERE t.ID = ID;
	END IF;
	CALL pjm5ServiceTypeGet(ID);
END;;

CREATE PROCEDURE pjm5ServiceTypeBrowse()
	SELECT t.ID, pjm5ClassGuid('Pjm5.ServiceType') AS Guid, pjm5ClassOf('Pjm5.ServiceType') AS Class, t.State, t.Flag, t.Code, t.FileAs FROM ServiceType t ORDER BY t.FileAs;;

CREATE PROCEDURE pjm5ServiceGet(IN ID INT)
BEGIN
	SELECT s.ID, pjm5ClassGuid('Pjm5.Service') AS Guid, pjm5ClassOf('Pjm5.Service') AS Class, s.State, s.Flag, s.Code, s.FileAs, s.ServiceTypeID,
		s.UOMID, s.PaymentTermID, s.VATIsIncluded, s.Comments
	FROM Service s WHERE s.ID = ID;
	SELECT sp.ID, sp.ServiceID, sp.CurrencyCode, sp.Price, sp.Price AS PriceWOVAT, sp.Price AS PriceWithVAT FROM ServicePrice sp WHERE sp.ServiceID = ID ORDER BY sp.CurrencyCode;
END;;

-- Saves a service with its prices (Xml: the document's data set, ServicePrice rows CurrencyCode and Price).
CREATE PROCEDURE pjm5ServiceUpdate(IN ID INT, IN Code VARCHAR(50), IN FileAs VARCHAR(255), IN ServiceTypeID INT, IN UOMID INT,
	IN VATIsIncluded TINYINT(1), IN Comments TEXT, IN Flag INT, IN PaymentTermID INT)
BEGIN
	IF ID IS NULL OR ID < 0 THEN
		INSERT INTO Service (Code, FileAs, ServiceTypeID, UOMID, VATIsIncluded, Comments, Flag, PaymentTermID)
		VALUES (Code, FileAs, ServiceTypeID, UOMID, IFNULL(VATIsIncluded, 0), Comments, IFNULL(Flag, 0), PaymentTermID);
		SET ID = LAST_INSERT_ID();
	ELSE
		UPDATE Service s SET s.Code = Code, s.FileAs = FileAs, s.ServiceTypeID = ServiceTypeID, s.UOMID = UOMID, s.PaymentTermID = PaymentTermID,
			s.VATIsIncluded = IFNULL(VATIsIncluded, 0), s.Comments = Comments, s.Flag = IFNULL(Flag, 0) WHERE s.ID = ID;
	END IF;
	CALL pjm5ServiceGet(ID);
END;;

CREATE PROCEDURE pjm5ServicePriceUpdate(IN ServiceID INT, IN CurrencyCode CHAR(3), IN Price DECIMAL(19,4))
BEGIN
	DELETE FROM ServicePrice WHERE ServicePrice.ServiceID = ServiceID AND ServicePrice.CurrencyCode = CurrencyCode;
	IF Price IS NOT NULL THEN
		INSERT INTO ServicePrice (ServiceID, CurrencyCode, Price) VALUES (ServiceID, CurrencyCode, Price);
	END IF;
END;;

CREATE PROCEDURE pjm5ServiceBrowse()
	SELECT s.ID, pjm5ClassGuid('Pjm5.Service') AS Guid, pjm5ClassOf('Pjm5.Service') AS Class, s.State, s.Flag, s.Code, s.FileAs, t.FileAs AS ServiceType
	FROM Service s LEFT JOIN ServiceType t ON t.ID = s.ServiceTypeID ORDER BY s.FileAs;;

-- A service assignment (its Sum, VAT and SumWithVAT in its own currency) and its service's prices; its CurrencyRate is today's
-- units of the contract's currency for one of its own (as an invoice's).
CREATE PROCEDURE pjm5ServiceAssignmentGet(IN ID INT)
BEGIN
	SELECT a.ID, pjm5ClassGuid('Pjm5.ServiceAssignment') AS Guid, pjm5ClassOf('Pjm5.ServiceAssignment') AS Class, a.State, a.Flag, a.FileAs,
		a.ProjectID, a.ServiceID, a.ServiceTypeID, a.PaymentTermID, IFNULL(a.CurrencyCode, p.CurrencyCode) AS CurrencyCode, a.RateMultiplier,
		a.Price, a.VATIsIncluded, a.FinanceEnable, IFNULL(a.PlannedBudget, 0) AS PlannedBudget, a.PlannedHours, IFNULL(a.ManHour, 0) AS ManHour, a.StartDate, a.EndDate, a.Comments,
		(SELECT CAST(IFNULL(SUM(TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime)), 0) AS SIGNED) FROM ServiceRequestLine l
			JOIN TimeEntry t ON t.DocumentClass = pjm5ClassOf('Pjm5.ServiceRequest') AND t.DocumentID = l.ServiceRequestID
			WHERE l.ServiceAssignmentID = a.ID) AS ActualManHour,
		(SELECT CAST(IFNULL(SUM(l.FactAmount * l.Price), 0) AS DECIMAL(19,4)) FROM ServiceRequestLine l WHERE l.ServiceAssignmentID = a.ID) AS ActualBudget,
		p.ApplyVAT, p.ContractSubject, CAST(IF(a.VATIsIncluded, a.Price / (1 + pjm5ProjectVATRate(a.ProjectID)), a.Price) AS DECIMAL(19,4)) AS PriceWOVAT,
		CAST(IF(a.VATIsIncluded, a.Price, a.Price * (1 + pjm5ProjectVATRate(a.ProjectID))) AS DECIMAL(19,4)) AS PriceWithVAT,
		CAST(IF(a.VATIsIncluded, a.Price / (1 + pjm5ProjectVATRate(a.ProjectID)), a.Price) AS DECIMAL(19,4)) AS `Sum`,
		CAST(IF(a.VATIsIncluded, a.Price - a.Price / (1 + pjm5ProjectVATRate(a.ProjectID)), a.Price * pjm5ProjectVATRate(a.ProjectID)) AS DECIMAL(19,4)) AS VAT,
		CAST(IF(a.VATIsIncluded, a.Price, a.Price * (1 + pjm5ProjectVATRate(a.ProjectID))) AS DECIMAL(19,4)) AS SumWithVAT, p.SupplierCompanyID,
		CAST(pjm5CurrencyRate(IFNULL(a.CurrencyCode, p.CurrencyCode), p.CurrencyCode, CURRENT_DATE) AS DECIMAL(19,6)) AS CurrencyRate
	FROM ServiceAssignment a LEFT JOIN Project p ON p.ID = a.ProjectID WHERE a.ID = ID;
	SELECT sp.ID, sp.ServiceID, sp.CurrencyCode, sp.Price FROM ServiceAssignment a JOIN ServicePrice sp ON sp.ServiceID = a.ServiceID
	WHERE a.ID = ID ORDER BY sp.CurrencyCode;
END;;

-- Saves a service assignment from its document's XML (the editor and the price wizards of Garrotro.ProjectMate.UI send the data set read by
-- pjm5ServiceAssignmentGet, the price possibly changed): pjm5ServiceAssignmentSave with its fields.
CREATE PROCEDURE pjm5ServiceAssignmentUpdate(IN `Xml` LONGTEXT)
	CALL pjm5ServiceAssignmentSave(pjmXmlValue(`Xml`, '//ServiceAssignment/ID'), pjmXmlValue(`Xml`, '//ServiceAssignment/FileAs'),
		pjmXmlValue(`Xml`, '//ServiceAssignment/ProjectID'), pjmXmlValue(`Xml`, '//ServiceAssignment/ServiceID'),
		pjmXmlValue(`Xml`, '//ServiceAssignment/ServiceTypeID'), pjmXmlValue(`Xml`, '//ServiceAssignment/PaymentTermID'),
		pjmXmlValue(`Xml`, '//ServiceAssignment/CurrencyCode'), pjmXmlValue(`Xml`, '//ServiceAssignment/RateMultiplier'),
		pjmXmlValue(`Xml`, '//ServiceAssignment/Price'), pjmXmlValue(`Xml`, '//ServiceAssignment/VATIsIncluded') = 'true',
		IFNULL(pjmXmlValue(`Xml`, '//ServiceAssignment/FinanceEnable'), 'true') = 'true', pjmXmlValue(`Xml`, '//ServiceAssignment/PlannedBudget'),
		pjmXmlValue(`Xml`, '//ServiceAssignment/PlannedHours'), pjmXmlDate(`Xml`, '//ServiceAssignment/StartDate'),
		pjmXmlDate(`Xml`, '//ServiceAssignment/EndDate'), pjmXmlValue(`Xml`, '//ServiceAssignment/Comments'),
		pjmXmlValue(`Xml`, '//ServiceAssignment/Flag'), pjmXmlValue(`Xml`, '//ServiceAssignment/ManHour'));;

CREATE PROCEDURE pjm5ServiceAssignmentSave(IN ID INT, IN FileAs VARCHAR(255), IN ProjectID INT, IN ServiceID INT, IN ServiceTypeID INT,
	IN PaymentTermID INT, IN CurrencyCode CHAR(3), IN RateMultiplier DECIMAL(9,4), IN Price DECIMAL(19,4), IN VATIsIncluded TINYINT(1),
	IN FinanceEnable TINYINT(1), IN PlannedBudget DECIMAL(19,4), IN PlannedHours DECIMAL(19,4), IN StartDate DATETIME, IN EndDate DATETIME,
	IN Comments TEXT, IN Flag INT, IN ManHour INT)
BEGIN
	IF ID IS NULL OR ID < 0 THEN
		INSERT INTO ServiceAssignment (FileAs, ProjectID, ServiceID, ServiceTypeID, PaymentTermID, CurrencyCode, RateMultiplier, Price, VATIsIncluded,
			FinanceEnable, PlannedBudget, PlannedHours, StartDate, EndDate, Comments, Flag, ManHour)
		VALUES (IFNULL(FileAs, ''), ProjectID, ServiceID, ServiceTypeID, PaymentTermID, CurrencyCode, IFNULL(RateMultiplier, 1), IFNULL(Price, 0),
			IFNULL(VATIsIncluded, 0), IFNULL(FinanceEnable, 1), PlannedBudget, PlannedHours, StartDate, EndDate, Comments, IFNULL(Flag, 0), ManHour);
		SET ID = LAST_INSERT_ID();
	ELSE
		UPDATE ServiceAssignment a SET a.FileAs = IFNULL(FileAs, ''), a.ProjectID = ProjectID, a.ServiceID = ServiceID, a.ServiceTypeID = ServiceTypeID,
			a.PaymentTermID = PaymentTermID, a.CurrencyCode = CurrencyCode, a.RateMultiplier = IFNULL(RateMultiplier, 1), a.Price = IFNULL(Price, 0),
			a.VATIsIncluded = IFNULL(VATIsIncluded, 0), a.FinanceEnable = IFNULL(FinanceEnable, 1), a.PlannedBudget = PlannedBudget,
			a.PlannedHours = PlannedHours, a.StartDate = StartDate, a.EndDate = EndDate, a.Comments = Comments, a.Flag = IFNULL(Flag, 0),
			a.ManHour = ManHour
		WHERE a.ID = ID;
	END IF;
	CALL pjm5ServiceAssignmentGet(ID);
END;;

CREATE PROCEDURE pjm5ServiceAssignmentBrowse()
	SELECT a.ID, pjm5ClassGuid('Pjm5.ServiceAssignment') AS Guid, pjm5ClassOf('Pjm5.ServiceAssignment') AS Class, a.State, a.Flag, a.FileAs, p.FileAs AS Project, s.FileAs AS Service, a.Price
	FROM ServiceAssignment a LEFT JOIN Project p ON p.ID = a.ProjectID LEFT JOIN Service s ON s.ID = a.ServiceID ORDER BY a.FileAs;;

-- The price of a service assignment (in its currency) for a service request line.
CREATE PROCEDURE pjm5ServiceAssignmentInfo(IN ID INT)
	SELECT a.ID, a.FileAs, CAST(a.Price * a.RateMultiplier AS DECIMAL(19,4)) AS Price, a.VATIsIncluded, a.ServiceTypeID,
		IFNULL(a.CurrencyCode, p.CurrencyCode) AS CurrencyCode, a.FinanceEnable, pjm5Bit(p.ApplyVAT) AS ProjectApplyVAT
	FROM ServiceAssignment a LEFT JOIN Project p ON p.ID = a.ProjectID WHERE a.ID = ID;;

-- Service requests and their lines.
CREATE PROCEDURE pjm5ServiceRequestGet(IN ID INT)
BEGIN
	DECLARE cls SMALLINT DEFAULT pjm5ClassOf('Pjm5.ServiceRequest');
	SELECT r.ID, pjm5ClassGuid('Pjm5.ServiceRequest') AS Guid, cls AS Class, r.State, r.Flag, r.Number, r.Date, r.FileAs, r.Description,
		r.Comments, r.ProjectID, r.SupplierCompanyID, r.CustomerCompanyID, r.EmployeeID, r.ServiceTypeID, r.CurrencyCode, r.StartDate, r.EndDate,
		r.FinanceEnable, r.Reminder, r.ReminderTime, p.CurrencyCode AS ProjectCurrencyCode, p.ApplyVAT AS ProjectApplyVAT, IFNULL(r.ManHour, 0) AS ManHour,
		r.Billable, r.VATIsIncluded,
		(SELECT CAST(IFNULL(SUM(TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime)), 0) AS SIGNED) FROM TimeEntry t
			WHERE t.DocumentClass = cls AND t.DocumentID = r.ID) AS ActualManHour,
		(SELECT CAST(IFNULL(SUM(TIMESTAMPDIFF(MINUTE, t.StartTime, t.EndTime) * IFNULL(t.Price, 0) / 60), 0) AS DECIMAL(19,4)) FROM TimeEntry t
			WHERE t.DocumentClass = cls AND t.DocumentID = r.ID) AS ActualBudget
	FROM ServiceRequest r LEFT JOIN Project p ON p.ID = r.ProjectID WHERE r.ID = ID;
	SELECT l.ID, l.ServiceRequestID, l.ServiceAssignmentID, a.FileAs AS Assignment, l.Description, l.RequestAmount, l.FactAmount, l.Price,
		CAST(l.FactAmount * l.Price AS DECIMAL(19,4)) AS `Sum`
	FROM ServiceRequestLine l LEFT JOIN ServiceAssignment a ON a.ID = l.ServiceAssignmentID WHERE l.ServiceRequestID = ID ORDER BY l.ID;
	CALL pjm5RecurrencePatternGet(cls, ID);
END;;

CREATE PROCEDURE pjm5ServiceRequestUpdate(IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255), IN Description TEXT,
	IN Comments TEXT, IN ProjectID INT, IN SupplierCompanyID INT, IN CustomerCompanyID INT, IN EmployeeID INT, IN ServiceTypeID INT,
	IN CurrencyCode CHAR(3), IN StartDate DATETIME, IN EndDate DATETIME, IN FinanceEnable TINYINT(1), IN Reminder TINYINT(1),
	IN ReminderTime DATETIME, IN Flag INT, IN ManHour INT, IN Billable TINYINT(1), IN VATIsIncluded TINYINT(1))
BEGIN
	IF ID IS NULL OR ID < 0 THEN
		INSERT INTO ServiceRequest (Number, Date, FileAs, Description, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID, EmployeeID,
			ServiceTypeID, CurrencyCode, StartDate, EndDate, FinanceEnable, Reminder, ReminderTime, Flag, ManHour, Billable, VATIsIncluded)
		VALUES (Number, IFNULL(`Date`, CURRENT_DATE), FileAs, Description, Comments, ProjectID, SupplierCompanyID, CustomerCompanyID, EmployeeID,
			ServiceTypeID, CurrencyCode, StartDate, EndDate, IFNULL(FinanceEnable, 1), IFNULL(Reminder, 0), ReminderTime, IFNULL(Flag, 0), ManHour,
			IFNULL(Billable, 1), IFNULL(VATIsIncluded, 0));
		SET ID = LAST_INSERT_ID();
	ELSE
		UPDATE ServiceRequest r SET r.Number = Number, r.Date = `Date`, r.FileAs = FileAs, r.Description = Description, r.Comments = Comments,
			r.ProjectID = ProjectID, r.SupplierCompanyID = SupplierCompanyID, r.CustomerCompanyID = CustomerCompanyID, r.EmployeeID = EmployeeID,
			r.ServiceTypeID = ServiceTypeID, r.CurrencyCode = CurrencyCode, r.StartDate = StartDate, r.EndDate = EndDate,
			r.FinanceEnable = IFNULL(FinanceEnable, 1), r.Reminder = IFNULL(Reminder, 0), r.ReminderTime = ReminderTime, r.Flag = IFNULL(Flag, 0),
			r.ManHour = ManHour, r.Billable = IFNULL(Billable, 1), r.VATIsIncluded = IFNULL(VATIsIncluded, 0)
		WHERE r.ID = ID;
	END IF;
	CALL pjm5ServiceRequestGet(ID);
END;;

CREATE PROCEDURE pjm5ServiceRequestBrowse()
	SELECT r.ID, pjm5ClassGuid('Pjm5.ServiceRequest') AS Guid, pjm5ClassOf('Pjm5.ServiceRequest') AS Class, r.State, r.Flag, r.Number, r.Date, r.FileAs, p.FileAs AS Project,
		r.EndDate AS DueDate
	FROM ServiceRequest r LEFT JOIN Project p ON p.ID = r.ProjectID ORDER BY r.Date DESC, r.ID DESC;;

CREATE PROCEDURE pjm5ServiceRequestLineUpdate(IN ID INT, IN ServiceRequestID INT, IN ServiceAssignmentID INT, IN Description TEXT,
	IN RequestAmount DECIMAL(19,4), IN FactAmount DECIMAL(19,4), IN Price DECIMAL(19,4))
BEGIN
	IF ID IS NULL OR ID < 0 THEN
		INSERT INTO ServiceRequestLine (ServiceRequestID, ServiceAssignmentID, Description, RequestAmount, FactAmount, Price)
		VALUES (ServiceRequestID, ServiceAssignmentID, Description, IFNULL(RequestAmount, 0), IFNULL(FactAmount, 0), IFNULL(Price, 0));
	ELSE
		UPDATE ServiceRequestLine l SET l.ServiceAssignmentID = ServiceAssignmentID, l.Description = Description,
			l.RequestAmount = IFNULL(RequestAmount, 0), l.FactAmount = IFNULL(FactAmount, 0), l.Price = IFNULL(Price, 0)
		WHERE l.ID = ID;
	END IF;
END;;

CREATE PROCEDURE pjm5ServiceRequestLineDelete(IN ID INT)
	DELETE FROM ServiceRequestLine WHERE ServiceRequestLine.ID = ID;;

-- Contract addenda.
CREATE PROCEDURE pjm5ContractAddendumGet(IN ID INT)
	SELECT a.ID, pjm5ClassGuid('Pjm5.ContractAddendum') AS Guid, pjm5ClassOf('Pjm5.ContractAddendum') AS Class, a.State, a.Flag, a.Number,
		a.Date, a.FileAs, a.Comments, a.ProjectID, p.FileAs AS Project
	FROM ContractAddendum a LEFT JOIN Project p ON p.ID = a.ProjectID WHERE a.ID = ID;;

CREATE PROCEDURE pjm5ContractAddendumUpdate(IN ID INT, IN Number VARCHAR(50), IN `Date` DATETIME, IN FileAs VARCHAR(255), IN Comments TEXT,
	IN ProjectID INT, IN Flag INT)
BEGIN
	IF ID IS NULL OR ID < 0 THEN
		INSERT INTO ContractAddendum (Number, Date, FileAs, Comments, ProjectID, Flag)
		VALUES (Number, IFNULL(`Date`, CURRENT_DATE), FileAs, Comments, ProjectID, IFNULL(Flag, 0));
		SET ID = LAST_INSERT_ID();
	ELSE
		UPDATE ContractAddendum a SET a.Number = Number, a.Date = `Date`, a.FileAs = FileAs, a.Comments = Comments, a.ProjectID = ProjectID,
			a.Flag = IFNULL(Flag, 0) WHERE a.ID = ID;
	END IF;
	CALL pjm5ContractAddendumGet(ID);
END;;

-- The balance of a customer (of one project when given): what is owed by age, sales and payments by period.
CREATE PROCEDURE pjm5ProjectBalanceGet(IN CompanyID INT, IN ProjectID INT)
	SELECT CAST(SUM(IF(b.Due < CURRENT_DATE, b.Open, 0)) AS DECIMAL(19,4)) AS Overdue,
		CAST(SUM(IF(DATEDIFF(CURRENT_DATE, b.Date) BETWEEN 0 AND 30, b.Open, 0)) AS DECIMAL(19,4)) AS d30,
		CAST(SUM(IF(DATEDIFF(CURRENT_DATE, b.Date) BETWEEN 31 AND 60, b.Open, 0)) AS DECIMAL(19,4)) AS d60,
		CAST(SUM(IF(DATEDIFF(CURRENT_DATE, b.Date) BETWEEN 61 AND 90, b.Open, 0)) AS DECIMAL(19,4)) AS d90,
		CAST(SUM(IF(DATEDIFF(CURRENT_DATE, b.Date) > 90, b.Open, 0)) AS DECIMAL(19,4)) AS Over90,
		CAST(SUM(b.Open) AS DECIMAL(19,4)) AS Total, CAST(NULL AS DECIMAL(19,4)) AS AverageDaysToPay, CAST(NULL AS DECIMAL(19,4)) AS AverageDaysToPayYTD,
		CAST(SUM(IF(b.Date >= DATE_FORMAT(CURRENT_DATE, '%Y-%m-01'), b.Value, 0)) AS DECIMAL(19,4)) AS SalesMTD,
		CAST(SUM(IF(YEAR(b.Date) = YEAR(CURRENT_DATE), b.Value, 0)) AS DECIMAL(19,4)) AS SalesYTD,
		CAST(SUM(IF(YEAR(b.Date) = YEAR(CURRENT_DATE) - 1, b.Value, 0)) AS DECIMAL(19,4)) AS SalesLY,
		CAST(SUM(IF(b.Date >= DATE_FORMAT(CURRENT_DATE, '%Y-%m-01'), b.Paid, 0)) AS DECIMAL(19,4)) AS PaymentMTD,
		CAST(SUM(IF(YEAR(b.Date) = YEAR(CURRENT_DATE), b.Paid, 0)) AS DECIMAL(19,4)) AS PaymentYTD,
		CAST(SUM(IF(YEAR(b.Date) = YEAR(CURRENT_DATE) - 1, b.Paid, 0)) AS DECIMAL(19,4)) AS PaymentLY,
		CAST(SUM(b.Value) AS DECIMAL(19,4)) AS LifetimeSales,
		CAST((SELECT IFNULL(SUM(l.TotalWithVAT), 0) FROM Statement s JOIN FinanceLine l ON l.OwnerClass = pjm5ClassOf('Pjm5.Statement') AND l.OwnerID = s.ID
			WHERE s.CustomerCompanyID = CompanyID AND (ProjectID IS NULL OR s.ProjectID = ProjectID)) AS DECIMAL(19,4)) AS LifetimeStatements,
		CAST(0 AS DECIMAL(19,4)) AS BadDebt
	FROM (SELECT i.Date, IFNULL(i.DueDate, i.Date) AS Due, i.Value, t.PaymentValue AS Paid, i.Value - t.PaymentValue AS Open
		FROM Invoice i JOIN pjm5InvoiceTotals t ON t.ID = i.ID
		WHERE i.State >= 2 AND i.CustomerCompanyID = CompanyID AND (ProjectID IS NULL OR i.ProjectID = ProjectID)) b;;

-- The money of a project by currency: invoiced, paid, still owed.
CREATE PROCEDURE pjm5ProjectBalanceBrowse(IN ProjectID INT)
	SELECT i.CurrencyCode, CAST(SUM(i.Value) AS DECIMAL(19,4)) AS Invoiced, CAST(SUM(t.PaymentValue) AS DECIMAL(19,4)) AS Paid,
		CAST(SUM(i.Value - t.PaymentValue) AS DECIMAL(19,4)) AS Balance
	FROM Invoice i JOIN pjm5InvoiceTotals t ON t.ID = i.ID WHERE i.ProjectID = ProjectID AND i.State >= 2 GROUP BY i.CurrencyCode;;

-- The billing assistant's schedules of a project (AssistantRecurrence; the project's column of the kind holds the ID).
CREATE PROCEDURE pjm6AssistantRecurrenceGet(IN ID INT)
	SELECT r.ID, r.ProjectID, r.DocumentType, r.StartDate, r.EndDate, r.Occurrences, r.RecurrenceType, r.`Interval`, r.DayOfWeekMask,
		r.Instance, r.MonthOfYear, r.DayOfMonth, r.DayTransferRule
	FROM AssistantRecurrence r WHERE r.ID = ID;;

CREATE PROCEDURE pjm6AssistantRecurrenceInsert(IN ProjectID INT, IN DocumentType INT, IN StartDate DATETIME, IN EndDate DATETIME,
	IN Occurrences INT, IN RecurrenceType INT, IN `Interval` INT, IN DayOfWeekMask INT, IN Instance INT, IN MonthOfYear INT, IN DayOfMonth INT,
	IN DayTransferRule INT)
BEGIN
	INSERT INTO AssistantRecurrence (ProjectID, DocumentType, StartDate, EndDate, Occurrences, RecurrenceType, `Interval`, DayOfWeekMask,
		Instance, MonthOfYear, DayOfMonth, DayTransferRule)
	VALUES (ProjectID, DocumentType, StartDate, EndDate, Occurrences, RecurrenceType, IFNULL(`Interval`, 1), IFNULL(DayOfWeekMask, 0),
		IFNULL(Instance, 1), IFNULL(MonthOfYear, 0), IFNULL(DayOfMonth, 1), IFNULL(DayTransferRule, 0));
	SELECT LAST_INSERT_ID() AS ID;
END;;

CREATE PROCEDURE pjm6AssistantRecurrenceUpdate(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN Occurrences INT, IN RecurrenceType INT,
	IN `Interval` INT, IN DayOfWeekMask INT, IN Instance INT, IN MonthOfYear INT, IN DayOfMonth INT, IN DayTransferRule INT)
	UPDATE AssistantRecurrence r SET r.StartDate = StartDate, r.EndDate = EndDate, r.Occurrences = Occurrences, r.RecurrenceType = RecurrenceType,
		r.`Interval` = IFNULL(`Interval`, 1), r.DayOfWeekMask = IFNULL(DayOfWeekMask, 0), r.Instance = IFNULL(Instance, 1),
		r.MonthOfYear = IFNULL(MonthOfYear, 0), r.DayOfMonth = IFNULL(DayOfMonth, 1), r.DayTransferRule = IFNULL(DayTransferRule, 0)
	WHERE r.ID = ID;;

CREATE PROCEDURE pjm6AssistantRecurrenceDelete(IN ID INT, IN ProjectID INT, IN DocumentType INT)
BEGIN
	DELETE FROM AssistantRecurrence WHERE AssistantRecurrence.ID = ID;
	UPDATE Project p SET p.CalculationRecurrencePatternID = IF(DocumentType = 1, NULL, p.CalculationRecurrencePatternID),
		p.StatementRecurrencePatternID = IF(DocumentType = 2, NULL, p.StatementRecurrencePatternID),
		p.InvoiceRecurrencePatternID = IF(DocumentType = 3, NULL, p.InvoiceRecurrencePatternID)
	WHERE p.ID = ProjectID;
END;;

-- The first date of a schedule after After (from its start when After is NULL; NULL past its end), moved off a
-- weekend by its day transfer rule.
CREATE FUNCTION pjm6AssistantNextDate(RecurrenceID INT, After DATETIME) RETURNS DATETIME READS SQL DATA
BEGIN
	DECLARE d, startDate, endDate DATETIME;
	DECLARE kind, every, occurrences, transfer, n INT;
	SELECT r.StartDate, r.EndDate, r.RecurrenceType, GREATEST(r.`Interval`, 1), r.Occurrences, r.DayTransferRule
		INTO startDate, endDate, kind, every, occurrences, transfer FROM AssistantRecurrence r WHERE r.ID = RecurrenceID;
	IF startDate IS NULL THEN
		RETURN NULL;
	END IF;
	SET n = 0, d = DATE(startDate);
	WHILE After IS NOT NULL AND d <= DATE(After) AND n < 10000 DO
		SET n = n + 1;
		SET d = CASE kind WHEN 0 THEN DATE_ADD(DATE(startDate), INTERVAL n * every DAY) WHEN 1 THEN DATE_ADD(DATE(startDate), INTERVAL n * every WEEK)
			WHEN 10 THEN DATE_ADD(DATE(startDate), INTERVAL n * 10 DAY) WHEN 5 THEN DATE_ADD(DATE(startDate), INTERVAL n * every YEAR)
			WHEN 6 THEN DATE_ADD(DATE(startDate), INTERVAL n * every YEAR) WHEN 29 THEN DATE_ADD(DATE(startDate), INTERVAL n YEAR)
			ELSE DATE_ADD(DATE(startDate), INTERVAL n * every MONTH) END;
	END WHILE;
	IF (endDate IS NOT NULL AND d > endDate) OR (occurrences IS NOT NULL AND occurrences > 0 AND n >= occurrences) THEN
		RETURN NULL;
	END IF;
	WHILE transfer <> 0 AND DAYOFWEEK(d) IN (1, 7) DO
		SET d = DATE_ADD(d, INTERVAL IF(transfer = 1, -1, 1) DAY);
	END WHILE;
	RETURN d;
END;;

-- The next payment date of the project's documents of a class (Pjm5.Calculation, Pjm5.Statement, Pjm5.Invoice) after Date.
CREATE PROCEDURE pjm6ProjectNextPaymentDateGet(IN ProjectID INT, IN ClassName VARCHAR(100), IN `Date` DATETIME)
	SELECT pjm6AssistantNextDate(CASE ClassName WHEN 'Pjm5.Calculation' THEN p.CalculationRecurrencePatternID
		WHEN 'Pjm5.Statement' THEN p.StatementRecurrencePatternID ELSE p.InvoiceRecurrencePatternID END, `Date`) AS NextPaymentDate
	FROM Project p WHERE p.ID = ProjectID;;

CREATE PROCEDURE pjm6NextPaymentDateGet(IN ProjectID INT)
	SELECT p.ID, IFNULL(p.CalculationNextPaymentDate, pjm6AssistantNextDate(p.CalculationRecurrencePatternID, CURRENT_DATE)) AS CalculationNextPaymentDate,
		IFNULL(p.StatementNextPaymentDate, pjm6AssistantNextDate(p.StatementRecurrencePatternID, CURRENT_DATE)) AS StatementNextPaymentDate,
		IFNULL(p.InvoiceNextPaymentDate, pjm6AssistantNextDate(p.InvoiceRecurrencePatternID, CURRENT_DATE)) AS InvoiceNextPaymentDate
	FROM Project p WHERE p.ID = ProjectID;;

-- Export to 1C: when the supplier's documents were last exported, and by whom.
CREATE PROCEDURE pjm6GetLastExport1C(IN SupplierID INT, INOUT DataLastExport DATETIME, INOUT EmployeeID INT)
	SELECT e.Date, e.EmployeeID INTO DataLastExport, EmployeeID FROM Export1CLog e
	WHERE e.SupplierID = IFNULL(SupplierID, 0) ORDER BY e.Date DESC LIMIT 1;;

CREATE FUNCTION pjm6XmlText(Value TEXT) RETURNS TEXT DETERMINISTIC
	RETURN REPLACE(REPLACE(REPLACE(REPLACE(IFNULL(Value, ''), '&', '&amp;'), '<', '&lt;'), '>', '&gt;'), '"', '&quot;');;

-- The approved invoices (with their lines), statements, factures and payments of the supplier (0: every own company)
-- dated in the period as 1C's XML; ExportFlag: units 1 the period (0 since the last export: only those not exported
-- yet), tens 1 advance invoices too, hundreds 1 invoices only. Marks them exported and logs the export.
CREATE PROCEDURE Export1C(IN StartDate DATETIME, IN EndDate DATETIME, IN SupplierID INT, IN ExportFlag INT)
BEGIN
	DECLARE x LONGTEXT DEFAULT '';
	DECLARE allNew TINYINT(1) DEFAULT (ExportFlag MOD 10) = 0;
	DECLARE advances TINYINT(1) DEFAULT (ExportFlag DIV 10) MOD 10 = 1;
	DECLARE invoicesOnly TINYINT(1) DEFAULT (ExportFlag DIV 100) MOD 10 = 1;
	SET SESSION group_concat_max_len = 1073741824;
	CREATE TEMPORARY TABLE Export1CInvoice (ID INT PRIMARY KEY);
	INSERT INTO Export1CInvoice SELECT i.ID FROM Invoice i JOIN Company c ON c.ID = i.SupplierCompanyID
		WHERE i.State >= 2 AND i.Date >= StartDate AND i.Date <= EndDate AND (SupplierID = 0 AND c.Own OR i.SupplierCompanyID = SupplierID)
			AND (NOT allNew OR NOT i.ExportFlag) AND (advances OR NOT i.Advance);
	SET x = CONCAT(x, IFNULL((SELECT GROUP_CONCAT(CONCAT('<Invoice ID="', i.ID, '" Number="', pjm6XmlText(i.Code), '" Date="', DATE(i.Date),
		'" Supplier="', pjm6XmlText(s.FileAs), '" SupplierINN="', IFNULL(s.LegalCode, ''), '" Customer="', pjm6XmlText(c.FileAs),
		'" CustomerINN="', IFNULL(c.LegalCode, ''), '" Currency="', i.CurrencyCode, '" Total="', i.Value, '" VAT="', i.VAT, '" Advance="', i.Advance, '">',
		IFNULL((SELECT GROUP_CONCAT(CONCAT('<Line Description="', pjm6XmlText(l.Description), '" Amount="', l.Amount, '" Price="', IFNULL(l.Price, 0),
			'" VAT="', IFNULL(l.VAT, 0), '" VATRate="', l.VATRate, '"/>') ORDER BY l.SortKey, l.ID SEPARATOR '')
			FROM FinanceLine l WHERE l.OwnerClass = pjm5ClassOf('Pjm5.Invoice') AND l.OwnerID = i.ID), ''), '</Invoice>') ORDER BY i.Date, i.ID SEPARATOR '')
		FROM Invoice i JOIN Export1CInvoice e ON e.ID = i.ID LEFT JOIN Company s ON s.ID = i.SupplierCompanyID
			LEFT JOIN Company c ON c.ID = i.CustomerCompanyID), ''));
	IF NOT invoicesOnly THEN
		SET x = CONCAT(x, IFNULL((SELECT GROUP_CONCAT(CONCAT('<Statement ID="', st.ID, '" Number="', pjm6XmlText(st.Number), '" Date="', DATE(st.Date),
			'" Customer="', pjm6XmlText(c.FileAs), '" Currency="', IFNULL(st.CurrencyCode, ''), '" Total="',
			IFNULL((SELECT SUM(IF(l.VATIsIncluded, l.Amount * l.Price, l.Amount * l.Price + IFNULL(l.VAT, 0))) FROM FinanceLine l
				WHERE l.OwnerClass = pjm5ClassOf('Pjm5.Statement') AND l.OwnerID = st.ID), 0), '"/>') ORDER BY st.Date, st.ID SEPARATOR '')
			FROM Statement st JOIN Company sc ON sc.ID = st.SupplierCompanyID LEFT JOIN Company c ON c.ID = st.CustomerCompanyID
			WHERE st.State >= 2 AND st.Date >= StartDate AND st.Date <= EndDate AND (SupplierID = 0 AND sc.Own OR st.SupplierCompanyID = SupplierID)
				AND (NOT allNew OR NOT st.ExportFlag)), ''));
		SET x = CONCAT(x, IFNULL((SELECT GROUP_CONCAT(CONCAT('<Payment ID="', y.ID, '" Number="', pjm6XmlText(y.Number), '" Date="', DATE(y.Date),
			'" Payer="', pjm6XmlText(c.FileAs), '" Currency="', y.CurrencyCode, '" Total="', y.Value, '" VAT="', y.VAT, '"/>') ORDER BY y.Date, y.ID SEPARATOR '')
			FROM Payment y JOIN Company sc ON sc.ID = y.SupplierCompanyID LEFT JOIN Company c ON c.ID = y.CustomerCompanyID
			WHERE y.State IN (2, 3) AND y.Date >= StartDate AND y.Date <= EndDate AND (SupplierID = 0 AND sc.Own OR y.SupplierCompanyID = SupplierID)
				AND (NOT allNew OR NOT y.ExportFlag)), ''));
		UPDATE Statement st JOIN Company sc ON sc.ID = st.SupplierCompanyID SET st.ExportFlag = 1
			WHERE st.State >= 2 AND st.Date >= StartDate AND st.Date <= EndDate AND (SupplierID = 0 AND sc.Own OR st.SupplierCompanyID = SupplierID);
		UPDATE Payment y JOIN Company sc ON sc.ID = y.SupplierCompanyID SET y.ExportFlag = 1
			WHERE y.State IN (2, 3) AND y.Date >= StartDate AND y.Date <= EndDate AND (SupplierID = 0 AND sc.Own OR y.SupplierCompanyID = SupplierID);
	END IF;
	UPDATE Invoice i JOIN Export1CInvoice e ON e.ID = i.ID SET i.ExportFlag = 1;
	DROP TEMPORARY TABLE Export1CInvoice;
	INSERT INTO Export1CLog (SupplierID, EmployeeID, Date) VALUES (SupplierID, adfGetCurrentEmployeeID(), NOW());
	SELECT CONCAT('<Export1C StartDate="', DATE(StartDate), '" EndDate="', DATE(EndDate), '">', x, '</Export1C>') AS Export1C;
END;;

-- Lists of the finance screens (lists.xml).
CREATE PROCEDURE pjm5InvoiceLineTypeList()
	SELECT 1 AS ID, 'Free line' AS Name, 1 AS State UNION ALL SELECT 2, 'Calculation', 1 UNION ALL SELECT 3, 'Service assignment', 1
	UNION ALL SELECT 4, 'Service request', 1 UNION ALL SELECT 5, 'Time entries', 1 UNION ALL SELECT 6, 'Expenses', 1;;

CREATE PROCEDURE pjm5UOMList()
	SELECT 1 AS ID, 'h' AS Code, 'h' AS Name, 1 AS State UNION ALL SELECT 2, 'pcs', 'pcs', 1 UNION ALL SELECT 3, 'day', 'day', 1
	UNION ALL SELECT 4, 'month', 'month', 1;;

CREATE PROCEDURE pjm5PaymentTypeList()
	SELECT 1 AS ID, 'Payment order' AS Name, 1 AS State UNION ALL SELECT 2, 'Check', 1;;

CREATE PROCEDURE pjm5PaymentTermList()
	SELECT 1 AS ID, 'Prepayment' AS Name, 1 AS State UNION ALL SELECT 2, 'On delivery', 1 UNION ALL SELECT 3, 'Monthly', 1;;

CREATE PROCEDURE pjm5ServiceTypeList()
	SELECT t.ID, t.FileAs AS Name, t.FileAs, t.Code, t.State FROM ServiceType t ORDER BY t.FileAs;;

CREATE PROCEDURE adfClassList()
	SELECT c.Class AS ID, c.Code, c.Name, c.Guid FROM Class c ORDER BY c.Class;;

-- Own companies that take part in the exchange with accounting.
CREATE PROCEDURE pjm6OwnCompanyExchangeList()
	SELECT c.ID, c.FileAs AS Name, c.FileAs AS Code, pjm5Int(0) AS ExchangeBanned, c.State FROM Company c WHERE c.Own ORDER BY c.FileAs;;

-- Contracts a finance document can be made under: the projects with a contract currency (State 1 active, 2 closed).
CREATE PROCEDURE pjm5ContractForDocumentList()
	SELECT p.ID, CONCAT(p.Code, ' ', IFNULL(p.Name, '')) AS Name, p.Code, p.State, p.CurrencyCode, p.SupplierCompanyID, p.CustomerCompanyID,
		p.ProjectTypeID
	FROM Project p ORDER BY p.Code;;

CREATE PROCEDURE pjm5CalculationList()
	SELECT c.ID, c.FileAs, c.Number AS Name, c.State, c.ProjectID FROM Calculation c ORDER BY c.Date DESC;;

CREATE PROCEDURE pjm5StatementList()
	SELECT s.ID, s.FileAs, s.Number AS Name, s.State, s.ProjectID FROM Statement s ORDER BY s.Date DESC;;

CREATE PROCEDURE pjm5ServiceRequestList()
	SELECT r.ID, r.FileAs, r.Number AS Name, r.State, r.ProjectID FROM ServiceRequest r ORDER BY r.Date DESC;;

CREATE PROCEDURE pjm5ServiceAssignmentList()
	SELECT a.ID, a.FileAs, a.FileAs AS Name, a.State, a.ProjectID FROM ServiceAssignment a ORDER BY a.FileAs;;

CREATE PROCEDURE pjm5ExpenseList()
	SELECT x.ID, x.FileAs, x.FileAs AS Name, x.State, x.ProjectID FROM Expense x ORDER BY x.Date DESC;;

CREATE PROCEDURE adfPaymentList()
	SELECT y.ID, y.FileAs, y.Number AS Name, y.State FROM Payment y ORDER BY y.Date DESC;;

CREATE PROCEDURE pjm5TimeEntryList()
	SELECT t.ID, t.FileAs, t.FileAs AS Name, t.State, t.ProjectID FROM TimeEntry t ORDER BY t.StartTime DESC;;

-- The billing assistant: for each project schedule (a row of no document class), its next payment date and the kind's last document.
CREATE PROCEDURE pjm6AssistantBrowse()
	SELECT r.ID, adfNoDocumentGuid() AS Guid, CAST(NULL AS SIGNED) AS Class, r.ProjectID, p.FileAs AS Project, r.DocumentType,
		CASE r.DocumentType WHEN 1 THEN 'Calculation' WHEN 2 THEN 'Statement' ELSE 'Invoice' END AS Kind,
		CASE r.DocumentType WHEN 1 THEN p.CalculationNextPaymentDate WHEN 2 THEN p.StatementNextPaymentDate ELSE p.InvoiceNextPaymentDate END AS NextPaymentDate,
		CASE r.DocumentType WHEN 1 THEN pjm5ClassOf('Pjm5.Calculation') WHEN 2 THEN pjm5ClassOf('Pjm5.Statement') ELSE pjm5ClassOf('Pjm5.Invoice') END AS DocumentClass,
		CASE r.DocumentType WHEN 1 THEN (SELECT MAX(c.ID) FROM Calculation c WHERE c.ProjectID = p.ID)
			WHEN 2 THEN (SELECT MAX(s.ID) FROM Statement s WHERE s.ProjectID = p.ID) ELSE (SELECT MAX(i.ID) FROM Invoice i WHERE i.ProjectID = p.ID) END AS DocumentID
	FROM AssistantRecurrence r JOIN Project p ON p.ID = r.ProjectID
		AND r.ID = CASE r.DocumentType WHEN 1 THEN p.CalculationRecurrencePatternID WHEN 2 THEN p.StatementRecurrencePatternID ELSE p.InvoiceRecurrencePatternID END
	ORDER BY NextPaymentDate, p.FileAs;;

-- Moves a project's next payment date of a kind (all kinds and projects for a NULL) to the schedule's next date.
CREATE PROCEDURE pjm6NextPaymentPeriod(IN ProjectID INT, IN DocumentType INT)
	UPDATE Project p SET
		p.CalculationNextPaymentDate = IF(IFNULL(DocumentType, 1) = 1, pjm6AssistantNextDate(p.CalculationRecurrencePatternID,
			IFNULL(p.CalculationNextPaymentDate, CURRENT_DATE)), p.CalculationNextPaymentDate),
		p.StatementNextPaymentDate = IF(IFNULL(DocumentType, 2) = 2, pjm6AssistantNextDate(p.StatementRecurrencePatternID,
			IFNULL(p.StatementNextPaymentDate, CURRENT_DATE)), p.StatementNextPaymentDate),
		p.InvoiceNextPaymentDate = IF(IFNULL(DocumentType, 3) = 3, pjm6AssistantNextDate(p.InvoiceRecurrencePatternID,
			IFNULL(p.InvoiceNextPaymentDate, CURRENT_DATE)), p.InvoiceNextPaymentDate)
	WHERE ProjectID IS NULL OR p.ID = ProjectID;;

-- Selectors (ProjectMate/Config/selectors).
-- Advance invoices (approved) an invoice can take: of its project (or ProjectID) in the currency, not taken yet.
CREATE PROCEDURE pjm5AdvanceInvoiceSelectorBrowse(IN ID INT, IN ProjectID INT, IN CurrencyCode CHAR(3))
	SELECT a.ID, pjm5ClassOf('Pjm5.Invoice') AS Class, a.State, a.FileAs, a.Code AS Number, a.Date, a.Value AS TotalWithVAT, t.PaymentValue
	FROM Invoice a JOIN pjm5InvoiceTotals t ON t.ID = a.ID
	WHERE a.Advance AND a.State >= 2 AND a.ID <> IFNULL(ID, 0)
		AND a.ProjectID = IFNULL(ProjectID, (SELECT i.ProjectID FROM Invoice i WHERE i.ID = ID))
		AND (CurrencyCode IS NULL OR a.CurrencyCode = CurrencyCode)
		AND NOT EXISTS (SELECT 1 FROM InvoiceAdvance x WHERE x.InvoiceID = IFNULL(ID, 0) AND x.AdvanceInvoiceID = a.ID)
	ORDER BY a.Date;;

-- Advance invoices whose payments a statement can still take: of its project, paid and not all taken yet, dated in the period (if given).
CREATE PROCEDURE pjm5StatementInvoiceAdvanceBrowse(IN ID INT, IN PeriodStart DATETIME, IN PeriodEnd DATETIME)
	SELECT a.ID, pjm5ClassOf('Pjm5.Invoice') AS Class, a.State, a.FileAs, a.Code AS Number, a.Date, a.Value AS TotalWithVAT,
		CAST(t.PaymentValue - t.StatementPaymentValue AS DECIMAL(19,4)) AS FreeValue
	FROM Invoice a JOIN pjm5InvoiceTotals t ON t.ID = a.ID JOIN Statement s ON s.ID = ID
	WHERE a.Advance AND a.ProjectID = s.ProjectID AND t.PaymentValue > t.StatementPaymentValue
		AND NOT EXISTS (SELECT 1 FROM StatementAdvanceInvoice x WHERE x.StatementID = ID AND x.InvoiceID = a.ID)
		AND (PeriodStart IS NULL OR a.Date >= DATE(PeriodStart)) AND (PeriodEnd IS NULL OR a.Date < DATE(PeriodEnd) + INTERVAL 1 DAY)
	ORDER BY a.Date;;

-- Payments of the supplier from the customer (of the project) that no other facture stands for, dated in the period (if given).
CREATE PROCEDURE pjm5PaymentSelectorBrowse(IN SupplierID INT, IN CustomerID INT, IN ProjectID INT, IN FactureID INT, IN PeriodStart DATETIME, IN PeriodEnd DATETIME)
	SELECT y.ID, pjm5ClassOf('Adf.Payment') AS Class, y.State, y.FileAs, y.Number, y.Date, y.Value
	FROM Payment y
	WHERE (SupplierID IS NULL OR y.SupplierCompanyID = SupplierID) AND (CustomerID IS NULL OR y.CustomerCompanyID = CustomerID)
		AND (ProjectID IS NULL OR y.ProjectID IS NULL OR y.ProjectID = ProjectID) AND y.State <> 4
		AND NOT EXISTS (SELECT 1 FROM Facture f WHERE f.PaymentID = y.ID AND f.ID <> IFNULL(FactureID, 0))
		AND (PeriodStart IS NULL OR y.Date >= DATE(PeriodStart)) AND (PeriodEnd IS NULL OR y.Date < DATE(PeriodEnd) + INTERVAL 1 DAY)
	ORDER BY y.Date DESC;;

CREATE PROCEDURE pjm5ContractSelectorBrowse(IN Name VARCHAR(255))
	SELECT p.ID, pjm5ClassOf('Pjm5.Project') AS Class, p.State, p.FileAs, p.Code, c.FileAs AS Customer
	FROM Project p LEFT JOIN Company c ON c.ID = p.CustomerCompanyID WHERE p.State IN (1, 2)
		AND (COALESCE(Name, '') = '' OR p.Code LIKE CONCAT('%', Name, '%') OR p.FileAs LIKE CONCAT('%', Name, '%')) ORDER BY p.Code;;

-- The project's service assignments (Assigned, with a project), else the services.
CREATE PROCEDURE pjm5ServiceSelectorBrowse(IN ProjectID INT, IN Assigned TINYINT(1))
BEGIN
	IF Assigned AND ProjectID IS NOT NULL THEN
		SELECT a.ID, pjm5ClassOf('Pjm5.ServiceAssignment') AS Class, a.State, a.FileAs, s.Code, t.FileAs AS ServiceType
		FROM ServiceAssignment a LEFT JOIN Service s ON s.ID = a.ServiceID LEFT JOIN ServiceType t ON t.ID = a.ServiceTypeID
		WHERE a.ProjectID = ProjectID AND a.State = 1 ORDER BY a.FileAs;
	ELSE
		SELECT s.ID, pjm5ClassOf('Pjm5.Service') AS Class, s.State, s.FileAs, s.Code, t.FileAs AS ServiceType
		FROM Service s LEFT JOIN ServiceType t ON t.ID = s.ServiceTypeID WHERE s.State = 1 ORDER BY s.FileAs;
	END IF;
END;;

-- The contract and billing columns of a project (its document's XML, as pjm5ProjectUpdate saves it); a column the XML
-- does not hold keeps its value.
CREATE PROCEDURE pjm5ProjectFinanceUpdate(IN ID INT, IN `Xml` LONGTEXT)
BEGIN
	DECLARE P VARCHAR(40) DEFAULT '/ProjectData/Project[1]/';
	UPDATE Project p SET p.ContractNumber = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'ContractNumber)')) > 0, pjm5XmlValue(`Xml`, CONCAT(P, 'ContractNumber')), p.ContractNumber),
		p.ContractDate = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'ContractDate)')) > 0, pjm5XmlDate(`Xml`, CONCAT(P, 'ContractDate')), p.ContractDate),
		p.ContractSubject = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'ContractSubject)')) > 0, pjm5XmlValue(`Xml`, CONCAT(P, 'ContractSubject')), p.ContractSubject),
		p.ContractEndDate = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'ContractEndDate)')) > 0, pjm5XmlDate(`Xml`, CONCAT(P, 'ContractEndDate')), p.ContractEndDate),
		p.InvoiceExpirationPeriod = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'InvoiceExpirationPeriod)')) > 0, pjm5XmlValue(`Xml`, CONCAT(P, 'InvoiceExpirationPeriod')), p.InvoiceExpirationPeriod),
		p.InvoiceExpirationPeriodType = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'InvoiceExpirationPeriodType)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'InvoiceExpirationPeriodType')), 0), p.InvoiceExpirationPeriodType),
		p.PaymentCurrencyPoint = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'PaymentCurrencyPoint)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'PaymentCurrencyPoint')), 0), p.PaymentCurrencyPoint),
		p.StatementCurrencyPoint = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'StatementCurrencyPoint)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'StatementCurrencyPoint')), 0), p.StatementCurrencyPoint),
		p.StatementPrintCurrency = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'StatementPrintCurrency)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'StatementPrintCurrency')), 0), p.StatementPrintCurrency),
		p.InvoicePrintCurrency = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'InvoicePrintCurrency)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'InvoicePrintCurrency')), 0), p.InvoicePrintCurrency),
		p.FacturePrintCurrency = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'FacturePrintCurrency)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'FacturePrintCurrency')), 0), p.FacturePrintCurrency),
		p.VATRate = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'VATRate)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'VATRate')), p.VATRate), p.VATRate),
		p.RatesWithVAT = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'RatesWithVAT)')) > 0, COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'RatesWithVAT')), 0), p.RatesWithVAT),
		p.GroupAdvanceCalculation = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'GroupAdvanceCalculation)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'GroupAdvanceCalculation')), 0), p.GroupAdvanceCalculation),
		p.NumericCode = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'NumericCode)')) > 0, pjm5XmlValue(`Xml`, CONCAT(P, 'NumericCode')), p.NumericCode),
		p.Description = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'Description)')) > 0, pjm5XmlValue(`Xml`, CONCAT(P, 'Description')), p.Description),
		p.DiscountTypeByTime = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountTypeByTime)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountTypeByTime')), 0), p.DiscountTypeByTime),
		p.DiscountViewByTime = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountViewByTime)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountViewByTime')), 0), p.DiscountViewByTime),
		p.DiscountByTime = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountByTime)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountByTime')), 0), p.DiscountByTime),
		p.DiscountPercentByTime = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountPercentByTime)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountPercentByTime')), 0), p.DiscountPercentByTime),
		p.DiscountTypeByExpense = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountTypeByExpense)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountTypeByExpense')), 0), p.DiscountTypeByExpense),
		p.DiscountViewByExpense = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountViewByExpense)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountViewByExpense')), 0), p.DiscountViewByExpense),
		p.DiscountByExpense = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountByExpense)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountByExpense')), 0), p.DiscountByExpense),
		p.DiscountPercentByExpense = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountPercentByExpense)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountPercentByExpense')), 0), p.DiscountPercentByExpense),
		p.DiscountTypeByPhone = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountTypeByPhone)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountTypeByPhone')), 0), p.DiscountTypeByPhone),
		p.DiscountViewByPhone = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountViewByPhone)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountViewByPhone')), 0), p.DiscountViewByPhone),
		p.DiscountByPhone = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountByPhone)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountByPhone')), 0), p.DiscountByPhone),
		p.DiscountPercentByPhone = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountPercentByPhone)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountPercentByPhone')), 0), p.DiscountPercentByPhone),
		p.DiscountTypeByServiceRequest = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountTypeByServiceRequest)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountTypeByServiceRequest')), 0), p.DiscountTypeByServiceRequest),
		p.DiscountViewByServiceRequest = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountViewByServiceRequest)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountViewByServiceRequest')), 0), p.DiscountViewByServiceRequest),
		p.DiscountByServiceRequest = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountByServiceRequest)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountByServiceRequest')), 0), p.DiscountByServiceRequest),
		p.DiscountPercentByServiceRequest = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'DiscountPercentByServiceRequest)')) > 0, COALESCE(pjm5XmlValue(`Xml`, CONCAT(P, 'DiscountPercentByServiceRequest')), 0), p.DiscountPercentByServiceRequest),
		p.CalculationRecurrencePatternID = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'CalculationRecurrencePatternID)')) > 0, pjm5XmlValue(`Xml`, CONCAT(P, 'CalculationRecurrencePatternID')), p.CalculationRecurrencePatternID),
		p.CalculationNextPaymentDate = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'CalculationNextPaymentDate)')) > 0, pjm5XmlDate(`Xml`, CONCAT(P, 'CalculationNextPaymentDate')), p.CalculationNextPaymentDate),
		p.StatementRecurrencePatternID = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'StatementRecurrencePatternID)')) > 0, pjm5XmlValue(`Xml`, CONCAT(P, 'StatementRecurrencePatternID')), p.StatementRecurrencePatternID),
		p.StatementNextPaymentDate = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'StatementNextPaymentDate)')) > 0, pjm5XmlDate(`Xml`, CONCAT(P, 'StatementNextPaymentDate')), p.StatementNextPaymentDate),
		p.InvoiceRecurrencePatternID = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'InvoiceRecurrencePatternID)')) > 0, pjm5XmlValue(`Xml`, CONCAT(P, 'InvoiceRecurrencePatternID')), p.InvoiceRecurrencePatternID),
		p.InvoiceNextPaymentDate = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'InvoiceNextPaymentDate)')) > 0, pjm5XmlDate(`Xml`, CONCAT(P, 'InvoiceNextPaymentDate')), p.InvoiceNextPaymentDate),
		p.BankAccountID = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'BankAccountID)')) > 0, pjm5XmlValue(`Xml`, CONCAT(P, 'BankAccountID')), p.BankAccountID),
		p.GroupCalculationLines = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'GroupCalculationLines)')) > 0, COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'GroupCalculationLines')), 0), p.GroupCalculationLines),
		p.ShowRates = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'ShowRates)')) > 0, COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'ShowRates')), 0), p.ShowRates),
		p.ShowReportActivityTypes = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'ShowReportActivityTypes)')) > 0, COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'ShowReportActivityTypes')), 0), p.ShowReportActivityTypes),
		p.GroupByProjects = IF(ExtractValue(`Xml`, CONCAT('count(', P, 'GroupByProjects)')) > 0, COALESCE(pjm5XmlBool(`Xml`, CONCAT(P, 'GroupByProjects')), 0), p.GroupByProjects)
	WHERE p.ID = ID;
END;;

-- A company as the finance documents read it (Adf.Company, data only): its codes, default bank account and addresses.
CREATE PROCEDURE adfCompanyGet(IN ID INT)
BEGIN
	SELECT c.ID, pjm5ClassGuid('Adf.Company') AS Guid, pjm5ClassOf('Adf.Company') AS Class, c.State, c.Flag, c.FileAs, c.LegalName,
		c.LegalCode, c.KPP, c.Own, c.ApplyVAT, c.Comments, fnPjm6GetDefaultBankAccount(c.ID) AS BankAccountID
	FROM Company c WHERE c.ID = ID;
	SELECT a.ID, a.CompanyID, a.AddressTypeID, a.Street, a.City, a.Region, a.PostalCode, a.Country FROM Address a WHERE a.CompanyID = ID;
	SELECT b.ID, b.CompanyID, b.Account, b.CurrencyCode, b.Bank FROM BankAccount b WHERE b.CompanyID = ID;
END;;

-- A bank account (Adf.BankAccount, data only): the document the BankAccount list's entries open as.
CREATE PROCEDURE pjm5BankAccountGet(IN ID INT)
	SELECT b.ID, pjm5ClassGuid('Adf.BankAccount') AS Guid, pjm5ClassOf('Adf.BankAccount') AS Class, 1 AS State, b.CompanyID, b.Account,
		b.CurrencyCode, b.Bank, CONCAT_WS(', ', b.Account, b.Bank) AS Name
	FROM BankAccount b WHERE b.ID = ID;;

-- The state changes of the finance documents (their documents' SetState command: approval, payment, closing); a document
-- of a locked finance period keeps its state.
CREATE PROCEDURE pjm5CalculationSetState(IN ID INT, IN ToState INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT x.SupplierCompanyID, x.Date INTO supplier, d FROM Calculation x WHERE x.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	UPDATE Calculation x SET x.State = ToState WHERE x.ID = ID;
END;;

CREATE PROCEDURE pjm5InvoiceSetState(IN ID INT, IN ToState INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT x.SupplierCompanyID, x.Date INTO supplier, d FROM Invoice x WHERE x.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	UPDATE Invoice x SET x.State = ToState WHERE x.ID = ID;
END;;

CREATE PROCEDURE pjm5StatementSetState(IN ID INT, IN ToState INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT x.SupplierCompanyID, x.Date INTO supplier, d FROM Statement x WHERE x.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	UPDATE Statement x SET x.State = ToState WHERE x.ID = ID;
END;;

CREATE PROCEDURE pjm5FactureSetState(IN ID INT, IN ToState INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT x.SupplierCompanyID, x.Date INTO supplier, d FROM Facture x WHERE x.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	UPDATE Facture x SET x.State = ToState WHERE x.ID = ID;
END;;

CREATE PROCEDURE pjm5CreditMemoSetState(IN ID INT, IN ToState INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT x.SupplierCompanyID, x.Date INTO supplier, d FROM CreditMemo x WHERE x.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	UPDATE CreditMemo x SET x.State = ToState WHERE x.ID = ID;
END;;

CREATE PROCEDURE adfPaymentSetState(IN ID INT, IN ToState INT)
BEGIN
	DECLARE supplier INT;
	DECLARE d DATETIME;
	SELECT x.SupplierCompanyID, x.Date INTO supplier, d FROM Payment x WHERE x.ID = ID;
	CALL pjm6CheckFinancePeriod(supplier, d);
	UPDATE Payment x SET x.State = ToState WHERE x.ID = ID;
END;;

CREATE PROCEDURE pjm5ServiceRequestSetState(IN ID INT, IN ToState INT)
	UPDATE ServiceRequest x SET x.State = ToState WHERE x.ID = ID;;
