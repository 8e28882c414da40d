using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using cs;
using static CSnet.Tests.Reflect;

namespace CSnet.Tests
{
    // Beantwortet modale Dialoge des getesteten Pfads aus einem Timer (läuft in deren Nachrichtenschleife)
    // und merkt sich die Texte der Meldungen: MessageBoxen mit Answer (ohne Vorgabe Ja bzw. OK), der
    // Datei-Dialog (Öffnen/Speichern) bekommt FileName, der Koordinaten-Editor Coords.
    class Dialogs : IDisposable
    {
        readonly Timer timer = new Timer();
        public readonly List<string> Texts = new List<string>();
        public DialogResult? Answer = null;
        public string FileName = null;
        public string Coords = null;

        public Dialogs()
        {
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        public string All { get { return string.Join("\n", Texts); } }

        void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!f.Visible) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Texts.Add(Get<string>(f, "msgbox_text"));
                    f.DialogResult = Answer ?? (Get<MessageBoxButtons>(f, "msgbox_buttons") == MessageBoxButtons.YesNo
                                                ? DialogResult.Yes : DialogResult.OK);
                }
                else if (f.GetType().Name == "DialogForm" && FileName != null)
                {
                    object dlg = Get<object>(f, "owner");
                    Get<ComboBox>(dlg, "fileNameComboBox").Text = FileName;
                    Get<Button>(dlg, "openSaveButton").PerformClick();
                }
                else if (f is frmCoordEditor && Coords != null)
                {
                    f.Controls.OfType<TextBox>().First().Text = Coords;
                    f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
