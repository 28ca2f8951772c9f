-- The finance documents (Garrotro.ProjectMate.UI): their classes (the classes 21, 23-25 and 131 that other areas list get their tables),
-- states, the transitions that approve them (with the handlers the invoice, calculation and statement screens hold),
-- the commands that create and approve them, and their parameters.

INSERT INTO Class (Class, Code, Name, TableName, Guid) VALUES
	(40, 'Pjm5.Calculation', 'Calculation', 'Calculation', '9b0c3d72-5e1a-4f86-a2d7-c41e8b06f953'),
	(41, 'Pjm5.Facture', 'Facture', 'Facture', '3e7a91c4-6b2d-4d05-8f3e-b90a25c7d164'),
	(42, 'Pjm5.CreditMemo', 'Credit memo', 'CreditMemo', 'c5d8e2a9-7f31-4b6c-9e04-1a2b3c4d5e6f'),
	(43, 'Pjm5.ServiceAssignment', 'Service assignment', 'ServiceAssignment', 'd2e4f6a8-1b3c-4d5e-8f70-91a2b3c4d5e6'),
	(44, 'Pjm5.Service', 'Service', 'Service', '6a4f2e81-9c3b-47d5-b1e0-8d7c6b5a4f32'),
	(45, 'Pjm5.ServiceType', 'Service type', 'ServiceType', 'e1b7c9d3-2a5f-4e86-9b04-c3d2e1f0a9b8'),
	(46, 'Pjm5.Contract', 'Contract', 'Project', 'f7e6d5c4-b3a2-4918-8776-655443322110'),
	(47, 'Pjm5.ContractAddendum', 'Contract addendum', 'ContractAddendum', '2c4e6a8b-0d1f-4325-8476-98badcfe1032'),
	(48, 'Pjm5.PhoneCall', 'Phone call', 'Expense', '8d1e3f57-a9b2-4c64-8e0f-7a6b5c4d3e21'),
	(49, 'Adf.Currency', 'Currency', 'Currency', '0f9e8d7c-6b5a-4493-8271-605f4e3d2c1b'),
	(50, 'Adf.BankAccount', 'Bank account', 'BankAccount', '5b6c7d8e-9fa0-41b2-83c4-d5e6f708192a'),
	(51, 'Adf.Document', 'Document', NULL, 'a0b1c2d3-e4f5-4607-8819-2a3b4c5d6e7f');

UPDATE Class SET TableName = 'Expense' WHERE Class = 21;
UPDATE Class SET TableName = 'ServiceRequest' WHERE Class = 23;
UPDATE Class SET TableName = 'Invoice' WHERE Class = 24;
UPDATE Class SET TableName = 'Statement' WHERE Class = 25;
UPDATE Class SET TableName = 'Payment' WHERE Class = 131;

DELETE FROM State WHERE Class IN (21, 23, 24, 25);
DELETE FROM Transition WHERE Class IN (21, 23, 24, 25);
INSERT INTO State (Class, State, Name, UIText) VALUES
	(21, 1, 'Active', 'Active'),
	(23, 1, 'Open', 'Open'), (23, 2, 'Closed', 'Closed'),
	(24, 1, 'Draft', 'Draft'), (24, 2, 'Approved', 'Approved'), (24, 3, 'Paid', 'Paid'),
	(25, 1, 'Draft', 'Draft'), (25, 2, 'Approved', 'Approved'),
	(40, 1, 'Draft', 'Draft'), (40, 2, 'Approved', 'Approved'),
	(41, 1, 'Draft', 'Draft'), (41, 2, 'Approved', 'Approved'),
	(42, 1, 'Draft', 'Draft'), (42, 2, 'Approved', 'Approved'),
	(43, 1, 'Active', 'Active'), (44, 1, 'Active', 'Active'), (45, 1, 'Active', 'Active'), (46, 1, 'Active', 'Active'),
	(47, 1, 'Active', 'Active'), (48, 1, 'Active', 'Active'), (49, 1, 'Active', 'Active'), (50, 1, 'Active', 'Active'),
	(51, 1, 'Active', 'Active');

