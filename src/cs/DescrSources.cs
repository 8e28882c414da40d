using System;

namespace cs
{
    /// <summary>
    /// Herkunft einer Cachebeschreibung
    /// </summary>
    public enum DescrSources
    {
        FromDatabase,
        FromFile
    }

    /// <summary>
    /// HTML-Ausgabe eines Logtyps (Spalte HTMLOutput der Tabelle Logtypes)
    /// </summary>
    public class LogTypeOutput
    {
        public int ID;
        public string HTMLText;

        public LogTypeOutput(int id, string htmlText)
        {
            this.ID = id;
            this.HTMLText = htmlText;
        }
    }
}
