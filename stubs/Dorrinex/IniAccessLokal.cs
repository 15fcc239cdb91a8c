// Stand-in for the local settings of Dorrinex.Configuration.IniAccess (outside code): values of
// the PC's own INI files (found as IniPfad says), by default in trojamdi.ini. Written from the
// callers (003 VdbVvwControl); the file access is in Dorrinex.Configuration.IniAccess.cs.
namespace Dorrinex.Configuration
{
    public static partial class IniAccess
    {
        /// <summary>The local INI file used when a caller names none.</summary>
        public const string LokaleIniDatei = "trojamdi.ini";

        /// <summary>The integer value of a local key; DefaultWert when it is missing. The flag is accepted for the callers and has no effect here.</summary>
        public static int GetLokalenWert(string section, string key, int DefaultWert = 0, string iniFile = LokaleIniDatei, bool benutzerbezogen = false)
        {
            var wert = LeseWert(iniFile, section, key);
            return wert == null ? DefaultWert : ParseInt(wert);
        }

        /// <summary>The text of a local key; the default when it is missing.</summary>
        public static string GetLokaleEinstellung(string section, string key, string defaultWert, string iniFile = LokaleIniDatei, bool benutzerbezogen = false)
        {
            return LeseWert(iniFile, section, key) ?? defaultWert;
        }

        /// <summary>Writes a local key (null removes it).</summary>
        public static void SetLokaleEinstellung(string section, string key, string wert, string iniFile = LokaleIniDatei, bool benutzerbezogen = false)
        {
            SchreibeWert(iniFile, section, key, wert);
        }
    }
}
