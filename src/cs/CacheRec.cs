/*
 * Holds one geocache record in memory and moves it to and from a SQLite database reached through
 * Global.OpenDB and Global.DBCONN. The constructors reset every field with clearVars and then,
 * given a waypoint or an ID, read one row of the VCaches view through loadCacheData.
 * SaveToDatabase looks the waypoint up in the Caches table and then either inserts a new row or
 * updates the one it found. The Fill* methods translate between numeric foreign keys and display
 * strings in both directions: first through hardcoded tables, then, for country and state, through
 * the Countries and States tables. Compare and CompareWithResult check two records against each
 * other, and exceptions thrown while loading or saving are caught, with their message kept in
 * LastError.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.Text;

namespace cs {
	/// <summary>
	/// Represent a cache in memory
	/// </summary>
	public class CacheRec {
		#region member variables ------------------------------------------------------
		/// <summary>
		/// Primary key of the row in Caches; clearVars sets -1 until a row is loaded.
		/// </summary>
		private int id;
		private string name;
		private string nameandowner;
		/// <summary>
		/// placedby, nameandowner and owner are not reset by clearVars, so on a fresh object they
		/// keep the default null until loaded or assigned.
		/// </summary>
		private string placedby;
		private string owner;
		private String waypoint;
		private DateTime datehidden;
		/// <summary>
		/// clearVars sets both to -1000, which is outside every valid range, so
		/// DefinitionSufficient rejects a record whose coordinates were never assigned.
		/// </summary>
		private double latitude, longitude; // GPS coords
		private double latkorr, lonkorr;    // Corrected coords
		private string cachetype;
		private string cachetype_short;
		private string cachesize;
		private string cachesize_short;
		private double difficulty;
		private double terrain;
		/// <summary>
		/// country and state are not reset by clearVars either; FillFKCountryFromString and
		/// FillFKStateFromString call ToLower on them, so they must be assigned before those
		/// methods run.
		/// </summary>
		private string country;
		private string state;
		/// <summary>
		/// The fk* fields are integer keys into the type, size, owner, country and state tables;
		/// the Fill* methods convert them to and from the matching strings.
		/// </summary>
		private int fkType;
		private int fkSize;
		private int fkOwner;
		private int fkCountry;
		private int fkState;
		/// <summary>
		/// Becomes true only inside loadCacheData, when the description was requested and at least
		/// one description text is non-empty.
		/// </summary>
		private bool descrAvailable;
		private int status; // 0 - all OK, 1 - archived, 2 - disabled
		private string shortdesc;
		private string longdesc;
		private bool shortdeschtml;
		private bool longdeschtml;
		private string additionalhint;
		private double lengthofway;
		private double timeneeded;
		private DateTime created, lastupdated;
		/// <summary>
		/// Receives the exception message, or a fixed German text, whenever loading or saving
		/// fails; it is not cleared on success.
		/// </summary>
		private string lastError;
		/// <summary>
		/// Set only when an INSERT or UPDATE throws, so the failing statement can be inspected.
		/// </summary>
		private string lastSQL;
		/// <summary>
		/// True only when a constructor found a matching row; the parameterless constructor leaves
		/// it false.
		/// </summary>
		private bool loadedFromDatabase;
		private int fkSource;

		#region stuff used for 'Cachlers Tagebuch'
		private string addInfo;
		/// <summary>Informational field - may have other use in the future</summary>
		public string AdditionalInfo {
			get { return this.addInfo; }
			set { this.addInfo = value; }
		}
		#endregion

		#endregion

		#region read-only Properties --------------------------------------------------
		public bool LoadedFromDatabase {
			get { return this.loadedFromDatabase; }
		}

		/// <summary>
		/// Compares exactly, with no tolerance. When the row has no corrected coordinates,
		/// loadCacheData copies the originals into them, so this is false. After clearVars all four
		/// coordinates are -1000, so it is also false.
		/// </summary>
		public bool CoordsCorrected {
			get { return (this.latitude != this.latkorr) || (this.longitude != this.lonkorr); }
		}
		public double TimeNeeded {
			get { return this.timeneeded; }
			set { timeneeded = value; }
		}

		public double LengthOfWay {
			get { return this.lengthofway; }
			set { lengthofway = value; }
		}
		/// <summary>
		/// Created and LastUpdated have no setter; they are filled only from the database and
		/// otherwise stay at the 2000-01-01 placeholder.
		/// </summary>
		public DateTime Created {
			get { return this.created; }
		}

		public DateTime LastUpdated {
			get { return this.lastupdated; }
		}

		public string LastSQL {
			get { return this.lastSQL; }
		}

		public string LastError {
			get { return this.lastError; }
		}

		public string AdditionalHint {
			get { return additionalhint; }
			set { additionalhint = value; }
		}

		public bool LongDescriptionIsHTML {
			get { return longdeschtml; }
			set { longdeschtml = value; }
		}

		public bool ShortDescriptionIsHTML {
			get { return shortdeschtml; }
			set { shortdeschtml = value; }
		}

		public string LongDescription {
			get { return longdesc; }
			set { longdesc = value; }
		}

		public string ShortDescription {
			get { return shortdesc; }
			set { shortdesc = value; }
		}

		public int FKSource {
			get { return fkSource; }
			set { fkSource = value; }
		}

		public int FKOwner {
			get { return fkOwner; }
			set { fkOwner = value; }
		}

		public int FKCountry {
			get { return fkCountry; }
			set { fkCountry = value; }
		}

		public int FKState {
			get { return fkState; }
			set { fkState = value; }
		}

		public int Status {
			get { return status; }
			set { status = value; }
		}

		public string State {
			get { return state; }
			set { state = value; }
		}

		/// <summary>
		/// Read-only; only loadCacheData can set it.
		/// </summary>
		public bool DescrAvailable {
			get { return descrAvailable; }
		}

		public int FKType {
			get { return fkType; }
			set { fkType = value; }
		}

		public int FKSize {
			get { return fkSize; }
			set { fkSize = value; }
		}

		public string Country {
			get { return country; }
			set { country = value; }
		}

		public int ID {
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string NameAndOwner {
			get { return nameandowner; }
			set { nameandowner = value; }
		}

		public string Owner {
			get { return owner; }
			set { owner = value; }
		}

		public string PlacedBy {
			get { return placedby; }
			set { placedby = value; }
		}

		public String Waypoint {
			get { return waypoint; }
			set { waypoint = value; }
		}

		public DateTime Datehidden {
			get { return datehidden; }
			set { datehidden = value; }
		}

		public double Lat {
			get { return latitude; }
			set { latitude = value; }
		}

		public double Lon {
			get { return longitude; }
			set { longitude = value; }
		}

		public double LatKorr {
			get { return latkorr; }
			set { latkorr = value; }
		}

		public double LonKorr {
			get { return lonkorr; }
			set { lonkorr = value; }
		}

		public string Cachetype {
			get { return cachetype; }
			set { cachetype = value; }
		}

		public string Cachetype_short {
			get { return cachetype_short; }
			set { cachetype_short = value; }
		}

		public string Cachesize {
			get { return cachesize; }
			set { cachesize = value; }
		}

		public string Cachesize_short {
			get { return cachesize_short; }
			set { cachesize_short = value; }
		}

		public double Difficulty {
			get { return difficulty; }
			set { difficulty = value; }
		}

		public double Terrain {
			get { return terrain; }
			set { terrain = value; }
		}
		#endregion

		/// <summary>
		/// Resets private class variables to blank or default values
		/// </summary>
		protected void clearVars() {
			// An ID of -1 marks the record as not yet stored. Dates get a fixed placeholder
			// because DateTime cannot be empty.
			id         = -1;
			name       = "";
			waypoint   = "";
			datehidden = new DateTime(2000,01,01);
			created    = new DateTime(2000,01,01);
			lastupdated= new DateTime(2000,01,01);
			// -1000 lies below both -90 and -180, so DefinitionSufficient fails until real
			// coordinates are set; the corrected pair gets the same value so that CoordsCorrected
			// starts out false.
			latitude   = -1000.0;
			longitude  = -1000.0;
			latkorr    = -1000.0;
			lonkorr    = -1000.0;
			cachetype  = "";
			cachetype_short = "";
			cachesize = "";
			cachesize_short = "";
			difficulty = 0;
			terrain    = 0;
			lastError  = "";
			lastSQL    = "";
			fkType     = 0;
			fkSize     = 0;
			fkCountry  = 0;
			fkState    = 0;
			timeneeded = 0;
			lengthofway= 0;
			shortdesc  = "";
			shortdeschtml = false;
			longdesc   = "";
			longdeschtml= false;
			descrAvailable = false;
			loadedFromDatabase = false;
			fkSource   = 0;
			addInfo    = "";
		}

		/// <summary>
		/// Standard Constructor - just clears the internal variables
		/// </summary>
		public CacheRec() {
			clearVars();
		}

		/// <summary>
		/// Loads all available cache data for this cache from the database	
		/// </summary>
		/// <param name="whereClause"><c>String</c> WHERE clause for the cache we're searching</param>
		/// <param name="getDescription"><c>bool</c> Should the cache description be loaded or not</param>
		private bool loadCacheData(string whereClause, bool getDescription) {
			// An unopened database is reported only through the false return; lastError is left
			// unchanged here.
			if (!Global.OpenDB())
				return false;
			
			SQLiteCommand searchCommand = new SQLiteCommand(Global.DBCONN);

			// Fetch Cache lat/lon
			searchCommand.CommandText = "SELECT ID_Caches, Waypoint, Lat, Lon, Name, NameAndOwner, PlacedBy, DateHidden, Owner, Cachetype, CachetypeShort, Cachesize, CachesizeShort, Country, State, Difficulty, Terrain, Status, Created, LastUpdated, TimeNeeded, LengthOfWay, FKCachetype, FKSource, FKSize, FKCountry, FKState, LatKorr, LonKorr, FKOwner ";
			// The five description columns are appended only on request, which makes ordinals 30
			// to 34 valid only when getDescription is true.
			if (getDescription)
				searchCommand.CommandText += ", ShortDesc, ShortDescIsHtml, LongDesc, LongDescIsHtml, Hints";
			// The clause is pasted into the SQL as given; the constructors build it from a
			// waypoint with doubled quotes or from an integer ID.
			searchCommand.CommandText += " FROM VCaches WHERE " + whereClause;
			try {
				SQLiteDataReader reader = searchCommand.ExecuteReader();

				// Only the first row is used; a second matching row is ignored.
				if (reader.Read()) {
					// Save the available cache data internally
					this.id = reader.GetInt32(0);
                    // Ordinals 1, 2, 3, 7, 17 and 24 to 26 are read with no null check. A NULL
                    // there throws, the catch stores the message, and fields already assigned keep
                    // their loaded values.
                    this.waypoint = reader.GetString(1);
					this.Lat = reader.GetDouble(2);
					this.Lon  = reader.GetDouble(3);
					if (!reader.IsDBNull(4))
						this.name = reader.GetValue(4).ToString();
					if (!reader.IsDBNull(5))
						this.nameandowner = reader.GetString(5);
					if (!reader.IsDBNull(6))
						this.placedby = reader.GetValue(6).ToString();
					this.datehidden = reader.GetDateTime(7);
					if (!reader.IsDBNull(8))
						this.owner = reader.GetValue(8).ToString();
					if (!reader.IsDBNull(9))
						this.cachetype = reader.GetString(9);
					if (!reader.IsDBNull(10))
						this.cachetype_short = reader.GetString(10);
					if (!reader.IsDBNull(11))
						this.cachesize = reader.GetString(11);
					if (!reader.IsDBNull(12))
						this.cachesize_short = reader.GetString(12);
					if (!reader.IsDBNull(13))
						this.country = reader.GetString(13);
					if (!reader.IsDBNull(14))
						this.state   = reader.GetString(14);
					if (!reader.IsDBNull(15))
						this.difficulty = reader.GetDouble(15);
					if (!reader.IsDBNull(16))
						this.terrain = reader.GetDouble(16);
					this.status = reader.GetInt32(17);
					if (!reader.IsDBNull(18))
						this.created = reader.GetDateTime(18);
					if (!reader.IsDBNull(19))
						this.lastupdated = reader.GetDateTime(19);
					if (!reader.IsDBNull(20))
						this.timeneeded = reader.GetDouble(20);
					if (!reader.IsDBNull(21))
						this.lengthofway = reader.GetDouble(21);
					if (!reader.IsDBNull(22))
						this.fkType = reader.GetInt32(22);
					if (!reader.IsDBNull(23))
						this.fkSource = reader.GetInt32(23);
					this.fkSize  = reader.GetInt32(24);
					this.fkCountry = reader.GetInt32(25);
					this.fkState = reader.GetInt32(26);
					// When no corrected coordinates are stored, the originals are used, so a saved
					// record always carries a LatKorr and LonKorr pair.
					if (!reader.IsDBNull(27))
						this.latkorr = reader.GetDouble(27);
					else
						this.latkorr = this.latitude;
					if (!reader.IsDBNull(28))
						this.lonkorr = reader.GetDouble(28);
					else
						this.lonkorr = this.longitude;
					if (!reader.IsDBNull(29))
						this.fkOwner = reader.GetInt32(29);
					if (getDescription) {
						// load cache description
						if (!reader.IsDBNull(30))
							shortdesc = reader.GetValue(30).ToString();
						if (!reader.IsDBNull(31))
							shortdeschtml = (reader.GetInt32(31) != 0);
						if (!reader.IsDBNull(32))
							longdesc  = reader.GetValue(32).ToString();
						if (!reader.IsDBNull(33))
							longdeschtml = (reader.GetInt32(33) != 0);
						if (!reader.IsDBNull(34))
							additionalhint = reader.GetValue(34).ToString();
						// Both descriptions start as "" from clearVars, so this is true if either
						// text was found. For example, an empty short text with a non-empty long
						// text gives true.
						if (shortdesc != "" || longdesc != "")
							this.descrAvailable = true;
					}

					// The reader is closed on both the found and the not-found paths before
					// returning.
					reader.Close();
					return true;
				}
				else {
					// cache not found
					reader.Close();
					return false;
				}
			}
			catch(Exception ex) {
				// Exceptions from the query or from a typed Get call end here, and the method
				// returns false.
				lastError = ex.Message;
			}
			return false;
		}

		/// <summary>
		/// Searches the cache defined by this waypoint and fills the internal variables with the database values.
		/// </summary>
		/// <param name="waypoint">Waypoint code of a cache</param>
		/// <param name="getDescription">Determines, whether the description of the cache should be loaded as well</param>
		public CacheRec(string waypoint, bool getDescription) {
			clearVars();

            // The waypoint is upper-cased and any single quote is doubled so the literal stays
            // closed. For example, "gc'1" becomes Waypoint='GC''1'. A null waypoint throws here,
            // before any database access.
            loadedFromDatabase = loadCacheData("Waypoint='" + waypoint.ToUpper().Replace("'", "''") + "'", getDescription);
		}

		/// <summary>
		/// Searches the cache idCache and fills the internal variables with the database values.
		/// </summary>
		/// <param name="idCache">ID of the cache that should be loaded</param>
		/// <param name="getDescription">Determines, whether the description of the cache should be loaded as well</param>
		public CacheRec(int idCache, bool getDescription) {
			clearVars();

			// An integer ID needs no quoting, so it is appended directly.
			loadedFromDatabase = loadCacheData("ID_Caches=" + idCache.ToString(), getDescription);
		}

		/// <summary>
		/// Sets the attribute cachetype and cachetype_short from the provided fktype.
		/// </summary>
		/// <returns>true if successful</returns>
		public bool FillTypeFromFK() {
			// The defaults are written first, so every false return leaves cachetype as "n/a" and
			// the short form as "?".
			cachetype = "n/a";
			cachetype_short = "?";

			if (fkType < 1)
				return false;

			// the type has to be one of these defined cachetypes
			string[] cachetypes = { "n/a", "Traditional", "Multicache", "Mystery", "Letterbox", "WherIGo", "Event",
									  "Mega-Event", "CITO", "Earthcache", "Virtual Cache", "Webcam", "Locationless", "Drive-In-Tradi", 
								      "Mathe-/Physikcache", "Beweglicher Cache", "Rätselcache", "Other"};
			string[] shortcachetypes = { "?", "T", "M", "U", "L", "W", "N", "G", "I", "E", "V", "C", "R", "D", "P", "B", "X", "O" };
			if (fkType < cachetypes.Length)
			{
				this.cachetype_short = shortcachetypes[fkType];
				this.cachetype = cachetypes[fkType];
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Searches the cachetype in the internal types array and sets the fkType accordingly.
		/// failsafe method for import (bug fixed)
		/// </summary>
		/// <returns><c>bool</c> true if successful</returns>
		public bool FillFKTypeFromString() {
			// These labels differ from the display names in FillTypeFromFK, but each index gives
			// the same key. For example, "Unknown Cache" maps to 3, which FillTypeFromFK turns
			// back into "Mystery".
			string[] cachetypes = { "n/a", "Traditional Cache", "Multi-cache", "Unknown Cache", "Letterbox Hybrid",
									  "Wherigo Cache", "Event Cache", "Mega-Event Cache", 
									  "Cache In Trash Out Event", "Earthcache", "Virtual Cache", "Webcam Cache", 
									  "Locationless (Reverse) Cache",
									  "Drive-In-Tradi", "Mathe-/Physikcache", "Beweglicher Cache", "Rätselcache",
									  "Other" };
			for (int i = 0; i < cachetypes.Length; i++) {
				// The match is exact and case-sensitive. "n/a" itself matches index 0 and returns
				// true, while any unmatched text sets fkType to 0 and returns false.
				if (this.cachetype == cachetypes[i]) {
					this.fkType = i;
					return true;
				}
			}
			this.fkType = 0;
			return false;
		}

		/// <summary>
		/// Sets the size description according to the fkSize attribute
		/// </summary>
		/// <returns><c>bool</c> true if successful</returns>
		public bool FillSizeFromFK() {
			// As with types, the defaults are set first, so fkSize 0, a negative value or any
			// value from 8 upward leaves "Unknown" and "U".
			cachesize = "Unknown";
			Cachesize_short = "U";

			if (fkSize < 1)
				return false;

			// the size has to be one of these defined sizes			
			string[] cachesizes = { "Unknown", "Virtual", "Nano", "Micro", "Small", "Regular", "Large", "X-Large" };
			string[] shortcachesizes = { "U", "V", "N", "M", "S", "R", "L", "X" };
			if (fkSize < cachesizes.Length)
			{
				this.cachesize = cachesizes[fkSize];
				this.Cachesize_short = shortcachesizes[fkSize];
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Searche the internal sizes array for the proper size and sets the fkSize accordingly.
		/// failsafe method for import (bug fixed)
		/// </summary>
		/// <returns><c>bool</c> true if successful</returns>
		public bool FillFKSizeFromString() {			
			// Index 0 here is "Not chosen", not "Unknown". The comparison is exact, so "Regular"
			// gives 5 and "regular" does not match.
			string[] cachesizes = { "Not chosen", "Virtual", "Nano", "Micro", "Small", "Regular", "Large", "X-Large" };
			for (int i = 0; i < cachesizes.Length; i++) {
				if (this.cachesize == cachesizes[i]) {
					this.fkSize = i;
					return true;
				}
			}
			// Unlike FillFKTypeFromString, a failed match leaves fkSize at its previous value.
			return false;
		}

		/// <summary>
		/// Does nothing and always succeeds
		/// </summary>
		/// <returns><c>bool</c> true if successful</returns>
		public bool FillOwnerFromFK() {
			return true;
		}
		
		/// <summary>
		/// The switch uses the insertion rows in the database to define the countries below
		/// </summary>
		/// <returns><c>bool</c>true if successful</returns>
		public bool FillCountryFromFK() {
			// Empty means not yet resolved; the switch fills it for known keys, and the database
			// lookup below is tried otherwise.
			string tmpcountry = ""; 

			switch (fkCountry) {
				// Key 0 maps to "Unknown" without a database query, so this method returns true
				// even when no country was chosen.
				case 0 : tmpcountry = "Unknown"; break;
				case  1 : tmpcountry = "United States"; break;
				case  3 : tmpcountry = "Australia"; break;
				case  4 : tmpcountry = "Belgium"; break;
				case  5 : tmpcountry = "Canada"; break;
				case  6 : tmpcountry = "Chile"; break;
				case  7 : tmpcountry = "Ireland"; break;
				case  8 : tmpcountry = "Luxembourg"; break;
				case  9 : tmpcountry = "New Zealand"; break;
				case 10 : tmpcountry = "Sweden"; break;
				case 11 : tmpcountry = "United Kingdom"; break;
				case 53 : tmpcountry = "Croatia"; break;
				case 55 : tmpcountry = "Cyprus"; break;
				case 56 : tmpcountry = "Czech Republic"; break;
				case 57 : tmpcountry = "Denmark"; break;
				case 72 : tmpcountry = "Finland"; break;
				case 73 : tmpcountry = "France"; break;
				case 79 : tmpcountry = "Germany"; break;
				case 82 : tmpcountry = "Greece"; break;
				case 92 : tmpcountry = "Hungary"; break;
				case 99 : tmpcountry = "Italy"; break;
				case 116: tmpcountry = "Liechtenstein"; break;
				case 128: tmpcountry = "Malta"; break;
				case 130: tmpcountry = "Monaco"; break;
				case 141: tmpcountry = "Netherlands"; break;
				case 147: tmpcountry = "Norway"; break;
				case 158: tmpcountry = "Poland"; break;
				case 159: tmpcountry = "Portugal"; break;
				case 181: tmpcountry = "Slovenia"; break;
				case 183: tmpcountry = "San Marino"; break;
				case 186: tmpcountry = "Spain"; break;
				case 192: tmpcountry = "Switzerland"; break;
				case 222: tmpcountry = "Serbia and Montenegro"; break;
				case 227: tmpcountry = "Austria"; break;
				case 234: tmpcountry = "Bosnia and Herzegovina"; break;
			}

			// Only keys missing from the switch reach here, for example 2 or 100.
			if (tmpcountry == "") {
				// fkCountry was valid but no hardcoded entry could be found, fetch from DB
				if (Global.OpenDB()) {
					try {
						SQLiteCommand dbCmd = new SQLiteCommand(Global.DBCONN);
						dbCmd.CommandText = "SELECT Country FROM Countries WHERE ID_Country=" + fkCountry.ToString();
						// ExecuteScalar returns null when no row matches; the ToString call on it
						// then throws, and the catch turns that into an empty name.
						object tmp = dbCmd.ExecuteScalar();
						if (tmp != System.DBNull.Value)
							tmpcountry = tmp.ToString();
					}
					catch {
						tmpcountry = "";
					}
				}
			}
			
			// A closed database, a missing row or an exception all leave country as "" and return
			// false.
			this.country = tmpcountry;
			return (tmpcountry != "");
		}

		/// <summary>
		/// Converts the country name back to its key. The name is lower-cased, so "GERMANY" and
		/// "Germany" both give 79. Names that are not in the switch, such as "united states", fall
		/// through to the database.
		/// </summary>
		public bool FillFKCountryFromString() {
			int tmpCountry = 0;
			switch (country.ToLower()) {
				case "germany":						tmpCountry = 79; break;
				case "austria":						tmpCountry = 227; break;
				case "switzerland":					tmpCountry = 192; break;
				case "belgium":						tmpCountry = 4; break;
				case "ireland":						tmpCountry = 7; break;
				case "luxembourg":					tmpCountry = 8; break;
				case "sweden":						tmpCountry = 10; break;
				case "united kingdom":				tmpCountry = 11; break;
				case "croatia":						tmpCountry = 53; break;
				case "cyprus":						tmpCountry = 55; break;
				case "czech republic":				tmpCountry = 56; break;
				case "denmark":						tmpCountry = 57; break;
				case "finland":						tmpCountry = 72; break;
				case "france":						tmpCountry = 73; break;
				case "greece":						tmpCountry = 82; break;
				case "hungary":						tmpCountry = 92; break;
				case "italy":						tmpCountry = 99; break;
				case "liechtenstein":				tmpCountry = 116; break;
				case "malta":						tmpCountry = 128; break;
				case "monaco":						tmpCountry = 130; break;
				case "netherlands":					tmpCountry = 141; break;
				case "norway":						tmpCountry = 147; break;
				case "poland":						tmpCountry = 158; break;
				case "portugal":					tmpCountry = 159; break;
				case "slovenia":					tmpCountry = 181; break;
				case "san marino":					tmpCountry = 183; break;
				case "spain":						tmpCountry = 186; break;
				case "serbia and montenegro":		tmpCountry = 222; break;
				case "bosnia and herzegovina":		tmpCountry = 234; break;

			}
			if (tmpCountry == 0) {
				// hardcoded entry could not be found, fetch from DB
				if (Global.OpenDB()) {
					try {
						SQLiteCommand dbCmd = new SQLiteCommand(Global.DBCONN);
						// Here the name is passed as a bound parameter, and Lower() on the column
						// makes the match case-insensitive, as in the switch.
						dbCmd.CommandText = "SELECT ID_Country FROM Countries WHERE Lower(Country)=:country";
						dbCmd.Parameters.AddWithValue("country", country.ToLower());
						object tmp = dbCmd.ExecuteScalar();
						if (tmp != System.DBNull.Value)
							tmpCountry = int.Parse(tmp.ToString());
					}
					catch {
						tmpCountry = 0;
					}
				}
			}
			this.fkCountry = tmpCountry;
			// Key 0 means not found, so only a positive key counts as success.
			return (tmpCountry > 0);
		}

		/// <summary>
		/// Same scheme as FillCountryFromFK, with hardcoded keys 135 to 150. Key 0 has no hardcoded
		/// entry, so it always goes to the States table.
		/// </summary>
		public bool FillStateFromFK() {
			string tmpstate = "";
			switch (fkState) {
				case 135 : tmpstate = "Baden-Württemberg"; break;
				case 136 : tmpstate = "Bayern"; break;
				case 137 : tmpstate = "Berlin"; break;
				case 138 : tmpstate = "Brandenburg"; break;
				case 139 : tmpstate = "Bremen"; break;
				case 140 : tmpstate = "Hamburg"; break;
				case 141 : tmpstate = "Mecklenburg-Vorpommern"; break;
				case 142 : tmpstate = "Niedersachsen"; break;
				case 143 : tmpstate = "Nordrhein-Westfalen"; break;
				case 144 : tmpstate = "Rheinland-Pfalz"; break;
				case 145 : tmpstate = "Saarland"; break;
				case 146 : tmpstate = "Sachsen"; break;
				case 147 : tmpstate = "Sachsen-Anhalt"; break;
				case 148 : tmpstate = "Schleswig-Holstein"; break;
				case 149 : tmpstate = "Thüringen"; break;
				case 150 : tmpstate = "Hessen"; break;
			}
			if (tmpstate == "") {
				// hardcoded entry could not be found, fetch from DB
				if (Global.OpenDB()) {
					try {
						SQLiteCommand dbCmd = new SQLiteCommand(Global.DBCONN);
						// The key is an int, so it is appended directly; when no row matches, the
						// null ToString throws and the catch leaves the state empty.
						dbCmd.CommandText = "SELECT State FROM States WHERE ID_States=" + fkState.ToString();
						object tmp = dbCmd.ExecuteScalar();
						if (tmp != System.DBNull.Value)
							tmpstate = tmp.ToString();
					}
					catch {
						tmpstate = "";
					}
				}
			}
			
			this.state = tmpstate;
			return (tmpstate != "");
		}

		public bool FillFKStateFromString() {
			// Bundesländer nur Deutschland!
			int tmpState = 0;
			// Compares lower-cased text, so "Bayern" and "BAYERN" both give 136.
			switch (state.ToLower()) {
				case "baden-württemberg" : tmpState = 135; break;
				case "bayern" : tmpState = 136; break;
				case "berlin" : tmpState = 137; break;
				case "brandenburg" : tmpState = 138; break;
				case "bremen" : tmpState = 139; break;
				case "hamburg" : tmpState = 140; break;
				case "mecklenburg-vorpommern" : tmpState = 141; break;
				case "niedersachsen" : tmpState = 142; break;
				case "nordrhein-westfalen" : tmpState = 143; break;
				case "rheinland-pfalz" : tmpState = 144; break;
				case "saarland" : tmpState = 145; break;
				case "sachsen" : tmpState = 146; break;
				case "sachsen-anhalt" : tmpState = 147; break;
				case "schleswig-holstein" : tmpState = 148; break;
				case "thüringen" : tmpState = 149; break;
				case "hessen" : tmpState = 150; break;
			}
			if (tmpState == 0) {
				// hardcoded entry could not be found, fetch from DB
				if (Global.OpenDB()) {
					try {
						SQLiteCommand dbCmd = new SQLiteCommand(Global.DBCONN);
						// Same case-insensitive match as in the switch, done through the States
						// table and a bound parameter.
						dbCmd.CommandText = "SELECT ID_States FROM States WHERE Lower(State)=:state";
						dbCmd.Parameters.AddWithValue("state", state.ToLower());
						object tmp = dbCmd.ExecuteScalar();
						if (tmp != System.DBNull.Value)
							tmpState = int.Parse(tmp.ToString());
					}
					catch {
						tmpState = 0;
					}
				}
			}
			this.fkState = tmpState;
			// A state outside the table leaves fkState at 0 and returns false.
			return (tmpState > 0);
		}
		/// <summary>
		/// Compares this cache with another cache
		/// </summary>
		/// <param name="aCache">Cache to compare this cache with</param>
		/// <returns><c>bool</c>false if no difference found</returns>
		public bool Compare(CacheRec aCache) {
			// Returns true when every checked field matches and false as soon as any differs.
			// Strings, difficulty and terrain are compared exactly. Each of the four coordinates
			// may differ by up to 0.0000167; for example, 50.0 and 50.00001 differ by 0.00001 and
			// still count as equal.
			bool rc = true;
			if (
				this.name != aCache.name
				|| this.waypoint != aCache.waypoint
				|| this.cachetype != aCache.cachetype
				|| this.cachetype_short != aCache.cachetype_short
				|| this.cachesize != aCache.cachesize
				|| this.cachesize_short != aCache.cachesize_short
				|| this.difficulty != aCache.difficulty
				|| this.terrain != aCache.terrain
				|| Math.Abs(this.latitude - aCache.Lat) > 0.0000167
				|| Math.Abs(this.longitude - aCache.Lon) > 0.0000167
				|| Math.Abs(this.latkorr - aCache.LatKorr) > 0.0000167
				|| Math.Abs(this.lonkorr - aCache.LonKorr) > 0.0000167
				) {
				rc = false;
			}
			return rc;
		}

		/// <summary>
		/// Non-Blocking test whether all the required attributes are set for the cache
		/// </summary>
		/// <returns><c>bool</c>true if and only if waypoint, latitude, and longitude are set</returns>
		public bool DefinitionSufficient() {
			// Holds only for a non-empty waypoint and coordinates above the -1000 sentinel. For
			// example, latitude -1000 fails, and so does a valid latitude with the longitude left
			// at -1000. Upper bounds are not checked.
			if (waypoint != "" && latitude > -90 && longitude > -180)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Builds a list of the names of fields that differ. Unlike Compare, it has no coordinate
		/// tolerance, and it compares type, size, country and state by their foreign keys rather
		/// than their strings. An empty result means no listed field differs.
		/// </summary>
		public string CompareWithResult(CacheRec aCache) {
			// Every name appended below ends in ", ".
			StringBuilder difference = new StringBuilder();
			if (name != aCache.name)
				difference.Append("Cachename, ");
			if (placedby != aCache.placedby)
				difference.Append("PlacedBy, ");
			if (this.fkOwner != aCache.fkOwner)
				difference.Append("Owner, ");
			if (waypoint != aCache.waypoint)
				difference.Append("Waypoint, ");
			if (datehidden != aCache.datehidden)
				difference.Append("Datehidden, ");
			if (this.latitude != aCache.latitude)
				difference.Append("Latitude, ");
			if (this.longitude !=  aCache.longitude)
				difference.Append("Longitude, ");
			if (this.latkorr != aCache.latkorr)
				difference.Append("LatKorr, ");
			if (this.lonkorr != aCache.lonkorr)
				difference.Append("LonKorr, ");
			if (this.fkType != aCache.fkType)
				difference.Append("Cachetype, ");
			if (this.fkSize != aCache.fkSize)
				difference.Append("Cachesize, ");
			if (this.fkCountry != aCache.fkCountry)
				difference.Append("Country, ");
			if (this.fkState != aCache.fkState)
				difference.Append("State, ");
			if (this.difficulty != aCache.difficulty)
				difference.Append("Difficulty, ");
			if (this.terrain !=  aCache.terrain)
				difference.Append("Terrain, ");
			if (this.descrAvailable !=  aCache.descrAvailable)
				difference.Append("DescriptionAvailable, ");
			if (this.status !=  aCache.status)
				difference.Append("Status, ");
			if (this.shortdesc !=  aCache.shortdesc)
				difference.Append("ShortDescription, ");
			if (this.longdesc !=  aCache.longdesc)
				difference.Append("LongDescription, ");
			if (this.additionalhint !=  aCache.additionalhint)
				difference.Append("Hints, ");
		
			string differences = difference.ToString();
			if (differences != "")
				differences = differences.Substring(2, differences.Length-2);
			return differences;
		} // compareWithResult

		/// <summary>
		/// Turns the HTML flags into the 1 or 0 that the ShortDescIsHTML and LongDescIsHtml columns
		/// hold.
		/// </summary>
		private int BoolToNumber(bool val) {
			if (val)
				return 1;
			else
				return 0;
		}

		/// <summary>
		/// Returns 0 after an insert, 1 after an update, and -1 on any failure, with lastError set.
		/// The waypoint decides which of the first two happens: a row in Caches with the same
		/// waypoint is updated, otherwise a new row is inserted.
		/// </summary>
		public int SaveToDatabase() {
			#region Fail Proof
			if (!Global.OpenDB()) {
				lastError = "Datenbank kann nicht geöffnet werden.";
				return -1;
			}

			if (!DefinitionSufficient()) {
				lastError = "Cache nicht ausreichend definiert.";
				return -1;
			}
			#endregion Fail Proof
			// The waypoint is bound exactly as stored, with no upper-casing here, so a lower-case
			// waypoint does not find an upper-case row.
			SQLiteCommand dbCmd = new SQLiteCommand("SELECT ID_Caches FROM Caches WHERE Waypoint=:wp", Global.DBCONN);
			dbCmd.Parameters.AddWithValue("wp", waypoint);

			int cacheid = -1;
			object tmp;

			try {
				tmp = dbCmd.ExecuteScalar();
				// No matching row yields null, so cacheid stays -1 and the insert path is taken.
				if (tmp != null) 
					if (tmp.ToString() != "")
						cacheid = int.Parse(tmp.ToString());
			}
			catch (Exception ex) {
				lastError = ex.Message;
				return -1;
			} // catch unhandled (and unpredictable) DB errors

			StringBuilder stmt = new StringBuilder();
			int savemode = -1; // signalizes ADD or UPDATE mode, -1 = n/d, 0 = ADD, 1 = UPDATE
			int count = 0;

			// A new command is created so the parameter set below is bound once and shared by both
			// the INSERT and the UPDATE text.
			dbCmd = new SQLiteCommand(Global.DBCONN);
			dbCmd.Parameters.AddWithValue("wp", waypoint);				// Waypoint code
			dbCmd.Parameters.AddWithValue("lat", latitude);				// Latitude
			dbCmd.Parameters.AddWithValue("lon", longitude);			// Longitude
			dbCmd.Parameters.AddWithValue("name", name);				// Name
			dbCmd.Parameters.AddWithValue("nameandowner", nameandowner);// Name and owner
			dbCmd.Parameters.AddWithValue("placedby", placedby);		// Name of the Cache setter
			dbCmd.Parameters.AddWithValue("datehidden", datehidden);	// Date Hidden
			dbCmd.Parameters.AddWithValue("fkowner", fkOwner);			// Owner FK
			dbCmd.Parameters.AddWithValue("fktype", fkType);			// Type FK
			dbCmd.Parameters.AddWithValue("fksize", fkSize);			// Size FK
			dbCmd.Parameters.AddWithValue("fkcountry", fkCountry);		// Country FK
			dbCmd.Parameters.AddWithValue("fkstate", fkState);			// State FK
			dbCmd.Parameters.AddWithValue("diff", difficulty);			// Difficulty
			dbCmd.Parameters.AddWithValue("terr", terrain);				// Terrain
			dbCmd.Parameters.AddWithValue("sdesc", shortdesc);			// Short Description
			dbCmd.Parameters.AddWithValue("sdeschtml", BoolToNumber(shortdeschtml));	// Short description is HTML
			dbCmd.Parameters.AddWithValue("ldesc", longdesc);			// Long Description
			dbCmd.Parameters.AddWithValue("ldeschtml", BoolToNumber(longdeschtml));	// Long description is HTML
			dbCmd.Parameters.AddWithValue("hints", additionalhint);		// 'Hints'
			dbCmd.Parameters.AddWithValue("status", status);			// Status
			dbCmd.Parameters.AddWithValue("fksource", fkSource);		// Source FK
			dbCmd.Parameters.AddWithValue("latkorr", latkorr);			// coordinate value transferred with PQ 
			dbCmd.Parameters.AddWithValue("lonkorr", lonkorr);			// coordinate value transferred with PQ 

			if(cacheid < 0) {// ADD record into DB
				// Every column except TimeNeeded and LengthOfWay is bound by name; those two are
				// written into the SQL text by the branches below.
				stmt.Append("INSERT INTO Caches (Waypoint, Lat, Lon, Name, NameAndOwner, PlacedBy, DateHidden, FK_Owner, FK_Type, FK_Size, FK_Country, FK_State, Difficulty, Terrain, ShortDesc, ShortDescIsHTML, LongDesc, LongDescIsHtml, Hints, Status, TimeNeeded, LengthOfWay, FK_Source, LatKorr, LonKorr) VALUES (:wp, :lat, :lon, :name, :nameandowner, :placedby, :datehidden, :fkowner, :fktype, :fksize, :fkcountry, :fkstate, :diff, :terr, :sdesc, :sdeschtml, :ldesc, :ldeschtml, :hints, :status, ");

				// Zero or a negative value is stored as SQL null. A positive value is formatted
				// with the invariant culture, so 1.5 is written as 1.5 and not 1,5 under a German
				// locale.
				if (timeneeded <= 0.0)
					stmt.Append("null, ");
				else
					stmt.Append(timeneeded.ToString(CultureInfo.InvariantCulture) + ",");
				if (lengthofway <= 0.0)
					stmt.Append("null, ");
				else
					stmt.Append(lengthofway.ToString(CultureInfo.InvariantCulture) + ",");
				// The placeholders for the last three columns must stay in the same order as the
				// tail of the column list above.
				stmt.Append(":fksource, :latkorr, :lonkorr)"); 


				try {
					dbCmd.CommandText = stmt.ToString();
					count = dbCmd.ExecuteNonQuery();
				}
				catch (Exception ex) {
					lastError = ex.Message;
					lastSQL = dbCmd.CommandText;
					return -1;
				} // catch

				// The row count from ExecuteNonQuery is not checked; reaching this point means the
				// insert did not throw.
				savemode = 0;
			}
			else {// UPDATE cache values
				// Waypoint is written again, with the value that just found this row.
				stmt.Append("UPDATE Caches SET Waypoint=:wp, ");
				stmt.Append("Lat=:lat, ");
				stmt.Append("Lon=:lon, ");
				stmt.Append("Name=:name, ");
				stmt.Append("NameAndOwner=:nameandowner, ");
				stmt.Append("PlacedBy=:placedby, ");
				stmt.Append("DateHidden=:datehidden, ");
				stmt.Append("FK_Owner=:fkowner, ");
				stmt.Append("FK_Type=:fktype, ");
				stmt.Append("FK_Size=:fksize, ");
				stmt.Append("FK_Country=:fkcountry, ");
				stmt.Append("FK_State=:fkstate, ");
				stmt.Append("Difficulty=:diff, ");
				stmt.Append("Terrain=:terr, ");
				stmt.Append("ShortDesc=:sdesc, ");
				stmt.Append("ShortDescIsHTML=:sdeschtml, ");
				stmt.Append("LongDesc=:ldesc, ");
				stmt.Append("LongDescIsHtml=:ldeschtml, ");
				stmt.Append("Hints=:hints, ");
				stmt.Append("Status=:status, ");
				
				stmt.Append("FK_Source=:fksource, ");
				stmt.Append("LatKorr=:latkorr, ");
				stmt.Append("LonKorr=:lonkorr, ");

				if (timeneeded <= 0.0)
					stmt.Append("TimeNeeded=null, ");
				else
					stmt.Append("TimeNeeded=" + timeneeded.ToString(CultureInfo.InvariantCulture) + ", ");
				// The last SET item has no trailing comma, because WHERE follows directly.
				if (lengthofway <= 0.0) 
					stmt.Append("LengthOfWay=null ");
				else
					stmt.Append("LengthOfWay=" + lengthofway.ToString(CultureInfo.InvariantCulture) + " ");
				// cacheid comes from the lookup above, so the UPDATE targets that single row.
				stmt.Append("WHERE ID_Caches= " + cacheid.ToString());
				try {
					dbCmd.CommandText = stmt.ToString();
					count = dbCmd.ExecuteNonQuery();
				}
				catch (Exception ex) {
					lastError = ex.Message;
					lastSQL = dbCmd.CommandText;
					return -1;
				}
				savemode = 1;
			}
			return savemode;
		} // SaveToDatabase

		/// <summary>
		/// Same lookup, return values and error handling as SaveToDatabase, but most values are
		/// written into the SQL text instead of bound.
		/// </summary>
		public int old_SaveToDatabase() {
			#region Fail Proof
			if (!Global.OpenDB()) {
				lastError = "Datenbank kann nicht geöffnet werden.";
				return -1;
			}

			if (!DefinitionSufficient()) {
				lastError = "Cache nicht ausreichend definiert.";
				return -1;
			}
			#endregion Fail Proof
			SQLiteCommand dbCmd = new SQLiteCommand("SELECT ID_Caches FROM Caches WHERE Waypoint=:wp", Global.DBCONN);
			dbCmd.Parameters.AddWithValue("wp", waypoint);

			int cacheid = -1;
			object tmp;

			try {
				tmp = dbCmd.ExecuteScalar();
				if (tmp != null) 
					if (tmp.ToString() != "")
						cacheid = int.Parse(tmp.ToString());
			}
			catch (Exception ex) {
				lastError = ex.Message;
				return -1;
			} // catch unhandled (and unpredictable) DB errors

			StringBuilder stmt = new StringBuilder();
			int savemode = -1; // signalizes ADD or UPDATE mode, -1 = n/d, 0 = ADD, 1 = UPDATE
			int count = 0;

			// These six parameters land at indexes 1 to 6, because "wp" from the lookup command
			// already holds index 0; the assignments below depend on that order.
			dbCmd.Parameters.Add("name", System.Data.DbType.String);
			dbCmd.Parameters.Add("nameandowner", System.Data.DbType.String);
			dbCmd.Parameters.Add("placedby", System.Data.DbType.String);
			dbCmd.Parameters.Add("shortdesc", System.Data.DbType.String);
			dbCmd.Parameters.Add("longdesc", System.Data.DbType.String);
			dbCmd.Parameters.Add("hint", System.Data.DbType.String);

			// Name, name-and-owner, placed-by and hint are trimmed; the two descriptions are
			// stored exactly as held.
			dbCmd.Parameters[1].Value = name.Trim();
			dbCmd.Parameters[2].Value = nameandowner.Trim();
			dbCmd.Parameters[3].Value = placedby.Trim();
			dbCmd.Parameters[4].Value = shortdesc;
			dbCmd.Parameters[5].Value = longdesc;
			dbCmd.Parameters[6].Value = additionalhint.Trim();

			if(cacheid < 0) {// ADD record into DB
				stmt.Append("INSERT INTO Caches (Waypoint, Lat, Lon, Name, NameAndOwner, PlacedBy, DateHidden, FK_Owner, FK_Type, FK_Size, FK_Country, FK_State, Difficulty, Terrain, ShortDesc, ShortDescIsHTML, LongDesc, LongDescIsHtml, Hints, Status, TimeNeeded, LengthOfWay, FK_Source, LatKorr, LonKorr) VALUES (");
				stmt.Append(":wp,");
				// Numbers use the invariant culture so the decimal separator is always a point
				// inside the SQL text.
				stmt.Append(latitude.ToString(CultureInfo.InvariantCulture) + ",");
				stmt.Append(longitude.ToString(CultureInfo.InvariantCulture) + ",");
				stmt.Append(":name,:nameandowner,:placedby,");
				// The hidden date is formatted as yyyy-MM-dd and passed through SQLite's date()
				// function, so the time of day is dropped.
				stmt.Append("date('" + datehidden.ToString("yyyy-MM-dd") + "'),");
				stmt.Append(fkOwner.ToString() + ",");
				stmt.Append(fkType.ToString() + ",");
				stmt.Append(fkSize.ToString() + ",");
				stmt.Append(fkCountry.ToString() + ",");
				stmt.Append(fkState.ToString() + ",");
				stmt.Append(difficulty.ToString(CultureInfo.InvariantCulture) + ",");
				stmt.Append(terrain.ToString(CultureInfo.InvariantCulture) + ",");				
				stmt.Append(":shortdesc,");
				if (shortdeschtml)
					stmt.Append("1,");
				else
					stmt.Append("0,");
				stmt.Append(":longdesc,");
				if (longdeschtml)
					stmt.Append("1,");
				else
					stmt.Append("0,");
				stmt.Append(":hint,");
				stmt.Append(status.ToString() + ",");

				if (timeneeded <= 0.0)
					stmt.Append("null, ");
				else
					stmt.Append(timeneeded.ToString(CultureInfo.InvariantCulture) + ",");
				if (lengthofway <= 0.0)
					stmt.Append("null, ");
				else
					stmt.Append(lengthofway.ToString(CultureInfo.InvariantCulture) + ",");
				stmt.Append(fkSource.ToString() + ",:latkorr,:lonkorr)"); 

				dbCmd.Parameters.AddWithValue("latkorr", latkorr);
				dbCmd.Parameters.AddWithValue("lonkorr", lonkorr);

				try {
					dbCmd.CommandText = stmt.ToString();
					count = dbCmd.ExecuteNonQuery();
				}
				catch (Exception ex) {
					lastError = ex.Message;
					lastSQL = dbCmd.CommandText;
					return -1;
				} // catch

				savemode = 0;
			}
			else {// UPDATE cache values
				// This UPDATE does not set Waypoint, so the stored waypoint keeps the value it was
				// found by.
				stmt.Append("UPDATE Caches SET Lat= " + latitude.ToString(CultureInfo.InvariantCulture) + ",");
				stmt.Append("Lon=" + longitude.ToString(CultureInfo.InvariantCulture) + ",");
				stmt.Append("Name=:name,");
				stmt.Append("NameAndOwner=:nameandowner,");
				stmt.Append("PlacedBy=:placedby,");
				stmt.Append("DateHidden=date('" + datehidden.ToString("yyyy-MM-dd") + "'),");
				stmt.Append("FK_Owner=" + fkOwner.ToString() + ",");					
				stmt.Append("FK_Type=" + fkType.ToString() + ",");
				stmt.Append("FK_Size=" + fkSize.ToString() + ",");
				stmt.Append("FK_Country=" + fkCountry.ToString() + ",");
				stmt.Append("FK_State=" + fkState.ToString() + ",");
				stmt.Append("FK_Source=" + fkSource.ToString() + ",");
				stmt.Append("Difficulty=" + difficulty.ToString(CultureInfo.InvariantCulture) + ",");
				stmt.Append("Terrain=" + terrain.ToString(CultureInfo.InvariantCulture) + ",");				
				stmt.Append("ShortDesc=:shortdesc,");
				stmt.Append("LongDesc=:longdesc,");
				if (shortdeschtml)
					stmt.Append("ShortDescIsHTML=1,");
				else
					stmt.Append("ShortDescIsHTML=0,");
				if (longdeschtml)
					stmt.Append("LongDescIsHtml=1,");
				else
					stmt.Append("LongDescIsHtml=0,");
				stmt.Append("Hints=:hint,");
				stmt.Append("Status=" + status.ToString() + ",");
				// Here TimeNeeded and LengthOfWay are bound as they are, so a zero is stored as 0
				// and not as null, unlike the insert branch and SaveToDatabase.
				stmt.Append("TimeNeeded=:timeneeded, LengthOfWay=:waylength, LatKorr=:latkorr, LonKorr=:lonkorr ");
				stmt.Append("WHERE ID_Caches= " + cacheid.ToString());

				dbCmd.Parameters.AddWithValue("timeneeded", timeneeded);
				dbCmd.Parameters.AddWithValue("waylength", lengthofway);
				dbCmd.Parameters.AddWithValue("latkorr", latkorr);
				dbCmd.Parameters.AddWithValue("lonkorr", lonkorr);

				try {
					dbCmd.CommandText = stmt.ToString();
					count = dbCmd.ExecuteNonQuery();
				}
				catch (Exception ex) {
					lastError = ex.Message;
					lastSQL = dbCmd.CommandText;
					return -1;
				}
				savemode = 1;
			}
			return savemode;
		} // old_SaveToDatabase
	}
}
