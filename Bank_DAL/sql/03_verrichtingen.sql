-- Stored procedures for transactions, transaction types and the XXXX template, and the ones the
-- view models call directly.
DELIMITER //

-- Transactions. Every list leaves the cancelled ones out, except S_VerrichtingenGeannuleerd.
CREATE PROCEDURE S_Verrichtingen()
BEGIN
    SELECT * FROM Verrichtingen WHERE Geannuleerd = 0 ORDER BY MemoDatum, VerrichtingID;
END//

CREATE PROCEDURE S_VerrichtingenNietVerrekend()
BEGIN
    SELECT * FROM Verrichtingen WHERE Geannuleerd = 0 AND Verrekend = 0 ORDER BY MemoDatum, VerrichtingID;
END//

CREATE PROCEDURE S_Verrekend()
BEGIN
    SELECT * FROM Verrichtingen WHERE Geannuleerd = 0 AND Verrekend = 1 ORDER BY MemoDatum, VerrichtingID;
END//

CREATE PROCEDURE S_VerrichtingenGeannuleerd()
BEGIN
    SELECT * FROM Verrichtingen WHERE Geannuleerd = 1 ORDER BY MemoDatum, VerrichtingID;
END//

CREATE PROCEDURE I_Verrichting(IN RekeningID INT, IN BegunstigdeID INT, IN VerrichtingTypeID INT, IN CatID INT,
    IN SubCatID INT, IN Commentaar VARCHAR(250), IN Begunstigde VARCHAR(50), IN Verrekend BOOLEAN, IN Debet BOOLEAN,
    IN Geannuleerd BOOLEAN, IN VerrichtingDatum DATETIME, IN MemoDatum DATETIME, IN VerrichtingBedrag DECIMAL(19,4),
    IN OudSaldo DECIMAL(19,4), IN NieuwSaldo DECIMAL(19,4), INOUT ReturnValue INT, INOUT ID INT)
BEGIN
    INSERT INTO Verrichtingen (RekeningID, BegunstigdeID, VerrichtingTypeID, CatID, SubCatID, Commentaar, Begunstigde,
        Verrekend, Debet, Geannuleerd, VerrichtingDatum, MemoDatum, VerrichtingBedrag, OudSaldo, NieuwSaldo)
    VALUES (RekeningID, BegunstigdeID, VerrichtingTypeID, CatID, SubCatID, Commentaar, Begunstigde,
        Verrekend, Debet, Geannuleerd, VerrichtingDatum, MemoDatum, VerrichtingBedrag, OudSaldo, NieuwSaldo);
    SET ID = LAST_INSERT_ID(), ReturnValue = 0;
END//

CREATE PROCEDURE U_Verrichting(IN VerrichtingID INT, IN RekeningID INT, IN BegunstigdeID INT, IN VerrichtingTypeID INT,
    IN CatID INT, IN SubCatID INT, IN Commentaar VARCHAR(250), IN Begunstigde VARCHAR(50), IN Verrekend BOOLEAN,
    IN Debet BOOLEAN, IN Geannuleerd BOOLEAN, IN VerrichtingDatum DATETIME, IN MemoDatum DATETIME,
    IN VerrichtingBedrag DECIMAL(19,4), IN OudSaldo DECIMAL(19,4), IN NieuwSaldo DECIMAL(19,4), INOUT ReturnValue INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Verrichtingen v WHERE v.VerrichtingID = VerrichtingID) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze verrichting bestaat niet';
    END IF;
    UPDATE Verrichtingen v SET v.RekeningID = RekeningID, v.BegunstigdeID = BegunstigdeID,
        v.VerrichtingTypeID = VerrichtingTypeID, v.CatID = CatID, v.SubCatID = SubCatID, v.Commentaar = Commentaar,
        v.Begunstigde = Begunstigde, v.Verrekend = Verrekend, v.Debet = Debet, v.Geannuleerd = Geannuleerd,
        v.VerrichtingDatum = VerrichtingDatum, v.MemoDatum = MemoDatum, v.VerrichtingBedrag = VerrichtingBedrag,
        v.OudSaldo = OudSaldo, v.NieuwSaldo = NieuwSaldo
    WHERE v.VerrichtingID = VerrichtingID;
    SET ReturnValue = 0;
END//

CREATE PROCEDURE D_Verrichting(IN VerrichtingID INT)
BEGIN
    DELETE FROM Verrichtingen WHERE Verrichtingen.VerrichtingID = VerrichtingID;
END//

-- Transaction types
CREATE PROCEDURE S_VerrichtingType()
BEGIN
    SELECT VerrichtingTypeID, TypeOmschr FROM VerrichtingTypes ORDER BY VerrichtingTypeID;
