using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace cs
{
    static class MainClass
    {
        /// <summary>
        /// Startet das Hauptfenster; auf der Kommandozeile genannte Dateien (außer DEBUG=...)
        /// werden nach dem Anzeigen über frmMain.OpenFiles verarbeitet.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            List<string> files = new List<string>();
            foreach (string arg in args)
                if (!arg.ToUpper().StartsWith("DEBUG="))
                    files.Add(arg);

            frmMain fm = new frmMain();
            if (files.Count > 0)
                fm.Shown += delegate { fm.BeginInvoke(new MethodInvoker(delegate { fm.OpenFiles(files.ToArray()); })); };
            Application.Run(fm);
        }
    }
}
