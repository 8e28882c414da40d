/*
 * Static helpers for geographic coordinates on WGS-84: they convert between decimal degrees and
 * degree-minute text, give great-circle distance and bearing on a sphere, project a point by
 * distance and bearing, and convert between latitude/longitude and UTM. CoordString and
 * GetCoordsFromCoordString form a text round trip, and Dec2DegMin formats each axis with a comma
 * decimal separator for minutes. Distance and DistanceAndAngle use the spherical law of cosines on
 * colatitudes, and ProjectWaypoint solves the same triangle the other way. WGS84toUTM and
 * UTMtoWGS84 share the ellipsoid constants, and the zone number and letter from the first must be
 * passed back to the second. NamedCoord and DegMin2Dec use -1000 as an out-of-range marker for an
 * unset or unparsable degree value.
 */
using System;
using System.Globalization;

namespace cs
{
    public static class Coord
    {
        public const int Ellipsoid_id = 23;
        public const string Ellipsoid_Name = "WGS-84";
        /// <summary>
        /// Equatorial radius in metres and eccentricity squared, read by both UTM conversions; the
        /// spherical distance and projection methods use their own radii instead.
        /// </summary>
        public const double Ellipsoid_EquatorialRadius = 6378137.0;
        public const double Ellipsoid_ECCsquare = 0.00669438; // WGS 84

        /// <summary>
        /// A latitude/longitude pair in decimal degrees with a name and a stored search radius;
        /// -1000 in lat or lon means not set.
        /// </summary>
        public class NamedCoord
        {
            private double lat;
            private double lon;
            private string name;
            private double radSearchDist;

            public double RadSearchDist
            {
                get { return radSearchDist; }
                set { radSearchDist = value; }
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            public double Lon
            {
                get { return lon; }
                set { lon = value; }
            }

            public double Lat
            {
                get { return lat; }
                set { lat = value; }
            }

            /// <summary>
            /// -1000 lies outside every range IsValid accepts, so this point fails validation until
            /// both coordinates and a name are assigned.
            /// </summary>
            public NamedCoord()
            {
                name = "";
                lat = -1000f;
                lon = -1000f;
                radSearchDist = 0f;
            }

            public NamedCoord(string name)
            {
                this.name = name;
                lat = -1000f;
                lon = -1000f;
                radSearchDist = 0f;
            }

            public NamedCoord(double lat, double lon)
            {
                this.name = "";
                this.lat = lat;
                this.lon = lon;
                this.radSearchDist = 0f;
            }

            public NamedCoord(double lat, double lon, string name)
            {
                this.lat = lat;
                this.lon = lon;
                this.name = name;
                this.radSearchDist = 0f;
            }

            public string CoordString()
            {
                return Coord.CoordString(lat, lon);
            }

            /// <summary>
            /// True only when latitude lies in [-90, 90], longitude in [-180, 180] and the name is
            /// not the empty string; boundary values count as valid.
            /// </summary>
            public bool IsValid()
            {
                return (lat >= -90f && lat <= 90f && lon >= -180f && lon <= 180f && (this.name != ""));
            }

            public override string ToString()
            {
                return name;
            }

        }

        /// <summary>
        /// Splits the absolute value into whole degrees and minutes with three decimals; the sign
        /// is dropped, so callers add N/S or E/W. Example: 8.05 gives "8" and "03,000"; 12.5 gives
        /// "12" and "30,000".
        /// </summary>
        public static void Dec2DegMin(double krd, ref string degrees, ref string min)
        {
            krd = System.Math.Abs(krd);
            double deg = System.Math.Floor(krd);
            double m = System.Math.Round((krd - deg) * 60.0 * 1000.0) / 1000.0;
            // Carries minutes that rounded up to 60: 12.9999999 gives 59.999994, which rounds to
            // 60.000 and becomes 13 degrees, 0.000 minutes.
            if (m >= 60.0) { deg += 1.0; m -= 60.0; }

            degrees = deg.ToString();
            min = m.ToString("F3");
            // Pads single-digit minutes, e.g. "3.000" becomes "03.000", so minutes always show two
            // integer digits.
            if (min.Length < 6) min = "0" + min;
            // A comma separator is written whatever the current culture produced, matching what
            // DegMin2Dec and GetCoordsFromCoordString accept.
            min = min.Replace('.', ',');
        }

