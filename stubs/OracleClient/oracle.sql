-- Backup-Tabellen für den Oracle-Stand-in (System.Data.OracleClient): die SQLite-Datei, die die
-- Einstellung OracleTNS nennt, wird damit angelegt:  sqlite3 oracle.db < oracle.sql
-- Spalten wie sie frmOraBkup liest und schreibt.
CREATE TABLE G_Caches (
  ID_Caches INTEGER PRIMARY KEY,
  Waypoint VARCHAR(12),
  Lat FLOAT,
  Lon FLOAT,
  Name VARCHAR(255),
  NameAndOwner VARCHAR(255),
  PlacedBy VARCHAR(255),
  DateHidden DATETIME,
  FK_Owner INTEGER,
  FK_Type INTEGER,
  FK_Size INTEGER,
  FK_Country INTEGER,
  FK_State INTEGER,
  Difficulty FLOAT,
  Terrain FLOAT,
  ShortDesc CLOB,
  ShortDescIsHTML INTEGER,
  LongDesc CLOB,
  LongDescIsHTML INTEGER,
  Hints CLOB,
  Status INTEGER,
  Created DATETIME,
  LastUpdated DATETIME,
  LatKorr FLOAT,
  LonKorr FLOAT
);
CREATE TABLE G_Logs (
  ID_Logs INTEGER PRIMARY KEY,
  Logdate DATETIME,
  FK_Logtypes INTEGER,
  FK_Finder INTEGER,
  Logtext VARCHAR(4000),
  Waypoint VARCHAR(12)
);
CREATE TABLE G_Persons (
  ID_Persons INTEGER PRIMARY KEY,
  Name VARCHAR(255)
);
