-- The commands that create a time entry (class 4) and an expense (class 21): the dashboard's time-entry link, the to-do
-- list and the issue and service windows run them.
INSERT INTO Command (Class, ID, ActionID, Name, Text, AlternateText, Position, BeginGroup) VALUES
	(4, 1, 6, 'Pjm5.CreateTimeEntry', 'Time entry', 'Time entry', 30, 1),
	(21, 1, 6, 'Pjm5.CreateExpense', 'Expense', 'Expense', 31, 0);
