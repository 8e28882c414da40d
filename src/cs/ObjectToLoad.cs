using System;

namespace cs
{
  /// <summary>
  /// Art eines zu ladenden Objekts
  /// </summary>
  public enum LoadObjectKind
  {
    Dummy,
    Cache,
    Map,
    Image,
    RemoteImage,
    Unknown
  }

  /// <summary>
  /// Ein Eintrag in der Warteschlange der Downloads (Beschreibung, Karte, Bild)
  /// </summary>
  public class ObjectToLoad
  {
    public LoadObjectKind ObjKind = LoadObjectKind.Unknown;
    public CacheRec Cache = null;
    public string Filename = "";
    public string Url = "";
    public int Mapsize = 0;
    public int Mapzoom = 0;
    public string LastError = "";
    /// <summary>0 = ok</summary>
    public int LastErrorCode = 0;
  }
}
