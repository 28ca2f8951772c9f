-- Finance documents (Garrotro.ProjectMate.UI): calculations, invoices, statements, factures, credit memos, payments, service requests and
-- assignments, the services, the billing assistant's schedules, locked periods and the 1C export (exchange rates:
-- Currency and CurrencyRate of 49-projectmate-ui-tables.sql).
-- Money is DECIMAL(19,4); "PC" columns are in the contract's (project's) currency, the others in the document's.
-- States: calculations, invoices, statements, factures, credit memos 1 draft, 2 approved (invoices 3 paid);
-- service requests 1 open, 2 closed; services, types and assignments 1 active.

-- The contacts a document is linked to.
CREATE TABLE DocumentContact (
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	ContactClass SMALLINT NOT NULL,
	ContactID INT NOT NULL,
	PRIMARY KEY (DocumentClass, DocumentID, ContactClass, ContactID)
);

-- Whether a company pays VAT (the payee of a payment: its default VAT use).
ALTER TABLE Company ADD ApplyVAT TINYINT(1) NOT NULL DEFAULT 1;

-- Billing of a project: VAT, rates with VAT, discounts per entry kind (type 0 none, 1 discount, 2 mark-up, 3 cap,
-- 4 fixed; view 0 percent, 1 amount), the assistant's schedules (AssistantRecurrence) and next payment dates; the
-- contract's print currencies of statements, invoices and factures (as the Pjm5 *PrintCurrency settings: 0 the
-- contract's, 1 national).
ALTER TABLE Project ADD VATRate DECIMAL(9,4) NOT NULL DEFAULT 0.2, ADD RatesWithVAT TINYINT(1) NOT NULL DEFAULT 0,
	ADD Description TEXT NULL, ADD GroupAdvanceCalculation INT NOT NULL DEFAULT 0, ADD NumericCode VARCHAR(50) NULL,
	ADD StatementCurrencyPoint INT NOT NULL DEFAULT 0, ADD PaymentCurrencyPoint INT NOT NULL DEFAULT 0,
	ADD InvoiceExpirationPeriodType INT NOT NULL DEFAULT 0, ADD StatementPrintCurrency INT NOT NULL DEFAULT 0,
	ADD InvoicePrintCurrency INT NOT NULL DEFAULT 0, ADD FacturePrintCurrency INT NOT NULL DEFAULT 0,
	ADD DiscountTypeByTime INT NOT NULL DEFAULT 0, ADD DiscountViewByTime TINYINT(1) NOT NULL DEFAULT 0,
	ADD DiscountByTime DECIMAL(19,4) NOT NULL DEFAULT 0, ADD DiscountPercentByTime DECIMAL(9,4) NOT NULL DEFAULT 0,
	ADD DiscountTypeByExpense INT NOT NULL DEFAULT 0, ADD DiscountViewByExpense TINYINT(1) NOT NULL DEFAULT 0,
	ADD DiscountByExpense DECIMAL(19,4) NOT NULL DEFAULT 0, ADD DiscountPercentByExpense DECIMAL(9,4) NOT NULL DEFAULT 0,
	ADD DiscountTypeByPhone INT NOT NULL DEFAULT 0, ADD DiscountViewByPhone TINYINT(1) NOT NULL DEFAULT 0,
	ADD DiscountByPhone DECIMAL(19,4) NOT NULL DEFAULT 0, ADD DiscountPercentByPhone DECIMAL(9,4) NOT NULL DEFAULT 0,
	ADD DiscountTypeByServiceRequest INT NOT NULL DEFAULT 0, ADD DiscountViewByServiceRequest TINYINT(1) NOT NULL DEFAULT 0,
	ADD DiscountByServiceRequest DECIMAL(19,4) NOT NULL DEFAULT 0, ADD DiscountPercentByServiceRequest DECIMAL(9,4) NOT NULL DEFAULT 0,
	ADD CalculationRecurrencePatternID INT NULL, ADD StatementRecurrencePatternID INT NULL, ADD InvoiceRecurrencePatternID INT NULL,
	ADD CalculationNextPaymentDate DATETIME NULL, ADD StatementNextPaymentDate DATETIME NULL, ADD InvoiceNextPaymentDate DATETIME NULL,
	ADD BankAccountID INT NULL, ADD GroupCalculationLines TINYINT(1) NOT NULL DEFAULT 0, ADD ShowRates TINYINT(1) NOT NULL DEFAULT 0,
	ADD ShowReportActivityTypes TINYINT(1) NOT NULL DEFAULT 0, ADD GroupByProjects TINYINT(1) NOT NULL DEFAULT 0;

