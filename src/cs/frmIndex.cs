/*
 * Dialog that builds HTML index pages listing converted cache descriptions found in an output
 * directory. On construction it scans the directory for files named like WAYPOINT_converted.html
 * and keeps those whose waypoint loads from the database in IndexList. It then restores the dialog
 * options from Params. Start writes index_w.html sorted by waypoint, index_n.html sorted by name,
 * or both. Each file goes through the shared StreamWriter field via WriteHeader, then WriteEntry
 * per entry, then WriteFooter, in that order. Options are saved back to Params whenever the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace cs
{
    public class frmIndex : Form
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox gbOptionen;
        private System.Windows.Forms.CheckBox ckSetLinks;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rb3;
        private System.Windows.Forms.RadioButton rb2;
        private System.Windows.Forms.RadioButton rb1;
        private System.Windows.Forms.TextBox tbPath;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Directory that is scanned for descriptions and that receives the index files.
        /// </summary>
        private string outputPath = null;
        private List<string> waypointList = null;
        /// <summary>
        /// Writer for the index file being produced. WriteHeader, WriteEntry and WriteFooter all
        /// write to it, so they may only run after btnStart_Click has opened it.
        /// </summary>
        private StreamWriter sw = null;
        /// <summary>
        /// Entries built in ReadWaypointList. The list is sorted in place before each index file is
        /// written, so its order is whatever the last sort left.
        /// </summary>
        private List<IdxEntry> IndexList = null;

        private System.ComponentModel.IContainer components = null;

        public frmIndex(string path)
        {
            InitializeComponent();
            outputPath = path;
            gbOptionen.Text = "Ausgabeverzeichnis: " + path;

            ReadWaypointList();
            ReadOptions();
        }

        private void ReadOptions()
        {
            ckSetLinks.Checked = Params.GetBool("CreateIndexSetLinks", true);
            tbPath.Text = Params.GetString("CreateIndexPathPrefix", "./caches");

            // Setting values 0, 1 and 2 select rb1 (waypoint index), rb2 (name index) and rb3
            // (both). Any other value falls through to rb3.
            int i = Params.GetInt("CreateIndexCreateWhat", 2);
            if (i == 0) rb1.Checked = true;
            else if (i == 1) rb2.Checked = true;
            else rb3.Checked = true;
        }

        private void WriteOptions()
        {
            // Inverse of the mapping in ReadOptions, so the radio choice carries over to the next
            // time the dialog opens.
            int i = 0;
            if (rb2.Checked) i = 1;
            else if (rb3.Checked) i = 2;

            Params.Set("CreateIndexCreateWhat", i);
            Params.Set("CreateIndexSetLinks", ckSetLinks.Checked);
            Params.Set("CreateIndexPathPrefix", tbPath.Text);
        }

        private void ReadWaypointList()
        {
            waypointList = new List<string>();
            DirectoryInfo di = new DirectoryInfo(outputPath);
            string wp = "";
            string[] parts;
            CacheRec cRec = null;
            int n = 0;

            IndexList = new List<IdxEntry>();

            foreach (FileInfo f in di.GetFiles("*_converted.html"))
            {
                // The waypoint is the text before the first underscore, e.g. GC12AB_converted.html
                // gives GC12AB.
                parts = f.Name.Split('_');
                wp = parts[0];
                cRec = new CacheRec(wp, false);
                // Files whose waypoint is not found in the database are skipped and not counted.
                if (cRec.LoadedFromDatabase)
                {
                    n++;
                    waypointList.Add(wp);
                    IndexList.Add(new IdxEntry(cRec.Waypoint, cRec.Name));
                }
            }

            gbOptionen.Text += (" (" + n.ToString() + " Caches)");
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // A non-empty prefix is forced to end in a slash and written back to the text box, so
            // WriteOptions saves it that way. An empty prefix stays empty, and WriteEntry then
            // links to "./" instead.
            if (tbPath.Text != "")
                if (!tbPath.Text.EndsWith("/")) tbPath.Text += "/";
            string fileName = "";

            if (rb1.Checked || rb3.Checked)
            {
                fileName = Path.Combine(outputPath, "index_w.html");
                try
                {
                    // Overwrites any existing file (append false) and writes UTF-8, matching the
                    // charset declared in WriteHeader.
                    sw = new System.IO.StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("utf-8"));
                }
                catch (System.Exception ex)
                {
                    Global.ErrorMessage("Fehler beim Anlegen der Datei '" + fileName + "': " + ex.Message);
                    // Returning here skips the second index and the completion message, and leaves
                    // the dialog open.
                    return;
                }
                WriteHeader("Index nach Waypoint");
                IndexList.Sort(CompareByWaypoint);
                foreach (IdxEntry ide in IndexList)
                {
                    WriteEntry(ide);
                }
                WriteFooter();
                sw.Close();
            }
            // With rb3 both blocks run, so the same entries are written to both files, each in its
            // own order.
            if (rb2.Checked || rb3.Checked)
            {
                fileName = Path.Combine(outputPath, "index_n.html");
                try
                {
                    sw = new System.IO.StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("utf-8"));
                }
                catch (System.Exception ex)
                {
                    Global.ErrorMessage("Fehler beim Anlegen der Datei '" + fileName + "': " + ex.Message);
                    return;
                }
                WriteHeader("Index nach Name");
                IndexList.Sort(CompareByName);
                foreach (IdxEntry ide in IndexList)
                {
                    WriteEntry(ide);
                }
                WriteFooter();
                sw.Close();
            }
            Global.InfoIfWanted("Indexdatei(en) wurden erzeugt.");
            // Closing raises FormClosing, which stores the options.
            Close();
        }

        private void CreateIndexFileByWaypoint()
        {
        }

        private void CreateIndexFileByName()
        {
        }

        private void WriteHeader(string headline)
        {
            try
            {
                sw.WriteLine("<html>");
                sw.WriteLine("<head>");
                sw.WriteLine("<title>" + headline + "</title>");
                sw.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">");
                sw.WriteLine("<style type=\"text/css\">");
                sw.WriteLine("<!--");
                sw.WriteLine("  body { color:black; font-family:\"Arial\"; font-size:12px }");
                sw.WriteLine("  p { color:black; font-family:\"Arial\"; font-size:12px }");
                sw.WriteLine("  td { color:black; font-family:\"Arial\"; font-size:12px }");
                sw.WriteLine("  h1 { color:black; font-family:\"Arial\"; font-weight:normal; font-size:16px }");
                sw.WriteLine("-->");
                sw.WriteLine("</style>");
                sw.WriteLine("</head>");
                sw.WriteLine("<body bgcolor=\"#FFFFFF\">");
                sw.WriteLine("<H1>" + headline + "</H1>");
                // The count covers every entry in IndexList, which is also the number of rows
                // WriteEntry will add.
                sw.WriteLine("<p>Folgende " + IndexList.Count.ToString() + " konvertierte Cachebeschreibungen stehen zur Verfügung:</p>");
                sw.WriteLine("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\"><tr bgcolor=\"#F0F0F0\">");
                sw.WriteLine("<td>Waypoint</td>");
                sw.WriteLine("<td>Cache-Name</td>");
                sw.WriteLine("</tr>");
            }
            catch { }
        }

        private void WriteFooter()
        {
            try
            {
                sw.WriteLine("</table>");
                sw.WriteLine("</body>");
                sw.WriteLine("</html>");
            }
            catch { }
        }

        private void WriteEntry(IdxEntry e)
        {
            try
            {
                // Waypoint and name are HTML-encoded so characters such as < or & in a cache name
                // do not break the table.
                string waypoint = System.Net.WebUtility.HtmlEncode(e.Waypoint);
                string name = System.Net.WebUtility.HtmlEncode(e.Name);
                if (ckSetLinks.Checked)
                {
                    // The link target is prefix plus waypoint plus _converted.html. For example,
                    // prefix ./caches/ and waypoint GC12AB give ./caches/GC12AB_converted.html.
                    // The raw waypoint is joined and the whole href is encoded once.
                    string path = "./" + e.Waypoint;
                    if (tbPath.Text != "") path = tbPath.Text + e.Waypoint;
                    sw.WriteLine("<tr><td><a href=\"" + System.Net.WebUtility.HtmlEncode(path + "_converted.html") + "\">" + waypoint + "</a></td>");
                    sw.WriteLine("<td>" + name + "</td></tr>");
                }
                else
                {
                    sw.WriteLine("<tr><td>" + waypoint + "</td>");
                    sw.WriteLine("<td>" + name + "</td></tr>");
                }
            }
            catch { }
        }

        public int CompareByWaypoint(IdxEntry e1, IdxEntry e2)
        {
            // The third argument ignores case, so gc1 and GC1 compare equal.
            return string.Compare(e1.Waypoint, e2.Waypoint, true);
        }

        public int CompareByName(IdxEntry e1, IdxEntry e2)
        {
            return string.Compare(e1.Name, e2.Name, true);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmIndex_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for both buttons and for closing through the window frame, so options are saved
            // whether or not index files were written.
            WriteOptions();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gbOptionen = new System.Windows.Forms.GroupBox();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rb3 = new System.Windows.Forms.RadioButton();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.ckSetLinks = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbOptionen.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnStart);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 213);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(332, 38);
            this.panel1.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(239, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(18, 8);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 0;
            this.btnStart.Text = "Erstellen";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gbOptionen);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(332, 213);
            this.panel2.TabIndex = 1;
            // 
            // gbOptionen
            // 
            this.gbOptionen.Controls.Add(this.tbPath);
            this.gbOptionen.Controls.Add(this.label1);
            this.gbOptionen.Controls.Add(this.groupBox2);
            this.gbOptionen.Controls.Add(this.ckSetLinks);
            this.gbOptionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbOptionen.Location = new System.Drawing.Point(0, 0);
            this.gbOptionen.Name = "gbOptionen";
            this.gbOptionen.Size = new System.Drawing.Size(332, 213);
            this.gbOptionen.TabIndex = 0;
            this.gbOptionen.TabStop = false;
            this.gbOptionen.Text = "Optionen";
            // 
            // tbPath
            // 
            this.tbPath.Location = new System.Drawing.Point(36, 60);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(277, 20);
            this.tbPath.TabIndex = 3;
            this.tbPath.Text = "./caches";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(33, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(159, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Pfad-Präfix auf Beschreibungen:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rb3);
            this.groupBox2.Controls.Add(this.rb2);
            this.groupBox2.Controls.Add(this.rb1);
            this.groupBox2.Location = new System.Drawing.Point(17, 95);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(296, 94);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "zu erzeugende Indexdateien";
            // 
            // rb3
            // 
            this.rb3.AutoSize = true;
            this.rb3.Checked = true;
            this.rb3.Location = new System.Drawing.Point(19, 69);
            this.rb3.Name = "rb3";
            this.rb3.Size = new System.Drawing.Size(146, 17);
            this.rb3.TabIndex = 2;
            this.rb3.TabStop = true;
            this.rb3.Text = "beide Varianten erzeugen";
            this.rb3.UseVisualStyleBackColor = true;
            // 
            // rb2
            // 
            this.rb2.AutoSize = true;
            this.rb2.Location = new System.Drawing.Point(19, 45);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(182, 17);
            this.rb2.TabIndex = 1;
            this.rb2.Text = "nach Name sortiert (index_n.html)";
            this.rb2.UseVisualStyleBackColor = true;
            // 
            // rb1
            // 
            this.rb1.AutoSize = true;
            this.rb1.Location = new System.Drawing.Point(19, 21);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(201, 17);
            this.rb1.TabIndex = 0;
            this.rb1.Text = "nach Waypoint sortiert (index_w.html)";
            this.rb1.UseVisualStyleBackColor = true;
            // 
            // ckSetLinks
            // 
            this.ckSetLinks.AutoSize = true;
            this.ckSetLinks.Checked = true;
            this.ckSetLinks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckSetLinks.Location = new System.Drawing.Point(17, 19);
            this.ckSetLinks.Name = "ckSetLinks";
            this.ckSetLinks.Size = new System.Drawing.Size(296, 17);
            this.ckSetLinks.TabIndex = 0;
            this.ckSetLinks.Text = "aus Indexdatei Hyperlinks auf die Beschreibungen setzen";
            this.ckSetLinks.UseVisualStyleBackColor = true;
            // 
            // frmIndex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(332, 251);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmIndex";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Indexdatei erstellen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmIndex_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.gbOptionen.ResumeLayout(false);
            this.gbOptionen.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// A waypoint and cache name pair, written as one table row of the index.
    /// </summary>
    public class IdxEntry
    {
        public string Waypoint;
        public string Name;

        public IdxEntry(string waypoint, string name)
        {
            Waypoint = waypoint;
            Name = name;
        }
    }
}
