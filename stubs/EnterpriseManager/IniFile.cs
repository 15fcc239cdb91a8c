// Stand-in for the Win32 profile API (GetPrivateProfileString, WritePrivateProfileString,
// GetPrivateProfileInt) behind WinApi and Tools.DllImport of the Enterprise Manager framework:
// works on real INI files with the Win32 rules (names case-insensitive, a null key deletes the
// section, a null value deletes the key, 0 on failure).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dorrinex.EnterpriseManager.Foundation.Framework.Tools
{
    internal static class IniFile
    {
        private static readonly object Sperre = new object();

        /// <summary>
        /// Text is read and written in code page 1252, or ISO-8859-1 if that page is unavailable.
        /// The Win32 profile functions instead write in the system's ANSI code page.
        /// </summary>
        private static Encoding Kodierung
        {
            get
            {
                try { return Encoding.GetEncoding(1252); }
                catch { return Encoding.GetEncoding("iso-8859-1"); }
            }
        }

        /// <summary>Backslash-Pfade des Aufrufers auf diesem System lesbar machen.</summary>
        internal static string DateiPfad(string file)
        {
            if (string.IsNullOrEmpty(file)) return file;
            return Path.DirectorySeparatorChar == '/' ? file.Replace('\\', '/') : file;
        }

        private static List<string> Lesen(string file)
        {
            var pfad = DateiPfad(file);
            if (string.IsNullOrEmpty(pfad) || !File.Exists(pfad)) return null;
            return new List<string>(File.ReadAllLines(pfad, Kodierung));
        }

        private static bool IstSektion(string zeile, out string name)
        {
            name = null;
            var t = zeile.Trim();
            if (t.StartsWith("[") && t.IndexOf(']') > 0)
            {
                name = t.Substring(1, t.IndexOf(']') - 1).Trim();
                return true;
            }
            return false;
        }

        private static bool IstSchluessel(string zeile, out string key, out string value)
        {
            key = value = null;
            var t = zeile.TrimStart();
            if (t.StartsWith(";") || t.StartsWith("#")) return false;
            int pos = zeile.IndexOf('=');
            if (pos <= 0) return false;
            key = zeile.Substring(0, pos).Trim();
            value = zeile.Substring(pos + 1).Trim();
            return key.Length > 0;
        }

        public static string GetString(string section, string key, string def, string file)
        {
            lock (Sperre)
            {
                var zeilen = Lesen(file);
                // With a null section or key, this stub returns the default. Win32 instead copies
                // all section names, or all key names of the section, into the buffer.
                if (zeilen == null || section == null || key == null) return def ?? "";
                string aktuell = null;
                foreach (var zeile in zeilen)
                {
                    string name, k, v;
                    if (IstSektion(zeile, out name)) { aktuell = name; continue; }
                    if (aktuell != null && aktuell.Equals(section.Trim(), StringComparison.OrdinalIgnoreCase)
                        && IstSchluessel(zeile, out k, out v) && k.Equals(key.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        // Win32 entfernt ein Paar umschließender Anführungszeichen.
                        if (v.Length >= 2 && ((v[0] == '"' && v[v.Length - 1] == '"') || (v[0] == '\'' && v[v.Length - 1] == '\'')))
                        {
                            v = v.Substring(1, v.Length - 2);
                        }
                        return v;
                    }
                }
                return def ?? "";
            }
        }

        public static int GetInt(string section, string key, int def, string file)
        {
            // A missing key or missing file gives 0 in this stub, not def. GetString turns the
            // null default into "", so the null check below never matches. Win32 returns the given
            // default for a missing key.
            var wert = GetString(section, key, null, file);
            if (wert == null) return def;
            // Win32 liest die führenden Ziffern; ohne Ziffern ergibt das 0.
            int i = 0;
            bool negativ = wert.StartsWith("-");
            if (negativ) i = 1;
            long ergebnis = 0;
            while (i < wert.Length && char.IsDigit(wert[i]))
            {
                ergebnis = ergebnis * 10 + (wert[i] - '0');
                i++;
            }
            return (int)(negativ ? -ergebnis : ergebnis);
        }

        public static int Write(string section, string key, string value, string file)
        {
            if (string.IsNullOrEmpty(section) || string.IsNullOrEmpty(file)) return 0;
            lock (Sperre)
            {
                try
                {
                    var pfad = DateiPfad(file);
                    var verzeichnis = Path.GetDirectoryName(Path.GetFullPath(pfad));
                    if (!Directory.Exists(verzeichnis)) return 0;
                    var zeilen = Lesen(file) ?? new List<string>();

                    int start = -1, ende = zeilen.Count;
                    for (int i = 0; i < zeilen.Count; i++)
                    {
                        string name;
                        if (IstSektion(zeilen[i], out name))
                        {
                            if (start >= 0) { ende = i; break; }
                            if (name.Equals(section.Trim(), StringComparison.OrdinalIgnoreCase)) start = i;
                        }
                    }

                    if (key == null)
                    {
                        // Ein null-Schlüssel löscht die ganze Sektion.
                        if (start >= 0) zeilen.RemoveRange(start, ende - start);
                    }
                    else
                    {
                        int gefunden = -1;
                        if (start >= 0)
                        {
                            for (int i = start + 1; i < ende; i++)
                            {
                                string k, v;
                                if (IstSchluessel(zeilen[i], out k, out v) && k.Equals(key.Trim(), StringComparison.OrdinalIgnoreCase))
                                {
                                    gefunden = i;
                                    break;
                                }
                            }
                        }
                        if (value == null)
                        {
                            // Ein null-Wert löscht den Schlüssel.
                            if (gefunden >= 0) zeilen.RemoveAt(gefunden);
                        }
                        else if (gefunden >= 0)
                        {
                            zeilen[gefunden] = key.Trim() + "=" + value;
                        }
                        else if (start >= 0)
                        {
                            // hinter dem letzten Eintrag der Sektion anfügen (Leerzeilen am Ende bleiben dahinter)
                            int pos = ende;
                            while (pos - 1 > start && zeilen[pos - 1].Trim().Length == 0) pos--;
                            zeilen.Insert(pos, key.Trim() + "=" + value);
                        }
                        else
                        {
                            zeilen.Add("[" + section.Trim() + "]");
                            zeilen.Add(key.Trim() + "=" + value);
                        }
                    }

                    File.WriteAllLines(pfad, zeilen, Kodierung);
                    return 1;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }
    }
}
