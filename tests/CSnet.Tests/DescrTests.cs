using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using cs;
using Xunit;
using static CSnet.Tests.Reflect;

namespace CSnet.Tests
{
    // "Beschreibungen laden" (frmLoadDescr) und "Cachebeschreibungen erzeugen" (frmCreateDescr)
    // mit dem Stand-in stubs/gcserver.py als Proxy für geocaching.com, Bilder und Karten.
    public class DescrTests : IDisposable
    {
        private readonly TestDb db = new TestDb();
        private Process server;

        public void Dispose()
        {
            if (server != null && !server.HasExited)
            {
                server.Kill();
                server.WaitForExit(5000);
            }
            db.Dispose();
        }

        // Stand-in auf einem freien Port starten und die Proxy-Einstellungen darauf setzen
        private void StartServer()
        {
            string dir = TestDb.BinDir;
            while (!File.Exists(Path.Combine(dir, "stubs", "gcserver.py")))
                dir = Path.GetDirectoryName(dir);
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            ProcessStartInfo psi = new ProcessStartInfo("python3",
                "\"" + Path.Combine(dir, "stubs", "gcserver.py") + "\" --gpx \"" + TestDb.Data("descr.gpx") +
                "\" --port " + port + " --db \"" + Path.Combine(db.Dir, "cache.db") + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            server = Process.Start(psi);
            Assert.StartsWith("gcserver listening", server.StandardOutput.ReadLine());
            Params.Set("UseProxyServer", true);
            Params.Set("ProxyServerAddress", "127.0.0.1");
            Params.Set("ProxyServerPort", port.ToString());
            Params.Set("LoadDescrDelay", 1);
        }

        // Cache wie aus einer GPX-Datei; descr == null: ohne Beschreibung
        private void AddCache(string wp, string name, int status, string longDescr, int isHtml)
        {
            db.Scalar("INSERT OR IGNORE INTO Persons (ID_Persons, Name) VALUES (7, 'Anna')");
            db.Scalar("INSERT INTO Caches (Waypoint, Lat, Lon, Name, NameAndOwner, PlacedBy, DateHidden, FK_Owner, FK_Type, FK_Size, " +
                "FK_Country, FK_State, Difficulty, Terrain, ShortDesc, ShortDescIsHTML, LongDesc, LongDescIsHtml, Hints, Status, LatKorr, LonKorr, LastUpdated) " +
                "VALUES ('" + wp + "', 52.375, 9.735, '" + name + "', '" + name + " by Anna', 'Anna', '2008-10-15 00:00:00', 7, 1, 3, 79, 142, 1.5, 2, " +
                (longDescr == null ? "'', 1, '', 1" : "'Kurz.', " + isHtml + ", '" + longDescr.Replace("'", "''") + "', " + isHtml) +
                ", 'Unter dem Stein', " + status + ", 52.375, 9.735, '2008-12-01 10:00:00')");
        }

        private void AddToList(string wp, int list)
        {
            db.Scalar("INSERT INTO WPList (Waypoint, FK_WPListNames) VALUES ('" + wp + "', " + list + ")");
        }

        private void AddLog(int id, string wp, string date, int type, string finder, string text)
        {
            db.Scalar("INSERT OR IGNORE INTO Persons (ID_Persons, Name) VALUES (" + (100 + id) + ", '" + finder + "')");
            db.Scalar("INSERT INTO Logs (ID_Logs, Logdate, FK_Logtypes, FK_Finder, Logtext, Waypoint) VALUES (" + id + ", '" + date +
                " 19:00:00', " + type + ", " + (100 + id) + ", '" + text + "', '" + wp + "')");
        }

        private const string LongDescr = "<body><style>p {margin:0}</style><p><font color=\"red\" face=\"Arial\">Rote Mühle</font> am " +
            "<a href=\"http://www.example.org/teich\">Teich</a>.</p><br><table><tr><td>Stufe</td><td>3</td></tr></table>" +
            "<img src=\"http://fotos.example.org/bilder/Turm.png\" /></body>";

        [Fact]
        public void LoadDescr_WorkList_SavesPageImagesAndMap()
        {
            StartServer();
            AddCache("GC1A2B3", "Mühlenblick", 0, null, 1);
            AddToList("GC1A2B3", 1);
            using (frmLoadDescr f = new frmLoadDescr())
            {
                f.Show();
                Get<CheckBox>(f, "ckLoadImages").Checked = true;
                Get<CheckBox>(f, "ckLoadRemoteImages").Checked = true;
                Get<TextBox>(f, "tbExcludeURL").Text = "nirgendwo.invalid  keinbild ";
                Get<CheckBox>(f, "ckLoadMap").Checked = true;
                Get<ComboBox>(f, "cbMapsize").SelectedIndex = 1;
                Click(f, "btnLoad_Click");
                TextBox prot = Get<TextBox>(f, "tbProt");
                Dialogs.WaitFor(() => prot.Text.Contains("Ladevorgang vollständig abgeschlossen"), 60);
                Assert.Contains("Ladevorgang vollständig abgeschlossen", prot.Text);
                Assert.DoesNotContain("Error", prot.Text);
                f.Close();
            }
            Assert.Contains("<span id=\"ctl00_ContentBody_CacheName\">Mühlenblick</span>",
                File.ReadAllText(Path.Combine(db.OutDir, "GC1A2B3.html")));
            using (Image map = Image.FromFile(Path.Combine(db.OutDir, "GC1A2B3_map.gif")))
                Assert.Equal(new Size(400, 300), map.Size);
            using (Image img = Image.FromFile(Path.Combine(db.OutDir, "GC1A2B3_i1.jpg")))
                Assert.Equal(new Size(120, 90), img.Size);
            Assert.True(File.Exists(Path.Combine(db.OutDir, "GC1A2B3_i2.png")));
            Assert.Equal("Image,RemoteImage,Traveller", db.Scalar("SELECT group_concat(ObjectType) FROM (SELECT ObjectType FROM CacheObjects WHERE Waypoint='GC1A2B3' ORDER BY ObjectType)"));
            Assert.Equal(4L, db.Scalar("SELECT count(*) FROM TempCacheLogs WHERE Waypoint='GC1A2B3' AND FK_Logtypes IN (1, 2)"));
        }

        [Fact]
        public void LoadDescr_SkipRules()
        {
            AddCache("GC1A2B3", "Mühlenblick", 0, null, 1);         // wird geladen
            AddCache("GC2C4D5", "Waldweg", 2, null, 1);             // archiviert
            AddCache("GC3E6F7", "Mit GPX", 0, "Text", 0);           // GPX-Beschreibung vorhanden
            AddCache("GC4A1A1", "Vorhanden", 0, null, 1);           // Datei vorhanden
            AddCache("GC5B2B2", "Ignoriert", 0, null, 1);           // in der Ignoreliste
            foreach (string wp in new string[] { "GC1A2B3", "GC2C4D5", "GC3E6F7", "GC4A1A1", "GC5B2B2", "GC9FEHLT" })
                AddToList(wp, 1);
            AddToList("GC5B2B2", 3);
            File.WriteAllText(Path.Combine(db.OutDir, "GC4A1A1.html"), "alt");
            using (frmLoadDescr f = new frmLoadDescr())
            {
                f.Show();
                Get<CheckBox>(f, "ckLoadMap").Checked = false;
                Get<RadioButton>(f, "rbGPX1").Checked = true;
                Get<RadioButton>(f, "rbExist2").Checked = true;
                Get<TextBox>(f, "tbDays").Text = "14";
                Get<CheckBox>(f, "ckArchived").Checked = true;
                Get<CheckBox>(f, "ckIgnoreByList").Checked = true;
                CheckedListBox lists = Get<CheckedListBox>(f, "clbLists");
                lists.SetItemChecked(lists.Items.IndexOf("Ignoreliste"), true);
                Click(f, "btnLoad_Click");
                Get<Timer>(f, "tmrLoad").Stop();
                List<ObjectToLoad> queue = Get<List<ObjectToLoad>>(f, "ObjToLoad");
                Assert.Equal(2, queue.Count);
                Assert.Equal(LoadObjectKind.Dummy, queue[0].ObjKind);
                Assert.Equal("GC1A2B3", queue[1].Cache.Waypoint);
                Assert.Equal(Path.Combine(db.OutDir, "GC1A2B3.html"), queue[1].Filename);
                Assert.Equal("1", Get<Label>(f, "lblArchived").Text);
                Assert.Equal("1", Get<Label>(f, "lblExistGPX").Text);
                Assert.Equal("1", Get<Label>(f, "lblDescrExist").Text);
                Assert.Equal("1", Get<Label>(f, "lblInLists").Text);
                Assert.Equal("1", Get<Label>(f, "lblOtherReason").Text);
                Assert.Equal("5", Get<Label>(f, "lblDescrNotLoaded").Text);
                f.Close();
            }
        }

        [Fact]
        public void LoadDescr_EmptyWorkList_ShowsMessage()
        {
            using (Dialogs dlg = new Dialogs())
            using (frmLoadDescr f = new frmLoadDescr())
            {
                f.Show();
                Assert.False(f.Visible);
                Assert.StartsWith("Die Arbeitsliste enthält keine Einträge.", dlg.All);
            }
        }

        [Fact]
        public void LoadDescr_ListNameError_ShowsMessage()
        {
            AddCache("GC1A2B3", "Mühlenblick", 0, null, 1);
            AddToList("GC1A2B3", 1);
            db.Scalar("INSERT INTO WPListNames (ListName) VALUES (NULL)");
            using (Dialogs dlg = new Dialogs())
            using (frmLoadDescr f = new frmLoadDescr())
            {
                f.Show();
                Assert.StartsWith("Fehler beim Lesen der Listennamen", dlg.All);
                f.Close();
            }
        }

        [Fact]
        public void QuickPreview_EncodesTextAndReportsLogErrors()
        {
            AddCache("GC2C4D5", "Waldweg", 0, "Weg <3 km> & Bach", 0);
            AddLog(1, "GC2C4D5", "gestern", 2, "Emil", "TFTC");
            using (frmQuickPreview f = new frmQuickPreview(new CacheRec("GC2C4D5", true)))
            {
                Call(f, "frmQuickPreview_Shown", f, EventArgs.Empty);
                Assert.Contains("<p>Weg &lt;3 km&gt; &amp; Bach</p>", Get<string>(f, "document"));
                Call(f, "GetLogs");
                Assert.NotEqual("", Get<string>(f, "CacheLogs"));
            }
        }

        // frmCreateDescr, wie das Menü es anlegt, mit dem ausgelieferten Template
        private frmCreateDescr NewCreateDescr()
        {
            Params.Set("NumberOfHomes", 1);
            Params.Set("HomeName0", "Zuhause");
            Params.Set("HomeLat0", 52.4);
            Params.Set("HomeLon0", 9.7);
            Global.ReadAllHomes();
            frmCreateDescr f = new frmCreateDescr();
            f.Show();
            Get<TextBox>(f, "tbTemplate").Text = Path.Combine(TestDb.BinDir, "template.html");
            Get<ComboBox>(f, "cbHomes").SelectedIndex = 0;
            Get<ComboBox>(f, "cbLoganz").SelectedIndex = 0;   // 3 Logs
            foreach (string ck in new string[] { "ckRmBody", "ckRmStyle", "ckRmFont", "ckRmImg", "ckRmColors", "ckRmLinks", "ckRmTables", "ckRmAllHtml", "ckKeep" })
                Get<CheckBox>(f, ck).Checked = false;
            return f;
        }

        private string Converted(string wp)
        {
            return File.ReadAllText(Path.Combine(db.OutDir, wp + "_converted.html"));
        }

        [Fact]
        public void CreateDescr_FromDatabase_HintsLogsDistance()
        {
            AddCache("GC1A2B3", "Mühlenblick", 0, LongDescr, 1);
            AddCache("GC2C4D5", "Waldweg", 0, "Start am Parkplatz.\nDann dem Weg folgen.", 0);
            AddToList("GC1A2B3", 1);
            AddToList("GC2C4D5", 1);
            AddLog(1, "GC1A2B3", "2008-10-16", 2, "Emil", "Erster!");
            AddLog(2, "GC1A2B3", "2008-10-25", 1, "Dirk", "Leider nichts.");
            AddLog(3, "GC1A2B3", "2008-11-02", 2, "Carla", "Schnell gefunden");
            AddLog(4, "GC1A2B3", "2008-11-20", 2, "Fritz", "Auch gefunden");
            string distance = Coord.Distance(52.4, 9.7, 52.375, 9.735).ToString("F1");
            string[] hints = { "Unter dem Stein", Global.ROT13("Unter dem Stein"),
                               "<span style=\"color:white; background-color:white\">Unter dem Stein</span>" };
            using (frmCreateDescr f = NewCreateDescr())
            {
                for (int i = 0; i < 3; i++)
                {
                    Get<ComboBox>(f, "cbHints").SelectedIndex = i;
                    Click(f, "btnStart_Click");
                    string html = Converted("GC1A2B3");
                    Assert.Contains("<p>" + hints[i] + "</p>", html);
                    if (i > 0)
                        Assert.DoesNotContain("<p>Unter dem Stein</p>", html);
                }
                f.Close();
            }
            string c1 = Converted("GC1A2B3");
            Assert.Contains("<h2>Mühlenblick</h2>", c1);
            Assert.Contains("Entfernung: " + distance + " km von Zuhause", c1);
            Assert.Contains("Fritz", c1);
            Assert.Contains("Dirk", c1);
            Assert.DoesNotContain("Emil", c1);                    // nur die 3 neuesten Logs
            Assert.Contains("icon_smile.gif\" alt=\"\" /> Found it <b>Carla</b>", c1);
            Assert.Contains("Quelle: Datenbank (GPX)", c1);
            // Textbeschreibung: Zeilenumbrüche werden zu <br />
            Assert.Contains("Start am Parkplatz.<br />Dann dem Weg folgen.", Converted("GC2C4D5"));

            // gespeicherter Standort inzwischen gelöscht; ohne Logs und Hints; ein zweiter Klick während des Laufs
            Params.Set("CreateDescrHome", 3);
            Global.SHOW_DIALOGS = true;
            using (Dialogs dlg = new Dialogs())
            using (frmCreateDescr f = NewCreateDescr())
            {
                Get<CheckBox>(f, "ckLogs").Checked = false;
                Get<CheckBox>(f, "ckHints").Checked = false;
                Button start = Get<Button>(f, "btnStart");
                // der zweite Klick kommt im ersten DoEvents des Laufs an
                f.BeginInvoke(new MethodInvoker(delegate { start.PerformClick(); }));
                start.PerformClick();
                Assert.Equal(new[] { "2 Beschreibungen konvertiert." }, dlg.Texts);
            }
            string c2 = Converted("GC1A2B3");
            Assert.DoesNotContain("Fritz", c2);
            Assert.DoesNotContain("Unter dem Stein", c2);
        }

        [Fact]
        public void CreateDescr_ReadAndWriteErrors_ShowMessages()
        {
            AddCache("GC1A2B3", "Mühlenblick", 0, "Text", 1);
            AddToList("GC1A2B3", 1);
            AddLog(1, "GC1A2B3", "gestern", 2, "Emil", "Erster!");
            using (Dialogs dlg = new Dialogs())
            {
                using (frmCreateDescr f = NewCreateDescr())
                    Click(f, "btnStart_Click");
                Assert.StartsWith("Fehler beim Lesen der Logs von GC1A2B3", dlg.All);
                Params.Set("OutputDir", Path.Combine(db.Dir, "fehlt"));
                using (frmCreateDescr f = NewCreateDescr())
                    Click(f, "btnStart_Click");
                Assert.StartsWith("Fehler beim Schreiben von 1 Beschreibung", dlg.Texts[dlg.Texts.Count - 1]);
            }
        }

        [Fact]
        public void CreateDescr_HtmlReformatOptions()
        {
            AddCache("GC1A2B3", "Mühlenblick", 0, LongDescr, 1);
            AddToList("GC1A2B3", 1);
            // Option -> was verschwinden muss, was bleiben muss
            string[][] cases = {
                new string[] { "ckRmBody", "<body><style>", "Rote Mühle" },
                new string[] { "ckRmStyle", "<style>", "<font color" },
                new string[] { "ckRmFont", "<font", "Rote Mühle" },
                new string[] { "ckRmImg", "Turm.png", "<table>" },
                new string[] { "ckRmColors", "color=\"red\"", "<font face=\"Arial\">" },
                new string[] { "ckRmLinks", "example.org/teich", "am Teich." },
                new string[] { "ckRmTables", "<td>", "Stufe 3 <br />" },
                new string[] { "ckRmAllHtml", "<font", "Rote Mühle am Teich.<br>Stufe3" },
            };
            using (frmCreateDescr f = NewCreateDescr())
            {
                foreach (string[] c in cases)
                {
                    foreach (string[] other in cases)
                        Get<CheckBox>(f, other[0]).Checked = other == c;
                    Click(f, "btnStart_Click");
                    string html = Converted("GC1A2B3");
                    Assert.True(!html.Contains(c[1]) && html.Contains(c[2]), c[0] + ": " + html);
                }
                f.Close();
            }
        }

        [Fact]
        public void CreateDescr_CacheObjects_MinSizeAndTravelBugs()
        {
            AddCache("GC1A2B3", "Mühlenblick", 0, "Text", 1);
            AddToList("GC1A2B3", 1);
            string big = Path.Combine(db.OutDir, "GC1A2B3_i1.jpg");
            string small = Path.Combine(db.OutDir, "GC1A2B3_i2.png");
            using (Bitmap b = new Bitmap(120, 90)) b.Save(big, System.Drawing.Imaging.ImageFormat.Png);
            using (Bitmap b = new Bitmap(40, 20)) b.Save(small, System.Drawing.Imaging.ImageFormat.Png);
            db.Scalar("INSERT INTO CacheObjects (Waypoint, Filename, Name, Description, URL, ObjectType) VALUES " +
                "('GC1A2B3', '" + big + "', 'Dose', 'Am Baum', 'http://img.geocaching.com/cache/a1b2c3.jpg', 'Image'), " +
                "('GC1A2B3', '" + small + "', 'Fremdserverbild 1', '', 'http://fotos.example.org/bilder/Turm.png', 'RemoteImage'), " +
                "('GC1A2B3', NULL, 'Frosch', '', 'http://www.geocaching.com/track/details.aspx?guid=5001', 'Traveller'), " +
                "('GC1A2B3', NULL, 'Kröte', '', 'http://www.geocaching.com/track/details.aspx?guid=5002', 'Traveller')");
            using (frmCreateDescr f = NewCreateDescr())
            {
                Get<CheckBox>(f, "ckImages").Checked = true;
                Get<ComboBox>(f, "cbMinsize").SelectedIndex = 2;   // 50 Pixel
                Click(f, "btnStart_Click");
                string html = Converted("GC1A2B3");
                Assert.Contains("<img src=\"GC1A2B3_i1.jpg\"><br />Dose<br />Am Baum<br />", html);
                Assert.DoesNotContain("GC1A2B3_i2.png", html);
                Assert.Contains("2 momentane Traveller: <a href=\"http://www.geocaching.com/track/details.aspx?guid=5001\">Frosch</a>, " +
                    "<a href=\"http://www.geocaching.com/track/details.aspx?guid=5002\">Kröte</a>", html);

                Get<ComboBox>(f, "cbMinsize").SelectedIndex = 0;   // alle
                Click(f, "btnStart_Click");
                Assert.Contains("<img src=\"GC1A2B3_i2.png\">", Converted("GC1A2B3"));

                Get<CheckBox>(f, "ckImages").Checked = false;
                Click(f, "btnStart_Click");
                Assert.DoesNotContain("GC1A2B3_i1.jpg", Converted("GC1A2B3"));
                f.Close();
            }
        }

        // Seite vom Stand-in laden, wie frmLoadDescr es tut
        private void DownloadPage(string wp)
        {
            WebClient wc = new WebClient();
            wc.Proxy = new WebProxy("127.0.0.1", Params.GetInt("ProxyServerPort", 0));
            wc.DownloadFile("http://www.geocaching.com/seek/cache_details.aspx?wp=" + wp + "&decrypt=y&log=y",
                Path.Combine(db.OutDir, wp + ".html"));
        }

        [Fact]
        public void CreateDescr_FromDownloadedPage_ImagesTravelBugsWriteBack()
        {
            StartServer();
            AddCache("GC1A2B3", "Alter Name", 0, null, 1);
            AddToList("GC1A2B3", 1);
            DownloadPage("GC1A2B3");
            db.Scalar("DELETE FROM Persons WHERE ID_Persons=7");   // Owner nicht in der Datenbank: aus dem Seitentitel
            using (frmCreateDescr f = NewCreateDescr())
            {
                Get<CheckBox>(f, "ckImages").Checked = true;
                Get<CheckBox>(f, "ckWriteToDB").Checked = true;
                Click(f, "btnStart_Click");
                f.Close();
            }
            string html = Converted("GC1A2B3");
            Assert.Contains("<h2>Mühlenblick</h2>", html);
            Assert.Contains("<img src=\"GC1A2B3_i1.jpg\"><br />Dose<br />Die Dose am Baum<br />", html);
            Assert.Contains("<img src=\"GC1A2B3_i2.png\"><br />Fremdserverbild 1<br />", html);
            Assert.Contains("1 momentaner Traveller: <a href=\"http://www.geocaching.com/track/details.aspx?guid=5001\">Reisender Frosch</a>", html);
            Assert.Contains("icon_sad.gif\" alt=\"\" /> Didn't find it <b>Dirk</b>", html);
            Assert.Contains("Quelle: geladene Beschreibung", html);
            Assert.Equal("Mühlenblick by Anna", db.Scalar("SELECT NameAndOwner FROM Caches WHERE Waypoint='GC1A2B3'"));
            Assert.Contains("Rote Mühle", (string)db.Scalar("SELECT LongDesc FROM Caches WHERE Waypoint='GC1A2B3'"));
            Assert.Equal("Unter dem Stein", db.Scalar("SELECT Hints FROM Caches WHERE Waypoint='GC1A2B3'"));
        }

        [Fact]
        public void CreateDescr_SourceRules()
        {
            // GC1A2B3: Datenbank und geladene Seite; GC2C4D5: weder noch; GC3E6F7: Ergebnis schon vorhanden
            AddCache("GC1A2B3", "Mühlenblick", 0, "Aus der GPX-Datei", 1);
            AddCache("GC2C4D5", "Waldweg", 0, null, 1);
            AddCache("GC3E6F7", "Behalten", 0, "Text", 1);
            foreach (string wp in new string[] { "GC1A2B3", "GC2C4D5", "GC3E6F7" })
                AddToList(wp, 1);
            File.WriteAllText(Path.Combine(db.OutDir, "GC1A2B3.html"), "");
            File.WriteAllText(Path.Combine(db.OutDir, "GC3E6F7_converted.html"), "alt");
            using (frmCreateDescr f = NewCreateDescr())
            {
                Get<CheckBox>(f, "ckKeep").Checked = true;
                Get<CheckBox>(f, "ckWriteToDB").Checked = false;
                Get<RadioButton>(f, "rbUseGPX").Checked = true;
                Click(f, "btnStart_Click");
                Assert.Contains("Aus der GPX-Datei", Converted("GC1A2B3"));
                Assert.False(File.Exists(Path.Combine(db.OutDir, "GC2C4D5_converted.html")));
                Assert.Equal("alt", Converted("GC3E6F7"));

                File.Delete(Path.Combine(db.OutDir, "GC1A2B3_converted.html"));
                Get<RadioButton>(f, "rbUseLoaded").Checked = true;
                Click(f, "btnStart_Click");
                Assert.Contains("Beim Parsen des Caches mit Waypoint GC1A2B3 ist der Fehler Nummer", Converted("GC1A2B3"));

                // neueste: die Datei ist neuer als LastUpdated 2008
                File.Delete(Path.Combine(db.OutDir, "GC1A2B3_converted.html"));
                Get<RadioButton>(f, "rbUseNewest").Checked = true;
                Click(f, "btnStart_Click");
                Assert.Contains("Quelle: geladene Beschreibung", Converted("GC1A2B3"));
                f.Close();
            }
            Assert.Equal("Aus der GPX-Datei", db.Scalar("SELECT LongDesc FROM Caches WHERE Waypoint='GC1A2B3'"));
        }
    }
}
