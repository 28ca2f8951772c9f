DELIMITER ;;

-- The start-up master (Garrotro.Adf.StartupMaster): its XML parameters, the server facts and rights it checks, and the objects its answers
-- (MasterInfo) create.

CREATE PROCEDURE xmlParameterGet(IN Name VARCHAR(128), OUT Value LONGTEXT)
	SET Value = (SELECT p.Value FROM XmlParameter p WHERE p.Name = Name);;

-- Returns 1 when the parameter does not exist.
CREATE PROCEDURE xmlParameterSet(IN Name VARCHAR(128), IN Value LONGTEXT, OUT RETURN_VALUE INT)
BEGIN
	UPDATE XmlParameter p SET p.Value = Value WHERE p.Name = Name;
	SET RETURN_VALUE = NOT EXISTS (SELECT 1 FROM XmlParameter p WHERE p.Name = Name);
END;;

-- SQL Server's SERVERPROPERTY for the properties the programs ask: this server is no Azure SQL database (edition 3).
CREATE FUNCTION SERVERPROPERTY(Property VARCHAR(128)) RETURNS INT DETERMINISTIC
	RETURN CASE Property WHEN 'EngineEdition' THEN 3 END;;

-- Whether the session's login may create logins (MariaDB's CREATE USER privilege).
CREATE FUNCTION fnPjm7HasRightCreateUserOnServer() RETURNS TINYINT(1) READS SQL DATA
	RETURN EXISTS (SELECT 1 FROM information_schema.USER_PRIVILEGES u WHERE u.PRIVILEGE_TYPE = 'CREATE USER'
		AND u.GRANTEE = CONCAT('''', REPLACE(CURRENT_USER(), '@', '''@'''), ''''));;

-- The company database's content from the master's answers: the own company with its legal address, the national
-- and base currency (a Currency row of that name) and the VAT rate, unless ImportMode; then the activity types,
-- expense codes, qualifications (their rate in each currency given, the national currency's also as StandardRate) and
-- holidays that are not there yet.
CREATE PROCEDURE pjm6MasterCreateSystemObjects(IN `Xml` LONGTEXT, IN ImportMode INT, OUT RETURN_VALUE INT)
BEGIN
	DECLARE i, j INT DEFAULT 1;
	DECLARE p VARCHAR(128);
	DECLARE CompanyID INT;
	DECLARE National CHAR(3) DEFAULT (SELECT c.Code FROM Currency c WHERE c.Name = pjmXmlValue(`Xml`, '/MasterInfo/Parameters/NationalCurrency'));
	IF NOT ImportMode <=> 1 THEN
		SET CompanyID = (SELECT MIN(c.ID) FROM Company c WHERE c.Own);
		IF CompanyID IS NULL THEN
			INSERT INTO Company (FileAs, Own) VALUES ('', 1);
			SET CompanyID = LAST_INSERT_ID();
		END IF;
		UPDATE Company c SET c.FileAs = COALESCE(pjmXmlValue(`Xml`, '/MasterInfo/Company/FileAs'), pjmXmlValue(`Xml`, '/MasterInfo/Company/LegalName'), ''),
			c.LegalName = pjmXmlValue(`Xml`, '/MasterInfo/Company/LegalName'), c.LegalCode = pjmXmlValue(`Xml`, '/MasterInfo/Company/LegalCode'),
			c.KPP = pjmXmlValue(`Xml`, '/MasterInfo/Company/KPP'), c.ApplyVAT = COALESCE(pjmXmlValue(`Xml`, '/MasterInfo/Parameters/ApplyVAT'), 1)
		WHERE c.ID = CompanyID;
		DELETE FROM Address WHERE Address.CompanyID = CompanyID AND AddressTypeID = 1;
		INSERT INTO Address (CompanyID, AddressTypeID, Street, City, Region, PostalCode, Country)
			VALUES (CompanyID, 1, pjmXmlValue(`Xml`, '/MasterInfo/LegalAddress/Street'), pjmXmlValue(`Xml`, '/MasterInfo/LegalAddress/City'),
				pjmXmlValue(`Xml`, '/MasterInfo/LegalAddress/Region'), pjmXmlValue(`Xml`, '/MasterInfo/LegalAddress/PostalCode'),
				pjmXmlValue(`Xml`, '/MasterInfo/LegalAddress/Country'));
		UPDATE Parameter SET Value = National WHERE GroupName = 'CommonBusiness' AND Name = 'NationalCurrency' AND National IS NOT NULL;
		UPDATE Parameter SET Value = (SELECT c.Code FROM Currency c WHERE c.Name = pjmXmlValue(`Xml`, '/MasterInfo/Parameters/BaseCurrency'))
			WHERE GroupName = 'CommonBusiness' AND Name = 'BaseCurrency'
			AND EXISTS (SELECT 1 FROM Currency c WHERE c.Name = pjmXmlValue(`Xml`, '/MasterInfo/Parameters/BaseCurrency'));
		UPDATE Parameter SET Value = pjmXmlValue(`Xml`, '/MasterInfo/Parameters/VATRate')
			WHERE GroupName = 'CommonBusiness' AND Name = 'VATRate' AND pjmXmlValue(`Xml`, '/MasterInfo/Parameters/VATRate') IS NOT NULL;
	END IF;
	WHILE i <= ExtractValue(`Xml`, 'count(/MasterInfo/ActivityTypeList/ActivityType)') DO
		SET p = CONCAT('/MasterInfo/ActivityTypeList/ActivityType[', i, ']/@'), i = i + 1;
		INSERT INTO ActivityType (Name, Code, Billable, ProjectTypeID)
			SELECT pjmXmlValue(`Xml`, CONCAT(p, 'Description')), pjmXmlValue(`Xml`, CONCAT(p, 'Code')),
				COALESCE(pjmXmlValue(`Xml`, CONCAT(p, 'Billable')) = 'True', 0), NULLIF(pjmXmlValue(`Xml`, CONCAT(p, 'ProjectTypeID')), '0')
			FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM ActivityType a WHERE a.Name = pjmXmlValue(`Xml`, CONCAT(p, 'Description')));
	END WHILE;
	SET i = 1;
	WHILE i <= ExtractValue(`Xml`, 'count(/MasterInfo/ExpenseCodeList/ExpenseCode)') DO
		SET p = CONCAT('/MasterInfo/ExpenseCodeList/ExpenseCode[', i, ']/@Description'), i = i + 1;
		INSERT INTO ExpenseCode (Name) SELECT pjmXmlValue(`Xml`, p) FROM DUAL
			WHERE NOT EXISTS (SELECT 1 FROM ExpenseCode e WHERE e.Name = pjmXmlValue(`Xml`, p));
	END WHILE;
	SET i = 1;
	WHILE i <= ExtractValue(`Xml`, 'count(/MasterInfo/QualificationList/Qualification)') DO
		SET p = CONCAT('/MasterInfo/QualificationList/Qualification[', i, ']'), i = i + 1, j = 1;
		INSERT INTO Qualification (FileAs, StandardRate)
			SELECT pjmXmlValue(`Xml`, CONCAT(p, '/@Description')), COALESCE(pjmXmlValue(`Xml`, CONCAT(p, '/QualificationRate[@CurrencyCode="',
				COALESCE(National, (SELECT s.Value FROM Parameter s WHERE s.GroupName = 'CommonBusiness' AND s.Name = 'NationalCurrency')), '"]/@Standard')), 0)
			FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM Qualification q WHERE q.FileAs = pjmXmlValue(`Xml`, CONCAT(p, '/@Description')));
		IF ROW_COUNT() > 0 THEN
			WHILE j <= ExtractValue(`Xml`, CONCAT('count(', p, '/QualificationRate)')) DO
				INSERT IGNORE INTO QualificationRate (QualificationID, CurrencyCode, Standard)
					VALUES (LAST_INSERT_ID(), pjmXmlValue(`Xml`, CONCAT(p, '/QualificationRate[', j, ']/@CurrencyCode')),
						COALESCE(pjmXmlValue(`Xml`, CONCAT(p, '/QualificationRate[', j, ']/@Standard')), 0));
				SET j = j + 1;
			END WHILE;
		END IF;
	END WHILE;
	SET i = 1;
	WHILE i <= ExtractValue(`Xml`, 'count(/MasterInfo/CalendarList/Calendar)') DO
		SET p = CONCAT('/MasterInfo/CalendarList/Calendar[', i, ']/@'), i = i + 1;
		INSERT IGNORE INTO CalendarExclusion (Date, Recurrent, Description)
			SELECT pjmXmlDate(`Xml`, CONCAT(p, 'Day')), 1, pjmXmlValue(`Xml`, CONCAT(p, 'Description')) FROM DUAL
			WHERE pjmXmlDate(`Xml`, CONCAT(p, 'Day')) IS NOT NULL;
	END WHILE;
	SET RETURN_VALUE = 0;
END;;
