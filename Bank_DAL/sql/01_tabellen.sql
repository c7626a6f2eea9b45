-- Tables and reference rows of the bank database (MariaDB dialect).

CREATE TABLE Categorieen (
    CatID INT AUTO_INCREMENT PRIMARY KEY,
    CatOmschr VARCHAR(50) NOT NULL UNIQUE
);

CREATE TABLE SubCategorieen (
    SubCatID INT AUTO_INCREMENT PRIMARY KEY,
    SubCatOmschr VARCHAR(250) NOT NULL UNIQUE,
    SubCatCommentaar VARCHAR(250) NULL,
    Actief BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE LinkCatSubCat (
    CatID INT NOT NULL REFERENCES Categorieen (CatID),
    SubCatID INT NOT NULL REFERENCES SubCategorieen (SubCatID),
    PRIMARY KEY (CatID, SubCatID)
);

CREATE TABLE TypeRekeningen (
    TypeRekID INT AUTO_INCREMENT PRIMARY KEY,
    TypeRekOmschr VARCHAR(50) NOT NULL UNIQUE
);

CREATE TABLE Periodes (
    PeriodeID INT AUTO_INCREMENT PRIMARY KEY,
    PeriodeOmschr VARCHAR(250) NOT NULL UNIQUE,
    PeriodeKort VARCHAR(3) NOT NULL
);

-- The numbers 1 to 7 are the ones DomCalculatorHelper works with.
INSERT INTO Periodes (PeriodeID, PeriodeOmschr, PeriodeKort) VALUES
    (1, 'maandelijks', 'M'), (2, 'tweemaandelijks', '2M'), (3, 'kwartaal', 'K'), (4, 'termijn', 'T'),
    (5, 'halfjaarlijks', 'HJ'), (6, 'jaarlijks', 'J'), (7, 'tweejaarlijks', '2J');

CREATE TABLE Rekeningen (
    RekeningID INT AUTO_INCREMENT PRIMARY KEY,
    RekeningOmschr VARCHAR(50) NOT NULL UNIQUE,
    TypeRekID INT NOT NULL REFERENCES TypeRekeningen (TypeRekID),
    RekeningNR VARCHAR(50) NULL,
    BeginDatum DATETIME NOT NULL,
    BeginSaldo DECIMAL(19,4) NOT NULL,
    Bank VARCHAR(10) NOT NULL,
    RekOmschrKort VARCHAR(5) NOT NULL
);

CREATE TABLE Dom (
    DomID INT AUTO_INCREMENT PRIMARY KEY,
    DomOmschr VARCHAR(50) NOT NULL,
    DomBedrag DECIMAL(19,4) NOT NULL,
    RekID INT NOT NULL REFERENCES Rekeningen (RekeningID),
    VerrichtingTypeID INT NOT NULL,
    CatID INT NOT NULL REFERENCES Categorieen (CatID),
    SubCatID INT NOT NULL REFERENCES SubCategorieen (SubCatID),
    DomDagVerrichting INT NOT NULL,
    PeriodeID INT NOT NULL REFERENCES Periodes (PeriodeID),
    StartMaand VARCHAR(20) NOT NULL,
    Actief BOOLEAN NOT NULL,
    Automatisch BOOLEAN NOT NULL,
    Begunstigde VARCHAR(50) NOT NULL,
    WeekendVerwerking INT NOT NULL,
    DomCommentaar VARCHAR(250) NULL
);

CREATE TABLE Queries (
    QueryId INT AUTO_INCREMENT PRIMARY KEY,
    Omschrijving VARCHAR(250) NOT NULL,
    Beschrijving VARCHAR(50) NOT NULL UNIQUE,
    Query TEXT NOT NULL,
    IsParam BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE GeplandeVerrichtingen (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Datum DATETIME NOT NULL,
    Categorie VARCHAR(50) NOT NULL,
    Bedrag DECIMAL(19,4) NOT NULL,
    Omschrijving VARCHAR(250) NULL,
    Herhalingstype VARCHAR(20) NOT NULL DEFAULT 'Geen',
    Actief BOOLEAN NOT NULL DEFAULT 1
);

-- Passwords are kept as a salted SHA-256 hash, never as text.
CREATE TABLE Logins (
    Login VARCHAR(50) PRIMARY KEY,
    Salt CHAR(32) NOT NULL,
    WachtwoordHash CHAR(64) NOT NULL,
    Gelockt BOOLEAN NOT NULL DEFAULT 0
);

-- The administrator password, hashed the same way; empty until the owner sets one.
CREATE TABLE AdminSecurity (
    Salt CHAR(32) NOT NULL,
    WachtwoordHash CHAR(64) NOT NULL
);

-- The transaction types the main window offers, in its order. The code relies on these numbers and
-- names: 3 and 5 move money between own accounts (a receiving account is required), the query
-- window's sums compare the names, and cash (7) is never reset to unsettled.
CREATE TABLE VerrichtingTypes (
    VerrichtingTypeID INT AUTO_INCREMENT PRIMARY KEY,
    TypeOmschr VARCHAR(250) NOT NULL UNIQUE
);

INSERT INTO VerrichtingTypes (VerrichtingTypeID, TypeOmschr) VALUES
    (1, 'Bancontact'), (2, 'Geldopname'), (3, 'Sparen'), (4, 'Storting'), (5, 'Overschr eigen rekeningen'),
    (6, 'Overschrijving derde'), (7, 'Cash aankoop');

-- Transactions. OudSaldo and NieuwSaldo are the account's balance before and after it.
CREATE TABLE Verrichtingen (
    VerrichtingID INT AUTO_INCREMENT PRIMARY KEY,
    RekeningID INT NOT NULL REFERENCES Rekeningen (RekeningID),
    BegunstigdeID INT NULL,
    VerrichtingTypeID INT NOT NULL REFERENCES VerrichtingTypes (VerrichtingTypeID),
    CatID INT NOT NULL REFERENCES Categorieen (CatID),
    SubCatID INT NOT NULL REFERENCES SubCategorieen (SubCatID),
    Commentaar VARCHAR(250) NULL,
    Begunstigde VARCHAR(50) NULL,
    Verrekend BOOLEAN NOT NULL DEFAULT 0,
    Debet BOOLEAN NOT NULL DEFAULT 0,
    Geannuleerd BOOLEAN NOT NULL DEFAULT 0,
    VerrichtingDatum DATETIME NULL,
    MemoDatum DATETIME NULL,
    VerrichtingBedrag DECIMAL(19,4) NOT NULL,
    OudSaldo DECIMAL(19,4) NOT NULL,
    NieuwSaldo DECIMAL(19,4) NOT NULL
);

-- The entity of the XXXX template that the other entities follow.
CREATE TABLE XXXX (
    XXXXID INT AUTO_INCREMENT PRIMARY KEY,
    XXXXOmschr VARCHAR(50) NOT NULL UNIQUE,
    XXXXCommentaar VARCHAR(250) NULL
);
