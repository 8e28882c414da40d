/*
 * Holds cache records as plain data objects. ShortCacheInfo carries only an id, a waypoint and a
 * last-update time, all filled in by its constructor. LongCacheInfo carries a full record:
 * position and a second coordinate pair, descriptive texts, integer keys, ratings and timestamps.
 * Every property is a direct get and set over its backing field, with no checks or conversions.
 * LongCacheInfo's constructor runs clearVars, so a new instance starts from fixed placeholder
 * values instead of language defaults.
 */
using System;


namespace cs {
public class ShortCacheInfo
{
	private int id;
	private string waypoint;
	private DateTime lastupdated;

	public DateTime Lastupdated
	{
		get
		{
			return lastupdated;
		}
		set
		{
			lastupdated = value;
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
			waypoint = value;
		}
	}

	public int Id
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	/// <summary>
	/// The arguments are stored exactly as passed. Nothing rejects a null Waypoint or a negative
	/// ID.
	/// </summary>
	public ShortCacheInfo(int ID, string Waypoint, DateTime Lastupd)
    {
		id = ID;
		waypoint = Waypoint;
		lastupdated = Lastupd;
    }
}

public class LongCacheInfo {

	private int id;
	private string waypoint;
	private double latitude;
	private double longitude;
	private string name;
	private string nameandowner;
	private string placedby;
	private DateTime datehidden;
	private int fkOwner;
	private int fkType;
	private int fkSize;
	private int fkCountry;
	private int fkState;
	private double difficulty;
	private double terrain;
	private string shortdesc;
	private int shortdeschtml;
	private string longdesc;
	private int longdeschtml;
	private string additionalhint;
	private int status;
	private DateTime created;
	private DateTime lastupdated;
	private double latkorr;
	private double lonkorr;

	#region Property accessors
	public DateTime Created
    {
		get
		{
			return created;
		}
		set
		{
			created = value;
		}
	}

	public DateTime LastUpdated 
	{
		get
		{
			return lastupdated;
		}
		set
		{
			lastupdated = value;
		}
	}

	public string AdditionalHint 
	{
		get
		{
			return additionalhint;
		}
		set
		{
			additionalhint = value;
		}
	}

	/// <summary>
	/// This is an int, not a bool, so any integer can be stored here, and clearVars starts it at 0.
	/// ShortDescriptionIsHTML works the same way.
	/// </summary>
	public int LongDescriptionIsHTML
	{
		get
		{
			return longdeschtml;
		}
		set
		{
			longdeschtml = value;
		}
	}

	public int ShortDescriptionIsHTML 
	{
		get
		{
			return shortdeschtml;
		}
		set
		{
			shortdeschtml = value;
		}
	}

	public string LongDescription 
	{
		get
		{
			return longdesc;
		}
		set
		{
			longdesc = value;
		}
	}

	public string ShortDescription 
	{
		get
		{
			return shortdesc;
		}
		set
		{
			shortdesc = value;
		}
	}

	public int FKOwner 
	{
		get
		{
			return fkOwner;
		}
		set
		{
			fkOwner = value;
		}
	}

	public int FKCountry 
	{
		get
		{
			return fkCountry;
		}
		set
		{
			fkCountry = value;
		}
	}

	public int FKState 
	{
		get
		{
			return fkState;
		}
		set
		{
			fkState = value;
		}
	}

	public int Status 
	{
		get
        {
			return status;
		}
		set
		{
			status = value;
		}
	}

	public int FKType 
	{
		get
		{
			return fkType;
		}
		set
		{
			fkType = value;
		}
	}

	public int FKSize 
	{
		get
		{
			return fkSize;
		}
		set
		{
			fkSize = value;
		}
	}

	public int ID 
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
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
			name = value;
		}
	}

	public string NameAndOwner 
	{
		get
		{
			return nameandowner;
		}
		set
		{
			nameandowner = value;
		}
	}

	public string PlacedBy 
	{
		get
		{
			return placedby;
		}
		set
		{
			placedby = value;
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
			waypoint = value;
		}
	}

	public DateTime Datehidden
	{
		get
		{
			return datehidden;
		}
		set
		{
			datehidden = value;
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
			latitude = value;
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
			longitude = value;
		}
	}

	/// <summary>
	/// LatKorr and LonKorr start at -1000.0, like Lat and Lon. That value lies outside any real
	/// latitude (-90 to 90) or longitude (-180 to 180), so it cannot be mistaken for a position
	/// such as 0,0.
	/// </summary>
	public double LatKorr
	{
		get
		{
			return latkorr;
		}
		set
		{
			latkorr = value; 
		}
	}
	
	public double LonKorr
	{
		get
		{
			return lonkorr;
		}
		set
		{
			lonkorr = value;
		}
	}
	
	public double Difficulty
	{
		get
		{
			return difficulty;
		}
		set
		{
			difficulty = value;
		}
	}

	public double Terrain
	{
		get
		{
			return terrain;
		}
		set 
		{
			terrain = value;
		}
	}

	#endregion Property accessors

	/// <summary>
	/// Resets every field, and it is protected so derived classes can call it again. Strings become
	/// "" rather than null, so reading a text straight after construction gives an empty string.
	/// The id becomes -1, all keys, status and ratings become 0, and all three dates share one
	/// fixed placeholder value.
	/// </summary>
	protected void clearVars()
    {
		id = -1;
		waypoint = "";
		latitude = -1000.0;
		longitude = -1000.0;
		name = "";
		nameandowner = "";
		placedby = "";
		datehidden = new DateTime(2000,1,1);
		fkOwner = 0;
		fkType = 0;
		fkSize = 0;
		fkCountry = 0;
		fkState = 0;
		difficulty = 0.0;
		terrain = 0.0;
		shortdesc = "";
		shortdeschtml = 0;
		longdesc = "";
		longdeschtml = 0;
		additionalhint = "";
		status = 0;
		created = new DateTime(2000,1,1);
		lastupdated = new DateTime(2000,1,1);
		latkorr = -1000.0;
		lonkorr = -1000.0;
    }

	/// <summary>
	/// The constructor calls clearVars so that the placeholders, such as id -1 and coordinates
	/// -1000.0, are in place before any property is read.
	/// </summary>
	public LongCacheInfo()
	{
		clearVars();
	}
}
}
