/*
 * Dialog that downloads url into targetFile with a WebClient, starting once the window is shown.
 * Progress events update the bar and byte count. The completion handler stores the outcome in
 * LoadResult (and LoadError) and closes the window, which the caller then reads. Closing or
 * cancelling during the download only requests cancellation, and the window closes when the
 * completion handler runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace cs
{
    // Lädt eine Datei aus dem Internet (mit Fortschrittsanzeige und Abbruchmöglichkeit)
    public class frmLoadInet : Form
    {
        private Label lblUrl;
        private Label lblBytes;
        private ProgressBar progBar;
        private Button btnCancel;

        private string url;
        private string targetFile;
        private WebClient client = null;
        private bool userCancel = false;

        // 0 nicht gestartet, 1 läuft, 2 fertig, 3 Benutzerabbruch, 4 Fehler, 5 Benutzerabbruch und Fehler
        public int LoadResult = 0;
        public string LoadError = "";

        public frmLoadInet(string url, string targetFile, bool autoClose)
        {
            this.url = url;
            this.targetFile = targetFile;
            lblUrl = new Label();
            lblBytes = new Label();
            progBar = new ProgressBar();
            btnCancel = new Button();
            SuspendLayout();
            lblUrl.Location = new Point(12, 12);
            lblUrl.Size = new Size(396, 20);
            lblUrl.Text = url;
            progBar.Location = new Point(12, 36);
            progBar.Size = new Size(396, 20);
            lblBytes.Location = new Point(12, 64);
            lblBytes.Size = new Size(300, 20);
            lblBytes.Text = "";
            btnCancel.Location = new Point(333, 62);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Abbrechen";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            ClientSize = new Size(420, 96);
            Controls.Add(lblUrl);
            Controls.Add(progBar);
            Controls.Add(lblBytes);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Datei wird geladen";
            Shown += new EventHandler(frmLoadInet_Shown);
            FormClosing += new FormClosingEventHandler(frmLoadInet_FormClosing);
            ResumeLayout(false);
        }

        private void frmLoadInet_Shown(object sender, EventArgs e)
        {
            // The download starts only once the dialog is visible, so its progress can be seen.
            client = new WebClient();
            // Proxy aus den Einstellungen wie bei den übrigen Downloads
            WebProxy proxy = frmGCVote.GetProxyObject();
            if (proxy != null)
                client.Proxy = proxy;
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            // Set before the start, so FormClosing treats the window as busy from here on.
            LoadResult = 1;
            try
            {
                client.DownloadFileAsync(new Uri(url), targetFile);
            }
            catch (Exception ex)
            {
                // A synchronous failure, such as a URL that new Uri rejects, ends with result 4.
                // The client is cleared before Close so FormClosing lets the window go.
                LoadError = ex.Message;
                LoadResult = 4;
                client.Dispose();
                client = null;
                Close();
            }
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // When the total size is not positive, the bar stays unchanged and only the byte count
            // updates. The percentage is clamped to 0 to 100 for the bar.
            if (e.TotalBytesToReceive > 0)
                progBar.Value = Math.Min(100, Math.Max(0, e.ProgressPercentage));
            lblBytes.Text = e.BytesReceived.ToString() + " Bytes geladen";
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A clean cancel gives 3. An error after the user pressed cancel gives 5, and other
            // errors give 4.
            if (e.Cancelled)
                LoadResult = 3;
            else if (e.Error != null)
            {
                LoadError = e.Error.Message;
                LoadResult = userCancel ? 5 : 4;
            }
            else
                LoadResult = 2;
            // Clearing the client before Close lets FormClosing pass.
            client.Dispose();
            client = null;
            Close();
        }

        // Schließen während des Ladens wie "Abbrechen": das Fenster schließt erst, wenn der Download beendet ist
        private void frmLoadInet_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While running, closing is refused and turned into a cancel request. The completion
            // handler closes the window later.
            if (client != null && LoadResult == 1)
            {
                e.Cancel = true;
                btnCancel_Click(sender, e);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // With a download running, CancelAsync is requested and the completion handler closes
            // the window. With no client, the window closes at once.
            if (client != null)
            {
                userCancel = true;
                client.CancelAsync();
            }
            else
                Close();
        }
    }
}
