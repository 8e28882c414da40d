/*
 * Lets the user export a set of cache waypoints into a text file whose layout comes from a
 * template file. The caches to export come either from a waypoint list stored in the SQLite
 * database or from the waypoints the caller passes in, and both paths fill ChosenList, which the
 * export loop reads. An export writes the template header with the bounds of the chosen caches
 * filled in, then one waypoint block per cache with its placeholders replaced (optionally followed
 * by rendered log entries), and then the footer. Dialog settings are kept through Params: they are
 * loaded in the constructor after the list and template combo boxes are filled, and saved whenever
 * the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.SQLite;
using System.Diagnostics;
using System.Web;

namespace cs
{
  public partial class frmExport : Form
  {
    private IContainer components = null;

    /// <summary>
    /// Id/name pairs of the stored waypoint lists, in the same order as the cbWPLists items.
    /// </summary>
    List<NameIdRecord> WPListen = null;
    /// <summary>
    /// Waypoint codes that an export will write; replaced whenever the source list or source radio
    /// button changes.
    /// </summary>
    List<string> ChosenList = null;
    /// <summary>
    /// Valid templates, in the same order as the names shown in cbTemplate.
    /// </summary>
    List<Template> TemplateList = null;
    List<string> outputDirWaypoints = null;

    /// <summary>
    /// Folder searched for *.xtp templates and used as the save dialog's starting folder.
    /// </summary>
    string workingDir = "";

    /// <summary>
    /// Bounding box of the chosen caches, filled by DBFunc.GetBounds at the start of each export
    /// for the header placeholders.
    /// </summary>
    double MinLat = 0;
    double MinLon = 0;
    double MaxLat = 0;
    double MaxLon = 0;

    public frmExport(List<string> WaypointsInActiveOutputDir)
    {
      InitializeComponent();

      // read out 'WorkingDir' parameter of database
      workingDir = Params.GetString("WorkingDir",
                                    FileFunctions.GetExeDir());

      // Selecting the first list here raises cbWPLists_SelectedIndexChanged, so ChosenList is
      // already filled before the saved options are applied.
      ReadAllWPLists();
      // Must run after workingDir is set, because templates are read from that folder; with no
      // templates it checks rbFormat1, so the next line then raises rbFormat8_CheckedChanged,
      // which checks rbFormat1 again.
      ReadAllTemplates();
      rbFormat8.Checked = true;
      outputDirWaypoints = WaypointsInActiveOutputDir;
      if (outputDirWaypoints == null) outputDirWaypoints = new List<string>();
      // Restoring the saved list index or source can raise the combo box and radio button
      // handlers, which reload ChosenList.
      LoadOptions();
      // Without waypoints from the output folder, the folder source is disabled; checking the list
      // radio button unchecks it and its handler reloads the selected list.
      if (outputDirWaypoints.Count == 0)
      {
        rbExportDir.Enabled = false;
        rbExportList.Checked = true;
      }
    } // ctor frmExport()

    /// <summary>
    /// Indexes read from Params are applied only when they are in range, so a saved -1 or a value
    /// left from a longer list is ignored and the current selection stays.
    /// </summary>
    void LoadOptions()
    {
      int index = Params.GetInt("ExportHomeSelector", 0);
      if (index >= 0 && index < cbWPLists.Items.Count)
        cbWPLists.SelectedIndex = index;
      index = Params.GetInt("ExportSource", 0);
      // ExportSource 0 means the stored list and any other value means the output folder, matching
      // the mapping in SaveOptions.
      if (index == 0) rbExportList.Checked = true;
      else rbExportDir.Checked = true;
      ckExpLogs.Checked = Params.GetBool("ExportLogs", false);
      // Stores a combo index, not a count: indexes 0 to 5 stand for "3", "5", "10", "20", "50" and
      // "alle".
      index = Params.GetInt("ExportNumberOfLogs", 0);
      if (index >= 0 && index < cbLoganz.Items.Count)
        cbLoganz.SelectedIndex = index;
      index = Params.GetInt("ExportChosenTemplate", 0);
      if (index >= 0 && index < cbTemplate.Items.Count)
        cbTemplate.SelectedIndex = index;
      ckExecute.Checked = Params.GetBool("ExportExecute", false);
      ckTranslate.Checked = Params.GetBool("ExportTranslateType", false);
    } // LoadOptions()

    void SaveOptions()
    {
      // Saves SelectedIndex as it is, which may be -1 when nothing is selected; LoadOptions skips
      // such values.
      Params.Set("ExportHomeSelector", cbWPLists.SelectedIndex);
      int source = 0; // list
      if (rbExportDir.Checked) source = 1;
      Params.Set("ExportSource", source);
      Params.Set("ExportLogs", ckExpLogs.Checked);
      Params.Set("ExportNumberOfLogs", cbLoganz.SelectedIndex);
      Params.Set("ExportChosenTemplate", cbTemplate.SelectedIndex);
      Params.Set("ExportExecute", ckExecute.Checked);
      Params.Set("ExportTranslateType", ckTranslate.Checked);
    } // SaveOptions()

    void ReadAllWPLists()
    {
      // When the database cannot be opened, WPListen keeps its previous value and the combo box is
      // left unchanged.
      if (!Global.OpenDB()) return;
      WPListen = new List<NameIdRecord>();

      SQLiteCommand cmd = new SQLiteCommand(Global.DBCONN);
      // Ordered by ID, so combo index and WPListen index match and a repeated name resolves to the
      // lowest ID in GetListNamePK.
      cmd.CommandText = "SELECT ID_WPListNames, ListName FROM WPListNames ORDER BY 1";
      SQLiteDataReader RdListNames = cmd.ExecuteReader();
      while (RdListNames.Read())
      {
        WPListen.Add(new NameIdRecord(RdListNames.GetInt32(0), RdListNames.GetString(1)));
      }
      RdListNames.Close();

      cbWPLists.Items.Clear();
      foreach (NameIdRecord listname in WPListen)
        cbWPLists.Items.Add(listname.ListName);
      if (cbWPLists.Items.Count > 0)
        cbWPLists.SelectedIndex = 0;
    } // ReadAllWPLists()

    /// <summary>
    /// Only files that Template reports as Valid are listed, so a broken .xtp file is skipped
    /// without an error.
    /// </summary>
    void ReadAllTemplates()
    {
      cbTemplate.Items.Clear();
      DirectoryInfo dir = new DirectoryInfo(workingDir);
      TemplateList = new List<Template>();

      foreach (FileInfo file in dir.GetFiles("*.xtp"))
      {
        Template tpl = new Template(file.FullName);
        if (tpl.Valid)
        {
          TemplateList.Add(tpl);
          cbTemplate.Items.Add(tpl.Templatename);
        }
      }
      if (cbTemplate.Items.Count > 0) cbTemplate.SelectedIndex = 0;
      else rbFormat1.Checked = true;
    } // ReadAllTemplate()

    /// <summary>
    /// Linear search by display name; returns the ID of the first match or -1 when no list has that
    /// name.
    /// </summary>
    int GetListNamePK(string txt)
    {
      foreach (NameIdRecord rec in WPListen)
        if (rec.ListName == txt) return rec.IDList;
      return -1;
    } // GetListNamePK()

    /// <summary>
    /// Reloads ChosenList from the selected list and shows its count in the source group's caption.
    /// </summary>
    private void cbWPLists_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!Global.OpenDB()) return;

      // When the folder source was checked, this raises rbExportDir_CheckedChanged, which calls
      // this handler once more; the inner call finds the list radio button already checked, so it
      // goes no deeper.
      rbExportList.Checked = true; // richtiges Objekt für Export wählen
      int pk = GetListNamePK(cbWPLists.Items[cbWPLists.SelectedIndex].ToString());
      if (pk < 0) return;

      // DISTINCT drops repeated waypoints, and null waypoint rows are skipped below, so the count
      // shown counts distinct codes.
      ChosenList = new List<string>();
      SQLiteCommand cmd = new SQLiteCommand("SELECT DISTINCT Waypoint FROM WPList WHERE FK_WPListnames=" 
                             + pk.ToString(), Global.DBCONN);
      try
      {
        SQLiteDataReader RdList = cmd.ExecuteReader();
        while (RdList.Read())
          if (!RdList.IsDBNull(0)) ChosenList.Add(RdList.GetString(0));
        RdList.Close();
      }
      catch (Exception exc)
      {
        // A read error leaves an empty selection, which btnStart_Click then refuses to export.
        ChosenList.Clear();
        Global.ErrorMessage("Fehler beim Lesen der Waypointliste:\r\n" + exc.Message);
      }
      gbWhat.Text = "Quelle für Export (momentane Auswahl enthält " + 
                    ChosenList.Count.ToString() + " Caches)";
    } // cbWPLists_SelectedIndexChanged()

    private void btnClose_Click(object sender, EventArgs e)
    {
      this.Close();
    } // btnClose_Click()

    private void btnStart_Click(object sender, EventArgs e)
    {
      // Refuses to export when nothing has been loaded or the selection is empty.
      if (ChosenList == null || ChosenList.Count < 1)
      {
        Global.InfoWindow("Die gewählte Liste enthält keine Caches.");
        return;
      }

      saveDlg.InitialDirectory = workingDir;
      string tplName = cbTemplate.Text;
      Template tpl = null;
      // Looks the template up by its shown name; with no break, the last template with that name
      // wins when names repeat.
      foreach (Template tmp in TemplateList)
        if (tmp.Templatename == tplName) tpl = tmp;
      if (tpl == null)
      {
        Global.ErrorMessage("Kein Template ausgewählt oder Template nicht gefunden.");
        return;
      }

      // The template name becomes the filter description and Fileextension its pattern, so the
      // extension is used as the file mask.
      saveDlg.Filter = tpl.Templatename + "|" + tpl.Fileextension;

      if (saveDlg.ShowDialog() != DialogResult.OK) return;
      
      if (!ExportChosenList(saveDlg.FileName, tpl)) return;
      // Reports ChosenList.Count, the number of caches passed to the export.
      Global.InfoIfWanted(ChosenList.Count.ToString() + " Datensätze exportiert.");
      if (ckExecute.Checked)
      {
        try
        {
          // Opens the written file with whatever program the shell associates with it; a failure
          // only shows a message, and the form still closes.
          Process.Start(saveDlg.FileName);
        }
        catch (Exception ie)
        {
          Global.ErrorMessage("Fehler beim Versuch, die Anwendung auszuführen, "
                            + "die mit der erzeugten Exportdatei verknüpft ist:\r\n\r\n"
                            + ie.Message);
        }
      }
      // Closing raises FormClosing, which stores the current options.
      this.Close();
    } // btnStart_Click()

    /// <summary>
    /// Returns false only when the file cannot be created; the progress window is closed on both
    /// paths.
    /// </summary>
    private bool ExportChosenList(string filename, Template template)
    {
      CacheRec cache = null;
      StreamWriter sw = null;
      frmWait frm = new frmWait("Datensätze werden exportiert", true);
      frm.MaxProgress = ChosenList.Count;
      frm.Show();
      try
      {
        // Opens the file for overwrite (not append) in UTF-8.
        sw = new StreamWriter(filename, false, System.Text.Encoding.UTF8);
      }
      catch (Exception e)
      {
        frm.Close();
        MessageBox.Show("Fehler beim Öffnen der Datei '" + filename + "': " + e.Message,
                        Application.ProductName, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
        return false;
      }

      // Create Header for file
      DBFunc.GetBounds(ChosenList, out MinLat, out MinLon, out MaxLat, out MaxLon);
      StringBuilder hdr = new StringBuilder();
      foreach (string line in template.Header)
      {
        hdr.AppendLine(line);
      }
      // Decimal commas are turned into dots so the bounds read the same under any culture:
      // 48.12345 formatted with "F5" under a culture that uses a comma gives "48,12345", written
      // as "48.12345".
      hdr = hdr.Replace("#MINLAT#", MinLat.ToString("F5").Replace(',', '.'))
      		   .Replace("#MINLON#", MinLon.ToString("F5").Replace(',', '.'))
      		   .Replace("#MAXLAT#", MaxLat.ToString("F5").Replace(',', '.'))
      		   .Replace("#MAXLON#", MaxLon.ToString("F5").Replace(',', '.'))
               .Replace("#TIMESTAMP_XML#", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
      sw.Write(hdr.ToString());

      int lfdNr = 0;
      Application.DoEvents();
      foreach (string wp in ChosenList)
      {
        cache = new CacheRec(wp, true);
        // Updates progress only every 25 caches, at counts 0, 25, 50 and so on, to limit repaints.
        if (lfdNr % 25 == 0)
          frm.Progress = lfdNr;
        // Incremented before the call, so #NUMBER# counts from 1 for the first cache.
        lfdNr++;

        if (template != null)
          ExportCachePerTemplate(cache, template, sw, lfdNr);
      }
      // Header and waypoint blocks keep the line breaks that AppendLine gave them; each footer
      // line is written with its own line break.
      foreach (string line in template.Footer)
      {
        sw.WriteLine(line);
      }
      sw.Close();
      frm.Close();
      return true;
    } // ExportChosenList()

    /// <summary>
    /// Keeps letters, digits, the German umlauts and ß, the characters space to '$' (0x20 to 0x24),
    /// '\'' to ';' (0x27 to 0x3B) and '?', drops all others and stops after 30 kept characters; for
    /// example "A&amp;B_C%" gives "ABC".
    /// </summary>
    private string CompressName(string orig)
    {
      StringBuilder sb = new StringBuilder();
      char c;
      char[] chars = orig.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
      {
        c = chars[i];
        if (c >= 'A' && c <= 'Z' ||
            c >= 'a' && c <= 'z' ||
            c >= '0' && c <= '9' ||
            c >= ' ' && c <= '$' || // ' ', '!', '"', '#', '$'
            (c >= '\'' && c <= ';') || // '\'' up to ';'
            c == '?' || c == 'ä' || c == 'ü' || c == 'ö' ||
            c == 'ß' || c == 'Ä' || c == 'Ö' || c == 'Ü') sb.Append(c);
        // Stops once 30 characters are kept, so longer names are cut after the 30th allowed
        // character.
        if (sb.Length == 30) break;
      }
      return sb.ToString();
    } // CompressName()

    /// <summary>
    /// Maps a cache type to its Cachetype_GC value; when there is no matching row or the read
    /// fails, the type is returned unchanged.
    /// </summary>
    private string TranslateCacheType(string ctyp)
    {
      if (!Global.OpenDB()) return ctyp;
      SQLiteCommand cmd = new SQLiteCommand("SELECT Cachetype_GC FROM Cachetypes "
              + "WHERE Cachetype=@ctyp", Global.DBCONN);
      cmd.Parameters.AddWithValue("@ctyp", ctyp);
      SQLiteDataReader rdr = null;
      string result = ctyp;
      try
      {
        rdr = cmd.ExecuteReader();
        if (rdr.Read())
          result = rdr.GetString(0);
      }
      catch
      {
        result = ctyp;
      }
      finally
      {
        if (rdr != null) rdr.Close();
      }
      return result;
    } // TranslateCacheType()

    /// <summary>
    /// Builds one waypoint block from the template and writes it; lfdNr is the running number for
    /// #NUMBER#, starting at 1.
    /// </summary>
    private void ExportCachePerTemplate(CacheRec c, Template tpl, StreamWriter sw, int lfdNr)
    {
      StringBuilder sb = new StringBuilder();
      foreach (string line in tpl.Waypoints)
      {
        sb.AppendLine(line);
      }

      // maintain wildcards

      string available = "", archived = "", status = "";
      string shortdesc_html = "", longdesc_html = "", locString;
      if (c.ShortDescriptionIsHTML) shortdesc_html = "True";
      else shortdesc_html = "False";
      if (c.LongDescriptionIsHTML) longdesc_html = "True";
      else longdesc_html = "False";
      if (c.State == "") locString = c.Country;
      else locString = c.State + ", " + c.Country;
      // Maps the status code to three placeholder values: 1 gives disabled, 2 archived, 3 locked,
      // and any other value gives active with available True.
      switch (c.Status)
      {
        case 1: available = "False"; archived = "False"; status = "disabled"; break;
        case 2: available = "False"; archived = "True"; status = "archived"; break;
        case 3: available = "False"; archived = "True"; status = "locked"; break;
        default: available = "True"; archived = "False"; status = "active"; break;
      }
      // Changes the name on the CacheRec itself, so every name variant below, including the
      // compressed one, uses '´' instead of an apostrophe; '´' is not among the characters
      // CompressName keeps, so it is dropped there.
      c.Name = c.Name.Replace('\'', '´');

      string cn128 = c.Name;
      if (cn128.Length > 128) cn128 = cn128.Substring(0, 128);

      // ASCII spelling of the name; since the umlauts are already replaced here, CompressName
      // keeps "ae", "oe" and so on, not the umlaut branch.
      string cn_int = c.Name.Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue")
                      .Replace("ß", "ss").Replace("Ä", "Ae").Replace("Ö", "Oe")
                      .Replace("Ü", "Ue");

      // Uses plain ToString, not "F1", so Difficulty 2.5 and Terrain 3 give "2.5/3".
      string difterr = c.Difficulty.ToString().Replace(',', '.') + "/"
      				 + c.Terrain.ToString().Replace(',', '.');

      // compress cachename till it contains only characters in [' ', '$'] = [0x20, 0x24]
      // and ['\'', ';'] = [0x27, 0x3B]
      // and 0-9, A-Z, a-z and 'äöüÄÖÜß?'
      // cache is limited to 30 characters
      string compressedName = CompressName(cn_int);

      // Writes the translated type back to the cache, so #CACHETYPE# below gets the translated
      // value.
      if (ckTranslate.Checked)
      {
        c.Cachetype = TranslateCacheType(c.Cachetype);
      }

      // Bei neuen Platzhaltern gleich zweimal aufbereiten: einmal mit "."
      // und einmal mit "," als Dezimaltrennzeichen
      sb = sb.Replace("#CACHENAME#", c.Name)
             .Replace("#CACHENAME128#", cn128)
             .Replace("#CACHENAME_INT#", cn_int)
             .Replace("#CACHEOWNER#", c.Owner)
             .Replace("#CACHEOWNER_ID#", c.FKOwner.ToString())
             .Replace("#CACHEPLACEDBY#", c.PlacedBy)
             .Replace("#LATLON#", Coord.CoordString(c.LatKorr, c.LonKorr).Replace(',', '.'))
             .Replace("#LATLON_DE#", Coord.CoordString(c.LatKorr, c.LonKorr))
             .Replace("#LATITUDE_DEZ#", c.LatKorr.ToString("F5").Replace(',', '.'))
             .Replace("#LONGITUDE_DEZ#", c.LonKorr.ToString("F5").Replace(',', '.'))
             .Replace("#LATITUDE_DEZ_DE#", c.LatKorr.ToString("F5"))
             .Replace("#LONGITUDE_DEZ_DE#", c.LonKorr.ToString("F5"))
             .Replace("#LOCATION#", locString)
             .Replace("#COUNTRY#", c.Country)
             .Replace("#COUNTRY_ID#", c.FKCountry.ToString())
             .Replace("#STATE#", c.State)
             .Replace("#DATEHIDDEN#", c.Datehidden.ToShortDateString())
             .Replace("#DATEHIDDEN_XML#", c.Datehidden.ToString("yyyy-MM-ddTHH:mm:ss"))
             .Replace("#WAYPOINT#", c.Waypoint)
             .Replace("#DIFFICULTY#", 
             	c.Difficulty.ToString("F1").Replace(',', '.'))
             .Replace("#TERRAIN#", 
             	c.Terrain.ToString("F1").Replace(',', '.'))
             .Replace("#DIFFICULTY_DE#", c.Difficulty.ToString("F1"))
             .Replace("#TERRAIN_DE#", c.Terrain.ToString("F1"))
             .Replace("#CACHESIZE#", c.Cachesize)
             .Replace("#CACHESIZE_SHORT#", c.Cachesize_short)
             .Replace("#CACHETYPE#", c.Cachetype)
             .Replace("#CACHETYPE_SHORT#", c.Cachetype_short)
             .Replace("#SOURCE_CREATED#", c.Created.ToShortDateString())
             .Replace("#SOURCE_LASTUPDATED#", c.LastUpdated.ToShortDateString())
             .Replace("#HINTS#", c.AdditionalHint)
             .Replace("#CACHESTATUS#", status)
             .Replace("#CACHE_AVAILABLE#", available)
             .Replace("#CACHE_ARCHIVED#", archived)
             .Replace("#CACHE_ID#", c.ID.ToString())
             .Replace("#DIFFTERR#", difterr)
             .Replace("#COMPRESSEDCACHENAME#", compressedName)
             .Replace("#HINTS_ENCODED#", Global.ROT13(c.AdditionalHint));

      // Zero or negative lengths leave the placeholder empty instead of writing "0.00"; the same
      // rule holds for TIMENEEDED below.
      if (c.LengthOfWay > 0) 
        sb = sb.Replace("#LENGTHOFWAY#", 
            c.LengthOfWay.ToString("F2"));
      else
        sb = sb.Replace("#LENGTHOFWAY#", "");

      if (c.TimeNeeded > 0)
        sb = sb.Replace("#TIMENEEDED#", 
            c.TimeNeeded.ToString("F2"));
      else
        sb = sb.Replace("#TIMENEEDED#", "");

      // The descriptions are HTML-encoded so markup in them appears as text in XML-like output;
      // the _HTML placeholders say whether the original text was HTML.
      sb = sb.Replace("#SHORTDESC_HTML#", shortdesc_html)
             .Replace("#SHORTDESC_ESCAPED#", HttpUtility.HtmlEncode(c.ShortDescription))
             .Replace("#LONGDESC_HTML#", longdesc_html)
             .Replace("#LONGDESC_ESCAPED#", HttpUtility.HtmlEncode(c.LongDescription));

      sb = sb.Replace("#NUMBER#", lfdNr.ToString());
      
      // Logs are read only when the template uses #CACHELOGS#, which saves a database query per
      // cache otherwise.
      if (sb.ToString().Contains("#CACHELOGS#"))
      {
        if (ckExpLogs.Checked)
        {
          string logs = GetCacheLogs(c.Waypoint, tpl.Logs);
          sb = sb.Replace("#CACHELOGS#", logs);
        }
        else
          sb = sb.Replace("#CACHELOGS#", "");
      }

      sw.Write(sb.ToString());
    } // ExportCachePerTemplate()

    /// <summary>
    /// Renders up to the chosen number of logs of one cache, newest first, each through the full
    /// log template, and joins the results.
    /// </summary>
    string GetCacheLogs(string wp, List<string> LogTemplate)
    {
      if (!Global.OpenDB()) return "";

      int anz = 0;
      // "alle" does not parse as a number, so it becomes 9999, which means all logs in practice;
      // "20" limits the output to 20.
      if (!int.TryParse(cbLoganz.Text, out anz)) anz = 9999;

      StringBuilder mom = null, sb;
      sb = new StringBuilder();

      string name, typ, text;
      int loggerid, logid;
      DateTime dat;

      // Logeinträge aus DB auslesen
      SQLiteCommand cmd = new SQLiteCommand("SELECT NAME, LOGGER_ID, LOGDATE, LOGTYPE, LOGTEXT, LOG_ID " +
                                            "FROM VLogs WHERE WAYPOINT=@wp " +
                                            "ORDER BY Logdate DESC", Global.DBCONN);
      cmd.Parameters.AddWithValue("@wp", wp);
      SQLiteDataReader rd = cmd.ExecuteReader();
      int cnt = 0;
      // cnt is checked after Read, so reading stops right after the anz-th log has been rendered.
      while (rd.Read() && cnt < anz)
      {
        cnt++;
        // Null columns become empty text, 0, or a fixed fallback date, so the replacements below
        // never get null.
        if (rd.IsDBNull(0)) name = ""; else name = rd.GetString(0);
        if (rd.IsDBNull(1)) loggerid = 0; else loggerid = rd.GetInt32(1);
        if (rd.IsDBNull(2)) dat = new System.DateTime(2000, 1, 1); else dat = rd.GetDateTime(2);
        if (rd.IsDBNull(3)) typ = ""; else typ = rd.GetString(3);
        if (rd.IsDBNull(4)) text = ""; else text = rd.GetString(4);
        if (rd.IsDBNull(5)) logid = 0; else logid = rd.GetInt32(5);
        mom = new StringBuilder();
        foreach (string line in LogTemplate) mom.AppendLine(line);
        mom = mom.Replace("#LOG_ID#", logid.ToString())
            .Replace("#LOGDATE_XML#", dat.ToString("yyyy-MM-ddTHH:mm:ss"))
            .Replace("#LOGDATE#", dat.ToShortDateString())
            .Replace("#LOGTYPE#", typ)
            .Replace("#FINDER_ID#", loggerid.ToString())
            .Replace("#FINDER#", name)
            .Replace("#LOGTEXT#", text);
        sb.Append(mom.ToString());
      }
      rd.Close();
      return sb.ToString();
    } // GetCacheLogs()

    /// <summary>
    /// The template combo box is usable only while template export is chosen; with no templates,
    /// rbFormat1 is forced on.
    /// </summary>
    private void rbFormat8_CheckedChanged(object sender, EventArgs e)
    {
      cbTemplate.Enabled = rbFormat8.Checked;
      if (cbTemplate.Items.Count == 0) rbFormat1.Checked = true;
    } // rbFormat8_CheckedChanged()

    private void frmExport_Shown(object sender, EventArgs e)
    {
      
    } // frmExport_Shown()

    private void frmExport_FormClosing(object sender, FormClosingEventArgs e)
    {
      SaveOptions();
    } // frmExport_FormClosing()

    /// <summary>
    /// Checking the folder source copies the waypoints handed to the constructor into ChosenList;
    /// unchecking it reloads the selected list.
    /// </summary>
    private void rbExportDir_CheckedChanged(object sender, EventArgs e)
    {
      if (rbExportDir.Checked)
      {
        ChosenList.Clear();
        foreach (string wp in outputDirWaypoints) ChosenList.Add(wp);
        gbWhat.Text = "Quelle für Export (momentane Auswahl enthält " + 
                      ChosenList.Count.ToString() + " Caches)";
      }
      else if (cbWPLists.SelectedIndex >= 0)
        cbWPLists_SelectedIndexChanged(sender, e); // wieder die Caches der gewählten Liste
    } // rbExportDir_CheckedChanged()

  }
} // namespace cs
