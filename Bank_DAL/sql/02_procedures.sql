-- Stored procedures called by Bank_DAL. Parameter names are the ones the callers write.
-- ReturnValue is 0 after success; a refused change raises an error whose text the program shows.
DELIMITER //

-- Categories
CREATE PROCEDURE S_Cat()
BEGIN
    SELECT CatID, CatOmschr FROM Categorieen ORDER BY CatOmschr;
END//

CREATE PROCEDURE I_CatNieuw(IN CatOmschr VARCHAR(50), INOUT ReturnValue INT, INOUT ID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Categorieen c WHERE c.CatOmschr = CatOmschr) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze categorie bestaat al';
    END IF;
    INSERT INTO Categorieen (CatOmschr) VALUES (CatOmschr);
    SET ID = LAST_INSERT_ID(), ReturnValue = 0;
END//

CREATE PROCEDURE U_CatAanpassen(IN CatId INT, IN CatOmschr VARCHAR(50), INOUT ReturnValue INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Categorieen c WHERE c.CatOmschr = CatOmschr AND c.CatID <> CatId) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze categorie bestaat al';
    END IF;
    UPDATE Categorieen c SET c.CatOmschr = CatOmschr WHERE c.CatID = CatId;
    SET ReturnValue = 0;
END//

CREATE PROCEDURE D_Categorie(IN CatId INT)
BEGIN
    IF EXISTS (SELECT 1 FROM LinkCatSubCat l WHERE l.CatID = CatId)
       OR EXISTS (SELECT 1 FROM Dom d WHERE d.CatID = CatId)
       OR EXISTS (SELECT 1 FROM Verrichtingen v WHERE v.CatID = CatId) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze categorie is nog in gebruik';
    END IF;
    DELETE FROM Categorieen WHERE Categorieen.CatID = CatId;
END//

-- Subcategories
CREATE PROCEDURE S_SubCatAll()
BEGIN
    SELECT SubCatID, SubCatOmschr, Actief, SubCatCommentaar FROM SubCategorieen ORDER BY SubCatOmschr;
END//

CREATE PROCEDURE I_SubCatNieuw(IN SubCatOmschr VARCHAR(250), IN SubCatCommentaar VARCHAR(250), IN Actief BOOLEAN,
    INOUT ReturnValue INT, INOUT ID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM SubCategorieen s WHERE s.SubCatOmschr = SubCatOmschr) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze subcategorie bestaat al';
    END IF;
    INSERT INTO SubCategorieen (SubCatOmschr, SubCatCommentaar, Actief) VALUES (SubCatOmschr, SubCatCommentaar, Actief);
    SET ID = LAST_INSERT_ID(), ReturnValue = 0;
END//

CREATE PROCEDURE U_SubCatAanpassen(IN SubCatID INT, IN SubCatOmschr VARCHAR(250), IN SubCatCommentaar VARCHAR(250),
    IN Actief BOOLEAN, INOUT ReturnValue INT)
BEGIN
    IF EXISTS (SELECT 1 FROM SubCategorieen s WHERE s.SubCatOmschr = SubCatOmschr AND s.SubCatID <> SubCatID) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze subcategorie bestaat al';
    END IF;
    UPDATE SubCategorieen s SET s.SubCatOmschr = SubCatOmschr, s.SubCatCommentaar = SubCatCommentaar, s.Actief = Actief
    WHERE s.SubCatID = SubCatID;
    SET ReturnValue = 0;
END//

CREATE PROCEDURE D_SubCategorie(IN SubCatID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM LinkCatSubCat l WHERE l.SubCatID = SubCatID)
       OR EXISTS (SELECT 1 FROM Dom d WHERE d.SubCatID = SubCatID)
       OR EXISTS (SELECT 1 FROM Verrichtingen v WHERE v.SubCatID = SubCatID) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze subcategorie is nog in gebruik';
    END IF;
    DELETE FROM SubCategorieen WHERE SubCategorieen.SubCatID = SubCatID;
END//

-- Category links
CREATE PROCEDURE S_LinkCatSubCat()
BEGIN
    SELECT CatID, SubCatID FROM LinkCatSubCat;
END//

