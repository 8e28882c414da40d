/*
 * Copies the local SQLite tables Caches, Logs and Persons into the Oracle tables G_Caches, G_Logs
 * and G_Persons from a dialog whose Start button runs the whole job on the UI thread.
 * btnStart_Click opens one shared Oracle connection, counts the Oracle rows, then calls
 * BackupCaches, BackupLogs and BackupPersons in that order, stopping at the first that returns
 * false. Each backup method first loads the keys already in Oracle into a list, then reads the
 * local rows and sorts them into new rows and rows to update. It writes to Oracle only when the
 * Echtverarbeitung box is checked. Progress goes to the protocol text box and two progress bars,
 * and Application.DoEvents keeps the window repainting. No method deletes Oracle rows that are
 * missing locally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data.Common;
using System.Data.OracleClient;

namespace cs {
    public partial class frmOraBkup : Form {
        /// <summary>
        /// Connection shared by every Oracle call. OpenOracle replaces it after CloseOracle or a
        /// failed open, and the backup methods use it directly, so they rely on OpenOracle having
        /// succeeded first.
        /// </summary>
        private OracleConnection OraConn = null;
        /// <summary>
        /// Message of the last Oracle failure recorded by OpenOracle, OraSelectIntOrDefault or a
        /// read step; btnStart_Click shows it when the first open fails, and a successful open
        /// empties it.
        /// </summary>
        private string OraErr = "";
        private string OraConnectString = "";
        /// <summary>
        /// Number of overall steps done in the current run; btnStart_Click resets it and only
        /// AddTotalSteps advances it.
        /// </summary>
        private int totalSteps = 0;

        /// <summary>
        /// Resets both progress bars and the protocol and enables Close. The designer makes
        /// btnClose the form's CancelButton with DialogResult Cancel, so Escape also closes the
        /// dialog while that button is enabled.
        /// </summary>
        public frmOraBkup()
            : base() {
            InitializeComponent();
            pbEinzel.Value = 0;
            pbGesamt.Value = 0;
            tbProt.Clear();
            btnClose.Enabled = true;
            btnStart.Focus();
        }

        /// <summary>
        /// Returns true at once if the shared connection is already open. Otherwise it opens a new
        /// OracleConnection, so a closed but non-null connection is replaced by a new object rather
        /// than reopened. On failure the message goes to OraErr and OraConn is set to null, so the
        /// next call starts from scratch.
        /// </summary>
        public bool OpenOracle() {
            if (OraConn != null) if (OraConn.State == System.Data.ConnectionState.Open) return true;
            // The connection string is rebuilt from the Global TNS name and credentials at every
            // open, so changed settings take effect on the next reconnect.
            OraConnectString = "Data Source=" + Global.OracleTNS + ";User Id=" + Global.OracleUsername + ";Password=" + Global.OraclePassword + ";";
            try {
                OraConn = new OracleConnection(OraConnectString);
                OraConn.Open();
                OraErr = "";
                return true;
            } catch (Exception e) {
                OraErr = e.Message;
                OraConn = null;
                return false;
            }
        }

        /// <summary>
        /// Closes the connection but keeps the object, so the next OpenOracle sees the Closed state
        /// and creates a fresh connection; with no open connection nothing happens.
        /// </summary>
        public void CloseOracle() {
            if (OraConn != null) if (OraConn.State == System.Data.ConnectionState.Open) OraConn.Close();
        }

        /// <summary>
        /// Runs a scalar query on the shared connection and parses the result text as an int. The
        /// default is returned if Oracle cannot be opened, the query throws, the result is null (no
        /// row) or its text is not a plain integer; the message then sits in OraErr. Example:
        /// SELECT COUNT(*) yielding 1234 returns 1234, a failing query with default 0 returns 0.
        /// </summary>
        public int OraSelectIntOrDefault(string sql, int defaultvalue) {
            if (!OpenOracle()) return defaultvalue;
            OracleCommand cmd = null;
            int retval = defaultvalue;
            try {
                cmd = new OracleCommand(sql, OraConn);
                object res = cmd.ExecuteScalar();
                retval = int.Parse(res.ToString());
            } catch (Exception ex) {
                OraErr = ex.Message;
                retval = defaultvalue;
            }
            return retval;
        }

        /// <summary>
        /// Appends one line to the protocol box and pumps the message loop, so the text appears
        /// while the backup keeps the UI thread busy.
        /// </summary>
        public void AddProt(string line) {
            tbProt.Text += line + "\r\n";
            Application.DoEvents();
        }

        /// <summary>
        /// Advances the overall progress by one step. The bar moves only while the counter is below
        /// its Maximum, so extra calls never set a Value above Maximum, which ProgressBar rejects
        /// with an exception. With Maximum 9 from btnStart_Click, steps 1 to 8 move the bar and
        /// later calls only raise the counter.
        /// </summary>
        private void AddTotalSteps() {
            totalSteps++;
            if (totalSteps < pbGesamt.Maximum) {
                pbGesamt.Value = totalSteps;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Backs up the Logs table. It collects every ID_Logs from G_Logs and splits the local logs
        /// into ones whose ID Oracle already has and new ones. If real processing is checked, it
        /// inserts the new logs, and if ckUpdLogs is checked too it rewrites every existing log
        /// without comparing contents. anzOracle is the G_Logs row count. The method returns false
        /// when reading Oracle or the comparison throws; errors caught while writing a batch are
        /// rolled back, logged and still yield true.
        /// </summary>
        private bool BackupLogs(int anzOracle) {
            // Oracle IDs not yet matched; each entry is removed once a local log matches it.
            List<int> oralogids = new List<int>();
            List<CacheLogRec> existingLogs = new List<CacheLogRec>();
            List<CacheLogRec> newLogs = new List<CacheLogRec>();
            OracleCommand cmd = null;
            OracleDataReader rdr = null;
            OracleTransaction tran = null;
            SQLiteCommand cmdsqlite = null;
            SQLiteDataReader rdrsqlite = null;
            CacheLogRec log = null;
            int count = 0;
            int ucount = 0;

            // The Oracle row count bounds the first bar phase; the read loop sets Value only on
            // multiples of 1000, which stay within that count.
            pbEinzel.Maximum = anzOracle;
            lblAction.Text = "Bearbeite Tabelle Logs";

            AddProt("\r\nLese Oracle-Tabelle Logs...");
            try {
                // Only the keys are loaded, because the comparison below works on IDs alone.
                cmd = new OracleCommand("SELECT ID_Logs FROM G_Logs ORDER BY ID_Logs", OraConn);
                rdr = cmd.ExecuteReader();
                while (rdr.Read()) {
                    oralogids.Add(rdr.GetInt32(0));
                    count++;
                    if (count % 1000 == 0) {
                        pbEinzel.Value = count;
                        Application.DoEvents();
                    }
                }
                rdr.Close();
                AddProt(count.ToString() + " Logs von Oracle gelesen");
                pbEinzel.Value = 0;
            } catch (Exception e) {
                OraErr = e.Message;
                tbProt.Text += OraErr + "\r\n";
                CloseOracle();
                lblAction.Text = "Abbruch durch Fehler";
                btnClose.Enabled = true;
                btnStart.Enabled = false;
                pbEinzel.Value = 0;
                return false;
            }

            AddTotalSteps();
            AddProt("Tabellenvergleich wird durchgeführt.");
            try {
                // GetDateTime and GetInt32 throw on NULL or unsuitable values, and the inner catch
                // turns each such row into a counted read error.
                cmdsqlite = new SQLiteCommand("SELECT ID_Logs, Logdate, FK_Finder, FK_Logtypes, Logtext, Waypoint FROM Logs ORDER BY ID_Logs", Global.DBCONN);
                rdrsqlite = cmdsqlite.ExecuteReader();
                count = 0;
                // Local row count for the bar; 999999 is the value passed to
                // DBFunc.GetIntFromSelect as its default.
                pbEinzel.Maximum = DBFunc.GetIntFromSelect("select count(*) from logs", 999999);
                while (rdrsqlite.Read()) {
                    try {
                        // A row that fails to convert skips count++ and is counted in ucount
                        // instead, so count holds only logs that were read successfully.
                        log = new CacheLogRec(rdrsqlite.GetInt32(0), rdrsqlite.GetDateTime(1), rdrsqlite.GetInt32(2), rdrsqlite.GetInt32(3), rdrsqlite.GetValue(4).ToString(), rdrsqlite.GetValue(5).ToString());
                        count++;
                        bool found = false;
                        // Linear search over the remaining Oracle IDs. Removing the matched ID
                        // shrinks the list for later rows. The break right after it is needed
                        // because continuing a foreach over a list changed inside it throws
                        // InvalidOperationException. Example: Oracle IDs {3, 5, 9} and local IDs
                        // 3, 4, 5 give existing 3 and 5, new 4, and leave {9}, which is never
                        // touched.
                        foreach (int id in oralogids) {
                            if (id == log.Logid) {
                                existingLogs.Add(log);
                                found = true;
                                oralogids.Remove(id);
                                break;
                            }
                        }
                        if (!found) newLogs.Add(log);
                    } catch {
                        ucount++;
                    }
                    if (count % 1000 == 0) {
                        pbEinzel.Value = count;
                        Application.DoEvents();
                    }
                }
                rdrsqlite.Close();
                AddProt("Tabellenvergleich abgeschlossen. " + count.ToString() + " Logs gelesen, " + ucount.ToString() + " Lesefehler");
                AddProt(existingLogs.Count.ToString() + " Einträge bereits vorhanden, " + newLogs.Count.ToString() + " neue Logs");
                AddTotalSteps();
                // Without the Echtverarbeitung box the run is a dry run: only the comparison
                // counts reach the protocol.
                if (ckDoUpdate.Checked) {
                    AddProt("Tabelle G_Logs wird beschrieben");
                    pbEinzel.Maximum = newLogs.Count;
                    count = 0;
                    // The connection is closed and reopened, so the inserts start on a freshly
                    // opened connection. If the reopen fails, writing is skipped without a
                    // protocol line and the method still returns true.
                    CloseOracle();
                    if (OpenOracle()) {
                        // All inserts share one transaction. Commit runs only after the loop, and
                        // an exception escaping the per-row handler rolls back every insert of
                        // this batch.
                        tran = OraConn.BeginTransaction();
                        AddProt("Schreibe Inserts nach Oracle");
                        try {
                            // The parameters are prepared once and only their values change per
                            // row; their order matters because the loop assigns them by index 0 to
                            // 5.
                            cmd = new OracleCommand("INSERT INTO G_Logs (ID_Logs, Logdate, FK_Logtypes, FK_Finder, Logtext, Waypoint) VALUES (:id, :dat, :lty, :fin, :txt, :wp)", OraConn, tran);
                            cmd.Parameters.Add("id", OracleType.Int32);
                            cmd.Parameters.Add("dat", OracleType.DateTime);
                            cmd.Parameters.Add("lty", OracleType.Int32);
                            cmd.Parameters.Add("fin", OracleType.Int32);
                            cmd.Parameters.Add("txt", OracleType.VarChar);
                            cmd.Parameters.Add("wp", OracleType.VarChar);
                            foreach (CacheLogRec lrec in newLogs) {
                                try {
                                    cmd.Parameters[0].Value = lrec.Logid;
                                    cmd.Parameters[1].Value = lrec.Date;
                                    cmd.Parameters[2].Value = lrec.Logtype;
                                    cmd.Parameters[3].Value = lrec.Userid;
                                    // Log text longer than 3900 characters is cut to its first
                                    // 3900 before binding, so a 5000-character text is stored as
                                    // 3900 characters; shorter texts pass unchanged.
                                    if (lrec.Logtext.Length > 3900) cmd.Parameters[4].Value = lrec.Logtext.Substring(0, 3900); else cmd.Parameters[4].Value = lrec.Logtext;
                                    cmd.Parameters[5].Value = lrec.Waypoint;
                                    // count sums the rows ExecuteNonQuery reports, so a failed row
                                    // adds nothing and the final figure is the number of rows
                                    // actually inserted.
                                    count += cmd.ExecuteNonQuery();
                                } catch (Exception e) {
                                    int longi = cmd.Parameters[4].Value.ToString().Length;
                                    AddProt("LogID:" + lrec.Logid.ToString() + " - " + e.Message);
                                }
                                // Because count grows only on success, the bar moves every 100
                                // written rows; after a failed row at such a multiple the same
                                // Value is set again.
                                if (count % 100 == 0) {
                                    pbEinzel.Value = count;
                                    Application.DoEvents();
                                }
                            }
                            tran.Commit();
                            AddProt(count.ToString() + " Inserts in G_Logs geschrieben");
                        } catch (Exception e) {
                            tran.Rollback();
                            AddProt("Fehler beim Schreiben der Inserts nach G_Logs:");
                            AddProt(e.Message);
                        }
                        // Updates run only when both boxes are checked. They rewrite every log
                        // whose ID exists in Oracle, whether or not its contents differ, again on
                        // a reopened connection and in one transaction.
                        if (ckUpdLogs.Checked) {
                            CloseOracle();
                            if (OpenOracle()) {
                                pbEinzel.Maximum = existingLogs.Count;
                                count = 0;
                                tran = OraConn.BeginTransaction();
                                AddProt("Schreibe Log-Updates nach Oracle");
                                try {
                                    cmd = new OracleCommand("UPDATE G_Logs SET Logdate=:dat, FK_Logtypes=:lty, FK_Finder=:fin, Logtext=:txt, Waypoint=:wp WHERE ID_Logs=:id", OraConn, tran);
                                    cmd.Parameters.Add("id", OracleType.Int32);
                                    cmd.Parameters.Add("dat", OracleType.DateTime);
                                    cmd.Parameters.Add("lty", OracleType.Int32);
                                    cmd.Parameters.Add("fin", OracleType.Int32);
                                    cmd.Parameters.Add("txt", OracleType.VarChar);
                                    cmd.Parameters.Add("wp", OracleType.VarChar);
                                    foreach (CacheLogRec lrec in existingLogs) {
                                        try {
                                            cmd.Parameters[0].Value = lrec.Logid;
                                            cmd.Parameters[1].Value = lrec.Date;
                                            cmd.Parameters[2].Value = lrec.Logtype;
                                            cmd.Parameters[3].Value = lrec.Userid;
                                            // Same 3900-character cut as for the inserts.
                                            if (lrec.Logtext.Length > 3900) cmd.Parameters[4].Value = lrec.Logtext.Substring(0, 3900); else cmd.Parameters[4].Value = lrec.Logtext;
                                            cmd.Parameters[5].Value = lrec.Waypoint;
                                            count += cmd.ExecuteNonQuery();
                                        } catch (Exception e) {
                                            AddProt("LogID:" + lrec.Logid.ToString() + " - " + e.Message);
                                        }
                                        if (count % 100 == 0) {
                                            pbEinzel.Value = count;
                                            Application.DoEvents();
                                        }
                                    }
                                    tran.Commit();
                                    AddProt(count.ToString() + " Updates in G_Logs geschrieben");
                                } catch (Exception e) {
                                    tran.Rollback();
                                    AddProt("Fehler beim Schreiben der Updates nach G_Logs:");
                                    AddProt(e.Message);
                                }
                            }
                        }
                    }
                } else {
                    AddProt("Keine Echtverarbeitung gewünscht, Tabelle G_Persons unverändert.");
                }
                // Counts as the last overall step of this table whether or not anything was
                // written.
                AddTotalSteps();

            } catch (Exception e) {
                // Errors outside the per-row handlers, for example from the SQLite reader or
                // BeginTransaction, abort the run just like a read failure.
                AddProt(e.Message);
                CloseOracle();
                lblAction.Text = "Abbruch durch Fehler";
                btnClose.Enabled = true;
                btnStart.Enabled = false;
                pbEinzel.Value = 0;
                return false;
            }
            pbEinzel.Value = 0;
            return true;
        }

        /// <summary>
        /// Backs up the Persons table by name. It loads ID and Name pairs from G_Persons and
        /// compares them by ID with the local Persons rows. When real processing is checked, it
        /// inserts persons missing in Oracle and updates persons whose name differs. Unlike the
        /// other two methods it first calls Global.OpenDB. If the local table reports no rows, the
        /// comparison and writing are skipped and the method returns true.
        /// </summary>
        private bool BackupPersons(int anzOracle) {
            // lori holds Oracle persons not yet matched, lup local persons whose name differs, lin
            // local persons missing in Oracle.
            List<NameIdRecord> lori = new List<NameIdRecord>();
            List<NameIdRecord> lup = new List<NameIdRecord>();
            List<NameIdRecord> lin = new List<NameIdRecord>();
            // Protocol lines of the form old name => new name (id), sorted before output.
            List<string> protup = new List<string>();
            OracleCommand cmd = null;
            OracleDataReader rdr = null;
            OracleTransaction tran = null;
            SQLiteCommand cmdsqlite = null;
            SQLiteDataReader rdrsqlite = null;
            NameIdRecord ni = null;
            int count = 0;
            int countident = 0;
            int countdiff = 0;
            int countmissing = 0;
            bool found;

            pbEinzel.Maximum = anzOracle;

            // Without the local database the method stops with false before touching Oracle.
            if (!Global.OpenDB()) {
                AddProt("Fehler beim Lesen der lokalen DB");
                return false;
            }
            lblAction.Text = "Bearbeite Tabelle Persons";

            AddProt("Lese Oracle-Tabelle Persons...");
            try {
                cmd = new OracleCommand("SELECT ID_Persons, Name FROM G_Persons ORDER BY ID_Persons", OraConn);
                rdr = cmd.ExecuteReader();
                while (rdr.Read()) {
                    try {
                        // Rows GetString cannot read, such as one with a NULL name, are dropped
                        // silently but still counted, so the protocol figure can exceed the list
                        // size.
                        lori.Add(new NameIdRecord(rdr.GetInt32(0), rdr.GetString(1)));
                    } catch {
                    }
                    count++;
                    if (count % 1000 == 0) {
                        pbEinzel.Value = count;
                        Application.DoEvents();
                    }
                }
                rdr.Close();
                AddProt(count.ToString() + " Personen von Oracle gelesen");
                pbEinzel.Value = 0;
            } catch (Exception e) {
                OraErr = e.Message;
                tbProt.Text += OraErr + "\r\n";
                CloseOracle();
                lblAction.Text = "Abbruch durch Fehler";
                btnClose.Enabled = true;
                btnStart.Enabled = false;
                pbEinzel.Value = 0;
                return false;
            }
            AddTotalSteps();
            // No line break here, so the count written by AddProt follows on the same protocol
            // line.
            tbProt.Text += "Zähle Personen in lokaler DB... ";
            Application.DoEvents();
            // 0 is passed as the default, and any count of 0 skips the whole comparison below.
            count = DBFunc.GetIntFromSelect("SELECT COUNT(*) FROM Persons", 0);
            AddProt(count.ToString() + " Personen");
            AddTotalSteps();

            tbProt.Text += "Tabellenvergleich wird durchgeführt... ";
            if (count > 0) {
                pbEinzel.Maximum = count;
                count = 0;
                try {
                    cmdsqlite = new SQLiteCommand("SELECT ID_Persons, Name FROM Persons", Global.DBCONN);
                    rdrsqlite = cmdsqlite.ExecuteReader();
                    while (rdrsqlite.Read()) {
                        try {
                            // A local row that fails to convert is skipped before count++, so it
                            // is neither compared nor counted.
                            ni = new NameIdRecord(rdrsqlite.GetInt32(0), rdrsqlite.GetValue(1).ToString());
                        } catch {
                            ni = null;
                            continue;
                        }
                        count++;
                        if (count % 1000 == 0) {
                            pbEinzel.Value = count;
                            Application.DoEvents();
                        }
                        found = false;
                        // Same remove-and-break search as for logs. A match with a different name
                        // goes to lup and the protocol, an identical name counts as unchanged, and
                        // no match puts the row into lin. Example: Oracle (7, A) with local (7, B)
                        // logs A => B (7) and queues an update.
                        foreach (NameIdRecord orarec in lori) {
                            if (orarec.IDList == ni.IDList) {
                                found = true;
                                if (orarec.ListName != ni.ListName) {
                                    lup.Add(ni);
                                    countdiff++;
                                    protup.Add(orarec.ListName + " => " + ni.ListName + " (" + ni.IDList + ")");
                                } else countident++;
                                lori.Remove(orarec);
                                break;
                            }
                        }
                        if (!found) {
                            lin.Add(ni);
                            countmissing++;
                        }
                    }
                    rdrsqlite.Close();
                    AddTotalSteps();
                    AddProt("fertig:");
                    AddProt(countident.ToString() + " gleiche, " + countdiff.ToString() + " unterschiedliche, " + countmissing.ToString() + " fehlende Datensätze");
                    protup.Sort();
                    AddProt("Personenupdates:");
                    foreach (string s in protup) tbProt.Text += s + "\r\n";
                    Application.DoEvents();
                    if (ckDoUpdate.Checked) {
                        // One progress range covers inserts and updates, because count is not
                        // reset between the two phases.
                        pbEinzel.Maximum = lup.Count + lin.Count;
                        count = 0;
                        // Inserts and updates each get their own reconnect and transaction, so a
                        // rolled-back insert batch does not stop the update batch.
                        CloseOracle();
                        if (OpenOracle()) {
                            tran = OraConn.BeginTransaction();
                            AddProt("Schreibe Inserts nach Oracle");
                            try {
                                cmd = new OracleCommand("INSERT INTO G_Persons (ID_Persons, Name) VALUES (:id, :nam)", OraConn, tran);
                                cmd.Parameters.Add("id", OracleType.Int32);
                                cmd.Parameters.Add("nam", OracleType.VarChar);
                                // This loop has no per-row handler, unlike the log inserts, so the
                                // first failing insert rolls back the whole batch.
                                foreach (NameIdRecord nrec in lin) {
                                    cmd.Parameters[0].Value = nrec.IDList;
                                    cmd.Parameters[1].Value = nrec.ListName;
                                    // Only IDs of at least 1 with a non-empty name are sent; other
                                    // rows are bound but not executed and add nothing to count.
                                    if (nrec.IDList >= 1 && nrec.ListName != null && nrec.ListName != "")
                                        count += cmd.ExecuteNonQuery();
                                    if (count % 100 == 0) {
                                        pbEinzel.Value = count;
                                        Application.DoEvents();
                                    }
                                }
                                tran.Commit();
                                AddProt("Inserts in G_Personen geschrieben");
                            } catch (Exception e) {
                                tran.Rollback();
                                AddProt("Fehler beim Schreiben der Inserts nach G_Persons:");
                                AddProt(e.Message);
                            }
                        }
                        // Runs even when the insert connection could not be opened; a second
                        // failed open skips the updates without a protocol line.
                        CloseOracle();
                        if (OpenOracle()) {
                            tran = OraConn.BeginTransaction();
                            AddProt("Schreibe Updates nach Oracle");
                            try {
                                cmd = new OracleCommand("UPDATE G_Persons SET Name = :nam WHERE ID_Persons=:id", OraConn, tran);
                                cmd.Parameters.Add("id", OracleType.Int32);
                                cmd.Parameters.Add("nam", OracleType.VarChar);
                                // Every queued rename is sent, and the first failure rolls back
                                // all updates of this batch.
                                foreach (NameIdRecord nrec in lup) {
                                    cmd.Parameters[0].Value = nrec.IDList;
                                    cmd.Parameters[1].Value = nrec.ListName;
                                    count += cmd.ExecuteNonQuery();
                                    if (count % 100 == 0) {
                                        pbEinzel.Value = count;
                                        Application.DoEvents();
                                    }
                                }
                                tran.Commit();
                                AddProt("Updates in G_Persons geschrieben.");
                            } catch (Exception e) {
                                tran.Rollback();
                                AddProt("Fehler beim Schreiben der Updates nach G_Persons:");
                                AddProt(e.Message);
                            }
                        }
                    } else {
                        AddProt("Keine Echtverarbeitung gewünscht, Tabelle G_Persons unverändert.");
                    }
                    // Together with the step after the comparison, this step is reached only when
                    // local persons exist.
                    AddTotalSteps();
                } catch (Exception e) {
                    // An error in the comparison or while opening a transaction aborts the run
                    // just like a read error.
                    AddProt(e.Message);
                    CloseOracle();
                    lblAction.Text = "Abbruch durch Fehler";
                    btnClose.Enabled = true;
                    btnStart.Enabled = false;
                    pbEinzel.Value = 0;
                    return false;
                }
            }
            pbEinzel.Value = 0;
            return true;
        }

        // Kommando für G_Caches mit den Parametern aller Spalten (Reihenfolge wie in OraWriteCache)
        private OracleCommand OraCacheCommand(string sql, OracleTransaction tran) {
            // The command is bound to the shared connection and the given transaction. The same 25
            // names serve both the UPDATE and the INSERT in BackupCaches, because both statements
            // use every placeholder. The three long texts are Clob parameters and are bound
            // without the length cuts applied to the name fields.
            OracleCommand cmd = new OracleCommand(sql, OraConn, tran);
            cmd.Parameters.Add("id", OracleType.Int32);
            cmd.Parameters.Add("wp", OracleType.VarChar);
            cmd.Parameters.Add("lat", OracleType.Double);
            cmd.Parameters.Add("lon", OracleType.Double);
            cmd.Parameters.Add("nam", OracleType.VarChar);
            cmd.Parameters.Add("nao", OracleType.VarChar);
            cmd.Parameters.Add("plb", OracleType.VarChar);
            cmd.Parameters.Add("dhi", OracleType.DateTime);
            cmd.Parameters.Add("own", OracleType.Int32);
            cmd.Parameters.Add("typ", OracleType.Int32);
            cmd.Parameters.Add("siz", OracleType.Int32);
            cmd.Parameters.Add("cou", OracleType.Int32);
            cmd.Parameters.Add("sta", OracleType.Int32);
            cmd.Parameters.Add("dif", OracleType.Double);
            cmd.Parameters.Add("ter", OracleType.Double);
            cmd.Parameters.Add("sde", OracleType.Clob);
            cmd.Parameters.Add("sdh", OracleType.Int32);
            cmd.Parameters.Add("lde", OracleType.Clob);
            cmd.Parameters.Add("ldh", OracleType.Int32);
            cmd.Parameters.Add("hin", OracleType.Clob);
            cmd.Parameters.Add("stu", OracleType.Int32);
            cmd.Parameters.Add("cre", OracleType.DateTime);
            cmd.Parameters.Add("lup", OracleType.DateTime);
            cmd.Parameters.Add("lak", OracleType.Double);
            cmd.Parameters.Add("lok", OracleType.Double);
            return cmd;
        }

        // Schreibt einen Cache mit dem Kommando aus OraCacheCommand, liefert die Anzahl geschriebener Sätze
        private int OraWriteCache(OracleCommand cmd, LongCacheInfo l) {
            // Fills all 25 parameters by index from the record and executes once. Any exception,
            // from a value or from Oracle, is logged with the CacheID and becomes 0, so the
            // caller's transaction continues and its sum counts only rows written.
            try {
                cmd.Parameters[0].Value = l.ID;
                cmd.Parameters[1].Value = l.Waypoint;
                cmd.Parameters[2].Value = l.Lat;
                cmd.Parameters[3].Value = l.Lon;
                cmd.Parameters[4].Value = l.Name;
                cmd.Parameters[5].Value = l.NameAndOwner;
                cmd.Parameters[6].Value = l.PlacedBy;
                cmd.Parameters[7].Value = l.Datehidden;
                cmd.Parameters[8].Value = l.FKOwner;
                cmd.Parameters[9].Value = l.FKType;
                cmd.Parameters[10].Value = l.FKSize;
                cmd.Parameters[11].Value = l.FKCountry;
                cmd.Parameters[12].Value = l.FKState;
                cmd.Parameters[13].Value = l.Difficulty;
                cmd.Parameters[14].Value = l.Terrain;
                cmd.Parameters[15].Value = l.ShortDescription;
                cmd.Parameters[16].Value = l.ShortDescriptionIsHTML;
                cmd.Parameters[17].Value = l.LongDescription;
                cmd.Parameters[18].Value = l.LongDescriptionIsHTML;
                cmd.Parameters[19].Value = l.AdditionalHint;
                cmd.Parameters[20].Value = l.Status;
                cmd.Parameters[21].Value = l.Created;
                cmd.Parameters[22].Value = l.LastUpdated;
                cmd.Parameters[23].Value = l.LatKorr;
                cmd.Parameters[24].Value = l.LonKorr;
                return cmd.ExecuteNonQuery();
            } catch (Exception e) {
                AddProt("CacheID:" + l.ID.ToString() + " - " + e.Message);
                return 0;
            }
        }

        /// <summary>
        /// Backs up the Caches table by change time. It loads ID, Waypoint and LastUpdated from
        /// G_Caches and reads full local rows. A cache is queued for update when its local
        /// LastUpdated is later, and for insert when its ID is missing in Oracle. With real
        /// processing checked and work queued, it writes updates, then inserts, in one transaction
        /// on the already open connection. It returns false when reading Oracle fails or an
        /// exception escapes the per-row handlers.
        /// </summary>
        private bool BackupCaches(int anzOracle) {
            // Oracle cache keys still unmatched; lu collects caches to update and li caches to
            // insert.
            List<ShortCacheInfo> oralocs = new List<ShortCacheInfo>();
            List<LongCacheInfo> lu = new List<LongCacheInfo>();
            List<LongCacheInfo> li = new List<LongCacheInfo>();
            LongCacheInfo l;
            int count = 0;
            int cerrs = 0;
            int csame = 0;
            int cwrite = 0;
            bool found = false;

            OracleCommand cmd = null;
            OracleDataReader rdr = null;
            OracleTransaction tran = null;
            SQLiteCommand cmdsqlite = null;
            SQLiteDataReader rdrsqlite = null;

            pbEinzel.Maximum = anzOracle;
            lblAction.Text = "Bearbeite Tabelle Caches";

            AddProt("Lese Oracle-Tabelle Caches...");
            try {
                cmd = new OracleCommand("SELECT ID_Caches, Waypoint, LastUpdated FROM G_Caches ORDER BY ID_Caches", OraConn);
                rdr = cmd.ExecuteReader();
                while (rdr.Read()) {
                    try {
                        // Rows that fail to convert, such as one with a NULL LastUpdated, are
                        // skipped and not counted.
                        oralocs.Add(new ShortCacheInfo(rdr.GetInt32(0), rdr.GetValue(1).ToString(), rdr.GetDateTime(2)));
                        count++;
                    } catch {
                    }
                    if (count % 1000 == 0) {
                        pbEinzel.Value = count;
                        Application.DoEvents();
                    }
                }
                rdr.Close();
                AddProt(count.ToString() + " Caches von Oracle gelesen");
                pbEinzel.Value = 0;
            } catch (Exception e) {
                OraErr = e.Message;
                tbProt.Text += OraErr + "\r\n";
                CloseOracle();
                lblAction.Text = "Abbruch durch Fehler";
                btnClose.Enabled = true;
                btnStart.Enabled = false;
                pbEinzel.Value = 0;
                return false;
            }
            AddTotalSteps();
            tbProt.Text += "Zähle Caches in lokaler DB... ";
            Application.DoEvents();
            // 0 is passed as the default, and a count of 0 skips comparison and writing, after
            // which the method returns true.
            count = DBFunc.GetIntFromSelect("SELECT COUNT(*) FROM Caches", 0);
            AddProt(count.ToString() + " Caches");
            AddTotalSteps();

            tbProt.Text += "Tabellenvergleich wird durchgeführt... ";
            if (count > 0) {
                pbEinzel.Maximum = count;
                count = 0;
                csame = 0;
                cerrs = 0;
                try {
                    // The column order here fixes the reader indexes 0 to 24 used below.
                    cmdsqlite = new SQLiteCommand("SELECT ID_Caches, Waypoint, Lat, Lon, Name, NameAndOwner, PlacedBy, DateHidden, FK_Owner, FK_Type, FK_Size, FK_Country, FK_State, Difficulty, Terrain, ShortDesc, ShortDescIsHTML, LongDesc, LongDescIsHTML, Hints, Status, Created, LastUpdated, LatKorr, LonKorr FROM Caches ORDER BY ID_Caches ", Global.DBCONN);
                    rdrsqlite = cmdsqlite.ExecuteReader();
                    while (rdrsqlite.Read()) {
                        l = new LongCacheInfo();
                        try {
                            l.ID = rdrsqlite.GetInt32(0);
                            l.Waypoint = rdrsqlite.GetValue(1).ToString();
                            // Waypoint is cut to 12 characters and the three name fields to 255,
                            // so a 300-character name keeps its first 255; description and hint
                            // texts are kept whole.
                            if (l.Waypoint.Length > 12) l.Waypoint = l.Waypoint.Substring(0, 12);
                            l.Lat = rdrsqlite.GetDouble(2);
                            l.Lon = rdrsqlite.GetDouble(3);
                            // Nullable columns are read only when not NULL, leaving the
                            // LongCacheInfo default otherwise. Columns read without this check
                            // throw on NULL, which puts the row into the error count.
                            if (!rdrsqlite.IsDBNull(4)) {
                                l.Name = rdrsqlite.GetValue(4).ToString();
                                if (l.Name.Length > 255) l.Name = l.Name.Substring(0, 255);
                            }
                            if (!rdrsqlite.IsDBNull(5)) {
                                l.NameAndOwner = rdrsqlite.GetValue(5).ToString();
                                if (l.NameAndOwner.Length > 255) l.NameAndOwner = l.NameAndOwner.Substring(0, 255);
                            }
                            if (!rdrsqlite.IsDBNull(6)) {
                                l.PlacedBy = rdrsqlite.GetValue(6).ToString();
                                if (l.PlacedBy.Length > 255) l.PlacedBy = l.PlacedBy.Substring(0, 255);
                            }
                            if (!rdrsqlite.IsDBNull(7)) l.Datehidden = rdrsqlite.GetDateTime(7);
                            if (!rdrsqlite.IsDBNull(8)) l.FKOwner = rdrsqlite.GetInt32(8);
                            l.FKType = rdrsqlite.GetInt32(9);
                            l.FKSize = rdrsqlite.GetInt32(10);
                            l.FKCountry = rdrsqlite.GetInt32(11);
                            if (!rdrsqlite.IsDBNull(12)) l.FKState = rdrsqlite.GetInt32(12);
                            l.Difficulty = rdrsqlite.GetDouble(13);
                            l.Terrain = rdrsqlite.GetDouble(14);
                            if (!rdrsqlite.IsDBNull(15)) l.ShortDescription = rdrsqlite.GetValue(15).ToString();
                            l.ShortDescriptionIsHTML = rdrsqlite.GetInt32(16);
                            if (!rdrsqlite.IsDBNull(17)) l.LongDescription = rdrsqlite.GetValue(17).ToString();
                            l.LongDescriptionIsHTML = rdrsqlite.GetInt32(18);
                            if (!rdrsqlite.IsDBNull(19)) l.AdditionalHint = rdrsqlite.GetValue(19).ToString();
                            l.Status = rdrsqlite.GetInt32(20);
                            if (!rdrsqlite.IsDBNull(21)) l.Created = rdrsqlite.GetDateTime(21);
                            if (!rdrsqlite.IsDBNull(22)) l.LastUpdated = rdrsqlite.GetDateTime(22);
                            if (!rdrsqlite.IsDBNull(23)) l.LatKorr = rdrsqlite.GetDouble(23);
                            if (!rdrsqlite.IsDBNull(24)) l.LonKorr = rdrsqlite.GetDouble(24);

                            found = false;
                            foreach (ShortCacheInfo orarec in oralocs) {
                                // Match by ID with the same remove-and-break search as for logs.
                                // Only a strictly later local LastUpdated queues an update, while
                                // equal or older times count as same. Example: a local time one
                                // hour after Oracle's goes to lu, and identical times raise csame.
                                if (orarec.Id == l.ID) {
                                    found = true;
                                    if (l.LastUpdated > orarec.Lastupdated) lu.Add(l);
                                    else csame++;
                                    oralocs.Remove(orarec);
                                    break;
                                }
                            }
                            if (!found) li.Add(l);
                            count++;
                            if (count % 1000 == 0) {
                                pbEinzel.Value = count;
                                Application.DoEvents();
                            }
                        } catch (Exception e) {
                            AddProt("Fehler beim Lesen aus Tabelle Caches: " + e.Message);
                            l = null;
                            cerrs++;
                            continue;
                        }
                    }
                    rdrsqlite.Close();
                    AddProt("Vergleich abgeschlossen. " + count.ToString() + " Caches erfolgreich verglichen, " + cerrs.ToString() + " Fehler.");
                    AddProt(csame.ToString() + " Caches gleich, " + li.Count.ToString() + " neue Caches, " + lu.Count.ToString() + " unterschiedliche Caches.");
                    // Nothing is written on a dry run or when both queues are empty.
                    if ((lu.Count + li.Count > 0) && ckDoUpdate.Checked) {
                        pbEinzel.Maximum = lu.Count + li.Count;
                        count = 0;

                        pbEinzel.Value = 0;
                        // Unlike logs and persons there is no reconnect here. Updates and inserts
                        // share this one transaction on the connection used for reading, and it is
                        // committed after both loops.
                        tran = OraConn.BeginTransaction();
                        AddProt("Schreibe Cache-Updates nach Oracle");
                        cmd = OraCacheCommand("UPDATE G_Caches SET Waypoint=:wp, Lat=:lat, Lon=:lon, Name=:nam, NameAndOwner=:nao, PlacedBy=:plb, DateHidden=:dhi, FK_Owner=:own, FK_Type=:typ, FK_Size=:siz, FK_Country=:cou, FK_State=:sta, Difficulty=:dif, Terrain=:ter, ShortDesc=:sde, ShortDescIsHTML=:sdh, LongDesc=:lde, LongDescIsHTML=:ldh, Hints=:hin, Status=:stu, Created=:cre, LastUpdated=:lup, LatKorr=:lak, LonKorr=:lok WHERE ID_Caches=:id", tran);
                        cwrite = 0;
                        foreach (LongCacheInfo lrec in lu) {
                            cwrite += OraWriteCache(cmd, lrec);
                            count++;
                            // count advances per record whether or not it was written, so it ends
                            // at exactly lu.Count + li.Count and never passes the bar's Maximum.
                            if (count % 100 == 0) {
                                pbEinzel.Value = count;
                                Application.DoEvents();
                            }
                        }
                        AddProt(cwrite.ToString() + " Updates in G_Caches geschrieben");

                        AddProt("Schreibe Cache-Inserts nach Oracle");
                        cmd = OraCacheCommand("INSERT INTO G_Caches (ID_Caches, Waypoint, Lat, Lon, Name, NameAndOwner, PlacedBy, DateHidden, FK_Owner, FK_Type, FK_Size, FK_Country, FK_State, Difficulty, Terrain, ShortDesc, ShortDescIsHTML, LongDesc, LongDescIsHTML, Hints, Status, Created, LastUpdated, LatKorr, LonKorr) VALUES (:id, :wp, :lat, :lon, :nam, :nao, :plb, :dhi, :own, :typ, :siz, :cou, :sta, :dif, :ter, :sde, :sdh, :lde, :ldh, :hin, :stu, :cre, :lup, :lak, :lok)", tran);
                        cwrite = 0;
                        foreach (LongCacheInfo lrec in li) {
                            cwrite += OraWriteCache(cmd, lrec);
                            count++;
                            if (count % 100 == 0) {
                                pbEinzel.Value = count;
                                Application.DoEvents();
                            }
                        }
                        tran.Commit();
                        AddProt(cwrite.ToString() + " Inserts in G_Caches geschrieben");
                    } else {
                        AddProt("Keine Echtverarbeitung gewünscht oder nichts zu tun.");
                    }
                } catch (Exception e) {
                    // Any exception outside the per-row handlers, including one from
                    // BeginTransaction or Commit, aborts the run.
                    AddProt(e.Message);
                    CloseOracle();
                    lblAction.Text = "Abbruch durch Fehler";
                    btnClose.Enabled = true;
                    btnStart.Enabled = false;
                    pbEinzel.Value = 0;
                    return false;
                }
            }
            pbEinzel.Value = 0;
            return true;
        }

        /// <summary>
        /// Runs the whole backup. The overall bar gets nine steps and a fresh counter. Once Oracle
        /// is open, both buttons are disabled, so input handled during DoEvents cannot start a
        /// second run or close the dialog.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e) {
            pbGesamt.Value = 0;
            pbGesamt.Maximum = 9;
            totalSteps = 0;

            lblAction.Text = "Zählen der Datensätze";
            AddProt("Oracle-Datenbank wird geöffnet und Datensätze gezählt...");
            if (OpenOracle()) {
                btnClose.Enabled = false;
                btnStart.Enabled = false;
                // The three Oracle row counts scale the first progress phase of each backup
                // method; a failed count becomes 0.
                int ci = OraSelectIntOrDefault("SELECT COUNT(*) FROM G_Caches", 0);
                tbProt.Text += ci.ToString() + " Caches, ";
                Application.DoEvents();
                int li = OraSelectIntOrDefault("SELECT COUNT(*) FROM G_Logs", 0);
                tbProt.Text += li.ToString() + " Logs, ";
                Application.DoEvents();
                int pi = OraSelectIntOrDefault("SELECT COUNT(*) FROM G_Persons", 0);
                tbProt.Text += pi.ToString() + " Persons\r\n";
                Application.DoEvents();
                AddTotalSteps();
                // The && chain runs caches, logs and persons in that order and stops at the first
                // false, leaving the failing method's error state in the dialog.
                if (BackupCaches(ci) && BackupLogs(li) && BackupPersons(pi))
                    {
                        // Close is re-enabled and Oracle closed only after full success. Start
                        // stays disabled, so each dialog instance runs once.
                        btnClose.Enabled = true;
                        CloseOracle();
                        lblAction.Text = "warten auf Benutzeraktion";
                    }
            } else {
                // When Oracle cannot be opened, the protocol is replaced by the OraErr message and
                // Start is disabled.
                tbProt.Text = "Fehler beim Zugriff auf Oracle:\r\n\r\n" + OraErr;
                btnClose.Enabled = true;
                btnStart.Enabled = false;
            }
        }

    }
}
