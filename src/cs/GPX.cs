using System;
using System.Collections.Generic;

namespace cs
{
	/// <summary>
	/// Position des Lesers in der GPX-Datei (gpx > wpt > groundspeak:cache > groundspeak:logs > groundspeak:log)
	/// </summary>
	public enum GPXposition
	{
		None,
		InWpt,
		InCache,
		InLogs,
		InLog,
		InTB
	}

	/// <summary>
	/// Ein Waypoint (wpt) der GPX-Datei; Cache ist null bei einem sonstigen Waypoint
	/// </summary>
	public class GPXWpt
	{
		public double Lat;
		public double Lon;
		/// <summary>
		/// Stays DateTime.MinValue unless assigned. It is not Global.NullDate.
		/// </summary>
		public DateTime Time;
		public string Name = "";
		public string Desc = "";
		public string Sym = "";
		public string Type = "";
		public string Cmt = "";
		public GPXCache Cache = null;
	}

	/// <summary>
	/// Die Cachedaten (groundspeak:cache) eines Waypoints
	/// </summary>
	public class GPXCache
	{
		public bool Available;
		public bool Archived;
		public string Name = "";
		public string PlacedBy = "";
		public string Owner = "";
		public int OwnerID;
		public string Type = "";
		public string Container = "";
		/// <summary>
		/// Doubles, so half ratings such as 1.5 fit.
		/// </summary>
		public double Difficulty;
		public double Terrain;
		public string Country = "";
		public string State = "";
		public string ShortDesc = "";
		public bool ShortDescIsHtml;
		public string LongDesc = "";
		public bool LongDescIsHtml;
		public string Hints = "";
		/// <summary>
		/// Created empty with every cache, so it is not null unless replaced.
		/// </summary>
		public List<GPXLog> Logs = new List<GPXLog>();
	}

	/// <summary>
	/// Ein Log (groundspeak:log) eines Caches
	/// </summary>
	public class GPXLog
	{
		public int Id;
		public DateTime LogDate;
		public string Type = "";
		public string Finder = "";
		public int FinderID;
		public string Text = "";
		public bool TextEncoded;
	}
}
