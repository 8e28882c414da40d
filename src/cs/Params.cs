/*
 * Stores and reads named settings as text in the Params table over Global.DBCONN, with
 * Global.OpenDB called before each access. The string Set and GetString do all the SQL work. The
 * bool, int and double overloads convert to and from text and delegate to them, so every value is
 * kept as a string. Reads fall back to the caller's default when the database cannot be opened,
 * the row is absent or the text does not parse. GetHomeParams builds a NamedCoord from four
 * numbered settings.
 */
using System;
using System.Data.SQLite;

namespace cs
{
    static public class Params
    {
        static public void Set(string paramName, string paramValue)
        {
            if (!Global.OpenDB()) return;
            // Replaces any existing row by deleting it and then inserting. The same command object
            // is reused, so @name stays bound for the INSERT. A null name or value is stored as an
            // empty string.
            SQLiteCommand cmd = new SQLiteCommand("DELETE FROM Params WHERE ParamName=@name", Global.DBCONN);
            cmd.Parameters.AddWithValue("@name", paramName ?? "");
            // Any database error is swallowed, and the caller gets no indication of it.
            try
            {
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO Params (ParamName, ParamValue) VALUES (@name, @value)";
                cmd.Parameters.AddWithValue("@value", paramValue ?? "");
                cmd.ExecuteNonQuery();
            }
            catch {}
            finally {cmd.Dispose();}
        }

        static public void Set(string paramName, bool paramValue)
        {
            // Booleans are stored as "1" or "0", matching the test in GetBool.
            string pv = "0";
            if (paramValue) pv = "1";
            Set(paramName, pv);
        }

        static public void Set(string paramName, int paramValue)
        {
            Set(paramName, paramValue.ToString());
        }

        static public void Set(string paramName, double paramValue)
        {
            // Invariant culture keeps a dot as the decimal separator, e.g. 1.5 is stored as "1.5",
            // which the en-US parse in GetDouble reads back as 1.5.
            string pv = paramValue.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace(',', '.');
            Set(paramName, pv);
        }

        static public string GetString(string paramName, string defaultValue)
        {
            if (!Global.OpenDB()) return defaultValue;
            string result = defaultValue;
            using (SQLiteCommand cmd = new SQLiteCommand(Global.DBCONN))
            {
                cmd.CommandText = "SELECT ParamValue FROM Params WHERE ParamName=@name";
                cmd.Parameters.AddWithValue("@name", paramName ?? "");
                try
                {
                    object rc = cmd.ExecuteScalar();
                    // A missing row makes ExecuteScalar return null, which leaves the default in
                    // place.
                    if (rc != null) result = rc.ToString();
                }
                catch { }
            }
            return result;
        }

        static public bool GetBool(string paramName, bool defaultValue)
        {
            string def = "0";
            if (defaultValue) def = "1";
            string sv = GetString(paramName, def);
            // Any stored text other than "1", including "true", reads as false.
            if (sv == "1") return true;
            else return false;
        }

        static public int GetInt(string paramName, int defaultValue)
        {
            // The marker "x" tells a missing row apart from a stored value. Text that fails to
            // parse, such as "12a", also returns the default.
            string sv = GetString(paramName, "x");
            if (sv == "x") return defaultValue;

            int iv = defaultValue;
            try
            {
                iv = Int32.Parse(sv);
                return iv;
            }
            catch
            {
                return defaultValue;
            }
        }
        
        static public double GetDouble(string paramName, double defaultValue)
        {
            string sv = GetString(paramName, "x");
            if (sv == "x") return defaultValue;

            double iv = defaultValue;
            try
            {
                iv = Double.Parse(sv, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                return iv;
            }
            catch
            {
                return defaultValue;
            }
        }

        static public Coord.NamedCoord GetHomeParams(int homeNumber)
        {
            if (!Global.OpenDB()) return null;
            Coord.NamedCoord hp = new Coord.NamedCoord();
            // Keys carry the home number as a suffix, e.g. home 2 reads HomeLat2, HomeLon2,
            // HomeName2 and HomeRadSearch2. Null is returned unless the assembled coordinate
            // passes IsValid.
            hp.Lat = Params.GetDouble("HomeLat" + homeNumber.ToString(), -1000.0);
            hp.Lon = Params.GetDouble("HomeLon" + homeNumber.ToString(), -1000.0);
            hp.Name = Params.GetString("HomeName" + homeNumber.ToString(), "");
            hp.RadSearchDist = Params.GetDouble("HomeRadSearch" + homeNumber.ToString(), 0.0);
            if (hp.IsValid()) return hp;
            return null;
        }
    }
}