CREATE PROCEDURE I_LinkCat(IN CatID INT, IN SubCatID INT, INOUT ReturnValue INT)
BEGIN
    IF EXISTS (SELECT 1 FROM LinkCatSubCat l WHERE l.CatID = CatID AND l.SubCatID = SubCatID) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze koppeling bestaat al';
    END IF;
    INSERT INTO LinkCatSubCat (CatID, SubCatID) VALUES (CatID, SubCatID);
    SET ReturnValue = 0;
END//

-- Account types
CREATE PROCEDURE S_TypeRekeningen()
BEGIN
    SELECT TypeRekID, TypeRekOmschr FROM TypeRekeningen ORDER BY TypeRekOmschr;
END//

CREATE PROCEDURE I_TypeRek(IN TypeRekOmschr VARCHAR(50), INOUT ReturnValue INT)
BEGIN
    IF EXISTS (SELECT 1 FROM TypeRekeningen t WHERE t.TypeRekOmschr = TypeRekOmschr) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Dit type rekening bestaat al';
    END IF;
    INSERT INTO TypeRekeningen (TypeRekOmschr) VALUES (TypeRekOmschr);
    SET ReturnValue = 0;
END//

CREATE PROCEDURE U_TypeRekAanpassen(IN TypeRekID INT, IN TypeRekOmschr VARCHAR(50), INOUT ReturnValue INT)
BEGIN
    UPDATE TypeRekeningen t SET t.TypeRekOmschr = TypeRekOmschr WHERE t.TypeRekID = TypeRekID;
    SET ReturnValue = 0;
END//

-- Periods
CREATE PROCEDURE S_Periode()
BEGIN
    SELECT PeriodeID, PeriodeOmschr, PeriodeKort FROM Periodes ORDER BY PeriodeID;
END//

CREATE PROCEDURE I_Periode(IN PeriodeOmschr VARCHAR(250), IN PeriodeKort VARCHAR(3), INOUT ReturnValue INT)
BEGIN
    INSERT INTO Periodes (PeriodeOmschr, PeriodeKort) VALUES (PeriodeOmschr, PeriodeKort);
    SET ReturnValue = 0;
END//

CREATE PROCEDURE U_Periode(IN PeriodeID INT, IN PeriodeOmschr VARCHAR(250), IN PeriodeKort VARCHAR(3), INOUT ReturnValue INT)
BEGIN
    UPDATE Periodes p SET p.PeriodeOmschr = PeriodeOmschr, p.PeriodeKort = PeriodeKort WHERE p.PeriodeID = PeriodeID;
    SET ReturnValue = 0;
END//

-- Saved queries
CREATE PROCEDURE S_Query()
BEGIN
    SELECT QueryId, Omschrijving, Beschrijving, Query FROM Queries ORDER BY Beschrijving;
END//

CREATE PROCEDURE I_Query(IN Omschrijving VARCHAR(250), IN Beschrijving VARCHAR(50), IN Query TEXT, IN IsParam BOOLEAN,
    INOUT ReturnValue INT, INOUT ID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Queries q WHERE q.Beschrijving = Beschrijving) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Een query met deze beschrijving bestaat al';
    END IF;
    INSERT INTO Queries (Omschrijving, Beschrijving, Query, IsParam) VALUES (Omschrijving, Beschrijving, Query, IsParam);
    SET ID = LAST_INSERT_ID(), ReturnValue = 0;
END//

CREATE PROCEDURE U_Query(IN QueryId INT, IN Omschrijving VARCHAR(250), IN Beschrijving VARCHAR(50), INOUT ReturnValue INT)
BEGIN
    UPDATE Queries q SET q.Omschrijving = Omschrijving, q.Beschrijving = Beschrijving WHERE q.QueryId = QueryId;
    SET ReturnValue = 0;
END//

CREATE PROCEDURE D_Query(IN QueryId INT)
BEGIN
    DELETE FROM Queries WHERE Queries.QueryId = QueryId;
END//

-- Accounts
CREATE PROCEDURE S_Rekeningen()
BEGIN
    SELECT RekeningID, RekeningOmschr, TypeRekID, RekeningNR, BeginDatum, BeginSaldo, Bank, RekOmschrKort
    FROM Rekeningen ORDER BY RekeningOmschr;
