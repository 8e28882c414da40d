using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace cs
{
    // Exportvorlage (*.xtp), eine Textdatei (UTF-8) mit den Abschnitten
    //   [NAME]       Name der Vorlage (eine Zeile)
    //   [EXTENSION]  Dateimuster für den Speichern-Dialog, z.B. *.gpx (eine Zeile)
    //   [HEADER]     Kopf der Exportdatei
    //   [WAYPOINT]   Block je Cache
    //   [LOG]        Block je Log (ersetzt #CACHELOGS# im Cache-Block)
    //   [FOOTER]     Ende der Exportdatei
    public class Template
    {
        public bool Valid = false;
        public string Templatename = "";
        public string Fileextension = "";
        public List<string> Header = new List<string>();
        public List<string> Waypoints = new List<string>();
        public List<string> Logs = new List<string>();
        public List<string> Footer = new List<string>();

        public Template(string file)
        {
            List<string> section = null;
            string sectionName = "";
            try
            {
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    switch (line.Trim().ToUpper())
                    {
                        case "[NAME]": sectionName = "NAME"; section = null; continue;
                        case "[EXTENSION]": sectionName = "EXTENSION"; section = null; continue;
                        case "[HEADER]": section = Header; continue;
                        case "[WAYPOINT]": section = Waypoints; continue;
                        case "[LOG]": section = Logs; continue;
                        case "[FOOTER]": section = Footer; continue;
                    }
                    if (section != null)
                        section.Add(line);
                    else if (sectionName == "NAME" && Templatename == "")
                        Templatename = line.Trim();
                    else if (sectionName == "EXTENSION" && Fileextension == "")
                        Fileextension = line.Trim();
                }
                Valid = Templatename != "" && Fileextension != "" && Waypoints.Count > 0;
            }
            catch
            {
                Valid = false;
            }
        }
    }
}
