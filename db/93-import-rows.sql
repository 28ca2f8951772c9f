-- The document classes the data import writes: companies and payments (new), invoices (their table).

INSERT INTO Class (Class, Code, Name, TableName, Guid) VALUES
	(130, 'Adf.Company', 'Company', 'Company', '453910c6-bf41-4a05-bd0c-b1dd48a7a9c3'),
	(131, 'Adf.Payment', 'Payment', 'Payment', '57b0e7b3-2ca0-4102-81ce-9f22937ae5f9');
UPDATE Class SET TableName = 'Invoice' WHERE Code = 'Pjm5.Invoice';

INSERT INTO State (Class, State, Name, UIText) VALUES
	(130, 1, 'Active', 'Active'),
	(131, 1, 'New', 'New'), (131, 2, 'Recorded', 'Recorded'), (131, 3, 'Distributed', 'Recorded against invoices'),
	(131, 4, 'Annulled', 'Annulled');

INSERT INTO Transition (Class, FromState, ToState, ActionID, `Right`) VALUES
	(130, 0, 1, 1, ''), (130, 1, 1, 2, ''), (130, 1, 0, 5, ''),
	(131, 0, 1, 1, ''), (131, 1, 1, 2, ''), (131, 1, 2, 0, ''), (131, 2, 3, 0, ''), (131, 2, 4, 0, ''), (131, 3, 4, 0, ''),
	(131, 1, 0, 5, '');
