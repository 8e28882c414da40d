// Stand-in für die Assembly System.Data.OracleClient (Oracle-Client von .NET), für den Oracle-Backup
// (frmOraBkup), wo kein Oracle-Server und keine Oracle-Clientbibliothek zu haben ist.
// Nur die Member, die frmOraBkup aufruft. Das SQL geht unverändert an SQLite (System.Data.SQLite):
// frmOraBkup schickt nur SELECT/INSERT/UPDATE mit Oracle-Parametern ":name", die SQLite ebenso versteht.
// "Data Source" des Connectstrings (Einstellung OracleTNS) nennt die SQLite-Datei; sie muss existieren
// (Schema in oracle.sql). "User Id" und "Password" werden nicht geprüft (SQLite kennt keine Benutzer).
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.OracleClient {
    public enum OracleType {
        Clob = 4,
        DateTime = 6,
        VarChar = 22,
        Int32 = 28,
        Double = 30
    }

    public sealed class OracleConnection {
        internal SQLiteConnection conn;

        public OracleConnection(string connectionString) {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connectionString;
            SQLiteConnectionStringBuilder sb = new SQLiteConnectionStringBuilder();
            sb.DataSource = b.ContainsKey("Data Source") ? b["Data Source"].ToString() : "";
            sb.FailIfMissing = true;
            conn = new SQLiteConnection(sb.ConnectionString);
        }

        public ConnectionState State {
            get { return conn.State; }
        }

        public void Open() {
            conn.Open();
        }

        public void Close() {
            conn.Close();
        }

        public OracleTransaction BeginTransaction() {
            return new OracleTransaction(conn.BeginTransaction());
        }
    }

    public sealed class OracleTransaction {
        internal SQLiteTransaction tran;

        internal OracleTransaction(SQLiteTransaction t) {
            tran = t;
        }

        public void Commit() {
            tran.Commit();
        }

        public void Rollback() {
            tran.Rollback();
        }
    }

    public sealed class OracleCommand {
        private SQLiteCommand cmd;
        private OracleParameterCollection parameters;

        public OracleCommand(string cmdText, OracleConnection connection) {
            cmd = new SQLiteCommand(cmdText, connection.conn);
            parameters = new OracleParameterCollection(cmd);
        }

        public OracleCommand(string cmdText, OracleConnection connection, OracleTransaction tx)
            : this(cmdText, connection) {
            cmd.Transaction = tx.tran;
        }

        public OracleParameterCollection Parameters {
            get { return parameters; }
        }

        public object ExecuteScalar() {
            return cmd.ExecuteScalar();
        }

        public int ExecuteNonQuery() {
            return cmd.ExecuteNonQuery();
        }

        public OracleDataReader ExecuteReader() {
            return new OracleDataReader(cmd.ExecuteReader());
        }
    }

    public sealed class OracleParameter {
        internal SQLiteParameter par;

        internal OracleParameter(SQLiteParameter p) {
            par = p;
        }

        public object Value {
            get { return par.Value; }
            set { par.Value = value; }
        }
    }

    public sealed class OracleParameterCollection {
        private SQLiteCommand cmd;
        private Collections.Generic.List<OracleParameter> list = new Collections.Generic.List<OracleParameter>();

        internal OracleParameterCollection(SQLiteCommand c) {
            cmd = c;
        }

        // Oracle-Parameter "name" steht im SQL als ":name"
        public OracleParameter Add(string parameterName, OracleType dataType) {
            DbType t = DbType.String;
            if (dataType == OracleType.Int32) t = DbType.Int32;
            else if (dataType == OracleType.Double) t = DbType.Double;
            else if (dataType == OracleType.DateTime) t = DbType.DateTime;
            // This stub stores only a DbType, so Clob and VarChar both become String. The real
            // OracleParameter keeps the OracleType it was given.
            OracleParameter p = new OracleParameter(cmd.Parameters.Add(":" + parameterName, t));
            list.Add(p);
            return p;
        }

        public OracleParameter this[int index] {
            get { return list[index]; }
        }
    }

    public sealed class OracleDataReader {
        private SQLiteDataReader rdr;

        internal OracleDataReader(SQLiteDataReader r) {
            rdr = r;
        }

        public bool Read() {
            return rdr.Read();
        }

        public void Close() {
            rdr.Close();
        }

        public int GetInt32(int i) {
            return rdr.GetInt32(i);
        }

        public string GetString(int i) {
            return rdr.GetString(i);
        }

        public DateTime GetDateTime(int i) {
            return rdr.GetDateTime(i);
        }

        public object GetValue(int i) {
            return rdr.GetValue(i);
        }
    }
}