-- A schedule of the billing assistant (DocumentType 1 calculation, 2 statement, 3 invoice); RecurrenceType as
-- Garrotro.Adf.Data.RecurrenceType (10 every ten days); DayTransferRule 0 none, 1 previous, 2 next working day.
CREATE TABLE AssistantRecurrence (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	ProjectID INT NOT NULL,
	DocumentType INT NOT NULL,
	StartDate DATETIME NOT NULL,
	EndDate DATETIME NULL,
	Occurrences INT NULL,
	RecurrenceType INT NOT NULL,
	`Interval` INT NOT NULL DEFAULT 1,
	DayOfWeekMask INT NOT NULL DEFAULT 0,
	Instance INT NOT NULL DEFAULT 1,
	MonthOfYear INT NOT NULL DEFAULT 0,
	DayOfMonth INT NOT NULL DEFAULT 1,
	DayTransferRule INT NOT NULL DEFAULT 0
);

-- Recurrence of an invoice, a statement or a service request (DocumentClass/DocumentID).
CREATE TABLE RecurrencePattern (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	RecurrenceType INT NOT NULL,
	StartDate DATETIME NOT NULL,
	EndDate DATETIME NULL,
	Occurrences INT NULL,
	`Interval` INT NOT NULL DEFAULT 1,
	DayOfWeekMask INT NOT NULL DEFAULT 0,
	Instance INT NOT NULL DEFAULT 1,
	MonthOfYear INT NOT NULL DEFAULT 0,
	DayOfMonth INT NOT NULL DEFAULT 1,
	UNIQUE KEY (DocumentClass, DocumentID)
);