END//

CREATE PROCEDURE I_RekNieuw(IN RekeningOmschr VARCHAR(50), IN TypeRekID INT, IN RekeningNR VARCHAR(50),
    IN BeginDatum DATETIME, IN BeginSaldo DECIMAL(19,4), IN Bank VARCHAR(10), IN RekOmschrKort VARCHAR(5),
    INOUT ReturnValue INT, INOUT ID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Rekeningen r WHERE r.RekeningOmschr = RekeningOmschr) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze rekening bestaat al';
    END IF;
    INSERT INTO Rekeningen (RekeningOmschr, TypeRekID, RekeningNR, BeginDatum, BeginSaldo, Bank, RekOmschrKort)
    VALUES (RekeningOmschr, TypeRekID, RekeningNR, BeginDatum, BeginSaldo, Bank, RekOmschrKort);
    SET ID = LAST_INSERT_ID(), ReturnValue = 0;
END//

CREATE PROCEDURE U_RekAanpassen(IN RekeningID INT, IN RekeningOmschr VARCHAR(50), IN TypeRekID INT,
    IN RekeningNR VARCHAR(50), IN BeginDatum DATETIME, IN BeginSaldo DECIMAL(19,4), IN Bank VARCHAR(10),
    IN RekOmschrKort VARCHAR(5), INOUT ReturnValue INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Rekeningen r WHERE r.RekeningOmschr = RekeningOmschr AND r.RekeningID <> RekeningID) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze rekening bestaat al';
    END IF;
    UPDATE Rekeningen r SET r.RekeningOmschr = RekeningOmschr, r.TypeRekID = TypeRekID, r.RekeningNR = RekeningNR,
        r.BeginDatum = BeginDatum, r.BeginSaldo = BeginSaldo, r.Bank = Bank, r.RekOmschrKort = RekOmschrKort
    WHERE r.RekeningID = RekeningID;
    SET ReturnValue = 0;
END//

-- Standing orders
CREATE PROCEDURE S_Dom()
BEGIN
    SELECT DomID, DomOmschr, DomBedrag, RekID, VerrichtingTypeID, CatID, SubCatID, DomDagVerrichting, PeriodeID,
           StartMaand, Actief, Automatisch, Begunstigde, WeekendVerwerking, DomCommentaar
    FROM Dom ORDER BY DomOmschr;
END//

CREATE PROCEDURE I_Dom(IN VerrichtingTypeID INT, IN RekID INT, IN CatID INT, IN SubCatID INT, IN PeriodeID INT,
    IN StartMaand VARCHAR(20), IN DomDagVerrichting INT, IN DomCommentaar VARCHAR(250), IN Actief BOOLEAN,
    IN Automatisch BOOLEAN, IN DomOmschr VARCHAR(50), IN DomBedrag DECIMAL(19,4), IN Begunstigde VARCHAR(50),
    IN WeekendVerwerking INT, INOUT ReturnValue INT, INOUT ID INT)
BEGIN
    INSERT INTO Dom (VerrichtingTypeID, RekID, CatID, SubCatID, PeriodeID, StartMaand, DomDagVerrichting, DomCommentaar,
                     Actief, Automatisch, DomOmschr, DomBedrag, Begunstigde, WeekendVerwerking)
    VALUES (VerrichtingTypeID, RekID, CatID, SubCatID, PeriodeID, StartMaand, DomDagVerrichting, DomCommentaar,
            Actief, Automatisch, DomOmschr, DomBedrag, Begunstigde, WeekendVerwerking);
    SET ID = LAST_INSERT_ID(), ReturnValue = 0;
END//

CREATE PROCEDURE U_Dom(IN DomID INT, IN VerrichtingTypeID INT, IN RekID INT, IN CatID INT, IN SubCatID INT,
    IN PeriodeID INT, IN StartMaand VARCHAR(20), IN DomDagVerrichting INT, IN DomCommentaar VARCHAR(250),
    IN DomBedrag DECIMAL(19,4), IN Begunstigde VARCHAR(50), IN Actief BOOLEAN, IN Automatisch BOOLEAN,
    IN DomOmschr VARCHAR(50), IN WeekendVerwerking INT, INOUT ReturnValue INT)
