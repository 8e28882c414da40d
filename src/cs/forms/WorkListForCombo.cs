using System;

namespace cs
{
    // Eintrag der Listen-Auswahl in frmMobileDB: Name und ID der Liste
    // (aus NameIdRecord) und die Anzahl Waypoints in der Liste
    public class WorkListForCombo : NameIdRecord
    {
        private int nrOfRecords = 0;

        public WorkListForCombo(int id, string name) : base(id, name)
        {
            nrOfRecords = DBFunc.GetIntFromSelect("SELECT COUNT(*) FROM WPList WHERE FK_WPListNames=" + id.ToString(), 0);
        }

        public int IdWPListnames
        {
            get { return IDList; }
        }

        public int NrOfRecords
        {
            get { return nrOfRecords; }
        }
    }
}
