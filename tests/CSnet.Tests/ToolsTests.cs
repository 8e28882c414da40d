/*
 * Tests the forms behind the buddy list, SQL command, waypoint collector and tools menus, plus the
 * Coord distance, bearing and projection helpers. Most tests build a form without showing it, fill
 * its controls through Reflect.Get, invoke a click handler by name and read the controls back.
 * Tests that touch the database wrap the form in a TestDb, which also sets the thread culture to
 * de-DE. Message boxes are captured through Dialogs, so error paths can be asserted by their text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using cs;
using Xunit;
using static CSnet.Tests.Reflect;

namespace CSnet.Tests
{
    // Die Formulare der Menüs Buddyliste, DML-Kommandos, Waypoint-Collector und Tools, dazu Coord
    public class ToolsTests
    {
        /// <summary>
        /// Copies the items into a string array, which works only while every item is a string.
        /// Assert.Equal then compares the items in order.
        /// </summary>
        private static string[] Items(ListBox lb)
        {
            string[] items = new string[lb.Items.Count];
            lb.Items.CopyTo(items, 0);
            return items;
        }

        [Fact]
        public void CoordSouthernLatitudes()
        {
            // One degree of longitude at the equator is about 111.2 km, checked to one decimal.
            Assert.Equal(111.2, Coord.Distance(0, 10, 0, 11), 1);
            // Along 10°S, ten degrees of longitude come to 1112 × cos 10° ≈ 1095 km.
            Assert.Equal(1095, Coord.Distance(-10, 10, -10, 20), 0);
            double dist = 0, angle = 0;
            // The start bearing is only near east, since the great-circle course between two
            // points on the same parallel is not exactly 90°. The range 85–95 allows for that.
            Assert.True(Coord.DistanceAndAngle(-10, 10, -10, 20, ref dist, ref angle));
            Assert.Equal(1095, dist, 0);
            Assert.InRange(angle, 85, 95);
            // Going one degree south from the equator gives 111.2 km at a bearing of 180°.
            Assert.True(Coord.DistanceAndAngle(0, 10, -1, 10, ref dist, ref angle));
            Assert.Equal(111.2, dist, 1);
            Assert.Equal(180, angle, 1);
            double lat, lon;
            // Projecting 111.3 km at bearing 0 from 10°S lands near 9°S with the longitude
            // unchanged. At bearing 180 it lands near 11°S.
            Assert.True(Coord.ProjectWaypoint(-10, 10, 111.3, 0, out lat, out lon));
            Assert.Equal(-9, lat, 1);
            Assert.Equal(10, lon, 3);
            Assert.True(Coord.ProjectWaypoint(-10, 10, 111.3, 180, out lat, out lon));
            Assert.Equal(-11, lat, 1);
        }

        [Fact]
        public void GCVoteLoadsAfterAnEmptyList()
        {
            // The proxy points at local port 1. The first load, with an empty WaypointList, must
            // not keep the second load from creating the web client.
            using (TestDb db = new TestDb())
            using (frmGCVote f = new frmGCVote())
            {
                Params.Set("UseProxyServer", true);
                Params.Set("ProxyServerAddress", "127.0.0.1");
                Params.Set("ProxyServerPort", "1");
                f.PerformLoad();
                f.WaypointList.Add("GC23734");
                f.PerformLoad();
                Assert.NotNull(Get<System.Net.WebClient>(f, "client"));
            }
        }

        [Fact]
        public void BuddyAddAndRemove()
        {
            using (TestDb db = new TestDb())
            {
                db.Scalar("INSERT INTO Persons (ID_Persons, Name, IsBuddy) VALUES (7, 'Hugo', 0)");
                frmBuddy f = new frmBuddy();
                Get<TextBox>(f, "tbName").Text = "Hugo";
                // Adding by name fills the list box, inserts into Buddies and sets IsBuddy on the
                // matching Persons row. Removing undoes all three.
                Click(f, "btnAdd_Click");
                ListBox lb = Get<ListBox>(f, "lbBuddies");
                Assert.Equal(new string[] { "Hugo" }, Items(lb));
                Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM Buddies WHERE Name='Hugo'"));
                // Convert.ToInt64 keeps the check independent of the .NET type the IsBuddy column
                // comes back as.
                Assert.Equal(1L, Convert.ToInt64(db.Scalar("SELECT IsBuddy FROM Persons WHERE ID_Persons=7")));

                lb.SelectedIndex = 0;
                Click(f, "btnRemove_Click");
                Assert.Equal(0, lb.Items.Count);
                Assert.Equal(0L, db.Scalar("SELECT COUNT(*) FROM Buddies"));
                Assert.Equal(0L, Convert.ToInt64(db.Scalar("SELECT IsBuddy FROM Persons WHERE ID_Persons=7")));

                // leerer Name wird nicht eingetragen
                using (Dialogs dlg = new Dialogs())
                {
                    // A name made only of spaces is rejected with a message, and Buddies stays
                    // empty.
                    Get<TextBox>(f, "tbName").Text = "  ";
                    Click(f, "btnAdd_Click");
                    Assert.Equal("Bitte einen Namen eingeben.", dlg.All);
                }
                Assert.Equal(0L, db.Scalar("SELECT COUNT(*) FROM Buddies"));
            }
        }

        [Fact]
        public void SqlCommandChangesTheDatabase()
        {
            using (TestDb db = new TestDb())
            {
                frmSQL f = new frmSQL();
                Get<TextBox>(f, "tbSQL").Text = "INSERT INTO Buddies (Name) VALUES ('Erna')";
                Click(f, "btnExecute_Click");
                Label lblResult = Get<Label>(f, "lblResult");
                // The label reports the number of affected rows. A failing statement puts the
                // error text, which includes the table name, after "Fehler: ".
                Assert.Equal("Kommando ausgeführt, 1 Zeile(n) betroffen.", lblResult.Text);
                Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM Buddies WHERE Name='Erna'"));

                Get<TextBox>(f, "tbSQL").Text = "DELETE FROM GibtEsNicht";
                Click(f, "btnExecute_Click");
                Assert.StartsWith("Fehler: ", lblResult.Text);
                Assert.Contains("GibtEsNicht", lblResult.Text);
            }
        }

        [Fact]
        public void WaypointCollectorCollectsMovesAndRemoves()
        {
            using (TestDb db = new TestDb())
            {
                frmWPCol f = new frmWPCol();
                ComboBox cbList = Get<ComboBox>(f, "cbList");
                Assert.Equal("Arbeitsliste", cbList.Text);
                // GC1A2B3 appears twice in the text but is collected once, so two codes land in
                // list 1, with GC12345 first.
                Get<TextBox>(f, "tbText").Text = "Heute GC1A2B3 und GC12345 gefunden, morgen GC1A2B3 noch mal.";
                Click(f, "btnCollect_Click");
                ListBox lb = Get<ListBox>(f, "lbWaypoints");
                Assert.Equal(new string[] { "GC12345", "GC1A2B3" }, Items(lb));
                Assert.Equal(2L, db.Scalar("SELECT COUNT(*) FROM WPList WHERE FK_WPListNames=1"));

                lb.SetSelected(0, true);
                // Target index 1 is list 2. Moving removes the code from the shown list and
                // reassigns its WPList row.
                Get<ComboBox>(f, "cbTarget").SelectedIndex = 1;
                Click(f, "btnMove_Click");
                Assert.Equal(new string[] { "GC1A2B3" }, Items(lb));
                Assert.Equal("GC12345", db.Scalar("SELECT Waypoint FROM WPList WHERE FK_WPListNames=2"));

                lb.SetSelected(0, true);
                Click(f, "btnRemove_Click");
                Assert.Equal(0, lb.Items.Count);
                Assert.Equal(0L, db.Scalar("SELECT COUNT(*) FROM WPList WHERE FK_WPListNames=1"));
            }
        }

        [Fact]
        public void GoogleMapsLinksGiveCoordinates()
        {
            frmGMKoords f = new frmGMKoords();
            TextBox tbLink = Get<TextBox>(f, "tbLink");
            TextBox tbCoords = Get<TextBox>(f, "tbCoords");
            // The ll parameter holds lat,lon, and the negative longitude means west. The expected
            // text comes from Coord.CoordString, so the format is defined in one place.
            tbLink.Text = "http://maps.google.de/maps?f=q&hl=de&ll=50.1234,-8.5&z=14";
            Click(f, "btnConvert_Click");
            Assert.Equal(Coord.CoordString(50.1234, -8.5), tbCoords.Text);
        }

        [Fact]
        public void SunriseAndSunsetInLocalTime()
        {
            using (new TestDb())
            {
                // The form takes its start coordinates from the first home.
                Global.ALL_HOMES = new List<Coord.NamedCoord> { new Coord.NamedCoord(52.52, 13.405, "Berlin") };
                frmSunrise f = new frmSunrise();
                Assert.Equal(Coord.CoordString(52.52, 13.405), Get<TextBox>(f, "tbCoords").Text);
                Get<DateTimePicker>(f, "dtpDate").Value = new DateTime(2024, 6, 21);
                Click(f, "btnCalc_Click");
                // Berlin, 21.6.2024: Aufgang 02:43 UTC, Untergang 19:33 UTC
                AssertTime(new DateTime(2024, 6, 21, 2, 43, 0, DateTimeKind.Utc), Get<Label>(f, "lblSunrise").Text, "Sonnenaufgang: ");
                AssertTime(new DateTime(2024, 6, 21, 19, 33, 0, DateTimeKind.Utc), Get<Label>(f, "lblSunset").Text, "Sonnenuntergang: ");

                // At 78°13'N in midsummer the sun stays up, so only the message is shown.
                Get<TextBox>(f, "tbCoords").Text = "N78 13.000 E015 39.000";
                Click(f, "btnCalc_Click");
                Assert.Equal("Die Sonne geht an diesem Tag nicht unter.", Get<Label>(f, "lblSunrise").Text);
            }
        }

        /// <summary>
        /// Compares the shown HH:mm with the UTC time converted to the machine's local zone, within
        /// 2 minutes, so the test passes in any time zone.
        /// </summary>
        private static void AssertTime(DateTime utc, string text, string prefix)
        {
            Assert.StartsWith(prefix, text);
            TimeSpan shown = TimeSpan.ParseExact(text.Substring(prefix.Length, 5), "hh\\:mm", CultureInfo.InvariantCulture);
            Assert.InRange(Math.Abs((shown - utc.ToLocalTime().TimeOfDay).TotalMinutes), 0, 2);
        }

        [Fact]
        public void WaypointProjectionAndDistance()
        {
            frmWPCalc f = new frmWPCalc();
            Get<TextBox>(f, "tbStart").Text = "N50 00.000 E010 00.000";
            // The distance is in metres. At 50°N one minute of longitude is 1.852 × cos 50° ≈ 1.19
            // km, so 1 km east is about 0.839 minutes.
            Get<TextBox>(f, "tbDistance").Text = "1000";
            Get<TextBox>(f, "tbAngle").Text = "90";
            Click(f, "btnProject_Click");
            Assert.Equal("N50° 00,000' E10° 00,839'", Get<TextBox>(f, "tbTarget").Text);

            // One degree north is 6371 × π / 180 ≈ 111.195 km at bearing 0. The expected text is
            // built with ToString, so it follows the current culture's separators.
            Get<TextBox>(f, "tbFrom").Text = "N50 00.000 E010 00.000";
            Get<TextBox>(f, "tbTo").Text = "N51 00.000 E010 00.000";
            Click(f, "btnDistance_Click");
            Assert.Equal((111.195).ToString("F3") + " km, Richtung " + (0.0).ToString("F1") + "°", Get<Label>(f, "lblDistance").Text);
        }

        [Fact]
        public void Rot13()
        {
            frmROT13 f = new frmROT13();
            Get<TextBox>(f, "tbInput").Text = "Unter dem Stein, Nr. 5!";
            Click(f, "btnConvert_Click");
            // Each letter moves 13 places and keeps its case, so "Unter" becomes "Hagre". Digits,
            // spaces and punctuation stay the same.
            Assert.Equal("Hagre qrz Fgrva, Ae. 5!", Get<TextBox>(f, "tbOutput").Text);
        }

        [Fact]
        public void UtmThereAndBack()
        {
            frmUTM f = new frmUTM();
            Get<TextBox>(f, "tbWGS").Text = "S33 55.000 E018 25.000";
            Click(f, "btnToUTM_Click");
            // A longitude of 18.42°E falls in zone 34 (18–24°E), and 33.9°S falls in band H
            // (32–40°S). The northing is counted from 10000 km, as usual for the south.
            Assert.Equal("34H", Get<TextBox>(f, "tbZone").Text);
            Assert.InRange(double.Parse(Get<TextBox>(f, "tbEasting").Text), 261000, 263000);
            Assert.InRange(double.Parse(Get<TextBox>(f, "tbNorthing").Text), 6243000, 6245000);

            // tbWGS is cleared, so the back conversion has to refill it from the zone, easting and
            // northing. Reading that text back gives the start point to 4 decimals.
            Get<TextBox>(f, "tbWGS").Text = "";
            Click(f, "btnToWGS_Click");
            double lat, lon;
            Assert.True(Coord.GetCoordsFromCoordString(Get<TextBox>(f, "tbWGS").Text, out lat, out lon));
            Assert.Equal(-33 - 55 / 60.0, lat, 4);
            Assert.Equal(18 + 25 / 60.0, lon, 4);
        }

        [Fact]
        public void WrongEntriesGetTheFormsMessage()
        {
            frmWPCalc c = new frmWPCalc();
            Get<TextBox>(c, "tbFrom").Text = "N50 00.000 E010 00.000";
            // A target that cannot be parsed must raise the form's message, captured by Dialogs,
            // instead of an exception.
            Get<TextBox>(c, "tbTo").Text = "irgendwo";
            using (Dialogs d = new Dialogs())
            {
                Click(c, "btnDistance_Click");
                Assert.Equal("Die Koordinaten können nicht gelesen werden.", d.All);
            }
        }
    }
}
