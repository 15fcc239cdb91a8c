/*
 * Carries update-server settings: a download path, local and automatic install flags, and
 * validation and visibility state, all as plain properties.
 */
namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    public class UpdateServerItem
    {
        public string DownloadPath { get; set; }
        public bool InstallLocal { get; set; }
        public bool InstallAuto { get; set; }
        public bool IsValid { get; set; }
        public string ErrorMsg { get; set; }
        
        /// <summary>
        /// Unlike InstallationServiceItem.Show, this has no side effect, so hiding leaves AllowEdit
        /// and IsValid unchanged.
        /// </summary>
        public bool Show { get; set; }
        public bool AllowEdit { get; set; }

        /// <summary>
        /// Defaults: shown, not editable, empty path, both install flags off, not valid, and an
        /// empty error message.
        /// </summary>
        public UpdateServerItem()
            : this(true, false, "", false, false, false, "") {
        }

        public UpdateServerItem(bool show, bool allowEdit, string downloadPath, bool installLocal, bool installAuto, bool isValid, string errorMsg)
        {
            this.Show = show;
            this.AllowEdit = allowEdit;
            this.DownloadPath = downloadPath;
            this.InstallLocal = installLocal;
            this.InstallAuto = installAuto;
            this.IsValid = isValid;
            this.ErrorMsg = errorMsg;
        }
    }
}
