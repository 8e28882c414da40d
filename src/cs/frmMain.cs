/*
 * Main window logic: a folder tree of the output directory on the left, and on the right a list of
 * the converted cache descriptions found in the selected folder, each looked up in the cache
 * database to show a type icon, status styling, name and distance. Selecting a tree node calls
 * fillListView, which resets ActiveOutputDir and WaypointsInOutputDir. The move, delete, copy-path
 * and browser actions all build their paths from that shared ActiveOutputDir. The location combo
 * sets myPlace, and every distance cell is computed from it. Most menu handlers just open a modal
 * dialog, while archive import, quick search, drag-and-drop moves and directory maintenance are
 * done here directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SQLite;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace cs
{
	public partial class frmMain : Form, IDropFileTarget
	{
		#region members

		/// <summary>
		/// Created in Form1_Load with this form as its parent, so it is still null while the
		/// constructor runs.
		/// </summary>
		DragDropManager m_DragDropManager;
	
		/// <summary>
		/// Reference point for the distance column. While it is null, GetDistanceFromMyPlace
		/// returns an empty string and the column stays blank.
		/// </summary>
		private Coord.NamedCoord myPlace = null;

		// Der momentan in der Treeview angezeigte aktive Ausgabeordner
		private string ActiveOutputDir = "";

		// Liste aller Waypoints, die im momentan aktiven Ausgabeordner gefunden werden
		private List<string> WaypointsInOutputDir = null;

		// Attribute für ListViewColumn-Sortierung
		private ListViewColumnSorter lvwColumnSorter;

		// Schrift der nicht verfügbaren Caches in der Liste, eine für alle Einträge
		private static readonly Font StrikeoutFont = new Font(DefaultFont, FontStyle.Strikeout);

		#endregion

		/// <summary>
		/// Nur zum Debugging: eine Debug-Datei anlegen, wenn von der Kommandozeile ein passender Parameter eingegeben wird.
		/// Der Dateiname wird im Global.DEBUGFILE abgelegt, damit man überall Zeilen zum Debuggen in Logdateien ausgeben kann.
		/// </summary>
		private void ExtractCommandLineArgs()
		{
			// Every argument is scanned, so when several DEBUG= arguments are given, the last one
			// set up successfully wins; a failed setup ends the scan.
			string[] arguments = Environment.GetCommandLineArgs();
			for (int i = 0; i < arguments.Length; i++)
			{
				// The prefix test is case-insensitive through ToUpper, so "debug=x.log" matches.
				// The split on '=' must give exactly two parts, so "DEBUG=a=b.log" is ignored.
				if (arguments[i].ToUpper().StartsWith("DEBUG="))
				{
					string[] parts = arguments[i].Split('=');
					if (parts.Length == 2)
					{
						Global.DEBUGFILE = parts[1];
						// Debug-Datei löschen, da sie mit append weiter benutzt werden soll
						try
						{
							File.Delete(Global.DEBUGFILE);
						}
						catch { }
						// Erste Zeile in Debugdatei schreiben
						StreamWriter Outp = null;
						try
						{
							// The file is recreated (append false) in windows-1252 with a single
							// header line; later logging is expected to add to it.
							Outp = new StreamWriter(Global.DEBUGFILE, false, Encoding.GetEncoding("windows-1252"));
							Outp.WriteLine("*** Debug-Datei von CSnet - erzeugt " + DateTime.Now.ToShortDateString() + " ***");
							Outp.Close();
						}
						catch (Exception exc)
						{
							// On failure debugging is switched off by clearing DEBUGFILE, and the
							// return also skips any remaining arguments.
							MessageBox.Show("Fehler beim Anlegen der Debug-Datei " + Global.DEBUGFILE + ":\r\n" + exc.Message + "\r\n\r\nDebugging wird deaktiviert.");
							Global.DEBUGFILE = "";
							return;
						}
					}
				}
			}
		}

		public frmMain()
		{
			// Runs before the first Global.Log call, so DEBUGFILE is already set when logging
			// starts.
			ExtractCommandLineArgs();

			Global.Log("frmMain().1");
			InitializeComponent();
			// Mono: Schnellsuche sonst 0 Pixel breit; Enter im Menü schließt es (ItemClicked) ohne KeyPress
			tbQInfo.TextBox.MinimumSize = new Size(60, 0);
			// The handler reuses edDirName_KeyPress with a synthetic carriage return, so both ways
			// of confirming create the directory through the same code.
			mnuCreateDir.DropDown.Closed += delegate(object sender, ToolStripDropDownClosedEventArgs e)
			{
				if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
					edDirName_KeyPress(edDirName, new KeyPressEventArgs('\r'));
			};
			// Mono gibt das Untermenü nicht mit mnuTree frei; sonst stürzt der Finalizer von edDirName beim Beenden ab
			Disposed += delegate { mnuCreateDir.DropDown.Dispose(); };
			Global.Log("frmMain().2");

			// Create an instance of a ListView column sorter and assign it 
			// to the ListView control.
			lvwColumnSorter = new ListViewColumnSorter();

			Global.Log("frmMain().3");
			// Assigned once here; lvCaches_ColumnClick only changes its column and order and then
			// calls Sort.
			this.lvCaches.ListViewItemSorter = lvwColumnSorter;

			Global.Log("frmMain().4");
			FileInfo _asmInfo = new FileInfo(Assembly.GetEntryAssembly().Location);

			Global.Log("frmMain().5");
			// Falls back to the folder of the running executable when no OutputDir parameter is
			// stored; fillListView later overwrites it with the selected node's path.
			ActiveOutputDir = Params.GetString("OutputDir", _asmInfo.DirectoryName);

			Global.Log("frmMain().6");

			// Oracle-Menü nur aktivieren wenn entprechende Zugangsdaten bekannt sind
			Global.OracleUsername = Params.GetString("OracleUsername", "");
			Global.OraclePassword = Params.GetString("OraclePassword", "");
			Global.OracleTNS = Params.GetString("OracleTNS", "");
			// All three Oracle settings must be non-empty. If any is empty, the backup item and
			// its separator stay hidden, as they already are in the designer.
			if (Global.OracleUsername != "" && Global.OraclePassword != "" && Global.OracleTNS != "")
			{
				toolStripSeparatorOracle.Visible = true;
				miOracleBackup.Visible = true;
			}
			else
			{
				toolStripSeparatorOracle.Visible = false;
				miOracleBackup.Visible = false;
			}
		}
		/// <summary>
		/// Damit können Dateien (Kommandozeilenargumente und Drag&drop) als Klassenfunktion ausgeführt werden
		/// </summary>
		/// <param name="files"></param>
		public void OpenFiles(Array files)
		{
			#region Falsche Dateiformate testen

			// Errors for all files are collected into one string and shown in a single message
			// after the loop, so one bad file does not stop the others.
			string strError = "";
			for (int i = 0; i < files.Length; i++)
			{
				// Elements are turned into paths with ToString, so any array of path strings
				// works, such as OpenFileDialog.FileNames.
				string filename = files.GetValue(i).ToString();
				FileInfo fi = new FileInfo(filename);
				if (!fi.Exists)
					strError += "\r\nDatei nicht gefunden: " + filename;
				else
				{
					// The patterns are case-sensitive and tested against the bare file name.
					// "1234567.gpx" matches r1, "1234567-wpts.gpx" matches r2 and "GC1A2B.gpx"
					// matches r3, while "gc1a2b.gpx" or "1234567.GPX" fall through to the error
					// text.
					Regex r1 = new Regex(@"^[0-9]{6,9}\.gpx$");
					Regex r2 = new Regex(@"^[0-9]{6,9}-wpts\.gpx$");
					Regex r3 = new Regex(@"^GC[A-Z0-9]{1,5}\.gpx$");

					// Checked in the order r1, r2, r3. Each match opens a modal dialog, so several
					// files are processed one after the other.
					if (r1.IsMatch(fi.Name))
					{
						// GPX einlesen
						frmReadGPX2DB fm = new frmReadGPX2DB();
						fm.GpxFilename = filename;
						fm.ShowDialog();
					}
					else if (r2.IsMatch(fi.Name))
					{
						// GPX-WPT-Datei lesen 
						frmReadGPX2DB fm = new frmReadGPX2DB();
						fm.GpxWpFilename = filename;
						fm.ShowDialog();
					}
					else if (r3.IsMatch(fi.Name))
					{
						// Downloaded GPX einlesen
						frmDownloadedGpx DlgDlx = new frmDownloadedGpx(filename);
						DlgDlx.ShowDialog();
					}
					else
					{
						strError += "\r\nKann Datei '" + filename + "' nicht verarbeiten";
					}
				}
			}
			if (strError.Length > 0)
				MessageBox.Show(strError, "Fehler bei Dateiverarbeitung", MessageBoxButtons.OK, MessageBoxIcon.Error);
			#endregion
		}
		private void Form1_Load(object sender, EventArgs e)
		{
			Global.Log("frmMain.Load.1");
			// inits
			m_DragDropManager = new DragDropManager();

			Global.Log("frmMain.Load.2");
			m_DragDropManager.Parent = this;

			Global.Log("frmMain.Load.3");

			// Liste der Home-Koordinaten aus INI-Datei mit den alten Werten aktualisieren
			Global.ReadAllHomes();

			Global.Log("frmMain.Load.4");
		}
		/// <summary>
		/// Unterverzeichnisse rekursiv als Knoten unter den angegebenen Knoten einhängen
		/// </summary>
		private void CreateDirTreeviewDir(string directoryValue, TreeNode parentNode)
		{
			// Any error other than denied access is swallowed, leaving the branch built so far in
			// the tree.
			try
			{
				try
				{
					// Recurses depth-first: each subdirectory becomes a child node, and its own
					// subdirectories are then added beneath it.
					string[] subDirs = Directory.GetDirectories(directoryValue);
					if (subDirs.Length != 0)
					{
						foreach (string subDir in subDirs)
						{
							// Uses the text after the last separator as the node label, e.g.
							// "C:\out\tour1" gives "tour1". The full path goes into Tag, which
							// fillListView, MoveFiles and the directory commands read.
							string dirName = subDir.Substring(subDir.LastIndexOf(Path.DirectorySeparatorChar) + 1, subDir.Length - subDir.LastIndexOf(Path.DirectorySeparatorChar) - 1);
							TreeNode node = new TreeNode(dirName);
							node.Tag = subDir;
							node.ToolTipText = subDir;
							// Image 1 is the closed folder and image 2 the open one from
							// imageList1; the root node uses image 0.
							node.ImageIndex = 1;
							node.SelectedImageIndex = 2;
							parentNode.Nodes.Add(node);
							CreateDirTreeviewDir(subDir, node);
						}
					}
				}
				catch (UnauthorizedAccessException)
				{
					// This placeholder node has no Tag, so fillListView and the remove commands
					// ignore it when it is selected.
					parentNode.Nodes.Add("Zugriff verweigert");
				}
			}
			catch { }
		}
		/// <summary>
		/// Treeview mit dem Ausgabeverzeichnis und allen Unterverzeichnissen neu aufbauen
		/// </summary>
		private void FillOutputTree()
		{
			Global.Log("FillOutputTree.1");
			FileInfo _asmInfo = new FileInfo(Assembly.GetEntryAssembly().Location);

			Global.Log("FillOutputTree.2");
			// Reads the OutputDir parameter again rather than ActiveOutputDir, so the root always
			// shows the configured folder even after a subfolder was selected.
			string outputDir = Params.GetString("OutputDir", _asmInfo.DirectoryName);

			Global.Log("FillOutputTree.3");
			// Clearing discards every node object, so callers reset tvDir.SelectedNode to Nodes[0]
			// afterwards.
			tvDir.Nodes.Clear();
			TreeNode rootNode = new TreeNode("Ausgabeverzeichnis", 0, 0);
			rootNode.Tag = outputDir;
			rootNode.ToolTipText = outputDir;
			tvDir.Nodes.Add(rootNode);

			Global.Log("FillOutputTree.4");
			CreateDirTreeviewDir(outputDir, tvDir.Nodes[0]);

			Global.Log("FillOutputTree.5");
			tvDir.ExpandAll();
		}
		private void frmMain_Shown(object sender, EventArgs e)
		{

			Global.Log("frmMain.Shown.1");
			// Startkoordinaten aus INI-Eintrag lesen
			cbStandort.Items.Clear();
			// Index 0 is always the manual entry, so combo index i (for i > 0) corresponds to
			// Global.ALL_HOMES[i - 1].
			cbStandort.Items.Add("Manuelle Eing.");

			Global.Log("frmMain.Shown.2");
			// Any exception in these startup steps shows one message and skips the remaining
			// steps, including filling the tree and list.
			try
			{
			foreach (Coord.NamedCoord item in Global.ALL_HOMES)
				cbStandort.Items.Add(item.Name);
			// Setting SelectedIndex raises cbStandort_SelectedIndexChanged. With at least one
			// stored home, the first home becomes myPlace; with none, index 0 opens the coordinate
			// editor right at startup.
			if (cbStandort.Items.Count >= 2)
				cbStandort.SelectedIndex = 1;
			else if (cbStandort.Items.Count == 1)
				cbStandort.SelectedIndex = 0;

			Global.Log("frmMain.Shown.3");
			// Treeview füllen
			FillOutputTree();

			Global.Log("frmMain.Shown.4");
			// Selecting the root raises AfterSelect, which fills the list. This happens after the
			// location choice, so the distances can already use myPlace.
			tvDir.SelectedNode = tvDir.Nodes[0];

			Global.Log("frmMain.Shown.5");
			// Momentan in der Datenbank vorhandene Waypointlisten als Insert-Optionen im quickextrakt einsetzen
			mnuCL_cbWPLists.Items.Clear();
			mnuCL_cbWPLists2.Items.Clear();

			Global.Log("frmMain.Shown.6");
			// Both combo boxes receive the same NameIdRecord objects, used by the mark-from-list
			// and add-to-list context commands.
			foreach (NameIdRecord ni in DBFunc.ReadListNames())
			{
				mnuCL_cbWPLists.Items.Add(ni);
				mnuCL_cbWPLists2.Items.Add(ni);
			}

			Global.Log("frmMain.Shown.7");
			toolStripStatusLabel1.Text = "Datenbank: " + Global.DBPATH;
			}
			catch (Exception exc)
			{
				Global.ErrorMessage(exc.Message);
			}

		}

		private string GetDistanceFromMyPlace(Double lat, Double lon)
		{
			if (myPlace == null)
				return "";

			// Formats with one decimal place ("F1"), e.g. 12.345 becomes "12.3" (with a decimal
			// comma under a German culture), and the result goes into the km column.
			return Coord.Distance(lat, lon, myPlace.Lat,myPlace.Lon).ToString("F1");
		}
		private void fillListView()
		{
			TreeNode SelectedNode = tvDir.SelectedNode;
			if (SelectedNode == null)
				return;
			if (SelectedNode.Tag == null)
				return;
			// The root folder cannot be removed, so both remove commands are disabled while it is
			// selected.
			if (SelectedNode == tvDir.Nodes[0])
			{
				mnuRemoveDir.Enabled = false;
				mnuRemoveDirRecursive.Enabled = false;
			}
			else
			{
				mnuRemoveDir.Enabled = true;
				mnuRemoveDirRecursive.Enabled = true;
			}

			// From here on, ActiveOutputDir is the folder that the move, delete, copy-path and
			// browser actions work on.
			ActiveOutputDir = SelectedNode.Tag as string;

			DirectoryInfo dirinfo = new DirectoryInfo(ActiveOutputDir);
			string wp;
			string[] arr;
			string errwaypoints = "";
			CacheRec cr = null;
			ListViewItem lvi = null;
			lvCaches.Items.Clear();
			int cachetype;
			int validCounter = 0;

			// Rebuilt on every call, and only waypoints found in the database are added.
			// mnuExport_Click hands this list to the export dialog.
			WaypointsInOutputDir = new List<string>();

			foreach (FileInfo fi in dirinfo.GetFiles("*_converted.html"))
			{
				// The waypoint is the part of the file name before the first underscore, e.g.
				// "GC12345_converted.html" gives "GC12345".
				arr = fi.Name.Split('_');
				wp = arr[0];
				cr = new CacheRec(wp,false);
				if (cr.LoadedFromDatabase)
				{
					WaypointsInOutputDir.Add(wp);
					validCounter++;
					cachetype = cr.FKType;
					// A type-3 cache with corrected coordinates uses image 18, the last entry of
					// imgListCTypes. Any index outside the image list falls back to image 0.
					if (cr.FKType == 3 && cr.CoordsCorrected)
						cachetype = 18;
					if (cachetype < 0 || cachetype >= imgListCTypes.Images.Count)
						cachetype = 0;
					lvi = new ListViewItem(wp, cachetype);
					// Any non-zero status is drawn struck through. Status 2 also turns red and 3
					// violet, while 1 keeps the default colour.
					if (cr.Status > 0)
					{
						lvi.Font = StrikeoutFont;
						if (cr.Status == 2)
							lvi.ForeColor = Color.Red;
						else if (cr.Status == 3)
							lvi.ForeColor = Color.Violet;
					}
					// Files written within ColorAge days are highlighted. The default of 0.04 days
					// is 0.04 × 24 × 60 = 57.6 minutes.
					if (fi.LastWriteTime.AddDays(Params.GetDouble("ColorAge", 0.04)) > DateTime.Now)
						lvi.BackColor = Global.HighlightColor;
					lvi.SubItems.Add(cr.Name);
					lvi.SubItems.Add(GetDistanceFromMyPlace(cr.Lat, cr.Lon));
					lvCaches.Items.Add(lvi);
				}
				else
					errwaypoints += "\r\n" + fi.Name;
			}

			// Only database-backed entries are counted, so the headline can show fewer than the
			// number of matching files.
			if (validCounter == 1)
				lblListViewHeadline.Text = "1 konvertierte Cachebeschreibung im gewählten Verzeichnis";
			else
				lblListViewHeadline.Text = validCounter.ToString() + " konvertierte Cachebeschreibungen im gewählten Verzeichnis";
			// Files whose waypoint was not found are listed together in one info window rather
			// than one window per file.
			if (errwaypoints != "")
				Global.InfoWindow("Folgende Caches im gewählten Ausgabeverzeichnis konnten\r\nnicht in der Datenbank gefunden werden:" + errwaypoints);
		}
		private void tvDir_AfterSelect(object sender, TreeViewEventArgs e)
		{
			fillListView();
		}
		private void cbStandort_SelectedIndexChanged(object sender, EventArgs e)
		{
			lblStoKoords.Text = "";
			// An index above 0 copies the stored home into a new NamedCoord. Index 0 opens the
			// editor preset to 50/11, and cancelling it keeps the previous myPlace.
			if (cbStandort.SelectedIndex > 0)
			{
				Coord.NamedCoord c = Global.ALL_HOMES[cbStandort.SelectedIndex-1];
				myPlace = new Coord.NamedCoord(c.Lat, c.Lon, c.Name);
			}
			else
			{
				Coord.NamedCoord initC = new Coord.NamedCoord(50d, 11d);
				frmCoordEditor frmC = new frmCoordEditor();
				frmC.Coords = initC;
				if (frmC.ShowDialog() == DialogResult.OK)
				{
					myPlace = new Coord.NamedCoord(frmC.Coords.Lat, frmC.Coords.Lon, "Manuelle Eing.");
				}
			}
			// Alle Entfernungswerte in aktuellem Waypoint-Grid neu berechnen
			RecalculateDistancesInGrid();

			// If nothing was ever chosen, for instance the first manual entry was cancelled,
			// myPlace stays null and the label stays empty.
			if (myPlace != null)
				lblStoKoords.Text = "= " + Coord.CoordString(myPlace.Lat, myPlace.Lon);
		}

		private void RecalculateDistancesInGrid()
		{
			CacheRec cr = null;
			for (int i = 0; i < lvCaches.Items.Count; i++)
			{
				ListViewItem lvi = lvCaches.Items[i];
				// Each row's cache record is reloaded by its waypoint text to get the coordinates,
				// because list items hold only display strings. Rows not found in the database
				// keep their old distance.
				cr = new CacheRec(lvi.Text, false);
				if (cr.LoadedFromDatabase)
				{
					if (lvi.SubItems.Count >= 3)
						lvi.SubItems[2].Text = GetDistanceFromMyPlace(cr.Lat, cr.Lon);
				}
			}
			// Re-sorts because the active sort column may be the distance column whose texts just
			// changed.
			lvCaches.Sort();
		}
		private void lvCaches_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Wurde dieselbe Spalte erneut angeklickt, wird die Sortierrichtung umgekehrt
			if (e.Column == lvwColumnSorter.SortColumn)
			{
				if (lvwColumnSorter.Order == SortOrder.Ascending)
					lvwColumnSorter.Order = SortOrder.Descending;
				else
					lvwColumnSorter.Order = SortOrder.Ascending;
			}
			else
			{
				// A newly clicked column always starts in ascending order.
				lvwColumnSorter.SortColumn = e.Column;
				lvwColumnSorter.Order = SortOrder.Ascending;
			}
			// Sortier-Vorgang ausführen
			lvCaches.Sort();
		}

		private void lvCaches_DoubleClick(object sender, EventArgs e)
		{
			if (lvCaches.SelectedItems.Count == 0)
				return;
			// Spaces are encoded as %20 in the path handed to the display dialog;
			// mnuCL_CopyPath_Click builds the same path without that encoding.
			string path2desc = ActiveOutputDir.Replace(" ", "%20") + Path.DirectorySeparatorChar + lvCaches.SelectedItems[0].Text + "_converted.html";

			CacheRec cr = new CacheRec(lvCaches.SelectedItems[0].Text, true);
			frmCacheDisplay f = new frmCacheDisplay(cr);
			f.PathToDescription = path2desc;
			// Positionsberechnung für den angewählten Standort
			f.HomeCoords = myPlace;
			if (f.ShowDialog() == DialogResult.OK)
			{
				// Only the first selected row is restyled, and only when the dialog returns OK and
				// reports changes. The name and distance columns are left as they are.
				if (f.DataChanged)
				{
					ListViewItem lvi = lvCaches.SelectedItems[0];
					cr = f.Cache;
					// Status 0 restores a regular font and black text. Any other status is struck
					// through with the same colours as in fillListView, where status 1 stays
					// black.
					if (cr.Status == 0)
					{
						lvi.Font = new Font(DefaultFont, FontStyle.Regular);
						lvi.ForeColor = Color.Black;
					}
					else
					{
						lvi.Font = StrikeoutFont;
						switch (cr.Status)
						{
							case 1: lvi.ForeColor = Color.Black; break;
							case 2: lvi.ForeColor = Color.Red; break;
							case 3: lvi.ForeColor = Color.Violet; break;
							default: break;
						}
					}
				}
			}
		}
		private void btnQuickinfo_Click(object sender, EventArgs e)
		{
			// The trimmed text is written back, so the empty check and both searches use the same
			// value.
			tbQInfo.Text = tbQInfo.Text.Trim();
			if (tbQInfo.Text == "")
				return;
			// Nothing happens if the database cannot be opened.
			if (!Global.OpenDB())
				return;

			Cursor = Cursors.WaitCursor;
			frmCacheDisplay f;
			// The text is first tried as an exact waypoint; the name search runs only if that
			// lookup fails.
			CacheRec cr = new CacheRec(tbQInfo.Text.Trim(),true);
			if (cr.LoadedFromDatabase)
			{
				Cursor = Cursors.Default;
				f = new frmCacheDisplay(cr);
				// Positionsberechnung für den angewählten Standort
				f.HomeCoords = myPlace;
				f.ShowDialog();
			}
			else
			{
				// ggfls. Waypointliste aufmachen mit ==> alle Waypoints die 'Quickinfo' enthalten
				frmWPPreview wppreview = new frmWPPreview();
				wppreview.Text = "Bitte einen Cache wählen";
				string wpt = "";
				string s = "";
				int cacheFoundInList = 0;
				cr = null;
				// Substring search in NameAndOwner with "%" on both sides, so input "Mühle"
				// matches any name containing it. The text is bound as the :n parameter instead of
				// being concatenated into the SQL.
				SQLiteCommand q = new SQLiteCommand("SELECT Waypoint, NameAndOwner FROM Caches WHERE NameAndOwner LIKE :n", Global.DBCONN);
				q.Parameters.AddWithValue("n", "%" + tbQInfo.Text + "%");
				SQLiteDataReader r = null;
				try
				{
					r = q.ExecuteReader();
					// At most 100 rows are read. With exactly one row, wpt already holds its
					// waypoint and that cache opens directly. With no rows, wpt stays "" and the
					// not-found message follows.
					while (r.Read() && cacheFoundInList < 100)
					{
						cacheFoundInList++;
						wpt = r.GetString(0);
						s = r.GetString(1);
						wppreview.AddItem(s + " (" + wpt + ")");
					}
					//ergebnis in waypointpreview 
					if (cacheFoundInList > 1)
					{
						// With several rows the user picks one cache; cancelling or checking
						// nothing clears wpt.
						wppreview.MultiSelect = false;
						if (wppreview.ShowDialog() == DialogResult.OK && wppreview.CheckedWP.Count > 0)
							wpt = wppreview.CheckedWP[0];
						else
							wpt = "";
					}
					// 0 Einträge: nix machen
					// 1 Eintrag:Cache aus GrundWaypoint aufmachen
					// mehrere Einträge:Liste aufmachen,danach aufmachen
				}
				catch (Exception exc)
				{
					Global.ErrorMessage("Fehler bei der Suche nach '" + tbQInfo.Text + "':\r\n" + exc.Message);
					// On a query error the method returns before clearing tbQInfo, so the search
					// text stays in the field. The finally block still restores the cursor and
					// closes the reader.
					return;
				}
				finally
				{
					Cursor = Cursors.Default;
					if(r!=null)r.Close();
				}
				if (wpt != "")
				{
					cr = new CacheRec(wpt, true);
					if(cr.LoadedFromDatabase)
					{
						f = new frmCacheDisplay(cr);
						// Positionsberechnung für den angewählten Standort
						f.HomeCoords = myPlace;
						f.ShowDialog();
					}
					else
						cr = null;
				}
				// cr is null here when no waypoint was chosen or the chosen one failed to load.
				if (cr == null)
					Global.InfoWindow("Kein Cache mit '" + tbQInfo.Text + "' in Waypoint oder Namen gefunden.");
			}
			// The field is cleared after every search that passed the empty-text and database
			// checks, except on the error return above.
			tbQInfo.Text = "";
		}
		private void tbQInfo_KeyPress(object sender, KeyPressEventArgs e)
		{
			char c = e.KeyChar;
			// Pressing Enter in the search field runs the same search as the button. Passing null
			// as EventArgs works because btnQuickinfo_Click never reads it.
			if (c == '\r')
				btnQuickinfo_Click(sender, null);
		}
		#region Menüfunktionen ausführen (enge Datei-Angelegenheit)
		#region Fileoperationen in Kleinteile auftrennen

		private void MoveFiles(string sourceDir, string destDir, string[] WPList)
		{
			// auf den ersten Blick wenig sinnvolle Operation
			if (sourceDir == destDir)
			{
				Global.InfoWindow("Die Caches sind schon im gewählten Zielverzeichnis.");
				return;
			}

			// The file list is built before separators are appended. It holds every file belonging
			// to each waypoint (description, map, images), not only the converted HTML.
			var dirContent = GetFileListFromWaypointList(WPList, sourceDir);

			// Backslash dranbaceln
			sourceDir += Path.DirectorySeparatorChar;
			destDir += Path.DirectorySeparatorChar;
			
			toolStripProgressBar1.Visible = true;
			toolStripProgressBar1.Minimum = 0;
			// The bar's range is the number of files to move.
			toolStripProgressBar1.Maximum = dirContent.Count;
			toolStripProgressBar1.Value = 0;
			foreach (string filename in dirContent)
			{
				#region Datei verschieben
				bool doCopy = true;
				try
				{
					// For each file that already exists at the target: Cancel stops the whole
					// loop, No skips that file, and Yes deletes the target first and then moves. A
					// failing delete also stops the loop.
					if (File.Exists(destDir + filename))
					{
						DialogResult DRes = MessageBox.Show("Die Datei '" + filename + "' existiert bereits im Zielverzeichnis '" + destDir + "'.\r\n\r\nSoll die Datei überschrieben werden?\r\n\r\n('Abbrechen' beendet den gesamten Verschiebevorgang)", "Datei existiert bereits", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
						if (DRes == DialogResult.Cancel)
						{
							break;
						}
						else if (DRes == DialogResult.No)
							doCopy = false;
						else
						{
							try
							{
								File.Delete(destDir + filename);
								doCopy = true;
							}
							catch (Exception exc)
							{
								Global.ErrorMessage("Fehler beim Löschen der Datei " + destDir + filename + ":\r\n" + exc.Message + "\r\n\r\nVerschiebevorgang abgebrochen.");
								break;
							}
						}
					}

					if (doCopy)
					{
						File.Move(sourceDir + filename, destDir + filename);
						toolStripProgressBar1.PerformStep();
					}
				}
				catch (Exception exc)
				{
					// Any exception during a move aborts the remaining files; files already moved
					// stay in the target folder.
					Global.ErrorMessage("Fehler beim Kopieren der Datei " + filename + ":\r\n" + exc.Message + "\r\n\r\nVerschiebevorgang abgebrochen.");
					break;
				}
	#endregion
			}
			toolStripProgressBar1.Visible = false;
			// The list is always rebuilt afterwards, even after a cancel, so it shows what is
			// actually left in the source folder.
			fillListView();

		}
		// Eine Datei aus GetFiles(wp + "*.*") gehört zum Cache wp, wenn sie WP.* oder WP_* heißt,
		// nicht zu einem Cache, dessen Waypoint nur mit wp beginnt
		private static bool IsFileOfWaypoint(string fileName, string wp)
		{
			// The length is checked first so the index never runs past the name. For wp "GC123",
			// "GC123_converted.html" and "GC123.jpg" belong to it, but "GC1234_converted.html"
			// does not, because the character at index 5 is '4'.
			return fileName.Length == wp.Length || fileName[wp.Length] == '.' || fileName[wp.Length] == '_';
		}
		private List<string> GetFileListFromWaypointList(string[] WPList, string sourceDir)
		{
			try
			{
				List<string> retlist = new List<string>();
				DirectoryInfo di = new DirectoryInfo(sourceDir);
				FileInfo[] fis;
				foreach (string wp in WPList)
				{
					// The pattern wp + "*.*" only narrows the candidates to names starting with
					// the waypoint. IsFileOfWaypoint then drops the files of longer waypoints.
					fis = di.GetFiles(wp + "*.*", SearchOption.TopDirectoryOnly);
					foreach (FileInfo fi in fis)
					{
						if (!IsFileOfWaypoint(fi.Name, wp))
							continue;
						retlist.Add(fi.Name);
					}
				}
				return retlist;
			}
			catch (Exception exc)
			{
					// On any error the caller gets an empty list, so MoveFiles moves nothing but
					// still refreshes the list.
					Global.ErrorMessage("Fehler beim Ermitteln der Dateiliste: " + exc.Message);
					return new List<string>();
			}
		}
		#endregion
		#region Dateimenü
		/// <summary>
		/// This and most of the following menu handlers only open their dialog modally and do
		/// nothing with its result.
		/// </summary>
		private void mnuDateiGrundeinstellungen_Click(object sender, EventArgs e)
		{
			frmOptions f = new frmOptions();
			f.ShowDialog();
		}
		private void mnuDateiBeenden_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		private void mnuDateiBuddyliste_Click(object sender, EventArgs e)
		{
			frmBuddy f = new frmBuddy();
			f.ShowDialog();
		}
		private void mnuDateiLoadFinds_Click(object sender, EventArgs e)
		{
			frmLoadFinds f = new frmLoadFinds();
			f.ShowDialog();
		}
		private void mnuGPXImport_Click(object sender, System.EventArgs e)
		{
			// eine oder mehrere GPX- oder XML-Dateiennamen wählen
			DialogResult Result = openGPXFileDlg.ShowDialog();
			if (Result != DialogResult.OK)
				return;
			// The dialog allows multiple selection. All chosen names go through OpenFiles, which
			// dispatches each one by its file-name pattern.
			OpenFiles(openGPXFileDlg.FileNames);
		}
		#endregion
		#region Datenbankmenü
		private void mnuReadInetDB_Click(object sender, EventArgs e)
		{
			frmLoadInetDB f = new frmLoadInetDB();
			f.ShowDialog();
		}

		/// <summary>
		/// Exportdialog öffnen
		/// </summary>
		private void mnuExport_Click(object sender, EventArgs e)
		{
			// WaypointsInOutputDir is null until fillListView has run once; after that it holds
			// the database-backed waypoints of the currently selected folder.
			frmExport daten = new frmExport(WaypointsInOutputDir);
			daten.ShowDialog();
		}

		private void mnuArchiveDB_Click(object sender, EventArgs e)
		{
			// Archiv-DB herunterladen und die darin enthaltenen Caches auf 'archived' setzen in datenbank

			string temp_archfilename = Path.Combine(Global.GetTempDir(), "archived.wp");
			string archiveUrl = Params.GetString("ArchiveDbURL", "http://archive-host.example/cslist.php");
			// Only values starting with "http" (case-insensitive) are accepted, which also covers
			// https.
			if (!archiveUrl.ToLower().StartsWith("http"))
			{
				Global.ErrorMessage("Falsche oder fehlende URL für die Archiv-Datenbank\r\n" + archiveUrl);
				return;
			}
			frmLoadInet f = new frmLoadInet(archiveUrl, temp_archfilename, true);
			f.ShowDialog();
			// LoadResult 2 is the only value that continues. Every other code gets its own
			// message, and the downloaded file is left unprocessed.
			if (f.LoadResult != 2)
			{
				string emsg;
				switch (f.LoadResult)
				{
					case 0:  emsg = "Laden wurde nicht durchgeführt"; break;
					case 1: emsg = "Ladevorgang läuft noch"; break;
					case 3: emsg = "Abbruch des Ladevorgangs durch Benutzer"; break;
					case 4: emsg = "Fehler beim Laden aufgetreten:\r\n" + f.LoadError; break;
					case 5: emsg = "Userabbruch und Fehler beim Laden aufgetreten:\r\n" + f.LoadError; break;
					default: emsg = "Anderer, nicht näher definierbarer Fehler"; break;
				}
				Global.ErrorMessage(emsg + "\r\n\r\nDie Datei " + temp_archfilename + " wird nicht verarbeitet.");
				return;
			}
			StreamReader I = null;
			List<string> arcList = new List<string>();
			string arcToken;
			try
			{
				// Each line of the downloaded file is read as one record, decoded as windows-1252.
				I = new StreamReader(temp_archfilename, System.Text.Encoding.GetEncoding("windows-1252"));
				while ((arcToken = I.ReadLine()) != null)
					arcList.Add(arcToken);
			}
			catch (Exception exc)
			{
				MessageBox.Show("Fehler beim Öffnen der Datei '" + temp_archfilename + "': " + exc.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				if (I != null)
					I.Close();
			}

			// The wait dialog is non-modal, so DoEvents is called to let it paint before the long
			// update starts.
			frmWait DlgW = new frmWait("Cachetabelle wird upgedated", true);
			DlgW.MaxProgress = arcList.Count;
			DlgW.Show();
			Application.DoEvents();

			// Erst mal alle vorher gesetzen Not-Available-WPs wieder auf available setzen (wurden sonst nie gelöscht)
			DBFunc.DMLCommand("UPDATE Caches SET Status=0 WHERE Waypoint LIKE 'GC%' AND Status=1");

			// Caches 'auf Archiv' setzen
			SQLiteTransaction dbTransaction = null;
			// One parameterized UPDATE is reused for every line; only the values of :s and :w
			// change. The updates fall between the BeginTransaction below and the Commit after the
			// loop.
			SQLiteCommand q = new SQLiteCommand("UPDATE Caches SET Status=:s WHERE Waypoint=:w", Global.DBCONN);
			dbTransaction = Global.DBCONN.BeginTransaction();
			q.Parameters.Add("s" , DbType.Int32);
			q.Parameters.Add("w" , DbType.String);
			int cntArchived = 0;
			int cntChanged = 0;
			int cntInArchive = 0;
			int cntNotAvailable = 0;
			for (int i = 0; i < arcList.Count; i++)
			{
				// Progress and DoEvents run only every 50 lines, keeping the window responsive
				// without slowing the loop; 1000 lines give 20 updates.
				if (i % 50 == 0)
				{
					DlgW.Progress = i;
					Application.DoEvents();
				}
				// A line must have exactly two ';'-separated fields. "A;GC12345" sets that
				// waypoint to status 2 and "D;GC12345" to status 1; all other lines are skipped.
				string[] waypointRec = arcList[i].Split(';');
				if (waypointRec.Length == 2)
				{
					q.Parameters[1].Value = waypointRec[1];
					// Archiviert
					if (waypointRec[0] == "A")
					{
						q.Parameters[0].Value = 2;
						cntInArchive++;
						// ExecuteNonQuery returns the number of affected rows, so cntArchived and
						// cntChanged count caches actually in the database. cntInArchive and
						// cntNotAvailable count lines in the file.
						cntArchived += q.ExecuteNonQuery();
					}
					// Temporär nicht verfügbar
					else if (waypointRec[0] == "D")
					{
						q.Parameters[0].Value = 1;
						cntNotAvailable++;
						cntChanged += q.ExecuteNonQuery();
					}
				}

			}
			dbTransaction.Commit();
			DlgW.Close();
			// The list is refreshed so the new status styling shows up right away.
			fillListView();
			Global.InfoWindow(
				"Die Archiv-Datenbank enthielt " + cntNotAvailable + " temporär nicht verfügbare und " +
				cntInArchive + " archivierte Caches.\r\n\r\n" + "In der Cachedatenbank wurden " + cntChanged +
				" Caches als nicht verfügbar und " + cntArchived + " als archiviert markiert.");

		}
		private void mnuEditDatensatz_Click(object sender, EventArgs e)
		{
			// Editor für Testzwecke
			frmEditor f = new frmEditor("GC1K47E");
			f.ShowDialog();
		}

		private void miDMLCommand_Click(object sender, EventArgs e)
		{
			frmSQL f = new frmSQL();
			f.ShowDialog();
		}
		private void datenbankBereinigenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmDBReorg f = new frmDBReorg();
			f.ShowDialog();

		}
		private void miOracleBackup_Click(object sender, EventArgs e)
		{
			frmOraBkup f = new frmOraBkup();
			f.ShowDialog();
		}
		#endregion
		#region Waypointmenü
		private void mnuArbeitsFundUndIgnoreliste_Click(object sender, EventArgs e)
		{
			frmWPCol daten = new frmWPCol();
			daten.ShowDialog();
		}
		private void mnuLoadDescriptions_Click(object sender, EventArgs e)
		{
			frmLoadDescr daten = new frmLoadDescr();
			daten.ShowDialog();
		}
		private void mnuGuidFromWP_Click(object sender, EventArgs e)
		{
			frmGetPDFDescr daten = new frmGetPDFDescr();
			daten.ShowDialog();
		}
		#endregion
		#region Ausgabermenu
		private void mmuCreateDescriptions_Click(object sender, EventArgs e)
		{
			frmCreateDescr daten = new frmCreateDescr();
			if (daten.ShowDialog() == DialogResult.OK)
			{
				// fillListView is also called directly, because selecting the root while it is
				// already selected raises no AfterSelect.
				tvDir.SelectedNode = tvDir.Nodes[0];
				fillListView();
			}
		}
		private void mmuCreateIndexFile_Click(object sender, EventArgs e)
		{
			// Browsing starts at Global.GetOutputDir(), and the index dialog receives the chosen
			// folder.
			folderBrowserDialog1.SelectedPath = Global.GetOutputDir();
			folderBrowserDialog1.Description = "Bitte gewünschtes Ausgabeverzeichnis wählen, von dem eine Indexdatei erstellt werden soll.";

			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				frmIndex f = new frmIndex(folderBrowserDialog1.SelectedPath);
				f.ShowDialog();
			}
		}
		#endregion
		#region Tools
		private void mmuGMKoords_Click(object sender, EventArgs e)
		{
			frmGMKoords daten = new frmGMKoords();
			daten.ShowDialog();
		}
		private void mnuSunriseSunset_Click(object sender, EventArgs e)
		{
			frmSunrise daten = new frmSunrise();
			daten.ShowDialog();
		}
		private void mnuWaypointProjection_Click(object sender, EventArgs e)
		{
			frmWPCalc daten = new frmWPCalc();
			daten.ShowDialog();
		}
		private void miROT13_Click(object sender, EventArgs e)
		{
			frmROT13 daten = new frmROT13();
			daten.ShowDialog();
		}
		private void mnuCalcUTM_Click(object sender, EventArgs e)
		{
			frmUTM daten = new frmUTM();
			daten.ShowDialog();
		}


		#endregion
		#region Infomenü
		private void mmuAbout_Click(object sender, EventArgs e)
		{
			using (frmAbout daten = new frmAbout())
			{
				daten.ShowDialog();
			}
		}
		#endregion
		#region Mobile-DB-Menü
		private void mmuCreateMobileDB_Click(object sender, EventArgs e)
		{
			frmMobileDB daten = new frmMobileDB();
			daten.ShowDialog();
		}
		#endregion
		#region Treestuff
		private void lvCaches_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Alle markierten Einträge in ein Array fassen
			System.Collections.Generic.List<string> cacheList = new List<string>((sender as ListView).SelectedItems.Count);

			// Collects the waypoint texts of all selected rows into a string[], the type
			// tvDir_DragDrop checks for.
			foreach (ListViewItem lvi in (sender as ListView).SelectedItems)
				cacheList.Add(lvi.Text);
			string[] carr = cacheList.ToArray();
			(sender as ListView).DoDragDrop(carr, DragDropEffects.Move);
		}
		private void tvDir_DragDrop(object sender, DragEventArgs e)
		{
			// Only string arrays, as produced by lvCaches_ItemDrag, are handled. The drop target
			// is found by converting the screen coordinates to tree coordinates.
			if (e.Data.GetDataPresent(typeof(System.String[])))
			{
				// Auf welchen Knoten wurde gedropt?
				Point pt = (sender as TreeView).PointToClient(new Point(e.X, e.Y));
				TreeNode oNode = (sender as TreeView).GetNodeAt(pt);
				String[] sarr = (String[])e.Data.GetData(typeof(System.String[]));

				// Files move from the folder currently listed to the folder in the dropped node's
				// Tag.
				if (oNode != null)
					MoveFiles(ActiveOutputDir, oNode.Tag as string, sarr);
			}
			// Highlighting is cleared after every drop, whether it was handled or not.
			tvDir_DragLeave(null, EventArgs.Empty);
		}

		private void tvDir_DragEnter(object sender, DragEventArgs e)
		{
			// Always offers Move, whatever is dragged; DragDrop filters by data type.
			e.Effect = DragDropEffects.Move;
		}
		/// <summary>
		/// The node currently highlighted during a drag, so DragOver can restore it when the
		/// pointer reaches another node.
		/// </summary>
		TreeNode hoverNode = null;
		private void tvDir_DragOver(object sender, DragEventArgs e)
		{
			Point pt = tvDir.PointToClient(new Point(e.X, e.Y));
			TreeNode oNode = tvDir.GetNodeAt(pt);
			if (oNode != null)
			{
				// Repaints only when the node under the pointer changes, and the previous node
				// goes back to white and black. Over empty space the last highlight stays until
				// DragLeave.
				if (hoverNode == null)
				{
					oNode.BackColor = Color.LightBlue;
					oNode.ForeColor = Color.White;
					hoverNode = oNode;
				}
				else if (hoverNode != oNode)
				{
					hoverNode.BackColor = Color.White;
					hoverNode.ForeColor = Color.Black;
					oNode.BackColor = Color.LightBlue;
					oNode.ForeColor = Color.White;
					hoverNode = oNode;
				}
			}
		}
		private void tvDir_DragLeave(object sender, EventArgs e)
		{
			// Resets the whole tree, not only hoverNode, so no stray highlight survives.
			ClearNodeColors(tvDir.Nodes);
			hoverNode = null;
		}
		/// <summary>
		/// setzt alle Knoten des angegebenen Baums zurück auf Standardfarben
		/// </summary>
		/// <param name="Root"></param>
		private void ClearNodeColors(TreeNodeCollection Root)
		{
			foreach (TreeNode nd in Root)
			{
				nd.BackColor = Color.White;
				nd.ForeColor = Color.Black;
				if (nd.Nodes.Count > 0)
					ClearNodeColors(nd.Nodes);
			}
		}
		#region Kontextmenü der Datei- und Verzeichnisliste
		/// <summary>
		/// Markiert alle im Ausgabe-Verzeichnis vorhandenen Dateien, die in der Waypointliste vorkommen
		/// </summary>
		/// <param name="WPList"></param>
		private void MarkCachesInWaypointlist(List<string> WPList)
		{
			// Sets the selection to exactly the listed waypoints, so rows not in the list are
			// deselected.
			foreach (ListViewItem lvi in lvCaches.Items)
				lvi.Selected = WPList.Contains(lvi.Text);
		}
		private void edDirName_KeyPress(object sender, KeyPressEventArgs e)
		{
			// ein Verzeichnis anlegen, wobei der Benutzer den Verzeichnisnamen in edDirName eingibt
			if (e.KeyChar == '\r')
			{
				// Eingabe holen
				string newdir = edDirName.Text;
				// The text box is reset to its default and the menu is closed before anything
				// else, so both happen even when creating the folder fails.
				edDirName.Text = "Neues_Verzeichnis";
				mnuTree.Close();
				// Unterverzeichnis hinzufügen
				TreeNode theNode = tvDir.SelectedNode;
				if (theNode == null)
					return;
				if (theNode.Tag == null)
					return;
				// The new folder goes under the selected node, which tvDir_MouseClick has set to
				// the right-clicked node.
				ActiveOutputDir = theNode.Tag as string;
				try
				{
					Directory.CreateDirectory(Path.Combine(ActiveOutputDir, newdir));
					FillOutputTree();
				}
				catch (Exception exc)
				{
					Global.ErrorMessage("Fehler beim Anlegen des neuen Verzeichnisses:\r\n\r\n" + exc.Message);
				}
				// FillOutputTree replaced all nodes, so the root is selected again, which
				// refreshes the list through AfterSelect.
				tvDir.SelectedNode = tvDir.Nodes[0];
			}
		}
		private void tvDir_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				//  Bei Rechtsklick automatisch den angeklickten Eintrag selektieren, da sonst das alte Kontextmenü oder 
				// ein Kontextmenü für leere Einträge gefunden wird (stimmt bezüglich Auswahl nicht mit Logik überein)
				Point p = new Point(e.X, e.Y);
				TreeNode tn = tvDir.GetNodeAt(p);
				// Changing the selection raises AfterSelect, so the list also switches to the
				// right-clicked folder.
				if (tn != null)
					tvDir.SelectedNode = tn;
			}
		}
		private void mnuRemoveDir_Click(object sender, EventArgs e)
		{
			#region Verzeichnis löschen
			if (tvDir.SelectedNode == null)
				return;
			if (tvDir.SelectedNode.Tag == null)
				return;
			// Besides the menu item being disabled for the root in fillListView, the root is
			// refused here with a message.
			if (tvDir.SelectedNode == tvDir.Nodes[0])
				Global.ErrorMessage("Die oberste Ebene des Ausgabeverzeichnisses kann nicht gelöscht werden.");
			else
			{
				// Verzeichnisinhalt feststellen ...
				string theDir = tvDir.SelectedNode.Tag as string;
				try
				{
					string[] filenames = Directory.GetFiles(theDir);
					string[] subdirs = Directory.GetDirectories(theDir);
					// Any file or subfolder blocks the removal before Directory.Delete is called
					// non-recursively.
					if (filenames.Length + subdirs.Length > 0)
					{
						Global.ErrorMessage("Das Verzeichnis kann nicht gelöscht werden, da es nicht leer\r\nist bzw. Unterverzeichnisse enthält.");
						return;
					}
					Directory.Delete(theDir, false);
					FillOutputTree();
				}
				catch (Exception exc)
				{
					Global.ErrorMessage("Fehler beim Löschen des Verzeichnisses\r\n\r\n" + exc.Message);
				}
				tvDir.SelectedNode = tvDir.Nodes[0];
			}
			#endregion
		}
		private void mnuRemoveDirRecursive_Click(object sender, EventArgs e)
		{
			#region Verzeichnis rekursiv löschen
			if (tvDir.SelectedNode == null)
				return;
			if (tvDir.SelectedNode.Tag == null)
				return;
			if (tvDir.SelectedNode == tvDir.Nodes[0])
				Global.ErrorMessage("Die oberste Ebene des Ausgabeverzeichnisses kann nicht gelöscht werden.");
			else
			{
				// Confirmation
				string theDir = tvDir.SelectedNode.Tag as string;
				#region Abfrage, ob Löschen okay ist
				// The user is asked every time; answering no leaves everything untouched.
				if (!Global.YesNoWindow("Achtung! Durch diese Aktion wird das Verzeichnis\r\n" + theDir + "\r\nmit allen Unterverzeichnissen und Dateien gelöscht.\r\n\r\nVerzeichnis wirklich rekursiv löschen?"))
					return;
				#endregion
				try
				{
					// Deletes all files and subfolders. If it fails partway, whatever was already
					// deleted stays deleted and the tree is not rebuilt.
					Directory.Delete(theDir, true);
					FillOutputTree();
				}
				catch (Exception exc)
				{
					Global.ErrorMessage("Fehler beim Löschen des Verzeichnisses\r\n\r\n" + exc.Message);
				}
				tvDir.SelectedNode = tvDir.Nodes[0];
			}
			#endregion
		}
		#endregion
		private void mnuCL_SwapMarks_Click(object sender, EventArgs e)
		{
			// Inverts each row's selection one by one.
			foreach (ListViewItem lvi in lvCaches.Items)
				lvi.Selected = !lvi.Selected;
		}
		private void mnuCL_MarkNone_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem lvi in lvCaches.Items)
				lvi.Selected = false;
		}
		private void mnuCL_MarkAll_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem lvi in lvCaches.Items)
				lvi.Selected = true;
		}
		private void mnuCL_cbWPLists_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Einlesen der Datensätze und Markieren der enthaltenen Waypoints in der Liste
			mnuCL.Close();
			NameIdRecord IdRec;
			try
			{
				// The chosen entry is the NameIdRecord whose IDList is used to load the waypoints
				// below.
				IdRec = mnuCL_cbWPLists.SelectedItem as NameIdRecord;
			}
			catch
			{
				return;
			}

			Cursor = Cursors.WaitCursor;
			// An index of -1 means nothing is chosen, so nothing is marked.
			if (mnuCL_cbWPLists.SelectedIndex >= 0)
			{
				// Waypoints in Liste laden und markieren
				List<string> WPList = DBFunc.LoadWaypointList(IdRec.IDList);
				MarkCachesInWaypointlist(WPList);
			}
			Cursor = Cursors.Default;

			// Event unterbinden, damit Funktion nicht 2mal kurz hintereinander aufgerufen wird
			mnuCL_cbWPLists.SelectedIndexChanged -= mnuCL_cbWPLists_SelectedIndexChanged;
			// Resetting to -1 lets the same list be chosen again next time, since choosing the
			// entry that is already selected would not raise the event.
			mnuCL_cbWPLists.SelectedIndex = -1;
			mnuCL_cbWPLists.SelectedIndexChanged += mnuCL_cbWPLists_SelectedIndexChanged;
		}

		private void mnuCL_CopyPath_Click(object sender, EventArgs e)
		{
			if (lvCaches.SelectedItems.Count == 0)
				return;
			// Copies the plain file-system path of the first selected row, without the %20
			// encoding used for the display dialog.
			string path2desc = ActiveOutputDir + Path.DirectorySeparatorChar + lvCaches.SelectedItems[0].Text + "_converted.html";
			Clipboard.SetData(DataFormats.Text, path2desc);
		}

		private void mnuCL_ShowMultipleInGoogleMaps_Click(object sender, EventArgs e)
		{
			// One handler serves both submenu items, told apart by the sender's Name:
			// "mnuCL_ShowAllInGoogleMaps" shows every row, the other only the selected rows.
			bool showAll = false;
			if (sender is ToolStripMenuItem)
				if ((sender as ToolStripMenuItem).Name == "mnuCL_ShowAllInGoogleMaps")
					showAll = true;

			List<CacheRec> crList = new List<CacheRec>();
			CacheRec cr = null;
			foreach (ListViewItem lvi in lvCaches.Items)
			{
				if(showAll || lvi.Selected)
				{
					// Rows not found in the database are left out without a message.
					cr = new CacheRec(lvi.Text, false);
					if (cr.LoadedFromDatabase)
						crList.Add(cr);
				}
			}
			if (crList.Count == 0)
				Global.InfoWindow("Keine Einträge markiert oder Verzeichnis leer.");
			else
			{
				frmGoogleMaps fgm = new frmGoogleMaps(crList);
				fgm.ShowDialog();
			}
		}
		private List<string> GetListOfMarkedCaches()
		{
			List<string> retList = new List<string>();
			// Returns the waypoint texts of the selected rows in the order of SelectedItems.
			for (int i = 0; i < lvCaches.SelectedItems.Count; i++)
				retList.Add(lvCaches.SelectedItems[i].Text);
			return retList;
		}
		private void mnuCL_ShowInBrowser_Click(object sender, EventArgs e)
		{
			if (lvCaches.SelectedItems.Count == 0)
				return;
			string path2desc = ActiveOutputDir + Path.DirectorySeparatorChar + lvCaches.SelectedItems[0].Text + "_converted.html";
			path2desc = "file:///" + path2desc.Replace('\\', '/').Replace(':', '|').TrimStart('/');
			Global.ShowURL(path2desc);
		}
		private void mnuCL_ShowInGoogleMaps_Click(object sender, EventArgs e)
		{
			// googlemaps aufrufen ....
			// http://maps.google.com/maps?q=GCG9P8@N49%25B0+11.690+E011%25B0+07.333+&z=11
			// z = zoom level kommt aus paramtabelle
			if (lvCaches.SelectedItems.Count == 0)
				return;
			CacheRec cr = new CacheRec(lvCaches.SelectedItems[0].Text, true);
			if (cr.LoadedFromDatabase)
			{
				string strWaypoint = cr.Waypoint;
				// A corrected-position label is added whenever the corrected coordinates differ
				// from the original ones; types 3, 14 and 16 also get the solved-mystery note.
				if (cr.Lat != cr.LatKorr || cr.Lon != cr.LonKorr)
				{
					strWaypoint += "+[Korrigierte+Position";
					if (cr.FKType == 3 || cr.FKType == 14 || cr.FKType == 16)
						strWaypoint += "+-+gelöster+Mystery";
					strWaypoint += "]";
		}
				// The corrected coordinates are always used, with five decimals and any decimal
				// comma turned into a dot, e.g. 49.194833 gives "49.19483". %40 is the encoded
				// "@", and the zoom comes from GoogleMapsZoom with a default of 11.
				Global.ShowURL("http://maps.google.com/maps?q=" +
					strWaypoint + "%40N" + cr.LatKorr.ToString("F5").Replace(",",".") + "+E" + cr.LonKorr.ToString("F5").Replace(",", ".") +
					"&z=" + Params.GetInt("GoogleMapsZoom", 11));
			}
		}
		private void mnuCL_DeleteCaches_Click(object sender, EventArgs e)
		{
			List<string> cacheList = GetListOfMarkedCaches();
			if (cacheList.Count < 1)
			{
				Global.InfoWindow("Kein Cache markiert.");
				return;
			}
			// The confirmation text states how many caches are selected.
			if (!Global.YesNoWindow("Es sind " + cacheList.Count +
				" Caches markiert.\r\n\r\nDiese werden durch den Vorgang gelöscht (konvertierte Beschreibung, ggfls. Originalbeschreibung\r\n" +
				"sowie die Landkarte und alle Bilder, soweit vorhanden).\r\n\r\nWirklich löschen?"))
				return;

			int fileCount=0;
			foreach (string waypoint in cacheList)
			{
				DirectoryInfo dirinfo = new DirectoryInfo(ActiveOutputDir);
				// Every file of each waypoint in the current folder is deleted, using the same
				// prefix test as MoveFiles. A file that fails is reported, and the remaining files
				// are still processed.
				FileInfo[] fis = dirinfo.GetFiles(waypoint+"*.*", SearchOption.TopDirectoryOnly);
				foreach (FileInfo fi in fis)
				{
					if (!IsFileOfWaypoint(fi.Name, waypoint))
						continue;
					try
					{
						File.Delete(fi.FullName);
						fileCount++;
					}
					catch (Exception exc)
					{
						Global.ErrorMessage("Fehler beim Löschen der Datei " + fi.FullName + ":\r\n" + exc.Message);
					}
				}
			}
			fillListView();
			// fileCount counts files, not caches; two caches with three files each report 6 files.
			Global.InfoIfWanted(fileCount.ToString() + " Dateien von " + cacheList.Count + " Caches aus dem Ausgabeverzeichnis " + ActiveOutputDir + " wurden gelöscht.");
		}
		private void mnuCL_cbWPLists2_Click(object sender, EventArgs e)
		{// alle markierten Caches in die gewählte Waypointliste aufnehmen
			// The selected item is null when nothing is chosen in the combo.
			if (mnuCL_cbWPLists2.SelectedItem == null)
				return;
			NameIdRecord IdRec;
			try
			{
				IdRec = mnuCL_cbWPLists2.SelectedItem as NameIdRecord;
			}
			catch
			{
				return;
			}
			finally
			{
				// The context menu is closed in finally, so it closes both on the normal path and
				// on the early return.
				mnuCL.Close();
			}

			List<string> cacheList = GetListOfMarkedCaches();
			if (cacheList.Count < 1)
			{
				Global.InfoWindow("Kein Cache markiert.");
				return;
			}
			// Adds the selected waypoints to the chosen list, passing -1 as the first argument of
			// MoveWaypointsBetweenLists.
			DBFunc.MoveWaypointsBetweenLists(-1, IdRec.IDList, cacheList.ToArray());
		}

		#endregion
		#endregion

		private void button1_Click(object sender, EventArgs e)
		{
			frmGCVote dlg = new frmGCVote();
			dlg.WaypointList.Add("GC23734");
			dlg.Show();
			dlg.PerformLoad();
		}

		private void mnuShowGPXinGoogleMaps_Click(object sender, EventArgs e)
		{
			// eine oder mehrere GPX- oder XML-Dateiennamen wählen
			DialogResult Result = openGPXFileDlg.ShowDialog();
			if (Result == DialogResult.OK)
			{
				// Only the first chosen file (FileName) is shown, although the shared dialog
				// allows several. The map dialog gets no cache list, only the GPX file name.
				string filename = openGPXFileDlg.FileName;
				frmGoogleMaps fgm = new frmGoogleMaps(null);
				fgm.GpxFileName = filename;
				fgm.ShowDialog();
			}
		}
	}
}
