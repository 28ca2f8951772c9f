-- A role (Trustee Type 1, class Adf.Role) is active while not locked; Standard marks the roles the program ships.
ALTER TABLE Trustee ADD Standard TINYINT(1) NOT NULL DEFAULT 0;
