/*
 * Holds process-wide state and helpers shared by the program's forms: the database location and
 * one shared SQLite connection, an optional debug log file, the list of home coordinates, parsing
 * and formatting helpers, message-box wrappers and directory lookups. DBPATH works out the
 * database folder once and caches it. DBFILENAME, OpenDB and ExecSQL build on it, and ExecSQL
 * opens the connection itself when needed. Database errors are reported through DBERROR instead of
 * exceptions: a newly opened connection or a successful statement resets it to empty, and each
 * failure stores the message. Most settings come from Params, with defaults supplied here.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Globalization;
using static cs.Coord;
using System.Reflection;

namespace cs
{
	public static class Global
	{
        
        // The DebugFileName serves as a flag: When its value is empty (==""), then debugging
        // is not activated!
        private static string _DBPATH = "";
        public static string VersionInfo = "CacheScanner V1.0.4";
        public static string VersionDate = "20.11.2011";
        public static string DBERROR = "";
        /// <summary>
        /// Static initialisers run on first use of the class, so this setting is read from Params
        /// once at that moment and does not follow later changes.
        /// </summary>
        public static bool SHOW_DIALOGS = Params.GetBool("ShowInfoDialogs", true);
        /// <summary>
        /// Fallback value of DateTimeFromString, marking text that could not be parsed as a date.
        /// </summary>
        public static DateTime NullDate = new DateTime(2000,1,1);
        /// <summary>
        /// Null until OpenDB succeeds, and set back to null whenever opening fails.
        /// </summary>
        public static SQLiteConnection DBCONN = null;
        /// <summary>
        /// Filled by ReadAllHomes; it stays null until that method first runs.
        /// </summary>
        public static List<NamedCoord> ALL_HOMES = null;
        public static Color HighlightColor = Color.FromArgb(253, 248, 183);

        /// <summary>
        /// Taken from the NumberOfHomes setting; the list can hold fewer entries because invalid
        /// homes are dropped.
        /// </summary>
        private static int NUMBER_OF_HOMES = 0;
        private static string _DEBUGFILE = "";
        /// <summary>
        /// Kept in step with _DEBUGFILE by the DEBUGFILE setter, so Log writes only after a
        /// non-empty file name has been assigned.
        /// </summary>
        private static bool WriteDebugInformation = false;

	    /// <summary>
	    /// Appends one line stamped with the current short date and time. The file is opened and
	    /// closed on every call, so each line reaches disk at once, and any I/O error is swallowed
	    /// so logging never interrupts the caller.
	    /// </summary>
	    public static void Log(string text)
	    {
	        if (!WriteDebugInformation) return;
	        if (_DEBUGFILE == "") return;

	        StreamWriter swLog = null;
	        try {
	            swLog = new StreamWriter(_DEBUGFILE, true, Encoding.GetEncoding("windows-1252"));
				swLog.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " " + text);
	            swLog.Close();
	        }
	        catch { 
				// Keine Aktion
			}
        }


        public static string DEBUGFILE {
            get { return _DEBUGFILE; } 
            // Assigning "" switches logging off again.
            set { _DEBUGFILE = value; WriteDebugInformation = (_DEBUGFILE != "");}
        }

		/// <summary>
		/// Resolved once and cached in _DBPATH; later reads return the cached folder without
		/// opening db.conf again.
		/// </summary>
		public static string DBPATH
		{
			get
			{
				// Pfad aus der Datei "db.conf" im Programmverzeichnis auslesen.
				// Wenn der da stehende Pfad in sich nicht zulässig ist, wird das
				// Programmverzeichnis genommen. 
				if (_DBPATH == "")
				{
					// Starts from the program directory, which stays the result when db.conf is
					// missing or unreadable, or names a folder without cache.db.
					FileInfo fi = new FileInfo(Assembly.GetEntryAssembly().Location);
					_DBPATH = fi.Directory.FullName;
					string confFile = Path.Combine(_DBPATH, "db.conf");
					if (File.Exists(confFile)) {
						StreamReader sr = null;
					    string sNewPath= "";
					    try {
							sr = new StreamReader(confFile, Encoding.GetEncoding("windows-1252"));
							// Only the first line is read, and it is taken only when that folder
							// really contains cache.db. Any other line, or an exception while
							// reading, keeps the program directory.
							sNewPath = sr.ReadLine();
							if (sNewPath != "")
								if (File.Exists(Path.Combine(sNewPath, "cache.db")))
									_DBPATH = sNewPath;
					    } catch { 
							sNewPath = "";
						} finally {
							if (sr != null) sr.Close();
						}
					}
				}
			    return _DBPATH;
			}
		}

		/// <summary>
		/// Full path of the database file inside DBPATH; reading it triggers the one-time
		/// resolution of DBPATH.
		/// </summary>
		public static string DBFILENAME
		{
			get
			{
				return Path.Combine(DBPATH, "cache.db");
			}
		}


	    /// <summary>
	    /// An already open connection is reused and returns true without touching DBERROR.
	    /// Otherwise a new connection is created. FailIfMissing=True makes Open throw when the file
	    /// does not exist, instead of creating an empty database. That error is stored in DBERROR
	    /// and DBCONN is reset to null.
	    /// </summary>
	    public static bool OpenDB()
	    {
	        if (DBCONN != null)
	            if (DBCONN.State == System.Data.ConnectionState.Open)
	                return true;
            try 
			{
	            DBCONN = new SQLiteConnection();
	            DBCONN.ConnectionString = "Data Source=" + Global.DBFILENAME + ";FailIfMissing=True";
				DBCONN.Open();
				DBERROR = "";
				return true;
			} 
			catch (Exception e)
			{
				DBERROR = e.Message;
				DBCONN = null;
				return false;
			}
	    }

	    /// <summary>
	    /// Closes the connection but keeps the object, so a later OpenDB sees it as not open and
	    /// builds a new one.
	    /// </summary>
	    public static void CloseDB()
	    {
	        if (DBCONN != null)
	            if (DBCONN.State == System.Data.ConnectionState.Open) DBCONN.Close();
	    }




		/// <summary>
		/// Opens the database on demand, runs a statement that returns no rows and reports success
		/// as a bool; the failure text is left in DBERROR. The SQL text is run exactly as given, so
		/// any values in it must already be quoted, as WPListToCommaSeparatedString does for lists.
		/// </summary>
		public static bool ExecSQL(string sql)
		{
	        // Führt ein SQL-Statement aus
	        if (!OpenDB()) 
				return false;
			SQLiteCommand sqlCmd = new SQLiteCommand(sql, Global.DBCONN);
			try 
			{
				sqlCmd.ExecuteNonQuery();
				DBERROR = "";
				return true;
			}
			catch (Exception ex) 
			{
				DBERROR = ex.Message;
				return false;
			}
			finally
			{
				sqlCmd.Dispose();
			}
		}



		public static Uri FileNameToUri(string filename)
		{
			// Backslashes become forward slashes before parsing; the Uri constructor needs an
			// absolute path and throws on a relative name.
			filename = filename.Replace('\\', '/');
			return new Uri(filename);
		}


		/// <summary>
		/// Reads only the date part of a value shaped yyyy-MM-ddThh:mm:ss. Splitting on '-' gives
		/// the year, the month and a third piece whose first two characters are the day, so the
		/// time of day is dropped. Any failure returns the current date and time instead of
		/// throwing.
		/// </summary>
		public static DateTime GetDateFromXmlDate(String XmlDate)
		{
		    try {
		        string[] sa = XmlDate.Split('-');
		        sa[2] = sa[2].Substring(0,2);
		        DateTime dt = new DateTime(Int32.Parse(sa[0]), Int32.Parse(sa[1]), Int32.Parse(sa[2]));
		        return dt;
		    }
		    catch {
		        return DateTime.Now;
		    }
		}

        public static void ReadAllHomes()
        {
            ALL_HOMES = null;
            ALL_HOMES = new List<NamedCoord>();
            NUMBER_OF_HOMES = Params.GetInt("NumberOfHomes", 0);

            try
            {
                // With no homes configured, the list holds exactly one entry at latitude 50,
                // longitude 10, and the loop below is skipped.
                if (NUMBER_OF_HOMES == 0)
                {
                    // Zur Sicherheit immer einen "Default-Heimatort" parat haben
                    NamedCoord nc = new NamedCoord(50, 10, "DEFAULT_HOME");
                    ALL_HOMES.Add(nc);
                    return;
                }

                NamedCoord aHome;
                for (int i = 0; i < NUMBER_OF_HOMES; i++)
                {
                    aHome = Params.GetHomeParams(i);
                    // Entries failing IsValid are skipped, so the list can end up shorter than
                    // NUMBER_OF_HOMES, or even empty.
                    if (aHome.IsValid())
                        ALL_HOMES.Add(aHome);
                }
            }
            catch (Exception e)
            {
                // Homes read before the exception stay in the list.
                ErrorMessage(e.Message);
            }
        }

	    /// <summary>
	    /// Null, empty or non-numeric text such as "12a" gives defaultvalue; parsing follows the
	    /// current culture.
	    /// </summary>
	    public static int StringToInt(string str, int defaultvalue) {
	        int p;
	        try {
	            p = Int32.Parse(str);
            } catch {
                p = defaultvalue;
            }
	        return p;
	    }
        
        public static double StringToDouble(string str, double defaultvalue) {
	        double d;
	        try {
	            // A comma is turned into a point and the text is parsed culture-independently, so
	            // "3,5" and "3.5" both give 3.5. Text holding both separators, such as "1.234,5",
	            // becomes "1.234.5" and falls back to defaultvalue, as does null.
	            d = Double.Parse(str.Replace(',', '.'), CultureInfo.InvariantCulture);
            } catch {
                d = defaultvalue;
            }
	        return d;
        }

	    public static int BoolToInt(bool b) {
	        if (b)
	            return 1;
	        else
	            return 0;
	    }
        
        /// <summary>
        /// Scans strings of the form name=value. Every matching entry overwrites erg, so the last
        /// match wins, and only the text between the first and second '=' is returned. Returns ""
        /// when nothing matches.
        /// </summary>
        public static string GetAttrib(string parameter, ArrayList list) {
            string erg = "";
            String[] ss;
            foreach (string s0 in list) {
                ss = s0.Split('=');
                if (ss.Length > 1) {
                    if (ss[0] == parameter) {
                        erg = ss[1];
                    }
                }
            }
            return erg;
        }

		public static void InfoWindow(string info)
		{
			MessageBox.Show(info, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		/// <summary>
		/// Shows the box only when SHOW_DIALOGS is true.
		/// </summary>
		public static void InfoIfWanted(string info)
		{
			if (Global.SHOW_DIALOGS)
				InfoWindow(info);
		}

		public static void WarningWindow(string warning)
		{
			MessageBox.Show(warning, "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		
		public static bool YesNoWindow(string question)
		{
			return (MessageBox.Show(question, "Frage", MessageBoxButtons.YesNo, MessageBoxIcon.Question) 
			        == DialogResult.Yes);
		}

		public static void ErrorMessage(string msg)
		{
			MessageBox.Show(msg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// Builds one error text from the database message, then adds the SQL and the procedure
		/// name only when each is not an empty string.
		/// </summary>
		public static void SelectError(string errorMsg, string sql, string procInfo)
		{
		    string msg = "Error beim Datenbank-Select:" + Environment.NewLine + errorMsg + Environment.NewLine + Environment.NewLine;
		    if (sql != "")
		        msg += "SQL: " + sql + Environment.NewLine + Environment.NewLine;
		    if (procInfo != "")
		        msg += "Procedure: " + procInfo;

		     ErrorMessage(msg);
		}
		    

		/// <summary>
		/// With UseBrowser = 1, the default, the URL is handed to the shell, which opens the
		/// system's associated program. Any other value starts the program named by
		/// UserDefinedBrowser with the URL as its argument. Start failures and exceptions are shown
		/// in error boxes, not thrown.
		/// </summary>
		public static void ShowURL(string URL)
		{
			int iMethod = Params.GetInt("UseBrowser", 1);
			try 
			{
				if (iMethod == 1)
				{
					Process.Start(URL);
				}
				else 
				{
					Process browserProcess = new Process();
					browserProcess.StartInfo.FileName = Params.GetString("UserDefinedBrowser", "");
					browserProcess.StartInfo.Arguments = URL;
					if (!browserProcess.Start()) 
						ErrorMessage("Browser-Prozess kann nicht gestartet werden." + Environment.NewLine
							+ "Eventuell stimmt die Adresse '" + Params.GetString("UserDefinedBrowser", "") + "' nicht?");
				}
				
			} 
			catch (Exception e) 
			{
				ErrorMessage(e.Message);
			}
		}
		
		/// <summary>
		/// Shifts only ASCII letters by 13 within their case and leaves every other character
		/// unchanged, so applying it twice restores the input. For example, 'n' (110) becomes 123,
		/// which is past 'z', so 26 is subtracted to give 97, 'a'. Null gives "".
		/// </summary>
		public static string ROT13(string toRotate)
		{
			if (toRotate == null)	
				return "";
			
			char[] array = toRotate.ToCharArray();
			int number;
			for (int i = 0; i < array.Length; i++)
			{
				number = (int)array[i];
	
				if (number >= 'a' && number <= 'z')
				{
					number += 13;
					if (number > 'z')
						number -= 26;
				}
				else if (number >= 'A' && number <= 'Z')
				{
					number += 13;
					if(number > 'Z' )
						number -= 26;
				}
				array[i] = (char)number;
			}
			return new string(array);
		}
		
		/// <summary>
		/// Builds a comma-separated list of quoted SQL string literals, doubling any single quote
		/// inside an entry. For ["A1", "B'2"] the result is 'A1','B''2'. A null entry becomes '',
		/// and an empty list gives "".
		/// </summary>
		public static string WPListToCommaSeparatedString(List<string> WPList)
		{
			if (WPList.Count == 0)
				return "";
			
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < WPList.Count; i++) {
				string wp = (WPList[i] ?? "").Replace("'", "''");
				if (i > 0)
					sb.Append(",'" + wp + "'");
				else
					sb.Append("'" + wp + "'");
			}
			return sb.ToString();
		}
		
		public static string ClipPath(string filename)
		{
			// Entfernt den Pfadanteil aus einem filename und gibt nur den filename selbst
			// wieder zurück. Funktioniert nur auf Windows-Systemen.
			int lastSep = filename.LastIndexOf("\\");
			// A name ending in a backslash yields an empty string.
			if (lastSep >= 0)
				return filename.Substring(lastSep + 1);
			else
				return filename;
		}


        /// <summary>
        /// Uses the WorkingDir setting, defaulting to the folder of the entry assembly.
        /// </summary>
        public static string GetWorkingDir()
        {
		    FileInfo fi = new FileInfo(Assembly.GetEntryAssembly().Location);
		    return Params.GetString("WorkingDir", fi.DirectoryName);
        }
		
		/// <summary>
		/// Falls back to "out" below the directory FileFunctions.GetExeDir returns; the folder is
		/// not created here.
		/// </summary>
		public static string GetOutputDir()
		{
			return Params.GetString("OutputDir", Path.Combine(FileFunctions.GetExeDir(), "out"));
		}
		
		/// <summary>
		/// Returns the temp subfolder of the working directory, creating it through CheckTempDir
		/// when needed. An empty result means there is no working directory or the folder could not
		/// be created, so callers must check for "" before combining paths.
		/// </summary>
		public static string GetTempDir()
		{
			string wDir = Global.GetWorkingDir();
			if (wDir != "") 
			{
				bool tempExists = CheckTempDir();
				if (tempExists)
					return Path.Combine(wDir, "temp");
				else
					return "";
			}
			else
				return "";
		}
		
		/// <summary>
		/// Returns the folder of the first waypoint_converted.htm* file found under the output
		/// directory, not the file path, or "" when there is none.
		/// </summary>
		public static string FindDescription(string waypoint)
		{
			ReadOnlyCollection<FileInfo> files = FileFunctions.FindFiles(GetOutputDir(), waypoint + "_converted.htm*", true);
			if (files.Count == 0)
				return "";
			else
				return files[0].DirectoryName;
		}
		
		/// <summary>
		/// Returns bare file names from the top level of sourceDir that start with the waypoint,
		/// leaving out waypoint.htm and waypoint.html compared case-insensitively. The pattern also
		/// matches names that only begin with the waypoint text: AB1 also picks up AB12.jpg. On
		/// error a message box is shown and an empty list is returned.
		/// </summary>
		public static List<string> GetFileListFromWaypoint(string Waypoint, string sourceDir)
		{
			List<string> erg = new List<string>();
			try 
			{
				DirectoryInfo dirInfo = new DirectoryInfo(sourceDir);
    			FileInfo[] files = dirInfo.GetFiles(Waypoint + "*.*", SearchOption.TopDirectoryOnly);
    			foreach (FileInfo file in files)
    			{
    				if (file.Name.ToUpper() != Waypoint.ToUpper() + ".HTM" && file.Name.ToUpper() != Waypoint.ToUpper() + ".HTML")
    					erg.Add(file.Name);
    			}
    			return erg;
    		
    		}
			catch (Exception e)
			{
				ErrorMessage("Fehler beim Ermitteln der Dateiliste: " + e.Message);
				return new List<string>();
			}
		}


		/// <summary>
		/// Creates the temp folder below the working directory when it is missing. Returns true
		/// when the folder exists afterwards, and false after showing an error.
		/// </summary>
		public static bool CheckTempDir() 
		{
			string tmpDir = Path.Combine(Global.GetWorkingDir(), "temp");
			if (!Directory.Exists(tmpDir)) {
				try
				{
					Directory.CreateDirectory(tmpDir);
					return true;
				}
                catch (Exception e)
				{
					ErrorMessage("Fehler beim Anlegen des Verzeichnisses '" + tmpDir + "':\r\n\r\n" + e.Message);
					return false;
				}
			}
			else
				return true;
		}

        /// <summary>
        /// Parses with the current culture. AssumeUniversal treats text without a zone as UTC and
        /// converts the result to local time. Unparsable text gives NullDate.
        /// </summary>
        public static DateTime DateTimeFromString(string dateString)
        {
            DateTime dt;
            if (!DateTime.TryParse(dateString, CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal, out dt))
                dt = NullDate;
            return dt;
        }

		/// <summary>
		/// Drops the time of day; the result's Kind is Unspecified whatever the input's was.
		/// </summary>
		public static DateTime TruncDate(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day);
        }

		/// <summary>
		/// Prefixes the count: 1 gives "1 Cache", while 0 or 2 take the plural form.
		/// </summary>
		public static string SingularPlural(int anz, string sSing, string sPlur)
		{
			if (anz == 1)
				return anz.ToString() + " " + sSing;
			else
				return anz.ToString() + " " + sPlur;
		}

        public static string OracleUsername = "";
        public static string OraclePassword = "";
        public static string OracleTNS = "";
	}
}
