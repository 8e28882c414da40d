using System.Windows.Forms;

namespace cs
{
    // GUID aus Waypoint: der Menüpunkt ist ausgeblendet, die Klasse gibt es nur für frmMain
    public class frmGetPDFDescr : Form
    {
    }
}