        /// <summary>
        /// Inverse of Dec2DegMin: degrees parse with the current culture, minutes (comma or point)
        /// with the invariant culture, combined as deg + min/60 and negated when isNegative.
        /// Example: "12", "30,000", true gives -12.5.
        /// </summary>
        public static double DegMin2Dec(string deg, string min, bool isNegative)
        {
            double result;
            try
            {
                result = double.Parse(deg) + (double.Parse(min.Replace(',', '.'), CultureInfo.InvariantCulture) / 60);
                if (isNegative) result = -result;
            }
            catch
            {
                // Any parse failure, including null strings, yields the -1000 marker instead of an
                // exception.
                result = -1000f;
            }
            return result;
        }

        /// <summary>
        /// Great-circle distance in km on a 6371 km sphere and initial bearing in degrees,
        /// clockwise from north, from (b1, l1) to (b2, l2), latitude first. Example: (0,0) to
        /// (0,90) gives about 10007.5 km and 90; due north gives 0, due south 180.
        /// </summary>
        public static bool DistanceAndAngle(double b1, double l1, double b2, double l2, ref double dist, ref double angle)
        {
            // Points this close in both axes count as coincident; the bearing formula divides by
            // sin(c), which is zero for identical points, so a tiny distance and bearing 0 are
            // returned.
            if (System.Math.Abs(l1 - l2) < 0.0000166666 && System.Math.Abs(b1 - b2) < 0.0000166666)
            {
                dist = 0.001;
                angle = 0;
                return true;
            }

            try
            {
                // y1 and y2 are colatitudes (angle from the North Pole) in radians.
                double y1, y2;
                if (b1 > 0)
                    y1 = Deg2Rad(90f - b1);
                else
                    y1 = Deg2Rad(90f - b1);

                if (b2 > 0)
                    y2 = Deg2Rad(90f - b2);
                else
                    y2 = Deg2Rad(90f - b2);

                double diffLon = Deg2Rad(System.Math.Abs(l2 - l1));
                // Law of cosines gives the central angle c in radians; for (0,0) and (0,90), cos c
                // = 0 so c = π/2.
                double c = System.Math.Acos(System.Math.Cos(y1) * System.Math.Cos(y2) + System.Math.Sin(y1) * System.Math.Sin(y2) * System.Math.Cos(diffLon));

                double B;
                // On a shared meridian the bearing is just north (0) or south (π).
                if (l1 == l2)
                {
                    if (b1 < b2)
                        B = 0;
                    else
                        B = System.Math.PI;    // 180°
                }
                else
                {
                    // Angle at point 1 in the triangle with the North Pole; it is unsigned (0 to
                    // π), so east or west is settled below. For (0,0) to (0,90) the argument is 0
                    // and B = π/2.
                    B = System.Math.Acos((System.Math.Cos(y2) - System.Math.Cos(c) * System.Math.Cos(y1)) / (System.Math.Sin(c) * System.Math.Sin(y1)));
                }
                double entf = c * 6371;	// Erdradius 6.371 km
                double winkel;
                // In the example winkel = 360 - 90 = 270, which the eastward flip below turns into
                // 90.
                if (B != 0) winkel = 360 - Rad2Deg(B);
                else winkel = 0f;

                // Ist l2-l1 > 0 dann soll der Winkel nördlich ausgehend 
                // im Uhrzeigersinn gemessen werden.
                if ((l2 - l1) > 0 || ((l2 == l1) && (b2 < b1)))
                    winkel = 360 - winkel;

                dist = System.Math.Abs(entf);
                if (winkel < 0) winkel += 180.0;
                if (winkel >= 360.0) winkel -= 180.0;

                angle = winkel;
                return true;
            }
            catch
            {
                // On an exception dist and angle are not set, so callers must check the result
                // first.
                return false;
            }
        }

