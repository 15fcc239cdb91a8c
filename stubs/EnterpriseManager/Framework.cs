// Stand-in for Dorrinex.EnterpriseManager.Foundation.Framework of the Enterprise Manager framework:
// AppTools (path checks, registered destination), DestinationType, ConnectUNCWithCredentials.
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Dorrinex.EnterpriseManager.Foundation.Framework
{
    public enum DestinationType
    {
        Path
    }

    public partial class ConnectUNCWithCredentials
    {
        public partial class UNCAccessWithCredentials
        {
        }
    }

    public static partial class AppTools
    {
        private static bool IstUnc(string path)
        {
            return !string.IsNullOrEmpty(path) && (path.StartsWith(@"\\") || path.StartsWith("//"));
        }

        private static string Lokal(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        /// <summary>
        /// Prüft einen Verzeichnispfad und bereinigt ihn (Leerraum, Anführungszeichen, abschließende
        /// Trenner). "" wenn der Pfad gültig ist und existiert, sonst der Grund.
        /// </summary>
        public static string ValidatePath(ref string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                path = "";
                return "Es wurde kein Verzeichnis angegeben.";
            }
            var p = path.Trim().Trim('"').Trim();
            while (p.Length > 3 && (p.EndsWith("\\") || p.EndsWith("/")) && !(p.Length == 2 && IstUnc(p)))
            {
                p = p.Substring(0, p.Length - 1);
            }
            path = p;
            if (p.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || p.IndexOfAny(new[] { '*', '?', '"', '<', '>', '|' }) >= 0)
            {
                return "Der Pfad enthält ungültige Zeichen.";
            }
            if (!Directory.Exists(Lokal(p)))
            {
                return "Das Verzeichnis existiert nicht oder es ist kein Zugriff darauf möglich.";
            }
            return "";
        }

        /// <summary>False für UNC-Pfade (\\server\freigabe) und leere Pfade.</summary>
        public static bool IsLocalPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || IstUnc(path.Trim())) return false;
            return Path.IsPathRooted(Lokal(path.Trim()));
        }

        /// <summary>Der registrierte ZMIS-Pfad (HKLM\Software[\Wow6432Node]\DORRINEX\Setup\Destinations).</summary>
        public static string CheckRegistry(DestinationType type)
        {
            foreach (var schluessel in new[] { @"Software\DORRINEX\Setup\Destinations", @"Software\Wow6432Node\DORRINEX\Setup\Destinations" })
            {
                using (var key = Registry.LocalMachine.OpenSubKey(schluessel))
                {
                    var wert = key?.GetValue("ZMIS") as string;
                    if (!string.IsNullOrWhiteSpace(wert)) return wert;
                }
            }
            return "";
        }

        /// <summary>Pfad zum Vergleichen: Trenner als Backslash, ohne abschließenden Trenner, in Großbuchstaben.</summary>
        public static string NormalizePathUpper(string path, bool withEndingBackslash = false)
        {
            if (path == null) return null;
            var p = path.Trim().Replace('/', '\\');
            while (p.Length > 1 && p.EndsWith("\\") && !(p == @"\\")) p = p.Substring(0, p.Length - 1);
            if (withEndingBackslash) p += "\\";
            return p.ToUpperInvariant();
        }

        /// <summary>UNC-Form eines Netzpfads; "" für lokale Pfade (hier gibt es keine verbundenen Laufwerke).</summary>
        public static string GetUNCFromPath(string path)
        {
            if (IstUnc(path?.Trim())) return path.Trim();
            return "";
        }
    }
}
