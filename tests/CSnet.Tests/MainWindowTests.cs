using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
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
        private const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        private readonly TestDb db = new TestDb();
        private frmMain fm;
        private System.Windows.Forms.Timer modalTimer;
        // Titel und Text der modalen Fenster (Meldungen), die während des Tests erschienen
        private readonly List<string> dialogs = new List<string>();

        public void Dispose()
        {
            if (modalTimer != null)
                modalTimer.Dispose();
            if (fm != null)
                fm.Dispose();
            db.Dispose();
        }

        private object Call(string method, params object[] args)
        {
            MethodInfo m = fm.GetType().GetMethod(method, Priv);
            if (args.Length == 0 && m.GetParameters().Length == 2)
                args = new object[] { null, EventArgs.Empty };
            return m.Invoke(fm, args);
        }

        private void Pump(Func<bool> until)
        {
            for (int i = 0; i < 250 && !until(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // Behandelt die nächsten modalen Fenster der Reihe nach; weitere werden abgebrochen
        private void OnModal(params Action<Form>[] steps)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            List<Form> handled = new List<Form>();
            modalTimer = new System.Windows.Forms.Timer();
            modalTimer.Interval = 50;
            modalTimer.Tick += delegate
            {
                foreach (Form f in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    if (!f.Modal || !f.Visible || handled.Contains(f))
                        continue;
                    handled.Add(f);
                    FieldInfo msg = f.GetType().GetField("msgbox_text", Priv);
                    dialogs.Add(f.Text + ": " + (msg != null ? msg.GetValue(f) : f.GetType().Name));
                    try
                    {
                        if (queue.Count > 0)
                            queue.Dequeue()(f);
                    }
                    catch (Exception exc)
                    {
                        dialogs.Add("Ausnahme: " + exc.Message);
                    }
                    if (f.Visible && f.DialogResult == DialogResult.None)
                        f.DialogResult = DialogResult.Cancel;
                    return;
                }
            };
            modalTimer.Start();
        }

        private static Action<Form> Answer(DialogResult r)
        {
            return delegate (Form f) { f.DialogResult = r; };
        }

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
            AddCache("GC1AAA", "Alpha", 50.0, 10.1328, 2, 0, db.OutDir);
            AddCache("GC1BBB", "Beta", 51.0, 11.0, 3, 2, db.OutDir);
            AddCache("GC1CCC", "Gamma", 50.1187, 10.0, 1, 1, db.OutDir);
        }

        private void Open()
        {
            fm = new frmMain();
            fm.Show();
            Pump(() => Get<ToolStripStatusLabel>(fm, "toolStripStatusLabel1").Text.StartsWith("Datenbank:"));
        }

        private ListView List
        {
            get { return Get<ListView>(fm, "lvCaches"); }
        }

        private TreeView Tree
        {
            get { return Get<TreeView>(fm, "tvDir"); }
        }

        private ListViewItem Item(string wp)
        {
            foreach (ListViewItem lvi in List.Items)
                if (lvi.Text == wp)
                    return lvi;
            return null;
        }

        private string[] Column(int col)
        {
            string[] s = new string[List.Items.Count];
            for (int i = 0; i < s.Length; i++)
                s[i] = List.Items[i].SubItems[col].Text;
            return s;
        }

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
            s.Sort();
            return s.ToArray();
        }

        // Ein Browser-Ersatz, der die übergebene Adresse in eine Datei schreibt
        private string FakeBrowser()
        {
            string script = Path.Combine(db.Dir, "browser.sh");
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" >> \"" + Path.Combine(db.Dir, "urls.txt") + "\"\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            Params.Set("UseBrowser", 2);
            Params.Set("UserDefinedBrowser", script);
            return Path.Combine(db.Dir, "urls.txt");
        }

        private static string WaitForLine(string file)
        {
            for (int i = 0; i < 100 && !(File.Exists(file) && File.ReadAllText(file).Contains("\n")); i++)
                Thread.Sleep(50);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : "";
        }

        [Fact]
        public void StartWithDebugFileAndGpxArgument()
        {
            // Das Programm als eigener Prozess: Kopie des Programmordners mit eigener cache.db
            string prog = Path.Combine(db.Dir, "prog");
            Directory.CreateDirectory(prog);
            foreach (string f in Directory.GetFiles(TestDb.BinDir))
                if (f.EndsWith(".dll") || f.EndsWith(".exe") || f.EndsWith(".config"))
                    File.Copy(f, Path.Combine(prog, Path.GetFileName(f)));
            File.Copy(Path.Combine(db.Dir, "cache.db"), Path.Combine(prog, "cache.db"));
            string gpx = Path.Combine(db.Dir, "123456-wpts.gpx");
            File.WriteAllText(gpx, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<gpx xmlns=\"http://www.topografix.com/GPX/1/0\" version=\"1.0\">\n" +
                "<name>Zusatz</name>\n<wpt lat=\"50.11\" lon=\"10.12\">\n<name>PK1AAA</name>\n<cmt>Parken</cmt>\n<desc>Parkplatz</desc>\n<sym>Parking Area</sym>\n</wpt>\n</gpx>\n");
            string log = Path.Combine(db.Dir, "debug.log");
            Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(prog, "CSnet.exe") + "\" DEBUG=" + log + " \"" + gpx + "\"") { UseShellExecute = false });
            long wps = 0;
            try
            {
                for (int i = 0; i < 300 && wps == 0; i++)
                {
                    Thread.Sleep(100);
                    using (System.Data.SQLite.SQLiteConnection c = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.Combine(prog, "cache.db")))
                    {
                        c.Open();
                        wps = (long)new System.Data.SQLite.SQLiteCommand("SELECT COUNT(*) FROM Waypoints WHERE Waypoint='PK1AAA'", c).ExecuteScalar();
                    }
                }
                Assert.False(p.HasExited);
            }
            finally
            {
                if (!p.HasExited)
                    p.Kill();
            }
            Assert.Equal(1, wps);
            string[] lines = File.ReadAllLines(log, System.Text.Encoding.GetEncoding("windows-1252"));
            Assert.StartsWith("*** Debug-Datei von CSnet", lines[0]);
            Assert.Contains(lines, l => l.EndsWith("frmMain.Shown.7"));
        }

        [Fact]
        public void MainWindowListsConvertedDescriptions()
        {
            ThreeCaches();
            AddCache("GC1DDD", "Delta", 50.0, 10.0, 3, 0, db.OutDir);
            db.Scalar("UPDATE Caches SET LatKorr=50.01 WHERE Waypoint='GC1DDD'");
            AddCache("GC1EEE", "Epsilon", 50.0, 10.0, 42, 3, db.OutDir);
            File.WriteAllText(Path.Combine(db.OutDir, "GC9ZZZ_converted.html"), "");
            File.WriteAllText(Path.Combine(db.OutDir, "GC1AAA.html"), "");
            Directory.CreateDirectory(Path.Combine(db.OutDir, "Tour", "Tag1"));
            // Mono nimmt als Erstellungszeit die Änderungszeit
            File.SetCreationTime(Path.Combine(db.OutDir, "GC1CCC_converted.html"), DateTime.Now.AddDays(-2));
            File.SetLastWriteTime(Path.Combine(db.OutDir, "GC1CCC_converted.html"), DateTime.Now.AddDays(-2));
            OnModal();
            Open();

            Assert.Equal("", Global.DEBUGFILE);
            Assert.Equal("Datenbank: " + Global.DBPATH, Get<ToolStripStatusLabel>(fm, "toolStripStatusLabel1").Text);
            TreeNode root = Tree.Nodes[0];
            Assert.Equal("Ausgabeverzeichnis", root.Text);
            Assert.Equal("Tour", root.Nodes[0].Text);
            Assert.Equal("Tag1", root.Nodes[0].Nodes[0].Text);
            Assert.Equal(Path.Combine(db.OutDir, "Tour", "Tag1"), root.Nodes[0].Nodes[0].Tag);

            Assert.Equal(5, List.Items.Count);
            Assert.Equal("5 konvertierte Cachebeschreibungen im gewählten Verzeichnis", Get<Label>(fm, "lblListViewHeadline").Text);
            Assert.Contains(dialogs, d => d.Contains("GC9ZZZ_converted.html"));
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
            Assert.Equal(0, List.Items.Count);
            Assert.True(Get<ToolStripMenuItem>(fm, "mnuRemoveDir").Enabled);
        }

        [Fact]
        public void FolderTreeCreateAndRemove()
        {
            Open();
            ToolStripTextBox ed = Get<ToolStripTextBox>(fm, "edDirName");
            ed.Text = "Neu";
            Call("edDirName_KeyPress", ed, new KeyPressEventArgs('\r'));
            string neu = Path.Combine(db.OutDir, "Neu");
            Assert.True(Directory.Exists(neu));
            Assert.Equal("Neu", Tree.Nodes[0].Nodes[0].Text);

            // Leer: wird entfernt
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
            Call("mnuRemoveDir_Click");
            Assert.False(Directory.Exists(neu));
            Assert.Equal(0, Tree.Nodes[0].Nodes.Count);

            // Mit Inhalt: nur rekursiv nach Rückfrage; die oberste Ebene nie
            Directory.CreateDirectory(Path.Combine(neu, "Unter"));
            File.WriteAllText(Path.Combine(neu, "notiz.txt"), "");
            Call("FillOutputTree");
            OnModal(Answer(DialogResult.OK), Answer(DialogResult.No), Answer(DialogResult.Yes), Answer(DialogResult.OK));
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
            Call("mnuRemoveDir_Click");
            Assert.True(Directory.Exists(neu));
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
            Call("mnuRemoveDirRecursive_Click");
            Assert.True(Directory.Exists(neu));
            Call("mnuRemoveDirRecursive_Click");
            Assert.False(Directory.Exists(neu));
            Assert.Equal(0, Tree.Nodes[0].Nodes.Count);
            Call("mnuRemoveDirRecursive_Click");
            Assert.True(Directory.Exists(db.OutDir));
            Assert.Equal(4, dialogs.Count);
            Assert.Contains("nicht leer", dialogs[0]);
            Assert.Contains("oberste Ebene", dialogs[3]);
        }

        [Fact]
        public void SortByColumn()
        {
            ThreeCaches();
            Open();
            ColumnClickEventArgs dist = new ColumnClickEventArgs(2);
            Call("lvCaches_ColumnClick", List, dist);
            Assert.Equal(new[] { "9,5", "13,2", "131,8" }, Column(2));
            Call("lvCaches_ColumnClick", List, dist);
            Assert.Equal(new[] { "131,8", "13,2", "9,5" }, Column(2));
            Call("lvCaches_ColumnClick", List, new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, Column(1));
        }

        [Fact]
        public void ChooseHomeOrEnterCoordinates()
        {
            ThreeCaches();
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

            cb.SelectedIndex = 2;
            Assert.Equal("0,0", Item("GC1BBB").SubItems[2].Text);
            Assert.Equal("= N51° 00,000' E11° 00,000'", Get<ToolStripLabel>(fm, "lblStoKoords").Text);

            OnModal(delegate (Form f)
            {
                Get<TextBox>(f, "tbCoords").Text = "N50 07,122 E010 00,000";
                ((Button)f.AcceptButton).PerformClick();
            });
            cb.SelectedIndex = 0;
            Assert.Equal("frmCoordEditor", dialogs[0].Substring(dialogs[0].IndexOf(": ") + 2));
            Assert.Equal("0,0", Item("GC1CCC").SubItems[2].Text);
            Assert.Equal("= N50° 07,122' E10° 00,000'", Get<ToolStripLabel>(fm, "lblStoKoords").Text);
        }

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
            OnModal(delegate (Form f)
            {
                frmCacheDisplay cd = (frmCacheDisplay)f;
                path = cd.PathToDescription;
                Assert.Contains("Entfernung von DEFAULT_HOME: 9,5 km, Richtung 90°", Get<Label>(f, "lblDistance").Text);
                Get<ComboBox>(f, "cbStatus").SelectedIndex = 2;
                ((Button)f.AcceptButton).PerformClick();
            });
            Select("GC1AAA");
            Call("lvCaches_DoubleClick");
            Assert.Equal(db.OutDir + Path.DirectorySeparatorChar + "GC1AAA_converted.html", path);
            Assert.Equal(2L, db.Scalar("SELECT Status FROM Caches WHERE Waypoint='GC1AAA'"));
            Assert.Equal("Alpha", db.Scalar("SELECT Name FROM Caches WHERE Waypoint='GC1AAA'"));
            Assert.True(Item("GC1AAA").Font.Strikeout);
            Assert.Equal(Color.Red, Item("GC1AAA").ForeColor);
        }

        [Fact]
        public void QuickSearch()
        {
            ThreeCaches();
            Open();
            ToolStripTextBox tb = Get<ToolStripTextBox>(fm, "tbQInfo");
            List<string> shown = new List<string>();
            Action<Form> showCache = delegate (Form f) { shown.Add(((frmCacheDisplay)f).Cache.Waypoint); f.DialogResult = DialogResult.Cancel; };
            int previewItems = 0;
            OnModal(showCache, showCache,
                delegate (Form f)
                {
                    CheckedListBox clb = Get<CheckedListBox>(f, "clbItems");
                    previewItems = clb.Items.Count;
                    clb.SetItemChecked(0, true);
                    clb.SetItemChecked(2, true);
                    ((Button)f.AcceptButton).PerformClick();
                },
                showCache, Answer(DialogResult.OK));

            tb.Text = " gc1bbb ";                // Waypoint
            Call("btnQuickinfo_Click");
            tb.Text = "Gamm";                    // ein Treffer im Namen
            Call("btnQuickinfo_Click");
            tb.Text = " by ";                    // mehrere Treffer: Auswahl, nur einer markierbar
            Call("btnQuickinfo_Click");
            tb.Text = "xyz";                     // keiner
            Call("btnQuickinfo_Click");
            tb.Text = "  ";                      // leer: nichts
            Call("btnQuickinfo_Click");

            Assert.Equal(new[] { "GC1BBB", "GC1CCC", "GC1CCC" }, shown.ToArray());
            Assert.Equal(3, previewItems);
            Assert.Equal(5, dialogs.Count);
            Assert.Contains("Kein Cache mit 'xyz'", dialogs[4]);
            Assert.Equal("", tb.Text);
        }

        [Fact]
        public void ContextMenuBrowserGoogleMapsAndCopyPath()
        {
            ThreeCaches();
            AddCache("GC1DDD", "Delta", 50.0, 10.0, 3, 0, db.OutDir);
            db.Scalar("UPDATE Caches SET LatKorr=50.2, LonKorr=10.2 WHERE Waypoint='GC1DDD'");
            string urls = FakeBrowser();
            Open();

            Select("GC1AAA");
            Call("mnuCL_ShowInBrowser_Click");
            Assert.Equal("file:///" + db.OutDir.TrimStart('/') + "/GC1AAA_converted.html", WaitForLine(urls));
            File.Delete(urls);
            Select("GC1DDD");
            Call("mnuCL_ShowInGoogleMaps_Click");
            Assert.Equal("http://maps.google.com/maps?q=GC1DDD+[Korrigierte+Position+-+gelöster+Mystery]%40N50.20000+E10.20000&z=11", WaitForLine(urls));

            Call("mnuCL_CopyPath_Click");
            Assert.Equal(Path.Combine(db.OutDir, "GC1DDD_converted.html"), Clipboard.GetText());

            // mehrere in Google Maps: die markierten oder alle
            List<int> counts = new List<int>();
            Action<Form> gm = delegate (Form f) { counts.Add(Get<List<CacheRec>>(f, "cacheList").Count); f.DialogResult = DialogResult.Cancel; };
            OnModal(gm, gm, Answer(DialogResult.OK));
            Select("GC1AAA", "GC1BBB");
            Call("mnuCL_ShowMultipleInGoogleMaps_Click", Get<ToolStripMenuItem>(fm, "mnuCL_ShowMarkedInGoogleMaps"), EventArgs.Empty);
            Call("mnuCL_ShowMultipleInGoogleMaps_Click", Get<ToolStripMenuItem>(fm, "mnuCL_ShowAllInGoogleMaps"), EventArgs.Empty);
            Select();
            Call("mnuCL_ShowMultipleInGoogleMaps_Click", Get<ToolStripMenuItem>(fm, "mnuCL_ShowMarkedInGoogleMaps"), EventArgs.Empty);
            Assert.Equal(new[] { 2, 4 }, counts.ToArray());
            Assert.Contains("Keine Einträge markiert", dialogs[2]);
        }

        [Fact]
        public void ContextMenuMarksAndWaypointLists()
        {
            ThreeCaches();
            db.Scalar("INSERT INTO WPList (Waypoint, FK_WPListNames) VALUES ('GC1BBB', 3)");
            Open();

            Call("mnuCL_MarkAll_Click");
            Assert.Equal(3, Selected().Length);
            Call("mnuCL_MarkNone_Click");
            Assert.Empty(Selected());
            Select("GC1AAA");
            Call("mnuCL_SwapMarks_Click");
            Assert.Equal(new[] { "GC1BBB", "GC1CCC" }, Selected());

            // die Caches einer Liste markieren (Ignoreliste)
            ToolStripComboBox cb = Get<ToolStripComboBox>(fm, "mnuCL_cbWPLists");
            Assert.Equal(3, cb.Items.Count);
            cb.SelectedIndex = 2;
            Assert.Equal(new[] { "GC1BBB" }, Selected());
            Assert.Equal(-1, cb.SelectedIndex);

            // markierte Caches in eine Liste (Arbeitsliste) aufnehmen
            Select("GC1AAA", "GC1CCC");
            Get<ToolStripComboBox>(fm, "mnuCL_cbWPLists2").SelectedIndex = 0;
            Assert.Equal(2L, db.Scalar("SELECT COUNT(*) FROM WPList WHERE FK_WPListNames=1 AND Waypoint IN ('GC1AAA','GC1CCC')"));
        }

        [Fact]
        public void DeleteMarkedCaches()
        {
            ThreeCaches();
            File.WriteAllText(Path.Combine(db.OutDir, "GC1AAA.html"), "");
            File.WriteAllText(Path.Combine(db.OutDir, "GC1AAA_map.png"), "");
            Open();
            OnModal(Answer(DialogResult.OK), Answer(DialogResult.No), Answer(DialogResult.Yes));
            Select();
            Call("mnuCL_DeleteCaches_Click");
            Select("GC1AAA");
            Call("mnuCL_DeleteCaches_Click");
            Assert.Equal(3, List.Items.Count);
            Call("mnuCL_DeleteCaches_Click");
            string[] left = Array.ConvertAll(Directory.GetFiles(db.OutDir), Path.GetFileName);
            Array.Sort(left);
            Assert.Equal(new[] { "GC1BBB_converted.html", "GC1CCC_converted.html" }, left);
            Assert.Equal(2, List.Items.Count);
            Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM Caches WHERE Waypoint='GC1AAA'"));
            Assert.Contains("Kein Cache markiert", dialogs[0]);
            Assert.Contains("Es sind 1 Caches markiert", dialogs[1]);
        }

        [Fact]
        public void DragCachesOntoFolder()
        {
            ThreeCaches();
            File.WriteAllText(Path.Combine(db.OutDir, "GC1AAA_map.png"), "");
            string sub = Path.Combine(db.OutDir, "Sub");
            Directory.CreateDirectory(sub);
            File.WriteAllText(Path.Combine(sub, "GC1CCC_converted.html"), "alt");
            Open();
            TreeNode node = Tree.Nodes[0].Nodes[0];
            Point pt = Tree.PointToScreen(new Point(node.Bounds.X + 5, node.Bounds.Y + node.Bounds.Height / 2));
            DataObject data = new DataObject(new string[] { "GC1AAA", "GC1CCC" });
            OnModal(Answer(DialogResult.No));
            Call("tvDir_DragDrop", Tree, new DragEventArgs(data, 0, pt.X, pt.Y, DragDropEffects.Move, DragDropEffects.Move));

            Assert.True(File.Exists(Path.Combine(sub, "GC1AAA_converted.html")));
            Assert.True(File.Exists(Path.Combine(sub, "GC1AAA_map.png")));
            Assert.False(File.Exists(Path.Combine(db.OutDir, "GC1AAA_map.png")));
            Assert.Equal("alt", File.ReadAllText(Path.Combine(sub, "GC1CCC_converted.html")));
            Assert.True(File.Exists(Path.Combine(db.OutDir, "GC1CCC_converted.html")));
            Assert.Contains("existiert bereits", dialogs[0]);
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
            object ddm = Get<object>(fm, "m_DragDropManager");
            DataObject data = new DataObject(DataFormats.FileDrop, new string[] { gpx, other });
            DragEventArgs enter = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            ddm.GetType().GetMethod("OnDragEnter", Priv).Invoke(ddm, new object[] { fm, enter });
            Assert.Equal(DragDropEffects.Copy, enter.Effect);
            Assert.True(fm.AllowDrop);

            string importForm = null;
            OnModal(delegate (Form f)
            {
                importForm = f.GetType().Name;
                // Zusatzwegpunkte werden beim Anzeigen eingelesen
                Pump(() => Get<TextBox>(f, "tbProt").Text.Contains("PK2BBB"));
                f.DialogResult = DialogResult.OK;
            }, Answer(DialogResult.OK));
            ddm.GetType().GetMethod("OnDragDrop", Priv).Invoke(ddm, new object[] { fm, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy) });
            Pump(() => dialogs.Count == 2);
            Assert.Equal("frmReadGPX2DB", importForm);
            Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM Waypoints WHERE Waypoint='PK2BBB'"));
            Assert.Contains("Kann Datei '" + other + "' nicht verarbeiten", dialogs[1]);
        }

        [Fact]
        public void AboutAndQuit()
        {
            Open();
            string about = null;
            OnModal(delegate (Form f)
            {
                about = "";
                foreach (Control c in f.Controls)
                    about += c.Text + "|";
                f.DialogResult = DialogResult.OK;
            });
            Call("mmuAbout_Click");
            Assert.Contains(Global.VersionInfo, about);
            Assert.Contains(Global.VersionDate, about);
            Call("mnuDateiBeenden_Click");
            Assert.False(fm.Visible);
        }
    }
}
