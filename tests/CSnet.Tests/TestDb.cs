using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using cs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CSnet.Tests
{
    // Eine frische cache.db aus dem ausgelieferten Schema in einem eigenen Temp-Verzeichnis;
    // Global.DBCONN zeigt darauf, das Arbeitsverzeichnis liegt darin. Ausgabeverzeichnis ist die Vorgabe
    // des Programms, "out" im Programmordner (.ci/run startet die Tests von dort); es wird geleert.
    public class TestDb : IDisposable
    {
        /// <summary>
        /// cache.sql, oracle.sql and the data folder are expected next to the test assembly.
        /// </summary>
        public static readonly string BinDir = Path.GetDirectoryName(typeof(TestDb).Assembly.Location);
        public readonly string Dir;
        public readonly string WorkDir;
        public readonly string OutDir;

        public TestDb()
        {
            // The German culture makes numbers in the program's texts use a decimal comma, e.g.
            // "111,195 km" or "00,839'", as the assertions expect.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            // A new GUID directory per instance. Tests still must not run in parallel, because
            // Global and Params are static.
            Dir = Path.Combine(Path.GetTempPath(), "csnet-test-" + Guid.NewGuid().ToString("N"));
            WorkDir = Path.Combine(Dir, "work");
            Directory.CreateDirectory(WorkDir);
            string dbFile = Path.Combine(Dir, "cache.db");
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbFile))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(BinDir, "cache.sql")), conn))
                    cmd.ExecuteNonQuery();
            }
            // Global.DBPATH auf das Temp-Verzeichnis setzen, dann öffnet das Programm selbst
            Global.CloseDB();
            // The program has no setter for the path. CloseDB runs first so the previous test's
            // connection is not kept.
            typeof(Global).GetField("_DBPATH", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Dir);
            Assert.True(Global.OpenDB(), Global.DBERROR);
            Params.Set("WorkingDir", WorkDir);
            OutDir = Global.GetOutputDir();
            // The output folder lies in the program folder and is shared by all tests, so it is
            // emptied here and not removed in Dispose.
            foreach (string f in Directory.GetFiles(OutDir))
                File.Delete(f);
            foreach (string d in Directory.GetDirectories(OutDir))
                Directory.Delete(d, true);
            Params.Set("ShowInfoDialogs", false);
            Global.SHOW_DIALOGS = false;
        }

        // Gesperrte Datei oder gesperrtes Verzeichnis (chattr +i): auch root kann sie nicht ändern oder löschen
        public static void Lock(string path, bool locked)
        {
            // Needs chattr and waits until it has finished. This only works on a file system that
            // supports the immutable flag.
            System.Diagnostics.Process.Start("chattr", (locked ? "+i \"" : "-i \"") + path + "\"").WaitForExit();
        }

        public static string Data(string name)
        {
            return Path.Combine(BinDir, "data", name);
        }

        public object Scalar(string sql)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, Global.DBCONN))
                return cmd.ExecuteScalar();
        }

        // Ein Wert aus einer anderen SQLite-Datei (Mobile-DB, Oracle-Stand-in, Programmkopie)
        public static object Scalar(string file, string sql)
        {
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + file))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, c))
                    return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Pooled connections keep the file open. Clearing the pools lets the directory be
            // deleted; a failed delete is ignored.
            Global.CloseDB();
            Global.DBCONN = null;
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(Dir, true); } catch { }
        }
    }
}
