/*
 * Shows a fixed-size dialog with the version text and date taken from Global.VersionInfo and
 * Global.VersionDate, plus a single button. The form has no logic beyond its layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace cs
{
    // Programminformation
    public class frmAbout : Form
    {
        private Label lblVersion;
        private Label lblDate;
        private Button btnOK;

        public frmAbout()
        {
            lblVersion = new Label();
            lblDate = new Label();
            btnOK = new Button();
            SuspendLayout();
            lblVersion.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            lblVersion.Location = new Point(12, 12);
            lblVersion.Size = new Size(276, 24);
            lblVersion.Text = Global.VersionInfo;
            lblDate.Location = new Point(12, 42);
            lblDate.Size = new Size(276, 18);
            lblDate.Text = "Stand: " + Global.VersionDate;
            // The button carries DialogResult.OK, so it closes the dialog when shown modally.
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(213, 70);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            // Enter and Esc both map to the same OK button, so both close the window with the same
            // result.
            AcceptButton = btnOK;
            CancelButton = btnOK;
            ClientSize = new Size(300, 105);
            Controls.Add(lblVersion);
            Controls.Add(lblDate);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Über CS.net";
            ResumeLayout(false);
        }
    }
}