-- Services (class Pjm5.Service) of a type, with prices by currency; an assignment (Pjm5.ServiceAssignment) offers a
-- service on a project with its budget.
CREATE TABLE ServiceType (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Code VARCHAR(50) NULL,
	FileAs VARCHAR(255) NOT NULL,
	Comments TEXT NULL,
	Rates TINYINT(1) NOT NULL DEFAULT 0,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

CREATE TABLE Service (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Code VARCHAR(50) NULL,
	FileAs VARCHAR(255) NOT NULL,
	ServiceTypeID INT NULL,
	UOMID INT NULL,
	PaymentTermID INT NULL,
	VATIsIncluded TINYINT(1) NOT NULL DEFAULT 0,
	Comments TEXT NULL,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

CREATE TABLE ServicePrice (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	ServiceID INT NOT NULL,
	CurrencyCode CHAR(3) NOT NULL,
	Price DECIMAL(19,4) NOT NULL DEFAULT 0
);

CREATE TABLE ServiceAssignment (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	FileAs VARCHAR(255) NOT NULL,
	ProjectID INT NULL,
	ServiceID INT NULL,
	ServiceTypeID INT NULL,
	PaymentTermID INT NULL,
	CurrencyCode CHAR(3) NULL,
	RateMultiplier DECIMAL(9,4) NOT NULL DEFAULT 1,
	Price DECIMAL(19,4) NOT NULL DEFAULT 0,
	VATIsIncluded TINYINT(1) NOT NULL DEFAULT 0,
	FinanceEnable TINYINT(1) NOT NULL DEFAULT 1,
	PlannedBudget DECIMAL(19,4) NULL,
	PlannedHours DECIMAL(19,4) NULL,
	ManHour INT NULL,
	StartDate DATETIME NULL,
	EndDate DATETIME NULL,
	Comments TEXT NULL,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

-- Entries a calculation is made from: time entries (Billable; Price for an hour), expenses and phone calls.
ALTER TABLE TimeEntry ADD Billable TINYINT(1) NOT NULL DEFAULT 1, ADD ServiceID INT NULL, ADD Price DECIMAL(19,4) NULL,
	ADD SentToApprove TINYINT(1) NOT NULL DEFAULT 0;

CREATE TABLE Expense (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	EmployeeID INT NOT NULL,
	ProjectID INT NULL,
	Date DATETIME NOT NULL,
	FileAs VARCHAR(1024) NULL,
	Amount DECIMAL(19,4) NOT NULL DEFAULT 1,
	Price DECIMAL(19,4) NOT NULL DEFAULT 0,
	CurrencyCode CHAR(3) NULL,
	VATIsIncluded TINYINT(1) NOT NULL DEFAULT 0,
	Billable TINYINT(1) NOT NULL DEFAULT 1,
	PhoneCall TINYINT(1) NOT NULL DEFAULT 0,
	Comments TEXT NULL,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

-- Service requests (class Pjm5.ServiceRequest) and their lines against the project's service assignments.
CREATE TABLE ServiceRequest (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Number VARCHAR(50) NULL,
	Date DATETIME NOT NULL,
	FileAs VARCHAR(255) NULL,
	Description TEXT NULL,
	Comments TEXT NULL,
	ProjectID INT NULL,
	SupplierCompanyID INT NULL,
	CustomerCompanyID INT NULL,
	EmployeeID INT NULL,
	ServiceTypeID INT NULL,
	CurrencyCode CHAR(3) NULL,
	StartDate DATETIME NULL,
	EndDate DATETIME NULL,
	FinanceEnable TINYINT(1) NOT NULL DEFAULT 1,
	Reminder TINYINT(1) NOT NULL DEFAULT 0,
	ReminderTime DATETIME NULL,
	ManHour INT NULL,
	Billable TINYINT(1) NOT NULL DEFAULT 1,
	VATIsIncluded TINYINT(1) NOT NULL DEFAULT 0,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

CREATE TABLE ServiceRequestLine (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	ServiceRequestID INT NOT NULL,
	ServiceAssignmentID INT NULL,
	Description TEXT NULL,
	RequestAmount DECIMAL(19,4) NOT NULL DEFAULT 0,
	FactAmount DECIMAL(19,4) NOT NULL DEFAULT 0,
	Price DECIMAL(19,4) NOT NULL DEFAULT 0
);

-- Calculations (class Pjm5.Calculation): the entries of kind DocumentClass in the period, priced; the discount
-- (DiscountType, DiscountView, DiscountTotal[PC], DiscountPercent) and the advance taken off the cost.
CREATE TABLE Calculation (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Number VARCHAR(50) NULL,
	Date DATETIME NOT NULL,
	FileAs VARCHAR(255) NULL,
	Description TEXT NULL,
	Comments TEXT NULL,
	ProjectID INT NULL,
	SupplierCompanyID INT NULL,
	CustomerCompanyID INT NULL,
	CurrencyCode CHAR(3) NULL,
	CurrencyRate DECIMAL(19,4) NULL,
	BaseCurrencyRate DECIMAL(19,4) NULL,
	DocumentClass SMALLINT NULL,
	PeriodStart DATETIME NULL,
	PeriodEnd DATETIME NULL,
	ServiceTypeID INT NULL,
	RatesWithVAT TINYINT(1) NOT NULL DEFAULT 0,
	VATRate DECIMAL(9,4) NULL,
	EditedInProjectCurrency TINYINT(1) NOT NULL DEFAULT 0,
	Scale INT NOT NULL DEFAULT 0,
	DiscountType INT NOT NULL DEFAULT 0,
	DiscountView TINYINT(1) NOT NULL DEFAULT 0,
	DiscountTotal DECIMAL(19,4) NOT NULL DEFAULT 0,
	DiscountTotalPC DECIMAL(19,4) NOT NULL DEFAULT 0,
	DiscountPercent DECIMAL(9,4) NOT NULL DEFAULT 0,
	AdvanceFlag TINYINT(1) NOT NULL DEFAULT 0,
	AdvanceValue DECIMAL(19,4) NOT NULL DEFAULT 0,
	AdvanceVAT DECIMAL(19,4) NOT NULL DEFAULT 0,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

-- A line of a calculation: the entry (DocumentClass/DocumentID) with its amount (hours or units) and price.
CREATE TABLE CalculationLine (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	CalculationID INT NOT NULL,
	DocumentClass SMALLINT NOT NULL,
	DocumentID INT NOT NULL,
	Date DATETIME NULL,
	EmployeeID INT NULL,
	Description TEXT NULL,
	Amount DECIMAL(19,4) NOT NULL DEFAULT 0,
	Price DECIMAL(19,4) NOT NULL DEFAULT 0,
	PricePC DECIMAL(19,4) NOT NULL DEFAULT 0,
	VATIsIncluded TINYINT(1) NOT NULL DEFAULT 0,
	KEY (CalculationID),
	KEY (DocumentClass, DocumentID)
);

-- Invoices extended: number, payment terms, the bank account, advance invoices and their links, recurrence.
ALTER TABLE Invoice ADD Number VARCHAR(50) AS (Code) VIRTUAL, ADD Description TEXT NULL, ADD Comments TEXT NULL,
	ADD DueDate DATETIME NULL, ADD InvoiceExpirationPeriodType INT NOT NULL DEFAULT 0, ADD PeriodStart DATETIME NULL,
	ADD PeriodEnd DATETIME NULL, ADD CurrencyRate DECIMAL(19,4) NULL, ADD BaseCurrencyRate DECIMAL(19,4) NULL,
	ADD SupplierBankAccountID INT NULL, ADD Advance TINYINT(1) NOT NULL DEFAULT 0, ADD ServiceTypeID INT NULL,
	ADD Scale INT NOT NULL DEFAULT 0, ADD ExportFlag TINYINT(1) NOT NULL DEFAULT 0;

-- Lines of invoices, statements and factures (DocumentClass/DocumentID of the source document, if any).
CREATE TABLE FinanceLine (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	OwnerClass SMALLINT NOT NULL,
	OwnerID INT NOT NULL,
	DocumentClass SMALLINT NULL,
	DocumentID INT NULL,
	Description TEXT NULL,
	Amount DECIMAL(19,4) NOT NULL DEFAULT 1,
	UOMID INT NULL,
	VATIsIncluded TINYINT(1) NOT NULL DEFAULT 0,
	VATRate DECIMAL(9,4) NOT NULL DEFAULT 0,
	Price DECIMAL(19,4) NULL,
	VAT DECIMAL(19,4) NULL,
	PricePC DECIMAL(19,4) NULL,
	VATPC DECIMAL(19,4) NULL,
	Total DECIMAL(19,4) NULL,
	TotalWithVAT DECIMAL(19,4) NULL,
	TotalPC DECIMAL(19,4) NULL,
	TotalWithVATPC DECIMAL(19,4) NULL,
	Excise DECIMAL(19,4) NULL,
	ExcisePC DECIMAL(19,4) NULL,
	Country VARCHAR(100) NULL,
	CustomDeclaration VARCHAR(100) NULL,
	ServiceTypeID INT NULL,
	BasePrice INT NOT NULL DEFAULT 1,
	SortKey VARCHAR(50) NULL,
	EditedInPaymentCurrency TINYINT(1) NOT NULL DEFAULT 0,
	KEY (OwnerClass, OwnerID)
);

-- Advance invoices an invoice takes off (InvoiceID takes AdvanceInvoiceID).
CREATE TABLE InvoiceAdvance (
	InvoiceID INT NOT NULL,
	AdvanceInvoiceID INT NOT NULL,
	PRIMARY KEY (InvoiceID, AdvanceInvoiceID)
);

-- Statements (class Pjm5.Statement), the acts of work done, and the advance invoices whose payments they take.
CREATE TABLE Statement (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Number VARCHAR(50) NULL,
	Date DATETIME NOT NULL,
	FileAs VARCHAR(255) NULL,
	Description TEXT NULL,
	Comments TEXT NULL,
	ProjectID INT NULL,
	SupplierCompanyID INT NULL,
	CustomerCompanyID INT NULL,
	CurrencyCode CHAR(3) NULL,
	CurrencyRate DECIMAL(19,4) NULL,
	BaseCurrencyRate DECIMAL(19,4) NULL,
	InvoiceID INT NULL,
	PeriodStart DATETIME NULL,
	PeriodEnd DATETIME NULL,
	Closed TINYINT(1) NOT NULL DEFAULT 0,
	ReturnDate DATETIME NULL,
	Scale INT NOT NULL DEFAULT 0,
	ExportFlag TINYINT(1) NOT NULL DEFAULT 0,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

CREATE TABLE StatementAdvanceInvoice (
	StatementID INT NOT NULL,
	InvoiceID INT NOT NULL,
	StatementPaymentValue DECIMAL(19,4) NOT NULL DEFAULT 0,
	StatementPaymentVAT DECIMAL(19,4) NOT NULL DEFAULT 0,
	StatementPaymentValuePC DECIMAL(19,4) NOT NULL DEFAULT 0,
	StatementPaymentVATPC DECIMAL(19,4) NOT NULL DEFAULT 0,
	PRIMARY KEY (StatementID, InvoiceID)
);

-- Factures (class Pjm5.Facture, VAT invoices) and credit memos (class Pjm5.CreditMemo).
CREATE TABLE Facture (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Number VARCHAR(50) NULL,
	Date DATETIME NOT NULL,
	FileAs VARCHAR(255) NULL,
	Comments TEXT NULL,
	ProjectID INT NULL,
	SupplierCompanyID INT NULL,
	CustomerCompanyID INT NULL,
	CurrencyCode CHAR(3) NULL,
	CurrencyRate DECIMAL(19,4) NULL,
	BaseCurrencyRate DECIMAL(19,4) NULL,
	PaymentID INT NULL,
	Scale INT NOT NULL DEFAULT 0,
	ExportFlag TINYINT(1) NOT NULL DEFAULT 0,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

CREATE TABLE CreditMemo (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Number VARCHAR(50) NULL,
	Date DATETIME NOT NULL,
	FileAs VARCHAR(255) NULL,
	Comments TEXT NULL,
	ProjectID INT NULL,
	SupplierCompanyID INT NULL,
	CustomerCompanyID INT NULL,
	CurrencyCode CHAR(3) NULL,
	CurrencyRate DECIMAL(19,4) NULL,
	BaseCurrencyRate DECIMAL(19,4) NULL,
	PaymentTypeID INT NULL,
	PayeeBankAccountID INT NULL,
	InvoiceID INT NULL,
	Value DECIMAL(19,4) NOT NULL DEFAULT 0,
	VAT DECIMAL(19,4) NOT NULL DEFAULT 0,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

-- Payments extended: the rate into the accounting currency, comments; lines against invoices in both currencies.
ALTER TABLE Payment ADD ProjectID INT NULL, ADD BaseCurrencyRate DECIMAL(19,4) NULL, ADD Comments TEXT NULL,
	ADD ExportFlag TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE PaymentLine ADD PaymentValue DECIMAL(19,4) NOT NULL DEFAULT 0, ADD PaymentVAT DECIMAL(19,4) NOT NULL DEFAULT 0,
	ADD CurrencyRate DECIMAL(19,4) NOT NULL DEFAULT 1, ADD Description TEXT NULL;

-- Contract addenda (class Pjm5.ContractAddendum) of a project's contract.
CREATE TABLE ContractAddendum (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	Number VARCHAR(50) NULL,
	Date DATETIME NOT NULL,
	FileAs VARCHAR(255) NULL,
	Comments TEXT NULL,
	ProjectID INT NOT NULL,
	State INT NOT NULL DEFAULT 1,
	Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

-- Finance periods locked up to EndDate for a supplier company: documents dated in them cannot change.
CREATE TABLE FinancePeriodLock (
	SupplierID INT NOT NULL PRIMARY KEY,
	StartDate DATETIME NULL,
	EndDate DATETIME NOT NULL
);

-- Exports to 1C: when each employee exported each supplier's documents.
CREATE TABLE Export1CLog (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	SupplierID INT NOT NULL,
	EmployeeID INT NULL,
	Date DATETIME NOT NULL
);
