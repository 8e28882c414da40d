-- Vorlage descr.db: Beschreibungen für die Mobile-DB (frmMobileDB kopiert sie ins Verzeichnis "mobile")
CREATE TABLE Descriptions (
  Waypoint      TEXT PRIMARY KEY,
  ShortDesc     TEXT,
  ShortDescHtml INTEGER,
  LongDesc      TEXT,
  LongDescHtml  INTEGER,
  Hint          TEXT,
  Logs          TEXT
);
