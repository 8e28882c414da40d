/*
 * Reads one GPX file when the dialog is first shown, turns its waypoint elements into cache, log,
 * additional-waypoint and person records held in memory, and shows their counts. Nothing reaches
 * the database until the save button is pressed. ProcessGPXFile streams the XML through a small
 * state machine that tracks which container element it is in, and fills a GPXWpt with its cache
 * and logs. Each finished waypoint goes to WriteEntryToList, which converts it and appends to the
 * four lists. The save handler depends on the Shown handler having filled those lists, and it
 * reports per-kind counts before closing the form.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace cs
{
	public partial class frmDownloadedGpx : Form
	{
		/// <summary>
		/// Path of the GPX file, opened by ProcessGPXFile.
		/// </summary>
		string filename;
		List<CacheRec> CacheList = null;
		List<CacheLogRec> LogList = null;
		List<AddWaypoint> WaypointList = null;
		/// <summary>
		/// Can hold the same person several times: once per log and once per cache owner.
		/// </summary>
		List<PersonRec> PersonList = null;	// Personen erst beim Speichern schreiben

		public frmDownloadedGpx(string FileName)
		{
			InitializeComponent();
			filename = FileName;
			CacheList = new List<CacheRec>();
			LogList = new List<CacheLogRec>();
			WaypointList = new List<AddWaypoint>();
			PersonList = new List<PersonRec>();
		}

		/// <summary>
		/// Entries look like name=value, as built in ProcessGPXFile. The first entry with exactly
		/// two parts and a matching name wins, so a value that itself contains '=' is not found and
		/// defaultvalue is returned.
		/// </summary>
		private string GetAttribString(ArrayList attribs, string attribName, string defaultvalue)
		{
		    string[] nameValue;
            foreach (string attrib in attribs) {
                nameValue = attrib.Split('=');
                if (nameValue.Length == 2) {
                    if (nameValue[0] == attribName) {
                        return nameValue[1];
                    }
                }
            }
		    return defaultvalue;
		}		

		private double GetAttribDouble(ArrayList attribs, string attribName, double defaultvalue)
		{
            // The default is formatted with the invariant culture so it parses back when the
            // attribute is missing: a missing lat gives "-1000", then -1000.
            string sval = GetAttribString(attribs, attribName, defaultvalue.ToString(CultureInfo.InvariantCulture));
            double dval = 0;
			if (!Double.TryParse(sval, NumberStyles.Float, CultureInfo.InvariantCulture, out dval)) dval = defaultvalue;
			return dval;
		    
		}

		private int GetAttribInt(ArrayList attribs, string attribName, int defaultvalue)
		{
            // Missing or non-integer values give defaultvalue; parsing follows the current
            // culture.
            string sval = GetAttribString(attribs, attribName, defaultvalue.ToString());
			try {
				return Int32.Parse(sval);
			}
			catch {
				return defaultvalue;
			}

		}

		private bool GetAttribBool(ArrayList attribs, string attribName, bool defaultvalue)
		{
			// The default's "True" or "False" text is lower-cased too, so a missing attribute
			// returns defaultvalue. Any value other than true or false, in any letter case, does
			// the same.
			string sval = GetAttribString(attribs, attribName, defaultvalue.ToString()).ToLower();
			if (sval == "false") return false;
			else if (sval == "true") return true;
			else return defaultvalue;
		}

		/// <summary>
		/// Parsing runs here, so the lists are filled once the form is shown. When exactly one
		/// cache was read, its name is added to the label.
		/// </summary>
		private void frmDownloadedGpx_Shown(object sender, EventArgs e)
		{
            ProcessGPXFile();
			lblCaches.Text = Global.SingularPlural(CacheList.Count, "Cache", "Caches");
			if (CacheList.Count == 1) {
				lblCaches.Text += " (" + CacheList[0].Name + ")";
			}
			lblLogs.Text = Global.SingularPlural(LogList.Count, "Log", "Logs");
			lblWP.Text = Global.SingularPlural(WaypointList.Count, "Waypoint", "Waypoints");
		}

		private void ProcessGPXFile() 
		{
			// ****************************
			// ***
			// *** Liest GPX-Datei ein und legt Caches, Logs und Waypoints in Listen an.
			// ***
			// ****************************

			ArrayList attribs = new ArrayList();

			// Holds the name of the most recent node with a non-empty name. Text nodes have an
			// empty Name, so their content is matched against the element that encloses them.
			String elementName = "";
			String text = "";
			// Current container: None outside waypoints, then wpt, cache, logs, a single log, or
			// the travel-bug list.
			GPXposition position = GPXposition.None;
			GPXLog aLog = null;
			GPXWpt aWpt = null;

            using (XmlReader reader = XmlReader.Create(filename))
            while (reader.Read()) {
                // MoveToContent skips whitespace, comments and processing instructions, so only
                // elements, text, CDATA and end tags reach the checks below.
                reader.MoveToContent();
                if (reader.Name != "") elementName = reader.Name;

				if (reader.NodeType == XmlNodeType.Element) {
					// Attributes stay in the list until the next start element, so the text
					// handler below can still read the attributes of the element its text belongs
					// to, such as the owner id or the html flag.
					attribs.Clear();
					if (reader.HasAttributes) {
                        while (reader.MoveToNextAttribute()) {
							attribs.Add(reader.Name + "=" + reader.Value);
					    }
					}

				    // Die wichtigsten Elemente (Container) merken. Schachtelreihenfolge:
					// gpx.wpt.cache.logs.log, d.h.
					// gpx > wpt > groundspeak:cache > groundspeak:logs > groundspeak:log			
					// wpt > groundspeak:cache > Waypoint
					switch (position) {
						case GPXposition.None:
							// -1000 marks a missing coordinate, outside any valid latitude or
							// longitude.
							if (elementName == "wpt") {
								position = GPXposition.InWpt;
								aWpt = new GPXWpt();
								aWpt.Lat = GetAttribDouble(attribs, "lat", -1000);
								aWpt.Lon = GetAttribDouble(attribs, "lon", -1000);
							}
							break;
						case GPXposition.InWpt:
							if (elementName == "groundspeak:cache") {
								position = GPXposition.InCache;
								aWpt.Cache = new GPXCache();
								// Missing flags count as unavailable and archived, which
								// WriteEntryToList turns into status 2.
								aWpt.Cache.Available = GetAttribBool(attribs, "available", false);
								aWpt.Cache.Archived = GetAttribBool(attribs, "archived", true);
							}
							break;
						case GPXposition.InCache:
							if (elementName == "groundspeak:logs") {
								position = GPXposition.InLogs;
							}
							else if (elementName == "groundspeak:travelbugs") {
								// Travel-bug content is ignored, because the text handler has no
								// case for InTB.
								position = GPXposition.InTB;
							}
							break;
						case GPXposition.InLogs:
							if (elementName == "groundspeak:log") {
								position = GPXposition.InLog;
								aLog = new GPXLog();
								aLog.Id = GetAttribInt(attribs, "id", 0);
							}
							break;
						// Nested start elements inside a log change nothing; its fields come from
						// text nodes only.
						case GPXposition.InLog:
							if (elementName == "groundspeak:log") {
							}					
							break;
					}
				}
				
				// Text and CDATA are treated alike. Text met in the logs or travel-bug containers,
				// outside a single log, is ignored.
				if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA) {
				    text = reader.Value;
				    double dbl;
				    
				    switch (position) {
						case GPXposition.InWpt:
							switch (elementName) {
								case "time":
                                    // Only the date part is kept; an unreadable value becomes the
                                    // current time through GetDateFromXmlDate.
                                    aWpt.Time = Global.GetDateFromXmlDate(text);
									break;
								case "name":
                                    aWpt.Name = text;
									break;
								case "desc":
                                    aWpt.Desc = text;
									break;
								case "sym":
                                    aWpt.Sym = text;
									break;
								case "type":
                                    aWpt.Type = text;
									break;
								case "cmt":
                                    aWpt.Cmt = text;
									break;
							}
							break;
						case GPXposition.InCache:
							switch (elementName) {
								case "groundspeak:name":
                                    aWpt.Cache.Name = text;
									break;
								case "groundspeak:placed_by":
                                    aWpt.Cache.PlacedBy = text;
									break;
								case "groundspeak:owner":
                                    aWpt.Cache.Owner = text;
									// The attribute list still holds the owner element's
									// attributes here; a missing id gives 0.
									aWpt.Cache.OwnerID = GetAttribInt(attribs, "id", 0);
									break;
								case "groundspeak:type":
                                    aWpt.Cache.Type = text;
									break;
								case "groundspeak:container":
                                    aWpt.Cache.Container = text;
									break;
								case "groundspeak:difficulty":
				                    // Parsed with the invariant culture, so "1.5" gives 1.5 and
				                    // unparsable text becomes 0.
				                    if (!Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out dbl)) dbl = 0;
                                    aWpt.Cache.Difficulty = dbl;
									break;
								case "groundspeak:terrain":
				                    if (!Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out dbl)) dbl = 0;
                                    aWpt.Cache.Terrain = dbl;
									break;
								case "groundspeak:country":
                                    aWpt.Cache.Country = text;
									break;
								case "groundspeak:state":
                                    aWpt.Cache.State = text;
									break;
								case "groundspeak:short_description":
                                    aWpt.Cache.ShortDesc = text;
									// A description without an html flag is taken as HTML.
									aWpt.Cache.ShortDescIsHtml = GetAttribBool(attribs, "html", true);
									break;
								case "groundspeak:long_description":
                                    aWpt.Cache.LongDesc = text;
									aWpt.Cache.LongDescIsHtml = GetAttribBool(attribs, "html", true);
									break;
								case "groundspeak:encoded_hints":
                                    aWpt.Cache.Hints = text;
									break;
							}
							break;
						case GPXposition.InLog:
							switch (elementName) {
								case "groundspeak:date":
                                    aLog.LogDate = Global.GetDateFromXmlDate(text);
									break;
								case "groundspeak:type":
                                    aLog.Type = text;
									break;
								case "groundspeak:finder":
                                    aLog.Finder = text;
									aLog.FinderID = GetAttribInt(attribs, "id", 0);
									break;
								case "groundspeak:text":
                                    aLog.Text = text;
									// A log text without an encoded flag is taken as not encoded.
									aLog.TextEncoded = GetAttribBool(attribs, "encoded", false);
									break;
							}
							break;
					}
				}
				
				// Each end tag moves back out one container level. A finished log is attached to
				// the current cache before its state is left.
				if (reader.NodeType == XmlNodeType.EndElement) {
					switch (position) {
						case GPXposition.InLog:
							if (reader.Name == "groundspeak:log") {
								aWpt.Cache.Logs.Add(aLog);
								aLog = null;
								position = GPXposition.InLogs;
							}
							break;
						case GPXposition.InLogs:
							if (reader.Name == "groundspeak:logs") {
								position = GPXposition.InCache;
							}
							break;
						case GPXposition.InTB:
							// Closing the cache directly from inside the travel-bug list also
							// returns to the waypoint.
							if (reader.Name == "groundspeak:travelbugs") position = GPXposition.InCache;
							else if (reader.Name == "groundspeak:cache") position = GPXposition.InWpt;
							break;
						case GPXposition.InCache:
							if (reader.Name == "groundspeak:cache") {
								position = GPXposition.InWpt;
							}
							break;
						case GPXposition.InWpt:
							// The collected waypoint is converted and written to the lists only
							// when wpt ends; aWpt is then cleared for the next one.
							if (reader.Name == "wpt") {
								position = GPXposition.None;
								WriteEntryToList(aWpt);
								aWpt = null;
							}
							break;
					}
				}
			}    // end while    

		}

		/// <summary>
		/// Converts a parsed log into a CacheLogRec keyed by the cache's waypoint name and records
		/// its finder as a person; the same finder is added again for every log.
		/// </summary>
		private void WriteLogToList(GPXLog aLog, string Cachewaypoint)
		{
			CacheLogRec clr = new CacheLogRec(Cachewaypoint);
		   	clr.Date = aLog.LogDate;
			clr.Encoded = aLog.TextEncoded;
			clr.Logid = aLog.Id;
			clr.Logtext = aLog.Text;
			clr.SetTypeIdFromString(aLog.Type);
			clr.Userid = aLog.FinderID;
			LogList.Add(clr);
            PersonList.Add(new PersonRec(aLog.FinderID, aLog.Finder));
		}

		private void WriteEntryToList(GPXWpt aWpt)
		{
            StringBuilder sb = new StringBuilder();
            // A waypoint without cache content is stored as an additional waypoint. Its symbol
            // text selects the waypoint type, which falls back to 0 when the lookup fails.
            if (aWpt.Cache == null) {
				// sonstiger Waypoint
				AddWaypoint aw = new AddWaypoint();
				aw.Waypoint = aWpt.Name;
				aw.Comment = aWpt.Cmt;
                aw.Description = aWpt.Desc;
                aw.WaypointTypeGC = aWpt.Sym;
                if (!aw.FillFKWPTypeFromString()) {
					sb.AppendLine("Unbekannter Waypointtyp: " + aWpt.Sym);
					aw.FkWPType = 0;
				}
    			aw.Lat = aWpt.Lat;
				aw.Lon = aWpt.Lon;
				aw.Name = aWpt.Name;
				this.WaypointList.Add(aw);
			}
			else {
                // Logs einlesen
                foreach (GPXLog aLog in aWpt.Cache.Logs) {
                    // Logs are converted before the cache record, each one keyed by the cache's
                    // waypoint name.
                    WriteLogToList(aLog, aWpt.Name);
                }
				
				// Cache einlesen
                CacheRec aCache = new CacheRec(aWpt.Name, false);

                aCache.AdditionalHint = aWpt.Cache.Hints;
                aCache.Cachesize = aWpt.Cache.Container;
				// Known container text sets the size key and the matching size fields; otherwise
				// key 0 with "U" and "Unknown" is stored.
				if (aCache.FillFKSizeFromString()) {
					aCache.FillSizeFromFK();
				}
				else {
					sb.AppendLine("Unbekannte Größe: " + aCache.Cachesize);
					aCache.FKSize = 0;
					aCache.Cachesize_short = "U";
					aCache.Cachesize = "Unknown";
				}
				
                aCache.Cachetype = aWpt.Cache.Type;
                // Unknown type text is handled the same way: key 0, "?" and "n/a".
                if (aCache.FillFKTypeFromString()) {
					aCache.FillTypeFromFK();
				}
				else {
					sb.AppendLine("Unbekannter Cachetyp: " + aCache.Cachetype);
					aCache.FKType = 0;
					aCache.Cachetype_short = "?";
					aCache.Cachetype = "n/a";
				}

                aCache.Country = aWpt.Cache.Country;
                // A country or state name that its lookup does not find is cleared together with
                // its key, not kept as free text.
                if (!aCache.FillFKCountryFromString()) {
                    // Name verschwinden lassen
                    aCache.Country = "";
                    aCache.FKCountry = 0;
                }
                aCache.Datehidden = aWpt.Time;
                aCache.Difficulty = aWpt.Cache.Difficulty;
                // Source key 1 is set on every cache read here.
                aCache.FKSource = 1;
                aCache.Lat = aWpt.Lat;
                aCache.Lon = aWpt.Lon;
                aCache.LongDescription = aWpt.Cache.LongDesc;
                aCache.LongDescriptionIsHTML = aWpt.Cache.LongDescIsHtml;
                // Corrected coordinates start out equal to the file's coordinates.
                aCache.LatKorr = aCache.Lat;
                aCache.LonKorr = aCache.Lon;
                aCache.Name = aWpt.Cache.Name;
                aCache.Owner = aWpt.Cache.Owner;
                aCache.PlacedBy = aWpt.Cache.PlacedBy;
                // A cache named X and placed by Y gives "X by Y".
                aCache.NameAndOwner = aCache.Name + " by " + aCache.PlacedBy;
                aCache.ShortDescription = aWpt.Cache.ShortDesc;
                aCache.ShortDescriptionIsHTML = aWpt.Cache.ShortDescIsHtml;
                aCache.State = aWpt.Cache.State;
                if (!aCache.FillFKStateFromString()) {
                    // Bundesland verschwinden lassen
                    aCache.State = "";
                    aCache.FKState = 0;
                }
                // Archived takes priority: archived=true gives 2 even when available is true.
                // Otherwise an unavailable cache gives 1 and an available one gives 0.
                if (aWpt.Cache.Archived) aCache.Status = 2;
                else if (!aWpt.Cache.Available) aCache.Status = 1;
                else aCache.Status = 0;

                aCache.Terrain = aWpt.Cache.Terrain;
                aCache.Waypoint = aWpt.Name;
				// The owner key is set only for a positive id, but the owner is added to
				// PersonList either way, id 0 included.
				if (aWpt.Cache.OwnerID > 0) {
					aCache.FKOwner = aWpt.Cache.OwnerID;
					aCache.FillOwnerFromFK();
				}
				PersonList.Add(new PersonRec(aWpt.Cache.OwnerID, aWpt.Cache.Owner));

                CacheList.Add(aCache);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// Both buttons are disabled and the wait cursor is shown. DoEvents lets the form
			// repaint before the database writes block the UI thread.
			btnSave.Enabled = false;
			btnCancel.Enabled = false;
			Cursor = System.Windows.Forms.Cursors.WaitCursor;
			Application.DoEvents();
			int cntNeu = 0;
			int cntUeberschr = 0;
			int cntFehler = 0;
            string info = "Daten wurden geschrieben.\r\n";
			// Every collected person is written before any cache, log or waypoint.
			foreach (PersonRec p in PersonList)
				DBFunc.WritePerson(p.PersonID, p.PersonName);
			
			if (CacheList.Count > 0) {
			    foreach (CacheRec cr in CacheList) {
					// A return of 1 counts as overwritten, 0 as new, and anything else as an
					// error; results 0, 1 and -1 give "1 neu, 1 überschrieben, 1 Fehler".
					switch (cr.SaveToDatabase()) {
						case 1:
							cntUeberschr++;
							break;
						case 0:
							cntNeu++;
							break;
						default:
							cntFehler++;
							break;
					}					
				}
				info += "Caches: " + cntNeu.ToString() + " neu, " + cntUeberschr.ToString() + " überschrieben, " + cntFehler + " Fehler.\r\n";
			}
			
			if (LogList.Count > 0) {
				// The counters are reset so the log line reports only log results.
				cntNeu = 0;
				cntFehler = 0;
                foreach (CacheLogRec l in LogList) {
                    if (DBFunc.WriteLog(l))
                        cntNeu++;
                    else
                        cntFehler++;
                }
				info += "Logs: " + cntNeu.ToString() + " geschrieben, " + cntFehler.ToString() + " Fehler.\r\n";
			}
			
			if (WaypointList.Count > 0) {
				// Waypoints are staged in a fresh DBFunc.WaypointList and then written in one
				// call, whose return value is the number written.
				DBFunc.WaypointList = new List<AddWaypoint>();
                foreach (AddWaypoint aWp in WaypointList) {
					DBFunc.WriteWaypointToCache(aWp);
				}

				cntNeu = DBFunc.WriteWaypointCacheToDB(null);
				info += cntNeu.ToString() + " von " + WaypointList.Count + " Waypoints geschrieben.";
			}

			// The summary contains sections only for non-empty lists, and the form closes after
			// the message box.
			Cursor = System.Windows.Forms.Cursors.Default;
			Global.InfoWindow(info);
			Close();
		}
	}
}
