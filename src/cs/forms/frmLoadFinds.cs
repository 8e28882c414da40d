using System.Windows.Forms;

namespace cs
{
    // Eigene Funde laden: der Menüpunkt ist ausgeblendet, die Klasse gibt es nur für frmMain
    public class frmLoadFinds : Form
    {
    }
}
