/*
 * Dialog showing the fields of the CacheRec passed in and a status choice. The combo box index is
 * used directly as the Status value (0 to 3). The caller may set HomeCoords after construction to
 * fill the distance line and PathToDescription to choose the page the description button opens. OK
 * saves a changed status through CacheRec.SaveToDatabase and sets DataChanged, which the caller
 * reads afterwards along with Cache.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace cs
{
    // Anzeige der Daten eines Caches mit Entfernung und Richtung vom Standort;
    // der Status kann geändert werden, die konvertierte Beschreibung geöffnet
    public class frmCacheDisplay : Form
    {
        private Label lblWaypoint;
        private Label lblData;
        private Label lblDistance;
        private Label label1;
        private ComboBox cbStatus;
        private Button btnDescription;
        private Button btnOK;
        private Button btnCancel;
        private CacheRec cache;
        private Coord.NamedCoord homeCoords = null;
        private bool dataChanged = false;

        public string PathToDescription = "";

        public frmCacheDisplay(CacheRec cr)
        {
            cache = cr;
            lblWaypoint = new Label();
            lblData = new Label();
            lblDistance = new Label();
            label1 = new Label();
            cbStatus = new ComboBox();
            btnDescription = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblWaypoint.Font = new Font(Font.FontFamily, 10F, FontStyle.Bold);
            lblWaypoint.Location = new Point(12, 12);
            lblWaypoint.Size = new Size(400, 20);
            lblWaypoint.Text = cr.Waypoint + " - " + cr.Name;
            lblData.Location = new Point(12, 38);
            lblData.Size = new Size(400, 96);
            // "0.#" prints 2.0 as "2" and 2.5 as "2.5". The "Korrigiert" line appears only when
            // CoordsCorrected is set.
            lblData.Text = "Typ: " + cr.Cachetype + ", Größe: " + cr.Cachesize + "\r\n" +
                "Schwierigkeit/Gelände: " + cr.Difficulty.ToString("0.#") + "/" + cr.Terrain.ToString("0.#") + "\r\n" +
                "Versteckt von: " + cr.PlacedBy + " am " + cr.Datehidden.ToShortDateString() + "\r\n" +
                "Koordinaten: " + Coord.CoordString(cr.Lat, cr.Lon) + "\r\n" +
                (cr.CoordsCorrected ? "Korrigiert: " + Coord.CoordString(cr.LatKorr, cr.LonKorr) + "\r\n" : "") +
                "Land: " + cr.Country + (String.IsNullOrEmpty(cr.State) ? "" : ", " + cr.State);
            lblDistance.Location = new Point(12, 138);
            lblDistance.Size = new Size(400, 18);
            label1.Location = new Point(12, 166);
            label1.Size = new Size(50, 18);
            label1.Text = "Status:";
            cbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            cbStatus.Items.AddRange(new object[] { "verfügbar", "nicht verfügbar", "archiviert", "gesperrt" });
            cbStatus.Location = new Point(68, 163);
            cbStatus.Size = new Size(140, 21);
            // A Status outside 0 to 3 leaves no item selected. OK then saves nothing, because
            // SelectedIndex stays -1.
            if (cr.Status >= 0 && cr.Status < cbStatus.Items.Count)
                cbStatus.SelectedIndex = cr.Status;
            btnDescription.Location = new Point(12, 200);
            btnDescription.Size = new Size(140, 23);
            btnDescription.Text = "Beschreibung zeigen";
            btnDescription.Click += new EventHandler(btnDescription_Click);
            btnOK.Location = new Point(256, 200);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(337, 200);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Abbrechen";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(424, 235);
            Controls.Add(lblWaypoint);
            Controls.Add(lblData);
            Controls.Add(lblDistance);
            Controls.Add(label1);
            Controls.Add(cbStatus);
            Controls.Add(btnDescription);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Cache " + cr.Waypoint;
            ResumeLayout(false);
        }

        public CacheRec Cache
        {
            get { return cache; }
        }

        public bool DataChanged
        {
            get { return dataChanged; }
        }

        // Standort, von dem aus Entfernung und Richtung berechnet werden
        public Coord.NamedCoord HomeCoords
        {
            get { return homeCoords; }
            // Each assignment rewrites the distance line. The calculation uses the uncorrected
            // Lat/Lon of the cache. If value is null or DistanceAndAngle returns false, the line
            // is cleared.
            set
            {
                homeCoords = value;
                double dist = 0, angle = 0;
                if (value != null && Coord.DistanceAndAngle(value.Lat, value.Lon, cache.Lat, cache.Lon, ref dist, ref angle))
                    lblDistance.Text = "Entfernung von " + value.Name + ": " + dist.ToString("F1") + " km, Richtung " + angle.ToString("F0") + "°";
                else
                    lblDistance.Text = "";
            }
        }

        void btnDescription_Click(object sender, EventArgs e)
        {
            // A path set by the caller is used as given. Otherwise the output directory found by
            // Global.FindDescription is used, and an empty result means there is nothing to open.
            string path = PathToDescription;
            if (path == "")
            {
                string dir = Global.FindDescription(cache.Waypoint);
                if (dir == "")
                {
                    Global.InfoWindow("Zu " + cache.Waypoint + " gibt es keine konvertierte Beschreibung im Ausgabeverzeichnis.");
                    return;
                }
                // Spaces are encoded here, so "C:\Out Dir" with GC12AB becomes
                // "C:\Out%20Dir\GC12AB_converted.html".
                path = Path.Combine(dir, cache.Waypoint + "_converted.html").Replace(" ", "%20");
            }
            Global.ShowURL("file:///" + path.Replace('\\', '/').TrimStart('/'));
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            // Only a real change is written. On a failed save the old status is restored in
            // memory, so the record matches the database, and the dialog stays open because
            // DialogResult is not set.
            if (cbStatus.SelectedIndex >= 0 && cbStatus.SelectedIndex != cache.Status)
            {
                int oldStatus = cache.Status;
                cache.Status = cbStatus.SelectedIndex;
                if (cache.SaveToDatabase() < 0)
                {
                    cache.Status = oldStatus;
                    Global.ErrorMessage("Fehler beim Speichern des Caches:\r\n" + cache.LastError);
                    return;
                }
                dataChanged = true;
            }
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