        /// <summary>
        /// Same central angle as DistanceAndAngle without the bearing; near-coincident points give
        /// 0.001 km and an exception gives -1.
        /// </summary>
        public static double Distance(double b1, double l1, double b2, double l2)
        {
            if (System.Math.Abs(l1 - l2) < 0.0000166666 && System.Math.Abs(b1 - b2) < 0.0000166666) return 0.001;
            try
            {
                double y1, y2;
                if (b1 > 0)
                    y1 = Deg2Rad(90f - b1);
                else
                    y1 = Deg2Rad(90f - b1);

                if (b2 > 0)
                    y2 = Deg2Rad(90f - b2);
                else
                    y2 = Deg2Rad(90f - b2);

                double diffLon = Deg2Rad(System.Math.Abs(l2 - l1));
                double c = System.Math.Acos(System.Math.Cos(y1) * System.Math.Cos(y2) + System.Math.Sin(y1) * System.Math.Sin(y2) * System.Math.Cos(diffLon));

                double entf = c * 6371;	// Erdradius 6.371 km

                return System.Math.Abs(entf);
            }
            catch
            {
                return -1f;
            }
        }

        private static double Deg2Rad(double a)
        {
            return a * System.Math.PI / 180.0;
        }

        private static double Rad2Deg(double a)
        {
            return a * 180.0 / System.Math.PI;
        }

        /// <summary>
        /// Destination after travelling distance km from (lat, lon) on initial bearing angle, on a
        /// 6378.137 km sphere, not the 6371 km of Distance. Example: from (0,0), 6378.137·π/2 km at
        /// 90 gives (0, 90); at 0 it gives (90, 0).
        /// </summary>
        public static bool ProjectWaypoint(double lat, double lon, double distance, double angle,
                                        out double latZiel, out double lonZiel)
        {
            try
            {
                while (angle >= 360) angle -= 360;
                while (angle < 0) angle += 360;

                // Kilometres over the radius in kilometres gives the angular distance in radians.
                double dist = distance / 6378.137;
                double lat2;
                if (lat >= 0)
                    lat2 = (90.0 - lat) * Math.PI / 180.0;
                else
                    lat2 = (90.0 - lat) * Math.PI / 180.0;
                // 360 - angle has the same cosine as angle, so only the sign step below depends on
                // which side the bearing lies.
                double omega1 = (360.0 - angle) * Math.PI / 180.0;

                // Law of cosines gives a, the destination's colatitude: for the 90-degree example
                // cos a = cos(270°)·1·1 + 0 = 0, so a = π/2 and latitude 0.
                double a = (Math.Acos(Math.Cos(omega1)
                                        * Math.Sin(lat2) * Math.Sin(dist)
                                        + Math.Cos(lat2) * Math.Cos(dist)));

                latZiel = 90.0 - (a * 180.0 / Math.PI);
                if (latZiel > 90) latZiel = latZiel - 180;

                double b;
                // Vermeidung von Division durch Null 
                if (lat2 == 0 || a == 0)
                {
                    // At a pole (start or destination colatitude 0) the longitude change is
                    // undefined and is taken as zero.
                    b = 0.0;
                }
                else
                {
                    double value = (Math.Cos(dist) - Math.Cos(lat2) * Math.Cos(a)) / (Math.Sin(lat2) * Math.Sin(a));
                    // Rounding can push value just outside [-1, 1], where Acos returns NaN, so it
                    // is clamped to π or 0.
                    if (value <= -1)
                        b = Math.PI;
                    else if (value < 1)
                        b = Math.Acos(value);
                    else
                        b = 0.0;
                }

                // Bearings up to 180 point east, so b is negated to make the subtraction below
                // increase longitude: b = -π/2 gives 0 - (-90) = 90.
                if (angle <= 180.0)
                    b = -b;

                lonZiel = lon - (b * 180.0 / Math.PI);
                return true;
            }
            catch
            {
                // (0,0) is also a real position, so callers must check the false result.
                latZiel = 0;
                lonZiel = 0;
                return false;
            }
        }

        /// <summary>
        /// Example: -12.5, 8.05 gives "S12° 30,000' E8° 03,000'"; zero counts as north or east.
        /// </summary>
        public static string CoordString(double lat, double lon)
        {
            string lat_dir = "N";
            string lon_dir = "E";
            string deg = "";
            string min = "";

            if (lat < 0) { lat_dir = "S"; lat = System.Math.Abs(lat); }
            if (lon < 0) { lon_dir = "W"; lon = System.Math.Abs(lon); }
            Dec2DegMin(lat, ref deg, ref min);
            // deg and min are reused for longitude, so the latitude text must be appended before
            // the second call overwrites them.
            lat_dir += deg + "° " + min + "' ";
            Dec2DegMin(lon, ref deg, ref min);
            return lat_dir + lon_dir + deg + "° " + min + "'";
        }

