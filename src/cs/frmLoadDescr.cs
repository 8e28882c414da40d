/*
 * Collects the waypoints of the work list, filters them by the user's options, and downloads each
 * remaining cache's page, an optional map and the images the page references into the output
 * directory. The Load button builds the exclusion list and runs every waypoint through
 * HandleWaypoint, which fills ObjToLoad. ObjToLoad works as a stack: each timer tick pops the last
 * entry and hands it to the BackgroundWorker. The worker downloads to a file and records any error
 * in the object. Its completion handler clears LoadInProgress, updates the counters and, for a
 * cache page, parses the saved HTML and pushes the page's images onto the same stack. Options are
 * read from Params after the list names are loaded, and written back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Collections.ObjectModel;
using System.Data.SQLite;



namespace cs
{
  public class frmLoadDescr : Form
  {
    /// <summary>
    /// Set by the abort button. Only the timer tick reads it, and only when no download is running
    /// and objects remain, so an abort takes effect after the current download finishes.
    /// </summary>
    private bool abortRequest = false;
    /// <summary>
    /// Delay between downloads in seconds once the constructor has read it from Params.
    /// setTimerInterval multiplies it by 1000, so this initial value is replaced before any use.
    /// </summary>
    private int loadDelay = 2000;
    /// <summary>
    /// When true, setTimerInterval adds a random extra of up to 20 % to each delay.
    /// </summary>
    private bool loadDelayRandom = true;
    /// <summary>
    /// Download statistics. Each counter is written into the matching label on the second tab
    /// whenever it changes.
    /// </summary>
    private int cntMaps = 0;
    private int cntPics = 0;
    private int cntRemotePics = 0;
    private int cntPicsExcluded = 0;
    private int cntPicsNotFound = 0;
    private int cntDescrLoaded = 0;
    private int cntDescrNotLoaded = 0;
    private int cntDescrExists = 0;
    private int cntExistsGPX = 0;
    private int cntInLists = 0;
    private int cntArchived = 0;
    private int cntOtherReason = 0;
    /// <summary>
    /// Target folder for every downloaded file, and the folder searched for pages that already
    /// exist.
    /// </summary>
    private string outputDir = "";
    private Boolean loaderVisible = false;
    /// <summary>
    /// Kept in step with loaderVisible by ShowLoader and HideLoader; null whenever loaderVisible is
    /// false.
    /// </summary>
    private frmLoadHTML Loader = null;
    /// <summary>
    /// Built by SetProxy and assigned to every WebClient the worker creates; null when proxy use is
    /// switched off in Params.
    /// </summary>
    private WebProxy Proxy = null;
    /// <summary>
    /// True from the moment the timer hands an object to the worker until RunWorkerCompleted. While
    /// it is true, each tick only rearms the timer.
    /// </summary>
    private bool LoadInProgress = false;
    /// <summary>
    /// Waypoints of list 1, loaded in Initialize; null when that list is empty or the database
    /// cannot be opened.
    /// </summary>
    private List<string> Arbeitsliste = null;
    /// <summary>
    /// Waypoints in the checked exclusion lists. LoadWaypointlist returns null when nothing
    /// matches, and HandleWaypoint tests for that.
    /// </summary>
    private List<string> Ausschlussliste = null;
    /// <summary>
    /// Candidate exclusion lists in the same order as the clbLists items, so a checked index in
    /// clbLists is also an index here.
    /// </summary>
    private List<NameIdRecord> Listennamen = null;
    /// <summary>
    /// Pending downloads used as a stack: new entries go to the end, and the timer always removes
    /// the last one.
    /// </summary>
    private List<ObjectToLoad> ObjToLoad = null;
    /// <summary>
    /// Terms that drop a remote image URL when found in it, compared case-insensitively; null when
    /// remote images are off or no terms are given.
    /// </summary>
    private string[] ExcludeRemotePicURLs = null;

    /// <summary>
    /// Releases the container that owns tmrLoad before the base form disposes its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Designer generiert

    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.lblAnz = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.btnAbortLoad = new System.Windows.Forms.Button();
      this.btnClose = new System.Windows.Forms.Button();
      this.btnLoad = new System.Windows.Forms.Button();
      this.panel3 = new System.Windows.Forms.Panel();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.ckUseBrowser = new System.Windows.Forms.CheckBox();
      this.groupBox7 = new System.Windows.Forms.GroupBox();
      this.ckArchived = new System.Windows.Forms.CheckBox();
      this.ckIgnoreByList = new System.Windows.Forms.CheckBox();
      this.clbLists = new System.Windows.Forms.CheckedListBox();
      this.groupBox6 = new System.Windows.Forms.GroupBox();
      this.label2 = new System.Windows.Forms.Label();
      this.tbDays = new System.Windows.Forms.TextBox();
      this.rbExist3 = new System.Windows.Forms.RadioButton();
      this.rbExist2 = new System.Windows.Forms.RadioButton();
      this.rbExist1 = new System.Windows.Forms.RadioButton();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.rbGPX3 = new System.Windows.Forms.RadioButton();
      this.rbGPX2 = new System.Windows.Forms.RadioButton();
      this.rbGPX1 = new System.Windows.Forms.RadioButton();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.cbMapsize = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.cbMapzoom = new System.Windows.Forms.ComboBox();
      this.ckLoadMap = new System.Windows.Forms.CheckBox();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.tbExcludeURL = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.ckLoadRemoteImages = new System.Windows.Forms.CheckBox();
      this.ckLoadImages = new System.Windows.Forms.CheckBox();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.progBar = new System.Windows.Forms.ProgressBar();
      this.tbProt = new System.Windows.Forms.TextBox();
      this.label10 = new System.Windows.Forms.Label();
      this.label24 = new System.Windows.Forms.Label();
      this.label23 = new System.Windows.Forms.Label();
      this.label22 = new System.Windows.Forms.Label();
      this.label21 = new System.Windows.Forms.Label();
      this.label20 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.lblArchived = new System.Windows.Forms.Label();
      this.lblOtherReason = new System.Windows.Forms.Label();
      this.lblInLists = new System.Windows.Forms.Label();
      this.lblExistGPX = new System.Windows.Forms.Label();
      this.lblDescrExist = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.label15 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.label14 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.lblDescrNotLoaded = new System.Windows.Forms.Label();
      this.lblDescrLoaded = new System.Windows.Forms.Label();
      this.lblPicsNotFound = new System.Windows.Forms.Label();
      this.lblPicsExcluded = new System.Windows.Forms.Label();
      this.lblRemotePics = new System.Windows.Forms.Label();
      this.lblPics = new System.Windows.Forms.Label();
      this.lblMaps = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.tmrLoad = new System.Windows.Forms.Timer(this.components);
      this.bgWorker = new System.ComponentModel.BackgroundWorker();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel3.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.groupBox7.SuspendLayout();
      this.groupBox6.SuspendLayout();
      this.groupBox5.SuspendLayout();
      this.groupBox4.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblAnz
      // 
      this.lblAnz.AutoSize = true;
      this.lblAnz.Location = new System.Drawing.Point(6, 7);
      this.lblAnz.Name = "lblAnz";
      this.lblAnz.Size = new System.Drawing.Size(35, 13);
      this.lblAnz.TabIndex = 0;
      this.lblAnz.Text = "lblAnz";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.lblAnz);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(523, 26);
      this.panel1.TabIndex = 1;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.btnAbortLoad);
      this.panel2.Controls.Add(this.btnClose);
      this.panel2.Controls.Add(this.btnLoad);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel2.Location = new System.Drawing.Point(0, 372);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(523, 31);
      this.panel2.TabIndex = 2;
      // 
      // btnAbortLoad
      // 
      this.btnAbortLoad.Enabled = false;
      this.btnAbortLoad.Location = new System.Drawing.Point(187, 4);
      this.btnAbortLoad.Name = "btnAbortLoad";
      this.btnAbortLoad.Size = new System.Drawing.Size(148, 23);
      this.btnAbortLoad.TabIndex = 4;
      this.btnAbortLoad.Text = "Ladevorgang abbrechen";
      this.btnAbortLoad.UseVisualStyleBackColor = true;
      this.btnAbortLoad.Click += new System.EventHandler(this.btnAbortLoad_Click);
      // 
      // btnClose
      // 
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnClose.Location = new System.Drawing.Point(439, 4);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(75, 23);
      this.btnClose.TabIndex = 1;
      this.btnClose.Text = "Schließen";
      this.btnClose.UseVisualStyleBackColor = true;
      // 
      // btnLoad
      // 
      this.btnLoad.Location = new System.Drawing.Point(8, 4);
      this.btnLoad.Name = "btnLoad";
      this.btnLoad.Size = new System.Drawing.Size(75, 23);
      this.btnLoad.TabIndex = 0;
      this.btnLoad.Text = "Laden";
      this.btnLoad.UseVisualStyleBackColor = true;
      this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.tabControl1);
      this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel3.Location = new System.Drawing.Point(0, 26);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(523, 346);
      this.panel3.TabIndex = 3;
      // 
      // tabControl1
      // 
      this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
      this.tabControl1.Controls.Add(this.tabPage1);
      this.tabControl1.Controls.Add(this.tabPage2);
      this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl1.ItemSize = new System.Drawing.Size(0, 1);
      this.tabControl1.Location = new System.Drawing.Point(0, 0);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(523, 346);
      this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
      this.tabControl1.TabIndex = 0;
      // 
      // tabPage1
      // 
      this.tabPage1.Controls.Add(this.groupBox1);
      this.tabPage1.Location = new System.Drawing.Point(4, 5);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage1.Size = new System.Drawing.Size(515, 337);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "tabPage1";
      this.tabPage1.UseVisualStyleBackColor = true;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.ckUseBrowser);
      this.groupBox1.Controls.Add(this.groupBox7);
      this.groupBox1.Controls.Add(this.groupBox6);
      this.groupBox1.Controls.Add(this.groupBox5);
      this.groupBox1.Controls.Add(this.groupBox4);
      this.groupBox1.Controls.Add(this.groupBox3);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox1.Location = new System.Drawing.Point(3, 3);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(509, 331);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Optionen";
      // 
      // ckUseBrowser
      // 
      this.ckUseBrowser.AutoSize = true;
      this.ckUseBrowser.Location = new System.Drawing.Point(15, 309);
      this.ckUseBrowser.Name = "ckUseBrowser";
      this.ckUseBrowser.Size = new System.Drawing.Size(231, 17);
      this.ckUseBrowser.TabIndex = 5;
      this.ckUseBrowser.Text = "eine Browserinstanz zum Laden verwenden";
      this.ckUseBrowser.UseVisualStyleBackColor = true;
      this.ckUseBrowser.Visible = false;
      // 
      // groupBox7
      // 
      this.groupBox7.Controls.Add(this.ckArchived);
      this.groupBox7.Controls.Add(this.ckIgnoreByList);
      this.groupBox7.Controls.Add(this.clbLists);
      this.groupBox7.Location = new System.Drawing.Point(301, 137);
      this.groupBox7.Name = "groupBox7";
      this.groupBox7.Size = new System.Drawing.Size(202, 186);
      this.groupBox7.TabIndex = 4;
      this.groupBox7.TabStop = false;
      this.groupBox7.Text = "Waypoints ignorieren, die...";
      // 
      // ckArchived
      // 
      this.ckArchived.AutoSize = true;
      this.ckArchived.Checked = true;
      this.ckArchived.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ckArchived.Location = new System.Drawing.Point(12, 18);
      this.ckArchived.Name = "ckArchived";
      this.ckArchived.Size = new System.Drawing.Size(91, 17);
      this.ckArchived.TabIndex = 3;
      this.ckArchived.Text = "archiviert sind";
      this.ckArchived.UseVisualStyleBackColor = true;
      // 
      // ckIgnoreByList
      // 
      this.ckIgnoreByList.AutoSize = true;
      this.ckIgnoreByList.Location = new System.Drawing.Point(12, 40);
      this.ckIgnoreByList.Name = "ckIgnoreByList";
      this.ckIgnoreByList.Size = new System.Drawing.Size(160, 17);
      this.ckIgnoreByList.TabIndex = 2;
      this.ckIgnoreByList.Text = "in diesen Listen vorkommen:";
      this.ckIgnoreByList.UseVisualStyleBackColor = true;
      this.ckIgnoreByList.CheckedChanged += new System.EventHandler(this.ckIgnoreByList_CheckedChanged);
      // 
      // clbLists
      // 
      this.clbLists.CheckOnClick = true;
      this.clbLists.Enabled = false;
      this.clbLists.FormattingEnabled = true;
      this.clbLists.Location = new System.Drawing.Point(10, 66);
      this.clbLists.Name = "clbLists";
      this.clbLists.Size = new System.Drawing.Size(182, 109);
      this.clbLists.TabIndex = 0;
      // 
      // groupBox6
      // 
      this.groupBox6.Controls.Add(this.label2);
      this.groupBox6.Controls.Add(this.tbDays);
      this.groupBox6.Controls.Add(this.rbExist3);
      this.groupBox6.Controls.Add(this.rbExist2);
      this.groupBox6.Controls.Add(this.rbExist1);
      this.groupBox6.Location = new System.Drawing.Point(6, 223);
      this.groupBox6.Name = "groupBox6";
      this.groupBox6.Size = new System.Drawing.Size(289, 80);
      this.groupBox6.TabIndex = 3;
      this.groupBox6.TabStop = false;
      this.groupBox6.Text = "vorhandene Beschreibungen ersetzen";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(157, 39);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(32, 13);
      this.label2.TabIndex = 4;
      this.label2.Text = "Tage";
      // 
      // tbDays
      // 
      this.tbDays.Enabled = false;
      this.tbDays.Location = new System.Drawing.Point(120, 36);
      this.tbDays.Name = "tbDays";
      this.tbDays.Size = new System.Drawing.Size(31, 20);
      this.tbDays.TabIndex = 3;
      this.tbDays.Text = "14";
      // 
      // rbExist3
      // 
      this.rbExist3.AutoSize = true;
      this.rbExist3.Checked = true;
      this.rbExist3.Location = new System.Drawing.Point(11, 56);
      this.rbExist3.Name = "rbExist3";
      this.rbExist3.Size = new System.Drawing.Size(52, 17);
      this.rbExist3.TabIndex = 2;
      this.rbExist3.TabStop = true;
      this.rbExist3.Text = "immer";
      this.rbExist3.UseVisualStyleBackColor = true;
      // 
      // rbExist2
      // 
      this.rbExist2.AutoSize = true;
      this.rbExist2.Location = new System.Drawing.Point(11, 37);
      this.rbExist2.Name = "rbExist2";
      this.rbExist2.Size = new System.Drawing.Size(108, 17);
      this.rbExist2.TabIndex = 1;
      this.rbExist2.Text = "nur wenn älter als";
      this.rbExist2.UseVisualStyleBackColor = true;
      this.rbExist2.CheckedChanged += new System.EventHandler(this.rbExist2_CheckedChanged);
      // 
      // rbExist1
      // 
      this.rbExist1.AutoSize = true;
      this.rbExist1.Location = new System.Drawing.Point(11, 18);
      this.rbExist1.Name = "rbExist1";
      this.rbExist1.Size = new System.Drawing.Size(39, 17);
      this.rbExist1.TabIndex = 0;
      this.rbExist1.Text = "nie";
      this.rbExist1.UseVisualStyleBackColor = true;
      // 
      // groupBox5
      // 
      this.groupBox5.Controls.Add(this.rbGPX3);
      this.groupBox5.Controls.Add(this.rbGPX2);
      this.groupBox5.Controls.Add(this.rbGPX1);
      this.groupBox5.Location = new System.Drawing.Point(6, 137);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Size = new System.Drawing.Size(289, 80);
      this.groupBox5.TabIndex = 2;
      this.groupBox5.TabStop = false;
      this.groupBox5.Text = "Wenn Beschreibung aus GPX vorhanden, dann";
      // 
      // rbGPX3
      // 
      this.rbGPX3.AutoSize = true;
      this.rbGPX3.Checked = true;
      this.rbGPX3.Location = new System.Drawing.Point(11, 56);
      this.rbGPX3.Name = "rbGPX3";
      this.rbGPX3.Size = new System.Drawing.Size(214, 17);
      this.rbGPX3.TabIndex = 2;
      this.rbGPX3.TabStop = true;
      this.rbGPX3.Text = "Bilder, TB-Liste und Beschreibung laden";
      this.rbGPX3.UseVisualStyleBackColor = true;
      // 
      // rbGPX2
      // 
      this.rbGPX2.AutoSize = true;
      this.rbGPX2.Enabled = false;
      this.rbGPX2.Location = new System.Drawing.Point(11, 37);
      this.rbGPX2.Name = "rbGPX2";
      this.rbGPX2.Size = new System.Drawing.Size(264, 17);
      this.rbGPX2.TabIndex = 1;
      this.rbGPX2.Text = "Bilder und TB-Liste laden, Beschreibung verwerfen";
      this.rbGPX2.UseVisualStyleBackColor = true;
      // 
      // rbGPX1
      // 
      this.rbGPX1.AutoSize = true;
      this.rbGPX1.Location = new System.Drawing.Point(11, 18);
      this.rbGPX1.Name = "rbGPX1";
      this.rbGPX1.Size = new System.Drawing.Size(145, 17);
      this.rbGPX1.TabIndex = 0;
      this.rbGPX1.Text = "Beschreibung nicht laden";
      this.rbGPX1.UseVisualStyleBackColor = true;
      // 
      // groupBox4
      // 
      this.groupBox4.Controls.Add(this.cbMapsize);
      this.groupBox4.Controls.Add(this.label4);
      this.groupBox4.Controls.Add(this.label3);
      this.groupBox4.Controls.Add(this.cbMapzoom);
      this.groupBox4.Controls.Add(this.ckLoadMap);
      this.groupBox4.Location = new System.Drawing.Point(301, 17);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(202, 113);
      this.groupBox4.TabIndex = 1;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "Landkarte";
      // 
      // cbMapsize
      // 
      this.cbMapsize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbMapsize.Enabled = false;
      this.cbMapsize.FormattingEnabled = true;
      this.cbMapsize.Items.AddRange(new object[] {
            "klein",
            "mittel",
            "groß"});
      this.cbMapsize.Location = new System.Drawing.Point(122, 83);
      this.cbMapsize.Name = "cbMapsize";
      this.cbMapsize.Size = new System.Drawing.Size(65, 21);
      this.cbMapsize.TabIndex = 4;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(119, 57);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(68, 13);
      this.label4.TabIndex = 3;
      this.label4.Text = "Kartengröße:";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(13, 57);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(64, 13);
      this.label3.TabIndex = 2;
      this.label3.Text = "Zoomfaktor:";
      // 
      // cbMapzoom
      // 
      this.cbMapzoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbMapzoom.Enabled = false;
      this.cbMapzoom.FormattingEnabled = true;
      this.cbMapzoom.Items.AddRange(new object[] {
            "1 : 5.000",
            "1 : 20.000",
            "1 : 50.000",
            "1 : 100.000",
            "1 : 500.000",
            "1 : 1.000.000"});
      this.cbMapzoom.Location = new System.Drawing.Point(16, 83);
      this.cbMapzoom.Name = "cbMapzoom";
      this.cbMapzoom.Size = new System.Drawing.Size(90, 21);
      this.cbMapzoom.TabIndex = 1;
      // 
      // ckLoadMap
      // 
      this.ckLoadMap.AutoSize = true;
      this.ckLoadMap.Location = new System.Drawing.Point(12, 19);
      this.ckLoadMap.Name = "ckLoadMap";
      this.ckLoadMap.Size = new System.Drawing.Size(156, 17);
      this.ckLoadMap.TabIndex = 0;
      this.ckLoadMap.Text = "Landkarte (Mappoint) laden";
      this.ckLoadMap.UseVisualStyleBackColor = true;
      this.ckLoadMap.CheckedChanged += new System.EventHandler(this.ckLoadMap_CheckedChanged);
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.tbExcludeURL);
      this.groupBox3.Controls.Add(this.label1);
      this.groupBox3.Controls.Add(this.ckLoadRemoteImages);
      this.groupBox3.Controls.Add(this.ckLoadImages);
      this.groupBox3.Location = new System.Drawing.Point(6, 17);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(289, 113);
      this.groupBox3.TabIndex = 0;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Cache-Images";
      // 
      // tbExcludeURL
      // 
      this.tbExcludeURL.Enabled = false;
      this.tbExcludeURL.Location = new System.Drawing.Point(9, 84);
      this.tbExcludeURL.Name = "tbExcludeURL";
      this.tbExcludeURL.Size = new System.Drawing.Size(272, 20);
      this.tbExcludeURL.TabIndex = 3;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(9, 68);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(272, 13);
      this.label1.TabIndex = 2;
      this.label1.Text = "dabei auszuschließende Begriffe (Leerzeichen getrennt):";
      // 
      // ckLoadRemoteImages
      // 
      this.ckLoadRemoteImages.AutoSize = true;
      this.ckLoadRemoteImages.Checked = true;
      this.ckLoadRemoteImages.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ckLoadRemoteImages.Location = new System.Drawing.Point(12, 43);
      this.ckLoadRemoteImages.Name = "ckLoadRemoteImages";
      this.ckLoadRemoteImages.Size = new System.Drawing.Size(204, 17);
      this.ckLoadRemoteImages.TabIndex = 1;
      this.ckLoadRemoteImages.Text = "auch Images von Fremdservern laden";
      this.ckLoadRemoteImages.UseVisualStyleBackColor = true;
      this.ckLoadRemoteImages.CheckedChanged += new System.EventHandler(this.ckLoadRemoteImages_CheckedChanged);
      // 
      // ckLoadImages
      // 
      this.ckLoadImages.AutoSize = true;
      this.ckLoadImages.Checked = true;
      this.ckLoadImages.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ckLoadImages.Location = new System.Drawing.Point(12, 19);
      this.ckLoadImages.Name = "ckLoadImages";
      this.ckLoadImages.Size = new System.Drawing.Size(123, 17);
      this.ckLoadImages.TabIndex = 0;
      this.ckLoadImages.Text = "Cache-Images laden";
      this.ckLoadImages.UseVisualStyleBackColor = true;
      this.ckLoadImages.CheckedChanged += new System.EventHandler(this.ckLoadImages_CheckedChanged);
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.groupBox2);
      this.tabPage2.Location = new System.Drawing.Point(4, 5);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage2.Size = new System.Drawing.Size(515, 337);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = "tabPage2";
      this.tabPage2.UseVisualStyleBackColor = true;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.progBar);
      this.groupBox2.Controls.Add(this.tbProt);
      this.groupBox2.Controls.Add(this.label10);
      this.groupBox2.Controls.Add(this.label24);
      this.groupBox2.Controls.Add(this.label23);
      this.groupBox2.Controls.Add(this.label22);
      this.groupBox2.Controls.Add(this.label21);
      this.groupBox2.Controls.Add(this.label20);
      this.groupBox2.Controls.Add(this.label12);
      this.groupBox2.Controls.Add(this.label11);
      this.groupBox2.Controls.Add(this.lblArchived);
      this.groupBox2.Controls.Add(this.lblOtherReason);
      this.groupBox2.Controls.Add(this.lblInLists);
      this.groupBox2.Controls.Add(this.lblExistGPX);
      this.groupBox2.Controls.Add(this.lblDescrExist);
      this.groupBox2.Controls.Add(this.label9);
      this.groupBox2.Controls.Add(this.label15);
      this.groupBox2.Controls.Add(this.label8);
      this.groupBox2.Controls.Add(this.label14);
      this.groupBox2.Controls.Add(this.label13);
      this.groupBox2.Controls.Add(this.label7);
      this.groupBox2.Controls.Add(this.label6);
      this.groupBox2.Controls.Add(this.lblDescrNotLoaded);
      this.groupBox2.Controls.Add(this.lblDescrLoaded);
      this.groupBox2.Controls.Add(this.lblPicsNotFound);
      this.groupBox2.Controls.Add(this.lblPicsExcluded);
      this.groupBox2.Controls.Add(this.lblRemotePics);
      this.groupBox2.Controls.Add(this.lblPics);
      this.groupBox2.Controls.Add(this.lblMaps);
      this.groupBox2.Controls.Add(this.label5);
      this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox2.Location = new System.Drawing.Point(3, 3);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(509, 331);
      this.groupBox2.TabIndex = 0;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Ladeprotokoll und Statistiken";
      // 
      // progBar
      // 
      this.progBar.Location = new System.Drawing.Point(190, 306);
      this.progBar.Name = "progBar";
      this.progBar.Size = new System.Drawing.Size(308, 13);
      this.progBar.TabIndex = 29;
      // 
      // tbProt
      // 
      this.tbProt.Location = new System.Drawing.Point(188, 47);
      this.tbProt.MaxLength = 0;
      this.tbProt.Multiline = true;
      this.tbProt.Name = "tbProt";
      this.tbProt.ReadOnly = true;
      this.tbProt.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.tbProt.Size = new System.Drawing.Size(310, 253);
      this.tbProt.TabIndex = 28;
      this.tbProt.WordWrap = false;
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label10.Location = new System.Drawing.Point(185, 22);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(74, 13);
      this.label10.TabIndex = 27;
      this.label10.Text = "Ladeprotokoll:";
      // 
      // label24
      // 
      this.label24.AutoSize = true;
      this.label24.Location = new System.Drawing.Point(43, 307);
      this.label24.Name = "label24";
      this.label24.Size = new System.Drawing.Size(75, 13);
      this.label24.TabIndex = 26;
      this.label24.Text = "anderer Grund";
      // 
      // label23
      // 
      this.label23.AutoSize = true;
      this.label23.Location = new System.Drawing.Point(43, 287);
      this.label23.Name = "label23";
      this.label23.Size = new System.Drawing.Size(50, 13);
      this.label23.TabIndex = 25;
      this.label23.Text = "archiviert";
      // 
      // label22
      // 
      this.label22.AutoSize = true;
      this.label22.Location = new System.Drawing.Point(43, 267);
      this.label22.Name = "label22";
      this.label22.Size = new System.Drawing.Size(124, 13);
      this.label22.TabIndex = 24;
      this.label22.Text = "in markierten Ignorelisten";
      // 
      // label21
      // 
      this.label21.AutoSize = true;
      this.label21.Location = new System.Drawing.Point(43, 247);
      this.label21.Name = "label21";
      this.label21.Size = new System.Drawing.Size(101, 13);
      this.label21.TabIndex = 23;
      this.label21.Text = "per GPX vorhanden";
      // 
      // label20
      // 
      this.label20.AutoSize = true;
      this.label20.Location = new System.Drawing.Point(43, 227);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(90, 13);
      this.label20.TabIndex = 22;
      this.label20.Text = "schon vorhanden";
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(43, 207);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(110, 13);
      this.label12.TabIndex = 21;
      this.label12.Text = "nicht geladen, davon:";
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new System.Drawing.Point(43, 187);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(45, 13);
      this.label11.TabIndex = 20;
      this.label11.Text = "geladen";
      // 
      // lblArchived
      // 
      this.lblArchived.Location = new System.Drawing.Point(7, 287);
      this.lblArchived.Name = "lblArchived";
      this.lblArchived.Size = new System.Drawing.Size(35, 13);
      this.lblArchived.TabIndex = 19;
      this.lblArchived.Text = "0";
      this.lblArchived.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblOtherReason
      // 
      this.lblOtherReason.Location = new System.Drawing.Point(7, 307);
      this.lblOtherReason.Name = "lblOtherReason";
      this.lblOtherReason.Size = new System.Drawing.Size(35, 13);
      this.lblOtherReason.TabIndex = 18;
      this.lblOtherReason.Text = "0";
      this.lblOtherReason.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblInLists
      // 
      this.lblInLists.Location = new System.Drawing.Point(7, 267);
      this.lblInLists.Name = "lblInLists";
      this.lblInLists.Size = new System.Drawing.Size(35, 13);
      this.lblInLists.TabIndex = 17;
      this.lblInLists.Text = "0";
      this.lblInLists.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblExistGPX
      // 
      this.lblExistGPX.Location = new System.Drawing.Point(7, 247);
      this.lblExistGPX.Name = "lblExistGPX";
      this.lblExistGPX.Size = new System.Drawing.Size(35, 13);
      this.lblExistGPX.TabIndex = 16;
      this.lblExistGPX.Text = "0";
      this.lblExistGPX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblDescrExist
      // 
      this.lblDescrExist.Location = new System.Drawing.Point(7, 227);
      this.lblDescrExist.Name = "lblDescrExist";
      this.lblDescrExist.Size = new System.Drawing.Size(35, 13);
      this.lblDescrExist.TabIndex = 15;
      this.lblDescrExist.Text = "0";
      this.lblDescrExist.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(19, 167);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(87, 13);
      this.label9.TabIndex = 14;
      this.label9.Text = "Beschreibungen:";
      // 
      // label15
      // 
      this.label15.AutoSize = true;
      this.label15.Location = new System.Drawing.Point(43, 147);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(78, 13);
      this.label15.TabIndex = 13;
      this.label15.Text = "nicht gefunden";
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(43, 127);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(83, 13);
      this.label8.TabIndex = 12;
      this.label8.Text = "ausgeschlossen";
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new System.Drawing.Point(43, 107);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(45, 13);
      this.label14.TabIndex = 11;
      this.label14.Text = "geladen";
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(19, 87);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(93, 13);
      this.label13.TabIndex = 10;
      this.label13.Text = "Fremdserverbilder:";
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(43, 67);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(74, 13);
      this.label7.TabIndex = 9;
      this.label7.Text = "Bilder geladen";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(43, 47);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(102, 13);
      this.label6.TabIndex = 8;
      this.label6.Text = "Landkarten geladen";
      // 
      // lblDescrNotLoaded
      // 
      this.lblDescrNotLoaded.Location = new System.Drawing.Point(7, 207);
      this.lblDescrNotLoaded.Name = "lblDescrNotLoaded";
      this.lblDescrNotLoaded.Size = new System.Drawing.Size(35, 13);
      this.lblDescrNotLoaded.TabIndex = 7;
      this.lblDescrNotLoaded.Text = "0";
      this.lblDescrNotLoaded.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblDescrLoaded
      // 
      this.lblDescrLoaded.Location = new System.Drawing.Point(7, 187);
      this.lblDescrLoaded.Name = "lblDescrLoaded";
      this.lblDescrLoaded.Size = new System.Drawing.Size(35, 13);
      this.lblDescrLoaded.TabIndex = 6;
      this.lblDescrLoaded.Text = "0";
      this.lblDescrLoaded.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblPicsNotFound
      // 
      this.lblPicsNotFound.Location = new System.Drawing.Point(7, 147);
      this.lblPicsNotFound.Name = "lblPicsNotFound";
      this.lblPicsNotFound.Size = new System.Drawing.Size(35, 13);
      this.lblPicsNotFound.TabIndex = 5;
      this.lblPicsNotFound.Text = "0";
      this.lblPicsNotFound.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblPicsExcluded
      // 
      this.lblPicsExcluded.Location = new System.Drawing.Point(7, 127);
      this.lblPicsExcluded.Name = "lblPicsExcluded";
      this.lblPicsExcluded.Size = new System.Drawing.Size(35, 13);
      this.lblPicsExcluded.TabIndex = 4;
      this.lblPicsExcluded.Text = "0";
      this.lblPicsExcluded.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblRemotePics
      // 
      this.lblRemotePics.Location = new System.Drawing.Point(7, 107);
      this.lblRemotePics.Name = "lblRemotePics";
      this.lblRemotePics.Size = new System.Drawing.Size(35, 13);
      this.lblRemotePics.TabIndex = 3;
      this.lblRemotePics.Text = "0";
      this.lblRemotePics.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblPics
      // 
      this.lblPics.Location = new System.Drawing.Point(7, 67);
      this.lblPics.Name = "lblPics";
      this.lblPics.Size = new System.Drawing.Size(35, 13);
      this.lblPics.TabIndex = 2;
      this.lblPics.Text = "0";
      this.lblPics.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblMaps
      // 
      this.lblMaps.Location = new System.Drawing.Point(7, 47);
      this.lblMaps.Name = "lblMaps";
      this.lblMaps.Size = new System.Drawing.Size(35, 13);
      this.lblMaps.TabIndex = 1;
      this.lblMaps.Text = "0";
      this.lblMaps.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label5.Location = new System.Drawing.Point(17, 22);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(81, 13);
      this.label5.TabIndex = 0;
      this.label5.Text = "Ladestatistiken:";
      // 
      // tmrLoad
      // 
      this.tmrLoad.Interval = 2000;
      this.tmrLoad.Tick += new System.EventHandler(this.tmrLoad_Tick);
      // 
      // bgWorker
      // 
      this.bgWorker.WorkerSupportsCancellation = true;
      this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
      this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
      // 
      // frmLoadDescr
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnClose;
      this.ClientSize = new System.Drawing.Size(523, 403);
      this.Controls.Add(this.panel3);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.MinimumSize = new System.Drawing.Size(531, 430);
      this.Name = "frmLoadDescr";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Beschreibungen, Karten und Bilder laden";
      this.Load += new System.EventHandler(this.frmLoadDescr_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLoadDescr_FormClosing);
      this.Resize += new System.EventHandler(this.frmLoadDescr_Resize);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.tabControl1.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox7.ResumeLayout(false);
      this.groupBox7.PerformLayout();
      this.groupBox6.ResumeLayout(false);
      this.groupBox6.PerformLayout();
      this.groupBox5.ResumeLayout(false);
      this.groupBox5.PerformLayout();
      this.groupBox4.ResumeLayout(false);
      this.groupBox4.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.tabPage2.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.ResumeLayout(false);

    }

    private System.Windows.Forms.Label lblAnz;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.Button btnLoad;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.TextBox tbExcludeURL;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckBox ckLoadRemoteImages;
    private System.Windows.Forms.CheckBox ckLoadImages;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox cbMapzoom;
    private System.Windows.Forms.CheckBox ckLoadMap;
    private System.Windows.Forms.ComboBox cbMapsize;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.GroupBox groupBox7;
    private System.Windows.Forms.CheckedListBox clbLists;
    private System.Windows.Forms.GroupBox groupBox6;
    private System.Windows.Forms.GroupBox groupBox5;
    private System.Windows.Forms.CheckBox ckIgnoreByList;
    private System.Windows.Forms.RadioButton rbGPX3;
    private System.Windows.Forms.RadioButton rbGPX2;
    private System.Windows.Forms.RadioButton rbGPX1;
    private System.Windows.Forms.RadioButton rbExist3;
    private System.Windows.Forms.RadioButton rbExist2;
    private System.Windows.Forms.RadioButton rbExist1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox tbDays;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label lblDescrNotLoaded;
    private System.Windows.Forms.Label lblDescrLoaded;
    private System.Windows.Forms.Label lblPicsNotFound;
    private System.Windows.Forms.Label lblPicsExcluded;
    private System.Windows.Forms.Label lblRemotePics;
    private System.Windows.Forms.Label lblPics;
    private System.Windows.Forms.Label lblMaps;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label lblArchived;
    private System.Windows.Forms.Label lblOtherReason;
    private System.Windows.Forms.Label lblInLists;
    private System.Windows.Forms.Label lblExistGPX;
    private System.Windows.Forms.Label lblDescrExist;
    private System.Windows.Forms.Label label24;
    private System.Windows.Forms.Label label23;
    private System.Windows.Forms.Label label22;
    private System.Windows.Forms.Label label21;
    private System.Windows.Forms.Label label20;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.TextBox tbProt;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.CheckBox ckArchived;
    private System.Windows.Forms.Timer tmrLoad;
    private System.Windows.Forms.ProgressBar progBar;
    private System.ComponentModel.BackgroundWorker bgWorker;
    private System.Windows.Forms.Button btnAbortLoad;
    private System.Windows.Forms.CheckBox ckUseBrowser;
    #endregion    // Vom Designer generiert

    /// <summary>
    /// Stops the timer and sets its interval from loadDelay, so callers must restart the timer
    /// themselves. Example: loadDelay 2 gives 2000 ms; with randomness on, len is 400 and Next(400)
    /// adds 0 to 399, so each wait is 2000 to 2399 ms. loadDelay must be at least 1, because the
    /// WinForms Timer rejects intervals below 1 ms.
    /// </summary>
    private void setTimerInterval()
    {
      tmrLoad.Stop();
      int interval = 1000 * loadDelay;
      if (loadDelayRandom)
      {
        int len = (int)(interval * 0.2);
        System.Random rnd = new Random(DateTime.Now.Millisecond);
        interval += rnd.Next(len);
      }
      tmrLoad.Interval = interval;
    }

    /// <summary>
    /// Reads the delay settings, hides the tab headers and picks default selections, then calls
    /// SetProxy and sets the first timer interval. The option controls are filled later, by
    /// ReadOptions in the Load handler.
    /// </summary>
    public frmLoadDescr()
    {
      InitializeComponent();
      loadDelay = Params.GetInt("LoadDescrDelay", 2);
      loadDelayRandom = Params.GetBool("LoadDescrRandomDelay", true);
      // A one-pixel item height, combined with the fixed size mode and button appearance, leaves
      // the tab headers practically invisible, so the pages are switched only by SelectTab in
      // code.
      tabControl1.ItemSize = new Size(0, 1);
      tabControl1.SelectTab(0);
      // Default zoom and size indices; ReadOptions overrides them from Params when the form loads.
      cbMapzoom.SelectedIndex = 3;
      cbMapsize.SelectedIndex = 0;
      Ausschlussliste = new List<string>();
      // Defaults to an out folder next to the executable.
      outputDir = Params.GetString("OutputDir", Path.Combine(FileFunctions.GetExeDir(), "out"));
      SetProxy();
      setTimerInterval();
    }

    /// <summary>
    /// Copies saved options into the controls. It must run after Initialize has filled clbLists,
    /// because saved list names are matched against the item texts.
    /// </summary>
    private void ReadOptions()
    {
      ckLoadImages.Checked = Params.GetBool("LoadDescrImages", true);
      ckLoadRemoteImages.Checked = Params.GetBool("LoadDescrRemoteImages", false);
      tbExcludeURL.Text = Params.GetString("LoadDescrExcludeUrl", "");
      tbExcludeURL.Enabled = ckLoadRemoteImages.Checked;
      ckLoadMap.Checked = Params.GetBool("LoadDescrLoadMap", true);
      cbMapzoom.SelectedIndex = Params.GetInt("LoadDescrMapZoom", 3);
      cbMapsize.SelectedIndex = Params.GetInt("LoadDescrMapSize", 0);
      // Stored codes 2, 1 and any other value select the third, second and first radio button, the
      // inverse of the mapping in WriteOptions.
      int k = Params.GetInt("LoadDescrInSpiteOfGPX", 0);
      if (k == 2)
        rbGPX3.Checked = true;
      else if (k == 1)
        rbGPX2.Checked = true;
      else
        rbGPX1.Checked = true;
      k = Params.GetInt("LoadDescrReplaceExisting", 2);
      if (k == 2)
        rbExist3.Checked = true;
      else if (k == 1)
        rbExist2.Checked = true;
      else
        rbExist1.Checked = true;
      tbDays.Text = Params.GetString("LoadDescrAge", "14");
      ckArchived.Checked = Params.GetBool("LoadDescrSkipArchived", true);
      ckIgnoreByList.Checked = Params.GetBool("LoadDescrSkipByList", false);
      // Reads LoadDescrSkipListName0, 1, and so on until the first empty value, and checks every
      // item whose text equals the name; names of lists that no longer exist match nothing. A gap
      // in the numbering ends the loop early, which WriteOptions prevents by renumbering from 0.
      k = 0;
      string s = "";
      do
      {
        s = Params.GetString("LoadDescrSkipListName" + k.ToString(), "");
        k++;
        if (s != "")
        {
          for (int i = 0; i < clbLists.Items.Count; i++)
            if (clbLists.Items[i].ToString() == s)
              clbLists.SetItemChecked(i, true);
        }
      }
      while (s != "");
    }

    /// <summary>
    /// Stores every option under the keys ReadOptions reads. It is called from FormClosing, so the
    /// options are saved however the form is closed.
    /// </summary>
    private void WriteOptions()
    {
      int k = 0;
      Params.Set("LoadDescrImages", ckLoadImages.Checked);
      Params.Set("LoadDescrRemoteImages", ckLoadRemoteImages.Checked);
      Params.Set("LoadDescrExcludeUrl", tbExcludeURL.Text);
      Params.Set("LoadDescrLoadMap", ckLoadMap.Checked);
      Params.Set("LoadDescrMapZoom", cbMapzoom.SelectedIndex);
      Params.Set("LoadDescrMapSize", cbMapsize.SelectedIndex);
      if (rbGPX1.Checked)
        k = 0;
      else if (rbGPX2.Checked)
        k = 1;
      else
        k = 2;
      Params.Set("LoadDescrInSpiteOfGPX", k);
      if (rbExist1.Checked)
        k = 0;
      else if (rbExist2.Checked)
        k = 1;
      else
        k = 2;
      Params.Set("LoadDescrReplaceExisting", k);
      Params.Set("LoadDescrAge", tbDays.Text);

      // Deleting all stored list names first removes higher-numbered entries left from a save that
      // had more checked lists; ReadOptions would otherwise pick them up.
      DBFunc.DMLCommand("DELETE FROM Params WHERE ParamName LIKE 'LoadDescrSkipListName%'");
      Params.Set("LoadDescrSkipArchived", ckArchived.Checked);
      Params.Set("LoadDescrSkipByList", ckIgnoreByList.Checked);
      // Checked lists are stored with contiguous numbers from 0. For example, with items 1 and 4
      // checked, they become LoadDescrSkipListName0 and LoadDescrSkipListName1.
      k = 0;
      for (int i = 0; i < clbLists.Items.Count; i++)
      {
        if (clbLists.GetItemChecked(i))
        {
          Params.Set("LoadDescrSkipListName" + k.ToString(), clbLists.Items[i].ToString());
          k++;
        }
      }
    }

    private void SetTimerStatus()
    {
    }

    /// <summary>
    /// Builds Proxy from the proxy settings in Params; a port that is not an integer becomes 0.
    /// Authentication mode 1 clears the credentials, 2 uses the current user's default credentials,
    /// and 3 builds explicit credentials, adding the domain only when one is set. Any other mode
    /// leaves the new WebProxy's defaults.
    /// </summary>
    private void SetProxy()
    {
      if (Params.GetBool("UseProxyServer", false))
      {
        string s = Params.GetString("ProxyServerAddress", "");
        int i = 0;
        try
        {
          i = int.Parse(Params.GetString("ProxyServerPort", "0"));
        }
        catch
        { i = 0; }
        Proxy = new WebProxy(s, i);
        switch (Params.GetInt("ProxyAuthentication", 1))
        { 
          case 1:
            Proxy.Credentials = null;
            break;
          case 2:
            Proxy.UseDefaultCredentials = true;
            break;
          case 3:
            Proxy.UseDefaultCredentials = false;
            string u = Params.GetString("ProxyUser", "");
            string p = Params.GetString("ProxyPass", "");
            string d = Params.GetString("ProxyDomain", "");
            if (d == "")
              Proxy.Credentials = new NetworkCredential(u, p);
            else
              Proxy.Credentials = new NetworkCredential(u, p, d);
            break;
        }
      }
      else
        Proxy = null;
    }

    /// <summary>
    /// Keeps a single frmLoadHTML instance: the first call creates and shows it, and later calls
    /// only bring it to the front.
    /// </summary>
    private void ShowLoader()
    {
      if (loaderVisible)
      {
        Loader.BringToFront();
      }
      else
      {
        Loader = new frmLoadHTML();
        loaderVisible = true;
        Loader.Show();
      }
    }

    /// <summary>
    /// Closes and forgets the loader; does nothing when no loader is shown.
    /// </summary>
    private void HideLoader()
    {
      if (!loaderVisible)
        return;
      loaderVisible = false;
      Loader.Close();
      Loader = null;
    }
    #region Event-Handler

    /// <summary>
    /// Remote images depend on images. Unchecking images unchecks and disables remote images, which
    /// in turn disables the exclusion box through that checkbox's own handler.
    /// </summary>
    private void ckLoadImages_CheckedChanged(object sender, EventArgs e)
    {
      ckLoadRemoteImages.Enabled = ckLoadImages.Checked;
      if (!ckLoadImages.Checked)
        ckLoadRemoteImages.Checked = false;
    }

    private void ckLoadRemoteImages_CheckedChanged(object sender, EventArgs e)
    {
      tbExcludeURL.Enabled = ckLoadRemoteImages.Checked;
    }

    private void ckLoadMap_CheckedChanged(object sender, EventArgs e)
    {
      cbMapsize.Enabled = ckLoadMap.Checked;
      cbMapzoom.Enabled = ckLoadMap.Checked;
    }

    private void rbExist2_CheckedChanged(object sender, EventArgs e)
    {
      tbDays.Enabled = rbExist2.Checked;
    }

    private void ckIgnoreByList_CheckedChanged(object sender, EventArgs e)
    {
      clbLists.Enabled = ckIgnoreByList.Checked;
    }

    /// <summary>
    /// Recomputes sizes and positions from the outer form size, so the right-hand column and the
    /// log grow with the window. At the minimum width of 531, groupBox7 gets 531 − 329 = 202 and
    /// groupBox4 moves to x = 301, matching the initial layout.
    /// </summary>
    private void frmLoadDescr_Resize(object sender, EventArgs e)
    {
      int w = this.Width;
      int h = this.Height;

      groupBox7.Size = new Size(w - 329, h - 244);
      clbLists.Size = new Size(groupBox7.Width - 20, groupBox7.Height - 77);
      groupBox4.Location = new Point(w - 230, 17);
      groupBox3.Size = new Size(w - 242, 113);
      tbExcludeURL.Size = new Size(w - 259, 20);
      groupBox6.Size = new Size(289, h - 340);
      btnClose.Location = new Point(w - 92, 4);
      tbProt.Size = new Size(w - 221, h - 157);
    }

    private void frmLoadDescr_FormClosing(object sender, FormClosingEventArgs e)
    {
      WriteOptions();
    }

    #endregion 

    /// <summary>
    /// Returns the distinct waypoints from WPList that match the given SQL condition. It returns
    /// null when the database cannot be opened or nothing matches, so callers must test for null
    /// rather than for an empty list. Rows whose value cannot be read as a string are skipped.
    /// </summary>
    private List<string> LoadWaypointlist(string whereClause)
    {
      if (!Global.OpenDB())
        return null;
      SQLiteCommand cmd = new SQLiteCommand("SELECT DISTINCT Waypoint FROM WPList WHERE " + whereClause, Global.DBCONN);
      List<string> wpl = new List<string>();
      SQLiteDataReader rdr = cmd.ExecuteReader();
      string wp = "";
      while (rdr.Read())
      {
        try
        {
          wp = rdr.GetString(0);
          wpl.Add(wp);
        }
        catch { }
      }
      rdr.Close();
      if (wpl.Count == 0)
        return null;
      return wpl;
    }

    /// <summary>
    /// Loads the work list (list ID 1) and all other list names, ordered by name, into both
    /// Listennamen and clbLists. A read error is reported, and the names read before it are still
    /// shown.
    /// </summary>
    private void Initialize()
    {
      Arbeitsliste = LoadWaypointlist("FK_WPListnames=1");
      if (Global.OpenDB())
      {
        Listennamen = new List<NameIdRecord>();
        SQLiteCommand cmd = new SQLiteCommand("SELECT ID_WPListNames, ListName FROM WPListNames WHERE ID_WPListNames != 1 ORDER BY ListName", Global.DBCONN);
        SQLiteDataReader rdr = null;
        try
        {
          rdr = cmd.ExecuteReader();
          while (rdr.Read())
          {
            NameIdRecord wpln = new NameIdRecord(rdr.GetInt32(0), rdr.GetString(1));
            Listennamen.Add(wpln);
          }
        }
        catch (Exception ex)
        {
          Global.ErrorMessage("Fehler beim Lesen der Listennamen:\r\n" + ex.Message);
        }
        finally { if (rdr != null) rdr.Close(); }
        clbLists.Items.Clear();
        foreach (NameIdRecord wpln in Listennamen)
          clbLists.Items.Add(wpln.ListName);
      }
    }

    /// <summary>
    /// Initialize runs before ReadOptions so that saved list names can be matched; an empty work
    /// list closes the form at once.
    /// </summary>
    private void frmLoadDescr_Load(object sender, EventArgs e)
    {
      Initialize();
      ReadOptions();
      if (Arbeitsliste == null || Arbeitsliste.Count == 0)
      {
        MessageBox.Show("Die Arbeitsliste enthält keine Einträge.\r\nEs kann nichts geladen werden.", 
          "Arbeitsliste ist leer", MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();
      }
      else
        lblAnz.Text = "Die Arbeitsliste enthält " + Arbeitsliste.Count.ToString() + " Waypoints.";
    }

    /// <summary>
    /// Starts a run. It locks the buttons, switches to the log page, builds the exclusion list,
    /// turns every work-list waypoint into queued objects and starts the timer. step records how
    /// far the method got, for the error message.
    /// </summary>
    private void btnLoad_Click(object sender, EventArgs e)
    {
      int step = 0;
      try 
      {
        step = 1;
        btnLoad.Enabled = false;
        btnClose.Enabled = false;
        btnAbortLoad.Enabled = true;
        abortRequest = false;
        tabControl1.SelectTab(1);
        step = 2;
        tbProt.Text = "";
        LoadInProgress = false;
        ObjToLoad = new List<ObjectToLoad>();
        step = 3;
        string wl;
        if (ckIgnoreByList.Checked)
        {
          step = 4;
          // The -1 seed keeps the IN list valid when no list is checked. With lists 3 and 7
          // checked, the condition becomes FK_WPListnames IN (-1,3,7).
          wl = "FK_WPListnames IN (-1";
          for (int j = 0; j < clbLists.CheckedIndices.Count; j++)
          {
            int i = clbLists.CheckedIndices[j];
            wl = wl + "," + Listennamen[i].IDList.ToString();
          }
          wl = wl + ")";
          step = 5;
          Ausschlussliste = LoadWaypointlist(wl);
          step = 6;
        }
        else
        {
          step = 7;
          Ausschlussliste.Clear();
        }

        step = 8;
        // Every waypoint is queued before the first download, so the timer works on the complete
        // stack from its first tick.
        for (int i = 0; i < Arbeitsliste.Count; i++)
        {
          HandleWaypoint(Arbeitsliste[i]);
        }
        step = 9;
        // Terms are split on spaces and empty entries are dropped, so repeated spaces create no
        // empty term; an empty term would be found in every URL.
        if (ckLoadRemoteImages.Checked && tbExcludeURL.Text != "")
          ExcludeRemotePicURLs = tbExcludeURL.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        else
          ExcludeRemotePicURLs = null;
        step = 10;
        progBar.Step = 1;
        progBar.Minimum = 0;
        // One step per queued object, plus one for the final step on completion. DownloadCompleted
        // raises the maximum for each image it queues.
        progBar.Maximum = ObjToLoad.Count + 1;
        tmrLoad.Start();
        step = 11;
        SetTimerStatus();
        step = 12;
      }
      catch (Exception ex)
      {
        Global.ErrorMessage("Error an Position " + step.ToString() + "\r\nProc: frmLoadDescr.btnLoad_Click\r\n\r\n" + ex.Message);
      }
    }

    /// <summary>
    /// Decides whether a waypoint is downloaded. The checks run in a fixed order: missing from the
    /// database, in a checked exclusion list, archived, already has a GPX description, then an
    /// existing page. The first match skips the waypoint and increments the not-loaded total and
    /// exactly one reason counter. A waypoint that passes every check pushes a cache object and, if
    /// maps are enabled, a map object.
    /// </summary>
    private void HandleWaypoint(string wp)
    {
      string step = "1";
      try
      {
        CacheRec Cache = new CacheRec(wp, true);
        step = "2";
        if (!Cache.LoadedFromDatabase)
        {
          tbProt.AppendText("überspringe " + wp + " - nicht in DB vorhanden\r\n");
          cntDescrNotLoaded++;
          cntOtherReason++;
          lblDescrNotLoaded.Text = cntDescrNotLoaded.ToString();
          lblOtherReason.Text = cntOtherReason.ToString();
          return;
        }
        step = "3";
        if (ckIgnoreByList.Checked && Ausschlussliste != null)
        {
          if (Ausschlussliste.IndexOf(wp) >= 0)
          {
            tbProt.AppendText("überspringe " + wp + " - ist in einer Ausschlussliste\r\n");
            cntDescrNotLoaded++;
            lblDescrNotLoaded.Text = cntDescrNotLoaded.ToString();
            cntInLists++;
            lblInLists.Text = cntInLists.ToString();
            return;
          }
        }
        step = "4";
        if (ckArchived.Checked)
        {
          if (Cache.Status == 2) // archiviert
          {
            tbProt.AppendText("überspringe " + wp + " - ist archiviert\r\n");
            cntArchived++;
            cntDescrNotLoaded++;
            lblDescrNotLoaded.Text = cntDescrNotLoaded.ToString();
            lblArchived.Text = cntArchived.ToString();
            return;
          }
        }
        step = "5";
        // Only the first GPX option skips here. With either of the other two options, waypoints
        // that have a GPX description are downloaded like any other.
        if (rbGPX1.Checked && (Cache.ShortDescription != "" || Cache.LongDescription != ""))
        {
          tbProt.AppendText("überspringe " + wp + " - liegt als GPX vor\r\n");
          cntDescrNotLoaded++;
          lblDescrNotLoaded.Text = cntDescrNotLoaded.ToString();
          cntExistsGPX++;
          lblExistGPX.Text = cntExistsGPX.ToString();
          return;
        }
        step = "6";
        // Any file named after the waypoint with an extension starting with .htm counts as an
        // existing page; only the first match's write time is checked.
        ReadOnlyCollection<FileInfo> Files = FileFunctions.FindFiles(outputDir, wp + ".htm*", true);
        step = "6.1";
        if (Files.Count > 0)
        {
          bool exists = false;
          // rbExist1 never replaces, and rbExist2 replaces only pages older than tbDays days.
          // rbExist3 leaves exists false, so the page is always reloaded.
          if (rbExist1.Checked)
            exists = true;
          else if (rbExist2.Checked)
          {
            double days = 0;
            try
            {
              // An unparsable day count becomes 0, which treats every page written before now as
              // old enough to replace.
              days = double.Parse(tbDays.Text);
            }
            catch
            { days = 0; }
            step = "6.2";
            DateTime now = DateTime.Now;
            DateTime last = Files[0].LastWriteTime;
            step = "6.3";
            // Example: a page written 10 days ago with 14 days set gives a deadline 4 days in the
            // future, so it is kept; a page written 20 days ago is reloaded.
            last = last.AddDays(days);
            step = "6.4";
            if (last > now)
              exists = true;
          }
          if (exists)
          {
            tbProt.AppendText("überspringe " + wp + " - bereits vorhanden\r\n");
            cntDescrNotLoaded++;
            lblDescrNotLoaded.Text = cntDescrNotLoaded.ToString();
            cntDescrExists++;
            lblDescrExist.Text = cntDescrExists.ToString();
            return;
          }
        }
        ObjectToLoad objLoad = null;
        step = "7";
        // The first queued object is a Dummy at the bottom of the stack, popped only after every
        // real object and its images. Without it, the stack would be empty while the last download
        // is still running, and the Count check in tmrLoad_Tick, which comes before the
        // LoadInProgress check, would end the run early.
        if (ObjToLoad.Count == 0)
        {
          objLoad = new ObjectToLoad();
          objLoad.ObjKind = LoadObjectKind.Dummy;
          step = "7.1";
          ObjToLoad.Add(objLoad);
        }
        // The cache object is pushed before the map, so the map is popped and downloaded first;
        // across waypoints, the last waypoint of the work list is handled first.
        objLoad = new ObjectToLoad();
        objLoad.Cache = Cache;
        objLoad.ObjKind = LoadObjectKind.Cache;
        // DownloadCompleted parses the page from this same path, so the two must agree.
        objLoad.Filename = Path.Combine(outputDir, wp + ".html");
        ObjToLoad.Add(objLoad);
        step = "8";
        if (ckLoadMap.Checked)
        {
          objLoad = new ObjectToLoad();
          objLoad.Cache = Cache;
          objLoad.ObjKind = LoadObjectKind.Map;
          objLoad.Mapsize = cbMapsize.SelectedIndex;
          objLoad.Mapzoom = cbMapzoom.SelectedIndex;
          objLoad.Filename = Path.Combine(outputDir, wp + "_map.gif");
          ObjToLoad.Add(objLoad);
        }
      }
      catch (Exception ex)
      {
        Global.ErrorMessage("Error an Position " + step + "\r\nProc: frmLoadDescr.HandleWaypoint(" + wp + ")\r\n\r\n" + ex.Message);
      }
    }

    /// <summary>
    /// Re-enables closing and disables abort after a run completes or is aborted.
    /// </summary>
    private void CleanUpAfterLoad()
    {
      btnClose.Enabled = true;
      btnAbortLoad.Enabled = false;
    }

    /// <summary>
    /// Runs one step of the download loop per tick; the timer is stopped while deciding and
    /// restarted afterwards. An empty stack ends the run, and a running download only rearms the
    /// timer. Otherwise a pending abort ends the run, or the last object is popped, logged and
    /// passed to the worker.
    /// </summary>
    private void tmrLoad_Tick(object sender, EventArgs e)
    {
      SetTimerStatus();
      if (!tmrLoad.Enabled)
        return;
      tmrLoad.Stop();
      SetTimerStatus();
      // Checked before LoadInProgress, so the run ends here even though the flag is still set
      // after the Dummy, which starts no worker.
      if (ObjToLoad.Count == 0)
      {
        tbProt.AppendText("\r\nLadevorgang vollständig abgeschlossen.\r\n");
        tmrLoad.Stop();
        SetTimerStatus();
        progBar.PerformStep();
        CleanUpAfterLoad();
        return;
      }
      else if (LoadInProgress)
      {
        tmrLoad.Start();
        SetTimerStatus();
        return;
      }
      else
      {
        // An abort is honoured only between downloads; objects still on the stack remain there.
        if (abortRequest)
        {
          tmrLoad.Stop();
          SetTimerStatus();
          tbProt.AppendText("\r\nLadevorgang unvollständig (Abbruch durch Benutzer).\r\n");
          CleanUpAfterLoad();
          return;
        }
        ObjectToLoad objLoad = ObjToLoad[ObjToLoad.Count - 1];
        ObjToLoad.RemoveAt(ObjToLoad.Count - 1);
        // Set on the UI thread before the worker starts, so the next tick cannot pop another
        // object even if the worker has not begun yet.
        LoadInProgress = true;
        progBar.PerformStep();
        switch (objLoad.ObjKind)
        {
          case LoadObjectKind.Cache:
            tbProt.AppendText("Lade Cache " + objLoad.Cache.Waypoint + " (" + objLoad.Cache.Name + ")");
            break;
          case LoadObjectKind.Map:
            tbProt.AppendText("Lade Karte zu " + objLoad.Cache.Waypoint);
            break;
          case LoadObjectKind.Image:
            tbProt.AppendText("Lade Bild");
            break;
          case LoadObjectKind.RemoteImage:
            tbProt.AppendText("Lade Fremdserverbild " + objLoad.Url);
            break;
          case LoadObjectKind.Unknown:
            tbProt.AppendText("Lade etwas anderes...");
            break;
        }
        // A Dummy only advances the progress bar. No worker is started and LoadInProgress stays
        // set, which the empty-stack check on the next tick overrides.
        if (objLoad.ObjKind != LoadObjectKind.Dummy)
          bgWorker.RunWorkerAsync(objLoad);
        tmrLoad.Start();
        SetTimerStatus();
        return;
      }
    }

    /// <summary>
    /// Handles a finished download on the UI thread. On success the timer is restarted with a fresh
    /// interval, so the next request waits a full delay measured from now. A cache page is then
    /// parsed from disk, and its images are pushed on top of the stack, so they are downloaded
    /// before the next waypoint. On failure only cache and remote-image errors are counted, and the
    /// timer keeps running with its current interval.
    /// </summary>
    private void DownloadCompleted(ObjectToLoad o)
    {
      if (o.LastErrorCode == 0)
      {
        tbProt.AppendText(" - OK\r\n");
        tmrLoad.Stop();
        setTimerInterval();
        switch (o.ObjKind)
        {
          case LoadObjectKind.Cache:
            cntDescrLoaded++;
            lblDescrLoaded.Text = cntDescrLoaded.ToString();
            if (ckLoadImages.Checked || ckLoadRemoteImages.Checked)
            {
              GCParser Parser = new GCParser();
              // Parsing happens only when some kind of image is enabled. The page is read as UTF-8
              // from the file the worker wrote, and the parsed objects are written to the database
              // before their images are queued.
              if (Parser.LoadContent(Path.Combine(outputDir, o.Cache.Waypoint + ".html"), Encoding.UTF8))
              {
                Parser.Parse(outputDir);
                Parser.WriteObjectsToDatabase();
                foreach (ParsedObject r in Parser.ParsedObjectList)
                {
                  switch (r.ObjectType)
                  {
                    case ParsedObjectTypes.Image:
                      if (ckLoadImages.Checked)
                      {
                        ObjectToLoad newObj = new ObjectToLoad();
                        newObj.Url = r.Url;
                        newObj.Filename = r.Filename;
                        newObj.ObjKind = LoadObjectKind.Image;
                        ObjToLoad.Add(newObj);
                        progBar.Maximum += 1;
                      }
                      break;
                    case ParsedObjectTypes.RemoteImage:
                      if (ckLoadRemoteImages.Checked)
                      {
                        if (ExcludeRemotePicURLs != null)
                        {
                          // A remote URL that contains any term, ignoring case, is blanked and
                          // counted as excluded instead of queued. For example, the term stat
                          // excludes a URL containing Stats.
                          foreach (string ex in ExcludeRemotePicURLs)
                            if (r.Url.ToLower().Contains(ex.ToLower()))
                              r.Url = "";
                        }
                        if (r.Url == "")
                        {
                          cntPicsExcluded++;
                          lblPicsExcluded.Text = cntPicsExcluded.ToString();
                        }
                        else
                        {
                          ObjectToLoad newObj = new ObjectToLoad();
                          newObj.Url = r.Url;
                          newObj.Filename = r.Filename;
                          newObj.ObjKind = LoadObjectKind.RemoteImage;
                          ObjToLoad.Add(newObj);
                          progBar.Maximum += 1;
                        }
                      }
                      break;
                  }
                }
              }
            }
            break;
          case LoadObjectKind.Image:
            cntPics++;
            lblPics.Text = cntPics.ToString();
            break;
          case LoadObjectKind.RemoteImage:
            cntRemotePics++;
            lblRemotePics.Text = cntRemotePics.ToString();
            break;
          case LoadObjectKind.Map:
            cntMaps++;
            lblMaps.Text = cntMaps.ToString();
            break;
        }
        tmrLoad.Start();
        SetTimerStatus();
      }
      else
      {
        tbProt.AppendText(" - Error: " + o.LastError + "\r\n");
        switch (o.ObjKind)
        {
          case LoadObjectKind.Cache:
            cntDescrNotLoaded++;
            cntOtherReason++;
            lblDescrNotLoaded.Text = cntDescrNotLoaded.ToString();
            lblOtherReason.Text = cntOtherReason.ToString();
            break;
          case LoadObjectKind.RemoteImage:
            cntPicsNotFound++;
            lblPicsNotFound.Text = cntPicsNotFound.ToString();
            break;
        }
      }
    }

    /// <summary>
    /// Clears LoadInProgress before handling the result, so the next tick can pop the following
    /// object.
    /// </summary>
    private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    { 
      LoadInProgress = false; 
      DownloadCompleted((ObjectToLoad)e.Result);
    }

    /// <summary>
    /// Runs on a worker thread. It builds the URL for the object's kind and downloads it to
    /// o.Filename through a WebClient that uses Proxy. In the WebClient path, download exceptions
    /// are stored as LastError with LastErrorCode 1, and the object is returned as e.Result.
    /// </summary>
    private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      LoadInProgress = true;
      ObjectToLoad o = (ObjectToLoad)e.Argument;
      string url = "";
      WebClient Webclient = null;
      switch (o.ObjKind)
      {
        case LoadObjectKind.Map:
          string[] zoomStr = new string[6] { "1", "3", "10", "25", "90", "220" };
          string[] sizeStr = new string[3] { "300,220", "400,300", "570,435" };
          // The indices are clamped to the arrays above: zoom 0–5 matches the six zoom entries and
          // size 0–2 the three sizes. For example, zoom index 3 gives 25 and size index 0 gives
          // 300,220.
          if (o.Mapzoom < 0) o.Mapzoom = 0;
          if (o.Mapzoom > 5) o.Mapzoom = 5;
          if (o.Mapsize < 0) o.Mapsize = 0;
          if (o.Mapsize > 2) o.Mapsize = 2;
          // Any decimal comma in the string form is replaced by a dot, and the result is cut to 8
          // characters; for example, 48.1374321 becomes 48.13743.
          string sLat = o.Cache.Lat.ToString().Replace(',', '.');
          if (sLat.Length > 8) sLat = sLat.Substring(0, 8);
          string sLon = o.Cache.Lon.ToString().Replace(',', '.');
          if (sLon.Length > 8) sLon = sLon.Substring(0, 8);
          url = "http://www.expedia.de/pub/agent.dll?qscr=mrdt&CenP=" + sLat + "," + sLon +
            "&Lang=EUR0407&Alti=" + zoomStr[o.Mapzoom] + "&Size=" + sizeStr[o.Mapsize] + "&Offs=0.000000,0.000000&Pins=|" +
            sLat + "," + sLon + "|4|Cache|";
          break;
        case LoadObjectKind.Cache:
          // The cache page URL carries the waypoint code plus the decrypt and log query flags.
          url = "http://www.geocaching.com/seek/cache_details.aspx?wp=" + o.Cache.Waypoint + "&decrypt=y&log=y";
          break;
        case LoadObjectKind.Image:
          url = o.Url;
          break;
        case LoadObjectKind.RemoteImage:
          url = o.Url;
          break;
      }
      if (ckUseBrowser.Checked)
      {
        WebBrowser Browser = new WebBrowser();
        Browser.Navigate(new Uri(url));
        string htmlText = Browser.DocumentText;
      }
      else
      {
        Webclient = new WebClient();
        Webclient.Proxy = Proxy;
        try
        {
          Webclient.DownloadFile(url, o.Filename);
        }
        catch (Exception ex)
        {
          o.LastError = ex.Message;
          o.LastErrorCode = 1;
        }
        e.Result = o;
      }
    }

    /// <summary>
    /// Only disables the button and sets the flag. The running download finishes, and tmrLoad_Tick
    /// ends the run at its next check.
    /// </summary>
    private void btnAbortLoad_Click(object sender, EventArgs e)
    {
      btnAbortLoad.Enabled = false;
      tbProt.AppendText("\r\nAbbruchanforderung durch Benutzer\r\n");
      abortRequest = true;
    }
  }
}
