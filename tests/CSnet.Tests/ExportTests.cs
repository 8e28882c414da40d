/*
 * Drives the options, database cleanup, export, index, map and mobile-database forms against a
 * seeded test database, then checks the settings, database rows, output files and message texts
 * they produce. Each test opens a TestDb and usually a Dialogs, whose timer answers the modal
 * windows the forms open and records message-box texts. Seed fills the shared data first. Forms
 * are operated through their control and handler names rather than by user input. Results are read
 * back from Params, the test database, generated files or the mobile databases under the work
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using cs;
using Xunit;
using static CSnet.Tests.Reflect;

namespace CSnet.Tests
{
    // Grundeinstellungen, Datenbank bereinigen, Export, Indexdatei, Google-Maps-Seiten, Mobile-DB
    public class ExportTests
    {
        // Zwei Caches nahe HOME (N50 E10), einer weit weg; Logs, Liste, Notiz, Zusatzwegpunkt
        static void Seed(TestDb db)
        {
            // Person IDs 7 and 8 are the FK_Owner and FK_Finder values used below; the export
            // expects finder 8 to appear as Anna.
            db.Scalar("INSERT INTO Persons (ID_Persons, Name) VALUES (7, 'Jörg'), (8, 'Anna')");
            // GC1AAA and GC1BBB lie about 1.3 and 2.7 km from HOME at N50 E10, inside both the 20
            // km home zone and the 10 km mobile radius. GC9FAR at N53.5 E13.5 is several hundred
            // km away. Only GC1BBB has Status 1.
            db.Scalar("INSERT INTO Caches (Waypoint, Lat, Lon, LatKorr, LonKorr, Name, NameAndOwner, PlacedBy, DateHidden, FK_Owner, FK_Type, FK_Size, FK_Country, Difficulty, Terrain, ShortDesc, LongDesc, Hints, Status) VALUES " +
                "('GC1AAA', 50.01, 10.01, 50.01, 10.01, 'Alte Mühle', 'Alte Mühle (5€) by Jörg', 'Jörg', '2010-05-01', 7, 1, 2, 0, 1.5, 2, 'kurz', 'lang & breit', 'unter Stein', 0)," +
                "('GC1BBB', 50.02, 10.02, 50.02, 10.02, 'Bach', 'Bach by Anna', 'Anna', '2011-06-02', 8, 2, 3, 0, 3, 4, 'k2', 'l2', 'h2', 1)," +
                "('GC9FAR', 53.5, 13.5, 53.5, 13.5, 'Fern', 'Fern by Anna', 'Anna', '2012-07-03', 8, 1, 2, 0, 2, 2, 'k3', 'l3', 'h3', 0)");
            // GC1AAA gets two logs and GC9FAR three, one of them of type 11. The cleanup tests
            // count which of these survive, and the export keeps only the newest three per cache.
            db.Scalar("INSERT INTO Logs (ID_Logs, Logdate, FK_Logtypes, FK_Finder, Logtext, Waypoint) VALUES " +
                "(1, '2012-01-01', 2, 8, 'Gefunden, danke', 'GC1AAA'), (2, '2012-02-01', 3, 7, 'Wartung', 'GC1AAA')," +
                "(3, '2012-03-01', 11, 7, 'Publiziert', 'GC9FAR'), (4, '2012-04-01', 2, 8, 'TFTC', 'GC9FAR'), (5, '2012-05-01', 4, 8, 'Komme', 'GC9FAR')");
            // List 1 is offered at index 0 as the Arbeitsliste and holds GC1AAA and GC9FAR.
            db.Scalar("INSERT INTO WPList (Waypoint, FK_WPListNames) VALUES ('GC1AAA', 1), ('GC9FAR', 1)");
            // List 2 holds only GC1BBB; the mobile tests treat it as the Funde list, so GC1BBB is
            // the one own find.
            db.Scalar("INSERT INTO WPList (Waypoint, FK_WPListNames, Timestamp) VALUES ('GC1BBB', 2, '2013-01-05')");
            // The single note for GC1AAA. A second note for the same waypoint makes the PersInfo
            // write fail in MobileDB_LesefehlerWerdenGemeldet.
            db.Scalar("INSERT INTO PersonalNotes (Waypoint, Note) VALUES ('GC1AAA', 'Notiz zur Mühle')");
            // Additional waypoint attached to GC1AAA, expected later as its row in AddWaypoints.
            db.Scalar("INSERT INTO Waypoints (Waypoint, Lat, Lon, CacheWaypoint, Comment, Description, FK_WPType) VALUES ('PK1AAA', 50.011, 10.011, 'GC1AAA', 'hier parken', 'Parkplatz', 5)");
            // One home, HOME at N50 E10 with a 20 km radius; frmDBReorg lists it as 'HOME: 20,0
            // km'.
            Params.Set("NumberOfHomes", 1);
            Params.Set("HomeName0", "HOME");
            Params.Set("HomeLat0", 50.0);
            Params.Set("HomeLon0", 10.0);
            Params.Set("HomeRadSearch0", 20.0);
            // Loads Global.ALL_HOMES from the parameters just set, so the forms start with exactly
            // the one home HOME.
            Global.ReadAllHomes();
        }

        /// <summary>
        /// Changes one field on each options page and adds, renames, relocates and deletes homes.
        /// It then checks that saving writes each value to Params and that the homes are reread on
        /// close.
        /// </summary>
        [Fact]
        public void Grundeinstellungen_SpeichernJeSeite_UndStandorte()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                Seed(db);
                frmOptions frm = new frmOptions();
                // Show raises Load; DoEvents then processes pending messages before any field is
                // changed.
                frm.Show();
                Application.DoEvents();

                // jede Seite: ein Feld ändern
                Get<TextBox>(frm, "tbAccountname").Text = "Cacher";
                // An output directory different from the test's own, so the saved value can be
                // told apart.
                Get<TextBox>(frm, "tbOutputDir").Text = db.OutDir + "2";
                // This text field is saved as the MaxRadSearch parameter asserted below.
                Get<TextBox>(frm, "tbMaxShowAfterRadSearch").Text = "33";
                Get<CheckBox>(frm, "cbUseProxy").Checked = true;
                Get<TextBox>(frm, "tbProxyServer").Text = "127.0.0.1";
                // Selects the user-defined browser, saved as UseBrowser 2.
                Get<RadioButton>(frm, "rbBrowser2").Checked = true;
                Get<TextBox>(frm, "tbBrowser").Text = "/bin/true";
                Get<TextBox>(frm, "tbDBURL").Text = "http://127.0.0.1:8000/";

                // Standorte: zwei neue, einen umbenennen und Koordinaten geben, einen löschen
                Click(frm, "btnNewHome_Click");
                Click(frm, "btnNewHome_Click");
                Get<TextBox>(frm, "tbStandortName").Text = "Büro";
                // The rename takes effect when the name field is left, so the Leave handler is run
                // explicitly.
                Click(frm, "tbStandortName_Leave");
                Get<ComboBox>(frm, "cbRadSearch").SelectedIndex = 5; // 10 km
                // The coordinate editor opened next is filled with this text. Thirty minutes are
                // 0.5 degree and fifteen minutes 0.25 degree, giving the 51.5 and 7.25 asserted
                // after saving.
                dlg.Coords = "N51 30.000 E007 15.000";
                Click(frm, "btnChangeCoords_Click");
                // HOME plus the two new homes.
                Assert.Equal(3, Global.ALL_HOMES.Count);

                // The Standorte node has one child per home, in list order.
                TreeNode sto = Get<TreeView>(frm, "tvKat").Nodes.Cast<TreeNode>().First(n => n.Text == "Standorte");
                Assert.Equal("Büro", sto.Nodes[2].Text);
                // Clicking the middle node selects the first new home, still unnamed, as the one
                // to delete.
                Call(frm, "tvKat_NodeMouseClick", frm, new TreeNodeMouseClickEventArgs(sto.Nodes[1], MouseButtons.Left, 1, 0, 0));
                // Set explicitly so the deletion question is answered Yes.
                dlg.Answer = DialogResult.Yes;
                Click(frm, "btnEraseSto_Click");
                // The coordinate editor is not a message box, so the deletion question is the only
                // text recorded.
                Assert.Single(dlg.Texts); // nur die Rückfrage
                // Saving writes the settings that the asserts below read back through Params.
                Click(frm, "btnSave_Click");
                frm.Close();

                Assert.Equal("Cacher", Params.GetString("AccountName", ""));
                Assert.Equal(db.OutDir + "2", Params.GetString("OutputDir", ""));
                Assert.Equal(33, Params.GetInt("MaxRadSearch", 0));
                Assert.True(Params.GetBool("UseProxyServer", false));
                Assert.Equal("127.0.0.1", Params.GetString("ProxyServerAddress", ""));
                Assert.Equal(2, Params.GetInt("UseBrowser", 1));
                Assert.Equal("/bin/true", Params.GetString("UserDefinedBrowser", ""));
                Assert.Equal("http://127.0.0.1:8000/", Params.GetString("InetDatabaseURL", ""));

                // beim Schließen neu gelesen: HOME und Büro mit ihren Koordinaten
                Assert.Equal(new[] { "HOME", "Büro" }, Global.ALL_HOMES.Select(h => h.Name).ToArray());
                // The deleted home is gone, so Büro moved from index 2 to index 1.
                Assert.Equal(51.5, Global.ALL_HOMES[1].Lat, 5);
                Assert.Equal(7.25, Global.ALL_HOMES[1].Lon, 5);
                // The radius chosen with SelectedIndex 5 comes back as 10.0.
                Assert.Equal(10.0, Global.ALL_HOMES[1].RadSearchDist, 5);
            }
        }

        /// <summary>
        /// HOME at index 0 is refused as the default home. The result is one message, and the home
        /// list still has only HOME.
        /// </summary>
        [Fact]
        public void DefaultStandortHomeKannNichtGeloeschtWerden()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                Seed(db);
                frmOptions frm = new frmOptions();
                frm.Show();
                Application.DoEvents();
                // CoordIndexToChange is private; setting it to 0 targets HOME as if it had been
                // selected in the tree.
                typeof(frmOptions).GetField("CoordIndexToChange", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(frm, 0);
                Click(frm, "btnEraseSto_Click");
                frm.Close();
                Assert.Equal("Der Standort HOME ist der Default-Standort und kann nicht gelöscht werden.", dlg.Texts.Single());
                Assert.Single(Global.ALL_HOMES);
            }
        }

        /// <summary>
        /// With the home zone HOME 20 km, only GC9FAR lies outside. Its description is removed and,
        /// with rbDelLog2, its logs except type 11, while GC1AAA stays untouched.
        /// </summary>
        [Fact]
        public void DatenbankBereinigen_NurAusserhalbDerHomeZones()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                Seed(db);
                frmDBReorg frm = new frmDBReorg();
                // Runs the Shown handler directly, without showing the form; this fills the home
                // zone list.
                Call(frm, "frmDBReorg_Shown", frm, EventArgs.Empty);
                // The expected text uses a comma as decimal separator.
                Assert.Equal("HOME: 20,0 km", Get<ListBox>(frm, "lbHomeZones").Items[0]);
                Get<CheckBox>(frm, "ckRemoveDescr").Checked = true;
                Get<RadioButton>(frm, "rbDelLog2").Checked = true; // alle außer "Published"
                Click(frm, "btnStart_Click");

                // The whole report arrives as one message box.
                string report = dlg.Texts.Single();
                Assert.Contains("Die Datenbank enthält 3 Caches.", report);
                Assert.Contains("Von 1 Caches wurden die Beschreibungen gelöscht.", report);
                // GC9FAR had logs of types 11, 2 and 4; the two not of type 11 are deleted.
                Assert.Contains("2 Logs wurden gelöscht.", report);
                Assert.Equal(DBNull.Value, db.Scalar("SELECT LongDesc FROM Caches WHERE Waypoint='GC9FAR'"));
                Assert.Equal("lang & breit", db.Scalar("SELECT LongDesc FROM Caches WHERE Waypoint='GC1AAA'"));
                Assert.Equal("11", db.Scalar("SELECT group_concat(FK_Logtypes) FROM Logs WHERE Waypoint='GC9FAR'").ToString());
                // GC1AAA is inside the zone, so both its logs remain.
                Assert.Equal(2L, db.Scalar("SELECT COUNT(*) FROM Logs WHERE Waypoint='GC1AAA'"));
            }
        }

        /// <summary>
        /// Adds a type-15 log to GC9FAR, giving types 11, 2, 4 and 15, and checks which remain for
        /// each log option.
        /// </summary>
        [Theory]
        [InlineData("rbDelLog1", "11,15")]    // nur Found/Attended, Note/Will attend, DNF
        [InlineData("rbDelLog3", "")]         // alle
        public void DatenbankBereinigen_Logtypen(string option, string rest)
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                Seed(db);
                db.Scalar("INSERT INTO Logs (ID_Logs, Logdate, FK_Logtypes, FK_Finder, Logtext, Waypoint) VALUES (6, '2012-06-01', 15, 8, 'Foto', 'GC9FAR')");
                frmDBReorg frm = new frmDBReorg();
                Call(frm, "frmDBReorg_Shown", frm, EventArgs.Empty);
                Get<RadioButton>(frm, option).Checked = true;
                Click(frm, "btnStart_Click");
                // Sorting first fixes the group_concat order; for rbDelLog1 the result is '11,15',
                // so types 2 and 4 were removed.
                object left = db.Scalar("SELECT group_concat(FK_Logtypes) FROM (SELECT FK_Logtypes FROM Logs WHERE Waypoint='GC9FAR' ORDER BY 1)");
                // When no logs remain, group_concat yields NULL, read as DBNull and compared as an
                // empty string.
                Assert.Equal(rest, left == DBNull.Value ? "" : left.ToString());
                // The report says descriptions were not removed, since this test never checks
                // ckRemoveDescr.
                Assert.Contains("Beschreibungen wurden nicht gelöscht", dlg.Texts.Single());
            }
        }

        /// <summary>
        /// Exports the Arbeitsliste with logs through the GPX template and checks XML escaping,
        /// coordinates, bounds and the log limit.
        /// </summary>
        [Fact]
        public void Export_ListeMitLogsUeberGpxVorlage()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                Seed(db);
                // Copies the GPX template into the work directory; the template combo box then
                // shows it by its title.
                File.Copy(Path.Combine(TestDb.BinDir, "gpx.xtp"), Path.Combine(db.WorkDir, "gpx.xtp"));
                // A log with characters that need escaping, newer than the three other GC9FAR
                // logs.
                db.Scalar("INSERT INTO Logs (ID_Logs, Logdate, FK_Logtypes, FK_Finder, Logtext, Waypoint) VALUES (6, '2012-06-01', 3, 8, 'Notiz <3 & Gruß', 'GC9FAR')");
                // A name containing & and < to check that the output stays well-formed XML.
                db.Scalar("UPDATE Caches SET Name='Mühle & Söhne <Teil 1>' WHERE Waypoint='GC1AAA'");
                Params.Set("ExportLogs", true); // höchstens 3 je Cache, die neuesten
                frmExport frm = new frmExport(new List<string>());
                Assert.Equal("GPX-Datei (Groundspeak)", Get<ComboBox>(frm, "cbTemplate").Text);
                Get<ComboBox>(frm, "cbWPLists").SelectedIndex = 0; // Arbeitsliste
                string file = Path.Combine(db.Dir, "export.gpx");
                // Dialogs types this path into the save dialog the export opens.
                dlg.FileName = file;
                frm.Show();
                Click(frm, "btnStart_Click");

                string gpx = File.ReadAllText(file, Encoding.UTF8);
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // LoadXml throws on malformed XML, so parsing the file is itself a check of the
                // escaping.
                doc.LoadXml(gpx);
                Assert.Equal(2, doc.GetElementsByTagName("wpt").Count);
                Assert.Contains("<name>GC1AAA</name>", gpx);
                // InnerText returns the unescaped name, which must equal the stored one.
                Assert.Equal("Mühle & Söhne <Teil 1>", doc.GetElementsByTagName("groundspeak:name")[0].InnerText);
                // Index 1 is the second exported cache, GC9FAR.
                Assert.Contains("Notiz <3 & Gruß", doc.GetElementsByTagName("groundspeak:logs")[1].InnerText);
                Assert.Contains("lang &amp; breit", gpx);
                // Coordinates are written with five decimals.
                Assert.Contains("<wpt lat=\"53.50000\" lon=\"13.50000\">", gpx);
                // minlat is the smaller latitude of the two exported caches, GC1AAA's 50.01.
                Assert.Contains("minlat=\"50.01000\"", gpx);
                // GC1AAA's two logs plus GC9FAR's newest three of four (logs 6, 5 and 4) make
                // five; the oldest, 'Publiziert', is cut off.
                Assert.Equal(5, doc.GetElementsByTagName("groundspeak:log").Count);
                Assert.DoesNotContain("Publiziert", gpx);
                // Finder 8 resolves to Anna through Persons and is written in CDATA.
                Assert.Contains("<groundspeak:finder id=\"8\"><![CDATA[Anna]]></groundspeak:finder>", gpx);
                // A successful export shows no message box.
                Assert.Empty(dlg.Texts);
            }
        }

        /// <summary>
        /// Checks the message for an empty list, the error for an output file that cannot be
        /// opened, and the message when no lists exist at all.
        /// </summary>
        [Fact]
        public void Export_LeereListeUndNichtZuOeffnendeDateiMeldenSich()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                Seed(db);
                File.Copy(Path.Combine(TestDb.BinDir, "gpx.xtp"), Path.Combine(db.WorkDir, "gpx.xtp"));
                frmExport frm = new frmExport(new List<string>());
                // After Seed, WPList has no rows for the list at index 2.
                Get<ComboBox>(frm, "cbWPLists").SelectedIndex = 2; // Ignoreliste, leer
                Click(frm, "btnStart_Click");
                Assert.Equal("Die gewählte Liste enthält keine Caches.", dlg.Texts.Single());
                // Ausgabedatei nicht zu öffnen: kein Erfolg gemeldet, nichts gestartet, das Fenster bleibt offen
                Global.SHOW_DIALOGS = true;
                frm = new frmExport(new List<string>());
                Get<ComboBox>(frm, "cbWPLists").SelectedIndex = 0;
                Get<CheckBox>(frm, "ckExecute").Checked = true;
                string dir = Path.Combine(db.Dir, "keinVerzeichnis");
                File.WriteAllText(dir, "");   // eine Datei, wo das Verzeichnis stehen müsste
                // A path below a plain file has a directory that cannot exist, so opening it for
                // writing fails.
                dlg.FileName = Path.Combine(dir, "export.gpx");
                frm.Show();
                Click(frm, "btnStart_Click");
                // The empty-list message and the open error.
                Assert.Equal(2, dlg.Texts.Count);
                Assert.StartsWith("Fehler beim Öffnen der Datei '" + dlg.FileName + "'", dlg.Texts[1]);
                // The form stays open after the failed export.
                Assert.True(frm.Visible);
                frm.Close();
                // ganz ohne Waypoint-Listen
                db.Scalar("DELETE FROM WPList; DELETE FROM WPListNames");
                Click(new frmExport(new List<string>()), "btnStart_Click");
                Assert.Equal("Die gewählte Liste enthält keine Caches.", dlg.Texts[2]);
            }
        }

        /// <summary>
        /// Exports the passed list {GC1BBB} with rbExportDir and logs off, then switches back to
        /// rbExportList and checks that the combo box list is exported instead.
        /// </summary>
        [Fact]
        public void Export_AusgabeverzeichnisOhneLogs()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                Seed(db);
                File.Copy(Path.Combine(TestDb.BinDir, "gpx.xtp"), Path.Combine(db.WorkDir, "gpx.xtp"));
                frmExport frm = new frmExport(new List<string> { "GC1BBB" });
                Get<RadioButton>(frm, "rbExportDir").Checked = true;
                Get<CheckBox>(frm, "ckExpLogs").Checked = false;
                string file = Path.Combine(db.Dir, "dir.gpx");
                dlg.FileName = file;
                frm.Show();
                Click(frm, "btnStart_Click");
                string gpx = File.ReadAllText(file, Encoding.UTF8);
                Assert.Contains("<name>GC1BBB</name>", gpx);
                // GC1BBB has Status 1 in Seed and is exported as neither available nor archived.
                Assert.Contains("available=\"False\" archived=\"False\"", gpx);
                // The trailing space matches only a log element, not groundspeak:logs.
                Assert.DoesNotContain("groundspeak:log ", gpx);
                Assert.DoesNotContain("GC1AAA", gpx);

                // zurück zur Liste: exportiert wieder deren Caches
                frm = new frmExport(new List<string> { "GC1BBB" });
                Get<RadioButton>(frm, "rbExportDir").Checked = true;
                // Checking rbExportList after rbExportDir tests switching back.
                Get<RadioButton>(frm, "rbExportList").Checked = true;
                // A new file name, so the earlier export is not read again.
                dlg.FileName = file = Path.Combine(db.Dir, "liste.gpx");
                frm.Show();
                Click(frm, "btnStart_Click");
                gpx = File.ReadAllText(file, Encoding.UTF8);
                // The selected list holds GC1AAA but not GC1BBB.
                Assert.Contains("<name>GC1AAA</name>", gpx);
                Assert.DoesNotContain("GC1BBB", gpx);
            }
        }

        /// <summary>
        /// Writes three converted description files, one of them for a waypoint missing from the
        /// database, and checks both index pages.
        /// </summary>
        [Fact]
        public void Indexdatei_NachWaypointUndName()
        {
            using (TestDb db = new TestDb())
            {
                Seed(db);
                File.WriteAllText(Path.Combine(db.OutDir, "GC1BBB_converted.html"), "x");
                File.WriteAllText(Path.Combine(db.OutDir, "GC1AAA_converted.html"), "x");
                File.WriteAllText(Path.Combine(db.OutDir, "GC0NIX_converted.html"), "x"); // nicht in der DB
                frmIndex frm = new frmIndex(db.OutDir);
                Click(frm, "btnStart_Click");
                string w = File.ReadAllText(Path.Combine(db.OutDir, "index_w.html"));
                string n = File.ReadAllText(Path.Combine(db.OutDir, "index_n.html"));
                // The links point into a caches subfolder relative to the index file.
                Assert.Contains("<a href=\"./caches/GC1AAA_converted.html\">GC1AAA</a>", w);
                // Only the two files with database entries are counted.
                Assert.Contains("Folgende 2 konvertierte", w);
                Assert.DoesNotContain("GC0NIX", w);
                // index_w is ordered by waypoint.
                Assert.True(w.IndexOf("GC1AAA") < w.IndexOf("GC1BBB"));
                // index_n is ordered by name, 'Alte Mühle' before 'Bach'.
                Assert.True(n.IndexOf("Alte M") < n.IndexOf("Bach"));
            }
        }

        /// <summary>
        /// Writes caches.xml and gmshow.html for GC1AAA and GC9FAR, then checks the marker data and
        /// the map center.
        /// </summary>
        [Fact]
        public void GoogleMaps_MarkierteCaches()
        {
            using (TestDb db = new TestDb())
            {
                Seed(db);
                // The user-defined browser /bin/true exits at once when the page is opened.
                Params.Set("UseBrowser", 2);
                Params.Set("UserDefinedBrowser", "/bin/true");
                File.Copy(Path.Combine(TestDb.BinDir, "gmtemplate.html"), Path.Combine(db.WorkDir, "gmtemplate.html"));
                List<CacheRec> list = new List<CacheRec> { new CacheRec("GC1AAA", false), new CacheRec("GC9FAR", false) };
                frmGoogleMaps frm = new frmGoogleMaps(list);
                Click(frm, "btnOK_Click");
                string xml = File.ReadAllText(Path.Combine(db.WorkDir, "caches.xml"), Encoding.UTF8);
                // The marker text comes from NameAndOwner, including the € sign.
                Assert.Contains("(5€) by J", xml);
                Assert.Contains("lat=\"53.50000\" lng=\"13.50000\"", xml);
                string html = File.ReadAllText(Path.Combine(db.WorkDir, "gmshow.html"), Encoding.UTF8);
                Assert.Contains("2 Caches", html);
                // The center is the midpoint of the two caches: (50.01 + 53.5) / 2 = 51.755 and
                // (10.01 + 13.5) / 2 = 11.755, with six decimals.
                Assert.Contains("51.755000, 11.755000", html);
                // The page loads its marker data from caches.xml.
                Assert.Contains("src=\"caches.xml\"", html);
            }
        }

        /// <summary>
        /// Builds a map page from a GPX file with two waypoints, then checks that a waypoint
        /// without coordinates produces a message.
        /// </summary>
        [Fact]
        public void GoogleMaps_GpxDatei()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                Params.Set("UseBrowser", 2);
                Params.Set("UserDefinedBrowser", "/bin/true");
                File.Copy(Path.Combine(TestDb.BinDir, "gmgpxtemplate.html"), Path.Combine(db.WorkDir, "gmgpxtemplate.html"));
                string gpx = Path.Combine(db.Dir, "wp.gpx");
                // WP1 has double quotes in cmt. WP2 has an empty cmt, a CDATA desc and a symbol
                // name not in the known set.
                File.WriteAllText(gpx, "<?xml version=\"1.0\" encoding=\"utf-8\"?><gpx>" +
                    "<wpt lat=\"50.5\" lon=\"8.25\"><name>WP1</name><cmt>Brücke \"alt\"</cmt><desc>Schöner Blick</desc><sym>Parking Area</sym></wpt>" +
                    "<wpt lat=\"50.6\" lon=\"8.35\"><name>WP2</name><cmt/><desc><![CDATA[d]]></desc><sym>Unbekannt</sym></wpt></gpx>", Encoding.UTF8);
                // No cache list is given; the input is the GPX file set next.
                frmGoogleMaps frm = new frmGoogleMaps(null);
                frm.GpxFileName = gpx;
                Click(frm, "btnOK_Click");
                string html = File.ReadAllText(Path.Combine(db.WorkDir, "gmgpxshow.html"), Encoding.UTF8);
                Assert.Contains("2 Wegpunkte", html);
                Assert.Contains("new MapObject(50.50000, 8.25000, \"WP1\", \"Schöner Blick\", \"WP1\", \"Brücke \\u0027alt\\u0027\", 78);", html);
                // The empty cmt becomes an empty string, the CDATA desc is read as plain text, and
                // the unrecognised symbol gives 40.
                Assert.Contains("new MapObject(50.60000, 8.35000, \"WP2\", \"d\", \"WP2\", \"\", 40);", html);
                // The center is (50.5 + 50.6) / 2 = 50.55 and (8.25 + 8.35) / 2 = 8.3, written
                // with six decimals.
                Assert.Contains("50.550000, 8.300000", html);
                // Wegpunkt ohne Koordinaten: Meldung statt Absturz
                File.WriteAllText(gpx, "<gpx><wpt><name>WP3</name></wpt></gpx>");
                // The same form is run again on the rewritten file.
                Click(frm, "btnOK_Click");
                // dlg.All joins all recorded texts; the error text comes first.
                Assert.StartsWith("Fehler beim Lesen der Datei " + gpx, dlg.All);
            }
        }

        // Mobile-DB: Formular wie das Menü es öffnet; die Vorlagen mobile.db/descr.db des Programms im Arbeitsverzeichnis
        static frmMobileDB NewMobileForm(TestDb db)
        {
            // The copies overwrite earlier ones, since tests call this more than once per
            // database.
            foreach (string f in new string[] { "mobile.db", "descr.db" })
                File.Copy(Path.Combine(FileFunctions.GetExeDir(), f), Path.Combine(db.WorkDir, f), true);
            frmMobileDB frm = new frmMobileDB();
            // Runs the Shown handler without showing the form.
            Call(frm, "frmMobileDB_Shown", frm, EventArgs.Empty);
            return frm;
        }

        static object MobileScalar(TestDb db, string file, string sql)
        {
            // Mobile databases are read from the mobile subfolder of the work directory, not from
            // the templates copied by NewMobileForm.
            return TestDb.Scalar(Path.Combine(db.WorkDir, "mobile", file), sql);
        }

        /// <summary>
        /// A 10 km radius around HOME selects GC1AAA and GC1BBB into a new mobile database, with
        /// copied and generated descriptions, one log each and recommendations.
        /// </summary>
        [Fact]
        public void MobileDB_RadiusNeuMitBeschreibungenUndEmpfehlungen()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                Seed(db);
                // vorhandene konvertierte Beschreibung von GC1AAA im Ausgabeverzeichnis
                File.WriteAllText(Path.Combine(db.OutDir, "GC1AAA_converted.html"), "konvertiert");
                // An image with the GC1AAA prefix, counted as the second copied file.
                File.WriteAllText(Path.Combine(db.OutDir, "GC1AAA_1.jpg"), "bild");
                string rec = Path.Combine(db.Dir, "empfehlungen.txt");
                // GC1AAA has the value 3, GC1BBB has no value, and GC9FAR is outside the radius,
                // so it is reported as not found.
                File.WriteAllText(rec, "GC1AAA; 3\r\nGC1BBB\r\nGC9FAR\r\n");

                frmMobileDB frm = NewMobileForm(db);
                Get<RadioButton>(frm, "rbKopf0").Checked = true;
                // 10 km includes GC1AAA and GC1BBB (about 1.3 and 2.7 km) but not GC9FAR.
                Get<TextBox>(frm, "tbDistance").Text = "10";
                Get<RadioButton>(frm, "rbZiel0").Checked = true;
                Get<CheckBox>(frm, "ckCopyExistingDescr").Checked = true;
                Get<CheckBox>(frm, "ckCreateMissingFromGPX").Checked = true;
                Get<TextBox>(frm, "tbTemplate").Text = Path.Combine(TestDb.BinDir, "template.html");
                // One log per cache: for GC1AAA only the 2012-02-01 log 'Wartung', not the older
                // 'Gefunden'.
                Get<TextBox>(frm, "tbAnzLogs").Text = "1";
                Get<CheckBox>(frm, "ckRecommend").Checked = true;
                Get<TextBox>(frm, "tbRecommendationFile").Text = rec;
                Click(frm, "btnStart_Click");

                // The whole protocol is one message box.
                string prot = dlg.Texts.Single();
                Assert.Contains("2 Caches selektiert", prot);
                Assert.Contains("2 Caches in MobileDB geschrieben", prot);
                // GC1BBB in list 2 counts as the one own find.
                Assert.Contains("1 eigene Funde und 0 ignorierte Caches selektiert", prot);
                Assert.Contains("1 Waypoints in MobileDB geschrieben", prot);
                Assert.Contains("1 persönliche Notizen in MobileDB geschrieben", prot);
                Assert.Contains("1 konvertierte Beschreibungen (2 Dateien) kopiert", prot);
                Assert.Contains("1 Beschreibungen aus der Datenbank erzeugt", prot);
                Assert.Contains("2 Empfehlungen eingetragen, 1 Waypoints nicht gefunden", prot);

                Assert.Equal("GC1AAA,GC1BBB", MobileScalar(db, "mobile.db", "SELECT group_concat(Waypoint) FROM (SELECT Waypoint FROM Caches ORDER BY 1)"));
                // IsFound comes from GC1BBB's entry in list 2.
                Assert.Equal(1L, MobileScalar(db, "mobile.db", "SELECT IsFound FROM Caches WHERE Waypoint='GC1BBB'"));
                Assert.Equal(3L, MobileScalar(db, "mobile.db", "SELECT Recommended FROM Caches WHERE Waypoint='GC1AAA'"));
                Assert.Equal("Notiz zur Mühle", MobileScalar(db, "mobile.db", "SELECT Info FROM PersInfo WHERE Waypoint='GC1AAA'"));
                Assert.Equal("PK1AAA", MobileScalar(db, "mobile.db", "SELECT Name FROM AddWaypoints WHERE WP_Cache='GC1AAA'"));
                string logs = (string)MobileScalar(db, "descr.db", "SELECT Logs FROM Descriptions WHERE Waypoint='GC1AAA'");
                Assert.Contains("Wartung", logs);            // nur der neueste Log
                Assert.DoesNotContain("Gefunden", logs);
                string caches = Path.Combine(db.WorkDir, "mobile", "caches");
                Assert.Equal("bild", File.ReadAllText(Path.Combine(caches, "GC1AAA_1.jpg")));
                // GC1BBB had no converted file, so its page is generated from template.html and
                // contains its name.
                Assert.Contains("Bach", File.ReadAllText(Path.Combine(caches, "GC1BBB_converted.html")));
            }
        }

        /// <summary>
        /// Invalid dates and a duplicate note make single reads and writes fail. Each failure is
        /// reported, and the run still ends with its protocol.
        /// </summary>
        [Fact]
        public void MobileDB_LesefehlerWerdenGemeldet()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                Seed(db);
                // 'gestern' is not a date, so reading finds and ignores fails for GC1AAA.
                db.Scalar("INSERT INTO WPList (Waypoint, FK_WPListNames, Timestamp) VALUES ('GC1AAA', 2, 'gestern')");
                // An invalid log date makes both selecting and reading GC1BBB's logs fail.
                db.Scalar("INSERT INTO Logs (ID_Logs, Logdate, FK_Logtypes, FK_Finder, Logtext, Waypoint) VALUES (6, 'gestern', 2, 7, 'TFTC', 'GC1BBB')");
                // A second note for GC1AAA; writing PersInfo fails and the protocol counts 0
                // notes.
                db.Scalar("INSERT INTO PersonalNotes (Waypoint, Note) VALUES ('GC1AAA', 'zweite Notiz')");
                frmMobileDB frm = NewMobileForm(db);
                // Places existing mobile databases in the target folder for the rbZiel1 run with
                // ckDeleteExisting.
                foreach (string f in new string[] { "mobile.db", "descr.db" })
                    File.Copy(Path.Combine(FileFunctions.GetExeDir(), f), Path.Combine(db.WorkDir, "mobile", f), true);
                Get<RadioButton>(frm, "rbKopf0").Checked = true;
                Get<TextBox>(frm, "tbDistance").Text = "10";
                Get<RadioButton>(frm, "rbZiel1").Checked = true;
                Get<CheckBox>(frm, "ckDeleteExisting").Checked = true;
                Get<CheckBox>(frm, "ckCopyExistingDescr").Checked = false;
                Get<CheckBox>(frm, "ckCreateMissingFromGPX").Checked = true;
                Get<TextBox>(frm, "tbTemplate").Text = Path.Combine(TestDb.BinDir, "template.html");
                // An empty log count field.
                Get<TextBox>(frm, "tbAnzLogs").Text = "";
                Get<CheckBox>(frm, "ckRecommend").Checked = false;
                Click(frm, "btnStart_Click");
                Assert.Contains("Fehler beim Selektieren der Logs von GC1BBB", dlg.All);
                Assert.Contains("Fehler beim Lesen der Finds und Ignores bei GC1AAA", dlg.All);
                Assert.Contains("Fehler beim Schreiben der Tabelle PersInfo", dlg.All);
                Assert.Contains("Fehler beim Lesen der Logs von GC1BBB", dlg.All);
                // The protocol is the last text, after the error messages.
                Assert.Contains("0 persönliche Notizen in MobileDB geschrieben", dlg.Texts.Last());
            }
        }

        /// <summary>
        /// A file named mobile blocks creating the target directory. The form reports this, closes
        /// itself and leaves MobileDbDistance unchanged.
        /// </summary>
        [Fact]
        public void MobileDB_OhneAusgabeverzeichnisBleibenEinstellungen()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                // Stored as a string and compared as one below.
                Params.Set("MobileDbDistance", "25");
                Global.ReadAllHomes();
                File.WriteAllText(Path.Combine(db.WorkDir, "mobile"), "");
                frmMobileDB frm = new frmMobileDB();
                frm.Show();
                // WaitFor pumps messages, so the Dialogs timer can answer the message before the
                // form disposes itself.
                Dialogs.WaitFor(() => frm.IsDisposed);
                Assert.StartsWith("Konnte Verzeichnis", dlg.Texts.Single());
                Assert.Equal("25", Params.GetString("MobileDbDistance", ""));
            }
        }

        /// <summary>
        /// Builds a new mobile database from the Arbeitsliste, adds the whole database with notes
        /// overwritten, then checks the message for an empty list.
        /// </summary>
        [Fact]
        public void MobileDB_ListeErweitertGanzeDB()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                Seed(db);
                frmMobileDB frm = NewMobileForm(db);
                // zuerst neu aus der Arbeitsliste
                Get<RadioButton>(frm, "rbKopf2").Checked = true;
                // Index 0 is the Arbeitsliste with GC1AAA and GC9FAR.
                Get<ComboBox>(frm, "cbLists").SelectedIndex = 0;
                Get<RadioButton>(frm, "rbZiel0").Checked = true;
                Get<CheckBox>(frm, "ckCopyExistingDescr").Checked = false;
                Get<CheckBox>(frm, "ckCreateMissingFromGPX").Checked = false;
                Get<CheckBox>(frm, "ckRecommend").Checked = false;
                Click(frm, "btnStart_Click");
                Assert.Equal("GC1AAA,GC9FAR", MobileScalar(db, "mobile.db", "SELECT group_concat(Waypoint) FROM (SELECT Waypoint FROM Caches ORDER BY 1)"));

                // dann die ganze DB dazu, Notizen überschreiben
                db.Scalar("UPDATE PersonalNotes SET Note='neu'");
                // A fresh form for each run; NewMobileForm also copies the templates again.
                frm = NewMobileForm(db);
                Get<RadioButton>(frm, "rbKopf1").Checked = true;
                Get<RadioButton>(frm, "rbZiel1").Checked = true;
                Get<CheckBox>(frm, "ckDeleteExisting").Checked = true;
                Get<CheckBox>(frm, "ckCreateMissingFromGPX").Checked = false;
                Click(frm, "btnStart_Click");
                // All three caches of the database: GC1BBB is added to the two already present.
                Assert.Equal(3L, MobileScalar(db, "mobile.db", "SELECT COUNT(*) FROM Caches"));
                Assert.Equal("neu", MobileScalar(db, "mobile.db", "SELECT Info FROM PersInfo WHERE Waypoint='GC1AAA'"));
                // One protocol per run and no error messages.
                Assert.Equal(2, dlg.Texts.Count);

                // leere Liste (Ignoreliste ist nicht wählbar, Funde nach Löschen leer)
                db.Scalar("DELETE FROM WPList WHERE FK_WPListNames=2");
                frm = NewMobileForm(db);
                Get<RadioButton>(frm, "rbKopf2").Checked = true;
                // In cbLists, index 1 is Funde.
                Get<ComboBox>(frm, "cbLists").SelectedIndex = 1;
                Click(frm, "btnStart_Click");
                Assert.Equal("Die ausgewählte Liste \"Funde\" enthält keine Einträge.", dlg.Texts.Last());
            }
        }
    }
}
