// Stand-in for Dorrinex.EnterpriseManager.Foundation.Framework.Configuration of the Enterprise
// Manager: Application with the EMT's config folder and its configured main installation.
using System;
using System.IO;
using Dorrinex.EnterpriseManager.Foundation.Framework.Tools;

namespace Dorrinex.EnterpriseManager.Foundation.Framework.Configuration
{
    public partial class Application
    {
        /// <summary>Einstellungsdatei des EMT im Config-Verzeichnis.</summary>
        public const string EinstellungsDatei = "EnterpriseManager.ini";

        private static Application _instance;

        public static Application Instance
        {
            get
            {
                if (_instance == null) _instance = new Application();
                return _instance;
            }
        }

        public EmtConfiguration CurrentConfiguration { get; } = new EmtConfiguration();

        /// <summary>
        /// Config-Verzeichnis des EMT: EMT_CONFIG_PATH, sonst "config" neben dem Programm.
        /// Wird bei Bedarf angelegt.
        /// </summary>
        public static string GetConfigPath()
        {
            var pfad = Environment.GetEnvironmentVariable("EMT_CONFIG_PATH");
            if (string.IsNullOrWhiteSpace(pfad))
            {
                pfad = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
            }
            Directory.CreateDirectory(pfad);
            return pfad;
        }
    }

    public partial class EmtConfiguration
    {
        /// <summary>Im EMT eingestellte Hauptinstallation ([Konfiguration] InstallationPfad).</summary>
        public string InstallationPfad
        {
            get { return WinApi.GetPrivateProfileString("Konfiguration", "InstallationPfad", "", Path.Combine(Application.GetConfigPath(), Application.EinstellungsDatei)); }
        }
    }
}
