/*
 * Holds one cache log entry tied to a waypoint. It is either built empty from a waypoint and then
 * filled through setters, SetDate and SetTypeIdFromString, or built complete from stored values.
 */
using System;
using System.Data.SQLite;

namespace cs
{	
	/// <summary>
	/// Summary description for CacheLogRec.
	/// </summary>
	public class CacheLogRec
	{
		private int logid;
		private int userid;
		private DateTime date ;
		private int logtype;
		private string logtext ;
		private bool encoded ;
		private string waypoint;
		
		public string Waypoint
		{
			get
			{
				return waypoint;
			}
		}
		
		public int Logid
		{
			get
			{
				return logid;
			}
			set
			{
				logid=value;
			}
		}
		
		public int Userid
		{
			get
			{
				return userid;
			}
			set
			{
				userid=value;
			}
		}
		
		public DateTime Date
		{
			get
			{
				return date;
			}
			set
			{
				date=value;
			}
		}
		
		public int Logtype
		{
			get
			{
				return logtype;
			}
			set
			{
				logtype=value;
			}
		}
		
		public string Logtext
		{
			get
			{
				return logtext;
			}
			set
			{
				logtext=value;
			}
		}
		
		public bool Encoded
		{
			get
			{
				return encoded;
			
			}
			set
			{
				encoded=value;
			}
		}
		
		public CacheLogRec(string Waypoint)
		{
			logid = 0;
			userid = 0;
			logtype = 0;
			logtext = "";
			encoded=false;
			waypoint = Waypoint;
		}
			
		/// <summary>
		/// The encoded flag is not set here, so it keeps the field default of false.
		/// </summary>
		public CacheLogRec(int ID, DateTime Logdate, int FK_Finder, int FK_Logtype, string Logtext, string Waypoint)
		{
			logid = ID;
			date = Logdate;
			userid =  FK_Finder;
			logtype =  FK_Logtype;
			logtext =  Logtext;
			waypoint = Waypoint;
		}
		
		public void SetDate(string XmlDate)
		{
			// Expects text shaped like "yyyy-mm-ddThh:mm:ss", where the third part's first two
			// characters give the day; any parse or index failure is swallowed, leaving the date
			// unchanged.
			string [] parts=XmlDate.Split(new char[]{'-'});
			try
			{
				date=new DateTime(int.Parse(parts[0]),int.Parse(parts[1]),int.Parse(parts[2].Substring(0,2)));
			}
			catch {}
				
		}
		
		public bool SetTypeIdFromString(string LogtypeGC)
		{		
			if(!(Global.OpenDB()))	return false;
			SQLiteCommand sql=new SQLiteCommand("SELECT ID_Logtypes FROM Logtypes WHERE Logtype_GC=:typ",Global.DBCONN);
			sql.Parameters.AddWithValue("typ",LogtypeGC);
			
			try
			{
				object o=sql.ExecuteScalar();
				// ExecuteScalar yields null when no Logtypes row matches, and then logtype keeps
				// its previous value, while a parse or query exception resets it to 0.
				if (null==o || o.ToString()=="") return false;
				logtype=int.Parse(o.ToString());
			}
			catch
			{
				logtype=0;
				return false;
			}
			finally
			{
				sql.Dispose();
			}
			return true;
		}
				
	}
}
