DELIMITER ;;

-- The text of the XML node at Path (entities decoded), NULL when it is missing or empty.
CREATE FUNCTION pjmXmlValue(`Xml` LONGTEXT, Path VARCHAR(255)) RETURNS TEXT DETERMINISTIC
	RETURN NULLIF(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(`Xml`, Path), '&lt;', '<'), '&gt;', '>'), '&quot;', '"'),
		'&apos;', ''''), '&amp;', '&'), '');;

-- An XML date-time (2024-03-01T00:00:00+03:00) as the local time it names; NULL for none or 0001-01-01.
CREATE FUNCTION pjmXmlDate(`Xml` LONGTEXT, Path VARCHAR(255)) RETURNS DATETIME DETERMINISTIC
	RETURN NULLIF(CAST(REPLACE(LEFT(pjmXmlValue(`Xml`, Path), 19), 'T', ' ') AS DATETIME), '0001-01-01 00:00:00');;

-- Replaces the addresses, phones and e-mails of a company or contact with those under /Root of the XML.
CREATE PROCEDURE pjmImportChannels(IN `Xml` LONGTEXT, IN Root VARCHAR(64), IN pCompanyID INT, IN pContactID INT)
BEGIN
	DECLARE i INT DEFAULT 1;
	DECLARE p VARCHAR(128);
	DELETE FROM Address WHERE CompanyID <=> pCompanyID AND ContactID <=> pContactID;
	DELETE FROM Phone WHERE CompanyID <=> pCompanyID AND ContactID <=> pContactID;
	DELETE FROM Email WHERE CompanyID <=> pCompanyID AND ContactID <=> pContactID;
	WHILE i <= ExtractValue(`Xml`, CONCAT('count(/', Root, '/Address)')) DO
		SET p = CONCAT('/', Root, '/Address[', i, ']/'), i = i + 1;
		INSERT INTO Address (CompanyID, ContactID, AddressTypeID, Street, City, Region, PostalCode, Country)
			VALUES (pCompanyID, pContactID, pjmXmlValue(`Xml`, CONCAT(p, 'AddressTypeID')), pjmXmlValue(`Xml`, CONCAT(p, 'Street')),
				pjmXmlValue(`Xml`, CONCAT(p, 'City')), pjmXmlValue(`Xml`, CONCAT(p, 'Region')),
				pjmXmlValue(`Xml`, CONCAT(p, 'PostalCode')), pjmXmlValue(`Xml`, CONCAT(p, 'Country')));
	END WHILE;
	SET i = 1;
	WHILE i <= ExtractValue(`Xml`, CONCAT('count(/', Root, '/Phone)')) DO
		SET p = CONCAT('/', Root, '/Phone[', i, ']/'), i = i + 1;
		INSERT INTO Phone (CompanyID, ContactID, PhoneTypeID, Phone)
			VALUES (pCompanyID, pContactID, pjmXmlValue(`Xml`, CONCAT(p, 'PhoneTypeID')), pjmXmlValue(`Xml`, CONCAT(p, 'Phone')));
	END WHILE;
	SET i = 1;
	WHILE i <= ExtractValue(`Xml`, CONCAT('count(/', Root, '/Email)')) DO
		SET p = CONCAT('/', Root, '/Email[', i, ']/'), i = i + 1;
		INSERT INTO Email (CompanyID, ContactID, EmailTypeID, Email, DisplayAs)
			VALUES (pCompanyID, pContactID, pjmXmlValue(`Xml`, CONCAT(p, 'EmailTypeID')), pjmXmlValue(`Xml`, CONCAT(p, 'Email')),
				pjmXmlValue(`Xml`, CONCAT(p, 'DisplayAs')));
	END WHILE;
END;;

-- Writes a company from its adfCompanyGet XML; a Flag given replaces the company's flag.
CREATE PROCEDURE pjmCompanySave(IN pID INT, IN `Xml` LONGTEXT)
BEGIN
	UPDATE Company SET FileAs = pjmXmlValue(`Xml`, '/adfCompanyGet/Company/FileAs'),
		LegalName = pjmXmlValue(`Xml`, '/adfCompanyGet/Company/LegalName'), LegalCode = pjmXmlValue(`Xml`, '/adfCompanyGet/Company/LegalCode'),
		KPP = pjmXmlValue(`Xml`, '/adfCompanyGet/Company/KPP'), Own = IFNULL(pjmXmlValue(`Xml`, '/adfCompanyGet/Company/Own') IN ('true', '1'), 0),
		ExternalID = pjmXmlValue(`Xml`, '/adfCompanyGet/Company/ExternalID'), Comments = pjmXmlValue(`Xml`, '/adfCompanyGet/Company/Comments'),
		Flag = IFNULL(pjmXmlValue(`Xml`, '/adfCompanyGet/Company/Flag'), Flag)
	WHERE ID = pID;
	CALL pjmImportChannels(`Xml`, 'adfCompanyGet', pID, NULL);
END;;

-- Creates a company; one already there (the same legal code, or without one the same name) is updated instead.
CREATE PROCEDURE adfCompanyCreate(IN `Xml` LONGTEXT, IN ExtendedProperties LONGTEXT)
BEGIN
	DECLARE vID INT;
	DECLARE vLegalCode VARCHAR(20) DEFAULT pjmXmlValue(`Xml`, '/adfCompanyGet/Company/LegalCode');
	DECLARE vFileAs VARCHAR(255) DEFAULT pjmXmlValue(`Xml`, '/adfCompanyGet/Company/FileAs');
	SET vID = (SELECT c.ID FROM Company c WHERE IF(vLegalCode IS NULL, c.LegalCode IS NULL AND c.FileAs = vFileAs, c.LegalCode = vLegalCode)
		ORDER BY c.ID LIMIT 1);
	IF vID IS NULL THEN
		INSERT INTO Company (FileAs) VALUES (vFileAs);
		SET vID = LAST_INSERT_ID();
	END IF;
	CALL pjmCompanySave(vID, `Xml`);
	SELECT vID AS ID;
END;;

CREATE PROCEDURE adfCompanyUpdate(IN `Xml` LONGTEXT, IN ExtendedProperties LONGTEXT)
	CALL pjmCompanySave(pjmXmlValue(`Xml`, '/adfCompanyGet/Company/ID'), `Xml`);;

-- Writes a contact of a company from its adfEmployeeGet XML; its e-mail, phone and mobile are the first given.
CREATE PROCEDURE pjmEmployeeSave(IN pID INT, IN `Xml` LONGTEXT)
BEGIN
	DECLARE vCompanyID INT DEFAULT NULLIF(pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/CompanyID'), '-1');
	UPDATE Contact SET FirstName = pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/FirstName'),
		MiddleName = pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/MiddleName'), LastName = pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/LastName'),
		JobTitle = pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/Title'), Suffix = pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/Suffix'),
		LegalCode = pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/LegalCode'), BirthDate = pjmXmlDate(`Xml`, '/adfEmployeeGet/Employee/BirthDate'),
		CompanyID = vCompanyID, CompanyName = (SELECT c.FileAs FROM Company c WHERE c.ID = vCompanyID),
		ExternalID = pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/ExternalID'), Comments = pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/Comments'),
		Flag = IFNULL(pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/Flag'), Flag)
	WHERE ID = pID;
	CALL pjmImportChannels(`Xml`, 'adfEmployeeGet', NULL, pID);
	UPDATE Contact SET Email = (SELECT e.Email FROM Email e WHERE e.ContactID = pID AND e.EmailTypeID < 4 ORDER BY e.EmailTypeID, e.ID LIMIT 1),
		Phone = (SELECT p.Phone FROM Phone p WHERE p.ContactID = pID AND p.PhoneTypeID = 1 ORDER BY p.ID LIMIT 1),
		MobilePhone = (SELECT p.Phone FROM Phone p WHERE p.ContactID = pID AND p.PhoneTypeID = 3 ORDER BY p.ID LIMIT 1)
	WHERE ID = pID;
END;;

-- Creates a contact of a company; one already there (the same company and name) is updated instead.
CREATE PROCEDURE adfEmployeeCreate(IN `Xml` LONGTEXT, IN ExtendedProperties LONGTEXT)
BEGIN
	DECLARE vID INT;
	DECLARE vCompanyID INT DEFAULT NULLIF(pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/CompanyID'), '-1');
	DECLARE vFirstName VARCHAR(100) DEFAULT pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/FirstName');
	DECLARE vLastName VARCHAR(100) DEFAULT pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/LastName');
	SET vID = (SELECT c.ID FROM Contact c WHERE NOT c.IsEmployee AND c.CompanyID <=> vCompanyID AND c.FirstName <=> vFirstName
		AND c.LastName <=> vLastName ORDER BY c.ID LIMIT 1);
	IF vID IS NULL THEN
		INSERT INTO Contact (CompanyID) VALUES (vCompanyID);
		SET vID = LAST_INSERT_ID();
	END IF;
	CALL pjmEmployeeSave(vID, `Xml`);
	SELECT vID AS ID;
END;;

CREATE PROCEDURE adfEmployeeUpdate(IN `Xml` LONGTEXT, IN ExtendedProperties LONGTEXT)
	CALL pjmEmployeeSave(pjmXmlValue(`Xml`, '/adfEmployeeGet/Employee/ID'), `Xml`);;

-- The contacts of other companies and the companies not of the own group, by name (Outlook import).
CREATE PROCEDURE pjm5GetEmployeeExternal()
	SELECT c.ID, c.FileAs FROM Contact c WHERE NOT c.IsEmployee ORDER BY c.ID;;

CREATE PROCEDURE pjm5GetCompanyExternal()
	SELECT c.ID, c.FileAs FROM Company c WHERE NOT c.Own ORDER BY c.ID;;

-- Creates a project from its pjm5ProjectGet XML (a contract: the contract number is the project's code).
CREATE PROCEDURE pjm5ProjectCreate(IN `Xml` LONGTEXT)
BEGIN
	INSERT INTO Project (Code, Name, Flag, ContractSubject, PriorityID, ProjectTypeID, StartDate, ContractDate, EndDate, ContractEndDate,
		ContractNumber, CurrencyCode, SupplierCompanyID, CustomerCompanyID, ApplyVAT, InvoiceExpirationPeriod)
	VALUES (pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/Number'), pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/FileAs'),
		IFNULL(pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/Flag'), 0), pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/ContractSubject'),
		IFNULL(pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/PriorityID'), 500), pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/ProjectTypeID'),
		pjmXmlDate(`Xml`, '/pjm5ProjectGet/Project/Date'), pjmXmlDate(`Xml`, '/pjm5ProjectGet/Project/ContractDate'),
		pjmXmlDate(`Xml`, '/pjm5ProjectGet/Project/EndDate'), pjmXmlDate(`Xml`, '/pjm5ProjectGet/Project/ContractEndDate'),
		pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/ContractNumber'), pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/CurrencyCode'),
		pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/SupplierCompanyID'), pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/CustomerCompanyID'),
		IFNULL(pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/ApplyVAT') IN ('true', '1'), 0),
		pjmXmlValue(`Xml`, '/pjm5ProjectGet/Project/InvoiceExpirationPeriod'));
	SELECT LAST_INSERT_ID() AS ID;
END;;

-- The lists Company, BankAccount and Invoice (lookup lists of the program).
CREATE PROCEDURE adfCompanyList()
	SELECT c.ID, c.FileAs AS Name, c.LegalCode, c.KPP, c.Own, c.State, c.FileAs AS Code FROM Company c ORDER BY c.FileAs;;

CREATE PROCEDURE pjm5BankAccountList()
	SELECT b.ID, b.CompanyID, b.Account, b.CurrencyCode, CONCAT_WS(', ', b.Account, b.Bank) AS Name, 1 AS State FROM BankAccount b ORDER BY b.ID;;

CREATE PROCEDURE pjm5InvoiceList()
	SELECT i.ID, i.Code, i.FileAs AS Name, i.Date, i.CustomerCompanyID, i.SupplierCompanyID, i.CurrencyCode, i.State, i.FileAs, i.ProjectID
	FROM Invoice i ORDER BY i.ID;;

-- The name template a company (or its project) set for a class of documents.
-- (none set: the class's name with the number and date, "Invoice {0} of {1:d}")
CREATE PROCEDURE pjm6DocumentNumberTemplateGet(IN pCompanyID INT, IN pProjectID INT, IN pClassGuid CHAR(36))
	SELECT x.NameFormat FROM (
		SELECT n.NameFormat, IF(n.ProjectID IS NULL, 1, 0) AS Rank FROM DocumentNumbering n
		WHERE n.CompanyID = pCompanyID AND n.ClassGuid = pClassGuid AND (n.ProjectID IS NULL OR n.ProjectID = pProjectID)
		UNION ALL SELECT CONCAT(c.Name, ' {0} of {1:d}'), 2 FROM Class c WHERE c.Guid = pClassGuid) x
	ORDER BY x.Rank LIMIT 1;;

-- Payments of a bank statement already in the database (not annulled).
CREATE PROCEDURE pjm5PaymentCheckImported(IN pDate DATETIME, IN pNumber VARCHAR(50), IN pPayerCompanyID INT, IN pBankAccountID INT,
	IN pSum DECIMAL(19,4), IN pCurrencyCode CHAR(3))
	SELECT p.ID FROM Payment p
	WHERE p.Date = pDate AND p.Number = pNumber AND p.CustomerCompanyID = pPayerCompanyID AND p.PayeeBankAccountID <=> pBankAccountID
		AND p.Value = pSum AND p.CurrencyCode = pCurrencyCode AND p.State <> 4;;

-- Creates a payment (State 1) from its adfPaymentGet XML.
CREATE PROCEDURE adfPaymentCreate(IN `Xml` LONGTEXT)
BEGIN
	INSERT INTO Payment (FileAs, Flag, Date, IncomingDate, Number, IncomingNumber, PaymentTypeID, CurrencyCode, SupplierCompanyID,
		CustomerCompanyID, PayeeBankAccountID, Value, VAT, Reason, Payer)
	VALUES (pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/FileAs'), IFNULL(pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/Flag'), 0),
		pjmXmlDate(`Xml`, '/adfPaymentGet/Payment/Date'), pjmXmlDate(`Xml`, '/adfPaymentGet/Payment/IncomingDate'),
		pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/Number'), pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/IncomingNumber'),
		pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/PaymentTypeID'), pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/CurrencyCode'),
		pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/SupplierCompanyID'), pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/CustomerCompanyID'),
		pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/PayeeBankAccountID'), pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/Value'),
		IFNULL(pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/VAT'), 0), pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/Reason'),
		pjmXmlValue(`Xml`, '/adfPaymentGet/Payment/Payer'));
	SELECT LAST_INSERT_ID() AS ID;
END;;

CREATE PROCEDURE adfPaymentChangeState(IN pID INT, IN pState INT)
	UPDATE Payment SET State = pState WHERE ID = pID;;

-- Records part of a payment against an invoice.
CREATE PROCEDURE pjm6PaymentLineAppendByImport(IN pPaymentID INT, IN pInvoiceID INT, IN pSum DECIMAL(19,4), IN pVAT DECIMAL(19,4))
BEGIN
	INSERT INTO PaymentLine (PaymentID, InvoiceID, Sum, VAT) VALUES (pPaymentID, pInvoiceID, pSum, pVAT);
	UPDATE Payment SET State = 3 WHERE ID = pPaymentID;
END;;

-- The invoice a payment line names: by its number (and date when given), else by its sum; of the contract when given.
CREATE PROCEDURE Pjm6FindInvoice(IN Number VARCHAR(50), IN `Date` DATETIME, IN Contract VARCHAR(50), IN `Sum` DECIMAL(19,4))
	SELECT i.ID FROM Invoice i LEFT JOIN Project p ON p.ID = i.ProjectID
	WHERE IF(Number IS NULL, i.Value = `Sum`, i.Code = Number AND (`Date` IS NULL OR DATE(i.Date) = DATE(`Date`)))
		AND (Contract IS NULL OR p.ContractNumber = Contract OR p.Code = Contract)
	ORDER BY i.Date DESC, i.ID DESC LIMIT 1;;

-- The stored payment a cancelled bank document stands for: by number, date and sum, of the payer (tax code or name).
CREATE PROCEDURE pjm6PaymentCheckExistanse(IN pNumber VARCHAR(50), IN pDate DATETIME, IN pSum DECIMAL(19,4), IN pPayerLegalCode VARCHAR(20),
	IN pPayer VARCHAR(255))
	SELECT p.Value AS Sum, c.FileAs AS Payer, p.ID AS PaymentID, p.CustomerCompanyID AS PayerCompanyID, p.State
	FROM Payment p JOIN Company c ON c.ID = p.CustomerCompanyID
	WHERE p.Number = pNumber AND DATE(p.Date) = DATE(pDate) AND p.Value = pSum
		AND (c.LegalCode = pPayerLegalCode OR c.FileAs = pPayer OR p.Payer = pPayer)
	ORDER BY p.ID DESC LIMIT 1;;

CREATE PROCEDURE pjm6AnnulPaymentByImport(IN ID INT, IN Flag TINYINT UNSIGNED)
	UPDATE Payment p SET p.State = 4, p.Flag = Flag WHERE p.ID = ID;;
