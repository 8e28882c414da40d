-- Vorlage mobile.db: Datenbank für Windows-CE-Geräte (frmMobileDB kopiert sie ins Verzeichnis "mobile")
CREATE TABLE Caches (
  Waypoint       TEXT PRIMARY KEY,
  Name           TEXT,
  DateHidden     DATETIME,
  Latitude       REAL,
  Longitude      REAL,
  FK_CacheType   INTEGER,
  FK_Cachesize   INTEGER,
  Difficulty     REAL,
  Terrain        REAL,
  FK_Country     INTEGER,
  Homedistance   REAL,
  Status         INTEGER,
  DescrAvailable INTEGER,
  DateFound      DATETIME,
  IsFound        INTEGER,
  IsIgnored      INTEGER,
  Recommended    INTEGER
);
CREATE TABLE AddWaypoints (
  WP_Cache    TEXT,
  Name        TEXT,
  Kind        TEXT,
  Description TEXT,
  Comment     TEXT,
  Latitude    REAL,
  Longitude   REAL,
  PRIMARY KEY (WP_Cache, Name)
);
CREATE TABLE PersInfo (Waypoint TEXT PRIMARY KEY, Info TEXT);
CREATE TABLE Descriptions (
  Waypoint      TEXT PRIMARY KEY,
  ShortDesc     TEXT,
  ShortDescHtml INTEGER,
  LongDesc      TEXT,
  LongDescHtml  INTEGER,
  Hint          TEXT,
  Logs          TEXT
);
CREATE TABLE Cachesizes (ID_Cachesizes INTEGER PRIMARY KEY, Cachesize TEXT);
CREATE TABLE Cachetypes (ID_Cachetypes INTEGER PRIMARY KEY, Cachetype TEXT);
CREATE TABLE Countries (ID_Country INTEGER PRIMARY KEY, Country TEXT);
CREATE TABLE LRU (Waypoint TEXT PRIMARY KEY, LastUsed DATETIME);
CREATE TABLE Params (ParamName TEXT PRIMARY KEY, ParamValue TEXT);
