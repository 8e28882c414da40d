/*
 * Runs each import path end to end against a fresh TestDb: a test builds the import form, shows
 * it, calls its handler by name through the Reflect helpers, and then checks the rows with SQL and
 * the texts captured by Dialogs. Pocket Query and -wpts files go through frmReadGPX2DB, single
 * cache files through frmDownloadedGpx, the internet database through frmLoadInetDB, and the
 * archive list through a frmMain menu handler. The network tests use one of three servers:
 * StandIn, which runs a Python server script serving the test Pocket Query; a loopback port where
 * nothing listens; or a TcpListener that stops sending. Settings are written with Params.Set
 * before the form that uses them is created or clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using cs;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using static CSnet.Tests.Reflect;

namespace CSnet.Tests
{
    // Import: GPX-Dateien (Pocket Query, -wpts, einzelner Cache), Internet-Datenbank, Archivliste
    public class ImportTests
    {
        // Jeder Test wie nach einem Programmstart: frmLoadInetDB lässt DBFunc.CacheList gefüllt zurück
        public ImportTests()
        {
            // All four static lists are cleared, not only CacheList. xUnit builds a new
            // ImportTests for every Fact, so this runs before each test.
            DBFunc.CacheList = null;
            DBFunc.LogList = null;
            DBFunc.PersonList = null;
            DBFunc.WaypointList = null;
        }

        // Zeigt das Formular nicht-modal und wartet, bis sein Shown-Ereignis gelaufen ist
        static void ShowAndWait(Form f)
        {
            bool shown = false;
            // The handler is attached before Show, because Shown may be raised during or right
            // after Show and a later subscription could miss it.
            f.Shown += delegate { shown = true; };
            f.Show();
            // The WaitFor result is asserted, so a form that never reaches Shown fails the test
            // here.
            Assert.True(Dialogs.WaitFor(() => shown));
        }

        /// <summary>
        /// Copies a test data file into the database's work folder, overwriting an earlier copy,
        /// and returns the new path. Edits such as those in
        /// PocketQueryEmptyElementCdataAndShortDate therefore touch only the copy.
        /// </summary>
        static string Copy(TestDb db, string name)
        {
            string target = Path.Combine(db.WorkDir, name);
            File.Copy(TestDb.Data(name), target, true);
            return target;
        }

        // Startet den Stand-in (stubs/inetdb_server.py) mit der Pocket Query auf einem freien Port
        class StandIn : IDisposable
        {
            readonly Process p;
            public readonly string Url;

            public StandIn()
            {
                // The script path is resolved five folders up from the build output, so it depends
                // on the output layout of the test project.
                string script = Path.GetFullPath(Path.Combine(TestDb.BinDir, "../../../../../stubs/inetdb_server.py"));
                // With UseShellExecute off, python3 is looked up on the PATH. The script gets the
                // Pocket Query file to serve.
                ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + script + "\" \"" + TestDb.Data("4401001.gpx") + "\" 0");
                psi.UseShellExecute = false;
                // Standard output is redirected so that the first line the server prints can be
                // read to learn its address.
                psi.RedirectStandardOutput = true;
                p = Process.Start(psi);
                string line = p.StandardOutput.ReadLine();
                Url = line.Substring(line.IndexOf("http://")).TrimEnd('/');
            }

            public void Dispose()
            {
                // Kill throws if the process has already ended. That error is swallowed so the
                // Process object is still disposed.
                try { p.Kill(); } catch { }
                p.Dispose();
            }
        }

        /// <summary>
        /// Shared by both Pocket Query tests. The form gets a fresh copy of 4401001.gpx and is
        /// shown, and the import is started through btnStart_Click. The caller owns the form, reads
        /// tbProt and closes it.
        /// </summary>
        static void ImportPocketQuery(TestDb db, out frmReadGPX2DB f)
        {
            f = new frmReadGPX2DB();
            f.GpxFilename = Copy(db, "4401001.gpx");
            ShowAndWait(f);
            Click(f, "btnStart_Click");
        }

        /// <summary>
        /// Configures exactly one home at 52.52/13.40 with a 10 km search radius. ReadAllHomes then
        /// reloads the homes, so the radius offer after the import uses this one.
        /// </summary>
        static void SetBerlinHome()
        {
            Params.Set("NumberOfHomes", 1);
            Params.Set("HomeName0", "Zuhause");
            Params.Set("HomeLat0", 52.52);
            Params.Set("HomeLon0", 13.40);
            Params.Set("HomeRadSearch0", 10.0);
            Global.ReadAllHomes();
        }

        [Fact]
        public void PocketQueryImportWritesCachesLogsPersonsAndOffersNearCachesForWorkList()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                SetBerlinHome();
                frmReadGPX2DB f;
                ImportPocketQuery(db, out f);
                string prot = ((TextBox)Get<object>(f, "tbProt")).Text;
                f.Close();

                Assert.Contains("3 Definitionen im XML-File", prot);
                Assert.Contains("3 caches inserted, 0 caches updated.", prot);
                // group_concat over the subquery ordered by waypoint yields one status per cache
                // in waypoint order, so a single string checks all three rows.
                Assert.Equal("0|1|2", db.Scalar("SELECT group_concat(Status, '|') FROM (SELECT Status FROM Caches ORDER BY Waypoint)"));
                Assert.Equal("Am Wasserturm by Owner Eins|1|3|79|137|2001|1",
                    db.Scalar("SELECT NameAndOwner||'|'||FK_Type||'|'||FK_Size||'|'||FK_Country||'|'||FK_State||'|'||FK_Owner||'|'||FK_Source FROM Caches WHERE Waypoint='GC4A001'"));
                Assert.Equal("Über die Brücken|Unter der Bank|3.0|2.5",
                    db.Scalar("SELECT Name||'|'||Hints||'|'||Difficulty||'|'||Terrain FROM Caches WHERE Waypoint='GC4A002'"));
                Assert.Equal(4L, db.Scalar("SELECT COUNT(*) FROM Logs"));
                Assert.Equal("GC4A001|2|1001", db.Scalar("SELECT Waypoint||'|'||FK_Logtypes||'|'||FK_Finder FROM Logs WHERE ID_Logs=9001"));
                Assert.Equal("Finder Drei,Finder Eins,Finderin Zwei,Owner Eins,Owner Zwei",
                    db.Scalar("SELECT group_concat(Name) FROM (SELECT Name FROM Persons ORDER BY Name)"));
                // Radiussuche: nur die zwei Caches im Umkreis von Berlin, auf "Ja" in die Arbeitsliste
                Assert.Single(dlg.Texts);
                // The single message lists the caches near the home. The cache named "Rätsel" is
                // not in it.
                Assert.Contains("Über die Brücken by Owner Zwei (", dlg.Texts[0]);
                Assert.DoesNotContain("Rätsel", dlg.Texts[0]);
                // FK_WPListNames 1 is the list that the accepted caches are written to.
                Assert.Equal("GC4A001,GC4A002", db.Scalar("SELECT group_concat(Waypoint) FROM (SELECT Waypoint FROM WPList WHERE FK_WPListNames=1 ORDER BY Waypoint)"));
            }
        }

        [Fact]
        public void PocketQueryAgainUpdatesAndOffersNoCacheForWorkList()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                SetBerlinHome();
                frmReadGPX2DB f;
                ImportPocketQuery(db, out f);
                f.Close();
                // Renaming GC4A001 and emptying WPList and the captured texts makes the second run
                // measurable: the name must be rewritten from the file, and any new work-list
                // offer would show up as a text or a WPList row.
                db.Scalar("UPDATE Caches SET Name='alt' WHERE Waypoint='GC4A001'");
                db.Scalar("DELETE FROM WPList");
                dlg.Texts.Clear();

                ImportPocketQuery(db, out f);
                string prot = ((TextBox)Get<object>(f, "tbProt")).Text;
                f.Close();

                Assert.Contains("0 caches inserted, 3 caches updated.", prot);
                Assert.Equal("Am Wasserturm", db.Scalar("SELECT Name FROM Caches WHERE Waypoint='GC4A001'"));
                // The second run inserts nothing, and no question about near caches appears.
                Assert.Empty(dlg.Texts);
                Assert.Equal(0L, db.Scalar("SELECT COUNT(*) FROM WPList"));
            }
        }

        [Fact]
        public void PocketQueryEmptyElementCdataAndShortDate()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                frmReadGPX2DB f = new frmReadGPX2DB();
                f.GpxFilename = Copy(db, "4401001.gpx");
                // Three edits of the copy: short_description becomes an empty self-closing
                // element, the long description becomes CDATA instead of escaped HTML, and a log
                // time holds only a year.
                File.WriteAllText(f.GpxFilename, File.ReadAllText(f.GpxFilename).Replace(
                    "<groundspeak:short_description html=\"False\">Ein kleiner Cache am Turm.</groundspeak:short_description>",
                    "<groundspeak:short_description html=\"False\" />").Replace(
                    "&lt;p&gt;Der Wasserturm steht seit 1877.&lt;/p&gt;", "<![CDATA[<p>Der Wasserturm steht seit 1877.</p>]]>").Replace(
                    "<time>2009-07-11T00:00:00</time>", "<time>2009</time>"));
                ShowAndWait(f);
                Click(f, "btnStart_Click");
                f.Close();
                // The empty element gives an empty ShortDesc and the CDATA text is stored
                // unescaped. The year-only time does not stop the import, as the count of 3 below
                // shows.
                Assert.Equal("|<p>Der Wasserturm steht seit 1877.</p>|Am Zaun",
                    db.Scalar("SELECT ShortDesc||'|'||LongDesc||'|'||Hints FROM Caches WHERE Waypoint='GC4A001'"));
                Assert.Equal(3L, db.Scalar("SELECT COUNT(*) FROM Caches"));
            }
        }

        [Fact]
        public void WptsFileWritesAdditionalWaypointsOnShow()
        {
            using (TestDb db = new TestDb())
            {
                frmReadGPX2DB f = new frmReadGPX2DB();
                // Only GpxWpFilename is set, and the form is shown and closed without a click. The
                // asserts show the waypoints are already written by then.
                f.GpxWpFilename = Copy(db, "4401001-wpts.gpx");
                ShowAndWait(f);
                f.Close();

                Assert.Equal("PK4A001|GC4A001|2|Parken an der Straße|Parkplatz Am Wasserturm;S14A002|GC4A002|4|Zähle die Bögen|Station 1 Über die Brücken",
                    db.Scalar("SELECT group_concat(x, ';') FROM (SELECT Waypoint||'|'||CacheWaypoint||'|'||FK_WPType||'|'||Comment||'|'||Description AS x FROM Waypoints ORDER BY Waypoint)"));
                // The cast to double only succeeds if Lat was stored as a number, not as text.
                Assert.Equal(52.5181, (double)db.Scalar("SELECT Lat FROM Waypoints WHERE Waypoint='PK4A001'"));
            }
        }

        [Fact]
        public void SingleCacheGpxWritesCacheLogPersonsAndParkingWaypoint()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                // Abbrechen schreibt nichts, auch keine Personen
                frmDownloadedGpx f = new frmDownloadedGpx(Copy(db, "GC4A005.gpx"));
                // Cancel is clicked on a form that was only shown and filled its labels. Zero
                // Persons shows that reading the file at display time writes nothing.
                ShowAndWait(f);
                Click(f, "btnCancel_Click");
                Assert.Equal(0L, db.Scalar("SELECT COUNT(*) FROM Persons"));

                // A second form on a new copy reads the file at display time, which fills the
                // three count labels before Save is clicked.
                f = new frmDownloadedGpx(Copy(db, "GC4A005.gpx"));
                ShowAndWait(f);
                Assert.Equal("1 Cache (Tor zur Stadt)", ((Label)Get<object>(f, "lblCaches")).Text);
                Assert.Equal("1 Log", ((Label)Get<object>(f, "lblLogs")).Text);
                Assert.Equal("1 Waypoint", ((Label)Get<object>(f, "lblWP")).Text);
                Click(f, "btnSave_Click");

                Assert.Contains("Caches: 1 neu, 0 überschrieben, 0 Fehler.", dlg.All);
                Assert.Contains("1 von 1 Waypoints geschrieben.", dlg.All);
                Assert.Equal("Tor zur Stadt by Owner Drei|0|11|4|79|137|2003|1|Magnetisch",
                    db.Scalar("SELECT NameAndOwner||'|'||Status||'|'||FK_Type||'|'||FK_Size||'|'||FK_Country||'|'||FK_State||'|'||FK_Owner||'|'||FK_Source||'|'||Hints FROM Caches WHERE Waypoint='GC4A005'"));
                Assert.Equal("GC4A005|2|1004|Danke!", db.Scalar("SELECT Waypoint||'|'||FK_Logtypes||'|'||FK_Finder||'|'||Logtext FROM Logs WHERE ID_Logs=9005"));
                Assert.Equal("Finder Vier,Owner Drei", db.Scalar("SELECT group_concat(Name) FROM (SELECT Name FROM Persons ORDER BY Name)"));
                // Typ aus <sym> (Parking Area), nicht aus <type> (Waypoint|Parking Area)
                Assert.Equal("GC4A005|2|Parkhaus", db.Scalar("SELECT CacheWaypoint||'|'||FK_WPType||'|'||Comment FROM Waypoints WHERE Waypoint='PK4A005'"));

                // auf einem System mit Dezimalpunkt dieselben Koordinaten
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // This third form saves GC4A005 again, so it also covers overwriting. Under en-US
                // the stored 52.5163/13.3777 must match the values saved before.
                f = new frmDownloadedGpx(Copy(db, "GC4A005.gpx"));
                ShowAndWait(f);
                Click(f, "btnSave_Click");
                Assert.Equal("52.5163|13.3777", db.Scalar("SELECT Lat||'|'||Lon FROM Caches WHERE Waypoint='GC4A005'"));
                // unbekannte Zeit und Weglänge bleiben auch beim Überschreiben leer
                Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM Caches WHERE TimeNeeded IS NULL AND LengthOfWay IS NULL"));
            }
        }

        /// <summary>
        /// Points the form at the given base URL, marks country 79 as the only one to load, and
        /// turns off the country confirmation so no extra question appears. The shown form is
        /// returned for the caller to click and close.
        /// </summary>
        static frmLoadInetDB OpenInetDB(string url)
        {
            Params.Set("InetDatabaseURL", url);
            Params.Set("InetDatabaseLoadCountry1", 79);
            Params.Set("InetDatabaseConfirmCountries", false);
            frmLoadInetDB f = new frmLoadInetDB();
            ShowAndWait(f);
            return f;
        }

        [Fact]
        public void InetDatabaseFromStandInWritesCachesOfMarkedCountry()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            using (StandIn s = new StandIn())
            {
                // The base URL ends in "/db/". The captured text below shows that the form appends
                // the country file name germany.zip to it.
                frmLoadInetDB f = OpenInetDB(s.Url + "/db/");
                Assert.Equal("1 Land ist zum Laden vorgesehen.", ((Label)Get<object>(f, "lblCountriesToLoad")).Text);
                Click(f, "btnLoadStart_Click");
                string prot = ((TextBox)Get<object>(f, "tbProtocol")).Text;
                f.Close();

                Assert.Equal(s.Url + "/db/germany.zip", dlg.All);
                Assert.Contains("3 Caches inserted, 0 Caches upgedated", prot);
                // The downloaded zip is unpacked into the temp folder of the work directory.
                Assert.True(File.Exists(Path.Combine(db.WorkDir, "temp", "germany.txt")));
                Assert.Equal("Über die Brücken|Owner Zwei|2|5|79|2|3.0|2.5|2009-07-11",
                    db.Scalar("SELECT Name||'|'||PlacedBy||'|'||FK_Type||'|'||FK_Size||'|'||FK_Country||'|'||FK_Source||'|'||Difficulty||'|'||Terrain||'|'||substr(DateHidden,1,10) FROM Caches WHERE Waypoint='GC4A002'"));
                Assert.Equal(52.4983, (double)db.Scalar("SELECT Lat FROM Caches WHERE Waypoint='GC4A002'"));
                // Owner ohne geocaching.com-ID bekommen negative IDs
                Assert.Equal("-1|Owner Eins;-2|Owner Zwei", db.Scalar("SELECT group_concat(x, ';') FROM (SELECT ID_Persons||'|'||Name AS x FROM Persons ORDER BY Name)"));
            }
        }

        [Fact]
        public void InetDatabaseDownloadErrorIsReportedAndNothingWritten()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                // Binding to port 0 lets the system choose a free port, which is read and released
                // again. Nothing in the test listens there any more, so the download fails without
                // any network.
                System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                l.Start();
                int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
                frmLoadInetDB f = OpenInetDB("http://127.0.0.1:" + port + "/db/");
                Click(f, "btnLoadStart_Click");
                f.Close();

                // The message names the file and says it will not be processed. The Caches count
                // proves that nothing was written.
                Assert.StartsWith("Fehler beim Laden aufgetreten:", dlg.Texts[0]);
                Assert.EndsWith("Die Datei germany.zip wird nicht verarbeitet.", dlg.Texts[0]);
                Assert.Equal(0L, db.Scalar("SELECT COUNT(*) FROM Caches"));
            }
        }

        [Fact]
        public void InetDatabaseFromLocalFileKeepsKnownOwnersAndSkipsBadLines()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                // Owner Eins is stored first with id 2001, so the import has to reuse this person
                // instead of creating one with a negative id.
                db.Scalar("INSERT INTO Persons (ID_Persons, Name) VALUES (2001, 'Owner Eins')");
                string src = Path.Combine(db.Dir, "src");
                Directory.CreateDirectory(src);
                File.Copy(TestDb.Data("germany.txt"), Path.Combine(src, "germany.txt"));
                // Dateiname in anderer Schreibweise als Countries.DBFileName
                dlg.FileName = Path.Combine(db.WorkDir, "Germany.zip");
                // Packs the folder holding germany.txt into the zip whose path the file dialog is
                // answered with.
                new FastZip().CreateZip(dlg.FileName, src, false, "");
                // Port 1 is only a placeholder. btnProcessFileLocal_Click takes the zip from the
                // file dialog instead of downloading it.
                frmLoadInetDB f = OpenInetDB("http://127.0.0.1:1/db/");
                Click(f, "btnProcessFileLocal_Click");
                string prot = ((TextBox)Get<object>(f, "tbProtocol")).Text;
                f.Close();

                // The confirmation maps the mixed-case name Germany.zip to country 79.
                Assert.Equal("Datei '" + dlg.FileName + "' für Land 'Germany' (ID: 79) verarbeiten?", dlg.All);
                Assert.Contains("3 Caches inserted", prot);
                // Webcam/Wherigo/CITO werden erkannt; ein neuer Owner zweier Caches wird nur einmal angelegt
                Assert.Equal("GC5B001|Café & Kuchen|Owner Eins|2001|1|3;GC5B002|Neuer Weg|Neue Ownerin|-1|2|4;GC5B005|Stadtspiel|Neue Ownerin|-1|5|5",
                    db.Scalar("SELECT group_concat(x, ';') FROM (SELECT Waypoint||'|'||Name||'|'||PlacedBy||'|'||FK_Owner||'|'||FK_Type||'|'||FK_Size AS x FROM Caches ORDER BY Waypoint)"));
            }
        }

        [Fact]
        public void InetDatabaseWithoutMarkedCountrySaysSo()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                // OpenInetDB is not used here, so no load country is set.
                frmLoadInetDB f = new frmLoadInetDB();
                ShowAndWait(f);

                Assert.StartsWith("Es ist kein Land zum Laden markiert.", dlg.All);
                // The form reports the missing country while it is being shown and then ends up
                // closed or hidden, so both outcomes are accepted.
                Assert.True(f.IsDisposed || !f.Visible);
            }
        }

        [Fact]
        public void ArchiveListMarksArchivedAndDisabledCaches()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            using (StandIn s = new StandIn())
            {
                // Worked example: GC4A001 stays 0, GC4A002 becomes 1 and GC4A003 becomes 2.
                // GC4A009, which had status 1, falls back to 0, as the waypoint-ordered
                // group_concat below checks.
                db.Scalar("INSERT INTO Caches (Waypoint, Status) VALUES ('GC4A001', 0), ('GC4A002', 0), ('GC4A003', 0), ('GC4A009', 1)");
                Params.Set("ArchiveDbURL", s.Url + "/cslist.php");
                // frmMain is created but never shown. The menu handler is called directly, and the
                // window is disposed right after.
                frmMain main = new frmMain();
                Click(main, "mnuArchiveDB_Click");
                main.Dispose();

                Assert.Equal("0|1|2|0", db.Scalar("SELECT group_concat(Status, '|') FROM (SELECT Status FROM Caches ORDER BY Waypoint)"));
                // The downloaded list is kept in the temp folder as archived.wp.
                Assert.True(File.Exists(Path.Combine(db.WorkDir, "temp", "archived.wp")));
                Assert.Contains("Die Archiv-Datenbank enthielt 1 temporär nicht verfügbare und 1 archivierte Caches.", dlg.All);
                Assert.Contains("In der Cachedatenbank wurden 1 Caches als nicht verfügbar und 1 als archiviert markiert.", dlg.All);
            }
        }

        [Fact]
        public void ArchiveListDownloadClosedByTheWindowIsCancelled()
        {
            using (TestDb db = new TestDb())
            {
                // Server, der nach den ersten Bytes nichts mehr schickt
                TcpListener l = new TcpListener(IPAddress.Loopback, 0);
                // The accept callback runs on a pool thread once the download connects. It
                // promises 100000 bytes but sends only a few and leaves the connection open, so
                // the download cannot finish by itself.
                l.Start();
                TcpClient c = null;
                l.BeginAcceptTcpClient(delegate (IAsyncResult ar)
                {
                    c = l.EndAcceptTcpClient(ar);
                    byte[] b = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 100000\r\n\r\nA;GC1");
                    c.GetStream().Write(b, 0, b.Length);
                }, null);
                // The port is read from the running listener, so the URL reaches exactly this
                // server.
                Params.Set("ArchiveDbURL", "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/cslist.php");
                frmMain main = new frmMain();
                // The dialog handler waits until the progress window shows a byte count, which
                // means data has arrived, and then closes the window as a user would. The handler
                // must report that as a cancel.
                using (Dialogs dlg = new Dialogs(delegate (Form f)
                {
                    Dialogs.WaitFor(() => Get<Label>(f, "lblBytes").Text != "");
                    f.Close();
                }))
                {
                    Click(main, "mnuArchiveDB_Click");
                    Assert.Contains("Abbruch des Ladevorgangs durch Benutzer", dlg.All);
                }
                // Cleanup order: the main window first, then the listener, then the accepted
                // client. c stays null if no connection was ever accepted.
                main.Dispose();
                l.Stop();
                if (c != null)
                    c.Close();
            }
        }
    }
}
