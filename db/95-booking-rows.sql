-- The calendar of a new installation: 8 hours a day, Monday to Friday.
INSERT INTO Parameter (GroupName, Name, Value, ValueBaseType) VALUES
	('Pjm5', 'WorkTime', '480', 'int'),
	('Pjm5', 'WorkingDays', '62', 'int');
