/*
 * Shows a preview dialog for one cache record in an embedded browser, with radio buttons switching
 * among three HTML views. The description page is built once when the form is first shown and kept
 * in document. The log page is read lazily from the VLogs view on the first request and cached in
 * CacheLogs. The statistics page is rebuilt from several SQLite queries each time it is selected.
 * All three radio buttons share one CheckedChanged handler, which renders whichever view is
 * currently checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using System.Data.SQLite;

namespace cs
{
    public class frmQuickPreview : Form
    {
        private Panel panel1;
        private Panel panel2;
        private Button btnClose;
        private WebBrowser wbDescr;
        private TextBox tbDescr;
        private GroupBox groupBox1;
        private RadioButton rbLogs;
        private RadioButton rbDescr;
        private RadioButton rbStats;
        private IContainer components = null;

        /// <summary>
        /// One flag for both descriptions: if either is marked as HTML, both are inserted raw.
        /// Otherwise both are HTML-encoded.
        /// </summary>
        bool ishtml = false;
        /// <summary>
        /// An empty value means the logs were not loaded yet or there are none, so a cache without
        /// logs queries again on every switch to Logs.
        /// </summary>
        string CacheLogs = "";
        /// <summary>
        /// The built description page, reused when the user switches back to the description view.
        /// </summary>
        string document = "";

        private CacheRec theCache;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public frmQuickPreview(CacheRec Cache)
        {
            InitializeComponent();

            theCache = Cache;

            ishtml = theCache.ShortDescriptionIsHTML || theCache.LongDescriptionIsHTML;
            wbDescr.Visible = true;
            tbDescr.Visible = false;

            this.Text = "Quick Preview: " + Cache.Name + " [" + Cache.Waypoint + "]";
        }

        private void frmQuickPreview_Shown(object sender, EventArgs e)
        {
            // The page is built in the Shown event, after the form is visible, rather than in the
            // constructor.
            document = "<html><head></head><body>";
            string nl = "\n";
            string br = "\r\n<br />";
            if (ishtml)
            {
                // An empty description gets a placeholder heading instead of an empty paragraph.
                if (theCache.ShortDescription == "")
                    document += "\r\n<h3>(Keine Kurzbeschreibung hinterlegt)</h3>";
                else
                    document += "\r\n<h3>Kurzbeschreibung:</h3><p>" + theCache.ShortDescription + "</p>";

                if (theCache.LongDescription == "")
                    document += "\r\n<h3>(Keine Langbeschreibung hinterlegt)</h3>";
                else
                    document += "\r\n<h3>Langbeschreibung:</h3><p>" + theCache.LongDescription + "</p>";
            }
            else
            {
                if (theCache.ShortDescription == "")
                    document += "\r\n<h3>(Keine Kurzbeschreibung hinterlegt)</h3>";
                else
                    document += "\r\n<h3>Kurzbeschreibung:</h3><p>" + System.Net.WebUtility.HtmlEncode(theCache.ShortDescription).Replace(nl, br) + "</p>";

                if (theCache.LongDescription == "")
                    document += "\r\n<h3>(Keine Langbeschreibung hinterlegt)</h3>";
                else
                    document += "\r\n<h3>Langbeschreibung:</h3><p>" + System.Net.WebUtility.HtmlEncode(theCache.LongDescription).Replace(nl, br) + "</p>";
            }
            document += "\r\n</body></html>";
            wbDescr.DocumentText = document;
        }

        /// <summary>
        /// Fills CacheLogs with one entry per log row, newest first, each built from the date (or
        /// ??? when the date is null), the type, the finder and the log text. Log text is inserted
        /// as HTML without encoding. If the database cannot be opened, CacheLogs stays empty, and a
        /// query error appends its message so it appears on the page.
        /// </summary>
        private void GetLogs()
        {
            CacheLogs = "";
            if (!Global.OpenDB())
                return;
            SQLiteCommand sql = new SQLiteCommand("SELECT Logdate, Logtype, Name, LogText FROM VLogs WHERE Waypoint=:wp ORDER BY Logdate DESC", Global.DBCONN);
            sql.Parameters.AddWithValue("wp", theCache.Waypoint);
            SQLiteDataReader rd = null;
            try
            {
                rd = sql.ExecuteReader();
                while (rd.Read())
                {
                    if (rd.IsDBNull(0))
                        CacheLogs += "\r\n???: ";
                    else
                        CacheLogs += rd.GetDateTime(0).ToShortDateString() + ": ";
                    string type = "";
                    string finder = "";
                    string log = "";
                    if (!rd.IsDBNull(1))
                        type = rd.GetValue(1).ToString();
                    if (!rd.IsDBNull(2))
                        finder = rd.GetValue(2).ToString();
                    if (!rd.IsDBNull(3))
                        log = rd.GetValue(3).ToString();
                    CacheLogs += type + " by " + finder + ":<br />" + log + "<br /><br />";
                }
            }
            catch (Exception ex)
            {
                CacheLogs += ex.Message;
            }
            finally
            {
                // The reader is closed even when reading throws.
                if (rd != null)
                    rd.Close();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbLogs = new System.Windows.Forms.RadioButton();
            this.rbDescr = new System.Windows.Forms.RadioButton();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbDescr = new System.Windows.Forms.TextBox();
            this.wbDescr = new System.Windows.Forms.WebBrowser();
            this.rbStats = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 302);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(540, 37);
            this.panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbStats);
            this.groupBox1.Controls.Add(this.rbLogs);
            this.groupBox1.Controls.Add(this.rbDescr);
            this.groupBox1.Location = new System.Drawing.Point(102, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(224, 34);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Anzeige";
            // 
            // rbLogs
            // 
            this.rbLogs.AutoSize = true;
            this.rbLogs.Location = new System.Drawing.Point(103, 13);
            this.rbLogs.Name = "rbLogs";
            this.rbLogs.Size = new System.Drawing.Size(48, 17);
            this.rbLogs.TabIndex = 1;
            this.rbLogs.Text = "Logs";
            this.rbLogs.UseVisualStyleBackColor = true;
            this.rbLogs.CheckedChanged += new System.EventHandler(this.rbLogs_CheckedChanged);
            // 
            // rbDescr
            // 
            this.rbDescr.AutoSize = true;
            this.rbDescr.Checked = true;
            this.rbDescr.Location = new System.Drawing.Point(7, 13);
            this.rbDescr.Name = "rbDescr";
            this.rbDescr.Size = new System.Drawing.Size(90, 17);
            this.rbDescr.TabIndex = 0;
            this.rbDescr.TabStop = true;
            this.rbDescr.Text = "Beschreibung";
            this.rbDescr.UseVisualStyleBackColor = true;
            this.rbDescr.CheckedChanged += new System.EventHandler(this.rbLogs_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(12, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbDescr);
            this.panel2.Controls.Add(this.wbDescr);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(540, 302);
            this.panel2.TabIndex = 1;
            // 
            // tbDescr
            // 
            this.tbDescr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbDescr.Location = new System.Drawing.Point(0, 0);
            this.tbDescr.Multiline = true;
            this.tbDescr.Name = "tbDescr";
            this.tbDescr.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbDescr.Size = new System.Drawing.Size(540, 302);
            this.tbDescr.TabIndex = 2;
            // 
            // wbDescr
            // 
            this.wbDescr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbDescr.Location = new System.Drawing.Point(0, 0);
            this.wbDescr.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbDescr.Name = "wbDescr";
            this.wbDescr.Size = new System.Drawing.Size(540, 302);
            this.wbDescr.TabIndex = 1;
            // 
            // rbStats
            // 
            this.rbStats.AutoSize = true;
            this.rbStats.Location = new System.Drawing.Point(157, 13);
            this.rbStats.Name = "rbStats";
            this.rbStats.Size = new System.Drawing.Size(62, 17);
            this.rbStats.TabIndex = 2;
            this.rbStats.TabStop = true;
            this.rbStats.Text = "Statistik";
            this.rbStats.UseVisualStyleBackColor = true;
            this.rbStats.CheckedChanged += new System.EventHandler(this.rbLogs_CheckedChanged);
            // 
            // frmQuickPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(540, 339);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(548, 366);
            this.Name = "frmQuickPreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Quick Preview";
            this.Shown += new System.EventHandler(this.frmQuickPreview_Shown);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Runs for every button whose Checked state changes, so it branches on which button is
        /// checked now, not on sender.
        /// </summary>
        private void rbLogs_CheckedChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (rbLogs.Checked)
            {
                // Logs are fetched only while the cache string is empty, so later switches reuse
                // the loaded text.
                if (CacheLogs == "")
                    GetLogs();
                string doc = "<h3>Logs:</h3>\r\n";
                if (CacheLogs == "")
                    doc += "<p>Keine Logs verzeichnet.</p>";
                else
                    doc += "<p>" + CacheLogs + "</p>";
                wbDescr.DocumentText = "<html><head></head><body>" + doc + "</body></html>";
            }
            else if (rbDescr.Checked)
            {
                wbDescr.DocumentText = document;
            }
            else if (rbStats.Checked)
            {
                wbDescr.DocumentText = "<html><head></head><body>" + GetStatistics() + "</body></html>";
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds the statistics fragment. It first writes the days since the cache was hidden and
        /// the total log count. Only when that count is non-zero does it add a table of log types,
        /// a list of buddy finds and the most recent find. Each query has its own try block, so an
        /// error message lands in the page and the later sections still run.
        /// </summary>
        private string GetStatistics()
        {
            StringBuilder doc = new StringBuilder("<h3>Statistiken</h3>\r\n");

            TimeSpan ts = DateTime.Now - theCache.Datehidden;
            // Days counts whole days only, so 10 days and 20 hours shows as 10.
            doc.AppendLine("<p>Versteckt vor " + ts.Days.ToString() + " Tagen.</p>");

            // This count embeds the waypoint in the SQL text with single quotes doubled, treats a
            // null waypoint as empty, and gets 0 back as the default.
            int logcount = DBFunc.GetIntFromSelect("SELECT COUNT(*) FROM Logs WHERE Waypoint='" + (theCache.Waypoint ?? "").Replace("'", "''") + "'", 0);
            if (logcount == 0)
                doc.AppendLine("<p>Bisher sind keine Logs zu diesem Cache verzeichnet.</p>");
            else
            {
                doc.AppendLine("<p>Folgende " + logcount.ToString() + " Logs sind zu diesem Cache verzeichnet:</p>\r\n");
                doc.AppendLine("<table border='1' cellspacing='0' cellpadding='2'>");
                SQLiteCommand sql = new SQLiteCommand(Global.DBCONN);
                SQLiteDataReader rd = null;
                // ORDER BY 2 DESC sorts by the count column, so the most frequent log type comes
                // first.
                sql.CommandText = "SELECT Logtype, COUNT(*) FROM VLogs WHERE Waypoint=:wp GROUP BY Logtype ORDER BY 2 DESC";
                sql.Parameters.AddWithValue("wp", theCache.Waypoint);
                try
                {
                    rd = sql.ExecuteReader();
                    doc.AppendLine("<tr bgcolor='#E0E0E0'><td>Logtyp</td><td>Anzahl</td></tr>");
                    while (rd.Read())
                    {
                        doc.AppendLine("<tr><td>" + rd.GetString(0) + "</td><td>" + rd.GetInt32(1).ToString() + "</td></tr>");
                    }
                }
                catch (Exception ex)
                {
                    doc.AppendLine("<tr><td colspan='2'>" + ex.Message + "</td></tr>");
                }
                finally
                {
                    if (rd != null)
                        rd.Close();
                    rd = null;
                    // The closing tag is written in finally so the table stays well-formed after
                    // an error.
                    doc.AppendLine("</table>");
                }

                // Lists finds with log type id 2 whose finder's name appears in Buddies.
                sql.CommandText = "SELECT P.Name, L.Logdate FROM "
                    + "  Logs L, Persons P, Buddies B WHERE "
                    + "  P.ID_Persons = L.FK_Finder AND "
                    + "  L.FK_Logtypes=2 AND "
                    + "  P.Name = B.Name AND "
                    + "  L.Waypoint=:wp ";
                // The same command object is reused, so the old parameter must be cleared before
                // the new one is bound.
                sql.Parameters.Clear();
                sql.Parameters.AddWithValue("wp", theCache.Waypoint);
                // The heading is written before the first row only. If there are no rows, a
                // fallback sentence replaces the list.
                bool started = false;
                try
                {
                    rd = sql.ExecuteReader();
                    while (rd.Read())
                    {
                        if (!started)
                            doc.AppendLine("<p>Folgende Buddies haben diesen Cache gefunden:</p><ul>");
                        doc.AppendLine("<li>" + rd.GetValue(0).ToString() + " (" + rd.GetDateTime(1).ToShortDateString() + ")</li>");
                        started = true;
                    }
                    if (started)
                        doc.AppendLine("</ul>");
                    else
                        doc.AppendLine("<p>Keiner Deiner Buddies hat diesen Cache bisher gefunden.</p>");
                }
                catch (Exception ex)
                {
                    doc.AppendLine("<li>" + ex.Message + "</li>");
                }
                finally
                {
                    if (rd != null)
                        rd.Close();
                    rd = null;
                }

                // In SQLite, a bare column next to a single Max() takes its value from the row
                // holding the maximum, so the name belongs to the latest find.
                sql.CommandText = "SELECT Max(Logdate), P.Name FROM Logs L, Persons P WHERE P.ID_Persons = L.FK_Finder AND L.FK_Logtypes=2 AND L.Waypoint=:wp";
                sql.Parameters.Clear();
                sql.Parameters.AddWithValue("wp", theCache.Waypoint);
                try
                {
                    rd = sql.ExecuteReader();
                    // Max() liefert ohne Fund eine Zeile mit NULL
                    if (rd.Read() && !rd.IsDBNull(0))
                    {
                        // ts is reused here to count the days since that last find.
                        ts = DateTime.Now - rd.GetDateTime(0);
                        doc.AppendLine("<p>Letzter Fund: " + rd.GetValue(1).ToString() + " am " + rd.GetDateTime(0).ToShortDateString() + " (vor " + ts.Days.ToString() + " Tagen)</p>");
                    }
                    else
                    {
                        doc.AppendLine("<p>Dieser Cache wurde bisher nicht gefunden.</p>");
                    }
                }
                catch (Exception ex)
                {
                    doc.AppendLine(ex.Message);
                }
                finally
                {
                    if (rd != null)
                        rd.Close();
                    rd = null;
                }
            }
            return doc.ToString();
        }
    }
}