        public static string CoordString(NamedCoord crd)
        {
            return CoordString(crd.Lat, crd.Lon);
        }

        /// <summary>
        /// Parses the layout CoordString produces into four tokens (hemisphere with degrees,
        /// minutes, twice); on any other shape it returns false with lat and lon at 0.
        /// </summary>
        public static bool GetCoordsFromCoordString(string krdString,
                                                        out double lat, out double lon)
        {
            lat = lon = 0;
            krdString = krdString.ToUpper();
            // Joins a hemisphere letter to its degrees ("N 12" to "N12"), strips degree and minute
            // signs and turns commas into points, so "S12° 30,000' E8° 03,000'" becomes "S12
            // 30.000 E8 03.000".
            krdString = krdString.Replace("  ", " ").Replace("N ", "N").Replace("S ", "S").Replace("E ", "E").Replace("W ", "W").Replace("°", "").Replace("'", "").Replace(",", ".");
            // Splitting on whitespace keeps empty tokens, so leftover extra or trailing spaces
            // change the count and the string is rejected.
            string[] parts = krdString.Split();
            if (parts.Length != 4) return false;

            double sign = 1;
            try
            {
                // Only "N" gives a positive latitude; any other first letter makes it negative,
                // e.g. -1 · (12 + 30/60) = -12.5.
                if (parts[0].Substring(0, 1) == "N") sign = 1; else sign = -1;
                parts[0] = parts[0].Substring(1);
                double deg = double.Parse(parts[0]);
                double min = double.Parse(parts[1], CultureInfo.InvariantCulture);

                lat = sign * (deg + min / 60);

                if (parts[2].Substring(0, 1) == "E") sign = 1; else sign = -1;
                parts[2] = parts[2].Substring(1);
                deg = double.Parse(parts[2]);
                min = double.Parse(parts[3], CultureInfo.InvariantCulture);

                lon = sign * (deg + min / 60);
                return true;
            }
            catch
            {
                // Reached on a token too short for Substring or an unparsable number; lat may
                // already be set when longitude parsing fails.
                return false;
            }
        }

        // =============================================================================
        // UTM Koordinaten

        private static string UTMLetterDesignator(double Lat)
        {
            if ((84 >= Lat) && (Lat >= 72)) return "X";
            else if ((72 > Lat) && (Lat >= 64)) return "W";
            else if ((64 > Lat) && (Lat >= 56)) return "V";
            else if ((56 > Lat) && (Lat >= 48)) return "U";
            else if ((48 > Lat) && (Lat >= 40)) return "T";
            else if ((40 > Lat) && (Lat >= 32)) return "S";
            else if ((32 > Lat) && (Lat >= 24)) return "R";
            else if ((24 > Lat) && (Lat >= 16)) return "Q";
            else if ((16 > Lat) && (Lat >= 8)) return "P";
            else if ((8 > Lat) && (Lat >= 0)) return "N";
            else if ((0 > Lat) && (Lat >= -8)) return "M";
            else if ((-8 > Lat) && (Lat >= -16)) return "L";
            else if ((-16 > Lat) && (Lat >= -24)) return "K";
            else if ((-24 > Lat) && (Lat >= -32)) return "J";
            else if ((-32 > Lat) && (Lat >= -40)) return "H";
            else if ((-40 > Lat) && (Lat >= -48)) return "G";
            else if ((-48 > Lat) && (Lat >= -56)) return "F";
            else if ((-56 > Lat) && (Lat >= -64)) return "E";
            else if ((-64 > Lat) && (Lat >= -72)) return "D";
            else if ((-72 > Lat) && (Lat >= -80)) return "C";
            else return "Z";
        }

