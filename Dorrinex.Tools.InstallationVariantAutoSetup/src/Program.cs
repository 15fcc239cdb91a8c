/*
 * Runs an unattended setup of the DORRINEX software for one installation variant from the console.
 * Main reads the "-q" and "-6" switches, takes the InstallationManager singleton into the static
 * _manager and checks the settings paths and the existing mode. It then loads the settings and
 * checks each component's ErrorMsg before and after InitializeInstallationData, stopping at the
 * first error. Only when every check passes does it run the installation and setup program, then
 * either delete the destination or record the local installation as the global path. LogError and
 * the manager's status events both write through _manager, so it must be set before any logging.
 */
using System;
using System.Linq;
using Dorrinex.EnterpriseManager.Plugins.AutoInstallation;
using Dorrinex.EnterpriseManager.CLI.Base;
using System.Runtime.InteropServices;

namespace Dorrinex.Tools.InstallationVariantAutoSetup
{
    public class Program
    {
        #region windows api import

        [DllImport("kernel32.dll")]
        static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Standard ShowWindow states, used to hide the console in quiet mode and to show it again
        /// at the end.
        /// </summary>
        const int SW_HIDE = 0;
        const int SW_SHOW = 5;

        #endregion

        #region local variables

        /// <summary>
        /// Set in Main before any LogError call; LogError dereferences it, so logging earlier would
        /// throw.
        /// </summary>
        static InstallationManager _manager;

        /// <summary>
        /// ob die Konsole angezeigt wird
        /// </summary>
        private static bool _showLog = true;

        #endregion

