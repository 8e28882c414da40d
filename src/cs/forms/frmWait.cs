/*
 * Builds a small wait dialog in code: a caption label and, if asked, a progress bar below it, with
 * no control box and no taskbar entry. Progress values are clamped to the bar's current range
 * before they are set, so MaxProgress should be set first; until then the bar's default Maximum of
 * 100 applies.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace cs
{
    // Nicht-modales Fortschrittsfenster für länger laufende Aktionen
    public class frmWait : Form
    {
        private Label lblCaption;
        private ProgressBar progBar;

        public frmWait(string caption, bool showProgress)
        {
            lblCaption = new Label();
            progBar = new ProgressBar();
            SuspendLayout();
            lblCaption.Location = new Point(12, 12);
            lblCaption.Size = new Size(316, 20);
            lblCaption.Text = caption;
            progBar.Location = new Point(12, 40);
            progBar.Size = new Size(316, 20);
            progBar.Visible = showProgress;
            // Without the bar the client area drops from 72 to 44 pixels high (12 margin + 20
            // label + 12 margin), so no empty row is left.
            ClientSize = new Size(340, showProgress ? 72 : 44);
            Controls.Add(lblCaption);
            Controls.Add(progBar);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Bitte warten...";
            ResumeLayout(false);
        }

        public int MaxProgress
        {
            get { return progBar.Maximum; }
            set { progBar.Maximum = value; }
        }

        public int Progress
        {
            get { return progBar.Value; }
            set
            {
                // ProgressBar.Value throws on values outside Minimum..Maximum, so the value is
                // clamped first: with 0..100, 150 becomes 100 and -5 becomes 0.
                progBar.Value = Math.Max(progBar.Minimum, Math.Min(progBar.Maximum, value));
                // Refresh repaints at once, so the bar moves even while the calling thread is busy
                // and not pumping messages.
                Refresh();
            }
        }
    }
}
