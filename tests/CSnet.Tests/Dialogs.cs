using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using cs;
using static CSnet.Tests.Reflect;

namespace CSnet.Tests
{
    // Beantwortet modale Fenster des getesteten Pfads aus einem Timer (läuft in deren Nachrichtenschleife)
    // und merkt sich die Texte der Meldungen. Die übergebenen Schritte behandeln der Reihe nach die nächsten
    // modalen Fenster (Texts bekommt dann auch den Typnamen; was danach offen ist, wird abgebrochen); sonst
    // bekommen MessageBoxen Answer (ohne Vorgabe Ja bzw. OK), der Datei-Dialog (Öffnen/Speichern) FileName,
    // der Koordinaten-Editor Coords.
    class Dialogs : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it also fires inside the message loop
        /// of a modal dialog that blocks the code under test.
        /// </summary>
        readonly Timer timer = new Timer();
        readonly Queue<Action<Form>> steps;
        readonly List<Form> handled = new List<Form>();
        public readonly List<string> Texts = new List<string>();
        public DialogResult? Answer = null;
        public string FileName = null;
        public string Coords = null;

        public Dialogs(params Action<Form>[] steps)
        {
            this.steps = new Queue<Action<Form>>(steps);
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        public string All { get { return string.Join("\n", Texts); } }

        // Schritt: das Fenster mit diesem Ergebnis schließen
        public static Action<Form> Answering(DialogResult r)
        {
            return delegate (Form f) { f.DialogResult = r; };
        }

        // Die eine Warteschleife der Tests: Nachrichten verarbeiten, bis until() gilt (höchstens seconds)
        public static bool WaitFor(Func<bool> until, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // Checked once more, so a condition that becomes true right at the deadline still
            // counts.
            return until();
        }

        void Tick(object sender, EventArgs e)
        {
            // Snapshot, because setting DialogResult closes a form and OpenForms can change while
            // it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                // handled stops a form that is still visible while closing from being answered or
                // counted twice.
                if (!f.Visible || !f.Modal || handled.Contains(f)) continue;
                handled.Add(f);
                // The message box form is matched by type name, and its text and buttons are read
                // through reflection.
                bool msgbox = f.GetType().Name == "MessageBoxForm";
                if (msgbox || steps.Count > 0)
                    Texts.Add(msgbox ? Get<string>(f, "msgbox_text") : f.GetType().Name);
                if (steps.Count > 0)
                {
                    try { steps.Dequeue()(f); }
                    catch (Exception exc) { Texts.Add("Ausnahme: " + exc.Message); }
                    // A step that leaves the form open without a result would block the test, so
                    // the form is cancelled.
                    if (f.Visible && f.DialogResult == DialogResult.None)
                        f.DialogResult = DialogResult.Cancel;
                }
                else if (msgbox)
                    f.DialogResult = Answer ?? (Get<MessageBoxButtons>(f, "msgbox_buttons") == MessageBoxButtons.YesNo
                                                ? DialogResult.Yes : DialogResult.OK);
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
                // Only one form is handled per tick. A dialog opened in response comes on a later
                // tick, which keeps the steps in order.
                return;
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