        /// <summary>
        /// Überprüft den Fehlergrad einer Fehlermeldung und gibt sie via Console aus
        /// </summary>
        /// <param name="message">die Fehlermeldung</param>
        private static bool LogError(LogErrorLevel level, string title, string message)
        {
            // Null or empty messages log nothing and return false, which lets the else-if chains
            // in Main treat false as "no error here" and move on to the next check.
            if (!string.IsNullOrEmpty(message))
            {
                string logLine = "";
                // Error and Warning add a German prefix, while Info and None add none. For
                // example, Error with title "Lizenzdaten" and message "x" gives "FEHLER -
                // Lizenzdaten: x".
                switch (level)
                {
                    case LogErrorLevel.Warning:
                        logLine = "WARNUNG - ";
                        break;
                    case LogErrorLevel.Error:
                        logLine = "FEHLER - ";
                        break;
                    case LogErrorLevel.Info:
                    default:
                        break;
                }
                logLine += (!string.IsNullOrEmpty(title) ? title + ": " : "") + message;

                // WriteLogEntry is always called first as the left operand; the console then gets
                // the line when logging is shown, or as a fallback when the log entry could not be
                // written, so in quiet mode only that fallback prints.
                if (!_manager.WriteLogEntry(logLine) || _showLog)
                {
                    Console.WriteLine(logLine);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// The level only picks the prefix in LogError; Main passes Error and Info.
        /// </summary>
        public enum LogErrorLevel
        {
            None,
            Warning,
            Error,
            Info
        }

        private static void Main(string[] args)
        {
            var handle = GetConsoleWindow();


            // "-q" is matched in any letter case and turns off console output and the window.
            if (args.Length > 0)
            {
                var argsList = args.ToList();
                if (argsList.Any(x => x.Equals("-q", StringComparison.OrdinalIgnoreCase)))
                {
                    _showLog = false;
                }
            }

            if (!_showLog)
            {
                //Versteckt die Concole
                ShowWindow(handle, SW_HIDE);
            }

            // The subscription is made before the first LogError call, because both the status
            // handler and LogError write through _manager.
            _manager = InstallationManager.Instance;
            _manager.SetupStatusChanged += new EventHandler<InstallationManager.SetupStatusChangedArgs>(_manager_SetupStatusChanged);

            bool settingsLoaded = false;
            string errorLog;
            // Returns a directory error, and a log folder error through errorLog. Either one stops the
            // setup before the mode is chosen.
            string errorDir = _manager.GetSettingsFilePaths(out errorLog);

            if (!string.IsNullOrEmpty(errorDir) || !string.IsNullOrWhiteSpace(errorLog))
            {
                if (!string.IsNullOrEmpty(errorDir))
                {
                    LogError(LogErrorLevel.Error, "", errorDir);
                }
                if (!string.IsNullOrWhiteSpace(errorLog))
                {
                    LogError(LogErrorLevel.Error, "", errorLog);
                }
            }
            else
            {
                // A Mode of None here is the only case that lets the setup go on. Every other
                // value ends with an error, either an undefined variant or an existing
                // installation.
                _manager.Mode = _manager.OriginalMode;

                if (_manager.Mode == InstallationManager.InstallationMode.None)
                {
                    if (args.Length > 0)
                    {
                        var argsList = args.ToList();
                        // "-6" selects the mobile variant (6). Without it the variant is always
                        // stationary (5).
                        if (argsList.Any(x => x.Equals("-6", StringComparison.OrdinalIgnoreCase)))
                        {
                            _manager.Mode = InstallationManager.InstallationMode.Mobile;
                        }
                    }

                    // Any mode other than Mobile, including None when "-6" was not given, becomes
                    // Stationary here.
                    if (_manager.Mode != InstallationManager.InstallationMode.Mobile)
                    {
                        _manager.Mode = InstallationManager.InstallationMode.Stationary;
                    }

                    // Man darf nicht wollen und können. Von daher hier nachziehen!!
                    if (_manager.Mode == InstallationManager.InstallationMode.None || _manager.Mode == InstallationManager.InstallationMode.UndefinedVariant)
                    {
                        LogError(LogErrorLevel.Error, "", "FEHLER - Die Installationsvariante kann nicht ermittelt werden. Die Software ist dadurch nicht lauffähig.");
                    }
                    else
                    {
                        settingsLoaded = true;
                    }
                }
                else
                {
                    if (_manager.Mode == InstallationManager.InstallationMode.UndefinedVariant)
                    {
                        LogError(LogErrorLevel.Error, "", "FEHLER - Die Installationsvariante kann nicht ermittelt werden. Die Software ist dadurch nicht lauffähig.");
                    }
                    else
                    {
                        LogError(LogErrorLevel.Error, "", "FEHLER - Auf dem aktuellen Client ist bereits eine Installation der DORRINEX Software vorhanden. Deinstallieren Sie zuerst diese Software, wenn Sie eine gesonderte Installationsvariante durchführen wollen.");
                    }
                }
            }





            if (settingsLoaded)
            {
                // LoadSettings returns error text or an empty string. Only on empty are the
                // component errors checked in the order listed, and the first non-empty ErrorMsg
                // is logged and ends the run without installing.
                String message = _manager.LoadSettings();

                if (!string.IsNullOrEmpty(message))
                {
                    LogError(LogErrorLevel.Error, "Einstellungen Laden", message);
                }
                else if (LogError(LogErrorLevel.Error, "Hauptinstallationsverzeichnis", _manager.MainInstallation.ErrorMsg)) { }
                else if (LogError(LogErrorLevel.Error, "Installationsverzeichnis", _manager.LocalInstallation.ErrorMsg)) { }
                else if (LogError(LogErrorLevel.Error, "Bereitstellungsverzeichnis", _manager.Deployment.ErrorMsg)) { }
                else if (LogError(LogErrorLevel.Error, "Scheduler Server Konfiguration der Hauptinstallation", _manager.SchedulerServer.ErrorMsg)) { }
                else
                {
                    // Initialization can set new errors on the components, so the chain runs
                    // again, now also covering the license, Kanzlei Cockpit, update server and
                    // wiki server data.
                    _manager.InitializeInstallationData();

                    if (LogError(LogErrorLevel.Error, "Bereitstellungsverzeichnis", _manager.Deployment.ErrorMsg)) { }
                    else if (LogError(LogErrorLevel.Error, "Installationsverzeichnis", _manager.LocalInstallation.ErrorMsg)) { }
                    else if (LogError(LogErrorLevel.Error, "Hauptinstallationsverzeichnis", _manager.MainInstallation.ErrorMsg)) { }
                    else if (LogError(LogErrorLevel.Error, "Scheduler Server Konfiguration der Hauptinstallation", _manager.SchedulerServer.ErrorMsg)) { }
                    else if (LogError(LogErrorLevel.Error, "Lizenzdaten", _manager.LicenseItem.ErrorMsg)) { }
                    else if (LogError(LogErrorLevel.Error, "Kanzlei Cockpit Konfiguration der Hauptinstallation", _manager.SdnServer.ErrorMsg)) { }
                    else if (LogError(LogErrorLevel.Error, "Lokale DORRINEX Update Server Konfiguration", _manager.UpdateServer.ErrorMsg)) { }
                    else if (LogError(LogErrorLevel.Error, "Wiki-Server Konfiguration der Hauptinstallation", _manager.WikiServer.ErrorMsg)) { }
                    else
                    {
                        LogError(LogErrorLevel.Info, "", "Start der Installation auf \"" + Environment.MachineName + "\" in das Verzeichnis \"" + _manager.LocalInstallation.Path + "\".");

                        #region Start Setup

                        // The result is logged if it is not empty but does not stop the steps
                        // below; the out parameter of StartSetupExe replaces it next.
                        message = _manager.StartInstallation();
                        LogError(LogErrorLevel.Error, "", message);
                        
                        // A non-zero return from StartSetupExe, or an existing master error file,
                        // counts as failure; message then holds only the setup step's text, which
                        // may be empty.
                        if (_manager.StartSetupExe(null, out message) != 0 || System.IO.File.Exists(InstallationManager.GetMasterErrPath()))
                        {
                            LogError(LogErrorLevel.Error, "", message);
                            LogError(LogErrorLevel.Error, "", "FEHLER bei der Installation");

                            // The master error file can exist while message is empty; filling
                            // message here makes the step below delete the destination instead of
                            // setting it.
                            if (System.IO.File.Exists(InstallationManager.GetMasterErrPath()))
                            {
                                if(string.IsNullOrEmpty(message))
                                {
                                    message = "Auf dem aktuellen Client trat bei der Installation der DORRINEX Software ein Fehler auf. Bitte starten Sie die Installation erneut.";
                                }

                                LogError(LogErrorLevel.Error, "", "Auf dem aktuellen Client trat bei der Installation der DORRINEX Software ein Fehler auf. Bitte starten Sie die Installation erneut.");
                                LogError(LogErrorLevel.Error, "", "Weitere Informationen in der Protokolldatei unter: " + InstallationManager.GetMasterErrPath());
                            }
                        }

                        #endregion

                        #region Destination löschen oder lokale Installation setzen

                        // A non-empty message means the setup failed, so the destination is
                        // removed; otherwise the local installation becomes the destination and
                        // the global path.
                        if (!string.IsNullOrEmpty(message))
                        {
                            _manager.DeleteZmisDestination();
                        }
                        else
                        {
                            _manager.SetLocalInstallationAsDest();
                            DestinationManager.SetCurrentGlobalZmisPath(_manager.LocalInstallation.Path);
                        }

                        #endregion

                        #region Aufräumen

                        // Only a run with an empty message deletes the XML and disposes the
                        // manager singleton; a failed run keeps both.
                        if (string.IsNullOrEmpty(message))
                        {
                            LogError(LogErrorLevel.Info, "", "Installation der DORRINEX Software erfolgreich beendet.");

                            _manager.DeleteXml();

                            InstallationManager.DisposeSingleton();
                        }

                        #endregion
                    }
                }
            }

            // The window is shown and waits for a key when logging is on, or when the log folder
            // reported an error, even in quiet mode.
            if (_showLog || !string.IsNullOrWhiteSpace(errorLog))
            {
                ShowWindow(handle, SW_SHOW);
                Console.WriteLine("Sie können diese Anwendung nun schließen.");
                // Blocks until a key is pressed, so the window stays open for the messages to be
                // read.
                Console.ReadKey();
            }
        }

        /// <summary>
        /// Forwards each status message as Info, so empty messages are dropped and quiet mode still
        /// sends them to the manager's log.
        /// </summary>
        private static void _manager_SetupStatusChanged(object sender, InstallationManager.SetupStatusChangedArgs e)
        {
            LogError(LogErrorLevel.Info, "", e.Message);
        }
    }
}
