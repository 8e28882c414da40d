/*
 * Loading notice: a 300 by 60 tool window with no controls, centred on its parent, showing only
 * its title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace cs
{
  /// <summary>
  /// Fenster, das während des Ladens einer Seite angezeigt wird
  /// </summary>
  public class frmLoadHTML : Form
  {
    public frmLoadHTML()
    {
      InitializeComponent();
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.ClientSize = new Size(300, 60);
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.Name = "frmLoadHTML";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Lade Seite...";
      this.ResumeLayout(false);
    }
  }
}
