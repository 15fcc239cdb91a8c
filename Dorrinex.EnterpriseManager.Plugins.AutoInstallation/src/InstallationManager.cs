using Dorrinex.EnterpriseManager.CLI.Base;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.Framework.Configuration;
using Dorrinex.EnterpriseManager.Foundation.Framework.Tools;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using FrameworkTools = Dorrinex.EnterpriseManager.Foundation.Framework.Tools;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    /// <summary>
    /// Manages the custom installation settings.
    /// Writes the given settings into the setup.cfg and isetup.ini and starts setup.exe.
    /// </summary>
    public class InstallationManager
    {
        #region Constants

        /// <summary>
        ///  Max length used in C-Dlls by pointer for errMsg.
        /// </summary>
        public const int MaxLengthErrMsg = 4096;
        /// <summary>
        /// User-facing message text for a failed setup run on the current client, kept as a public
        /// constant so callers can show it.
        /// </summary>
        public const string SetupExeError = "Auf dem aktuellen Client trat bei der Installation der DORRINEX Software ein Fehler auf. Bitte starten Sie die Installation erneut.";

        /// <summary>
        /// File names and relative paths that are combined with folders returned by DestinationMgr
        /// or with installation paths. ISetupIni and AdDeployIni include a subfolder, so combining
        /// them with "\\srv\app" gives "\\srv\app\internet-assistent\isetup.ini" or
        /// "\\srv\app\deployment\addeploy.ini".
        /// </summary>
        public const string LicenseIni = "lizenz.ini";
        public const string MasterConfigPath = @"master\config\";
        public const string SetupCfg = "setup.cfg";
        public const string ISetupIni = @"internet-assistent\isetup.ini";
        public const string ConfigPath = @"config\";
        public const string AdDeployIni = @"deployment\addeploy.ini";
        /// <summary>
        /// SettingsIni is looked up in the CONFIG folder next to the running program by
        /// GetSettingsFilePaths, but SaveSettings writes it into the main installation's Config
        /// folder.
        /// </summary>
        public const string SettingsIni = "installationSettings.ini";
        /// <summary>
        /// Log file name, placed under shared\logs of the running program's folder; WriteLogEntry
        /// only writes once GetSettingsFilePaths has found that folder.
        /// </summary>
        public const string Logfile = "EMTInstallationVariants.log";

        #endregion

        #region Fields

        /// <summary>
        /// Parsed or newly built settings XML. LoadXML drops it when required elements are missing,
        /// and InitializeInstallationData clears it when the local installation is registered;
        /// values already copied into the items stay.
        /// </summary>
        private XDocument _doc;
        /// <summary>
        /// Ini paths cached by the load methods. The save methods and SetUpdateServer's error text
        /// reuse them, and ResetRootData blanks all four so that the next load computes them again.
        /// </summary>
        private string _licenseIniFilePath;
        private string _deployIniFilePath;
        private string _setupCfgFilePath;
        private string _iSetupIniFilePath;
        /// <summary>
        /// Backing field of Instance; DisposeSingleton sets it back to null so that the next access
        /// builds a new manager.
        /// </summary>
        private static InstallationManager _instance;

        /// <summary>
        /// Section names shared by the settings ini and addeploy.ini. Section_Deployment also
        /// serves as a key name inside the Options section of addeploy.ini.
        /// </summary>
        private const string Section_InstallPaths = "InstallPaths";
        private const string Section_UpdateServer = "UpdateServer";
        private const string Section_Scheduler = "Scheduler";
        private const string Section_Options = "Options";
        private const string Section_Deployment = "Deployment";

        #endregion

        #region Event

        /// <summary>
        /// Raised by StartInstallation and StartSetupExe with a German progress text before each
        /// step, so a UI can show what is being written; every shown raise passes IsInProgress =
        /// true.
        /// </summary>
        public event EventHandler<SetupStatusChangedArgs> SetupStatusChanged;

        /// <summary>
        /// Payload of SetupStatusChanged, carrying the status text and whether work is still going
        /// on.
        /// </summary>
        public class SetupStatusChangedArgs : EventArgs
        {
            public string Message { get; set; }
            public bool IsInProgress { get; set; }

            public SetupStatusChangedArgs(string message, bool isInProgress)
            {
                Message = message;
                IsInProgress = isInProgress;
            }
        }

        #endregion

        #region Helper Classes

        /// <summary>
        /// Combines destination manager with connected network account data (and also check it).
        /// </summary>
        public class DorrinexInstallation
        {

            public string RootPath { get; set; }
            public bool IsLocal { get; set; }
            public ConnectUNCWithCredentials.UNCAccessWithCredentials UncAccess { get; set; }

            /// <summary> Default ctor. </summary>
            public DorrinexInstallation(string rootPath)
            {
                RootPath = rootPath;
                // IsLocal is computed once here; assigning RootPath later does not update it.
                IsLocal = AppTools.IsLocalPath(rootPath);
            }
        }

        #endregion

        #region Enumerations

        /// <summary>
        /// Mode is the variant being installed, while OriginalMode comes from the client type
        /// detected in the constructor. None marks an unknown or not yet chosen variant, and Remote
        /// and UndefinedVariant describe only the existing installation.
        /// </summary>
        public enum InstallationMode
        {
            None,
            UndefinedVariant,
            Remote,
            Stationary,
            Mobile
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both helpers return paths below the current user's roaming application data folder;
        /// neither creates the folder nor checks whether the file exists.
        /// </summary>
        public static string GetMasterErrPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "dorrinex\\master.err");
        }

        public static string GetQuietLogPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "DORRINEX\\dorrinex quiet.log");
        }

        #endregion

        /// <summary>
        /// Contains all needed installation data like paths and server settings.
        /// All Installation data is server based, but all directories can be local.
        /// </summary>
        #region Properties

        public DestinationManager DestinationMgr { get; private set; }

        /// <summary>
        /// ZMIS path taken from the registry-based DestinationMgr at construction.
        /// SetLocalInstallation uses it as the default local path and compares new paths against
        /// it, and IsLocal here decides whether OriginalMode can become UndefinedVariant.
        /// </summary>
        public InstallationPathItem OriginalDorrinexDestinationZmis { get; set; }

        /// <summary>
        /// Variant state. Like Stationary, Mobile or undefined.
        /// </summary>
        public InstallationMode Mode { get; set; }
        /// <summary>
        /// Original Variant state. Like Stationary, Mobile or undefined.
        /// </summary>
        public InstallationMode OriginalMode { get; set; }

        public Operation OperationType { get; set; }

        /// <summary>
        /// Indicates if the local installation is registered and was installed as mobile or stationary client.
        /// </summary>
        public bool IsInstalledLocally
        {
            // True only when the current LocalInstallation item is local and registered and the
            // detected client type was Mobile or Stationary. A registered Remote or
            // UndefinedVariant installation yields false. Because SetLocalInstallation may replace
            // the item, the value can change after construction.
            get
            {
                return LocalInstallation.IsLocal && LocalInstallation.IsInRegistry &&
                       (OriginalMode == InstallationMode.Mobile || OriginalMode == InstallationMode.Stationary);
            }
        }

        /// <summary>
        /// Both names map a mode to its German display text; None and any other value give an empty
        /// string.
        /// </summary>
        public string ModeName => GetModeName(Mode);

        public string OriginalModeName => GetModeName(OriginalMode);
        private string GetModeName(InstallationMode mode)
        {
            switch (mode)
            {
                case InstallationMode.Mobile:
                    return "Mobiler Client";
                case InstallationMode.Stationary:
                    return "Stationärer Client";
                case InstallationMode.UndefinedVariant:
                    return "Keine gesonderte Installationsvariante";
                case InstallationMode.Remote:
                    return "Keine gesonderte Installationsvariante, Netzinstallation";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Client type as reported by GetDorrinexClientTyp.
        /// </summary>
        public DllImport.ENUM_DORRINEX_CLIENTTYP Clienttyp { get; set; }

        public PluginSettings Settings { get; set; }

        /// <summary>
        /// Becomes true only in LoadSettings, even when the settings file is missing, and nothing
        /// in this class sets it back. Once true, InitializeInstallationData skips the XML file,
        /// SetMainInstallation no longer falls back to the configuration's installation path, and
        /// StartInstallation does not save the XML.
        /// </summary>
        public bool FixedData { get; private set; }

        public InstallationPathItem MainInstallation { get; private set; }

        public InstallationPathItem LocalInstallation { get; private set; }

        public DeploymentItem Deployment { get; private set; }

        public UpdateServerItem UpdateServer { get; private set; }

        public InstallationServiceItem SchedulerServer { get; private set; }

        public InstallationServiceItem WikiServer { get; private set; }

        public InstallationServiceItem SdnServer { get; private set; }

        public DeploymentActivated DeploymentActivated { get; private set; }

        public LicenseItem LicenseItem { get; private set; }

        public InstallationPathItem Root { get; private set; }

        /// <summary>
        /// Compares the raw strings case-insensitively without the NormalizePathUpper step used
        /// elsewhere, so "\\srv\app" and "\\srv\app\" count as different roots. A null Root.Path
        /// yields false.
        /// </summary>
        public bool IsMainInstallationRoot => Root.Path != null && Root.Path.Equals(MainInstallation.Path, StringComparison.InvariantCultureIgnoreCase);

        /// <summary>
        /// Indicates that every needed info is valid and filled out.
        /// </summary>
        public bool CanStart
        {
            get
            {
                // The wiki server must be valid only when the local directory already exists, and
                // update, scheduler and SDN servers only for the Stationary mode. Example: a
                // Mobile install into an existing local folder needs valid deployment, local,
                // main, license and wiki items, and any update server state is ignored.
                if (Deployment.IsValid
                    && LocalInstallation.IsValid
                    && MainInstallation.IsValid
                    && LicenseItem.IsValid
                    && (!LocalInstallation.Exists
                        || WikiServer.IsValid)
                    && (Mode != InstallationMode.Stationary
                        || (UpdateServer.IsValid
                            && SchedulerServer.IsValid
                            && SdnServer.IsValid)))
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region Singleton

        /// <summary>
        /// Creates the manager on first access without locking. Construction reads the registry
        /// destination and the client type, so a later DisposeSingleton followed by access reads
        /// them again.
        /// </summary>
        public static InstallationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new InstallationManager();
                }
                return _instance;
            }
        }

        #endregion

        /// <summary>
        /// Empty until InitializeInstallationData sets it; File.Exists("") is false, so LoadXML
        /// called earlier loads nothing and returns an empty message.
        /// </summary>
        private string _xmlFilePath = "";
        /// <summary>
        /// Set by GetSettingsFilePaths to the CONFIG folder of the running program, and replaced by
        /// SaveSettings with a path in the main installation's Config folder.
        /// </summary>
        private string _settingsFilePath = "";
        /// <summary>
        /// Set only by GetSettingsFilePaths when shared\logs exists; until then WriteLogEntry
        /// writes nothing and returns false.
        /// </summary>
        private string _logFilePath = "";

        private InstallationManager()
        {
            // DestinationMgr starts at the installation recorded in the registry, and its ZMIS
            // value is also published as the global ZMIS path before the client type is read.
            DestinationMgr = new DestinationManager(AppTools.CheckRegistry(DestinationType.Path));
            OriginalDorrinexDestinationZmis = new InstallationPathItem(DestinationMgr.GetValue(DestinationManager.Destination.ZMIS), true);
            DestinationManager.SetCurrentGlobalZmisPath(OriginalDorrinexDestinationZmis.Path);
            // Client type mapping: VARIANTE5 sets both modes to Stationary and VARIANTE6 both to
            // Mobile. WORKSTATION sets only OriginalMode to Remote, so Mode keeps its default
            // None. Any other type leaves OriginalMode at None unless the registered ZMIS path is
            // local, in which case it becomes UndefinedVariant.
            Clienttyp = DllImport.GetDorrinexClientTyp();
            switch (Clienttyp)
            {
                case DllImport.ENUM_DORRINEX_CLIENTTYP.CLIENT_TYP_VARIANTE5:
                    Mode = OriginalMode = InstallationMode.Stationary;
                    break;
                case DllImport.ENUM_DORRINEX_CLIENTTYP.CLIENT_TYP_VARIANTE6:
                    Mode = OriginalMode = InstallationMode.Mobile;
                    break;
                case DllImport.ENUM_DORRINEX_CLIENTTYP.CLIENT_TYP_WORKSTATION:
                    OriginalMode = InstallationMode.Remote;
                    break;
                default:
                    if (OriginalDorrinexDestinationZmis.IsLocal)
                    {
                        OriginalMode = InstallationMode.UndefinedVariant;
                    }
                    Mode = InstallationMode.None;
                    break;
            }

            // Every item starts empty; ResetLoadedInstallationData recreates this same set.
            MainInstallation = new InstallationPathItem();
            LocalInstallation = new InstallationPathItem();
            Deployment = new DeploymentItem();
            SchedulerServer = new InstallationServiceItem();
            UpdateServer = new UpdateServerItem();
            LicenseItem = new LicenseItem();
            WikiServer = new InstallationServiceItem();
            SdnServer = new InstallationServiceItem();
            DeploymentActivated = new DeploymentActivated();
        }

        /// <summary>
        /// Load configuration from XML-File.
        /// </summary>
        /// <returns>Error message.</returns>
        public string LoadXML()
        {
            // A missing file leaves _doc null and the method returns an empty message. Only a load
            // exception, such as malformed XML, produces an error text, which includes the full
            // exception.
            try
            {
                _doc = File.Exists(_xmlFilePath) ? XDocument.Load(_xmlFilePath) : null;
            }
            catch(Exception ex)
            {
                return "Fehler beim Laden der Einstellungen: " + ex.ToString();
            }
            if (_doc != null)
            {
                // A document without a root or without any of deployment, installDir or
                // updateServer is discarded and its file deleted. The method still returns an
                // empty message, so callers see this the same as a missing file.
                if (_doc.Root == null || _doc.Root.Element("deployment") == null || _doc.Root.Element("installDir") == null || _doc.Root.Element("updateServer") == null)
                {
                    _doc = null;
                    File.Delete(_xmlFilePath);
                }
                else
                {
                    if (_doc.Root != null && _doc.Root.HasElements)
                    {
                        // Each element is applied only when present, so values missing from the
                        // file keep whatever the items already hold.
                        var installDirMain = _doc.Root.Element("mainInstallation");
                        if (installDirMain != null)
                        {
                            MainInstallation.Path = installDirMain.Value;
                        }

                        var installDir = _doc.Root.Element("installDir");
                        if (installDir != null)
                        {
                            LocalInstallation.Path = installDir.Value;
                        }

                        var deployment = _doc.Root.Element("deployment");
                        if (deployment != null)
                        {
                            var element = deployment.Element("deployDir");
                            if (element != null)
                            {
                                Deployment.Path = element.Value;
                                // The null-conditional comparison maps a missing activated element
                                // to false, and only the exact text "1" counts as true. FromXml
                                // then stops LoadDeployIni from overwriting Activated with the
                                // addeploy.ini value.
                                DeploymentActivated.Activated = deployment.Element("activated")?.Value.Equals("1") == true;
                                DeploymentActivated.FromXml = true;
                            }
                        }

                        var updateServer = _doc.Root.Element("updateServer");
                        if (updateServer != null)
                        {
                            var element = updateServer.Element("downloadDir");
                            if (element != null)
                            {
                                UpdateServer.DownloadPath = element.Value;
                                // Same 1/0 convention as SaveXml, so a file written there reads
                                // back the same flags.
                                UpdateServer.InstallAuto = updateServer.Element("autoInstall")?.Value.Equals("1") == true;
                                UpdateServer.InstallLocal = updateServer.Element("localInstall")?.Value.Equals("1") == true;
                            }
                        }

                        var scheduler = _doc.Root.Element("scheduler");
                        if (scheduler != null)
                        {
                            SchedulerServer.ServerName = scheduler.Element("host").Value;
                            SchedulerServer.Port = scheduler.Element("port").Value;
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Save configuration to XML-File.
        /// </summary>
        /// <returns>Error message.</returns>
        public string SaveXml()
        {
            // Builds a fresh document from the current item values each time, replacing any loaded
            // one. The three elements LoadXML insists on are always written, so a saved file
            // passes its check on the next load.
            _doc = new XDocument(new XElement("autoInstallation"));
            _doc.Root.Add(new XElement("installDir", LocalInstallation.Path));
            _doc.Root.Add(new XElement("mainInstallation", MainInstallation.Path));
            _doc.Root.Add(new XElement("deployment", new XElement("deployDir", Deployment.Path), new XElement("activated", DeploymentActivated.Activated ? 1 : 0)));
            _doc.Root.Add(new XElement("updateServer", new XElement("downloadDir", UpdateServer.DownloadPath), new XElement("autoInstall", UpdateServer.InstallAuto ? 1 : 0), new XElement("localInstall", UpdateServer.InstallLocal ? 1 : 0)));

            try
            {
                // Exceptions, for example from an unset or unwritable path, are turned into the
                // returned message instead of being thrown.
                _doc.Save(_xmlFilePath);
            }
            catch(Exception ex)
            {
                return "Fehler beim Schreiben der Einstellungen: " + ex;
            }
            
            return "";
        }

        /// <summary>
        /// Remove XML Document.
        /// </summary>
        public void DeleteXml()
        {
            // Best-effort removal: a failing delete is swallowed and the caller gets no feedback.
            if (File.Exists(_xmlFilePath))
            {
                try
                {
                    File.Delete(_xmlFilePath);
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Determines settings and log path.
        /// </summary>
        /// <param name="logError">Log error.</param>
        /// <returns>Error message.</returns>
        public string GetSettingsFilePaths(out string logError)
        {
            logError = "";
            string errMessage = "";

            // Paths are derived from the folder of the entry assembly, not from the registered
            // installation, via a short-lived DestinationManager that is disposed on both
            // branches.
            string curPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            var destinationManager = new DestinationManager(curPath);
            string configPath = destinationManager.GetValue(DestinationManager.Destination.CONFIG);
            if (Directory.Exists(configPath))
            {
                // The settings path is stored even if the file is absent; the existence check
                // below only reports it.
                _settingsFilePath = Path.Combine(configPath, SettingsIni);

                string logPath = Path.Combine(curPath, @"shared\logs");
                if (Directory.Exists(logPath))
                {
                    _logFilePath = Path.Combine(logPath, Logfile);
                }
                else
                {
                    // A missing log folder goes into logError, separate from the returned message,
                    // so the settings can still be used without logging.
                    logError = "Das für die Protokollierung benötigte Verzeichnis \"shared\\logs\" ist für die Installation unter \"" + curPath + "\" nicht ermittelbar.";
                }

                destinationManager.Dispose();

                if (!string.IsNullOrEmpty(_settingsFilePath))
                {
                    if (!File.Exists(_settingsFilePath))
                    {
                        if (!string.IsNullOrWhiteSpace(errMessage))
                        {
                            errMessage += Environment.NewLine;
                        }
                        errMessage = errMessage + "Datei \"" + _settingsFilePath + "\" existiert nicht.";
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(errMessage))
                    {
                        errMessage += Environment.NewLine;
                    }

                    errMessage += "Die Datei \"" + SettingsIni + "\" existiert nicht im Config-Verzeichnis";
                }
            }
            else
            {
                destinationManager.Dispose();
                // In this branch _settingsFilePath keeps whatever value it had before the call.
                errMessage = "Das Verzeichnis \"Config\" ist für die Installation unter \"" + curPath + "\" nicht ermittelbar, somit können keine Installationseinstellungen ausgelesen werden.";
            }

            return errMessage;
        }

        /// <summary>
        /// Load data from settings ini.
        /// </summary>
        /// <returns>Error message.</returns>
        public string LoadSettings()
        {
            string setupErrMsg = "";
            // Marking the data as fixed happens before the file checks, so even a failed load
            // switches off the XML path and the configuration fallback for the main installation.
            FixedData = true;

            if (!string.IsNullOrEmpty(_settingsFilePath))
            {
                if (File.Exists(_settingsFilePath))
                {
                    // Keys are read through the framework DllImport helpers; text keys default to
                    // an empty string and flag keys count as true only when the stored integer is
                    // 1.
                    LocalInstallation.Path = FrameworkTools.DllImport.GetIniEinstellung(Section_InstallPaths, "InstallDir", "", _settingsFilePath);
                    // Only when the local item reports an error after the assignment is the folder
                    // checked with IsSetupFolderOK. If that check passes and the directory is
                    // missing, it is created and the path is assigned again; a failed creation
                    // replaces the error text with the exception message.
                    if (!string.IsNullOrEmpty(LocalInstallation.ErrorMsg))
                    {
                        var errMsg = new StringBuilder(MaxLengthErrMsg);
                        // The StringBuilder sized by MaxLengthErrMsg is the buffer the native
                        // check fills with its error text when it rejects the folder.
                        if (DllImport.IsSetupFolderOK(LocalInstallation.Path, "ZMIS", errMsg))
                        {
                            if (!Directory.Exists(LocalInstallation.Path))
                            {
                                try
                                {
                                    Directory.CreateDirectory(LocalInstallation.Path);
                                    LocalInstallation.Path = LocalInstallation.Path;
                                }
                                catch (Exception ex)
                                {
                                    LocalInstallation.ErrorMsg = "Das Installationsverzeichnis konnte aus folgendem Grund nicht angelegt werden: " + ex.Message;
                                }
                            }
                        }
                        else
                        {
                            LocalInstallation.ErrorMsg = errMsg.ToString();
                        }
                    }

                    // The remaining values are read without further validation;
                    // SetMainInstallation and SetDeploymentFolder are not called here.
                    MainInstallation.Path = FrameworkTools.DllImport.GetIniEinstellung(Section_InstallPaths, "MainInstallDir", "", _settingsFilePath);
                    Deployment.Path = FrameworkTools.DllImport.GetIniEinstellung(Section_Deployment, "DeployDir", "", _settingsFilePath);
                    DeploymentActivated.Activated = FrameworkTools.DllImport.GetIniWert(Section_Deployment, "DeploymentActivated", 0, _settingsFilePath) == 1;
                    UpdateServer.DownloadPath = FrameworkTools.DllImport.GetIniEinstellung(Section_InstallPaths, "DownloadDir", "", _settingsFilePath);
                    UpdateServer.InstallAuto = FrameworkTools.DllImport.GetIniWert(Section_UpdateServer, "AutoInstall", 0, _settingsFilePath) == 1;
                    UpdateServer.InstallLocal = FrameworkTools.DllImport.GetIniWert(Section_UpdateServer, "LocalInstall", 0, _settingsFilePath) == 1;
                    SchedulerServer.ServerName = FrameworkTools.DllImport.GetIniEinstellung(Section_Scheduler, "SchedulerHost", "", _settingsFilePath);
                    SchedulerServer.Port = FrameworkTools.DllImport.GetIniEinstellung(Section_Scheduler, "SchedulerPort", "", _settingsFilePath);
                }
                else
                {
                    setupErrMsg = "Datei \"" + _settingsFilePath + "\" existiert nicht.";
                }
            }
            else
            {
                setupErrMsg = "Die Datei \"" + SettingsIni + "\" existiert nicht im Config-Verzeichnis";
            }

            return setupErrMsg;
        }

        /// <summary>
        /// Save settings ini.
        /// </summary>
        /// <returns>Error message.</returns>
        public string SaveSettings(out string savePath)
        {
            // The file goes into the main installation's Config folder and becomes the current
            // settings path, so DeleteSettings afterwards removes this copy. An empty Config
            // yields the bare file name, which is relative to the working directory.
            savePath = _settingsFilePath = Path.Combine(MainInstallation.Config, SettingsIni);
            string settingsErrMsg = "";

            // The || chain stops at the first write that returns 0, so the keys after a failing
            // one are not written, and all failures share one message.
            if (FrameworkTools.DllImport.SetIniEinstellung(Section_InstallPaths, "InstallDir", LocalInstallation.Path, _settingsFilePath) == 0 ||
                FrameworkTools.DllImport.SetIniEinstellung(Section_InstallPaths, "MainInstallDir", MainInstallation.Path, _settingsFilePath) == 0 ||
                FrameworkTools.DllImport.SetIniEinstellung(Section_Deployment, "DeployDir", Deployment.Path, _settingsFilePath) == 0 ||
                FrameworkTools.DllImport.SetIniEinstellung(Section_Deployment, "DeploymentActivated", DeploymentActivated.Activated ? "1" : "0", _settingsFilePath) == 0 ||
                FrameworkTools.DllImport.SetIniEinstellung(Section_InstallPaths, "DownloadDir", UpdateServer.DownloadPath, _settingsFilePath) == 0 ||
                FrameworkTools.DllImport.SetIniEinstellung(Section_UpdateServer, "AutoInstall", UpdateServer.InstallAuto ? "1" : "0", _settingsFilePath) == 0 ||
                FrameworkTools.DllImport.SetIniEinstellung(Section_UpdateServer, "LocalInstall", UpdateServer.InstallLocal ? "1" : "0", _settingsFilePath) == 0 ||
                FrameworkTools.DllImport.SetIniEinstellung(Section_Scheduler, "SchedulerHost", SchedulerServer.ServerName, _settingsFilePath) == 0 ||
                FrameworkTools.DllImport.SetIniEinstellung(Section_Scheduler, "SchedulerPort", SchedulerServer.Port, _settingsFilePath) == 0)
            {
                settingsErrMsg = "Fehler beim Schreiben der Datei \"" + _settingsFilePath + "\".";
            }
            // Checked after the writes; a missing file overrides the write error with the "could
            // not be created" message.
            if (!File.Exists(_settingsFilePath))
            {
                settingsErrMsg = "Datei \"" + _settingsFilePath + "\" konnte nicht erstellt werden.";
            }

            return settingsErrMsg;
        }

        /// <summary>
        /// Remove Settings Ini.
        /// </summary>
        public void DeleteSettings()
        {
            // Deletes the file at the current settings path, whichever of GetSettingsFilePaths or
            // SaveSettings set it last; errors are swallowed.
            if (File.Exists(_settingsFilePath))
            {
                try
                {
                    File.Delete(_settingsFilePath);
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Load overview values from local master folder.
        /// </summary>
        public void LoadOverview()
        {
            // Lighter than InitializeInstallationData: it neither reads the XML nor loads any ini
            // data. For a registered local installation, the master folder from the local
            // addeploy.ini replaces the main installation when the normalised paths differ.
            SetMainInstallation();
            SetLocalInstallation();
            SetDeploymentFolder();
            if (IsInstalledLocally)
            {
                Deployment.MasterFolder = GetMasterFolder(DestinationMgr.GetValue(DestinationManager.Destination.CONFIG));
                if (AppTools.NormalizePathUpper(Deployment.MasterFolder, false) != AppTools.NormalizePathUpper(MainInstallation.Path, false))
                {
                    SetMainInstallation(Deployment.MasterFolder);
                    MainInstallation.FromLocalInstallation = true;
                    // The local directory is checked again because CheckInstallDir compares it
                    // with the main installation, which has just changed.
                    CheckInstallDir();
                }
            }
        }

        /// <summary>
        /// Empties all installation data.
        /// </summary>
        public void ResetLoadedInstallationData()
        {
            // Only the items are replaced; Root, the modes, FixedData and the cached file paths
            // are kept.
            MainInstallation = new InstallationPathItem();
            LocalInstallation = new InstallationPathItem();
            Deployment = new DeploymentItem();
            SchedulerServer = new InstallationServiceItem();
            UpdateServer = new UpdateServerItem();
            LicenseItem = new LicenseItem();
            WikiServer = new InstallationServiceItem();
            SdnServer = new InstallationServiceItem();
            DeploymentActivated = new DeploymentActivated();
        }

        /// <summary>
        /// Reads installation settings from config files. Also creates the model for the grid.
        /// </summary>
        public void InitializeInstallationData()
        {
            // The XML is read only when the data did not come from the settings ini, and the
            // defaults that follow fill only what is still missing.
            _xmlFilePath = Path.Combine(Application.GetConfigPath(), "AutoInstallationSettings.xml");
            
            if (!FixedData)
            {
                LoadXML();
            }

            SetMainInstallation();
            SetLocalInstallation();
            SetDeploymentFolder();

            // For a registered local installation the local folders come from DestinationMgr,
            // which still points at the registered root. The master folder named in the local
            // addeploy.ini then takes over as the main installation when it exists, falling back
            // to the current main path.
            if (IsInstalledLocally)
            {
                LocalInstallation.AllowEdit = false;
                LocalInstallation.Config = DestinationMgr.GetValue(DestinationManager.Destination.CONFIG);
                LocalInstallation.MasterConfig = DestinationMgr.GetValue(DestinationManager.Destination.MASTERCONFIG);
                LocalInstallation.Zmis = DestinationMgr.GetValue(DestinationManager.Destination.ZMIS);
                // Dropping the document does not undo values LoadXML already copied into the
                // items.
                _doc = null;
                Root = LocalInstallation;
                _deployIniFilePath = LocalInstallation.Config;
                Deployment.MasterFolder = GetMasterFolder(_deployIniFilePath);
                // An empty MasterFolder from the local addeploy.ini falls back to the main path.
                // Example: with no MasterFolder key and main "\\srv\app", the comparison below
                // sees equal paths, and the item is only marked FromLocalInstallation.
                if (string.IsNullOrWhiteSpace(Deployment.MasterFolder))
                {
                    Deployment.MasterFolder = MainInstallation.Path;
                }

                if (!string.IsNullOrWhiteSpace(Deployment.MasterFolder) && Directory.Exists(Deployment.MasterFolder))
                {
                    if (AppTools.NormalizePathUpper(Deployment.MasterFolder, false) != AppTools.NormalizePathUpper(MainInstallation.Path, false))
                    {
                        SetMainInstallation(Deployment.MasterFolder);
                        MainInstallation.FromLocalInstallation = true;
                    }
                    else
                    {
                        MainInstallation.FromLocalInstallation = true;
                    }
                    // A main installation taken over from the local setup is locked against
                    // editing only when it also passed validation.
                    if (MainInstallation.IsValid && MainInstallation.FromLocalInstallation)
                    {
                        MainInstallation.AllowEdit = false;
                    }

                    // Computes the main installation's folders while DestinationMgr still points
                    // at the local root; addeploy.ini is then read from the main Config folder.
                    ResetMainInstallationDestinations();
                    _deployIniFilePath = MainInstallation.Config;
                }
            }
            else if (!string.IsNullOrEmpty(MainInstallation.Path) && MainInstallation.Exists)
            {
                Root = MainInstallation;
                ResetMainInstallationDestinations();
                _deployIniFilePath = MainInstallation.Config;
            }

            // Run again because the main installation may have changed above, and CheckInstallDir
            // rejects a local path equal to it.
            CheckInstallDir();

            // Passing the field by ref lets LoadDeployIni rewrite it to the UNC form and then to
            // the full addeploy.ini path.
            LoadDeployIni(ref _deployIniFilePath);
            // LoadDeployIni overwrites MasterFolder with the ini value, which may be empty, so the
            // main path fallback is applied again.
            if (string.IsNullOrWhiteSpace(Deployment.MasterFolder)){
                Deployment.MasterFolder = MainInstallation.Path;
            }
            // The boolean result is discarded; callers see validity through the items and
            // CanStart.
            SetIniData();
        }

        public void ResetMainInstallationDestinations()
        {
            // Temporarily points DestinationMgr at the main installation to read its folders, then
            // back at Root unless Root is the main installation. Root must already be assigned.
            DestinationMgr.SetCurrentZmisPath(MainInstallation.Path);
            MainInstallation.Config = DestinationMgr.GetValue(DestinationManager.Destination.CONFIG);
            MainInstallation.MasterConfig = DestinationMgr.GetValue(DestinationManager.Destination.MASTERCONFIG);
            MainInstallation.Zmis = DestinationMgr.GetValue(DestinationManager.Destination.ZMIS);
            if (!IsMainInstallationRoot)
            {
                DestinationMgr.SetCurrentZmisPath(Root.Path);
            }
        }

        /// <summary>
        /// Read in files for license, setup.cfg and isetup.ini
        /// </summary>
        private bool SetIniData()
        {
            // License, setup.cfg and isetup.ini locations all depend on where DestinationMgr
            // points at this moment, so the root must be set first.
            bool isOk = true;
            
            LoadLicenseInfo();
            if (!LicenseItem.IsValid)
            {
                isOk = false;
            }

            _setupCfgFilePath = Path.Combine(DestinationMgr.GetValue(DestinationManager.Destination.MASTERCONFIG), SetupCfg);
            _iSetupIniFilePath = Path.Combine(DestinationMgr.GetValue(DestinationManager.Destination.ZMIS), ISetupIni);

            if (Mode == InstallationMode.Stationary)
            {
                // Deployment and update server become editable only for a client that was not
                // already stationary, so a stationary client switching variants keeps its values
                // fixed.
                Deployment.AllowEdit = !(OriginalMode == InstallationMode.Stationary);
                LoadSchedulerInfo();
                SchedulerServer.Show = true;
                SchedulerServer.AllowEdit = false;
                LoadUpdateServerInfo();
                UpdateServer.Show = true;
                UpdateServer.AllowEdit = !(OriginalMode == InstallationMode.Stationary);
                LoadSdnInfo();
                SdnServer.Show = !string.IsNullOrEmpty(SdnServer.ServerName);
                SdnServer.AllowEdit = false;
                // Show is assigned only after LoadWikiInfo, so the !Show check inside
                // SetWikiServer sees the value from before this call.
                LoadWikiInfo();
                WikiServer.Show = !string.IsNullOrEmpty(WikiServer.ServerName);
                WikiServer.AllowEdit = false;
                // For stationary installs every server item must be valid, the wiki only when the
                // client is installed locally. Modes other than Stationary and Mobile only load
                // the license and set the two paths.
                if (!SchedulerServer.IsValid || !UpdateServer.IsValid || !SdnServer.IsValid || 
                    (IsInstalledLocally && !WikiServer.IsValid))
                {
                    isOk = false;
                }
            }
            else if (Mode == InstallationMode.Mobile)
            {
                // A mobile client hides scheduler, update and SDN servers and loads wiki data only
                // when it is already installed locally.
                Deployment.AllowEdit = false;
                SchedulerServer.Show = false;
                UpdateServer.Show = false;
                SdnServer.Show = false;
                if (IsInstalledLocally)
                {
                    LoadWikiInfo();
                    WikiServer.Show = !string.IsNullOrEmpty(WikiServer.ServerName);
                    WikiServer.AllowEdit = false;
                }
                else
                {
                    WikiServer.Show = false;
                }
            }
            return isOk;
        }

        private bool LoadDeployIni(ref string configPath)
        {
            // A drive path is replaced by its UNC form when AppTools can resolve one. Because
            // callers pass the field itself by ref, the field already holds that form before the
            // file name is added.
            var unc = AppTools.GetUNCFromPath(configPath);
            if (!string.IsNullOrEmpty(unc))
            {
                configPath = unc;
            }

            if (!string.IsNullOrEmpty(configPath))
            {
                _deployIniFilePath = Path.Combine(configPath, AdDeployIni);
            }

            // An empty result here means both the argument and the cached path were empty.
            if (string.IsNullOrEmpty(_deployIniFilePath))
            {
                Deployment.ErrorMsg = "Es konnte kein Verzeichnis ermittelt werden.";
                return false;
            }

            if (!File.Exists( _deployIniFilePath))
            {
                Deployment.ErrorMsg = "\"" + _deployIniFilePath + "\" existiert nicht";
                return false;
            }

            // An empty DeploymentFolder value reaches SetDeploymentFolder as an empty string,
            // which makes it fall back to the path in the registry run entry.
            SetDeploymentFolder(FrameworkTools.DllImport.GetIniEinstellung(Section_Deployment, "DeploymentFolder", "", _deployIniFilePath));
            if (!DeploymentActivated.FromXml)
            {
                // Without a value from the XML, deployment counts as active unless the
                // Options/Deployment key holds something other than 1, since its default is 1.
                DeploymentActivated.Activated = FrameworkTools.DllImport.GetIniWert(Section_Options, Section_Deployment, 1, _deployIniFilePath) == 1;
            }
            // RemoteUpdates defaults to on for a Mobile target and off otherwise when the key is
            // missing.
            Deployment.RemoteUpdatesActive = FrameworkTools.DllImport.GetIniWert(Section_Options, "RemoteUpdates", (Mode == InstallationMode.Mobile) ? 1 : 0, _deployIniFilePath) == 1;
            // Overwrites MasterFolder even with an empty value; callers refill it with the main
            // path afterwards.
            Deployment.MasterFolder = FrameworkTools.DllImport.GetIniEinstellung(Section_Deployment, "MasterFolder", "", _deployIniFilePath);

            return true;
        }

        /// <summary>
        /// Both arguments may be folders or full ini paths. A path not ending in "ini"
        /// (case-sensitive) gets deployment\addeploy.ini appended, so "\\srv\app\config" becomes
        /// "\\srv\app\config\deployment\addeploy.ini".
        /// </summary>
        private string SaveDeployIni(string mainConfigPath, string localConfigPath = "")
        {
            string errMsg = "";

            var unc = AppTools.GetUNCFromPath(mainConfigPath);
            if (!string.IsNullOrEmpty(unc))
            {
                mainConfigPath = unc;
            }
            if (!mainConfigPath.EndsWith("ini"))
            {
                mainConfigPath = Path.Combine(mainConfigPath, AdDeployIni);
            }
            unc = AppTools.GetUNCFromPath(localConfigPath);
            if (!string.IsNullOrEmpty(unc))
            {
                localConfigPath = unc;
            }
            if (!localConfigPath.EndsWith("ini"))
            {
                localConfigPath = Path.Combine(localConfigPath, AdDeployIni);
            }
            // Mobile writes the master folder and RemoteUpdates=1 into the local file, the
            // deployment flag into both files, and MasterFolder into the main file only where it
            // is empty. Stationary writes only to the main file. Other modes write nothing.
            if (Mode == InstallationMode.Mobile)
            {
                if (!string.IsNullOrWhiteSpace(localConfigPath))
                {
                    try
                    {
                        if (!File.Exists(localConfigPath))
                        {
                            if (!Directory.Exists(Path.GetDirectoryName(localConfigPath)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(localConfigPath));
                            }
                            // Creates an empty file so the following profile writes have a target;
                            // a failure is reported, and the writes run only if the file exists
                            // anyway.
                            File.Create(localConfigPath).Close();
                        }
                    }
                    catch(Exception ex)
                    {
                        errMsg = "addeploy.ini kann nicht geschrieben werden. Grund: \"" + ex.Message + "\"";
                    }

                    if (File.Exists(localConfigPath))
                    {
                        // Results of SetIniEinstellung are not checked here; only the create error
                        // above reaches the caller.
                        FrameworkTools.DllImport.SetIniEinstellung(Section_Deployment, "MasterFolder", Deployment.MasterFolder, localConfigPath);
                        FrameworkTools.DllImport.SetIniEinstellung(Section_Options, "RemoteUpdates", "1", localConfigPath);
                        FrameworkTools.DllImport.SetIniEinstellung(Section_Options, Section_Deployment, (DeploymentActivated.Activated ? "1" : "0"), localConfigPath);
                        FrameworkTools.DllImport.SetIniEinstellung(Section_Options, Section_Deployment, (DeploymentActivated.Activated ? "1" : "0"), mainConfigPath);
                        if (string.IsNullOrWhiteSpace(FrameworkTools.DllImport.GetIniEinstellung(Section_Deployment, "MasterFolder", "", mainConfigPath)))
                        {
                            FrameworkTools.DllImport.SetIniEinstellung(Section_Deployment, "MasterFolder", Deployment.MasterFolder, mainConfigPath);
                        }
                    }
                }
            }
            else if (Mode == InstallationMode.Stationary)
            {
                FrameworkTools.DllImport.SetIniEinstellung(Section_Options, Section_Deployment, (DeploymentActivated.Activated ? "1": "0"), mainConfigPath);
                FrameworkTools.DllImport.SetIniEinstellung(Section_Deployment, "DeploymentFolder", Deployment.Path, mainConfigPath);
                if (string.IsNullOrWhiteSpace(FrameworkTools.DllImport.GetIniEinstellung(Section_Deployment, "MasterFolder", "", mainConfigPath)))
                {
                    FrameworkTools.DllImport.SetIniEinstellung(Section_Deployment, "MasterFolder", Deployment.MasterFolder, mainConfigPath);
                }
            }

            return errMsg;
        }

        /// <summary>
        /// Returns the MasterFolder entry of addeploy.ini below the given config folder, converted
        /// to UNC first when possible, or an empty string when the file is missing.
        /// </summary>
        public static string GetMasterFolder(string configPath)
        {
            string masterFolder = "";

            string path = configPath;
            var unc = AppTools.GetUNCFromPath(path);
            if (!string.IsNullOrEmpty(unc))
            {
                path = unc;
            }
            path = Path.Combine(path, AdDeployIni);
            if (File.Exists(path))
            {
                masterFolder = FrameworkTools.DllImport.GetIniEinstellung(Section_Deployment, "MasterFolder", "", path);
            }

            return masterFolder;
        }

        public void SetMainInstallation(string path = null)
        {
            // Without an argument only an empty path is filled, from the current configuration and
            // not when FixedData is set. With an argument the whole item is replaced, which resets
            // any earlier error on it.
            if (path == null)
            {
                if (string.IsNullOrWhiteSpace(MainInstallation.Path) && !FixedData)
                {
                    MainInstallation.Path = Application.Instance.CurrentConfiguration.InstallationPfad;
                }
            }
            else
            {
                MainInstallation = new InstallationPathItem(path);
            }

            // Validation runs only while the item has no error, so an error already set on the
            // item stays. Checks go in order: folder exists, path is not local (a UNC path is
            // required), the folder is a valid installation path, and IsSetupFolderOK accepts it.
            // The first failing check supplies the message.
            if (string.IsNullOrEmpty(MainInstallation.ErrorMsg))
            {
                var errMsg = new StringBuilder(MaxLengthErrMsg);
                if (!Directory.Exists(MainInstallation.Path))
                {
                    MainInstallation.ErrorMsg = "Das Verzeichnis existiert nicht oder es ist kein Zugriff darauf möglich.";
                }
                else if (MainInstallation.IsLocal)
                {
                    MainInstallation.ErrorMsg = "Bitte geben Sie einen UNC-Pfad an.";
                }
                else if (!FrameworkTools.DorrinexInstallation.IsCorrectDorrinexPath(MainInstallation.Path))
                {
                    MainInstallation.ErrorMsg = "Bitte geben Sie das Verzeichnis einer DORRINEX-Installation an.";
                }
                else if (!DllImport.IsSetupFolderOK(MainInstallation.Path, "ZMIS", errMsg))
                {
                    MainInstallation.ErrorMsg = errMsg.ToString();
                }
                else
                {
                    MainInstallation.ErrorMsg = "";
                }
            }
        }

        public void SetRootToMainInstallation(bool forceSet)
        {
            // Switches the root when forced, when there is no local registration, or when the
            // current root lacks valid data. Nothing changes while the main installation is
            // invalid, and the result of SetRootAndData is discarded.
            if (forceSet || !IsInstalledLocally || !IsCurrentRootDirOk())
            {
                if (MainInstallation.IsValid)
                {
                    SetRootAndData(MainInstallation);
                }
            }
        }

        /// <summary>
        /// Only for stationary client: Read data from install dir.
        /// </summary>
        /// <param name="newRoot">InstallationPathItem.</param>
        /// <returns>Is root ok.</returns>
        private bool SetRootAndData(InstallationPathItem newRoot)
        {
            // Root is assigned before the check, so IsMainInstallationRoot tests the new root; any
            // other root only yields false without loading data.
            Root = newRoot;
            bool rootOk = true;

            if (IsMainInstallationRoot)
            {
                if (Directory.Exists(Root.Path))
                {
                    // License and server items are recreated, so validity flags that the Set
                    // helpers only ever set to true start from fresh items.
                    LicenseItem = new LicenseItem();
                    SchedulerServer = new InstallationServiceItem();
                    UpdateServer = new UpdateServerItem();
                    SdnServer = new InstallationServiceItem();
                    WikiServer = new InstallationServiceItem();
                    string installPath = DestinationMgr.GetValue(DestinationManager.Destination.ZMIS);
                    // DestinationMgr stays pointed at the new root afterwards, so SetIniData and
                    // later calls read from its folders.
                    DestinationMgr.SetCurrentZmisPath(Root.Path);
                    Root.MasterConfig = DestinationMgr.GetValue(DestinationManager.Destination.MASTERCONFIG);
                    Root.Config = DestinationMgr.GetValue(DestinationManager.Destination.CONFIG);
                    Root.Zmis = DestinationMgr.GetValue(DestinationManager.Destination.ZMIS);
                    _deployIniFilePath = Root.Config;
                    LoadDeployIni(ref _deployIniFilePath);
                    // Same master-folder fallback as InitializeInstallationData, needed because
                    // LoadDeployIni may have written an empty value.
                    if (string.IsNullOrWhiteSpace(Deployment.MasterFolder))
                    {
                        Deployment.MasterFolder = MainInstallation.Path;
                    }
                    
                    if (!Deployment.IsValid)
                    {
                        rootOk = false;
                    }
                    if (!SetIniData())
                    {
                        rootOk = false;
                    }
                }
                else
                {
                    rootOk = false;
                }
            }
            else
            {
                rootOk = false;
            }

            return rootOk;
        }

        /// <summary>
        /// Empty all needed data from current root (must be the main installation).
        /// </summary>
        public void ResetRootData()
        {
            // Blanks the cached ini paths so that stale paths cannot be reused. Root, the path
            // items and Deployment stay untouched.
            _setupCfgFilePath = _deployIniFilePath = _iSetupIniFilePath = _licenseIniFilePath = "";
            LicenseItem = new LicenseItem();
            SchedulerServer = new InstallationServiceItem();
            UpdateServer = new UpdateServerItem();
            SdnServer = new InstallationServiceItem();
            WikiServer = new InstallationServiceItem();
        }

        /// <summary>
        /// Entry point for external license data.
        /// </summary>
        /// <param name="licenseInfo">License data object.</param>
        public void SetLicense(LicenseItem licenseInfo)
        {
            LicenseItem = licenseInfo;
        }

        public bool IsCurrentRootDirOk()
        {
            // Unlike CanStart, this ignores the deployment, main and local items and requires a
            // valid wiki for every stationary install, whether or not the local folder exists.
            return Root.IsValid && LicenseItem.IsValid && (Mode != InstallationMode.Stationary ||
                                                         (UpdateServer.IsValid && SchedulerServer.IsValid && WikiServer.IsValid && SdnServer.IsValid));
        }

        public void SetLocalInstallation(string path = null)
        {
            // Without an argument the registered ZMIS path is used only if it is non-empty and
            // local; otherwise the current item stays. With an argument the item's flag is true
            // when the path equals the registered one case-insensitively.
            if (path == null)
            {
                var installationItem = new InstallationPathItem(OriginalDorrinexDestinationZmis.Path, true);
                if (!string.IsNullOrWhiteSpace(installationItem.Path) && installationItem.IsLocal)
                {
                    LocalInstallation = installationItem;
                }
            }
            else
            {
                LocalInstallation = new InstallationPathItem(path, OriginalDorrinexDestinationZmis.Path.Equals(path, StringComparison.InvariantCultureIgnoreCase));
            }

            // Always revalidated, so ErrorMsg reflects the chosen path even when the item was
            // kept.
            CheckInstallDir();
        }

        /// <summary>
        /// Checks run in order and the first failure wins: folder exists, path is local,
        /// IsSetupFolderOK accepts it, and it differs from the main installation after
        /// normalisation. Returns the resulting message, which is empty when the folder is valid.
        /// </summary>
        public string CheckInstallDir()
        {
            var errMsg = new StringBuilder(MaxLengthErrMsg);
            if (!Directory.Exists(LocalInstallation.Path))
            {
                LocalInstallation.ErrorMsg = "Das Verzeichnis existiert nicht oder es ist kein Zugriff darauf möglich.";
            }
            else if (!LocalInstallation.IsLocal)
            {
                LocalInstallation.ErrorMsg = "Bitte definieren Sie ein lokales Verzeichnis.";
            }
            else if (!DllImport.IsSetupFolderOK(LocalInstallation.Path, "ZMIS", errMsg))
            {
                LocalInstallation.ErrorMsg = errMsg.ToString();
            }
            else if (AppTools.NormalizePathUpper(MainInstallation.Path, false) == AppTools.NormalizePathUpper(LocalInstallation.Path, false))
            {
                LocalInstallation.ErrorMsg = "Das Verzeichnis darf nicht dasselbe, wie die Hauptinstallation sein.";
            }
            else
            {
                LocalInstallation.ErrorMsg = "";
            }

            return LocalInstallation.ErrorMsg;
        }

        public void SetDeploymentFolder(string deployPath = null)
        {
            // An explicit path updates the existing item; otherwise a path parsed from the
            // registry run entry replaces the whole item.
            if (!string.IsNullOrEmpty(deployPath))
            {
                Deployment.Path = deployPath;
            }
            else
            {
                string pathFromReg = "";
                string folderName = "DORRINEX\\";
                // The run entry is looked up in the native key first and in Wow6432Node second,
                // the reverse of the order StartInstallation uses when writing it.
                RegistryKey folder = Registry.LocalMachine.OpenSubKey("Software\\" + folderName);
                if (folder == null)
                {
                    folder = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\" + folderName);
                }

                if (folder != null)
                {
                    var pathValue = folder.GetValue("run", "");
                    folder.Close();
                    if (pathValue != null)
                    {
                        pathFromReg = pathValue.ToString();
                        if (!string.IsNullOrEmpty(pathFromReg))
                        {
                            // Example: the run value "C:\Deploy\setup.exe" in quotes followed by
                            // QUIET gives startpos 0 and endpos 20. Substring(1, 19) then yields
                            // C:\Deploy\setup.exe, which becomes C:\Deploy after removing
                            // \setup.exe in any case. The second condition reduces to endpos > 0. The
                            // length endpos - 1 spans the quoted text when the value starts with
                            // the quote, as the value written by StartInstallation does.
                            int startpos = pathFromReg.IndexOf("\"");
                            int endpos = pathFromReg.LastIndexOf("\"");
                            if (pathFromReg.Length > startpos + 1 &&
                                pathFromReg.Length > pathFromReg.Length - endpos)
                            {
                                pathFromReg = Regex.Replace(pathFromReg
                                    .Substring(startpos + 1, (pathFromReg.Length - (pathFromReg.Length - endpos)) - 1),
                                    @"\\setup\.exe", "", RegexOptions.IgnoreCase);
                                if (!string.IsNullOrEmpty(pathFromReg))
                                {
                                    Deployment = new DeploymentItem(pathFromReg);
                                }
                            }
                        }
                    }
                }
            }

            // Validation runs only while the item has no error. It checks that the folder exists,
            // that it is a UNC path and that setup.exe is present, and it stops at the first
            // failure.
            if (string.IsNullOrEmpty(Deployment.ErrorMsg))
            {
                if (!Directory.Exists(Deployment.Path))
                {
                    Deployment.ErrorMsg = "Das Verzeichnis existiert nicht oder es ist kein Zugriff darauf möglich.";
                    return;
                }

                if (Deployment.IsLocal)
                {
                    Deployment.ErrorMsg = "Bitte geben Sie einen UNC-Pfad an.";
                    return;
                }

                if (!File.Exists(Path.Combine(Deployment.Path, "setup.exe")))
                {
                    Deployment.ErrorMsg =
                        "Unter diesem Pfad befindet sich keine Datei zum Starten des Setups (setup.exe). Bitte wählen Sie einen korrekten Pfad aus.";
                    return;
                }

                Deployment.ErrorMsg = "";
                return;
            }
        }

        /// <summary>
        /// Always starts from a fresh item. Seven keys are read from the License section of
        /// lizenz.ini in the ZMIS folder of the current DestinationMgr root, and a missing file
        /// only sets the item's error text.
        /// </summary>
        private void LoadLicenseInfo()
        {
            LicenseItem = new LicenseItem();
            _licenseIniFilePath = Path.Combine(DestinationMgr.GetValue(DestinationManager.Destination.ZMIS), LicenseIni);
            if (!string.IsNullOrEmpty(_licenseIniFilePath) && File.Exists(_licenseIniFilePath))
            {
                LicenseItem.Name = WinApi.GetPrivateProfileString("License", "Name", "", _licenseIniFilePath);
                LicenseItem.InstallDate = WinApi.GetPrivateProfileString("License", "InstallDate", "", _licenseIniFilePath);
                LicenseItem.PLZ = WinApi.GetPrivateProfileString("License", "PLZ", "", _licenseIniFilePath);
                LicenseItem.Ort = WinApi.GetPrivateProfileString("License", "Ort", "", _licenseIniFilePath);
                LicenseItem.KundenNr = WinApi.GetPrivateProfileString("License", "KundenNr", "", _licenseIniFilePath);
                LicenseItem.Key = WinApi.GetPrivateProfileString("License", "Key", "", _licenseIniFilePath);
                LicenseItem.Setup = WinApi.GetPrivateProfileString("License", "Setup", "", _licenseIniFilePath);
            }
            else
            {
                LicenseItem.ErrorMsg = "\"" + _licenseIniFilePath + "\" existiert nicht.";
            }
        }

        /// <summary>
        /// The license file is written only when the target does not exist yet. An existing file is
        /// left as it is and reports no error. Example: "C:\app" becomes "C:\app\lizenz.ini".
        /// </summary>
        private string SaveLicenseInfo(string localRootPath)
        {
            string licenseErrMsg = "";

            if (!localRootPath.EndsWith(".ini"))
            {
                localRootPath = Path.Combine(localRootPath, LicenseIni);
            }

            if (!File.Exists(localRootPath))
            {
                // The || chain stops at the first key that fails to write, leaving a partial file
                // behind with one shared error message.
                if (WinApi.WritePrivateProfileString("License", "Name", LicenseItem.Name, localRootPath) == 0 ||
                            WinApi.WritePrivateProfileString("License", "InstallDate", LicenseItem.InstallDate, localRootPath) == 0 ||
                            WinApi.WritePrivateProfileString("License", "PLZ", LicenseItem.PLZ, localRootPath) == 0 ||
                            WinApi.WritePrivateProfileString("License", "Ort", LicenseItem.Ort, localRootPath) == 0 ||
                            WinApi.WritePrivateProfileString("License", "KundenNr", LicenseItem.KundenNr, localRootPath) == 0 ||
                            WinApi.WritePrivateProfileString("License", "Key", LicenseItem.Key, localRootPath) == 0 ||
                            WinApi.WritePrivateProfileString("License", "Setup", LicenseItem.Setup, localRootPath) == 0)
                {
                    licenseErrMsg = "Lizenzdatei unter \"" + localRootPath + "\" nicht schreibbar, bitte Datei-/Ordnerrechte überprüfen.";
                }
            }

            return licenseErrMsg;
        }

        /// <summary>
        /// Reads every setup.cfg value in one pass from the MASTERCONFIG folder. Scheduler and
        /// update-server data are skipped when InstallMode is "single" in any letter case.
        /// </summary>
        private void LoadSetupCfg()
        {
            _setupCfgFilePath = Path.Combine(DestinationMgr.GetValue(DestinationManager.Destination.MASTERCONFIG), SetupCfg);
            if (File.Exists(_setupCfgFilePath))
            {
                string installMode = WinApi.GetPrivateProfileString("ZMiS Setup", "InstallMode", "", _setupCfgFilePath);
                if (!installMode.ToLower().Equals("single"))
                {
                    string serverName = WinApi.GetPrivateProfileString("ZMiS Setup", "Scheduler Host", "", _setupCfgFilePath);
                    string port = WinApi.GetPrivateProfileString("ZMiS Setup", "Scheduler Port", "", _setupCfgFilePath);
                    SetScheduler(serverName, port);
                    bool installLocal = WinApi.GetPrivateProfileInt("ZMiS Setup", "Update Server", (Mode == InstallationMode.Stationary) ? 1 : 0, _setupCfgFilePath) == 1;
                    // An empty download path marks the update server invalid with the isetup.ini
                    // message; LoadISetupIni or LoadUpdateServerInfo supply the real path.
                    SetUpdateServer("", false, installLocal, true);
                }
                string wikiHost = WinApi.GetPrivateProfileString("WikiHilfe", "Host", "", _setupCfgFilePath);
                string wikiPort = "";
                if (!string.IsNullOrEmpty(wikiHost))
                {
                    wikiPort = WinApi.GetPrivateProfileString("WikiHilfe", "Port", "", _setupCfgFilePath);
                }
                SetWikiServer(wikiHost, wikiPort);
                if (Mode == InstallationMode.Stationary)
                {
                    string sdnHost = WinApi.GetPrivateProfileString("SDN", "Web Host", "", _setupCfgFilePath);
                    string sdnPort = "";
                    if (!string.IsNullOrEmpty(sdnHost))
                    {
                        sdnPort = WinApi.GetPrivateProfileString("SDN", "Web Port", "", _setupCfgFilePath);
                    }
                    SetSdnServer(sdnHost, sdnPort);
                }
            }
            else
            {
                // A missing setup.cfg marks SDN, wiki and scheduler with the same message, but not
                // the update server.
                SdnServer.ErrorMsg = WikiServer.ErrorMsg = SchedulerServer.ErrorMsg = "\"" + _setupCfgFilePath + "\" existiert nicht.";
            }
        }

        /// <summary>
        /// In single mode the scheduler item is left as it was, including its Show and IsValid
        /// values.
        /// </summary>
        private void LoadSchedulerInfo()
        {
            if (File.Exists(_setupCfgFilePath))
            {
                string installMode = WinApi.GetPrivateProfileString("ZMiS Setup", "InstallMode", "", _setupCfgFilePath);
                if (!installMode.ToLower().Equals("single"))
                {
                    string serverName = WinApi.GetPrivateProfileString("ZMiS Setup", "Scheduler Host", "", _setupCfgFilePath);
                    string port = WinApi.GetPrivateProfileString("ZMiS Setup", "Scheduler Port", "", _setupCfgFilePath);
                    SetScheduler(serverName, port);
                }
            }
            else
            {
                SchedulerServer.ErrorMsg = "\"" + _setupCfgFilePath + "\" existiert nicht.";
            }
        }

        /// <summary>
        /// InstallLocal comes from setup.cfg, with default 1 for Stationary and 0 otherwise, and
        /// the download path and auto-install flag come from isetup.ini.
        /// </summary>
        private void LoadUpdateServerInfo()
        {
            bool installLocal = false;
            if (File.Exists(_setupCfgFilePath))
            {
                string installMode = WinApi.GetPrivateProfileString("ZMiS Setup", "InstallMode", "", _setupCfgFilePath);
                if (!installMode.ToLower().Equals("single"))
                {
                    installLocal = WinApi.GetPrivateProfileInt("ZMiS Setup", "Update Server", (Mode == InstallationMode.Stationary) ? 1 : 0, _setupCfgFilePath) == 1;
                }
            }
            else
            {
                // Processing continues with isetup.ini, and SetUpdateServer writes ErrorMsg only
                // when the result is invalid, so this message stays even if a download path is
                // found.
                UpdateServer.ErrorMsg = "\"" + _setupCfgFilePath + "\" existiert nicht.";
            }


            if (File.Exists(_iSetupIniFilePath))
            {
                string downloadDir = WinApi.GetPrivateProfileString("CONNECTION SETTINGS", "DownloadDir", "", _iSetupIniFilePath);
                // An empty DownloadDir is replaced by "Download" and written back into the
                // isetup.ini being read, so loading changes the file.
                if (string.IsNullOrEmpty(downloadDir))
                {
                    downloadDir += "Download";
                    WinApi.WritePrivateProfileString("CONNECTION SETTINGS", "DownloadDir", downloadDir, _iSetupIniFilePath);
                }
                // A relative value is resolved against isetup.ini's folder. Example: isetup.ini at
                // "\\srv\app\internet-assistent\isetup.ini" with "Download" gives
                // "\\srv\app\internet-assistent\Download".
                if (!Path.IsPathRooted(downloadDir))
                {
                    downloadDir = Path.Combine(Path.GetDirectoryName(_iSetupIniFilePath), downloadDir);
                }

                // Auto-install counts as on unless the Update Server/Install key holds a value
                // other than 1.
                bool installAuto = WinApi.GetPrivateProfileInt("Update Server", "Install", 1, _iSetupIniFilePath) == 1;
                SetUpdateServer(downloadDir, installAuto, installLocal, true);
            }
            else
            {
                UpdateServer.ErrorMsg = "\"" + _iSetupIniFilePath + "\" existiert nicht.";
            }
        }

        /// <summary>
        /// The port is read only when a host is set. An empty host gives an empty port, which
        /// SetWikiServer accepts only when the item is hidden.
        /// </summary>
        private void LoadWikiInfo()
        {
            if (File.Exists(_setupCfgFilePath))
            {
                string wikiHost = WinApi.GetPrivateProfileString("WikiHilfe", "Host", "", _setupCfgFilePath);
                string wikiPort = "";
                if (!string.IsNullOrEmpty(wikiHost))
                {
                    wikiPort = WinApi.GetPrivateProfileString("WikiHilfe", "Port", "", _setupCfgFilePath);
                }
                SetWikiServer(wikiHost, wikiPort);
            }
            else
            {
                WikiServer.ErrorMsg = "\"" + _setupCfgFilePath + "\" existiert nicht.";
            }
        }

        private void LoadSdnInfo()
        {
            if (File.Exists(_setupCfgFilePath))
            {
                // SDN data is read only for a Stationary target; other modes leave the item as it
                // is.
                if (Mode == InstallationMode.Stationary)
                {
                    string sdnHost = WinApi.GetPrivateProfileString("SDN", "Web Host", "", _setupCfgFilePath);
                    string sdnPort = "";
                    if (!string.IsNullOrEmpty(sdnHost))
                    {
                        sdnPort = WinApi.GetPrivateProfileString("SDN", "Web Port", "", _setupCfgFilePath);
                    }
                    SetSdnServer(sdnHost, sdnPort);
                }
            }
            else
            {
                SdnServer.ErrorMsg = "\"" + _setupCfgFilePath + "\" existiert nicht.";
            }
        }

        /// <summary>
        /// Appends the message to whichever of the main or local item is the current root, keeping
        /// earlier messages.
        /// </summary>
        private void SetRootError(string errMsg)
        {
            if (IsMainInstallationRoot)
            {
                MainInstallation.ErrorMsg = AddMessages(MainInstallation.ErrorMsg, errMsg);
            }
            else
            {
                LocalInstallation.ErrorMsg = AddMessages(LocalInstallation.ErrorMsg, errMsg);
            }
        }

        /// <summary>
        /// Joins two messages with a line break, or returns the new one alone when the old is
        /// empty.
        /// </summary>
        private string AddMessages(string oldMsg, string newMsg)
        {
            string message = newMsg;
            if (!string.IsNullOrEmpty(oldMsg))
            {
                message = oldMsg + Environment.NewLine + newMsg;
            }

            return message;
        }

        private void SetSdnServer(string serverName, string port)
        {
            SdnServer.ServerName = serverName;
            SdnServer.Port = port;
            // Only ever sets IsValid to true, so an SDN item counts as invalid only while it is
            // fresh and lacks host or port.
            if (!string.IsNullOrEmpty(SdnServer.ServerName) && !string.IsNullOrEmpty(SdnServer.Port))
            {
                SdnServer.IsValid = true;
            }
        }

        private void SetWikiServer(string serverName, string port)
        {
            WikiServer.ServerName = serverName;
            WikiServer.Port = port;
            // Valid with host and port, or whenever the item is hidden. Example: Show false and an
            // empty host still counts as valid. Like SetSdnServer it never resets IsValid to
            // false.
            if ((!string.IsNullOrEmpty(WikiServer.ServerName) && !string.IsNullOrEmpty(WikiServer.Port)) ||
                !WikiServer.Show)
            {
                WikiServer.IsValid = true;
            }
        }

        private string SaveSetupCfg(string mainMasterConfigPath, string localMasterConfigPath)
        {
            string setupCfgErrMsg = "";

            var unc = AppTools.GetUNCFromPath(mainMasterConfigPath);
            if (!string.IsNullOrEmpty(unc))
            {
                mainMasterConfigPath = unc;
            }
            // A path not ending in "cfg" is treated as a folder and gets setup.cfg appended; the
            // local argument is handled the same way below.
            if (!mainMasterConfigPath.EndsWith("cfg"))
            {
                mainMasterConfigPath = Path.Combine(mainMasterConfigPath, SetupCfg);
            }

            if (!string.IsNullOrWhiteSpace(localMasterConfigPath))
            {
                try
                {
                    unc = AppTools.GetUNCFromPath(localMasterConfigPath);
                    if (!string.IsNullOrEmpty(unc))
                    {
                        localMasterConfigPath = unc;
                    }
                    if (!localMasterConfigPath.EndsWith("cfg"))
                    {
                        localMasterConfigPath = Path.Combine(localMasterConfigPath, SetupCfg);
                    }
                    if (!Directory.Exists(Path.GetDirectoryName(localMasterConfigPath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(localMasterConfigPath));
                    }
                    // For modes other than Mobile, the main setup.cfg is copied over the local one
                    // when the normalised paths differ, so the local file starts from the main
                    // settings before the overrides below. Mobile or identical paths only create
                    // an empty file when none exists.
                    if (Mode!= InstallationMode.Mobile && !string.IsNullOrWhiteSpace(mainMasterConfigPath) && AppTools.NormalizePathUpper(mainMasterConfigPath, false) != AppTools.NormalizePathUpper(localMasterConfigPath, false))
                    {
                        File.Copy(mainMasterConfigPath, localMasterConfigPath, true);
                    }
                    else if (!File.Exists(localMasterConfigPath))
                    {
                        File.Create(localMasterConfigPath).Close();
                    }
                }
                catch(Exception ex)
                {
                    setupCfgErrMsg = "Setup.cfg kann nicht geschrieben werden. Grund: \"" + ex.Message + "\"";
                }
                if (File.Exists(localMasterConfigPath))
                {
                    // Local clients never run the scheduler server; the update-server flag is
                    // forced to 0 for Mobile and follows InstallLocal otherwise.
                    WinApi.WritePrivateProfileString("ZMiS Setup", "Scheduler Server", "0", localMasterConfigPath);
                    WinApi.WritePrivateProfileString("ZMiS Setup", "Update Server", (Mode == InstallationMode.Mobile) ? "0" : (UpdateServer.InstallLocal ? "1" : "0"), localMasterConfigPath);
                    if (Mode == InstallationMode.Stationary)
                    {
                        WinApi.WritePrivateProfileString("ZMiS Setup", "InstallMode", "SEPARAT", localMasterConfigPath);
                        if (!string.IsNullOrEmpty(SdnServer.ServerName))
                        {
                            // A null key removes the whole SDN section with the Win32 profile API,
                            // so stale SDN keys vanish before the section is rewritten.
                            WinApi.WritePrivateProfileString("SDN", null, null, localMasterConfigPath);
                            WinApi.WritePrivateProfileString("SDN", "Web Host", SdnServer.ServerName, localMasterConfigPath);
                            WinApi.WritePrivateProfileString("SDN", "Web Port", SdnServer.Port, localMasterConfigPath);
                            WinApi.WritePrivateProfileString("SDN", "InstallMode", "SEPARAT", localMasterConfigPath);
                        }
                        if (!string.IsNullOrEmpty(WikiServer.ServerName))
                        {
                            WinApi.WritePrivateProfileString("WikiHilfe", "Host", WikiServer.ServerName, localMasterConfigPath);
                            WinApi.WritePrivateProfileString("WikiHilfe", "Port", WikiServer.Port, localMasterConfigPath);
                        }
                    }
                    else if(Mode == InstallationMode.Mobile)
                    {
                        // A mobile client is set to single mode with its own machine name as
                        // address. Wiki defaults are added only where no value exists yet, so
                        // earlier local entries are kept.
                        WinApi.WritePrivateProfileString("ZMiS Setup", "InstallMode", "SINGLE", localMasterConfigPath);
                        var localHost = Environment.MachineName;
                        WinApi.WritePrivateProfileString("ZMiS Setup", "IP-Address", localHost, localMasterConfigPath);
                        if (string.IsNullOrEmpty(WinApi.GetPrivateProfileString("ZMiS Setup", "WikiHilfe", "", localMasterConfigPath)))
                        {
                            WinApi.WritePrivateProfileString("ZMiS Setup", "WikiHilfe", "1", localMasterConfigPath);
                        }

                        if (string.IsNullOrEmpty(WinApi.GetPrivateProfileString("WikiHilfe", "Host", "", localMasterConfigPath)))
                        {
                            WinApi.WritePrivateProfileString("WikiHilfe", "Host", localHost, localMasterConfigPath);
                            WinApi.WritePrivateProfileString("WikiHilfe", "Port", "8110", localMasterConfigPath);
                        }
                    }
                }
                else if (string.IsNullOrEmpty(setupCfgErrMsg))
                {
                    setupCfgErrMsg = "Datei " + localMasterConfigPath + " konnte nicht angelegt werden, bitte Datei-/Ordnerrechte überprüfen.";
                }
            }
            return setupCfgErrMsg;
        }

        /// <summary>
        /// Same isetup.ini handling as LoadUpdateServerInfo, but it keeps the current InstallLocal
        /// instead of reading setup.cfg.
        /// </summary>
        private void LoadISetupIni()
        {
            _iSetupIniFilePath = Path.Combine(DestinationMgr.GetValue(DestinationManager.Destination.ZMIS), ISetupIni);
            if (File.Exists(_iSetupIniFilePath))
            {
                string downloadDir = WinApi.GetPrivateProfileString("CONNECTION SETTINGS", "DownloadDir", "", _iSetupIniFilePath);
                if (string.IsNullOrEmpty(downloadDir))
                {
                    downloadDir += "Download";
                    WinApi.WritePrivateProfileString("CONNECTION SETTINGS", "DownloadDir", downloadDir, _iSetupIniFilePath);
                }
                if (!Path.IsPathRooted(downloadDir))
                {
                    downloadDir = Path.Combine(Path.GetDirectoryName(_iSetupIniFilePath), downloadDir);
                }
                
                bool installAuto = WinApi.GetPrivateProfileInt("Update Server", "Install", 1, _iSetupIniFilePath) == 1;
                SetUpdateServer(downloadDir, installAuto, UpdateServer?.InstallLocal ?? false, true);
            }
            else
            {
                UpdateServer.ErrorMsg = "\"" + _iSetupIniFilePath + "\" existiert nicht.";
            }
        }

        public string SaveISetupIni(string mainRootPath, string localRootPath)
        {
            string iSetupIniErrMsg = "";

            // Mobile targets get no isetup.ini; the method then returns an empty message.
            if (Mode != InstallationMode.Mobile)
            {
                if (!string.IsNullOrWhiteSpace(localRootPath))
                {
                    try
                    {
                        var unc = AppTools.GetUNCFromPath(mainRootPath);
                        if (!string.IsNullOrEmpty(unc))
                        {
                            mainRootPath = unc;
                        }
                        // Paths not ending in ".ini" are treated as installation roots and get
                        // internet-assistent\isetup.ini appended.
                        if (!mainRootPath.EndsWith(".ini"))
                        {
                            mainRootPath = Path.Combine(mainRootPath, ISetupIni);
                        }
                        unc = AppTools.GetUNCFromPath(localRootPath);
                        if (!string.IsNullOrEmpty(unc))
                        {
                            localRootPath = unc;
                        }
                        if (!localRootPath.EndsWith(".ini"))
                        {
                            localRootPath = Path.Combine(localRootPath, ISetupIni);
                        }
                        // The main file is copied only when the local one is missing and the paths
                        // differ, and an existing local file is never overwritten. Only the two
                        // keys below are updated.
                        if (!File.Exists(localRootPath))
                        {
                            if (!Directory.Exists(Path.GetDirectoryName(localRootPath)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(localRootPath));
                            }
                            if (!string.IsNullOrWhiteSpace(mainRootPath) && AppTools.NormalizePathUpper(mainRootPath, false) != AppTools.NormalizePathUpper(localRootPath, false))
                            {
                                File.Copy(mainRootPath, localRootPath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        iSetupIniErrMsg = "ISetup.ini kann nicht geschrieben werden. Grund: \"" + ex.Message + "\"";
                    }
                    if (File.Exists(localRootPath))
                    {
                        var downloadPath = AppTools.GetUNCFromPath(UpdateServer.DownloadPath);
                        if (string.IsNullOrWhiteSpace(downloadPath))
                        {
                            downloadPath = UpdateServer.DownloadPath;
                        }
                        // A path below isetup.ini's folder is stored relative to it, as
                        // LoadISetupIni resolves it.
                        var iniFolder = Path.GetDirectoryName(localRootPath);
                        // Example: ini folder "C:\app\internet-assistent" and download path
                        // "C:\app\internet-assistent\Download" store "download". The remainder
                        // comes from the lower-cased text, so its case is lost. A path equal to
                        // the folder leaves an empty remainder and is stored in full.
                        if (downloadPath.ToUpper().StartsWith(iniFolder.ToUpper()))
                        {
                            var testPath = downloadPath.ToLower().Replace(iniFolder.ToLower(), "").Trim('\\', '/');
                            if (testPath.Length > 0)
                            {
                                downloadPath = testPath;
                            }
                        }
                        // An empty download path falls back to "Download", the same default the
                        // load methods apply.
                        if (string.IsNullOrWhiteSpace(downloadPath))
                        {
                            downloadPath = "Download";
                        }
                        WinApi.WritePrivateProfileString("CONNECTION SETTINGS", "DownloadDir", downloadPath, localRootPath);
                        // Auto-install is written as 1/0, read back with default 1 by
                        // LoadUpdateServerInfo and LoadISetupIni.
                        WinApi.WritePrivateProfileString("Update Server", "Install", UpdateServer.InstallAuto ? "1" : "0", localRootPath);
                    }
                }
                else
                {
                    iSetupIniErrMsg = "Die isetup.ini kann nicht angelegt werden, es wurde kein Zielpfad übergeben.";
                }
            }

            return iSetupIniErrMsg;
        }

        public void SetUpdateServer(string downloadPath, bool installAuto, bool installLocal, bool fromIni)
        {
            // The download path is stored in its UNC form when one can be resolved; the item
            // counts as valid exactly when the path is non-empty.
            var unc = AppTools.GetUNCFromPath(downloadPath);
            if (!string.IsNullOrEmpty(unc))
            {
                downloadPath = unc;
            }
            UpdateServer.DownloadPath = downloadPath;
            UpdateServer.InstallLocal = installLocal;
            UpdateServer.InstallAuto = installAuto;
            UpdateServer.IsValid = !string.IsNullOrEmpty(UpdateServer.DownloadPath);
            // ErrorMsg is only written for an invalid path, never cleared, so an earlier message
            // remains on a valid item. The fromIni flag picks the text naming the current
            // isetup.ini path.
            if (!UpdateServer.IsValid)
            {
                if (fromIni)
                {
                    UpdateServer.ErrorMsg = "Kein Download-Verzeichnis in \"" + _iSetupIniFilePath + "\" angegeben.";
                }
                else
                {
                    UpdateServer.ErrorMsg = "Kein Download-Verzeichnis angegeben.";
                }
            }
        }

        private void SetScheduler(string serverName, string port)
        {
            // The scheduler is always shown. Host and port make it valid only when no local
            // service with the scheduler display name is installed.
            SchedulerServer.Show = true;
            SchedulerServer.ServerName = serverName;
            SchedulerServer.Port = port;
            if (!string.IsNullOrEmpty(SchedulerServer.ServerName) && !string.IsNullOrEmpty(SchedulerServer.Port))
            {
                if (!HasSchedulerServiceRunning())
                {
                    SchedulerServer.IsValid = true;
                }
                else
                {
                    // An installed scheduler service sets an error but leaves IsValid at its
                    // previous value.
                    SchedulerServer.ErrorMsg = "Scheduler Server Dienst ist gestartet.";
                }
            }
            else
            {
                SchedulerServer.IsValid = false;
            }
        }

        public bool HasSchedulerServiceRunning()
        {
            // This scans every installed service and compares DisplayName case-insensitively. The
            // service status is not looked at. Where the service list is not implemented (Mono),
            // it counts as no services.
            try
            {
                foreach (var sc in ServiceController.GetServices())
                {
                    if (sc.DisplayName.Equals("DORRINEX Scheduler Server", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            catch (NotImplementedException)
            {
            }
            return false;
        }

        public void DeleteZmisDestination()
        {
            // Tries Wow6432Node first and then the native key, the same order StartInstallation
            // uses when writing ZMIS. Only an existing ZMIS value is deleted.
            RegistryKey destinations = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\", true);
            if (destinations == null)
            {
                destinations = Registry.LocalMachine.OpenSubKey("Software\\", true);
            }

            if (destinations != null)
            {
                var destinationsKey = destinations.OpenSubKey("DORRINEX\\Setup\\Destinations", true);
                if (destinationsKey?.GetValue("ZMIS") != null)
                {
                    destinationsKey.DeleteValue("ZMIS");
                }
            }
        }

        /// <summary>
        /// Points DestinationMgr at the local installation for good and fills its three folder
        /// paths. StartInstallation relies on these when it passes LocalInstallation.Config and
        /// MasterConfig to the save methods.
        /// </summary>
        public void SetLocalInstallationAsDest()
        {
            DestinationMgr.SetCurrentZmisPath(LocalInstallation.Path);
            LocalInstallation.Config = DestinationMgr.GetValue(DestinationManager.Destination.CONFIG);
            LocalInstallation.MasterConfig = DestinationMgr.GetValue(DestinationManager.Destination.MASTERCONFIG);
            LocalInstallation.Zmis = DestinationMgr.GetValue(DestinationManager.Destination.ZMIS);
        }

        /// <summary>
        /// Starts process with execution of ini settings.
        /// </summary>
        /// <returns>Error message.</returns>
        public string StartInstallation()
        {
            string errMsg = "";

            // When CanStart is false nothing is written and an empty string is returned, so an
            // empty result alone does not show that anything happened.
            if (CanStart)
            {
                // local installation doesn't start setup, because it's already installed
                if (AppTools.NormalizePathUpper(MainInstallation.Path, false) !=
                    AppTools.NormalizePathUpper(LocalInstallation.Path, false))
                {
                    // The XML is saved only when the data did not come from the settings ini.
                    // SaveXml's message is ignored.
                    if (!FixedData)
                    {
                        SetupStatusChanged?.Invoke(this, new SetupStatusChangedArgs("Einstellungen werden in XML gespeichert.", true));
                        SaveXml();
                        SetupStatusChanged?.Invoke(this, new SetupStatusChangedArgs("Installation wird in Registrierungsdatenbank eingetragen.", true));
                    }
                    try
                    {
                        // The local path is registered as ZMIS destination before any file is
                        // written. A registry error stops everything else and is returned.
                        RegistryKey destinations = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\", true);
                        if (destinations == null)
                        {
                            destinations = Registry.LocalMachine.OpenSubKey("Software\\", true);
                        }

                        if (destinations != null)
                        {
                            // Both keys are disposed when the block ends; CreateSubKey also
                            // creates the Setup\Destinations path if it is missing.
                            using (destinations)
                            using (RegistryKey destinationsKey = destinations.CreateSubKey("DORRINEX\\Setup\\Destinations"))
                            {
                                destinationsKey.SetValue("ZMIS", LocalInstallation.Path);
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        errMsg = "Fehler beim Schreiben der Destination in die Registrierungsdatenbank: " + ex.ToString();
                    }

                    if (string.IsNullOrEmpty(errMsg))
                    {
                        string toMainIniFilePath = Path.Combine(LocalInstallation.Path, "tomain.ini");
                        bool toMainExists = File.Exists(toMainIniFilePath);
                        if (Mode == InstallationMode.Stationary)
                        {
                            SetupStatusChanged?.Invoke(this, new SetupStatusChangedArgs("ToMain.ini wird kopiert und auf Hauptinstallation angepasst.", true));
                            // copy toMain ini to local installation path
                            string mainToMainIniFilePath = Path.Combine(MainInstallation.Path, "tomain.ini");
                            try
                            {
                                // Overwrites any existing local tomain.ini. Only IOException is
                                // swallowed; other exceptions from the copy propagate to the
                                // caller.
                                File.Copy(mainToMainIniFilePath, toMainIniFilePath, true);
                            }
                            catch (IOException)
                            {
                                // ignored
                            }

                            if (File.Exists(toMainIniFilePath))
                            {
                                // Points the ldb_StandardDB ZMISDATA entry of the local tomain.ini
                                // at the main installation path.
                                FrameworkTools.DllImport.SetIniEinstellung("ldb_StandardDB", "ZMISDATA", MainInstallation.Path,
                                    toMainIniFilePath);
                            }
                            else
                            {
                                errMsg = "tomain.ini konnte unter \"" + toMainIniFilePath +
                                         "\" weder gefunden noch erstellt werden";
                                return errMsg;
                            }
                        }

                        if (string.IsNullOrEmpty(errMsg))
                        {
                            // Access is granted to the authenticated-users group resolved from its
                            // well-known SID: for Stationary on tomain.ini, otherwise on the local
                            // config folder with an additional access flag.
                            string user = FrameworkTools.DllImport.GetWellKnownGroup(FrameworkTools.DllImport.WELLKNOWN_NAMES.SecurityAuthenticatedUserSid);
                            if (Mode == InstallationMode.Stationary)
                            {
                                FrameworkTools.DllImport.SetFileRights(toMainIniFilePath, user, WinApi.GenericAccessRights.GENERIC_READ | WinApi.GenericAccessRights.GENERIC_WRITE);
                            }
                            else
                            {
                                FrameworkTools.DllImport.SetFileRights(LocalInstallation.Config, user, WinApi.GenericAccessRights.GENERIC_READ | WinApi.GenericAccessRights.GENERIC_WRITE | (WinApi.GenericAccessRights)0x40);
                            }

                            // When the main installation is root, DestinationMgr and the global
                            // ZMIS path switch to the local installation first, so the local
                            // folder properties are filled before the saves below use them.
                            if (IsMainInstallationRoot)
                            {
                                SetLocalInstallationAsDest();
                                DestinationManager.SetCurrentGlobalZmisPath(LocalInstallation.Path);
                            }
                            string saveErrors = "";
                            string iniRetMsg = "";
                            SetupStatusChanged?.Invoke(this, new SetupStatusChangedArgs("Lizenzdatei wird gespeichert.", true));
                            // Saves run in a fixed order: license, setup.cfg, addeploy.ini, and
                            // isetup.ini except for Mobile. A failure in one save does not stop
                            // the next; the messages are collected one per line.
                            iniRetMsg = SaveLicenseInfo(LocalInstallation.Path);
                            if (!string.IsNullOrWhiteSpace(iniRetMsg))
                            {
                                saveErrors += iniRetMsg + Environment.NewLine;
                            }

                            SetupStatusChanged?.Invoke(this, new SetupStatusChangedArgs("Setup.cfg wird gespeichert.", true));
                            iniRetMsg = SaveSetupCfg(MainInstallation.MasterConfig, LocalInstallation.MasterConfig);
                            if (!string.IsNullOrWhiteSpace(iniRetMsg))
                            {
                                saveErrors += iniRetMsg + Environment.NewLine;
                            }

                            SetupStatusChanged?.Invoke(this, new SetupStatusChangedArgs("AdDeploy.ini wird gespeichert.", true));
                            iniRetMsg = SaveDeployIni(MainInstallation.Config, LocalInstallation.Config);
                            if (!string.IsNullOrWhiteSpace(iniRetMsg))
                            {
                                saveErrors += iniRetMsg + Environment.NewLine;
                            }

                            if (Mode != InstallationMode.Mobile)
                            {
                                SetupStatusChanged?.Invoke(this, new SetupStatusChangedArgs("ISetup.ini wird gespeichert.", true));
                                iniRetMsg = SaveISetupIni(MainInstallation.Path, LocalInstallation.Path);
                            }
                            else
                            {
                                iniRetMsg = "";
                            }

                            if (!string.IsNullOrWhiteSpace(iniRetMsg))
                            {
                                saveErrors += iniRetMsg + Environment.NewLine;
                            }

                            // saveErrors collects the messages of all four saves. Any one of them
                            // suppresses the Run entry and becomes the returned error.
                            if (string.IsNullOrWhiteSpace(saveErrors))
                            {
                                SetupStatusChanged?.Invoke(this, new SetupStatusChangedArgs("Setupeinstellungen werden in Registriergunsdatenbank gespeichert.", true));
                                try
                                {
                                    string folderName = "DORRINEX\\";
                                    // Tries Wow6432Node first and then the native key. A missing
                                    // key means no run entry is written, and no error is reported.
                                    var run = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\" + folderName, true);
                                    if (run == null)
                                    {
                                        run = Registry.LocalMachine.OpenSubKey("Software\\" + folderName, true);
                                    }

                                    if (run != null)
                                    {
                                        // Example: Deployment.Path "\\srv\deploy" stores
                                        // "\"\\srv\deploy\Setup.exe\" QUIET", the format
                                        // SetDeploymentFolder parses back into "\\srv\deploy".
                                        run.SetValue("run", $"\"{Deployment.Path}\\Setup.exe\" QUIET");
                                        run.Close();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    errMsg = "Fehler beim Schreiben des Setupeintrags in die Registrierungsdatenbank: " + ex.ToString();
                                }
                            }
                            else
                            {
                                errMsg = saveErrors;
                            }
                        }
                    }
                }
                else
                {
                    errMsg = "Das Installations- und das Hauptverzeichnis dürfen nicht dasselbe sein. Bitte wählen Sie zwei verschiedene Verzeichnisse aus um die Installation starten zu können.";
                }
            }

            return errMsg;
        }

        public int StartSetupExe(EventHandler setupExitedHandler, out string exceptionMessage)
        {
            exceptionMessage = "";

            var setupProcess = new System.Diagnostics.Process();
            // Launches setup.exe from the deployment folder with the argument "quiet".
            setupProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(Path.Combine(Deployment.Path, "setup.exe"), "quiet");
            // With a handler the call returns 0 right after start and the handler receives the
            // exit. Without one, UseShellExecute is switched off, the call blocks until setup ends
            // and returns its exit code.
            if (setupExitedHandler != null)
            {
                setupProcess.EnableRaisingEvents = true;
                setupProcess.Exited += setupExitedHandler;
            }
            else
            {
                setupProcess.StartInfo.UseShellExecute = false;
            }

            try
            {
                setupProcess.Start();
                if (setupExitedHandler == null)
                {
                    setupProcess.WaitForExit();
                    using (setupProcess)
                    {
                        return setupProcess.ExitCode;
                    }
                }
                else
                {
                    SetupStatusChanged?.Invoke(this, new SetupStatusChangedArgs("Die Installationsroutine ist jetzt aufgerufen worden...", true));
                }
            }
            catch(Exception ex)
            {
                // A failed start returns -1 with the exception text plus a hint that the
                // user-account-control prompt must be confirmed.
                exceptionMessage = ex.Message +
                                                " Um das Setup ausführen zu können, müssen Sie den Dialog der Benutzerkontensteuerung bestätigen.";
                return -1;
            }

            return 0;
        }

        public bool WriteLogEntry(string message)
        {
            // Writes only a non-empty message, and only after GetSettingsFilePaths has set a log
            // path whose folder exists. Each line is the local time in the sortable "s" format, an
            // equals sign and the message; write errors return false.
            if (!string.IsNullOrEmpty(message) && !string.IsNullOrWhiteSpace(_logFilePath) && Directory.Exists(Path.GetDirectoryName(_logFilePath)))
            {
                try
                {
                    File.AppendAllText(_logFilePath, $@"{DateTime.Now:s}={message}{Environment.NewLine}");
                    return true;
                }
                catch
                { 
                    // ignored
                }
            }

            return false;
        }

        public static void DisposeSingleton()
        {
            // Disposes the shared DestinationMgr and clears the instance, so the next Instance
            // access constructs a new manager.
            _instance.DestinationMgr.Dispose();
            _instance = null;
        }

        /// <summary>
        /// Kind of operation requested, stored in OperationType by callers.
        /// </summary>
        public enum Operation
        {
            None,
            Repair,
            Change,
            NewSetup,
            Reset
        }
    }
}
