/*
 * Imports per-country cache database files into the SQLite database, either downloaded, taken from
 * a local folder, or picked as a single zip file. When the form is shown, it builds WorkList from
 * the countries marked in the parameters. Each selected file then runs through ProcessFile,
 * UnzipFile, ReadDatabaseFile and ProcessLine. ProcessLine queues caches and new owners in
 * DBFunc's in-memory lists, which ReadDatabaseFile then writes to the database. CountryID,
 * AvailablePersons and MinPersonID are shared across one file's run and are reset per file.
 * Options are loaded in the constructor and saved when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
namespace cs {
   public partial class frmLoadInetDB : System.Windows.Forms.Form {
      #region fields
      /// <summary>
      /// Country stamped on every cache of the current file; ProcessFile sets it, and UnzipFile may
      /// replace it with the country found from the zip's file name.
      /// </summary>
      private int CountryID;
      /// <summary>
      /// Reloaded for each file; new owners are appended so a repeated owner in the same file
      /// reuses the first temporary ID instead of getting another.
      /// </summary>
      private List<PersonRec> AvailablePersons = null;
      private List<PersonRec> NewPersons = null;
      /// <summary>
      /// Next free temporary person ID counts down from here, so new persons get negative IDs below
      /// every existing one.
      /// </summary>
      private int MinPersonID = 0;
      /// <summary>
      /// Countries to process; IDList holds ID_Country and ListName holds the country's DBFileName.
      /// </summary>
      private List<NameIdRecord> WorkList = null;
      #endregion fields
      #region constructors and initialization
      /// <summary>
      /// The options are loaded after InitializeComponent because LoadOptions sets the radio
      /// buttons created there.
      /// </summary>
      public frmLoadInetDB() {
         InitializeComponent();
         // Starts at 0, so an unzip before any country is set still performs the file-name lookup.
         CountryID = 0;
         lblCount.Text = "";
         LoadOptions();
      }
      #endregion constructors and initialization
      #region implementation
      #region file processing
      /// <summary>
      /// Restores the option state from the parameters; updateIfExists has no control on this form
      /// and comes only from its parameter.
      /// </summary>
      private void LoadOptions() {
         updateIfExists = Params.GetBool("InetDatabaseOverwriteExisting", false);
         if(Params.GetBool("InetDatabaseConfirmCountries", true))
            rbConf1.Checked = true;
         else
            rbConf2.Checked = true;
         if(Params.GetBool("InetDatabaseLoadFromInternet", true))
            rbLoad1.Checked = true;
         else
            rbLoad2.Checked = true;
         // The default local source folder is the directory of the running executable.
         FileInfo fi = new FileInfo(System.Reflection.Assembly.GetEntryAssembly().Location);
         sourceDir = Params.GetString("InetDatabaseLocalPath",fi.DirectoryName);
      }
      private void SaveOptions() {
         Params.Set("InetDatabaseConfirmCountries", rbConf1.Checked);
         Params.Set("InetDatabaseLoadFromInternet", rbLoad1.Checked);
         Params.Set("InetDatabaseLocalPath", sourceDir);
      }
      /// <summary>
      /// Returns the full path of the one file extracted into the temp directory, or "" after any
      /// failure; in the failure case the error has already been shown.
      /// </summary>
      private string UnzipFile(string zipFilename) {
         tbProtocol.Text += "Entpacke " + zipFilename + "\r\n";
         Application.DoEvents();
         // prep: check temp dir and collect the names of the zipped files
         if(!Global.CheckTempDir())
            return "";
         List<string> entryNames = new List<string>();
         // The archive is only opened to count file entries and is closed in finally before
         // FastZip reopens it.
         ZipFile z = null;
         try {
            z = new ZipFile(zipFilename);
            foreach(ZipEntry entry in z) {
               if(entry.IsFile) {
                  entryNames.Add(entry.Name);
               }
            }
         } catch(Exception ex) {
            Global.ErrorMessage("Fehler beim Öffnen des Zip-Archivs " + zipFilename + ":\r\n" + ex.Message);
            return "";
         } finally {
            if(z != null)
               z.Close();
         }
         // Exactly one file entry is required, because only one extracted path can be returned.
         if(entryNames.Count != 1) {
            Global.ErrorMessage("Falsche Anzahl an Dateien im Zip-Archiv " + zipFilename);
            return "";
         }
         FastZip fz = new FastZip();
         string result = "";
         try {
            // An empty file filter extracts every entry.
            fz.ExtractZip(zipFilename, Global.GetTempDir(), "");
            tbProtocol.Text += "Entpackt: " + Path.Combine(Global.GetTempDir(), entryNames[0]) + "\r\n";
            result = Path.Combine(Global.GetTempDir(), entryNames[0]);
            Application.DoEvents();
         } catch(Exception ex) {
            Global.ErrorMessage("Fehler beim Entpacken des Zip-Archivs '" + zipFilename + "':\r\n" + ex.Message);
         }
         // Looks the country up again by the zip's file name, compared case-insensitively; single
         // quotes are doubled for the SQL literal. If no row matches, the default 0 comes back and
         // the result is cleared.
         if(CountryID >= 0) {
            CountryID = DBFunc.GetIntFromSelect("SELECT ID_Country FROM Countries WHERE Upper(DBFileName)='" + Path.GetFileName(zipFilename).ToUpper().Replace("'", "''") + "'", 0);
            if(CountryID == 0) {
               Global.ErrorMessage("Zugehöriges Land konnte nicht ermittelt werden.");
               result = "";
            }
         }
         return result;
      }
      /// <summary>
      /// Returns false only when the file cannot be opened; otherwise it reads all lines, then
      /// writes the collected caches and persons, and returns true.
      /// </summary>
      private bool ReadDatabaseFile(string filename) {
         StreamReader txtIn = null;
         try {
            txtIn = new StreamReader(filename, Encoding.UTF8);
         } catch(Exception e) {
            Global.ErrorMessage("Fehler beim Öffnen der Datei '" + filename + ":\r\n\r\n" + e.Message);
            return false;
         }
         tbProtocol.Text += "Datei wird verarbeitet: " + filename + "\r\n";
         Application.DoEvents();
         string s = null;
         #region clear cache
         // Starts an empty cache queue, so only caches from this file are written below; a queue
         // still null afterwards is reported as no caches.
         DBFunc.CacheList = null;
         #endregion clear cache
         AvailablePersons = DBFunc.ReadAllPersons(false);
         NewPersons = new List<PersonRec>();
         // A positive or empty minimum is clamped to 0. For example, MIN=5 gives 0, so the first
         // new owner becomes -1; MIN=-3 makes the first new owner -4.
         MinPersonID = DBFunc.GetIntFromSelect("SELECT MIN(ID_Persons) FROM Persons", 0);
         if(MinPersonID > 0)
            MinPersonID = 0;
         int count = 0;
         try {
            bool inString = false;
            while((s = txtIn.ReadLine()) != null) {
               count++;
               // The counter and message pump update only every 100 lines to limit UI cost.
               if(count % 100 == 0) {
                  lblCount.Text = count.ToString();
                  Application.DoEvents();
               }
               // sanitize line
               StringBuilder sbItems = new StringBuilder(256);
               // Replaces every space outside double quotes with 'ö', so ProcessLine can split on
               // 'ö' while quoted names keep their spaces. For example, 12 "Old Mill by Smith"
               // 2005 becomes 12ö"Old Mill by Smith"ö2005.
               char[] t = s.ToCharArray();
               inString = false;
               for(int i = 0; i < t.Length; i++) {
                  if(t[i] == '"') {
                     inString = !inString;
                     sbItems.Append('"');
                     continue;
                  }
                  if(!inString && t[i] == ' ')
                     sbItems.Append('ö');
                  else
                     sbItems.Append(t[i]);
               }
               ProcessLine(sbItems.ToString());
            }
         } finally {
            // The reader is closed even if ProcessLine throws.
            txtIn.Close();
         }
         int countAdded = 0;
         int countUpdated = 0;
         progBar.Minimum = 0;
         if(DBFunc.CacheList != null) {
            tbProtocol.Text += DBFunc.CacheList.Count.ToString() + " Caches gelesen\r\n";
            tbProtocol.Text += "Caches werden in die Datenbank geschrieben...\r\n";
            Application.DoEvents();

            // The bar's maximum is set to the queue length before writing, so the write routine
            // can advance it per cache.
            progBar.Maximum = DBFunc.CacheList.Count;
            DBFunc.WriteCacheCacheToDB(progBar, ref countAdded, ref countUpdated, updateIfExists);

            tbProtocol.Text += countAdded.ToString() + " Caches inserted, " + countUpdated.ToString() + " Caches upgedated\r\n";
            // The database actuality is updated only when caches were written.
            DBFunc.SetDBActuality();
         } else
            tbProtocol.Text += "Keine Caches zu schreiben\r\n";
         Application.DoEvents();

         // Persons queued by ProcessLine through WritePersonToCache are written after the caches.
         if(DBFunc.PersonList != null) {
            progBar.Maximum = DBFunc.PersonList.Count;
            DBFunc.WritePersonCacheToDB(progBar);
            tbProtocol.Text += "Personenliste geschrieben\r\n";
         } else
            tbProtocol.Text += "Keine neuen Personen\r\n";

         lblCount.Text = "";
         progBar.Value = 0;
         return true;
      }
      /// <summary>
      /// Turns one sanitized line into a queued cache. Fields 1 to 9, 11 and 12 are used; field 0
      /// and field 10 are not used. Lines without exactly 13 fields are skipped silently.
      /// </summary>
      private void ProcessLine(string line) {
         // assert: all spaces outside of quotes are replaced by 'ö'
         string[] items = line.Split(new char[] { 'ö' });
         if(items.Length != 13) {
            return;
         }
         CacheRec cache = new CacheRec();
         cache.FKSource = 2; // Internet-DB
         bool ok = false;
         // Quotes are stripped after HTML-decoding, leaving text such as Old Mill by Smith.
         cache.NameAndOwner = HttpUtility.HtmlDecode(items[1]).Replace("\"", "");
         try {
            // Fields 2 to 4 are year, month and day. A parse error, an invalid date or a failed
            // Fill* lookup sets ok to false and drops the line.
            cache.Datehidden = new DateTime(int.Parse(items[2]), int.Parse(items[3]), int.Parse(items[4]));
            // The invariant culture makes '.' the decimal separator whatever the user's locale.
            cache.Lat = double.Parse(items[5], CultureInfo.InvariantCulture);
            cache.Lon = double.Parse(items[6], CultureInfo.InvariantCulture);
            cache.Difficulty = double.Parse(items[11], CultureInfo.InvariantCulture);
            cache.Terrain = double.Parse(items[12], CultureInfo.InvariantCulture);
            cache.Waypoint = items[9];
            cache.Cachetype = items[7].Replace("\"", "");
            cache.Cachesize = items[8].Replace("\"", "");
            cache.FKCountry = CountryID;
            ok = cache.FillFKSizeFromString()
               && cache.FillFKTypeFromString()
               && cache.FillCountryFromFK();
         } catch {
            ok = false;
         }
         if(ok) {
            // Only an exact two-part split sets name and owner; "A by B by C" gives three parts,
            // so the cache is queued without Name, Owner or FKOwner.
            string[] nameOwner = cache.NameAndOwner.Split(new string[] { " by " }, StringSplitOptions.RemoveEmptyEntries);
            if(nameOwner.Length == 2) {
               cache.Name = nameOwner[0];
               cache.Owner = nameOwner[1];
               cache.PlacedBy = cache.Owner;
               int fk = 0;
               // Matches the owner by exact, case-sensitive name with a linear scan.
               foreach(PersonRec pr in AvailablePersons) {
                  if(pr.PersonName == cache.Owner) {
                     fk = int.Parse(pr.PersonID);
                     break;
                  }
               }
               // An unknown owner gets the next negative ID and is queued for writing.
               if(fk == 0) {
                  MinPersonID--;
                  fk = MinPersonID;
                  PersonRec newPerson = new PersonRec(fk, cache.Owner);
                  DBFunc.WritePersonToCache(newPerson);
                  AvailablePersons.Add(newPerson);
               }
               cache.FKOwner = fk;
            }
            DBFunc.WriteCacheToCache(cache);
         }
      }
      #endregion file processing
      #region user-defined events
      /// <summary>
      /// Opens the database and loads the countries whose ID is the value of a parameter named
      /// InetDatabaseLoadCountry…, sorted by country name. If none are marked, the form closes.
      /// </summary>
      private void frmLoadInetDB_Shown(object sender, System.EventArgs e) {
         lblCountriesToLoad.Text = "";
         if(!Global.OpenDB()) {
            Close();
            return;
         }
         SQLiteCommand dbcmd = new SQLiteCommand("SELECT C.ID_Country, C.Country, C.DBFileName "
                                               + "FROM Params P, Countries C "
                                               + "WHERE P.ParamName LIKE 'InetDatabaseLoadCountry%' "
                                               + "AND P.ParamValue = C.ID_Country "
                                               + "ORDER BY C.Country ", Global.DBCONN);
         WorkList = new List<NameIdRecord>();
         SQLiteDataReader reader = null;
         try {
            reader = dbcmd.ExecuteReader();
            while(reader.Read()) {
               // Column 2 is DBFileName; it becomes both the download name and the local file
               // name.
               WorkList.Add(new NameIdRecord(reader.GetInt32(0), reader.GetString(2)));
            }
         } finally {
            if(reader != null)
               reader.Close();
         }
         if(WorkList.Count == 0) {
            gbConfirm.Enabled = false;
            Global.InfoWindow("Es ist kein Land zum Laden markiert.\r\nUm die Funktion zu nutzen, muss mindestens ein Land im Ast 'Datenbank'\r\nder Programmeinstellungen markiert sein.");
            Close();
         } else {
            gbConfirm.Enabled = true;
            if(WorkList.Count == 1)
               lblCountriesToLoad.Text = "1 Land ist zum Laden vorgesehen.";
            else
               lblCountriesToLoad.Text = WorkList.Count.ToString() + " Länder sind zum Laden vorgesehen.";
         }
      }
      /// <summary>
      /// Runs the load for every country in WorkList, in order. In local mode a cancelled folder
      /// dialog aborts before anything is done.
      /// </summary>
      private void btnLoadStart_Click(object sender, System.EventArgs e) {
         if(rbLoad2.Checked) {
            folderBrowser.SelectedPath = sourceDir;
            if(folderBrowser.ShowDialog() == DialogResult.OK)
               sourceDir = folderBrowser.SelectedPath;
            else
               return;
         }
         // With overwriting enabled the user must confirm first, because DB files carry fewer
         // fields than GPX data.
         if(updateIfExists)
            if(!Global.YesNoWindow("Achtung! Die Option 'vorhandene Caches überschreiben' ist aktiviert. "
               + "Dadurch können Datenverluste auftreten, falls die Cachedatenbank sowohl über DB-Dateien als auch über GPX-Dateien (Pocket Queries) gepflegt wird, da die DB-Dateien weniger Informationen enthalten als die GPX-Dateien.\r\n\r\n"
               + "Felder, die dabei verloren gehen können, sind:\r\n"
               + "- Versteckt von\r\n"
               + "- Bundesland\r\n"
               + "- Kurz- und Langbeschreibung\r\n"
               + "- Additional Hints\r\n\r\n"
               + "Update über DB-Dateien trotzdem fortsetzen?")
               ) return;
         btnLoadStart.Enabled = false;
         gbConfirm.Enabled = false;
         gbLoad.Enabled = false;
         string base_url = Params.GetString("InetDatabaseURL", "http://downloads.example/db/");
         for(int i = 0; i < WorkList.Count; i++) {
            // With rbConf2 selected no per-country prompt appears; otherwise a declined country is
            // skipped and the loop continues.
            if(rbConf2.Checked || Global.YesNoWindow("'" + WorkList[i].ListName + "' laden und verarbeiten?")) {
               if(rbLoad1.Checked) {
                  string url = base_url + WorkList[i].ListName;
                  // The download is saved in the temp directory under the same file name, so the
                  // .zip check in ProcessFile still applies.
                  string target = Path.Combine(Global.GetTempDir(), WorkList[i].ListName);
                  frmLoadInet fmLoadInet = new frmLoadInet(url, target, true);
                  fmLoadInet.ShowDialog();
                  // Any LoadResult other than 2 is treated as a failed download, and the file is
                  // not processed.
                  if(fmLoadInet.LoadResult != 2) {
                     string result = "";
                     switch(fmLoadInet.LoadResult) {
                        case 0: result = "Laden wurde nicht durchgeführt"; break;
                        case 1: result = "Ladevorgang läuft noch"; break;
                        case 3: result = "Abbruch des Ladevorgangs durch Benutzer"; break;
                        case 4: result = "Fehler beim Laden aufgetreten:\r\n" + fmLoadInet.LoadError; break;
                        case 5: result = "Userabbruch und Fehler beim Laden aufgetreten:\r\n" + fmLoadInet.LoadError; break;
                        default: result = "Anderer, nicht näher definierbarer Fehler"; break;
                     }
                     Global.ErrorMessage(result + "\r\n\r\nDie Datei " + WorkList[i].ListName + " wird nicht verarbeitet.");
                     // Only in unattended mode with countries remaining is the user asked whether
                     // to go on; No ends the whole run.
                     if(rbConf2.Checked && i < WorkList.Count - 1)
                        if(!Global.YesNoWindow("Soll der Ladevorgang mit dem nächsten Land fortgesetzt werden?"))
                           return;
                  } else {
                     ProcessFile(WorkList[i].IDList, target);
                  }
                  // The URL is shown after every download attempt, successful or not.
                  Global.InfoWindow(url);
               } else {
                  ProcessFile(WorkList[i].IDList, Path.Combine(sourceDir, WorkList[i].ListName));
               }
            }
         }
      }
      /// <summary>
      /// Sets the shared country, unzips .zip files (suffix compared case-insensitively) and reads
      /// the resulting file. An empty unzip result returns quietly because UnzipFile already
      /// reported the error.
      /// </summary>
      private void ProcessFile(int countryID, string filename) {
         CountryID = countryID;
         string processFilename = "";
         if(filename.EndsWith(".zip", true, CultureInfo.CurrentCulture)) {
            processFilename = UnzipFile(filename);
            if(processFilename == "")
               return;
         } else {
            processFilename = filename;
         }
         if(!File.Exists(processFilename)) {
            Global.ErrorMessage("Datei nicht gefunden: " + filename);
         } else
            ReadDatabaseFile(processFilename);
      }
      /// <summary>
      /// Runs on every close, including the early closes from the Shown handler.
      /// </summary>
      private void frmLoadInetDB_FormClosing(object sender, FormClosingEventArgs e) {
         SaveOptions();
      }
      private void btnClose_Click(object sender, System.EventArgs e) {
         Close();
      }
      /// <summary>
      /// Processes one chosen zip, deriving its country from the file name case-insensitively with
      /// a parameterized query. No match leaves countryID at -1 and stops with an error.
      /// </summary>
      private void btnProcessFileLocal_Click(object sender, System.EventArgs e) {
         openFileDlg.InitialDirectory = Global.GetWorkingDir();
         if(openFileDlg.ShowDialog() != DialogResult.OK)
            return;
         if(!Global.OpenDB())
            return;
         FileInfo fi = new FileInfo(openFileDlg.FileName);
         SQLiteCommand dbcmd = new SQLiteCommand("SELECT ID_Country, Country FROM Countries WHERE Upper(DBFileName)=@fileName", Global.DBCONN);
         dbcmd.Parameters.AddWithValue("@fileName", fi.Name.ToUpper());
         SQLiteDataReader dbrdr = null;
         string country = "";
         int countryID = -1;
         try {
            dbrdr = dbcmd.ExecuteReader();
            if(dbrdr.Read()) {
               country = dbrdr.GetString(1);
               countryID = dbrdr.GetInt32(0);
            }
         } catch(Exception ex) {
            Global.SelectError(ex.Message, dbcmd.CommandText, "frmLoadInetDB");
            return;
         } finally {
            if(dbrdr != null)
               dbrdr.Close();
         }
         if(countryID < 1) {
            Global.ErrorMessage("Das zugehörige Land konnte nicht aus dem gewählten Dateinamen ermittelt werden.");
            return;
         }
         if(!Global.YesNoWindow("Datei '" + openFileDlg.FileName + "' für Land '" + country + "' (ID: " + countryID.ToString() + ") verarbeiten?"))
            return;
         // UnzipFile will look up the country again by the same file name.
         ProcessFile(countryID, openFileDlg.FileName);
      }
      #endregion user-defined events
      #endregion implementation
   }
}
