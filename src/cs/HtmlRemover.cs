using System;
using System.Text.RegularExpressions;

namespace cs
{
	/// <summary>
	/// Every public method rewrites Content in place and returns its match count, so calls apply
	/// one after another to the same text.
	/// </summary>
	class HtmlRemover
	{
		#region Instance Methods

		/// <summary>
		/// Konstruktor mit Inhalt
		/// </summary>
		/// <param name="source">String mit HTML-Code</param>
		public HtmlRemover(string source)
		{
			content = source;
		}

        public HtmlRemover()
        {
            content="";
        }

		public int RemoveBody()
		{
			return Remove(@"</?body\b[^>]*>", "");
		}

		public int RemoveStyle()
		{
			return Remove(@"<style\b[^>]*>.*?</style\s*>", "");
		}

		public int RemoveFont()
		{
			return Remove(@"</?font\b[^>]*>", "");
		}

		public int RemoveImg()
		{
			return Remove(@"<img\b[^>]*>", "");
		}
		
		public int RemoveColorTag()
		{
			// Farbattribute (color, bgcolor) und Farbangaben in style-Attributen innerhalb der Tags
			int count = 0;
			// The count is of tags that changed, not of attributes removed: one tag losing both
			// color and bgcolor counts once.
			content = Regex.Replace(content, @"<[a-z][^>]*>", delegate(Match tag)
			{
				string t = Regex.Replace(tag.Value, @"\s(bg)?color\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", "", RegexOptions.IgnoreCase);
				t = Regex.Replace(t, @"(background-)?color\s*:\s*[^;""']*;?", "", RegexOptions.IgnoreCase);
				if (t != tag.Value) count++;
				return t;
			}, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			return count;
		}

		public int RemoveHyperlink()
		{
			return Remove(@"</?a\b[^>]*>", "");
		}

		public int RemoveTable()
		{
			// Zeilen- und Zellenenden als Umbruch bzw. Leerzeichen erhalten
			return Remove(@"</tr\s*>", "<br />") + Remove(@"</t[dh]\s*>", " ")
				+ Remove(@"</?(table|tbody|thead|tfoot|tr|td|th|caption|col|colgroup)\b[^>]*>", "");
		}

		public int RemoveAll()
		{
			// Keeps <br>, <br/> and <br /> so the breaks made by RemoveTable survive; call
			// RemoveTable before this.
			return Remove(@"<(?!br\s*/?>)[^>]*>", "");
		}

		/// <summary>
		/// Ersetzt alle Treffer des Musters (ohne Beachtung der Groß-/Kleinschreibung)
		/// </summary>
		/// <returns>Anzahl der Ersetzungen</returns>
		private int Remove(string pattern, string replacement)
		{
			// Singleline lets "." cross newlines, so a style block spread over several lines still
			// matches.
			Regex re = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			int count = re.Matches(content).Count;
			content = re.Replace(content, replacement);
			return count;
		}

		#endregion

		#region Instance Attributes

		/// <summary>HTML-Inhalt</summary>
		private string content;

		/// <summary>
		/// Getter/Setter für Attribut "content"
		/// </summary>
		public string Content
		{
			get{return content;}
			set{content=value;}
		}

		#endregion
	}
}
