namespace cs
{
	partial class frmMain
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Ausgabeverzeichnis");
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.mmDatei = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDateiGrundeinstellungen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDateiBuddyliste = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDateiLoadFinds = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuDateiBeenden = new System.Windows.Forms.ToolStripMenuItem();
			this.mmDataenbank = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReadInetDB = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditDatensatz = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuArchiveDB = new System.Windows.Forms.ToolStripMenuItem();
			this.miDMLCommands = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.datenbankBereinigenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExport = new System.Windows.Forms.ToolStripMenuItem();
			this.miGPXImport = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorOracle = new System.Windows.Forms.ToolStripSeparator();
			this.miOracleBackup = new System.Windows.Forms.ToolStripMenuItem();
			this.mmWaypoints = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuArbeitsFundUndIgnoreliste = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuLoadDescriptions = new System.Windows.Forms.ToolStripMenuItem();
			this.mmAusgabe = new System.Windows.Forms.ToolStripMenuItem();
			this.mmuCreateDescriptions = new System.Windows.Forms.ToolStripMenuItem();
			this.mmuCreateIndexFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mmTools = new System.Windows.Forms.ToolStripMenuItem();
			this.mmuGMKoords = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuGuidFromWP = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSunriseSunset = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWaypointProjection = new System.Windows.Forms.ToolStripMenuItem();
			this.rOT13VerschlüsselungToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCalcUTM = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowGPXinGoogleMaps = new System.Windows.Forms.ToolStripMenuItem();
			this.mmMobile = new System.Windows.Forms.ToolStripMenuItem();
			this.mmuCreateMobileDB = new System.Windows.Forms.ToolStripMenuItem();
			this.mmuReadFromMobileDB = new System.Windows.Forms.ToolStripMenuItem();
			this.mmHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.mmuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.openGPXFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.panel7 = new System.Windows.Forms.Panel();
			this.tvDir = new System.Windows.Forms.TreeView();
			this.mnuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCreateDir = new System.Windows.Forms.ToolStripMenuItem();
			this.edDirName = new System.Windows.Forms.ToolStripTextBox();
			this.mnuRemoveDir = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRemoveDirRecursive = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel6 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.panel9 = new System.Windows.Forms.Panel();
			this.lvCaches = new System.Windows.Forms.ListView();
			this.chWaypoint = new System.Windows.Forms.ColumnHeader();
			this.chCachename = new System.Windows.Forms.ColumnHeader();
			this.chEntf = new System.Windows.Forms.ColumnHeader();
			this.mnuCL = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCL_ShowInBrowser = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCL_ShowInGoogleMaps = new System.Windows.Forms.ToolStripMenuItem();
			this.mehrereCachesInGoogleMapsZeigenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCL_ShowMarkedInGoogleMaps = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCL_ShowAllInGoogleMaps = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCL_MarkAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCL_MarkNone = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCL_SwapMarks = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCL_MarkListCaches = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCL_cbWPLists = new System.Windows.Forms.ToolStripComboBox();
			this.mnuCL_CopyPath = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCL_DeleteCaches = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCL_PutMarkedToList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCL_cbWPLists2 = new System.Windows.Forms.ToolStripComboBox();
			this.imgListCTypes = new System.Windows.Forms.ImageList(this.components);
			this.panel8 = new System.Windows.Forms.Panel();
			this.lblListViewHeadline = new System.Windows.Forms.Label();
			this.paSpeedButtons = new System.Windows.Forms.Panel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.paBottomToolStrip = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.cbStandort = new System.Windows.Forms.ToolStripComboBox();
			this.lblStoKoords = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.tbQInfo = new System.Windows.Forms.ToolStripTextBox();
			this.btnQuickinfo = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.mainMenu.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel5.SuspendLayout();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.panel7.SuspendLayout();
			this.mnuTree.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel9.SuspendLayout();
			this.mnuCL.SuspendLayout();
			this.panel8.SuspendLayout();
			this.paSpeedButtons.SuspendLayout();
			this.paBottomToolStrip.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mmDatei,
				this.mmDataenbank,
				this.mmWaypoints,
				this.mmAusgabe,
				this.mmTools,
				this.mmMobile,
				this.mmHelp});
			this.mainMenu.Location = new System.Drawing.Point(0, 0);
			this.mainMenu.Name = "mainMenu";
			this.mainMenu.Size = new System.Drawing.Size(672, 24);
			this.mainMenu.TabIndex = 17;
			// 
			// mmDatei
			// 
			this.mmDatei.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuDateiGrundeinstellungen,
				this.mnuDateiBuddyliste,
				this.mnuDateiLoadFinds,
				this.toolStripMenuItem2,
				this.mnuDateiBeenden});
			this.mmDatei.Name = "mmDatei";
			this.mmDatei.Size = new System.Drawing.Size(44, 20);
			this.mmDatei.Text = "&Datei";
			// 
			// mnuDateiGrundeinstellungen
			// 
			this.mnuDateiGrundeinstellungen.Image = ((System.Drawing.Image)(resources.GetObject("mnuDateiGrundeinstellungen.Image")));
			this.mnuDateiGrundeinstellungen.Name = "mnuDateiGrundeinstellungen";
			this.mnuDateiGrundeinstellungen.Size = new System.Drawing.Size(288, 22);
			this.mnuDateiGrundeinstellungen.Text = "&Grundeinstellungen";
			this.mnuDateiGrundeinstellungen.Click += new System.EventHandler(this.mnuDateiGrundeinstellungen_Click);
			// 
			// mnuDateiBuddyliste
			// 
			this.mnuDateiBuddyliste.Image = ((System.Drawing.Image)(resources.GetObject("mnuDateiBuddyliste.Image")));
			this.mnuDateiBuddyliste.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuDateiBuddyliste.Name = "mnuDateiBuddyliste";
			this.mnuDateiBuddyliste.Size = new System.Drawing.Size(288, 22);
			this.mnuDateiBuddyliste.Text = "Budd&yliste";
			this.mnuDateiBuddyliste.Click += new System.EventHandler(this.mnuDateiBuddyliste_Click);
			// 
			// mnuDateiLoadFinds
			// 
			this.mnuDateiLoadFinds.Name = "mnuDateiLoadFinds";
			this.mnuDateiLoadFinds.Size = new System.Drawing.Size(288, 22);
			this.mnuDateiLoadFinds.Text = "(Eigene Funde von geocaching.com laden)";
			this.mnuDateiLoadFinds.Visible = false;
			this.mnuDateiLoadFinds.Click += new System.EventHandler(this.mnuDateiLoadFinds_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(285, 6);
			// 
			// mnuDateiBeenden
			// 
			this.mnuDateiBeenden.Name = "mnuDateiBeenden";
			this.mnuDateiBeenden.ShortcutKeyDisplayString = "Alt+F4";
			this.mnuDateiBeenden.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
			this.mnuDateiBeenden.Size = new System.Drawing.Size(288, 22);
			this.mnuDateiBeenden.Text = "&Beenden";
			this.mnuDateiBeenden.Click += new System.EventHandler(this.mnuDateiBeenden_Click);
			// 
			// mmDataenbank
			// 
			this.mmDataenbank.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuReadInetDB,
				this.mnuEditDatensatz,
				this.toolStripMenuItem1,
				this.mnuArchiveDB,
				this.miDMLCommands,
				this.toolStripSeparator5,
				this.datenbankBereinigenToolStripMenuItem,
				this.toolStripSeparator6,
				this.mnuExport,
				this.miGPXImport,
				this.toolStripSeparatorOracle,
				this.miOracleBackup});
			this.mmDataenbank.Name = "mmDataenbank";
			this.mmDataenbank.Size = new System.Drawing.Size(71, 20);
			this.mmDataenbank.Text = "Daten&bank";
			// 
			// mnuReadInetDB
			// 
			this.mnuReadInetDB.Image = ((System.Drawing.Image)(resources.GetObject("mnuReadInetDB.Image")));
			this.mnuReadInetDB.Name = "mnuReadInetDB";
			this.mnuReadInetDB.Size = new System.Drawing.Size(251, 22);
			this.mnuReadInetDB.Text = "&Internet-Datenbank einlesen";
			this.mnuReadInetDB.Click += new System.EventHandler(this.mnuReadInetDB_Click);
			// 
			// mnuEditDatensatz
			// 
			this.mnuEditDatensatz.Image = ((System.Drawing.Image)(resources.GetObject("mnuEditDatensatz.Image")));
			this.mnuEditDatensatz.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuEditDatensatz.Name = "mnuEditDatensatz";
			this.mnuEditDatensatz.Size = new System.Drawing.Size(251, 22);
			this.mnuEditDatensatz.Text = "(Datensatz manuell editieren)";
			this.mnuEditDatensatz.Visible = false;
			this.mnuEditDatensatz.Click += new System.EventHandler(this.mnuEditDatensatz_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(248, 6);
			// 
			// mnuArchiveDB
			// 
			this.mnuArchiveDB.Image = ((System.Drawing.Image)(resources.GetObject("mnuArchiveDB.Image")));
			this.mnuArchiveDB.Name = "mnuArchiveDB";
			this.mnuArchiveDB.Size = new System.Drawing.Size(251, 22);
			this.mnuArchiveDB.Text = "&Archiv-DB einlesen";
			this.mnuArchiveDB.Click += new System.EventHandler(this.mnuArchiveDB_Click);
			// 
			// miDMLCommands
			// 
			this.miDMLCommands.Name = "miDMLCommands";
			this.miDMLCommands.Size = new System.Drawing.Size(251, 22);
			this.miDMLCommands.Text = "D&ML-Kommandos eingeben";
			this.miDMLCommands.Click += new System.EventHandler(this.miDMLCommand_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(248, 6);
			// 
			// datenbankBereinigenToolStripMenuItem
			// 
			this.datenbankBereinigenToolStripMenuItem.Name = "datenbankBereinigenToolStripMenuItem";
			this.datenbankBereinigenToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
			this.datenbankBereinigenToolStripMenuItem.Text = "Datenbank &bereinigen...";
			this.datenbankBereinigenToolStripMenuItem.Click += new System.EventHandler(this.datenbankBereinigenToolStripMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(248, 6);
			// 
			// mnuExport
			// 
			this.mnuExport.Name = "mnuExport";
			this.mnuExport.Size = new System.Drawing.Size(251, 22);
			this.mnuExport.Text = "Daten e&xportieren";
			this.mnuExport.Click += new System.EventHandler(this.mnuExport_Click);
			// 
			// miGPXImport
			// 
			this.miGPXImport.Name = "miGPXImport";
			this.miGPXImport.Size = new System.Drawing.Size(251, 22);
			this.miGPXImport.Text = "GPX (PocketQuery) importieren";
			this.miGPXImport.Click += new System.EventHandler(this.mnuGPXImport_Click);
			// 
			// toolStripSeparatorOracle
			// 
			this.toolStripSeparatorOracle.Name = "toolStripSeparatorOracle";
			this.toolStripSeparatorOracle.Size = new System.Drawing.Size(248, 6);
			this.toolStripSeparatorOracle.Visible = false;
			// 
			// miOracleBackup
			// 
			this.miOracleBackup.Name = "miOracleBackup";
			this.miOracleBackup.Size = new System.Drawing.Size(251, 22);
			this.miOracleBackup.Text = "Backup der Cache-DB nach Oracle ";
			this.miOracleBackup.Visible = false;
			this.miOracleBackup.Click += new System.EventHandler(this.miOracleBackup_Click);
			// 
			// mmWaypoints
			// 
			this.mmWaypoints.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuArbeitsFundUndIgnoreliste,
				this.mnuLoadDescriptions});
			this.mmWaypoints.Name = "mmWaypoints";
			this.mmWaypoints.Size = new System.Drawing.Size(70, 20);
			this.mmWaypoints.Text = "&Waypoints";
			// 
			// mnuArbeitsFundUndIgnoreliste
			// 
			this.mnuArbeitsFundUndIgnoreliste.Image = ((System.Drawing.Image)(resources.GetObject("mnuArbeitsFundUndIgnoreliste.Image")));
			this.mnuArbeitsFundUndIgnoreliste.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuArbeitsFundUndIgnoreliste.Name = "mnuArbeitsFundUndIgnoreliste";
			this.mnuArbeitsFundUndIgnoreliste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
			this.mnuArbeitsFundUndIgnoreliste.Size = new System.Drawing.Size(228, 22);
			this.mnuArbeitsFundUndIgnoreliste.Text = "&Waypoint-Collector";
			this.mnuArbeitsFundUndIgnoreliste.Click += new System.EventHandler(this.mnuArbeitsFundUndIgnoreliste_Click);
			// 
			// mnuLoadDescriptions
			// 
			this.mnuLoadDescriptions.Image = ((System.Drawing.Image)(resources.GetObject("mnuLoadDescriptions.Image")));
			this.mnuLoadDescriptions.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuLoadDescriptions.Name = "mnuLoadDescriptions";
			this.mnuLoadDescriptions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
			this.mnuLoadDescriptions.Size = new System.Drawing.Size(228, 22);
			this.mnuLoadDescriptions.Text = "&Beschreibungen laden";
			this.mnuLoadDescriptions.Click += new System.EventHandler(this.mnuLoadDescriptions_Click);
			// 
			// mmAusgabe
			// 
			this.mmAusgabe.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mmuCreateDescriptions,
				this.mmuCreateIndexFile});
			this.mmAusgabe.Name = "mmAusgabe";
			this.mmAusgabe.Size = new System.Drawing.Size(61, 20);
			this.mmAusgabe.Text = "&Ausgabe";
			// 
			// mmuCreateDescriptions
			// 
			this.mmuCreateDescriptions.Image = ((System.Drawing.Image)(resources.GetObject("mmuCreateDescriptions.Image")));
			this.mmuCreateDescriptions.ImageTransparentColor = System.Drawing.Color.White;
			this.mmuCreateDescriptions.Name = "mmuCreateDescriptions";
			this.mmuCreateDescriptions.Size = new System.Drawing.Size(239, 22);
			this.mmuCreateDescriptions.Text = "&Cachebeschreibungen erzeugen";
			this.mmuCreateDescriptions.Click += new System.EventHandler(this.mmuCreateDescriptions_Click);
			// 
			// mmuCreateIndexFile
			// 
			this.mmuCreateIndexFile.Name = "mmuCreateIndexFile";
			this.mmuCreateIndexFile.Size = new System.Drawing.Size(239, 22);
			this.mmuCreateIndexFile.Text = "&Indexdatei erzeugen";
			this.mmuCreateIndexFile.Click += new System.EventHandler(this.mmuCreateIndexFile_Click);
			// 
			// mmTools
			// 
			this.mmTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mmuGMKoords,
				this.mnuGuidFromWP,
				this.mnuSunriseSunset,
				this.mnuWaypointProjection,
				this.rOT13VerschlüsselungToolStripMenuItem,
				this.mnuCalcUTM,
				this.mnuShowGPXinGoogleMaps});
			this.mmTools.Name = "mmTools";
			this.mmTools.Size = new System.Drawing.Size(44, 20);
			this.mmTools.Text = "&Tools";
			// 
			// mmuGMKoords
			// 
			this.mmuGMKoords.Name = "mmuGMKoords";
			this.mmuGMKoords.Size = new System.Drawing.Size(284, 22);
			this.mmuGMKoords.Text = "Koordinaten aus &GoogleMaps-Link";
			this.mmuGMKoords.Click += new System.EventHandler(this.mmuGMKoords_Click);
			// 
			// mnuGuidFromWP
			// 
			this.mnuGuidFromWP.Name = "mnuGuidFromWP";
			this.mnuGuidFromWP.Size = new System.Drawing.Size(284, 22);
			this.mnuGuidFromWP.Text = "GUID aus Waypoint";
			this.mnuGuidFromWP.Visible = false;
			this.mnuGuidFromWP.Click += new System.EventHandler(this.mnuGuidFromWP_Click);
			// 
			// mnuSunriseSunset
			// 
			this.mnuSunriseSunset.Name = "mnuSunriseSunset";
			this.mnuSunriseSunset.Size = new System.Drawing.Size(284, 22);
			this.mnuSunriseSunset.Text = "&Sonnenauf- und Untergang";
			this.mnuSunriseSunset.Click += new System.EventHandler(this.mnuSunriseSunset_Click);
			// 
			// mnuWaypointProjection
			// 
			this.mnuWaypointProjection.Name = "mnuWaypointProjection";
			this.mnuWaypointProjection.Size = new System.Drawing.Size(284, 22);
			this.mnuWaypointProjection.Text = "&Wegpunktberechnungen";
			this.mnuWaypointProjection.Click += new System.EventHandler(this.mnuWaypointProjection_Click);
			// 
			// rOT13VerschlüsselungToolStripMenuItem
			// 
			this.rOT13VerschlüsselungToolStripMenuItem.Name = "rOT13VerschlüsselungToolStripMenuItem";
			this.rOT13VerschlüsselungToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.rOT13VerschlüsselungToolStripMenuItem.Text = "R&OT13-Verschlüsselung";
			this.rOT13VerschlüsselungToolStripMenuItem.Click += new System.EventHandler(this.miROT13_Click);
			// 
			// mnuCalcUTM
			// 
			this.mnuCalcUTM.Name = "mnuCalcUTM";
			this.mnuCalcUTM.Size = new System.Drawing.Size(284, 22);
			this.mnuCalcUTM.Text = "&UTM-Berechnungen";
			this.mnuCalcUTM.Click += new System.EventHandler(this.mnuCalcUTM_Click);
			// 
			// mnuShowGPXinGoogleMaps
			// 
			this.mnuShowGPXinGoogleMaps.Name = "mnuShowGPXinGoogleMaps";
			this.mnuShowGPXinGoogleMaps.Size = new System.Drawing.Size(284, 22);
			this.mnuShowGPXinGoogleMaps.Text = "GPX-Waypointdatei in GoogleMaps zeigen";
			this.mnuShowGPXinGoogleMaps.Click += new System.EventHandler(this.mnuShowGPXinGoogleMaps_Click);
			// 
			// mmMobile
			// 
			this.mmMobile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mmuCreateMobileDB,
				this.mmuReadFromMobileDB});
			this.mmMobile.Name = "mmMobile";
			this.mmMobile.Size = new System.Drawing.Size(66, 20);
			this.mmMobile.Text = "&Mobile-DB";
			// 
			// mmuCreateMobileDB
			// 
			this.mmuCreateMobileDB.Image = ((System.Drawing.Image)(resources.GetObject("mmuCreateMobileDB.Image")));
			this.mmuCreateMobileDB.Name = "mmuCreateMobileDB";
			this.mmuCreateMobileDB.Size = new System.Drawing.Size(298, 22);
			this.mmuCreateMobileDB.Text = "Datenbank für Windows-CE-Geräte &erstellen";
			this.mmuCreateMobileDB.Click += new System.EventHandler(this.mmuCreateMobileDB_Click);
			// 
			// mmuReadFromMobileDB
			// 
			this.mmuReadFromMobileDB.Enabled = false;
			this.mmuReadFromMobileDB.Image = ((System.Drawing.Image)(resources.GetObject("mmuReadFromMobileDB.Image")));
			this.mmuReadFromMobileDB.Name = "mmuReadFromMobileDB";
			this.mmuReadFromMobileDB.Size = new System.Drawing.Size(298, 22);
			this.mmuReadFromMobileDB.Text = "Daten von Mobile-DB ein&lesen";
			// 
			// mmHelp
			// 
			this.mmHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mmuAbout});
			this.mmHelp.Name = "mmHelp";
			this.mmHelp.Size = new System.Drawing.Size(40, 20);
			this.mmHelp.Text = "&Hilfe";
			// 
			// mmuAbout
			// 
			this.mmuAbout.Name = "mmuAbout";
			this.mmuAbout.Size = new System.Drawing.Size(120, 22);
			this.mmuAbout.Text = "&Über...";
			this.mmuAbout.Click += new System.EventHandler(this.mmuAbout_Click);
			// 
			// openGPXFileDlg
			// 
			this.openGPXFileDlg.DefaultExt = "*.gpx";
			this.openGPXFileDlg.Filter = "GPX-Dateien (*.gpx)|*.gpx|XML-Dateien (*.xml)|*.xml|Alle Dateien (*.*)|*.*";
			this.openGPXFileDlg.Multiselect = true;
			this.openGPXFileDlg.Title = "Eine oder mehrere GPX-Dateien für Import öffnen";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.statusStrip1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(672, 409);
			this.panel1.TabIndex = 21;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.panel4);
			this.panel3.Controls.Add(this.paBottomToolStrip);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(672, 387);
			this.panel3.TabIndex = 25;
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.SystemColors.Control;
			this.panel4.Controls.Add(this.panel5);
			this.panel4.Controls.Add(this.paSpeedButtons);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(672, 344);
			this.panel4.TabIndex = 25;
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.panel5.Controls.Add(this.splitContainer);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel5.Location = new System.Drawing.Point(0, 34);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(672, 310);
			this.panel5.TabIndex = 2;
			// 
			// splitContainer
			// 
			this.splitContainer.BackColor = System.Drawing.SystemColors.Control;
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.panel7);
			this.splitContainer.Panel1.Controls.Add(this.panel6);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.panel9);
			this.splitContainer.Panel2.Controls.Add(this.panel8);
			this.splitContainer.Size = new System.Drawing.Size(672, 310);
			this.splitContainer.SplitterDistance = 163;
			this.splitContainer.SplitterWidth = 2;
			this.splitContainer.TabIndex = 1;
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.tvDir);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel7.Location = new System.Drawing.Point(0, 16);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(163, 294);
			this.panel7.TabIndex = 2;
			// 
			// tvDir
			// 
			this.tvDir.AllowDrop = true;
			this.tvDir.ContextMenuStrip = this.mnuTree;
			this.tvDir.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvDir.HideSelection = false;
			this.tvDir.ImageIndex = 0;
			this.tvDir.ImageList = this.imageList1;
			this.tvDir.Location = new System.Drawing.Point(0, 0);
			this.tvDir.Name = "tvDir";
			treeNode1.Name = "Node0";
			treeNode1.Text = "Ausgabeverzeichnis";
			this.tvDir.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
				treeNode1});
			this.tvDir.SelectedImageIndex = 0;
			this.tvDir.ShowNodeToolTips = true;
			this.tvDir.ShowRootLines = false;
			this.tvDir.Size = new System.Drawing.Size(163, 294);
			this.tvDir.TabIndex = 0;
			this.tvDir.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tvDir_MouseClick);
			this.tvDir.DragLeave += new System.EventHandler(this.tvDir_DragLeave);
			this.tvDir.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvDir_DragDrop);
			this.tvDir.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvDir_AfterSelect);
			this.tvDir.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvDir_DragEnter);
			this.tvDir.DragOver += new System.Windows.Forms.DragEventHandler(this.tvDir_DragOver);
			// 
			// mnuTree
			// 
			this.mnuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuCreateDir,
				this.mnuRemoveDir,
				this.mnuRemoveDirRecursive});
			this.mnuTree.Name = "mnuTree";
			this.mnuTree.Size = new System.Drawing.Size(289, 70);
			// 
			// mnuCreateDir
			// 
			this.mnuCreateDir.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.edDirName});
			this.mnuCreateDir.Name = "mnuCreateDir";
			this.mnuCreateDir.Size = new System.Drawing.Size(288, 22);
			this.mnuCreateDir.Text = "neues Verzeichnis anlegen";
			// 
			// edDirName
			// 
			this.edDirName.Name = "edDirName";
			this.edDirName.Size = new System.Drawing.Size(100, 21);
			this.edDirName.Text = "Neues_Verzeichnis";
			this.edDirName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edDirName_KeyPress);
			// 
			// mnuRemoveDir
			// 
			this.mnuRemoveDir.Name = "mnuRemoveDir";
			this.mnuRemoveDir.Size = new System.Drawing.Size(288, 22);
			this.mnuRemoveDir.Text = "Verzeichnis entfernen wenn leer";
			this.mnuRemoveDir.Click += new System.EventHandler(this.mnuRemoveDir_Click);
			// 
			// mnuRemoveDirRecursive
			// 
			this.mnuRemoveDirRecursive.Name = "mnuRemoveDirRecursive";
			this.mnuRemoveDirRecursive.Size = new System.Drawing.Size(288, 22);
			this.mnuRemoveDirRecursive.Text = "Verzeichnis und Inhalte rekursiv entfernen";
			this.mnuRemoveDirRecursive.Click += new System.EventHandler(this.mnuRemoveDirRecursive_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "folderroot.bmp");
			this.imageList1.Images.SetKeyName(1, "folderclosed.bmp");
			this.imageList1.Images.SetKeyName(2, "folderopened.bmp");
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.label1);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel6.Location = new System.Drawing.Point(0, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(163, 16);
			this.panel6.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(102, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Ausgabeverzeichnis";
			// 
			// panel9
			// 
			this.panel9.Controls.Add(this.lvCaches);
			this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel9.Location = new System.Drawing.Point(0, 16);
			this.panel9.Name = "panel9";
			this.panel9.Size = new System.Drawing.Size(507, 294);
			this.panel9.TabIndex = 2;
			// 
			// lvCaches
			// 
			this.lvCaches.Alignment = System.Windows.Forms.ListViewAlignment.Default;
			this.lvCaches.AllowColumnReorder = true;
			this.lvCaches.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chWaypoint,
				this.chCachename,
				this.chEntf});
			this.lvCaches.ContextMenuStrip = this.mnuCL;
			this.lvCaches.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvCaches.FullRowSelect = true;
			this.lvCaches.GridLines = true;
			this.lvCaches.HideSelection = false;
			this.lvCaches.Location = new System.Drawing.Point(0, 0);
			this.lvCaches.Name = "lvCaches";
			this.lvCaches.ShowGroups = false;
			this.lvCaches.Size = new System.Drawing.Size(507, 294);
			this.lvCaches.SmallImageList = this.imgListCTypes;
			this.lvCaches.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvCaches.TabIndex = 0;
			this.lvCaches.UseCompatibleStateImageBehavior = false;
			this.lvCaches.View = System.Windows.Forms.View.Details;
			this.lvCaches.DoubleClick += new System.EventHandler(this.lvCaches_DoubleClick);
			this.lvCaches.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvCaches_ColumnClick);
			this.lvCaches.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvCaches_ItemDrag);
			// 
			// chWaypoint
			// 
			this.chWaypoint.Text = "Waypoint";
			this.chWaypoint.Width = 80;
			// 
			// chCachename
			// 
			this.chCachename.Text = "Cachename";
			this.chCachename.Width = 286;
			// 
			// chEntf
			// 
			this.chEntf.Text = "Entf.(km)";
			this.chEntf.Width = 68;
			// 
			// mnuCL
			// 
			this.mnuCL.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuCL_ShowInBrowser,
				this.mnuCL_ShowInGoogleMaps,
				this.mehrereCachesInGoogleMapsZeigenToolStripMenuItem,
				this.toolStripSeparator3,
				this.mnuCL_MarkAll,
				this.mnuCL_MarkNone,
				this.mnuCL_SwapMarks,
				this.mnuCL_MarkListCaches,
				this.mnuCL_CopyPath,
				this.toolStripSeparator4,
				this.mnuCL_DeleteCaches,
				this.mnuCL_PutMarkedToList});
			this.mnuCL.Name = "mnuCL";
			this.mnuCL.Size = new System.Drawing.Size(349, 236);
			this.mnuCL.Text = "In Browser zeigen";
			// 
			// mnuCL_ShowInBrowser
			// 
			this.mnuCL_ShowInBrowser.Name = "mnuCL_ShowInBrowser";
			this.mnuCL_ShowInBrowser.ShortcutKeys = System.Windows.Forms.Keys.F6;
			this.mnuCL_ShowInBrowser.Size = new System.Drawing.Size(348, 22);
			this.mnuCL_ShowInBrowser.Text = "ersten markierten Cache in Browser zeigen";
			this.mnuCL_ShowInBrowser.Click += new System.EventHandler(this.mnuCL_ShowInBrowser_Click);
			// 
			// mnuCL_ShowInGoogleMaps
			// 
			this.mnuCL_ShowInGoogleMaps.Name = "mnuCL_ShowInGoogleMaps";
			this.mnuCL_ShowInGoogleMaps.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
			this.mnuCL_ShowInGoogleMaps.Size = new System.Drawing.Size(348, 22);
			this.mnuCL_ShowInGoogleMaps.Text = "ersten markierten Cache in GoogleMaps zeigen";
			this.mnuCL_ShowInGoogleMaps.Click += new System.EventHandler(this.mnuCL_ShowInGoogleMaps_Click);
			// 
			// mehrereCachesInGoogleMapsZeigenToolStripMenuItem
			// 
			this.mehrereCachesInGoogleMapsZeigenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuCL_ShowMarkedInGoogleMaps,
				this.mnuCL_ShowAllInGoogleMaps});
			this.mehrereCachesInGoogleMapsZeigenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("mehrereCachesInGoogleMapsZeigenToolStripMenuItem.Image")));
			this.mehrereCachesInGoogleMapsZeigenToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
			this.mehrereCachesInGoogleMapsZeigenToolStripMenuItem.Name = "mehrereCachesInGoogleMapsZeigenToolStripMenuItem";
			this.mehrereCachesInGoogleMapsZeigenToolStripMenuItem.Size = new System.Drawing.Size(348, 22);
			this.mehrereCachesInGoogleMapsZeigenToolStripMenuItem.Text = "mehrere Caches in GoogleMaps zeigen";
			// 
			// mnuCL_ShowMarkedInGoogleMaps
			// 
			this.mnuCL_ShowMarkedInGoogleMaps.Name = "mnuCL_ShowMarkedInGoogleMaps";
			this.mnuCL_ShowMarkedInGoogleMaps.Size = new System.Drawing.Size(208, 22);
			this.mnuCL_ShowMarkedInGoogleMaps.Text = "nur markierte Caches";
			this.mnuCL_ShowMarkedInGoogleMaps.Click += new System.EventHandler(this.mnuCL_ShowMultipleInGoogleMaps_Click);
			// 
			// mnuCL_ShowAllInGoogleMaps
			// 
			this.mnuCL_ShowAllInGoogleMaps.Name = "mnuCL_ShowAllInGoogleMaps";
			this.mnuCL_ShowAllInGoogleMaps.Size = new System.Drawing.Size(208, 22);
			this.mnuCL_ShowAllInGoogleMaps.Text = "alle Caches im Verzeichnis";
			this.mnuCL_ShowAllInGoogleMaps.Click += new System.EventHandler(this.mnuCL_ShowMultipleInGoogleMaps_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(345, 6);
			// 
			// mnuCL_MarkAll
			// 
			this.mnuCL_MarkAll.Image = ((System.Drawing.Image)(resources.GetObject("mnuCL_MarkAll.Image")));
			this.mnuCL_MarkAll.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuCL_MarkAll.Name = "mnuCL_MarkAll";
			this.mnuCL_MarkAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.mnuCL_MarkAll.Size = new System.Drawing.Size(348, 22);
			this.mnuCL_MarkAll.Text = "alle Caches markieren";
			this.mnuCL_MarkAll.Click += new System.EventHandler(this.mnuCL_MarkAll_Click);
			// 
			// mnuCL_MarkNone
			// 
			this.mnuCL_MarkNone.Image = ((System.Drawing.Image)(resources.GetObject("mnuCL_MarkNone.Image")));
			this.mnuCL_MarkNone.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuCL_MarkNone.Name = "mnuCL_MarkNone";
			this.mnuCL_MarkNone.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.mnuCL_MarkNone.Size = new System.Drawing.Size(348, 22);
			this.mnuCL_MarkNone.Text = "keinen Cache markieren";
			this.mnuCL_MarkNone.Click += new System.EventHandler(this.mnuCL_MarkNone_Click);
			// 
			// mnuCL_SwapMarks
			// 
			this.mnuCL_SwapMarks.Image = ((System.Drawing.Image)(resources.GetObject("mnuCL_SwapMarks.Image")));
			this.mnuCL_SwapMarks.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuCL_SwapMarks.Name = "mnuCL_SwapMarks";
			this.mnuCL_SwapMarks.Size = new System.Drawing.Size(348, 22);
			this.mnuCL_SwapMarks.Text = "markierungen Umkehren";
			this.mnuCL_SwapMarks.Click += new System.EventHandler(this.mnuCL_SwapMarks_Click);
			// 
			// mnuCL_MarkListCaches
			// 
			this.mnuCL_MarkListCaches.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuCL_cbWPLists});
			this.mnuCL_MarkListCaches.Image = ((System.Drawing.Image)(resources.GetObject("mnuCL_MarkListCaches.Image")));
			this.mnuCL_MarkListCaches.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuCL_MarkListCaches.Name = "mnuCL_MarkListCaches";
			this.mnuCL_MarkListCaches.Size = new System.Drawing.Size(348, 22);
			this.mnuCL_MarkListCaches.Text = "Caches markieren, die enthalten sind in Liste...";
			// 
			// mnuCL_cbWPLists
			// 
			this.mnuCL_cbWPLists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mnuCL_cbWPLists.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.mnuCL_cbWPLists.Name = "mnuCL_cbWPLists";
			this.mnuCL_cbWPLists.Size = new System.Drawing.Size(121, 21);
			this.mnuCL_cbWPLists.SelectedIndexChanged += new System.EventHandler(this.mnuCL_cbWPLists_SelectedIndexChanged);
			// 
			// mnuCL_CopyPath
			// 
			this.mnuCL_CopyPath.Image = ((System.Drawing.Image)(resources.GetObject("mnuCL_CopyPath.Image")));
			this.mnuCL_CopyPath.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuCL_CopyPath.Name = "mnuCL_CopyPath";
			this.mnuCL_CopyPath.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.mnuCL_CopyPath.Size = new System.Drawing.Size(348, 22);
			this.mnuCL_CopyPath.Text = "Dateipfad in Zwischenablage kopieren";
			this.mnuCL_CopyPath.Click += new System.EventHandler(this.mnuCL_CopyPath_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(345, 6);
			// 
			// mnuCL_DeleteCaches
			// 
			this.mnuCL_DeleteCaches.Image = ((System.Drawing.Image)(resources.GetObject("mnuCL_DeleteCaches.Image")));
			this.mnuCL_DeleteCaches.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuCL_DeleteCaches.Name = "mnuCL_DeleteCaches";
			this.mnuCL_DeleteCaches.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.mnuCL_DeleteCaches.Size = new System.Drawing.Size(348, 22);
			this.mnuCL_DeleteCaches.Text = "markierte Caches löschen";
			this.mnuCL_DeleteCaches.Click += new System.EventHandler(this.mnuCL_DeleteCaches_Click);
			// 
			// mnuCL_PutMarkedToList
			// 
			this.mnuCL_PutMarkedToList.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuCL_cbWPLists2});
			this.mnuCL_PutMarkedToList.Image = ((System.Drawing.Image)(resources.GetObject("mnuCL_PutMarkedToList.Image")));
			this.mnuCL_PutMarkedToList.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuCL_PutMarkedToList.Name = "mnuCL_PutMarkedToList";
			this.mnuCL_PutMarkedToList.Size = new System.Drawing.Size(348, 22);
			this.mnuCL_PutMarkedToList.Text = "markierte Caches in diese Liste aufnehmen...";
			// 
			// mnuCL_cbWPLists2
			// 
			this.mnuCL_cbWPLists2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mnuCL_cbWPLists2.Name = "mnuCL_cbWPLists2";
			this.mnuCL_cbWPLists2.Size = new System.Drawing.Size(121, 21);
			this.mnuCL_cbWPLists2.SelectedIndexChanged += new System.EventHandler(this.mnuCL_cbWPLists2_Click);
			// 
			// imgListCTypes
			// 
			this.imgListCTypes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListCTypes.ImageStream")));
			this.imgListCTypes.TransparentColor = System.Drawing.Color.Transparent;
			this.imgListCTypes.Images.SetKeyName(0, "na.bmp");
			this.imgListCTypes.Images.SetKeyName(1, "tradi16.png");
			this.imgListCTypes.Images.SetKeyName(2, "multi16.png");
			this.imgListCTypes.Images.SetKeyName(3, "mystery16.png");
			this.imgListCTypes.Images.SetKeyName(4, "letter16b.png");
			this.imgListCTypes.Images.SetKeyName(5, "wig16.png");
			this.imgListCTypes.Images.SetKeyName(6, "event16b.png");
			this.imgListCTypes.Images.SetKeyName(7, "mega16b.png");
			this.imgListCTypes.Images.SetKeyName(8, "cito16.png");
			this.imgListCTypes.Images.SetKeyName(9, "earth16.png");
			this.imgListCTypes.Images.SetKeyName(10, "virtual16b.png");
			this.imgListCTypes.Images.SetKeyName(11, "webcam16.png");
			this.imgListCTypes.Images.SetKeyName(12, "locless16.png");
			this.imgListCTypes.Images.SetKeyName(13, "drivein16.png");
			this.imgListCTypes.Images.SetKeyName(14, "mathe16.png");
			this.imgListCTypes.Images.SetKeyName(15, "moving16.png");
			this.imgListCTypes.Images.SetKeyName(16, "raetsel16.png");
			this.imgListCTypes.Images.SetKeyName(17, "other16.png");
			this.imgListCTypes.Images.SetKeyName(18, "mysterysolved16.png");
			// 
			// panel8
			// 
			this.panel8.Controls.Add(this.lblListViewHeadline);
			this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel8.Location = new System.Drawing.Point(0, 0);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(507, 16);
			this.panel8.TabIndex = 1;
			// 
			// lblListViewHeadline
			// 
			this.lblListViewHeadline.AutoSize = true;
			this.lblListViewHeadline.Location = new System.Drawing.Point(0, 0);
			this.lblListViewHeadline.Name = "lblListViewHeadline";
			this.lblListViewHeadline.Size = new System.Drawing.Size(296, 13);
			this.lblListViewHeadline.TabIndex = 0;
			this.lblListViewHeadline.Text = "Konvertierte Cachebeschreibungen im gewählten Verzeichnis";
			// 
			// paSpeedButtons
			// 
			this.paSpeedButtons.BackColor = System.Drawing.SystemColors.Control;
			this.paSpeedButtons.Controls.Add(this.toolStrip1);
			this.paSpeedButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.paSpeedButtons.Location = new System.Drawing.Point(0, 0);
			this.paSpeedButtons.Name = "paSpeedButtons";
			this.paSpeedButtons.Size = new System.Drawing.Size(672, 34);
			this.paSpeedButtons.TabIndex = 4;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(672, 34);
			this.toolStrip1.TabIndex = 3;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// paBottomToolStrip
			// 
			this.paBottomToolStrip.Controls.Add(this.button1);
			this.paBottomToolStrip.Controls.Add(this.toolStrip2);
			this.paBottomToolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.paBottomToolStrip.Location = new System.Drawing.Point(0, 344);
			this.paBottomToolStrip.Name = "paBottomToolStrip";
			this.paBottomToolStrip.Size = new System.Drawing.Size(672, 43);
			this.paBottomToolStrip.TabIndex = 24;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(585, 20);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 29;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// toolStrip2
			// 
			this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripLabel1,
				this.cbStandort,
				this.lblStoKoords,
				this.toolStripSeparator1,
				this.toolStripLabel2,
				this.tbQInfo,
				this.btnQuickinfo,
				this.toolStripSeparator2,
				this.toolStripProgressBar1});
			this.toolStrip2.Location = new System.Drawing.Point(0, 18);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(672, 25);
			this.toolStrip2.TabIndex = 28;
			this.toolStrip2.Text = "toolStrip2";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(53, 22);
			this.toolStripLabel1.Text = "Standort:";
			// 
			// cbStandort
			// 
			this.cbStandort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbStandort.Name = "cbStandort";
			this.cbStandort.Size = new System.Drawing.Size(121, 25);
			this.cbStandort.SelectedIndexChanged += new System.EventHandler(this.cbStandort_SelectedIndexChanged);
			// 
			// lblStoKoords
			// 
			this.lblStoKoords.Name = "lblStoKoords";
			this.lblStoKoords.Size = new System.Drawing.Size(78, 22);
			this.lblStoKoords.Text = "toolStripLabel2";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(69, 22);
			this.toolStripLabel2.Text = "Quicksearch:";
			// 
			// tbQInfo
			// 
			this.tbQInfo.MaxLength = 80;
			this.tbQInfo.Name = "tbQInfo";
			this.tbQInfo.Size = new System.Drawing.Size(60, 25);
			this.tbQInfo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbQInfo_KeyPress);
			// 
			// btnQuickinfo
			// 
			this.btnQuickinfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnQuickinfo.Image = ((System.Drawing.Image)(resources.GetObject("btnQuickinfo.Image")));
			this.btnQuickinfo.ImageTransparentColor = System.Drawing.Color.White;
			this.btnQuickinfo.Name = "btnQuickinfo";
			this.btnQuickinfo.Size = new System.Drawing.Size(23, 22);
			this.btnQuickinfo.Tag = "Quickinfo";
			this.btnQuickinfo.Text = "Schnellsuche nach Waypoint oder Cachename";
			this.btnQuickinfo.Click += new System.EventHandler(this.btnQuickinfo_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 22);
			this.toolStripProgressBar1.Visible = false;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 387);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(672, 22);
			this.statusStrip1.TabIndex = 22;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(109, 17);
			this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
			// 
			// frmMain
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(672, 433);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.mainMenu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(680, 460);
			this.Name = "frmMain";
			this.Text = "CS.net";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Shown += new System.EventHandler(this.frmMain_Shown);
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this.mnuTree.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel6.PerformLayout();
			this.panel9.ResumeLayout(false);
			this.mnuCL.ResumeLayout(false);
			this.panel8.ResumeLayout(false);
			this.panel8.PerformLayout();
			this.paSpeedButtons.ResumeLayout(false);
			this.paSpeedButtons.PerformLayout();
			this.paBottomToolStrip.ResumeLayout(false);
			this.paBottomToolStrip.PerformLayout();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.MenuStrip mainMenu;
		private System.Windows.Forms.ToolStripMenuItem mmDatei;
		private System.Windows.Forms.ToolStripMenuItem mnuDateiGrundeinstellungen;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem mnuDateiBeenden;
		private System.Windows.Forms.ToolStripMenuItem mmWaypoints;
		private System.Windows.Forms.ToolStripMenuItem mnuArbeitsFundUndIgnoreliste;
		private System.Windows.Forms.ToolStripMenuItem mnuLoadDescriptions;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolStripMenuItem mmAusgabe;
		private System.Windows.Forms.ToolStripMenuItem mmuCreateDescriptions;
		private System.Windows.Forms.ToolStripMenuItem mnuDateiBuddyliste;
		private System.Windows.Forms.ToolStripMenuItem mnuDateiLoadFinds;
		private System.Windows.Forms.ToolStripMenuItem mmDataenbank;
		private System.Windows.Forms.ToolStripMenuItem mnuEditDatensatz;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem mnuExport;
		private System.Windows.Forms.OpenFileDialog openGPXFileDlg;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.Panel paBottomToolStrip;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.TreeView tvDir;
		private System.Windows.Forms.ListView lvCaches;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.Label lblListViewHeadline;
		private System.Windows.Forms.ColumnHeader chWaypoint;
		private System.Windows.Forms.ColumnHeader chCachename;
		private System.Windows.Forms.ColumnHeader chEntf;
		private System.Windows.Forms.ImageList imgListCTypes;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripComboBox cbStandort;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripLabel lblStoKoords;
		private System.Windows.Forms.ToolStripTextBox tbQInfo;
		private System.Windows.Forms.ToolStripButton btnQuickinfo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
		private System.Windows.Forms.ContextMenuStrip mnuCL;
		private System.Windows.Forms.ToolStripMenuItem mnuCL_ShowInBrowser;
		private System.Windows.Forms.ToolStripMenuItem mnuCL_ShowInGoogleMaps;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem mnuCL_MarkAll;
		private System.Windows.Forms.ToolStripMenuItem mnuCL_MarkNone;
		private System.Windows.Forms.ToolStripMenuItem mnuCL_SwapMarks;
		private System.Windows.Forms.ToolStripMenuItem mnuCL_CopyPath;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem mnuCL_MarkListCaches;
		private System.Windows.Forms.ToolStripComboBox mnuCL_cbWPLists;
		private System.Windows.Forms.ToolStripMenuItem mehrereCachesInGoogleMapsZeigenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuCL_ShowMarkedInGoogleMaps;
		private System.Windows.Forms.ToolStripMenuItem mnuCL_ShowAllInGoogleMaps;
		private System.Windows.Forms.ToolStripMenuItem mnuReadInetDB;
		private System.Windows.Forms.ToolStripMenuItem mmTools;
		private System.Windows.Forms.ToolStripMenuItem mmuGMKoords;
		private System.Windows.Forms.ToolStripMenuItem mmHelp;
		private System.Windows.Forms.ToolStripMenuItem mmuAbout;
		private System.Windows.Forms.ToolStripMenuItem mmMobile;
		private System.Windows.Forms.ToolStripMenuItem mmuCreateMobileDB;
		private System.Windows.Forms.ToolStripMenuItem mnuArchiveDB;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem mnuSunriseSunset;
		private System.Windows.Forms.ToolStripMenuItem mnuCL_DeleteCaches;
		private System.Windows.Forms.ToolStripMenuItem mnuCL_PutMarkedToList;
		private System.Windows.Forms.ToolStripComboBox mnuCL_cbWPLists2;
		private System.Windows.Forms.ToolStripMenuItem mnuWaypointProjection;
		private System.Windows.Forms.Panel paSpeedButtons;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripMenuItem mmuReadFromMobileDB;
		private System.Windows.Forms.ToolStripMenuItem datenbankBereinigenToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ContextMenuStrip mnuTree;
		private System.Windows.Forms.ToolStripMenuItem mnuCreateDir;
		private System.Windows.Forms.ToolStripTextBox edDirName;
		private System.Windows.Forms.ToolStripMenuItem mnuRemoveDir;
		private System.Windows.Forms.ToolStripMenuItem mnuRemoveDirRecursive;
		private System.Windows.Forms.ToolStripMenuItem mnuGuidFromWP;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripMenuItem rOT13VerschlüsselungToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mmuCreateIndexFile;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.ToolStripMenuItem miDMLCommands;
		private System.Windows.Forms.ToolStripMenuItem miGPXImport;
		private System.Windows.Forms.ToolStripMenuItem mnuCalcUTM;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ToolStripMenuItem mnuShowGPXinGoogleMaps;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorOracle;
		private System.Windows.Forms.ToolStripMenuItem miOracleBackup;
	}
}
