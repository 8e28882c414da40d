using System;
using cs;
using Xunit;

namespace CSnet.Tests
{
    public class DBFuncTests
    {
        [Fact]
        public void DistIsCalledThroughSql()
        {
            using (TestDb db = new TestDb())
            {
                Assert.Equal(111.19, Convert.ToDouble(db.Scalar("SELECT Dist(50.0, 10.0, 51.0, 10.0)")), 1);
                Assert.Equal(-1.0, Convert.ToDouble(db.Scalar("SELECT Dist('x', 10.0, 51.0, 10.0)")));
            }
        }

        [Fact]
        public void PersonsAndLogsAreWrittenAndReplaced()
        {
            using (TestDb db = new TestDb())
            {
                DBFunc.WritePersonToCache(new PersonRec(7, "Anna"));
                DBFunc.WritePersonToCache(new PersonRec(7, "Anna"));
                DBFunc.WritePersonToCache(new PersonRec(8, "Bernd"));
                Assert.Equal(2, DBFunc.WritePersonCacheToDB(null));
                Assert.Equal(8, DBFunc.GetPersonID("Bernd"));
                // neue Person: negative ID, auch wenn es nur positive gibt
                Assert.Equal(-1, DBFunc.GetPersonID("Carla"));

                DBFunc.WriteLogToCache(new CacheLogRec(100, new DateTime(2011, 5, 1), 7, 2, "Gefunden", "GC1"));
                Assert.Equal(1, DBFunc.WriteLogCacheToDB(null));
                DBFunc.WriteLogToCache(new CacheLogRec(100, new DateTime(2011, 5, 2), 8, 3, "Notiz", "GC1"));
                Assert.Equal(1, DBFunc.WriteLogCacheToDB(null));
                Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM Logs"));
                Assert.Equal("Notiz", db.Scalar("SELECT Logtext FROM Logs WHERE ID_Logs=100 AND FK_Finder=8"));
            }
        }

        [Fact]
        public void FailedPersonBatchLosesNoPersons()
        {
            using (TestDb db = new TestDb())
            using (Dialogs dlg = new Dialogs())
            {
                // zwei Personen 'Anna': das UPDATE auf ID 7 scheitert am Schlüssel, alles wird zurückgerollt
                db.Scalar("INSERT INTO Persons (ID_Persons, Name) VALUES (7, 'Xaver'), (1, 'Anna'), (2, 'Anna')");
                DBFunc.WritePersonToCache(new PersonRec(7, "Anna"));
                Assert.Equal(-1, DBFunc.WritePersonCacheToDB(null));
                Assert.StartsWith("Fehler bei SQL: UPDATE Persons", dlg.All);
                Assert.Equal("1|2|7", db.Scalar("SELECT group_concat(ID_Persons, '|') FROM (SELECT ID_Persons FROM Persons ORDER BY 1)"));
                DBFunc.PersonList = null;
            }
        }

        [Fact]
        public void CachesAreInsertedThenUpdatedOnlyWhenWanted()
        {
            using (TestDb db = new TestDb())
            {
                int ins = 0, upd = 0;
                DBFunc.WriteCacheToCache(NewCache("GC1A", "Alt"));
                Assert.True(DBFunc.WriteCacheCacheToDB(null, ref ins, ref upd, true));
                Assert.Equal(1, ins);

                DBFunc.WriteCacheToCache(NewCache("GC1A", "Neu"));
                Assert.True(DBFunc.WriteCacheCacheToDB(null, ref ins, ref upd, false));
                Assert.Equal("Alt", new CacheRec("GC1A", true).Name);

                DBFunc.WriteCacheToCache(NewCache("GC1A", "Neu"));
                Assert.True(DBFunc.WriteCacheCacheToDB(null, ref ins, ref upd, true));
                CacheRec c = new CacheRec("gc1a", true);
                Assert.True(c.LoadedFromDatabase);
                Assert.Equal("Neu", c.Name);
                Assert.Equal(50.5, c.Lat);
                Assert.Equal("Mystery", c.Cachetype);
            }
        }

        static CacheRec NewCache(string wp, string name)
        {
            CacheRec c = new CacheRec();
            c.Waypoint = wp;
            c.Name = name;
            c.Lat = 50.5;
            c.Lon = 10.25;
            c.FKType = 3;
            c.FillTypeFromFK();
            return c;
        }
    }
}
