using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Text;

namespace cs
{
    public static class FileFunctions
    {
        // Verzeichnis, in dem das Programm (die .exe) liegt
        public static string GetExeDir()
        {
            return new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName;
        }

        // Sucht Dateien zum Muster im Verzeichnis (auf Wunsch mit Unterverzeichnissen)
        public static ReadOnlyCollection<FileInfo> FindFiles(string dir, string pattern, bool recursive)
        {
            List<FileInfo> result = new List<FileInfo>();
            if (Directory.Exists(dir))
                result.AddRange(new DirectoryInfo(dir).GetFiles(pattern,
                    recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));
            return result.AsReadOnly();
        }

        // Liest eine Textdatei zeilenweise; null, wenn sie nicht gelesen werden kann
        public static List<string> ReadTextFile(string file, bool skipEmptyLines)
        {
            try
            {
                List<string> lines = new List<string>();
                foreach (string line in File.ReadAllLines(file, Encoding.GetEncoding("windows-1252")))
                    if (!skipEmptyLines || line.Trim() != "")
                        lines.Add(line.Trim());
                return lines;
            }
            catch
            {
                return null;
            }
        }
    }
}
