-- Settings of the Exchange sync service. A sync mode is 0 none, 1 from ProjectMate to Exchange, 2 both ways;
-- TimeZone (absent: the server's zone) is the zone of the hearings' times.
INSERT INTO Parameter (GroupName, Name, Value, ValueBaseType) VALUES
	('ExchangeSync', 'ContactsSyncMode', '0', 'int'),
	('ExchangeSync', 'TimeEntriesSyncMode', '0', 'int'),
	('ExchangeSync', 'MeetingRequestsSyncMode', '0', 'int'),
	('ExchangeSync', 'CourtMeetingsSyncMode', '2', 'int'),
	('ExchangeSync', 'CleanUpSyncData', '0', 'bit'),
	('ExchangeSync', 'KadArbitrSyncEnabled', '1', 'bit');
