/*
 * Drives the Oracle backup form frmOraBkup from its seeded data to the rows it leaves in the
 * target database, with Global.OracleTNS naming a SQLite file built from oracle.sql next to the
 * test's cache.db. Fill seeds both databases with matching, changed and new caches, logs and
 * persons. RunBackup runs the form through reflection and returns its protocol text, which the
 * tests check along with the target rows read back through TestDb.Scalar. The cases are a dry run,
 * a real write followed by a second comparison, an unreachable target file, and the main-menu
 * entry that appears only once the three Oracle params exist.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using cs;
using Xunit;
using static CSnet.Tests.Reflect;

namespace CSnet.Tests
{
    // Backup nach Oracle (frmOraBkup) über den Stand-in System.Data.OracleClient: OracleTNS nennt eine SQLite-Datei
    // mit dem Schema aus oracle.sql.
    public class OraBkupTests
    {
        /// <summary>
        /// Creates oracle.db in the test's temp directory and runs the whole oracle.sql script from
        /// the output directory in one command. The connection is closed before returning, so the
        /// form opens the file on its own. Call this only after the TestDb exists, because it
        /// writes into db.Dir and sets the Global fields the form reads.
        /// </summary>
        private static string OraFile(TestDb db)
        {
            string file = Path.Combine(db.Dir, "oracle.db");
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + file))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(TestDb.BinDir, "oracle.sql")), c))
                    cmd.ExecuteNonQuery();
            }
            // wie der Konstruktor von frmMain aus den Params
            Global.OracleTNS = file;
            Global.OracleUsername = "cs";
            Global.OraclePassword = "geheim";
            return file;
        }

        // Öffnet frmOraBkup wie das Menü, setzt die Häkchen und drückt Start; liefert das Protokoll
        private static string RunBackup(bool doUpdate, bool updLogs)
        {
            // The form is never shown. Click calls btnStart_Click directly, and tbProt is read as
            // soon as the handler returns, so the assertions rely on the handler finishing its
            // work before it returns.
            using (frmOraBkup f = new frmOraBkup())
            {
                // ckDoUpdate decides whether anything is written. ckUpdLogs rewrites logs that
                // already exist in the target, but the tests show it only has an effect when
                // ckDoUpdate is also checked.
                Get<CheckBox>(f, "ckDoUpdate").Checked = doUpdate;
                Get<CheckBox>(f, "ckUpdLogs").Checked = updLogs;
                Click(f, "btnStart_Click");
                return Get<TextBox>(f, "tbProt").Text;
            }
        }

        // Lokal: Caches 1 (gleich), 2 (neuer als in Oracle), 3 (neu); Logs 10 (in Oracle), 11 (neu);
        // Persons 100 (anderer Name in Oracle), 101 (neu). Oracle: Cache 1 und 2, Log 10, Person 100.
        private static string Fill(TestDb db)
        {
            // Cache 1 carries the same LastUpdated as its target row. Cache 2 is newer than the
            // target row, and cache 3 is missing from the target. So the first comparison yields 1
            // same, 1 new and 1 different.
            db.Scalar("INSERT INTO Caches (ID_Caches, Waypoint, Lat, Lon, Name, FK_Type, FK_Size, FK_Country, Difficulty, Terrain, ShortDescIsHTML, LongDescIsHTML, Status, Created, LastUpdated) VALUES " +
                "(1, 'GC1', 50.1, 8.1, 'Eins', 2, 3, 1, 1.5, 2, 0, 1, 0, '2020-01-01 10:00:00', '2020-01-01 10:00:00'), " +
                "(2, 'GC2', 50.2, 8.2, 'Zwei neu', 2, 3, 1, 1.5, 2, 0, 1, 1, '2020-01-01 10:00:00', '2021-06-01 12:00:00'), " +
                "(3, 'GC3', 50.3, 8.3, 'Drei', 3, 2, 1, 2.5, 3.5, 0, 1, 0, '2020-01-01 10:00:00', '2021-06-01 12:00:00')");
            // Only cache 3 gets LongDesc and Hints, so the insert check later can confirm that
            // these columns reach G_Caches.
            db.Scalar("UPDATE Caches SET LongDesc = 'Lange Beschreibung', Hints = 'unter dem Stein' WHERE ID_Caches = 3");
            // Log 10 exists in the target with a different text, while log 11 is missing there.
            // The FK_Finder values 100 and 101 match the persons seeded below.
            db.Scalar("INSERT INTO Logs (ID_Logs, Logdate, FK_Logtypes, FK_Finder, Logtext, Waypoint) VALUES " +
                "(10, '2021-01-01 00:00:00', 2, 100, 'TFTC neu', 'GC1'), (11, '2021-02-01 00:00:00', 3, 101, 'Notiz', 'GC3')");
            // Person 100's name differs from the target and person 101 is missing, which gives 0
            // same, 1 different and 1 missing.
            db.Scalar("INSERT INTO Persons (ID_Persons, Name, IsBuddy) VALUES (100, 'Anna', 0), (101, 'Bert', 0)");
            string ora = OraFile(db);
            // Only the columns needed for the comparison are filled in the target rows.
            TestDb.Scalar(ora, "INSERT INTO G_Caches (ID_Caches, Waypoint, Name, LastUpdated) VALUES (1, 'GC1', 'Eins', '2020-01-01 10:00:00'), (2, 'GC2', 'Zwei', '2020-01-01 10:00:00')");
            TestDb.Scalar(ora, "INSERT INTO G_Logs (ID_Logs, Logdate, FK_Logtypes, FK_Finder, Logtext, Waypoint) VALUES (10, '2021-01-01 00:00:00', 2, 100, 'TFTC', 'GC1')");
            TestDb.Scalar(ora, "INSERT INTO G_Persons (ID_Persons, Name) VALUES (100, 'Anne')");
            return ora;
        }

        [Fact]
        public void StartReportsCountsAndComparison()
        {
            using (TestDb db = new TestDb())
            {
                string ora = Fill(db);
                string prot = RunBackup(false, true);
                // The first protocol line counts the target's rows before the backup: 2 caches, 1
                // log and 1 person.
                Assert.Contains("2 Caches, 1 Logs, 1 Persons", prot);
                Assert.Contains("1 Caches gleich, 1 neue Caches, 1 unterschiedliche Caches.", prot);
                Assert.Contains("1 Einträge bereits vorhanden, 1 neue Logs", prot);
                Assert.Contains("0 gleiche, 1 unterschiedliche, 1 fehlende Datensätze", prot);
                // A changed person is reported as the old name, then =>, then the new name and the
                // id in brackets.
                Assert.Contains("Anne => Anna (100)", prot);
                // ohne Echtverarbeitung wird nichts geschrieben
                Assert.Contains("Keine Echtverarbeitung gewünscht oder nichts zu tun.", prot);
                // A single concatenated scalar proves that the dry run left every target count and
                // value unchanged.
                Assert.Equal("2|1|1|Zwei|TFTC|Anne", TestDb.Scalar(ora, "SELECT (SELECT COUNT(*) FROM G_Caches) || '|' || (SELECT COUNT(*) FROM G_Logs) || '|' || (SELECT COUNT(*) FROM G_Persons) || '|' || " +
                    "(SELECT Name FROM G_Caches WHERE ID_Caches = 2) || '|' || (SELECT Logtext FROM G_Logs) || '|' || (SELECT Name FROM G_Persons)"));

                // ein geänderter Cache (LastUpdated setzt die Datenbank) gilt als unterschiedlich
                db.Scalar("UPDATE Caches SET Name = 'Eins neu' WHERE ID_Caches = 1");
                // Cache 1 moves from same to different, going from 1 to 2. Cache 3 still counts as
                // new because the dry run did not insert it.
                Assert.Contains("0 Caches gleich, 1 neue Caches, 2 unterschiedliche Caches.", RunBackup(false, false));
            }
        }

        [Fact]
        public void EchtverarbeitungWritesAndSecondRunFindsSame()
        {
            using (TestDb db = new TestDb())
            {
                string ora = Fill(db);
                // Writing without log updates yields one cache update (cache 2), one cache insert
                // (cache 3) and one log insert (log 11).
                string prot = RunBackup(true, false);
                Assert.Contains("1 Updates in G_Caches geschrieben", prot);
                Assert.Contains("1 Inserts in G_Caches geschrieben", prot);
                Assert.Contains("1 Inserts in G_Logs geschrieben", prot);
                // The Status of cache 2 is carried over along with its name. REPLACE turns the
                // stored 2.5 into 2,5 inside the joined text.
                Assert.Equal("Zwei neu|1|Drei|GC3|3|2,5|Lange Beschreibung|unter dem Stein", TestDb.Scalar(ora, "SELECT (SELECT Name || '|' || Status FROM G_Caches WHERE ID_Caches = 2) || '|' || " +
                    "(SELECT Name || '|' || Waypoint || '|' || FK_Type || '|' || REPLACE(Difficulty, '.', ',') || '|' || LongDesc || '|' || Hints FROM G_Caches WHERE ID_Caches = 3)"));
                // Logs: nur das neue eingefügt, das vorhandene ohne "Logs updaten" nicht geändert
                Assert.Equal("TFTC|Notiz|101", TestDb.Scalar(ora, "SELECT (SELECT Logtext FROM G_Logs WHERE ID_Logs = 10) || '|' || (SELECT Logtext || '|' || FK_Finder FROM G_Logs WHERE ID_Logs = 11)"));
                // Person changes are written even though ckUpdLogs is off: the changed name
                // replaces the old one and person 101 is added.
                Assert.Equal("Anna|Bert", TestDb.Scalar(ora, "SELECT GROUP_CONCAT(Name, '|') FROM (SELECT Name FROM G_Persons ORDER BY ID_Persons)"));

                // Now everything compares equal, 3+2+2 rows. Still, with ckUpdLogs checked both
                // existing logs are rewritten, which finally copies log 10's local text.
                prot = RunBackup(true, true);
                Assert.Contains("3 Caches, 2 Logs, 2 Persons", prot);
                Assert.Contains("3 Caches gleich, 0 neue Caches, 0 unterschiedliche Caches.", prot);
                Assert.Contains("2 Einträge bereits vorhanden, 0 neue Logs", prot);
                Assert.Contains("2 gleiche, 0 unterschiedliche, 0 fehlende Datensätze", prot);
                Assert.Contains("2 Updates in G_Logs geschrieben", prot);
                Assert.Equal("TFTC neu", TestDb.Scalar(ora, "SELECT Logtext FROM G_Logs WHERE ID_Logs = 10"));
            }
        }

        [Fact]
        public void WrongOracleTnsShowsErrorText()
        {
            using (TestDb db = new TestDb())
            {
                // OraFile sets the user fields. The next line points OracleTNS at a file that was
                // never created, and the test expects opening it to fail.
                OraFile(db);
                Global.OracleTNS = Path.Combine(db.Dir, "gibtsnicht.db");
                string prot = RunBackup(true, false);
                // The protocol then holds only the error header, a blank line and the driver's
                // message.
                Assert.StartsWith("Fehler beim Zugriff auf Oracle:\r\n\r\n", prot);
                Assert.Contains("unable to open", prot);
            }
        }

        [Fact]
        public void MenuItemShowsWithTheSettingsAndOpensTheBackup()
        {
            using (TestDb db = new TestDb())
            {
                // Without the Oracle params, frmMain's constructor leaves the menu item
                // unavailable.
                using (frmMain f = new frmMain())
                    Assert.False(Get<ToolStripMenuItem>(f, "miOracleBackup").Available);
                // The params are set before the second frmMain is built, because its constructor
                // reads them.
                Params.Set("OracleTNS", Path.Combine(db.Dir, "ora.db"));
                Params.Set("OracleUsername", "cs");
                Params.Set("OraclePassword", "geheim");
                using (frmMain f = new frmMain())
                {
                    ToolStripMenuItem item = Get<ToolStripMenuItem>(f, "miOracleBackup");
                    Assert.True(item.Available);
                    // dlg.All is expected to name the form the click opens. The delegate is called
                    // with that form and does nothing with it.
                    using (Dialogs dlg = new Dialogs(delegate (Form o) { }))
                    {
                        item.PerformClick();
                        Assert.Equal("frmOraBkup", dlg.All);
                    }
                }
            }
        }
    }
}
