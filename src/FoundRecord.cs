/*
 * Pairs a waypoint with the date it was found, defaulting to an empty waypoint and
 * Global.NullDate.
 */
using System;

namespace cs
{
	/// <summary>
	/// Summary description for FoundRecord.
	/// </summary>
	public class FoundRecord
	{
		private string waypoint;
		private DateTime foundDate;
	
		public DateTime FoundDate
		{
			get
			{
				return foundDate;
			}
			set
			{
				foundDate=value;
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
			}
		}
		
		public FoundRecord()
		{
			waypoint="";
			foundDate=Global.NullDate;
		}
		
		public FoundRecord(string Waypoint,DateTime FoundDate)
		{
			waypoint=Waypoint;
			foundDate=FoundDate;
		}
		
		/// <summary>
		/// Returns only the waypoint, so anything formatting the record through ToString shows just
		/// that text.
		/// </summary>
		public override string ToString()
		{
			return waypoint;
		}
		
	}
}
