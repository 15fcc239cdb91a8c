/*
 * Builds a throwaway installation tree in the temp folder, runs the installation-variant program
 * against it as a separate Mono process, and checks the log, INI files and registry values the
 * program wrote. VariantenUmgebung copies the main and deploy test data, the setup program and
 * selected binaries, and creates config, log, registry and application data folders. A normal run
 * needs EinstellungenSchreiben before Starten. The child process gets its own MONO_REGISTRY_PATH
 * and XDG_CONFIG_HOME, so its registry and application data stay inside the tree, where
 * RegistryWert and Ini read them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Eine Testumgebung für das Installationsvarianten-Programm (005): Kopie der Test-Hauptinstallation
    /// (005/testdata), Bereitstellung mit dem Setup-Platzhalter, Programmordner mit
    /// config/installationSettings.ini und shared/logs, eigene Mono-Registry (mit HKLM\Software)
    /// und eigener Anwendungsdatenordner. Das Programm läuft als eigener Prozess unter Mono.
    /// </summary>
    public sealed class VariantenUmgebung : IDisposable
    {
        /// <summary>
        /// Unique temp root from which every other path is derived, so deleting it in Dispose
        /// removes the whole environment.
        /// </summary>
        public string Basis { get; }
        public string Main => Path.Combine(Basis, "main");
        public string Deploy => Path.Combine(Basis, "deploy");
        public string Programm => Path.Combine(Basis, "programm");
        public string Lokal => Path.Combine(Basis, "lokal");
        public string Registry => Path.Combine(Basis, "registry");
        public string AppData => Path.Combine(Basis, "appdata");
        public string Log => Path.Combine(Programm, "shared", "logs", "EMTInstallationVariants.log");
        public string SettingsIni => Path.Combine(Programm, "config", "installationSettings.ini");

        public static string RepoRoot
        {
            get
            {
                // Walks up from the test output directory to the first folder holding BackEnd.sln;
                // returns null if there is none, and callers then fail in Path.Combine.
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BackEnd.sln"))) dir = dir.Parent;
                return dir?.FullName;
            }
        }

        public VariantenUmgebung()
        {
            // Eight hex digits of a fresh GUID, for example Variante-3f9a0c12, keep environments
            // from different runs apart.
            Basis = Path.Combine(Path.GetTempPath(), "Variante-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            var testdata = Path.Combine(RepoRoot, "Dorrinex.Tools.InstallationVariantAutoSetup", "testdata");
            Kopieren(Path.Combine(testdata, "main"), Main);
            Kopieren(Path.Combine(testdata, "deploy"), Deploy);
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            // The setup executable from the test output goes into the deploy folder next to the
            // copied deploy data.
            File.Copy(Path.Combine(bin, "setup.exe"), Path.Combine(Deploy, "setup.exe"));
            Directory.CreateDirectory(Programm);
            // && binds tighter than ||, so a file is copied when its name has the program prefix,
            // or when it starts with lib and ends with .so, or when it is one of the listed
            // assemblies.
            foreach (var datei in Directory.GetFiles(bin).Where(f =>
                Path.GetFileName(f).StartsWith("Dorrinex.") || Path.GetFileName(f).StartsWith("lib") && f.EndsWith(".so")
                || new[] { "EnterpriseManager.dll", "DevExpress.dll", "System.Resources.Extensions.dll", "System.Memory.dll", "System.Buffers.dll",
                           "System.Runtime.CompilerServices.Unsafe.dll", "System.Numerics.Vectors.dll" }.Contains(Path.GetFileName(f))))
            {
                File.Copy(datei, Path.Combine(Programm, Path.GetFileName(datei)));
            }
            Directory.CreateDirectory(Path.Combine(Programm, "config"));
            Directory.CreateDirectory(Path.Combine(Programm, "shared", "logs"));
            // Mono's registry lacks HKLM\Software; the run creates it before the program starts.
            Directory.CreateDirectory(Path.Combine(Registry, "LocalMachine", "software"));
            Directory.CreateDirectory(AppData);
        }

        /// <summary>Netzpfad (UNC) eines Ordners: \\server\freigabe\... ist hier /server/freigabe/...</summary>
        public static string Unc(string pfad) => "/" + pfad;

        /// <summary>
        /// Writes the settings file the program expects; main and deploy use the UNC form, the
        /// local directory a plain path, DownloadDir stays empty, and lines end with \n.
        /// </summary>
        public void EinstellungenSchreiben()
        {
            File.WriteAllText(SettingsIni, string.Join("\n",
                "[InstallPaths]", "InstallDir=" + Lokal, "MainInstallDir=" + Unc(Main), "DownloadDir=",
                "[Deployment]", "DeployDir=" + Unc(Deploy), "DeploymentActivated=1",
                "[UpdateServer]", "AutoInstall=1", "LocalInstall=0",
                "[Scheduler]", "SchedulerHost=kanzlei-server", "SchedulerPort=8100") + "\n");
        }

        /// <summary>Startet das Programm wie sein Benutzer; gibt die Konsolenausgabe zurück.</summary>
        public string Starten(params string[] args)
        {
            // Starts the program through mono in the Programm folder with the arguments joined by
            // single spaces; the environment set below applies only to the child.
            var psi = new ProcessStartInfo("mono", "Dorrinex.Tools.InstallationVariantAutoSetup.exe " + string.Join(" ", args))
            {
                WorkingDirectory = Programm,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                RedirectStandardError = true
            };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Registry;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = AppData;
            using (var p = Process.Start(psi))
            {
                // Closing standard input at once gives the program end-of-file if it reads input,
                // so it cannot wait for a user.
                p.StandardInput.Close();
                // Standard output is read to its end first, then standard error, and both are
                // returned together.
                var ausgabe = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                // The process gets up to 120 s; a timeout fails the test.
                Assert.True(p.WaitForExit(120000), "Programm endet nicht");
                return ausgabe;
            }
        }

        /// <summary>
        /// Empty when the program wrote no log, so string assertions still run.
        /// </summary>
        public string LogText => File.Exists(Log) ? File.ReadAllText(Log) : "";

        /// <summary>Wert aus Mono's Registry-Datei eines Schlüssels unter HKLM (Kleinbuchstaben-Pfad).</summary>
        public string RegistryWert(string schluessel, string name)
        {
            // A key such as software\A\B maps to registry/LocalMachine/software/a/b/values.xml; a
            // missing file means the key was never written and gives null.
            var datei = Path.Combine(Registry, "LocalMachine", schluessel.ToLowerInvariant().Replace('\\', '/'), "values.xml");
            if (!File.Exists(datei)) return null;
            // Matches a string value by name with any whitespace, line breaks included, between
            // the name and type attributes, and HTML-decodes the text up to the closing tag.
            var m = Regex.Match(File.ReadAllText(datei), "name=\"" + name + "\"\\s+type=\"string\">([^<]*)<");
            return m.Success ? System.Net.WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>Wert einer INI-Datei (ohne Rücksicht auf Groß-/Kleinschreibung der Namen).</summary>
        public static string Ini(string datei, string sektion, string schluessel)
        {
            // Lines before the first section header have no section and never match.
            string aktuell = null;
            foreach (var zeile in File.ReadAllLines(datei).Select(z => z.Trim()))
            {
                // A header line sets the current section once its brackets are trimmed.
                if (zeile.StartsWith("[")) { aktuell = zeile.Trim('[', ']'); continue; }
                int pos = zeile.IndexOf('=');
                // pos > 0 skips lines without = and lines that start with it; section and key
                // compare case-insensitively and the first match wins. Example: in [ZMiS Setup],
                // the line InstallMode=SEPARAT returns SEPARAT.
                if (pos > 0 && string.Equals(aktuell, sektion, StringComparison.OrdinalIgnoreCase)
                    && zeile.Substring(0, pos).Trim().Equals(schluessel, StringComparison.OrdinalIgnoreCase))
                    return zeile.Substring(pos + 1);
            }
            // null when the section or the key is absent.
            return null;
        }

        public static void Kopieren(string von, string nach)
        {
            // Copies depth-first and creates each target directory; File.Copy does not overwrite,
            // so an existing target file throws.
            Directory.CreateDirectory(nach);
            foreach (var d in Directory.GetDirectories(von)) Kopieren(d, Path.Combine(nach, Path.GetFileName(d)));
            foreach (var f in Directory.GetFiles(von)) File.Copy(f, Path.Combine(nach, Path.GetFileName(f)));
        }

        public void Dispose()
        {
            // Only IOException is swallowed, so a tree that cannot be deleted yet does not fail
            // the test.
            try { Directory.Delete(Basis, true); } catch (IOException) { }
        }
    }

    /// <summary>Das Programm Dorrinex.Tools.InstallationVariantAutoSetup (005) über 001's InstallationManager.</summary>
    public class AutoInstallationSetupTests
    {
        /// <summary>
        /// Text that the log's last line ends with after a successful run.
        /// </summary>
        private const string Erfolg = "Installation der DORRINEX Software erfolgreich beendet.";
        /// <summary>
        /// Written in lowercase; RegistryWert lowercases the key anyway.
        /// </summary>
        private const string Destinations = @"software\dorrinex\setup\destinations";

        [Fact]
        public void Stationaer_InstalliertClientAusHauptinstallation()
        {
            using (var u = new VariantenUmgebung())
            {
                u.EinstellungenSchreiben();
                // After one quiet run, the test checks the log, every written file and the
                // registry in turn.
                u.Starten("-q");

                var log = u.LogText.TrimEnd();
                Assert.EndsWith(Erfolg, log);
                Assert.Equal("Steuerkanzlei Muster", VariantenUmgebung.Ini(Path.Combine(u.Lokal, "lizenz.ini"), "License", "Name"));
                var setupCfg = Path.Combine(u.Lokal, "master", "config", "setup.cfg");
                Assert.Equal("SEPARAT", VariantenUmgebung.Ini(setupCfg, "ZMiS Setup", "InstallMode"));
                Assert.Equal("0", VariantenUmgebung.Ini(setupCfg, "ZMiS Setup", "Scheduler Server"));
                // [SDN] wird gelöscht (null-Schlüssel) und mit den drei Werten neu geschrieben
                Assert.Equal("SEPARAT", VariantenUmgebung.Ini(setupCfg, "SDN", "InstallMode"));
                // Exactly one [SDN] header, compared case-insensitively after trimming.
                Assert.Single(File.ReadAllLines(setupCfg), z => z.Trim().Equals("[SDN]", StringComparison.OrdinalIgnoreCase));
                Assert.Equal(VariantenUmgebung.Unc(u.Main), VariantenUmgebung.Ini(Path.Combine(u.Lokal, "tomain.ini"), "ldb_StandardDB", "ZMISDATA"));
                Assert.Equal("1", VariantenUmgebung.Ini(Path.Combine(u.Lokal, "internet-assistent", "isetup.ini"), "Update Server", "Install"));
                Assert.Equal(VariantenUmgebung.Unc(u.Deploy), VariantenUmgebung.Ini(Path.Combine(u.Main, "config", "deployment", "addeploy.ini"), "Deployment", "DeploymentFolder"));
                Assert.Equal(u.Lokal, u.RegistryWert(Destinations, "ZMIS"));
                Assert.StartsWith("\"" + VariantenUmgebung.Unc(u.Deploy), u.RegistryWert(@"software\dorrinex", "run"));
                // der Setup-Platzhalter lief und hat die Programmdatei installiert
                Assert.True(File.Exists(Path.Combine(u.Lokal, "dorrinex.exe")));

                // Ein zweiter Lauf findet die Installation und bricht ab (nur ein PC ohne Installation geht weiter).
                u.Starten("-q");
                // Only the last log line, split on \n, is checked for the abort note of the second
                // run.
                Assert.Contains("bereits eine Installation", u.LogText.TrimEnd().Split('\n').Last());
            }
        }

        [Fact]
        public void Mobil_MitMinus6_SchreibtEinzelplatzMitMasterFolder()
        {
            using (var u = new VariantenUmgebung())
            {
                u.EinstellungenSchreiben();
                // With -6 the program writes a SINGLE install mode and points MasterFolder at the
                // main installation.
                u.Starten("-q", "-6");

                Assert.EndsWith(Erfolg, u.LogText.TrimEnd());
                var setupCfg = Path.Combine(u.Lokal, "master", "config", "setup.cfg");
                Assert.Equal("SINGLE", VariantenUmgebung.Ini(setupCfg, "ZMiS Setup", "InstallMode"));
                Assert.Equal("0", VariantenUmgebung.Ini(setupCfg, "ZMiS Setup", "Update Server"));
                var addeploy = Path.Combine(u.Lokal, "config", "deployment", "addeploy.ini");
                Assert.Equal(VariantenUmgebung.Unc(u.Main), VariantenUmgebung.Ini(addeploy, "Deployment", "MasterFolder"));
                Assert.Equal("1", VariantenUmgebung.Ini(addeploy, "Options", "RemoteUpdates"));
                // mobile Clients bekommen weder tomain.ini noch isetup.ini
                Assert.False(File.Exists(Path.Combine(u.Lokal, "tomain.ini")));
                Assert.False(File.Exists(Path.Combine(u.Lokal, "internet-assistent", "isetup.ini")));
            }
        }

        [Fact]
        public void OhneLizenzIni_StopptMitLizenzfehlerVorDemSetup()
        {
            using (var u = new VariantenUmgebung())
            {
                u.EinstellungenSchreiben();
                // Without the license file in the main installation, the run must stop before the
                // installation start is logged and must leave no registry destination and no quiet
                // log.
                File.Delete(Path.Combine(u.Main, "lizenz.ini"));
                u.Starten("-q");

                Assert.Contains("FEHLER - Lizenzdaten:", u.LogText);
                Assert.DoesNotContain("Start der Installation", u.LogText);
                Assert.Null(u.RegistryWert(Destinations, "ZMIS"));
                Assert.False(File.Exists(Path.Combine(u.AppData, "DORRINEX", "dorrinex quiet.log")));
            }
        }

        [Fact]
        public void OhneEinstellungsdatei_MeldetFehlendeDatei()
        {
            using (var u = new VariantenUmgebung())
            {
                // No settings file and no arguments; the error shows both in the log and in the
                // console output, and the local directory is never created.
                var ausgabe = u.Starten();

                Assert.Contains("installationSettings.ini\" existiert nicht.", u.LogText);
                // ohne -q auch auf der Konsole
                Assert.Contains("installationSettings.ini\" existiert nicht.", ausgabe);
                Assert.False(Directory.Exists(u.Lokal));
            }
        }

        [Fact]
        public void RegistrierteEinzelplatzInstallation_IstUndefinierteVariante()
        {
            using (var u = new VariantenUmgebung())
            {
                u.EinstellungenSchreiben();
                // Auf diesem PC ist schon ein Einzelplatz ohne Hauptinstallation registriert.
                var einzel = Path.Combine(u.Basis, "einzelplatz");
                Directory.CreateDirectory(Path.Combine(einzel, "master", "config"));
                File.WriteAllText(Path.Combine(einzel, "master", "config", "setup.cfg"), "[ZMiS Setup]\nInstallMode=SINGLE\n");
                // The registry value is planted as a values.xml in the child's registry folder, in
                // the layout RegistryWert reads.
                var schluessel = Path.Combine(u.Registry, "LocalMachine", "software", "dorrinex", "setup", "destinations");
                Directory.CreateDirectory(schluessel);
                File.WriteAllText(Path.Combine(schluessel, "values.xml"), "<values>\n<value name=\"ZMIS\"\ntype=\"string\">" + einzel + "</value>\n</values>\n");

                u.Starten("-q");

                // The program reports that the variant cannot be determined and writes no local
                // license file.
                Assert.Contains("Die Installationsvariante kann nicht ermittelt werden", u.LogText);
                Assert.False(File.Exists(Path.Combine(u.Lokal, "lizenz.ini")));
            }
        }

        [Fact]
        public void SetupFehler_LoeschtDestinationUndMeldetMasterErr()
        {
            using (var u = new VariantenUmgebung())
            {
                u.EinstellungenSchreiben();
                // Eine vorhandene lokale lizenz.ini wird nicht überschrieben; diese hat keinen Namen,
                // also weist der Setup die Installation zurück.
                Directory.CreateDirectory(u.Lokal);
                File.WriteAllText(Path.Combine(u.Lokal, "lizenz.ini"), "[License]\n");
                // The setup rejects the local license without a name, so the log names the error
                // and master.err, and the destination value is removed again.
                u.Starten("-q");

                Assert.Contains("FEHLER bei der Installation", u.LogText);
                Assert.Contains("master.err", u.LogText);
                Assert.DoesNotContain(Erfolg, u.LogText);
                // der Grund steht in genau der Datei, die der Code nennt (dorrinex, nicht DORRINEX)
                Assert.Contains(Path.Combine(u.AppData, "dorrinex"), Directory.GetDirectories(u.AppData));
                Assert.Contains("fehlt [License] Name.", File.ReadAllText(Path.Combine(u.AppData, "dorrinex", "master.err")));
                Assert.Null(u.RegistryWert(Destinations, "ZMIS"));
            }
        }
    }
}
