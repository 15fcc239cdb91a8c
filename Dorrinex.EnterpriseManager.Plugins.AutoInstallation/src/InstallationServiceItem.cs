/*
 * Holds a server name and port, both kept as strings, with validation and visibility flags.
 * Setting Show to false forces AllowEdit off and IsValid on. Setting Show to true changes neither.
 */
namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    public class InstallationServiceItem
    {
        public string ServerName { get; set; }
        public string Port { get; set; }
        public bool IsValid { get; set; }
        public string ErrorMsg { get; set; }

        private bool _show;
        public bool Show { 
            get { return _show; }
            set {
                this._show = value;
                if (!value)
                {
                    this.AllowEdit = false;
                    this.IsValid = true;
                }
            }
        }
        public bool AllowEdit { get; set; }

        /// <summary>
        /// Defaults: shown, not editable, empty name and port, not valid, and an empty error
        /// message.
        /// </summary>
        public InstallationServiceItem()
            : this(true, false, "", "", false, "") {
        }

        public InstallationServiceItem(bool show, bool allowEdit, string serverName, string port, bool isValid, string errorMsg)
        {
            // Show is assigned first, so the later assignments override what its setter forced.
            // For example, show false with allowEdit true and isValid false ends with AllowEdit
            // true and IsValid false.
            this.Show = show;
            this.AllowEdit = allowEdit;
            this.ServerName = serverName;
            this.Port = port;
            this.IsValid = isValid;
            this.ErrorMsg = errorMsg;
        }
    }
}
