-- Currencies of a new installation (State 1: in use, 2: not in use).
INSERT INTO Currency (Code, Name, State) VALUES ('RUB', 'Russian rouble', 1), ('USD', 'US dollar', 1), ('EUR', 'Euro', 1), ('KZT', 'Kazakhstan tenge', 2);

-- The activity type dictionary: its class, states, transitions and the command that creates one (File > New).
INSERT INTO Class (Class, Code, Name, TableName, Guid) VALUES
	(250, 'Adf.ActivityType', 'Activity type', 'ActivityType', '4e8b2c71-5d3a-4f96-b0e7-a1c9d3f62b58');
INSERT INTO State (Class, State, Name, UIText) VALUES (250, 1, 'Active', 'Active');
INSERT INTO Transition (Class, FromState, ToState, ActionID, `Right`) VALUES (250, 0, 1, 1, ''), (250, 1, 1, 2, ''), (250, 1, 0, 5, '');
INSERT INTO Command (Class, ID, ActionID, Name, Text, AlternateText, Position, BeginGroup) VALUES (250, 1, 6, 'Adf.NewActivityType', 'Activity type', 'Activity type', 250, 1);

-- Currencies are documents (Adf.Currency, class 49 of the finance rows), whose windows show their code and name and
-- list their rates; File > New makes one.
INSERT IGNORE INTO State (Class, State, Name, UIText) VALUES (49, 1, 'Active', 'Active'), (49, 2, 'Not in use', 'Not in use');
INSERT INTO Command (Class, ID, ActionID, Name, Text, AlternateText, Position, BeginGroup) VALUES (49, 1, 6, 'Adf.NewCurrency', 'Currency', 'Currency', 251, 0);
