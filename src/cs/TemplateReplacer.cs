/*
 * Builds the HTML page of a cache by replacing the #...# tokens in Template with the cache's
 * fields. The caller sets the public fields first, then calls DoReplace, which writes the result
 * read through HTMLResult. ProcessCacheObjects works on that result and must come after DoReplace,
 * or it edits an empty string. Log and object data come from the database opened through
 * Global.OpenDB.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Text;

namespace cs
{
    /// <summary>
    /// Füllt ein Beschreibungs-Template mit den Daten eines Caches
    /// (Platzhalter wie in frmExport: #CACHENAME#, #WAYPOINT#, #LATLON#, #HINTS#, #CACHELOGS# ...)
    /// </summary>
    public class TemplateReplacer
    {
        private CacheRec cache;
        private DescrSources source;
        private string result = "";

        /// <summary>
        /// Caps the number of entries GetLogs writes. The default is high enough to act as no
        /// limit.
        /// </summary>
        public int MaxLogs = 999999;
        public string Template = "";
        /// <summary>
        /// Printed for #SOURCEDATE# in the "g" format. It is Global.NullDate until set directly or
        /// copied by GetSourceDateFromCache.
        /// </summary>
        public DateTime SourceDate = Global.NullDate;
        /// <summary>
        /// When this is null or has an empty name, #DISTANCE# and #HOMENAME# are replaced by empty
        /// strings.
        /// </summary>
        public Coord.NamedCoord SelectedHome = null;
        public List<LogEntry> CacheLogs = null;
        /// <summary>0 = Klartext, 1 = ROT13, 2 = weiß auf weiß</summary>
        public int HintDecoding = 0;
        public int NrOfWatchers = 0;

        public string HTMLResult
        {
            get { return this.result; }
        }

        public TemplateReplacer(CacheRec cache, DescrSources source)
        {
            this.cache = cache;
            this.source = source;
        }

        public TemplateReplacer(string waypoint, DescrSources source)
            : this(new CacheRec(waypoint, true), source)
        {
        }

        public void GetSourceDateFromCache()
        {
            this.SourceDate = this.cache.LastUpdated;
        }

        public void DoReplace()
        {
            CacheRec c = this.cache;
            string status;
            // Status 1, 2 and 3 map to disabled, archived and locked. Any other value, including
            // 0, is shown as active.
            switch (c.Status)
            {
                case 1: status = "disabled"; break;
                case 2: status = "archived"; break;
                case 3: status = "locked"; break;
                default: status = "active"; break;
            }
            // With State "Bayern" and Country "Deutschland" this gives "Bayern, Deutschland". With
            // an empty State it gives only the country.
            string locString = c.State == "" ? c.Country : c.State + ", " + c.Country;

            string hints = this.HintDecoding == 1 ? Global.ROT13(c.AdditionalHint) : c.AdditionalHint;
            // CRLF becomes LF first, so each line break yields one <br /> and not two.
            hints = hints.Replace("\r\n", "\n").Replace("\n", "<br />");
            if (this.HintDecoding == 2)
                hints = "<span style=\"color:white; background-color:white\">" + hints + "</span>";

            string distance = "";
            string homeName = "";
            if (this.SelectedHome != null && this.SelectedHome.Name != "")
            {
                // Measured to the corrected coordinates (LatKorr/LonKorr), with one decimal.
                distance = Coord.Distance(this.SelectedHome.Lat, this.SelectedHome.Lon, c.LatKorr, c.LonKorr).ToString("F1");
                homeName = this.SelectedHome.Name;
            }

            string sourceText = this.source == DescrSources.FromFile ? "geladene Beschreibung" : "Datenbank (GPX)";

            StringBuilder sb = new StringBuilder(this.Template);
            // The replacements run in this order over the growing text, so a token that appears
            // inside an earlier inserted value is also replaced by a later step. Comma-to-dot
            // turns a German "2,5" into "2.5".
            sb = sb.Replace("#CACHENAME#", c.Name)
                   .Replace("#CACHEOWNER#", c.Owner)
                   .Replace("#CACHEPLACEDBY#", c.PlacedBy)
                   .Replace("#LATLON#", Coord.CoordString(c.LatKorr, c.LonKorr).Replace(',', '.'))
                   .Replace("#LOCATION#", locString)
                   .Replace("#COUNTRY#", c.Country)
                   .Replace("#STATE#", c.State)
                   .Replace("#DATEHIDDEN#", c.Datehidden.ToShortDateString())
                   .Replace("#WAYPOINT#", c.Waypoint)
                   .Replace("#DIFFICULTY#", c.Difficulty.ToString("F1").Replace(',', '.'))
                   .Replace("#TERRAIN#", c.Terrain.ToString("F1").Replace(',', '.'))
                   .Replace("#CACHESIZE#", c.Cachesize)
                   .Replace("#CACHETYPE#", c.Cachetype)
                   .Replace("#CACHESTATUS#", status)
                   .Replace("#HINTS#", hints)
                   .Replace("#SHORTDESC#", c.ShortDescription)
                   .Replace("#LONGDESC#", c.LongDescription)
                   .Replace("#DISTANCE#", distance)
                   .Replace("#HOMENAME#", homeName)
                   .Replace("#SOURCE#", sourceText)
                   .Replace("#SOURCEDATE#", this.SourceDate.ToString("g"))
                   .Replace("#WATCHERS#", this.NrOfWatchers.ToString());
            // The log table is read only when the token is present, after all other replacements.
            if (sb.ToString().Contains("#CACHELOGS#"))
                sb = sb.Replace("#CACHELOGS#", this.GetLogs());
            this.result = sb.ToString();
        }

        /// <summary>
        /// Log type names come from the HTMLOutput column of Logtypes, and rows with NULL there are
        /// skipped. If the database can't be opened or the query fails, each log falls back to its
        /// own LogType text. A null CacheLogs yields an empty string.
        /// </summary>
        private string GetLogs()
        {
            if (this.CacheLogs == null)
                return "";
            Dictionary<int, string> logTypes = new Dictionary<int, string>();
            if (Global.OpenDB())
            {
                SQLiteCommand cmd = new SQLiteCommand("SELECT ID_Logtypes, HTMLOutput FROM Logtypes", Global.DBCONN);
                try
                {
                    SQLiteDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                        if (!rdr.IsDBNull(1))
                            logTypes[rdr.GetInt32(0)] = rdr.GetString(1);
                    rdr.Close();
                }
                catch
                {
                }
            }
            StringBuilder sb = new StringBuilder();
            int cnt = 0;
            foreach (LogEntry log in this.CacheLogs)
            {
                // Logs are taken in list order. With MaxLogs 3 and five logs, only the first three
                // are written. With MaxLogs 0 or less, none are written.
                if (cnt >= this.MaxLogs)
                    break;
                cnt++;
                string typ = logTypes.ContainsKey(log.FK_Logtype) ? logTypes[log.FK_Logtype] : log.LogType;
                sb.Append("<p class=\"log\"><b>" + log.LogDate.ToShortDateString() + "</b> " + typ + " <b>" + log.Person + "</b><br />\r\n"
                    + log.LogText.Replace("\r\n", "\n").Replace("\n", "<br />") + "</p>\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Setzt die in CacheObjects gespeicherten Bilder und Travelbugs für
        /// &lt;!-- #CACHEIMAGES# --&gt; und &lt;!-- #TRAVELBUGS# --&gt; ein
        /// </summary>
        /// <param name="travellers">Travelbugs einsetzen</param>
        /// <param name="images">Bilder einsetzen</param>
        /// <param name="minSize">Mindestgröße der kürzeren Bildkante in Pixel (0 = alle)</param>
        public void ProcessCacheObjects(bool travellers, bool images, int minSize)
        {
            // Without a database the result stays unchanged, placeholders included.
            if (!Global.OpenDB())
                return;
            string imgHtml = "";
            List<string> tbs = new List<string>();
            // Ordering by rowid keeps the objects in the order they were stored.
            SQLiteCommand cmd = new SQLiteCommand("SELECT Filename, Name, Description, URL, ObjectType FROM CacheObjects WHERE Waypoint=@wp ORDER BY rowid", Global.DBCONN);
            cmd.Parameters.AddWithValue("@wp", this.cache.Waypoint);
            try
            {
                SQLiteDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    string file = rdr.IsDBNull(0) ? "" : rdr.GetString(0);
                    string name = rdr.IsDBNull(1) ? "" : rdr.GetString(1);
                    string descr = rdr.IsDBNull(2) ? "" : rdr.GetString(2);
                    string url = rdr.IsDBNull(3) ? "" : rdr.GetString(3);
                    string typ = rdr.IsDBNull(4) ? "" : rdr.GetString(4);
                    // Travellers are always collected but inserted only when travellers is true.
                    // Other objects become images only when images is true and the file passes the
                    // size check.
                    if (typ == ParsedObjectTypes.Traveller.ToString())
                        tbs.Add("<a href=\"" + url + "\">" + name + "</a>");
                    else if (images && this.ImageLargeEnough(file, minSize))
                        imgHtml = imgHtml + "<img src=\"" + Path.GetFileName(file) + "\"><br />" + name + "<br />" + descr + "<br />";
                }
                rdr.Close();
            }
            catch
            {
            }
            // When no image or traveller qualifies, the HTML comment placeholder stays in the
            // page.
            if (imgHtml != "")
                this.result = this.result.Replace("<!-- #CACHEIMAGES# -->", imgHtml);
            if (travellers && tbs.Count > 0)
                this.result = this.result.Replace("<!-- #TRAVELBUGS# -->",
                    Global.SingularPlural(tbs.Count, "momentaner", "momentane") + " Traveller: " + string.Join(", ", tbs.ToArray()));
        }

        /// <summary>
        /// Compares the shorter edge. An 800x600 image with minSize 640 fails because 600 &lt; 640.
        /// If minSize is 0 or less, the file is not opened at all.
        /// </summary>
        private bool ImageLargeEnough(string file, int minSize)
        {
            if (minSize <= 0)
                return true;
            try
            {
                using (Image img = Image.FromFile(file))
                    return Math.Min(img.Width, img.Height) >= minSize;
            }
            catch
            {
                // Unreadable or missing files count as too small.
                return false;
            }
        }
    }
}
