// Stand-in for the product's setup.exe that the AutoInstallation plug-in and the
// installation-variant program start from the deployment folder ("setup.exe quiet").
// It checks the local installation it is started for: the ZMIS destination registered under
// HKLM\Software[\Wow6432Node]\DORRINEX\Setup\Destinations and the files the InstallationManager
// prepared there (lizenz.ini, master\config\setup.cfg; for SEPARAT also tomain.ini and
// internet-assistent\isetup.ini, for SINGLE config\deployment\addeploy.ini). When they are there
// it copies the program files of the deployment's "programm" folder into the installation (a
// SEPARAT client also gets config\deployment\addeploy.ini with MasterFolder = the main installation
// that tomain.ini names) and returns 0; otherwise it writes the reason to
// %APPDATA%\dorrinex\master.err and returns 1.
// Every step goes to %APPDATA%\DORRINEX\dorrinex quiet.log. As Mono's registry reaches its files
// only some seconds after a write, it waits up to 10 s for the ZMIS entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace Setup
{
    internal static class Program
    {
        private static string _log;

        private static int Main(string[] args)
        {
            var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var masterErr = Path.Combine(appData, "dorrinex", "master.err");
            _log = Path.Combine(appData, "DORRINEX", "dorrinex quiet.log");
            if (File.Exists(masterErr)) File.Delete(masterErr);

            Log("Setup gestartet: " + string.Join(" ", args));
            var fehler = new List<string>();
            string hauptinstallation = null;
            // Mono schreibt Registrierungswerte erst nach einigen Sekunden in seine Dateien;
            // deshalb bis zu 10 Sekunden auf den Eintrag warten.
            var zmis = RegistrierteInstallation();
            for (int i = 0; i < 40 && string.IsNullOrWhiteSpace(zmis); i++)
            {
                System.Threading.Thread.Sleep(250);
                zmis = RegistrierteInstallation();
            }
            if (string.IsNullOrWhiteSpace(zmis))
            {
                fehler.Add("Kein Zielverzeichnis (ZMIS) in der Registrierung eingetragen.");
            }
            else
            {
                zmis = Lokal(zmis);
                Log("Zielverzeichnis: " + zmis);
                if (!Directory.Exists(zmis)) fehler.Add("Zielverzeichnis \"" + zmis + "\" existiert nicht.");
                Pruefen(fehler, Path.Combine(zmis, "lizenz.ini"), "License", "Name");
                var setupCfg = Path.Combine(zmis, "master", "config", "setup.cfg");
                var modus = Pruefen(fehler, setupCfg, "ZMiS Setup", "InstallMode");
                if ("SEPARAT".Equals(modus, StringComparison.OrdinalIgnoreCase))
                {
                    hauptinstallation = Pruefen(fehler, Path.Combine(zmis, "tomain.ini"), "ldb_StandardDB", "ZMISDATA");
                    Pruefen(fehler, Path.Combine(zmis, "internet-assistent", "isetup.ini"), "CONNECTION SETTINGS", "DownloadDir");
                }
                else if ("SINGLE".Equals(modus, StringComparison.OrdinalIgnoreCase))
                {
                    Pruefen(fehler, Path.Combine(zmis, "config", "deployment", "addeploy.ini"), "Deployment", "MasterFolder");
                }
                else if (modus != null)
                {
                    fehler.Add("InstallMode \"" + modus + "\" in \"" + setupCfg + "\" wird von diesem Setup nicht eingerichtet.");
                }
            }

            if (fehler.Count == 0)
            {
                var quelle = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "programm");
                if (Directory.Exists(quelle))
                {
                    foreach (var datei in Directory.GetFiles(quelle))
                    {
                        File.Copy(datei, Path.Combine(zmis, Path.GetFileName(datei)), true);
                        Log("Installiert: " + Path.GetFileName(datei));
                    }
                }
                var addeploy = Path.Combine(zmis, "config", "deployment", "addeploy.ini");
                if (hauptinstallation != null && !File.Exists(addeploy))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(addeploy));
                    File.WriteAllText(addeploy, "[Deployment]\r\nMasterFolder=" + hauptinstallation + "\r\n");
                    Log("Installiert: " + addeploy);
                }
                Log("Setup erfolgreich beendet.");
                return 0;
            }

            ExaktSchreiben(masterErr, string.Join(Environment.NewLine, fehler) + Environment.NewLine, false);
            foreach (var f in fehler) Log("FEHLER: " + f);
            Log("Setup mit Fehlern beendet.");
            return 1;
        }

        [DllImport("libc")]
        private static extern int mkdir(string path, int mode);

        [DllImport("libc")]
        private static extern int open(string path, int flags, int mode);

        [DllImport("libc")]
        private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);

        [DllImport("libc")]
        private static extern int close(int fd);

        /// <summary>
        /// Schreibt den Text (angehängt oder neu) in die Datei mit genau dieser Schreibweise, ihr
        /// Verzeichnis eingeschlossen. Unter MONO_IOMAP löst Mono Verzeichnis und Datei beim Anlegen
        /// sonst ohne Rücksicht auf Groß-/Kleinschreibung auf und schreibt in ein gleichnamiges
        /// Verzeichnis anderer Schreibweise (dorrinex und DORRINEX liegen hier nebeneinander).
        /// </summary>
        private static void ExaktSchreiben(string datei, string text, bool anhaengen)
        {
            var ordner = Path.GetDirectoryName(datei);
            Directory.CreateDirectory(Path.GetDirectoryName(ordner));
            if (Path.DirectorySeparatorChar != '/')
            {
                Directory.CreateDirectory(ordner);
                if (anhaengen) File.AppendAllText(datei, text); else File.WriteAllText(datei, text);
                return;
            }
            mkdir(ordner, 493 /*0755*/);
            var bytes = Encoding.UTF8.GetBytes(text);
            // O_WRONLY | O_CREAT, dazu O_APPEND oder O_TRUNC
            int fd = open(datei, 0x41 | (anhaengen ? 0x400 : 0x200), 420 /*0644*/);
            if (fd >= 0)
            {
                write(fd, bytes, (IntPtr)bytes.Length);
                close(fd);
            }
        }

        private static string Lokal(string pfad)
        {
            return Path.DirectorySeparatorChar == '/' ? pfad.Replace('\\', '/') : pfad;
        }

        private static string RegistrierteInstallation()
        {
            foreach (var name in new[] { @"Software\Wow6432Node\DORRINEX\Setup\Destinations", @"Software\DORRINEX\Setup\Destinations" })
            {
                using (var key = Registry.LocalMachine.OpenSubKey(name))
                {
                    var wert = key?.GetValue("ZMIS") as string;
                    if (!string.IsNullOrWhiteSpace(wert)) return wert;
                }
            }
            return null;
        }

        /// <summary>Prüft, dass die Datei den Schlüssel mit einem Wert hat; gibt den Wert zurück.</summary>
        private static string Pruefen(List<string> fehler, string datei, string sektion, string schluessel)
        {
            if (!File.Exists(datei))
            {
                fehler.Add("Datei \"" + datei + "\" fehlt.");
                return null;
            }
            string aktuell = null;
            foreach (var zeile in File.ReadAllLines(datei).Select(z => z.Trim()))
            {
                if (zeile.StartsWith("[") && zeile.EndsWith("]"))
                {
                    aktuell = zeile.Substring(1, zeile.Length - 2).Trim();
                    continue;
                }
                int pos = zeile.IndexOf('=');
                if (pos > 0 && sektion.Equals(aktuell, StringComparison.OrdinalIgnoreCase)
                    && zeile.Substring(0, pos).Trim().Equals(schluessel, StringComparison.OrdinalIgnoreCase))
                {
                    var wert = zeile.Substring(pos + 1).Trim();
                    if (wert.Length > 0)
                    {
                        Log("Geprüft: " + datei + " [" + sektion + "] " + schluessel);
                        return wert;
                    }
                }
            }
            fehler.Add("In \"" + datei + "\" fehlt [" + sektion + "] " + schluessel + ".");
            return null;
        }

        private static void Log(string text)
        {
            ExaktSchreiben(_log, DateTime.Now.ToString("s") + " " + text + Environment.NewLine, true);
        }
    }
}
