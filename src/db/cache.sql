-- Schema und Stammdaten von cache.db (CS.net)
-- Aufbau: sqlite3 cache.db < cache.sql
-- Spaltennamen und -reihenfolge so, wie der Code sie liest und schreibt.

-- Einstellungen (Params.cs)
CREATE TABLE Params (
  ParamName  TEXT PRIMARY KEY,
  ParamValue TEXT
);

-- Caches (CacheRec.cs, DBFunc.cs)
-- Status: 0 verfügbar, 1 deaktiviert, 2 archiviert, 3 gesperrt
-- FK_Source: 1 GPX, 2 Internet-DB
CREATE TABLE Caches (
  ID_Caches       INTEGER PRIMARY KEY AUTOINCREMENT,
  Waypoint        TEXT NOT NULL UNIQUE,
  Lat             REAL,
  Lon             REAL,
  Name            TEXT,
  NameAndOwner    TEXT,
  PlacedBy        TEXT,
  DateHidden      DATETIME,
  FK_Owner        INTEGER DEFAULT 0,
  FK_Type         INTEGER DEFAULT 0,
  FK_Size         INTEGER DEFAULT 0,
  FK_Country      INTEGER DEFAULT 0,
  FK_State        INTEGER DEFAULT 0,
  Difficulty      REAL,
  Terrain         REAL,
  ShortDesc       TEXT,
  ShortDescIsHTML INTEGER DEFAULT 0,
  LongDesc        TEXT,
  LongDescIsHtml  INTEGER DEFAULT 0,
  Hints           TEXT,
  Status          INTEGER DEFAULT 0,
  TimeNeeded      REAL,
  LengthOfWay     REAL,
  FK_Source       INTEGER DEFAULT 0,
  LatKorr         REAL,
  LonKorr         REAL,
  Created         DATETIME DEFAULT CURRENT_TIMESTAMP,
  LastUpdated     DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- LastUpdated auch bei jeder Änderung (Backup nach Oracle erkennt daran geänderte Caches)
CREATE TRIGGER CachesLastUpdated AFTER UPDATE ON Caches WHEN NEW.LastUpdated IS OLD.LastUpdated
BEGIN
  UPDATE Caches SET LastUpdated = CURRENT_TIMESTAMP WHERE ID_Caches = NEW.ID_Caches;
END;

-- Personen (Finder, Owner); negative IDs für Personen ohne geocaching.com-ID
CREATE TABLE Persons (
  ID_Persons INTEGER PRIMARY KEY,
  Name       TEXT,
  IsBuddy    INTEGER DEFAULT 0
);

-- Namen der Buddies
CREATE TABLE Buddies (
  Name TEXT
);

CREATE TABLE Logs (
  ID_Logs     INTEGER PRIMARY KEY,
  Logdate     DATETIME,
  FK_Logtypes INTEGER,
  FK_Finder   INTEGER,
  Logtext     TEXT,
  Waypoint    TEXT
);

-- Logtype_GC: Name in GPX-Dateien; Searchstring: URL des Log-Symbols auf der
-- Cacheseite (klein geschrieben, gcparser.cs); HTMLOutput: Ausgabe in Beschreibungen
CREATE TABLE Logtypes (
  ID_Logtypes  INTEGER PRIMARY KEY,
  Logtype      TEXT,
  Logtype_GC   TEXT,
  Searchstring TEXT,
  HTMLOutput   TEXT
);

CREATE TABLE Cachetypes (
  ID_Cachetypes    INTEGER PRIMARY KEY,
  Cachetype        TEXT,
  Cachetype_Short  TEXT,
  Cachetype_GC     TEXT
);

CREATE TABLE Cachesizes (
  ID_Cachesizes    INTEGER PRIMARY KEY,
  Cachesize        TEXT,
  Cachesize_Short  TEXT,
  Cachesize_GC     TEXT
);

-- DBFileName: Datei der Internet-Datenbank des Landes (InetDatabaseURL + DBFileName)
CREATE TABLE Countries (
  ID_Country INTEGER PRIMARY KEY,
  Country    TEXT,
  DBFileName TEXT
);

CREATE TABLE States (
  ID_States INTEGER PRIMARY KEY,
  State     TEXT
);

-- Zusätzliche Wegpunkte (AddWaypoint.cs)
CREATE TABLE Waypoints (
  ID_Waypoints  INTEGER PRIMARY KEY AUTOINCREMENT,
  Waypoint      TEXT,
  Lat           REAL,
  Lon           REAL,
  CacheWaypoint TEXT,
  Comment       TEXT,
  Description   TEXT,
  FK_WPType     INTEGER DEFAULT 0,
  Created       DATETIME DEFAULT CURRENT_TIMESTAMP,
  LastUpdated   DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE WPTypes (
  ID_WPTypes   INTEGER PRIMARY KEY,
  WPType       TEXT,
  WPType_GC    TEXT,
  WPType_Short TEXT
);

-- Namen der Waypointlisten
CREATE TABLE WPListNames (
  ID_WPListNames INTEGER PRIMARY KEY AUTOINCREMENT,
  ListName       TEXT
);

-- Inhalt der Waypointlisten; Timestamp: Funddatum (Liste 2)
CREATE TABLE WPList (
  Waypoint       TEXT,
  FK_WPListNames INTEGER,
  Created        DATETIME DEFAULT CURRENT_TIMESTAMP,
  Timestamp      DATETIME,
  UNIQUE (Waypoint, FK_WPListNames)
);

CREATE TABLE PersonalNotes (
  Waypoint TEXT,
  Note     TEXT
);

-- Bilder, Traveller usw. einer geladenen Cacheseite (gcparser.cs)
CREATE TABLE CacheObjects (
  Waypoint    TEXT,
  Filename    TEXT,
  Name        TEXT,
  Description TEXT,
  URL         TEXT,
  ObjectType  TEXT
);

-- Logs einer geladenen Cacheseite (gcparser.cs)
CREATE TABLE TempCacheLogs (
  Waypoint    TEXT,
  Finder      TEXT,
  FK_Logtypes INTEGER,
  LogDate     DATETIME,
  Logtext     TEXT
);

-- Sichten

-- CacheRec.loadCacheData
CREATE VIEW VCaches AS
SELECT C.ID_Caches, C.Waypoint, C.Lat, C.Lon, C.Name, C.NameAndOwner, C.PlacedBy, C.DateHidden,
       P.Name AS Owner, T.Cachetype AS Cachetype, T.Cachetype_Short AS CachetypeShort,
       S.Cachesize AS Cachesize, S.Cachesize_Short AS CachesizeShort,
       L.Country AS Country, ST.State AS State,
       C.Difficulty, C.Terrain, C.Status, C.Created, C.LastUpdated, C.TimeNeeded, C.LengthOfWay,
       C.FK_Type AS FKCachetype, C.FK_Source AS FKSource, C.FK_Size AS FKSize,
       C.FK_Country AS FKCountry, C.FK_State AS FKState, C.LatKorr, C.LonKorr, C.FK_Owner AS FKOwner,
       C.ShortDesc, C.ShortDescIsHTML, C.LongDesc, C.LongDescIsHtml, C.Hints
FROM Caches C
LEFT JOIN Persons P ON P.ID_Persons = C.FK_Owner
LEFT JOIN Cachetypes T ON T.ID_Cachetypes = C.FK_Type
LEFT JOIN Cachesizes S ON S.ID_Cachesizes = C.FK_Size
LEFT JOIN Countries L ON L.ID_Country = C.FK_Country
LEFT JOIN States ST ON ST.ID_States = C.FK_State;

-- frmExport, frmQuickPreview
CREATE VIEW VLogs AS
SELECT L.ID_Logs AS Log_ID, L.Waypoint, L.Logdate, T.Logtype AS Logtype, P.Name AS Name,
       L.FK_Finder AS Logger_ID, L.Logtext
FROM Logs L
LEFT JOIN Logtypes T ON T.ID_Logtypes = L.FK_Logtypes
LEFT JOIN Persons P ON P.ID_Persons = L.FK_Finder;

-- frmMobileDB
CREATE VIEW VWaypoints AS
SELECT W.Waypoint, W.Lat, W.Lon, T.WPType_GC AS WPTypeGC, W.Comment, W.Description, W.CacheWaypoint
FROM Waypoints W
LEFT JOIN WPTypes T ON T.ID_WPTypes = W.FK_WPType;

-- Stammdaten

-- Reihenfolge wie CacheRec.FillTypeFromFK, GC-Namen wie FillFKTypeFromString
INSERT INTO Cachetypes (ID_Cachetypes, Cachetype, Cachetype_Short, Cachetype_GC) VALUES
 (0, 'n/a', '?', 'n/a'),
 (1, 'Traditional', 'T', 'Traditional Cache'),
 (2, 'Multicache', 'M', 'Multi-cache'),
 (3, 'Mystery', 'U', 'Unknown Cache'),
 (4, 'Letterbox', 'L', 'Letterbox Hybrid'),
 (5, 'WherIGo', 'W', 'Wherigo Cache'),
 (6, 'Event', 'N', 'Event Cache'),
 (7, 'Mega-Event', 'G', 'Mega-Event Cache'),
 (8, 'CITO', 'I', 'Cache In Trash Out Event'),
 (9, 'Earthcache', 'E', 'Earthcache'),
 (10, 'Virtual Cache', 'V', 'Virtual Cache'),
 (11, 'Webcam', 'C', 'Webcam Cache'),
 (12, 'Locationless', 'R', 'Locationless (Reverse) Cache'),
 (13, 'Drive-In-Tradi', 'D', 'Drive-In-Tradi'),
 (14, 'Mathe-/Physikcache', 'P', 'Mathe-/Physikcache'),
 (15, 'Beweglicher Cache', 'B', 'Beweglicher Cache'),
 (16, 'Rätselcache', 'X', 'Rätselcache'),
 (17, 'Other', 'O', 'Other');

-- CacheRec.FillSizeFromFK / FillFKSizeFromString
INSERT INTO Cachesizes (ID_Cachesizes, Cachesize, Cachesize_Short, Cachesize_GC) VALUES
 (0, 'Unknown', 'U', 'Not chosen'),
 (1, 'Virtual', 'V', 'Virtual'),
 (2, 'Nano', 'N', 'Nano'),
 (3, 'Micro', 'M', 'Micro'),
 (4, 'Small', 'S', 'Small'),
 (5, 'Regular', 'R', 'Regular'),
 (6, 'Large', 'L', 'Large'),
 (7, 'X-Large', 'X', 'X-Large');

-- IDs wie CacheRec.FillCountryFromFK
INSERT INTO Countries (ID_Country, Country, DBFileName) VALUES
 (0, 'Unknown', NULL),
 (1, 'United States', 'united_states.zip'),
 (3, 'Australia', 'australia.zip'),
 (4, 'Belgium', 'belgium.zip'),
 (5, 'Canada', 'canada.zip'),
 (6, 'Chile', 'chile.zip'),
 (7, 'Ireland', 'ireland.zip'),
 (8, 'Luxembourg', 'luxembourg.zip'),
 (9, 'New Zealand', 'new_zealand.zip'),
 (10, 'Sweden', 'sweden.zip'),
 (11, 'United Kingdom', 'united_kingdom.zip'),
 (53, 'Croatia', 'croatia.zip'),
 (55, 'Cyprus', 'cyprus.zip'),
 (56, 'Czech Republic', 'czech_republic.zip'),
 (57, 'Denmark', 'denmark.zip'),
 (72, 'Finland', 'finland.zip'),
 (73, 'France', 'france.zip'),
 (79, 'Germany', 'germany.zip'),
 (82, 'Greece', 'greece.zip'),
 (92, 'Hungary', 'hungary.zip'),
 (99, 'Italy', 'italy.zip'),
 (116, 'Liechtenstein', 'liechtenstein.zip'),
 (128, 'Malta', 'malta.zip'),
 (130, 'Monaco', 'monaco.zip'),
 (141, 'Netherlands', 'netherlands.zip'),
 (147, 'Norway', 'norway.zip'),
 (158, 'Poland', 'poland.zip'),
 (159, 'Portugal', 'portugal.zip'),
 (181, 'Slovenia', 'slovenia.zip'),
 (183, 'San Marino', 'san_marino.zip'),
 (186, 'Spain', 'spain.zip'),
 (192, 'Switzerland', 'switzerland.zip'),
 (222, 'Serbia and Montenegro', 'serbia_and_montenegro.zip'),
 (227, 'Austria', 'austria.zip'),
 (234, 'Bosnia and Herzegovina', 'bosnia_and_herzegovina.zip');

-- Bundesländer (CacheRec.FillStateFromFK)
INSERT INTO States (ID_States, State) VALUES
 (135, 'Baden-Württemberg'),
 (136, 'Bayern'),
 (137, 'Berlin'),
 (138, 'Brandenburg'),
 (139, 'Bremen'),
 (140, 'Hamburg'),
 (141, 'Mecklenburg-Vorpommern'),
 (142, 'Niedersachsen'),
 (143, 'Nordrhein-Westfalen'),
 (144, 'Rheinland-Pfalz'),
 (145, 'Saarland'),
 (146, 'Sachsen'),
 (147, 'Sachsen-Anhalt'),
 (148, 'Schleswig-Holstein'),
 (149, 'Thüringen'),
 (150, 'Hessen');

-- Funde: 2, 5, 15 (frmCreateDescr); 1-5: Found/Attended, Note/Will attend, DNF;
-- 11: Publish Listing (frmDBReorg)
INSERT INTO Logtypes (ID_Logtypes, Logtype, Logtype_GC, Searchstring, HTMLOutput) VALUES
 (0, 'Unknown', 'Unknown', NULL, 'Unknown'),
 (1, 'Didn''t find it', 'Didn''t find it', 'http://www.geocaching.com/images/icons/icon_sad.gif', '<img src="http://www.geocaching.com/images/icons/icon_sad.gif" alt="" /> Didn''t find it'),
 (2, 'Found it', 'Found it', 'http://www.geocaching.com/images/icons/icon_smile.gif', '<img src="http://www.geocaching.com/images/icons/icon_smile.gif" alt="" /> Found it'),
 (3, 'Write note', 'Write note', 'http://www.geocaching.com/images/icons/icon_note.gif', '<img src="http://www.geocaching.com/images/icons/icon_note.gif" alt="" /> Write note'),
 (4, 'Will Attend', 'Will Attend', 'http://www.geocaching.com/images/icons/icon_rsvp.gif', '<img src="http://www.geocaching.com/images/icons/icon_rsvp.gif" alt="" /> Will Attend'),
 (5, 'Attended', 'Attended', 'http://www.geocaching.com/images/icons/icon_attended.gif', '<img src="http://www.geocaching.com/images/icons/icon_attended.gif" alt="" /> Attended'),
 (6, 'Needs Archived', 'Needs Archived', 'http://www.geocaching.com/images/icons/icon_remove.gif', '<img src="http://www.geocaching.com/images/icons/icon_remove.gif" alt="" /> Needs Archived'),
 (7, 'Needs Maintenance', 'Needs Maintenance', 'http://www.geocaching.com/images/icons/icon_needsmaint.gif', '<img src="http://www.geocaching.com/images/icons/icon_needsmaint.gif" alt="" /> Needs Maintenance'),
 (8, 'Owner Maintenance', 'Owner Maintenance', 'http://www.geocaching.com/images/icons/icon_maint.gif', '<img src="http://www.geocaching.com/images/icons/icon_maint.gif" alt="" /> Owner Maintenance'),
 (9, 'Temporarily Disable Listing', 'Temporarily Disable Listing', 'http://www.geocaching.com/images/icons/icon_disabled.gif', '<img src="http://www.geocaching.com/images/icons/icon_disabled.gif" alt="" /> Temporarily Disable Listing'),
 (10, 'Enable Listing', 'Enable Listing', 'http://www.geocaching.com/images/icons/icon_enabled.gif', '<img src="http://www.geocaching.com/images/icons/icon_enabled.gif" alt="" /> Enable Listing'),
 (11, 'Publish Listing', 'Publish Listing', 'http://www.geocaching.com/images/icons/icon_greenlight.gif', '<img src="http://www.geocaching.com/images/icons/icon_greenlight.gif" alt="" /> Publish Listing'),
 (12, 'Archive', 'Archive', 'http://www.geocaching.com/images/icons/traffic_cone.gif', '<img src="http://www.geocaching.com/images/icons/traffic_cone.gif" alt="" /> Archive'),
 (13, 'Unarchive', 'Unarchive', 'http://www.geocaching.com/images/icons/icon_unarchive.gif', '<img src="http://www.geocaching.com/images/icons/icon_unarchive.gif" alt="" /> Unarchive'),
 (14, 'Update Coordinates', 'Update Coordinates', 'http://www.geocaching.com/images/icons/coord_update.gif', '<img src="http://www.geocaching.com/images/icons/coord_update.gif" alt="" /> Update Coordinates'),
 (15, 'Webcam Photo Taken', 'Webcam Photo Taken', 'http://www.geocaching.com/images/icons/icon_camera.gif', '<img src="http://www.geocaching.com/images/icons/icon_camera.gif" alt="" /> Webcam Photo Taken'),
 (16, 'Post Reviewer Note', 'Post Reviewer Note', 'http://www.geocaching.com/images/icons/big_smile.gif', '<img src="http://www.geocaching.com/images/icons/big_smile.gif" alt="" /> Post Reviewer Note'),
 (17, 'Retract Listing', 'Retract Listing', 'http://www.geocaching.com/images/icons/icon_redlight.gif', '<img src="http://www.geocaching.com/images/icons/icon_redlight.gif" alt="" /> Retract Listing'),
 (18, 'Announcement', 'Announcement', 'http://www.geocaching.com/images/icons/icon_announcement.gif', '<img src="http://www.geocaching.com/images/icons/icon_announcement.gif" alt="" /> Announcement');

-- AddWaypoint.FillTypeFromFK
INSERT INTO WPTypes (ID_WPTypes, WPType, WPType_GC, WPType_Short) VALUES
 (0, 'unbekannt', 'not defined', '?'),
 (1, 'Frage', 'Question to Answer', 'Q'),
 (2, 'Parkplatz', 'Parking Area', 'P'),
 (3, 'Final', 'Final Location', 'F'),
 (4, 'Station', 'Stages of a Multicache', 'S'),
 (5, 'Startpunkt', 'Trailhead', 'T'),
 (6, 'Referenzpunkt', 'Reference Point', 'R');

INSERT INTO WPListNames (ID_WPListNames, ListName) VALUES
 (1, 'Arbeitsliste'),
 (2, 'Funde'),
 (3, 'Ignoreliste');