BEGIN
    UPDATE Dom d SET d.VerrichtingTypeID = VerrichtingTypeID, d.RekID = RekID, d.CatID = CatID, d.SubCatID = SubCatID,
        d.PeriodeID = PeriodeID, d.StartMaand = StartMaand, d.DomDagVerrichting = DomDagVerrichting,
        d.DomCommentaar = DomCommentaar, d.DomBedrag = DomBedrag, d.Begunstigde = Begunstigde, d.Actief = Actief,
        d.Automatisch = Automatisch, d.DomOmschr = DomOmschr, d.WeekendVerwerking = WeekendVerwerking
    WHERE d.DomID = DomID;
    SET ReturnValue = 0;
END//

-- Logins: a password is compared and stored only as SHA-256 of a per-login salt and the text.
CREATE PROCEDURE S_Security(IN Login VARCHAR(50), IN WachtwoordText VARCHAR(64))
BEGIN
    SELECT l.Login FROM Logins l
    WHERE l.Login = Login AND l.Gelockt = 0 AND l.WachtwoordHash = SHA2(CONCAT(l.Salt, WachtwoordText), 256);
END//

CREATE PROCEDURE S_AdminSecurity(IN WachtwoordText VARCHAR(64))
BEGIN
    SELECT 1 AS Admin FROM AdminSecurity a WHERE a.WachtwoordHash = SHA2(CONCAT(a.Salt, WachtwoordText), 256);
END//

CREATE PROCEDURE I_LOGINS(IN Login VARCHAR(50), IN WachtWoordText VARCHAR(64), INOUT ReturnValue INT)
BEGIN
    DECLARE zout CHAR(32) DEFAULT MD5(RAND());
    IF EXISTS (SELECT 1 FROM Logins l WHERE l.Login = Login) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze login bestaat al';
    END IF;
    INSERT INTO Logins (Login, Salt, WachtwoordHash) VALUES (Login, zout, SHA2(CONCAT(zout, WachtWoordText), 256));
    SET ReturnValue = 0;
END//

CREATE PROCEDURE U_LOGINS(IN Login VARCHAR(50), IN WachtWoordText VARCHAR(64))
BEGIN
    DECLARE zout CHAR(32) DEFAULT MD5(RAND());
    IF NOT EXISTS (SELECT 1 FROM Logins l WHERE l.Login = Login) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze login bestaat niet';
    END IF;
    UPDATE Logins l SET l.Salt = zout, l.WachtwoordHash = SHA2(CONCAT(zout, WachtWoordText), 256), l.Gelockt = 0
    WHERE l.Login = Login;
END//

CREATE PROCEDURE U_SECURITY(IN Login VARCHAR(50), IN OudWachtwoord VARCHAR(64), IN NieuwWachtwoord VARCHAR(64),
    INOUT ReturnValue INT)
BEGIN
    DECLARE zout CHAR(32) DEFAULT MD5(RAND());
    IF NOT EXISTS (SELECT 1 FROM Logins l WHERE l.Login = Login AND l.Gelockt = 0
                   AND l.WachtwoordHash = SHA2(CONCAT(l.Salt, OudWachtwoord), 256)) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Login of wachtwoord is niet correct';
    END IF;
    UPDATE Logins l SET l.Salt = zout, l.WachtwoordHash = SHA2(CONCAT(zout, NieuwWachtwoord), 256) WHERE l.Login = Login;
    SET ReturnValue = 0;
END//

CREATE PROCEDURE UD_LOGINS(IN Login VARCHAR(50), INOUT ReturnValue INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Logins l WHERE l.Login = Login) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze login bestaat niet';
    END IF;
    UPDATE Logins l SET l.Gelockt = 1 WHERE l.Login = Login;
    SET ReturnValue = 0;
END//

CREATE PROCEDURE D_LOGINS(IN Login VARCHAR(50))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Logins l WHERE l.Login = Login) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze login bestaat niet';
    END IF;
    DELETE FROM Logins WHERE Logins.Login = Login;
END//

DELIMITER ;
