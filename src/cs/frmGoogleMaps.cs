/*
 * Shows a small dialog where the user picks a map kind and a map size, then writes a map page into
 * the working directory and hands its path to Global.ShowURL. There are two paths. A cache list
 * becomes caches.xml, a file of marker elements, plus gmshow.html built from gmtemplate.html. A
 * GPX file is parsed into JavaScript mapobjects statements, which are placed into
 * gmgpxtemplate.html and written as gmgpxshow.html. Both paths first widen the shared min/max
 * bounds fields, and the HTML step then takes the center and zoom from those bounds, so the bounds
 * must be gathered first. MapEntry holds one GPX waypoint and turns its symbol name into a numeric
 * id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml;

namespace cs
{
    // ********************************************************************************
    //
    // Anzeige von Caches / Wegpunkten in GoogleMaps im Browser
    //
    // ********************************************************************************

    /// <summary>
    /// Description of frmGoogleMaps.
    /// </summary>
    public class frmGoogleMaps : System.Windows.Forms.Form
    {
        private List<CacheRec> cacheList; // die dazustellenden Caches
        private string dir;               // Verzeichnis für die Ausgabedateien
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbDarst3;
        private System.Windows.Forms.RadioButton rbDarst2;
        private System.Windows.Forms.RadioButton rbDarst1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rb1024768;
        private System.Windows.Forms.RadioButton rb800600;
        private System.Windows.Forms.RadioButton rb640480;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// The bounds start at opposite extremes (min at 90/180, max at -90/-180), so the first
        /// point sets both min and max. If no point is added they stay inverted, the center comes
        /// out as 0/0 and GetZoomFactor returns "13".
        /// </summary>
        private double minlat = 90.0;     // Geringste Ausdehnung der Karte
        private double minlon = 180.0;
        private double maxlat = -90.0;	// höchste Ausdehnung der Karte
        private double maxlon = -180.0;
        private double centerlat = 0.0;	// Zentrierung der Karte
        private double centerlon = 0.0;
        private string gpxFileName;
        /// <summary>
        /// Setting this also retitles the window, but btnOK_Click uses the GPX file only when the
        /// constructor received a null cache list.
        /// </summary>
        public string GpxFileName
        {
            get { return gpxFileName; }
            set
            {
                gpxFileName = value;
                this.Text = "GPX-Datei in GoogleMaps zeigen";
            }
        }
    /// <summary>
    /// Fourth map-kind option, declared without a modifier and so private; InitializeComponent adds
    /// it to groupBox1 beside the other three.
    /// </summary>
    System.Windows.Forms.RadioButton rbDarst4;

        /// <summary>
        /// CacheList may be null; btnOK_Click then takes the GPX path. The output directory is the
        /// stored "WorkingDir" setting, falling back to the folder of the entry assembly.
        /// </summary>
        public frmGoogleMaps(List<CacheRec> CacheList)
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            FileInfo fi = new FileInfo(Assembly.GetEntryAssembly().Location);
            dir = Params.GetString("WorkingDir", fi.DirectoryName);
            gpxFileName = "";
            cacheList = CacheList;
            // This must run after InitializeComponent, because it sets Checked on the radio
            // buttons created there.
            LoadParams();
        }

        /// <summary>
        /// Restores the stored choices. Map kind 0, 1 and 2 select the first three options and any
        /// other stored value selects rbDarst4; size 0 and 1 select 640x480 and 800x600 and any
        /// other value selects 1024x768. This overrides the defaults checked in the designer code.
        /// </summary>
        private void LoadParams()
        {
            int type = Params.GetInt("GoogleMapsMapKind", 0);
            if (type == 0) rbDarst1.Checked = true;
            else if (type == 1) rbDarst2.Checked = true;
            else if (type == 2) rbDarst3.Checked = true;
            else rbDarst4.Checked = true;
            int size = Params.GetInt("GoogleMapsMapSize", 0);
            if (size == 0) rb640480.Checked = true;
            else if (size == 1) rb800600.Checked = true;
            else rb1024768.Checked = true;
        }

        /// <summary>
        /// Stores the choices as the same integers LoadParams reads: map kind 0 to 3 and size 0 to
        /// 2, each taken from the first checked button in order.
        /// </summary>
        private void SaveParams()
        {
            int type;
            if (rbDarst1.Checked) type = 0; else if (rbDarst2.Checked) type = 1; else if (rbDarst3.Checked) type = 2; else type = 3;
            Params.Set("GoogleMapsMapKind", type);
            int size;
            if (rb640480.Checked) size = 0;
            else if (rb800600.Checked) size = 1;
            else size = 2;
            Params.Set("GoogleMapsMapSize", size);
        }


        /// <summary>
        /// The cache list takes precedence over a GPX file name; if both are absent, nothing is
        /// written. DialogResult is set to OK whatever happened, which closes the modal dialog even
        /// after an error message.
        /// </summary>
        void btnOK_Click(object sender, System.EventArgs e)
        {
            SaveParams();
            if (cacheList != null)
            {
                // The HTML page is built only when the marker file was written, because
                // CreateXMLFile is also what fills the bounds that CreateHTMLFile centers and
                // zooms on.
                if (CreateXMLFile()) CreateHTMLFile();
            }
            else if (gpxFileName != "")
            {
                // Parse errors such as a missing or non-numeric lat/lon attribute, or an
                // unreadable file, surface here as one error message naming the file.
                try
                {
                    ProcessGPXFile();
                }
                catch (Exception ex)
                {
                    Global.ErrorMessage(@"Fehler beim Lesen der Datei " + gpxFileName + ":\r\n\r\n" + ex.Message);
                }
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Writes caches.xml with one marker element per record loaded from the database and widens
        /// the bounds fields with each record's corrected coordinates. It returns false after
        /// showing an error message if writing fails; the finally block closes the writer on both
        /// paths.
        /// </summary>
        private bool CreateXMLFile()
        {
            StreamWriter writer = null;

            bool ok = true;
            try
            {
                writer = new StreamWriter(Path.Combine(dir, "caches.xml"), false, Encoding.UTF8);
                // elements for the xml-file
                writer.WriteLine(@"<markers>");
                foreach (CacheRec rec in cacheList)
                {
                    // Records not loaded from the database are left out of both the file and the
                    // bounds.
                    if (rec.LoadedFromDatabase)
                    {
                        // The encoded name is stored back into the record itself, not into a local
                        // copy.
                        rec.NameAndOwner = HttpUtility.HtmlEncode(rec.NameAndOwner);
                        // Coordinates are formatted with five decimals and any comma is turned
                        // into a point, so a German-culture "48,12346" becomes "48.12346". The
                        // markup inside the wpt attribute uses square-bracket tags instead of
                        // angle brackets, so the attribute text holds no literal < or >.
                        writer.WriteLine(@"<marker lat=""" + rec.LatKorr.ToString("F5").Replace(",", ".") +
                                        @""" lng=""" + rec.LonKorr.ToString("F5").Replace(",", ".") +
                                        @""" wpt=""[b]" + rec.Waypoint + @"[/b] - [a href='http://coord.info/" + rec.Waypoint + @"' target='detail']Original zeigen[/a][br]" + rec.NameAndOwner + @""" icon=""" + rec.FKType.ToString() +
                                        @""" diff=""" + rec.Difficulty.ToString().Replace(",", ".") +
                                        @""" terr=""" + rec.Terrain.ToString().Replace(",", ".") +
                                        @""" size=""" + rec.Cachesize + @"""/>");
                        if (rec.LatKorr < minlat) minlat = rec.LatKorr;
                        if (rec.LatKorr > maxlat) maxlat = rec.LatKorr;
                        if (rec.LonKorr < minlon) minlon = rec.LonKorr;
                        if (rec.LonKorr > maxlon) maxlon = rec.LonKorr;
                    }
                }
                writer.WriteLine(@"</markers>");
            }
            catch (Exception e)
            {
                Global.ErrorMessage(@"Fehler beim Schreiben der Datei " + dir + @"\caches.xml:" + "\r\n\r\n" + e.Message);
                ok = false;
            }
            finally
            {
                if (writer != null) writer.Close();
            }
            return ok;
        }
        /// <summary>
        /// Chooses a zoom level from the larger of the two spans, measured in arc minutes. Each
        /// threshold roughly halves from one level to the next. For example, a latitude span of
        /// 0.5° is 30 minutes; that is over 20 but not over 40, so the result is "9". Spans of
        /// zero, or negative spans left by untouched bounds, fall through to "13".
        /// </summary>
        private string GetZoomFactor()
        {
            double latdelta = (maxlat - minlat) * 60; // in Bogenminuten
            double londelta = (maxlon - minlon) * 60; // in Bogenminuten
            if (latdelta > 320 || londelta > 360) return "5";
            if (latdelta > 160 || londelta > 180) return "6";
            if (latdelta > 80 || londelta > 90) return "7";
            if (latdelta > 40 || londelta > 45) return "8";
            if (latdelta > 20 || londelta > 22) return "9";
            if (latdelta > 10 || londelta > 11) return "10";
            if (latdelta > 5 || londelta > 5.5) return "11";
            if (latdelta > 2.5 || londelta > 3.0) return "12";
            return "13"; // max
        }

        /// <summary>
        /// Fills gmtemplate.html's placeholders with the center, zoom, size, map type and count,
        /// writes gmshow.html and passes it to Global.ShowURL. It needs the bounds already gathered
        /// by CreateXMLFile.
        /// </summary>
        private bool CreateHTMLFile()
        {
            bool ok = true;
            StreamWriter writer = null;
            StreamReader reader = null;
            StringBuilder sb = new StringBuilder();
            string fileOperation = "";
            // The center is the midpoint of the bounds; for example, latitudes 48.0 and 48.5 give
            // 48.25.
            centerlat = (maxlat + minlat) / 2;      // Zentrierung gleich der Mitte
            centerlon = (maxlon + minlon) / 2;
            string mapwidth = "640";
            string mapheight = "480";
            if (rb800600.Checked)
            {
                mapwidth = "800";
                mapheight = "600";
            }
            else if (rb1024768.Checked)
            {
                mapwidth = "1024";
                mapheight = "768";
            }
            string maptype = "G_NORMAL_MAP";
            if (rbDarst2.Checked) maptype = "G_SATELLITE_MAP";
            else if (rbDarst3.Checked) maptype = "G_HYBRID_MAP";
            else if (rbDarst4.Checked) maptype = "G_PHYSICAL_MAP";
            // This counts every entry of the list, whether or not CreateXMLFile wrote it.
            string listComment = cacheList.Count.ToString() + " Caches";
            try
            {
                // fileOperation is updated before each step, so the catch block's message names
                // the step that failed.
                fileOperation = @"Fehler beim Lesen der Template-Datei " + dir + @"\gmtemplate.html";
                // The template is read as windows-1252 but the result is written as UTF-8 in the
                // next block.
                reader = new StreamReader(Path.Combine(dir, "gmtemplate.html"), Encoding.GetEncoding("windows-1252"));
                string line;
                while ((line = reader.ReadLine()) != null) sb.AppendLine(line);
                reader.Close();
                // The reader is nulled after closing so the finally block does not close it a
                // second time; the writer below is treated the same way.
                reader = null;
                string infoTemplate = sb.ToString();

                // replace the different placeholders in the template file with the correct values
                infoTemplate = infoTemplate.Replace("#CENTERLAT#", centerlat.ToString("F6").Replace(",", ".")).
                    Replace("#CENTERLONG#", centerlon.ToString("F6").Replace(",", ".")).
                    Replace("#ZOOMFACTOR#", GetZoomFactor()).
                    Replace("#MAPWIDTH#", mapwidth).
                    Replace("#MAPHEIGHT#", mapheight).
                    Replace("#LISTCOMMENT#", listComment).
                    Replace("#GMAPTYPE#", maptype);

                fileOperation = @"Fehler beim Schreiben der Datei " + dir + @"\gmshow.html";
                writer = new StreamWriter(Path.Combine(dir, "gmshow.html"), false, Encoding.UTF8);
                writer.WriteLine(infoTemplate);
                writer.Close();
                writer = null;
                Global.ShowURL(Path.Combine(dir, "gmshow.html"));
            }
            catch (Exception e)
            {
                Global.ErrorMessage(fileOperation + @":" + "\r\n\r\n" + e.Message);
                ok = false;
            }
            finally
            {
                if (writer != null) writer.Close();
                if (reader != null) reader.Close();
            }

            return ok;
        }

        /// <summary>
        /// Reads the GPX file as a stream with a flag-driven state machine. A wpt start element
        /// creates a MapEntry from its lat/lon attributes; each child element's first text is
        /// remembered and is assigned on the following end element by the child's name. The wpt end
        /// element emits one JavaScript assignment and widens the bounds. The page is built only if
        /// at least one waypoint was found.
        /// </summary>
        private void ProcessGPXFile()
        {
            XmlNodeType nType;
            string element;
            bool inwpt = false;
            string currentelement = "";
            string content = "";
            int anzahl = 0;  // Anzahl Wegpunkte

            MapEntry wp = null;
            ArrayList al = new ArrayList();
            StringBuilder sb = new StringBuilder();
            using (XmlReader reader = XmlReader.Create(gpxFileName))
            while (reader.Read())
            {
                // Skips whitespace, comments and processing instructions, so the checks below see
                // content nodes.
                reader.MoveToContent();
                nType = reader.NodeType;
                element = reader.Name.ToLower();
                if (inwpt)
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name.ToLower() == "wpt")
                    {
                        inwpt = false;

                        // anzahl was raised when the wpt opened, so anzahl - 1 gives array indices
                        // 0, 1, 2… in file order. The waypoint name is passed twice, and every
                        // text goes through RemoveInvalidChars because it lands inside a
                        // double-quoted JavaScript string.
                        sb.AppendLine("          mapobjects[" + (anzahl - 1).ToString() + "] = new MapObject(" + wp.Lat.ToString("F5").Replace(",", ".") +
                            ", " + wp.Lon.ToString("F5").Replace(",", ".") +
                            ", \"" + RemoveInvalidChars(wp.Waypoint) +
                            "\", \"" + RemoveInvalidChars(wp.Description) +
                            "\", \"" + RemoveInvalidChars(wp.Waypoint) +
                            "\", \"" + RemoveInvalidChars(wp.Comment) +
                            "\", " + wp.SymID.ToString() + ");");

                        // zum Berechnen der Ausdehnung der Karte: Min/Max-Werte neu setzen
                        if (wp.Lat < minlat) minlat = wp.Lat;
                        if (wp.Lat > maxlat) maxlat = wp.Lat;
                        if (wp.Lon < minlon) minlon = wp.Lon;
                        if (wp.Lon > maxlon) maxlon = wp.Lon;

                    }
                    else if (reader.NodeType == XmlNodeType.Element)
                    {
                        // The element name is kept so the end element that follows can tell which
                        // field the text belongs to. Nested elements do not reset it until the
                        // next start element.
                        currentelement = reader.Name.ToLower();
                        if (reader.HasAttributes)
                            while (reader.MoveToNextAttribute())
                                al.Add(reader.Name + "=" + reader.Value);
                        // leeres Element (<x/>) hat keinen Text: nicht in das nächste Element weiterlesen
                        reader.MoveToElement();
                        // An empty element produces no following end element, so for it the switch
                        // below is never reached.
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            // Reads forward to the first text, CDATA or end node. Stopping on an
                            // end node gives an empty Value, and the loop's next Read then moves
                            // past that end, so no field is assigned for an element with no text.
                            while (reader.NodeType != XmlNodeType.Text && reader.NodeType != XmlNodeType.CDATA && reader.NodeType != XmlNodeType.EndElement)
                                reader.Read();
                            content = reader.Value;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        switch (currentelement)
                        {
                            case "name":
                                wp.Waypoint = content;
                                break;
                            case "cmt":
                                wp.Comment = content;
                                break;
                            case "desc":
                                wp.Description = content;
                                break;
                            case "type":
                                break;
                            case "sym":
                                // GPX symbol names are normalized to the keys SetSymName expects:
                                // "Flag, Blue" becomes "flag, blue", then "flag,_blue", then
                                // "flag_blue", which maps to 40.
                                content = content.ToLower().Replace(" ", "_").Replace(",", "").Replace("/", "");
                                wp.SetSymName(content);
                                break;
                        }
                    }
                }
                else
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name.ToLower() == "wpt")
                    {
                        wp = new MapEntry();
                        inwpt = true;
                        al.Clear();
                        // The invariant culture makes "48.1" parse the same on every system
                        // locale. A missing attribute or bad number throws, and the exception
                        // reaches btnOK_Click's catch.
                        wp.Lat = double.Parse(reader.GetAttribute("lat"), CultureInfo.InvariantCulture);
                        wp.Lon = double.Parse(reader.GetAttribute("lon"), CultureInfo.InvariantCulture);
                        anzahl++;
                    }
                }
            }
            if (anzahl > 0) CreateHTMLFileForGPX(sb.ToString(), anzahl);
        }

        /// <summary>
        /// Turns double quotes into single quotes and then escapes the text for a JavaScript string
        /// literal, so backslashes, control characters and quotes cannot end the literal early.
        /// </summary>
        private string RemoveInvalidChars(string s)
        {
            s = s.Replace("\"", "'");
            return HttpUtility.JavaScriptStringEncode(s);
        }

        /// <summary>
        /// Works like CreateHTMLFile but reads gmgpxtemplate.html, writes gmgpxshow.html, counts
        /// waypoints instead of caches, and also replaces #MAPOBJECTLIST# with the statements
        /// ProcessGPXFile built.
        /// </summary>
        private void CreateHTMLFileForGPX(string mapObjects, int anzahl)
        {
            bool ok = true;
            StreamWriter writer = null;
            StreamReader reader = null;
            StringBuilder sb = new StringBuilder();
            string fileOperation = "";
            centerlat = (maxlat + minlat) / 2;      // Zentrierung gleich der Mitte
            centerlon = (maxlon + minlon) / 2;
            string mapwidth = "640";
            string mapheight = "480";
            if (rb800600.Checked)
            {
                mapwidth = "800";
                mapheight = "600";
            }
            else if (rb1024768.Checked)
            {
                mapwidth = "1024";
                mapheight = "768";
            }
            string maptype = "G_NORMAL_MAP";
            if (rbDarst2.Checked) maptype = "G_SATELLITE_MAP";
            else if (rbDarst3.Checked) maptype = "G_HYBRID_MAP";
            else if (rbDarst4.Checked) maptype = "G_PHYSICAL_MAP";
            // The count comes from the caller's waypoint counter, so it matches the number of
            // mapobjects statements inserted.
            string listComment = anzahl.ToString() + " Wegpunkte";
            try
            {
                fileOperation = @"Fehler beim Lesen der Template-Datei " + dir + @"\gmgpxtemplate.html";
                reader = new StreamReader(Path.Combine(dir, "gmgpxtemplate.html"), Encoding.GetEncoding("windows-1252"));
                string line;
                while ((line = reader.ReadLine()) != null) sb.AppendLine(line);
                reader.Close();
                reader = null;
                string infoTemplate = sb.ToString();

                // replace the different placeholders in the template file with the correct values
                infoTemplate = infoTemplate.Replace("#CENTERLAT#", centerlat.ToString("F6").Replace(",", ".")).
                    Replace("#CENTERLONG#", centerlon.ToString("F6").Replace(",", ".")).
                    Replace("#ZOOMFACTOR#", GetZoomFactor()).
                    Replace("#MAPWIDTH#", mapwidth).
                    Replace("#MAPHEIGHT#", mapheight).
                    Replace("#LISTCOMMENT#", listComment).
                    Replace("#GMAPTYPE#", maptype).
                    Replace("#MAPOBJECTLIST#", mapObjects);

                fileOperation = @"Fehler beim Schreiben der Datei " + dir + @"\gmgpxshow.html";
                writer = new StreamWriter(Path.Combine(dir, "gmgpxshow.html"), false, Encoding.UTF8);
                writer.WriteLine(infoTemplate);
                writer.Close();
                writer = null;
                Global.ShowURL(Path.Combine(dir, "gmgpxshow.html"));
            }
            catch (Exception e)
            {
                Global.ErrorMessage(fileOperation + @":" + "\r\n\r\n" + e.Message);
                ok = false;
            }
            finally
            {
                if (writer != null) writer.Close();
                if (reader != null) reader.Close();
            }
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region " Windows Form Designer generated code "
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbDarst3 = new System.Windows.Forms.RadioButton();
            this.rbDarst2 = new System.Windows.Forms.RadioButton();
            this.rbDarst1 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rb1024768 = new System.Windows.Forms.RadioButton();
            this.rb800600 = new System.Windows.Forms.RadioButton();
            this.rb640480 = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.rbDarst4 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbDarst4);
            this.groupBox1.Controls.Add(this.rbDarst3);
            this.groupBox1.Controls.Add(this.rbDarst2);
            this.groupBox1.Controls.Add(this.rbDarst1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(271, 46);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Darstellung";
            // 
            // rbDarst3
            // 
            this.rbDarst3.AutoSize = true;
            this.rbDarst3.Location = new System.Drawing.Point(139, 20);
            this.rbDarst3.Name = "rbDarst3";
            this.rbDarst3.Size = new System.Drawing.Size(55, 17);
            this.rbDarst3.TabIndex = 2;
            this.rbDarst3.TabStop = true;
            this.rbDarst3.Text = "Hybrid";
            this.rbDarst3.UseVisualStyleBackColor = true;
            // 
            // rbDarst2
            // 
            this.rbDarst2.AutoSize = true;
            this.rbDarst2.Location = new System.Drawing.Point(73, 20);
            this.rbDarst2.Name = "rbDarst2";
            this.rbDarst2.Size = new System.Drawing.Size(56, 17);
            this.rbDarst2.TabIndex = 1;
            this.rbDarst2.TabStop = true;
            this.rbDarst2.Text = "Satellit";
            this.rbDarst2.UseVisualStyleBackColor = true;
            // 
            // rbDarst1
            // 
            this.rbDarst1.AutoSize = true;
            this.rbDarst1.Checked = true;
            this.rbDarst1.Location = new System.Drawing.Point(13, 20);
            this.rbDarst1.Name = "rbDarst1";
            this.rbDarst1.Size = new System.Drawing.Size(50, 17);
            this.rbDarst1.TabIndex = 0;
            this.rbDarst1.TabStop = true;
            this.rbDarst1.Text = "Karte";
            this.rbDarst1.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rb1024768);
            this.groupBox2.Controls.Add(this.rb800600);
            this.groupBox2.Controls.Add(this.rb640480);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 46);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(271, 46);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Kartengröße (Pixel)";
            // 
            // rb1024768
            // 
            this.rb1024768.AutoSize = true;
            this.rb1024768.Checked = true;
            this.rb1024768.Location = new System.Drawing.Point(193, 19);
            this.rb1024768.Name = "rb1024768";
            this.rb1024768.Size = new System.Drawing.Size(72, 17);
            this.rb1024768.TabIndex = 2;
            this.rb1024768.TabStop = true;
            this.rb1024768.Text = "1024x768";
            this.rb1024768.UseVisualStyleBackColor = true;
            // 
            // rb800600
            // 
            this.rb800600.AutoSize = true;
            this.rb800600.Location = new System.Drawing.Point(100, 19);
            this.rb800600.Name = "rb800600";
            this.rb800600.Size = new System.Drawing.Size(66, 17);
            this.rb800600.TabIndex = 1;
            this.rb800600.TabStop = true;
            this.rb800600.Text = "800x600";
            this.rb800600.UseVisualStyleBackColor = true;
            // 
            // rb640480
            // 
            this.rb640480.AutoSize = true;
            this.rb640480.Location = new System.Drawing.Point(13, 19);
            this.rb640480.Name = "rb640480";
            this.rb640480.Size = new System.Drawing.Size(66, 17);
            this.rb640480.TabIndex = 0;
            this.rb640480.TabStop = true;
            this.rb640480.Text = "640x480";
            this.rb640480.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(9, 98);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 20);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(186, 98);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 20);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rbDarst4
            // 
            this.rbDarst4.AutoSize = true;
            this.rbDarst4.Location = new System.Drawing.Point(205, 20);
            this.rbDarst4.Name = "rbDarst4";
            this.rbDarst4.Size = new System.Drawing.Size(52, 17);
            this.rbDarst4.TabIndex = 3;
            this.rbDarst4.TabStop = true;
            this.rbDarst4.Text = "Relief";
            this.rbDarst4.UseVisualStyleBackColor = true;
            // 
            // frmGoogleMaps
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(271, 124);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGoogleMaps";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Caches in GoogleMaps darstellen";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }


    // ********************************************************************************
    //
    // Klasse MapEntry
    //
    // ********************************************************************************

    /// <summary>
    /// Description of MapEntry.
    /// </summary>
    public class MapEntry
    {
        private double lat;
        private double lon;
        private string description;
        private string comment;
        private string waypoint;
        private string symName;
        private int symID;
        /// <summary>
        /// SymName and SetSymName are the only paths that set this id, so it always matches the
        /// last name set; it stays 0 when no sym element was seen.
        /// </summary>
        public int SymID { get { return symID; } }
        /// <summary>
        /// Assigning SymName goes through SetSymName, so the name and the numeric id cannot get out
        /// of step.
        /// </summary>
        public string SymName
        {
            get { return symName; }
            set { SetSymName(value); }
        }
        public string Waypoint
        {
            get { return waypoint; }
            set { waypoint = value; }
        }
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public double Lon
        {
            get { return lon; }
            set { lon = value; }
        }
        public double Lat
        {
            get { return lat; }
            set { lat = value; }
        }
        /// <summary>
        /// All strings start empty, so RemoveInvalidChars never gets null for a waypoint without a
        /// name, cmt or desc element.
        /// </summary>
        public MapEntry()
        {
            lat = 0;
            lon = 0;
            comment = "";
            description = "";
            waypoint = "";
            symID = 0;
            symName = "";
        }

        /// <summary>
        /// Expects a lowercase, underscore-joined name such as "geocache_found" (46). Any name not
        /// listed, including mixed case, gets 40, as the comment below says. The name is stored
        /// unchanged either way.
        /// </summary>
        public void SetSymName(string name)
        {
            symName = name;
            switch (name)
            {                 // nur einige Symbole, alle anderen werden wie Symbol="flag_blue" (40) behandelt
                case "airport": symID = 0; break;
                case "amusement_park": symID = 1; break;
                case "anchor": symID = 2; break;
                case "ball_park": symID = 3; break;
                case "bank": symID = 4; break;
                case "bar": symID = 5; break;
                case "beach": symID = 6; break;
                case "bell": symID = 7; break;
                case "bike_trail": symID = 8; break;
                case "block_blue": symID = 9; break;
                case "block_green": symID = 10; break;
                case "block_red": symID = 11; break;
                case "boat_ramp": symID = 12; break;
                case "bowling": symID = 13; break;
                case "bridge": symID = 14; break;
                case "building": symID = 15; break;
                case "buoy": symID = 16; break;
                case "campground": symID = 17; break;
                case "car": symID = 18; break;
                case "car_rental": symID = 19; break;
                case "car_repair": symID = 20; break;
                case "cemetery": symID = 21; break;
                case "church": symID = 22; break;
                case "city_large": symID = 23; break;
                case "city_medium": symID = 24; break;
                case "city_small": symID = 25; break;
                case "civil": symID = 26; break;
                case "controlled_area": symID = 27; break;
                case "convenience_store": symID = 28; break;
                case "crossing": symID = 29; break;
                case "dam": symID = 30; break;
                case "danger_area": symID = 31; break;
                case "department_store": symID = 32; break;
                case "diver_down_code_flag_a": symID = 33; break;
                case "diver_down_striped_flag": symID = 34; break;
                case "drinking_water": symID = 35; break;
                case "fast_food": symID = 36; break;
                case "fishing_area": symID = 37; break;
                case "fishing_hot_spot_facility": symID = 38; break;
                case "fitness_center": symID = 39; break;
                case "flag_blue": symID = 40; break;
                case "flag_green": symID = 41; break;
                case "flag_red": symID = 42; break;
                case "forest": symID = 43; break;
                case "gas_station": symID = 44; break;
                case "geocache": symID = 45; break;
                case "geocache_found": symID = 46; break;
                case "glider_area": symID = 47; break;
                case "golf_course": symID = 48; break;
                case "horn": symID = 49; break;
                case "hunting_area": symID = 50; break;
                case "ice_skating": symID = 51; break;
                case "information": symID = 52; break;
                case "light": symID = 53; break;
                case "live_theater": symID = 54; break;
                case "lodging": symID = 55; break;
                case "man_overboard": symID = 56; break;
                case "medical_facility": symID = 57; break;
                case "mine": symID = 58; break;
                case "movie_theater": symID = 59; break;
                case "museum": symID = 60; break;
                case "navaid_amber": symID = 61; break;
                case "navaid_black": symID = 62; break;
                case "navaid_blue": symID = 63; break;
                case "navaid_green": symID = 64; break;
                case "navaid_greenred": symID = 65; break;
                case "navaid_greenwhite": symID = 66; break;
                case "navaid_orange": symID = 67; break;
                case "navaid_red": symID = 68; break;
                case "navaid_redgreen": symID = 69; break;
                case "navaid_redwhite": symID = 70; break;
                case "navaid_violet": symID = 71; break;
                case "navaid_white": symID = 72; break;
                case "navaid_whitegreen": symID = 73; break;
                case "navaid_whitered": symID = 74; break;
                case "oil_field": symID = 75; break;
                case "parachute_area": symID = 76; break;
                case "park": symID = 77; break;
                case "parking_area": symID = 78; break;
                case "pharmacy": symID = 79; break;
                case "picnic_area": symID = 80; break;
                case "pin_blue": symID = 81; break;
                case "pin_green": symID = 82; break;
                case "pin_red": symID = 83; break;
                case "pizza": symID = 84; break;
                case "police_station": symID = 85; break;
                case "post_office": symID = 86; break;
                case "radio_beacon": symID = 87; break;
                case "residence": symID = 88; break;
                case "restaurant": symID = 89; break;
                case "restricted_area": symID = 90; break;
                case "restroom": symID = 91; break;
                case "rv_park": symID = 92; break;
                case "scales": symID = 93; break;
                case "scenic_area": symID = 94; break;
                case "school": symID = 95; break;
                case "shipwreck": symID = 96; break;
                case "shopping_center": symID = 97; break;
                case "short_tower": symID = 98; break;
                case "shower": symID = 99; break;
                case "skiing_area": symID = 100; break;
                case "ski_resort": symID = 101; break;
                case "skull": symID = 102; break;
                case "stadium": symID = 103; break;
                case "summit": symID = 104; break;
                case "swimming_area": symID = 105; break;
                case "tall_tower": symID = 106; break;
                case "telephone": symID = 107; break;
                case "toll_booth": symID = 108; break;
                case "towing": symID = 109; break;
                case "trail_head": symID = 110; break;
                case "truck_stop": symID = 111; break;
                case "tunnel": symID = 112; break;
                case "ultralight_area": symID = 113; break;
                case "zoo": symID = 114; break;
                default: symID = 40; break;
            }
        }
    }

}
