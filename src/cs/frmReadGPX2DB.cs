/*
 * Loads a GPX file into the database: either a cache file with descriptions and logs, or a file of
 * additional waypoints, chosen by which of GpxFilename or GpxWpFilename the caller set before
 * showing the dialog. When the dialog is shown, the Shown handler picks the action, shows the
 * file's first "name" text as the query, and starts the waypoint import by itself. Both import
 * methods walk the file with a forward-only XmlReader and build one record per wpt element. Each
 * record is handed to a DBFunc cache method, and after the file ends the matching DBFunc method
 * writes everything to the database while driving progressBar1. The cache import then reports row
 * counts and timing in tbProt and can run a radius search that adds nearby caches to the working
 * list.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Globalization;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Data.SQLite;

namespace cs
{
	/// <summary>
	/// Dialog zum Laden einer GPX-Datei in die Datenbank
	/// </summary>
	public class frmReadGPX2DB : System.Windows.Forms.Form
	{
		/// <summary>
		/// Was ist zu tun? - Einlesen von Groundspeak-Cache-Beschreibungen hat Einfluß auf die WPList,
		/// das Einlesen der Zusatzwegpunkte aber nicht.
		/// </summary>
		private enum GPXActions
		{
			/// <summary>
			/// DoNothing is the initial value and the one set when no filename was given;
			/// btnStart_Click then processes nothing.
			/// </summary>
			DoNothing,
			DoGroundspeakCaches,
			DoGroundspeakWaypoints
		}
		/// <summary>Name der zu ladenden GPX-Datei</summary>
		private string gpxFilename;
		/// <summary>Name der zu ladenden GPX-Zusatzwegpunkte-Datei</summary>
		private string gpxWpFilename;

		private System.Windows.Forms.Label lblToDo;
		private System.Windows.Forms.Label lblFilename;
		/// <summary>Zu tuende Aktion</summary>
		private GPXActions what_to_do = GPXActions.DoNothing;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblQuery;
		/// <summary>
		/// Protocol box; both import methods only append to its text, so earlier messages stay
		/// visible.
		/// </summary>
		private System.Windows.Forms.TextBox tbProt;
		/// <summary>
		/// Visible only for cache imports; the designer creates it checked, so the radius search
		/// runs unless the user unticks it.
		/// </summary>
		private System.Windows.Forms.CheckBox cbRadiusSearch;
		private System.Windows.Forms.Label lblProgress;
		private System.Windows.Forms.ProgressBar progressBar1;
        ///<summary>GPX-Dateiname (mit Pfad)</summary>
		public string GpxFilename
		{
			get { return this.gpxFilename; }
			set { this.gpxFilename = value; }
		}

        ///<summary>GPX-Dateiname (mit Pfad) der Zusatzwegpunkte-Datei</summary>
		public string GpxWpFilename
		{
			get { return this.gpxWpFilename;}
			set { this.gpxWpFilename = value; }
		}

		/// <summary>
		/// Erforderlicher Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>Konstruktor</summary>
		public frmReadGPX2DB()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung.
			//
			InitializeComponent();
		}

		/// <summary>
		/// Nach dem Anzeigen des Fensters die Datei überprüfen (Name extrahieren)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmReadGPX2DB_Shown(object sender, System.EventArgs e)
		{
			// Clears the designer placeholder text; the import methods later put the running wpt
			// count here.
			lblProgress.Text="";
			string check_filename="";
			// The cache file is checked first, so if both filenames are set, only the cache file
			// is loaded and the waypoint file is ignored.
			if(gpxFilename!=null && gpxFilename!="")
			{
				// Wenn Cache-GPX-Datei mitgegeben wurde...
				lblToDo.Text="Aktion: Update der Cachedatenbank über GPX-Datei";
				lblFilename.Text="Datei: "+gpxFilename;
                cbRadiusSearch.Visible=true;
				what_to_do=GPXActions.DoGroundspeakCaches;
                check_filename=gpxFilename;
			}
			else
			if(gpxWpFilename!=null && gpxWpFilename!="")
			{
				// Wenn GPX-Datei für Zusatzwegpunkte mitgegeben wurde...
				lblToDo.Text="Aktion: Update der Zusatzwegpunkte über GPX-Datei";
				lblFilename.Text="Datei: "+gpxWpFilename;
                cbRadiusSearch.Visible=false;
				what_to_do=GPXActions.DoGroundspeakWaypoints;
                check_filename=gpxWpFilename;
			}
			else
			{
				// Wenn gar keine GPX-Datei mitgegeben wurde...
				lblToDo.Text="Nichts zu tun";
				lblFilename.Text="Datei: ?";
				btnStart.Enabled=false;
                // With nothing to do, the checkbox visibility follows the PerformRadiusSearch
                // parameter (default false); the return skips the header scan, so lblQuery keeps
                // "Query: ?".
                cbRadiusSearch.Visible=Params.GetBool("PerformRadiusSearch",false);
				what_to_do=GPXActions.DoNothing;
				return;
			}
            // Dateikopf umarbeiten
            XmlReader xmlr=XmlReader.Create(check_filename);
            // Reads until the first element named "name" anywhere in the file, then on to the next
            // text node, and shows that text as the query; the first hit ends the scan.
            while(xmlr.Read())
            {
                // MoveToContent skips whitespace, comments and processing instructions so that
                // only elements and text are tested.
                xmlr.MoveToContent();
                if(xmlr.NodeType==XmlNodeType.Element && xmlr.Name=="name")
                {
                    // Dateinamenelement gefunden!
                    // nächsten Text holen und ausgeben!
                    while(xmlr.Read() && xmlr.NodeType!=XmlNodeType.Text)
                    {
                        ;
                    }
                    if(xmlr.NodeType==XmlNodeType.Text)
                    {
                        this.lblQuery.Text="Query: "+xmlr.Value;
                        break;
                    }
                }
            }
            // The file is closed here and opened again by the import method.
            xmlr.Close();

            // The checkbox label shows how many homes the radius search will test.
            cbRadiusSearch.Text="nach Einlesen Radiussuche auf neue Caches durchführen ("+Global.ALL_HOMES.Count.ToString()+" Homes)";


            // Zusatzwegpunkte werden automatisch gestartet:
            if(what_to_do==GPXActions.DoGroundspeakWaypoints)
                btnStart_Click(sender, e);
        }


		/// <summary>
		/// "Cancel" gedrückt: Alles ist aus ...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// On a modal dialog, setting DialogResult closes the window and hands Cancel back to
			// ShowDialog.
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// "Start" gedrückt: Schau nach, ob was zu tun ist ...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnStart_Click(object sender, System.EventArgs e)
		{
			// Start stays disabled after the import; only Cancel is enabled again at the end, so
			// each dialog loads its file once.
			btnStart.Enabled=false;
			btnCancel.Enabled=false;
			if(what_to_do==GPXActions.DoGroundspeakCaches)
			{
				// The import runs on the UI thread; its Application.DoEvents calls let the window
				// repaint and show progress in between.
				processWPFile(gpxFilename);
			}
			else
			if(what_to_do==GPXActions.DoGroundspeakWaypoints)
			{
				ProcessAdditionalWPFile(gpxWpFilename);
			}
			btnCancel.Enabled=true;
		}

		/// <summary>
		/// Eine GPX-Datei verarbeiten
		/// </summary>
		/// <param name="filename"></param>
		private void processWPFile(string filename)
		{
			// in_cache holds from a wpt start tag to its end tag, in_logs inside groundspeak:logs,
			// in_log inside one groundspeak:log; tagname and tagvalue hold the current child
			// element and its text until the switch below stores them.
			bool in_cache=false;
			bool in_log=false;
			bool in_logs=false;
			string tagname="";
			string tagvalue="";
			string lastid="";
			int fkey;
			int anzWpt=0, nrInserted=0, nrUpdated=0;
			// Never changed here, so the name of every wpt is collected for the closing protocol.
			bool outputAdded=true;
			CacheRec cache = null;
			CacheLogRec log = null;
			XmlReader xmlr=XmlReader.Create(filename);
			// Holds "name=value" strings of the current element for Global.GetAttrib; cleared
			// after each node handled inside a wpt.
			ArrayList attribs=new ArrayList();
			System.Text.StringBuilder addedList=new System.Text.StringBuilder(100);
			DateTime start_time=DateTime.Now;

			// DB-Cache-Tabellenzeilen zählen
			tbProt.Text="Datenbank wird geöffnet und Datensätze gezählt\r\n";
			Application.DoEvents();
			// Row counts before loading; the end counts are subtracted from these, index 0 for
			// caches, 1 for logs, 2 for persons, as the protocol labels show.
			int[] nrBegin=DBFunc.CountMasterTables();
			tbProt.Text+="GPX-Datei wird verarbeitet\r\n";
			Application.DoEvents();

			// Outside a wpt only a wpt start tag matters; inside, end tags for wpt, log and logs
			// are tested first, and every other node goes to the element and field handling.
			while(xmlr.Read())
			{
				xmlr.MoveToContent();
				if(in_cache)
				{
					// wpt is compared lower-cased, while the groundspeak:log and groundspeak:logs
					// end tags below must match exactly.
					if(xmlr.NodeType==XmlNodeType.EndElement && xmlr.Name.ToLower()=="wpt")
					{
						// EndElement "wpt": Schreiben
						in_cache=false;
						in_log=false;
						// Built at the end tag, when both Name and Owner have been read from the
						// child elements.
						cache.NameAndOwner=cache.Name+" by "+cache.Owner;
						// Zur Unterscheidung: Caches kommen immer von GC!
						cache.FKSource=1;

						if(outputAdded)
							addedList.Append(cache.Name+"\r\n");
						lblProgress.Text=anzWpt.ToString();
						// Each finished cache goes to DBFunc.WriteCacheToCache; the database write
						// follows after the whole file in WriteCacheCacheToDB.
						DBFunc.WriteCacheToCache(cache);
						Application.DoEvents();
					}
					else
					if(xmlr.NodeType==XmlNodeType.EndElement && in_log==true && xmlr.Name=="groundspeak:log")
					{
						// EndElement but Subelement of Logs "log": Write to cache
						DBFunc.WriteLogToCache(log);
						in_log=false;
					}
					else
					if(xmlr.NodeType==XmlNodeType.EndElement && in_logs==true && xmlr.Name=="groundspeak:logs")
					{
						// EndElement "logs"
						in_logs=false;
					}
					else
					{
						// MoveToNextAttribute leaves the reader on an attribute, which is why
						// MoveToElement is called before the text is read below.
						if(xmlr.NodeType==XmlNodeType.Element)
						{
							tagname=xmlr.Name.ToLower();
							if(xmlr.HasAttributes)
							{
								while(xmlr.MoveToNextAttribute())
									attribs.Add(xmlr.Name+"="+xmlr.Value);
							}
							if(tagname=="groundspeak:logs")
							{
								in_logs=true;
							}
							else
							if(tagname=="groundspeak:log")
							{
								in_log=true;
								while(xmlr.MoveToNextAttribute())
									attribs.Add(xmlr.Name+"="+xmlr.Value);
								tagvalue="";
								// The log takes cache.Waypoint as it stands when the log starts,
								// so the wpt's name element has to come before its logs.
								log = new CacheLogRec(cache.Waypoint);
							}
							else
							if(tagname=="groundspeak:travelbugs")
							{
								// Travelbugs sind noch nicht implementiert!
								xmlr.Skip();
								// Skip moves past the whole subtree; clearing tagname keeps the
								// switch below from storing anything for it.
								tagname="";
								tagvalue="";
							}
							else
							if(tagname=="groundspeak:attributes")
							{
								// Attributes sind noch nicht implementiert!
								xmlr.Skip();
								tagname="";
								tagvalue="";
							}
							else
							{
								// leeres Element (<x/>) hat keinen Text: nicht in das nächste Element weiterlesen
								xmlr.MoveToElement();
								// Reads forward to the first Text, CDATA or EndElement node. An
								// EndElement has an empty Value, so <x></x> gives "". The walk
								// also goes into child elements: for groundspeak:cache the value
								// is the text of its first child that has text, which is stored as
								// the cache name.
								if(!xmlr.IsEmptyElement)
								{
									xmlr.Read();
									while(xmlr.NodeType!=XmlNodeType.Text && xmlr.NodeType!=XmlNodeType.CDATA && xmlr.NodeType!=XmlNodeType.EndElement)
										xmlr.Read();
									tagvalue=xmlr.Value;
								}
							}
						}

						// Text in den Feldern speichern
						if(tagname!="")
						{
							// The same tag can mean different fields: groundspeak:type inside a
							// log sets the log type, and outside it sets the cache type.
							if(in_log)
							{
								switch(tagname)
								{
									case "groundspeak:log":
										try
										{
											// A missing or non-numeric id attribute makes Parse
											// throw, and the catch sets Logid to 0.
											log.Logid=Int32.Parse(Global.GetAttrib("id",attribs));
										}
										catch
										{
											log.Logid=0;
										}
										break;
									case "groundspeak:date":
										log.Date=Global.GetDateFromXmlDate(tagvalue);
										break;
									case "groundspeak:type":
										// Maps the GC log type text to a key of the Logtypes table
										// through its Logtype_GC column.
										fkey=DBFunc.GetFKFromStringValue("Logtypes", tagvalue, "Logtype_GC",
											"ID_Logtypes", 0);
										log.Logtype=fkey;
										break;
									case "groundspeak:finder":
										// The finder id is kept as a string for PersonRec; if it
										// does not parse, the person is not written and Userid
										// becomes 0.
										lastid=Global.GetAttrib("id",attribs);
										try
										{
											log.Userid=Int32.Parse(lastid);
											DBFunc.WritePersonToCache(new PersonRec(lastid,tagvalue));
										}
										catch
										{
											log.Userid=0;
										}
										break;
									case "groundspeak:text":
										log.Logtext=tagvalue;
										break;
                                    default:
                                        break;
								}
							}
							else
							{
								switch(tagname)
								{
									case "time":
										cache.Datehidden=Global.GetDateFromXmlDate(tagvalue);
										break;
									case "name":
										cache.Waypoint=tagvalue;
										break;
									case "groundspeak:cache":
										cache.Name=tagvalue;
										// Attributes of groundspeak:cache: available="false" gives
										// Status 1 and archived="true" gives Status 2; archived is
										// tested last, so it wins when both hold. Otherwise Status
										// keeps its CacheRec value.
										lastid=Global.GetAttrib("id",attribs);
										try
										{
											cache.ID=Int32.Parse(lastid);
										}
										catch
										{
											// An unparsable cache id becomes -1, while unparsable
											// log, user and owner ids become 0.
											cache.ID=-1;
										}
										if(Global.GetAttrib("available",attribs).ToLower()=="false")
											cache.Status=1;
										if(Global.GetAttrib("archived",attribs).ToLower()=="true")
											cache.Status=2;
										break;
									case "groundspeak:placed_by":
										cache.PlacedBy=tagvalue;
										break;
									case "groundspeak:owner":
										cache.Owner=tagvalue;
										lastid=Global.GetAttrib("id",attribs);
										try
										{
											cache.FKOwner=Int32.Parse(lastid);
											DBFunc.WritePersonToCache(new PersonRec(lastid,tagvalue));
										}
										catch
										{
											cache.FKOwner=0;
										}
										break;
									case "groundspeak:type":
										cache.Cachetype=tagvalue;
										// FillFKTypeFromString is tried first; only when it
										// returns false is the key looked up through DBFunc. Size,
										// country and state below follow the same pattern.
										if(!cache.FillFKTypeFromString())
										{
											fkey=DBFunc.GetFKFromStringValue("Cachetypes", tagvalue, "Cachetype_GC",
												"ID_Cachetypes", 0);
											cache.FKType=fkey;
										}
										break;
									case "groundspeak:container":
										cache.Cachesize=tagvalue;
										if(!cache.FillFKSizeFromString())
										{
											fkey=DBFunc.GetFKFromStringValue("Cachesizes", tagvalue, "Cachesize_GC",
												"ID_Cachesizes", 0);
											cache.FKSize=fkey;
										}
										break;
									case "groundspeak:country":
										cache.Country=tagvalue;
										if(!cache.FillFKCountryFromString())
										{
											fkey=DBFunc.GetFKFromStringValue("Countries", tagvalue, 
												"Country",
												"ID_Country",
												0);
											cache.FKCountry=fkey;
										}
										break;
									case "groundspeak:state":
										cache.State=tagvalue;
										if(!cache.FillFKStateFromString())
										{
											fkey=DBFunc.GetFKFromStringValue("States", tagvalue, 
												"State",
												"ID_States",
												0);
											cache.FKState=fkey;
										}
										break;
									case "groundspeak:difficulty":
										// Text that StringToDouble cannot convert gives 0.0.
										cache.Difficulty=Global.StringToDouble(tagvalue,0.0);
										break;
									case "groundspeak:terrain":
										cache.Terrain=Global.StringToDouble(tagvalue,0.0);
										break;
									case "groundspeak:short_description":
										cache.ShortDescription=tagvalue;
										// Case-insensitive, so html="True" also marks the
										// description as HTML.
										cache.ShortDescriptionIsHTML=(Global.GetAttrib("html",attribs).ToLower()=="true");
										break;
									case "groundspeak:long_description":
										cache.LongDescription=tagvalue;
										cache.LongDescriptionIsHTML=(Global.GetAttrib("html",attribs).ToLower()=="true");
										break;
									case "groundspeak:encoded_hints":
										cache.AdditionalHint=tagvalue;
										break;
                                    default:
                                        break;
								}
							}
							// The storing block runs for every node inside a wpt, not only for
							// elements, so the reset keeps the following text or end nodes from
							// storing the same field again.
							tagvalue="";
							tagname="";
						}
						// Cleared for every node handled here, so attributes never carry over to
						// the next element.
						attribs.Clear();
					}
				}
				else
				{
					// Lat and lon are parsed with InvariantCulture, so "48.123" reads correctly
					// under a German locale; a wpt without either attribute makes Double.Parse
					// throw. The corrected coordinates start equal to the original ones.
					if(xmlr.NodeType==XmlNodeType.Element && xmlr.Name.ToLower()=="wpt")
					{
						// Start of element "wpt"
						cache=new CacheRec();
						in_cache=true;
						cache.Lat=Double.Parse(xmlr.GetAttribute("lat"),CultureInfo.InvariantCulture);
						cache.Lon=Double.Parse(xmlr.GetAttribute("lon"),CultureInfo.InvariantCulture);
						cache.LatKorr=cache.Lat;
						cache.LonKorr=cache.Lon;
						anzWpt++;
					}
				}
			}
			// Caches, then logs, then persons are written from the DBFunc caches, each run showing
			// its progress on progressBar1.
			xmlr.Close();
			tbProt.Text+="Neuinträge und Updates werden in die Datenbank geschrieben\r\n";
			Application.DoEvents();
			DBFunc.WriteCacheCacheToDB(progressBar1, ref nrInserted, ref nrUpdated, true);
			int nrWrittenLogs=DBFunc.WriteLogCacheToDB(progressBar1);
			int nrWrittenPersons=DBFunc.WritePersonCacheToDB(progressBar1);
			progressBar1.Value=0;

			// Zähle die DB-Zeilen noch einmal:
			int[] nrEnd=DBFunc.CountMasterTables();

			// Calculate the time required
			long dauer = DateTime.Now.Ticks - start_time.Ticks;
			// Integer division gives whole seconds, for example 25,000,000 ticks become 2 sec.
			dauer /= TimeSpan.TicksPerSecond; // ticks to sec
			tbProt.Text+=anzWpt.ToString()+" Definitionen im XML-File\r\n"+
				nrInserted.ToString()+" caches inserted, "+
				nrUpdated.ToString()+" caches updated.\r\n"+
				nrWrittenLogs.ToString()+" Logs geschrieben\r\n"+
				nrWrittenPersons.ToString()+" User geschrieben\r\n";
			// If CountMasterTables returns null, the table growth is left out of the protocol.
			if(nrBegin!=null && nrEnd!=null)
			{
				// Zeilenunterschiede in den Tabellen anzeigen:
				tbProt.Text+="\r\nTabellenzuwächse durch den Ladevorgang:\r\n" +
					"Caches: "+(nrEnd[0]-nrBegin[0]).ToString()+"\r\n"+
					"Logs: "+(nrEnd[1]-nrBegin[1]).ToString()+"\r\n"+
					"Persons: "+(nrEnd[2]-nrBegin[2]).ToString()+"\r\n";
			}
			tbProt.Text+="\r\nDauer der Operation: "+dauer.ToString()+" sec.\r\n";

			// set 'actuality date' of database
			DBFunc.SetDBActuality();

            // Radius-Suche starten?
            if(cbRadiusSearch.Checked)
            {
                // Liste für die Namen der neuen Waypunkte in der Nähe anlegen
                SortedList newWpList=new SortedList();
                tbProt.Text+="Radiussuche wird durchgeführt\r\n";
                // DBFunc.CacheList is used here for the loaded caches; it is cleared and set to
                // null at the end of this method.
                foreach(CacheRec rec in DBFunc.CacheList)
                {
                    // Entries without a waypoint code cannot be keys of newWpList and are skipped.
                    if(rec.Waypoint!="")
                    {
                        // durchsuche die Liste, welche Home dafür zuständig ist
                        string wpLocation="";
                        // Homes are tested in list order and the first whose RadSearchDist covers
                        // the cache is named. The distance is shown with one decimal in the
                        // current culture, for example 3.46 as "3,5" under a German locale.
                        for(int j=0; j<Global.ALL_HOMES.Count; j++)
                        {
                            double d=Coord.Distance(Global.ALL_HOMES[j].Lat, Global.ALL_HOMES[j].Lon, rec.Lat, rec.Lon);
                            if(d<=Global.ALL_HOMES[j].RadSearchDist)
                            {
                                wpLocation=rec.NameAndOwner+" ("+
                                    d.ToString("F1")+" km von "+
                                    Global.ALL_HOMES[j].Name+")";
                                break;
                            }
                        }
                        if(wpLocation!="")
                            newWpList.Add(rec.Waypoint, wpLocation);
                    }
                }
                if(newWpList.Count>0)
                {
                    // MaxRadSearch aus den Parametern lesen
                    int maxLines=Params.GetInt("MaxRadSearch",15);
                    // Text ausgeben
                    StringBuilder sb=new StringBuilder();
                    sb.AppendLine("Folgende neue Caches wurden von der Radiussuche gefunden:\r\n");
                    for(int i=0; i<newWpList.Count; i++)
                    {
                        if(i<maxLines)
                            sb.AppendLine(newWpList.GetByIndex(i).ToString());
                    }
                    // Falls wir noch einen Rest haben
                    if(newWpList.Count>maxLines)
                        sb.AppendLine("\r\n...und "+(newWpList.Count-maxLines).ToString()+" weitere Caches");
                    sb.AppendLine("\r\nSollen diese Caches in die Arbeitsliste eingefügt werden?");
                    DialogResult dr=MessageBox.Show(sb.ToString(), "Ergebnis der Radiussuche", MessageBoxButtons.YesNo, MessageBoxIcon.Question); 
                    if(dr==DialogResult.Yes)
                    {
                        // Neue Zeilen in WPList einfügen
                        InsertIntoWorkingList(newWpList.GetKeyList());
                        // The full key list was passed, so all hits are inserted, including those
                        // not listed in the message.
                        tbProt.Text+=newWpList.Count+"Caches in die Arbeitsliste eingefügt\r\n";
                    }

                }
                tbProt.Text+="\r\n";
            }


            // The names of all wpt elements read go to the end of the protocol.
            tbProt.Text+="\r\n"+addedList.ToString();
            // Clear up
            DBFunc.CacheList.Clear();
            // Set to null after use.
            DBFunc.CacheList=null;
		}


        /// <summary>
        /// Caches in die Arbeitsliste einfügen, wenn noch nicht vorhanden
        /// </summary>
        /// <param name="cachelist">Liste von CacheNames, die eingefügt werden sollen</param>
        private void InsertIntoWorkingList(IList cachelist)
        {
            // An empty list returns before the database is opened.
            if(cachelist.Count<1)
                return;
            // DB öffnen
            if(!Global.OpenDB())
                return;
            // One parameterized command is reused for every waypoint, only p0 changing; each row
            // gets FK_WPListNames 1.
            SQLiteCommand cmd=new SQLiteCommand("INSERT OR REPLACE INTO WPList (Waypoint, FK_WPListNames) VALUES (:p0, 1)", Global.DBCONN);
            cmd.Parameters.Add("p0",System.Data.DbType.String);
            for(int i=0; i<cachelist.Count; i++)
            {
                cmd.Parameters[0].Value=cachelist[i] as string;
                cmd.ExecuteNonQuery();
            }
            cmd.Dispose();
        }
        /// <summary>
        /// Laden einer gpx-Datei mit Zusatzwegpunkten
        /// </summary>
        /// <param name="filename">zu ladende Datei</param>
        private void ProcessAdditionalWPFile(string filename)
        {
            // A smaller parser than processWPFile: per wpt it stores only name, cmt, desc and sym,
            // with no logs or attributes.
            XmlReader xmlr=XmlReader.Create(filename);
            System.Text.StringBuilder addedList=new System.Text.StringBuilder(100);
            AddWaypoint wpt = null;
            bool in_wpt=false;
            int anzWpt=0;
            string tagname="";
            string tagvalue="";

            while(xmlr.Read())
            {
                xmlr.MoveToContent();
                if(in_wpt)
                {
                    if(xmlr.NodeType==XmlNodeType.EndElement && xmlr.Name.ToLower()=="wpt")
                    {
                        // EndElement "wpt": Schreiben
                        in_wpt=false;
                        lblProgress.Text=anzWpt.ToString();
                        DBFunc.WriteWaypointToCache(wpt);
                        Application.DoEvents();
                        addedList.Append(wpt.Waypoint+"\r\n");
                    }
                    else
                    {
                        if(xmlr.NodeType==XmlNodeType.Element)
                        {
                            tagname=xmlr.Name.ToLower();
                            // Takes the value of the very next node after the start tag; for
                            // <x></x> that is the end tag, whose Value is empty.
                            xmlr.Read();
                            tagvalue=xmlr.Value;
                            switch(tagname)
                            {
                                case "name":
                                    wpt.Waypoint=tagvalue;
                                    break;
                                case "cmt":
                                    // A cmt value of exactly a newline plus four spaces is
                                    // indentation whitespace, not a comment, and is not stored.
                                    if(tagvalue!="\n    ")
                                        wpt.Comment=tagvalue;
                                    break;
                                case "desc":
                                    wpt.Description=tagvalue;
                                    break;
                                case "sym":
                                    wpt.WaypointTypeGC=tagvalue;
                                    // Maps the sym text to the waypoint type key; its return value
                                    // is not used here.
                                    wpt.FillFKWPTypeFromString();
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // Skip to Element or EndElement...
                            while(xmlr.NodeType!=XmlNodeType.Text && xmlr.NodeType!=XmlNodeType.EndElement)
                                xmlr.Read();
                        }
                    }
                }
                else
                {
                    // As in processWPFile, lat and lon are parsed with InvariantCulture, and a
                    // missing attribute makes Parse throw.
                    if(xmlr.NodeType==XmlNodeType.Element && xmlr.Name.ToLower()=="wpt")
                    {
                        // Start of element "wpt"
                        wpt=new AddWaypoint();
                        in_wpt=true;
                        wpt.Lat=Double.Parse(xmlr.GetAttribute("lat"),CultureInfo.InvariantCulture);
                        wpt.Lon=Double.Parse(xmlr.GetAttribute("lon"),CultureInfo.InvariantCulture);
                        anzWpt++;
                    }
                }
            }
            xmlr.Close();
            // Writes the collected waypoints to the database with progress on progressBar1.
            DBFunc.WriteWaypointCacheToDB(progressBar1);
            tbProt.Text+="\r\n"+addedList.ToString();
        }
        /// <summary>Free resources</summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // Only a managed dispose releases the designer components; base.Dispose runs in both
            // cases.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Initializes the dialog components
        /// </summary>
		private void InitializeComponent()
		{
            this.lblToDo = new System.Windows.Forms.Label();
            this.lblFilename = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblQuery = new System.Windows.Forms.Label();
            this.tbProt = new System.Windows.Forms.TextBox();
            this.cbRadiusSearch = new System.Windows.Forms.CheckBox();
            this.lblProgress = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblToDo
            // 
            this.lblToDo.AutoSize = true;
            this.lblToDo.Location = new System.Drawing.Point(13, 13);
            this.lblToDo.Name = "lblToDo";
            this.lblToDo.Size = new System.Drawing.Size(44, 13);
            this.lblToDo.TabIndex = 0;
            this.lblToDo.Text = "lblToDo";
            // 
            // lblFilename
            // 
            this.lblFilename.AutoSize = true;
            this.lblFilename.Location = new System.Drawing.Point(13, 34);
            this.lblFilename.Name = "lblFilename";
            this.lblFilename.Size = new System.Drawing.Size(59, 13);
            this.lblFilename.TabIndex = 1;
            this.lblFilename.Text = "lblFilename";
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 302);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 2;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(385, 302);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Schließen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblQuery
            // 
            this.lblQuery.AutoSize = true;
            this.lblQuery.Location = new System.Drawing.Point(13, 52);
            this.lblQuery.Name = "lblQuery";
            this.lblQuery.Size = new System.Drawing.Size(47, 13);
            this.lblQuery.TabIndex = 4;
            this.lblQuery.Text = "Query: ?";
            // 
            // tbProt
            // 
            this.tbProt.Location = new System.Drawing.Point(12, 89);
            this.tbProt.Multiline = true;
            this.tbProt.Name = "tbProt";
            this.tbProt.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbProt.Size = new System.Drawing.Size(448, 184);
            this.tbProt.TabIndex = 5;
            // 
            // cbRadiusSearch
            // 
            this.cbRadiusSearch.AutoSize = true;
            this.cbRadiusSearch.Checked = true;
            this.cbRadiusSearch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRadiusSearch.Location = new System.Drawing.Point(12, 279);
            this.cbRadiusSearch.Name = "cbRadiusSearch";
            this.cbRadiusSearch.Size = new System.Drawing.Size(302, 17);
            this.cbRadiusSearch.TabIndex = 6;
            this.cbRadiusSearch.Text = "nach Einlesen Radiussuche auf neue Caches durchführen";
            this.cbRadiusSearch.UseVisualStyleBackColor = true;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(16, 69);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(58, 13);
            this.lblProgress.TabIndex = 7;
            this.lblProgress.Text = "lblProgress";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(80, 68);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(380, 14);
            this.progressBar1.TabIndex = 8;
            // 
            // frmReadGPX2DB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 337);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.cbRadiusSearch);
            this.Controls.Add(this.tbProt);
            this.Controls.Add(this.lblQuery);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.lblFilename);
            this.Controls.Add(this.lblToDo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReadGPX2DB";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GPX-Dateien und PQs einlesen";
            this.Shown += new System.EventHandler(this.frmReadGPX2DB_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
