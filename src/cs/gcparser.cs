/*
 * Scrapes a saved cache listing page into cache attributes, image and traveller objects, and log
 * entries, then stores the objects and logs in the SQLite database. Page text arrives through a
 * constructor, PageContent or LoadContent. Parse first builds the lowercase copy lsrc and searches
 * it, then cuts the result text from src at the same positions. It fills the scalar fields and
 * then calls ExtractImages, SearchRemoteImages, ExtractTravelBugs and ExtractLogs in that order.
 * When a CacheRec is supplied, its values replace most of what would be scraped.
 * WriteObjectsToDatabase reads waypoint, objectList and parsedLogs, so it is meant to run after a
 * successful Parse.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Data.SQLite;

namespace cs
{
	public class GCParser
	{
		/// <summary>
		/// Raw page text; lsrc below is its lowercased copy, and positions found in one are used to
		/// cut the other, so both must keep the same prefix.
		/// </summary>
		private string src = "";
		private string lsrc = "";
		private string lastError = "";
		private string longDescription = "";
		private string shortDescription = "";
		private string hints = "";

		private List<ParsedObject> objectList;
		private List<LogEntry> parsedLogs;
		private string cachename;
		private string cacheowner;
		private string placedby;
		private DateTime datehidden;
		private double difficulty;
		private double terrain;
		private string waypoint;
		private int fkCachetype;
		private int fkCachesize;
		private int fkCountry;
		private int fkState;
		/// <summary>
		/// Stays -1 until Parse runs, which sets it to 0 or to the parsed visit count.
		/// </summary>
		private int numvisits = -1;
		/// <summary>
		/// Shared by ExtractImages and SearchRemoteImages, so local file names are numbered across
		/// both passes; only initobject resets it.
		/// </summary>
		private int imageCounter;
		private string filepath;
		private int watchers;
		/// <summary>
		/// Optional record; when set, Parse takes waypoint, owner, location, type, size,
		/// difficulty, terrain and hidden date from it instead of from the page.
		/// </summary>
		private CacheRec theCache;

		/// <summary>
		/// -1 means no limit; a positive value caps how many logs ExtractLogs keeps and how many
		/// avatar and badge paragraphs it strips.
		/// </summary>
		private int maxlogs;
		private bool countalllogs;
		public bool CountAllLogs { get { return countalllogs; } set { countalllogs = value; } }
		public int MaxLogs { get { return maxlogs; } set { maxlogs = value; } }

		/// <summary>
		/// Element ids searched for in the page; the lookups lowercase them before matching against
		/// lsrc.
		/// </summary>
		private string IdName_Cachename = "ctl00_ContentBody_CacheName";
		private string IdName_Difficulty = "ctl00_ContentBody_Difficulty";
		private string IdName_Terrain = "ctl00_ContentBody_Terrain";
		private string IdName_LongDescription = "ctl00_ContentBody_LongDescription";
		private string IdName_ShortDescription = "ctl00_ContentBody_ShortDescription";
		private string IdName_Hints = "ctl00_ContentBody_Hints";
		private string IdName_CacheOwner = "ctl00_ContentBody_CacheOwner";
		private string IdName_DateHidden = "ctl00_ContentBody_DateHidden";
		private string IdName_NumVisits = "ctl00_ContentBody_NumVisits";
		private string IdName_Images = "ctl00_ContentBody_Images";
		private string IdName_TravelBugs = "ctl00_ContentBody_lnkTravelBugs";
		private string IdName_CacheLogs = "ctl00_ContentBody_CacheLogs";


		public string Waypoint { get { return waypoint; } }
		public int ParsedFK_Country { get { return fkCountry; } }
		public int ParsedFK_State { get { return fkState; } }
		public int ParsedFK_Cachesize { get { return fkCachesize; } }
		public int ParsedFK_Cachetype { get { return fkCachetype; } }
		public double ParsedDifficulty { get { return difficulty; } }
		public double ParsedTerrain { get { return terrain; } }
		public DateTime ParsedDateHidden { get { return datehidden; } }
		public string ParsedCacheOwner { get { return cacheowner; } }
		public string ParsedPlacedBy { get { return placedby; } }
		public string ParsedCacheName { get { return cachename; } }
		public int ParsedNumVisits { get { return numvisits; } }
		public string ParsedHints { get { return hints; } }
		public string ParsedShortDescription { get { return shortDescription; } }
		public string ParsedLongDescription { get { return longDescription; } }
		public List<ParsedObject> ParsedObjectList { get { return objectList; } }
		public List<LogEntry> ParsedLogs { get { return parsedLogs; } }
		public string LastError { get { return lastError; } }
		public string PageContent { get { return src; } set { src = value; } }
		public int Watchers { get { return watchers; } }

		/// <summary>
		/// Resets content, result lists, counter and log limits; the other parsed fields keep their
		/// defaults until Parse assigns them.
		/// </summary>
		private void initobject()
		{
			src = "";
			objectList = new List<ParsedObject>();
			parsedLogs = new List<LogEntry>();
			imageCounter = 0;
			theCache = null;
			maxlogs = -1;
			countalllogs = false;
		}

		public GCParser()
		{
			initobject();
		}

		public GCParser(string PageContent)
		{
			initobject();
			src = PageContent;
		}

		/// <summary>
		/// Leaves src empty, so PageContent or LoadContent must supply the page before Parse, which
		/// otherwise returns -1.
		/// </summary>
		public GCParser(CacheRec cache)
		{
			initobject();
			theCache = cache;
		}

		/// <summary>
		/// Returns true and clears LastError on success; any exception returns false and puts its
		/// message in LastError.
		/// </summary>
		public bool LoadContent(string filename, Encoding encoding)
		{
			bool b = false;
			try
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(filename);
				// The buffer is sized by the file's byte length, which is never smaller than its
				// decoded character count for these readers, and the string is cut to the count
				// Read returns, so no trailing empty characters remain.
				int n = (int)fi.Length;

				System.IO.StreamReader sr = new System.IO.StreamReader(filename, encoding);
				char[] ch = new char[n];
				n = sr.Read(ch, 0, n);
				sr.Close();
				src = new string(ch, 0, n);
				b = true;
				lastError = "";
			}
			catch (Exception e)
			{
				b = false;
				lastError = e.Message;
			}
			return b;
		}

		/// <summary>
		/// Deletes from the first left marker through the next right marker, restarting the search
		/// from the beginning after each cut. It loops only when removeall is set, and removemax
		/// above zero caps the number of cuts. For example, "a&lt;b&gt;c&lt;d&gt;e" with "&lt;" and
		/// "&gt;" becomes "ace", or "ac&lt;d&gt;e" when removemax is 1. If no complete pair
		/// remains, the text is returned unchanged.
		/// </summary>
		private string RemoveBetween(string source, string left, string right, bool removeall, int removemax)
		{
			int count = 0;
			while (true)
			{
				int n, m;
				n = source.IndexOf(left);
				if (n < 0) return source;
				m = source.IndexOf(right, n + left.Length);
				if (m < 0) return source;
				source = source.Remove(n, m - n + right.Length);
				if (!removeall) return source;
				if (removemax > 0)
				{
					count++;
					if (!(count < removemax)) return source;
				}
			}
		}

		/// <summary>
		/// Matching ignores case: removing "by " from "By Finder" gives "Finder". Without
		/// removeall, only the first match is removed.
		/// </summary>
		private string RemoveFromString(string source, string searchstring, bool removeall)
		{
			searchstring = searchstring.ToLower();
			while (true)
			{
				int n = source.ToLower().IndexOf(searchstring);
				if (n < 0) return source;
				source = source.Remove(n, searchstring.Length);
				if (!removeall) return source;
			}
		}

		/// <summary>
		/// Returns the text between the first left marker and the next right marker after it, or ""
		/// if either marker is missing. An empty inner text also gives "", so callers cannot tell
		/// the two cases apart.
		/// </summary>
		private string FindBetween(string source, string left, string right)
		{
			int n = source.IndexOf(left);
			if (n < 0)
				return "";
			else
			{
				int m = source.IndexOf(right, n + left.Length);
				if (m < 0)
					return "";
				else
				{
					return source.Substring(n + left.Length, m - n - left.Length);
				}
			}
		}

		/// <summary>
		/// Searches lowercased copies but slices the original, so the returned text keeps its case.
		/// </summary>
		private string FindBetweenCaseInsensitive(string source, string left, string right)
		{
			int n = source.ToLower().IndexOf(left.ToLower());
			if (n < 0)
				return "";
			else
			{
				int m = source.ToLower().IndexOf(right.ToLower(), n + left.Length);
				if (m < 0)
					return "";
				else
				{
					return source.Substring(n + left.Length, m - n - left.Length);
				}
			}
		}

		/// <summary>
		/// The id may be quoted with double or single quotes. The scan moves to the '&gt;' closing
		/// that opening tag and returns raw src text up to the first following &lt;/span&gt;, so a
		/// nested span ends the result early. A match at position 0 counts as not found.
		/// </summary>
		private string GetSpanContent(string spanname)
		{
			int start = lsrc.IndexOf("id=\"" + spanname);
			if (start < 0) start = lsrc.IndexOf("id='" + spanname);
			if (start < 1) return "";

			int end = lsrc.IndexOf("</span>", start);

			if (end < 1) return "";

			while (start < end && lsrc.Substring(start, 1) != ">")
				start++;

			if (start < end)
			{
				return src.Substring(start + 1, end - start - 1);
			}
			else
				return "";
		}

		/// <summary>
		/// Uses span depth counting so nested spans do not end the result early. The returned text
		/// starts one character after the matched id attribute, so it still holds the rest of the
		/// opening tag.
		/// </summary>
		private string GetSpanContentOverreadingOtherSpans(string spanname)
		{
			int start = lsrc.IndexOf("id=\"" + spanname);
			if (start < 0) start = lsrc.IndexOf("id='" + spanname);
			if (start < 1) return "";

			int end = FindPositionOfClosingSpan(lsrc, start + 1);

			if (end < 1) return "";

			return src.Substring(start+1, end-start-1);
		}

		/// <summary>
		/// Works like GetSpanContent but ends at the first following &lt;/div&gt;, then drops one
		/// leading CRLF and trims.
		/// </summary>
		private string GetDivContent(string divname)
		{
			int start = lsrc.IndexOf("id=\"" + divname);
			if (start < 0) start = lsrc.IndexOf("id='" + divname);
			if (start < 1) return "";

			int end = lsrc.IndexOf("</div>", start);

			if (end < 1) return "";

			while (start < end && lsrc.Substring(start, 1) != ">")
				start++;

			if (start < end)
			{
				string s = src.Substring(start + 1, end - start - 1);
				if (s.StartsWith("\r\n")) s = s.Remove(0, 2);

				return s.Trim();
			}
			else
				return "";
		}

		/// <summary>
		/// Takes the first &lt;img tag at or after startPos, turns single quotes into double
		/// quotes, and returns the alt value. The offset 5 skips alt=". For example, &lt;img
		/// src='x' alt='2 out of 5'&gt; yields "2 out of 5". An alt that is not first in the tag
		/// still works, but a match at tag position 0 is rejected.
		/// </summary>
		private string GetAltFromImageTag(string source, int startPos)
		{
			int n = source.ToLower().IndexOf("<img", startPos);
			if (n < 1) return "";

			int m = source.IndexOf(">", n);
			if (m < n) return "";

			string imgtag = source.Substring(n, 1 + m - n).Replace("'", "\"");

			n = imgtag.ToLower().IndexOf("alt=");
			if (n < 1) return "";

			m = imgtag.IndexOf("\"", n + 5);
			if (m < 1) return "";

			return imgtag.Substring(n + 5, m - n - 5);
		}

		/// <summary>
		/// Depth starts at 1 for the span already opened just before startPos. Each step compares
		/// the next &lt;span with the next &lt;/span&gt;: an opening raises the depth and a closing
		/// lowers it. In "&lt;span&gt;a&lt;/span&gt; b&lt;/span&gt;", the depth goes 2, then 1,
		/// then 0 at the last closing tag, whose position is returned. It returns -1 if the closing
		/// tags run out first.
		/// </summary>
		private int FindPositionOfClosingSpan(string source, int startPos)
		{
			source = source.ToLower();
			int returnval = 0;
			int pos = startPos;
			int n1, n2, count;
			n2 = 0;
			count = 1;

			while (returnval == 0)
			{
				n2 = source.IndexOf("</span>", pos);
				if (n2 < 1) return -1;

				n1 = source.IndexOf("<span", pos);

				if (n1 < 1 || n1 > n2)
				{
					count--;
					pos = n2 + 1;

					if (count == 0) returnval = n2;
				}
				else
				{
					pos = n1 + 1;
					count++;
				}
			}

			return returnval;
		}

		private string ExtractUrlFromImageTag(string tag)
		{
			// Making all quotes single and joining lines lets the src=' pattern match both quoting
			// styles and tags split across lines.
			tag = tag.Replace('"', '\'').Replace("\r", "").Replace("\n", "");
			return FindBetweenCaseInsensitive(tag, "src='", "'");
		}

		//extract all images of the cache
		private void ExtractImages()
		{
			int p;
			p = src.IndexOf("ctl00_ContentBody_uxFindLinksFoundByThisUser");
			if (p <= 0) return;

			p = src.IndexOf("<a href=\"http://img.geocaching.com/cache", p);
			if (p <= 0) return;

			// The end marker is searched from the start of the page; if it lies before the first
			// image link, there is nothing to extract.
			int end = src.IndexOf("class=\"InformationWidget Clear\"");
			if (end < p) return;

			// image is now between p and end
			string imgTag = src.Substring(p, end - p);
			imgTag = RemoveFromString(imgTag, "<img src=\"/images/stockholm/16x16/images.gif\" />", true);
			// If removing the stock icon left leading markup, everything through the first '>' is
			// dropped so the text starts at a link.
			if (!imgTag.StartsWith("<a href=\"http://img.geocaching.com/cache"))
			{
				if (imgTag == "") return;
				p = imgTag.IndexOf(">");
				if (p > 0) imgTag = imgTag.Remove(0, p + 1);
			}

			imgTag = RemoveFromString(imgTag, "<span>", true);
			imgTag = RemoveFromString(imgTag, "</span>", true);

			string url;
			string name;
			string descr;
			bool quit = false;
			ParsedObject obj = null;
			while (!quit)
			{
				url = FindBetween(imgTag, "href=\"", "\"");
				if (url == "") url = FindBetween(imgTag, "href='", "'");

				if (url == "")
					quit = true;
				else
				{
					// Removing the opening <a ...> tag makes the link text the start of the
					// remaining string.
					imgTag = RemoveBetween(imgTag, "<a", ">", false, 0).Trim();
					imgTag = RemoveBetween(imgTag, "<font", ">", false, 0);

					p = imgTag.IndexOf("</a");
					if (p >= 0)
					{
						name = imgTag.Substring(0, p);
						// The 4 characters skipped are the "</a>" closing the link.
						imgTag = imgTag.Remove(0, p + 4);

						p = name.ToLower().IndexOf("<img");
						if (p >= 0)
						{
							end = name.IndexOf('>', p);
							if (end > p)
							{
								name = name.Remove(p, end - p + 1);
							}
						}
					}
					else name = "???";

					p = imgTag.IndexOf("<a");
					if (p < 0)
					{
						quit = true;
						descr = imgTag;
					}
					else
					{
						descr = imgTag.Substring(0, p);
						imgTag = imgTag.Remove(0, p);
					}
					descr = RemoveBetween(descr, "<", ">", true, 0);

					// The URL is lowercased before the extension test and is stored lowercased.
					url = url.ToLower();
					if (url.EndsWith(".jpg") || url.EndsWith(".gif") || url.EndsWith(".png"))
					{
						p = url.LastIndexOf(".");
						string ext;
						if (p > 0) ext = url.Substring(p); else ext = ".jpg";
						imageCounter++;
						string newfilename = filepath + waypoint + "_i" + imageCounter.ToString() + ext;

						obj = new ParsedObject(ParsedObjectTypes.Image, name.Trim(), url, descr.Trim(), newfilename);
						objectList.Add(obj);
					}
				}
			}
		}

		//remote images that don't point to geocachig.com
		private void SearchRemoteImages()
		{
			string s = longDescription;
			string lower = longDescription.ToLower();
			string imgTag;
			bool quit = false;
			int p, e, count;
			count = 0;
			List<string> alreadyfoundpictures = new List<string>();
			ParsedObject obj = null;

			while (!quit)
			{
				p = lower.IndexOf("<img");
				if (p < 0)
					quit = true;
				else
				{
					e = lower.IndexOf(">", p);
					if (e < 0)
						quit = true;
					else
					{
						imgTag = s.Substring(p, e - p + 1);
						s = s.Remove(p, e - p + 1);
						lower = s.ToLower();
						imgTag = ExtractUrlFromImageTag(imgTag);
						if (imgTag != "" && imgTag.ToLower().IndexOf("img.geocaching.com") < 0 &&
							(imgTag.ToLower().EndsWith(".jpg") || imgTag.ToLower().EndsWith(".gif") || imgTag.ToLower().EndsWith(".png")))
						{
							count++;
							p = imgTag.LastIndexOf(".");
							string ext = ".jpg";
							if (p > 0) ext = imgTag.Substring(p);
							imageCounter++;
							string newfilename = filepath + waypoint + "_i" + imageCounter.ToString() + ext;

							if (!alreadyfoundpictures.Contains(imgTag))
							{
								alreadyfoundpictures.Add(imgTag);
								obj = new ParsedObject(ParsedObjectTypes.RemoteImage, "Fremdserverbild " + count.ToString(), imgTag, "", newfilename);
								objectList.Add(obj);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Each tracking-detail URL found in lsrc is taken up to the next double quote, so it is
		/// lowercase. The traveller's name is the src text inside the next &lt;span&gt;. Moving n
		/// to that span makes the next search continue past it, and the loop ends when no span
		/// follows or no further URL exists.
		/// </summary>
		private void ExtractTravelBugs()
		{
			int n = 1;
			int e, ee;
			string url, name;
			ParsedObject obj = null;

			while (n > 0)
			{
				n = lsrc.IndexOf("http://www.geocaching.com/track/details.aspx?guid=", n);
				if (n > 0)
				{
					e = lsrc.IndexOf('"', n);
					url = "";
					if (e > n) url = lsrc.Substring(n, e - n);

					e = lsrc.IndexOf("<span>", n);
					if (e > 0)
					{
						n = e;
						e += 6;
						ee = lsrc.IndexOf("</span>", e);
						if (ee > e)
						{
							name = src.Substring(e, ee - e);

							obj = new ParsedObject(ParsedObjectTypes.Traveller, name, url, "", null);
							objectList.Add(obj);
						}
					}
					else n = -1;
				}
			}
		}

		//old: function to extract the traveller
		private void ExtractTravelBugs_old()
		{
			int s, e, tdstart, tdend, div;
			string table;
			string lowertable;
			string tr;
			string url, name;
			ParsedObject obj = null;

			s = lsrc.IndexOf("id=\"" + IdName_TravelBugs.ToLower() + "\"");
			if (s < 0) s = lsrc.IndexOf("id='" + IdName_TravelBugs.ToLower() + "'");
			if (s < 0) return;
			s = lsrc.IndexOf("<table", s);
			if (s < 0) return;
			s = lsrc.IndexOf(">", s);
			if (s < 0) return;
			s++;
			e = lsrc.IndexOf("</table>", s);
			if (e < s) return;

			table = src.Substring(s, e - s).Replace('"', '\'');
			lowertable = table.ToLower();
			bool done = false;
			s = 0;

			while (!done)
			{
				s = lowertable.IndexOf("<tr", s);
				if (s < 0)
					done = true;
				else
				{
					e = lowertable.IndexOf("</tr", s);
					if (e < 0)
						done = true;
					else
					{
						tr = table.Substring(s, e - s);
						s++;

						tdstart = tr.ToLower().IndexOf("href='http://www.geocaching.com/track");
						tdend = tr.ToLower().IndexOf("</a>");
						if (tdstart > 0 && tdend > tdstart)
						{
							div = tr.IndexOf("'", tdstart + 6);
							if (div > 0) url = tr.Substring(tdstart + 6, div - tdstart - 6); else url = "";

							name = FindBetween(tr.Substring(tdstart + 6), ">", "<").Trim();
							obj = new ParsedObject(ParsedObjectTypes.Traveller, name, url, "", null);
							objectList.Add(obj);
						}
						else done = true;
					}
				}
			}
		}

		/// <summary>
		/// Maps a lowercased icon URL to a Logtypes key; returns 0 when the database cannot open,
		/// no row matches, or the query or parse fails.
		/// </summary>
		private int GetLogTypeByURL(string url)
		{
			if (!Global.OpenDB()) return 0;

			SQLiteCommand cmd = new SQLiteCommand("SELECT ID_Logtypes FROM Logtypes WHERE Searchstring=:searchstring", Global.DBCONN);
			cmd.Parameters.AddWithValue("searchstring", url.ToLower());
			try
			{
				object o = cmd.ExecuteScalar();
				if (o == null) return 0;
				return int.Parse(o.ToString());
			}
			catch
			{
				return 0;
			}
			finally
			{
				cmd.Dispose();
			}
		}

		/// <summary>
		/// Takes the text between the LogsTable opening tag and the last &lt;/table&gt; before
		/// "Current Time:". It strips log image tables and avatar and badge paragraphs, then turns
		/// each &lt;tr&gt; row into one LogEntry. Every row is removed after use so the next search
		/// finds the following one. The loop ends when 100 characters or fewer remain, no row is
		/// found, or the maxlogs cap is hit.
		/// </summary>
		private void ExtractLogs()
		{
			int n = src.IndexOf("<table class=\"LogsTable\">");
			if (n < 0) return;
			// 25 is the length of the LogsTable opening tag, so the slice starts just after it.
			n += 25;

			int n2 = src.IndexOf("Current Time:");
			if (n2 < 0) return;

			n2 = src.LastIndexOf("</table>", n2);
			if (n2 < 0 || n2 <= n) return;
			string loglist = src.Substring(n, n2-n);

			// remove image table
			loglist = RemoveBetween(loglist, "<table class=\"LogImagesTable", "</table>", true, 0);

			// bei riesigen logs (tonnenweise images, die man ja nicht haben will) nur die ersten paar nehmen.
			loglist = RemoveBetween(loglist, "<p class=\"logOwnerAvatar", "</p>", true, maxlogs);
			// With maxlogs at -1, removemax is not positive, so every matching paragraph is
			// removed.
			loglist = RemoveBetween(loglist, "<p class=\"logOwnerBadge", "</p>", true, maxlogs);

			while (loglist.Length > 100)
			{
				string item = FindBetween(loglist, "<tr>", "</tr>");
				if (item == "") return;
				loglist = RemoveFromString(loglist, "<tr>" + item+"</tr>", false);

				string s;
				int p;

				LogEntry log = new LogEntry();

				// The person is the link text of the first profile link in the row.
				n = item.IndexOf("<a href=\"/profile/?guid=");
				if (n > 0) n = item.IndexOf(">", n);
				if (n > 0) n2 = item.IndexOf("<", n);
				if (n > 0 && n2 > n)
				{
					n++;
					log.Person = item.Substring(n, n2 - n);
				}

				n = item.IndexOf("<img src=\"/images/icons/icon_smile.png\" title=\"Caches Found\" />");
				if (n > 0)
				{
					n += 63;  // 61 standard + extra 2 fu den > im tag
					n2 = item.IndexOf("<", n);
					if (n > 0 && n2 > n)
					{
						// For example, a count text " 1,234" becomes "1234", and the person
						// becomes "Finder (1234 found)"; unparseable text only appends a space.
						s = item.Substring(n, n2 - n).Trim().Replace(",", "").Replace("&nbsp;&middot;&nbsp;", "");
						if (int.TryParse(s, out p)) log.Person = log.Person + " (" + p.ToString() + " found)";
						else log.Person += " ";
					}
				}

				// find log type
				n = item.IndexOf("<p class=\"logOwnerStats\">");
				// Each step searches only after the previous match, so a missing step leaves
				// FK_Logtype at its default.
				if (n > 0) n = item.IndexOf("<div class=\"FloatLeft", n);
				if (n > 0) n = item.IndexOf("<div class=\"HalfLeft", n);
				if (n > 0) n = item.IndexOf("<img src", n);
				if (n > 0) n = item.IndexOf("http:", n);
				if (n > 0)
				{
					n2 = item.IndexOf("\"", n);
					if (n2 > n)
					{
						s = item.Substring(n, n2 - n);
						log.FK_Logtype = GetLogTypeByURL(s);
					}
				}

				//datelog and logtext

				s = FindBetween(item, "<span class=\"minorDetails LogDate\">", "</span>");
				log.SetLogDateFromString(s);

				s = FindBetween(item, "<p class=\"LogText\">", "</p>");
				log.LogText = s;

				ParsedLogs.Add(log);

				// When countalllogs is set, the cap is ignored and all rows are read.
				if (maxlogs > 0 && ParsedLogs.Count>=maxlogs && !countalllogs) return;
			}
		}

		//old extracting of the logs
		private void ExtractLogs_old()
		{
			string s = FindBetweenCaseInsensitive(src, "<table class=\"logstable table\">", "current time: <");
			if (s == "") return;

			s = StringFuncs.RemoveBetween(s, "<table", "/table>", true);
			s = StringFuncs.RemoveFromString(s, "<b>", true);
			s = StringFuncs.RemoveFromString(s, "</b>", true);

			bool done = false;
			while (!done)
			{
				string td = FindBetween(s, "<td", "</td>");
				if (td == "")
					done = true;
				else
				{
					s = RemoveBetween(s, "<td", "</td>", false, 0);

					string logimage;
					int aa = td.IndexOf(">");
					if (aa >= 0) td = td.Remove(0, aa + 1);

					if (td.ToLower() != "cache logs")
					{
						td = RemoveBetween(td, "<font", ">", true, 0);
						td = RemoveFromString(td, "</font>", true);
						td = RemoveBetween(td, "[<", ">]", false, 0);
						td = RemoveFromString(td, "<strong>", true).Trim();
						td = td.Replace('\'', '"');

						aa = td.IndexOf(">");
						if (aa >= 0)
						{

							LogEntry log = new LogEntry();
							logimage = ExtractUrlFromImageTag(td.Substring(0, (aa + 1)));
							td = td.Remove(0, aa + 1);


							log.FK_Logtype = GetLogTypeByURL(logimage);
							aa = td.IndexOf(" by ");
							if (aa >= 0)
							{
								try
								{
									logimage = RemoveFromString(td.Substring(0, aa), "&nbsp;", true);
									td = td.Remove(0, aa + 4);
									log.SetLogDateFromString(logimage);
									logimage = FindBetween(td, "<", ">");
									td = RemoveBetween(td, "<", ">", false, 0);
									log.ID_Logs = int.Parse(FindBetween(logimage, "id=\"", "\""));
									aa = td.IndexOf("</a");
									log.Person = td.Substring(0, aa);
									td = td.Remove(0, aa);
									td = RemoveFromString(td, "</a>", false);
									td = RemoveFromString(td, "</strong>", false);

									// remove <small> elements
									td = RemoveBetween(td, "<small>", "</small>", false, 0).Trim();
									td = RemoveBetween(td, "(", "found)", false, 0).Trim();

									// remove leading and trailing <br />
									while (td.EndsWith("<br />", true, CultureInfo.CurrentCulture) &&
										td.Length > 6)
									{
										td = td.Remove(td.Length - 6, 6).Trim();
									}
									while (td.StartsWith("<br />", true, CultureInfo.CurrentCulture) &&
										td.Length > 6)
									{
										td = td.Remove(0, 6).Trim();
									}

									log.LogText = td;
								}
								catch
								{
									log.ID_Logs = 0;
								}
							}
							else log.ID_Logs = 0;

							if (log.ID_Logs != 0)
								parsedLogs.Add(log);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns 0 on success, or a negative code for the first step that failed: -1 no content,
		/// -2 no space in the title, -3 no " created by ", -4 no " in ", -5 no "(", -6 no "body",
		/// -7 no cache name span, -8 no image before it. Codes -2 to -8 arise only for values not
		/// supplied by theCache.
		/// </summary>
		public int Parse(string FilePath)
		{
			filepath = FilePath;
			// A trailing separator lets image file names be appended directly.
			if (!filepath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) filepath += System.IO.Path.DirectorySeparatorChar;
			if (src == "") return -1;

			int n = 0;
			int n2 = 0;
			int p1 = 0;
			int p2 = 0;
			string s = "";
			string lower = "";

			lsrc = src.ToLower(CultureInfo.CurrentCulture);

			//get cachename, cachetype and fk_coachtype
			s = FindBetweenCaseInsensitive(src, "<title>", "</title>").Trim();
			// Without a record, the title is cut from the front and back. For example, "AB12 Old
			// Mill (Traditional Cache) in Region, Land created by Finder" gives waypoint AB12,
			// owner "Finder", state "Region" and country "Land", leaving " Old Mill " after the
			// "(" cut.
			if (theCache != null && theCache.Waypoint != "")
				waypoint = theCache.Waypoint;
			else
			{
				n = s.IndexOf(" ");
				if (n > 0)
				{
					waypoint = s.Substring(0, n);
					s = s.Remove(0, n);
				}
				else return -2;
			}

			if (theCache != null && !string.IsNullOrEmpty(theCache.Owner))
			{
				cacheowner = theCache.Owner;
				n = s.IndexOf(" created by ");
				if (n > 0) s = s.Remove(n);
			}
			else
			{
				n = s.IndexOf(" created by ");
				if (n > 0)
				{
					cacheowner = s.Substring(n + 12);
					s = s.Remove(n);
				}
				else
					return -3;
			}

			if (theCache != null && !string.IsNullOrEmpty(theCache.Country))
			{
				fkState = theCache.FKState;
				if (fkState < 1 && theCache.State != "")
					fkState = DBFunc.GetFKFromStringValue("States", theCache.State, "State", "ID_States", 0);

				fkCountry = theCache.FKCountry;
				if (fkCountry < 1 && theCache.Country != "")
					fkCountry = DBFunc.GetFKFromStringValue("Countries", theCache.Country, "Country", "ID_Country", 0);
			}
			else
			{
				n = s.LastIndexOf(" in ", s.Length);
				if (n > 0)
				{
					string country = s.Substring(n + 4);
					s = s.Remove(n);
					string[] tmp = country.Split(new char[] { ',' });
					// One name after " in " is treated as a country with no state; otherwise the
					// first two comma parts are state and country.
					if (tmp.Length == 1)
					{
						fkState = 0;
						fkCountry = DBFunc.GetFKFromStringValue("Countries", tmp[0], "Country", "ID_Country", 0);
					}
					else
					{
						fkState = DBFunc.GetFKFromStringValue("States", tmp[0], "State", "ID_States", 0);
						fkCountry = DBFunc.GetFKFromStringValue("Countries", tmp[1].Trim(), "Country", "ID_Country", 0);
					}
				}
				else return -4;
			}

			if (theCache != null)
			{
				if (theCache.FKType > 0)
					fkCachetype = theCache.FKType;
				else fkCachetype = DBFunc.GetFKFromStringValue("Cachetypes", theCache.Cachetype, "Cachetype_GC", "ID_Cachetypes", 0);
			}
			else
			{
				n = s.LastIndexOf("(");
				if (n > 0)
				{
					s = s.Remove(n);
				}
				else return -5;

				// Only this branch trims src and lsrc to the first "body" occurrence. Both lose
				// the same prefix so their positions stay aligned, and all later extraction works
				// on the trimmed text.
				n = lsrc.IndexOf("body");
				if (n > 0)
				{
					lsrc = lsrc.Remove(0, n);
					src = src.Remove(0, n);
				}
				else return -6;

				n = lsrc.IndexOf("<span id=\"" + IdName_Cachename.ToLower() + "\">");
				if (n >= 0)
				{
					// The cache type is the alt text of the last <img before the cache name span.
					n2 = lsrc.LastIndexOf("<img", n);
					if (n > n2 && n2 > 0)
					{
						s = src.Substring(n2, n - n2);
						s = FindBetweenCaseInsensitive(s, "alt=\"", "\"");
						fkCachetype = DBFunc.GetFKFromStringValue("Cachetypes", s, "Cachetype_GC", "ID_Cachetypes", 0);
					}
					else return -8;
				}
				else return -7;
			}

			//hier ist z.B.:	<strong>Size: </strong><img src="/images/icons/container/micro.gif" alt="Size: Micro (1/8 - 10 ln. ft.)" />

			if (theCache != null)
				fkCachesize = theCache.FKSize;
			else
			{
				fkCachesize = 0;
				// The lowered yui-g div text is also searched for difficulty, terrain and hidden
				// date, and p1 keeps the "size:" position for the date search. Alt text with no
				// listed case leaves the size at 0.
				lower = GetDivContent("yui-g").ToLower();
				n = lower.IndexOf("size:");
				if (n > 1)
				{
					p1 = n;
					s = GetAltFromImageTag(lower, n);
					switch (s)
					{
						case "size: not chosen": fkCachesize = 0; break;
						case "size: virtual": fkCachesize = 1; break;
						case "size: nano": fkCachesize = 2; break;
						case "size: micro": fkCachesize = 3; break;
						case "size: small": fkCachesize = 4; break;
						case "size: regular": fkCachesize = 5; break;
						case "size: large": fkCachesize = 6; break;
						case "size: x-large": fkCachesize = 7; break;
					}
				}
			}

			//get difficulty, terrain, placed by, datehidden, visits
			if (theCache != null)
				difficulty = theCache.Difficulty;
			else
			{
				// The first word of the alt text is parsed with invariant culture, so "2.5 out of
				// 5" gives 2.5. With no tag or no space, difficulty keeps its prior value.
				n = lower.IndexOf("difficulty:");
				if (n > 0)
				{
					s = GetAltFromImageTag(lower, n);
					n = s.IndexOf(' ');
					if (n > 0)
					{
						s = s.Substring(0, n);
						try
						{
							difficulty = double.Parse(s, CultureInfo.InvariantCulture);
						}
						catch
						{
							difficulty = 0;
						}
					}
				}
			}

			if (theCache != null)
				terrain = theCache.Terrain;
			else
			{
				n = lower.IndexOf("terrain:");
				if (n > 0)
				{
					s = GetAltFromImageTag(lower, n);
					n = s.IndexOf(' ');
					if (n > 0)
					{
						s = s.Substring(0, n);
						try
						{
							terrain = double.Parse(s, CultureInfo.InvariantCulture);
						}
						catch
						{
							terrain = 0;
						}
					}
				}
			}

			watchers = 0;

			// The long description runs from its id to the last </span> before the lnkdh marker.
			// Cutting through the first '>' drops the rest of the opening tag, and the text is raw
			// src with its original case.
			n = lsrc.IndexOf(IdName_LongDescription.ToLower());
			longDescription = "";
			if (n > 0)
			{
				p2 = lsrc.IndexOf("ctl00_contentbody_lnkdh", n);
				if (p2 > 0)
				{
					int z = p2;
					n2 = lsrc.LastIndexOf("</span>", z);
					if (n > 0 && n2 > 0 && n2 > n)
					{
						s = src.Substring(n, n2 - n);
						z = s.IndexOf(">");
						longDescription = s.Remove(0, z + 1);
					}
				}
			}

			// The short description ends at the last </span> before the long description id.
			n = lsrc.IndexOf(IdName_ShortDescription.ToLower());
			p2 = lsrc.IndexOf(IdName_LongDescription.ToLower());
			shortDescription = "";
			if (p2 > 0)
			{
				n2 = lsrc.LastIndexOf("</span>", p2);
				if (n > 0 && n2 > 0 && n2 > n)
				{
					s = src.Substring(n, n2 - n);
					p2 = s.IndexOf(">");
					shortDescription = s.Remove(0, p2 + 1);
				}
			}
			
			hints = GetDivContent("div_hint").Trim();

			cachename = GetSpanContent(IdName_Cachename.ToLower());
			placedby = GetSpanContent(IdName_CacheOwner.ToLower());
			// One leading "by " is removed ignoring case, then all tags are stripped.
			placedby = RemoveFromString(placedby, "by ", false);
			placedby = RemoveBetween(placedby, "<", ">", true, 0);

			if (theCache != null)
				datehidden = theCache.Datehidden;
			else
			{
				// Searches back from the size label for "hidden", takes the cell text to the next
				// </td, and strips tags, colons and the word before parsing. If no size label was
				// found, p1 is 0 and the 2000-01-01 default stays, as it does for unparseable
				// text.
				n = lower.LastIndexOf("hidden", p1);
				datehidden = new DateTime(2000, 1, 1);
				if (n > 1 && n < p1)
				{
					int n1 = lower.IndexOf("</td", n);
					if (n1 > n)
					{
						string xx = lower.Substring(n, n1 - n);
						xx = RemoveBetween(xx, "<", ">", true, 0);
						xx = RemoveFromString(xx, ":", true);
						xx = RemoveFromString(xx, "hidden", true).Trim();
						try
						{
							datehidden = DateTime.Parse(xx, CultureInfo.InvariantCulture);
						}
						catch
						{
							datehidden = new DateTime(2000, 1, 1);
						}
					}
				}
			}

			numvisits = 0;
			// The count is the text between the preceding '>' and the first " logged visit", so
			// ">\r\n 42 logged visits" yields 42; anything unparseable gives 0.
			n2 = lsrc.IndexOf(" logged visit");
			if (n2 > 0)
			{
				s = lsrc.Substring(0, n2);
				n = lsrc.LastIndexOf('>', n2);
				if (n > 1 && n2 > n)
				{
					s = lsrc.Substring(n + 1, n2 - n).Trim();
					if (s.StartsWith("\r\n")) s = s.Remove(0, 2).Trim();
					try
					{
						numvisits = int.Parse(s);
					}
					catch
					{
						numvisits = 0;
					}
				}
			}

			//okay, let's take the images
			ExtractImages();

			//extract remote images from description
			if (longDescription != "")
				SearchRemoteImages();

			//extract travellers
			ExtractTravelBugs();

			//get cache logs
			ExtractLogs();

			return 0;
		}

		//wenn bereits einträge in die datenbank vorhanden sind: der Einfachheit halber, erst mal die objekt liste löschen...
		public bool WriteObjectsToDatabase()
		{
			if (waypoint == "") return false;
			if (!Global.OpenDB()) return false;

			SQLiteCommand cmd = new SQLiteCommand(Global.DBCONN);
			SQLiteTransaction transaction = null;
			int n = 0;

			if (objectList.Count > 0)
			{
				cmd.CommandText = "DELETE FROM CacheObjects WHERE Waypoint=:waypoint";
				cmd.Parameters.AddWithValue("waypoint", waypoint);
				try
				{
					n = cmd.ExecuteNonQuery();
				}
				catch (Exception ex)
				{
					lastError = ex.Message;
					return false;
				}

				cmd.CommandText = "INSERT INTO CacheObjects (Waypoint, Filename, Name, Description, URL, ObjectType) VALUES (:waypoint, :filename, :name, :descr, :url, :type)";
				cmd.Parameters.Clear();
				cmd.Parameters.Add("filename", System.Data.DbType.String);
				cmd.Parameters.Add("name", System.Data.DbType.String);
				cmd.Parameters.Add("descr", System.Data.DbType.String);
				cmd.Parameters.Add("url", System.Data.DbType.String);
				cmd.Parameters.Add("type", System.Data.DbType.String);
				// The waypoint parameter is added last, so indexes 0 to 4 in the loop address the
				// typed parameters in the order they were added.
				cmd.Parameters.AddWithValue("waypoint", waypoint);

				try
				{
					transaction = Global.DBCONN.BeginTransaction();
					foreach (ParsedObject obj in objectList)
					{
						cmd.Parameters[0].Value = obj.Filename;
						cmd.Parameters[1].Value = obj.Name;
						cmd.Parameters[2].Value = obj.Description;
						cmd.Parameters[3].Value = obj.Url;
						cmd.Parameters[4].Value = obj.ObjectType.ToString();
						n = cmd.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				catch (Exception ex)
				{
					// Rolling back drops any inserts already made in this batch.
					transaction.Rollback();
					lastError = ex.Message;
					return false;
				}
			}

			if (parsedLogs.Count > 0)
			{
				try
				{
					transaction = Global.DBCONN.BeginTransaction();

					//temporäre tabelle leeren
					cmd.CommandText = "DELETE FROM TempCacheLogs WHERE Waypoint=:waypoint";
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("waypoint", waypoint);
					n = cmd.ExecuteNonQuery();

					cmd.CommandText = "INSERT INTO TempCacheLogs (Waypoint, Finder, FK_Logtypes, LogDate, Logtext) VALUES (:waypoint, :finder, :fktype, :datum, :logtext)";
					cmd.Parameters.Clear();
					cmd.Parameters.Add("finder", System.Data.DbType.String);
					cmd.Parameters.Add("fktype", System.Data.DbType.Int32);
					cmd.Parameters.Add("datum", System.Data.DbType.Date);
					cmd.Parameters.Add("logtext", System.Data.DbType.String);
					cmd.Parameters.AddWithValue("waypoint", waypoint);

					foreach (LogEntry log in parsedLogs)
					{
						cmd.Parameters[0].Value = log.Person;
						cmd.Parameters[1].Value = log.FK_Logtype;
						cmd.Parameters[2].Value = log.LogDate;
						cmd.Parameters[3].Value = log.LogText;
						n = cmd.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				catch(Exception ex)
				{
					transaction.Rollback();
					lastError = ex.Message;
					return false;	
				}
			}
			return true;
		}
	}
}
