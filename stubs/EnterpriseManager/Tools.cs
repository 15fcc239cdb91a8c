// Stand-in for Dorrinex.EnterpriseManager.Foundation.Framework.Tools of the Enterprise Manager
// framework: WinApi (profile API, access rights), DllImport (INI helpers, well-known groups, file
// rights) and DorrinexInstallation (is a folder an installation of the suite).
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Dorrinex.EnterpriseManager.Foundation.Framework.Tools
{
    public static partial class WinApi
    {
        [Flags]
        public enum GenericAccessRights : uint
        {
            GENERIC_READ = 0x80000000,
            GENERIC_WRITE = 0x40000000,
            GENERIC_EXECUTE = 0x20000000,
            GENERIC_ALL = 0x10000000
        }

        public static string GetPrivateProfileString(string section, string key, string def, string file)
        {
            return IniFile.GetString(section, key, def, file);
        }

        public static int WritePrivateProfileString(string section, string key, string value, string file)
        {
            return IniFile.Write(section, key, value, file);
        }

        public static int GetPrivateProfileInt(string section, string key, int def, string file)
        {
            return IniFile.GetInt(section, key, def, file);
        }
    }

    public static partial class DllImport
    {
        public enum WELLKNOWN_NAMES
        {
            SecurityAuthenticatedUserSid
        }

        public static string GetIniEinstellung(string section, string key, string def, string file)
        {
            return IniFile.GetString(section, key, def, file);
        }

        public static int GetIniWert(string section, string key, int def, string file)
        {
            return IniFile.GetInt(section, key, def, file);
        }

        public static int SetIniEinstellung(string section, string key, string value, string file)
        {
            return IniFile.Write(section, key, value, file);
        }

        /// <summary>Name der bekannten Gruppe; unter Unix die Gruppe der angemeldeten Benutzer.</summary>
        public static string GetWellKnownGroup(WELLKNOWN_NAMES name)
        {
            if (Path.DirectorySeparatorChar == '\\')
            {
                return @"NT AUTHORITY\Authenticated Users";
            }
            return "users";
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int chmod(string path, uint mode);

        /// <summary>
        /// Gibt der Gruppe Lese-/Schreibrechte auf Datei oder Verzeichnis. Unter Unix über die
        /// Gruppenbits; true bei Erfolg.
        /// </summary>
        public static bool SetFileRights(string path, string account, WinApi.GenericAccessRights rights)
        {
            var pfad = IniFile.DateiPfad(path);
            if (string.IsNullOrEmpty(pfad) || (!File.Exists(pfad) && !Directory.Exists(pfad))) return false;
            if (Path.DirectorySeparatorChar == '\\') return true;
            bool verzeichnis = Directory.Exists(pfad);
            uint mode = verzeichnis ? 0x1EDu /*0755*/ : 0x1A4u /*0644*/;
            if ((rights & (WinApi.GenericAccessRights.GENERIC_WRITE | WinApi.GenericAccessRights.GENERIC_ALL)) != 0)
            {
                mode |= 0x10; // Gruppe darf schreiben (020)
            }
            try
            {
                return chmod(pfad, mode) == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public static partial class DorrinexInstallation
    {
        /// <summary>Programmdatei, an der eine Installation erkannt wird.</summary>
        public const string ProgrammDatei = "dorrinex.exe";

        /// <summary>True, wenn das Verzeichnis die Programmdatei der Installation enthält.</summary>
        public static bool IsCorrectDorrinexPath(string path)
        {
            var pfad = IniFile.DateiPfad(path);
            if (string.IsNullOrWhiteSpace(pfad) || !Directory.Exists(pfad)) return false;
            return Directory.GetFiles(pfad).Any(f => Path.GetFileName(f).Equals(ProgrammDatei, StringComparison.OrdinalIgnoreCase));
        }
    }
}
