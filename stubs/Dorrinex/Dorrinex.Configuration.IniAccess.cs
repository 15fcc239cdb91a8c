// Stand-in for the shell framework's Dorrinex.Configuration.IniAccess (outside code): reads
// and writes real INI files with the semantics of the Win32 profile calls (sections and keys
// case-insensitive, values trimmed, ';' comments, integer values read up to the first non-digit).
// A file name without folder is looked up in the folder named by the environment variable
// DORRINEX_INI_DIR (default: the working folder). Other parts add their members in their own
// partial file and can use LeseWert/SchreibeWert.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dorrinex.Configuration
{
    public static partial class IniAccess
    {
        private static readonly object IniLock = new object();

        /// <summary>The full path of an INI file name.</summary>
        public static string IniPfad(string iniFile)
        {
            if (Path.IsPathRooted(iniFile))
                return iniFile;
            var dir = Environment.GetEnvironmentVariable("DORRINEX_INI_DIR");
            return Path.Combine(string.IsNullOrEmpty(dir) ? Environment.CurrentDirectory : dir, iniFile);
        }

        /// <summary>GetPrivateProfileInt: the value of the key as integer, the default when the key is missing.</summary>
        public static int GetKonfigurationsWert(string section, string key, int defaultWert, string iniFile)
        {
            var wert = LeseWert(iniFile, section, key);
            return wert == null ? defaultWert : ParseInt(wert);
        }

        /// <summary>The (trimmed) value of a key, or null when the file, section or key is missing.</summary>
        internal static string LeseWert(string iniFile, string section, string key)
        {
            var pfad = IniPfad(iniFile);
            string[] zeilen;
            lock (IniLock)
            {
                if (!File.Exists(pfad))
                    return null;
                zeilen = File.ReadAllLines(pfad, Encoding.Default);
            }
            bool inSection = false;
            foreach (var roh in zeilen)
            {
                var zeile = roh.Trim();
                if (zeile.Length == 0 || zeile[0] == ';')
                    continue;
                if (zeile[0] == '[')
                {
                    var ende = zeile.IndexOf(']');
                    inSection = ende > 0 && string.Equals(zeile.Substring(1, ende - 1).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                if (!inSection)
                    continue;
                var gleich = zeile.IndexOf('=');
                if (gleich < 0)
                    continue;
                if (string.Equals(zeile.Substring(0, gleich).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    var wert = zeile.Substring(gleich + 1).Trim();
                    if (wert.Length >= 2 && (wert[0] == '"' || wert[0] == '\'') && wert[wert.Length - 1] == wert[0])
                        wert = wert.Substring(1, wert.Length - 2);
                    return wert;
                }
            }
            return null;
        }

        /// <summary>WritePrivateProfileString: sets (or with null removes) a key; creates file and section as needed.</summary>
        internal static void SchreibeWert(string iniFile, string section, string key, string wert)
        {
            var pfad = IniPfad(iniFile);
            lock (IniLock)
            {
                var zeilen = File.Exists(pfad) ? new List<string>(File.ReadAllLines(pfad, Encoding.Default)) : new List<string>();
                int sectionStart = -1, sectionEnde = zeilen.Count;
                for (int i = 0; i < zeilen.Count; i++)
                {
                    var zeile = zeilen[i].Trim();
                    if (zeile.StartsWith("["))
                    {
                        if (sectionStart >= 0)
                        {
                            sectionEnde = i;
                            break;
                        }
                        var ende = zeile.IndexOf(']');
                        if (ende > 0 && string.Equals(zeile.Substring(1, ende - 1).Trim(), section, StringComparison.OrdinalIgnoreCase))
                            sectionStart = i;
                    }
                }
                if (sectionStart < 0)
                {
                    if (wert == null)
                        return;
                    zeilen.Add("[" + section + "]");
                    zeilen.Add(key + "=" + wert);
                }
                else
                {
                    int gefunden = -1;
                    for (int i = sectionStart + 1; i < sectionEnde; i++)
                    {
                        var zeile = zeilen[i].Trim();
                        var gleich = zeile.IndexOf('=');
                        if (zeile.Length > 0 && zeile[0] != ';' && gleich > 0
                            && string.Equals(zeile.Substring(0, gleich).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        {
                            gefunden = i;
                            break;
                        }
                    }
                    if (gefunden >= 0 && wert == null)
                        zeilen.RemoveAt(gefunden);
                    else if (gefunden >= 0)
                        zeilen[gefunden] = key + "=" + wert;
                    else if (wert != null)
                    {
                        int einfuegen = sectionEnde;
                        while (einfuegen > sectionStart + 1 && zeilen[einfuegen - 1].Trim().Length == 0)
                            einfuegen--;
                        zeilen.Insert(einfuegen, key + "=" + wert);
                    }
                }
                var dir = Path.GetDirectoryName(pfad);
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
                File.WriteAllLines(pfad, zeilen, Encoding.Default);
            }
        }

        /// <summary>Like GetPrivateProfileInt: optional sign and leading digits; no digits give 0.</summary>
        internal static int ParseInt(string wert)
        {
            int i = 0, vorzeichen = 1;
            long ergebnis = 0;
            if (i < wert.Length && (wert[i] == '-' || wert[i] == '+'))
            {
                vorzeichen = wert[i] == '-' ? -1 : 1;
                i++;
            }
            for (; i < wert.Length && char.IsDigit(wert[i]); i++)
                ergebnis = Math.Min(ergebnis * 10 + (wert[i] - '0'), int.MaxValue);
            return (int)(vorzeichen * ergebnis);
        }
    }
}
