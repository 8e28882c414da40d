using System;

namespace cs
{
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
			return 0;
		}

		public int RemoveStyle()
		{
			return 0;
		}

		public int RemoveFont()
		{
			return 0;
		}

		public int RemoveImg()
		{
			return 0;
		}
		
		public int RemoveColorTag()
		{
			return 0;
		}

		public int RemoveHyperlink()
		{
			return 0;

		}

		public int RemoveTable()
		{
			return 0;
		}

		public int RemoveAll()
		{
			return 0;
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