END//

CREATE PROCEDURE I_VerrichtingType(IN TypeOmschr VARCHAR(250), INOUT ReturnValue INT, INOUT ID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM VerrichtingTypes t WHERE t.TypeOmschr = TypeOmschr) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Dit type verrichting bestaat al';
    END IF;
    INSERT INTO VerrichtingTypes (TypeOmschr) VALUES (TypeOmschr);
    SET ID = LAST_INSERT_ID(), ReturnValue = 0;
END//

CREATE PROCEDURE U_VerrichtingType(IN VerrichtingTypeID INT, IN TypeOmschr VARCHAR(250), INOUT ReturnValue INT)
BEGIN
    UPDATE VerrichtingTypes t SET t.TypeOmschr = TypeOmschr WHERE t.VerrichtingTypeID = VerrichtingTypeID;
    SET ReturnValue = 0;
END//

CREATE PROCEDURE D_VerrichtingType(IN VerrichtingTypeID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Verrichtingen v WHERE v.VerrichtingTypeID = VerrichtingTypeID) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Dit type verrichting is nog in gebruik';
    END IF;
    DELETE FROM VerrichtingTypes WHERE VerrichtingTypes.VerrichtingTypeID = VerrichtingTypeID;
END//

-- The XXXX template
CREATE PROCEDURE S_XXXX()
BEGIN
    SELECT XXXXID, XXXXOmschr, XXXXCommentaar FROM XXXX ORDER BY XXXXOmschr;
END//

CREATE PROCEDURE I_XXXX(IN XXXXOmschr VARCHAR(50), IN XXXXCommentaar VARCHAR(250), INOUT ReturnValue INT, INOUT ID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM XXXX x WHERE x.XXXXOmschr = XXXXOmschr) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Deze omschrijving bestaat al';
    END IF;
    INSERT INTO XXXX (XXXXOmschr, XXXXCommentaar) VALUES (XXXXOmschr, XXXXCommentaar);
    SET ID = LAST_INSERT_ID(), ReturnValue = 0;
END//

CREATE PROCEDURE U_XXXX(IN XXXXID INT, IN XXXXOmschr VARCHAR(50), IN XXXXCommentaar VARCHAR(250), INOUT ReturnValue INT)
BEGIN
    UPDATE XXXX x SET x.XXXXOmschr = XXXXOmschr, x.XXXXCommentaar = XXXXCommentaar WHERE x.XXXXID = XXXXID;
    SET ReturnValue = 0;
END//

CREATE PROCEDURE D_XXXX(IN XXXXID INT)
BEGIN
    DELETE FROM XXXX WHERE XXXX.XXXXID = XXXXID;
END//

-- Called directly by the view models
CREATE PROCEDURE S_LaatstIngegeven()
BEGIN
    SELECT MemoDatum FROM Verrichtingen WHERE MemoDatum IS NOT NULL ORDER BY MemoDatum DESC LIMIT 1;
END//

CREATE PROCEDURE S_MinDatum()
BEGIN
    SELECT BeginDatum FROM Rekeningen ORDER BY BeginDatum ASC LIMIT 1;
END//

-- The last salary (a deposit, "Storting") before Datum.
CREATE PROCEDURE S_LaatsteLoon(IN Datum DATETIME)
BEGIN
    SELECT v.MemoDatum FROM Verrichtingen v JOIN VerrichtingTypes t ON t.VerrichtingTypeID = v.VerrichtingTypeID
    WHERE t.TypeOmschr = 'Storting' AND v.Geannuleerd = 0 AND v.MemoDatum < Datum
    ORDER BY v.MemoDatum DESC LIMIT 1;
END//

-- An account's balance at a moment: its BeginSaldo plus its settled, not cancelled transactions up to
-- then, a credit added and a debit subtracted; no row before the account's BeginDatum.
CREATE PROCEDURE S_SaldoOpDatum(IN RekeningID INT, IN Datum DATETIME)
BEGIN
    SELECT r.BeginSaldo + COALESCE((SELECT SUM(CASE WHEN v.Debet = 1 THEN -v.VerrichtingBedrag ELSE v.VerrichtingBedrag END)
                     FROM Verrichtingen v
                     WHERE v.RekeningID = RekeningID AND v.Verrekend = 1 AND v.Geannuleerd = 0 AND v.MemoDatum <= Datum), 0) AS NieuwSaldo
    FROM Rekeningen r WHERE r.RekeningID = RekeningID AND r.BeginDatum <= Datum;
END//

DELIMITER ;