        /// <summary>
        /// Projects latitude/longitude in degrees to UTM easting and northing in metres, returning
        /// zone number and band letter through the ref parameters. Example: latitude 0, longitude 9
        /// gives zone 32, "N", easting 500000, northing 0.
        /// </summary>
        public static void WGS84toUTM(
            double Lat, double Lon,
            ref double Northing, ref double Easting,
            ref string Zone, ref int ZoneNumber)
        {
            double Deg2Rad = 0.017453292519943295;
            double UTMScaleFactor = 0.9996;

            //# Project Lat Long into UTM

            //# Specify ellipsoid equatorial radius and eccentricity
            double a = Ellipsoid_EquatorialRadius;
            double eccSquared = Ellipsoid_ECCsquare;

            //# Convert to radians
            double LatR = Lat * Deg2Rad;
            double LonR = Lon * Deg2Rad;

            //# Compute zone number
            if ((Lat >= 56) && (Lat < 64) && (Lon >= 3) && (Lon < 12))
                ZoneNumber = 32;
            else
                ZoneNumber = (int)(System.Math.Floor((Lon + 180) / 6) + 1);
            // Standard zones are 6 degrees wide from -180 (8.05 gives floor(188.05/6) + 1 = 32);
            // 56 to 64 N between 3 and 12 E is forced into 32, and from 72 N, longitudes 0 to 42
            // use only odd zones 31 to 37.
            if (Lat >= 72 && Lat < 84)
            {
                if ((Lon >= 0) && (Lon < 9))
                    ZoneNumber = 31;
                else if ((Lon >= 9) && (Lon < 21))
                    ZoneNumber = 33;
                else if ((Lon >= 21) && (Lon < 33))
                    ZoneNumber = 35;
                else if ((Lon >= 33) && (Lon < 42))
                    ZoneNumber = 37;
            }

            // Central meridian of the zone: zone 32 gives 31·6 - 180 + 3 = 9 degrees.
            double LonOrigin;
            //# Compute zone origin (to compute Longitude down from Greenwich)

            LonOrigin = (ZoneNumber - 1) * 6 - 180 + 3;	//+3 puts origin / in middle / of zone

            double LonOriginRad;
            //# Compute zone origin in radians

            LonOriginRad = LonOrigin * Deg2Rad;
            Zone = UTMLetterDesignator(Lat);

            //# Compute constants
            double eccPrimeSquared = (eccSquared) / (1 - eccSquared);
            // N is the prime-vertical radius of curvature; A is the longitude offset from the
            // central meridian scaled by cos(latitude), so a point on the central meridian has A =
            // 0.
            double N = a / System.Math.Sqrt(1 - eccSquared * System.Math.Sin(LatR) * System.Math.Sin(LatR));
            double T = System.Math.Tan(LatR) * System.Math.Tan(LatR);
            double C = eccPrimeSquared * (System.Math.Cos(LatR)) * (System.Math.Cos(LatR));
            double A = System.Math.Cos(LatR) * (LonR - LonOriginRad);

            //# Compute Meridian Arc Distance
            double M = a * ((1 - eccSquared / 4 - 3 * eccSquared * eccSquared / 64 - 5 * (System.Math.Pow(eccSquared, 3)) / 256) * LatR
                    - (3 * eccSquared / 8 + 3 * eccSquared * eccSquared / 32 + 45 * System.Math.Pow(eccSquared, 3) / 1024) * System.Math.Sin(2 * LatR)
                    + (15 * eccSquared * eccSquared / 256 + 45 * (System.Math.Pow(eccSquared, 3)) / 1024) * System.Math.Sin(4 * LatR)
                    - (35 * System.Math.Pow(eccSquared, 3) / 3072) * System.Math.Sin(6 * LatR));

            // The 500000 m false easting keeps points west of the central meridian positive.
            double UTMEasting = (UTMScaleFactor * N * (A + (1 - T + C) * System.Math.Pow(A, 3) / 6 + (5 - 18 * T + T * T + 72 * C - 58 * eccPrimeSquared) * System.Math.Pow(A, 5) / 120) + 500000.0);
            double UTMNorthing = (UTMScaleFactor * (M + N * System.Math.Tan(LatR) * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * System.Math.Pow(A, 4) / 24 + (61 - 58 * T + T * T + 600 * C - 330 * eccPrimeSquared) * System.Math.Pow(A, 6) / 720)));

            // The 10,000,000 m false northing for the south is removed again by UTMtoWGS84 based
            // on the zone letter.
            if (Lat < 0)
                //10000000 meter offset for southern hemisphere
                UTMNorthing = UTMNorthing + 10000000;

            Northing = UTMNorthing;
            Easting = UTMEasting;
        }

