-- Roles are documents (Adf.Role: Trustee rows of Type 1), made from the Roles list and edited, not deleted; the shipped
-- Administrators is a standard role. File -> New makes a person of a company, a company and an appointment.
INSERT INTO Class (Class, Code, Name, TableName, Guid) VALUES (9, 'Adf.Role', 'Role', 'Trustee', 'acf5e1e1-e4ee-4349-997a-ffb9d5a2c2e2');
INSERT INTO State (Class, State, Name, UIText) VALUES (9, 1, 'Active', 'Active');
INSERT INTO Transition (Class, FromState, ToState, ActionID, `Right`) VALUES (9, 1, 1, 2, '');
UPDATE Trustee SET Standard = 1 WHERE Type = 1 AND Name = 'Administrators';

INSERT INTO Command (Class, ID, ActionID, Name, Text, AlternateText, Position, BeginGroup) VALUES
	(1, 1, 6, 'Adf.NewContact', 'Contact', 'Contact', 10, 0), (130, 1, 6, 'Adf.NewCompany', 'Company', 'Company', 11, 0),
	(3, 1, 6, 'Pjm5.NewAppointment', 'Appointment', 'Appointment', 12, 0);
-- An employee (Adf.Employee, a Contact row in state 1) is edited in its window.
INSERT INTO State (Class, State, Name, UIText) VALUES (27, 1, 'Active', 'Active');
INSERT INTO Transition (Class, FromState, ToState, ActionID, `Right`) VALUES (27, 1, 1, 2, '');
-- The own company as the start-up master leaves it (pjm6MasterCreateSystemObjects, db/84, which names and addresses it
-- from its answers): Own, VAT applied, with a legal address.
INSERT INTO Company (FileAs, Own) VALUES ('Own company', 1);
INSERT INTO Address (CompanyID, AddressTypeID) VALUES (LAST_INSERT_ID(), 1);
