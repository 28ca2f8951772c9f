-- The start-up master's XML parameters: Navigation (its pages), PageContent (their texts, fields and grids),
-- MasterInfo (the answers so far; NULL until the master first saves them).
CREATE TABLE XmlParameter (
	Name VARCHAR(128) PRIMARY KEY,
	Value LONGTEXT NULL
);
