using System;

namespace cs
{
	/// <summary>
	/// Art eines auf der Cacheseite gefundenen Objekts
	/// </summary>
	public enum ParsedObjectTypes
	{
		Image = 0,
		RemoteImage,
		Traveller
	}

	/// <summary>
	/// Ein auf der Cacheseite gefundenes Objekt (Bild, Fremdserverbild, Travelbug)
	/// </summary>
	public class ParsedObject
	{
		private ParsedObjectTypes objectType;
		private string name;
		private string url;
		private string description;
		private string filename;

		public ParsedObjectTypes ObjectType { get { return objectType; } }
		public string Name { get { return name; } }
		public string Url { get { return url; } set { url = value; } }
		public string Description { get { return description; } }
		public string Filename { get { return filename; } }

		public ParsedObject(ParsedObjectTypes type, string name, string url, string description, string filename)
		{
			this.objectType = type;
			this.name = name;
			this.url = url;
			this.description = description;
			this.filename = filename;
		}
	}
}
