/*
 * Dialog that turns cached waypoint descriptions into HTML pages built from a user-chosen
 * template. The constructor loads the work list and restores saved options, and closing the form
 * saves them again. The Start button reads the template and fixes which waypoints to process. It
 * also loads lookup data from the SQLite database, then runs HandleCache for each waypoint.
 * HandleCache chooses a description source for each waypoint: the database record or a downloaded
 * "<wp>.html" in the output directory. It cleans the HTML, fills the template and writes
 * "<wp>_converted.html".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Windows.Forms;
using static cs.Coord;

namespace cs
{
    /// <summary>
    /// Modal options dialog; the caller reads DialogResult, which is OK after a completed run and
    /// Cancel on close or when there is no work list.
    /// </summary>
    public class frmCreateDescr : Form
    {
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private GroupBox groupBox1;
        private Button btnClose;
        private Button btnStart;
        private Label lblArbeitsliste;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Label label1;
        private ComboBox cbLoganz;
        private CheckBox ckLogs;
        private CheckBox ckKeep;
        private TabPage tabPage2;
        private ComboBox cbHints;
        private CheckBox ckHints;
        private CheckBox ckImages;
        private GroupBox groupBox2;
        private RadioButton rbUseNewest;
        private RadioButton rbUseLoaded;
        private RadioButton rbUseGPX;
        private ComboBox cbMinsize;
        private Label label2;
        private ComboBox cbHomes;
        private Label label3;
        private GroupBox groupBox3;
        private RadioButton rbOutputdir;
        private RadioButton rbWorklist;
        private ProgressBar progBar;
        private Label label4;
        private Button btnTemplate;
        private TextBox tbTemplate;
        private Label label5;
        private OpenFileDialog openFileDialog1;
        private CheckBox ckWriteToDB;
        private GroupBox groupBox4;
        private CheckBox ckRmBody;
        private CheckBox ckRmAllHtml;
        private CheckBox ckRmTables;
        private CheckBox ckRmLinks;
        private CheckBox ckRmColors;
        private CheckBox ckRmImg;
        private CheckBox ckRmFont;
        private CheckBox ckRmStyle;
        /// <summary>
        /// Directory holding the downloaded "&lt;wp&gt;.html" pages and receiving the
        /// "&lt;wp&gt;_converted.html" results.
        /// </summary>
        private string outputDir = "";
        private string workingDir = "";
        /// <summary>
        /// Full template text as read by btnStart_Click, with lines rejoined by CRLF; shared by
        /// every HandleCache call of a run.
        /// </summary>
        private string template = "";
        /// <summary>
        /// Waypoints to convert; null when the list loaded in the constructor held none, and
        /// refilled from the output directory when that mode is chosen.
        /// </summary>
        private List<string> Arbeitsliste = null;
        /// <summary>
        /// Reference point passed to TemplateReplacer; set at each Start from the combo box text.
        /// </summary>
        private NamedCoord SelectedHome = null;
        private List<LogTypeOutput> LogTypeList = null;
        private List<string> Buddyliste = null;
        private CheckBox ckCountAllLogs;
        private IContainer components = null;

        /// <summary>
        /// Work list and combo boxes must be filled before ReadOptions, because ReadOptions
        /// bounds-checks saved indices against the combo box item counts.
        /// </summary>
        public frmCreateDescr()
        {
            this.InitializeComponent();
            this.outputDir = Params.GetString("OutputDir", Path.Combine(FileFunctions.GetExeDir(), "out"));
            // Only waypoints in the list with key 1 are loaded here; a null result means the
            // dialog has nothing to do, and frmCreateDescr_Shown closes it.
            this.Arbeitsliste = DBFunc.LoadWaypointList("FK_WPListnames=1");
            if (this.Arbeitsliste == null)
            {
                Global.InfoWindow("Die Arbeitsliste enthält keine Waypoints.");
            }
            else
            {
                if (this.Arbeitsliste.Count == 1)
                    this.lblArbeitsliste.Text = "Die Arbeitsliste enthält 1 Waypoint.";
                else
                    this.lblArbeitsliste.Text = "Die Arbeitsliste enthält " + this.Arbeitsliste.Count + " Waypoints.";
                // Fallback selections for the combo boxes; index 6 of cbLoganz is "50", and index
                // 0 of cbMinsize and cbHints is the first entry ("alle ausgeben", "als Klartext").
                // ReadOptions may replace them.
                this.cbLoganz.SelectedIndex = 6;
                this.cbMinsize.SelectedIndex = 0;
                this.cbHints.SelectedIndex = 0;
                foreach (NamedCoord home in Global.ALL_HOMES)
                    this.cbHomes.Items.Add(home.Name);
                // Index 0 is set without a check, so Global.ALL_HOMES must hold at least one
                // entry.
                this.cbHomes.SelectedIndex = 0;
                this.outputDir = Params.GetString("OutputDir", Path.Combine(FileFunctions.GetExeDir(), "out"));
                this.workingDir = Params.GetString("WorkingDir", FileFunctions.GetExeDir());
                this.ReadOptions();
            }
        }

        /// <summary>
        /// Copies persisted settings into the controls; the defaults given here match the designer
        /// defaults.
        /// </summary>
        private void ReadOptions()
        {
            this.ckRmBody.Checked = Params.GetBool("CreateDescrRmBody", true);
            this.ckRmStyle.Checked = Params.GetBool("CreateDescrRmStyle", true);
            this.ckRmFont.Checked = Params.GetBool("CreateDescrRmFont", true);
            this.ckRmImg.Checked = Params.GetBool("CreateDescrRmImg", true);
            this.ckRmColors.Checked = Params.GetBool("CreateDescrRmColors", true);
            this.ckRmLinks.Checked = Params.GetBool("CreateDescrRmLinks", false);
            this.ckRmTables.Checked = Params.GetBool("CreateDescrRmTables", false);
            this.ckRmAllHtml.Checked = Params.GetBool("CreateDescrRmAll", false);
            this.ckKeep.Checked = Params.GetBool("CreateDescrKeep", false);
            this.ckLogs.Checked = Params.GetBool("CreateDescrLogs", true);
            this.ckImages.Checked = Params.GetBool("CreateDescrImages", true);
            this.ckHints.Checked = Params.GetBool("CreateDescrHints", true);
            this.ckWriteToDB.Checked = Params.GetBool("CreateDescrWriteToDB", true);
            this.ckCountAllLogs.Checked = Params.GetBool("CreateDescrCntAll", false);
            // Combo boxes are stored by SelectedIndex, not by text, so reordering their item lists
            // changes what a saved index means.
            this.cbLoganz.SelectedIndex = Params.GetInt("CreateDescrLoganz", 6);
            this.cbMinsize.SelectedIndex = Params.GetInt("CreateDescrMinsize", 0);
            this.cbHints.SelectedIndex = Params.GetInt("CreateDescrHints", 0);
            // Saved home index is applied only if it is still in range, e.g. 3 with only two homes
            // keeps index 0 from the constructor.
            int home = Params.GetInt("CreateDescrHome", 0);
            if (home >= 0 && home < this.cbHomes.Items.Count)
                this.cbHomes.SelectedIndex = home;
            this.tbTemplate.Text = Params.GetString("CreateDescrTemplate", Path.Combine(this.workingDir, "template.html"));
            int concurrent = Params.GetInt("CreateDescrConcurrent", 2);
            // Encoding shared with WriteOptions: 0 = database (GPX) description, 1 = downloaded
            // description, anything else = newest.
            if (concurrent == 0)
                this.rbUseGPX.Checked = true;
            else if (concurrent == 1)
                this.rbUseLoaded.Checked = true;
            else
                this.rbUseNewest.Checked = true;
            // 0 selects the work list; any other value selects all pages in the output directory.
            int whichToConvert = Params.GetInt("CreateDescrWhichToConvert", 0);
            if (whichToConvert == 0)
                this.rbWorklist.Checked = true;
            else
                this.rbOutputdir.Checked = true;
            this.ckHints.Checked = Params.GetBool("CreateDescrShowHints", true);
            int hintForm = Params.GetInt("CreateDescrHintForm", 0);
            if (hintForm >= 0 && hintForm < this.cbHints.Items.Count)
                this.cbHints.SelectedIndex = hintForm;
            else
                this.cbHints.SelectedIndex = 0;
        }

        /// <summary>
        /// Inverse of ReadOptions; called from FormClosing, so every way of closing the dialog
        /// stores the current state.
        /// </summary>
        private void WriteOptions()
        {
            Params.Set("CreateDescrRmBody", this.ckRmBody.Checked);
            Params.Set("CreateDescrRmStyle", this.ckRmStyle.Checked);
            Params.Set("CreateDescrRmFont", this.ckRmFont.Checked);
            Params.Set("CreateDescrRmImg", this.ckRmImg.Checked);
            Params.Set("CreateDescrRmColors", this.ckRmColors.Checked);
            Params.Set("CreateDescrRmLinks", this.ckRmLinks.Checked);
            Params.Set("CreateDescrRmTables", this.ckRmTables.Checked);
            Params.Set("CreateDescrRmAll", this.ckRmAllHtml.Checked);
            Params.Set("CreateDescrKeep", this.ckKeep.Checked);
            Params.Set("CreateDescrLogs", this.ckLogs.Checked);
            Params.Set("CreateDescrImages", this.ckImages.Checked);
            Params.Set("CreateDescrHints", this.ckHints.Checked);
            Params.Set("CreateDescrWriteToDB", this.ckWriteToDB.Checked);
            Params.Set("CreateDescrLoganz", this.cbLoganz.SelectedIndex);
            Params.Set("CreateDescrMinsize", this.cbMinsize.SelectedIndex);
            Params.Set("CreateDescrHints", this.cbHints.SelectedIndex);
            Params.Set("CreateDescrHome", this.cbHomes.SelectedIndex);
            Params.Set("CreateDescrTemplate", this.tbTemplate.Text);
            Params.Set("CreateDescrCntAll", this.ckCountAllLogs.Checked);
            // Example: with rbUseLoaded checked and rbUseGPX unchecked the value is 1, which
            // ReadOptions maps back to rbUseLoaded.
            int concurrent = !this.rbUseGPX.Checked ? (!this.rbUseLoaded.Checked ? 2 : 1) : 0;
            Params.Set("CreateDescrConcurrent", concurrent);
            int whichToConvert = !this.rbWorklist.Checked ? 1 : 0;
            Params.Set("CreateDescrWhichToConvert", whichToConvert);
            Params.Set("CreateDescrShowHints", this.ckHints.Checked);
            Params.Set("CreateDescrHintForm", this.cbHints.SelectedIndex);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form ends the dialog, with the same result as the
            // button's designer DialogResult.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Lets the user pick the template; cancelling leaves the current path in tbTemplate.
        /// </summary>
        private void btnTemplate_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.DefaultExt = "html";
            this.openFileDialog1.InitialDirectory = this.workingDir;
            this.openFileDialog1.FileName = "";
            this.openFileDialog1.Filter = "HTML-Dateien|*.html";
            if (this.openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            this.tbTemplate.Text = this.openFileDialog1.FileName;
        }

        private void ckLogs_CheckedChanged(object sender, EventArgs e)
        {
            this.cbLoganz.Enabled = this.ckLogs.Checked;
        }

        private void ckImages_CheckedChanged(object sender, EventArgs e)
        {
            this.cbMinsize.Enabled = this.ckImages.Checked;
        }

        private void ckHints_CheckedChanged(object sender, EventArgs e)
        {
            this.cbHints.Enabled = this.ckHints.Checked;
        }

        /// <summary>
        /// Start needs a template path; an empty box disables it, and setting Text in ReadOptions
        /// also runs this handler.
        /// </summary>
        private void tbTemplate_TextChanged(object sender, EventArgs e)
        {
            this.btnStart.Enabled = this.tbTemplate.Text != "";
        }

        private void frmCreateDescr_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.WriteOptions();
        }

        /// <summary>
        /// Runs the whole conversion on the UI thread; Application.DoEvents in the loop keeps the
        /// form painted while it works.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            this.template = "";
            StreamReader streamReader = null;
            try
            {
                // Template is decoded as Windows-1252; if the file cannot be opened, a message
                // appears and nothing else happens.
                streamReader = new StreamReader(this.tbTemplate.Text, Encoding.GetEncoding("windows-1252"));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Öffnen der Datei '" + this.tbTemplate.Text + "': " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            string line;
            while ((line = streamReader.ReadLine()) != null)
                this.template = this.template + line + "\r\n";
            streamReader.Close();
            // Output-directory mode replaces the work list with the base names of the downloaded
            // pages. Files already containing "_converted" are skipped, so earlier results are not
            // converted again.
            if (this.rbOutputdir.Checked)
            {
                this.Arbeitsliste.Clear();
                DirectoryInfo directoryInfo = new DirectoryInfo(this.outputDir);
                FileInfo[] files = directoryInfo.GetFiles("*.htm*");
                foreach (FileInfo fileInfo in files)
                {
                    if (fileInfo.Name.IndexOf("_converted") < 0)
                    {
                        // Base name up to the first dot, e.g. "GC12AB.html" gives "GC12AB"; the
                        // "*.htm*" pattern also matches ".htm".
                        this.Arbeitsliste.Add(fileInfo.Name.Split('.')[0]);
                    }
                }
                this.lblArbeitsliste.Text = "Das Ausgabeverzeichnis enthält " + this.Arbeitsliste.Count + " Cachebeschreibungen.";
            }
            this.progBar.Maximum = this.Arbeitsliste.Count;
            this.progBar.Minimum = 0;
            this.progBar.Value = 0;
            this.progBar.Step = 1;
            // If no home name equals the combo box text, a nameless point at 0,0 is used.
            this.SelectedHome = new NamedCoord(0.0, 0.0, "");
            foreach (NamedCoord namedCoord in Global.ALL_HOMES)
            {
                if (namedCoord.Name == this.cbHomes.Text)
                    this.SelectedHome = namedCoord;
            }
            // Without a database connection the run stops silently before any file is written.
            if (!Global.OpenDB())
                return;
            // Loads rows from the log type table into LogTypeList; rows with a null id or null
            // HTML are skipped. Any query error is swallowed, leaving the rows read up to that
            // point.
            SQLiteCommand sqLiteCommand = new SQLiteCommand("SELECT ID_Logtypes, HTMLOutput FROM Logtypes ORDER BY ID_Logtypes", Global.DBCONN);
            this.LogTypeList = new List<LogTypeOutput>();
            try
            {
                SQLiteDataReader sqLiteDataReader = sqLiteCommand.ExecuteReader();
                while (sqLiteDataReader.Read())
                {
                    if (!sqLiteDataReader.IsDBNull(0))
                    {
                        int id = sqLiteDataReader.GetInt32(0);
                        if (!sqLiteDataReader.IsDBNull(1))
                        {
                            string htmlText = sqLiteDataReader.GetString(1);
                            this.LogTypeList.Add(new LogTypeOutput(id, htmlText));
                        }
                    }
                }
                sqLiteDataReader.Close();
            }
            catch
            {
            }
            // Same command object is reused with a new query; buddy names are lowercased, and a
            // read error again leaves a partial list.
            sqLiteCommand.CommandText = "SELECT Name FROM Buddies ORDER BY Name";
            this.Buddyliste = new List<string>();
            try
            {
                SQLiteDataReader sqLiteDataReader = sqLiteCommand.ExecuteReader();
                while (sqLiteDataReader.Read())
                {
                    this.Buddyliste.Add(sqLiteDataReader.GetString(0).ToLower());
                }
                sqLiteDataReader.Close();
            }
            catch
            {
            }
            // kein zweiter Start, solange die Liste abgearbeitet wird (DoEvents)
            this.btnStart.Enabled = false;
            int failed = 0;
            foreach (string wp in this.Arbeitsliste)
            {
                // Bar is stepped before each waypoint is handled, so it reaches its maximum while
                // the last one is still being processed.
                this.progBar.PerformStep();
                Application.DoEvents();
                // Only result 4 (write failure) counts as an error; skipped waypoints (results 1
                // to 3) do not.
                if (this.HandleCache(wp) == 4)
                    ++failed;
            }
            this.btnStart.Enabled = true;
            this.progBar.Value = 0;
            if (failed > 0)
                MessageBox.Show("Fehler beim Schreiben von " + Global.SingularPlural(failed, "Beschreibung", "Beschreibungen") + " in das Verzeichnis '" + this.outputDir + "'.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            else
                Global.InfoIfWanted(Global.SingularPlural(this.Arbeitsliste.Count, "Beschreibung", "Beschreibungen") + " konvertiert.");
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Converts one waypoint and returns 0 when written, 1 when an existing result was kept,
        /// and 2 when there is no database record. It returns 3 when neither database text nor a
        /// downloaded page exists, and 4 when the output file cannot be written.
        /// </summary>
        private int HandleCache(string wp)
        {
            string filename = Path.Combine(this.outputDir, wp + "_converted.html");
            DescrSources source;
            List<LogEntry> logList = null;
            // Sentinels set outside any real log range, so the first matching log always replaces
            // both the earliest and latest values.
            DateTime firstFoundDate = new DateTime(2100, 12, 31);
            DateTime lastFoundDate = new DateTime(1900, 1, 1);
            GCParser gcParser = null;
            string firstFinder = "";
            string lastFinder = "";
            int watchers = 0;
            int logLimit;
            // "alle" does not parse and gives 0, which leaves the parser's own log limit
            // untouched.
            if (!int.TryParse(this.cbLoganz.Text, out logLimit))
                logLimit = 0;
            if (this.ckKeep.Checked && File.Exists(filename))
                return 1;
            CacheRec cacheRec = new CacheRec(wp, true);
            if (!cacheRec.LoadedFromDatabase)
                return 2;
            bool hasDbDescription = cacheRec.ShortDescription != "" || cacheRec.LongDescription != "";
            bool hasFile = File.Exists(Path.Combine(this.outputDir, wp + ".html"));
            DateTime sourceDate;
            // When both sources exist, the radio buttons decide. In "newest" mode, a page written
            // at 10:00 against a database update at 12:00 selects the database, and equal times
            // also select the database. sourceDate always belongs to the chosen source.
            if (hasDbDescription && hasFile)
            {
                FileInfo fileInfo = new FileInfo(Path.Combine(this.outputDir, wp + ".html"));
                if (this.rbUseGPX.Checked)
                    source = DescrSources.FromDatabase;
                else if (this.rbUseLoaded.Checked)
                {
                    source = DescrSources.FromFile;
                }
                else
                {
                    source = fileInfo.LastWriteTime <= cacheRec.LastUpdated ? DescrSources.FromDatabase : DescrSources.FromFile;
                }
                sourceDate = source != DescrSources.FromDatabase ? fileInfo.LastWriteTime : cacheRec.LastUpdated;
            }
            else if (hasDbDescription)
            {
                source = DescrSources.FromDatabase;
                sourceDate = cacheRec.LastUpdated;
            }
            else if (hasFile)
            {
                source = DescrSources.FromFile;
                FileInfo fileInfo = new FileInfo(Path.Combine(this.outputDir, wp + ".html"));
                sourceDate = fileInfo.LastWriteTime;
            }
            else
                return 3;
            // Downloaded page path: GCParser reads "<wp>.html" as UTF-8 and overwrites the
            // record's fields with the parsed values.
            if (source == DescrSources.FromFile)
            {
                gcParser = new GCParser(cacheRec);
                if (logLimit > 0)
                {
                    gcParser.MaxLogs = logLimit;
                    gcParser.CountAllLogs = this.ckCountAllLogs.Checked;
                }
                gcParser.LoadContent(Path.Combine(this.outputDir, wp + ".html"), Encoding.UTF8);
                int parseResult = gcParser.Parse(this.outputDir);
                // Parse returns 0 on success; any other value produces a placeholder record whose
                // text carries that number.
                if (parseResult == 0)
                {
                    watchers = gcParser.Watchers;
                    cacheRec.Name = HttpUtility.HtmlDecode(gcParser.ParsedCacheName);
                    cacheRec.Owner = HttpUtility.HtmlDecode(gcParser.ParsedCacheOwner);
                    cacheRec.NameAndOwner = cacheRec.Name + " by " + cacheRec.Owner;
                    cacheRec.Datehidden = gcParser.ParsedDateHidden;
                    cacheRec.Difficulty = gcParser.ParsedDifficulty;
                    cacheRec.Terrain = gcParser.ParsedTerrain;
                    cacheRec.PlacedBy = gcParser.ParsedPlacedBy;
                    cacheRec.FKCountry = gcParser.ParsedFK_Country;
                    // Each Fill...FromK call comes right after its key is assigned, so it works
                    // with the freshly parsed value.
                    cacheRec.FillCountryFromFK();
                    cacheRec.FKState = gcParser.ParsedFK_State;
                    cacheRec.FillStateFromFK();
                    cacheRec.FKType = gcParser.ParsedFK_Cachetype;
                    cacheRec.FillTypeFromFK();
                    cacheRec.FKSize = gcParser.ParsedFK_Cachesize;
                    cacheRec.FillSizeFromFK();
                    cacheRec.AdditionalHint = gcParser.ParsedHints;
                    cacheRec.ShortDescription = HttpUtility.HtmlDecode(gcParser.ParsedShortDescription);
                    cacheRec.ShortDescriptionIsHTML = true;
                    cacheRec.LongDescription = HttpUtility.HtmlDecode(gcParser.ParsedLongDescription);
                    cacheRec.LongDescriptionIsHTML = true;
                    // Only successfully parsed data is saved to the database; the error
                    // placeholder is never saved.
                    if (this.ckWriteToDB.Checked)
                        cacheRec.SaveToDatabase();
                    logList = gcParser.ParsedLogs;
                    foreach (LogEntry logEntry in logList)
                    {
                        // Among logs with type key 2, 5 or 15, the earliest and latest dates and
                        // their persons are kept. Example: matching logs on day 3 and day 7 give
                        // first = day 3 and last = day 7.
                        if (logEntry.FK_Logtype == 2 || logEntry.FK_Logtype == 5 || logEntry.FK_Logtype == 15)
                        {
                            if (logEntry.LogDate > lastFoundDate)
                            {
                                lastFoundDate = logEntry.LogDate;
                                lastFinder = logEntry.Person;
                            }
                            if (logEntry.LogDate < firstFoundDate)
                            {
                                firstFoundDate = logEntry.LogDate;
                                firstFinder = logEntry.Person;
                            }
                        }
                    }
                }
                else
                {
                    watchers = 0;
                    cacheRec.Name = wp + " - Fehler aufgetreten";
                    cacheRec.Owner = "n/a";
                    cacheRec.NameAndOwner = cacheRec.Name + " by " + cacheRec.Owner;
                    cacheRec.Datehidden = Global.NullDate;
                    cacheRec.Difficulty = 0.0;
                    cacheRec.Terrain = 0.0;
                    cacheRec.PlacedBy = "n/a";
                    cacheRec.FKCountry = 0;
                    cacheRec.FKState = 0;
                    cacheRec.FKType = 0;
                    cacheRec.FKSize = 0;
                    cacheRec.AdditionalHint = "";
                    cacheRec.ShortDescription = "Fehler Nummer " + parseResult + " beim Parsen der Beschreibung aufgetreten.";
                    cacheRec.ShortDescriptionIsHTML = true;
                    cacheRec.LongDescription = "Beim Parsen des Caches mit Waypoint " + wp + " ist der Fehler Nummer " + parseResult + " aufgetreten.<br /><br />Wahrscheinliche Ursache dafür ist, dass der Cache entweder archiviert wurde oder es sich um einen Cache handelt, der Premium-Membern vorbehalten ist. Solche Caches kann das Programm leider nicht verarbeiten.";
                    cacheRec.LongDescriptionIsHTML = true;
                }
            }
            else
            {
                // Database path: plain-text descriptions get "<br />" for each newline, so they
                // render as HTML like the rest.
                if (!cacheRec.ShortDescriptionIsHTML)
                    cacheRec.ShortDescription = cacheRec.ShortDescription.Replace("\n", "<br />");
                if (!cacheRec.LongDescriptionIsHTML)
                    cacheRec.LongDescription = cacheRec.LongDescription.Replace("\n", "<br />");
                logList = new List<LogEntry>();
                if (Global.OpenDB())
                {
                    SQLiteCommand sqLiteCommand = new SQLiteCommand(Global.DBCONN);
                    // Inner joins drop logs whose type or person row is missing; results come
                    // newest first, and the waypoint is bound as a parameter.
                    sqLiteCommand.CommandText = "SELECT L.Logdate, P.Name, T.Logtype, L.Logtext, L.FK_Logtypes FROM   Logs L, LogTypes T, Persons P WHERE  T.ID_Logtypes = L.FK_Logtypes AND    P.ID_Persons = L.FK_Finder AND    L.Waypoint=@wp ORDER BY L.Logdate DESC";
                    sqLiteCommand.Parameters.AddWithValue("@wp", wp);
                    try
                    {
                        SQLiteDataReader sqLiteDataReader = sqLiteCommand.ExecuteReader();
                        while (sqLiteDataReader.Read())
                        {
                            LogEntry logEntry = new LogEntry();
                            if (!sqLiteDataReader.IsDBNull(0))
                                logEntry.LogDate = sqLiteDataReader.GetDateTime(0);
                            if (!sqLiteDataReader.IsDBNull(1))
                                logEntry.Person = sqLiteDataReader.GetString(1);
                            if (!sqLiteDataReader.IsDBNull(2))
                                logEntry.LogType = sqLiteDataReader.GetString(2);
                            if (!sqLiteDataReader.IsDBNull(3))
                                logEntry.LogText = sqLiteDataReader.GetString(3);
                            if (!sqLiteDataReader.IsDBNull(4))
                            {
                                logEntry.FK_Logtype = sqLiteDataReader.GetInt32(4);
                                if (logEntry.FK_Logtype == 2 || logEntry.FK_Logtype == 5 || logEntry.FK_Logtype == 15)
                                {
                                    if (logEntry.LogDate > lastFoundDate)
                                    {
                                        lastFoundDate = logEntry.LogDate;
                                        lastFinder = logEntry.Person;
                                    }
                                    if (logEntry.LogDate < firstFoundDate)
                                    {
                                        firstFoundDate = logEntry.LogDate;
                                        firstFinder = logEntry.Person;
                                    }
                                }
                            }
                            logList.Add(logEntry);
                        }
                        sqLiteDataReader.Close();
                    }
                    catch (Exception ex)
                    {
                        // A read error shows a message, but the page is still written with the
                        // logs read so far.
                        MessageBox.Show("Fehler beim Lesen der Logs von " + wp + ": " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            // Cleanup touches only the long description; the steps run in a fixed order, with
            // RemoveAll last so it acts on the already reduced HTML. After parsing,
            // LongDescriptionIsHTML is always true.
            if (cacheRec.LongDescriptionIsHTML)
            {
                HtmlRemover htmlRemover = new HtmlRemover(cacheRec.LongDescription);
                if (this.ckRmBody.Checked)
                    htmlRemover.RemoveBody();
                if (this.ckRmStyle.Checked)
                    htmlRemover.RemoveStyle();
                if (this.ckRmFont.Checked)
                    htmlRemover.RemoveFont();
                if (this.ckRmImg.Checked)
                    htmlRemover.RemoveImg();
                if (this.ckRmColors.Checked)
                    htmlRemover.RemoveColorTag();
                if (this.ckRmLinks.Checked)
                    htmlRemover.RemoveHyperlink();
                if (this.ckRmTables.Checked)
                    htmlRemover.RemoveTable();
                if (this.ckRmAllHtml.Checked)
                    htmlRemover.RemoveAll();
                cacheRec.LongDescription = htmlRemover.Content;
            }
            if (!this.ckHints.Checked)
                cacheRec.AdditionalHint = "";
            // The replacer has to be fully configured before DoReplace, and ProcessCacheObjects
            // runs on its result afterwards.
            TemplateReplacer templateReplacer = new TemplateReplacer(cacheRec, source);
            int logCount;
            // Unchecked logs give 0; "alle" fails to parse and gives 999999; e.g. "20" gives 20.
            int maxLogs = !this.ckLogs.Checked ? 0 : int.TryParse(this.cbLoganz.Text, out logCount) ? logCount : 999999;
            templateReplacer.MaxLogs = maxLogs;
            templateReplacer.Template = this.template;
            templateReplacer.SourceDate = sourceDate;
            templateReplacer.SelectedHome = this.SelectedHome;
            templateReplacer.CacheLogs = logList;
            templateReplacer.HintDecoding = this.cbHints.SelectedIndex;
            templateReplacer.NrOfWatchers = watchers;
            templateReplacer.DoReplace();
            int minSizeValue;
            // "alle ausgeben" does not parse, so 0 is the minimum image size; e.g. "75" gives 75.
            int minSize = int.TryParse(this.cbMinsize.Text, out minSizeValue) ? minSizeValue : 0;
            templateReplacer.ProcessCacheObjects(true, this.ckImages.Checked, minSize);
            string html = templateReplacer.HTMLResult;
            // Image marker is only replaced for downloaded pages with at least one image object;
            // otherwise the marker stays in the output unchanged.
            if (gcParser != null && this.ckImages.Checked && html.IndexOf("<!-- #CACHEIMAGES# -->") >= 0)
            {
                int imageCount = 0;
                string imagesHtml = "";
                if (gcParser.ParsedObjectList.Count > 0)
                {
                    foreach (ParsedObject p in gcParser.ParsedObjectList)
                    {
                        if (p.ObjectType == ParsedObjectTypes.Image || p.ObjectType == ParsedObjectTypes.RemoteImage)
                        {
                            ++imageCount;
                            imagesHtml = imagesHtml + "<img src=\"" + Path.GetFileName(p.Filename) + "\"><br />" + p.Name + "<br />" + p.Description + "<br />";
                        }
                    }
                    if (imagesHtml != "")
                        html = html.Replace("<!-- #CACHEIMAGES# -->", imagesHtml);
                }
            }
            // Once the object list is non-empty, the traveller marker is replaced even when no
            // traveller is found, in which case by an empty string. Two travellers give the
            // count-dependent prefix, then two links separated by ", ".
            if (gcParser != null && html.IndexOf("<!-- #TRAVELBUGS# -->") >= 0)
            {
                int travellerCount = 0;
                string travellerLinks = "";
                if (gcParser.ParsedObjectList.Count > 0)
                {
                    foreach (ParsedObject p in gcParser.ParsedObjectList)
                    {
                        if (p.ObjectType == ParsedObjectTypes.Traveller)
                            ++travellerCount;
                    }
                    foreach (ParsedObject p in gcParser.ParsedObjectList)
                    {
                        if (p.ObjectType == ParsedObjectTypes.Traveller)
                        {
                            if (travellerLinks == "")
                                travellerLinks = Global.SingularPlural(travellerCount, "momentaner", " momentane") + " Traveller: <a href=\"" + p.Url + "\">" + p.Name + "</a>";
                            else
                                travellerLinks = travellerLinks + ", <a href=\"" + p.Url + "\">" + p.Name + "</a>";
                        }
                    }
                    html = html.Replace("<!-- #TRAVELBUGS# -->", travellerLinks);
                }
            }
            StreamWriter streamWriter = null;
            try
            {
                // Any existing result file is overwritten; the finally block closes the writer
                // even when writing fails.
                streamWriter = new StreamWriter(Path.Combine(this.outputDir, wp + "_converted.html"), false, Encoding.UTF8);
                streamWriter.WriteLine(html);
            }
            catch
            {
                return 4;
            }
            finally
            {
                if (streamWriter != null)
                    streamWriter.Close();
            }
            return 0;
        }

        private string GetCacheMapTag(string waypoint)
        {
            // Returns an img tag with a relative path when "<wp>_map.gif" exists in the output
            // directory, otherwise an empty string.
            return !File.Exists(this.outputDir + "\\" + waypoint + "_map.gif") ? "" : "<img src=\"./" + waypoint + "_map.gif\" />";
        }

        /// <summary>
        /// The constructor cannot close the form, so an empty work list is handled here once the
        /// form is shown; this still goes through FormClosing and saves options.
        /// </summary>
        private void frmCreateDescr_Shown(object sender, EventArgs e)
        {
            if (this.Arbeitsliste != null)
                return;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Disposes designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring; the checked states and template path set here are
        /// defaults that the constructor's ReadOptions call replaces.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.progBar = new ProgressBar();
            this.label4 = new Label();
            this.btnClose = new Button();
            this.btnStart = new Button();
            this.panel2 = new Panel();
            this.lblArbeitsliste = new Label();
            this.panel3 = new Panel();
            this.groupBox1 = new GroupBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.ckWriteToDB = new CheckBox();
            this.btnTemplate = new Button();
            this.tbTemplate = new TextBox();
            this.label5 = new Label();
            this.groupBox3 = new GroupBox();
            this.rbOutputdir = new RadioButton();
            this.rbWorklist = new RadioButton();
            this.cbHomes = new ComboBox();
            this.label3 = new Label();
            this.label2 = new Label();
            this.cbMinsize = new ComboBox();
            this.groupBox2 = new GroupBox();
            this.rbUseNewest = new RadioButton();
            this.rbUseLoaded = new RadioButton();
            this.rbUseGPX = new RadioButton();
            this.cbHints = new ComboBox();
            this.ckHints = new CheckBox();
            this.ckImages = new CheckBox();
            this.label1 = new Label();
            this.cbLoganz = new ComboBox();
            this.ckLogs = new CheckBox();
            this.ckKeep = new CheckBox();
            this.tabPage2 = new TabPage();
            this.groupBox4 = new GroupBox();
            this.ckRmAllHtml = new CheckBox();
            this.ckRmTables = new CheckBox();
            this.ckRmLinks = new CheckBox();
            this.ckRmColors = new CheckBox();
            this.ckRmImg = new CheckBox();
            this.ckRmFont = new CheckBox();
            this.ckRmStyle = new CheckBox();
            this.ckRmBody = new CheckBox();
            this.openFileDialog1 = new OpenFileDialog();
            this.ckCountAllLogs = new CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            this.panel1.Controls.Add(this.progBar);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnStart);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 377);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(485, 64);
            this.panel1.TabIndex = 1;
            this.progBar.Location = new Point(75, 6);
            this.progBar.Name = "progBar";
            this.progBar.Size = new Size(397, 16);
            this.progBar.TabIndex = 3;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(13, 7);
            this.label4.Name = "label4";
            this.label4.Size = new Size(56, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Fortschritt:";
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(398, 32);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.btnStart.Location = new Point(13, 32);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(75, 23);
            this.btnStart.TabIndex = 0;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            this.panel2.Controls.Add(this.lblArbeitsliste);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(485, 22);
            this.panel2.TabIndex = 2;
            this.lblArbeitsliste.AutoSize = true;
            this.lblArbeitsliste.Location = new Point(4, 4);
            this.lblArbeitsliste.Name = "lblArbeitsliste";
            this.lblArbeitsliste.Size = new Size(67, 13);
            this.lblArbeitsliste.TabIndex = 0;
            this.lblArbeitsliste.Text = "lblArbeitsliste";
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 22);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(485, 355);
            this.panel3.TabIndex = 3;
            this.groupBox1.Controls.Add(this.tabControl1);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(485, 355);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Optionen";
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(3, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(479, 336);
            this.tabControl1.TabIndex = 4;
            this.tabPage1.Controls.Add(this.ckCountAllLogs);
            this.tabPage1.Controls.Add(this.ckWriteToDB);
            this.tabPage1.Controls.Add(this.btnTemplate);
            this.tabPage1.Controls.Add(this.tbTemplate);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.cbHomes);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.cbMinsize);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.cbHints);
            this.tabPage1.Controls.Add(this.ckHints);
            this.tabPage1.Controls.Add(this.ckImages);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.cbLoganz);
            this.tabPage1.Controls.Add(this.ckLogs);
            this.tabPage1.Controls.Add(this.ckKeep);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(471, 310);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Ausgabeoptionen";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.ckWriteToDB.AutoSize = true;
            this.ckWriteToDB.Checked = true;
            this.ckWriteToDB.CheckState = CheckState.Checked;
            this.ckWriteToDB.Location = new Point(16, 284);
            this.ckWriteToDB.Name = "ckWriteToDB";
            this.ckWriteToDB.Size = new Size(446, 17);
            this.ckWriteToDB.TabIndex = 20;
            this.ckWriteToDB.Text = "Cachedaten in Datenbank schreiben, wenn von geladener Beschreibung konvertiert wird";
            this.ckWriteToDB.UseVisualStyleBackColor = true;
            this.btnTemplate.Location = new Point(429, 155);
            this.btnTemplate.Name = "btnTemplate";
            this.btnTemplate.Size = new Size(27, 23);
            this.btnTemplate.TabIndex = 19;
            this.btnTemplate.Text = "...";
            this.btnTemplate.UseVisualStyleBackColor = true;
            this.btnTemplate.Click += new EventHandler(this.btnTemplate_Click);
            this.tbTemplate.Location = new Point(73, 157);
            this.tbTemplate.Name = "tbTemplate";
            this.tbTemplate.Size = new Size(340, 20);
            this.tbTemplate.TabIndex = 18;
            this.tbTemplate.Text = "D:\\temp\\gc\\template.html";
            this.tbTemplate.TextChanged += new EventHandler(this.tbTemplate_TextChanged);
            this.label5.AutoSize = true;
            this.label5.Location = new Point(13, 160);
            this.label5.Name = "label5";
            this.label5.Size = new Size(54, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Template:";
            this.groupBox3.Controls.Add(this.rbOutputdir);
            this.groupBox3.Controls.Add(this.rbWorklist);
            this.groupBox3.Location = new Point(230, 191);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(226, 86);
            this.groupBox3.TabIndex = 16;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Folgende Beschreibungen erzeugen:";
            this.rbOutputdir.AutoSize = true;
            this.rbOutputdir.Location = new Point(7, 60);
            this.rbOutputdir.Name = "rbOutputdir";
            this.rbOutputdir.Size = new Size(191, 17);
            this.rbOutputdir.TabIndex = 1;
            this.rbOutputdir.Text = "alle Caches im Ausgabeverzeichnis";
            this.rbOutputdir.UseVisualStyleBackColor = true;
            this.rbWorklist.AutoSize = true;
            this.rbWorklist.Checked = true;
            this.rbWorklist.Location = new Point(7, 20);
            this.rbWorklist.Name = "rbWorklist";
            this.rbWorklist.Size = new Size(151, 17);
            this.rbWorklist.TabIndex = 0;
            this.rbWorklist.TabStop = true;
            this.rbWorklist.Text = "alle Caches der Arbeitsliste";
            this.rbWorklist.UseVisualStyleBackColor = true;
            this.cbHomes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbHomes.FormattingEnabled = true;
            this.cbHomes.Location = new Point(193, 131);
            this.cbHomes.Name = "cbHomes";
            this.cbHomes.Size = new Size(263, 21);
            this.cbHomes.TabIndex = 15;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(13, 134);
            this.label3.Name = "label3";
            this.label3.Size = new Size(171, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Abstandsangaben berechnen von:";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(334, 88);
            this.label2.Name = "label2";
            this.label2.Size = new Size(104, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Pixel (kürzere Kante)";
            this.cbMinsize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMinsize.FormattingEnabled = true;
            this.cbMinsize.Items.AddRange(new object[]
            {
        "alle ausgeben",
        "30",
        "50",
        "75",
        "100"
            });
            this.cbMinsize.Location = new Point(230, 85);
            this.cbMinsize.Name = "cbMinsize";
            this.cbMinsize.Size = new Size(98, 21);
            this.cbMinsize.TabIndex = 12;
            this.groupBox2.Controls.Add(this.rbUseNewest);
            this.groupBox2.Controls.Add(this.rbUseLoaded);
            this.groupBox2.Controls.Add(this.rbUseGPX);
            this.groupBox2.Location = new Point(16, 191);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(200, 86);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "bei konkurrierenden Beschreibungen";
            this.rbUseNewest.AutoSize = true;
            this.rbUseNewest.Checked = true;
            this.rbUseNewest.Location = new Point(7, 60);
            this.rbUseNewest.Name = "rbUseNewest";
            this.rbUseNewest.Size = new Size(172, 17);
            this.rbUseNewest.TabIndex = 2;
            this.rbUseNewest.TabStop = true;
            this.rbUseNewest.Text = "neueste Beschreibung nehmen";
            this.rbUseNewest.UseVisualStyleBackColor = true;
            this.rbUseLoaded.AutoSize = true;
            this.rbUseLoaded.Location = new Point(7, 39);
            this.rbUseLoaded.Name = "rbUseLoaded";
            this.rbUseLoaded.Size = new Size(178, 17);
            this.rbUseLoaded.TabIndex = 1;
            this.rbUseLoaded.Text = "geladene Beschreibung nehmen";
            this.rbUseLoaded.UseVisualStyleBackColor = true;
            this.rbUseGPX.AutoSize = true;
            this.rbUseGPX.Location = new Point(7, 20);
            this.rbUseGPX.Name = "rbUseGPX";
            this.rbUseGPX.Size = new Size(156, 17);
            this.rbUseGPX.TabIndex = 0;
            this.rbUseGPX.Text = "GPX-Beschreibung nehmen";
            this.rbUseGPX.UseVisualStyleBackColor = true;
            this.cbHints.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbHints.FormattingEnabled = true;
            this.cbHints.Items.AddRange(new object[]
            {
        "als Klartext",
        "ROT13-codiert",
        "weiß auf weiß"
            });
            this.cbHints.Location = new Point(207, 108);
            this.cbHints.Name = "cbHints";
            this.cbHints.Size = new Size(121, 21);
            this.cbHints.TabIndex = 10;
            this.ckHints.AutoSize = true;
            this.ckHints.Checked = true;
            this.ckHints.CheckState = CheckState.Checked;
            this.ckHints.Location = new Point(16, 110);
            this.ckHints.Name = "ckHints";
            this.ckHints.Size = new Size(100, 17);
            this.ckHints.TabIndex = 9;
            this.ckHints.Text = "Hints ausgeben";
            this.ckHints.UseVisualStyleBackColor = true;
            this.ckHints.CheckedChanged += new EventHandler(this.ckHints_CheckedChanged);
            this.ckImages.AutoSize = true;
            this.ckImages.Checked = true;
            this.ckImages.CheckState = CheckState.Checked;
            this.ckImages.Location = new Point(16, 87);
            this.ckImages.Name = "ckImages";
            this.ckImages.Size = new Size(213, 17);
            this.ckImages.TabIndex = 8;
            this.ckImages.Text = "Cacheimages ausgeben, Mindestgröße:";
            this.ckImages.UseVisualStyleBackColor = true;
            this.ckImages.CheckedChanged += new EventHandler(this.ckImages_CheckedChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(334, 40);
            this.label1.Name = "label1";
            this.label1.Size = new Size(30, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Logs";
            this.cbLoganz.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLoganz.FormattingEnabled = true;
            this.cbLoganz.Items.AddRange(new object[]
            {
        "3",
        "5",
        "10",
        "15",
        "20",
        "30",
        "50",
        "100",
        "alle"
            });
            this.cbLoganz.Location = new Point(266, 37);
            this.cbLoganz.Name = "cbLoganz";
            this.cbLoganz.Size = new Size(62, 21);
            this.cbLoganz.TabIndex = 6;
            this.ckLogs.AutoSize = true;
            this.ckLogs.Checked = true;
            this.ckLogs.CheckState = CheckState.Checked;
            this.ckLogs.Location = new Point(16, 39);
            this.ckLogs.Name = "ckLogs";
            this.ckLogs.Size = new Size(244, 17);
            this.ckLogs.TabIndex = 5;
            this.ckLogs.Text = "Logeinträge ausgeben; Anzahl begrenzen auf:";
            this.ckLogs.UseVisualStyleBackColor = true;
            this.ckLogs.CheckedChanged += new EventHandler(this.ckLogs_CheckedChanged);
            this.ckKeep.AutoSize = true;
            this.ckKeep.Location = new Point(16, 15);
            this.ckKeep.Name = "ckKeep";
            this.ckKeep.Size = new Size(242, 17);
            this.ckKeep.TabIndex = 4;
            this.ckKeep.Text = "Bereits vorhandene Beschreibungen behalten";
            this.ckKeep.UseVisualStyleBackColor = true;
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(471, 286);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "HTML-Reformatierung";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.groupBox4.Controls.Add(this.ckRmAllHtml);
            this.groupBox4.Controls.Add(this.ckRmTables);
            this.groupBox4.Controls.Add(this.ckRmLinks);
            this.groupBox4.Controls.Add(this.ckRmColors);
            this.groupBox4.Controls.Add(this.ckRmImg);
            this.groupBox4.Controls.Add(this.ckRmFont);
            this.groupBox4.Controls.Add(this.ckRmStyle);
            this.groupBox4.Controls.Add(this.ckRmBody);
            this.groupBox4.Dock = DockStyle.Fill;
            this.groupBox4.Location = new Point(3, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(465, 280);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Folgende HTML-Elemente aus der Langbeschreibung entfernen";
            this.ckRmAllHtml.AutoSize = true;
            this.ckRmAllHtml.Location = new Point(19, 188);
            this.ckRmAllHtml.Name = "ckRmAllHtml";
            this.ckRmAllHtml.Size = new Size(223, 17);
            this.ckRmAllHtml.TabIndex = 7;
            this.ckRmAllHtml.Text = "Alle HTML-Tags mit Ausnahme von <BR>";
            this.ckRmAllHtml.UseVisualStyleBackColor = true;
            this.ckRmTables.AutoSize = true;
            this.ckRmTables.Location = new Point(19, 164);
            this.ckRmTables.Name = "ckRmTables";
            this.ckRmTables.Size = new Size(67, 17);
            this.ckRmTables.TabIndex = 6;
            this.ckRmTables.Text = "Tabellen";
            this.ckRmTables.UseVisualStyleBackColor = true;
            this.ckRmLinks.AutoSize = true;
            this.ckRmLinks.Location = new Point(19, 140);
            this.ckRmLinks.Name = "ckRmLinks";
            this.ckRmLinks.Size = new Size(75, 17);
            this.ckRmLinks.TabIndex = 5;
            this.ckRmLinks.Text = "Hyperlinks";
            this.ckRmLinks.UseVisualStyleBackColor = true;
            this.ckRmColors.AutoSize = true;
            this.ckRmColors.Checked = true;
            this.ckRmColors.CheckState = CheckState.Checked;
            this.ckRmColors.Location = new Point(19, 116);
            this.ckRmColors.Name = "ckRmColors";
            this.ckRmColors.Size = new Size(110, 17);
            this.ckRmColors.TabIndex = 4;
            this.ckRmColors.Text = "Farbanweisungen";
            this.ckRmColors.UseVisualStyleBackColor = true;
            this.ckRmImg.AutoSize = true;
            this.ckRmImg.Checked = true;
            this.ckRmImg.CheckState = CheckState.Checked;
            this.ckRmImg.Location = new Point(19, 92);
            this.ckRmImg.Name = "ckRmImg";
            this.ckRmImg.Size = new Size(85, 17);
            this.ckRmImg.TabIndex = 3;
            this.ckRmImg.Text = "<IMG>-Tags";
            this.ckRmImg.UseVisualStyleBackColor = true;
            this.ckRmFont.AutoSize = true;
            this.ckRmFont.Checked = true;
            this.ckRmFont.CheckState = CheckState.Checked;
            this.ckRmFont.Location = new Point(19, 68);
            this.ckRmFont.Name = "ckRmFont";
            this.ckRmFont.Size = new Size(94, 17);
            this.ckRmFont.TabIndex = 2;
            this.ckRmFont.Text = "<FONT>-Tags";
            this.ckRmFont.UseVisualStyleBackColor = true;
            this.ckRmStyle.AutoSize = true;
            this.ckRmStyle.Checked = true;
            this.ckRmStyle.CheckState = CheckState.Checked;
            this.ckRmStyle.Location = new Point(19, 44);
            this.ckRmStyle.Name = "ckRmStyle";
            this.ckRmStyle.Size = new Size(99, 17);
            this.ckRmStyle.TabIndex = 1;
            this.ckRmStyle.Text = "<STYLE>-Tags";
            this.ckRmStyle.UseVisualStyleBackColor = true;
            this.ckRmBody.AutoSize = true;
            this.ckRmBody.Checked = true;
            this.ckRmBody.CheckState = CheckState.Checked;
            this.ckRmBody.Location = new Point(19, 21);
            this.ckRmBody.Name = "ckRmBody";
            this.ckRmBody.Size = new Size(95, 17);
            this.ckRmBody.TabIndex = 0;
            this.ckRmBody.Text = "<BODY>-Tags";
            this.ckRmBody.UseVisualStyleBackColor = true;
            this.openFileDialog1.FileName = "openFileDialog1";
            this.ckCountAllLogs.AutoSize = true;
            this.ckCountAllLogs.Location = new Point(16, 63);
            this.ckCountAllLogs.Name = "ckCountAllLogs";
            this.ckCountAllLogs.Size = new Size(342, 17);
            this.ckCountAllLogs.TabIndex = 21;
            this.ckCountAllLogs.Text = "beim Zählen alle Logs berücksichtigen (zeitintensiv bei vielen Logs)";
            this.ckCountAllLogs.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(485, 441);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateDescr";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cachebeschreibungen erzeugen";
            this.Shown += new EventHandler(this.frmCreateDescr_Shown);
            this.FormClosing += new FormClosingEventHandler(this.frmCreateDescr_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
