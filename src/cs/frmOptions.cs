/*
 * Runs the modal options dialog: it loads stored settings through Params into tab pages, lets the
 * user edit them, and writes them all back when Speichern is pressed. The tree tvKat on the left
 * is the only way to move between pages, because the tab headers are shrunk away on load. Each
 * tree node's Tag holds a tab index, and home nodes add ".n" for the index of that home in
 * Global.ALL_HOMES. Home edits go straight into Global.ALL_HOMES. CoordIndexToChange tells the
 * rename, radius, erase and coordinate handlers which home is selected. Global.ReadAllHomes runs
 * on every close, whether the dialog was saved or cancelled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data;


namespace cs
{
public class frmOptions : Form
{
	private Panel panel2;
	private Panel panel3;
	private Panel panel1;
	private SplitContainer splitContainer1;
	private TreeView tvKat;
	private FolderBrowserDialog folderBrowser;
	private Label label6;
	private Label label5;
	private GroupBox groupBox1;
	private Label label4;
	private Button btnNewHome;
	private Label label3;
	private TabControl tabCtrl;
	private TabPage tpAccount;
	private TabPage tpHomes;
	private GroupBox groupBox3;
	private Button btnEraseSto;
	private Button btnChangeCoords;
	private Label lblKoords;
	private Label label8;
	private TextBox tbStandortName;
	private Label label7;
	private TabPage tpPfade;
	private GroupBox groupBox2;
	private Button btnChooseOutputDir;
	private TextBox tbOutputDir;
	private Label label2;
	private Button btnChooseWorkingDir;
	private TextBox tbWorkingDir;
	private Label label1;
	private TabPage tpStandorte;
	private GroupBox groupBox5;
	private TabPage tpProgramm;
	private GroupBox groupBox4;
	private Button btnCancel;
	private Button btnSave;
	private CheckBox chkShowInfoDialogs;
	private TabPage tabPage1;
	private GroupBox groupBox6;
	private CheckBox cbUseProxy;
	private GroupBox gbProxy;
	private Label label9;
	private RadioButton rbProxyAuth1;
	private TextBox tbProxyPort;
	private Label label10;
	private TextBox tbProxyServer;
	private TextBox tbProxyPass;
	private TextBox tbProxyUser;
	private RadioButton rbProxyAuth3;
	private RadioButton rbProxyAuth2;
	private Label label11;
	private Label label12;
	private Label label14;
	private TextBox tbProxyDomain;
	private Label label13;
	private GroupBox groupBox7;
	private RadioButton rbBrowser2;
	private RadioButton rbBrowser1;
	private Label label15;
	private TextBox tbBrowser;
	private TextBox tbAccountname;
	private Label label16;
	private Label label18;
	private ComboBox cbRadSearch;
	private Label label17;
	private Label label19;
	private Label label20;
	private TextBox tbMaxShowAfterRadSearch;
	private Label label23;
	private TextBox tbColorAge;
	private Label label22;
	private Label label21;
	private ComboBox cbGMZoom;
	private Label label24;
	private TabPage tabPage2;
	private GroupBox groupBox8;
	private Panel paDB;
	private CheckBox cbUseInternetDB;
	private Label label25;
	private TextBox tbDBURL;
	private CheckedListBox clbCountries;
	private Label label26;
	private Label label27;
	private ComboBox cbUpdateerinnerung;
	private Label label28;
	private CheckBox ckOverwriteExistingCaches;
	private TextBox tbArchiveURL;
	private Label label29;
	private Label label30;
	private ComboBox cbArchiveRefresh;
	private CheckBox ckAutoloadArchive;
	private CheckBox chkShowToolTips;
	private TextBox tbColorAgeWP;
	private Label label32;
	private Label label31;
	private Label label33;
	private Label label34;
	private Label label35;
	private ComboBox cbLoadDelay;
	private CheckBox chkGoogleMapsWaypoints;
	private CheckBox chkLinkWaypoints;
	private CheckBox chkRandomDelay;
	
	// Index of the home currently being edited
	private int CoordIndexToChange = -1;
	
	private System.ComponentModel.IContainer components = null;
	
	
	public frmOptions()
	{
		//
		// The InitializeComponent() call is required for Windows Forms designer support.
		//
		InitializeComponent();
	}
	
	void frmOptions_Load(object sender, EventArgs e)
	{
		label5.Text = "";
		label6.Text = "";
		
		// With button appearance, fixed sizing and an item size of (0,1), the tab headers almost
		// vanish, so pages change only through tvKat_NodeMouseClick.
		tabCtrl.Appearance = TabAppearance.Buttons;
		tabCtrl.SizeMode = TabSizeMode.Fixed;
		tabCtrl.ItemSize = new Size(0,1);
		
		// Options are read before the country list; ReadAllOptions also adds the home nodes under
		// "Standorte" to the tree.
		ReadAllOptions();
		ReadCountryList();
	}
	
	/// <summary>
	/// Runs two queries on one command. The first collects countries into a list, and the second
	/// marks which of them are stored as selected for loading. It returns with an empty list if the
	/// database cannot be opened.
	/// </summary>
	void ReadCountryList()
	{
		if(!Global.OpenDB()) return;
		
		// Only countries with a non-empty DBFileName are offered, sorted by name.
		SQLiteCommand cmd = new SQLiteCommand("SELECT ID_Country, Country, DBFileName FROM Countries WHERE DBFileName != '' ORDER BY Country", Global.DBCONN);
		SQLiteDataReader reader = null;
		List<Country> countrylist = new List<Country>();
		Country j;
		
		// read list from DB
		try {
			reader = cmd.ExecuteReader();
			while (reader.Read()) {
				j = new Country();
				j.Id = reader.GetInt32(0);
				j.Name = reader.GetString(1);
				j.Filename = reader.GetString(2);
				countrylist.Add(j);
			}
		}
		finally {
			if (reader != null) reader.Close();
			reader = null;
		}
		
		// Clear the checkbox list
		clbCountries.Items.Clear();
		
		// The command is disposed here because the early return skips the finally block that
		// disposes it later.
		if(countrylist.Count == 0) { cmd.Dispose(); return; }  // no countries, nothing to show
		
		// Read settings which countries should be loaded from DB
		cmd.CommandText = "SELECT ParamValue FROM Params WHERE ParamName LIKE 'InetDatabaseLoadCountry%'";
		// Each matching Params row holds one country Id. Rows whose value is not an integer are
		// skipped by the inner catch, and duplicate Ids just set Load again.
		try {
			reader = cmd.ExecuteReader();
			while(reader.Read()) {
				try {
					int loadid = int.Parse(reader.GetString(0));
					// search (if present) respective country id in our country list
					foreach(Country i in countrylist) {
						j = i;
						if(j.Id == loadid) j.Load = true;
					}
				}
				catch {}
			}
		}
		finally {
			if (reader != null) reader.Close();
			reader = null;
			cmd.Dispose();
		}
		
		// now make a checklist using the list of countries
		foreach(Country i in countrylist) {
			j = i;
			// The Load flag from the second query becomes the initial checked state of the entry.
			clbCountries.Items.Add(j, j.Load);
		}
	}
	
	// Handle "choose working dir" button
	void btnChooseWorkingDir_Click(object sender, EventArgs e)
	{
		// Starting the dialog at the current path means Cancel leaves the text box unchanged.
		folderBrowser.SelectedPath = tbWorkingDir.Text;
		if(folderBrowser.ShowDialog() == DialogResult.OK)
			tbWorkingDir.Text = folderBrowser.SelectedPath;
	}
	
	
	// Handle "choose output dir" button
	void btnChooseOutputDir_Click(object sender, EventArgs e)
	{
		folderBrowser.SelectedPath = tbOutputDir.Text;
		if(folderBrowser.ShowDialog() == DialogResult.OK)
			tbOutputDir.Text = folderBrowser.SelectedPath;
	}
	
	
	/// <summary>
	/// Tag format is "tab" or "tab.home": "3" shows page index 3 (tpStandorte), and "4.2" shows
	/// page 4 (tpHomes) filled from Global.ALL_HOMES[2]. Page indices follow the order pages were
	/// added to tabCtrl.
	/// </summary>
	void tvKat_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		if(e.Node.Tag == null)
			return;
		
		string tag = e.Node.Tag.ToString();
		int location = 0;
		if(tag.Contains(".")) {
			string[] parts = tag.Split('.');
			tag = parts[0];
			location = int.Parse(parts[1]);
		}
		
		tabCtrl.SelectTab(int.Parse(tag));
		
		// special handling for some items
		if(tag != "") {
			// Only home nodes carry tab "4", so only they fill the edit page and update
			// CoordIndexToChange.
			if( tag == "4" ) {
				// "Standorte"
				Coord.NamedCoord hc = Global.ALL_HOMES[location];
				
				tbStandortName.Text = hc.Name;
				lblKoords.Text = Coord.CoordString(hc.Lat, hc.Lon);
				
				// The home at index 0 cannot be renamed or erased from this page because both
				// controls are disabled.
				if(location == 0) { // can't remove or rename the first home
					// disable this feature
					tbStandortName.Enabled = false;
					btnEraseSto.Enabled = false;
				}
				else {
					tbStandortName.Enabled = true;
					btnEraseSto.Enabled = true;
				}
				
				// Radius search: Select respective item in combo box
				bool found = false;
				// The handler is detached because CoordIndexToChange still points at the
				// previously selected home. Without this, the programmatic selection below would
				// write the new home's radius into the old one.
				cbRadSearch.SelectedIndexChanged -= new EventHandler(cbRadSearch_SelectedIndexChanged);
				// The loop starts at 1 to skip "Keine Radiussuche", which does not parse as a
				// number. For example, a RadSearchDist of 25 matches item 8. A value not in the
				// list, such as 7 or 0, falls back to index 0.
				for(int i=1; i<cbRadSearch.Items.Count; ++i) {
					double d;
					if( double.TryParse(cbRadSearch.Items[i].ToString(), out d) ) {
						if( d == hc.RadSearchDist ) {
							cbRadSearch.SelectedIndex = i;
							found = true;
							break;
						}
					}
				}
				if(!found) cbRadSearch.SelectedIndex = 0;
				cbRadSearch.SelectedIndexChanged += new EventHandler(cbRadSearch_SelectedIndexChanged);
				
				// Set only after the handler is reattached, so later user changes to the combo box
				// go to this home.
				CoordIndexToChange = location;  // to be accessed by the detail edit dialog invoked by "Change" button
			}
		}
	}
	
	/// <summary>
	/// Searches only the top-level nodes. The last node with that text wins, and null comes back if
	/// none matches.
	/// </summary>
	TreeNode GetNodeByName(string nodeName)
	{
		TreeNode res = null;
		
		foreach(TreeNode tn in tvKat.Nodes)
			if(tn.Text == nodeName)
				res = tn;
		
		return res;
	}
	
	
	// Handle "New" button on "Standorte"
	void btnNewHome_Click(object sender, EventArgs e)
	{
		// Appends a home at latitude 50, longitude 10. With 3 homes it is named "Standort 4", gets
		// index 3 and tag "4.3". A simulated click then opens it for editing.
		TreeNode homesnode = GetNodeByName("Standorte");
		if(homesnode == null) return;
		
		Coord.NamedCoord x = new Coord.NamedCoord(50, 10, "Standort "+(Global.ALL_HOMES.Count+1));
		Global.ALL_HOMES.Add(x);
		
		TreeNode node = new TreeNode(x.Name);
		node.Tag = "4." + (Global.ALL_HOMES.Count-1); // refers to the new element within coordinate list
		homesnode.Nodes.Add(node);
		tvKat.Refresh();
		tvKat.ExpandAll();
		tvKat.SelectedNode = node;
		tvKat.Focus();
		
		// Calling the click handler directly switches to the edit page and sets CoordIndexToChange
		// to the new home.
		tvKat_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
	}
	
	
	// Add the available Homes to the tree
	void AddHomesToTree()
	{
		// Each node's index is the child count at the moment it is added. Tags match list indices
		// only when "Standorte" starts with no children, which is why btnEraseSto_Click clears it
		// first.
		TreeNode homesnode = GetNodeByName("Standorte");
		TreeNode node = null;
		
		if(homesnode!=null) {
			for(int i=0; i<Global.ALL_HOMES.Count; ++i) {
				int homeindex = homesnode.Nodes.Count;
				node = new TreeNode(Global.ALL_HOMES[i].Name);
				node.Tag = "4."+homeindex;  // "4" refers to Tabpage, homeindex refers to the element within coordinate list
				homesnode.Nodes.Add(node);
			}
		}
	}
	
	// Update the available Homes in the tree after rename
	void UpdateHomeNamesInTree()
	{
		// this function is necessary because changing the name is dynamic, but the tree would show the old name until it is revisited
		TreeNode homesnode = GetNodeByName("Standorte");
		// Relies on child node i showing Global.ALL_HOMES[i], the order AddHomesToTree builds.
		for(int i=0; i<Global.ALL_HOMES.Count; ++i)
			homesnode.Nodes[i].Text = Global.ALL_HOMES[i].Name;
	}
	
	
	
	// Read and display all options
	void ReadAllOptions()
	{
		AddHomesToTree();
		
		// Account-Name
		tbAccountname.Text = Params.GetString("AccountName", "");
		
		int i;
		
		// Paths and directories
		FileInfo fi = new FileInfo(Assembly.GetEntryAssembly().Location);
		// Defaults are based on the executable's directory; the output directory defaults to its
		// "out" subfolder.
		tbWorkingDir.Text = Params.GetString("WorkingDir", fi.DirectoryName);
		tbOutputDir.Text = Params.GetString("OutputDir", Path.Combine(fi.DirectoryName, "out"));
		
		// "Program" tab
		i = Params.GetInt("GoogleMapsZoom", 9);
		// Stored zoom levels 1 to 17 map to index i-1, so a stored 9 selects item "9". Values
		// outside that range select index 9, which is item "10".
		if(i>=1 && i<=cbGMZoom.Items.Count) cbGMZoom.SelectedIndex = i-1;
		else cbGMZoom.SelectedIndex = 9;
		chkShowInfoDialogs.Checked = Params.GetBool("ShowInfoDialogs", true);
		tbMaxShowAfterRadSearch.Text = Params.GetInt("MaxRadSearch", 15).ToString();
		tbColorAge.Text = Params.GetDouble("ColorAge", 0.04).ToString();
		tbColorAgeWP.Text = Params.GetDouble("ColorAgeWP", 0.04).ToString();
		chkShowToolTips.Checked = Params.GetBool("ShowToolTips", true);
		// Index 1 ("3") is the preset, and it is replaced only if the stored value equals an
		// item's text. The fallback value 1 matches no item, so it shows "3".
		i = Params.GetInt("LoadDescrDelay", 1);
		cbLoadDelay.SelectedIndex = 1;
		for(int j=0; j<cbLoadDelay.Items.Count; ++j)
			if(i.ToString() == cbLoadDelay.Items[j].ToString())
				cbLoadDelay.SelectedIndex = j;
		chkRandomDelay.Checked = Params.GetBool("LoadDescrRandomDelay", true);
		chkGoogleMapsWaypoints.Checked = Params.GetBool("GMShowWaypoints", true);
		chkLinkWaypoints.Checked = Params.GetBool("GMLinkWaypoints", true);
		
		// "Internet" tab
		cbUseProxy.Checked = Params.GetBool("UseProxyServer", false);
		tbProxyServer.Text = Params.GetString("ProxyServerAddress", "");
		tbProxyPort.Text = Params.GetString("ProxyServerPort", "");
		// Any stored value other than 2 or 3 selects "ohne Anmeldung".
		i = Params.GetInt("ProxyAuthentication", 1);
		if(i==3) rbProxyAuth3.Checked = true;
		else if(i==2) rbProxyAuth2.Checked = true;
		else rbProxyAuth1.Checked = true;
		tbProxyUser.Text = Params.GetString("ProxyUser", "");
		tbProxyPass.Text = Params.GetString("ProxyPass", "");
		tbProxyDomain.Text = Params.GetString("ProxyDomain", "");
		// Any stored value other than 1 selects the user-defined browser.
		i = Params.GetInt("UseBrowser", 1);
		if(i==1) rbBrowser1.Checked = true;
		else rbBrowser2.Checked = true;
		tbBrowser.Text = Params.GetString("UserDefinedBrowser", "");		
		tbArchiveURL.Text = Params.GetString("ArchiveDbURL", "http://archive.example/list.php");
		ckAutoloadArchive.Checked = Params.GetBool("ArchiveDbAutoload", true);
		// The default 3 selects item "3" at index 2. A value not in the list, or an exception,
		// leaves index 0 ("1").
		try {
			i = Params.GetInt("ArchiveDbRefreshInterval", 3);
			cbArchiveRefresh.SelectedIndex = 0;
			for(int j=0; j<cbArchiveRefresh.Items.Count; ++j)
				if(cbArchiveRefresh.Items[j].ToString() == i.ToString())
					cbArchiveRefresh.SelectedIndex = j;
		}
		catch {
			cbArchiveRefresh.SelectedIndex = 0;
		}
		
		// "Database" tab
		cbUseInternetDB.Checked = Params.GetBool("UseInetDatabase", false);
		tbDBURL.Text = Params.GetString("InetDatabaseURL", "http://cachedb.example/gc/");
		// Reminder days 1, 3, 7, 14 and 28 map to combo indices 1 to 5, and anything else maps to
		// 0 ("nie erinnern"). The switch in WriteAllOptions reverses this mapping.
		i = Params.GetInt("InetDatabaseUpdateReminder", 0);
		if(i==1) cbUpdateerinnerung.SelectedIndex = 1;
		else if(i==3) cbUpdateerinnerung.SelectedIndex = 2;
		else if(i==7) cbUpdateerinnerung.SelectedIndex = 3;
		else if(i==14) cbUpdateerinnerung.SelectedIndex = 4;
		else if(i==28) cbUpdateerinnerung.SelectedIndex = 5;
		else cbUpdateerinnerung.SelectedIndex = 0;
		ckOverwriteExistingCaches.Checked = Params.GetBool("InetDatabaseOverwriteExisting", false);
	}
	
	
	
	// Write all options back into Parameter Database
	void WriteAllOptions()
	{
		int mrs;
		double ca;
		
		// first, remove all location/home related parameters from param file, to get a clean start
		if(Global.OpenDB()) {
			// Removes the stored home latitude, longitude and name rows before rewriting. Without
			// this, a deleted home's numbered rows would remain beyond the new count. Errors from
			// the delete are ignored.
			SQLiteCommand cmd = new SQLiteCommand(Global.DBCONN);
			cmd.CommandText = "DELETE FROM Params WHERE ParamName LIKE 'HomeLat%' OR ParamName LIKE 'HomeLon%' OR ParamName LIKE 'HomeName%'";
			try { cmd.ExecuteNonQuery(); }
			catch { }
		}
		
		// Homes
		Params.Set("NumberOfHomes", Global.ALL_HOMES.Count);
		// Homes are written as numbered keys 0 to Count-1, next to NumberOfHomes.
		for(int k=0; k<Global.ALL_HOMES.Count; ++k) {
			Params.Set("HomeLat"+k, Global.ALL_HOMES[k].Lat);
			Params.Set("HomeLon"+k, Global.ALL_HOMES[k].Lon);
			Params.Set("HomeName"+k, Global.ALL_HOMES[k].Name);
			Params.Set("HomeRadSearch"+k, Global.ALL_HOMES[k].RadSearchDist);
		}
		
		// Account
		Params.Set("AccountName", tbAccountname.Text);
		
		// Paths and files
		Params.Set("WorkingDir", tbWorkingDir.Text);
		Params.Set("OutputDir", tbOutputDir.Text);
		
		// "Programm" tab
		Params.Set("ShowInfoDialogs", chkShowInfoDialogs.Checked);
		// The global flag is also updated at once, so the info message in btnSave_Click already
		// follows the new setting.
		Global.SHOW_DIALOGS = chkShowInfoDialogs.Checked;
		// Text that does not parse falls back to the same defaults ReadAllOptions uses.
		if(!int.TryParse(tbMaxShowAfterRadSearch.Text, out mrs)) mrs = 15;
		Params.Set("MaxRadSearch", mrs);
		// double.TryParse uses the current culture, so which of ',' and '.' is accepted as the
		// decimal separator depends on the system.
		if(!double.TryParse(tbColorAge.Text, out ca)) ca = 0.04;
		Params.Set("ColorAge", ca);
		if(!double.TryParse(tbColorAgeWP.Text, out ca)) ca = 0.04;
		Params.Set("ColorAgeWP", ca);
		// ReadAllOptions always selects a zoom item, and the list only offers numeric items, so
		// Text holds a number such as "10".
		Params.Set("GoogleMapsZoom", int.Parse(cbGMZoom.Text));
		Params.Set("ShowToolTips", chkShowToolTips.Checked);
		// Like the zoom box, this list always has a numeric item selected after loading.
		Params.Set("LoadDescrDelay", int.Parse(cbLoadDelay.Text));
		Params.Set("LoadDescrRandomDelay", chkRandomDelay.Checked);
		Params.Set("GMShowWaypoints", chkGoogleMapsWaypoints.Checked);
		Params.Set("GMLinkWaypoints", chkLinkWaypoints.Checked);
		
		// "Internet" tab
		Params.Set("UseProxyServer", cbUseProxy.Checked);
		Params.Set("ProxyServerAddress", tbProxyServer.Text);
		Params.Set("ProxyServerPort", tbProxyPort.Text);
		// i is reused for the proxy mode, the browser choice, the archive interval and the
		// reminder days.
		int i = 1;
		if(rbProxyAuth2.Checked) i = 2;
		else if(rbProxyAuth3.Checked) i = 3;
		Params.Set("ProxyAuthentication", i);
		Params.Set("ProxyUser", tbProxyUser.Text);
		Params.Set("ProxyPass", tbProxyPass.Text);
		Params.Set("ProxyDomain", tbProxyDomain.Text);
		if(rbBrowser1.Checked) i = 1;
		else i = 2;
		Params.Set("UseBrowser", i);
		Params.Set("UserDefinedBrowser", tbBrowser.Text);
		Params.Set("ArchiveDbURL", tbArchiveURL.Text);
		Params.Set("ArchiveDbAutoload", ckAutoloadArchive.Checked);
		// The interval is written only when the selected text parses as an integer.
		if(int.TryParse(cbArchiveRefresh.Text, out i)) Params.Set("ArchiveDbRefreshInterval", i);
		
		// "Database" tab
		Params.Set("UseInetDatabase", cbUseInternetDB.Checked);
		Params.Set("InetDatabaseURL", tbDBURL.Text);
		int cnt = 0;
		// Old country rows are deleted and the checked ones renumbered from 1. Checking two
		// countries writes InetDatabaseLoadCountry1 and InetDatabaseLoadCountry2 with their Ids.
		DBFunc.DMLCommand("DELETE FROM Params WHERE ParamName LIKE 'InetDatabaseLoadCountry%'");
		Country c;
		foreach(object o in clbCountries.CheckedItems) {
			c = o as Country;
			++cnt;
			Params.Set("InetDatabaseLoadCountry"+cnt, c.Id);
		}
		switch(cbUpdateerinnerung.SelectedIndex) {
			case 1: i = 1; break;
			case 2: i = 3; break;
			case 3: i = 7; break;
			case 4: i = 14; break;
			case 5: i = 28; break;
			default: i = 0; break;
		}
		Params.Set("InetDatabaseUpdateReminder", i);
		Params.Set("InetDatabaseOverwriteExisting", ckOverwriteExistingCaches.Checked);
	}


	/// <summary>
	/// Does nothing; the rename is applied in tbStandortName_Leave.
	/// </summary>
	void tbStandortName_TextChanged(object sender, EventArgs e)
	{
	
	}
	
	// Leave field, i.e. take text as current name
	void tbStandortName_Leave(object sender, EventArgs e)
	{
		// The range check covers -1 (no home selected yet) and an index left over after a
		// deletion.
		if(CoordIndexToChange>=0 && CoordIndexToChange<Global.ALL_HOMES.Count) {
			Global.ALL_HOMES[CoordIndexToChange].Name = tbStandortName.Text;
			UpdateHomeNamesInTree();
		}
	}
	
	// radius search combobox
	void cbRadSearch_SelectedIndexChanged(object sender, EventArgs e)
	{
		if(CoordIndexToChange>=0 && CoordIndexToChange<Global.ALL_HOMES.Count) {
			double d;
			// "Keine Radiussuche" does not parse, so it is stored as distance 0.
			if(!double.TryParse(cbRadSearch.Text, out d)) d = 0;
			Global.ALL_HOMES[CoordIndexToChange].RadSearchDist = d;
		}
	}
	
	// Erase Home
	void btnEraseSto_Click(object sender, EventArgs e)
	{
		// A home named "HOME" is protected by name, independently of the index-0 button lock.
		if(Global.ALL_HOMES[CoordIndexToChange].Name == "HOME") {
			Global.ErrorMessage("Der Standort HOME ist der Default-Standort und kann nicht gelöscht werden.");
			return;
		}
		
		DialogResult dr =
			MessageBox.Show("Der Standort \""+Global.ALL_HOMES[CoordIndexToChange].Name+"\" wird gelöscht.\r\n\r\nWirklich löschen?",
			                "Löschen bestätigen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		if(dr == DialogResult.No)
			return;

		// Removing a home shifts the indices of the homes after it, so the tree is rebuilt next.
		Global.ALL_HOMES.Remove(Global.ALL_HOMES[CoordIndexToChange]);
		
		TreeNode node = GetNodeByName("Standorte");
		// Clearing first makes AddHomesToTree number the tags from 0 again, matching the shortened
		// list.
		node.Nodes.Clear();
		AddHomesToTree();
		tvKat.Refresh();
		tvKat.ExpandAll();
		
		// The simulated click targets the "Standorte" node itself, whose tag "3" has no home part,
		// so the overview page is shown.
		tvKat_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
		tvKat.Focus();
	}


	// Dialog is closing - reload the homes
	void frmOptions_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Reloads the homes from stored parameters on every close. After Speichern this reads what
		// WriteAllOptions just wrote.
		Global.ReadAllHomes();
	}


	// Change coords of an existing home
	void btnChangeCoords_Click(object sender, EventArgs e)
	{
		// The editor gets the selected home, and on OK the returned Coords object replaces that
		// list entry and the label.
		Coord.NamedCoord x = Global.ALL_HOMES[CoordIndexToChange];
		frmCoordEditor fce = new frmCoordEditor();
		fce.Coords = x;
		
		if(fce.ShowDialog() == DialogResult.OK) {
			Global.ALL_HOMES[CoordIndexToChange] = fce.Coords;
			lblKoords.Text = Coord.CoordString(fce.Coords.Lat, fce.Coords.Lon);
		}
		// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
		fce.Dispose();
	}
	
	
	
	// Save... and close dialog
	void btnSave_Click(object sender, EventArgs e)
	{
		// Setting DialogResult on a modal form closes it, which raises FormClosing and reloads the
		// homes.
		WriteAllOptions();
		Global.InfoIfWanted("Die Optionen wurden gespeichert.");
		DialogResult = DialogResult.OK;
	}
	

	// Proxy elements enable/disable
	void cbUseProxy_CheckedChanged(object sender, EventArgs e)
	{
		gbProxy.Enabled = cbUseProxy.Checked;
	}


	// Proxy elements enable/disable
	void rbProxyAuth3_CheckedChanged(object sender, EventArgs e)
	{
		// The user, password and domain fields are enabled only for the third mode, login with
		// username and password.
		label11.Enabled = rbProxyAuth3.Checked;
		label12.Enabled = rbProxyAuth3.Checked;
		tbProxyPass.Enabled = rbProxyAuth3.Checked;
		tbProxyUser.Enabled = rbProxyAuth3.Checked;
		tbProxyDomain.Enabled = rbProxyAuth3.Checked;
	}
	
	
	
	// Handler allowing only numeric input into the key field
	void OnlyNums(object sender, KeyPressEventArgs e)
	{
		// Setting Handled suppresses the key. Backspace (code 8) always passes, and any other
		// non-digit is dropped.
		if (e.KeyChar != 8) {     // '8' refers to 'backspace'
			if (!char.IsDigit(e.KeyChar))
				e.Handled = true;  // cancel event
		}
	}
	
	// Handler allowing only numeric input but also , . into the key field
	void OnlyNumsAndComma(object sender, KeyPressEventArgs e)
	{
		if (e.KeyChar != 8) {     // '8' refers to 'backspace'
			// Both ',' and '.' pass so that either decimal separator can be typed.
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != (',') && e.KeyChar != ('.'))
				e.Handled = true;  // cancel event
		}
	}


	// Enable/disable DB related fiels on DB page
	void cbUseInternetDB_CheckedChanged(object sender, EventArgs e)
	{
		// The panel holds the database URL, country list, reminder and overwrite controls, so they
		// are enabled or disabled together.
		paDB.Enabled = cbUseInternetDB.Checked;
	}


	void ckAutoloadArchive_CheckedChanged(object sender, EventArgs e)
	{
		// The refresh interval can be chosen only while automatic archive loading is checked.
		cbArchiveRefresh.Enabled = ckAutoloadArchive.Checked;
	}


	/// <summary>
	/// Disposes the designer's component container before the base form.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// This method is required for Windows Forms designer support.
	/// Do not change the method contents inside the source code editor. The Forms designer might
	/// not be able to load this method if it was changed manually.
	/// </summary>
	private void InitializeComponent()
	{
		System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Account");
		System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Interneteinstellungen");
		System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Pfade und Dateien");
		System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Programm");
		System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Standorte");
		System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Datenbank");
		this.panel2 = new System.Windows.Forms.Panel();
		this.panel3 = new System.Windows.Forms.Panel();
		this.splitContainer1 = new System.Windows.Forms.SplitContainer();
		this.tvKat = new System.Windows.Forms.TreeView();
		this.tabCtrl = new System.Windows.Forms.TabControl();
		this.tpAccount = new System.Windows.Forms.TabPage();
		this.groupBox5 = new System.Windows.Forms.GroupBox();
		this.tbAccountname = new System.Windows.Forms.TextBox();
		this.label16 = new System.Windows.Forms.Label();
		this.tpPfade = new System.Windows.Forms.TabPage();
		this.groupBox2 = new System.Windows.Forms.GroupBox();
		this.btnChooseOutputDir = new System.Windows.Forms.Button();
		this.tbOutputDir = new System.Windows.Forms.TextBox();
		this.label2 = new System.Windows.Forms.Label();
		this.btnChooseWorkingDir = new System.Windows.Forms.Button();
		this.tbWorkingDir = new System.Windows.Forms.TextBox();
		this.label1 = new System.Windows.Forms.Label();
		this.tpProgramm = new System.Windows.Forms.TabPage();
		this.groupBox4 = new System.Windows.Forms.GroupBox();
		this.chkRandomDelay = new System.Windows.Forms.CheckBox();
		this.chkLinkWaypoints = new System.Windows.Forms.CheckBox();
		this.chkGoogleMapsWaypoints = new System.Windows.Forms.CheckBox();
		this.label35 = new System.Windows.Forms.Label();
		this.cbLoadDelay = new System.Windows.Forms.ComboBox();
		this.label34 = new System.Windows.Forms.Label();
		this.label33 = new System.Windows.Forms.Label();
		this.tbColorAgeWP = new System.Windows.Forms.TextBox();
		this.label32 = new System.Windows.Forms.Label();
		this.label31 = new System.Windows.Forms.Label();
		this.chkShowToolTips = new System.Windows.Forms.CheckBox();
		this.cbGMZoom = new System.Windows.Forms.ComboBox();
		this.label24 = new System.Windows.Forms.Label();
		this.label23 = new System.Windows.Forms.Label();
		this.tbColorAge = new System.Windows.Forms.TextBox();
		this.label22 = new System.Windows.Forms.Label();
		this.label21 = new System.Windows.Forms.Label();
		this.tbMaxShowAfterRadSearch = new System.Windows.Forms.TextBox();
		this.label20 = new System.Windows.Forms.Label();
		this.label19 = new System.Windows.Forms.Label();
		this.chkShowInfoDialogs = new System.Windows.Forms.CheckBox();
		this.tpStandorte = new System.Windows.Forms.TabPage();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.label4 = new System.Windows.Forms.Label();
		this.btnNewHome = new System.Windows.Forms.Button();
		this.label3 = new System.Windows.Forms.Label();
		this.tpHomes = new System.Windows.Forms.TabPage();
		this.groupBox3 = new System.Windows.Forms.GroupBox();
		this.label18 = new System.Windows.Forms.Label();
		this.cbRadSearch = new System.Windows.Forms.ComboBox();
		this.label17 = new System.Windows.Forms.Label();
		this.btnEraseSto = new System.Windows.Forms.Button();
		this.btnChangeCoords = new System.Windows.Forms.Button();
		this.lblKoords = new System.Windows.Forms.Label();
		this.label8 = new System.Windows.Forms.Label();
		this.tbStandortName = new System.Windows.Forms.TextBox();
		this.label7 = new System.Windows.Forms.Label();
		this.tabPage1 = new System.Windows.Forms.TabPage();
		this.groupBox6 = new System.Windows.Forms.GroupBox();
		this.groupBox7 = new System.Windows.Forms.GroupBox();
		this.label15 = new System.Windows.Forms.Label();
		this.tbBrowser = new System.Windows.Forms.TextBox();
		this.rbBrowser2 = new System.Windows.Forms.RadioButton();
		this.rbBrowser1 = new System.Windows.Forms.RadioButton();
		this.gbProxy = new System.Windows.Forms.GroupBox();
		this.label14 = new System.Windows.Forms.Label();
		this.tbProxyDomain = new System.Windows.Forms.TextBox();
		this.label13 = new System.Windows.Forms.Label();
		this.label12 = new System.Windows.Forms.Label();
		this.label11 = new System.Windows.Forms.Label();
		this.tbProxyPass = new System.Windows.Forms.TextBox();
		this.tbProxyUser = new System.Windows.Forms.TextBox();
		this.rbProxyAuth3 = new System.Windows.Forms.RadioButton();
		this.rbProxyAuth2 = new System.Windows.Forms.RadioButton();
		this.rbProxyAuth1 = new System.Windows.Forms.RadioButton();
		this.tbProxyPort = new System.Windows.Forms.TextBox();
		this.label10 = new System.Windows.Forms.Label();
		this.tbProxyServer = new System.Windows.Forms.TextBox();
		this.label9 = new System.Windows.Forms.Label();
		this.cbUseProxy = new System.Windows.Forms.CheckBox();
		this.tabPage2 = new System.Windows.Forms.TabPage();
		this.groupBox8 = new System.Windows.Forms.GroupBox();
		this.label30 = new System.Windows.Forms.Label();
		this.cbArchiveRefresh = new System.Windows.Forms.ComboBox();
		this.ckAutoloadArchive = new System.Windows.Forms.CheckBox();
		this.tbArchiveURL = new System.Windows.Forms.TextBox();
		this.label29 = new System.Windows.Forms.Label();
		this.paDB = new System.Windows.Forms.Panel();
		this.ckOverwriteExistingCaches = new System.Windows.Forms.CheckBox();
		this.cbUpdateerinnerung = new System.Windows.Forms.ComboBox();
		this.label28 = new System.Windows.Forms.Label();
		this.label27 = new System.Windows.Forms.Label();
		this.label26 = new System.Windows.Forms.Label();
		this.clbCountries = new System.Windows.Forms.CheckedListBox();
		this.tbDBURL = new System.Windows.Forms.TextBox();
		this.label25 = new System.Windows.Forms.Label();
		this.cbUseInternetDB = new System.Windows.Forms.CheckBox();
		this.panel1 = new System.Windows.Forms.Panel();
		this.btnCancel = new System.Windows.Forms.Button();
		this.btnSave = new System.Windows.Forms.Button();
		this.label6 = new System.Windows.Forms.Label();
		this.label5 = new System.Windows.Forms.Label();
		this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
		this.panel2.SuspendLayout();
		this.panel3.SuspendLayout();
		this.splitContainer1.Panel1.SuspendLayout();
		this.splitContainer1.Panel2.SuspendLayout();
		this.splitContainer1.SuspendLayout();
		this.tabCtrl.SuspendLayout();
		this.tpAccount.SuspendLayout();
		this.groupBox5.SuspendLayout();
		this.tpPfade.SuspendLayout();
		this.groupBox2.SuspendLayout();
		this.tpProgramm.SuspendLayout();
		this.groupBox4.SuspendLayout();
		this.tpStandorte.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.tpHomes.SuspendLayout();
		this.groupBox3.SuspendLayout();
		this.tabPage1.SuspendLayout();
		this.groupBox6.SuspendLayout();
		this.groupBox7.SuspendLayout();
		this.gbProxy.SuspendLayout();
		this.tabPage2.SuspendLayout();
		this.groupBox8.SuspendLayout();
		this.paDB.SuspendLayout();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel2
		// 
		this.panel2.Controls.Add(this.panel3);
		this.panel2.Controls.Add(this.panel1);
		this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel2.Location = new System.Drawing.Point(0, 0);
		this.panel2.Name = "panel2";
		this.panel2.Size = new System.Drawing.Size(616, 436);
		this.panel2.TabIndex = 1;
		// 
		// panel3
		// 
		this.panel3.Controls.Add(this.splitContainer1);
		this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel3.Location = new System.Drawing.Point(0, 0);
		this.panel3.Name = "panel3";
		this.panel3.Size = new System.Drawing.Size(616, 393);
		this.panel3.TabIndex = 1;
		// 
		// splitContainer1
		// 
		this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.splitContainer1.Location = new System.Drawing.Point(0, 0);
		this.splitContainer1.Name = "splitContainer1";
		// 
		// splitContainer1.Panel1
		// 
		this.splitContainer1.Panel1.Controls.Add(this.tvKat);
		// 
		// splitContainer1.Panel2
		// 
		this.splitContainer1.Panel2.Controls.Add(this.tabCtrl);
		this.splitContainer1.Size = new System.Drawing.Size(616, 393);
		this.splitContainer1.SplitterDistance = 182;
		this.splitContainer1.TabIndex = 0;
		// 
		// tvKat
		// 
		this.tvKat.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tvKat.Location = new System.Drawing.Point(0, 0);
		this.tvKat.Name = "tvKat";
		treeNode1.Name = "Node2";
		treeNode1.Tag = "0";
		treeNode1.Text = "Account";
		treeNode2.Name = "Node0";
		treeNode2.Tag = "5";
		treeNode2.Text = "Interneteinstellungen";
		treeNode3.Name = "Node0";
		treeNode3.Tag = "1";
		treeNode3.Text = "Pfade und Dateien";
		treeNode4.Name = "Node3";
		treeNode4.Tag = "2";
		treeNode4.Text = "Programm";
		treeNode5.Name = "Node1";
		treeNode5.Tag = "3";
		treeNode5.Text = "Standorte";
		treeNode6.Name = "Node6";
		treeNode6.Tag = "6";
		treeNode6.Text = "Datenbank";
		this.tvKat.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
			treeNode1,
			treeNode2,
			treeNode3,
			treeNode4,
			treeNode5,
			treeNode6});
		this.tvKat.Size = new System.Drawing.Size(182, 393);
		this.tvKat.TabIndex = 0;
		this.tvKat.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvKat_NodeMouseClick);
		// 
		// tabCtrl
		// 
		this.tabCtrl.Controls.Add(this.tpAccount);
		this.tabCtrl.Controls.Add(this.tpPfade);
		this.tabCtrl.Controls.Add(this.tpProgramm);
		this.tabCtrl.Controls.Add(this.tpStandorte);
		this.tabCtrl.Controls.Add(this.tpHomes);
		this.tabCtrl.Controls.Add(this.tabPage1);
		this.tabCtrl.Controls.Add(this.tabPage2);
		this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabCtrl.Location = new System.Drawing.Point(0, 0);
		this.tabCtrl.Name = "tabCtrl";
		this.tabCtrl.SelectedIndex = 0;
		this.tabCtrl.Size = new System.Drawing.Size(430, 393);
		this.tabCtrl.TabIndex = 6;
		// 
		// tpAccount
		// 
		this.tpAccount.Controls.Add(this.groupBox5);
		this.tpAccount.Location = new System.Drawing.Point(4, 22);
		this.tpAccount.Name = "tpAccount";
		this.tpAccount.Padding = new System.Windows.Forms.Padding(3);
		this.tpAccount.Size = new System.Drawing.Size(422, 367);
		this.tpAccount.TabIndex = 0;
		this.tpAccount.Text = "Account";
		this.tpAccount.UseVisualStyleBackColor = true;
		// 
		// groupBox5
		// 
		this.groupBox5.Controls.Add(this.tbAccountname);
		this.groupBox5.Controls.Add(this.label16);
		this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox5.Location = new System.Drawing.Point(3, 3);
		this.groupBox5.Name = "groupBox5";
		this.groupBox5.Size = new System.Drawing.Size(416, 361);
		this.groupBox5.TabIndex = 0;
		this.groupBox5.TabStop = false;
		this.groupBox5.Text = "Accountdaten";
		// 
		// tbAccountname
		// 
		this.tbAccountname.Location = new System.Drawing.Point(19, 46);
		this.tbAccountname.Name = "tbAccountname";
		this.tbAccountname.Size = new System.Drawing.Size(222, 20);
		this.tbAccountname.TabIndex = 1;
		// 
		// label16
		// 
		this.label16.AutoSize = true;
		this.label16.Location = new System.Drawing.Point(16, 20);
		this.label16.Name = "label16";
		this.label16.Size = new System.Drawing.Size(175, 13);
		this.label16.TabIndex = 0;
		this.label16.Text = "Accountname bei geocaching.com:";
		// 
		// tpPfade
		// 
		this.tpPfade.Controls.Add(this.groupBox2);
		this.tpPfade.Location = new System.Drawing.Point(4, 22);
		this.tpPfade.Name = "tpPfade";
		this.tpPfade.Padding = new System.Windows.Forms.Padding(3);
		this.tpPfade.Size = new System.Drawing.Size(422, 367);
		this.tpPfade.TabIndex = 2;
		this.tpPfade.Text = "Pfade";
		this.tpPfade.UseVisualStyleBackColor = true;
		// 
		// groupBox2
		// 
		this.groupBox2.Controls.Add(this.btnChooseOutputDir);
		this.groupBox2.Controls.Add(this.tbOutputDir);
		this.groupBox2.Controls.Add(this.label2);
		this.groupBox2.Controls.Add(this.btnChooseWorkingDir);
		this.groupBox2.Controls.Add(this.tbWorkingDir);
		this.groupBox2.Controls.Add(this.label1);
		this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox2.Location = new System.Drawing.Point(3, 3);
		this.groupBox2.Name = "groupBox2";
		this.groupBox2.Size = new System.Drawing.Size(416, 361);
		this.groupBox2.TabIndex = 0;
		this.groupBox2.TabStop = false;
		this.groupBox2.Text = "Pfade und Dateien";
		// 
		// btnChooseOutputDir
		// 
		this.btnChooseOutputDir.Location = new System.Drawing.Point(304, 99);
		this.btnChooseOutputDir.Name = "btnChooseOutputDir";
		this.btnChooseOutputDir.Size = new System.Drawing.Size(28, 23);
		this.btnChooseOutputDir.TabIndex = 11;
		this.btnChooseOutputDir.Text = "...";
		this.btnChooseOutputDir.UseVisualStyleBackColor = true;
		this.btnChooseOutputDir.Click += new System.EventHandler(this.btnChooseOutputDir_Click);
		// 
		// tbOutputDir
		// 
		this.tbOutputDir.Location = new System.Drawing.Point(17, 101);
		this.tbOutputDir.Name = "tbOutputDir";
		this.tbOutputDir.Size = new System.Drawing.Size(281, 20);
		this.tbOutputDir.TabIndex = 10;
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Location = new System.Drawing.Point(14, 85);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(102, 13);
		this.label2.TabIndex = 9;
		this.label2.Text = "Ausgabeverzeichnis";
		// 
		// btnChooseWorkingDir
		// 
		this.btnChooseWorkingDir.Location = new System.Drawing.Point(304, 44);
		this.btnChooseWorkingDir.Name = "btnChooseWorkingDir";
		this.btnChooseWorkingDir.Size = new System.Drawing.Size(28, 23);
		this.btnChooseWorkingDir.TabIndex = 8;
		this.btnChooseWorkingDir.Text = "...";
		this.btnChooseWorkingDir.UseVisualStyleBackColor = true;
		this.btnChooseWorkingDir.Click += new System.EventHandler(this.btnChooseWorkingDir_Click);
		// 
		// tbWorkingDir
		// 
		this.tbWorkingDir.Location = new System.Drawing.Point(17, 46);
		this.tbWorkingDir.Name = "tbWorkingDir";
		this.tbWorkingDir.Size = new System.Drawing.Size(281, 20);
		this.tbWorkingDir.TabIndex = 7;
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(14, 30);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(92, 13);
		this.label1.TabIndex = 6;
		this.label1.Text = "Arbeitsverzeichnis";
		// 
		// tpProgramm
		// 
		this.tpProgramm.Controls.Add(this.groupBox4);
		this.tpProgramm.Location = new System.Drawing.Point(4, 22);
		this.tpProgramm.Name = "tpProgramm";
		this.tpProgramm.Padding = new System.Windows.Forms.Padding(3);
		this.tpProgramm.Size = new System.Drawing.Size(422, 367);
		this.tpProgramm.TabIndex = 4;
		this.tpProgramm.Text = "Programm";
		this.tpProgramm.UseVisualStyleBackColor = true;
		// 
		// groupBox4
		// 
		this.groupBox4.Controls.Add(this.chkRandomDelay);
		this.groupBox4.Controls.Add(this.chkLinkWaypoints);
		this.groupBox4.Controls.Add(this.chkGoogleMapsWaypoints);
		this.groupBox4.Controls.Add(this.label35);
		this.groupBox4.Controls.Add(this.cbLoadDelay);
		this.groupBox4.Controls.Add(this.label34);
		this.groupBox4.Controls.Add(this.label33);
		this.groupBox4.Controls.Add(this.tbColorAgeWP);
		this.groupBox4.Controls.Add(this.label32);
		this.groupBox4.Controls.Add(this.label31);
		this.groupBox4.Controls.Add(this.chkShowToolTips);
		this.groupBox4.Controls.Add(this.cbGMZoom);
		this.groupBox4.Controls.Add(this.label24);
		this.groupBox4.Controls.Add(this.label23);
		this.groupBox4.Controls.Add(this.tbColorAge);
		this.groupBox4.Controls.Add(this.label22);
		this.groupBox4.Controls.Add(this.label21);
		this.groupBox4.Controls.Add(this.tbMaxShowAfterRadSearch);
		this.groupBox4.Controls.Add(this.label20);
		this.groupBox4.Controls.Add(this.label19);
		this.groupBox4.Controls.Add(this.chkShowInfoDialogs);
		this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox4.Location = new System.Drawing.Point(3, 3);
		this.groupBox4.Name = "groupBox4";
		this.groupBox4.Size = new System.Drawing.Size(416, 361);
		this.groupBox4.TabIndex = 0;
		this.groupBox4.TabStop = false;
		this.groupBox4.Text = "Programmparameter";
		// 
		// chkRandomDelay
		// 
		this.chkRandomDelay.AutoSize = true;
		this.chkRandomDelay.Location = new System.Drawing.Point(33, 318);
		this.chkRandomDelay.Name = "chkRandomDelay";
		this.chkRandomDelay.Size = new System.Drawing.Size(194, 17);
		this.chkRandomDelay.TabIndex = 21;
		this.chkRandomDelay.Text = "20% zufällige Verzögerung zugeben";
		this.chkRandomDelay.UseVisualStyleBackColor = true;
		// 
		// chkLinkWaypoints
		// 
		this.chkLinkWaypoints.AutoSize = true;
		this.chkLinkWaypoints.Checked = true;
		this.chkLinkWaypoints.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkLinkWaypoints.Location = new System.Drawing.Point(33, 261);
		this.chkLinkWaypoints.Name = "chkLinkWaypoints";
		this.chkLinkWaypoints.Size = new System.Drawing.Size(189, 17);
		this.chkLinkWaypoints.TabIndex = 20;
		this.chkLinkWaypoints.Text = "Wegpunkte mit Polylinie verbinden";
		this.chkLinkWaypoints.UseVisualStyleBackColor = true;
		// 
		// chkGoogleMapsWaypoints
		// 
		this.chkGoogleMapsWaypoints.AutoSize = true;
		this.chkGoogleMapsWaypoints.Checked = true;
		this.chkGoogleMapsWaypoints.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkGoogleMapsWaypoints.Location = new System.Drawing.Point(33, 237);
		this.chkGoogleMapsWaypoints.Name = "chkGoogleMapsWaypoints";
		this.chkGoogleMapsWaypoints.Size = new System.Drawing.Size(312, 17);
		this.chkGoogleMapsWaypoints.TabIndex = 19;
		this.chkGoogleMapsWaypoints.Text = "erweiterte Anzeige mit Zusatzwegpunkten (wenn vorhanden)";
		this.chkGoogleMapsWaypoints.UseVisualStyleBackColor = true;
		// 
		// label35
		// 
		this.label35.AutoSize = true;
		this.label35.Location = new System.Drawing.Point(333, 294);
		this.label35.Name = "label35";
		this.label35.Size = new System.Drawing.Size(56, 13);
		this.label35.TabIndex = 18;
		this.label35.Text = "Sekunden";
		// 
		// cbLoadDelay
		// 
		this.cbLoadDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbLoadDelay.FormattingEnabled = true;
		this.cbLoadDelay.Items.AddRange(new object[] {
			"2",
			"3",
			"5",
			"10",
			"15",
			"20",
			"30"});
		this.cbLoadDelay.Location = new System.Drawing.Point(261, 291);
		this.cbLoadDelay.Name = "cbLoadDelay";
		this.cbLoadDelay.Size = new System.Drawing.Size(65, 21);
		this.cbLoadDelay.TabIndex = 17;
		// 
		// label34
		// 
		this.label34.AutoSize = true;
		this.label34.Location = new System.Drawing.Point(13, 294);
		this.label34.Name = "label34";
		this.label34.Size = new System.Drawing.Size(229, 13);
		this.label34.TabIndex = 16;
		this.label34.Text = "Verzögerung beim Laden von Beschreibungen:";
		// 
		// label33
		// 
		this.label33.AutoSize = true;
		this.label33.Location = new System.Drawing.Point(119, 174);
		this.label33.Name = "label33";
		this.label33.Size = new System.Drawing.Size(207, 13);
		this.label33.TabIndex = 15;
		this.label33.Text = "Tagen in die Datenbank eingefügt wurden";
		// 
		// tbColorAgeWP
		// 
		this.tbColorAgeWP.Location = new System.Drawing.Point(44, 171);
		this.tbColorAgeWP.Name = "tbColorAgeWP";
		this.tbColorAgeWP.Size = new System.Drawing.Size(69, 20);
		this.tbColorAgeWP.TabIndex = 14;
		this.tbColorAgeWP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnlyNumsAndComma);
		// 
		// label32
		// 
		this.label32.AutoSize = true;
		this.label32.Location = new System.Drawing.Point(13, 174);
		this.label32.Name = "label32";
		this.label32.Size = new System.Drawing.Size(20, 13);
		this.label32.TabIndex = 13;
		this.label32.Text = "als";
		// 
		// label31
		// 
		this.label31.AutoSize = true;
		this.label31.Location = new System.Drawing.Point(13, 155);
		this.label31.Name = "label31";
		this.label31.Size = new System.Drawing.Size(334, 13);
		this.label31.TabIndex = 12;
		this.label31.Text = "Im Waypoint-Collector Caches farblich kennzeichnen, die vor weniger";
		// 
		// chkShowToolTips
		// 
		this.chkShowToolTips.AutoSize = true;
		this.chkShowToolTips.Checked = true;
		this.chkShowToolTips.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkShowToolTips.Location = new System.Drawing.Point(296, 29);
		this.chkShowToolTips.Name = "chkShowToolTips";
		this.chkShowToolTips.Size = new System.Drawing.Size(103, 17);
		this.chkShowToolTips.TabIndex = 11;
		this.chkShowToolTips.Text = "Tooltipps zeigen";
		this.chkShowToolTips.UseVisualStyleBackColor = true;
		// 
		// cbGMZoom
		// 
		this.cbGMZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbGMZoom.FormattingEnabled = true;
		this.cbGMZoom.Items.AddRange(new object[] {
			"1",
			"2",
			"3",
			"4",
			"5",
			"6",
			"7",
			"8",
			"9",
			"10",
			"11",
			"12",
			"13",
			"14",
			"15",
			"16",
			"17"});
		this.cbGMZoom.Location = new System.Drawing.Point(261, 210);
		this.cbGMZoom.Name = "cbGMZoom";
		this.cbGMZoom.Size = new System.Drawing.Size(64, 21);
		this.cbGMZoom.TabIndex = 10;
		// 
		// label24
		// 
		this.label24.AutoSize = true;
		this.label24.Location = new System.Drawing.Point(13, 213);
		this.label24.Name = "label24";
		this.label24.Size = new System.Drawing.Size(242, 13);
		this.label24.TabIndex = 9;
		this.label24.Text = "GoogleMaps-Zoomfaktor bei Cache-Lageanzeige:";
		// 
		// label23
		// 
		this.label23.AutoSize = true;
		this.label23.Location = new System.Drawing.Point(119, 116);
		this.label23.Name = "label23";
		this.label23.Size = new System.Drawing.Size(48, 13);
		this.label23.TabIndex = 8;
		this.label23.Text = "Tage ist.";
		// 
		// tbColorAge
		// 
		this.tbColorAge.Location = new System.Drawing.Point(42, 113);
		this.tbColorAge.Name = "tbColorAge";
		this.tbColorAge.Size = new System.Drawing.Size(71, 20);
		this.tbColorAge.TabIndex = 7;
		this.tbColorAge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnlyNumsAndComma);
		// 
		// label22
		// 
		this.label22.AutoSize = true;
		this.label22.Location = new System.Drawing.Point(13, 116);
		this.label22.Name = "label22";
		this.label22.Size = new System.Drawing.Size(20, 13);
		this.label22.TabIndex = 6;
		this.label22.Text = "als";
		// 
		// label21
		// 
		this.label21.AutoSize = true;
		this.label21.Location = new System.Drawing.Point(13, 97);
		this.label21.Name = "label21";
		this.label21.Size = new System.Drawing.Size(359, 13);
		this.label21.TabIndex = 5;
		this.label21.Text = "Im Hauptfenster Caches farblich kennzeichnen, deren Beschreibung neuer";
		// 
		// tbMaxShowAfterRadSearch
		// 
		this.tbMaxShowAfterRadSearch.Location = new System.Drawing.Point(64, 59);
		this.tbMaxShowAfterRadSearch.Name = "tbMaxShowAfterRadSearch";
		this.tbMaxShowAfterRadSearch.Size = new System.Drawing.Size(49, 20);
		this.tbMaxShowAfterRadSearch.TabIndex = 4;
		// 
		// label20
		// 
		this.label20.AutoSize = true;
		this.label20.Location = new System.Drawing.Point(119, 62);
		this.label20.Name = "label20";
		this.label20.Size = new System.Drawing.Size(250, 13);
		this.label20.TabIndex = 3;
		this.label20.Text = "Caches nach GPX-Import und Radiussuche melden";
		// 
		// label19
		// 
		this.label19.AutoSize = true;
		this.label19.Location = new System.Drawing.Point(13, 62);
		this.label19.Name = "label19";
		this.label19.Size = new System.Drawing.Size(45, 13);
		this.label19.TabIndex = 1;
		this.label19.Text = "Maximal";
		// 
		// chkShowInfoDialogs
		// 
		this.chkShowInfoDialogs.AutoSize = true;
		this.chkShowInfoDialogs.Checked = true;
		this.chkShowInfoDialogs.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkShowInfoDialogs.Location = new System.Drawing.Point(16, 29);
		this.chkShowInfoDialogs.Name = "chkShowInfoDialogs";
		this.chkShowInfoDialogs.Size = new System.Drawing.Size(267, 17);
		this.chkShowInfoDialogs.TabIndex = 0;
		this.chkShowInfoDialogs.Text = "Informationsdialoge nach erfolgten Aktionen zeigen";
		this.chkShowInfoDialogs.UseVisualStyleBackColor = true;
		// 
		// tpStandorte
		// 
		this.tpStandorte.Controls.Add(this.groupBox1);
		this.tpStandorte.Location = new System.Drawing.Point(4, 22);
		this.tpStandorte.Name = "tpStandorte";
		this.tpStandorte.Padding = new System.Windows.Forms.Padding(3);
		this.tpStandorte.Size = new System.Drawing.Size(422, 367);
		this.tpStandorte.TabIndex = 3;
		this.tpStandorte.Text = "Standorte";
		this.tpStandorte.UseVisualStyleBackColor = true;
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.label4);
		this.groupBox1.Controls.Add(this.btnNewHome);
		this.groupBox1.Controls.Add(this.label3);
		this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox1.Location = new System.Drawing.Point(3, 3);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(416, 361);
		this.groupBox1.TabIndex = 3;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Standorte (Homes)";
		// 
		// label4
		// 
		this.label4.Location = new System.Drawing.Point(14, 158);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(300, 49);
		this.label4.TabIndex = 5;
		this.label4.Text = "Durch Anklicken eines Standortes unter \"Standorte\" im Baum links kann der gewählt" +
	"e Standort geändert oder gelöscht werden.";
		// 
		// btnNewHome
		// 
		this.btnNewHome.Location = new System.Drawing.Point(232, 87);
		this.btnNewHome.Name = "btnNewHome";
		this.btnNewHome.Size = new System.Drawing.Size(75, 23);
		this.btnNewHome.TabIndex = 4;
		this.btnNewHome.Text = "Neu";
		this.btnNewHome.UseVisualStyleBackColor = true;
		this.btnNewHome.Click += new System.EventHandler(this.btnNewHome_Click);
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(14, 37);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(315, 45);
		this.label3.TabIndex = 3;
		this.label3.Text = "Button \"Neu\" erlaubt die Eingabe eines neuen Standortes. Dieser erscheint mit dem" +
	" gewählten Namen anschließend im Optionenbaum links unter \"Standorte\".";
		// 
		// tpHomes
		// 
		this.tpHomes.Controls.Add(this.groupBox3);
		this.tpHomes.Location = new System.Drawing.Point(4, 22);
		this.tpHomes.Name = "tpHomes";
		this.tpHomes.Padding = new System.Windows.Forms.Padding(3);
		this.tpHomes.Size = new System.Drawing.Size(422, 367);
		this.tpHomes.TabIndex = 1;
		this.tpHomes.Text = "Homes";
		this.tpHomes.UseVisualStyleBackColor = true;
		// 
		// groupBox3
		// 
		this.groupBox3.Controls.Add(this.label18);
		this.groupBox3.Controls.Add(this.cbRadSearch);
		this.groupBox3.Controls.Add(this.label17);
		this.groupBox3.Controls.Add(this.btnEraseSto);
		this.groupBox3.Controls.Add(this.btnChangeCoords);
		this.groupBox3.Controls.Add(this.lblKoords);
		this.groupBox3.Controls.Add(this.label8);
		this.groupBox3.Controls.Add(this.tbStandortName);
		this.groupBox3.Controls.Add(this.label7);
		this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox3.Location = new System.Drawing.Point(3, 3);
		this.groupBox3.Name = "groupBox3";
		this.groupBox3.Size = new System.Drawing.Size(416, 361);
		this.groupBox3.TabIndex = 1;
		this.groupBox3.TabStop = false;
		this.groupBox3.Text = "Standort anzeigen / ändern / löschen";
		// 
		// label18
		// 
		this.label18.AutoSize = true;
		this.label18.Location = new System.Drawing.Point(144, 188);
		this.label18.Name = "label18";
		this.label18.Size = new System.Drawing.Size(50, 13);
		this.label18.TabIndex = 8;
		this.label18.Text = "Kilometer";
		// 
		// cbRadSearch
		// 
		this.cbRadSearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbRadSearch.FormattingEnabled = true;
		this.cbRadSearch.Items.AddRange(new object[] {
			"Keine Radiussuche",
			"1",
			"2",
			"3",
			"5",
			"10",
			"15",
			"20",
			"25",
			"30",
			"40",
			"50",
			"60",
			"75",
			"100",
			"150"});
		this.cbRadSearch.Location = new System.Drawing.Point(20, 185);
		this.cbRadSearch.Name = "cbRadSearch";
		this.cbRadSearch.Size = new System.Drawing.Size(118, 21);
		this.cbRadSearch.TabIndex = 7;
		this.cbRadSearch.SelectedIndexChanged += new System.EventHandler(this.cbRadSearch_SelectedIndexChanged);
		// 
		// label17
		// 
		this.label17.AutoSize = true;
		this.label17.Location = new System.Drawing.Point(17, 159);
		this.label17.Name = "label17";
		this.label17.Size = new System.Drawing.Size(325, 13);
		this.label17.TabIndex = 6;
		this.label17.Text = "Default-Abstand für Radiussuche nach Einfügen neuer Datensätze:";
		// 
		// btnEraseSto
		// 
		this.btnEraseSto.Location = new System.Drawing.Point(20, 272);
		this.btnEraseSto.Name = "btnEraseSto";
		this.btnEraseSto.Size = new System.Drawing.Size(138, 23);
		this.btnEraseSto.TabIndex = 5;
		this.btnEraseSto.Text = "diesen Standort löschen";
		this.btnEraseSto.UseVisualStyleBackColor = true;
		this.btnEraseSto.Click += new System.EventHandler(this.btnEraseSto_Click);
		// 
		// btnChangeCoords
		// 
		this.btnChangeCoords.Location = new System.Drawing.Point(20, 112);
		this.btnChangeCoords.Name = "btnChangeCoords";
		this.btnChangeCoords.Size = new System.Drawing.Size(138, 23);
		this.btnChangeCoords.TabIndex = 4;
		this.btnChangeCoords.Text = "Koordinaten ändern...";
		this.btnChangeCoords.UseVisualStyleBackColor = true;
		this.btnChangeCoords.Click += new System.EventHandler(this.btnChangeCoords_Click);
		// 
		// lblKoords
		// 
		this.lblKoords.AutoSize = true;
		this.lblKoords.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblKoords.Location = new System.Drawing.Point(90, 85);
		this.lblKoords.Name = "lblKoords";
		this.lblKoords.Size = new System.Drawing.Size(68, 15);
		this.lblKoords.TabIndex = 3;
		this.lblKoords.Text = "lblKoords";
		// 
		// label8
		// 
		this.label8.AutoSize = true;
		this.label8.Location = new System.Drawing.Point(17, 87);
		this.label8.Name = "label8";
		this.label8.Size = new System.Drawing.Size(67, 13);
		this.label8.TabIndex = 2;
		this.label8.Text = "Koordinaten:";
		// 
		// tbStandortName
		// 
		this.tbStandortName.Location = new System.Drawing.Point(20, 47);
		this.tbStandortName.Name = "tbStandortName";
		this.tbStandortName.Size = new System.Drawing.Size(309, 20);
		this.tbStandortName.TabIndex = 1;
		this.tbStandortName.TextChanged += new System.EventHandler(this.tbStandortName_TextChanged);
		this.tbStandortName.Leave += new System.EventHandler(this.tbStandortName_Leave);
		// 
		// label7
		// 
		this.label7.AutoSize = true;
		this.label7.Location = new System.Drawing.Point(17, 27);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(106, 13);
		this.label7.TabIndex = 0;
		this.label7.Text = "Name des Standorts:";
		// 
		// tabPage1
		// 
		this.tabPage1.Controls.Add(this.groupBox6);
		this.tabPage1.Location = new System.Drawing.Point(4, 22);
		this.tabPage1.Name = "tabPage1";
		this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
		this.tabPage1.Size = new System.Drawing.Size(422, 367);
		this.tabPage1.TabIndex = 5;
		this.tabPage1.Text = "Internet";
		this.tabPage1.UseVisualStyleBackColor = true;
		// 
		// groupBox6
		// 
		this.groupBox6.Controls.Add(this.groupBox7);
		this.groupBox6.Controls.Add(this.gbProxy);
		this.groupBox6.Controls.Add(this.cbUseProxy);
		this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox6.Location = new System.Drawing.Point(3, 3);
		this.groupBox6.Name = "groupBox6";
		this.groupBox6.Size = new System.Drawing.Size(416, 361);
		this.groupBox6.TabIndex = 0;
		this.groupBox6.TabStop = false;
		this.groupBox6.Text = "Interneteinstellungen";
		// 
		// groupBox7
		// 
		this.groupBox7.Controls.Add(this.label15);
		this.groupBox7.Controls.Add(this.tbBrowser);
		this.groupBox7.Controls.Add(this.rbBrowser2);
		this.groupBox7.Controls.Add(this.rbBrowser1);
		this.groupBox7.Location = new System.Drawing.Point(16, 232);
		this.groupBox7.Name = "groupBox7";
		this.groupBox7.Size = new System.Drawing.Size(382, 112);
		this.groupBox7.TabIndex = 2;
		this.groupBox7.TabStop = false;
		this.groupBox7.Text = "Bei Darstellung von Internet-Resourcen (Karten, Originalseiten etc.)";
		// 
		// label15
		// 
		this.label15.AutoSize = true;
		this.label15.Location = new System.Drawing.Point(15, 71);
		this.label15.Name = "label15";
		this.label15.Size = new System.Drawing.Size(66, 13);
		this.label15.TabIndex = 3;
		this.label15.Text = "Pfad+Name:";
		// 
		// tbBrowser
		// 
		this.tbBrowser.Location = new System.Drawing.Point(86, 68);
		this.tbBrowser.Name = "tbBrowser";
		this.tbBrowser.Size = new System.Drawing.Size(273, 20);
		this.tbBrowser.TabIndex = 2;
		this.tbBrowser.Text = "C:\\Program Files\\Mozilla Firefox\\firefox.exe";
		// 
		// rbBrowser2
		// 
		this.rbBrowser2.AutoSize = true;
		this.rbBrowser2.Location = new System.Drawing.Point(18, 44);
		this.rbBrowser2.Name = "rbBrowser2";
		this.rbBrowser2.Size = new System.Drawing.Size(193, 17);
		this.rbBrowser2.TabIndex = 1;
		this.rbBrowser2.Text = "den folgenden Browser verwenden:";
		this.rbBrowser2.UseVisualStyleBackColor = true;
		// 
		// rbBrowser1
		// 
		this.rbBrowser1.AutoSize = true;
		this.rbBrowser1.Checked = true;
		this.rbBrowser1.Location = new System.Drawing.Point(18, 20);
		this.rbBrowser1.Name = "rbBrowser1";
		this.rbBrowser1.Size = new System.Drawing.Size(279, 17);
		this.rbBrowser1.TabIndex = 0;
		this.rbBrowser1.TabStop = true;
		this.rbBrowser1.Text = "den im System eingestellten Standardbrowser nehmen";
		this.rbBrowser1.UseVisualStyleBackColor = true;
		// 
		// gbProxy
		// 
		this.gbProxy.Controls.Add(this.label14);
		this.gbProxy.Controls.Add(this.tbProxyDomain);
		this.gbProxy.Controls.Add(this.label13);
		this.gbProxy.Controls.Add(this.label12);
		this.gbProxy.Controls.Add(this.label11);
		this.gbProxy.Controls.Add(this.tbProxyPass);
		this.gbProxy.Controls.Add(this.tbProxyUser);
		this.gbProxy.Controls.Add(this.rbProxyAuth3);
		this.gbProxy.Controls.Add(this.rbProxyAuth2);
		this.gbProxy.Controls.Add(this.rbProxyAuth1);
		this.gbProxy.Controls.Add(this.tbProxyPort);
		this.gbProxy.Controls.Add(this.label10);
		this.gbProxy.Controls.Add(this.tbProxyServer);
		this.gbProxy.Controls.Add(this.label9);
		this.gbProxy.Enabled = false;
		this.gbProxy.Location = new System.Drawing.Point(16, 44);
		this.gbProxy.Name = "gbProxy";
		this.gbProxy.Size = new System.Drawing.Size(382, 182);
		this.gbProxy.TabIndex = 1;
		this.gbProxy.TabStop = false;
		this.gbProxy.Text = "Proxyeinstellungen";
		// 
		// label14
		// 
		this.label14.AutoSize = true;
		this.label14.Location = new System.Drawing.Point(309, 155);
		this.label14.Name = "label14";
		this.label14.Size = new System.Drawing.Size(50, 13);
		this.label14.TabIndex = 13;
		this.label14.Text = "(optional)";
		// 
		// tbProxyDomain
		// 
		this.tbProxyDomain.Location = new System.Drawing.Point(96, 152);
		this.tbProxyDomain.Name = "tbProxyDomain";
		this.tbProxyDomain.Size = new System.Drawing.Size(207, 20);
		this.tbProxyDomain.TabIndex = 12;
		// 
		// label13
		// 
		this.label13.AutoSize = true;
		this.label13.Location = new System.Drawing.Point(47, 155);
		this.label13.Name = "label13";
		this.label13.Size = new System.Drawing.Size(46, 13);
		this.label13.TabIndex = 11;
		this.label13.Text = "Domain:";
		// 
		// label12
		// 
		this.label12.AutoSize = true;
		this.label12.Enabled = false;
		this.label12.Location = new System.Drawing.Point(36, 128);
		this.label12.Name = "label12";
		this.label12.Size = new System.Drawing.Size(58, 13);
		this.label12.TabIndex = 10;
		this.label12.Text = "Username:";
		// 
		// label11
		// 
		this.label11.AutoSize = true;
		this.label11.Enabled = false;
		this.label11.Location = new System.Drawing.Point(206, 128);
		this.label11.Name = "label11";
		this.label11.Size = new System.Drawing.Size(53, 13);
		this.label11.TabIndex = 9;
		this.label11.Text = "Passwort:";
		// 
		// tbProxyPass
		// 
		this.tbProxyPass.Enabled = false;
		this.tbProxyPass.Location = new System.Drawing.Point(263, 125);
		this.tbProxyPass.Name = "tbProxyPass";
		this.tbProxyPass.PasswordChar = '*';
		this.tbProxyPass.Size = new System.Drawing.Size(96, 20);
		this.tbProxyPass.TabIndex = 8;
		// 
		// tbProxyUser
		// 
		this.tbProxyUser.Enabled = false;
		this.tbProxyUser.Location = new System.Drawing.Point(96, 125);
		this.tbProxyUser.Name = "tbProxyUser";
		this.tbProxyUser.Size = new System.Drawing.Size(96, 20);
		this.tbProxyUser.TabIndex = 7;
		// 
		// rbProxyAuth3
		// 
		this.rbProxyAuth3.AutoSize = true;
		this.rbProxyAuth3.Location = new System.Drawing.Point(18, 103);
		this.rbProxyAuth3.Name = "rbProxyAuth3";
		this.rbProxyAuth3.Size = new System.Drawing.Size(208, 17);
		this.rbProxyAuth3.TabIndex = 6;
		this.rbProxyAuth3.TabStop = true;
		this.rbProxyAuth3.Text = "anmelden mit Username und Passwort:";
		this.rbProxyAuth3.UseVisualStyleBackColor = true;
		this.rbProxyAuth3.CheckedChanged += new System.EventHandler(this.rbProxyAuth3_CheckedChanged);
		// 
		// rbProxyAuth2
		// 
		this.rbProxyAuth2.AutoSize = true;
		this.rbProxyAuth2.Location = new System.Drawing.Point(18, 78);
		this.rbProxyAuth2.Name = "rbProxyAuth2";
		this.rbProxyAuth2.Size = new System.Drawing.Size(188, 17);
		this.rbProxyAuth2.TabIndex = 5;
		this.rbProxyAuth2.Text = "anmelden mit Standard-Credentials";
		this.rbProxyAuth2.UseVisualStyleBackColor = true;
		// 
		// rbProxyAuth1
		// 
		this.rbProxyAuth1.AutoSize = true;
		this.rbProxyAuth1.Checked = true;
		this.rbProxyAuth1.Location = new System.Drawing.Point(18, 54);
		this.rbProxyAuth1.Name = "rbProxyAuth1";
		this.rbProxyAuth1.Size = new System.Drawing.Size(105, 17);
		this.rbProxyAuth1.TabIndex = 4;
		this.rbProxyAuth1.TabStop = true;
		this.rbProxyAuth1.Text = "ohne Anmeldung";
		this.rbProxyAuth1.UseVisualStyleBackColor = true;
		// 
		// tbProxyPort
		// 
		this.tbProxyPort.Location = new System.Drawing.Point(279, 51);
		this.tbProxyPort.Name = "tbProxyPort";
		this.tbProxyPort.Size = new System.Drawing.Size(80, 20);
		this.tbProxyPort.TabIndex = 3;
		// 
		// label10
		// 
		this.label10.AutoSize = true;
		this.label10.Location = new System.Drawing.Point(222, 54);
		this.label10.Name = "label10";
		this.label10.Size = new System.Drawing.Size(54, 13);
		this.label10.TabIndex = 2;
		this.label10.Text = "Proxyport:";
		// 
		// tbProxyServer
		// 
		this.tbProxyServer.Location = new System.Drawing.Point(86, 24);
		this.tbProxyServer.Name = "tbProxyServer";
		this.tbProxyServer.Size = new System.Drawing.Size(273, 20);
		this.tbProxyServer.TabIndex = 1;
		// 
		// label9
		// 
		this.label9.AutoSize = true;
		this.label9.Location = new System.Drawing.Point(15, 27);
		this.label9.Name = "label9";
		this.label9.Size = new System.Drawing.Size(65, 13);
		this.label9.TabIndex = 0;
		this.label9.Text = "Proxyserver:";
		// 
		// cbUseProxy
		// 
		this.cbUseProxy.AutoSize = true;
		this.cbUseProxy.Location = new System.Drawing.Point(16, 20);
		this.cbUseProxy.Name = "cbUseProxy";
		this.cbUseProxy.Size = new System.Drawing.Size(174, 17);
		this.cbUseProxy.TabIndex = 0;
		this.cbUseProxy.Text = "Internet über Proxy ansprechen";
		this.cbUseProxy.UseVisualStyleBackColor = true;
		this.cbUseProxy.CheckedChanged += new System.EventHandler(this.cbUseProxy_CheckedChanged);
		// 
		// tabPage2
		// 
		this.tabPage2.Controls.Add(this.groupBox8);
		this.tabPage2.Location = new System.Drawing.Point(4, 22);
		this.tabPage2.Name = "tabPage2";
		this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
		this.tabPage2.Size = new System.Drawing.Size(422, 367);
		this.tabPage2.TabIndex = 6;
		this.tabPage2.Text = "Datenbank";
		this.tabPage2.UseVisualStyleBackColor = true;
		// 
		// groupBox8
		// 
		this.groupBox8.Controls.Add(this.label30);
		this.groupBox8.Controls.Add(this.cbArchiveRefresh);
		this.groupBox8.Controls.Add(this.ckAutoloadArchive);
		this.groupBox8.Controls.Add(this.tbArchiveURL);
		this.groupBox8.Controls.Add(this.label29);
		this.groupBox8.Controls.Add(this.paDB);
		this.groupBox8.Controls.Add(this.cbUseInternetDB);
		this.groupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox8.Location = new System.Drawing.Point(3, 3);
		this.groupBox8.Name = "groupBox8";
		this.groupBox8.Size = new System.Drawing.Size(416, 361);
		this.groupBox8.TabIndex = 0;
		this.groupBox8.TabStop = false;
		this.groupBox8.Text = "Datenbank";
		// 
		// label30
		// 
		this.label30.AutoSize = true;
		this.label30.Location = new System.Drawing.Point(270, 50);
		this.label30.Name = "label30";
		this.label30.Size = new System.Drawing.Size(61, 13);
		this.label30.TabIndex = 6;
		this.label30.Text = "Tage laden";
		// 
		// cbArchiveRefresh
		// 
		this.cbArchiveRefresh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbArchiveRefresh.FormattingEnabled = true;
		this.cbArchiveRefresh.Items.AddRange(new object[] {
			"1",
			"2",
			"3",
			"5",
			"7",
			"10",
			"14",
			"21",
			"28"});
		this.cbArchiveRefresh.Location = new System.Drawing.Point(211, 47);
		this.cbArchiveRefresh.Name = "cbArchiveRefresh";
		this.cbArchiveRefresh.Size = new System.Drawing.Size(53, 21);
		this.cbArchiveRefresh.TabIndex = 5;
		// 
		// ckAutoloadArchive
		// 
		this.ckAutoloadArchive.AutoSize = true;
		this.ckAutoloadArchive.Location = new System.Drawing.Point(73, 49);
		this.ckAutoloadArchive.Name = "ckAutoloadArchive";
		this.ckAutoloadArchive.Size = new System.Drawing.Size(135, 17);
		this.ckAutoloadArchive.TabIndex = 4;
		this.ckAutoloadArchive.Text = "Archiv automatisch alle";
		this.ckAutoloadArchive.UseVisualStyleBackColor = true;
		this.ckAutoloadArchive.CheckedChanged += new System.EventHandler(this.ckAutoloadArchive_CheckedChanged);
		// 
		// tbArchiveURL
		// 
		this.tbArchiveURL.Location = new System.Drawing.Point(65, 20);
		this.tbArchiveURL.Name = "tbArchiveURL";
		this.tbArchiveURL.Size = new System.Drawing.Size(333, 20);
		this.tbArchiveURL.TabIndex = 3;
		// 
		// label29
		// 
		this.label29.AutoSize = true;
		this.label29.Location = new System.Drawing.Point(7, 23);
		this.label29.Name = "label29";
		this.label29.Size = new System.Drawing.Size(58, 13);
		this.label29.TabIndex = 2;
		this.label29.Text = "Archiv-DB:";
		// 
		// paDB
		// 
		this.paDB.Controls.Add(this.ckOverwriteExistingCaches);
		this.paDB.Controls.Add(this.cbUpdateerinnerung);
		this.paDB.Controls.Add(this.label28);
		this.paDB.Controls.Add(this.label27);
		this.paDB.Controls.Add(this.label26);
		this.paDB.Controls.Add(this.clbCountries);
		this.paDB.Controls.Add(this.tbDBURL);
		this.paDB.Controls.Add(this.label25);
		this.paDB.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.paDB.Enabled = false;
		this.paDB.Location = new System.Drawing.Point(3, 117);
		this.paDB.Name = "paDB";
		this.paDB.Size = new System.Drawing.Size(410, 241);
		this.paDB.TabIndex = 1;
		// 
		// ckOverwriteExistingCaches
		// 
		this.ckOverwriteExistingCaches.Location = new System.Drawing.Point(264, 91);
		this.ckOverwriteExistingCaches.Name = "ckOverwriteExistingCaches";
		this.ckOverwriteExistingCaches.Size = new System.Drawing.Size(131, 34);
		this.ckOverwriteExistingCaches.TabIndex = 7;
		this.ckOverwriteExistingCaches.Text = "vorhandene Caches überschreiben";
		this.ckOverwriteExistingCaches.UseVisualStyleBackColor = true;
		// 
		// cbUpdateerinnerung
		// 
		this.cbUpdateerinnerung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbUpdateerinnerung.FormattingEnabled = true;
		this.cbUpdateerinnerung.Items.AddRange(new object[] {
			"nie erinnern",
			"nach 1 Tag",
			"nach 3 Tagen",
			"nach 1 Woche",
			"nach 2 Wochen",
			"nach 4 Wochen"});
		this.cbUpdateerinnerung.Location = new System.Drawing.Point(264, 50);
		this.cbUpdateerinnerung.Name = "cbUpdateerinnerung";
		this.cbUpdateerinnerung.Size = new System.Drawing.Size(131, 21);
		this.cbUpdateerinnerung.TabIndex = 6;
		// 
		// label28
		// 
		this.label28.AutoSize = true;
		this.label28.Location = new System.Drawing.Point(261, 33);
		this.label28.Name = "label28";
		this.label28.Size = new System.Drawing.Size(99, 13);
		this.label28.TabIndex = 5;
		this.label28.Text = "Update-Erinnerung:";
		// 
		// label27
		// 
		this.label27.AutoSize = true;
		this.label27.Location = new System.Drawing.Point(4, 221);
		this.label27.Name = "label27";
		this.label27.Size = new System.Drawing.Size(227, 13);
		this.label27.TabIndex = 4;
		this.label27.Text = "(zu ladende Länder bitte in der Liste markieren)";
		// 
		// label26
		// 
		this.label26.AutoSize = true;
		this.label26.Location = new System.Drawing.Point(4, 33);
		this.label26.Name = "label26";
		this.label26.Size = new System.Drawing.Size(97, 13);
		this.label26.TabIndex = 3;
		this.label26.Text = "verfügbare Länder:";
		// 
		// clbCountries
		// 
		this.clbCountries.CheckOnClick = true;
		this.clbCountries.FormattingEnabled = true;
		this.clbCountries.Location = new System.Drawing.Point(7, 49);
		this.clbCountries.Name = "clbCountries";
		this.clbCountries.Size = new System.Drawing.Size(239, 169);
		this.clbCountries.TabIndex = 2;
		// 
		// tbDBURL
		// 
		this.tbDBURL.Location = new System.Drawing.Point(42, 0);
		this.tbDBURL.Name = "tbDBURL";
		this.tbDBURL.Size = new System.Drawing.Size(353, 20);
		this.tbDBURL.TabIndex = 1;
		// 
		// label25
		// 
		this.label25.AutoSize = true;
		this.label25.Location = new System.Drawing.Point(4, 4);
		this.label25.Name = "label25";
		this.label25.Size = new System.Drawing.Size(32, 13);
		this.label25.TabIndex = 0;
		this.label25.Text = "URL:";
		// 
		// cbUseInternetDB
		// 
		this.cbUseInternetDB.AutoSize = true;
		this.cbUseInternetDB.Location = new System.Drawing.Point(10, 94);
		this.cbUseInternetDB.Name = "cbUseInternetDB";
		this.cbUseInternetDB.Size = new System.Drawing.Size(358, 17);
		this.cbUseInternetDB.TabIndex = 0;
		this.cbUseInternetDB.Text = "Cache-Datenbank verwenden (empfohlen, wenn GPX nicht verfügbar)";
		this.cbUseInternetDB.UseVisualStyleBackColor = true;
		this.cbUseInternetDB.CheckedChanged += new System.EventHandler(this.cbUseInternetDB_CheckedChanged);
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.btnCancel);
		this.panel1.Controls.Add(this.btnSave);
		this.panel1.Controls.Add(this.label6);
		this.panel1.Controls.Add(this.label5);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panel1.Location = new System.Drawing.Point(0, 393);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(616, 43);
		this.panel1.TabIndex = 0;
		// 
		// btnCancel
		// 
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.Location = new System.Drawing.Point(529, 10);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(75, 23);
		this.btnCancel.TabIndex = 3;
		this.btnCancel.Text = "Abbrechen";
		this.btnCancel.UseVisualStyleBackColor = true;
		// 
		// btnSave
		// 
		this.btnSave.Location = new System.Drawing.Point(12, 10);
		this.btnSave.Name = "btnSave";
		this.btnSave.Size = new System.Drawing.Size(75, 23);
		this.btnSave.TabIndex = 2;
		this.btnSave.Text = "Speichern";
		this.btnSave.UseVisualStyleBackColor = true;
		this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
		// 
		// label6
		// 
		this.label6.AutoSize = true;
		this.label6.Location = new System.Drawing.Point(271, 7);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(35, 13);
		this.label6.TabIndex = 1;
		this.label6.Text = "label6";
		// 
		// label5
		// 
		this.label5.AutoSize = true;
		this.label5.Location = new System.Drawing.Point(271, 20);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(35, 13);
		this.label5.TabIndex = 0;
		this.label5.Text = "label5";
		// 
		// frmOptions
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(616, 436);
		this.Controls.Add(this.panel2);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmOptions";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Programmeinstellungen";
		this.Load += new System.EventHandler(this.frmOptions_Load);
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOptions_FormClosing);
		this.panel2.ResumeLayout(false);
		this.panel3.ResumeLayout(false);
		this.splitContainer1.Panel1.ResumeLayout(false);
		this.splitContainer1.Panel2.ResumeLayout(false);
		this.splitContainer1.ResumeLayout(false);
		this.tabCtrl.ResumeLayout(false);
		this.tpAccount.ResumeLayout(false);
		this.groupBox5.ResumeLayout(false);
		this.groupBox5.PerformLayout();
		this.tpPfade.ResumeLayout(false);
		this.groupBox2.ResumeLayout(false);
		this.groupBox2.PerformLayout();
		this.tpProgramm.ResumeLayout(false);
		this.groupBox4.ResumeLayout(false);
		this.groupBox4.PerformLayout();
		this.tpStandorte.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		this.tpHomes.ResumeLayout(false);
		this.groupBox3.ResumeLayout(false);
		this.groupBox3.PerformLayout();
		this.tabPage1.ResumeLayout(false);
		this.groupBox6.ResumeLayout(false);
		this.groupBox6.PerformLayout();
		this.groupBox7.ResumeLayout(false);
		this.groupBox7.PerformLayout();
		this.gbProxy.ResumeLayout(false);
		this.gbProxy.PerformLayout();
		this.tabPage2.ResumeLayout(false);
		this.groupBox8.ResumeLayout(false);
		this.groupBox8.PerformLayout();
		this.paDB.ResumeLayout(false);
		this.paDB.PerformLayout();
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);

	}
}
}