-- Create (0 to 1), edit (1 to 1), delete (1 to 0); approval (1 to 2) by its command, with the transition handlers, for
-- those with the right ManageFinance (the administrators have it).
INSERT INTO Transition (Class, FromState, ToState, Command, ActionID, `Right`, PreProcessMethod, PostProcessMethod)
	SELECT c.Class, t.FromState, t.ToState, NULL, t.ActionID, '', NULL, NULL FROM Class c
	JOIN (SELECT 0 AS FromState, 1 AS ToState, 1 AS ActionID UNION ALL SELECT 1, 1, 2 UNION ALL SELECT 1, 0, 5) t
	WHERE c.Class IN (21, 23, 24, 25, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51) ORDER BY c.Class, t.ActionID;
INSERT INTO Transition (Class, FromState, ToState, Command, ActionID, `Right`, PreProcessMethod, PostProcessMethod) VALUES
	(24, 1, 2, 'Pjm5.ApproveInvoice', 0, 'ManageFinance', 'PreTransitionToApproved', NULL),
	(25, 1, 2, 'Pjm5.ApproveStatement', 0, 'ManageFinance', 'PreTransitionToApproved', 'PostTransitionToApproved'),
	(40, 1, 2, 'Pjm5.ApproveCalculation', 0, 'ManageFinance', 'PreTransitionToApproved', 'PostTransitionToApproved'),
	(41, 1, 2, 'Pjm5.ApproveFacture', 0, 'ManageFinance', NULL, NULL),
	(42, 1, 2, 'Pjm5.ApproveCreditMemo', 0, 'ManageFinance', NULL, NULL),
	(23, 1, 2, 'Pjm5.CloseServiceRequest', 0, 'ManageFinance', NULL, NULL),
	(131, 1, 2, 'Adf.RecordPayment', 0, 'ManageFinance', NULL, NULL);

INSERT INTO Command (Class, ID, ActionID, Name, Text, Position, BeginGroup) VALUES
	(40, 1, 6, 'Pjm5.CreateCalculation', 'Calculation', 40, 1), (40, 2, 0, 'Pjm5.ApproveCalculation', 'Approve', NULL, 0),
	(24, 1, 6, 'Pjm5.CreateInvoice', 'Invoice', 41, 0), (24, 2, 0, 'Pjm5.ApproveInvoice', 'Approve', NULL, 0),
	(25, 1, 6, 'Pjm5.CreateStatement', 'Statement', 42, 0), (25, 2, 0, 'Pjm5.ApproveStatement', 'Approve', NULL, 0),
	(41, 1, 6, 'Pjm5.CreateFacture', 'Facture', 43, 0), (41, 2, 0, 'Pjm5.ApproveFacture', 'Approve', NULL, 0),
	(42, 1, 6, 'Pjm5.CreateCreditMemo', 'Credit memo', 44, 0), (42, 2, 0, 'Pjm5.ApproveCreditMemo', 'Approve', NULL, 0),
	(131, 1, 6, 'Adf.CreatePayment', 'Payment', 45, 0), (131, 2, 0, 'Adf.RecordPayment', 'Record', NULL, 0),
	(23, 1, 6, 'Pjm5.CreateServiceRequest', 'Service request', 46, 1), (23, 2, 0, 'Pjm5.CloseServiceRequest', 'Close', NULL, 0),
	(43, 1, 6, 'Pjm5.CreateServiceAssignment', 'Service assignment', 47, 0),
	(44, 1, 6, 'Pjm5.CreateService', 'Service', 48, 1), (45, 1, 6, 'Pjm5.CreateServiceType', 'Service type', 49, 0);
UPDATE Command SET AlternateText = Text WHERE ActionID = 6;

INSERT INTO Parameter (GroupName, Name, Value, ValueBaseType) VALUES
	('Pjm5', 'DefaultServiceType', NULL, 'int'),
	('Pjm6', 'LastExportDate', NULL, 'datetime'),
	('Pjm7', 'CalculationApproveBillableFlagBehaviour', '0', 'int'),
	('Pjm7', 'CalculationLineDeleteBillableFlagBehaviour', '1', 'int');

INSERT IGNORE INTO TrusteeRight (TrusteeID, Name) SELECT t.ID, 'ManageFinance' FROM Trustee t WHERE t.Name = 'Administrators';
