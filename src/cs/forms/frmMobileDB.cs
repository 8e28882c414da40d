/*
 * Builds a SQLite database for a Windows CE device from the program's main cache database, along
 * with a folder of HTML cache descriptions. The dialog collects the options and restores and saves
 * them through Params: which caches to export (those near a home within a radius, the whole
 * database, or one work list), whether to recreate or extend the target, and the description, log
 * and recommendation settings. Start checks the input, prepares mobile.db and descr.db in the
 * working directory's mobile folder, and hands over to PerformDBActions. PerformDBActions selects
 * waypoints from Global.DBCONN and passes them through a fixed sequence of write and copy steps.
 * Each step appends its count to Protocol, which is shown when the run ends, and then the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using System.IO;


namespace cs
{
    public partial class frmMobileDB : System.Windows.Forms.Form
    {
        #region Variablen

        /// <summary>
        /// InitializeComponent creates these controls, places them and wires them to the handlers
        /// below; the handlers and option methods read and write them directly.
        /// </summary>
        private GroupBox groupBox1;
        private RadioButton rbKopf1;
        private Label label2;
        private TextBox tbDistance;
        private Label label1;
        private ComboBox cbHome;
        private RadioButton rbKopf0;
        private GroupBox groupBox2;
        private RadioButton rbZiel1;
        private RadioButton rbZiel0;
        private GroupBox groupBox3;
        private Label lblAction;
        private Button btnStart;
        private Button btnCancel;
        private CheckBox ckDeleteExisting;
        private GroupBox groupBox4;
        private CheckBox ckCreateMissingFromGPX;
        private CheckBox ckCopyExistingDescr;
        private ProgressBar progBar;
        private Button btnBrowse;
        private TextBox tbTemplate;
        private Label label3;
        private OpenFileDialog openFileDialog1;
        private Label label6;
        private TextBox tbAnzLogs;
        private Label label5;
        private RadioButton rbKopf2;
        private ComboBox cbLists;
        private GroupBox groupBox5;
        private CheckBox ckRecommend;
        private Button btnBrowseRec;
        private TextBox tbRecommendationFile;
        private OpenFileDialog openRecFileDlg;

        /// <summary>
        /// Home selected when Start is pressed; it is the centre of the distance query and is
        /// passed to the template replacer as the selected home.
        /// </summary>
        private Coord.NamedCoord Center = null;
        /// <summary>
        /// Radius for the home-based selection, parsed from tbDistance; set to -1 for a full
        /// export, where the query does not use it.
        /// </summary>
        private double radius = 0;
        /// <summary>
        /// Folder named mobile under the working directory; it holds both target databases and the
        /// caches subfolder.
        /// </summary>
        private string MobileDBPath = "";
        /// <summary>
        /// Target file that receives the Caches, AddWaypoints, PersInfo and recommendation writes.
        /// </summary>
        private string MobileDBPathAndFilename = "";
        /// <summary>
        /// Target file that receives the Descriptions rows written by WriteDescriptionsToMobileDB.
        /// </summary>
        private string MobileDBPathAndDescName = "";
        /// <summary>
        /// Connection to mobile.db, shared by the write methods; each of them closes and reopens
        /// it, and it is null after a failed open.
        /// </summary>
        private SQLiteConnection MobileDBConn = null;
        /// <summary>
        /// Connection to descr.db; only WriteDescriptionsToMobileDB opens and closes it.
        /// </summary>
        private SQLiteConnection DescrDBConn = null;
        /// <summary>
        /// Message from the last failed open of either connection, emptied by a successful open;
        /// callers add it to their error text.
        /// </summary>
        private string MobileDBError = "";
        /// <summary>
        /// Folder for HTML description files, both copied and generated; the Shown handler aborts
        /// if it does not exist.
        /// </summary>
        private string MobileCacheOutputDir = "";  
        /// <summary>
        /// Run report, reset by PerformDBActions; each step appends a line with its count, and the
        /// whole text is shown in the final info window.
        /// </summary>
        private string Protocol = "";
        /// <summary>
        /// Set only at the very end of LoadOptions, so FormClosing saves options only after they
        /// were loaded; a form closed early in Shown leaves the stored values as they were.
        /// </summary>
        private bool OptionsLoaded = false;
        #endregion

        /// General - Funcions #######################################################################

        #region constructor
        public frmMobileDB()
        {
            InitializeComponent();

            // Both folders are derived once from the working directory, and every later method
            // reuses them.
            MobileDBPath = Path.Combine(Global.GetWorkingDir(), "mobile");
            MobileCacheOutputDir = Path.Combine(MobileDBPath, "caches");

            // Errors while creating the folders are swallowed here; the Shown handler checks the
            // caches folder again, and if it is still missing it reports this and closes the form.
            try
            {
                if (!Directory.Exists(MobileDBPath))
                    Directory.CreateDirectory(MobileDBPath);
                if (!Directory.Exists(MobileCacheOutputDir))
                    Directory.CreateDirectory(MobileCacheOutputDir);
            }
            catch
            { }
            
            // The file paths are set whether or not the folders could be created; CreateEmptyDB
            // and CheckDBExists find out later if they are unusable.
            MobileDBPathAndFilename = Path.Combine(MobileDBPath, "mobile.db");
            MobileDBPathAndDescName = Path.Combine(MobileDBPath, "descr.db");
        }
        #endregion

        #region LoadOptions
        /// <summary>
        /// Restores the dialog from Params; it must run after the Shown handler has filled the
        /// combo boxes, because a stored index is applied only when it lies inside the current item
        /// count. A stored -1 (nothing was selected) or an index beyond a now shorter list is
        /// ignored, which leaves cbHome on its first item and cbLists with no selection.
        /// </summary>
        private void LoadOptions()
        {
            int idx = Params.GetInt("MobileDbHomeID", 0);
            if (idx >= 0 && idx < cbHome.Items.Count )
                cbHome.SelectedIndex = idx;

            idx = Params.GetInt("MobileDbListID", 0);
            if (idx >= 0 && idx < cbLists.Items.Count)
                cbLists.SelectedIndex = idx;

            // With no stored value this uses 10, replacing the designer's initial 15.
            tbDistance.Text = Params.GetString("MobileDbDistance", "10");
            // Checking one destination radio button unchecks the other, which fires
            // rbZiel1_CheckedChanged, so ckDeleteExisting ends up enabled only in extend mode.
            if (Params.GetBool("MobileDbCreateNewDb", false))
                rbZiel0.Checked = true;
            else
                rbZiel1.Checked = true;

            ckDeleteExisting.Checked = Params.GetBool("MobileDbOverwriteNotes", false);
            ckCopyExistingDescr.Checked = Params.GetBool("MobileDbCopyExistingDescr", true);
            ckCreateMissingFromGPX.Checked = Params.GetBool("MobileDbCreateFromGPX", true);
            tbTemplate.Text = Params.GetString("MobileDbTemplate", "");
            tbAnzLogs.Text = Params.GetString("MobileDbAnzLogs", "");

            // SaveOptions stores 0, 1 or 2 here; any other value falls back to the home-based
            // selection.
            idx = Params.GetInt("MobileDbHeaderToExport", 0);

            switch (idx)
            {
                case 1: rbKopf1.Checked = true; break;
                case 2: rbKopf2.Checked = true; break;
                default: rbKopf0.Checked = true; break;
            }

            tbRecommendationFile.Text = Params.GetString("MobileDbRecommendationFile", "");     
            ckRecommend.Checked = Params.GetBool("MobileDbRecommend", false);
            OptionsLoaded = true;
        }
        #endregion

        #region SaveOptions
        /// <summary>
        /// Writes the current dialog state to Params under the same keys that LoadOptions reads;
        /// FormClosing calls it.
        /// </summary>
        private void SaveOptions()
        {
            Params.Set("MobileDbHomeID", cbHome.SelectedIndex);
            Params.Set("MobileDbListID", cbLists.SelectedIndex);
            Params.Set("MobileDbDistance", tbDistance.Text);

            Params.Set("MobileDbCreateNewDb", rbZiel0.Checked);
            Params.Set("MobileDbOverwriteNotes", ckDeleteExisting.Checked);
            Params.Set("MobileDbCopyExistingDescr", ckCopyExistingDescr.Checked);
            Params.Set("MobileDbCreateFromGPX", ckCreateMissingFromGPX.Checked);
            Params.Set("MobileDbTemplate", tbTemplate.Text);
            Params.Set("MobileDbAnzLogs", tbAnzLogs.Text);

            // Encodes the selection radio group as 1 for the whole database, 2 for a work list and
            // 0 otherwise, matching the switch in LoadOptions.
            int idx = 0;
            if (rbKopf1.Checked) idx = 1;
            else if (rbKopf2.Checked) idx = 2;

            Params.Set("MobileDbHeaderToExport", idx);

            Params.Set("MobileDbRecommend", ckRecommend.Checked);
            Params.Set("MobileDbRecommendationFile", tbRecommendationFile.Text);
        }
        #endregion
      
        #region OpenDescrDB
        /// <summary>
        /// Opens descr.db and returns true, or returns true at once if the connection is already
        /// open. With FailIfMissing=False, SQLite creates the file if it is absent. On failure the
        /// reference is set to null and the message is kept in MobileDBError.
        /// </summary>
        public bool OpenDescrDB()
        {
            if ( DescrDBConn != null && DescrDBConn.State == ConnectionState.Open )
                return true;

            try
            {
                DescrDBConn = new SQLiteConnection();
                DescrDBConn.ConnectionString = "Data Source=" + MobileDBPathAndDescName + ";FailIfMissing=False";
                DescrDBConn.Open();
                MobileDBError= "";
                return true;
            }
            catch (Exception ex)
            {
                MobileDBError = ex.Message;
                DescrDBConn = null;
                return false;
            }
        }
        #endregion

        #region OpenMobileDB
        /// <summary>
        /// Opens mobile.db, reusing an already open connection. With FailIfMissing true the open
        /// throws when the file does not exist, so a missing file shows up as false plus
        /// MobileDBError instead of a new empty database; every caller in this form passes true.
        /// </summary>
        public bool OpenMobileDB( bool FailIfMissing )
        {
            if ( MobileDBConn != null && MobileDBConn.State == ConnectionState.Open )
                return true;

            try
            {
                MobileDBConn = new SQLiteConnection();
                if (FailIfMissing)
                    MobileDBConn.ConnectionString = "Data Source=" + MobileDBPathAndFilename + ";FailIfMissing=True";
                else
                    MobileDBConn.ConnectionString = "Data Source=" + MobileDBPathAndFilename + ";FailIfMissing=False";


                MobileDBConn.Open();
                MobileDBError= "";
                return true;
            }
            catch (Exception ex)
            {
                MobileDBError = ex.Message;
                MobileDBConn = null;
                return false;
            }
        }
        #endregion

        #region CloseDescrDB
        /// <summary>
        /// Closes the connection but keeps the reference; the next OpenDescrDB sees a state other
        /// than Open and builds a new connection.
        /// </summary>
        public void CloseDescrDB()
        {
            if (  DescrDBConn != null && DescrDBConn.State == ConnectionState.Open )
                DescrDBConn.Close();
        }
        #endregion

        #region CloseMobileDB
        /// <summary>
        /// Same pattern as CloseDescrDB; the write methods call it before reopening so that each
        /// starts on a fresh connection.
        /// </summary>
        public void CloseMobileDB()
        {
            if (MobileDBConn != null && MobileDBConn.State == ConnectionState.Open)
                MobileDBConn.Close();
        }
        #endregion
  
        #region Shown
        /// <summary>
        /// Runs once the form is displayed. It fills the home list, checks the output folder and
        /// loads the work lists, and only then restores the options, because LoadOptions needs the
        /// filled combo boxes.
        /// </summary>
        private void frmMobileDB_Shown( object sender, EventArgs e )
        {
            foreach (Coord.NamedCoord h in Global.ALL_HOMES)
                cbHome.Items.Add(h);

            // Without a home the dialog cannot work, so it reports and closes; OptionsLoaded is
            // still false, so the closing handler does not overwrite the saved options.
            if (cbHome.Items.Count > 0)
                cbHome.SelectedIndex = 0;
            else
            {
                Global.ErrorMessage("Kein HOME gefunden."); 
                Close();
                return;
            }

            // Checks again for the folder whose creation in the constructor may have failed
            // silently.
            if (!Directory.Exists(MobileCacheOutputDir))
            {
                Global.ErrorMessage("Konnte Verzeichnis " + MobileCacheOutputDir + " nicht anlegen.");
                Close();
                return;
            }

            if (Global.OpenDB())
            {
                // Sorted by id, and the list with id 3 is left out; LoadOptions restores the
                // selection by position, so a stored index points to the same list only while the
                // set of lists is unchanged.
                SQLiteCommand dbcmd = new SQLiteCommand("SELECT ID_WPListNames, ListName FROM WPListNames WHERE ID_WPListNames != 3 ORDER BY 1", Global.DBCONN);
                SQLiteDataReader reader = null;

                try
                {
                    reader = dbcmd.ExecuteReader();
                    while (reader.Read())
                    {
                        WorkListForCombo wlist = new WorkListForCombo(reader.GetInt32(0), reader.GetValue(1).ToString());
                        cbLists.Items.Add(wlist);
                    }
                }
                catch (Exception ex)
                {
                    // A failed query is only reported; the form stays usable with whatever lists
                    // were read.
                    Global.ErrorMessage("Fehler beim Selektieren der Arbeitslisten:\r\n" + ex.Message);
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }

            LoadOptions();
        }
        #endregion

        #region Event-Funktionen
        /// <summary>
        /// Wired only to rbKopf0. Changing between the other two radios leaves rbKopf0 unchecked,
        /// so the handler fires only when the selection enters or leaves rbKopf0, which is exactly
        /// when the home and distance inputs must change.
        /// </summary>
        private void rbKopf_CheckChanged(object sender, EventArgs e)
        {
            cbHome.Enabled = rbKopf0.Checked;
            tbDistance.Enabled = rbKopf0.Checked;
        }

        /// <summary>
        /// Overwriting notes matters only when an existing database is extended; in recreate mode
        /// the checkbox is disabled but keeps its last checked state.
        /// </summary>
        private void rbZiel1_CheckedChanged(object sender, EventArgs e)
        {
            ckDeleteExisting.Enabled = rbZiel1.Checked;
        }

        /// <summary>
        /// KeyPress filter for tbDistance: any key other than a digit or backspace (char 8) is
        /// swallowed, so the typed text holds only digits and no decimal separator.
        /// </summary>
        private void OnlyNums( object sender, KeyPressEventArgs e )
        {
            if ( e.KeyChar != (char)8 && !char.IsDigit( e.KeyChar ) )
                e.Handled = true;
        }

        /// <summary>
        /// Validates the options, makes sure mobile.db is ready and open, then runs
        /// PerformDBActions under a wait cursor. Every failed check returns before PerformDBActions
        /// and leaves the form open for correction.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // The home is taken in every selection mode, because description generation later
            // passes it to the template replacer.
            Center = cbHome.SelectedItem as Coord.NamedCoord;

            // -1 marks the full export; the query applies the radius only when rbKopf0 is checked.
            if (rbKopf1.Checked)
                radius = -1d;
            else if (rbKopf0.Checked)
            {
                // An empty field fails TryParse here, since OnlyNums still lets the user delete
                // all text.
                if (!double.TryParse(tbDistance.Text, out radius))
                {
                    Global.ErrorMessage("\"" + tbDistance.Text + "\" ist keine gültige Zahl.");
                    return;
                }
            }
            else if (rbKopf2.Checked)
            {
                if (cbLists.SelectedIndex < 0)
                {
                    Global.ErrorMessage("Es ist keine Liste ausgewählt.");
                    return;
                }
                
                // An empty list is refused before any database file is touched.
                WorkListForCombo wlist = cbLists.SelectedItem as WorkListForCombo;
                if (wlist.NrOfRecords == 0)
                {
                    Global.ErrorMessage("Die ausgewählte Liste \"" + wlist.ListName + "\" enthält keine Einträge.");
                    return;
                }
            }


            // Recreate mode copies fresh database files; extend mode requires mobile.db to exist
            // and to hold the expected tables.
            if (rbZiel0.Checked)
            {
                if (!CreateEmptyDB())
                    return;
            }
            else
            {
                if (!CheckDBExists())
                    return;
            }

            // If CheckDBExists already opened the connection this returns true at once; after
            // CreateEmptyDB it opens the newly copied file.
            if (!OpenMobileDB(true))
                return;

            // The template is needed only when descriptions are generated; the connection opened
            // above is closed before returning.
            if (tbTemplate.Text == "" && ckCreateMissingFromGPX.Checked)
            {
                Global.ErrorMessage("Kein Template gewählt.");
                CloseMobileDB();
                return;
            }
 
            // The work runs on the UI thread; DoEvents lets the cursor change paint before the
            // long run, and the later steps keep calling it to refresh the label and progress bar.
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            PerformDBActions();
            this.Cursor = Cursors.Default;

        }
        #endregion

        #region CreateEmptyDB
        /// <summary>
        /// Replaces mobile.db and descr.db in the mobile folder with the files of the same names in
        /// the working directory, asking first when mobile.db already exists. Returns false if the
        /// prompt is declined or either copy throws; if the first copy succeeds and the second
        /// fails, mobile.db has already been replaced.
        /// </summary>
        private bool CreateEmptyDB()
        {
            string MobileDBFileSource = Path.Combine(Global.GetWorkingDir(), "mobile.db");

            // Only an existing mobile.db triggers the prompt; descr.db is overwritten without
            // asking.
            if (File.Exists(MobileDBPathAndFilename))
                if (!Global.YesNoWindow("Achtung! Die Datei " + MobileDBPathAndFilename + " existiert bereits und wird durch den Vorgang überschrieben.\r\n\r\nVorgang fortsetzen?"))
                    return false;

            try
            {
                File.Copy(MobileDBFileSource, MobileDBPathAndFilename, true);
                File.Copy( Path.Combine(Global.GetWorkingDir(), "descr.db"), MobileDBPathAndDescName, true);
                return true;
            }
            catch (Exception ex)
            {
                Global.ErrorMessage("Die Datei '" + MobileDBFileSource + "' kann nicht kopiert werden.\r\n" + ex.Message);
                return false;
            }
        }
        #endregion

        #region CheckDBExists
        /// <summary>
        /// Checks that mobile.db exists, opens it and probes nine tables; returns true when the
        /// probe yields a value. The connection stays open for btnStart_Click.
        /// </summary>
        private bool CheckDBExists()
        {
            if (!File.Exists(MobileDBPathAndFilename))
            {
                Global.ErrorMessage("Datenbank '" + MobileDBPathAndFilename + "' nicht gefunden.");
                return false;
            }

            if (!OpenMobileDB(true))
            {
                Global.ErrorMessage("Fehler beim Öffnen der Mobile-DB: " + MobileDBError);
                return false;
            }

            // teste, ob die wichtigsten Tabellen vorhanden sind

            SQLiteCommand dbcmd = new SQLiteCommand( "" +
                "SELECT COUNT(*) FROM AddWaypoints " +
                "UNION SELECT COUNT(*) FROM Caches " +
                "UNION SELECT COUNT(*) FROM Cachesizes " +
                "UNION SELECT COUNT(*) FROM Cachetypes " +
                "UNION SELECT COUNT(*) FROM Countries " +
                "UNION SELECT COUNT(*) FROM Descriptions " +
                "UNION SELECT COUNT(*) FROM LRU " +
                "UNION SELECT COUNT(*) FROM Params " +
                "UNION SELECT COUNT(*) FROM Persinfo " ,MobileDBConn);
            // A query on a missing table throws and ends in the catch. COUNT(*) without grouping
            // always returns one row, so the UNION has at least one row and ExecuteScalar returns
            // its first count; a non-null result therefore means every table could be read.
            try
            {
                object retVal = dbcmd.ExecuteScalar();
                return retVal != null;
            }
            catch (Exception ex)
            {
                Global.ErrorMessage( "Mobile Datenbank ist vorhanden, aber fehlerhaft:\r\n" + ex.Message );
                return false;
            }
        }
        #endregion

        ///  Datenermittlung und Schreiben der Daten ################################################################ 


        #region LoadLogs
        private void LoadLogs( List<CacheRec> CList, int MaxAnz )
        {
            // Builds an HTML log summary for each cache in AdditionalInfo, which
            // WriteDescriptionsToMobileDB stores in the Logs column of descr.db. Logs are taken
            // newest id first, at most MaxAnz per cache.
            lblAction.Text = "Selektiere Logs";
            Application.DoEvents();
            string logTyp, logText, logAuthor;
            DateTime LogDate;

            SQLiteDataReader reader = null;
            SQLiteCommand dbcmd = new SQLiteCommand(
                "SELECT LT.Logtype, L.Logdate, L.Logtext, P.Name " +
                "FROM Logtypes LT, Logs L, Persons P " +
                "WHERE LT.ID_Logtypes=L.FK_Logtypes AND L.FK_Finder=P.ID_Persons AND L.Waypoint=:wp " +
                "ORDER BY L.ID_Logs DESC ", Global.DBCONN);
            // The waypoint parameter is added once and its value replaced for each cache, so one
            // command serves the whole loop.
            dbcmd.Parameters.Add("wp", DbType.String);
            int Count = 0;
            progBar.Maximum = CList.Count;
            int p = 0;
            progBar.Value = 0;
            foreach (CacheRec cr in CList)
            {
                p++;
                // The bar and message loop refresh only on every tenth cache; with 25 caches the
                // bar shows 10 and 20, and it is reset to 0 after the loop.
                if (p % 10 == 0)
                {
                    progBar.Value = p;
                    Application.DoEvents();
                }

                dbcmd.Parameters[0].Value = cr.Waypoint;
                // Cleared for each cache, so a cache with no logs or a failed query ends with an
                // empty string rather than earlier text.
                cr.AdditionalInfo = "";
                reader = null;
                Count = 0;

                try
                {
                    reader = dbcmd.ExecuteReader();
                    // Count caps the rows used: with MaxAnz 2 and five logs, the first two in
                    // descending id order are formatted. A row with an empty or null log type
                    // still counts toward the cap but adds no text.
                    while (reader.Read() && Count < MaxAnz )
                    {
                        Count++;

                        if (reader.IsDBNull(0))
                            logTyp = "";
                        else
                            logTyp = reader.GetString(0);

                        // A null date becomes Global.NullDate, which ToShortDateString then prints
                        // like any other date.
                        if (reader.IsDBNull(1))
                            LogDate = Global.NullDate;
                        else
                            LogDate = reader.GetDateTime(1);

                        if (reader.IsDBNull(2))
                            logText = "";
                        else
                            logText = reader.GetValue(2).ToString();

                        if (reader.IsDBNull(3))
                            logAuthor = "";
                        else
                            logAuthor = reader.GetValue(3).ToString();

                        // Each entry is the bold type and date, "by" and the bold author, then the
                        // text, followed by two HTML line breaks.
                        if (logTyp != "")
                            cr.AdditionalInfo = cr.AdditionalInfo + "<b>" + logTyp + " " + LogDate.ToShortDateString() +
                                        "</b> by <b>" + logAuthor + "</b><br />" + logText + "<br /><br />";
                    }
                }
                catch (Exception ex)
                {
                    // An error for one cache is reported and the loop continues with the next
                    // cache.
                    Global.ErrorMessage("Fehler beim Selektieren der Logs von " + cr.Waypoint + ":\r\n" + ex.Message);
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            progBar.Value = 0;
            Application.DoEvents();
        }
        #endregion

        #region PerformDBActions
        /// <summary>
        /// Runs the export after btnStart_Click has opened mobile.db. Order: read the
        /// recommendation file, select waypoints, build CacheRec objects and optional logs, collect
        /// finds and ignores, write caches and descriptions, collect and write additional
        /// waypoints, write personal notes, copy existing descriptions, generate the rest, apply
        /// recommendations, then close the database, show Protocol and close the form.
        /// </summary>
        private void PerformDBActions()
        {
            Protocol = "";

            string wp="";
 
            // Nach Info's suchen

            if (!Global.OpenDB())
            {
                Global.ErrorMessage("Quell-Datenbank nicht verfügbar.");
                return;
            }

            // zuerst mal die Waypoints ermitteln, die behandelt werden sollen

            List<string> WPList = new List<string>();
            List<string> IgnoreList = new List<string>();
            List<FoundRecord> FoundList = new List<FoundRecord>();
            List<string> RecommendList = null;

            // The file is read before anything is written. An unreadable or empty file only warns;
            // an empty but non-null list still reaches WriteRecommendationsToMobileDb, which then
            // records zero entries.
            if ( ckRecommend.Checked )
            {
                RecommendList = FileFunctions.ReadTextFile(tbRecommendationFile.Text, true);
                if ( RecommendList == null || RecommendList.Count == 0 )
                    Global.WarningWindow( "Die Empfehlungsdatei konnte nicht gelesen werden.\r\n\r\nEntweder ist die Datei nicht vorhanden oder sie enthält keine Daten." );
            }

            lblAction.Text = "Selektiere Quell-Waypoints";
            Application.DoEvents();

            SQLiteCommand dbcmd;
            // Home and whole-database modes read Caches directly; list mode reads the WPList rows
            // of the selected list id, unsorted.
            if (rbKopf0.Checked || rbKopf1.Checked )
            {
                dbcmd = new SQLiteCommand("SELECT Waypoint, Lat, Lon FROM Caches ", Global.DBCONN);

                if ( rbKopf0.Checked )
                {
                    // Keeps caches whose Dist from the home is at most radius; with radius 15, a
                    // cache for which Dist gives 15 is kept and one at 15.2 is not. SQLite
                    // evaluates Dist for each row.
                    dbcmd.CommandText += "WHERE Dist(lat, lon, :clat, :clon) <= :dist";
                    dbcmd.Parameters.Add("clat", DbType.Double).Value = Center.Lat;
                    dbcmd.Parameters.Add("clon", DbType.Double).Value = Center.Lon;
                    dbcmd.Parameters.Add("dist", DbType.Double).Value = radius;
                }
                
                dbcmd.CommandText += " ORDER BY Waypoint";
            }
            else
            {
                WorkListForCombo wlist = cbLists.SelectedItem as WorkListForCombo;
                dbcmd = new SQLiteCommand("SELECT Waypoint FROM WPList WHERE FK_WPListNames=" + wlist.IdWPListnames.ToString(), Global.DBCONN);
            }

            SQLiteDataReader reader = null;
            try
            {
                // Only column 0, the waypoint, is read; a query error is reported and the run
                // continues with whatever was collected, possibly nothing.
                reader = dbcmd.ExecuteReader();
                while (reader.Read())
                    WPList.Add(reader.GetString(0));
            }
            catch (Exception ex)
            {
                Global.ErrorMessage("Fehler beim Selektieren der Quelldatenbank:\r\n" + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                reader = null;
            }

            //zu jedem Waypoint die Koordinaten und Ortsinformationen lesen

            lblAction.Text = "Selektiere Quell-Caches";
            Application.DoEvents();
            List<CacheRec> cacheList = new List<CacheRec>();
            CacheRec cr;
            foreach (string s in WPList)
            {
                // Waypoints whose CacheRec reports no database load are left out of cacheList but
                // stay in WPList, which drives the later steps and the selected count in Protocol.
                cr = new CacheRec(s, true);
                if (cr.LoadedFromDatabase)
                    cacheList.Add(cr);
            }

            Protocol = Protocol + WPList.Count.ToString() + " Caches selektiert\r\n";

            // Logs ( optional )

            int MaxLogs = 999999;
            // Empty means effectively all logs, through 999999. TryParse sets MaxLogs to 0 on
            // failure, so "abc", like "0" or any negative number, skips LoadLogs; "3" keeps three
            // logs per cache.
            if (tbAnzLogs.Text != "")
                Int32.TryParse( tbAnzLogs.Text, out MaxLogs);

            if (MaxLogs > 0)
            {
               LoadLogs( cacheList, MaxLogs);
            }

            // jetzt die Finds und Ignores ermitteln

            dbcmd.Parameters.Clear();
            // The command object is reused with its parameters cleared. List 3 rows become ignores
            // and the other rows (list 2) become finds; rows for waypoints outside the selection
            // are skipped.
            dbcmd.CommandText = "SELECT Waypoint, Timestamp, Created, FK_WPListNames FROM WPList WHERE FK_WPListNames=2 OR FK_WPListNames=3";
            lblAction.Text = "Selektiere Finds und Ignores";
            Application.DoEvents();
            try
            {
                reader = dbcmd.ExecuteReader();
                while (reader.Read())
                {
                    DateTime dt;

                    // A try for each row lets one unreadable row be reported while the remaining
                    // rows are still read.
                    try
                    {
                        wp = reader.GetString(0);
                        if (WPList.Contains(wp))
                        {
                            if (reader.GetInt32(3) == 3)
                                IgnoreList.Add(wp);
                            else
                            {
                                // The found date is Timestamp, else Created, else 1 January 2000;
                                // a row with only Created set uses Created.
                                if (!reader.IsDBNull(1))
                                    dt = reader.GetDateTime(1);
                                else if (!reader.IsDBNull(2))
                                    dt = reader.GetDateTime(2);
                                else
                                    dt = new DateTime(2000, 1, 1);

                                FoundList.Add(new FoundRecord(wp, dt));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Global.ErrorMessage("Fehler beim Lesen der Finds und Ignores bei " + wp + ":\r\n" + ex.Message);
                    }
                }
            }
            finally
            {
                if ( reader != null )
                    reader.Close();
                reader = null;
            }

            Protocol = Protocol + FoundList.Count.ToString() + " eigene Funde und " + IgnoreList.Count.ToString() + " ignorierte Caches selektiert\r\n";

            // Caches are written first, then descriptions; descriptions depend on the log text
            // that LoadLogs left in AdditionalInfo.
            WriteCachesToMobileDB(cacheList, IgnoreList, FoundList);
            WriteDescriptionsToMobileDB(cacheList);


            // gibt es AdditionalWaypoints ?

            List<AddWaypoint> AddWpList = new List<AddWaypoint>();

            lblAction.Text = "Selektiere Additional Waypoints";

            Application.DoEvents();
            // VWaypoints is queried once per selected waypoint with the same parameter object, and
            // all results are collected before a single write.
            dbcmd.CommandText = "SELECT Waypoint, Lat, Lon, WPTypeGC, Comment, Description FROM VWaypoints WHERE CacheWaypoint=:wp";
            dbcmd.Parameters.Clear();
            dbcmd.Parameters.Add("wp", DbType.String);
            AddWaypoint ad;

            foreach (string str in WPList)
            {
                dbcmd.Parameters[0].Value = str;
                reader = null;
                try
                {
                    reader = dbcmd.ExecuteReader();
                    while (reader.Read())
                    {
                        ad = new AddWaypoint();

                        ad.CacheWaypoint = str;
                        ad.Name = reader.GetValue(0).ToString();
                        // Lat and Lon are read directly; type, comment and description are set
                        // only when not null and otherwise keep the AddWaypoint defaults.
                        ad.Lat = reader.GetDouble(1);
                        ad.Lon = reader.GetDouble(2);

                        if ( !reader.IsDBNull(3))
                            ad.WaypointTypeGC = reader.GetString(3);
                        if (!reader.IsDBNull(4))
                            ad.Comment = reader.GetValue(4).ToString();
                        if (!reader.IsDBNull(5))
                            ad.Description = reader.GetValue(5).ToString();

                        AddWpList.Add(ad);
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                    reader = null;
                }
            }

            WriteWaypointsToMobileDB(AddWpList);
            AddWpList.Clear();

            // persönliche Notizen

            lblAction.Text = "Selektiere Persönliche Notizen";
            Application.DoEvents();
            // All personal notes are read and then filtered in memory against WPList rather than
            // in SQL.
            dbcmd.CommandText = "SELECT Waypoint, Note FROM PersonalNotes";
            reader = null;
            List<NameNameRecord> NotesList = new List<NameNameRecord>();
            try
            {
                reader = dbcmd.ExecuteReader();
                while (reader.Read())
                {
                    wp = reader.GetValue(0).ToString();
                    if (WPList.Contains(wp))
                        NotesList.Add(new NameNameRecord(wp, reader.GetValue(1).ToString()));
                }
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            // The overwrite flag comes from the checkbox even in recreate mode, where it is
            // disabled but keeps its last state.
            WriteNotesToMobileDB(NotesList, ckDeleteExisting.Checked);
            NotesList.Clear();

            // haben wir die vorhandenen kopiert ?
            if (ckCopyExistingDescr.Checked)
            {
                // Must run after every WPList.Contains lookup above, because it blanks the entries
                // it copies; CreateMissingDescriptionsFromGPX skips blank entries, so only caches
                // with no converted description get a generated one.
                CopyExistingDescriptions(WPList);
            }

            // haben wir fehlende Descriptions aus GPX zu erstellen ?
            if (ckCreateMissingFromGPX.Checked)
            {
                lblAction.Text = "Erstelle fehlende Beschreibung aus der Datenbank";
                CreateMissingDescriptionsFromGPX(WPList);
            }

            // Recommendations come last because they only update Caches rows, which already exist
            // at this point.
            if (RecommendList != null)
            {
                lblAction.Text = "Empfehlungen werden eingetragen";
                WriteRecommendationsToMobileDb(RecommendList);
            }

            CloseMobileDB();

            lblAction.Text = "Fertig.";
            progBar.Value = 0;

            Global.InfoWindow(Protocol);
            // Closing here triggers FormClosing, which saves the options used for this run.
            Close();
        }
        #endregion


        #region WriteCachesToMobileDB
        /// <summary>
        /// Writes one Caches row per CacheRec in a single transaction after reopening mobile.db.
        /// Homedistance is fixed at -1 and DescrAvailable and Recommended at 0; the found state and
        /// date come from FoundWaypoints and the ignore state from IgnoreWaypoints. In SQLite,
        /// INSERT OR REPLACE replaces an existing row that conflicts on a unique key.
        /// </summary>
        private void WriteCachesToMobileDB(List<CacheRec> SrcCaches, List<string> IgnoreWaypoints, List<FoundRecord> FoundWaypoints)
        {
            lblAction.Text = "Schreibe Caches in MobileDB";
            Application.DoEvents();


            // Closing first forces a fresh connection, and the open must not create a new file,
            // hence true.
            CloseMobileDB();

            if (!OpenMobileDB(true))
            {
                Global.ErrorMessage("Fehler beim Öffnen der MobileDB:\r\n" + MobileDBError);
                return;
            }

            SQLiteCommand dbcmd = new SQLiteCommand(MobileDBConn);
            SQLiteTransaction dbtx = MobileDBConn.BeginTransaction();

            dbcmd.CommandText = ("INSERT OR REPLACE INTO Caches " +
                "(Name, DateHidden, Latitude, Longitude, FK_CacheType, FK_Cachesize, Waypoint, Difficulty, Terrain, " +
                "FK_Country, Homedistance, Status, DescrAvailable, DateFound, IsFound, IsIgnored, Recommended) VALUES " +
                "(:name, :datehidden, :lat, :lon, :fktype, :fksize, :wp, :diff, :terr, :fkcountry, -1, :status, 0, :datefound, :isfound, :isignored, :recommended)");

            // The parameters are filled by position below, so their order must match this list.
            dbcmd.Parameters.Add("name", DbType.String);
            dbcmd.Parameters.Add("datehidden", DbType.DateTime);
            dbcmd.Parameters.Add("lat", DbType.Double);
            dbcmd.Parameters.Add("lon", DbType.Double);
            dbcmd.Parameters.Add("fktype", DbType.Int32);
            dbcmd.Parameters.Add("fksize", DbType.Int32);
            dbcmd.Parameters.Add("wp", DbType.String);
            dbcmd.Parameters.Add("diff", DbType.Double);
            dbcmd.Parameters.Add("terr", DbType.Double);
            dbcmd.Parameters.Add("fkcountry", DbType.Int32);
            dbcmd.Parameters.Add("status", DbType.Int32);
            dbcmd.Parameters.Add("datefound", DbType.DateTime);
            dbcmd.Parameters.Add("isfound", DbType.Int32);
            dbcmd.Parameters.Add("isignored", DbType.Int32);
            dbcmd.Parameters.Add("recommended", DbType.Int32);

            int Count = 0;


            try
            {
                foreach (CacheRec cr in SrcCaches)
                {
                    dbcmd.Parameters[0].Value = cr.NameAndOwner;
                    dbcmd.Parameters[1].Value = cr.Datehidden;
                    dbcmd.Parameters[2].Value = cr.LatKorr;
                    dbcmd.Parameters[3].Value = cr.LonKorr;
                    dbcmd.Parameters[4].Value = cr.FKType;
                    dbcmd.Parameters[5].Value = cr.FKSize;
                    dbcmd.Parameters[6].Value = cr.Waypoint;
                    dbcmd.Parameters[7].Value = cr.Difficulty;
                    dbcmd.Parameters[8].Value = cr.Terrain;
                    dbcmd.Parameters[9].Value = cr.FKCountry;
                    dbcmd.Parameters[10].Value = cr.Status;
                    // Default for each cache is no found date and not found; both are overwritten
                    // when a matching find exists.
                    dbcmd.Parameters[11].Value = null;
                    dbcmd.Parameters[12].Value = 0;

                    // im Array Found suchen ...

                    foreach (FoundRecord fi in FoundWaypoints)
                    {
                        // Linear search where the first match wins; a waypoint listed twice among
                        // the finds takes the date from the row read first.
                        if (fi.Waypoint == cr.Waypoint)
                        {
                            dbcmd.Parameters[11].Value = fi.FoundDate;
                            dbcmd.Parameters[12].Value = 1;
                            break;
                        }
                    }

                    // im Array IgnoreWaypoints

                    if (IgnoreWaypoints.Contains(cr.Waypoint))
                        dbcmd.Parameters[13].Value = 1;
                    else
                        dbcmd.Parameters[13].Value = 0;

                    dbcmd.Parameters[14].Value = 0;

                    // Adds up the affected-row counts that SQLite reports for each statement.
                    Count = Count + dbcmd.ExecuteNonQuery();            
                }

                dbtx.Commit();
            }
            catch (Exception ex)
            {
                // Any error rolls back every row of this call and Protocol records 0; the
                // following steps still run.
                dbtx.Rollback();
                Count = 0;
                Global.ErrorMessage("Fehler beim Schreiben der Tabelle Caches:\r\n" + ex.Message);
            }

            Protocol = Protocol + Count.ToString() + " Caches in MobileDB geschrieben\r\n";
        }
        #endregion

        #region WriteDescriptionsToMobileDB
        /// <summary>
        /// Writes short and long descriptions, their HTML flags, the hint and the log HTML from
        /// AdditionalInfo into descr.db in a single transaction. It closes the description
        /// connection at the end; if the open fails, nothing is written.
        /// </summary>
        private void WriteDescriptionsToMobileDB(List<CacheRec> SrcCaches)
        {
            lblAction.Text = "Schreibe Beschreibungen in MobileDB";
            Application.DoEvents();


            CloseDescrDB();

            if (!OpenDescrDB())
            {
                Global.ErrorMessage("Fehler beim Öffnen der Description-DB:\r\n" + MobileDBError);
                return;
            }

            SQLiteCommand dbcmd = new SQLiteCommand(DescrDBConn);
            SQLiteTransaction dbtx = DescrDBConn.BeginTransaction();

            dbcmd.CommandText = ( "INSERT OR REPLACE INTO Descriptions (Waypoint, ShortDesc, ShortDescHtml, LongDesc, LongDescHtml, Hint, Logs) VALUES " +
                "(:wp, :sdesc, :sdeschtml, :ldesc, :ldeschtml, :hint, :logs)");

            dbcmd.Parameters.Add("wp", DbType.String);
            dbcmd.Parameters.Add("sdesc", DbType.String);
            dbcmd.Parameters.Add("sdeschtml",DbType.Int32);
            dbcmd.Parameters.Add("ldesc", DbType.String);
            dbcmd.Parameters.Add("ldeschtml",DbType.Int32);
            dbcmd.Parameters.Add("hint", DbType.String);
            dbcmd.Parameters.Add("logs", DbType.String);

            int Count = 0;

            try
            {
                foreach (CacheRec cr in SrcCaches)
                {
                    dbcmd.Parameters[0].Value = cr.Waypoint;
                    dbcmd.Parameters[1].Value = cr.ShortDescription;
                    // The HTML flags are stored as integers through Global.BoolToInt, matching the
                    // Int32 parameter types.
                    dbcmd.Parameters[2].Value = Global.BoolToInt( cr.ShortDescriptionIsHTML );
                    dbcmd.Parameters[3].Value = cr.LongDescription;
                    dbcmd.Parameters[4].Value = Global.BoolToInt( cr.LongDescriptionIsHTML );
                    dbcmd.Parameters[5].Value = cr.AdditionalHint;
                    dbcmd.Parameters[6].Value = cr.AdditionalInfo;

                    Count = Count + dbcmd.ExecuteNonQuery();
                }

                dbtx.Commit();
            }
            catch (Exception ex)
            {
                dbtx.Rollback();
                Count = 0;
                Global.ErrorMessage("Fehler beim Schreiben der Tabelle Descriptions:\r\n" + ex.Message);
            }

            Protocol = Protocol + Count.ToString() + " Beschreibungen in MobileDB geschrieben\r\n";

            CloseDescrDB();
        }
        #endregion

        #region WriteWaypointsToMobileDB
        /// <summary>
        /// Inserts the collected additional waypoints into AddWaypoints in one transaction, after
        /// reopening mobile.db.
        /// </summary>
        private void WriteWaypointsToMobileDB(List<AddWaypoint> AddWpList)
        {
            lblAction.Text = "Schreibe Additional Waypoints in MobileDB";
            Application.DoEvents();


            CloseMobileDB();

            if (!OpenMobileDB(true))
            {
                Global.ErrorMessage("Fehler beim Öffnen der MobileDB:\r\n" + MobileDBError);
                return;
            }

            SQLiteCommand dbcmd = new SQLiteCommand(MobileDBConn);
            SQLiteTransaction dbtx = MobileDBConn.BeginTransaction();

            dbcmd.CommandText = ("INSERT OR REPLACE INTO AddWaypoints " +
                "(WP_Cache, Name, Kind, Description, Comment, Latitude, Longitude) VALUES " +
                "(:wpcache, :wpname, :kind, :desc, :cmt, :lat, :lon)");

            dbcmd.Parameters.Add("wpcache", DbType.String);
            dbcmd.Parameters.Add("wpname", DbType.String);
            dbcmd.Parameters.Add("kind", DbType.String);
            dbcmd.Parameters.Add("desc", DbType.String);
            dbcmd.Parameters.Add("cmt", DbType.String);
            dbcmd.Parameters.Add("lat", DbType.Double);
            dbcmd.Parameters.Add("lon", DbType.Double);


            int Count = 0;
            string CurrWaypoint="";

            try
            {
                foreach (AddWaypoint awp in AddWpList)
                {
                    // Set before the insert so that the catch can name the waypoint whose insert
                    // failed.
                    CurrWaypoint = awp.Name + ", Cache=" + awp.CacheWaypoint;
                    dbcmd.Parameters[0].Value = awp.CacheWaypoint;
                    dbcmd.Parameters[1].Value = awp.Name;
                    dbcmd.Parameters[2].Value = awp.WaypointTypeGC;
                    dbcmd.Parameters[3].Value = awp.Description;
                    dbcmd.Parameters[4].Value = awp.Comment;
                    dbcmd.Parameters[5].Value = awp.Lat;
                    dbcmd.Parameters[6].Value = awp.Lon;

                    Count = Count + dbcmd.ExecuteNonQuery();
                }   

                dbtx.Commit();
            }
            catch (Exception ex)
            {
                dbtx.Rollback();
                Count = 0;
                Global.ErrorMessage("Fehler beim Schreiben der Tabelle AddWaypoints:\r\n" + ex.Message + "\r\nWaypoint=" + CurrWaypoint);
            }

            Protocol = Protocol + Count.ToString() + " Waypoints in MobileDB geschrieben\r\n";
        }
        #endregion

        #region WriteNotesToMobileDB
        /// <summary>
        /// Writes personal notes to PersInfo in one transaction. With overwrite, the existing rows
        /// of each listed waypoint are deleted and the notes inserted; without it, INSERT OR IGNORE
        /// skips any row that would break a table constraint, and such skips add 0 to Count.
        /// </summary>
        private void WriteNotesToMobileDB(List<NameNameRecord> NotesList, bool overwrite )
        {
            lblAction.Text = "Schreibe Caches in MobileDB";
            Application.DoEvents();


            CloseMobileDB();

            if (!OpenMobileDB(true))
            {
                Global.ErrorMessage("Fehler beim Öffnen der MobileDB:\r\n" + MobileDBError);
                return;
            }


            SQLiteCommand dbcmd = new SQLiteCommand(MobileDBConn);
            SQLiteTransaction dbtx = MobileDBConn.BeginTransaction();

            int Count = 0;

            try
            {
                if (overwrite)
                {
                    dbcmd.CommandText = "DELETE FROM PersInfo WHERE Waypoint=:wp";
                    dbcmd.Parameters.Clear();
                    dbcmd.Parameters.Add("wp", DbType.String);

                    // All deletes run before any insert, and the deletes are not counted.
                    foreach ( NameNameRecord nnr in NotesList )
                    {   
                        dbcmd.Parameters[0].Value = nnr.Name1;
                        dbcmd.ExecuteNonQuery();
                    }

                    dbcmd.CommandText = "INSERT INTO PersInfo (Waypoint, Info) VALUES (:wp, :info)";
                    dbcmd.Parameters.Clear();
                    dbcmd.Parameters.Add("wp", DbType.String);
                    dbcmd.Parameters.Add("info", DbType.String);

                    foreach (NameNameRecord nnr in NotesList)
                    {
                        dbcmd.Parameters[0].Value = nnr.Name1;
                        dbcmd.Parameters[1].Value = nnr.Name2;
                        Count = Count + dbcmd.ExecuteNonQuery();
                    }
                }
                else
                {
                    dbcmd.CommandText = "INSERT OR IGNORE INTO PersInfo (Waypoint, Info) VALUES (:wp, :info)";
                    dbcmd.Parameters.Clear();
                    dbcmd.Parameters.Add("wp", DbType.String);
                    dbcmd.Parameters.Add("info", DbType.String);

                    foreach (NameNameRecord nnr in NotesList)
                    {
                        dbcmd.Parameters[0].Value = nnr.Name1;
                        dbcmd.Parameters[1].Value = nnr.Name2;
                        Count = Count + dbcmd.ExecuteNonQuery();
                    }
                }
                dbtx.Commit();
            }
            catch (Exception ex)
            {
                dbtx.Rollback();
                Count = 0;
                Global.ErrorMessage("Fehler beim Schreiben der Tabelle PersInfo:\r\n" + ex.Message + "\r\n");
            }

            Protocol = Protocol + Count.ToString() + " persönliche Notizen in MobileDB geschrieben\r\n";
        }
        #endregion

        #region WriteRecommendationsToMobileDb
        /// <summary>
        /// Marks caches as recommended from the lines of the recommendation file. Each line loses
        /// its spaces and is split on commas, or on semicolons if it has no comma. One token sets
        /// Recommended to 1; a second token gives the value through Global.StringToInt with
        /// fallback 1. Lines with more tokens, and updates that change no row, count as not found.
        /// </summary>
        private void WriteRecommendationsToMobileDb(List<string> Recommendations)
        {
            lblAction.Text = "Schreibe Empfehlungen in MobileDB";
            Application.DoEvents();


            CloseMobileDB();

            if (!OpenMobileDB(true))
            {
                Global.ErrorMessage("Fehler beim Öffnen der MobileDB:\r\n" + MobileDBError);
                return;
            }


            SQLiteCommand dbcmd = new SQLiteCommand(MobileDBConn);
            SQLiteTransaction dbtx = MobileDBConn.BeginTransaction();

            int Count = 0;
            int CountErr = 0;

            try
            {
                dbcmd.CommandText =  "UPDATE Caches SET Recommended=:val WHERE Waypoint=:wp";
                dbcmd.Parameters.Clear();
                dbcmd.Parameters.Add("val", DbType.Int32);
                dbcmd.Parameters.Add("wp", DbType.String);

                string[] tokens;

                foreach (string s in Recommendations)
                {
                    // For example "GC12 ; 4" becomes "GC12;4" and splits into GC12 and 4, while
                    // "GC12,4,5" gives three tokens and is counted as an error; a line containing
                    // both separators is split only on commas.
                    string entry = s.Replace(" ","");

                    if (entry.Contains(","))
                        tokens = entry.Split(',');
                    else
                        tokens = entry.Split(';');

                    if (tokens.Length == 1 || tokens.Length == 2 )
                    {
                        dbcmd.Parameters["wp"].Value = tokens[0];
                        dbcmd.Parameters["val"].Value = 1;

                        if (tokens.Length == 2)
                        {
                            try
                            {
                                // The local catch stops a conversion exception from rolling back
                                // the whole transaction; the value then stays at 1.
                                dbcmd.Parameters["val"].Value = Global.StringToInt(tokens[1], 1);
                            }
                            catch
                            {
                                dbcmd.Parameters["val"].Value = 1;
                            }
                        }

                        // Zero affected rows means that no Caches row has that waypoint, for
                        // example a cache outside the exported selection.
                        if ( dbcmd.ExecuteNonQuery() == 0 )
                            CountErr++;
                        else
                            Count++;
                    }
                    else
                        CountErr++;
                }

                dbtx.Commit();
                Protocol = Protocol + Count.ToString() + " Empfehlungen eingetragen, " +
                    CountErr.ToString() + " Waypoints nicht gefunden\r\n";
            }
            catch (Exception ex)
            {
                // A database error discards every update of this step, and Protocol records that
                // none were written.
                dbtx.Rollback();
                Global.ErrorMessage("Fehler beim Schreiben der Empfehlungen:\r\n" + ex.Message + "\r\n");
                Protocol += "Keine Empfehlungen geschrieben\r\n";
            }
        }
        #endregion


        #region CopyExistingDescriptions
        /// <summary>
        /// Copies every file that Global.GetFileListFromWaypoint lists for a waypoint's description
        /// folder into the caches folder, overwriting existing files. Waypoints with a folder are
        /// blanked in the passed list, which is PerformDBActions' WPList. Count counts waypoints
        /// and FileCount counts files, including files whose copy failed.
        /// </summary>
        private void CopyExistingDescriptions(List<string> Waypoints)
        {
            int Count = 0;
            int FileCount = 0;

            lblAction.Text = "Kopiere konvertierte Beschreibungen";
            Application.DoEvents();

            progBar.Maximum = Waypoints.Count;
            for (int i = 0; i < Waypoints.Count; i++)
            {
                progBar.Value = i;
                // An empty result means no description folder was found, and the entry stays in
                // the list for generation.
                string dir = Global.FindDescription(Waypoints[i]);
                if (dir != "" )
                {
                    Count++;
                    Application.DoEvents();

                    List<string> files = Global.GetFileListFromWaypoint(Waypoints[i], dir);

                    // Alle Dateien der Description kopieren
                    foreach ( string f in files )
                    {
                        FileCount++;
                        try
                        {
                            File.Copy(Path.Combine(dir, f), Path.Combine(MobileCacheOutputDir, f), true);
                        }
                        catch ( Exception ex )
                        {
                            Global.ErrorMessage( "Fehler beim Kopieren von " + f + " von " + dir + " nach " + 
                                MobileCacheOutputDir + ":\r\n" + ex.Message );
                        }
                    }
                    // The entry is blanked even if some of its file copies failed.
                    Waypoints[i] = "";
                }
            }
            progBar.Value = 0;

            Protocol = Protocol + Count.ToString() + " konvertierte Beschreibungen (" + FileCount.ToString() +
                    " Dateien) kopiert\r\n";
        }
        #endregion

        #region CreateMissingDescriptionsFromGPX
        /// <summary>
        /// Generates an HTML description from the database for each non-blank waypoint, using the
        /// template file and the log limit, and writes it as the waypoint followed by
        /// _converted.html in the caches folder. Any problem with the template or the log count is
        /// reported once and nothing is generated.
        /// </summary>
        private void CreateMissingDescriptionsFromGPX(List<string> Waypoints)
        {
            string errMsg = "";
            string template = "";

            if (tbTemplate.Text == "")
                errMsg = "Kein Template gewählt.";
            else
            {
                if (!File.Exists(tbTemplate.Text))
                    errMsg = "Das Template wurde nicht gefunden.";
                else
                {
                    StreamReader sr = null; 
                    try
                    {
                        sr = new StreamReader(tbTemplate.Text, Encoding.UTF8);
                        string s;
                        // Lines are rejoined with CRLF, so the template has uniform line endings
                        // and a trailing line break whatever the file used.
                        while ((s = sr.ReadLine()) != null)
                            template = template + s + "\r\n";
                    }
                    catch (Exception ex)
                    {
                        errMsg = "Fehler beim Laden des Templates\r\n" + ex.Message;
                    }
                    finally
                    {
                        if (sr != null)
                            sr.Close();
                    }
                }
            }

            int MaxLogs = 999999;
            if (tbAnzLogs.Text != "")
            {
                // Unlike in PerformDBActions, text that does not parse is an error here instead of
                // meaning no logs; "0" is valid and is passed on.
                if (!Int32.TryParse(tbAnzLogs.Text, out MaxLogs))
                    errMsg = "Die Anzahl gewünschter Logs ist ungültig.";
            }

            if ( errMsg != "" )
            {
                Global.ErrorMessage( errMsg + "\r\n\r\nEs konnten keine Beschreibungen aus der Datenbank erzeugt werden.");
                return;
            }

            progBar.Maximum = Waypoints.Count;
            int nr = 0;
            for (int i = 0; i < Waypoints.Count; i++)
            {
                progBar.Value = i;
                Application.DoEvents();

                string wp = Waypoints[i];
                if (wp != "")
                {
                    // Each waypoint gets its own replacer, fed with the template, the log limit,
                    // the home chosen at Start and all logs from GetCacheLogs; DoReplace then
                    // fills HTMLResult.
                    TemplateReplacer tr = new TemplateReplacer(wp, DescrSources.FromDatabase);
                    tr.MaxLogs = MaxLogs;
                    tr.Template = template;
                    tr.GetSourceDateFromCache();
                    tr.SelectedHome = Center;
                    tr.CacheLogs = GetCacheLogs(wp);
                    tr.HintDecoding = 0;
                    tr.NrOfWatchers = 0;

                    tr.DoReplace();

                    StreamWriter sw = null;
                    string sFile = "";
                    try
                    {
                        // The file is overwritten in UTF-8; an error for one file is reported and
                        // the loop continues. nr counts only files whose write threw no exception.
                        sFile = Path.Combine(MobileCacheOutputDir, wp + "_converted.html");
                        sw = new StreamWriter( sFile, false, Encoding.UTF8 );
                        sw.WriteLine(tr.HTMLResult);
                        nr++;
                    }
                    catch (Exception ex)
                    {
                        Global.ErrorMessage("Fehler beim Schreiben der Datei\r\n" + sFile + "\r\n\r\n" + ex.Message );
                    }
                    finally
                    {
                        if (sw != null)
                            sw.Close();
                    }
                }
            }
            Protocol = Protocol + nr.ToString() + " Beschreibungen aus der Datenbank erzeugt\r\n";
        }
        #endregion

        #region GetCacheLogs
        /// <summary>
        /// Reads every log of one waypoint, newest Logdate first, into LogEntry objects; null
        /// columns leave the entry's defaults. Returns an empty list when the database cannot be
        /// opened, and only the rows read before the error when the query fails. No limit is
        /// applied here; the replacer gets MaxLogs separately.
        /// </summary>
        private List<LogEntry> GetCacheLogs(string waypoint)
        {
            List<LogEntry> ret = new List<LogEntry>();

            if ( Global.OpenDB() )
            {
                LogEntry l;
                SQLiteCommand cmd = new SQLiteCommand(Global.DBCONN);
                SQLiteDataReader reader = null;
                cmd.CommandText = "SELECT L.Logdate, P.Name, T.Logtype, L.Logtext, L.FK_Logtypes " +
                    "FROM   Logs L, LogTypes T, Persons P " +
                    "WHERE  T.ID_Logtypes = L.FK_Logtypes AND " +
                    "   P.ID_Persons = L.FK_Finder AND " +
                    "   L.Waypoint=:wp ORDER BY L.Logdate DESC";
                cmd.Parameters.Add("wp", DbType.String).Value = waypoint;

                try
                {
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        l = new LogEntry();

                        if (!reader.IsDBNull(0))
                            l.LogDate = reader.GetDateTime(0);
                        if (!reader.IsDBNull(1))
                            l.Person = reader.GetValue(1).ToString();
                        if (!reader.IsDBNull(2))
                            l.LogType = reader.GetString(2);
                        if (!reader.IsDBNull(3))
                            l.LogText = reader.GetValue(3).ToString();

                        if (!reader.IsDBNull(4))
                            l.FK_Logtype = reader.GetInt32(4);

                       ret.Add(l);
                    }
                }
                catch (Exception ex)
                {
                    Global.ErrorMessage("Fehler beim Lesen der Logs von " + waypoint + ":\r\n" + ex.Message);
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }

            return ret;
        }
        #endregion

        #region btnBrowse_Click
        /// <summary>
        /// Opens the template dialog in the working directory; a cancelled dialog leaves the path
        /// unchanged.
        /// </summary>
        private void btnBrowse_Click( object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = Global.GetWorkingDir();
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                tbTemplate.Text = openFileDialog1.FileName;
        }
        #endregion

        /// <summary>
        /// Saves the options on every close, whether through the Schließen button or after a
        /// finished run, but only once LoadOptions has completed.
        /// </summary>
        private void frmMobileDB_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OptionsLoaded)
                SaveOptions();
        }

        /// <summary>
        /// The path controls are usable only while recommendations are enabled; the path is kept
        /// when they are disabled and is saved either way.
        /// </summary>
        private void ckRecommend_CheckedChanged(object sender, EventArgs e)
        {
            btnBrowseRec.Enabled = ckRecommend.Checked;
            tbRecommendationFile.Enabled = ckRecommend.Checked;
        }

        /// <summary>
        /// Only the chosen file name is stored; the file is read when the export runs.
        /// </summary>
        private void btnBrowseRec_Click(object sender, EventArgs e)
        {
            if (openRecFileDlg.ShowDialog() == DialogResult.OK)
                tbRecommendationFile.Text = openRecFileDlg.FileName;
        }

   


  }
}
