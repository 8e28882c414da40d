/*
 * Reads and writes a single SQLite database through the shared connection Global.DBCONN, calling
 * Global.OpenDB before each operation and giving up with a default result when it cannot open.
 * Bulk imports are staged in four static lists (persons, logs, caches, extra waypoints) through
 * the Write...ToCache methods. Each list is then flushed in one transaction by its matching
 * ...CacheToDB method, which drives an optional ProgressBar and calls Application.DoEvents every
 * tenth row. The person, log and waypoint flushes drop their list only after a commit, while the
 * cache flush leaves its list in place. The remaining helpers run single queries for scalars, id
 * lists, combo box items, coordinate bounds or an HTML table of extra waypoints; several return
 * defaults on error, while others let database exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Data.SQLite;
namespace cs
{
    /// <summary>
    /// Static class with no instance state: the staging lists below and Global.DBCONN are the only
    /// shared data, so pending imports are visible to every caller in the process.
    /// </summary>
    public static class DBFunc
	{
        /// <summary>
        /// Person schreiben (update or insert)
        /// </summary>
        /// <param name="personid">ID des Eintrags</param>
        /// <param name="name">Name des Buddies</param>
        /// <returns>true gdw. schreiben geklappt hat</returns>
        public static bool WritePerson(string personid, string name)
        {
            if (!Global.OpenDB())
                return false;
            // A row counts as already present only if its Name is non-null and non-empty; in that
            // case the method returns true without writing. A row with an empty or NULL Name falls
            // through to the INSERT below.
            SQLiteCommand cmd = new SQLiteCommand("SELECT Name FROM Persons WHERE ID_Persons=:id", Global.DBCONN);
            cmd.Parameters.AddWithValue("id", personid);
            object o = cmd.ExecuteScalar();
            if (o != null)
                if (o.ToString() != "")
                    return true;			// Eintrag existiert bereits
            // The same command object is reused, so the "id" parameter bound for the SELECT is
            // still set and only "name" has to be added.
            cmd.CommandText = "INSERT INTO Persons (ID_Persons, Name) VALUES (:id, :name)";
            cmd.Parameters.Add("name", DbType.String);
            cmd.Parameters["name"].Value = name;
            // Any exception from the INSERT is turned into a false return instead of being thrown.
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal in hand-built SQL
        /// (used by WriteWaypointCacheToDB and GetBounds), e.g. O'Hara becomes O''Hara; null
        /// becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
                return "";
            return value.Replace("'", "''");
        }

        #region Listen zum Cachen der Daten
        /// <summary>
        /// Each staging list is null while nothing is staged, is created on the first
        /// Write...ToCache call, and is set back to null by its flush method after a successful
        /// commit.
        /// </summary>
        public static List<CacheLogRec> LogList = null;
        /// <summary>
        /// Unlike the other three lists, CacheList is not cleared by WriteCacheCacheToDB, so its
        /// records stay here after a flush.
        /// </summary>
        public static List<CacheRec> CacheList = null;
        public static List<PersonRec> PersonList = null;
        public static List<AddWaypoint> WaypointList = null;
        #endregion

        #region Person-Funktionen
        /// <summary>
        /// Skips the record when any staged person already has the same ID or the same name, so the
        /// first one staged wins; e.g. staging (5,"Anna") and then (6,"Anna") keeps only ID 5. The
        /// check is a linear scan of the list.
        /// </summary>
        public static void WritePersonToCache(PersonRec pers)
        {
            if (PersonList == null)
                PersonList = new List<PersonRec>();
            for (int i = 0; i < PersonList.Count; i++)
                if ((PersonList[i].PersonID == pers.PersonID) || (PersonList[i].PersonName == pers.PersonName))
                    return;
            PersonList.Add(pers);
        }

        /// <summary>
        /// Returns the number of persons inserted: 0 when nothing is staged, -1 when the database
        /// cannot open or any statement throws, in which case everything is rolled back and the
        /// list is kept. Inside the transaction it deletes rows with staged IDs, moves rows with
        /// staged names onto the staged IDs, deletes by ID again, and then inserts every staged
        /// person.
        /// </summary>
        public static int WritePersonCacheToDB(ProgressBar pbar)
        {
            if (PersonList == null)
                return 0;
            if (!Global.OpenDB())
                return -1;
            int ret = 0;
            // IDs go through int.Parse before being joined into the IN list, so a non-numeric
            // PersonID throws here, before the transaction starts and outside this method's try
            // block.
            StringBuilder sb = new StringBuilder("DELETE FROM Persons WHERE ID_Persons IN (");
            for (int i = 0; i < PersonList.Count; i++)
            {
                if (i == 0)
                    sb.Append(int.Parse(PersonList[i].PersonID));
                else
                    sb.Append("," + int.Parse(PersonList[i].PersonID));
            }
            sb.Append(")");
            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), Global.DBCONN);
            SQLiteTransaction trans = Global.DBCONN.BeginTransaction();
            try
            {
                cmd.ExecuteNonQuery();
                // Re-keying rows by name lets the second DELETE at the same ID list remove them
                // too; e.g. a stored (-3,"Anna") with a staged (5,"Anna") becomes (5,"Anna") and
                // is then deleted, so no row shares a name or ID with a staged person before the
                // inserts.
                cmd.CommandText = "UPDATE Persons SET ID_Persons=:id WHERE Name=:name";
                cmd.Parameters.Clear();
                cmd.Parameters.Add("id", DbType.Int32);
                cmd.Parameters.Add("name", DbType.String);
                int rowsInserted = 0;
                foreach (PersonRec person in PersonList)
                {
                    cmd.Parameters["id"].Value = int.Parse(person.PersonID);
                    cmd.Parameters["name"].Value = person.PersonName;
                    rowsInserted += cmd.ExecuteNonQuery();
                }
                // Runs the first DELETE text again; the name and id parameters are still bound but
                // the statement does not reference them.
                cmd.CommandText = sb.ToString();
                cmd.ExecuteNonQuery();

                // The bar's Maximum is the row count and PerformStep advances it by the bar's own
                // Step value once per person.
                if (pbar != null)
                {
                    pbar.Maximum = PersonList.Count;
                    pbar.Value = 0;
                }
                cmd.CommandText = "INSERT INTO Persons (ID_Persons, Name) VALUES (:id, :name)";
                cmd.Parameters.Clear();
                cmd.Parameters.Add("id", DbType.Int32);
                cmd.Parameters.Add("name", DbType.String);
                int counter = 0;
                foreach (PersonRec person in PersonList)
                {
                    counter++;
                    if (pbar != null)
                        pbar.PerformStep();
                    // Pumping the message loop every tenth row keeps the window repainting during
                    // a long import while the transaction stays open.
                    if ((counter % 10) == 0)
                        Application.DoEvents();
                    cmd.Parameters["id"].Value = int.Parse(person.PersonID);
                    cmd.Parameters["name"].Value = person.PersonName;
                    rowsInserted = cmd.ExecuteNonQuery();
                    ret++;
                }
                // The list is dropped only after the commit succeeds, so a failed flush leaves the
                // staged persons for another attempt.
                trans.Commit();
                PersonList.Clear();
                PersonList = null;
            }
            catch (Exception e)
            {
                trans.Rollback();
                // The message includes the last command text and the current parameter values,
                // which identify the person being written when the error occurred.
                MessageBox.Show("Fehler bei SQL: " + cmd.CommandText + "\r\n" + e.Message + "\r\nPerson:'" +
                    cmd.Parameters["name"].Value.ToString() + "', id=" + cmd.Parameters["id"].Value.ToString());
                ret = -1;
            }
            return ret;
        }

        #endregion

        #region Log-Funktionen

        /// <summary>
        /// Replaces a single log: any row with the same ID is deleted first, so writing the same
        /// log twice leaves one row. The two statements run without a transaction, so if the INSERT
        /// throws after the DELETE ran, the old row is gone and false is returned.
        /// </summary>
        public static bool WriteLog(CacheLogRec log)
        {
            if (!Global.OpenDB())
                return false;
            bool ret = true;
            // Logid is put into the DELETE text through ToString rather than as a parameter.
            SQLiteCommand cmd = new SQLiteCommand("DELETE FROM Logs WHERE ID_Logs=" + log.Logid.ToString(), Global.DBCONN);
            try
            {
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO Logs (ID_Logs, Logdate, FK_Logtypes, FK_Finder, Logtext, Waypoint) " +
                    "VALUES (:logid, :logdate, :fktype, :fkfinder, :tx, :wp)";
                cmd.Parameters.AddWithValue("logid", log.Logid);
                cmd.Parameters.AddWithValue("logdate", log.Date);
                cmd.Parameters.AddWithValue("fktype", log.Logtype);
                cmd.Parameters.AddWithValue("fkfinder", log.Userid);
                cmd.Parameters.AddWithValue("tx", log.Logtext);
                cmd.Parameters.AddWithValue("wp", log.Waypoint);
                cmd.ExecuteNonQuery();
            }
            catch { ret = false; }
            return ret;

        }

        /// <summary>
        /// Appends without any duplicate check, so each call adds one entry even for a Logid
        /// already staged.
        /// </summary>
        public static void WriteLogToCache(CacheLogRec log)
        {
            if (LogList == null)
                LogList = new List<CacheLogRec>();
            LogList.Add(log);
        }

        /// <summary>
        /// Returns the number of logs inserted: 0 when nothing is staged, -1 when the database
        /// cannot open or any statement throws (all rolled back, list kept). Deleting every staged
        /// ID first means existing logs with those IDs are replaced within the same transaction.
        /// </summary>
        public static int WriteLogCacheToDB(ProgressBar pbar)
        {
            if (LogList == null)
                return 0;
            if (!Global.OpenDB())
                return -1;
            int ret = 0;
            StringBuilder sb = new StringBuilder("DELETE FROM Logs WHERE ID_Logs IN (");
            for (int i = 0; i < LogList.Count; i++)
            {
                if (i == 0)
                    sb.Append(LogList[i].Logid.ToString());
                else
                    sb.Append("," + LogList[i].Logid.ToString());
            }
            sb.Append(")");
            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), Global.DBCONN);
            SQLiteTransaction trans = Global.DBCONN.BeginTransaction();
            try
            {
                cmd.ExecuteNonQuery();
                if (pbar != null)
                {
                    pbar.Maximum = LogList.Count;
                    pbar.Value = 0;
                }
                cmd.CommandText = "INSERT INTO Logs (ID_Logs, Logdate, FK_Logtypes, FK_Finder, Logtext, Waypoint) " +
                    "VALUES (:id, :date, :fktype, :fkfinder, :text, :wp)";
                // Parameters are created once and only their values change per row, so the same
                // INSERT text is executed for all logs.
                cmd.Parameters.Add("id", DbType.Int32);
                cmd.Parameters.Add("date", DbType.Date);
                cmd.Parameters.Add("fktype", DbType.Int32);
                cmd.Parameters.Add("fkfinder", DbType.Int32);
                cmd.Parameters.Add("text", DbType.String);
                cmd.Parameters.Add("wp", DbType.String);
                int rowsInserted = 0;
                int counter = 0;
                foreach (CacheLogRec log in LogList)
                {
                    counter++;
                    if (pbar != null)
                        pbar.PerformStep();
                    if ((counter % 10) == 0)
                        Application.DoEvents();
                    cmd.Parameters["id"].Value = log.Logid;
                    cmd.Parameters["date"].Value = log.Date;
                    cmd.Parameters["fktype"].Value = log.Logtype;
                    cmd.Parameters["fkfinder"].Value = log.Userid;
                    cmd.Parameters["text"].Value = log.Logtext;
                    cmd.Parameters["wp"].Value = log.Waypoint;
                    rowsInserted = cmd.ExecuteNonQuery();
                    ret++;
                }
                trans.Commit();
                // Cleared and nulled only after the commit, so a failed flush keeps the staged
                // logs.
                LogList.Clear();
                LogList = null;

            }
            catch (Exception e)
            {
                trans.Rollback();
                MessageBox.Show("Fehler bei SQL: " + cmd.CommandText + "\r\n" + e.Message);
                ret = -1;
            }
            return ret;
        }

        #endregion

        #region Cache-Funktionen
        /// <summary>
        /// Appends without any duplicate check; duplicates are resolved only when
        /// WriteCacheCacheToDB runs.
        /// </summary>
        public static void WriteCacheToCache(CacheRec cache)
        {
            if (CacheList == null)
                CacheList = new List<CacheRec>();
            CacheList.Add(cache);
        }

        /// <summary>
        /// Maps true to 1 and false to 0 for the ShortDescIsHTML and LongDescIsHtml integer
        /// columns.
        /// </summary>
        public static int BoolToInt(bool b)
        {
            if (b)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Returns true when nothing is staged or after a successful commit, and false when the
        /// database cannot open, the waypoint read fails, or any write throws (rolled back). The
        /// ref counters are reset to 0 only once the write phase starts, so on the early returns
        /// they keep the caller's values.
        /// </summary>
        public static bool WriteCacheCacheToDB(ProgressBar pbar, ref int inserted, ref int updated, bool updateIfExists)
        {
            if (CacheList == null)
                return true;
            if (!Global.OpenDB())
                return false;
            bool ret = true;
            // Every stored waypoint code is loaded first so each staged cache can be sent to
            // UPDATE or INSERT without a query per row; ArrayList.Contains compares exact strings
            // with a linear scan.
            ArrayList wpDb = new ArrayList(1000);
            SQLiteCommand cmdWps = new SQLiteCommand("SELECT Waypoint FROM Caches", Global.DBCONN);
            try
            {
                // The reader is closed before the write transaction is opened.
                SQLiteDataReader dr = cmdWps.ExecuteReader();
                while (dr.Read())
                    wpDb.Add(dr.GetString(0));
                dr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show("Fehler bei SQL: " + cmdWps.CommandText + "\r\n" + e.Message);
                return false;
            }
            finally
            {
                cmdWps.Dispose();
            }
            SQLiteCommand cmdInsert = new SQLiteCommand(Global.DBCONN);
            SQLiteCommand cmdUpdate = new SQLiteCommand(Global.DBCONN);
            SQLiteTransaction trans = Global.DBCONN.BeginTransaction();
            string wp = "";
            bool doUpdate = false;
            try
            {
                if (pbar != null)
                {
                    pbar.Maximum = CacheList.Count;
                    pbar.Value = 0;
                }
                // OR IGNORE makes SQLite skip a row that would break a uniqueness constraint
                // instead of failing, but the inserted counter is raised either way. Because wpDb
                // is not updated inside the loop, two staged caches with the same code both take
                // this branch.
                cmdInsert.CommandText = "INSERT OR IGNORE INTO Caches (Waypoint, Lat, Lon, Name, NameAndOwner, PlacedBy, DateHidden, FK_Owner, FK_Type, FK_Size, FK_Country, FK_State, Difficulty, Terrain, ShortDesc, ShortDescIsHTML, LongDesc, LongDescIsHtml, Hints, Status, TimeNeeded, LengthOfWay, FK_Source) VALUES " +
                    "(:wp, :lat, :lon, :name, :nameandowner, :placedby, :datehidden, :fkowner, :fktype, :fksize, :fkcountry, :fkstate, :diff, :terr, :shortdesc, :shortdeschtml, :longdesc, :longdeschtml, :hints, :status, :timeneeded, :lengthofway, :fksource)";
                cmdInsert.Parameters.Add("wp", DbType.String);
                cmdInsert.Parameters.Add("lat", DbType.Double);
                cmdInsert.Parameters.Add("lon", DbType.Double);
                cmdInsert.Parameters.Add("name", DbType.String);
                cmdInsert.Parameters.Add("nameandowner", DbType.String);
                cmdInsert.Parameters.Add("placedby", DbType.String);
                cmdInsert.Parameters.Add("datehidden", DbType.DateTime);
                cmdInsert.Parameters.Add("fkowner", DbType.Int32);
                cmdInsert.Parameters.Add("fktype", DbType.Int32);
                cmdInsert.Parameters.Add("fksize", DbType.Int32);
                cmdInsert.Parameters.Add("fkcountry", DbType.Int32);
                cmdInsert.Parameters.Add("fkstate", DbType.Int32);
                cmdInsert.Parameters.Add("diff", DbType.Double);
                cmdInsert.Parameters.Add("terr", DbType.Double);
                cmdInsert.Parameters.Add("shortdesc", DbType.String);
                cmdInsert.Parameters.Add("shortdeschtml", DbType.Int32);
                cmdInsert.Parameters.Add("longdesc", DbType.String);
                cmdInsert.Parameters.Add("longdeschtml", DbType.Int32);
                cmdInsert.Parameters.Add("hints", DbType.String);
                cmdInsert.Parameters.Add("status", DbType.Int32);
                cmdInsert.Parameters.Add("timeneeded", DbType.Double);
                cmdInsert.Parameters.Add("lengthofway", DbType.Double);
                cmdInsert.Parameters.Add("fksource", DbType.Int32);

                // The UPDATE does not touch TimeNeeded or LengthOfWay, so those stored values
                // survive a refresh, while new rows get NULL for them.
                cmdUpdate.CommandText = "UPDATE Caches SET Lat=:lat, Lon=:lon, Name=:name, NameAndOwner=:nameandowner, PlacedBy=:placedby, DateHidden=:datehidden, FK_Owner=:fkowner, FK_Type=:fktype, FK_Size=:fksize, FK_Country=:fkcountry, FK_State=:fkstate, Difficulty=:diff, Terrain=:terr, ShortDesc=:shortdesc, ShortDescIsHTML=:shortdeschtml, LongDesc=:longdesc, LongDescIsHtml=:longdeschtml, Hints=:hints, Status=:status, FK_Source=:fksource WHERE Waypoint=:wp";
                cmdUpdate.Parameters.Add("lat", DbType.Double);
                cmdUpdate.Parameters.Add("lon", DbType.Double);
                cmdUpdate.Parameters.Add("name", DbType.String);
                cmdUpdate.Parameters.Add("nameandowner", DbType.String);
                cmdUpdate.Parameters.Add("placedby", DbType.String);
                cmdUpdate.Parameters.Add("datehidden", DbType.DateTime);
                cmdUpdate.Parameters.Add("fkowner", DbType.Int32);
                cmdUpdate.Parameters.Add("fktype", DbType.Int32);
                cmdUpdate.Parameters.Add("fksize", DbType.Int32);
                cmdUpdate.Parameters.Add("fkcountry", DbType.Int32);
                cmdUpdate.Parameters.Add("fkstate", DbType.Int32);
                cmdUpdate.Parameters.Add("diff", DbType.Double);
                cmdUpdate.Parameters.Add("terr", DbType.Double);
                cmdUpdate.Parameters.Add("shortdesc", DbType.String);
                cmdUpdate.Parameters.Add("shortdeschtml", DbType.Int32);
                cmdUpdate.Parameters.Add("longdesc", DbType.String);
                cmdUpdate.Parameters.Add("longdeschtml", DbType.Int32);
                cmdUpdate.Parameters.Add("hints", DbType.String);
                cmdUpdate.Parameters.Add("status", DbType.Int32);
                cmdUpdate.Parameters.Add("fksource", DbType.Int32);
                cmdUpdate.Parameters.Add("wp", DbType.String);

                int rowsEffected = 0;
                int counter = 0;
                inserted = 0;
                updated = 0;
                // wp and doUpdate track the current record so the catch block can name the failing
                // waypoint and the statement that was running.
                foreach (CacheRec cache in CacheList)
                {
                    wp = cache.Waypoint;
                    counter++;
                    if (pbar != null)
                        pbar.PerformStep();
                    if ((counter % 10) == 0)
                        Application.DoEvents();
                    // A cache already stored is updated only when updateIfExists is true;
                    // otherwise nothing is written and neither counter changes, though doUpdate is
                    // still set.
                    if (wpDb.Contains(cache.Waypoint))
                    {
                        doUpdate = true;
                        if (updateIfExists)
                        {
                            cmdUpdate.Parameters["wp"].Value = cache.Waypoint;
                            cmdUpdate.Parameters["lat"].Value = cache.Lat;
                            cmdUpdate.Parameters["lon"].Value = cache.Lon;
                            cmdUpdate.Parameters["name"].Value = cache.Name;
                            cmdUpdate.Parameters["nameandowner"].Value = cache.NameAndOwner;
                            cmdUpdate.Parameters["placedby"].Value = cache.PlacedBy;
                            cmdUpdate.Parameters["datehidden"].Value = cache.Datehidden;
                            cmdUpdate.Parameters["fkowner"].Value = cache.FKOwner;
                            cmdUpdate.Parameters["fktype"].Value = cache.FKType;
                            cmdUpdate.Parameters["fksize"].Value = cache.FKSize;
                            cmdUpdate.Parameters["fkcountry"].Value = cache.FKCountry;
                            cmdUpdate.Parameters["fkstate"].Value = cache.FKState;
                            cmdUpdate.Parameters["diff"].Value = cache.Difficulty;
                            cmdUpdate.Parameters["terr"].Value = cache.Terrain;
                            cmdUpdate.Parameters["shortdesc"].Value = cache.ShortDescription;
                            cmdUpdate.Parameters["shortdeschtml"].Value = BoolToInt(cache.ShortDescriptionIsHTML);
                            cmdUpdate.Parameters["longdesc"].Value = cache.LongDescription;
                            cmdUpdate.Parameters["longdeschtml"].Value = BoolToInt(cache.LongDescriptionIsHTML);
                            cmdUpdate.Parameters["hints"].Value = cache.AdditionalHint;
                            cmdUpdate.Parameters["status"].Value = cache.Status;
                            cmdUpdate.Parameters["fksource"].Value = cache.FKSource;
                            rowsEffected = cmdUpdate.ExecuteNonQuery();
                            updated++;
                            // After an update, the staged record's Waypoint is set to empty;
                            // inserted and skipped records keep theirs, and since CacheList is
                            // kept, later readers of the list see this change.
                            cache.Waypoint = "";
                        }
                    }
                    else
                    {
                        doUpdate = false;
                        cmdInsert.Parameters["wp"].Value = cache.Waypoint;
                        cmdInsert.Parameters["lat"].Value = cache.Lat;
                        cmdInsert.Parameters["lon"].Value = cache.Lon;
                        cmdInsert.Parameters["name"].Value = cache.Name;
                        cmdInsert.Parameters["nameandowner"].Value = cache.NameAndOwner;
                        cmdInsert.Parameters["placedby"].Value = cache.PlacedBy;
                        cmdInsert.Parameters["datehidden"].Value = cache.Datehidden;
                        cmdInsert.Parameters["fkowner"].Value = cache.FKOwner;
                        cmdInsert.Parameters["fktype"].Value = cache.FKType;
                        cmdInsert.Parameters["fksize"].Value = cache.FKSize;
                        cmdInsert.Parameters["fkcountry"].Value = cache.FKCountry;
                        cmdInsert.Parameters["fkstate"].Value = cache.FKState;
                        cmdInsert.Parameters["diff"].Value = cache.Difficulty;
                        cmdInsert.Parameters["terr"].Value = cache.Terrain;
                        cmdInsert.Parameters["shortdesc"].Value = cache.ShortDescription;
                        cmdInsert.Parameters["shortdeschtml"].Value = BoolToInt(cache.ShortDescriptionIsHTML);
                        cmdInsert.Parameters["longdesc"].Value = cache.LongDescription;
                        cmdInsert.Parameters["longdeschtml"].Value = BoolToInt(cache.LongDescriptionIsHTML);
                        cmdInsert.Parameters["hints"].Value = cache.AdditionalHint;
                        cmdInsert.Parameters["status"].Value = cache.Status;
                        // New rows get NULL for the two columns the UPDATE never sets.
                        cmdInsert.Parameters["timeneeded"].Value = DBNull.Value;
                        cmdInsert.Parameters["lengthofway"].Value = DBNull.Value;
                        cmdInsert.Parameters["fksource"].Value = cache.FKSource;
                        rowsEffected = cmdInsert.ExecuteNonQuery();
                        inserted++;
                    }
                }
                trans.Commit();
                ret = true;
            }
            catch (Exception e)
            {
                // The rollback undoes every insert and update in this call, but inserted and
                // updated keep the counts reached before the error.
                trans.Rollback();
                string executedCMD;
                if (doUpdate)
                    executedCMD = cmdUpdate.CommandText;
                else
                    executedCMD = cmdInsert.CommandText;
                MessageBox.Show("Fehler bei SQL: \r\n" + e.Message + "\r\nWaypoint=" + wp + "\r\nCommand=" + executedCMD);
                ret = false;
            }
            return ret;
        }
        #endregion

        #region Waypoint-Funktionen

        /// <summary>
        /// Appends without any duplicate check; the flush deletes by code, so staged duplicates are
        /// both inserted afterwards.
        /// </summary>
        public static void WriteWaypointToCache(AddWaypoint wp)
        {
            if (WaypointList == null)
                WaypointList = new List<AddWaypoint>();
            WaypointList.Add(wp);
        }

        /// <summary>
        /// Returns the number of waypoints inserted: 0 when nothing is staged, -1 when the database
        /// cannot open or any statement throws (rolled back, list kept). Existing rows with a
        /// staged code are deleted first in the same transaction, so staged data replaces them.
        /// </summary>
        public static int WriteWaypointCacheToDB(ProgressBar pbar)
        {
            if (WaypointList == null)
                return 0;
            if (!Global.OpenDB())
                return -1;
            int ret = 0;
            // Codes are text, so each one is quoted after EscapeSql; e.g. codes A1 and B'2 give IN
            // ('A1','B''2').
            StringBuilder sb = new StringBuilder("DELETE FROM Waypoints WHERE Waypoint IN (");
            for (int i = 0; i < WaypointList.Count; i++)
            {
                if (i == 0)
                    sb.Append("'" + EscapeSql(WaypointList[i].Waypoint) + "'");
                else
                    sb.Append(",'" + EscapeSql(WaypointList[i].Waypoint) + "'");
            }
            sb.Append(")");
            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), Global.DBCONN);
            SQLiteTransaction trans = Global.DBCONN.BeginTransaction();
            try
            {
                cmd.ExecuteNonQuery();
                if (pbar != null)
                {
                    pbar.Maximum = WaypointList.Count;
                    pbar.Value = 0;
                }
                cmd.CommandText = "INSERT INTO Waypoints (Waypoint, Lat, Lon, CacheWaypoint, Comment, Description, FK_WPType) VALUES " +
                    "(:wp, :lat, :lon, :cachewp, :cmt, :desc, :fktype)";
                cmd.Parameters.Add("wp", DbType.String);
                cmd.Parameters.Add("lat", DbType.Double);
                cmd.Parameters.Add("lon", DbType.Double);
                cmd.Parameters.Add("cachewp", DbType.String);
                cmd.Parameters.Add("cmt", DbType.String);
                cmd.Parameters.Add("desc", DbType.String);
                cmd.Parameters.Add("fktype", DbType.Int32);
                int rowsEffected = 0;
                int counter = 0;
                // Same loop as the other flushes: one PerformStep per row and a DoEvents every
                // tenth row.
                foreach (AddWaypoint wp in WaypointList)
                {
                    counter++;
                    if (pbar != null)
                        pbar.PerformStep();
                    if ((counter % 10) == 0)
                        Application.DoEvents();
                    cmd.Parameters["wp"].Value = wp.Waypoint;
                    cmd.Parameters["lat"].Value = wp.Lat;
                    cmd.Parameters["lon"].Value = wp.Lon;
                    cmd.Parameters["cachewp"].Value = wp.CacheWaypoint;
                    cmd.Parameters["cmt"].Value = wp.Comment;
                    cmd.Parameters["desc"].Value = wp.Description;
                    cmd.Parameters["fktype"].Value = wp.FkWPType;
                    rowsEffected = cmd.ExecuteNonQuery();
                    ret++;
                }
                trans.Commit();
                WaypointList.Clear();
                // Dropped only after commit, like the log and person lists.
                WaypointList = null;
            }
            catch (Exception e)
            {
                trans.Rollback();
                MessageBox.Show("Fehler bei SQL: " + cmd.CommandText + "\r\n" + e.Message);
                ret = -1;
            }
            return ret;
        }

        #endregion

        #region Tabellenfunktionen

        /// <summary>
        /// Stores the current time as an OLE Automation date (days as a double) under the
        /// LastDbUpdate parameter, which GetDBActuality and GetDBAge read back.
        /// </summary>
        public static void SetDBActuality()
        {
            // Schreibe Zeitpunkt des letzten Updates in globale Parameter
            Params.Set("LastDbUpdate", DateTime.Now.ToOADate());
        }

        /// <summary>
        /// A stored value of 0 means no update was ever recorded and maps to Global.NullDate; a
        /// value outside the range DateTime.FromOADate accepts throws ArgumentException and also
        /// maps to NullDate.
        /// </summary>
        public static DateTime GetDBActuality()
        {
            // Lese Datum der DB-Aktualität
            double oaDate = Params.GetDouble("LastDbUpdate", 0);
            if (oaDate == 0)
                return Global.NullDate;
            DateTime dt;
            try
            {
                dt = DateTime.FromOADate(oaDate);
            }
            catch
            {
                dt = Global.NullDate;
            }
            return dt;
        }

        /// <summary>
        /// The difference of two OA dates is a number of days with a fractional part, e.g. a last
        /// update 36 hours ago gives 1.5. When no update is recorded, the age is measured from
        /// Global.NullDate.
        /// </summary>
        public static double GetDBAge()
        {
            DateTime dt = GetDBActuality();
            return DateTime.Now.ToOADate() - dt.ToOADate();
        }

        /// <summary>
        /// Table and column names are concatenated into the SQL and only the compared value is a
        /// parameter. The first column of the first matching row is parsed as int; no match, a NULL
        /// result (whose ToString is empty and fails int.Parse), a non-integer value or an SQL
        /// error all give defaultvalue.
        /// </summary>
        public static int GetFKFromStringValue(string table, string strval, string strcol, string intcol, int defaultvalue)
        {
            // Gibt den Wert einer String Column zurück.
            if (!Global.OpenDB())
                return defaultvalue;
            SQLiteCommand cmd = new SQLiteCommand("SELECT " + intcol + " FROM " + table + " WHERE " + strcol + " = :wert", Global.DBCONN);
            cmd.Parameters.Add("wert", DbType.String);
            cmd.Parameters[0].Value = strval;
            int idout = defaultvalue;
            try
            {
                object o = cmd.ExecuteScalar();
                if (o != null)
                    idout = int.Parse(o.ToString());
            }
            catch
            {
                idout = defaultvalue;
            }
            return idout;
        }

        /// <summary>
        /// Returns counts in the order caches, logs, persons, or null if the database cannot open.
        /// The leading constants 1, 2, 3 keep the three rows distinct, so UNION does not merge them
        /// when two counts are equal, e.g. 0 caches and 0 logs. Slots are filled in the order rows
        /// are read, and errors are not caught here.
        /// </summary>
        public static int[] CountMasterTables()
        {
            if (!Global.OpenDB())
                return null;
            int[] ret = new int[3];
            SQLiteCommand cmd = new SQLiteCommand("select 1, count(*) from Caches union select 2, count(*) from Logs union select 3, count(*) from persons", Global.DBCONN);
            SQLiteDataReader dr = cmd.ExecuteReader();
            for (int i = 0; i <= 2; i++)
                if (dr.Read())
                    ret[i] = dr.GetInt32(1);
            dr.Close();
            return ret;
        }

        /// <summary>
        /// Uses the first column of the first row. NULL (whose ToString is empty) or no row gives
        /// defaultValue, e.g. MIN over an empty table. A value int.Parse rejects, such as "3.5", or
        /// an SQL error also gives defaultValue, with the message stored in Global.DBERROR.
        /// </summary>
        public static int GetIntFromSelect(string select, int defaultValue)
        {
            if (!Global.OpenDB())
                return defaultValue;
            SQLiteCommand cmd = new SQLiteCommand(select, Global.DBCONN);
            try
            {
                object o = cmd.ExecuteScalar();
                if ((o != null) && (o.ToString() != ""))
                    return int.Parse(o.ToString());
                else
                    return defaultValue;
            }
            catch (Exception ex)
            {
                Global.DBERROR = ex.Message;
                return defaultValue;
            }
        }

        /// <summary>
        /// Only a missing row gives defaultValue; a NULL value comes back as an empty string,
        /// because DBNull.ToString returns "". Errors return defaultValue and set Global.DBERROR.
        /// </summary>
        public static string GetStringFromSelect(string select, string defaultValue)
        {
            if (!Global.OpenDB())
                return defaultValue;
            SQLiteCommand cmd = new SQLiteCommand(select, Global.DBCONN);
            try
            {
                object o = cmd.ExecuteScalar();
                if (o != null)
                    return o.ToString();
                else
                    return defaultValue;
            }
            catch (Exception ex)
            {
                Global.DBERROR = ex.Message;
                return defaultValue;
            }
        }

        /// <summary>
        /// Returns true whenever the statement runs, even if it affects no rows; on error it stores
        /// the message in Global.DBERROR and returns false.
        /// </summary>
        public static bool DMLCommand(string command)
        {
            if (!Global.OpenDB())
                return false;
            SQLiteCommand cmd = new SQLiteCommand(command, Global.DBCONN);
            try
            {
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                Global.DBERROR = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The where clause is inserted verbatim. Unlike the int overload, this one returns null
        /// both on open failure and when no rows match, so callers must check for null rather than
        /// an empty list.
        /// </summary>
        public static List<string> LoadWaypointList(string whereClause)
        {
            if (!Global.OpenDB())
                return null;
            SQLiteCommand cmd = new SQLiteCommand("SELECT DISTINCT Waypoint FROM WPList WHERE " + whereClause + " ORDER BY Created DESC", Global.DBCONN);
            List<string> waypoints = new List<string>();
            SQLiteDataReader dr = cmd.ExecuteReader();
            string s = "";
            while (dr.Read())
            {
                // A row whose value GetString cannot read, such as a NULL, is skipped and the
                // remaining rows are still collected.
                try
                {
                    s = dr.GetString(0);
                    waypoints.Add(s);
                }
                catch { ; }
            }
            dr.Close();
            if (waypoints.Count == 0)
                return null;
            else
                return waypoints;
        }

        /// <summary>
        /// Returns an empty list when the list has no entries and null only when the database
        /// cannot open; query errors are not caught, but the finally block still closes the reader.
        /// </summary>
        public static List<string> LoadWaypointList(int FK_WPListNames)
        {
            if (!Global.OpenDB())
                return null;
            SQLiteCommand cmd = new SQLiteCommand("SELECT DISTINCT Waypoint FROM WPList WHERE FK_WPListnames = " + FK_WPListNames.ToString(), Global.DBCONN);
            SQLiteDataReader dr = null;
            List<string> waypoints = new List<string>();
            try
            {
                dr = cmd.ExecuteReader();
                while (dr.Read())
                    waypoints.Add(dr.GetString(0));
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return waypoints;
        }

        /// <summary>
        /// Returns defaultvalue for a NULL column and for any exception from IsDBNull or GetString,
        /// such as a non-text value or an index out of range.
        /// </summary>
        public static string GetStringOrDefault(SQLiteDataReader dr, int index, string defaultvalue)
        {
            try
            {
                if (dr.IsDBNull(index))
                    return defaultvalue;
                else
                    return dr.GetString(index);
            }
            catch
            {
                return defaultvalue;
            }
        }

        /// <summary>
        /// Builds an HTML table with one row per extra waypoint linked to cacheWaypoint, joined
        /// with its type's short name. It returns an empty string when there are none, when the
        /// database cannot open, or on any error. The text values are written into the HTML as they
        /// are.
        /// </summary>
        public static string GetAdditionalWaypointTable(string cacheWaypoint)
        {
            if (!Global.OpenDB())
                return "";
            SQLiteCommand cmd = new SQLiteCommand(Global.DBCONN);
            SQLiteDataReader dr;
            string wp, cmt, desc, wpType;
            // -1000 marks a missing coordinate; any real latitude or longitude is above -200, so
            // the check before formatting prints "???" only for NULL values.
            double lat = -1000, lon = -1000;
            int counter = 0;
            StringBuilder sb = new StringBuilder("");
            cmd.CommandText = "SELECT W.Lat, W.Lon, W.Waypoint, W.Comment, W.Description, WT.WPType_Short FROM Waypoints W, WPTypes WT WHERE W.FK_WPType = WT.ID_WPTypes AND W.CacheWaypoint=:cachewp";
            cmd.Parameters.AddWithValue("cachewp", cacheWaypoint);
            try
            {
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    counter++;
                    // Reset on every row so a NULL coordinate does not inherit the previous row's
                    // value.
                    lat = -1000; lon = -1000;
                    if (!dr.IsDBNull(0))
                        lat = dr.GetDouble(0);
                    if (!dr.IsDBNull(1))
                        lon = dr.GetDouble(1);
                    // NULL text columns become &nbsp; so the table cells never collapse; a NULL
                    // comment therefore still adds a line break followed by &nbsp;, while an
                    // empty-string comment adds nothing.
                    wp = GetStringOrDefault(dr, 2, "&nbsp;");
                    cmt = GetStringOrDefault(dr, 3, "&nbsp;");
                    desc = GetStringOrDefault(dr, 4, "&nbsp;");
                    wpType = GetStringOrDefault(dr, 5, "&nbsp;");
                    sb.Append("<tr><td>" + wp + "</td><td>" + wpType + "</td><td>");
                    if ((lat > -200) && (lon > -200))
                        sb.Append(Coord.CoordString(lat, lon).Replace("°", "&deg;"));
                    else
                        sb.Append("???");
                    sb.Append("</td><td>" + desc);
                    if (cmt != "")
                        sb.Append("<br />" + cmt); sb.Append("</td></tr>");
                }
                dr.Close();
                if (sb.ToString() != "")
                    return "Additional Waypoints:<br><table border=\"1\" cellspacing=\"0\" cellpadding=\"2\"><tr><td>Waypoint</td><td>Typ</td><td>Koord.</td><td>Beschreibung</td></tr>\r\n" +
                        sb.ToString() + "</table>";
                else
                    return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// All four outputs start at 0 and stay 0 when the database cannot open, when no listed
        /// waypoint exists (the aggregates are NULL), or on any SQL error. An empty WPList leaves
        /// the statement ending in "IN )", which fails and is absorbed by the catch; a null WPList
        /// throws in the loop, which is outside the try.
        /// </summary>
        public static void GetBounds(List<string> WPList, out double MinLat, out double MinLon, out double MaxLat, out double MaxLon)
        {
            MinLat = 0; MaxLat = 0; MinLon = 0; MaxLon = 0;
            if (!Global.OpenDB())
                return;
            StringBuilder sb = new StringBuilder("SELECT Min(Lat), Max(Lat), Min(Lon), Max(Lon) FROM Caches WHERE Waypoint IN ");
            for (int i = 0; i < WPList.Count; i++)
                if (i == 0)
                    sb.Append("('" + EscapeSql(WPList[i]) + "'");
                else
                    sb.Append(",'" + EscapeSql(WPList[i]) + "'");
            sb.Append(")");
            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), Global.DBCONN);
            SQLiteDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    if (!dr.IsDBNull(0))
                        MinLat = dr.GetDouble(0);
                    if (!dr.IsDBNull(1))
                        MaxLat = dr.GetDouble(1);
                    if (!dr.IsDBNull(2))
                        MinLon = dr.GetDouble(2);
                    if (!dr.IsDBNull(3))
                        MaxLon = dr.GetDouble(3);
                }
                dr.Close();
            }
            catch { ; }
        }

        /// <summary>
        /// Returns list names ordered by ID (ORDER BY 1 means the first selected column), or an
        /// empty list if the database cannot open. Query errors are not caught, but the reader is
        /// always closed.
        /// </summary>
        public static List<NameIdRecord> ReadListNames()
        {
            if (!Global.OpenDB())
                return new List<NameIdRecord>();
            SQLiteCommand cmd = new SQLiteCommand(Global.DBCONN);
            List<NameIdRecord> nrl = new List<NameIdRecord>();
            cmd.CommandText = "SELECT ID_WPListNames, ListName FROM WPListNames ORDER BY 1";
            SQLiteDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();
                while (dr.Read())
                    nrl.Add(new NameIdRecord(dr.GetInt32(0), dr.GetString(1)));
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return nrl;
        }

        /// <summary>
        /// Builds the query from the given names and clauses as raw text; an empty table or column
        /// name gives an empty list without querying. NULL IDs are skipped, and on any error the
        /// rows read so far are discarded and an empty list is returned.
        /// </summary>
        public static List<int> GetIDList(string TableName, string IDColumnName, string WhereClause, string Order)
        {
            if ((!Global.OpenDB()) || (TableName == "") || (IDColumnName == ""))
                return new List<int>();
            StringBuilder sb = new StringBuilder("SELECT " + IDColumnName + " FROM " + TableName);
            if (WhereClause != "")
                sb.Append(" WHERE " + WhereClause);
            if (Order != "")
                sb.Append(" ORDER BY " + Order);
            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), Global.DBCONN);
            SQLiteDataReader dr = null;
            List<int> ret = new List<int>();
            try
            {
                dr = cmd.ExecuteReader();
                while (dr.Read())
                    if (!dr.IsDBNull(0))
                        ret.Add(dr.GetInt32(0));
            }
            catch
            {
                ret = new List<int>();
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return ret;
        }

        /// <summary>
        /// Rows with a NULL name are skipped, and the name is read with GetValue(...).ToString() so
        /// non-text values are still turned into text. The sort is by ID or by name depending on
        /// SortByID; query errors reach the caller after the reader is closed.
        /// </summary>
        public static List<PersonRec> ReadAllPersons(bool SortByID)
        {
            List<PersonRec> ret = new List<PersonRec>();
            if (!Global.OpenDB())
                return ret;
            SQLiteCommand cmd = new SQLiteCommand("SELECT ID_Persons, Name FROM Persons ", Global.DBCONN);
            if (SortByID)
                cmd.CommandText = cmd.CommandText + "ORDER BY ID_Persons";
            else
                cmd.CommandText = cmd.CommandText + "ORDER BY Name";
            SQLiteDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();
                while (dr.Read())
                    if (!dr.IsDBNull(1))
                    {
                        object o;
                        int id = dr.GetInt32(0);
                        o = dr.GetValue(1);
                        ret.Add(new PersonRec(id, o.ToString()));
                    }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return ret;
        }

        /// <summary>
        /// A negative list ID skips that half, so sourceList &lt; 0 only adds the waypoints to
        /// destList and destList &lt; 0 only removes them from sourceList. The connection is closed
        /// and reopened before the work and after each phase, and each phase runs in its own
        /// transaction. Errors are not caught here.
        /// </summary>
        public static void MoveWaypointsBetweenLists(int sourceList, int destList, string[] Waypoints)
        {
            Global.CloseDB();
            if (!Global.OpenDB())
                return;
            SQLiteCommand cmd = null;
            SQLiteTransaction trans;
            string cmdString;
            if (sourceList >= 0)
            {
                cmd = new SQLiteCommand("DELETE FROM WPList WHERE Waypoint=:wp AND FK_WPListnames=" + sourceList.ToString(), Global.DBCONN);
                trans = Global.DBCONN.BeginTransaction();
                cmd.Parameters.Add("wp", DbType.String);
                foreach (string wp in Waypoints)
                {
                    cmd.Parameters[0].Value = wp;
                    cmd.ExecuteNonQuery();
                }
                trans.Commit();
                Global.CloseDB();
                Global.OpenDB();
            }
            if (destList >= 0)
            {
                // OR REPLACE keeps the insert from failing when a waypoint already has a row that
                // would conflict with a uniqueness constraint in the target list.
                cmdString = "INSERT OR REPLACE INTO WPList (Waypoint, FK_WPListnames) VALUES (:wp, " + destList.ToString() + ")";
                cmd = new SQLiteCommand(cmdString, Global.DBCONN);
                trans = Global.DBCONN.BeginTransaction();
                cmd.Parameters.Clear();
                cmd.Parameters.Add("wp", DbType.String);
                foreach (string wp in Waypoints)
                {
                    cmd.Parameters[0].Value = wp;
                    cmd.ExecuteNonQuery();
                }
                trans.Commit();
                Global.CloseDB();
                Global.OpenDB();
            }
        }

        /// <summary>
        /// The box is cleared even when the database cannot open, so a 0 result leaves it empty.
        /// Each row becomes a NameIdRecord item. If several names equal ValueToSelect, the last one
        /// read is selected; if none match, the first item is selected. Returns the number of items
        /// added.
        /// </summary>
        public static int FillComboboxFromDatabase(ComboBox cbox, string IDColumn, string NameColumn, string TableName, string WhereClause, string OrderColumn, string ValueToSelect)
        {
            cbox.Items.Clear();
            if (!Global.OpenDB())
                return 0;
            SQLiteCommand cmd = new SQLiteCommand(Global.DBCONN);
            cmd.CommandText = "SELECT " + IDColumn + ", " + NameColumn + " FROM " + TableName;
            if (WhereClause != "")
                cmd.CommandText = cmd.CommandText + " WHERE " + WhereClause;
            if (OrderColumn != "")
                cmd.CommandText = cmd.CommandText + " ORDER BY " + OrderColumn;
            SQLiteDataReader dr = null;
            int ret = 0;
            try
            {
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    int iTemp = dr.GetInt32(0);
                    string sTemp = dr.GetValue(1).ToString();
                    NameIdRecord nirTemp = new NameIdRecord(iTemp, sTemp);
                    cbox.Items.Add(nirTemp);
                    ret++;
                    if (ValueToSelect != "")
                        if (ValueToSelect == nirTemp.ListName)
                            cbox.SelectedIndex = cbox.Items.Count - 1;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            if ((cbox.Items.Count > 0) && (cbox.SelectedIndex < 0))
                cbox.SelectedIndex = 0;
            return ret;
        }
        
        /// <summary>
        /// Returns the person's ID, creating the person when the name is unknown. A found ID of 0
        /// counts as not found, and a lookup error is reported and then also leads to creation.
        /// Returns 0 when the database cannot open or the insert fails.
        /// </summary>
        public static int GetPersonID(string name)
        {
            if (!Global.OpenDB())
                return 0;
            // Sorting descending picks the largest ID when a name occurs more than once, e.g. rows
            // (-2,"Bob") and (77,"Bob") give 77, so a positive ID wins over a negative one.
            SQLiteCommand cmd = new SQLiteCommand("SELECT ID_Persons FROM Persons WHERE Name=:name ORDER BY ID_Persons DESC", Global.DBCONN);
            cmd.Parameters.AddWithValue("name", name);
            SQLiteDataReader dr = null;
            int pid = 0;
            try
            {
                dr = cmd.ExecuteReader();
                if (dr.Read())
                    pid = dr.GetInt32(0);
            }
            catch(Exception e)
            {
                Global.ErrorMessage("Fehler beim Selektieren der Personentabelle.\r\n\r\n" + e.Message);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            if (pid != 0)
                return pid;
            else
            {
                // Suche ein ID von einer negativen ID-Nummer, die noch nicht genutzt worden ist.
                pid = GetIntFromSelect("SELECT MIN(ID_Persons) FROM Persons", 0);
                // New people get the next free negative ID: the smallest existing ID, raised to 0
                // if it is positive, minus 1. For IDs {12, -4, 7} this gives -5; for {3, 8}, 3
                // becomes 0 and the result is -1; an empty table gives NULL, then 0, then -1.
                if (pid > 0)
                    pid = 0;
                pid--;
                cmd = new SQLiteCommand("INSERT INTO Persons (ID_Persons, Name, IsBuddy) VALUES (:id, :name, 0)", Global.DBCONN);
                cmd.Parameters.AddWithValue("id", pid);
                cmd.Parameters.AddWithValue("name", name);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    // A failed insert returns 0, the same value as "not available", after showing
                    // the error message.
                    pid = 0;
                    Global.ErrorMessage("Fehler beim Anlegen einer Person.\r\n\r\n" + e.Message);
                }
                return pid;
            }
        }

        #endregion
    }
}
