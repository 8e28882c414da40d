/*
 * Holds one waypoint row, either filled through its setters or loaded by LoadFromDatabase, which
 * joins the Waypoints and WPTypes tables by ID. The constructor calls clearVars, so every field
 * starts at an empty or sentinel value. The Waypoint setter keeps CacheWaypoint in step.
 * FillTypeFromFK and FillFKWPTypeFromString translate between the numeric type key and its text
 * name. They use separate but identical seven-entry lists, so the two methods agree only while
 * those lists match.
 */
using System;
using System.Data.SQLite;

namespace cs
{
	/// <summary>
	/// Single Waypoint record
	/// </summary>
	public class AddWaypoint
	{	
		private int id;
		private string waypoint;
		private string name;
		private double latitude;
		private double longitude;
		private string cachewaypoint;
		private string comment;
		private string description;
		private string waypointtypeGC;
		private string waypointtype;
		private string waypointtypeShort;
		private int fkWPType;
		private DateTime created;
		private DateTime lastupdated;
				
		public int  Id
		{
			get
			{
				return id;
			}
			set
			{
				id=value;
			}
		}

		public string Waypoint
		{
			get
			{
				return waypoint;
			}
			set
			{
				waypoint=value;
				// Replaces the first two characters with "GC", so "XY1234" gives "GC1234"; the
				// value must have at least two characters or Substring throws, and a later
				// CacheWaypoint assignment overrides this.
				cachewaypoint="GC" + value.Substring(2,value.Length-2);
			}
		}
		
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name=value;
			}
		}
	
		public double Lat
		{
			get
			{
				return latitude;
			}
			set
			{
				latitude=value;
			}
		}

		public double Lon
		{
			get
			{
				return longitude;
			}
			set
			{
				longitude=value;
			}
		}

		public string CacheWaypoint
		{
			get
			{
				return cachewaypoint;
			}
			set
			{
				cachewaypoint=value;
			}
		}
		
		public string Comment
		{
			get
			{
				return comment;
			}
			set
			{
				comment=value;
			}
		}
		
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description=value;
			}
		}
		
		public string WaypointTypeGC
		{
			get
			{
				return waypointtypeGC;
			}
			set
			{
				waypointtypeGC=value;
			}
		}
		
		public string WaypointType
		{
			get
			{
				return waypointtype;
			}
			set
			{
				waypointtype=value;
			}
		}
		
		public string WaypointTypeShort
		{
			get
			{
				return waypointtypeShort;
			}
			set
			{
				waypointtypeShort=value;
			}
		}
		
		public int FkWPType
		{
			get
			{
				return fkWPType;
			}
			set
			{
				fkWPType=value;
			}
		}
		
		/// <summary>
		/// Created and LastUpdated have no setters; only clearVars and LoadFromDatabase change
		/// them.
		/// </summary>
		public DateTime Created
		{
			get
			{
				return created;
			}
		}
		
		public DateTime LastUpdated
		{
			get
			{
				return lastupdated;
			}
		}
		
		protected void clearVars()
		{
			id=-1;
			name="";
			waypoint="";
			// -1000 lies outside any real latitude or longitude, so it marks a position that was
			// never set.
			latitude=-1000;
			longitude=-1000;
			cachewaypoint="";
			comment="";
			description="";
			waypointtypeGC="";
			waypointtype="";
			waypointtypeShort="";
			fkWPType=0;
			created=Global.NullDate;
			lastupdated=Global.NullDate;
		}
		
		public bool FillTypeFromFK()
		{
			waypointtypeGC="not defined" ;
			// Keys below 1 leave the name "not defined" and return false; for example 3 yields
			// "Final Location", while 7 or above also returns false.
			if (fkWPType<1) return false;
			
			// 1=question, 2=Parking,3=Final, 4=Stages, 5=Trailhead, 6=Reference
			string [] wptyparray=new string[]{"not defined", "Question to Answer", "Parking Area", "Final Location", "Stages of a Multicache", "Trailhead", "Reference Point"};
			if ((fkWPType>=0)&&(fkWPType<wptyparray.Length))
			{
				waypointtypeGC=wptyparray[fkWPType];
				return true;
			}
			return false;
		}
		
		public bool FillFKWPTypeFromString()
		{
			string[] wptyparray=new string[]{"not defined", "Question to Answer", "Parking Area", "Final Location", "Stages of a Multicache", "Trailhead", "Reference Point"};
			// Linear search by exact, case-sensitive text; a match on "not defined" sets the key
			// to 0 and still returns true, whereas no match also sets 0 but returns false.
			for(int i=0;i<wptyparray.Length;i++)
				if (waypointtypeGC==wptyparray[i])
				{
					fkWPType=i;
					return true;
				}
			fkWPType=0;
			return false;
		}
		
		public AddWaypoint()
		{			
			clearVars();
		}
		
		public bool LoadFromDatabase(int ID)
		{
			if (!Global.OpenDB()) return false;
	
			// The id is stored before the query, so it keeps the requested ID even when no row is
			// found and false is returned.
			id=ID;
			
			// The inner join drops any waypoint whose FK_WPType has no WPTypes row, so such a
			// record reads as not found.
			SQLiteCommand sql=new SQLiteCommand("SELECT W.Waypoint, W.Lat, W.Lon, W.CacheWaypoint, W.Comment, W.Description, W.Created, W.LastUpdated, T.WPType_GC, T.WPType, T.WPType_Short, W.FK_WPType " + 
			                          "FROM Waypoints W, WPTypes T WHERE W.FK_WPType=T.ID_WPTypes AND W.ID_Waypoints=:p1",Global.DBCONN);
			sql.Parameters.AddWithValue("p1",ID);
			
			SQLiteDataReader rdr=null;
			
			try
			{
				rdr=sql.ExecuteReader();
				if (rdr.Read())
				{
					// Columns 0 to 3 and 11 are read without a null check, so they must be
					// non-null or the reader throws; the others keep their cleared values when
					// null.
					waypoint=rdr.GetString(0);
					latitude=rdr.GetDouble(1);
					longitude=rdr.GetDouble(2);
					cachewaypoint=rdr.GetString(3);
					if(!(rdr.IsDBNull(4))) comment=rdr.GetString(4);
					if(!(rdr.IsDBNull(5))) description=rdr.GetString(5);
					if(!(rdr.IsDBNull(6))) created=rdr.GetDateTime(6);
					if(!(rdr.IsDBNull(7))) lastupdated=rdr.GetDateTime(7);
					if(!(rdr.IsDBNull(8))) waypointtypeGC=rdr.GetString(8);
					if(!(rdr.IsDBNull(9))) waypointtype=rdr.GetString(9);
					if(!(rdr.IsDBNull(10))) waypointtypeShort=rdr.GetString(10);
					fkWPType=rdr.GetInt32(11);
					return true;
				}
				return false;
			}
			finally
			{
				// Runs on every exit, including both returns, so the reader is closed and the
				// command disposed whether or not a row was read.
				if (rdr!=null) rdr.Close();
				sql.Dispose();
			}
		
		}// LoadFromDatabase

	}
}
