/*
 * Cleans up the cache database while leaving caches near a home location untouched. Clicking Start
 * opens the database, counts the caches, then runs the checked passes in turn. One pass clears
 * descriptions and the other deletes logs, each only for caches outside every home zone and each
 * inside its own transaction. A vacuum follows, and a report gives the counts, elapsed time and
 * file size before and after. The count in NumberOfCachesInDB sets the progress bar's maximum for
 * both passes.
 */
namespace cs
{
    public partial class frmDBReorg : FormularVorlage
    {
        public frmDBReorg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cached cache count; zero means it has not been read yet, and GetNumberOfCaches refills
        /// it only then.
        /// </summary>
        int NumberOfCachesInDB = 0;

        private void frmDBReorg_Shown(object sender, System.EventArgs e)
        {
            foreach (Coord.NamedCoord ah in Global.ALL_HOMES)
            {
                lbHomeZones.Items.Add(ah.Name + ": " + ah.RadSearchDist.ToString("F1") + " km");
            }
            // Runs the checkbox handler once so the log-type group and the Start button match the
            // checkboxes' initial states.
            ckRemoveLogs_CheckedChanged(sender, e);
        }

        private void btnStart_Click(object sender, System.EventArgs e)
        {
            // All inputs stay disabled for the rest of the run, because the form closes when the
            // run ends.
            lblAction.Visible = true;
            progBar.Visible = true;
            ckRemoveDescr.Enabled = false;
            ckRemoveLogs.Enabled = false;
            gbLogtypes.Enabled = false;
            btnStart.Enabled = false;
            btnClose.Enabled = false;
            if (!Global.OpenDB())
            {
                Close();
                return;
            }
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            System.DateTime dtStart = System.DateTime.Now;
            // Size is read before any change so the report can compare it with the size after the
            // vacuum.
            int dbSize = GetDBSize();
            GetNumberOfCaches();
            string resText = "Die Datenbank enthält " + NumberOfCachesInDB.ToString() + " Caches.\r\n";

            if (ckRemoveDescr.Checked)
                resText += "Von " + RemoveDescriptions() + " Caches wurden die Beschreibungen gelöscht.\r\n";
            else
                resText += "Beschreibungen wurden nicht gelöscht (Option war nicht angegeben).\r\n";

            if (ckRemoveLogs.Checked)
                resText += RemoveLogs() + " Logs wurden gelöscht.\r\n";
            else
                resText += "Logs wurden nicht gelöscht (Option war nicht angegeben).\r\n";

            // The vacuum runs whatever options were checked, and the second GetDBSize call comes
            // after it.
            VacuumDatabase();

            Cursor = System.Windows.Forms.Cursors.Default;
            // Tick difference divided by TicksPerSecond truncates, so 2.9 seconds is reported as
            // 2.
            long secs = (System.DateTime.Now.Ticks - dtStart.Ticks) / System.TimeSpan.TicksPerSecond;
            resText += "Dauer der Operation: " + secs.ToString() + " Sekunden.\r\n";
            resText += "\r\nGröße der Datenbank: vorher " + dbSize.ToString() +
                " MB, nachher " + GetDBSize().ToString() + " MB.\r\n";
            Global.InfoWindow(resText);
            Close();
        }

        private int GetDBSize()
        {
            try
            {
                System.IO.FileInfo fInfo = new System.IO.FileInfo(Global.DBFILENAME);
                long numBytes = fInfo.Length;
                // Integer division rounds down, so 5,500,000 bytes gives 5371 KB and then 5 MB.
                // The catch returns -1, which then shows in the report.
                long size_mb = (numBytes / 1024) / 1024;
                return (int)size_mb;
            }
            catch
            {
                return -1;
            }
        }

        private void ckRemoveLogs_CheckedChanged(object sender, System.EventArgs e)
        {
            gbLogtypes.Enabled = ckRemoveLogs.Checked;
            // Starting makes sense only when at least one cleanup is chosen. Both checkboxes use
            // this handler.
            btnStart.Enabled = ckRemoveLogs.Checked || ckRemoveDescr.Checked;
        }

        private void GetNumberOfCaches()
        {
            if (NumberOfCachesInDB > 0)
                return;
            SetAction("Ermittle Anzahl Caches...");
            NumberOfCachesInDB = DBFunc.GetIntFromSelect("SELECT COUNT(*) FROM Caches", 0);
            SetAction("");
        }

        private bool IsInHomeZone(double lat, double lon)
        {
            // A cache counts as inside when it is strictly closer than the radius of any home.
            // With no homes defined this returns false, so every cache is processed.
            foreach (Coord.NamedCoord ah in Global.ALL_HOMES)
                if (Coord.Distance(ah.Lat, ah.Lon, lat, lon) < ah.RadSearchDist)
                    return true;
            return false;
        }

        private void SetAction(string action)
        {
            lblAction.Text = action;
            // DoEvents lets the label and bar repaint, since the whole run executes on the UI
            // thread.
            progBar.Value = 0;
            System.Windows.Forms.Application.DoEvents();
        }

        private void VacuumDatabase()
        {
            SetAction("Datenbank wird reorganisiert...");
            DBFunc.DMLCommand("Vacuum");
            SetAction("");
        }

