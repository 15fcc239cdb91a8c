/*
 * Holds licence fields kept under a "License" section of a lizenz.ini file and copies them to a
 * lizenz.ini in another folder. The constructor derives the source path from a folder and reads
 * Name at once. Every other field is read from that file lazily, on the first get that finds its
 * backing field empty. SaveLicense reads every property through its getter and writes each into
 * the target file, creating the file first if needed. The caller gets back an empty string on
 * success or a message text.
 */
using System;
using System.IO;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.Framework.Service;
using Dorrinex.EnterpriseManager.Foundation.Framework.SystemExtension;
using Dorrinex.EnterpriseManager.Foundation.Framework.Tools;
using Dorrinex.EnterpriseManager.PluginFramework;
using Dorrinex.EnterpriseManager.PluginFramework.Bases;
using Dorrinex.EnterpriseManager.PluginFramework.Mef;
using TextInfo = Dorrinex.EnterpriseManager.Foundation.Framework.SystemExtension.TextInfo;
using DevExpress.XtraEditors;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    public class LicenceInfo
    {
        /// <summary>
        /// Stays "" when the constructor gets a null or empty folder, which stops every lazy getter
        /// from touching the file system.
        /// </summary>
        string _iniFilePath = "";

        public bool SourceExists
        {
            // Tells callers whether the lazy getters have a real file to read from, since the path
            // is kept even when no file exists there.
            get { return !string.IsNullOrWhiteSpace(_iniFilePath) && File.Exists(_iniFilePath); }
        }

        string _installDate = "";
        public string InstallDate
        {
            get
            {
                // The empty-string check doubles as the "not loaded" marker, so an empty value in
                // the file is read again on every get, and setting the property to "" makes the
                // next get reload it from the file.
                if (string.IsNullOrEmpty(_installDate) && !string.IsNullOrEmpty(_iniFilePath))
                {
                    // Missing key yields the "" default passed here, leaving the field unloaded.
                    var value = WinApi.GetPrivateProfileString("License", "InstallDate", "", _iniFilePath);
                    _installDate = value;
                }
                return _installDate;
            }
            set { _installDate = value; }
        }

        /// <summary>
        /// Unlike the other fields, Name is read only once, in the constructor, and is never
        /// reloaded later.
        /// </summary>
        public string Name { get; set; }

        string _plz = "";
        public string PLZ
        {
            get
            {
                if (string.IsNullOrEmpty(_plz) && !string.IsNullOrEmpty(_iniFilePath))
                {
                    var value = WinApi.GetPrivateProfileString("License", "PLZ", "", _iniFilePath);
                    _plz = value;
                }
                return _plz;
            }
            set { _plz = value; }
        }

        string _ort = "";
        public string Ort
        {
            get
            {
                if (string.IsNullOrEmpty(_ort) && !string.IsNullOrEmpty(_iniFilePath))
                {
                    var value = WinApi.GetPrivateProfileString("License", "Ort", "", _iniFilePath);
                    _ort = value;
                }
                return _ort;
            }
            set { _ort = value; }
        }

        string _kundenNr = "";
        public string KundenNr
        {
            get
            {
                if (string.IsNullOrEmpty(_kundenNr) && !string.IsNullOrEmpty(_iniFilePath))
                {
                    var value = WinApi.GetPrivateProfileString("License", "KundenNr", "", _iniFilePath);
                    _kundenNr = value;
                }
                return _kundenNr;
            }
            set { _kundenNr = value; }
        }

        string _key = "";
        public string Key
        {
            get
            {
                if (string.IsNullOrEmpty(_key) && !string.IsNullOrEmpty(_iniFilePath))
                {
                    var value = WinApi.GetPrivateProfileString("License", "Key", "", _iniFilePath);
                    _key = value;
                }
                return _key;
            }
            set { _key = value; }
        }

        string _setup = "";
        public string Setup
        {
            get
            {
                if (string.IsNullOrEmpty(_setup) && !string.IsNullOrEmpty(_iniFilePath))
                {
                    var value = WinApi.GetPrivateProfileString("License", "Setup", "", _iniFilePath);
                    _setup = value;
                }
                return _setup;
            }
            set { _setup = value; }
        }

        public LicenceInfo(string rootFilePath)
        {
            if (!string.IsNullOrEmpty(rootFilePath))
            {
                // The path is kept even if the file is missing; for example "C:\App" becomes
                // "C:\App\lizenz.ini".
                _iniFilePath = Path.Combine(rootFilePath, "lizenz.ini");
                if (File.Exists(_iniFilePath))
                {
                    // Name is the only field loaded eagerly; the rest wait for their getters.
                    this.Name = WinApi.GetPrivateProfileString("License", "Name", "", _iniFilePath);
                }
                else
                {
                    this.Name = "";
                }

            }
            else
            {
                this.Name = "";
            }
        }


        /// <summary>
        /// pathToFile is a folder, not a file; the same file name is appended here as in the
        /// constructor.
        /// </summary>
        public string SaveLicense(string pathToFile)
        {
            string meldungToShow = "";
            pathToFile = Path.Combine(pathToFile, "lizenz.ini");

            if (!File.Exists(pathToFile))
            {
                try
                {
                    // Close releases the handle from File.Create so the profile writes below can
                    // open the new, empty file.
                    File.Create(pathToFile).Close();
                }
                catch (Exception ex)
                {
                    meldungToShow = $"Lizenz-Datei konnte unter {pathToFile} nicht erstellt werden. Grund: \"{ex.Message}\"";
                }
            }
            // Checked again rather than trusting the try block, so a failed create falls through
            // to the message in the else branch.
            if (File.Exists(pathToFile))
            {
                WinApi.WritePrivateProfileString("License", "Name", this.Name, pathToFile);
                // Each getter used here may first read from the source file, so fields never set
                // or read before are still copied across.
                WinApi.WritePrivateProfileString("License", "InstallDate", this.InstallDate, pathToFile);
                WinApi.WritePrivateProfileString("License", "PLZ", this.PLZ, pathToFile);
                WinApi.WritePrivateProfileString("License", "Ort", this.Ort, pathToFile);
                WinApi.WritePrivateProfileString("License", "KundenNr", this.KundenNr, pathToFile);
                WinApi.WritePrivateProfileString("License", "Key", this.Key, pathToFile);
                WinApi.WritePrivateProfileString("License", "Setup", this.Setup, pathToFile);
            }
            else
            {
                meldungToShow = $"Die Lizenz.ini lässt sich unter \"{pathToFile}\" nicht anlegen.";
            }
            // Empty string means every field was written.
            return meldungToShow;
        }
    }
}
