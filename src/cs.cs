/*
 * Defines an SQLite scalar function named Dist and three small value records. SQLite calls Invoke
 * with four values, which are parsed as doubles and passed to Coord.Distance. The result is
 * rounded to two decimals, or -1 on any failure.
 */
using System;
using System.Windows.Forms;
using System.Data.OracleClient;
using System.Drawing.Drawing2D;
using System.Data.SQLite;
using System.Web;

namespace cs {
    // SQLite-C# linker:
    [SQLiteFunction(Name = "Dist", Arguments = 4, FuncType = FunctionType.Scalar)]
    public class SQLiteDist : SQLiteFunction {
        /// <summary>
        /// Each argument goes through ToString and double.Parse, so numbers stored as text parse
        /// the same as numeric columns.
        /// </summary>
        public override object Invoke(object[] args) {
            double toReturn = -1;
            try {
                double X_1 = double.Parse(args[0].ToString());
                double Y_1 = double.Parse(args[1].ToString());
                double X_2 = double.Parse(args[2].ToString());
                double Y_2 = double.Parse(args[3].ToString());
                // Math.Round keeps two decimals, so 3.14159 becomes 3.14.
                toReturn = Math.Round(Coord.Distance(X_1, Y_1, X_2, Y_2), 2);
            } catch {
                toReturn = -1;
            }
            return toReturn;
        }
    }

    public class NameIdRecord {
        private string listName;
        private int idList;

        public string ListName {
            get { return listName; }
            set { listName = value; }
        }

        public int IDList {
            get { return idList; }
            set { idList = value; }
        }

        /// <summary>
        /// A record built this way has an empty name, not null, and ID 0.
        /// </summary>
        public NameIdRecord() {
            listName = "";
            idList = 0;
        }

        public NameIdRecord(int id, string name) {
            listName = name;
            idList = id;
        }

        /// <summary>
        /// A control that displays items through ToString shows the name, not the ID.
        /// </summary>
        public override string ToString() {
            return listName;
        }
    }

    public class IdIdRecord {
        private int oldID;
        private int newID;

        public int OldID {
            get { return oldID; }
            set { oldID = value; }
        }
        public int NewID {
            get { return newID; }
            set { newID = value; }
        }

        public IdIdRecord() {
            oldID = 0;
            newID = 0;
        }
        public IdIdRecord(int old_ID, int new_ID) {
            oldID = old_ID;
            newID = new_ID;
        }
    }

    public class NameNameRecord {
        private string name1;
        public string Name1 {
            get { return name1; }
            set { name1 = value; }
        }

        private string name2;
        public string Name2 {
            get { return name2; }
            set { name2 = value; }
        }

        /// <summary>
        /// There is no parameterless constructor, so both names must be supplied when the record is
        /// created.
        /// </summary>
        public NameNameRecord(string Name_1, string Name_2) {
            name1 = Name_1;
            name2 = Name_2;
        }
    }
}