        /// <summary>
        /// Inverse projection via the footprint latitude: the zone number fixes the central
        /// meridian and the letter only the hemisphere. Example: northing 0, easting 500000, "N",
        /// zone 32 gives latitude 0, longitude 9.
        /// </summary>
        public static void UTMtoWGS84(double UTMNorthing, double UTMEasting,
                    string UTMZone, int ZoneNumber,
                    ref double Lat, ref double Lon)
        {
            double a = Ellipsoid_EquatorialRadius;
            double eccSquared = Ellipsoid_ECCsquare;

            double e1 = (1 - System.Math.Sqrt(1 - eccSquared)) / (1 + System.Math.Sqrt(1 - eccSquared));

            double UTMEasting1 = UTMEasting - 500000.0;	//remove 500,000 meter offset for longitude
            // Letters ordinally before "N" (C to M) are southern, so the false northing is
            // subtracted; an empty zone also compares below "N" and counts as southern, and null
            // throws.
            double UTMNorthing1 = UTMNorthing - (string.CompareOrdinal(UTMZone.ToUpper(), "N") < 0 ? 10000000.0 : 0.0);	//Südhalbkugel: 10.000.000 m Offset abziehen

            double UTMScaleFactor = 0.9996;

            double RadToDeg = 57.29577951308232;

            double LonOrigin1 = (ZoneNumber - 1) * 6 - 180 + 3;	//+3 puts origin /in middle / of zone

            double eccPrimeSquared = eccSquared / (1 - eccSquared);

            double N1 = UTMNorthing1 / UTMScaleFactor;
            // Meridian arc turned into a first-guess angle, which the series below corrects to the
            // footprint latitude mu1.
            double M1 = N1 / (a * (1 - eccSquared / 4 - 3 * eccSquared * eccSquared / 64 - 5 * eccSquared * eccSquared * eccSquared / 256));
            //# Footprint Latitude
            double mu1 = M1 + (3 * e1 / 2 - 27 * (System.Math.Pow(e1, 3)) / 32) * System.Math.Sin(2 * M1) + (21 * e1 * e1 / 16 - 55 * (System.Math.Pow(e1, 4)) / 32) * System.Math.Sin(4 * M1) + (151 * (System.Math.Pow(e1, 3)) / 96) * System.Math.Sin(6 * M1);

            //# Compute Variables required in computations
            double N2 = a / System.Math.Sqrt(1 - eccSquared * (System.Math.Pow(System.Math.Sin(mu1), 2)));
            double T1 = System.Math.Pow(System.Math.Tan(mu1), 2);	//# T1 = tan(mu1)^2
            double C1 = eccPrimeSquared * (System.Math.Pow(System.Math.Cos(mu1), 2));	//# C1 = eccPrimeSquared*cos(mu1)^2

            //# R1 = a.(1 - eccSquared) / sqrt{1 - eccSquared.sin2(mu1)}^3
            double R1 = a * (1 - eccSquared) / System.Math.Pow((1 - eccSquared * (System.Math.Pow(System.Math.Sin(mu1), 2))), 1.5);

            // D1 is the counterpart of A in the forward projection; D1 = 0 gives Lat = mu1 and Lon
            // = the central meridian.
            double D1 = UTMEasting1 / (N2 * UTMScaleFactor);

            //#Compute Latitude
            double Lat1 = mu1 - (N2 * System.Math.Tan(mu1) / R1) * ((System.Math.Pow(D1, 2)) / 2 - (5 + 3 * T1 + 10 * C1 - 4 * (System.Math.Pow(C1, 2)) - 9 * eccPrimeSquared) * System.Math.Pow(D1, 4) / 24 + (61 + 90 * T1 + 298 * C1 + 45 * System.Math.Pow(T1, 2) - 252 * eccPrimeSquared - 3 * System.Math.Pow(C1, 2)) * System.Math.Pow(D1, 6) / 720);
            Lat = Lat1 * RadToDeg;

            //# Compute Longitude
            double Lon1 = (D1 - (1 + 2 * T1 + C1) * (System.Math.Pow(D1, 3)) / 6 + (5 - 2 * C1 + 28 * T1 - 3 * System.Math.Pow(C1, 2) + 8 * eccPrimeSquared + 24 * System.Math.Pow(T1, 2)) * System.Math.Pow(D1, 5) / 120) / System.Math.Cos(mu1);
            Lon = LonOrigin1 + Lon1 * RadToDeg;
        }    //UTMtoWGS84

    } //class Coord
}