        private int RemoveDescriptions()
        {
            // Each pass closes and reopens the connection before starting its transaction, and
            // reports 0 changes if the reopen fails.
            Global.CloseDB();
            if (!Global.OpenDB())
                return 0;
            SetAction("Lösche Beschreibungen...");
            System.Data.SQLite.SQLiteTransaction txUpdate = Global.DBCONN.BeginTransaction();
            System.Data.SQLite.SQLiteDataReader sqlReader = null;
            System.Data.SQLite.SQLiteCommand sqlSelect = new System.Data.SQLite.SQLiteCommand("SELECT ID_Caches, Lat, Lon FROM Caches", Global.DBCONN);
            System.Data.SQLite.SQLiteCommand sqlUpdate = new System.Data.SQLite.SQLiteCommand(
                "UPDATE Caches SET LongDesc=null, ShortDesc=null WHERE ID_Caches=:id", Global.DBCONN);
            sqlUpdate.Parameters.Add("id", System.Data.DbType.Int32);
            int numUpdated = 0;
            int counter = 0;
            progBar.Maximum = NumberOfCachesInDB;
            try
            {
                sqlReader = sqlSelect.ExecuteReader();
                while (sqlReader.Read())
                {
                    counter++;
                    // The UI is refreshed only every 50 rows to keep overhead low; with 120 caches
                    // the bar is set at 50 and 100.
                    if (counter % 50 == 0)
                    {
                        progBar.Value = counter;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    // Column 1 is Lat and column 2 is Lon, matching the SELECT order.
                    if (!IsInHomeZone(sqlReader.GetDouble(1), sqlReader.GetDouble(2)))
                    {
                        sqlUpdate.Parameters[0].Value = sqlReader.GetInt32(0);
                        // ExecuteNonQuery returns the affected row count, which is added to the
                        // total.
                        numUpdated += sqlUpdate.ExecuteNonQuery();
                    }
                }
                SetAction("Änderungen werden festgeschrieben");
                txUpdate.Commit();
                SetAction("");
            }
            catch (System.Exception ex)
            {
                // On any error every change in this pass is undone and the count is reset to 0, so
                // the report shows nothing was changed.
                txUpdate.Rollback();
                numUpdated = 0;
                Global.ErrorMessage("Fehler: " + ex.Message);
            }
            finally
            {
                // The reader is closed before the commands and the transaction are disposed.
                if (sqlReader != null)
                    sqlReader.Close();
                sqlSelect.Dispose();
                sqlUpdate.Dispose();
                txUpdate.Dispose();
            }
            SetAction("");
            return numUpdated;
        }

        private int RemoveLogs()
        {
            Global.CloseDB();
            if (!Global.OpenDB())
                return 0;
            SetAction("Lösche Logs...");
            System.Data.SQLite.SQLiteTransaction txUpdate = Global.DBCONN.BeginTransaction();
            System.Data.SQLite.SQLiteDataReader sqlReader = null;
            System.Data.SQLite.SQLiteCommand sqlSelect = new System.Data.SQLite.SQLiteCommand(
                "SELECT Waypoint, Lat, Lon FROM Caches", Global.DBCONN);
            System.Data.SQLite.SQLiteCommand sqlDelete = new System.Data.SQLite.SQLiteCommand(
                "DELETE FROM Logs WHERE Waypoint=:wp", Global.DBCONN);
            // With rbDelLog3 checked no filter is appended, so every log of the waypoint is
            // deleted.
            if (rbDelLog1.Checked)  // Only Found/Attended, Note/Will attend and DNF
                sqlDelete.CommandText += " AND FK_Logtypes >= 1 AND FK_Logtypes <= 5";
            else if (rbDelLog2.Checked) // All except "Published"
                sqlDelete.CommandText += " AND FK_Logtypes != 11";
            sqlDelete.Parameters.Add("wp", System.Data.DbType.String);
            int numDeleted = 0;
            int counter = 0;
            progBar.Maximum = NumberOfCachesInDB;
            try
            {
                sqlReader = sqlSelect.ExecuteReader();
                while (sqlReader.Read())
                {
                    counter++;
                    if (counter % 50 == 0)
                    {
                        progBar.Value = counter;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    if (!IsInHomeZone(sqlReader.GetDouble(1), sqlReader.GetDouble(2)))
                    {
                        sqlDelete.Parameters[0].Value = sqlReader.GetString(0);
                        // One waypoint can match many log rows, so this total counts logs, not
                        // caches.
                        numDeleted += sqlDelete.ExecuteNonQuery();
                    }
                }
                SetAction("Änderungen werden festgeschrieben");
                txUpdate.Commit();
                SetAction("");
            }
            catch (System.Exception ex)
            {
                // As in RemoveDescriptions, a failure rolls back all deletions and reports zero.
                txUpdate.Rollback();
                numDeleted = 0;
                Global.ErrorMessage("Fehler: " + ex.Message);
            }
            finally
            {
                if (sqlReader != null)
                    sqlReader.Close();
                sqlSelect.Dispose();
                sqlDelete.Dispose();
                txUpdate.Dispose();
            }
            SetAction("");
            return numDeleted;
        }
    }
}
