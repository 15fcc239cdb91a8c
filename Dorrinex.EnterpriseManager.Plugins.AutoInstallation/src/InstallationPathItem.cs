/*
 * Describes one candidate installation folder. Assigning Path runs AppTools.ValidatePath, stores
 * the possibly rewritten value and derives Exists, IsLocal and HasDorrinexExe from the disk.
 * IsValid follows ErrorMsg, so it reflects whichever of ErrorMsg or Path was set last.
 */
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.Framework.Tools;
using System.IO;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    public class InstallationPathItem
    {

        private string _path;
        public string Path
        {
            get { return _path; }
            // ValidatePath may rewrite the value, so the rewritten path is stored. Exists, IsLocal
            // and HasDorrinexExe are recomputed only here, not when the disk changes later.
            set
            {
                var valPath = value;
                // ValidatePath returns the error text, and routing it through ErrorMsg also
                // updates IsValid.
                this.ErrorMsg = AppTools.ValidatePath(ref valPath);

                _path = valPath;
                this.Exists = Directory.Exists(_path);
                // Because && short-circuits, a missing folder is never probed, and IsLocal and
                // HasDorrinexExe are false whenever Exists is false.
                this.IsLocal = this.Exists && AppTools.IsLocalPath(_path);
                this.HasDorrinexExe = this.Exists && DorrinexInstallation.IsCorrectDorrinexPath(_path);
            }
        }
        public string Config { get; set; }
        public string MasterConfig { get; set; }
        public string Zmis { get; set; }

        public bool Exists { get; set; }
        public bool IsLocal { get; set; }
        public bool IsValid { get; set; }
        public bool IsInRegistry { get; set; }
        public bool HasDorrinexExe { get; set; }
        public bool AllowEdit { get; set; }

        public bool FromLocalInstallation { get; set; }

        private string _errorMsg;
        public string ErrorMsg 
        {
            get { return _errorMsg; }
            set {
                // For example, "" or null gives IsValid true, while any non-empty text gives
                // false.
                this.IsValid = string.IsNullOrEmpty(value);

                _errorMsg = value;
            }
        }

        /// <summary>
        /// Chains with an empty path, so validation still runs and sets ErrorMsg and the derived
        /// flags.
        /// </summary>
        public InstallationPathItem()
            : this("") { }

        public InstallationPathItem(string path, bool isInRegistry)
        {
            // IsValid = false is overwritten at once, because ErrorMsg = "" sets it to true.
            this.IsValid = false;
            this.ErrorMsg = "";
            // Path comes after the ErrorMsg reset, so the validation message from the setter is
            // the one that stays.
            this.Path = path;
            this.IsInRegistry = isInRegistry;
            this.AllowEdit = true;
        }

        public InstallationPathItem(string path)
        {
            this.IsValid = false;
            this.IsInRegistry = false;
            this.ErrorMsg = "";
            this.Path = path;
            this.AllowEdit = true;
        }
    }
}
