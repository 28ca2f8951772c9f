-- Companies and their people, contracts (projects), bank accounts, invoices and payments as the data import (Garrotro.ProjectMate.Data)
-- writes them. Invoice holds only what payments are recorded against; the finance screens (Garrotro.ProjectMate.UI) add the rest.

-- Company (class Adf.Company): LegalCode is the tax code (INN), KPP the tax registration reason code; Own marks
-- the companies of the user's own group.
CREATE TABLE Company (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	FileAs VARCHAR(255) NOT NULL,
	LegalName VARCHAR(255) NULL,
	LegalCode VARCHAR(20) NULL,
	KPP VARCHAR(20) NULL,
	Own TINYINT(1) NOT NULL DEFAULT 0,
	ExternalID VARCHAR(255) NULL,
	Comments TEXT NULL,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0,
	KEY (LegalCode)
);

-- The people of other companies are contacts of their company (CompanyID).
ALTER TABLE Contact ADD CompanyID INT NULL, ADD MiddleName VARCHAR(100) NULL, ADD Suffix VARCHAR(50) NULL,
	ADD LegalCode VARCHAR(20) NULL, ADD BirthDate DATETIME NULL, ADD ExternalID VARCHAR(255) NULL, ADD Comments TEXT NULL;

-- Addresses, phones and e-mails of a company (CompanyID) or a contact (ContactID); the type numbers are those of
-- the import (AddressTypeID 1 legal .. 6 bill-to, PhoneTypeID 1 work .. 11 basic, EmailTypeID 1-3 e-mail, 4 web).
CREATE TABLE Address (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	CompanyID INT NULL,
	ContactID INT NULL,
	AddressTypeID INT NOT NULL,
	Street VARCHAR(255) NULL,
	City VARCHAR(100) NULL,
	Region VARCHAR(100) NULL,
	PostalCode VARCHAR(20) NULL,
	Country VARCHAR(100) NULL
);

CREATE TABLE Phone (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	CompanyID INT NULL,
	ContactID INT NULL,
	PhoneTypeID INT NOT NULL,
	Phone VARCHAR(50) NOT NULL
);

CREATE TABLE Email (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	CompanyID INT NULL,
	ContactID INT NULL,
	EmailTypeID INT NOT NULL,
	Email VARCHAR(255) NOT NULL,
	DisplayAs VARCHAR(255) NULL
);

-- A project made from a contract: Code is the contract number, Name its subject.
ALTER TABLE Project ADD State INT NOT NULL DEFAULT 2, ADD Flag TINYINT UNSIGNED NOT NULL DEFAULT 0,
	ADD FileAs VARCHAR(255) AS (COALESCE(Name, Code)) VIRTUAL, ADD ProjectTypeID INT NULL, ADD PriorityID INT NOT NULL DEFAULT 500,
	ADD StartDate DATETIME NULL, ADD EndDate DATETIME NULL, ADD ContractSubject VARCHAR(255) NULL, ADD ContractNumber VARCHAR(50) NULL,
	ADD ContractDate DATETIME NULL, ADD ContractEndDate DATETIME NULL, ADD CurrencyCode CHAR(3) NULL, ADD SupplierCompanyID INT NULL,
	ADD CustomerCompanyID INT NULL, ADD ApplyVAT TINYINT(1) NOT NULL DEFAULT 0, ADD InvoiceExpirationPeriod INT NULL;

CREATE TABLE BankAccount (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	CompanyID INT NOT NULL,
	Account VARCHAR(34) NOT NULL,
	CurrencyCode CHAR(3) NOT NULL,
	Bank VARCHAR(255) NULL
);

-- Invoice (class Pjm5.Invoice): Code is its number.
CREATE TABLE Invoice (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Code VARCHAR(50) NOT NULL,
	Date DATETIME NOT NULL,
	ProjectID INT NULL,
	SupplierCompanyID INT NOT NULL,
	CustomerCompanyID INT NOT NULL,
	CurrencyCode CHAR(3) NOT NULL,
	Value DECIMAL(19,4) NOT NULL,
	VAT DECIMAL(19,4) NOT NULL DEFAULT 0,
	FileAs VARCHAR(255) AS (CONCAT('Invoice ', Code)) VIRTUAL,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

-- Payment (class Adf.Payment): State 1 new, 2 recorded, 3 recorded against invoices (PaymentLine), 4 annulled.
-- PaymentTypeID 1 payment order, 2 cash order; SupplierCompanyID the payee, CustomerCompanyID the payer.
CREATE TABLE Payment (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	FileAs VARCHAR(255) NOT NULL,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0,
	Date DATETIME NOT NULL,
	IncomingDate DATETIME NULL,
	Number VARCHAR(50) NOT NULL,
	IncomingNumber VARCHAR(50) NULL,
	PaymentTypeID INT NOT NULL,
	CurrencyCode CHAR(3) NOT NULL,
	SupplierCompanyID INT NOT NULL,
	CustomerCompanyID INT NOT NULL,
	PayeeBankAccountID INT NULL,
	Value DECIMAL(19,4) NOT NULL,
	VAT DECIMAL(19,4) NOT NULL DEFAULT 0,
	Reason TEXT NULL,
	Payer VARCHAR(255) NULL,
	State INT NOT NULL DEFAULT 1
);

CREATE TABLE PaymentLine (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	PaymentID INT NOT NULL,
	InvoiceID INT NOT NULL,
	Sum DECIMAL(19,4) NOT NULL,
	VAT DECIMAL(19,4) NOT NULL DEFAULT 0,
	KEY (InvoiceID)
);

-- How a company (or one of its projects) names the documents of a class: NameFormat with {0} the number, {1} the date.
CREATE TABLE DocumentNumbering (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	CompanyID INT NOT NULL,
	ProjectID INT NULL,
	ClassGuid CHAR(36) NOT NULL,
	NameFormat VARCHAR(255) NOT NULL
);
