/*
 * Holds one log record's text, type name and type key, person, ID and date, and can set the date
 * from text made of an English month name, a day and an optional year.
 */
using System;
using System.Windows.Forms;

namespace cs
{
	/// <summary>
	/// a log entry
	/// </summary>
	public class LogEntry
	{
		private string logText;
		private int fkLogtype;
		private string person;
		private string logType;
		private int logID;
		private DateTime logDate;

		public string LogText
		{
			get
			{
				return logText;
			}

			set
			{
				logText = value;
			}
		}

		public int FK_Logtype
		{
			get
			{
				return fkLogtype;
			}

			set
			{
				fkLogtype = value;
			}
		}

		public string LogType
		{
			get
			{
				return logType;
			}
			set
			{
				logType = value;
			}
		}

		public string Person
		{
			get
			{
				return person;
			}
			set
			{
				person = value;
			}
		}

		public int ID_Logs
		{
			get
			{
				return logID;
			}
			set
			{
				logID = value;
			}
		}

		public DateTime LogDate
		{
			get
			{
				return logDate;
			}
			set
			{
				logDate = value;
			}
		}

		public LogEntry()
		{
			logText = "";
			logType = "";
			fkLogtype = 0;
			person = "";
			logID = 0;
			// This fixed default stays in place whenever SetLogDateFromString rejects its input.
			logDate = new DateTime(2000, 1, 1);
		}

		/// <summary>
		/// Expects at least two space-separated tokens; an unmatched first token leaves month at 1.
		/// </summary>
		public void SetLogDateFromString(string logstring)
		{
			string[] months = new string[12] { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
			string[] sLogDateString = logstring.Split(' ');
			int year = DateTime.Now.Year;
			int month = 1;
			for (int i = 0; i < months.Length; i++)
			{
				if (months[i].ToLower() == sLogDateString[0].ToLower())
					month = i + 1;
			}
			// A third token that parses as an integer replaces the current year.
			if (sLogDateString.Length > 2)
			{
				int parsedYear = 0;
				if (int.TryParse(sLogDateString[2], out parsedYear))
					year = parsedYear;
			}
			// Drops one comma so a day token with a trailing comma still parses.
			if (sLogDateString[1].IndexOf(",") >= 0)
				sLogDateString[1] = sLogDateString[1].Remove(sLogDateString[1].IndexOf(","), 1);
			int day = 0;
			int.TryParse(sLogDateString[1], out day);
			// An unparsable day stays 0 and fails this check, leaving logDate unchanged; years
			// before 2000 are also rejected.
			if (day >= 1 && day <= 31 && month >= 1 && month <= 12 && year >= 2000)
				this.logDate = new DateTime(year, month, day);
		}
	}
} // namespace
