/*
 * Drives frmMain in-process against a fresh TestDb. A test inserts caches with SQL and writes
 * matching *_converted.html files into the output folder, then opens the window and selects the
 * output folder node, and calls handlers by name through Reflect. Modal windows raised by a
 * handler are served by a Dialogs instance built in the test with one delegate or answer per
 * expected window, in the order the windows appear; their captured texts are checked afterwards.
 * Dispose tears down Dialogs, the window and the database after each test.
 * StartWithDebugFileAndGpxArgument instead copies the program folder and runs CSnet.exe under mono
 * as a separate process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using cs;
using Xunit;
using static CSnet.Tests.Reflect;

namespace CSnet.Tests
{
    // Das Hauptfenster frmMain: Start, Ordnerbaum, Cacheliste, Standort, Schnellsuche, Kontextmenü, Drag&Drop
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one class instance per test, so every test gets its own database.
        /// </summary>
        private readonly TestDb db = new TestDb();
        private frmMain fm;
        // beantwortet die modalen Fenster eines Tests und merkt sich ihre Texte
        private Dialogs dlg;

        /// <summary>
        /// Both fields are checked for null because not every test creates them. The database is
        /// disposed last, after everything that may still use it.
        /// </summary>
        public void Dispose()
        {
            if (dlg != null)
                dlg.Dispose();
            if (fm != null)
                fm.Dispose();
            db.Dispose();
        }

        /// <summary>
        /// Inserts one cache whose corrected coordinates equal the original ones. The numbers use
        /// invariant culture so the SQL gets a decimal point even under German formatting. A
        /// non-null dir also writes WP_converted.html, the file the window lists.
        /// </summary>
        private void AddCache(string wp, string name, double lat, double lon, int type, int status, string dir)
        {
            db.Scalar("INSERT INTO Caches (Waypoint, Lat, Lon, LatKorr, LonKorr, Name, NameAndOwner, DateHidden, FK_Type, Status) VALUES ('" +
                wp + "', " + lat.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " +
                lon.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " +
                lat.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " +
                lon.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", '" + name + "', '" + name + " by X', '2010-05-01', " + type + ", " + status + ")");
            if (dir != null)
                File.WriteAllText(Path.Combine(dir, wp + "_converted.html"), "<html>" + wp + "</html>");
        }

        // Drei Caches im Ausgabeverzeichnis: Entfernungen von DEFAULT_HOME (50/10) 9,5 / 13,2 / 131,8 km
        private void ThreeCaches()
        {
            // GC1AAA lies due east of 50/10: 0.1328° of longitude at 50° N is about 9.5 km. GC1CCC
            // lies due north: 0.1187° of latitude is about 13.2 km. Statuses 0, 2 and 1 later give
            // one normal, one red struck-out and one struck-out entry.
            AddCache("GC1AAA", "Alpha", 50.0, 10.1328, 2, 0, db.OutDir);
            AddCache("GC1BBB", "Beta", 51.0, 11.0, 3, 2, db.OutDir);
            AddCache("GC1CCC", "Gamma", 50.1187, 10.0, 1, 1, db.OutDir);
        }

        // Startet das Hauptfenster und wählt, wie der Benutzer, im Baum das Ausgabeverzeichnis "out"
        private void Open()
        {
            fm = new frmMain();
            fm.Show();
            // The WaitFor result is not checked. If the status label never changes, the test goes
            // on and fails later at OutNode or at the list.
            Dialogs.WaitFor(() => Get<ToolStripStatusLabel>(fm, "toolStripStatusLabel1").Text.StartsWith("Datenbank:"));
            Tree.SelectedNode = OutNode;
        }

        private TreeNode OutNode
        {
            // The output folder node is found among the children of the first root node by
            // comparing its Tag with db.OutDir. First throws if there is none.
            get { return Tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => (string)n.Tag == db.OutDir); }
        }

        private ListView List
        {
            // Controls are reached by field name through Reflect, so renaming lvCaches, tvDir or
            // the other looked-up fields in frmMain breaks these tests.
            get { return Get<ListView>(fm, "lvCaches"); }
        }

        private TreeView Tree
        {
            get { return Get<TreeView>(fm, "tvDir"); }
        }

        /// <summary>
        /// Returns the first item whose text, the waypoint, equals wp, or null.
        /// </summary>
        private ListViewItem Item(string wp)
        {
            foreach (ListViewItem lvi in List.Items)
                if (lvi.Text == wp)
                    return lvi;
            return null;
        }

        /// <summary>
        /// Reads one column of all items in display order, so a sort can be checked as one array.
        /// Column 1 is the name and column 2 the distance.
        /// </summary>
        private string[] Column(int col)
        {
            string[] s = new string[List.Items.Count];
            for (int i = 0; i < s.Length; i++)
                s[i] = List.Items[i].SubItems[col].Text;
            return s;
        }

        /// <summary>
        /// Selects exactly the given waypoints and deselects all others. With no arguments it
        /// clears the selection.
        /// </summary>
        private void Select(params string[] wps)
        {
            foreach (ListViewItem lvi in List.Items)
                lvi.Selected = Array.IndexOf(wps, lvi.Text) >= 0;
        }

        private string[] Selected()
        {
            List<string> s = new List<string>();
            foreach (ListViewItem lvi in List.SelectedItems)
                s.Add(lvi.Text);
            // Sorted, so comparisons do not depend on the display order of the list.
            s.Sort();
            return s.ToArray();
        }

        // Ein Browser-Ersatz, der die übergebene Adresse in eine Datei schreibt
        private string FakeBrowser()
        {
            string script = Path.Combine(db.Dir, "browser.sh");
            // The script appends its first argument as one line to urls.txt. chmod makes it
            // executable, and the two settings make the program call it as its browser.
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" >> \"" + Path.Combine(db.Dir, "urls.txt") + "\"\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            Params.Set("UseBrowser", 2);
            Params.Set("UserDefinedBrowser", script);
            return Path.Combine(db.Dir, "urls.txt");
        }

        private static string WaitForLine(string file)
        {
            // Polls every 50 ms for at most 100 rounds, about 5 seconds, until the file holds a
            // complete line, because the script runs as a separate process. If the file never
            // appears, it returns an empty string.
            for (int i = 0; i < 100 && !(File.Exists(file) && File.ReadAllText(file).Contains("\n")); i++)
                Thread.Sleep(50);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : "";
        }

        [Fact]
        public void StartWithDebugFileAndGpxArgument()
        {
            // Das Programm als eigener Prozess: Kopie des Programmordners mit eigener cache.db
            string prog = Path.Combine(db.Dir, "prog");
            // Only .dll, .exe and .config files are copied, together with the test's cache.db. The
            // program works on that copy, which is the database queried below.
            Directory.CreateDirectory(prog);
            foreach (string f in Directory.GetFiles(TestDb.BinDir))
                if (f.EndsWith(".dll") || f.EndsWith(".exe") || f.EndsWith(".config"))
                    File.Copy(f, Path.Combine(prog, Path.GetFileName(f)));
            File.Copy(Path.Combine(db.Dir, "cache.db"), Path.Combine(prog, "cache.db"));
            string gpx = Path.Combine(db.Dir, "123456-wpts.gpx");
            // A minimal GPX 1.0 file with a single parking waypoint PK1AAA. Its name ends in
            // -wpts.gpx.
            File.WriteAllText(gpx, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<gpx xmlns=\"http://www.topografix.com/GPX/1/0\" version=\"1.0\">\n" +
                "<name>Zusatz</name>\n<wpt lat=\"50.11\" lon=\"10.12\">\n<name>PK1AAA</name>\n<cmt>Parken</cmt>\n<desc>Parkplatz</desc>\n<sym>Parking Area</sym>\n</wpt>\n</gpx>\n");
            string log = Path.Combine(db.Dir, "debug.log");
            // Command line: the exe under mono, a DEBUG= argument naming the log file, and the GPX
            // path.
            Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(prog, "CSnet.exe") + "\" DEBUG=" + log + " \"" + gpx + "\"") { UseShellExecute = false });
            long wps = 0;
            try
            {
                // Polls the copied database every 100 ms for up to 300 rounds, about 30 seconds,
                // until PK1AAA appears. The program must still be running then.
                for (int i = 0; i < 300 && wps == 0; i++)
                {
                    Thread.Sleep(100);
                    wps = (long)TestDb.Scalar(Path.Combine(prog, "cache.db"), "SELECT COUNT(*) FROM Waypoints WHERE Waypoint='PK1AAA'");
                }
                Assert.False(p.HasExited);
            }
            finally
            {
                // The program is killed whatever the outcome, so no mono process outlives the
                // test.
                if (!p.HasExited)
                    p.Kill();
            }
            Assert.Equal(1, wps);
            // The log is read as windows-1252. The first line is the header, and some line must
            // end with frmMain.Shown.7.
            string[] lines = File.ReadAllLines(log, System.Text.Encoding.GetEncoding("windows-1252"));
            Assert.StartsWith("*** Debug-Datei von CSnet", lines[0]);
            Assert.Contains(lines, l => l.EndsWith("frmMain.Shown.7"));
        }

        [Fact]
        public void MainWindowListsConvertedDescriptions()
        {
            ThreeCaches();
            AddCache("GC1DDD", "Delta", 50.0, 10.0, 3, 0, db.OutDir);
            // Moving only LatKorr makes the corrected position of GC1DDD differ from the original,
            // which gives it image 18 below.
            db.Scalar("UPDATE Caches SET LatKorr=50.01 WHERE Waypoint='GC1DDD'");
            // Status 3 gives the violet text colour checked below.
            AddCache("GC1EEE", "Epsilon", 50.0, 10.0, 42, 3, db.OutDir);
            // GC9ZZZ has a converted file but no database row, which leads to a message naming the
            // file. GC1AAA.html lacks the _converted suffix and adds no item, so exactly five
            // items remain.
            File.WriteAllText(Path.Combine(db.OutDir, "GC9ZZZ_converted.html"), "");
            File.WriteAllText(Path.Combine(db.OutDir, "GC1AAA.html"), "");
            // An empty nested folder for checking the tree below out.
            Directory.CreateDirectory(Path.Combine(db.OutDir, "Tour", "Tag1"));
            // Mono nimmt als Erstellungszeit die Änderungszeit
            File.SetCreationTime(Path.Combine(db.OutDir, "GC1CCC_converted.html"), DateTime.Now.AddDays(-2));
            // Backdating GC1CCC by two days removes its highlight colour, while the freshly
            // written GC1AAA keeps Global.HighlightColor.
            File.SetLastWriteTime(Path.Combine(db.OutDir, "GC1CCC_converted.html"), DateTime.Now.AddDays(-2));
            dlg = new Dialogs();
            Open();

            // No DEBUG argument was given, so the debug file name stays empty.
            Assert.Equal("", Global.DEBUGFILE);
            Assert.Equal("Datenbank: " + Global.DBPATH, Get<ToolStripStatusLabel>(fm, "toolStripStatusLabel1").Text);
            Assert.Equal("Ausgabeverzeichnis", Tree.Nodes[0].Text);
            TreeNode root = OutNode;
            Assert.Equal("out", root.Text);
            Assert.Equal("Tour", root.Nodes[0].Text);
            Assert.Equal("Tag1", root.Nodes[0].Nodes[0].Text);
            Assert.Equal(Path.Combine(db.OutDir, "Tour", "Tag1"), root.Nodes[0].Nodes[0].Tag);

            Assert.Equal(5, List.Items.Count);
            Assert.Equal("5 konvertierte Cachebeschreibungen im gewählten Verzeichnis", Get<Label>(fm, "lblListViewHeadline").Text);
            Assert.Contains(dlg.Texts, d => d.Contains("GC9ZZZ_converted.html"));
            Assert.Equal(2, Item("GC1AAA").ImageIndex);
            Assert.Equal(18, Item("GC1DDD").ImageIndex);  // gelöster Mystery
            Assert.Equal(0, Item("GC1EEE").ImageIndex);   // unbekannter Typ
            Assert.Equal("Alpha", Item("GC1AAA").SubItems[1].Text);
            Assert.Equal("9,5", Item("GC1AAA").SubItems[2].Text);
            Assert.False(Item("GC1AAA").Font.Strikeout);
            Assert.True(Item("GC1BBB").Font.Strikeout);
            Assert.Equal(Color.Red, Item("GC1BBB").ForeColor);
            Assert.True(Item("GC1CCC").Font.Strikeout);
            Assert.Equal(Color.Violet, Item("GC1EEE").ForeColor);
            Assert.Equal(Global.HighlightColor, Item("GC1AAA").BackColor);
            Assert.NotEqual(Global.HighlightColor, Item("GC1CCC").BackColor);

            // Unterordner wählen: dort liegt nichts
            Tree.SelectedNode = root.Nodes[0];
            // The empty subfolder shows no items, and removing a folder is enabled for it.
            Assert.Equal(0, List.Items.Count);
            Assert.True(Get<ToolStripMenuItem>(fm, "mnuRemoveDir").Enabled);
        }

        [Fact]
        public void FolderTreeCreateAndRemove()
        {
            Open();
            // Name eingeben und Enter: unter Mono schließt das das offene Menü mit ItemClicked
            Get<ContextMenuStrip>(fm, "mnuTree").Show(Tree, Point.Empty);
            // The folder is created from edDirName when the drop-down closes with reason
            // ItemClicked. No click handler is invoked.
            ToolStripMenuItem create = Get<ToolStripMenuItem>(fm, "mnuCreateDir");
            create.ShowDropDown();
            Get<ToolStripTextBox>(fm, "edDirName").Text = "Neu";
            create.DropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
            string neu = Path.Combine(db.OutDir, "Neu");
            Assert.True(Directory.Exists(neu));
            Assert.Equal("Neu", OutNode.Nodes[0].Text);

            // Leer: wird entfernt
            Tree.SelectedNode = OutNode.Nodes[0];
            // No Dialogs instance exists yet, so this step expects removal without any question.
            Click(fm, "mnuRemoveDir_Click");
            Assert.False(Directory.Exists(neu));
            Assert.Equal(0, OutNode.Nodes.Count);

            // Mit Inhalt: nur rekursiv nach Rückfrage; die oberste Ebene nie
            Directory.CreateDirectory(Path.Combine(neu, "Unter"));
            File.WriteAllText(Path.Combine(neu, "notiz.txt"), "");
            // FillOutputTree rebuilds the tree so that it knows the new Unter folder and the file.
            Call(fm, "FillOutputTree");
            // Four answers for four windows, in order: OK to the not-empty notice from plain
            // remove, No to the first recursive question, Yes to the second, and OK to the
            // top-level notice.
            dlg = new Dialogs(Dialogs.Answering(DialogResult.OK), Dialogs.Answering(DialogResult.No), Dialogs.Answering(DialogResult.Yes), Dialogs.Answering(DialogResult.OK));
            Tree.SelectedNode = OutNode.Nodes[0];
            Click(fm, "mnuRemoveDir_Click");
            // Plain remove leaves a folder with content in place.
            Assert.True(Directory.Exists(neu));
            Tree.SelectedNode = OutNode.Nodes[0];
            Click(fm, "mnuRemoveDirRecursive_Click");
            // Answering No keeps the folder.
            Assert.True(Directory.Exists(neu));
            Click(fm, "mnuRemoveDirRecursive_Click");
            Assert.False(Directory.Exists(neu));
            Assert.Equal(0, OutNode.Nodes.Count);
            // A third recursive remove reaches the top level, which is refused with a notice and
            // leaves out in place.
            Click(fm, "mnuRemoveDirRecursive_Click");
            Assert.True(Directory.Exists(db.OutDir));
            Assert.Equal(4, dlg.Texts.Count);
            Assert.Contains("nicht leer", dlg.Texts[0]);
            Assert.Contains("oberste Ebene", dlg.Texts[3]);
        }

        [Fact]
        public void SortByColumn()
        {
            ThreeCaches();
            Open();
            ColumnClickEventArgs dist = new ColumnClickEventArgs(2);
            // The same event object is used twice: a second click on column 2 reverses the order.
            Call(fm, "lvCaches_ColumnClick", List, dist);
            // Distances sort as numbers, 9,5 < 13,2 < 131,8. A text sort would put 13,2 and 131,8
            // before 9,5.
            Assert.Equal(new[] { "9,5", "13,2", "131,8" }, Column(2));
            Call(fm, "lvCaches_ColumnClick", List, dist);
            Assert.Equal(new[] { "131,8", "13,2", "9,5" }, Column(2));
            // A click on another column sorts ascending by that column.
            Call(fm, "lvCaches_ColumnClick", List, new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, Column(1));
        }

        [Fact]
        public void ChooseHomeOrEnterCoordinates()
        {
            ThreeCaches();
            // Two homes plus the manual entry give three combo entries, with the manual entry
            // first.
            Params.Set("NumberOfHomes", 2);
            Params.Set("HomeName0", "Daheim");
            Params.Set("HomeLat0", 50.0);
            Params.Set("HomeLon0", 10.0);
            Params.Set("HomeName1", "Büro");
            Params.Set("HomeLat1", 51.0);
            Params.Set("HomeLon1", 11.0);
            Open();
            ToolStripComboBox cb = Get<ToolStripComboBox>(fm, "cbStandort");
            Assert.Equal(new object[] { "Manuelle Eing.", "Daheim", "Büro" }, ToArray(cb.Items));
            Assert.Equal("9,5", Item("GC1AAA").SubItems[2].Text);

            // Index 2 is Büro at 51/11, exactly where GC1BBB lies. Its distance becomes 0,0, and
            // the label shows the position in degrees and minutes.
            cb.SelectedIndex = 2;
            Assert.Equal("0,0", Item("GC1BBB").SubItems[2].Text);
            Assert.Equal("= N51° 00,000' E11° 00,000'", Get<ToolStripLabel>(fm, "lblStoKoords").Text);

            // Choosing the manual entry opens frmCoordEditor. The delegate types N50 07,122 E010
            // 00,000, which is GC1CCC's 50.1187/10.0 (0.1187° × 60 = 7.122'), and accepts.
            dlg = new Dialogs(delegate (Form f)
            {
                Get<TextBox>(f, "tbCoords").Text = "N50 07,122 E010 00,000";
                ((Button)f.AcceptButton).PerformClick();
            });
            cb.SelectedIndex = 0;
            Assert.Equal("frmCoordEditor", dlg.Texts[0]);
            Assert.Equal("0,0", Item("GC1CCC").SubItems[2].Text);
            // The label writes E010 as E10.
            Assert.Equal("= N50° 07,122' E10° 00,000'", Get<ToolStripLabel>(fm, "lblStoKoords").Text);
        }

        /// <summary>
        /// Copies any IList, such as combo items or ListView items, into an object array that xUnit
        /// can compare.
        /// </summary>
        private static object[] ToArray(System.Collections.IList l)
        {
            object[] a = new object[l.Count];
            l.CopyTo(a, 0);
            return a;
        }

        [Fact]
        public void OpenCacheAndChangeStatus()
        {
            ThreeCaches();
            Open();
            string path = null;
            // The delegate runs on the opened frmCacheDisplay. It records the description path,
            // checks distance and bearing (due east, 90°) and saves status 2.
            dlg = new Dialogs(delegate (Form f)
            {
                frmCacheDisplay cd = (frmCacheDisplay)f;
                path = cd.PathToDescription;
                Assert.Contains("Entfernung von DEFAULT_HOME: 9,5 km, Richtung 90°", Get<Label>(f, "lblDistance").Text);
                Get<ComboBox>(f, "cbStatus").SelectedIndex = 2;
                ((Button)f.AcceptButton).PerformClick();
            });
            Select("GC1AAA");
            // The double-click opens the selected cache. After saving, the list row is restyled to
            // match the new status.
            Click(fm, "lvCaches_DoubleClick");
            Assert.Equal(db.OutDir + Path.DirectorySeparatorChar + "GC1AAA_converted.html", path);
            Assert.Equal(2L, db.Scalar("SELECT Status FROM Caches WHERE Waypoint='GC1AAA'"));
            // The name is unchanged, so the save did not overwrite other fields.
            Assert.Equal("Alpha", db.Scalar("SELECT Name FROM Caches WHERE Waypoint='GC1AAA'"));
            Assert.True(Item("GC1AAA").Font.Strikeout);
            Assert.Equal(Color.Red, Item("GC1AAA").ForeColor);

            // Speichern scheitert: ein zweites OK versucht es noch einmal, statt ungespeichert zu schließen
            db.Scalar("CREATE TRIGGER gesperrt BEFORE UPDATE ON Caches BEGIN SELECT RAISE(ABORT, 'gesperrt'); END");
            dlg.Dispose();
            // A fresh Dialogs without delegates captures the error messages.
            dlg = new Dialogs();
            // eigener Timer für die Klicks, damit Dialogs die Fehlermeldungen dazwischen beantwortet
            int clicks = 0;
            // The timer ticks on the UI thread while the modal window runs. Each tick looks for
            // the visible frmCacheDisplay, stops itself while acting, and restarts afterwards.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                frmCacheDisplay cd = Application.OpenForms.OfType<frmCacheDisplay>().FirstOrDefault(x => x.Visible);
                if (cd == null)
                    return;
                t.Stop();
                Get<ComboBox>(cd, "cbStatus").SelectedIndex = 3;
                // With clicks at 0 and 1 the tick sets status 3 and presses OK, and both attempts
                // fail. At 2 it sets Cancel, so the window closes unsaved.
                if (clicks++ < 2)
                    ((Button)cd.AcceptButton).PerformClick();
                else
                    cd.DialogResult = DialogResult.Cancel;
                t.Start();
            };
            t.Start();
            Click(fm, "lvCaches_DoubleClick");
            t.Dispose();
            // Two failure messages, one per OK. The status is still 2 from the first part.
            Assert.Equal(2, dlg.Texts.Count(m => m.StartsWith("Fehler beim Speichern des Caches")));
            Assert.Equal(2L, db.Scalar("SELECT Status FROM Caches WHERE Waypoint='GC1AAA'"));
        }

        [Fact]
        public void QuickSearch()
        {
            ThreeCaches();
            Open();
            ToolStripTextBox tb = Get<ToolStripTextBox>(fm, "tbQInfo");
            Assert.True(tb.TextBox.Width >= 60);        // unter Mono sonst 0 Pixel: keine Eingabe möglich
            List<string> shown = new List<string>();
            // Records which cache the display window was opened for and closes it with Cancel.
            Action<Form> showCache = delegate (Form f) { shown.Add(((frmCacheDisplay)f).Cache.Waypoint); f.DialogResult = DialogResult.Cancel; };
            int previewItems = 0;
            // Windows in order: two cache displays, the selection list for " by ", the display of
            // the single cache taken from it, and OK for the no-match message.
            dlg = new Dialogs(showCache, showCache,
                delegate (Form f)
                {
                    CheckedListBox clb = Get<CheckedListBox>(f, "clbItems");
                    previewItems = clb.Items.Count;
                    clb.SetItemChecked(0, true);
                    clb.SetItemChecked(2, true);
                    ((Button)f.AcceptButton).PerformClick();
                },
                showCache, Dialogs.Answering(DialogResult.OK));

            // Surrounding spaces and lower case still find the waypoint GC1BBB.
            tb.Text = " gc1bbb ";                // Waypoint
            Click(fm, "btnQuickinfo_Click");
            tb.Text = "Gamm";                    // ein Treffer im Namen
            Click(fm, "btnQuickinfo_Click");
            // Every name matches " by X", so the list offers all three. Items 0 and 2 are checked,
            // but only GC1CCC is then shown.
            tb.Text = " by ";                    // mehrere Treffer: Auswahl, nur einer markierbar
            Click(fm, "btnQuickinfo_Click");
            tb.Text = "xyz";                     // keiner
            Click(fm, "btnQuickinfo_Click");
            tb.Text = "  ";                      // leer: nichts
            Click(fm, "btnQuickinfo_Click");

            Assert.Equal(new[] { "GC1BBB", "GC1CCC", "GC1CCC" }, shown.ToArray());
            Assert.Equal(3, previewItems);
            // Five windows in all. The blank search opens none.
            Assert.Equal(5, dlg.Texts.Count);
            Assert.Contains("Kein Cache mit 'xyz'", dlg.Texts[4]);
            // After the last search, of spaces only, the search box is empty.
            Assert.Equal("", tb.Text);
        }

        [Fact]
        public void ContextMenuBrowserGoogleMapsAndCopyPath()
        {
            ThreeCaches();
            AddCache("GC1DDD", "Delta", 50.0, 10.0, 3, 0, db.OutDir);
            // The corrected position 50.2/10.2 differs from the original, so the map query uses it
            // and labels it as corrected.
            db.Scalar("UPDATE Caches SET LatKorr=50.2, LonKorr=10.2 WHERE Waypoint='GC1DDD'");
            string urls = FakeBrowser();
            Open();

            Select("GC1AAA");
            Click(fm, "mnuCL_ShowInBrowser_Click");
            Assert.Equal("file:///" + db.OutDir.TrimStart('/') + "/GC1AAA_converted.html", WaitForLine(urls));
            // Deleting urls.txt makes WaitForLine wait for the next address instead of returning
            // the old one.
            File.Delete(urls);
            Select("GC1DDD");
            Click(fm, "mnuCL_ShowInGoogleMaps_Click");
            // The query formats the coordinates with five decimals and a decimal point and uses
            // zoom 11.
            Assert.Equal("http://maps.google.com/maps?q=GC1DDD+[Korrigierte+Position+-+gelöster+Mystery]%40N50.20000+E10.20000&z=11", WaitForLine(urls));

            // Copy path uses GC1DDD, which is still selected.
            Click(fm, "mnuCL_CopyPath_Click");
            Assert.Equal(Path.Combine(db.OutDir, "GC1DDD_converted.html"), Clipboard.GetText());

            // mehrere in Google Maps: die markierten oder alle
            List<int> counts = new List<int>();
            // Records how many caches the map window received and cancels it.
            Action<Form> gm = delegate (Form f) { counts.Add(Get<List<CacheRec>>(f, "cacheList").Count); f.DialogResult = DialogResult.Cancel; };
            dlg = new Dialogs(gm, gm, Dialogs.Answering(DialogResult.OK));
            Select("GC1AAA", "GC1BBB");
            // The handler is shared by both menu items and tells them apart by sender: marked
            // gives the 2 selected caches, all gives the 4 listed ones. With nothing selected, the
            // marked item shows only a notice.
            Call(fm, "mnuCL_ShowMultipleInGoogleMaps_Click", Get<ToolStripMenuItem>(fm, "mnuCL_ShowMarkedInGoogleMaps"), EventArgs.Empty);
            Call(fm, "mnuCL_ShowMultipleInGoogleMaps_Click", Get<ToolStripMenuItem>(fm, "mnuCL_ShowAllInGoogleMaps"), EventArgs.Empty);
            Select();
            Call(fm, "mnuCL_ShowMultipleInGoogleMaps_Click", Get<ToolStripMenuItem>(fm, "mnuCL_ShowMarkedInGoogleMaps"), EventArgs.Empty);
            Assert.Equal(new[] { 2, 4 }, counts.ToArray());
            Assert.Contains("Keine Einträge markiert", dlg.Texts[2]);
        }

        [Fact]
        public void ContextMenuMarksAndWaypointLists()
        {
            ThreeCaches();
            // GC1BBB is put into list 3 beforehand, so choosing that list marks it.
            db.Scalar("INSERT INTO WPList (Waypoint, FK_WPListNames) VALUES ('GC1BBB', 3)");
            Open();

            Click(fm, "mnuCL_MarkAll_Click");
            Assert.Equal(3, Selected().Length);
            Click(fm, "mnuCL_MarkNone_Click");
            Assert.Empty(Selected());
            Select("GC1AAA");
            // Swapping turns the selection of GC1AAA into GC1BBB and GC1CCC.
            Click(fm, "mnuCL_SwapMarks_Click");
            Assert.Equal(new[] { "GC1BBB", "GC1CCC" }, Selected());

            // die Caches einer Liste markieren (Ignoreliste)
            ToolStripComboBox cb = Get<ToolStripComboBox>(fm, "mnuCL_cbWPLists");
            Assert.Equal(3, cb.Items.Count);
            cb.SelectedIndex = 2;
            Assert.Equal(new[] { "GC1BBB" }, Selected());
            // After marking, the combo goes back to having nothing selected.
            Assert.Equal(-1, cb.SelectedIndex);

            // markierte Caches in eine Liste (Arbeitsliste) aufnehmen
            Select("GC1AAA", "GC1CCC");
            // Index 0 of the second combo is list 1, and both selected caches are added to it.
            Get<ToolStripComboBox>(fm, "mnuCL_cbWPLists2").SelectedIndex = 0;
            Assert.Equal(2L, db.Scalar("SELECT COUNT(*) FROM WPList WHERE FK_WPListNames=1 AND Waypoint IN ('GC1AAA','GC1CCC')"));
        }

        [Fact]
        public void DeleteMarkedCaches()
        {
            ThreeCaches();
            // GC1AAAB starts with GC1AAA, and its file has to survive when GC1AAA is deleted.
            AddCache("GC1AAAB", "Delta", 50.0, 10.2, 2, 0, db.OutDir);
            File.WriteAllText(Path.Combine(db.OutDir, "GC1AAA.html"), "");
            File.WriteAllText(Path.Combine(db.OutDir, "GC1AAA_map.png"), "");
            Open();
            // Answers in order: OK to the nothing-marked notice, No to the first delete question,
            // Yes to the second. The locked-file message is the fourth text.
            dlg = new Dialogs(Dialogs.Answering(DialogResult.OK), Dialogs.Answering(DialogResult.No), Dialogs.Answering(DialogResult.Yes));
            Select();
            Click(fm, "mnuCL_DeleteCaches_Click");
            Select("GC1AAA");
            Click(fm, "mnuCL_DeleteCaches_Click");
            // After No, all four caches are still listed.
            Assert.Equal(4, List.Items.Count);
            // eine gesperrte Datei bleibt und wird gemeldet
            string map = Path.Combine(db.OutDir, "GC1AAA_map.png");
            // The map file is locked for the third attempt and unlocked in finally, even if the
            // click throws.
            TestDb.Lock(map, true);
            try { Click(fm, "mnuCL_DeleteCaches_Click"); }
            finally { TestDb.Lock(map, false); }
            // GC1AAA_converted.html and GC1AAA.html are gone while the locked map stays. The list
            // drops GC1AAA, but its Caches row remains.
            string[] left = Array.ConvertAll(Directory.GetFiles(db.OutDir), Path.GetFileName);
            Array.Sort(left);
            Assert.Equal(new[] { "GC1AAA_map.png", "GC1AAAB_converted.html", "GC1BBB_converted.html", "GC1CCC_converted.html" }, left);
            Assert.StartsWith("Fehler beim Löschen der Datei " + map, dlg.Texts[3]);
            Assert.Equal(3, List.Items.Count);
            Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM Caches WHERE Waypoint='GC1AAA'"));
            Assert.Contains("Kein Cache markiert", dlg.Texts[0]);
            Assert.Contains("Es sind 1 Caches markiert", dlg.Texts[1]);
        }

        [Fact]
        public void DragCachesOntoFolder()
        {
            ThreeCaches();
            // GC1AAAB_map.png checks that only files of the dragged waypoints move. Sub already
            // holds a GC1CCC file containing "alt", which provokes the overwrite question.
            File.WriteAllText(Path.Combine(db.OutDir, "GC1AAA_map.png"), "");
            File.WriteAllText(Path.Combine(db.OutDir, "GC1AAAB_map.png"), "");
            string sub = Path.Combine(db.OutDir, "Sub");
            Directory.CreateDirectory(sub);
            File.WriteAllText(Path.Combine(sub, "GC1CCC_converted.html"), "alt");
            Open();
            TreeNode node = OutNode.Nodes[0];
            // DragEventArgs carries screen coordinates, so the drop point is a screen point inside
            // the bounds of the Sub node.
            Point pt = Tree.PointToScreen(new Point(node.Bounds.X + 5, node.Bounds.Y + node.Bounds.Height / 2));
            DataObject data = new DataObject(new string[] { "GC1AAA", "GC1CCC" });
            // No to the overwrite question keeps the old GC1CCC file in Sub and the original in
            // out.
            dlg = new Dialogs(Dialogs.Answering(DialogResult.No));
            Call(fm, "tvDir_DragDrop", Tree, new DragEventArgs(data, 0, pt.X, pt.Y, DragDropEffects.Move, DragDropEffects.Move));

            Assert.True(File.Exists(Path.Combine(sub, "GC1AAA_converted.html")));
            Assert.True(File.Exists(Path.Combine(sub, "GC1AAA_map.png")));
            Assert.False(File.Exists(Path.Combine(db.OutDir, "GC1AAA_map.png")));
            Assert.True(File.Exists(Path.Combine(db.OutDir, "GC1AAAB_map.png")));
            Assert.Equal("alt", File.ReadAllText(Path.Combine(sub, "GC1CCC_converted.html")));
            Assert.True(File.Exists(Path.Combine(db.OutDir, "GC1CCC_converted.html")));
            Assert.Contains("existiert bereits", dlg.Texts[0]);
            // Only GC1AAA left the list. GC1CCC was not moved and stays.
            string[] rest = Array.ConvertAll(ToArray(List.Items), o => ((ListViewItem)o).Text);
            Array.Sort(rest);
            Assert.Equal(new[] { "GC1BBB", "GC1CCC" }, rest);
        }

        [Fact]
        public void DropGpxFilesOntoWindow()
        {
            string gpx = Path.Combine(db.Dir, "654321-wpts.gpx");
            File.WriteAllText(gpx, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<gpx xmlns=\"http://www.topografix.com/GPX/1/0\" version=\"1.0\">\n" +
                "<name>Zusatz</name>\n<wpt lat=\"50.11\" lon=\"10.12\">\n<name>PK2BBB</name>\n<cmt>Parken</cmt>\n<desc>Parkplatz</desc>\n<sym>Parking Area</sym>\n</wpt>\n</gpx>\n");
            string other = Path.Combine(db.Dir, "notizen.txt");
            File.WriteAllText(other, "");
            Open();
            // The drag-and-drop manager is a private field. Its handlers are called directly with
            // a FileDrop payload of one GPX file and one text file.
            object ddm = Get<object>(fm, "m_DragDropManager");
            DataObject data = new DataObject(DataFormats.FileDrop, new string[] { gpx, other });
            DragEventArgs enter = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            Call(ddm, "OnDragEnter", fm, enter);
            // On enter the effect becomes Copy, although the source offers every effect.
            Assert.Equal(DragDropEffects.Copy, enter.Effect);
            Assert.True(fm.AllowDrop);

            // The first window is frmReadGPX2DB. The handler waits until its protocol mentions
            // PK2BBB and closes it with OK. The second answer is OK to the message rejecting the
            // text file.
            dlg = new Dialogs(delegate (Form f)
            {
                // Zusatzwegpunkte werden beim Anzeigen eingelesen
                Dialogs.WaitFor(() => Get<TextBox>(f, "tbProt").Text.Contains("PK2BBB"));
                f.DialogResult = DialogResult.OK;
            }, Dialogs.Answering(DialogResult.OK));
            Call(ddm, "OnDragDrop", fm, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
            // The test waits for both texts instead of assuming they are there when OnDragDrop
            // returns.
            Dialogs.WaitFor(() => dlg.Texts.Count == 2);
            Assert.Equal("frmReadGPX2DB", dlg.Texts[0]);
            Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM Waypoints WHERE Waypoint='PK2BBB'"));
            Assert.Contains("Kann Datei '" + other + "' nicht verarbeiten", dlg.Texts[1]);
        }

        [Fact]
        public void AboutAndQuit()
        {
            Open();
            string about = null;
            dlg = new Dialogs(delegate (Form f)
            {
                about = "";
                // Collects the texts of all top-level controls of the About window, separated by
                // |, so the version checks need no control names.
                foreach (Control c in f.Controls)
                    about += c.Text + "|";
                f.DialogResult = DialogResult.OK;
            });
            Click(fm, "mmuAbout_Click");
            Assert.Contains(Global.VersionInfo, about);
            Assert.Contains(Global.VersionDate, about);
            Click(fm, "mnuDateiBeenden_Click");
            // Quitting hides the window. fm is still disposed in Dispose.
            Assert.False(fm.Visible);
        }
    }
}
