using System.Windows.Forms;

namespace cs
{
    // Datensatz bearbeiten (Testzwecke): der Menüpunkt ist ausgeblendet, die Klasse gibt es nur für frmMain
    public class frmEditor : Form
    {
        public frmEditor(string waypoint)
        {
        }
    }
}
